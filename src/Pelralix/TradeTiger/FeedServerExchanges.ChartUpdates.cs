/*
 * Builds order-book update messages and queues them for the REST services thread, and passes feed
 * data on to windows: exported market-watch rows to the market watch control, OI/SR study data and
 * scrip ticks to every entry in DicGraphCollection, and basket tick prices to the bulk order
 * window. It also sends strategy scrip additions and removals to the last focused strategy market
 * watch, adding a layout first when needed. Shared state lives in static members of Constants and
 * MarketWatchControl and in TradeTigerClient.Reference. Every method catches its own exceptions
 * and logs them rather than rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Fills an OrderReportHeader for Constants.LastTransScripCode with zero or empty
        /// placeholder fields. When IsLTP is true it is serialized as is. Otherwise it is wrapped
        /// in a MessengerHeader that carries strTranCode as ReqParam. Both branches append errMsg
        /// and the "Update_Order_Book" marker and add the string to the queue of the
        /// TradeTigerRestServices thread.
        /// </summary>
        private void UpdateChart(bool IsLTP, string strTranCode, Constants.TradeRequestTranCode tranCode, string errMsg)
        {
            try
            {
                string strLast;
                OrderReportHeader objOrderBook = new OrderReportHeader();

                objOrderBook.UserID = Constants.SessionID.ToString();
                objOrderBook.TransCode = ((int)tranCode).ToString();
                // This appends "0" to the value the new header already holds. If that value starts
                // null or empty, the result is simply "0".
                objOrderBook.TradeVolume = objOrderBook.TradeVolume + "0";
                objOrderBook.ScripCode = Constants.LastTransScripCode;
                objOrderBook.TradeValue = "0";
                objOrderBook.PendingQty = "0";
                objOrderBook.ScripName = string.Empty;
                objOrderBook.OrderValue = "0";

                if (IsLTP)
                {

                    strLast = objOrderBook.ToString();
                    strLast = string.Concat(strLast, errMsg, "Update_Order_Book");
                    TradeTigerClient.Reference.DicThreadCollection[Constants.TTModules.TradeTigerRestServices].Q.add(strLast, false);
                }
                else
                {
                    MessengerHeader objMsgHeader = new MessengerHeader();

                    objMsgHeader.Header = objOrderBook;
                    objMsgHeader.ReqParam = strTranCode;
                    // ResAddress reuses the TradeVolume value set above, so the two always match.
                    objMsgHeader.ResAddress = objOrderBook.TradeVolume;
                    objMsgHeader.TradedInitialTime = DateTime.Now;
                    objMsgHeader.StrategyToken = Constants.LastTransScripCode;
                    objMsgHeader.StrategyID = "0";
                    objMsgHeader.ScripToken = "0";
                    objMsgHeader.UserID = string.Empty;
                    objMsgHeader.OrderQty = "0";
                    objMsgHeader.OrderPrice = "0";
                    objMsgHeader.TriggerPrice = "0";
                    objMsgHeader.TradedQty = "0";
                    objMsgHeader.TradedPrice = "0";
                    objMsgHeader.ScripName = string.Empty;
                    objMsgHeader.Remarks = string.Empty;

                    strLast = objMsgHeader.ToString();
                    strLast = string.Concat(strLast, errMsg, "Update_Order_Book");
                    TradeTigerClient.Reference.DicThreadCollection[Constants.TTModules.TradeTigerRestServices].Q.add(strLast, false);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.ErrorLog(Constants.CONST_ORDERREPORT, exp);
            }
        }

        /// <summary>
        /// Acts only on a non-empty list while an export filename is set. Any other non-empty batch
        /// is just logged with its count.
        /// </summary>
        private void ExportToExcelMarketWatchFeedList(ExportToExcelFeedList obj)
        {
            try
            {
                if (obj != null && obj.Count > 0)
                {
                    if (!string.IsNullOrEmpty(MarketWatchControl.exportToExcelfilename))
                    {
                        for (int i = 0; i < obj.Count; i++)
                        {
                            // Each feed item is written into the control held in
                            // MarketWatchControl.ThisObject. That reference must still be set
                            // here, because it is cleared after the loop.
                            UpdateRowsWithDynamicColumnBlock(obj[i], MarketWatchControl.ThisObject);
                        }

                        // After the rows are written, the opened-rows detail is refreshed. The
                        // filename and ThisObject are then reset, so later batches are logged
                        // rather than exported until a new export is started.
                        MarketWatchControl.ThisObject.ExcelOpenedRowsDetail(null);
                        MarketWatchControl.exportToExcelfilename = string.Empty;
                        MarketWatchControl.ThisObject = null;
                    }
                    else
                    {
                        Logger.Logger.Instance.Log("ExportToExcelMarketWatchFeedList » " + obj.Count);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.Log("exp " + exp);
            }
        }


        /// <summary>
        /// Hands the same OI/SR list to each graph. The try wraps the whole loop, so an exception
        /// in one graph skips the graphs after it.
        /// </summary>
        private void ChartTokenNotifier(List<OISRStudyData> obj)
        {
            try
            {
                foreach (var graph in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {

                    graph.Value.NotifyonOISR(obj);

                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.Log("ChartTokenNotifier" + exp);
            }
        }

        /// <summary>
        /// Routes ticks by sender. Basket ticks go to the bulk order window only if it exists.
        /// Ticks from any sender other than the two checked are ignored.
        /// </summary>
        private void NotifyBasketOrderItemsPrice(List<Tick> ItemTickData, TTModules sender)
        {
            try
            {
                if (sender == TTModules.Basket_Window && TradeTigerClient.Reference.AdvanceBulkOrderWindow != null)
                {
                    TradeTigerClient.Reference.AdvanceBulkOrderWindow.SubscribeAndAssignLTP(ItemTickData);
                }
                else if (sender == TTModules.AdvanceChartWindow)
                {
                    // The inner try logs chart-path failures under their own tag, separate from
                    // the outer handler.
                    try
                    {
                        foreach (var item in ItemTickData)
                        {
                            // Ticks without ShowDayAndTime get the scrip master's EquivalentToken
                            // before any graph sees them. These tick objects are modified in
                            // place. A lookup that returns null or a non-ScripMaster leaves the
                            // field empty.
                            if (string.IsNullOrEmpty(item.ShowDayAndTime))
                            {
                                object cd = ScripMaster.GetScripDataFromToken(item.Token, item.ExchangeName);
                                if (cd != null)
                                {
                                    ScripMaster objScripMaster = cd as ScripMaster;
                                    if (objScripMaster != null)
                                    {
                                        item.ShowDayAndTime = objScripMaster.EquivalentToken;
                                    }
                                }
                            }
                        }

                        foreach (var graph in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                        {
                            graph.Value.NotifyScripJoker(ItemTickData);
                        }

                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.Log("ChartTokenNotifier1" + exp);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.Log("NotifyBasketOrderItemsPrice" + exp);
            }
        }

        /// <summary>
        /// Adds a layout when no strategy market watch is focused (LastFocusedStgyMarketWatch
        /// converts to 0). It also adds one when a watch is focused but the collection is empty.
        /// For additions it ensures a default window exists, then works on the focused watch.
        /// </summary>
        public void AddRemoveScripsInStgyMarketWatch(AddStgyScripControl.CScripCombination objcomb, bool isAdded)
        {
            try
            {
                if (Convert.ToInt32(Constants.LastFocusedStgyMarketWatch) != 0)
                {
                    if (DicStgyMarketWatchCollection.Count == 0)
                    {
                        TradeTigerClient.Reference.AddLayout();
                    }
                }
                else
                {
                    TradeTigerClient.Reference.AddLayout();
                }

                if (isAdded)
                {
                    TradeTigerClient.Reference.AddDefaultWindowBeforeLoadIfNotExists(true);
                }

                // If the focused key is not in the dictionary, the indexer throws
                // KeyNotFoundException, and the catch below logs it.
                StrategyMarketWatchControl objSWC = this.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch];

                AddRemoveScripsInStgyMarketWatch(objSWC, objcomb, isAdded);
            }
            catch (Exception exp)
            {
                // The log key joins the calling assembly's name and this method's name with "||".
                Logger.Logger.Instance.ErrorLog(Assembly.GetCallingAssembly().GetName().Name.ToString() + "||" + MethodBase.GetCurrentMethod().Name.ToString(), exp);
            }
        }


    }
}
