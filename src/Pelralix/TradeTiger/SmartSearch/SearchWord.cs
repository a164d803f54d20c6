using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch {
    /// <summary>
    /// One word of the typed query, with its position, its kind and a flag that it has been
    /// handled.
    /// </summary>
    public class SearchWord {
        private int _index;
        private string _text;
        private KeyWordType _searchType;
        private bool _isProcessed;
        private List<int> _indexes;
        private ModuleSelectedBy _modSelectionBy;
        private bool _isPerfectWordRecognised;

        public int WordNumber { get => _index; set => _index = value; }
        public string Word { get => _text; set => _text = value; }
        /// <summary>
        /// The word as the modules that look it up read it: the same text as Word.
        /// </summary>
        public string SearchScriptName { get => _text; set => _text = value; }
        public KeyWordType KeyWordType { get => _searchType; set => _searchType = value; }
        public bool IsProcessed { get => _isProcessed; set => _isProcessed = value; }
        /// <summary>
        /// Set once the word is matched to a keyword, scrip or value.
        /// </summary>
        public bool IsPerfectWordRecognised { get => _isPerfectWordRecognised; set => _isPerfectWordRecognised = value; }
        /// <summary>
        /// Holds several positions alongside the single WordNumber.
        /// </summary>
        public List<int> WordCount { get => _indexes; set => _indexes = value; }
        /// <summary>
        /// Records how the module was chosen for this word.
        /// </summary>
        public ModuleSelectedBy SelectedBy { get => _modSelectionBy; set => _modSelectionBy = value; }
    }
}
