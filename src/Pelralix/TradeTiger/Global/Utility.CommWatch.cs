using Pelralix.TradeTiger.Research;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// The MT-bills search of a today's-calls row (its hyperlink on a double click). No MT-bills
        /// address is set, so the search opens nothing for any row.
        /// </summary>
        public static void MTBillsSearch(ResearchMaster master, SimpleResearchCall item)
        {
            if (master == null || item == null)
                return;
        }
    }
}
