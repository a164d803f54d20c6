using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DevExpress.Xpf.Grid;

using Pelralix.TradeTiger.Global;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;
using System.Windows.Controls.Primitives;

namespace Pelralix.TradeTiger.BulkOrder
{
    // ConverttopPushedOrderComm: another version's push of a commodity basket, which nothing calls.
    public partial class BulkOrderComposer : UserControl
    {
        /// <summary>
        /// Sends one client's orders in batches, calling SetBulkOrderParam for each order with a
        /// running sequence number.
        /// </summary>
        private void ConverttopPushedOrderComm(BulkOrderRequestCommodity requestComm
            , OrderReportHeader orderReportHeader)
        {
            try
            {

                // Keeps counting across all batches, so sequence numbers never restart between
                // batches.
                int pushedOrderCount = 0;

                bool isPostCat1ProConfigMQ = Constants.pushedOrdersComm.Contains(requestComm.ClientID.ToUpper());
                bool isPostCat1ProIpConfig = pushedOrdersComm.Contains(requestComm.ClientID.ToUpper());

                // Makes one batch per buy/sell value, taken in key order.
                var group = requestComm.Orders.GroupBy(e =>
                    e.BuySellType).OrderBy(e =>
                        e.Key);

                // Here orders is the request's own list, so removing items below also empties
                // requestComm.Orders.
                List<BulkorderItemComm> orders = requestComm.Orders;
                List<BulkorderItemComm> clientOrders = new List<BulkorderItemComm>();

                if (Constants.IsBulkOrderBuySellGrouping)
                {
                    foreach (var item in group)
                    {
                        foreach (var temp in item)
                        {
                            SetBulkOrderParam(temp, orderReportHeader.Clone(), (int)pushedOrderCount, requestComm);

                            clientOrders.Add(temp);
                            pushedOrderCount++;
                        }
                        // clientOrders is never cleared, so orders from earlier batches are
                        // removed again, which leaves the list unchanged.
                        foreach (var i in clientOrders)
                        {
                            orders.Remove(i);
                        }

                        // The pause follows every batch, including the last, and only for
                        // transaction code "N" with a positive delay.
                        if (requestComm.TransCode == "N" && Constants.BulkOrderTimeDelay > 0)
                        {
                            Thread.Sleep(Constants.BulkOrderTimeDelay);
                        }
                    }
                }
                else
                {
                    // The number of rounds is the largest number of orders for any one scrip. For
                    // example, scrip A with 3 orders and B with 1 gives 3 rounds. Max throws on an
                    // empty list, and the catch below reports it.
                    int maxRepeatedOrderCount = orders.GroupBy(m => m.ScripCode).Select(m => m.Count()).Max();
                    // This sorted copy replaces the request's list, so removals from here on leave
                    // requestComm.Orders unchanged. Sorting first means each round takes the
                    // lowest buy/sell value for a scrip first.
                    orders = orders.OrderBy(p => p.BuySellType).ToList();

                    for (int incr = 0; incr < maxRepeatedOrderCount; incr++)
                    {
                        // Each round sends at most one order per scrip, the first one still left.
                        // In the example, round 1 sends A and B, and rounds 2 and 3 send only A.
                        var item =
                              orders.GroupBy(e =>
                                  e.ScripCode).Select(e =>
                                      new { val = e.First() });

                        foreach (var temp in item)
                        {
                            SetBulkOrderParam(temp.val, orderReportHeader.Clone(), (int)pushedOrderCount, requestComm);

                            clientOrders.Add(temp.val);
                            pushedOrderCount++;
                        }
                        foreach (var i in clientOrders)
                        {
                            orders.Remove(i);
                        }

                        if (requestComm.TransCode == "N" && Constants.BulkOrderTimeDelay > 0)
                        {
                            Thread.Sleep(Constants.BulkOrderTimeDelay);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Any failure is reported through the confirmation event, and orders already sent
                // stay sent.
                RaiseOnOrderConformationEvent(ex.ToString() + ex.StackTrace);
            }
        }
    }
}
