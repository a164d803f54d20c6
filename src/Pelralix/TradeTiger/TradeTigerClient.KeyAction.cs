using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using static ActiproSoftware.Windows.Controls.Docking.DockSite;
namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// This method initializes Advance Bulk Order User control.
        /// And registers the events for it.
        /// </summary>
        public void InitializeAdvanceBulkOrder()
        {
            try
            {
                // Each call builds a new control and wires all its handlers to this client,
                // replacing any earlier instance.
                AdvanceBulkOrderWindow = new UCBulkOrderNew();
                AdvanceBulkOrderWindow.OnShowOrder = ShowOrderPanel;
                AdvanceBulkOrderWindow.OnAddScrip = ShowAddScripWindow;
                AdvanceBulkOrderWindow.OnSendOrder = PlaceAdvanceBulkOrder;
                AdvanceBulkOrderWindow.OnGraphHeadRequest = SendMarketWatchRequest;
                AdvanceBulkOrderWindow.OnBigTradeReqForOrder = OrderWindowNew_OnBigTradeReqForOrder;
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// This Event is invoked when user wants to open any 
        /// Order Panel to show it on the screen.
        /// </summary>
        /// <param name="i">
        /// This Parameter will differentiate the order Panel which is to show.
        /// </param>
        /// <param name="order">
        /// The order to show.
        /// </param>
        private void ShowOrderPanel(int i, IOrder order)
        {
            try
            {
                PopulateOrder(order, null, OrderInvoke.None, i);
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// This Method is used to subscribe the list of scrips received from Bulk Order Panel. 
        /// </summary>
        /// <param name="joinedWatchItems">This is the list of scrip to be subscribed.</param>
        /// <param name="module">The module requesting the subscription.</param>
        internal void SendMarketWatchRequest(List<MarketWatchItem> joinedWatchItems, TTModules module)
        {
            try
            {
                // A null or empty list sends nothing, which also keeps the trailing-separator
                // removal below from running on an empty builder.
                if (joinedWatchItems != null && joinedWatchItems.Count != 0)
                {
                    StringBuilder reqBuilder = new StringBuilder();
                    for (int i = 0; i < joinedWatchItems.Count; i++)
                        reqBuilder.Append(joinedWatchItems[i].ExchangeSegment + joinedWatchItems[i].ScripCode).Append("|");
                    // Drops the final "|", e.g. items "NSEEQ1" and "NSEEQ2" give "NSEEQ1|NSEEQ2".
                    reqBuilder.Remove(reqBuilder.Length - 1, 1);
                    string dscrpStr = null;
                    var mktWtachReq = FeedServerExchanges.BuildFeedRequest(reqBuilder, 3070.ToString(), out dscrpStr);
                    // The descriptor links the reply back to the module that asked. Dictionary.Add
                    // throws if the same descriptor is already pending; the catch below logs it
                    // and the request is not sent.
                    Constants.dicMultipleScripReq.Add(dscrpStr, module);
                    Trackers.Reference.GetCoreHandlerInstance().SendRequestForTradeWatch(mktWtachReq, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }
        }

        /// <summary>
        /// Passes the big trade rates of a scrip to the order window or to the bulk order window.
        /// </summary>
        /// <param name="exchange">string</param>
        /// <param name="scripCode">string</param>
        public void OrderWindowNew_OnBigTradeReqForOrder(string exchange, string scripCode, TTModules ttModule)
        {
            try
            {
                // Only the main window and the bulk order window take big-trade quotes. Other
                // modules are ignored.
                if (ttModule == TTModules.MAINWINDOW)
                {
                    OrderWindow.ThinOrderData(MarketDataCollection.GetTick(scripCode));
                }
                else if (ttModule == TTModules.BULKORDER)
                {
                    AdvanceBulkOrderWindow.OnDtsChanged(MarketDataCollection.GetTick(scripCode));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }

        }

        /// <summary>
        /// The advance bulk order panel's send: each order of the panel opens in the order window, as the panel's
        /// show-order request opens one, and is placed from there.
        /// </summary>
        private void PlaceAdvanceBulkOrder(List<IOrder> orders)
        {
            foreach (IOrder order in orders)
                PopulateOrder(order, null, OrderInvoke.None, 0);
        }
    }
}
