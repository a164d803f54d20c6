using Pelralix.TradeTiger.Research;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The kind of call a research product carries, as the research watches test it: ADVANCEDCALL for the products
        /// whose calls ResearchMaster holds in an AdvResearchCallHolder (multi-leg calls: delivery series, Nifty
        /// derivative strategy, commodity spread, pair trading, cross currency, option strategy), SIMPLECALL for
        /// every other product.
        /// </summary>
        public static string GetCallType(string productType)
        {
            switch (productType)
            {
                case Research_Constants.DELIVERY_SERIES:
                case Research_Constants.NIFTY_DERIVE_STRATEGY:
                case Research_Constants.COMMSPREAD:
                case Research_Constants.PAIRTRADING:
                case Research_Constants.CROSSCURRENCY:
                case Research_Constants.OPTION_STRATEGY:
                    return ADVANCEDCALL;
                default:
                    return SIMPLECALL;
            }
        }
    }
}
