/*
 * Connects the mutual-fund order report control to the rest of the client: it creates that
 * control, subscribes to its events and routes each event to the main window, the feed-side MF
 * market watch windows or the trading server. Report requests are the busiest path. The handler
 * picks a cached MFT exchange list by the response string, gives it to the control under that
 * list's lock, and then sends the request string to the primary trading server.
 * InitializeMFOrderReport must run before the control can raise any event, because it both builds
 * the instance and attaches the handlers. Apart from the error handler, each handler with a body
 * wraps its work in a try block and shows any exception text in a message box instead of letting
 * it propagate.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Docking;

using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.Tools;

#endregion

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {


        private void OnBulkOrderRequestSend(Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode tranCode, string requestString)
        {
        }









        /// <summary>
        /// Shows the error text from a report control unchanged. It has no try block, so an
        /// exception from the message box itself reaches the code that raised the event.
        /// </summary>
        private void OrderReportControl_Error(object sender, string ErrorMessage)
        {
            CustomMessageBox.CustomMessageBox.Show(ErrorMessage);
        }

        /// <summary>
        /// Calling this again puts a fresh control in oMFOrderReportControl, while the earlier
        /// instance keeps the handlers attached to it. If one subscription throws, the catch shows
        /// the exception and the subscriptions after it stay unattached.
        /// </summary>
        internal void InitializeMFOrderReport()
        {
            try
            {
                // The report control is made here, and the handlers attached below belong to
                // that instance.
                oMFOrderReportControl = new MFOrderReportControlRep();

                // Report requests go to the handler that refreshes a cached list and then sends
                // the request on to the trading server.
                this.oMFOrderReportControl.OnOrderReportRequest += new MFOrderReportControlRep.OnOrderReportRequestHandler(oMFOrderReportControl_OnOrderReportRequest);

                this.oMFOrderReportControl.OnModifyOrder += new MFOrderReportControlRep.OnModifyOrderHandler(oMFOrderReportControl_OnModifyOrder);

                this.oMFOrderReportControl.OnMultipleScripAdded += new MFOrderReportControlRep.OnMultipleScripAddedHanlder(oMFOrderReportControl_OnMultipleScripAdded);

                this.oMFOrderReportControl.OnAddInMarketWatch += new MFOrderReportControlRep.OnAddInMarketWatchHanlde(OMFOrderReportControl_OnAddInMarketWatch);

                // Trade confirmation text is passed on to the main window's message board.
                this.oMFOrderReportControl.OnOrderTradeConfirmation += new MFOrderReportControlRep.OnOrderTradeConfirmationHandler(oMFOrderReportControl_OnOrderTradeConfirmation);
            }
            catch (Exception ex) { CustomMessageBox.CustomMessageBox.Show(ex.ToString()); }
        }

        /// <summary>
        /// Builds only the downloader control and stores it in MasterDownloaderWindow. If the
        /// constructor throws, the field keeps its previous value and the exception text is shown.
        /// </summary>
        public void InitializeMasterDownloader()
        {
            try
            {
                // The control the exchanges report their master downloads to (MasterDownloaderWindow). Its request,
                // cancel, closing and per-exchange completion hook-ups are not compiled: nothing declares those events or
                // their handlers.
                this.MasterDownloaderWindow = new MasterDownloaderControl();
            }
            catch (System.Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void oMFOrderReportControl_OnOrderTradeConfirmation(Object sender, string strTrnadeMSG)
        {
            try
            {
                MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(strTrnadeMSG);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void OMFOrderReportControl_OnAddInMarketWatch(string excCode, List<MarketWatchItem> marketWatchItemList)
        {
            try
            {
                // The index goes up before the title is built, so each call numbers a new window.
                // With the index at 2, the window is added under the MF title prefix followed by
                // 3.
                MainWindow.Reference.MFMarketWatchIndex++;

                MFMarketWatchControl objMarketWatch = MainWindow.Reference.AddtheMFMarketWatch(Constants.MFMARKETWATCHWINDOWTITLEPREFIX + MainWindow.Reference.MFMarketWatchIndex.ToString(), excCode, true);

                // The title is then set on the first docked tool window whose content is any MF
                // market watch control, and it is replaced by the exchange code. If no such window
                // exists, toolWindow is null and the resulting exception is shown by the catch.
                ToolWindow toolWindow = MainWindow.Reference.dockSiteMain.ToolWindows.FirstOrDefault(o => o.Content is MFMarketWatchControl);
                toolWindow.Title = excCode.ToString();

                // The schemes are added through the control returned by AddtheMFMarketWatch, not
                // through the tool window found above.
                objMarketWatch.AddSchemesInWatchWindow(marketWatchItemList);
            }
            catch (Exception ex) { CustomMessageBox.CustomMessageBox.Show(ex.ToString()); }
        }

        private void oMFOrderReportControl_OnOrderReportRequest(Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode tranCode, string requestString, string responseString)
        {
            try
            {
                switch (responseString)
                {
                    // The case labels are compared to responseString, not to tranCode. Each
                    // matching label hands the cached list to its report page under that list's
                    // lock, so the grid never reads a list while another thread is changing it. An
                    // unmatched value refreshes nothing.
                    case "417825335":
                        lock (this.TradingServerExchanges.MFTExchange.OrderReportList)
                        {
                            this.oMFOrderReportControl.ParseMFOrderReport(this.TradingServerExchanges.MFTExchange.OrderReportList);
                        }
                        break;

                    case "3728997763":
                        lock (this.TradingServerExchanges.MFTExchange.PortfolioReportList)
                        {
                            this.oMFOrderReportControl.ParseMFPortfolioReport(this.TradingServerExchanges.MFTExchange.PortfolioReportList);
                        }
                        break;

                    case "1158313715":
                        lock (this.TradingServerExchanges.MFTExchange.SIPOrderReportList)
                        {
                            this.oMFOrderReportControl.ParseMFSIPOrderReport(this.TradingServerExchanges.MFTExchange.SIPOrderReportList);
                        }
                        break;

                    case "3508752557":
                        lock (this.TradingServerExchanges.MFTExchange.SIPOrderHistoryReportList)
                        {
                            this.oMFOrderReportControl.ParseMFSIPOrderHistory(this.TradingServerExchanges.MFTExchange.SIPOrderHistoryReportList);
                        }
                        break;

                    case "3799987242":
                        lock (this.TradingServerExchanges.MFTExchange.PositionReportResponseList)
                        {
                            this.oMFOrderReportControl.ParseMFRepPositionReport(this.TradingServerExchanges.MFTExchange.PositionReportResponseList);
                        }
                        break;

                    case "3633728212":
                        lock (this.TradingServerExchanges.MFTExchange.CashStatmentList)
                        {
                            this.oMFOrderReportControl.ParseMFCashStatementResponce(this.TradingServerExchanges.MFTExchange.CashStatmentList);
                        }
                        break;

                    case "3440849550":
                        lock (this.TradingServerExchanges.MFTExchange.CustomerProfileResponceList)
                        {
                            this.oMFOrderReportControl.ParseMFRepCustomerProfileResponce(this.TradingServerExchanges.MFTExchange.CustomerProfileResponceList);
                        }
                        break;

                    case "575899834":
                        lock (this.TradingServerExchanges.MFTExchange.NamineeDetialsList)
                        {
                            this.oMFOrderReportControl.ParseMFRepNamineeDetails(this.TradingServerExchanges.MFTExchange.NamineeDetialsList);
                        }
                        break;
                }

                // The request goes to the primary trading server after the switch, whether or not
                // a label matched. Any page refreshed above therefore shows what its list held
                // before this request was sent. The second argument is passed as false.
                this.TradingServer.SendToPrimary(requestString, false);
            }

            catch (Exception ex) { CustomMessageBox.CustomMessageBox.Show(ex.ToString()); }
        }

        private void oMFOrderReportControl_OnMultipleScripAdded(object sender, string stype, List<MarketWatchItem> marketWatchItemList)
        {
            try
            {
                // stype is the key that selects a market watch window in the feed server's MF
                // collection, and the whole list of schemes goes to that window. Any exception
                // from the lookup or from the add is shown by the catch.
                this.FeedServerExchanges.DicMFMarketWatchCollection[stype].AddSchemesInWatchWindow(marketWatchItemList);
            }
            catch (Exception ex) { CustomMessageBox.CustomMessageBox.Show(ex.ToString()); }
        }

        private void oMFOrderReportControl_OnModifyOrder(MFOrderInfo e)
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult messBox = CustomMessageBox.CustomMessageBox.Show("Under Development", "Modify Order");
            }
            catch (Exception ex) { CustomMessageBox.CustomMessageBox.Show(ex.ToString()); }
        }
    }
}
