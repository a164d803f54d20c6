/*
 * Compares keywords by their Keyword text after lower-casing and trimming, and hashes that same
 * normalised text so keywords that compare equal share a hash.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch {
    public class SeacrhComparer : IEqualityComparer<SearchKeyWord> {
        
        public bool Equals(SearchKeyWord x, SearchKeyWord y) {
            // Any null argument, even two nulls, counts as unequal.
            if (x == null || y == null) {
                return false;
            }
            if (x.Keyword.ToLower().Trim().Equals(y.Keyword.ToLower().Trim())) {
                return true;
            }
            return false;
        }

        public int GetHashCode(SearchKeyWord obj) {
            return obj.Keyword.ToLower().Trim().GetHashCode();
        }
    }
}
