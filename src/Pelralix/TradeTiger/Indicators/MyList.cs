using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class MyList<T> : List<T>
    {
        private Int32 allowedCount;
        public MyList(Int32 maxCount)
        {
            allowedCount = maxCount;
        }
        public MyList()
        {
        }

        /// <summary>
        /// Only this method trims; plain Add ignores the limit.
        /// </summary>
        public void AddData(T item)
        {
            base.Add(item);
            // Removal follows the add, so at most allowedCount items remain, e.g. 3
            // keeps 3.
            if (this.Count > allowedCount)
            {
                RemoveAt(0);
            }
        }
    }
}
