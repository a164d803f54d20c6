/*
 * Links order-status updates back to strategy calls, and puts a chain of checks and user
 * confirmations in front of placing an order from a strategy call. Status updates arrive as an
 * OrderInfo, an IOrder or a raw string array. Each is mostly matched to a stored StrategyOrderInfo
 * by order id. Depending on status, an update either unlinks the call from the acted list,
 * refreshes the recorded quantity, or merges traded values and notifies AlgoOrderCore.
 * InitilizeNewShortOrderInfo runs lot-count, collateral, short-stock and product-type checks with
 * dialogs before handing off to MakeTrade, while the other methods are lookups over
 * StrategyOrderInfos, lstSubscribeScrip and StrategyCalls, event raising and clearing the static
 * reference.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StrategyRepository.Models;
using Pelralix.TradeTiger.StrategyRepository.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.StrategyRepository
{
    public partial class StrategyMasterDatas
    {
        /// <summary>
        /// Returns a new list of every StrategyOrderInfo whose StrategyCallId equals the given id;
        /// the list is empty when none match and is never null.
        /// </summary>
        public List<StrategyOrderInfo> GetOrderInfo(long StrategyCallID)
        {
            return (from strategyOrderInfo in StrategyOrderInfos
                    where strategyOrderInfo.StrategyCallId == StrategyCallID
                    select strategyOrderInfo).ToList();

        }
        /// <summary>
        /// Finds the first subscription entry whose strategy id or product id matches, so a product
        /// match alone is enough, and expands it through ManageMIS.getSubscribedScrip. Returns an
        /// empty list when nothing matches and null when an exception is reported, so callers must
        /// handle both.
        /// </summary>
        public List<SubscribeScrip> GetSubscribedScrip(int productId, int strategyId)
        {
            try
            {
                List<SubscribeScrip> lst = new List<SubscribeScrip>();
                // The search and expansion run under a lock on lstSubscribeScrip, so they are
                // serialized with any other code that locks the same list.
                lock (lstSubscribeScrip)
                {
                    var scripList = lstSubscribeScrip.FirstOrDefault(j => j.StrategyID == strategyId || j.ProductID == productId);
                    if (scripList != null)
                    {
                        var container = ManageMIS.getSubscribedScrip(scripList);
                        // Copies the container's items into a fresh list, so the result handed
                        // back is a separate list object from the container.
                        lst = container.Select(c => c).ToList();

                    }
                }
                return lst;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnAppError(Resources.StrategyMasterDatas_GetSubscribedScrip_StrategyMasterDatasERROR, ex);
                return null;
            }
        }
        /// <summary>
        /// Static: only nulls the static reference field and does not touch any instance's
        /// collections.
        /// </summary>
        public static void Dispose()
        {
            reference = null;
        }
        /// <summary>
        /// Latest StrategyListingDateTime among OPEN calls for the given product, strategy and
        /// exchange whose listing time is at or after their EffectiveEndDateTime. Strategy and
        /// exchange ids are compared after casting to int. When no call matches, LINQ Max over an
        /// empty DateTime sequence throws InvalidOperationException, which is not caught here.
        /// </summary>
        public DateTime GetLastUpdatedTimeForStrategyCalls(int productID, int strategyID, int exchangeID)
        {
            return StrategyCalls.Where(strategycall => strategycall.ProductId == productID && (int)strategycall.StrategyId == strategyID && (int)strategycall.ExchangeId == exchangeID && (Constants.eCallStatus)strategycall.CallStatus == Constants.eCallStatus.OPEN && strategycall.StrategyListingDateTime >= strategycall.EffectiveEndDateTime).Max(strategycall => strategycall.StrategyListingDateTime);
        }
        public void UpdateMyActivity(int ID, List<string> lstStrategycalls)
        {
            // Raises OnStrategyMyActivity only when a handler is attached, passing the id and call
            // list through unchanged.
            if (OnStrategyMyActivity != null)
                OnStrategyMyActivity(ID, lstStrategycalls);
        }
        /// <summary>
        /// Applies an order-status update to the stored order info. Only SENT, COMPLETE and TRADED
        /// change state; the listed pending, modified, rejected, triggered, cancelled and OCO
        /// statuses, and any status not listed, leave everything as it is. Exceptions are reported
        /// with message and stack trace and are not rethrown.
        /// </summary>
        public void AddATCOrderInfoDetails(OrderInfo orderInfo, string orderID)
        {
            try
            {
                switch (GeneralMethods.GetOrderLastStatus(orderInfo))
                {
                    case Constants.OrderType.MODIFYPENDING:
                    case Constants.OrderType.TRIGGERPENDING:
                        break;
                    case Constants.OrderType.SENT:
                        // Only the part before the first '-' in orderID is matched against
                        // SkOrderId, so "123-1" and "123-2" both resolve to order 123.
                        var strategyOrderInfo = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderID.Split('-')[0].Trim());
                        // For a known order, this looks up the call the order belongs to, passes
                        // the info to AddWithCheck, and searches for the order id again. The call
                        // is unlinked only when that second search finds nothing.
                        if (strategyOrderInfo != null)
                        {
                            StrategyCall oldActedCall = null;
                            StrategyCall modifiedCall = StrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == strategyOrderInfo.StrategyCallId);
                            bool isAdded = StrategyOrderInfos.AddWithCheck(strategyOrderInfo);
                            var newStrategyOrderInfo = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderID.Split('-')[0].Trim());
                            // Unlinking clears RecommApplied on the subscribed copy, if there is
                            // one, and on the StrategyCalls copy. It then removes the call from
                            // ActedStrategyCalls and announces the deletion through OnActedCalls
                            // with eCRUD.DELETE.
                            if (newStrategyOrderInfo == null)
                            {
                                oldActedCall = SubscribedStrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == strategyOrderInfo.StrategyCallId);
                                if (oldActedCall != null)
                                    oldActedCall.RecommApplied = false;
                                modifiedCall.RecommApplied = false;

                                bool result = ActedStrategyCalls.Remove(ActedStrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == modifiedCall.StrategyCallId));
                                OnActedCalls(Constants.eCRUD.DELETE, modifiedCall);
                            }
                        }

                        break;
                    case Constants.OrderType.COMPLETE:
                        // COMPLETE only refreshes the stored quantity from the update's Quantity;
                        // an order id that is not stored is ignored.
                        var completedOrder = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderID.Split('-')[0].Trim());
                        if (completedOrder != null)
                            completedOrder.OrderQty = orderInfo.Quantity;
                        break;
                    case Constants.OrderType.TRADED:
                        // TRADED builds a StrategyOrderInfo from the update, merges it with
                        // UpdateValues, then passes the traded StrategyCallId to AlgoOrderCore.
                        StrategyOrderInfo strategyCallOrderInfo = orderInfo.ConvertToStrategyCallOrderInfo(orderID);
                        StrategyOrderInfos.UpdateValues(strategyCallOrderInfo);
                        AlgoOrderCore.StrategyCallCandleData_OnOrderTraded(this, strategyCallOrderInfo.StrategyCallId);
                        break;
                    case Constants.OrderType.MODIFIED:
                    case Constants.OrderType.REJECTED:
                    case Constants.OrderType.TRIGGERTRIGGERED:
                    case Constants.OrderType.CANCELED:
                    case Constants.OrderType.OCOSUCCESSFULATICEBERG:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnAppError(null, string.Concat(Resources.StrategyMasterDatas_AddATCOrderInfoDetails_StrategyMasterDatasERROR, Environment.NewLine, ex.Message, Environment.NewLine, ex.StackTrace));
            }
        }
        /// <summary>
        /// Same handling as the OrderInfo overload for orders exposed through IOrder, using the
        /// OrderType enum and OrderQty for the completed quantity. Only SENT, COMPLETE and TRADED
        /// are handled, and every other status leaves the switch without effect.
        /// </summary>
        public void AddATCOrderInfoDetails(IOrder orderInfo, string orderID)
        {
            try
            {
                StrategyCall oldActedCall = null;
                switch (GeneralMethods.GetOrderLastStatus(orderInfo))
                {
                    case OrderType.SENT:
                        // The id is cut at the first '-' and trimmed, exactly as in the OrderInfo
                        // overload, so both overloads find the same stored entry for the same
                        // order.
                        var strategyOrderInfo = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderID.Split('-')[0].Trim());
                        if (strategyOrderInfo != null)
                        {
                            StrategyCall modifiedCall = StrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == strategyOrderInfo.StrategyCallId);
                            bool isAdded = StrategyOrderInfos.AddWithCheck(strategyOrderInfo);
                            var newStrategyOrderInfo = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderID.Split('-')[0].Trim());
                            if (newStrategyOrderInfo == null)
                            {
                                oldActedCall = SubscribedStrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == strategyOrderInfo.StrategyCallId);
                                if (oldActedCall != null)
                                    oldActedCall.RecommApplied = false;
                                modifiedCall.RecommApplied = false;

                                bool result = ActedStrategyCalls.Remove(ActedStrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == modifiedCall.StrategyCallId));
                                OnActedCalls(Constants.eCRUD.DELETE, modifiedCall);
                            }
                        }

                        break;
                    case OrderType.COMPLETE:
                        var completedOrder = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderID.Split('-')[0].Trim());
                        if (completedOrder != null)
                            completedOrder.OrderQty = orderInfo.OrderQty;
                        break;
                    case OrderType.TRADED:
                        StrategyOrderInfo strategyCallOrderInfo = orderInfo.ConvertToStrategyCallOrderInfo(orderID);
                        StrategyOrderInfos.UpdateValues(strategyCallOrderInfo);
                        AlgoOrderCore.StrategyCallCandleData_OnOrderTraded(this, strategyCallOrderInfo.StrategyCallId);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnAppError(null, string.Concat(Resources.StrategyMasterDatas_AddATCOrderInfoDetails_StrategyMasterDatasERROR, Environment.NewLine, ex.Message, Environment.NewLine, ex.StackTrace));
            }
        }
        /// <summary>
        /// Runs the checks and confirmations for placing an order from a strategy call and returns
        /// MakeTrade's result. It returns null when a check refuses the order, the user declines,
        /// or an exception is reported. Prompts are shown one after another, each only after the
        /// previous check has passed.
        /// </summary>
        public Tuple<IOrder, Tick> InitilizeNewShortOrderInfo(StrategyCall strategyCall, AdvOrderType advOrderType, BuySellType buySellType, ProductType productType, bool IsIgnite = false, bool isSAM = false)
        {
            #region orderPlacement
            try
            {
                // Calls with more than two lots, for example TotalLot 3, get extra checks; with
                // TotalLot 2 this whole block is skipped.
                if (strategyCall.TotalLot > 2) //eg:3rd
                {
                    // For buy-back, target-entry or Ignite orders, the order is refused with an
                    // OK-only warning. It goes ahead only if collateral is enough for the scrip or
                    // IsRedirectionURINullOrEmpty holds for the collateral value.
                    if (advOrderType == AdvOrderType.BuyBackAtExit || advOrderType == AdvOrderType.TargetEntry || IsIgnite)
                    {
                        Tuple<bool, string> collatralValue = GeneralMethods.GetCollatralValue(strategyCall.Exchange);
                        if (!(GeneralMethods.AreEnoughCollateralValues(strategyCall.Exchange, strategyCall.ScripCode) || GeneralMethods.IsRedirectionURINullOrEmpty(collatralValue)))
                        {
                            // Message choice: Ignite takes priority over the order type, then
                            // BuyBackAtExit, and otherwise the target-entry text is shown.
                            CustomMessageBox.CustomMessageBox.MessageBoxResult strResult = CustomMessageBox.CustomMessageBox.Show(IsIgnite ? Resources.TT_Ignite_Moving_too_many_calls_from_Recomm_state_to_Hand_Order_tab : advOrderType == AdvOrderType.BuyBackAtExit ? Resources.TT_BBAO_Moving_too_many_calls_from_Recomm_state_BB_to_execute_tab : Resources.TT_TrgEnrty_Moving_too_many_calls_from_Recomm_state_Trg_to_execute_tab, GeneralMethods.GetWarning(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                            return null;
                        }
                    }
                    // Every call of this size, whatever its order type, needs an explicit Yes
                    // here; any other result cancels.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult processResult = CustomMessageBox.CustomMessageBox.Show(Resources.DASHBOARD_Warning_Execute, Resources.MENUITEM_STRATEGYORDERMEHOD_MakeTrade_Caption, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    if (processResult != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        return null;
                }
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes;

                // Stays false unless the Buy/Sell Regular branch runs and finds a mapping, which
                // also gates the Delivery prompt further down.
                bool isShortStockMapped = false;
                if ((buySellType == BuySellType.Buy || buySellType == BuySellType.Sell) && advOrderType == AdvOrderType.Regular)
                {
                    isShortStockMapped = GeneralMethods.IsShortStockMapped(strategyCall.Exchange);
                    if (!isShortStockMapped)
                    {
                        // Unmapped short stock is a soft stop: Yes proceeds, and any other answer
                        // returns null.
                        result = CustomMessageBox.CustomMessageBox.Show(Resources.DASHBOARD_ShortStock_NotMapped, Resources.MENUITEM_STRATEGYORDERMEHOD_MakeTrade_Caption, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        switch (result)
                        {
                            case CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes:
                                break;
                            default:
                                return null;
                        }
                    }
                }

                CustomMessageBox.CustomMessageBox.MessageBoxResult executionResult = CustomMessageBox.CustomMessageBox.MessageBoxResult.OK;

                string exchange = strategyCall.Exchange;
                // F&O exchanges and all others follow different rules; a null exchange takes the
                // non-F&O branch.
                if (exchange != null && (exchange == Constants.ExchangeFO || exchange == Constants.ExchangeFOShort))
                {
                    // Prompts when the call's product type differs from the chosen buy/sell side,
                    // for SAM orders, when Action 1 is placed as anything but BuyBackAtExit, or
                    // when Action 2 is placed as anything but Regular. Example: with Action 1,
                    // Regular, ProdType equal to buySellType and isSAM false, the prompt still
                    // shows, because Regular is not BuyBackAtExit.
                    if (strategyCall.ProdType != buySellType || isSAM || ((strategyCall.Action == 1 && advOrderType != AdvOrderType.BuyBackAtExit) || (strategyCall.Action == 2 && advOrderType != AdvOrderType.Regular)))
                    {
                        executionResult = CustomMessageBox.CustomMessageBox.Show(Resources.DASHBOARD_Warning_Execute, Resources.MENUITEM_STRATEGYORDERMEHOD_MakeTrade_Caption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        // OK falls through to the MakeTrade call at the end, and Yes calls
                        // MakeTrade directly with the same arguments, so both lead to the same
                        // trade; any other result cancels.
                        switch (executionResult)
                        {
                            case CustomMessageBox.CustomMessageBox.MessageBoxResult.OK:
                                break;
                            case CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes:
                                return MakeTrade(strategyCall, advOrderType, buySellType, productType, IsIgnite, isSAM);
                            default:
                                return null;
                        }
                    }
                    else
                        if (productType == ProductType.Delivery && advOrderType == AdvOrderType.Regular && isShortStockMapped)
                    {
                        // Reached only when the first F&O condition is false: a Regular Delivery
                        // order with short stock mapped still asks once more before trading.
                        executionResult = CustomMessageBox.CustomMessageBox.Show(Resources.DASHBOARD_Warning_Execute, Resources.MENUITEM_STRATEGYORDERMEHOD_MakeTrade_Caption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        switch (executionResult)
                        {
                            case CustomMessageBox.CustomMessageBox.MessageBoxResult.OK:
                                break;
                            case CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes:
                                return MakeTrade(strategyCall, advOrderType, buySellType, productType, IsIgnite, isSAM);
                            default:
                                return null;
                        }
                    }
                }
                else
                {
                    // Outside F&O, buy-back, target-entry and Ignite orders are always refused
                    // with a warning, even when the collateral check for large calls passed above.
                    if (advOrderType == AdvOrderType.BuyBackAtExit || advOrderType == AdvOrderType.TargetEntry || IsIgnite)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult strResult = CustomMessageBox.CustomMessageBox.Show(IsIgnite ? Resources.TT_Ignite_Moving_too_many_calls_from_Recomm_state_to_Hand_Order_tab : advOrderType == AdvOrderType.BuyBackAtExit ? Resources.TT_BBAO_Moving_too_many_calls_from_Recomm_state_BB_to_execute_tab : Resources.TT_TrgEnrty_Moving_too_many_calls_from_Recomm_state_Trg_to_execute_tab, GeneralMethods.GetWarning(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        return null;
                    }
                    // Here only a product-type mismatch or a SAM order triggers a prompt; Action
                    // is not checked for these exchanges.
                    if (strategyCall.ProdType != buySellType || isSAM)
                    {
                        executionResult = CustomMessageBox.CustomMessageBox.Show(Resources.DASHBOARD_Warning_Execute, Resources.MENUITEM_STRATEGYORDERMEHOD_MakeTrade_Caption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                        switch (executionResult)
                        {
                            case CustomMessageBox.CustomMessageBox.MessageBoxResult.OK:
                                break;
                            case CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes:
                                return MakeTrade(strategyCall, advOrderType, buySellType, productType, IsIgnite, isSAM);
                            default:
                                return null;
                        }
                    }
                }
                // Reached when no prompt was needed or the user answered OK.
                return MakeTrade(strategyCall, advOrderType, buySellType, productType, IsIgnite, isSAM);
                #endregion
            }
            catch (Exception ex)
            {
                // Reports the full exception text and returns null, the same value a cancellation
                // returns.
                GeneralEvents.Reference.OnAppError(this, ex.GetFullException());
                return null;
            }
        }

        /// <summary>
        /// Applies a status update that arrives as a raw field array at fixed indexes. Field 32
        /// must equal Constants.ATCDATA or the update is ignored; 24 holds the status, 25 a
        /// secondary status, 18 the quantity and 13 the order reference. An array too short for
        /// these indexes throws, and the catch reports it like any other error.
        /// </summary>
        public void AddDynATCOrderInfoDetails(String[] inData)
        {
            {
                try
                {
                    if (inData[32] != Constants.ATCDATA)
                        return;

                    // Field 13 is compared with SkOrderId as it is, without the '-' split or the
                    // trim used by the order-status overloads.
                    String orderReference = inData[13];
                    switch (inData[24].GetStatus())
                    {
                        // Pending, rejected, cancelled and modify-pending statuses all take the
                        // same unlink path that SENT takes in the other overloads.
                        case Constants.ORDER_PENDING:
                        case Constants.ORDER_REJECTED_:
                        case Constants.ORDER_CANCELLED:
                        case Constants.ORDER_MODPEND:
                            {
                                var strategyOrderInfo = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderReference);
                                if (strategyOrderInfo != null)
                                {
                                    StrategyCall oldActedCall = null;
                                    StrategyCall modifiedCall = StrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == strategyOrderInfo.StrategyCallId);
                                    bool isAdded = StrategyOrderInfos.AddWithCheck(strategyOrderInfo);
                                    var newStrategyOrderInfo = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderReference);
                                    if (newStrategyOrderInfo == null)
                                    {
                                        oldActedCall = SubscribedStrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == strategyOrderInfo.StrategyCallId);
                                        if (oldActedCall != null)
                                            oldActedCall.RecommApplied = false;
                                        modifiedCall.RecommApplied = false;

                                        bool result = ActedStrategyCalls.Remove(ActedStrategyCalls.FirstOrDefault(scall => scall.StrategyCallId == modifiedCall.StrategyCallId));
                                        OnActedCalls(Constants.eCRUD.DELETE, modifiedCall);
                                    }
                                }
                                break;
                            }
                        case Constants.ORDER_COMP:
                            {
                                // A completed update changes the quantity only when field 25
                                // reports a modification; other completed updates and every status
                                // not listed are ignored.
                                if (inData[25].GetStatus() == Constants.ORDER_MODIFIED)
                                {
                                    var modOrder = StrategyOrderInfos.FirstOrDefault(st => st.SkOrderId == orderReference);
                                    if (modOrder != null)
                                        modOrder.OrderQty = Global.Utility.ConvertToInt(inData[18]);
                                }
                                break;
                            }

                    }
                }
                catch (Exception ex)
                {

                    GeneralEvents.Reference.OnAppError(null, string.Concat(Resources.StrategyMasterDatas_AddDynATCOrderInfoDetails_StrategyMasterDatasERROR, Environment.NewLine, ex.Message, Environment.NewLine, ex.StackTrace));
                }
            }
        }
    }
}
