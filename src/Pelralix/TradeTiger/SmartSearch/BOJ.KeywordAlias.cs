namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Pairs a keyword with its other accepted spellings; both setters are private, so values can
    /// only be set from inside this class.
    /// </summary>
    internal class KeywordAlias
    {
        private string keyword;
        private string[] alias;

        public string Keyword
        {
            get
            {
                return this.keyword;
            }
            private set
            {
                this.keyword = value;
            }
        }

        /// <summary>
        /// The array itself is returned, so callers can change its elements in place even though
        /// the property cannot be reassigned.
        /// </summary>
        public string[] Alias
        {
            get
            {
                return alias;
            }
            private set
            {
                alias = value;
            }
        }
    }
}
