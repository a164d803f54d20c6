/*
 * One derivative expiry with lot size and code groups; DelDeactActFlag is the char whose code is
 * the flag byte.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTDerExpiryStruct
    {
        public Int64 ExpiryDate;
        public byte flag;
        public Int64 MinLotQty;
        public DFTDerCFSStruct[] Others;
        public char DelDeactActFlag
        { get { return Convert.ToChar(flag); } }
    }
}
