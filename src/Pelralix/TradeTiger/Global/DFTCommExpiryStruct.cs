/*
 * One commodity expiry: ExpiryDate is a millisecond offset from Constants.DFTdtPingTime, and
 * DelDeactActFlag is the char whose code is the flag byte.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public partial class DFTCommExpiryStruct
    {
        public Int64 ExpiryDate;
        public byte flag;
        public Int64 MinLotQty;
        public int TradingUnitFactor;
        public DFTCommCFSStruct[] Others;

        public char DelDeactActFlag
        { get { return Convert.ToChar(flag); } }
    }
}
