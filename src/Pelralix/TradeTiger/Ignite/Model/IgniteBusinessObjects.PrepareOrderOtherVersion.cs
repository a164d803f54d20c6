/*
 * Prepares Ignite orders for their action type, and keeps the per-tab market watch item lists up
 * to date. PrepareOrder takes an order and an IgOrderType. It either returns the same order object
 * after setting its status, type, trigger, limit, algo ID or trade side, or returns null to abort.
 * When the order is on the side the action would act against, PrepareOrder asks the user through
 * ShowConfirmationMessageToChangeTheBuySellSideForResistance whether to flip its side.
 * AddtabLevelwatch and AddtabCallWatch merge new items into the marketWatchItemsById dictionary,
 * keyed by tab, and push only the newly added items to the child grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.ViewModel;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        /// <summary>
        /// Returns null to abort, and otherwise returns the order it was given, changed in place.
        /// Changes made before an abort stay on the object, such as the PendingVerification status
        /// and AlgoID in the Add cases. The exit, square-off and Add paths read refIgCall.Item1,
        /// and read Item2 when Item1 is null, so refIgCall itself must not be null for those action
        /// types.
        /// </summary>
        private OrderInfo PrepareOrder(OrderInfo order, IgOrderType sellType, Tuple<IgniteCallWatchVM, OrderData> refIgCall)
        {
            #region IgOrderOptions.ExecuteBeforeSqOff || IgOrderOptions.ExecuteAfterSqOff

            if (sellType == IgOrderType.IgExecuteBeforeSqOff || sellType == IgOrderType.IgExecuteAfterSqOff)
            {
                // Before/after square-off actions are refused outright for live users, before any
                // symbol mapping or prompting happens.
                if (StaticUtils.GetUserType() == UserType.Live)
                    return null;
            }
            #endregion

            string mappedSymbol;
            switch (sellType)
            {
                #region IgOrderOptions.Exit...
                case IgOrderType.IgExit50:
                case IgOrderType.IgExit100:
                case IgOrderType.IgNewBreakEven:
                case IgOrderType.IgCancelBreakEven:
                case IgOrderType.IgExecuteBeforeSqOff:
                case IgOrderType.IgExecuteAfterSqOff:
                    #region get symbol from excelo
                    mappedSymbol = MapOrderTag(order);
                    // The check passes when the mapping is null or is anything other than the two
                    // marker constants. Only a result equal to ExceloEmptyString or ExceloError
                    // lets the order continue past this check.
                    if (mappedSymbol == null || (!string.Equals(mappedSymbol, MappingFields.ExceloEmptyString) && !string.Equals(mappedSymbol, MappingFields.ExceloError)))
                    {
                        // Only the exit and square-off actions abort on a failed check.
                        // NewBreakEven and CancelBreakEven go on to the side check whatever the
                        // mapping returned.
                        if (sellType == IgOrderType.IgExit50 || sellType == IgOrderType.IgExit100 || sellType == IgOrderType.IgExecuteBeforeSqOff || sellType == IgOrderType.IgExecuteAfterSqOff)
                        {
                            return null;
                        }
                    }
                    #endregion

                    #region only one message box will be prompted for Target1&StopLoss and S/R
                    // Each action is paired with the order side it would act against: for example,
                    // a Buy order with Exit100 or a Sell order with Exit50. These pairs get the
                    // flip prompt instead of trigger and limit values. Break-even actions that
                    // match no pair fall through both branches, so nothing is set on them here.
                    if (
                            (SellOrderType(order) == OrderTradeType.Buy && sellType == IgOrderType.IgExit100)
                            || (SellOrderType(order) == OrderTradeType.Sell && sellType == IgOrderType.IgExit50)
                            || (SellOrderType(order) == OrderTradeType.Buy && sellType == IgOrderType.IgCancelBreakEven)
                            || (SellOrderType(order) == OrderTradeType.Sell && sellType == IgOrderType.IgNewBreakEven)
                            || (SellOrderType(order) == OrderTradeType.Buy && sellType == IgOrderType.IgExecuteAfterSqOff)
                            || (SellOrderType(order) == OrderTradeType.Sell && sellType == IgOrderType.IgExecuteBeforeSqOff)
                       )
                    {
                        // Declining the prompt aborts the whole preparation. Accepting flips the
                        // trade side, and no trigger or limit is set on this path.
                        if (ShowConfirmationMessageToChangeTheBuySellSideForResistance(order) == false)
                            return null;
                    }
                    else if (sellType == IgOrderType.IgExit50 || sellType == IgOrderType.IgExit100 || sellType == IgOrderType.IgExecuteBeforeSqOff || sellType == IgOrderType.IgExecuteAfterSqOff)
                    {
                        // With no call-watch row, the trigger and limit come from the order data's
                        // TargetOne and StopLoss. With a row, they come from its CmpResistance and
                        // CmpSupport.
                        if (refIgCall.Item1 == null)
                        {
                            switch (SellOrderType(order))
                            {
                                case OrderTradeType.Buy:
                                    {
                                        // Buy orders use IssueBreakEvenTrigger and Sell orders use
                                        // IssueSellBreakEvenTrigger. Both sides use the same limit
                                        // setter.
                                        IssueBreakEvenTrigger(order, Convert.ToString(refIgCall.Item2.TargetOne));
                                        IssueBreakEvenLimit(order, Convert.ToString(refIgCall.Item2.StopLoss));
                                        break;
                                    }
                                case OrderTradeType.Sell:
                                    {
                                        IssueSellBreakEvenTrigger(order, Convert.ToString(refIgCall.Item2.TargetOne));
                                        IssueBreakEvenLimit(order, Convert.ToString(refIgCall.Item2.StopLoss));
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            switch (SellOrderType(order))
                            {
                                case OrderTradeType.Buy:
                                    {
                                        IssueBreakEvenTrigger(order, refIgCall.Item1.CmpResistance.ToString());
                                        IssueBreakEvenLimit(order, refIgCall.Item1.CmpSupport.ToString());
                                        break;
                                    }
                                case OrderTradeType.Sell:
                                    {
                                        IssueSellBreakEvenTrigger(order, refIgCall.Item1.CmpResistance.ToString());
                                        IssueBreakEvenLimit(order, refIgCall.Item1.CmpSupport.ToString());
                                        break;
                                    }
                            }
                        }
                    }
                    #endregion

                    // This step runs for exit and square-off actions, including those whose side
                    // was just flipped. Exits become SL-trigger-pending SL-market orders, while
                    // square-off actions become advance-trigger-pending SL-market orders.
                    if (sellType == IgOrderType.IgExit50 || sellType == IgOrderType.IgExit100)
                    {
                        IssueOrderStatus(order, NewOrderStatus.SLTriggerPending);
                        IssueOrderType(order, OrderTradeType.SLMarket);
                    }
                    else if (sellType == IgOrderType.IgExecuteBeforeSqOff || sellType == IgOrderType.IgExecuteAfterSqOff)
                    {
                        IssueOrderStatus(order, NewOrderStatus.NewAdvanceTriggerPending);
                        IssueOrderType(order, OrderTradeType.SLMarket);
                    }
                    break;
                #endregion

                #region IgOrderOptions.Add...
                case IgOrderType.IgAdd0:
                case IgOrderType.IgAdd2:
                    #region get symbol from excelo
                    mappedSymbol = MapOrderTag(order);
                    // This is the same mapping test as the exit branch. Here a failed check shows
                    // an information message before aborting, whatever the action or side.
                    if (mappedSymbol == null || (!string.Equals(mappedSymbol, MappingFields.ExceloEmptyString) && !string.Equals(mappedSymbol, MappingFields.ExceloError)))
                    {
                        CustomMessageBox.CustomMessageBox.Show(MessageResource.ReBuyNotAllowedSymbolClose, MessageResource.CaptionInformation, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return null;
                    }
                    #endregion

                    // The status and algo ID are set before any prompt, so they are already on the
                    // order if the user later declines.
                    IssueOrderStatus(order, NewOrderStatus.PendingVerification);
                    if (refIgCall.Item1 != null)
                    {
                        IssueAlgoID(order, refIgCall.Item1.AlgoID);
                    }

                    // Buy with Add0 and Sell with Add2 are the opposite-side pairs that trigger
                    // the flip prompt. Every other combination gets its trigger and limit from the
                    // same sources as the exit branch.
                    if ((SellOrderType(order) == OrderTradeType.Buy && sellType == IgOrderType.IgAdd0) || (SellOrderType(order) == OrderTradeType.Sell && sellType == IgOrderType.IgAdd2))
                    {
                        #region only one message box will be prompted for Target1&StopLoss and S/R

                        if (ShowConfirmationMessageToChangeTheBuySellSideForResistance(order) == false)
                            return null;
                        #endregion
                    }
                    else if (refIgCall.Item1 == null)
                    {
                        switch (SellOrderType(order))
                        {
                            case OrderTradeType.Buy:
                                IssueBreakEvenTrigger(order, Convert.ToString(refIgCall.Item2.TargetOne));
                                IssueBreakEvenLimit(order, Convert.ToString(refIgCall.Item2.StopLoss));
                                break;
                            case OrderTradeType.Sell:
                                IssueSellBreakEvenTrigger(order, Convert.ToString(refIgCall.Item2.TargetOne));
                                IssueBreakEvenLimit(order, Convert.ToString(refIgCall.Item2.StopLoss));
                                break;
                        }
                    }
                    else
                    {
                        switch (SellOrderType(order))
                        {
                            case OrderTradeType.Buy:
                                IssueBreakEvenTrigger(order, refIgCall.Item1.CmpResistance.ToString());
                                IssueBreakEvenLimit(order, refIgCall.Item1.CmpSupport.ToString());
                                break;
                            case OrderTradeType.Sell:
                                IssueSellBreakEvenTrigger(order, refIgCall.Item1.CmpResistance.ToString());
                                IssueBreakEvenLimit(order, refIgCall.Item1.CmpSupport.ToString());
                                break;
                        }
                    }

                    break;
                #endregion

                #region IgOrderOptions.Re...
                case IgOrderType.IgReBuy:
                case IgOrderType.IgReSell:
                    // The RERB status is set first, and then only the matching side pairs (Buy
                    // with ReBuy, Sell with ReSell) are prompted. Declining returns null, but the
                    // status has already been set on the order.
                    IssueOrderStatus(order, NewOrderStatus.RERB);
                    if (((SellOrderType(order) == OrderTradeType.Buy && sellType == IgOrderType.IgReBuy) ||
                         (SellOrderType(order) == OrderTradeType.Sell && sellType == IgOrderType.IgReSell))
                         && ShowConfirmationMessageToChangeTheBuySellSideForResistance(order) == false)
                        return null;
                    break;
                #endregion

                #region IgOrderOptions.Simulator
                // IgNone returns the order with no changes.
                case IgOrderType.IgNone:
                    break;

                #endregion

                default:
                    // Any unhandled action type is logged by name, and the order is still returned
                    // unchanged rather than aborted.
                    GeneralEvents.InvokeGeneralEventLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), sellType.ToString());
                    break;
            }
            return order;
        }

        /// <summary>
        /// The outer IsHitListOpen check has no braces, so it governs the entire IsRemove if/else.
        /// When the hit list is closed, nothing happens. Exceptions are logged and swallowed.
        /// </summary>
        internal void AddtabLevelwatch(int selectedTab, string gridtype, List<IgniteHitList> hitlist, bool IsRemove)
        {
            try
            {
                List<MarketWatchItem> TMPmyMIlist = null;
                if (Constants.IsIgniteHitListOpen)

                    if (IsRemove)
                    {

                        // In the IsRemove path the selectedTab argument is replaced by the index
                        // looked up for Instance.anv, so the caller's value is ignored here.
                        selectedTab = GetStrikeTagIndex(Instance.anv);
                        // Only hit-list rows whose StrikeDateTime contains the fetch-button
                        // caption are merged.
                        List<IgniteHitList> MyList = hitlist.Where(x => x.StrikeDateTime.Contains(Constants.strFetchIgniteHitListButtCaption)).ToList();

                        if (MyList == null)
                            return;
                        if (MyList.Count <= 0)
                            return;

                        var resultOpen = GetHitListMarketWatchItems(MyList);
                        if (marketWatchItemsById.TryGetValue(selectedTab, out TMPmyMIlist))
                        {
                            if (resultOpen.Count > 0)
                            {
                                // Items already on the tab with the same scrip code and instrument
                                // type are removed from resultOpen, and i is decremented so the
                                // shifted item is not skipped. All other items are appended to the
                                // tab list. For example, if resultOpen is [A, B] and the tab
                                // already holds A, then at i=0 A is removed and i goes back to 0,
                                // B is appended, and resultOpen ends as [B].
                                for (int i = 0; i < resultOpen.Count; i++)
                                {
                                    if (TMPmyMIlist.Any(x => x.ScripCode == resultOpen[i].StrScripCode && x.InstrumentType == resultOpen[i].StrIssueType))
                                    {
                                        resultOpen.RemoveAt(i);
                                        i -= 1;
                                    }
                                    else
                                    {
                                        TMPmyMIlist.Add(resultOpen[i]);
                                    }
                                }
                                marketWatchItemsById[selectedTab] = TMPmyMIlist;
                            }
                            // After the loop, resultOpen holds only the items appended to the tab,
                            // so the grid update carries just the new rows. No update is sent when
                            // every item was already present.
                            if (resultOpen.Count > 0)
                            {
                                GlobalDataCore.SendGridUpdateRequestToAllChilds(GeneralEvents.Reference, resultOpen, true, TTModules.IgniteV1);
                            }

                        }
                        else
                        {
                            // When the tab key is not in the dictionary yet, it is added with the
                            // value TryGetValue wrote to TMPmyMIlist, and resultOpen is neither
                            // merged nor sent.
                            marketWatchItemsById.Add(selectedTab, TMPmyMIlist);
                        }

                    }
                    else
                    {
                        // Without IsRemove, the tab's entry is replaced outright by the current
                        // level-watch list, or by an empty list when that list is null.
                        List<MarketWatchItem> igniteEntities = GetLevelWatchList(selectedTab);
                        if (igniteEntities == null)
                            igniteEntities = new List<MarketWatchItem>();
                        var newOrders = GetMarketWatchItems(igniteEntities.ToList(), eIgnitetabs.IgniteLevelWatch);

                        if (marketWatchItemsById.ContainsKey(selectedTab))
                        {
                            marketWatchItemsById[selectedTab] = igniteEntities;
                        }
                        else
                        {
                            marketWatchItemsById.Add(selectedTab, igniteEntities);
                        }
                    }

            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeGeneralEventLog(GeneralEvents.Reference, null, string.Concat("AddtabWatch : ", ex.Message, " StackTrace : ", ex.StackTrace));

            }

        }

        /// <summary>
        /// Runs only while either call watch is open, and logs and swallows exceptions. When no
        /// calls are passed in, they are fetched for the given indices. The XLT call watch takes
        /// precedence and uses tab key -2, and otherwise key 0 is used.
        /// </summary>
        internal void AddtabCallWatch(List<IgniteCall> lstIgCall, List<int> indices, bool IsRemove)
        {
            try
            {
                if (Constants.IsIgniteCallsWatchOpen || Constants.IsXltCallWatchOpen)
                {
                    List<MarketWatchItem> TMPmyMIlist = null;
                    int seltab = 0;
                    if (lstIgCall == null)
                    {
                        if (Constants.IsXltCallWatchOpen)
                        {
                            seltab = -2;
                            lstIgCall = GetIgniteCalls(indices, slotValues, eAccessModule.XLTCallWatch);
                        }
                        else
                        {
                            lstIgCall = GetIgniteCalls(indices, slotValues, eAccessModule.IgniteCall);
                        }
                    }

                    // A null or empty call list ends the method here, before any dictionary change
                    // or grid update.
                    if (lstIgCall == null || lstIgCall.Count <= 0)
                        return;

                    var newOrders = GetMarketWatchItems(lstIgCall);
                    // A null conversion result becomes an empty list, so the merge below adds
                    // nothing and sends no update.
                    if (newOrders == null)
                        newOrders = new List<MarketWatchItem>();
                    if (IsRemove)
                    {
                        if (marketWatchItemsById.TryGetValue(seltab, out TMPmyMIlist))
                        {

                            if (newOrders.Count > 0)
                            {
                                // This is the same de-duplicating merge as in AddtabLevelwatch.
                                // Entries already on the tab are dropped from newOrders, and the
                                // rest are appended, so newOrders ends as only the newly added
                                // items.
                                for (int i = 0; i < newOrders.Count; i++)
                                {
                                    if (TMPmyMIlist.Any(x => x.ScripCode == newOrders[i].StrScripCode && x.InstrumentType == newOrders[i].StrIssueType))
                                    {
                                        newOrders.RemoveAt(i);
                                        i -= 1;
                                    }
                                    else
                                    {
                                        TMPmyMIlist.Add(newOrders[i]);
                                    }
                                }
                                marketWatchItemsById[seltab] = TMPmyMIlist;

                            }
                            if (newOrders.Count > 0)
                            {
                                GlobalDataCore.SendGridUpdateRequestToAllChilds(GeneralEvents.Reference, newOrders, true, TTModules.IgniteV1);

                            }


                        }
                        else
                        {
                            // When the tab key is missing, it is added with the value TryGetValue
                            // left in TMPmyMIlist, and newOrders is not sent.
                            marketWatchItemsById.Add(seltab, TMPmyMIlist);

                        }

                    }
                    else
                    {
                        var igniteEntities = GetMarketWatchItems(newOrders.ToList(), eIgnitetabs.IgniteCallWatch);
                        // Without IsRemove, key 0 is always replaced with newOrders, even when
                        // seltab was set to -2 for the XLT watch.
                        if (marketWatchItemsById.ContainsKey(0))
                        {
                            marketWatchItemsById[0] = newOrders;
                        }
                        else
                        {
                            marketWatchItemsById.Add(0, newOrders);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeGeneralEventLog(GeneralEvents.Reference, null, string.Concat("AddtabWatch : ", ex.Message, " StackTrace : ", ex.StackTrace));

            }
        }
        /// <summary>
        /// Returns true only when the user answers Yes, after flipping the order between Buy and
        /// Sell. Buy and Sell orders get different prompt texts. For any other side no prompt is
        /// shown, the result stays Cancel, and false is returned. An exception is logged and also
        /// returns false, which callers treat as an abort.
        /// </summary>
        private bool ShowConfirmationMessageToChangeTheBuySellSideForResistance(OrderInfo order)
        {
            try
            {
                string caption = MessageResource.CaptionConfirmChangingBuySellSides;
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                if (OpenOrderBL.SellOrderType(order) == OrderTradeType.Buy)
                {
                    result = CustomMessageBox.CustomMessageBox.Show(MessageResource.MsgBoxConfirmChangingBuySellSides, caption, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
                else if (OpenOrderBL.SellOrderType(order) == OrderTradeType.Sell)
                {
                    result = CustomMessageBox.CustomMessageBox.Show(MessageResource.MsgChangingBuySellSides, caption, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }

                // A No answer, or the default Cancel, leaves the side unchanged and reports
                // refusal.
                if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    switch (OpenOrderBL.SellOrderType(order))
                    {
                        case OrderTradeType.Buy:
                            IssueTradeType(order, OrderTradeType.Sell);
                            break;
                        case OrderTradeType.Sell:
                            IssueTradeType(order, OrderTradeType.Buy);
                            break;
                    }
                }
                // other wise exit
                else
                    return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeGeneralEventLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return false;
            }
            return true;
        }
        public void ClearIgniteCallData()
        {
            // Clearing under a lock on the igniteCalls list makes other code that locks the same
            // list wait until the clear has finished.
            lock (igniteCalls)
            {
                igniteCalls.Clear();
            }
        }
    }
}
