/*
 * A WPF window that shows one options trading call at a time from a list passed in by the caller.
 * It shows the call's strategy legs, its remarks and live last-traded prices. OnInitiateDashboard
 * must run first: it stores the list, picks the starting call and sets the DataContext. Previous
 * and Next find the current call by CallId, unsubscribe the old scrip's price feed, make the
 * neighbouring call current through UpdateLtpGraph, and subscribe the new scrip. Price ticks
 * arrive through a static event and are applied to matching legs on the UI dispatcher. Orders from
 * the menu, the hyperlink or shortcut keys all pass through OpenOrderWindow, and closing the
 * window detaches the static handlers.
 */
namespace Pelralix.TradeTiger.XltOption
{
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;

    /// <summary>
    /// Interaction logic for DashBoard.xaml
    /// </summary>
    public partial class DashBoard : Window
    {
        /// <summary>
        /// Empty until OnInitiateDashboard sets it, and passed to ShowChart, so a chart opened
        /// before initialisation gets an empty string.
        /// </summary>
        private string strHelpURL = "";
        /// <summary>
        /// Created in the constructor but bound as DataContext only at the end of
        /// OnInitiateDashboard; vm.CurrentItem is the call every handler reads.
        /// </summary>
        private XltOptDashboardVM vm;
        /// <summary>
        /// Callers reset this to None, but OpenOrderWindow always overwrites it before placing an
        /// order. That method declares a local of the same name, so it reaches this field through
        /// this.orderType.
        /// </summary>
        private Constants.IgOrderType orderType;
        /// <summary>
        /// Static, so it is shared by every DashBoard instance; Window_Closed clears it.
        /// </summary>
        public static bool IsXltOptCallDashboardOpen;

        public DashBoard()
        {
            InitializeComponent();
            vm = new XltOptDashboardVM();
            // These are static events, so they keep this window reachable and keep calling it
            // until Window_Closed removes both handlers.
            XltOptBusinessObjects.OnShrtcutKeyPlaceOrder += DashBoard_ShortcutPlaceOrder;

            XltOptBusinessObjects.OnLtpGraphHeaderReqUpdate += XltOptBusinessObjects_LtpGraphHeaderReqUpdate;
        }
        private void XltOptBusinessObjects_LtpGraphHeaderReqUpdate(Tick tick)
        {
            // Ticks may be raised off the UI thread, so the update is queued on the WPFParent
            // dispatcher and runs later, not before this method returns.
            System.Windows.Threading.DispatcherOperation dp = Utility.WPFParent.Dispatcher.BeginInvoke(new Action(delegate
            {
                if (tick == null)
                {
                    return;
                }
                foreach (var item in vm.CurrentItem.XltOptTradeStrategy)
                {
                    // Tokens are compared as strings, so a leg with Token 45678 matches a tick
                    // token of "45678". Every leg with that token gets the price, not just the
                    // first.
                    if (item.Token.ToString() == tick.Token)
                    {
                        item.LTP = tick.LastTradedPrice;
                    }
                }
            }), new object[0]);
        }

        private void DashBoard_ShortcutPlaceOrder(Key keydata)
        {
            try
            {
                var xltOptTradeStrategy = gvDetail.CurrentItem as XltOptTradeStrategy;
                // With no leg selected in the grid the key press is ignored; OpenOrderWindow
                // repeats this check.
                if (xltOptTradeStrategy == null)
                {
                    return;
                }
                orderType = Constants.IgOrderType.None;
                OpenOrderWindow(true, keydata);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(strTheme.ErrorOccured, ex);
            }
        }

        public void OnInitiateDashboard(ObservableCollection<XltOptCall> obj, string FilterString, long callId)
        {
            try
            {
                vm.XltOptCallsDashboard = obj;
                // If no call has callId, dcall is null and the exception is caught and logged at
                // the end of this method. The window is then left without its DataContext.
                var dcall = vm.XltOptCallsDashboard.FirstOrDefault(item => item.CallId == callId);
                UpdateLtpGraph(dcall);
                rtbRemarks.Document.Blocks.Clear();
                rtbRemarks.AppendText(dcall.Remarks);

                // The position is taken after UpdateLtpGraph has set vm.CurrentItem, which may be the
                // fetched replacement stored back into the list at the same index.
                var pos = vm.XltOptCallsDashboard.IndexOf(vm.CurrentItem);
                // With three calls, position 0 disables Previous and position 2 disables Next;
                // with a single call both are disabled.
                btnPrev.IsEnabled = pos != 0;
                btnNext.IsEnabled = pos != vm.XltOptCallsDashboard.Count - 1;
                vm.FilterText = FilterString;

                // Subscribes the starting scrip's price feed; Previous, Next and Window_Closed
                // unsubscribe it again.
                UpdateLtpGraphHeaderReq(vm.CurrentItem.ScripCode.ToString(), vm.CurrentItem.ExchangeID, true);
                // Bulk Trade calls hide the client name column and all other calls show it;
                // Previous and Next repeat this after each move.
                if ((vm.CurrentItem.UserName as string) == "Bulk Trade")
                {
                    colClientName.Visible = false;
                }
                else
                {
                    colClientName.Visible = true;
                }
                // Only legs with StopLossTrigger > 0 are kept. The filtered collection replaces
                // the one on the call object itself, so the filter lasts. Filtering the same call
                // again on a later visit changes nothing.
                ObservableCollectionEx<XltOptTradeStrategy> blist = new ObservableCollectionEx<XltOptTradeStrategy> ();
                blist.AddRange(vm.CurrentItem.XltOptTradeStrategy.Where(item1 => item1.StopLossTrigger > 0));
                vm.CurrentItem.XltOptTradeStrategy = blist;
                vm.UpdateMarketWatch();
                // Set last, so bindings first see the filtered legs and the chosen current call.
                DataContext = vm;
                strHelpURL = "Xlt_Startegies_1";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception occured when initiating the Dashboard.", ex);
            }
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // IndexOf compares references and returns -1 if vm.CurrentItem is not the exact instance
                // in the list. The CallId search below finds the position anyway, overriding that
                // result.
                int pos = vm.XltOptCallsDashboard.IndexOf(vm.CurrentItem);
                for (var i = 0; i < vm.XltOptCallsDashboard.Count; i++)
                {
                    if (vm.XltOptCallsDashboard[i].CallId == vm.CurrentItem.CallId)
                    {
                        pos = i;
                        break;
                    }
                }

                // The old scrip is unsubscribed before the move. At the first call nothing moves,
                // so the same scrip is unsubscribed here and subscribed again below.
                UpdateLtpGraphHeaderReq(vm.CurrentItem.ScripCode.ToString(), vm.CurrentItem.ExchangeID, false);
                // For example, position 2 becomes 1. At position 0 it becomes -1, and the remarks,
                // current call and buttons stay as they are.
                pos -= 1;
                if (pos >= 0)
                {
                    rtbRemarks.Document.Blocks.Clear();
                    ObservableCollectionEx<XltOptTradeStrategy> blist = new ObservableCollectionEx<XltOptTradeStrategy>();
                    blist.AddRange(vm.XltOptCallsDashboard[pos].XltOptTradeStrategy.Where(item1 => item1.StopLossTrigger > 0));
                    // The filtered legs are written back to the list entry before it becomes
                    // current, so revisiting the call shows the same legs.
                    vm.XltOptCallsDashboard[pos].XltOptTradeStrategy = blist;
                    vm.CurrentItem = vm.XltOptCallsDashboard[pos];
                    // UpdateLtpGraph may replace vm.CurrentItem and the list entry with a freshly fetched
                    // call. Remarks are read after it, so they come from whichever object it
                    // leaves current.
                    UpdateLtpGraph(vm.CurrentItem);
                    rtbRemarks.AppendText(vm.CurrentItem.Remarks);
                    // Both buttons are re-enabled first because a step from either end makes the
                    // other direction possible again; only the first position then disables
                    // Previous.
                    btnPrev.IsEnabled = true;
                    btnNext.IsEnabled = true;
                    if (pos == 0)
                    {
                        btnPrev.IsEnabled = false;
                    }
                }
                if ((vm.CurrentItem.UserName as string) == "Bulk Trade")
                {
                    colClientName.Visible = false;
                }
                else
                {
                    colClientName.Visible = true;
                }
                // Subscribes whichever call is now current, which is the unchanged call when no
                // move happened.
                UpdateLtpGraphHeaderReq(vm.CurrentItem.ScripCode.ToString(),vm.CurrentItem.ExchangeID,true);
                vm.UpdateMarketWatch();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception while clicking preivous button", ex);
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same CallId lookup as Previous, so navigation works when vm.CurrentItem is a different
                // instance than the list entry.
                int pos = vm.XltOptCallsDashboard.IndexOf(vm.CurrentItem);
                for (var i = 0; i < vm.XltOptCallsDashboard.Count; i++)
                {
                    if (vm.XltOptCallsDashboard[i].CallId == vm.CurrentItem.CallId)
                    {
                        pos = i;
                        break;
                    }
                }
                UpdateLtpGraphHeaderReq(vm.CurrentItem.ScripCode.ToString(), vm.CurrentItem.ExchangeID, false);
                pos += 1;
                // With five calls, moving from position 4 gives 5, which fails this test, so
                // nothing changes past the last call.
                if (pos < vm.XltOptCallsDashboard.Count)
                {
                    rtbRemarks.Document.Blocks.Clear();
                    ObservableCollectionEx<XltOptTradeStrategy> blist = new ObservableCollectionEx<XltOptTradeStrategy>();
                    blist.AddRange(vm.XltOptCallsDashboard[pos].XltOptTradeStrategy.Where(item1 => item1.StopLossTrigger > 0));
                    vm.XltOptCallsDashboard[pos].XltOptTradeStrategy = blist;
                    vm.CurrentItem = vm.XltOptCallsDashboard[pos];
                    UpdateLtpGraph(vm.CurrentItem);
                    rtbRemarks.AppendText(vm.CurrentItem.Remarks);
                    btnPrev.IsEnabled = true;
                    btnNext.IsEnabled = true;
                    // Only the last position disables Next.
                    if (pos == vm.XltOptCallsDashboard.Count - 1)
                    {
                        btnNext.IsEnabled = false;
                    }
                }
                if ((vm.CurrentItem.UserName as string) == "Bulk Trade")
                {
                    colClientName.Visible = false;
                }
                else
                {
                    colClientName.Visible = true;
                }
                UpdateLtpGraphHeaderReq(vm.CurrentItem.ScripCode.ToString(), vm.CurrentItem.ExchangeID, true);
                vm.UpdateMarketWatch();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception while clicking Next button", ex);
            }
        }

        private void gvDetail_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                // Only the column header menu is filtered; other grid menus are shown unchanged.
                if (e.MenuType != GridMenuType.Column)
                {
                    return;
                }
                for (int i = 0; i < e.Menu.Items.Count; i++)
                {
                    ((BarItem)e.Menu.Items[i]).IsVisible = XltOptBusinessObjects.visibleMenus.Contains(((BarItem)e.Menu.Items[i]).Name);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception Occured while viewing shortcuts in Xlt Dasboard.", ex);
            }
        }

        private void mnuPlace_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                orderType = Constants.IgOrderType.None;
                OpenOrderWindow();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(strTheme.ErrorOccured, ex);
            }
        }

        private void UpdateLtpGraphHeaderReq(string token, int exSegment, bool ltpreq)
        {
            try
            {
                MarketWatchItem mwItem = new MarketWatchItem();
                // The round trip through Int64 turns "00123" into "123". A non-numeric token
                // throws here and is logged, and no subscription change is made.
                mwItem.Token = Convert.ToInt64(token).ToString();
                mwItem.ExchangeSegment = exSegment.ToString();
                MarketWatchItem mwitms = mwItem;
                // ltpreq true subscribes the scrip's price feed and false unsubscribes it.
                XltOptBusinessObjects.Reference.SubscribeUnSubscribe(ltpreq, mwitms);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception occured when updating the LTP in Dashboard.", ex);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                // All steps share one try block, so an exception in any step skips the steps after
                // it.
                UpdateLtpGraphHeaderReq(vm.CurrentItem.ScripCode.ToString(), vm.CurrentItem.ExchangeID, false);
                IsXltOptCallDashboardOpen = false;
                XltOptBusinessObjects.OnShrtcutKeyPlaceOrder -= DashBoard_ShortcutPlaceOrder;
                XltOptBusinessObjects.OnLtpGraphHeaderReqUpdate -= XltOptBusinessObjects_LtpGraphHeaderReqUpdate;
                // Runs last, after this window has stopped receiving events.
                vm.ViewClosed();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception occured on closed event: ", ex);
            }
        }

        internal void UpdateLtpGraph(XltOptCall call)
        {
            try
            {
                // The business layer's copy of the call, when it has one, takes priority over the
                // object passed in.
                var matchingCall = XltOptBusinessObjects.Reference.GetCallbyID(call.CallId);
                if (matchingCall == null)
                {
                    vm.CurrentItem = call;
                    // A call with no legs raises an information message made of
                    // strTheme.DetailsOf, a space and the CallId, for example the prefix followed
                    // by " 1024".
                    if (call.XltOptTradeStrategy.Count <= 0)
                    {
                        string message = string.Empty;
                        string generalmessage = strTheme.DetailsOf;
                        message = generalmessage + " " + call.CallId;
                        GeneralEvents.Reference.InformationHandler(Constants.TradeRequestTranCode.CallTradeStrategy, message);
                    }
                }
                else
                {
                    // The fetched call gets the same StopLossTrigger > 0 filter as the list
                    // entries before it becomes current.
                    var xx = new ObservableCollectionEx<XltOptTradeStrategy>();
                    xx.AddRange(matchingCall.XltOptTradeStrategy.Where(item1 => item1.StopLossTrigger > 0));
                    matchingCall.XltOptTradeStrategy = xx;
                    vm.CurrentItem = matchingCall;
                    // The first list entry with the same CallId is replaced by the fetched object.
                    // This keeps later IndexOf calls on vm.CurrentItem finding it by reference.
                    for (int i = 0; i < vm.XltOptCallsDashboard.Count; i++)
                    {
                        if (vm.XltOptCallsDashboard[i].CallId == matchingCall.CallId)
                        {
                            vm.XltOptCallsDashboard[i] = matchingCall;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception while updating the LTP.", ex);
            }
        }

        public void OpenOrderWindow(bool isShortcut = false, Key key = Key.None)
        {
            try
            {
                PriceDetails orderDetails = new PriceDetails();

                // Orders come only from the leg selected in the grid; with none selected the
                // method returns with no message.
                var selectedTradeStrategy = gvDetail.CurrentItem as XltOptTradeStrategy;
                if (selectedTradeStrategy == null)
                {
                    return;
                }

                // Local variable holding the leg's OrderType text; the order type enum is the
                // field, written as this.orderType.
                var orderType = selectedTradeStrategy.OrderType;
                orderDetails.Exchange = selectedTradeStrategy.ExchangeCode;
                orderDetails.ScripCode = selectedTradeStrategy.Token.ToString();
                orderDetails.ExSegment = selectedTradeStrategy.ExSegment;
                // For example, a contract lot size of 50 and a LotQty of 2 give an order quantity
                // of 100.
                orderDetails.Quantity = selectedTradeStrategy.ContractLotSize * selectedTradeStrategy.LotQty;
                BuySellType orderSide;

                // The text "BUY" gives a buy market order. Any other value, including null, gives
                // a sell stop-loss order.
                if (orderType as string == "BUY")
                {
                    orderSide = BuySellType.Buy;
                    this.orderType = Constants.IgOrderType.MarketOrder;
                    orderDetails.BuySell = BuySellType.Buy;
                }
                else
                {
                    orderSide = BuySellType.Sell;
                    this.orderType = Constants.IgOrderType.StopLoss;
                    orderDetails.BuySell = BuySellType.Sell;
                }

                // An order is placed only when the current call's UserName is "Hedge Margin" and
                // the selected leg's Status is "INACTIVE". Bulk Trade calls with an INACTIVE leg
                // get their own error, and every other case ends at the message at the end of this
                // method.
                if(vm.CurrentItem != null)
                {
                    if (vm.CurrentItem.UserName as string == "Bulk Trade" || vm.CurrentItem.UserName as string == "Hedge Margin")
                    {
                        if (selectedTradeStrategy.Status as string == "INACTIVE")
                        {
                            if(vm.CurrentItem.UserName as string == "Bulk Trade")
                            {
                                CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Order cannot be placed using call ID in LINE status.",
                                 strTheme.ErrorOccured, CustomMessageBox.MessageBoxButton.OK,
                                 CustomMessageBox.MessageBoxIcon.Error);
                                return;
                            }
                            
                            // For shortcut keys, F1 selects a market order and any other key a
                            // stop-loss order, whatever side the leg's OrderType set.
                            if (isShortcut)
                            {
                                if (key == Key.F1)
                                {
                                    this.orderType = Constants.IgOrderType.MarketOrder;
                                }
                                else
                                {
                                    this.orderType = Constants.IgOrderType.StopLoss;
                                }
                                // Checks order type rights for these details. When the check
                                // fails, the returned text is shown and a Yes answer flips the
                                // order to the opposite side.
                                Tuple<bool, string> tupleResponse = OrderServices.OrderTypeRights.CanPlaceOrderNew(null, orderDetails, this.orderType);
                                if (tupleResponse.Item1 == false)
                                {
                                    if (CustomMessageBox.Show(tupleResponse.Item2, "Hotkeys Warning", CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Error) == CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        switch (orderDetails.BuySell)
                                        {
                                            // Buy flips to Sell with StopLoss, and Sell flips to
                                            // Buy with MarketOrder, so side and order type stay
                                            // paired as in the non-shortcut case.
                                            case BuySellType.Buy:
                                                orderDetails.BuySell = BuySellType.Sell;
                                                orderSide = BuySellType.Sell;
                                                this.orderType = Constants.IgOrderType.StopLoss;
                                                break;
                                            case BuySellType.Sell:
                                                orderDetails.BuySell = BuySellType.Buy;
                                                orderSide = BuySellType.Buy;
                                                this.orderType = Constants.IgOrderType.MarketOrder;
                                                break;
                                        }
                                        //  Place order here with alternate keys
                                        XltOptBusinessObjects.Reference.PlaceOrder(orderDetails, orderSide, this.orderType, false);
                                        return;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    //  Place order here
                                    XltOptBusinessObjects.Reference.PlaceOrder(orderDetails, orderSide, this.orderType, false);
                                    return;
                                }
                            }
                            else
                            {
                                // Without a shortcut key no rights check is made here, and the
                                // order type is the one chosen from the leg's side.
                                XltOptBusinessObjects.Reference.PlaceOrder(orderDetails, orderSide, this.orderType, false);
                                return;
                            }
                        }
                    }
                }
                // Reached when vm.CurrentItem is null, when the call's UserName is neither listed
                // name, or when the selected leg is not INACTIVE.
                CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.Show("Order cannot be placed using MTM Hedge Limit or Bulk Trade call ID.",
                 strTheme.ErrorOccured, CustomMessageBox.MessageBoxButton.OK,
                 CustomMessageBox.MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error Occured in opening the order window for Xlt ring order.", ex);
            }
        }

        private void hlAction_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                orderType = Constants.IgOrderType.None;
                OpenOrderWindow();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(strTheme.ErrorOccured, ex);
            }
        }

        private void LogHistory_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnOpenChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Charts open only for calls whose UserName is "Bulk Trade" or "Hedge Margin".
                // strHelpURL is passed as it stands, so it is empty if OnInitiateDashboard has not
                // run.
                if (vm.CurrentItem != null && (vm.CurrentItem.UserName as string == "Bulk Trade" || vm.CurrentItem.UserName as string == "Hedge Margin"))
                {
                    XltOptBusinessObjects.Reference.ShowChart(vm.CurrentItem.CallId, strHelpURL);
                }
                else
                {
                    CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Chart can be only viewed for Bulk Trade and Mtm Hedge Limit Call Ids.",
                         strTheme.ErrorOccured, CustomMessageBox.MessageBoxButton.OK,
                         CustomMessageBox.MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception occured on opening chart.", ex);
            }
        }
    }

}
