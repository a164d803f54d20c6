/*
 * Compares scrips by ScripCode alone, so two distinct Scrip objects with the same code count as
 * one in hashed collections or Distinct.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class ScripComparer : IEqualityComparer<Scrip>
    {
        #region IEqualityComparer<Scrip> Members

        public bool Equals(Scrip x, Scrip y)
        {
            // Null arguments are handled, as in GetHashCode below.
            if (ReferenceEquals(x, y))
                return true;
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return false;
            return x.ScripCode == y.ScripCode;
        }


        public int GetHashCode(Scrip obj)
        {
            if (obj == null)
                return 0;

            // A null ScripCode hashes to 0, matching Equals, where two null codes are equal.
            if (obj.ScripCode == null)
                return 0;

            return obj.ScripCode.GetHashCode();
        }


        #endregion
    }
}
