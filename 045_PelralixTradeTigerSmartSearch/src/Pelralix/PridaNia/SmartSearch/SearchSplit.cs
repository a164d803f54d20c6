namespace Pelralix.PridaNia.SmartSearch {
    /// <summary>
    /// One piece of a split query, holding its kind, its text and an IsExists flag.
    /// </summary>
    public class SearchSplit {
        private KeyWordType _searchType;
        private string _searchValue;
        private bool _isExists;

        public KeyWordType SearchType { get => _searchType; set => _searchType = value; }
        public string SearchValue { get => _searchValue; set => _searchValue = value; }
        public bool IsExists { get => _isExists; set => _isExists = value; }
    }
}
