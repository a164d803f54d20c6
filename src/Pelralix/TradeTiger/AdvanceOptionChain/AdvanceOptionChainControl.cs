/*
 * Turns a buy or sell request on a strategy cell of the option-chain grid into a list of order
 * legs for that strategy, and can pass those legs on. The one method checks the terminal lock and
 * the row handle. It then reads the call/put pair id from the grid row, maps the requested price
 * type to a 0/1 flag, and picks the legs by the clicked column's field name. Built-in strategy
 * columns go to StrategyOrderService; any other column falls back to the custom strategy holders
 * on comobj, keyed by the column's Tag. It relies on the control's gridOptionChain, comobj,
 * flagCurrency and bg fields being set before a click arrives.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Logger;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public partial class AdvanceOptionChainControl : UserControl
    {
        /// <summary>
        /// Callers must tell three outcomes apart. The method returns null when the terminal is
        /// locked or the row handle is negative. It returns an empty list when nothing matched, or
        /// when an exception was caught before a list was assigned. Otherwise it returns the legs
        /// of the chosen strategy, each with SubProduct set to MIS. isBuy picks the long or short
        /// side. isAddToTradeBook only decides whether the legs are also passed to bg; they are
        /// returned either way.
        /// </summary>
        private List<OrderInfo> ExecuteOptionStgyOrder(int rowHandle, bool isAddToTradeBook, GridColumn column, Constants.OrderPriceType orderPriceType, bool isBuy)
        {
            // Starting with an empty list rather than null means a column that matches no case and
            // finds no custom strategies still returns a list with Count 0.
            List<OrderInfo> orderInfoList = new List<OrderInfo>();

            try
            {
                // The lock check comes first, so a locked terminal gets its warning even when the
                // row handle is negative. The dialog result is not used, and the method returns
                // null without touching the grid or the strategy data.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Terminal is in locked state,please contact administrator for unlock. ", "", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return null;
                }
                // Negative handles do not point at a data row in a DevExpress grid; group rows and
                // special rows use them. Such a row has no pair id to read, so the method returns
                // null silently, with no message.
                if (rowHandle < 0)
                {
                    return null;
                }
                // The cell value goes through Convert.ToString and then Utility.ToInteger, so the
                // column's stored type does not matter here, and a null cell reaches ToInteger as
                // an empty string. The resulting id is the key for both
                // comobj.KCallPutPairIdvStgyMaster and the custom holders' kcallputidvsCustomstgy.
                // Any exception raised by these lookups is logged by the catch block below, and
                // the method then returns the empty list.
                int index = Utility.ToInteger(Convert.ToString(gridOptionChain.GetCellValue(rowHandle, "KCallTokenVCallputpairId")));
                // num holds the same value as index and is the one used everywhere below; index is
                // not read again.
                int num = index;
                // Only EXCH_QUOTE_LMT gives 1, and every other price type gives 0. For example, a
                // request with EXCH_QUOTE_LMT passes 1 to the dual buy/sell call or to the custom
                // strategy request, and any other price type passes 0. The same flag goes to every
                // branch of the switch.
                int priceTypeFlag = orderPriceType == Constants.OrderPriceType.EXCH_QUOTE_LMT ? 1 : 0;
                // The clicked column's FieldName, not its caption, decides which strategy is used.
                // Each built-in case label is the same as the property name read from the pair's
                // strategy master.
                string fieldName = column.FieldName;
                // Each named case does the same thing. It reads the property of the same name from
                // the strategy master for this pair id and passes it, with priceTypeFlag and
                // flagCurrency, to ExecuteStgyStandardDualBuyOrder when isBuy is true or to
                // ExecuteStgyStandardDualSellOrder otherwise. A new built-in strategy column needs
                // its own case here. Without one, its clicks fall to the custom strategy path in
                // default, which looks the column up by Tag instead.
                switch (fieldName)
                {
                    case "Stgy1stkCallButterfly":
                        // The service's result replaces the empty starting list, so whatever it
                        // returns, an empty list included, is what the Count check below sees and
                        // what the method returns.
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkCallButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkCallButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkCallButterfly":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkCallButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkCallButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkCallButterfly":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkCallButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkCallButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1stkCallCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkCallCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkCallCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkCallCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkCallCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkCallCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkCallCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkCallCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkCallCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "StgySyntheticCall":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgySyntheticCall, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgySyntheticCall, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1stkCallSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkCallSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkCallSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkCallSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkCallSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkCallSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkCallSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkCallSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkCallSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1by2CallRatioSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1by2CallRatioSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1by2CallRatioSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1by3CallRatioSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1by3CallRatioSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1by3CallRatioSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2by3CallRatioSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2by3CallRatioSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2by3CallRatioSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "StgyCallLadder":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyCallLadder, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyCallLadder, priceTypeFlag, flagCurrency));
                        break;
                    // The put-side cases repeat the call-side set with Put in place of Call, in
                    // both the case label and the property name. In every case the label and the
                    // property must stay identical.
                    case "Stgy1stkPutButterfly":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkPutButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkPutButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkPutButterfly":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkPutButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkPutButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkPutButterfly":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkPutButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkPutButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1stkPutCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkPutCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkPutCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkPutCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkPutCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkPutCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkPutCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkPutCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkPutCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "StgySyntheticPut":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgySyntheticPut, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgySyntheticPut, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1stkPutSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkPutSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkPutSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkPutSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkPutSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkPutSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkPutSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkPutSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkPutSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1by2PutRatioSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1by2PutRatioSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1by2PutRatioSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1by3PutRatioSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1by3PutRatioSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1by3PutRatioSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2by3PutRatioSpread":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2by3PutRatioSpread, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2by3PutRatioSpread, priceTypeFlag, flagCurrency));
                        break;
                    case "StgyPutLadder":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyPutLadder, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyPutLadder, priceTypeFlag, flagCurrency));
                        break;
                    case "StgyStraddle":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyStraddle, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyStraddle, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1stkStrangle":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkStrangle, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkStrangle, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkStrangle":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkStrangle, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkStrangle, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkStrangle":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkStrangle, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkStrangle, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1stkGuts":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkGuts, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkGuts, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkGuts":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkGuts, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkGuts, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkGuts":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkGuts, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkGuts, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1stkIronButterfly":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkIronButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkIronButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkIronButterfly":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkIronButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkIronButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkIronButterfly":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkIronButterfly, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkIronButterfly, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy1stkIronCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkIronCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy1stkIronCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy2stkIronCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkIronCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy2stkIronCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "Stgy3stkIronCondor":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkIronCondor, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].Stgy3stkIronCondor, priceTypeFlag, flagCurrency));
                        break;
                    case "StgyStrip":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyStrip, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyStrip, priceTypeFlag, flagCurrency));
                        break;
                    case "StgyStrap":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyStrap, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyStrap, priceTypeFlag, flagCurrency));
                        break;
                    case "StgyBox":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyBox, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyBox, priceTypeFlag, flagCurrency));
                        break;
                    case "StgyConvRevsal":
                        orderInfoList = (isBuy ? StrategyOrderService.ExecuteStgyStandardDualBuyOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyConvRevsal, priceTypeFlag, flagCurrency) : StrategyOrderService.ExecuteStgyStandardDualSellOrder(comobj.KCallPutPairIdvStgyMaster[num].StgyConvRevsal, priceTypeFlag, flagCurrency));
                        break;
                    // The default branch handles any field name not listed above. It only acts
                    // when comobj.KcustomstgyidVCustomstgyholder holds at least one entry. With
                    // none, the list stays empty, no request or message is produced, and the
                    // caller gets the empty list back.
                    default:
                        if (comobj.KcustomstgyidVCustomstgyholder.Count > 0)
                        {
                            // The request is sent before the long or short legs are read, and it
                            // is sent for both buy and sell clicks. It carries comobj, the pair
                            // id, the price flag, the column Tag as a string, and "C" when
                            // flagCurrency is true or "F" when it is false.
                            SystemMessageRouter.SendSavedCustomStgyOrderToSA_Requested(comobj, num, priceTypeFlag, Convert.ToString(column.Tag), flagCurrency ? "C" : "F");
                            if (isBuy)
                            {
                                // The holder is looked up by the column Tag converted to a string,
                                // then the per-pair entry by the pair id. If either lookup throws,
                                // the catch below logs it and the empty starting list is returned.
                                orderInfoList = comobj.KcustomstgyidVCustomstgyholder[Convert.ToString(column.Tag)].kcallputidvsCustomstgy[num].longorders;
                            }
                            else
                            {
                                orderInfoList = comobj.KcustomstgyidVCustomstgyholder[Convert.ToString(column.Tag)].kcallputidvsCustomstgy[num].shortorders;
                            }
                            // An empty long or short list gets this warning. The method still
                            // returns that empty list, and nothing is passed on because the Count
                            // check below fails.
                            if (orderInfoList.Count == 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult2 = CustomMessageBox.CustomMessageBox.Show("Buy / Sell order button clicked is not configured in system settings.\nPlease contact Pelralix Trade Connect,system admin for more detail.", "", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            }
                        }
                        break;
                }
                // Only a non-empty list is stamped and passed on; an empty one is returned as it
                // is.
                if (orderInfoList.Count > 0)
                {
                    foreach (OrderInfo orderInfo in orderInfoList)
                    {
                        // Every leg is set to MIS here, whatever SubProduct the strategy service
                        // or the custom holder gave it, so this path cannot choose the product
                        // type per strategy. For example, a list of four legs comes back with all
                        // four set to MIS before anything is passed on.
                        Constants.SubProduct subProduct = Constants.SubProduct.MIS;
                        orderInfo.SubProduct = subProduct;
                    }
                    // The legs go out as one basket through the control's OnSendOrder (the main
                    // window's order path) only when the caller asks for it and a handler is set.
                    if (isAddToTradeBook && bg != null)
                    {
                        // The second argument is always true on this path. The same list object
                        // passed here is then returned to the caller.
                        bg(orderInfoList, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under the current method's name and not rethrown. A
                // failure in the lookups, the service calls, the custom request or bg therefore
                // reaches the caller only through the returned list.
                Logger.Logger.LogError(Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }
            // This returns the empty starting list when nothing matched, or the list from the
            // service or custom holder otherwise. Callers need to handle null from the early
            // returns as well as an empty list.
            return orderInfoList;
        }
    }
}
