using System;
using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.TraderLibrary;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.MarketWatch;
using Microsoft.Win32;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdvanceOptionChain;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.StockBoard;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using System.Net.Http;
using System.Dynamic;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.MarketDepth;
using System.Security.Principal;
using Pelralix.TradeTiger.AddScrip;
using System.Windows.Automation.Provider;
using System.Media;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void InitializeAdminReport()
        {
            try
            {
                AdminReportWindow = new AdminReportRep();
                AdminReportWindow.OnLogger += AdminReportWindow_OnLogger;
                AdminReportWindow.OnRequest += AdminReportWindow_OnRequest;
                AdminReportWindow.OnModifyOrder += AdminReportWindow_OnModifyOrder;
                AdminReportWindow.OnCancelAllOrder += AdminReportWindow_OnCancelAllOrder;
                AdminReportWindow.OnAddToMarketWatch += AdminReportWindow_OnAddToMarketWatch;
                AdminReportWindow.OnLoadScripForAdminReport += AdminReportWindow_OnLoadScripForAdminReport;
                AdminReportWindow.OnTickReqForOrder += AdminReportWindow_OnTickReqForOrder;
                AdminReportWindow.OnGraphMarketPriceRequest += AdminReportWindow_OnGraphRequestMarketPrice;
                AdminReportWindow.OnOrderDetailRequest += AdminReportWindow_OnOrderDetailRequest;
                AdminReportWindow.OnBuySell += AdminReportWindow_OnBuySell;
                AdminReportWindow.OnShtRepReq += AdminReportWindow_OnShtRepReq;
                AdminReportWindow.OnSqaureOffAllOrder += AdminReportWindow_OnSqaureOffAllOrder;
                AdminReportWindow.OnTransfer += AdminReportWindow_OnTransfer;
                AdminReportWindow.OnOpenEODReport += AdminReportWindow_OnOpenEOD;
                AdminReportWindow.OnInvokeGraph += UcRelativeStrength_OnInvokeGraph;
                AdminReportWindow.OnDetailsReport = ShowReportDetails;
                AdminReportWindow.OnModifyCancelOrder = ModifyCancelOrder;
                AdminReportWindow.OnShowKYCMsg = ShowKYCMsg;
                AdminReportWindow.OnPopUpOrder += AdminReportWindow_OnPopUpOrder;
                AdminReportWindow.OnProcessAllOrder += AdminReportWindow_OnProcessAllOrder;
                AdminReportWindow.OnProcessAllOrderNew = AdminReportWindow_OnProcessAllOrder;

            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error(ex);
            }
        }

        /// <summary>
        /// Bulk processing reached through both the event and the OnProcessAllOrderNew delegate
        /// ends up here, with both trailing flags passed as false.
        /// </summary>
        private void AdminReportWindow_OnProcessAllOrder(System.Collections.Generic.List<IOrder> obj, OrderType orderType, OrderInvoke invokedBy)
        {
            ProcessAllOrders(obj, orderType, invokedBy, false, false);
        }

        /// <summary>
        /// Only an order that still has an unfilled quantity (its quantity less what was executed)
        /// opens the modify window. A fully filled, cancelled or rejected order has none left and
        /// only gets an information message.
        /// </summary>
        private void AdminReportWindow_OnPopUpOrder(IOrder order, OrderInvoke invokedBy = OrderInvoke.ADMIN_REPORT)
        {
            if (order.Quantity - Utility.ParseIntValue(order.ExecutedQty) > 0)
            {
                ORDModify(this, order, null, invokedBy);
            }
            else
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Order cannot be modify or cancel.", "Information");

            }
        }

        private void AdminReportWindow_OnOpenEOD(string request)
        {
            try
            {
                // Both branches pass the same single-argument array to the end-of-day app. The
                // only difference is whether an unlock has to happen before launch.
                if (!Constants.IsTerminalLocked)
                {

                    string[] args = new[] { request };
                    Utility.OpenExternalApplication(MainWindow.Reference, args, FoldersPath.EndOfDayApp,
                        Pelralix.TradeTiger.Links.WebLinks.OpenSecure);
                }
                else
                {
                    // While the terminal is locked, the unlock prompt is shown first. The
                    // end-of-day tool starts only if that prompt reports success.
                    UnlockProcess(Constants.TerminalLocked);
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        string[] args = new[] { request };
                        Utility.OpenExternalApplication(MainWindow.Reference, args, FoldersPath.EndOfDayApp,
                            Pelralix.TradeTiger.Links.WebLinks.OpenSecure);
                        // The unlock flag is reset after use so that one unlock does not let a
                        // later request skip the prompt.
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error(ex);
            }
        }

        private void AdminReportWindow_OnTransfer(string request)
        {
            TransferHandler.Transfer(request, false);
        }

        /// <summary>The admin report's log lines go to the program's log.</summary>
        private void AdminReportWindow_OnLogger(object sender, string message)
        {
            Logger.Logger.Write(message);
        }

        /// <summary>
        /// The admin report's request goes to the trading server on the primary link. The NSE cash trade link, which
        /// reads the admin report's replies into the report (NCTExchange), starts the rows and columns of this request
        /// afresh: its reply hands on every row received so far.
        /// </summary>
        private void AdminReportWindow_OnRequest(object sender, string request)
        {
            NCTExchange link = TradingServerExchanges != null ? TradingServerExchanges.NCTradeExchange : null;
            if (link != null)
            {
                link.AdminorderRptList.Clear();
                link.AdminRptColumn = string.Empty;
            }
            TradingServer.SendToPrimary(request, false);
        }

        /// <summary>An order of the report to modify: the order window on it.</summary>
        private void AdminReportWindow_OnModifyOrder(OrderInfo order, bool isWindow)
        {
            ShowOrderWindow(Constants.OrderType.Modify, order);
        }

        /// <summary>The report's orders to cancel: the order window on each, to cancel it.</summary>
        private void AdminReportWindow_OnCancelAllOrder(List<OrderInfo> orders, Constants.OrderType orderType)
        {
            orders.ForEach(order => ShowOrderWindow(Constants.OrderType.Cancel, order));
        }

        /// <summary>A new order on a row's scrip and client: the order window on it.</summary>
        private void AdminReportWindow_OnBuySell(object sender, OrderInfo order)
        {
            ShowOrderWindow(Constants.OrderType.New, order);
        }

        /// <summary>The report's positions to square off: the bulk order composer, in square-off mode, on them.</summary>
        private void AdminReportWindow_OnSqaureOffAllOrder(List<OrderInfo> orders)
        {
            ShowBulkOrderWindow(orders.FirstOrDefault(), orders, true, true);
        }

        /// <summary>The report's scrips go into the market watch (the admin report's module).</summary>
        private void AdminReportWindow_OnAddToMarketWatch(string reportName, List<MarketWatchItem> items)
        {
            FeedServerExchanges.AddScripsToMarketWatch(items, true, Constants.TTModules.AdminReport);
        }

        /// <summary>The report asks for an exchange's scrips: the feed exchange's scrip master (name to code), as the bulk order composer gets it.</summary>
        private void AdminReportWindow_OnLoadScripForAdminReport(object sender, string exchange)
        {
            FeedExchange feed = exchange == "NC" ? FeedServerExchanges.NCExchange : exchange == "NF" ? FeedServerExchanges.NFExchange
                : exchange == "BC" ? FeedServerExchanges.BCExchange : exchange == "BF" ? FeedServerExchanges.BFExchange
                : exchange == "MX" ? FeedServerExchanges.MXExchange : exchange == "NX" ? FeedServerExchanges.NXExchange
                : exchange == "RN" ? (FeedExchange)FeedServerExchanges.RNExchange : null;
            if (feed != null && feed.ReverseScripMaster != null)
            {
                AdminReportWindow.LoadScrip(exchange, feed.ReverseScripMaster);
            }
        }

        /// <summary>The market price of an order's scrip: its quote, handed to the report's rows of that scrip.</summary>
        private void AdminReportWindow_OnTickReqForOrder(object sender, string exchange, string scripCode)
        {
            Tick tick = GraphHeadRequest(exchange, scripCode);
            if (tick != null)
            {
                AdminReportWindow.UpdateMarketPrice(tick);
            }
        }

        /// <summary>The report's scrips are subscribed, so their ticks reach the report (UpdateMarketPrice).</summary>
        private void AdminReportWindow_OnGraphRequestMarketPrice(List<MarketWatchItem> items)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(items, true, Constants.TTModules.AdminReport);
        }

        /// <summary>
        /// The detail of an order of the report: the request goes to the trading server, and the NSE cash trade link
        /// hands its detail reply to the admin report's handler (ReportData.isAdminRptOrderDetail).
        /// </summary>
        private void AdminReportWindow_OnOrderDetailRequest(Constants.TradeRequestTranCode tranCode, string request)
        {
            ReportData.isAdminRptOrderDetail = true;
            TradingServer.SendToPrimary(request, false);
        }

        /// <summary>A short report the report asks for goes to the trading server.</summary>
        private void AdminReportWindow_OnShtRepReq(object sender, string request, string exchange)
        {
            TradingServer.SendToPrimary(request, false);
        }

        /// <summary>The details of a report row: its columns and values, under the report's name.</summary>
        private void ShowReportDetails(ReportsName name, DataRow row, bool isLive)
        {
            string details = string.Join(Environment.NewLine, row.Table.Columns.Cast<DataColumn>().Select(column => column.ColumnName + ": " + Convert.ToString(row[column])));
            CustomMessageBox.CustomMessageBox.Show(details, name.ToString());
        }

        /// <summary>An order of the report to modify or cancel: the order window on it (ORDModify).</summary>
        private void ModifyCancelOrder(IOrder order, OrderInvoke invokedBy)
        {
            ORDModify(this, order, null, invokedBy);
        }

        /// <summary>Opens the order window on the order, for the action it was invoked by (PopulateOrder).</summary>
        private void ORDModify(object sender, IOrder order, Tick tick, OrderInvoke invokedBy)
        {
            PopulateOrder(order, tick, invokedBy);
        }

        /// <summary>Each of the report's selected orders goes to the order window in turn, for the action it was invoked by.</summary>
        private void ProcessAllOrders(List<IOrder> orders, OrderType orderType, OrderInvoke invokedBy, bool isCancelOrder, bool isSingleOrder)
        {
            orders.ForEach(order => ORDModify(this, order, null, invokedBy));
        }

        /// <summary>The transfers the admin report asks for (its DP and margin transfer requests) go to the trading server.</summary>
        private static class TransferHandler
        {
            internal static void Transfer(string request, bool flag)
            {
                Reference.TradingServer.SendToPrimary(request, flag);
            }
        }
    }
}
