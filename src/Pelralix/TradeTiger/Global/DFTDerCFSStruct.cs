/*
 * One code group under a derivative expiry, with instrument, option and index data.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTDerCFSStruct
    {
        public Int16 OptionType;
        public Int16 InstrumentType;
        public string ScipCodesWithStrikes;
        public string IndexString;
    }
}
