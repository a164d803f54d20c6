using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// The smart search's keyword tables (SmartSearchViewModel.LoadFromExcel fills them from the
    /// keyword file): the module keywords, the search parameters and the help phrases by key, which
    /// the suggestion window offers.
    /// </summary>
    internal static class ResourceSearchKeyword
    {
        private static readonly List<SearchKeyWord> keyWords = new List<SearchKeyWord>();
        private static readonly Dictionary<string, SearchParamWord> searchParams = new Dictionary<string, SearchParamWord>();
        private static readonly Dictionary<string, FAQ> faqParameters = new Dictionary<string, FAQ>();

        internal static List<SearchKeyWord> KeyWords { get { return keyWords; } }

        internal static void AddKeyWord(SearchKeyWord keyWord)
        {
            lock (keyWords)
            {
                keyWords.Add(keyWord);
            }
        }

        /// <summary>A later row of the same key replaces the earlier one.</summary>
        internal static void AddSearchParam(string key, SearchParamWord param)
        {
            lock (searchParams)
            {
                searchParams[key] = param;
            }
        }

        internal static void AddFAQParameter(string key, FAQ parameter)
        {
            lock (faqParameters)
            {
                faqParameters[key] = parameter;
            }
        }
    }
}
