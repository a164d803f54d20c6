using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    // The two lists of SmartSearchViewModel that the parameter hunters read (SearchModuleList: SSScanner, SSLayout, SSHeatMap,
    // SSFAQ, SSDynamicOneClickFilter, SSPredefinedMarketWatch …; lstSearchWords: SSOneClickFilter, SSBuy, SSSell).
    public partial class SmartSearchViewModel
    {
        /// <summary>
        /// The search word list
        /// </summary>
        public List<SearchWord> lstSearchWords = new List<SearchWord>();

        /// <summary>
        /// Gets or sets the search module list.
        /// </summary>
        /// <value>
        /// The search module list.
        /// </value>
        public Dictionary<SS_Modules, object> SearchModuleList = new Dictionary<SS_Modules, object>();
    }
}
