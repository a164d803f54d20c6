/*
 * Abstract base for a labelled group of search results; the constructor fixes Label, while Results
 * starts null until something assigns it.
 */
using A;
using System.Collections.Generic;
using System.Windows;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal abstract class SearchResultGroup
    {
        
        public readonly string Label;
        public List<ISearchResult> Results;

        
        public SearchResultGroup(string label)
        {
            Label = label;
        }
    }
}
