using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Data;
using Binding = System.Windows.Data.Binding;
using CultureInfo = System.Globalization.CultureInfo;
using DateTime = System.DateTime;
using DayOfWeek = System.DayOfWeek;
using Exception = System.Exception;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        void ChartB2C(string data, int snackBarCount, bool OpenGraph, string bitMap, int Ticks)
        {
            // The requested tick setting is kept on the completion object, so it is applied when
            // the chart finishes on the UI thread.
            GraphCompleted graphCompleted = new GraphCompleted() { SelectedTicks = Ticks };
            try
            {
                DataProcessing.ManageChartB2C(TTObjectManager.Instance, bitMap, ParserProcessData.ReplaceDashinExDate(ref snackBarCount), OpenGraph);
                // The chart that was just opened is looked up by a fixed key, so ManageChartB2C
                // must have stored it under Constants.RecentlyOpenedGraph before this lookup, and
                // only the first TT instance is searched.
                graphCompleted.SelectedGraph = DictionaryExtensions.SearchFromCollection(TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection, Constants.RecentlyOpenedGraph);
                graphCompleted.SnackBarMessage = null;

                try
                {
                    // Complete runs on the UI dispatcher and blocks this feed thread until it
                    // returns. An InvalidOperationException here is logged under its own code, so
                    // a failed UI hand-off does not reach the general handler below.
                    var vb = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(graphCompleted.Complete));
                }
                catch (InvalidOperationException e)
                {
                    GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC239, e.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(ex);
            }
        }

        private void OnMsgNotificationHandler(object visual, String msg, MessageBoxButton button, MessageBoxImage image, CustomMsg customMsg)
        {
            OnMsgNotificationHandlerStruct mo = new OnMsgNotificationHandlerStruct();
            mo.msg = msg;
            mo.customMsg = customMsg;

            try
            {
                // On the UI thread the box is shown directly. From any other thread the same work
                // is marshalled through mo.onMsgNotification, because WPF windows may only be
                // created on the dispatcher thread.
                if (MainWindow.Reference.Dispatcher.CheckAccess())
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomExtensions.ShowMessageBox(mo.msg, mo.customMsg);

                    // A new TT instance is created only when the custom message reports its Yes
                    // button; any other answer leaves the current instances unchanged.
                    if (CustomExtensions.GetIsYesButton(mo.customMsg))
                    {
                        TTObjectManager.Instance.CreateNewTTinstance(mo.customMsg);
                    }
                }
                else
                {
                    var vb = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(mo.onMsgNotification));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC024, ex.ToString());
            }
        }

        private void FeedServerOrderRequestCallBack(Constants.OrderTradeType orderTradeType, Constants.NewOrderStatus buySell, MarketWatchItem selectedItemEventArgs)
        {
            TTObjectManager.Instance.FeedServerOrderRequestCallBack(MainWindow.Reference.Dispatcher, orderTradeType, buySell, selectedItemEventArgs);
        }

        private void ClientDisconnection(Constants.FeedDataTypes feedDataTypes)
        {
            // Only a Request feed sends a reason text with the disconnect; every other feed type
            // passes null. The same reason goes to both primary and secondary clients, so neither
            // stays connected alone.
            string data = feedDataTypes == Constants.FeedDataTypes.Request ? "Request :  Invalid Disconnection" : null;
            TTObjectManager.Instance.FeedConnection.PrimClient.Disconnect(data);
            TTObjectManager.Instance.FeedConnection.SecClient.Disconnect(data);
        }

        private void OnMsgNotificationHandler(object visual, String msg, String title, MessageBoxButton button, MessageBoxImage image)
        {
            OnMsgNotificationHandlerStructTwo mo = new OnMsgNotificationHandlerStructTwo();
            mo.msg = msg;
            mo.visual = visual;

            try
            {
                if (MainWindow.Reference.Dispatcher.CheckAccess())
                {
                    // The duplicate-login prompt is matched by exact text against
                    // StringConstants.MultipleLoginMessage, so any change to that text routes the
                    // prompt to the general branch below.
                    if (mo.msg == StringConstants.MultipleLoginMessage)
                    {
                        // The connection is flagged as a valid disconnection and the indicator is
                        // set to offline before the prompt blocks. This way the drop is not
                        // treated as a feed failure while the user decides.
                        Constants.IsValidDisconnection = true;
                        ConnectionIndicator.Instance.SetConnectionStatus(false);
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(mo.msg,
                        StringConstants.Alert,
                            CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                            CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        // Only Yes clears both flags and asks Logon to log in again. No, or
                        // closing the box, leaves IsValidDisconnection set, so the session stays
                        // deliberately disconnected.
                        if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            Constants.IsMultipleLogin = false;
                            Constants.IsValidDisconnection = false;
                            Logon.OnMultipleLogin = true;
                        }
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(mo.msg, StringConstants.Alert, null);
                        // Every other message is shown first and then passed to the auto-switching
                        // check, with the sender object as the transaction code.
                        OnTradeRequest(mo.visual, mo.msg);
                    }
                }
                else
                {
                    var vb = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(mo.onMsgNotification));
                }


                // This logs the message on every path, including the dispatcher hand-off, after
                // the UI work has finished or been queued.
                DataManager.Instance.ClientTransactionLogging(mo.msg);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC049, ex.ToString());
            }
        }

        private static void OnTradeRequest(object type, string id)
        {
            try
            {
                // Only a sender that is a TradeRequestTranCode value can trigger a switch. Any
                // other sender, null included, falls through with no action.
                if (type is Constants.TradeRequestTranCode)
                {
                    if (
                    (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), type.ToString()) ==
                      Constants.TradeRequestTranCode.TradePreAckMsgOut)
                    {
                        // A rejected pre-acknowledgement switches servers only when automatic
                        // selection is on. The failed order is still resent whenever a
                        // SwitchServer exists for the first instance.
                        if (StringConstants.ErrorRejected == id)
                        {
                            if (Constants.IsAutoServerSelection)
                            {
                                TTObjectManager.Instance.PerformServerSwitch();
                            }
                            if (SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]) != null)
                            {
                                SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]).IsServerSwitched(true);
                                TTObjectManager.ResendFailedOrder(SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]));
                            }
                        }
                        // The two internal rejections below mark the server as switched and apply
                        // the secondary-server rules. Unlike a plain rejection, they never call
                        // PerformServerSwitch or resend the order.
                        if (StringConstants.ErrorInternalOpenSessionReject == id)
                        {
                            if (SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]) != null)
                            {
                                SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]).IsServerSwitched(true);
                                TTObjectManager.ServerswitchSecRules(SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]));
                            }
                        }
                        if (StringConstants.ErrorInternalThreadMandatory == id)
                        {
                            if (SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]) != null)
                            {
                                SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]).IsServerSwitched(true);
                                TTObjectManager.ServerswitchSecRules(SwitchServer.Instance(TTObjectManager.Instance.TTInstances[0]));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC116, ex.Message + ex.StackTrace);
            }
        }

        private void OnFeedMsgHandler(object type, string msg, bool isRequest)
        {
            try
            {
                // The returned log text is not used here; this handler only hands the message to
                // TTObjectManager and logs any failure.
                var LogMsg = TTObjectManager.Instance.OnFeedMsgHandler(msg, isRequest);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC117, ex.ToString());
            }
        }

        /// <summary>
        /// This returns the token found in the per-exchange reverse master (symbol to token).
        /// </summary>
        private string GetTokenNumber(string exchangeName, string symbol)
        {
            try
            {
                // An unknown exchange keeps this empty string. A failed lookup returns whatever
                // TryGetValue sets in its out parameter.
                var tokenNumber = string.Empty;
                var exchange = CustomExtensions.GetExchange(exchangeName);



                switch (exchange)
                {
                    case Constants.NCCode:
                    case Constants.NCExchangeName:
                        NCExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;

                    case Constants.BCCode:
                    case Constants.BCExchangeName:
                        BCExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;

                    case Constants.NFCode:
                    case Constants.NFExchangeName:
                        NFExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;

                    case Constants.RNCode:
                    case Constants.RNExchangeName:
                    case Constants.RNExchangeAlias:
                        RNExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;

                    case Constants.BFCode:
                    case Constants.BFExchangeName:
                        BFExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;

                    case Constants.MXCode:
                    case Constants.MXExchangeName:
                    case Constants.MXExchangeAlias:
                        MXExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;

                    case StringConstants.RMExchange:
                    case StringConstants.RMExchangeName:
                        RMExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;

                    case Constants.NXCode:
                    case Constants.NXExchangeName:
                    case Constants.NXExchangeAlias:
                        NXExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;

                    case StringConstants.MfExchange:
                        MFExchange.ReverseScripMaster.TryGetValue(symbol, out tokenNumber);
                        break;
                }

                return tokenNumber;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An expiry is looked up only in the NC cash master. Every other exchange, an unknown
        /// token or an exception gives an empty string.
        /// </summary>
        private string GetExpiry(string exchangeName, string tokenNumber)
        {
            try
            {
                CashScripMaster scripMaster;
                var exchange = CustomExtensions.GetExchange(exchangeName);
                switch (exchange)
                {
                    case Constants.NCCode:
                    case Constants.NCExchangeName:
                        if (NCExchange.DicScripMaster.TryGetValue(tokenNumber, out scripMaster))
                        {
                            return scripMaster.ExpiryDate;
                        }
                        return string.Empty;

                    default:
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC118, ex.Message);
            }
            return string.Empty;
        }

        private void CreateNewExchange()
        {
            try
            {
                // Each call replaces GEExchange with a new instance. All callbacks are attached
                // before Connect, so no logon or master-version event can arrive before it has a
                // handler.
                GEExchange = new GEExchange();

                // This configures the general feed exchange on ExCode.GenEx, with the broadcast
                // end marker passed to SetConnectionSetting.
                GEExchange.SetConnectionSetting(ExCode.GenEx, StringConstants.NseFoExchange, StringConstants.EndBroadcast, 1, 0, 0, true, true);

                /*set the required events for communication*/

                GEExchange.OnScripMasterVersionUpdate = new FeedExchange.OnScripMasterVersionUpdateHandler(GenExchange_OnScripMasterVersionUpdate);

                GEExchange.OnMasterVersion = new FeedExchange.OnMasterVersionHandler(GenExchange_OnMasterVersion);

                GEExchange.OnWorldIndicesCompleted = new FeedExchange.OnWorldIndicesCompletedHanlder(GenExchange_OnWorldIndicesCompleted);

                GEExchange.OnLogonSuccessfull = new FeedExchange.OnLogonSuccessfullHandler(GenExchange_OnLogonSuccessfull);

                GEExchange.OnLogoffSuccessfull = new FeedExchange.OnLogoffSuccessfullHandler(GenExchange_OnLogoffSuccess);

                GEExchange.OnInvalidLogProcess = new FeedExchange.OnInvalidLogProcessHandler(GenExchange_OnInvalidLogProcess);

                GEExchange.OnExchangeMessage = new FeedExchange.OnExchangeMessageHanlder(GenExchange_OnExchangeMessage);

                GEExchange.OnFeedServerMessage = new FeedExchange.OnFeedServerMessageHandler(GenExchange_OnFeedServerMessage);

                GEExchange.OnHotListResponse = new FeedExchange.OnHotListResponseHandler(GenExchange_OnHotListResponse);

                GEExchange.OnTimeUpdate = new FeedExchange.OnTimeUpdateHandler(GenExchange_OnTimeUpdate);
                GEExchange.OnSecondaryDisconnected = new FeedExchange.OnSecondaryDisconnectedHanlder(GenExchange_OnSecondaryDisconnected);
                GEExchange.OnHeckylDataUpdated = new FeedExchange.OnHeckylDataUpdatedHandler(GenExchange_OnHeckylDataUpdated);
                GEExchange.OnRaiseNews = new FeedExchange.OnRaiseNewsHanlder(GenExchange_OnRaiseNews);
                // OnSecondaryFeedMap is assigned on the FeedExchange type, not on this instance,
                // so it affects every FeedExchange and is replaced on each call.
                FeedExchange.OnSecondaryFeedMap = TTObjectManager.Instance.FeedServerSecondaryLogon;
                GEExchange.OnAllScripMarketWatch = new FeedExchange.OnAllScripMarketWatchHandler(GenExchange_OnAllScripMarketWatch);

                GEExchange.OnMultipleScripsTickResponse = GenExchange_OnMultipleScripsTickResponse;

                GEExchange.OnOISRDataCompleted = new FeedExchange.OnOISRDataCompletedHandler(GenExchange_OnOISRDataCompleted);
                GEExchange.OnTotalOIDataCompleted = new FeedExchange.OnTotalOIDataCompletedHandler(GenExchange_OnTotalOIDataCompleted);
                // The MNCG total-OI callback reuses the total-OI delegate type but routes to the
                // MCX options handler.
                GEExchange.OnMNCGTotalOIDataCompleted = new FeedExchange.OnTotalOIDataCompletedHandler(GenExchange_OnMNCGTotalOIDataCompleted);

                // Connect comes last, after every handler is in place. A failure here or in setup
                // is logged and leaves GEExchange assigned but possibly not connected.
                GEExchange.Connect();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC300, ex.ToString());
            }
        }

        void GenExchange_OnTotalOIDataCompleted(List<TotalOIData> totalOIData, string technicalToken)
        {
            try
            {
                // Total-OI data is delivered to every chart in the first instance whose technical
                // token matches. None, one or several charts may receive the same list.
                foreach (var keyValuePair in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (keyValuePair.Value.GetTechnicalToken() == technicalToken)
                    {
                        keyValuePair.Value.IndicatorWindow(totalOIData);
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC197, ex.ToString());
            }
        }

        void GenExchange_OnMNCGTotalOIDataCompleted(List<TotalOIData> totalOIData, string technicalToken)
        {
            try
            {
                // MCX options charts are matched on their MCX technical token rather than the
                // general technical token.
                foreach (var keyValuePair in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (keyValuePair.Value.GetMCXTechToken() == technicalToken)
                    {
                        keyValuePair.Value.IndicatorWindowForMCXOptions(totalOIData);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(StringConstants.ErrCodeC196, ex.ToString());
            }
        }

        private void GenExchange_OnExportToExcelFeedListComplete(ExportToExcelFeedList exportToExcelFeedList)
        {

            ChangeDateAndTime(exportToExcelFeedList);
        }
    }
}
