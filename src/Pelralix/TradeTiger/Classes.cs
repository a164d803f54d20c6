using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// MasterCount is the sum of the four counts, cast back to Int16. Counts totalling more than
    /// 32767 wrap around, for example 20000 + 20000 gives -25536. Each array is allocated with its
    /// own length, and its elements start null until the caller fills them.
    /// </summary>
    public class DFTScripMasterRequestParent
    {
        public Int16 MasterCount;
        public Int16 ChannelCode = 1001;
        public DFTCashScripMasterRequest[] cashscripMasterReq;
        public DFTCompanyMasterRequest[] companyMasterReq;
        public DFTOtherScripMasterRequest[] derscripMasterReq;
        public DFTMFMaster[] mfscripMasterReq;

        public DFTScripMasterRequestParent(Int16 cashmastercount, Int16 dermastercount, Int16 mfmastercount, Int16 compmastercount)
        {
            MasterCount = (Int16)(cashmastercount + dermastercount + mfmastercount + compmastercount);
            cashscripMasterReq = new DFTCashScripMasterRequest[cashmastercount];
            companyMasterReq = new DFTCompanyMasterRequest[compmastercount];
            derscripMasterReq = new DFTOtherScripMasterRequest[dermastercount];
            mfscripMasterReq = new DFTMFMaster[mfmastercount];
        }
    }
    public class DFTMFScripMasterRequest
    {
        /// <summary>
        /// The exchange code is parsed from the string form of the constant, so a value that does
        /// not fit Int16 throws when the object is constructed.
        /// </summary>
        public Int16 Exchange = Convert.ToInt16(Constants.DFTMFEXCode.ToString());
        public Int64 req = 1;
        public Int32 digits = 1;
        public Int32 Version;
        public DFTMFScripMasterRequest(Int32 Version)
        {
            this.Version = Version;
        }
    }
    /// <summary>
    /// recordCount travels alongside a single AllMasterStruct, which stays null until it is
    /// assigned.
    /// </summary>
    public class DFTAllMasterStructureParent
    {
        public Int32 recordCount;

        public DFTAllMasterStructure AllMasterStruct;

    }

    public class DFTAllMasterStructure
    {
        public Int64 NFExpiryDate;
        public Int64 HolidayMasterVersion;
        public Int64 CurrencyExpiryDate;
        public Int64 CommExpiryDate;
    }
    public class DFTScripMasterVersion
    {
        public Int16 Exchange;
        public Int32 Version;
    }
}
