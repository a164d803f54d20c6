using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The exchange letter of a feed code that the ticker's route (FeedServerExchanges.SetValueIntoTicker) switches on.
    /// </summary>
    internal static class EncodingHelper
    {
        /// <summary>
        /// The letter of the feed exchange's code, as the ticker's route pairs each letter with an exchange: N NSE cash
        /// (NC), D NSE derivatives (NF), U NSE currency (RN, NR), C BSE cash (BC), M MCX (MX), Z MCX currency (RM), W NCDEX
        /// (NX), B BSE derivatives (BF); UnKnown for another code.
        /// </summary>
        internal static Constants.ExCode DecodeExchangeCode(string exchangeCode)
        {
            switch (exchangeCode)
            {
                case "NC": return Constants.ExCode.N;
                case "NF": return Constants.ExCode.D;
                case "RN": case "NR": return Constants.ExCode.U;
                case "BC": return Constants.ExCode.C;
                case "MX": return Constants.ExCode.M;
                case "RM": return Constants.ExCode.Z;
                case "NX": return Constants.ExCode.W;
                case "BF": return Constants.ExCode.B;
                default: return Constants.ExCode.UnKnown;
            }
        }
    }
}
