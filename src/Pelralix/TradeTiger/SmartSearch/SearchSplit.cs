namespace Pelralix.TradeTiger.SmartSearch {
    /// <summary>
    /// One piece of a split query, holding its kind, its text and a flag that it was recognised.
    /// </summary>
    public class SearchSplit {
        private KeyWordType _searchType;
        private string _searchValue;
        private bool _isExists;

        public KeyWordType KeyWordType { get => _searchType; set => _searchType = value; }
        public string KeyWord { get => _searchValue; set => _searchValue = value; }
        public bool IsPerfectWordRecognised { get => _isExists; set => _isExists = value; }
    }
}
