/*
 * One code group under a commodity expiry; the parser splits ScipCodesWithStrikes and copies
 * tickSize into each entry.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTCommCFSStruct
    {
        public Int16 OptionType;
        public Int16 InstrumentType;
        public string ScipCodesWithStrikes;
        public string OfType;
        public int tickSize;
    }
}
