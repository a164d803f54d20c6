/*
 * A collection that groups items into buckets by integer priority, kept in a SortedDictionary so
 * that enumeration yields lower priorities first and items of equal priority in the order they
 * were added. Add creates buckets on demand, updates the count and stamps CashScripMaster items
 * with their priority. GetList() flattens the buckets into one scrip list, sorting each bucket by
 * a key chosen from its priority.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public class PriorityList<T> : IEnumerable<T>
    {
        /// <summary>
        /// Counts only items added through Add; changes made to a list returned by GetList(int) are
        /// not reflected here.
        /// </summary>
        int count;

        public int Count
        {
            get
            {
                return count;
            }
        }

        // internal data structure
        SortedDictionary<int, List<T>> dict;

        // default constructor
        public PriorityList()
        {
            dict = new SortedDictionary<int, List<T>>();
        }

        // add an item with given priority
        public void Add(T item, int priority)
        {
            // see if this priority already exists
            if (!dict.ContainsKey(priority))
            {
                // if not, create a list
                dict[priority] = new List<T>();
            }
			
			if(item is CashScripMaster)
			{
				((CashScripMaster)(object)item).Priority = priority.ToString();
			}

            // add this item to the list
            dict[priority].Add(item);
            count++;
        }

        // does an item with given priority exist?
        public bool ContainsKey(int priority)
        {
            return dict.ContainsKey(priority);
        }

        // get priorities present in the queue
        public IEnumerable<int> GetPriorities()
        {
            return dict.Keys;
        }

        // get item matching given priority
        public List<T> GetList(int priority)
        {
            // Throws KeyNotFoundException for a priority never added; check with ContainsKey
            // first. The live bucket is returned, not a copy.
            return dict[priority];
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (var item in dict)
            {
                foreach (var i in item.Value)
                {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// Clears the buckets and resets the count together so Count stays consistent with the
        /// contents.
        /// </summary>
        public void Clear()
        {
            dict.Clear();
            count = 0;
        }

        /// <summary>
        /// Only valid when T is CashScripMaster; for any other T the cast of a bucket throws
        /// InvalidCastException.
        /// </summary>
        public List<CashScripMaster> GetList()
        {
            var num = 0;
            foreach (var item in dict)
            {
                num += item.Value.Count;
            }

            // Capacity counts every item, including those in buckets that the loop below leaves
            // out.
            var valuesList = new List<CashScripMaster>(num);
            foreach (var item in dict)
            {
                // Priorities 0 and 4 sort by ScripCode, odd 1 to 13 by Symbol, even 2 to 14 by
                // ScripName; any other priority, such as 15 or -1, is dropped. With buckets 0 and
                // 2, the result is bucket 0 by ScripCode followed by bucket 2 by ScripName.
                // OrderBy is stable, so ties keep insertion order.
                if (item.Key == 0 || 4 == item.Key)
                {
                    valuesList.AddRange(((List<CashScripMaster>)(object)item.Value).OrderBy(e => e.ScripCode));
                }
                else if (1 == item.Key || (9 == item.Key) || (11 == item.Key) || (13 == item.Key) || (5 == item.Key) || (3 == item.Key) || (7 == item.Key))
                {
                    valuesList.AddRange(((List<CashScripMaster>)(object)item.Value).OrderBy(e => e.Symbol));
                }
                else if (2 == item.Key || (10 == item.Key) || (12 == item.Key) || (14 == item.Key) || (6 == item.Key) || (8 == item.Key))
                {
                    valuesList.AddRange(((List<CashScripMaster>)(object)item.Value).OrderBy(e => e.ScripName));
                }
            }
            return valuesList;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
