namespace Pelralix.TradeTiger.Tools
{
    using System.Collections.Generic;

    public partial class SmartSearchWindow
    {
        // The search words and the modules found, which the search handlers read.
        public List<SearchWord> lstSearchWords = new List<SearchWord>();

        public Dictionary<SSConstants.SS_Modules, object> ModuleList = new Dictionary<SSConstants.SS_Modules, object>();
    }
}
