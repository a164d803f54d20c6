/*
 * Static registries live here for the whole process. Order history stores an order and its invoke
 * under a string key, and a parallel list keeps the keys in insertion order; objLock guards both.
 * Bulk requests map a key to a grid row ID and are guarded by locking on that dictionary itself.
 * Use AddOrder and Remove so the list and the history dictionary stay in step.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.OrderServices
{
    public class OrderConstants
    {
        #region '-- Private Variable(s) --'

        static Dictionary<string, Tuple<IOrder, OrderInvoke>> dicOrderHistory = new Dictionary<string, Tuple<IOrder, OrderInvoke>>();
        /// <summary>
        /// Keys of dicOrderHistory in insertion order; guarded by objLock.
        /// </summary>
        static List<string> orderKeys = new List<string>();
        static object objLock = new object();

        private static Dictionary<string, int> dicBulkOrderReq = new Dictionary<string, int>();

        /// <summary>
        /// Keys follow CashMarginScrip equality, so entries that differ only in case, product type
        /// or ReqID collapse into one.
        /// </summary>
        public static Dictionary<CashMarginScrip, CashMarginScripData> dicBulkCashMargin = new Dictionary<CashMarginScrip, CashMarginScripData>();

        #endregion

        #region '-- Order History Methods --'

        public static bool IsOrderExists(string key)
        {
            lock (objLock)
            {
                return dicOrderHistory.ContainsKey(key);
            }
        }

        public static Tuple<IOrder, OrderInvoke> GetOrder(string key)
        {
            lock (objLock)
            {
                // IsOrderExists takes objLock again on the same thread. C# locks are re-entrant,
                // so this does not deadlock.
                if (IsOrderExists(key)) return dicOrderHistory[key];

                return null;
            }
        }

        public static void AddOrder(string key, IOrder order, OrderInvoke orderInvoke)
        {
            lock (objLock)
            {
                // A duplicate key is ignored and the first order stays registered.
                if (!IsOrderExists(key))
                {
                    dicOrderHistory.Add(key, Tuple.Create(order, orderInvoke));
                    orderKeys.Add(key);
                }
            }
        }

        public static void Remove(string key)
        {
            lock (objLock)
            {
                if (IsOrderExists(key))
                {
                    dicOrderHistory.Remove(key);
                    orderKeys.Remove(key);
                }
            }
        }

        /// <summary>
        /// The result holds up to five orders, newest first. It is empty when history is empty, and
        /// any exception is logged, returning whatever was gathered so far.
        /// </summary>
        public static List<IOrder> TakeFirst5Order()
        {
            // Each call builds its own list, so concurrent callers do not share results.
            List<IOrder> orders = new List<IOrder>();

            try
            {
                lock (objLock)
                {
                    // orderKeys holds keys in insertion order, so the newest entries come last.
                    foreach (var key in Enumerable.Reverse(orderKeys).Take(5)) orders.Add(dicOrderHistory[key].Item1);
                }

                return orders;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLogHandler("TakeFirst5Order()", ex.ToString());
            }

            return orders;
        }

        #endregion

        #region '-- Bulk Order Methods --'

        public static void AddBulkOrderReq(string key, int rowID)
        {
            lock (dicBulkOrderReq)
            {
                // Dictionary.Add throws on a duplicate key, and this method does not catch it.
                dicBulkOrderReq.Add(key, rowID);
            }
        }

        public static void RemoveBulkOrderReq(string key)
        {
            lock (dicBulkOrderReq)
            {
                if (dicBulkOrderReq.ContainsKey(key)) dicBulkOrderReq.Remove(key);
            }
        }

        public static int GetBulkOrderRowID(string key)
        {
            lock (dicBulkOrderReq)
            {
                int rowID = 0;
                // Reading a row ID also removes it, so a second read of the same key, or a read of
                // an unknown key, returns 0.
                if (dicBulkOrderReq.TryGetValue(key, out rowID)) dicBulkOrderReq.Remove(key);
                return rowID;
            }
        }

        /// <summary>
        /// Unlike GetBulkOrderRowID, this check leaves the entry in place.
        /// </summary>
        public static bool IsBulkOrderReqExit(string key)
        {
            lock (dicBulkOrderReq)
            {
                return dicBulkOrderReq.ContainsKey(key);
            }
        }

        public static void ClearBulkOrderReq()
        {
            lock (dicBulkOrderReq)
            {
                dicBulkOrderReq.Clear();
            }
        }

        #endregion

    }
}
