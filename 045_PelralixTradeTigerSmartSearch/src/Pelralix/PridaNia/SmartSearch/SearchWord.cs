using System.Collections.Generic;

namespace Pelralix.PridaNia.SmartSearch {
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

        public int Index { get => _index; set => _index = value; }
        public string Text { get => _text; set => _text = value; }
        public KeyWordType SearchType { get => _searchType; set => _searchType = value; }
        public bool IsProcessed { get => _isProcessed; set => _isProcessed = value; }
        /// <summary>
        /// Holds several positions alongside the single Index.
        /// </summary>
        public List<int> Indexes { get => _indexes; set => _indexes = value; }
        /// <summary>
        /// Records how the module was chosen for this word.
        /// </summary>
        public ModuleSelectedBy ModSelectionBy { get => _modSelectionBy; set => _modSelectionBy = value; }
    }
}
