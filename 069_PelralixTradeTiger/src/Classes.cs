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
    /// Keeps its settable fields in a dictionary so that ToString can list them without naming each
    /// one. The constructor seeds every key, so the getters never throw on a missing key.
    /// </summary>
    public class MessagingServerRequest2
    {
        private Dictionary<string, string> _propertyToValues;

        public MessagingServerRequest2()
        {
            _propertyToValues = new Dictionary<string, string>();

            _propertyToValues["Customer_ID"] = string.Empty;
            _propertyToValues["Login_ID"] = string.Empty;
            _propertyToValues["Version"] = string.Empty;

        }

        /// <summary>
        /// The header of the request
        /// </summary>
        public MessengerHeader Header { get; set; }

        /// <summary>
        /// Customer ID
        /// </summary>
        public string CustomerID
        {
            get { return _propertyToValues["Customer_ID"]; }
            set { _propertyToValues["Customer_ID"] = value; }
        }

        /// <summary>
        /// Login ID
        /// </summary>
        public string LoginId
        {
            get { return _propertyToValues["Login_ID"]; }
            set { _propertyToValues["Login_ID"] = value; }
        }

        /// <summary>
        /// Version
        /// </summary>
        public string Version
        {
            get { return _propertyToValues["Version"]; }
            set { _propertyToValues["Version"] = value; }
        }

        /// <summary>
        /// Writes the type name followed by each stored value and ", ". Values appear in insertion
        /// order (Customer_ID, Login_ID, Version) without their keys, and the text ends with
        /// "Header:". Any exception is logged and an empty string is returned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string strMessageString = string.Empty;
            try
            {
                sb.Append(GetType().ToString());

                //append all the user settable properties
                foreach (var x in _propertyToValues)
                {
                    sb.Append(x.Value).Append(", ");
                }

                //and finally append the header
                sb.Append("Header:");
                strMessageString = sb.ToString();
                // Clears the builder after the string has been taken, so the returned value is
                // unaffected.
                sb.Remove(0, sb.Length);
                return strMessageString;
            }
            catch (Exception e)
            {
                FileLogger.Instance.logErrorMessage(e.ToString());
                return string.Empty;
            }
        }
    }
    /// <summary>
    /// Row model for one exchange's master download. Setters raise PropertyChanged on every
    /// assignment, even when the value is unchanged.
    /// </summary>
    public class MasterDateItem : INotifyPropertyChanged
    {

        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; SetProperty("IsChecked"); }
        }

        private string exchange;

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; SetProperty("Exchange"); }
        }
        private long serverversion;

        public long ServerVersion
        {
            get { return serverversion; }
            // The notified name contains a space and differs from the property name ServerVersion,
            // so bindings to ServerVersion do not refresh from this event.
            set { serverversion = value; SetProperty("Server Version"); }
        }

        private long localversion;
        private long localversion1;

        public long LocalVersion
        {
            get { return localversion; }
            // The notified name "Local Version" does not match the property name LocalVersion, so
            // bindings to LocalVersion do not refresh from this event.
            set { localversion = value; SetProperty("Local Version"); }
        }

        /// <summary>
        /// Has no change notification, so screen bindings to this property show only the value
        /// present when the binding was made.
        /// </summary>
        public long LocalVersion1
        {
            get { return localversion1; }
            set { localversion1 = value; }
        }

        private int percentage;

        public int Percentage
        {
            get { return percentage; }
            set { percentage = value; SetProperty("Percentage"); }
        }
        private int count;

        public int Count
        {
            get { return count; }
            set { count = value; SetProperty("Count"); }
        }

        private int percentage1;

        /// <summary>
        /// Also raises no notification, unlike Percentage.
        /// </summary>
        public int Percentage1
        {
            get { return percentage1; }
            set { percentage1 = value; }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void SetProperty(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }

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
    public class DFTDerivativeScripMasterRequest
    {
        public Int16 Exchange;
        public Int64 req;
        public Int32 digits = 11;
        public Int32 Version;
        public Int64 sreq;
        public Int32 sdigits;
        public Int64 treq;
        public Int32 tdigits;

        /// <summary>
        /// Every field is set only for the listed exchange codes. Any other code keeps digits at
        /// 11, Version at 0, and the remaining req fields at 0.
        /// </summary>
        public DFTDerivativeScripMasterRequest(Int16 Exchange, Int32 Version)
        {
            this.Exchange = Exchange;
            // The cases differ only in treq: 60 for NFO and BFO, and 63 for CDE and the MCD, MCX
            // and NCO group.
            switch (Exchange)
            {
                case ((int)exchangeCodes.NFO):
                case ((int)exchangeCodes.BFO):
                {
                    req = 2047;
                    digits = 11;
                    this.Version = Version;
                    sreq = 7;
                    sdigits = 3;
                    treq = 60;
                    tdigits = 6;
                }
                    break;
                case ((int)exchangeCodes.CDE):
            {
                req = 2047;
                digits = 11;
                this.Version = Version;
                sreq = 7;
                sdigits = 3;
                treq = 63;
                tdigits = 6;
            }
                break;
                case ((int)exchangeCodes.MCD):
                case ((int)exchangeCodes.MCX):
                case ((int)exchangeCodes.NCO):
                {
                    req = 2047;
                    digits = 11;
                    this.Version = Version;
                    sreq = 7;
                    sdigits = 3;
                    treq = 63;
                    tdigits = 6;
                }
                    break;
            }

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
