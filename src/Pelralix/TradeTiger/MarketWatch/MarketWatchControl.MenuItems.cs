/*
 * Raises this market watch's outward notifications, builds the sort requests for its scrip and
 * index lists, fixes a sorted row order in place, shows or hides the side menu and handles that
 * menu's buttons. HookupEvents wires the buttons to the handlers. Most report and order handlers
 * first pass CheckAdvancedLoginAndUcc, then load the shared orderInfo field through
 * FetchOrderInfo, adjust its instrument and scrip code for the chosen report, and pass it to
 * RaiseBuySellButtonEvent with a MarketWatchAction. Buy, sell and short sell go straight to gr
 * instead. RequestBuilderForScripAfterSorting and RequestBuilderForIndexAfterSorting turn the
 * items in gc or gb into a sort request, and SortAfterFeedUpdationCompleted then applies the sort
 * to the grid and keeps the resulting order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using System.Text;

using System.ComponentModel;
using Pelralix.TradeTiger.DataModel;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using DevExpress.Data;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Ticker;


namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
    {
        public void RaiseOnSingleScripRemoved(string exchName, string scripCode)
        {
            // Passes this control and its ToolWindowKey with the exchange and scrip code. Nothing
            // is raised while gi is null.
            if (gi != null)
            {
                gi(this, ToolWindowKey, exchName, scripCode);
            }
        }

        public void RaiseOnMultipleScripRemoved(List<MarketWatchItem> marketWatchItems, bool isOptimization)
        {
            // isOptimization is passed through unchanged with the whole item list, so one call
            // covers every removed row.
            if (gj != null)
            {
                gj(this, ToolWindowKey, marketWatchItems, isOptimization);
            }
        }

        public void RaiseMouseUpOnMarketWatch(string exchange, string scripCode, bool isNew, bool isWpfChart,
            bool isMouseDoubleClick, bool isMarketDepth,
            MouseButtonEventArgs e)
        {
            // Only the exchange and scrip code reach gg, in a new MarketWatchItem, together with
            // the original mouse arguments. The chart, depth, new and double-click flags are not
            // included in what is raised.
            if (gg != null)
            {
                gg(this, new MarketWatchItem { Exchange = exchange, ScripCode = scripCode }, e);
            }
        }

        private void RaiseOnAddToUserDefined(string watchName)
        {
            if (gk != null)
            {
                gk(watchName);
            }
        }

        public void RaiseOnSingleScripAddedAfterMWSorting(string qry)
        {
            if (gs != null)
            {
                gs(qry);
            }
        }

        /// <summary>
        /// Returns null instead of a request string on any call made while
        /// isSortFeedResponseCompleted is false. That call also sets the flag to true, so the next
        /// call builds the request.
        /// </summary>
        public string RequestBuilderForScripAfterSorting(string columnNumber)
        {
            StringBuilder sbRequest = new StringBuilder();

            try
            {

                if (!isSortFeedResponseCompleted)
                {
                    isSortFeedResponseCompleted = true;
                    return null;
                }

                StringBuilder sbScripCodes = new StringBuilder();

                // Joins every gc entry as ExchangeName~ScripCode, with commas between entries and
                // none after the last. For example, entries (A,1) and (B,2) give "A~1,B~2". An
                // empty gc gives an empty list.
                for (int i = 0; i < gc.Count; i++)
                {

                    if (i == (gc.Count) - 1)
                        sbScripCodes.Append(gc[i].ExchangeName + "~" + gc[i].ScripCode);
                    else
                        sbScripCodes.Append(gc[i].ExchangeName + "~" + gc[i].ScripCode + ",");
                }

                // The request is one quoted-field string. It holds the session ID, then the
                // transaction code twice (the second time followed by TYPE='1'), an empty WT
                // value, the column number, the SORT list, and EOM='WT'. The fields must stay in
                // this order.
                sbRequest.Append("<ST").Append("'");
                sbRequest.Append(Constants.SessionID).Append("'");
                sbRequest.Append((int)Constants.RequestTranCode.MWScripAfterSorting).Append("'");
                sbRequest.Append((int)Constants.RequestTranCode.MWScripAfterSorting + " TYPE='").Append("1").Append("'");
                sbRequest.Append(" WT='").Append("'");
                sbRequest.Append(columnNumber).Append(" SORT='");
                sbRequest.Append(sbScripCodes.ToString()).Append("'");
                sbRequest.Append(" EOM='WT'/>");
            }
            catch (Exception exception)
            {
                // If anything above throws, the exception is logged and whatever had already been
                // appended is still returned, which may be an empty or partial string.
                GeneralEvents.Reference.RaiseGeneralEvent(this, "ERROR:[24-SORT_SCRIPS]:MarketWatchControl:RequestBuilderForScripAfterSorting: " + exception.ToString());
            }

            return sbRequest.ToString();
        }

        /// <summary>
        /// Builds the same request shape as the scrip version, but from gb and with the indices
        /// transaction code. Unlike the scrip version, it has no completion flag, so it builds a
        /// request on every call.
        /// </summary>
        public string RequestBuilderForIndexAfterSorting(string columnNumber)
        {
            StringBuilder sbRequest = new StringBuilder();

            try
            {

                StringBuilder sbScripCodes = new StringBuilder();

                // With three gb entries (A,1), (B,2) and (C,3), the loop gives "A~1,B~2,C~3". Only
                // the final index skips the comma.
                for (int i = 0; i < gb.Count; i++)
                {

                    if (i == (gb.Count) - 1)
                    {
                        sbScripCodes.Append(gb[i].ExchangeName + "~" + gb[i].ScripCode);
                    }
                    else
                    {
                        sbScripCodes.Append(gb[i].ExchangeName + "~" + gb[i].ScripCode + ",");
                    }
                }

                sbRequest.Append("<ST").Append("'");
                sbRequest.Append(Constants.SessionID).Append("'");
                sbRequest.Append((int)Constants.RequestTranCode.MWIndicesAfterSorting).Append("'");
                sbRequest.Append((int)Constants.RequestTranCode.MWIndicesAfterSorting + " TYPE='").Append("1").Append("'");
                sbRequest.Append(" WT='").Append("'");
                sbRequest.Append(columnNumber).Append(" SORT='");
                sbRequest.Append(sbScripCodes.ToString()).Append("'");
                sbRequest.Append(" EOM='WT'/>");
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseGeneralEvent(this, "ERROR:[24-SORT_SCRIPS]:MarketWatchControl:RequestBuilderForScripAfterSorting: " + exception.ToString());
            }

            return sbRequest.ToString();
        }

        /// <summary>
        /// Applies the saved sort direction to the column in lastHitInfo once, then makes that row order
        /// permanent. It does this by copying the sorted rows back into marketWatchItems and
        /// clearing the grid sort, so new ticks do not keep re-sorting the grid.
        /// </summary>
        public void SortAfterFeedUpdationCompleted()
        {
            try
            {
                // Cleared first, so the flag is already false even if a later step throws.
                isSortRequestRequired = false;

                // Removing any existing sort first leaves lastHitInfo.Column as the only sort when
                // SortBy runs.
                gridControl.SortInfo.Clear();

                if (currentSortInfo.SortOrder == ListSortDirection.Ascending)
                {
                    gridControl.SortBy(lastHitInfo.Column, ColumnSortOrder.Ascending);
                }
                else
                {
                    gridControl.SortBy(lastHitInfo.Column, ColumnSortOrder.Descending);
                }
                // The data is refreshed so that the rows read below come back in the newly sorted
                // order.
                gridControl.RefreshData();
                List<Tick> tempTickList = new List<Tick>();

                // The rows are read in grid order for i from 0 to VisibleRowCount - 1. A row that
                // is not a Tick is added as null.
                for (int i = 0; i < gridControl.VisibleRowCount; i++)
                {
                    Tick tick = gridControl.GetRow(i) as Tick;

                    tempTickList.Add(tick);
                }

                // The Excel mirror is emptied and flagged as mid-sort before marketWatchItems is
                // cleared. The finally block clears the flag again on both success and failure.
                if (oSnapToExcel != null)
                {
                    oSnapToExcel.EmptyMarketWatch();

                    oSnapToExcel.isSortInAction = true;
                }

                marketWatchItems.Clear();

                // This must be read before SortInfo is cleared on the next line, because it keeps
                // the sort that was just applied as defaultSortInfo.
                defaultSortInfo = gridControl.SortInfo[0];

                gridControl.SortInfo.Clear();

                // Re-adding the rows in sorted order with no active grid sort fixes this order
                // until the next sort.
                foreach (Tick tick in tempTickList)
                {
                    marketWatchItems.Add(tick);
                }

                gridControl.UpdateLayout();

                // The Excel mirror is refilled only after marketWatchItems holds the new order, so
                // it receives the sorted rows.
                if (oSnapToExcel != null)
                {
                    oSnapToExcel.PumpMultipleSymbolIntoWatch();
                }

                // The focus moves to the first row only when there is one, so an empty grid is
                // left alone.
                if (gridControl.VisibleRowCount > 0)
                {
                    grdView.FocusedRowHandle = 0;

                }

                // The new order is saved, so the sorted list is what ScripListSave stores.
                ScripListSave();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseGeneralEvent(this, "ERROR:[41-MarketWatchControl]:SortAfterFeedUpdationCompleted: " + exception.ToString());
            }
            finally
            {
                if (oSnapToExcel != null)
                {
                    oSnapToExcel.isSortInAction = false;
                }

            }
        }

        //excel pusharder
        public void ReaiseOnExcelPushOrder(List<OrderInfo> Order)
        {
            // The order list is handed to ge as it is, with no checks made here.
            if (ge != null)
            {
                ge(Order);
            }
        }
        /// <summary>
        /// Shows or hides the side-menu column. A width of 20 shows it and 0 collapses it, together
        /// with stkMenuButtons.
        /// </summary>
        public void IsMenuVisible(bool value)
        {
            // IsMenuVisibleFlag records the last requested state, whatever the app ID.
            IsMenuVisibleFlag = value;
            if (value == true)
            {
                grdMenu.ColumnDefinitions[0].Width = new GridLength(20);
                stkMenuButtons.Visibility = Visibility.Visible;
            }
            else
            {
                grdMenu.ColumnDefinitions[0].Width = new GridLength(0);
                stkMenuButtons.Visibility = Visibility.Collapsed;
            }

            // This is checked after the show/hide step, so for this app ID btnMenu7 stays collapsed even
            // when the menu is shown.
            if (Constants.AppID == Constants.AppIDs.TTPlus)
            {
                btnMenu7.Visibility = Visibility.Collapsed;//for TTplus disabled company info are
            }
        }

        private void RaiseBuySellButtonEvent(OrderInfo orderInfo, Constants.MarketWatchAction action)
        {
            // Every side-menu report and order action goes through here, and nothing is raised
            // while go is null.
            if (go != null)
            {
                go(orderInfo, action);
            }
        }

        /// <summary>
        /// Each call adds one more handler per button, so calling this twice would make a single
        /// click run its action twice. btnMenu4 and btnMenu5 both end in a Cancel action, with
        /// different order types.
        /// </summary>
        private void HookupEvents()
        {
            btnMenu1.Click += new RoutedEventHandler(mnuItemBuy_Click);
            btnMenu4.Click += new RoutedEventHandler(mnuItemCancel_Click);
            btnCommodityReport.Click += new RoutedEventHandler(mnuItemCOMMTurnOver_Click);
            btnMenu7.Click += new RoutedEventHandler(mnuItemCompanyInfo_Click);
            btnEquityReport2.Click += new RoutedEventHandler(mnuItemFOTurnOver_Click);
            btnEquityReport3.Click += new RoutedEventHandler(mnuItemCurrTurnOver_Click);
            btnMenu3.Click += new RoutedEventHandler(mnuItemModify_Click);
            btnEquityReport1.Click += new RoutedEventHandler(mnuItemNetPosition_Click);
            btnMenu5.Click += new RoutedEventHandler(mnuItemPending_Click);
            btnMenu6.Click += new RoutedEventHandler(mnuItemScripMargin_Click);
            btnMenu2.Click += new RoutedEventHandler(mnuItemSell_Click);
            btnSAM.Click += new RoutedEventHandler(mnuItemShortSell_Click);
        }

        private void mnuItemCurrTurnOver_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the check fails, nothing is raised and orderInfo keeps its earlier value.
                if (!CheckAdvancedLoginAndUcc("Turnover"))
                    return;

                // orderInfo is a shared field that every menu action overwrites. The catch block below
                // uses whatever value it holds at that moment.
                orderInfo = FetchOrderInfo(Constants.OrderType.REGULAR, Constants.OrderTradeType.Normal);

                // Outcomes: currency derivative, futures or currency option instruments keep their
                // token as the ScripCode. Any other instrument is cleared to a generic currency
                // future. A missing exchange or instrument gives an empty ScripCode. Every path
                // sets the instrument to currency derivatives.
                if (orderInfo.Exchange != null)
                {
                    if (orderInfo.InstrumentName != null)
                    {
                        string oInsType = orderInfo.InstrumentName;
                        if (oInsType != null)
                        {
                            if (oInsType.Equals(ApplicationData.INSTALL_CURRENCYDERIVATES) ||
                                oInsType.Equals(ApplicationData.INSTALL_FUTURES) ||
                                oInsType.Equals(ApplicationData.INSTALL_OPTIONCURRENCY))
                            {
                                // For example, a futures row becomes INSTALL_CURRENCYDERIVATES,
                                // with its Token copied into ScripCode.
                                orderInfo.InstrumentName = ApplicationData.INSTALL_CURRENCYDERIVATES;
                                orderInfo.ScripCode = orderInfo.Token;
                            }
                            else
                            {
                                orderInfo.ScripCode = "";
                                orderInfo.InstrumentName = ApplicationData.INSTALL_CURRENCYDERIVATES;
                                orderInfo.ScripName = ApplicationData.InstallCurrencyFuture;
                            }
                        }
                    }
                    else
                    {
                        orderInfo.ScripCode = "";
                        orderInfo.InstrumentName = ApplicationData.INSTALL_CURRENCYDERIVATES;
                    }
                }
                else
                {
                    orderInfo.ScripCode = "";
                    orderInfo.InstrumentName = ApplicationData.INSTALL_CURRENCYDERIVATES;
                }
                // Every path that passes the check raises CurrencyTurnover, including the fallback
                // in the catch block below.
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.CurrencyTurnover);
            }
            catch (Exception)
            {
                // If FetchOrderInfo threw, orderInfo still holds the previous action's data. Only
                // its scrip code and instrument are reset here before the report is raised.
                orderInfo.ScripCode = "";
                orderInfo.InstrumentName = ApplicationData.INSTALL_CURRENCYDERIVATES;
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.CurrencyTurnover);
            }
        }

        private void mnuItemShortSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The second argument is true only in this handler. Buy and sell pass false.
                if (gr != null)
                {
                    gr(BuySellType.SELL, true);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent(this, "MarketWatchControl->mnuItemShortSell_Click:" + ex);
            }
        }

        private void mnuItemBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gr != null)
                {
                    gr(BuySellType.BUY, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent(this, "MarketWatchControl->mnuItemBuy_Click:" + ex);
            }
        }

        private void mnuItemSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gr != null)
                {
                    gr(BuySellType.SELL, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent(this, "MarketWatchControl->mnuItemSell_Click:" + ex);
            }
        }

        private void mnuItemCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // to check whether the current usre has advanced order enabled or not.

                if (!CheckAdvancedLoginAndUcc("Turnover"))
                    return;

                orderInfo = FetchOrderInfo(Constants.OrderType.REGULAR, Constants.OrderTradeType.Normal);
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.Cancel);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent(this, "MarketWatchControl->MenuItemCancelClick:" + ex);
            }
        }

        private void mnuItemScripMargin_Click(object sender, RoutedEventArgs e)
        {
            // No login check is made and no row data is sent. A fresh OrderInfo is raised with the
            // ScripMargin action.
            RaiseBuySellButtonEvent(new OrderInfo(), Constants.MarketWatchAction.ScripMargin);
        }

        private void mnuItemPending_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // to check whether the current usre has advanced order enabled or not.

                if (!CheckAdvancedLoginAndUcc("Turnover"))
                    return;

                // Uses the STOP_LOSS order type but raises the same Cancel action as
                // mnuItemCancel_Click.
                orderInfo = FetchOrderInfo(Constants.OrderType.STOP_LOSS, Constants.OrderTradeType.Normal);
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.Cancel);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent(this, "MarketWatchControl->mnuItemPending_Click:" + ex);
            }
        }

        private void mnuItemNetPosition_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // to check whether the current usre has advanced order enabled or not.

                if (!CheckAdvancedLoginAndUcc("Turnover"))
                    return;

                orderInfo = FetchOrderInfo(Constants.OrderType.REGULAR, Constants.OrderTradeType.Normal);
                // Only equity and equity futures rows keep their instrument and get their token as
                // the ScripCode. Any other instrument has both fields cleared. When the exchange
                // or instrument is null, only ScripCode is cleared and the instrument stays as it
                // was fetched.
                if (orderInfo.Exchange != null)
                {
                    if (orderInfo.InstrumentName != null)
                    {
                        string oInsType = orderInfo.InstrumentName;
                        if (oInsType != null)
                        {
                            if (oInsType.Equals(ApplicationData.INSTALL_EQUITY) ||
                                oInsType.Equals(ApplicationData.INSTALL_EQUITYFUTURES))
                            {
                                orderInfo.ScripCode = orderInfo.Token;
                            }
                            else
                            {
                                orderInfo.ScripCode = "";
                                orderInfo.InstrumentName = "";
                            }
                        }
                    }
                    else
                    {
                        orderInfo.ScripCode = "";
                    }
                }
                else
                {
                    orderInfo.ScripCode = "";
                }
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.NetPosition);
            }
            catch (Exception)
            {
                // The fallback clears both fields and still raises NetPosition, so a failure gives
                // an unfiltered net position request.
                orderInfo.ScripCode = "";
                orderInfo.InstrumentName = "";
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.NetPosition);
            }
        }

        private void mnuItemModify_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // to check whether the current usre has advanced order enabled or not.
                if (!CheckAdvancedLoginAndUcc("Turnover"))
                    return;

                // Modify loads orderInfo with the STOP_LOSS order type, the same as the pending
                // handler, and raises the Modify action.
                orderInfo = FetchOrderInfo(Constants.OrderType.STOP_LOSS, Constants.OrderTradeType.Normal);
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.Modify);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseGeneralEvent(this, "MarketWatchControl->mnuItemModify_Click:" + ex);
            }
        }

        private void mnuItemFOTurnOver_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // to check whether the current usre has advanced order enabled or not.
                if (!CheckAdvancedLoginAndUcc("Turnover"))
                    return;

                orderInfo = FetchOrderInfo(Constants.OrderType.REGULAR, Constants.OrderTradeType.Normal);
                if (orderInfo.Exchange != null)
                {
                    if (orderInfo.InstrumentName != null)
                    {
                        string oInsType = orderInfo.InstrumentName;
                        if (oInsType != null)
                        {
                            // Equity futures and currency derivative rows keep their instrument
                            // and use their token. Every other row, or a row with a missing
                            // exchange or instrument, falls back to equity futures with an empty
                            // ScripCode.
                            if (oInsType.Equals(ApplicationData.INSTALL_EQUITYFUTURES))
                            {
                                orderInfo.InstrumentName = ApplicationData.INSTALL_EQUITYFUTURES;
                                orderInfo.ScripCode = orderInfo.Token;
                            }
                            else if (oInsType.Equals(ApplicationData.INSTALL_CURRENCYDERIVATES))
                            {
                                orderInfo.InstrumentName = ApplicationData.INSTALL_CURRENCYDERIVATES;
                                orderInfo.ScripCode = orderInfo.Token;
                            }
                            else
                            {
                                orderInfo.ScripCode = "";
                                orderInfo.InstrumentName = ApplicationData.INSTALL_EQUITYFUTURES;
                                // The generic equity future scrip name is set only when a known
                                // instrument is replaced, not in the null-exchange or
                                // null-instrument branches.
                                orderInfo.ScripName = ApplicationData.InstallEquityFuture;
                            }
                        }
                    }
                    else
                    {
                        orderInfo.ScripCode = "";
                        orderInfo.InstrumentName = ApplicationData.INSTALL_EQUITYFUTURES;
                    }
                }
                else
                {
                    orderInfo.ScripCode = "";
                    orderInfo.InstrumentName = ApplicationData.INSTALL_EQUITYFUTURES;
                }
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.Turnover);
            }
            catch (Exception)
            {
                orderInfo.ScripCode = "";
                orderInfo.InstrumentName = ApplicationData.INSTALL_EQUITYFUTURES;
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.Turnover);
            }
        }

        private void mnuItemCompanyInfo_Click(object sender, RoutedEventArgs e)
        {
            // Like the scrip margin handler, this skips the login check and raises an empty
            // OrderInfo.
            RaiseBuySellButtonEvent(new OrderInfo(), Constants.MarketWatchAction.CompanyInfo);
        }

        private void mnuItemCOMMTurnOver_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // to check whether the current usre has advanced order enabled or not.
                if (!CheckAdvancedLoginAndUcc("Turnover"))
                    return;

                orderInfo = FetchOrderInfo(Constants.OrderType.REGULAR, Constants.OrderTradeType.Normal);
                string oInstrumentName = orderInfo.InstrumentName;
                if (oInstrumentName != null)
                {
                    // For commodity and commodity futures rows, the ScripCode comes from the scrip
                    // master found by exchange and token. It stays unchanged if no master is
                    // found. When the exchange is empty, neither ScripCode nor the instrument is
                    // changed in either commodity branch.
                    if (oInstrumentName.Equals(ApplicationData.INSTALL_COMMODITIES) ||
                        oInstrumentName.Equals(ApplicationData.INSTALL_COMMODITYFUTURES))
                    {
                        if (!Utility.ISNullOREmpty(orderInfo.Exchange))
                        {
                            // The cast throws if FetchScrip returns a different type, and the
                            // catch block below then handles it.
                            CommScripMaster oCommScripMaster =
                                    (CommScripMaster)MarketData.FetchScrip(orderInfo.Exchange, orderInfo.Token);
                            if (oCommScripMaster != null)
                            {
                                orderInfo.ScripCode = oCommScripMaster.ScripCode;
                            }
                            orderInfo.InstrumentName = ApplicationData.INSTALL_COMMODITYFUTURES;
                        }
                    }
                    else if (oInstrumentName.Equals(ApplicationData.INSTALL_COMMODITYOPTIONSFUTURES) ||
                        oInstrumentName.Equals(ApplicationData.INSTALL_COMMODITYOPTIONS))
                    {
                        if (!Utility.ISNullOREmpty(orderInfo.Exchange))
                        {
                            CommScripMaster oCommScripMaster =
                                (CommScripMaster)MarketData.FetchScrip(orderInfo.Exchange, orderInfo.Token);
                            if (oCommScripMaster != null)
                            {
                                orderInfo.ScripCode = oCommScripMaster.ScripCode;
                            }
                            orderInfo.InstrumentName = ApplicationData.INSTALL_COMMODITYOPTIONSFUTURES;
                        }

                    }
                    else
                    {
                        orderInfo.ScripCode = "";
                        orderInfo.InstrumentName = ApplicationData.INSTALL_COMMODITYFUTURES;
                        orderInfo.ScripName = null;
                    }
                }
                else
                {
                    orderInfo.ScripCode = "";
                    orderInfo.InstrumentName = ApplicationData.INSTALL_COMMODITYFUTURES;
                    orderInfo.ScripName = null;
                }
                RaiseBuySellButtonEvent(orderInfo, Constants.MarketWatchAction.CommodityTurnover);
            }
            catch (Exception exception)
            {
                // Unlike the currency and F&O turnover handlers, this catch block logs the error
                // and resets orderInfo but does not raise CommodityTurnover.
                GeneralEvents.Reference.RaiseGeneralEvent(this, "MarketWatchControl->MenuItemCOMMTurnOverClick:" + exception + exception.StackTrace);
                orderInfo.ScripCode = "";
                orderInfo.InstrumentName = ApplicationData.INSTALL_COMMODITYFUTURES;
            }
        }

        /// <summary>
        /// Returns whether the current user may open order and turnover screens. A false result
        /// stops the caller. Try-mode users are refused without a message. Every other refusal
        /// shows an information box that names the action.
        /// </summary>
        private static bool CheckAdvancedLoginAndUcc(string action)
        {
            switch (UserInfo.UserId)
            {
                case Constants.User.TryModeUser:

                    //No advanced order & Ucc mapping for try user
                    return false;

                case Constants.User.DemoUser:

                    // Demo users are refused only when advanced orders are disabled and no
                    // advanced UCC is stored. If advanced orders are enabled, they pass even
                    // without a UCC.
                    if (!Global.Constants.IsAdvanceOrderEnabled)
                    {
                        if (Utility.ISNullOREmpty(SessionData.AdvancedUcc))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(

                                "You are inactive with " + action + ". Please fill the advanced login form to submit your UCC.",
                                Constants.MessageBoxCaption,
                                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                CustomMessageBox.CustomMessageBox.SetButtonFocus.First
                                                         );
                            return false;
                        }
                    }
                    return true;

                case Constants.User.RealCashUser:

                    // Real cash users depend on the regular UCC, not the advanced one.
                    if (Utility.ISNullOREmpty(SessionData.Ucc))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show
                                                     (
                                                        "You are inactive with " + action + ". Please"
                                                           + " wait for the load balancer to course you to your designated server.",
                                                        Constants.MessageBoxCaption,
                                                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First
                                                      );
                        return false;
                    }

                    return true;

                case Constants.User.AdvancedLoginUser:

                    if (Utility.ISNullOREmpty(SessionData.AdvancedUcc))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show
                                                    (
                                                        "You are inactive with " + action + ". Please fill the advanced login form to submit your UCC.",
                                                         Constants.MessageBoxCaption,
                                                         CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                         CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                         CustomMessageBox.CustomMessageBox.SetButtonFocus.First
                                                     );
                        return false;
                    }
                    return true;
            }
            // Any user ID not covered by the cases above is allowed through.
            return true;
        }
    }
}
