using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Texts the smart search's option chain hunter sets and logs with.
    /// </summary>
    internal static class StringConstant
    {
        /// <summary>The instrument of an option chain on an index (SSOptionChain sets "OPTIDX").</summary>
        public const string OPTION_CHAIN_INDICES = Constants.Instrument.OPTIDX;

        /// <summary>Stands between a class name and the method named in a log line.</summary>
        public const string METHOD = " Method ";
    }
}
