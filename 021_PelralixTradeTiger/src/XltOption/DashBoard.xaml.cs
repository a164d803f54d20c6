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
        private string strHelpURL = "";
        private XltOptDashboardVM vm;
        private Constants.IgOrderType orderType;
        public static bool IsXltOptCallDashboardOpen;

        public DashBoard()
        {
            InitializeComponent();
            vm = new XltOptDashboardVM();
            // These handlers are static subscriptions and are removed in Window_Closed.
            XltOptBusinessObjects.ShortcutKeyPlaceOrder += DashBoard_ShortcutPlaceOrder;

            XltOptBusinessObjects.LtpGraphHeaderReqUpdate += XltOptBusinessObjects_LtpGraphHeaderReqUpdate;
        }
        private void XltOptBusinessObjects_LtpGraphHeaderReqUpdate(Tick tick)
        {
            // Ticks can arrive off the UI thread, so the LTP update is posted to the dispatcher;
            // bound strategy rows must only be changed on the UI thread.
            System.Windows.Threading.DispatcherOperation dp = Utility.WPFParent.Dispatcher.BeginInvoke(new Action(delegate
            {
                // A null tick is only checked once on the dispatcher, so nothing is
                // posted-then-used with it.
                if (tick == null)
                {
                    return;
                }
                // Every strategy whose security token matches gets the price, so several rows on
                // one token all update from the same tick.
                foreach (var item in vm.Call.TradeStrategies)
                {
                    if (item.Security.Token == tick.Token)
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
                if (xltOptTradeStrategy == null)
                {
                    return;
                }
                // Reset before OpenOrderWindow, which sets the type again from the row and key.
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
                vm.BaseList = obj;
                // dcall is null if no call has this id. The next lines then throw and the whole
                // setup is abandoned through the catch, with DataContext never set.
                var dcall = vm.BaseList.FirstOrDefault(item => item.CallId == callId);
                UpdateLtpGraph(dcall);
                rtbRemarks.Document.Blocks.Clear();
                rtbRemarks.AppendText(dcall.Remarks);

                // The position is taken after UpdateLtpGraph has set vm.Call, which may be the
                // fetched replacement stored back into the list at the same index.
                var pos = vm.BaseList.IndexOf(vm.Call);
                // With a single call, both buttons end up disabled.
                btnPrev.IsEnabled = pos != 0;
                btnNext.IsEnabled = pos != vm.BaseList.Count - 1;
                vm.FilterString = FilterString;

                UpdateLtpGraphHeaderReq(vm.Call.Security, vm.Call.ExSegment, true);
                // The client column is hidden only for calls whose client name is exactly "Bulk
                // Trade"; every other call shows it.
                if ((vm.Call.ClientName as string) == "Bulk Trade")
                {
                    colClientName.Visible = false;
                }
                else
                {
                    colClientName.Visible = true;
                }
                ObservableCollectionEx<XltOptTradeStrategy> blist = new ObservableCollectionEx<XltOptTradeStrategy> ();
                blist.AddRange(vm.Call.TradeStrategies.Where(item1 => item1.StopLossTrigger > 0));
                vm.Call.TradeStrategies = blist;
                vm.Initiate();
                // DataContext is set last, after the call and its filtered strategies are in
                // place, so bindings read the final state.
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
                // IndexOf compares references and returns -1 if vm.Call is not the exact instance
                // in the list. The CallId search below finds the position anyway, overriding that
                // result.
                int pos = vm.BaseList.IndexOf(vm.Call);
                for (var i = 0; i < vm.BaseList.Count; i++)
                {
                    if (vm.BaseList[i].CallId == vm.Call.CallId)
                    {
                        pos = i;
                        break;
                    }
                }

                // Stop the LTP feed for the call being left before switching. Otherwise its
                // subscription stays open after the screen moves on.
                UpdateLtpGraphHeaderReq(vm.Call.Security, vm.Call.ExSegment, false);
                // On the first call this becomes -1, so nothing changes. The feed is still
                // re-requested below for the same call, which keeps it subscribed.
                pos -= 1;
                if (pos >= 0)
                {
                    rtbRemarks.Document.Blocks.Clear();
                    // Only strategies with a positive stop loss trigger are kept. For example,
                    // triggers 0, 12.5 and 3 keep two rows. The filtered copy replaces the call's
                    // collection in the list itself, so revisiting a call filters an already
                    // filtered list.
                    ObservableCollectionEx<XltOptTradeStrategy> blist = new ObservableCollectionEx<XltOptTradeStrategy>();
                    blist.AddRange(vm.BaseList[pos].TradeStrategies.Where(item1 => item1.StopLossTrigger > 0));
                    vm.BaseList[pos].TradeStrategies = blist;
                    vm.Call = vm.BaseList[pos];
                    // UpdateLtpGraph may replace vm.Call and the list entry with a freshly fetched
                    // call. Remarks are read after it, so they come from whichever object it
                    // leaves current.
                    UpdateLtpGraph(vm.Call);
                    rtbRemarks.AppendText(vm.Call.Remarks);
                    btnPrev.IsEnabled = true;
                    btnNext.IsEnabled = true;
                    if (pos == 0)
                    {
                        btnPrev.IsEnabled = false;
                    }
                }
                if ((vm.Call.ClientName as string) == "Bulk Trade")
                {
                    colClientName.Visible = false;
                }
                else
                {
                    colClientName.Visible = true;
                }
                // Re-subscribes whichever call is now current, the new one or the unchanged one at
                // either end. This balances the unsubscribe above.
                UpdateLtpGraphHeaderReq(vm.Call.Security,vm.Call.ExSegment,true);
                vm.Initiate();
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
                // Same CallId lookup as Previous, so navigation works when vm.Call is a different
                // instance than the list entry.
                int pos = vm.BaseList.IndexOf(vm.Call);
                for (var i = 0; i < vm.BaseList.Count; i++)
                {
                    if (vm.BaseList[i].CallId == vm.Call.CallId)
                    {
                        pos = i;
                        break;
                    }
                }
                UpdateLtpGraphHeaderReq(vm.Call.Security, vm.Call.ExSegment, false);
                // Past the last call this equals Count, so nothing changes and the current call is
                // re-subscribed below.
                pos += 1;
                if (pos < vm.BaseList.Count)
                {
                    rtbRemarks.Document.Blocks.Clear();
                    ObservableCollectionEx<XltOptTradeStrategy> blist = new ObservableCollectionEx<XltOptTradeStrategy>();
                    blist.AddRange(vm.BaseList[pos].TradeStrategies.Where(item1 => item1.StopLossTrigger > 0));
                    vm.BaseList[pos].TradeStrategies = blist;
                    vm.Call = vm.BaseList[pos];
                    UpdateLtpGraph(vm.Call);
                    rtbRemarks.AppendText(vm.Call.Remarks);
                    btnPrev.IsEnabled = true;
                    btnNext.IsEnabled = true;
                    if (pos == vm.BaseList.Count - 1)
                    {
                        btnNext.IsEnabled = false;
                    }
                }
                if ((vm.Call.ClientName as string) == "Bulk Trade")
                {
                    colClientName.Visible = false;
                }
                else
                {
                    colClientName.Visible = true;
                }
                UpdateLtpGraphHeaderReq(vm.Call.Security, vm.Call.ExSegment, true);
                vm.Initiate();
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
                // Only the column header menu is filtered; other grid menus show all items. Each
                // item is visible only if its Name is in the allowed list.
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
                // Convert.ToInt64 throws on a non-numeric token. The catch logs it and no request
                // is sent.
                mwItem.Token = Convert.ToInt64(token);
                mwItem.ExSeg = exSegment.ToString();
                MarketWatchItem mwitms = mwItem;
                // ltpreq true starts the LTP feed for this security and false stops it. Every
                // start needs a matching stop on navigation or close.
                PelralixAPI.UpdateLtpGraphHeaderReq(ProfileDetails.SubAccountID, ltpreq, mwitms);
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
                // The feed is stopped and the handlers detached on close. Without this, static
                // events would keep the closed window alive and still receive ticks and hotkeys.
                UpdateLtpGraphHeaderReq(vm.Call.Security, vm.Call.ExSegment, false);
                // The static flag tells other code that no dashboard is open.
                IsXltOptCallDashboardOpen = false;
                XltOptBusinessObjects.ShortcutKeyPlaceOrder -= DashBoard_ShortcutPlaceOrder;
                XltOptBusinessObjects.LtpGraphHeaderReqUpdate -= XltOptBusinessObjects_LtpGraphHeaderReqUpdate;
                XltOptDashboardViewModel.DisposeLtpGraph(vm);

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
                // A call fetched by id is preferred over the one passed in. When none is found,
                // the passed call is shown as is and a message is logged if it has no strategies.
                var matchingCall = PelralixAPI.GetXltOptCall(ProfileDetails.SubAccountID, call.CallId);
                if (matchingCall == null)
                {
                    vm.Call = call;
                    if (call.TradeStrategies.Count <= 0)
                    {
                        string message = string.Empty;
                        string generalmessage = strTheme.DetailsOf;
                        message = generalmessage + " " + call.CallId;
                        PelralixAPI.AddLogMessage(ProfileDetails.SubAccountID, false, Constants.TradeRequestTranCode.CallTradeStrategy, message);
                    }
                }
                else
                {
                    var xx = new ObservableCollectionEx<XltOptTradeStrategy>();
                    // The fetched call's strategies get the same positive stop loss trigger filter
                    // as navigation applies.
                    xx.AddRange(matchingCall.TradeStrategies.Where(item1 => item1.StopLossTrigger > 0));
                    matchingCall.TradeStrategies = xx;
                    vm.Call = matchingCall;
                    for (int i = 0; i < vm.BaseList.Count; i++)
                    {
                        if (vm.BaseList[i].CallId == matchingCall.CallId)
                        {
                            // The fetched call replaces the old entry at the same index, so later
                            // CallId lookups and paging see it.
                            vm.BaseList[i] = matchingCall;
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

        /// <summary>
        /// The side follows the row: "BUY" gives a buy market order, and anything else gives a sell
        /// stop loss. Orders go out only for "Hedge Margin" rows with status "INACTIVE". An
        /// inactive "Bulk Trade" row shows its own error, and every other case reaches the final
        /// error message.
        /// </summary>
        public void OpenOrderWindow(bool isShortcut = false, Key key = Key.None)
        {
            try
            {
                PriceDetails orderDetails = new PriceDetails();

                var selectedTradeStrategy = gvDetail.CurrentItem as XltOptTradeStrategy;
                if (selectedTradeStrategy == null)
                {
                    return;
                }

                var orderType = selectedTradeStrategy.OrderType;
                orderDetails.ExchangeCode = selectedTradeStrategy.ExchangeCode;
                orderDetails.Token = selectedTradeStrategy.Token;
                orderDetails.ExSegment = Constants.ConvertToExSeg(selectedTradeStrategy.ExSegment);
                // The quantity is the lot size times the number of lots. For example, a lot size
                // of 50 and 2 lots gives 100.
                orderDetails.ScripQty = selectedTradeStrategy.ContractLotSize * selectedTradeStrategy.LotQty;
                BuySellType orderSide;

                if (orderType as string == "BUY")
                {
                    orderSide = BuySellType.Buy;
                    this.orderType = Constants.IgOrderType.MarketOrder;
                    orderDetails.Side = BuySellType.Buy;
                }
                else
                {
                    orderSide = BuySellType.Sell;
                    this.orderType = Constants.IgOrderType.StopLoss;
                    orderDetails.Side = BuySellType.Sell;
                }

                if(vm.Call != null)
                {
                    if (vm.Call.ClientName as string == "Bulk Trade" || vm.Call.ClientName as string == "Hedge Margin")
                    {
                        if (selectedTradeStrategy.Status as string == "INACTIVE")
                        {
                            if(vm.Call.ClientName as string == "Bulk Trade")
                            {
                                CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Order cannot be placed using call ID in LINE status.",
                                 strTheme.ErrorOccured, CustomMessageBox.MessageBoxButton.OK,
                                 CustomMessageBox.MessageBoxIcon.Error);
                                return;
                            }
                            
                            if (isShortcut)
                            {
                                // With a hotkey, F1 means a market order and any other key means a
                                // stop loss, overriding the type chosen from the row side.
                                if (key == Key.F1)
                                {
                                    this.orderType = Constants.IgOrderType.MarketOrder;
                                }
                                else
                                {
                                    this.orderType = Constants.IgOrderType.StopLoss;
                                }
                                Tuple<bool, string> tupleResponse = Utility.CheckHotKeyId(null, orderDetails, this.orderType);
                                // If the hotkey does not match the order, the user is asked. Yes
                                // places the opposite side with its matching type, and No places
                                // nothing.
                                if (tupleResponse.Item1 == false)
                                {
                                    if (CustomMessageBox.Show(tupleResponse.Item2, "Hotkeys Warning", CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Error) == CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        switch (orderDetails.Side)
                                        {
                                            case BuySellType.Buy:
                                                orderDetails.Side = BuySellType.Sell;
                                                orderSide = BuySellType.Sell;
                                                this.orderType = Constants.IgOrderType.StopLoss;
                                                break;
                                            case BuySellType.Sell:
                                                orderDetails.Side = BuySellType.Buy;
                                                orderSide = BuySellType.Buy;
                                                this.orderType = Constants.IgOrderType.MarketOrder;
                                                break;
                                        }
                                        //  Place order here with alternate keys
                                        PelralixAPI.UpdateBulkTradeGrid(ProfileDetails.SubAccountID, orderDetails, orderSide, this.orderType, false);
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
                                    PelralixAPI.UpdateBulkTradeGrid(ProfileDetails.SubAccountID, orderDetails, orderSide, this.orderType, false);
                                    return;
                                }
                            }
                            else
                            {
                                PelralixAPI.UpdateBulkTradeGrid(ProfileDetails.SubAccountID, orderDetails, orderSide, this.orderType, false);
                                return;
                            }
                        }
                    }
                }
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
                // The chart opens only for "Bulk Trade" and "Hedge Margin" calls, and passes the
                // help key set during initiation.
                if (vm.Call != null && (vm.Call.ClientName as string == "Bulk Trade" || vm.Call.ClientName as string == "Hedge Margin"))
                {
                    PelralixAPI.UpdateXltBulkGrid(ProfileDetails.SubAccountID, vm.Call.CallId, strHelpURL);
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
