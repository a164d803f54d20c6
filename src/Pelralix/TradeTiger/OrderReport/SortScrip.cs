using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// A scrip in a report's scrip filter list: the name shown and the key the list sorts on.
    /// Two items are the same scrip when their names match (ScripComparar).
    /// </summary>
    public class SortScrip
    {
        public static readonly IEqualityComparer<SortScrip> ScripComparar = new ScripNameComparer();

        public string Scrip { get; set; }

        public string SortIndex { get; set; }

        private class ScripNameComparer : IEqualityComparer<SortScrip>
        {
            public bool Equals(SortScrip x, SortScrip y)
            {
                if (x == null || y == null)
                    return x == y;
                return string.Equals(x.Scrip, y.Scrip, StringComparison.Ordinal);
            }

            public int GetHashCode(SortScrip obj)
            {
                return obj == null || obj.Scrip == null ? 0 : obj.Scrip.GetHashCode();
            }
        }
    }
}
