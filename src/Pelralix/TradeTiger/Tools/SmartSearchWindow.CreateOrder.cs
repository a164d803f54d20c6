/*
 * Builds modify and cancel order objects from a Smart Search result row, and runs several parts of
 * the Smart Search window's UI: report refresh from multicast rows, search box focus, module
 * parameter extraction, showing and hiding the panel, and keyword suggestions while typing.
 * CreateOrderObject looks the row up by its string key and refuses, with a message box, orders
 * whose status does not allow the change. It then copies the row's columns into a new order, fills
 * cover or bracket specific prices, tags the channel source and computes the quantity, and every
 * refusal or failure yields null. The key handler takes the word ending at the caret, filters the
 * de-duplicated keyword list by case-insensitive prefix and fills the suggestion list. Most
 * methods catch their exceptions and report them through GeneralEvents.Reference.Raise instead of
 * rethrowing.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.CustomMessageBox;
using DevExpress.Xpf.Editors;
#endregion

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Interaction logic for SmartSearchWindow.xaml
    /// </summary>
    public partial class SmartSearchWindow : Window
    {
        #region Private Methods
        /// <summary>
        /// Returns null when the row's state forbids the action, when the user may not change the
        /// order, when the final presence check fails, when orderInvoke is anything but CloseOrder,
        /// or when any step throws; callers must treat null as nothing to act on.
        /// </summary>
        private IOrder CreateOrderObject(OrderType orderType, String rowstring, OrderInvoke orderInvoke = OrderInvoke.CloseOrder)
        {
            // broadCast is set only for Ignite-coded rows handled by a Dotcom user; when set, the
            // new order is tagged with the GlobalMarketWatch recommended source right after
            // creation.
            bool broadCast = false;
            IOrder recentOrderObject = null;

            try
            {
                IPlan tempPlans = null;

                DataRow selectedRow = SSUtility.OnGetDataRow(rowstring);
                OrderCurrentStatus currStatus = OrderCurrentStatus.PartialExecutedPendingInOrderbook;
                AdvOrderType advType = AdvOrderType.RegularOrder;
                OrderTrackStatus trackStatus = OrderTrackStatus.RegularOrder;

                // Status, advanced type and track status are read from the row only for
                // CloseOrder; for any other orderInvoke the status gate and the whole build block
                // are skipped and the method ends with null.
                if (orderInvoke == OrderInvoke.CloseOrder)
                {
                    // The status, track status and advanced type parsed here feed both the gate
                    // below and later choices: bracket executed price, channel source and
                    // quantity.
                    currStatus = selectedRow[OmDataConstants.CF_MSTATUS].ToString().getOrderCurrentStatus();
                    advType = selectedRow.getAdvOrderType(true);
                    trackStatus = selectedRow[OmDataConstants.CF_ADVANCETRACKSTATUS].ToString().Trim().getOrderTrackStatus();

                    #region 1216 --- BO/CO - Modification and Cancellation (BEGIN)

                    // A completed cover or regular order whose track status is neither locked nor
                    // closed is refused here; a completed order of any other advanced type, such
                    // as a bracket order, passes this if without returning and goes on to be
                    // built.
                    if (currStatus == OrderCurrentStatus.Complete && trackStatus != OrderTrackStatus.TrackStatusLocked && trackStatus != OrderTrackStatus.TrackStatusClosed)
                    {
                        if (advType == AdvOrderType.CoverOrder || advType == AdvOrderType.RegularOrder)
                        {
                            // Only Modify and Cancel show a message; any other order type returns
                            // null without one.
                            switch (orderType)
                            {
                                case OrderType.Modify:
                                    {
                                        var showWindow = CustomMessageBox.CustomMessageBox.Show(Strings.USABLE_MODIFICATION_EXPECTED, Strings.Warning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                        break;
                                    }
                                case OrderType.Cancel:
                                    {
                                        var showWindow = CustomMessageBox.CustomMessageBox.Show(Strings.USABLE_CANCELLATION_EXPECTED, Strings.Warning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                        break;
                                    }
                            }

                            return null;
                        }
                    }
                    else if (currStatus != OrderCurrentStatus.PartialExecutedPendingInOrderbook && currStatus != OrderCurrentStatus.QueuedInOrderbook && currStatus != OrderCurrentStatus.Pending && currStatus != OrderCurrentStatus.TriggerPending)
                    {
                        // Reached for every status outside the open set (partially executed,
                        // queued, pending, trigger pending), and also for Complete rows whose
                        // track status is locked or closed, since Complete is not in that set;
                        // e.g. a Complete row with TrackStatusLocked lands here and is refused.
                        switch (orderType)
                        {
                            case OrderType.Modify:
                                var showWindow = CustomMessageBox.CustomMessageBox.Show(Strings.USABLE_MODIFICATION_EXPECTED, Strings.Warning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                break;
                            case OrderType.Cancel:
                                showWindow = CustomMessageBox.CustomMessageBox.Show(Strings.USABLE_CANCELLATION_EXPECTED, Strings.Warning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                break;
                        }

                        return null;
                    }
                    #endregion
                }

                recentOrderObject = null;

                // The inner try keeps build failures (reported as SMARTSEARCH_ORDERERROR) apart
                // from failures in the row lookup and status checks above, which the outer catch
                // reports as SMARTSEARCH_VIEW_ERROR.
                try
                {
                    if (orderInvoke == OrderInvoke.CloseOrder)
                    {
                        tempPlans = null;
                        broadCast = false;

                        // Only rows whose sys code contains the Ignite code get a plan from
                        // OrderSetting; all other rows create the order with a null plan.
                        if (selectedRow[OmDataConstants.CF_SYSCODE].ToString().Contains(Constants.IgniteSysCode))
                        {
                            if (Constants.PELRALIX_USER_TYPE == Constants.UserType.Pelralix_Dotcom)
                            {
                                tempPlans = OrderSetting.Instance.GetPlan(selectedRow);
                                broadCast = true;
                            }
                            else
                            {
                                // A non-Dotcom user may not modify an order carrying the Dotcom
                                // terms code; cancelling such an order is still allowed.
                                if (orderType == OrderType.Modify)
                                {
                                    if (selectedRow[OmDataConstants.CF_TERMSCONDITIONS].ToString() == Constants.DotcomOrderCode)
                                    {
                                        CustomMessageBox.CustomMessageBox.Show(Strings.DOTCOM_ORDER_INFO, Strings.Warning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                        return null;
                                    }
                                }

                                tempPlans = OrderSetting.Instance.GetPlan(selectedRow);
                            }
                        }

                        // CreateOrder picks the concrete order from exchange, advanced type and
                        // plan; the as casts further down give null, and so a caught exception, if
                        // the returned object does not implement the interface for its advanced
                        // type.
                        recentOrderObject = OrderUtility.CreateOrder(OrderUtility.getExchange(selectedRow[OmDataConstants.CO_EXCHANGE].ToString()), advType, tempPlans);
                        if (broadCast)
                        {
                            recentOrderObject.setRecommendedSource(RecommendedSource.GlobalMarketWatch);
                        }
                        recentOrderObject.OrderType = orderType;
                        // Must come before the channel details built below, which read this value
                        // back through getSourceChannelOrderType.
                        recentOrderObject.setSourceChannelOrderType(selectedRow[OmDataConstants.CF_SYSCODE].ToString());
                        recentOrderObject.setExchangeType(OrderUtility.getExchange(selectedRow[OmDataConstants.CO_EXCHANGE].ToString()));
                        recentOrderObject.setSegment(selectedRow[OmDataConstants.CF_STRATEGY_ID].ToString());
                        recentOrderObject.setScripCode(selectedRow[OmDataConstants.CO_TOKEN_ID].ToString());
                        recentOrderObject.setInstrumentIndex(selectedRow[OmDataConstants.CO_INST_TYPE_INDEX].ToString());
                        recentOrderObject.setInstrument(selectedRow[OmDataConstants.CO_INSTRTYPE].ToString().getInstrument());
                        recentOrderObject.setProductType(OrderUtility.getProductType(selectedRow[OmDataConstants.CO_INSTRTYPE].ToString(), recentOrderObject.getCurrentState(), false));
                        recentOrderObject.setUnderlyingIndex(selectedRow[OmDataConstants.CO_INSTRTYPE].ToString().getUnderlyingIndex());
                        recentOrderObject.setSeries(selectedRow[OmDataConstants.CO_SERIES].ToString());
                        // Decimal.Parse uses the current culture and throws on empty or
                        // non-numeric text, including DBNull cells; the inner catch turns that
                        // into an error event and a null result.
                        recentOrderObject.OrderPrice = Decimal.Parse(selectedRow[OmDataConstants.CO_ORDERPRICE].ToString());
                        // The cast unboxes the cell, so it succeeds only when the column holds a
                        // boxed int; any other stored type throws InvalidCastException.
                        recentOrderObject.setTickGap((int)selectedRow[OmDataConstants.CO_TICK_GAP]);
                        recentOrderObject.ScripName = selectedRow[OmDataConstants.CO_TRADING_SYMBOL].ToString();
                        recentOrderObject.setTradedQuantity(selectedRow[OmDataConstants.CO_TRADED_QTY].ToString());
                        recentOrderObject.setLowerTriggerPrice(Decimal.Parse(selectedRow[OmDataConstants.CO_LOWERTRIGGERPRICE].ToString()));
                        recentOrderObject.setExchangeOrderStatus(selectedRow[OmDataConstants.CF_EXCHANGEORDERSTATUS].ToString());
                        recentOrderObject.setOrderNumber(selectedRow[OmDataConstants.CF_ORDERNUMBER].ToString());
                        recentOrderObject.setOrderPriceType(selectedRow[OmDataConstants.CF_ORDERPRICETYPE].ToString().getOrderPriceType());

                        // A DataRow cell with no value holds DBNull rather than null, and
                        // DBNull.ToString() gives an empty string, so the empty test covers it;
                        // empty or "-1" both store "-1".
                        if (selectedRow[OmDataConstants.CO_EXPIRDATE] == null || selectedRow[OmDataConstants.CO_EXPIRDATE].ToString() == "" || selectedRow[OmDataConstants.CO_EXPIRDATE].ToString() == "-1")
                        {
                            recentOrderObject.setExpiaryDate("-1");
                        }
                        else
                        {
                            // The stored expiry is parsed with the fixed format under the
                            // invariant culture but written back with DateTime.ToString(), which
                            // uses the current culture's default pattern.
                            recentOrderObject.setExpiaryDate(DateTime.ParseExact(selectedRow[OmDataConstants.CO_EXPIRDATE].ToString(), Constants.ExpiryDateFormat, CultureInfo.InvariantCulture).ToString());
                        }

                        // Cover orders use one column for both trigger and stop loss; the trailing
                        // step picks the strategy, e.g. a step of 0 gives NTSL and 0.05 gives TSL.
                        if (recentOrderObject.AdvOrderType == AdvOrderType.CoverOrder)
                        {
                            var co = recentOrderObject as ITSLOrder;
                            decimal coPrice = Decimal.Parse(selectedRow[OmDataConstants.CO_COTRIGPRICE].ToString());
                            co.setCOTriggerPrice(coPrice);
                            co.setCOStopLossPrice(coPrice);
                            co.setTrailingStepPrice(Decimal.Parse(selectedRow[OmDataConstants.CO_COTRAILPRICE].ToString()));

                            if (co.getTrailingStepPrice() == 0)
                            {
                                co.setTSLStatergy(TSLStatergy.NTSL);
                            }
                            else
                            {
                                co.setTSLStatergy(TSLStatergy.TSL);
                            }
                        }
                        else
                        {
                            // Bracket prices come from differently named columns: target from
                            // CO_FLEXTRIGPRICE, stop loss from CO_FLEXTRADPRICE, exit from
                            // CO_TARGETVAL; the executed price is then set by the order from
                            // currStatus.
                            if (recentOrderObject.AdvOrderType == AdvOrderType.BracketOrder || recentOrderObject.AdvOrderType == AdvOrderType.BracketTSLOrder)
                            {
                                var bo = recentOrderObject as IBracketOrder;
                                bo.setTargetPrice(Decimal.Parse(selectedRow[OmDataConstants.CO_FLEXTRIGPRICE].ToString()));
                                bo.setStopLossPrice(Decimal.Parse(selectedRow[OmDataConstants.CO_FLEXTRADPRICE].ToString()));
                                bo.setExitPrice(Decimal.Parse(selectedRow[OmDataConstants.CO_TARGETVAL].ToString()));
                                recentOrderObject.setExcutedPrice(currStatus);

                                if (recentOrderObject.AdvOrderType == AdvOrderType.BracketTSLOrder)
                                {
                                    var boTSL = recentOrderObject as IBracketTSLOrder;
                                    // The TSL bracket's trailing step is read from CO_NETPRICE; a
                                    // zero step means NTSL, any other value TSL.
                                    boTSL.setTrailingStepPrice(Decimal.Parse(selectedRow[OmDataConstants.CO_NETPRICE].ToString()));

                                    if (boTSL.getTrailingStepPrice() == 0)
                                    {
                                        boTSL.setTSLStatergy(TSLStatergy.NTSL);
                                    }
                                    else
                                    {
                                        boTSL.setTSLStatergy(TSLStatergy.TSL);
                                    }
                                }
                            }

                            // Channel tagging runs only for non-cover orders; it needs the sys
                            // code to contain the Ignite code and also equal the TradeTiger
                            // channel code exactly, otherwise the SST check is tried.
                            if (selectedRow[OmDataConstants.CF_SYSCODE].ToString().Contains(Constants.IgniteSysCode) && selectedRow[OmDataConstants.CF_SYSCODE].ToString().Equals(Constants.TradeTigerChannelCode))
                            {
                                if (Constants.PELRALIX_USER_TYPE == Constants.UserType.Pelralix_Dotcom)
                                {
                                    // For Dotcom users the second argument to
                                    // SetSourcePelralixOrders tells whether the row carries the
                                    // Dotcom terms code.
                                    if (selectedRow[OmDataConstants.CF_TERMSCONDITIONS].ToString() == Constants.DotcomOrderCode)
                                    {
                                        OrderSetting.Instance.SetSourcePelralixOrders(recentOrderObject, true, selectedRow[OmDataConstants.CF_SYSCODE].ToString());
                                    }
                                    else
                                    {
                                        OrderSetting.Instance.SetSourcePelralixOrders(recentOrderObject, false, selectedRow[OmDataConstants.CF_SYSCODE].ToString());
                                    }
                                }
                                else
                                {
                                    if (orderType == OrderType.Modify)
                                    {
                                        if (selectedRow[OmDataConstants.CF_TERMSCONDITIONS].ToString() == Constants.DotcomOrderCode)
                                        {
                                            var showWindow = CustomMessageBox.CustomMessageBox.Show(String.Concat(Strings.SMARTSEARCH_DOTCOM_ORDER_PREFIX, orderType, Strings.SMARTSEARCH_DOTCOM_ORDER_SUFFIX), Strings.Warning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                            return null;
                                        }
                                    }

                                    OrderSetting.Instance.SetSourcePelralixOrders(recentOrderObject, false, selectedRow[OmDataConstants.CF_SYSCODE].ToString());
                                }

                                // Dotcom users get GlobalMarketWatch as the recommended source;
                                // every other user type gets None.
                                if (Constants.PELRALIX_USER_TYPE == Constants.UserType.Pelralix_Dotcom)
                                {
                                    recentOrderObject.setRecommendedSource(RecommendedSource.GlobalMarketWatch);
                                }
                                else
                                {
                                    recentOrderObject.setRecommendedSource(RecommendedSource.None);
                                }
                            }
                            else if (selectedRow[OmDataConstants.CF_SYSCODE].ToString().Contains(Constants.SSTChannelCode))
                            {
                                #region 1116 --- Modify / Cancel from TT (BEGIN)

                                // strSource is compared only against ORDER_BO_FILLFORM below; that
                                // comparison decides whether the channel details are written in
                                // the New branch.
                                String strSource = String.Empty;

                                // In the New channel state, a completed bracket order gets channel
                                // details, an open bracket order is placed fresh, and any other
                                // type, BracketTSLOrder included, gets source None; in any other
                                // channel state the order is placed fresh and always gets channel
                                // details.
                                if (OrderSetting.Instance.GetChannelState() == Constants.User.New)
                                {
                                    if (recentOrderObject.AdvOrderType == AdvOrderType.BracketOrder)
                                    {
                                        if (currStatus == OrderCurrentStatus.Complete)
                                        {
                                            #region BO Fill From
                                            strSource = Strings.ORDER_BO_FILLFORM;
                                            #endregion
                                        }
                                        else
                                        {
                                            recentOrderObject.setRecommendedSource(RecommendedSource.GlobalMarketWatchBOPlaceFresh);
                                            strSource = Strings.SMARTSEARCH_MODIFY_BO;
                                        }
                                    }
                                    else
                                    {
                                        strSource = Strings.SMARTSEARCH_MODIFY_CO;
                                        recentOrderObject.setRecommendedSource(RecommendedSource.None);
                                    }

                                    if (strSource.Equals(Strings.ORDER_BO_FILLFORM))
                                    {
                                        #region BO Fill From
                                        // Details are pipe-separated: source channel order type,
                                        // raw sys code, the literal -1 and the BO label, e.g.
                                        // "A|B|-1|" followed by Strings.BO when those two values
                                        // are A and B.
                                        recentOrderObject.setSourceChannelDetails(recentOrderObject.getSourceChannelOrderType() + "|" + selectedRow[OmDataConstants.CF_SYSCODE].ToString() + "|" + "-1" + "|" + Strings.BO);
                                        #endregion
                                    }
                                }
                                else
                                {
                                    recentOrderObject.setRecommendedSource(RecommendedSource.GlobalMarketWatchBOPlaceFresh);

                                    recentOrderObject.setSourceChannelDetails(recentOrderObject.getSourceChannelOrderType() + "|" + selectedRow[OmDataConstants.CF_SYSCODE].ToString() + "|" + "-1" + "|" + Strings.BO);
                                }

                                #endregion
                            }
                        }

                        // Quantity is either the untraded rest (total minus traded) or the full
                        // total, chosen by action, advanced type and status.
                        switch (orderType)
                        {
                            // Bracket cancels take the full total; other cancels take the untraded
                            // rest, e.g. total 100 and traded 40 gives 60. int.Parse throws on
                            // empty cells, which ends in null through the inner catch.
                            case OrderType.Cancel:
                                if (recentOrderObject.AdvOrderType == AdvOrderType.BracketOrder)
                                {
                                    recentOrderObject.Quantity = int.Parse(selectedRow[OmDataConstants.CO_TOTAL_QUANTITY].ToString());
                                }
                                else
                                {
                                    recentOrderObject.Quantity = int.Parse(selectedRow[OmDataConstants.CO_TOTAL_QUANTITY].ToString()) - int.Parse(selectedRow[OmDataConstants.CO_TRADED_QTY].ToString());
                                }
                                break;
                            case OrderType.Modify:
                                // An order that is not complete modifies only its untraded rest; a
                                // completed one uses the full total.
                                if (currStatus != OrderCurrentStatus.Complete)
                                {
                                    recentOrderObject.Quantity = int.Parse(selectedRow[OmDataConstants.CO_TOTAL_QUANTITY].ToString()) - int.Parse(selectedRow[OmDataConstants.CO_TRADED_QTY].ToString());
                                }
                                else
                                {
                                    recentOrderObject.Quantity = int.Parse(selectedRow[OmDataConstants.CO_TOTAL_QUANTITY].ToString());
                                }

                                // For bracket types this overrides the value just set: only
                                // QueuedInOrderbook keeps the untraded rest, e.g. a
                                // PartialExecutedPendingInOrderbook bracket with total 100 and
                                // traded 40 first gets 60, then 100.
                                if (recentOrderObject.AdvOrderType == AdvOrderType.BracketOrder || recentOrderObject.AdvOrderType == AdvOrderType.BracketTSLOrder)
                                {
                                    if (currStatus == OrderCurrentStatus.QueuedInOrderbook)
                                    {
                                        recentOrderObject.Quantity = int.Parse(selectedRow[OmDataConstants.CO_TOTAL_QUANTITY].ToString()) - int.Parse(selectedRow[OmDataConstants.CO_TRADED_QTY].ToString());
                                    }
                                    else
                                    {
                                        recentOrderObject.Quantity = int.Parse(selectedRow[OmDataConstants.CO_TOTAL_QUANTITY].ToString());
                                    }
                                }
                                break;
                            // Any other order type raises an undefined-type event and leaves
                            // Quantity as the new object had it, and the method still goes on to
                            // the presence check.
                            default:
                                GeneralEvents.Reference.Raise(Strings.SMARTSEARCH_UNDEFINED,
                                    String.Concat(OmDataConstants.LIT_H, orderType));
                                break;
                        }

                        // A true result from checkIfOrderObjAbsent returns the built order; false
                        // shows the ORDER_MISSING message and returns null.
                        if (OrderUtility.checkIfOrderObjAbsent(recentOrderObject.AdvOrderType, recentOrderObject.getCurrentState()))
                        {
                            return recentOrderObject;
                        }

                        var showWindow1 = CustomMessageBox.CustomMessageBox.Show(Strings.ORDER_MISSING, Strings.Warning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Raise(Strings.SMARTSEARCH_ORDERERROR,
                                String.Concat(ex.Message, OmDataConstants.LIT_H, ex.StackTrace));
                }

                // Reached when orderInvoke is not CloseOrder or after the inner catch has reported
                // an exception.
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(Strings.SMARTSEARCH_VIEW_ERROR,
                            String.Concat(ex.Message, OmDataConstants.LIT_H, ex.StackTrace));
            }

            return null;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only the first open ReportsWindow is updated and only TSLCancelOrders is handled; other
        /// report names, or no open reports window, leave everything unchanged.
        /// </summary>
        public void UpdateReportsOnMCast(ReportsName report, DataRow row)
        {
            try
            {
                ReportsWindow reportsWindow = _server.OpenWindows.OfType<ReportsWindow>().FirstOrDefault();
                if ((reportsWindow != null))
                {
                    switch (report)
                    {
                        case ReportsName.TSLCancelOrders:
                            // The TSL cancel report is expected at tab index 2; an error from the
                            // index lookup, or a tab of another type (null from the as cast), ends
                            // in the catch below.
                            TSLCancelOrder cancel = (reportsWindow.ReportTabs[2] as TSLCancelOrder);
                            cancel.UpdateTSLCancel(row);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(Strings.SMARTSEARCH_UPDATEREPORT_ERROR, String.Concat(ex.Message, OmDataConstants.LIT_H, ex.StackTrace));
            }
        }

        public void SetFocusOnSearchBox()
        {
            // Selecting all after focusing lets the next keystroke replace the existing query.
            txtSearchText.Focus();
            txtSearchText.SelectAll();
        }
        #endregion

        #region Return Parameters for selected module
        /// <summary>
        /// Only the first selected module counts; for the six market-data modules a ParamHunt
        /// picked from ParamHuntRegistry.HuntTypes scans lstSearchWords and its result becomes
        /// searchInputData.Params, while other modules leave Params as it was.
        /// </summary>
        private void GetParamsForModule()
        {
            try
            {
                // The count check keeps First() from throwing on an empty module list.
                if (searchInputData.Module.Count() > 0)
                {
                    SSConstants.SS_Modules mdlSelected = searchInputData.Module.First();
                    switch (mdlSelected)
                    {
                        case SSConstants.SS_Modules.LOCALMARKETWATCH:
                        case SSConstants.SS_Modules.GLOBALMARKETWATCH:
                        case SSConstants.SS_Modules.MARKETWATCH:
                        case SSConstants.SS_Modules.MARKETDEPTH:
                        case SSConstants.SS_Modules.PRICEALERT:
                        case SSConstants.SS_Modules.OPTIONCHAIN:
                            // searchInputData goes by ref, so the hunt may replace the instance,
                            // and Params is then set on whatever instance it left there.
                            ParamHunt objParamHunt = ParamHunt.Create(ParamHuntRegistry.HuntTypes[mdlSelected], this, lstSearchWords, ref searchInputData);
                            searchInputData.Params = SSUtility.ToParams(objParamHunt.Hunt());
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(this, String.Concat(Strings.SMARTSEARCH_UPDATINGPARAM,
                    ex.ToString()));
            }
        }
        #endregion

        #region Shows and hides the Smart Search panel
        /// <summary>
        /// The layout follows _server.IsCollapsed, not the toggle's checked value: collapsed hides
        /// the panel and shows the title at height 50, expanded shows the panel at 535; both
        /// branches pass the same state to SSUtility.OnSetWindowPosition after resizing.
        /// </summary>
        private void tbtnShowHide_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_server.IsCollapsed)
                {
                    spSmartSearch.Visibility = Visibility.Collapsed;
                    window1.Height = 50;
                    lblTitle.Visibility = Visibility.Visible;
                    SSUtility.OnSetWindowPosition(_server.IsCollapsed);
                }
                else
                {
                    spSmartSearch.Visibility = Visibility.Visible;
                    window1.Height = 535;
                    lblTitle.Visibility = Visibility.Collapsed;

                    SSUtility.OnSetWindowPosition(_server.IsCollapsed);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(this, String.Concat(Strings.SMARTSEARCH_SHOWHIDE_ERROR, ex.Message, OmDataConstants.LIT_H, ex.StackTrace));
            }
        }
        #endregion

        #region Listener for Text changed event for the search box
        private void txtSearchText_KeyUp(object sender, KeyEventArgs e)
        {
            // De-duplication with SearchKeyWordComparer runs on every key release, so the lists
            // below never hold two keywords the comparer treats as equal.
            List<SearchKeyWord> arrKeywords = lstSearchKeyWords.Distinct(SearchKeyWordComparer.Instance()).ToList<SearchKeyWord>();
            // Return or Tab with the popup open picks the highlighted suggestion and marks the key
            // handled; the method then goes on to recompute suggestions for the new text.
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (popSSSuggestions.IsOpen)
                {
                    HighlightSelectedItem(lstSrchSuggestions, e);
                    e.Handled = true;
                }
            }

            TextEdit SearchTextbox = sender as TextEdit;
            // A sender that is not a TextEdit, or a caret at the very start, closes the popup and
            // stops.
            if (SearchTextbox == null || SearchTextbox.SelectionStart == 0)
            {
                popSSSuggestions.IsOpen = false;
                return;
            }
            else
            {
                // For text "buy inf" with the caret at 7, lastspace is 3 and the word is
                // Substring(3, 4) = " inf", keeping its leading space; when no space sits after
                // position 0 the whole prefix before the caret is used.
                int Caretpositnstart = txtSearchText.SelectionStart; // current  cursor position
                String wordToMatch = txtSearchText.Text.Substring(0, Caretpositnstart);  // Text from 0 to current cursor position
                int lastspace = wordToMatch.LastIndexOf(' ');
                String word = txtSearchText.Text.Substring((lastspace > 0) ? lastspace : 0, (lastspace > 0) ? (Caretpositnstart - lastspace) : wordToMatch.Length);
                double itemsHeight = 25;

                if (word.Trim().Length > 0)
                {
                    // Candidates must start with the untrimmed word, compared case-insensitively
                    // over word.Length characters, and must differ from it once both are trimmed;
                    // e.g. for "inf", "INFY" is kept and "INF" is dropped.
                    List<SearchKeyWord> arrRemainWords = arrKeywords.Where(keyWord => (String.Compare(keyWord.Keyword, 0, word, 0, word.Length, true) == 0 && (String.Compare(keyWord.Keyword.Trim(), word.Trim(), true) != 0))).ToList<SearchKeyWord>();
                    // Collects the keywords whose Source is this window; the count is used only in
                    // the close test below.
                    List<SearchKeyWord> arrSourceWords = arrKeywords.Where(keyWord => keyWord.Source == window1).ToList<SearchKeyWord>();

                    if (arrRemainWords.Count > 0)
                    {
                        SearchKeyWord objSrchKeySource = arrKeywords.FirstOrDefault(keyWord => (String.Compare(keyWord.Keyword.Trim(), word.Trim(), true) == 0));
                        // The popup closes when the word already equals a keyword, or when exactly
                        // one candidate remains while exactly one keyword belongs to this window.
                        if ((arrRemainWords.Count == 1 && arrSourceWords.Count == 1) || objSrchKeySource != null)
                        {
                            popSSSuggestions.IsOpen = false;
                        }
                        else
                        {
                            // Each row is 25 units high, so three candidates make a list 75 high.
                            lstSrchSuggestions.Height = (arrRemainWords.Count * itemsHeight);
                            lstSrchSuggestions.ItemsSource = arrRemainWords;
                            SortFilterDropdown();
                        }

                    }
                    else
                    {
                        popSSSuggestions.IsOpen = false;
                    }
                }
                else {
                    popSSSuggestions.IsOpen = false;
                }
            }
        }
        #endregion
    }
}
