/*
 * Holds one parameter word: the module it belongs to, the word, its alias strings, display text
 * and a database function name. The properties only store values, and the alias list stays null
 * until assigned.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch {
    public class SearchParamWord {
        private SS_Modules _paramModule;
        private string _paramWord;
        private List<string> _paramAlias;
        private string _paramText;

        public SS_Modules ParamModule { get => _paramModule; set => _paramModule = value; }
        public string ParamWord { get => _paramWord; set => _paramWord = value; }
        public List<string> ParamAlias { get => _paramAlias; set => _paramAlias = value; }
        public string ParamText { get => _paramText; set => _paramText = value; }
        /// <summary>The database function of the keyword file's row (SmartSearchViewModel.LoadFromExcel).</summary>
        public string strDbFunction { get; set; }
    }
}
