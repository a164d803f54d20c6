using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// RemoveAll for the report lists, which are BindingLists (List&lt;T&gt;.RemoveAll's
    /// behaviour), for RequestUtilityNew, its caller.
    /// </summary>
    public static class BindingListExtensions
    {
        public static int RemoveAll<T>(this BindingList<T> list, Predicate<T> match)
        {
            int removed = 0;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (match(list[i]))
                {
                    list.RemoveAt(i);
                    removed++;
                }
            }
            return removed;
        }
    }
}
