/*
 * Takes an order from the entry control through pre-trade checks, confirmation and submission.
 * OnOrder runs the exposure and maximum-order-value warnings and splits the order with
 * GetSplitOrders. It then fires repeat-order tags at once, hands the split orders to a bulk-order
 * handler, or passes them to ShowConfirm. ShowConfirm runs the fund, after-market, ban and
 * sell-credit prompts, shows the confirmation window unless a user setting skips it, and sends one
 * order on this thread or several on a thread-pool worker. After submission, ConfirmOrder posts
 * the service detail and a colored notification, and CallFunction settles recommendation state and
 * resets or reloads the entry form. Each method logs its exceptions through GeneralEvents instead
 * of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Diagnostics;
using System.Windows.Documents;
using System.Windows.Controls.Ribbon;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.DataModel;
using System.Media;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns early when the terminal is locked or the user declines a prompt; any exception
        /// is logged and never reaches the caller.
        /// </summary>
        private void OnOrder(object sender, RoutedEventArgs e)
        {

            try
            {
                // A locked terminal stops the order before any dialog or calculation runs.
                if (Constants.IsTerminalLocked)
                {
                    ShowTerminalLockedMessage();
                    return;
                }

                // Starts as Yes so that, when no exposure warning is due, the order proceeds as if
                // the user had agreed.
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes;
                // Item1 says whether to warn, Item2 is the warning text, and Item3 is the flag
                // stored on the order once the user goes ahead.
                Tuple<bool, string, string> isExposureFlag = IsExposureFlag(CurrentOrder.Exchange, CurrentOrder.Symbol, CurrentOrder.OrderType);
                if (isExposureFlag.Item1)
                {
                    result = CustomMessageBox.CustomMessageBox.Show(isExposureFlag.Item2, "MoneyTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }

                // Stays 0 for GTD and GTT orders. That turns off the maximum-value check below,
                // and the 0 is also what gets passed to GetSplitOrders.
                int orderValue = 0;
                if (CurrentOrder.OrderType != OrderType.GTD && CurrentOrder.OrderType != OrderType.GTT)
                {
                    orderValue = GetMaxOrderValue(CurrentOrder.Exchange.ToString(), CurrentOrder.ScripCode);
                }

                // The check needs a positive configured limit, so a limit of 0 or less means no
                // cap. For example, an order value of 150000 against a limit of 100000 prompts,
                // while any value against a limit of 0 does not. This prompt runs before the
                // exposure answer is looked at.
                if (CurrentOrder.OrderValue > orderValue && orderValue > 0)
                {
                    int lotQty = 0;
                    // lotQty is filled by reference and appears in the message only when it is
                    // positive.
                    int rlt = CalculateOrderValue(CurrentOrder.OrderValue, orderValue, ref lotQty);

                    // Focus sits on the second button, and any answer other than Yes abandons the
                    // order.
                    if (CustomMessageBox.CustomMessageBox.Show("We are alerting you since your order value of " + rlt + " exceeds the maximum  A/C. configured value of " + orderValue + (lotQty > 0 ? "(" + lotQty + " lots)" : "") + Environment.NewLine + Environment.NewLine + "Click YES to proceed or NO to modify the order configuration.", Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second) != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                // A No to the exposure warning ends the flow here without placing anything.
                if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    // Set only after the user has accepted any exposure warning.
                    CurrentOrder.ExposureFlag = isExposureFlag.Item3;
                    if (InvokeType == OrderInvoke.RepeatOrder)
                    {
                        // Repeat orders are split with the last argument false. Here the returned
                        // tag list in Item2 drives confirmation, not the order list.
                        Tuple<List<OrderServices.IOrder>, List<string>, string> repeatOrder = GetSplitOrders(CurrentOrder, orderValue, ax, false);
                        // Repeat mode is cleared straight away, so the next order from this
                        // control is treated as a normal one.
                        InvokeType = OrderInvoke.PlaceTimerOrder;
                        CurrentOrder.IsRepeat = false;

                        // One tag containing ORDER_FAILED stops confirmation of every tag in the
                        // batch and shows a margin message instead.
                        if (repeatOrder.Item2.Any(n => !string.IsNullOrEmpty(n) && n.Contains("ORDER_FAILED")))
                        {
                            var result1 = CustomMessageBox.CustomMessageBox.Show("Repeat order has been discontinued due to margin not available for order placemet.", "MoneyTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                        else
                        {
                            // Each non-empty tag gets its own service-detail post and
                            // notification; empty tags are skipped.
                            foreach (string tag in repeatOrder.Item2)
                            {
                                if (!string.IsNullOrEmpty(tag))
                                {
                                    ConfirmOrder(tag);
                                }
                            }

                            CallFunction();
                        }

                        // These resets run whether the repeat succeeded or failed.
                        Constants.IgniteQty = 0;
                        ba = 0;
                    }
                    else
                    {
                        // Non-repeat orders are split with the last argument true. Item1 holds the
                        // order objects and Item3 the text for the confirmation window.
                        Tuple<List<OrderServices.IOrder>, List<string>, string> orders = GetSplitOrders(CurrentOrder, orderValue, ax, true);
                        // A non-zero bq routes the split orders to the bulk-order handler instead
                        // of the confirmation flow. It then resets the same state as a repeat
                        // order and reloads the entry form backup.
                        if (bq != 0)
                        {
                            // With no handler attached nothing is sent, but the state below is
                            // still reset.
                            if (OnPushToBulkOrder != null)
                                OnPushToBulkOrder(orders.Item1, bq);

                            InvokeType = OrderInvoke.PlaceTimerOrder;
                            CurrentOrder.IsRepeat = false;
                            Constants.IgniteQty = 0;
                            ba = 0;
                            GeneralEvents.Reference.RaiseGeneralEvent(this, "LoadOrderControlBackup", false);
                        }
                        else
                        {
                            // This route applies to Prime users with the feature enabled but not
                            // subscribed, placing a regular ProAdv order that is cash-market
                            // NORMAL or NCDEX. Their orders go to af with the split orders, and
                            // the method returns without calling ShowConfirm.
                            if (Constants.CurrentUserType == Constants.UserType.Prime && Utilities.IsProAdvEnabled() && CurrentOrder.OrderType == OrderType.REGULAR && ((Utilities.IsCMOrder(CurrentOrder.Exchange) && CurrentOrder.ProductType == ProductType.NORMAL) || Utilities.IsNCDEX(CurrentOrder.Exchange)) && CurrentOrder.AdvOrderType == AdvOrderType.ProAdv && !Utilities.IsProAdvSubscribed() && af != null)
                            {
                                af(CurrentOrder.ProductType, orders);
                                return;
                            }

                            ShowConfirm(false, orders);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The method name and stack trace are raised as a general event, and the order is
                // not retried.
                GeneralEvents.Reference.RaiseGeneralEvent("OnOrder", err.Message + " StackTrace : " + err.StackTrace);
            }
        }

        /// <summary>
        /// Runs the final checks and submits the split orders; sendServiceDetail posts the service
        /// detail report first. It returns early when funds fail, the ban warning is declined, or
        /// the sell-credit dialog is not confirmed.
        /// </summary>
        public void ShowConfirm(bool sendServiceDetail, Tuple<List<OrderServices.IOrder>, List<string>, string> splitOrders)
        {
            try
            {
                if (sendServiceDetail)
                {
                    SendServiceDetailOPS(GenerateServiceDetailReport());
                }

                List<string> tags = new List<string>();
                // Copied so CheckFundBeforeOrder can change it by reference; the new value is
                // written to the order only after the user confirms.
                string opType = CurrentOrder.OperationType;

                // A failed fund check ends the flow without any message from this method.
                if (!CheckFundBeforeOrder(ref opType))
                {
                    return;
                }

                // The after-market message shows for regular NSE orders while NSE is marked
                // closed. Once the user ticks the option in the dialog, the choice is saved and
                // the message stops appearing.
                if (!Constants.LastMsgInfo.IsShowFOAMOOrderMsg)
                {
                    if (CurrentOrder.Exchange == Exchange.NSE && CurrentOrder.OrderType == OrderType.REGULAR && MarketData.MarketStatus.ContainsKey(Constants.ExCode.NSE) && MarketData.MarketStatus[Constants.ExCode.NSE] == Constants.Status.Closed)
                    {
                        CustomMsg FOAMOOrderReport = Constants.GenerateExtInfo("Select message to proceed - <" + Constants.FOAMOOrderMsg + ">,");
                        CustomMessageBox.CustomMessageBox customMessageBox = new CustomMessageBox.CustomMessageBox(Constants.AppTitle + "Dear Customer", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, FOAMOOrderReport);
                        // customMsg carries the dialog's tick-box value; a false value leaves the
                        // message enabled for next time.
                        if (Convert.ToBoolean(customMessageBox.customMsg))
                        {
                            Constants.LastMsgInfo.IsShowFOAMOOrderMsg = Convert.ToBoolean(customMessageBox.customMsg);
                            GeneralEvents.Reference.RaiseGeneralEvent("SaveLastMsgInfo");
                        }
                    }
                }

                // An admin login with no client, or a client id that parses to 0, takes the client
                // from the list entry matched by IsSelectedClient, or an empty string if none
                // matches.
                if (Constants.GlobalUserType == Constants.User.Admin && (CurrentOrder.ClientId == null || Convert.ToInt32(CurrentOrder.ClientId.Trim()) == 0))
                {
                    AdminUserInfo adminUserInfo = UserInfo.ClientList.FirstOrDefault(IsSelectedClient);
                    CurrentOrder.ClientId = adminUserInfo == null ? "" : adminUserInfo.ClientCode;
                }

                // GTD orders skip the banned-security prompt.
                if (CurrentOrder.OrderType != OrderType.GTD)
                {
                    Exchange ex = CurrentOrder.Exchange;
                    // Only the part of ScripCode before the first "|" is checked; for example
                    // "123|X" is checked as "123".
                    if (Utilities.IsSecurityBanned(Utility.GetExchangeCode(ex.ToString()), CurrentOrder.ScripCode.Split("|".ToCharArray())[0]))
                    {
                        // Declining the ban warning ends the flow; Yes goes on.
                        if (CustomMessageBox.CustomMessageBox.Show(MessageInfo.SecurityBAN, "MoneyTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                            return;
                    }
                }

                // The sell-credit dialog shows only when it is enabled globally, the user is a
                // regular user who has not suppressed it, and the order is a regular cash-market
                // delivery sell that is not a margin trade.
                if (Constants.IsShowSellCreditMsg)
                {
                    if ((Constants.GlobalUserType == Constants.User.User && !Constants.LastMsgInfo.IsShowSellCreditMsg))
                    {
                        if (Utilities.IsCMOrder(CurrentOrder.Exchange))
                        {
                            if (CurrentOrder.OrderType == OrderType.REGULAR && CurrentOrder.BuySell == BuySellType.SELL)
                            {
                                if (CurrentOrder.ProductType == ProductType.DELIVERY)
                                {
                                    if (!CurrentOrder.IsMarginTrade)
                                    {
                                        var isCustomQtyConfig = Constants.GenerateExtInfo("Select message to proceed - <" + Utilities.GetUrl(WebLinks.EarlyPayLink) + ">,");
                                        CustomMessageBox.CustomMessageBox dialogResult = new CustomMessageBox.CustomMessageBox(Constants.AppTitle + "Are you sure to Sell your holding stock " + MessageInfo.SellCreditTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.Custom13, isCustomQtyConfig);
                                        // Only Custom10 and Custom12 continue; any other result,
                                        // including closing the dialog, abandons the order.
                                        if (dialogResult.Action != CustomMessageBox.CustomMessageBox.MessageBoxResult.Custom10 && dialogResult.Action != CustomMessageBox.CustomMessageBox.MessageBoxResult.Custom12)
                                            return;
                                        // The tick-box choice is saved even when the user goes on
                                        // to open the link.
                                        if (Convert.ToBoolean(dialogResult.customMsg))
                                        {
                                            Constants.LastMsgInfo.IsShowSellCreditMsg = Convert.ToBoolean(dialogResult.customMsg);
                                            GeneralEvents.Reference.RaiseGeneralEvent("SaveLastMsgInfo");
                                        }
                                        // Custom12 opens the ESB link in the same browser through
                                        // ah when it is set, reloads the entry form backup and
                                        // stops without placing the order.
                                        if (dialogResult.Action == CustomMessageBox.CustomMessageBox.MessageBoxResult.Custom12)
                                        {
                                            if (ah != null)
                                                ah(Constants.LinkName.ESBLink, Constants.BrowserOption.SAME);
                                            GeneralEvents.Reference.RaiseGeneralEvent(this, "LoadOrderControlBackup", false);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Unless confirmation is suppressed, a fresh window is built from Item3 and given
                // the order and its details before it is shown.
                if (!Convert.ToBoolean(Constants.UserSettings.DoNotShowMsgOrderConfirmation))
                {
                    GenerateConfirmWindowOrder(splitOrders.Item3);
                    aq.Order = CurrentOrder;
                    aq.OrderDetail = GetOrderDetail();
                }

                // The short-circuit calls ShowDialog only when the window was built just above.
                // Either the suppression setting or a true dialog result leads to placement.
                if (Convert.ToBoolean(Constants.UserSettings.DoNotShowMsgOrderConfirmation) || aq.ShowDialog() == true)
                {
                    CurrentOrder.OperationType = opType;
                    ap = CurrentOrder.ProductID;
                    // More than one split order goes through the background bulk path; exactly one
                    // order is placed on this thread.
                    if (splitOrders.Item1.Count > 1)
                    {
                        // The estimate is the per-order delay times the order count, divided by
                        // 1000. It stays 0 when the delay is not positive or bulk delay is
                        // disabled. For example, a delay of 500 with 6 orders gives 3000 / 1000 =
                        // 3, which is over 2 and shows the progress window.
                        double exchangeResponseTime = 0;
                        if (Constants.BulkOrderTimeDelay > 0)
                        {
                            if (!Utilities.IsBulkOrderDelayDisabled())
                                exchangeResponseTime = (Constants.BulkOrderTimeDelay * (splitOrders.Item1.Count) / 1000);
                        }

                        if (exchangeResponseTime > 2)
                        {
                            // The progress window is modal. The worker is queued first, and its
                            // callback closes the window through the window's dispatcher, which
                            // ends ShowDialog.
                            BulkOrderProgressWindow progressWindow = new BulkOrderProgressWindow(exchangeResponseTime);
                            if (progressWindow != null)
                            {
                                ConfirmBulkOrders(splitOrders.Item1, () => progressWindow.Dispatcher.Invoke(new Action(progressWindow.Close)), true);
                                progressWindow.ShowDialog();
                            }
                            else
                            {
                                GeneralEvents.Reference.RaiseLogEvent("ConfirmSriramOrders:order is not sent", "Manual reset event didnt resets after 1 minute");
                                ConfirmBulkOrders(splitOrders.Item1, null, false);
                            }
                        }
                        else
                        {
                            // Short estimates send the orders in the background with no callback
                            // and no timer, so this method returns at once.
                            ConfirmBulkOrders(splitOrders.Item1, null, false);
                        }
                    }
                    else
                    {
                        // PlaceOrder returns a pipe-separated service detail whose fourth field is
                        // a key=value pair; the value is the id passed to RegisterOrder. For
                        // example, "a|b|c|ref=77" registers 77. Missing fields or no "=" skip
                        // registration without error.
                        string serviceDetail = PlaceOrder(splitOrders.Item1[0], ax, false);
                        string[] detailFields = string.IsNullOrEmpty(serviceDetail) ? new string[0] : serviceDetail.Split('|');
                        string[] refParts = detailFields.Length > 3 ? detailFields[3].Split('=') : new string[0];
                        if (refParts.Length > 1)
                            RegisterOrder(refParts[1], splitOrders.Item1[0], InvokeType);

                        // An empty result means nothing to confirm, but the state reset below
                        // still runs.
                        if (!string.IsNullOrEmpty(serviceDetail))
                        {
                            ConfirmOrder(serviceDetail);
                        }

                        // Same reset as the repeat path: normal mode, repeat off, and ignite
                        // quantity and ba back to 0.
                        InvokeType = OrderInvoke.PlaceTimerOrder;
                        CurrentOrder.IsRepeat = false;
                        CallFunction();
                        Constants.IgniteQty = 0;
                        ba = 0;
                    }
                }
                else
                {
                    foreach (string s in tags)
                    {
                        UnregisterOrder(s.Split('|')[3].Split('=')[1]);
                    }
                }

                // Cleared after both placement and cancellation, but not on the early returns
                // above.
                an = string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent("ShowConfirm", ex.Message + " StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Packs the orders, this control, the timer flag and the callback into a
        /// RunOrdersInBackGround and queues its Run on the thread pool with null state. Placement
        /// therefore runs off the UI thread.
        /// </summary>
        private void ConfirmBulkOrders(List<OrderServices.IOrder> splitOrders, GlobalEventHandlers callBackRef, bool enableTimer)
        {
            RunOrdersInBackGround bgOrder = new RunOrdersInBackGround();
            bgOrder.splitOrders = splitOrders;
            bgOrder.orderControl = this;
            bgOrder.enableTimer = enableTimer;
            bgOrder.callBackRef = callBackRef;

            try
            {
                // Only a failure to queue is caught here; exceptions raised inside Run occur
                // outside this try block.
                bool isCalled = ThreadPool.QueueUserWorkItem(bgOrder.Run, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent("callBackOnExceptionHandler", ex.Message + " StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the service detail text by appending the user id and system info to the header's
        /// text form, ending with "|Info".
        /// </summary>
        string GenerateServiceDetailReport()
        {
            try
            {
                OrderReportHeader header = CreateNewOrderEmailHeader();
                string temp = header.ToString() + Constants.UserId + "Select message to proceed - <" + Constants.SystemInfo + "|Info";
                return temp;
            }
            catch (Exception ex)
            {
                // A null header from CreateNewOrderEmailHeader makes header.ToString throw, which
                // lands here and yields an empty string.
                GeneralEvents.Reference.RaiseGeneralEvent("GenerateServiceDetailReport", ex.Message + " StackTrace : " + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a header with the session id, source "Order" and message code 1750, leaving
        /// client, dealer and branch blank.
        /// </summary>
        static OrderReportHeader CreateNewOrderEmailHeader()
        {
            try
            {
                OrderReportHeader hdr = new OrderReportHeader();
                hdr.SessionId = Constants.SessionID.ToString();
                hdr.ClientCode = "";
                hdr.DealerCode = "";
                hdr.BranchCode = "";
                hdr.Source = "Order";
                var messageCode = 1750;
                hdr.MessageCode = messageCode.ToString();
                // The checksum is computed from the message code and session id, so both must be
                // set first; changing either afterwards leaves the checksum stale.
                hdr.Checksum = Utilities.ComputeChecksum(hdr.MessageCode, hdr.SessionId);
                return hdr;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent("CreateNewOrderEmailHeader", ex.Message + " StackTrace : " + ex.StackTrace);
            }

            // Reached only after an exception, so callers get null.
            return null;
        }

        /// <summary>
        /// Creates a new confirmation window for each order from the service detail text, copying
        /// in the current invoke type and ar. No window state carries over from an earlier
        /// confirmation.
        /// </summary>
        private void GenerateConfirmWindowOrder(string serviceDetail)
        {
            try
            {
                aq = new OrderConfirmationWindow(serviceDetail);
                aq.InvokeType = InvokeType;
                aq.TickDetail = ar;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent("OrderControlNew:GenerateConfirmWindowOrder", ex.Message + " StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Finishes an order by settling any recommendation. A regular order has its entry cleared
        /// when SkipOrderConfirmation is true; otherwise the entry form backup is reloaded.
        /// </summary>
        private void CallFunction()
        {
            try
            {
                CloseConfirmOrderMsg();
                // bool.Parse throws on any text other than true or false in any case; the
                // exception is caught and logged, and the backup reload is skipped.
                if (bool.Parse(Constants.UserSettings.SkipOrderConfirmation))
                {
                    if (CurrentOrder.OrderType == OrderType.REGULAR)
                    {
                        ClearOrderEntry(CurrentOrder, null);
                        return;
                    }
                }

                GeneralEvents.Reference.RaiseGeneralEvent(this, "LoadOrderControlBackup", false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent("CallFunction", ex.Message + " StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Marks the linked traded order when a recommendation order for the same exchange and
        /// scrip is placed. Exchange and scrip are compared after trimming and upper-casing.
        /// </summary>
        private void CloseConfirmOrderMsg()
        {
            try
            {
                if (CurrentOrder != null)
                {
                    if (!string.IsNullOrEmpty(CurrentOrder.RecoId))
                    {
                        // RecoId must parse to a positive integer; a non-numeric id throws and is
                        // logged.
                        if (Convert.ToInt32(CurrentOrder.RecoId.Trim()) > 0)
                        {
                            if (Utility.TrimAndUpper(CurrentOrder.RecoExchange) == Utility.TrimAndUpper(CurrentOrder.Exchange.ToString()))
                            {
                                if (Utility.TrimAndUpper(CurrentOrder.RecoScripCode) == Utility.TrimAndUpper(CurrentOrder.ScripCode))
                                {
                                    switch (CurrentOrder.BuySell)
                                    {
                                        case BuySellType.BUY:
                                            // A buy marks TradedOrderId in the global order
                                            // collection only when the traded order type is
                                            // BUYCOVER or BUYLIQUIDATE.
                                            if (CurrentOrder.TradedOrder != null)
                                            {
                                                if (!(Utility.TrimAndUpper(CurrentOrder.TradedOrder.ToString()) ==
                                                        Utility.TrimAndUpper(Constants.OrderTradeType.BUYCOVER.ToString())) &&
                                                    !(Utility.TrimAndUpper(CurrentOrder.TradedOrder.ToString()) ==
                                                        Utility.TrimAndUpper(Constants.OrderTradeType.BUYLIQUIDATE.ToString())))
                                                    break;
                                                else
                                                    Utilities.UpdateOrderStatus(Constants.GlobalOrderObservableCollection,
                                                        CurrentOrder.TradedOrderId, true);
                                            }

                                            break;

                                        case BuySellType.SELL:

                                            if (CurrentOrder.TradedOrder != null)
                                            {
                                                // A sell must be intraday or a margin trade before
                                                // its type is checked against SELLCOVER,
                                                // SELLLIQUIDATE and SELLMARGIN.
                                                if ((CurrentOrder.ProductType != ProductType.INTRADAY) &&
                                                    !CurrentOrder.IsMarginTrade)
                                                    break;
                                                if (!(Utility.TrimAndUpper(CurrentOrder.TradedOrder.ToString()) ==
                                                        Utility.TrimAndUpper(Constants.OrderTradeType.SELLCOVER.ToString())) &&
                                                    !(Utility.TrimAndUpper(CurrentOrder.TradedOrder.ToString()) ==
                                                        Utility.TrimAndUpper(Constants.OrderTradeType.SELLLIQUIDATE.ToString())) &&
                                                    !(Utility.TrimAndUpper(CurrentOrder.TradedOrder.ToString()) ==
                                                        Utility.TrimAndUpper(Constants.OrderTradeType.SELLMARGIN.ToString())))
                                                    break;
                                                else
                                                    Utilities.UpdateOrderStatus(Constants.GlobalOrderObservableCollection,
                                                        CurrentOrder.TradedOrderId, true);
                                            }

                                            break;
                                    }

                                    // Runs after the switch for either side, whether or not the
                                    // status was updated, as long as the source is RECO and ad is
                                    // set.
                                    if (CurrentOrder.RecommendedSource == RecommendedSource.RECO && ad != null)
                                        ad(Utility.TrimAndUpper(CurrentOrder.ScripCode), Utility.TrimAndUpper(CurrentOrder.Symbol),
                                            Utility.TrimAndUpper(CurrentOrder.Exchange.ToString()), CurrentOrder.TradedOrderId);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent("CloseConfirmOrderMsg",
                    ex.Message + " StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Posts the given service detail text first, then shows a buy- or sell-colored
        /// notification describing the current order.
        /// </summary>
        private void ConfirmOrder(string opType)
        {
            try
            {
                SendServiceDetailOPS(opType);
                StringBuilder stringBuilder = new StringBuilder();

                if (CurrentOrder != null)
                {
                    if (Constants.CurrentUserType == Constants.UserType.Prime)
                    {
                        // A null ignite flag counts as not ignite, so the text ends in AMO.
                        bool? isIgniteOrder = CurrentOrder.IsIgniteOrder;
                        string productName = CurrentOrder.ProductName.ToString();

                        // Commodity options show NRML for buys and MIS for sells instead of the
                        // order's product name.
                        if (CurrentOrder.ProductType == ProductType.COMMODITYOPTION)
                        {
                            productName = (CurrentOrder.BuySell == BuySellType.BUY ? "NRML" : "MIS");
                        }


                        // The ignite or AMO suffix is appended straight after the advanced order
                        // type, with no separator.
                        stringBuilder.Append("ClientDetail").Append("|").Append(CurrentOrder.Exchange).Append(",").Append(CurrentOrder.ScripCode).Append(",").Append(productName).Append(",").Append(CurrentOrder.AdvOrderType.ToString());
                        if (isIgniteOrder == true)
                        {
                            stringBuilder.Append("IgniteOrder");
                        }
                        else
                        {
                            stringBuilder.Append("AMO");
                        }
                    }
                    else
                    {
                        // Non-Prime users get a different layout that includes the product id and
                        // TIF.
                        stringBuilder.Append("ClientDetail").Append("|").Append(CurrentOrder.Exchange).Append(",").Append(CurrentOrder.ScripCode).Append(":").Append(CurrentOrder.ProductID).Append("\",\"TIF\":\"").Append(CurrentOrder.Tif);
                    }

                    if (CurrentOrder.BuySell == BuySellType.BUY)
                    {
                        ShowOrderNotification(stringBuilder.ToString(), Constants.BuyOrderColor);
                    }
                    else
                    {
                        ShowOrderNotification(stringBuilder.ToString(), Constants.SellOrderColor);
                    }
                }
                else
                {
                    // Without a current order only a log entry is written; the service detail has
                    // already been sent.
                    GeneralEvents.Reference.RaiseLogEvent("ConfirmOrder", "ConfirmOrder() : OrderControlNew order is null");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent("ConfirmOrder",
                    ex.Message + " StackTrace : " + ex.StackTrace);
            }
        }

    }
}
