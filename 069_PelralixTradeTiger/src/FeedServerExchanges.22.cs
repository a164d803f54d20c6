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
        /// Builds an order-report message and queues it for the REST services worker thread. errMsg
        /// and the "Update_Order_Book" marker are appended after the serialized header, so whoever
        /// reads the queue depends on this order. Exceptions are logged and not rethrown.
        /// </summary>
        private void UpdateChart(bool IsLTP, string strTranCode, Constants.TradeRequestTranCode tranCode, string errMsg)
        {
            try
            {
                string strLast;
                OrderReportHeader objOrderBook = new OrderReportHeader();

                objOrderBook.UserID = Constants.SessionID.ToString();
                objOrderBook.TransCode = ((int)tranCode).ToString();
                // This concatenates strings, not numbers. The result is whatever TradeVolume
                // already held with "0" added to the end.
                objOrderBook.TradeVolume = objOrderBook.TradeVolume + "0";
                objOrderBook.ScripCode = Constants.LastTransScripCode;
                objOrderBook.TradeValue = "0";
                objOrderBook.PendingQty = "0";
                objOrderBook.ScripName = string.Empty;
                objOrderBook.OrderValue = "0";

                if (IsLTP)
                {

                    // When IsLTP is true the bare order-report header is queued. Otherwise it is
                    // wrapped in a MessengerHeader with zeroed price and quantity fields. Both
                    // paths end with the same suffix and go to the same queue.
                    strLast = objOrderBook.ToString();
                    strLast = string.Concat(strLast, errMsg, "Update_Order_Book");
                    TradeTigerClient.Reference.DicThreadCollection[Constants.TTModules.TradeTigerRestServices].Q.add(strLast, false);
                }
                else
                {
                    MessengerHeader objMsgHeader = new MessengerHeader();

                    objMsgHeader.Header = objOrderBook;
                    objMsgHeader.ReqParam = strTranCode;
                    // The response address reuses the TradeVolume string built above.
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
        /// Writes each feed row into the market-watch export, then notifies that the export is
        /// finished. A null or empty list does nothing. If the file name is empty, only the count
        /// is logged.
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
                            UpdateRowsWithDynamicColumnBlock(obj[i], MarketWatchControl.ThisObject);
                        }

                        // This notification must come before ThisObject is cleared below. Clearing
                        // the file name and control reference ends this export, so a later batch
                        // is only logged until a new export sets them again.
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
        /// Passes the same study list to every open chart. An exception in one chart stops the loop
        /// for the remaining charts.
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
        /// Only the basket and advance-chart senders are handled; any other sender is ignored. A
        /// basket update is dropped when no bulk-order window is open.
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
                    try
                    {
                        foreach (var item in ItemTickData)
                        {
                            // Fills ShowDayAndTime with the scrip master's equivalent token, and
                            // only for ticks where it is empty. Ticks that already have a value
                            // keep it, and unknown tokens are left as they are.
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

                        // The ticks are changed in place before the charts receive them, so each
                        // chart sees the filled values.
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
        /// Maps each item's exchange name to its feed exchange and subscribes its token. It then
        /// adds the items as price pairs to the given strategy watch and focuses one row. Items
        /// whose exchange is null or not listed are skipped in both passes.
        /// </summary>
        public void AddRemoveScripsInStgyMarketWatch(StrategyMarketWatchControl sender, AddStgyScripControl.CScripCombination objcomb, bool isAdded)
        {
            try
            {
                int temp = TradeTigerClient.Reference.StgyMarketWatchScripSubscriptionList.Count;
                StrategyMarketWatchControl objStgyMarketWatch = sender;
                List<StrategyMarketWatchControl.dualScrip> lsDualScrip = new List<StrategyMarketWatchControl.dualScrip>();
                List<MarketWatchItem> lmktitem = objcomb.lmktitem;
                foreach (var item in lmktitem)
                {
                    try
                    {
                        TraderLibrary.FeedExchange objExchange = null;
                        string exchName;
                        exchName = item.Exchange;
                        if (exchName != null)
                        {
                            #region Level 1
                            // The string.Equals test inside each case repeats the case match and
                            // is always true there.
                            switch (exchName)
                            {
                                case Constants.CONST_BSEFO:
                                    {
                                        #region Case bsefo
                                        if (string.Equals(exchName, Constants.CONST_BSEFO))
                                        {
                                            objExchange = BCExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSEFO:
                                    {
                                        #region case nsefo
                                        if (string.Equals(exchName, Constants.CONST_NSEFO))
                                        {
                                            objExchange = NFExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSECD:
                                    {
                                        #region case nsecd
                                        if (string.Equals(exchName, Constants.CONST_NSECD))
                                        {
                                            objExchange = NCExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_MCXFO:
                                    {
                                        #region case mcxfo
                                        if (string.Equals(exchName, Constants.CONST_MCXFO))
                                        {
                                            objExchange = MXExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSX:
                                    {
                                        #region case nsefx
                                        if (string.Equals(exchName, Constants.CONST_NSX))
                                        {
                                            objExchange = NXExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_BSEFX:
                                    {
                                        #region case bsefx
                                        if (string.Equals(exchName, Constants.CONST_BSEFX))
                                        {
                                            objExchange = RNExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_MCXFX:
                                    {
                                        #region case mcxfx
                                        if (string.Equals(exchName, Constants.CONST_MCXFX))
                                        {
                                            objExchange = RMExchange;
                                        }

                                        #endregion

                                        break;
                                    }
                            }
                            #endregion
                        }
                        if (isAdded && objExchange != null)
                        {
                            // The scrip limit is checked against a running count, not the live
                            // list size. temp starts at the size of the strategy subscription list
                            // and grows by one per item, so a token already held by this exchange
                            // is re-subscribed even once the limit is reached.
                            if (temp < Constants.MaxScripsinSMW || objExchange.ScripSubscriptionList.Contains(item.Token))
                            {
                                SubscribeAndAssignLTP(objExchange, item.Token, sender.ToolWindowKey, isAdded);
                            }
                        }
                        // This increments for every item, including ones whose exchange was not
                        // matched and ones that were not subscribed. A later item in the same call
                        // is therefore measured against the count as if all earlier items had been
                        // added.
                        temp++;

                        #region Level 2
                        // The second pass calls SubscribeAndAssignLTP for every matched exchange
                        // whatever the value of isAdded. When isAdded is true, this runs after the
                        // limited subscribe above, so a token may be passed through twice.
                        exchName = item.Exchange;
                        if (exchName != null)
                        {
                            switch (exchName)
                            {
                                case Constants.CONST_BSEFO:
                                    {
                                        #region Case bsefo
                                        if (string.Equals(exchName, Constants.CONST_BSEFO))
                                        {
                                            SubscribeAndAssignLTP(BCExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSEFO:
                                    {
                                        #region case nsefo
                                        if (string.Equals(exchName, Constants.CONST_NSEFO))
                                        {
                                            SubscribeAndAssignLTP(NFExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSECD:
                                    {
                                        #region case nsecd
                                        if (string.Equals(exchName, Constants.CONST_NSECD))
                                        {
                                            SubscribeAndAssignLTP(NCExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_MCXFO:
                                    {
                                        #region case mcxfo
                                        if (string.Equals(exchName, Constants.CONST_MCXFO))
                                        {
                                            SubscribeAndAssignLTP(MXExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_NSX:
                                    {
                                        #region nsefx
                                        if (string.Equals(exchName, Constants.CONST_NSX))
                                        {
                                            SubscribeAndAssignLTP(NXExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_BSEFX:
                                    {
                                        #region case bsefx
                                        if (string.Equals(exchName, Constants.CONST_BSEFX))
                                        {
                                            SubscribeAndAssignLTP(RNExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                                case Constants.CONST_MCXFX:
                                    {
                                        #region case mcxfx
                                        if (string.Equals(exchName, Constants.CONST_MCXFX))
                                        {
                                            SubscribeAndAssignLTP(RMExchange, item.Token, sender.ToolWindowKey, isAdded);
                                        }

                                        #endregion

                                        break;
                                    }
                            }
                        }
                        #endregion
                    }
                    catch (KeyNotFoundException exp)
                    {
                        Logger.Logger.Instance.ErrorLog(Assembly.GetCallingAssembly().GetName().Name.ToString() + "||" + MethodBase.GetCurrentMethod().Name.ToString(), exp);
                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.ErrorLog(Assembly.GetCallingAssembly().GetName().Name.ToString() + "||" + MethodBase.GetCurrentMethod().Name.ToString(), exp);
                    }
                }

                // Builds one dual-scrip row per consecutive pair of items (0+1, 2+3, ...). The
                // bound Count - 1 keeps i + 1 in range; with an odd count the last item is left
                // unpaired, and with 0 or 1 items no row is built. For example, 5 items give rows
                // from 0+1 and 2+3, and item 4 is not paired.
                for (int i = 0; i < lmktitem.Count - 1; i += 2)
                {
                    StrategyMarketWatchControl.dualScrip objScrip = new StrategyMarketWatchControl.dualScrip();

                    objScrip.Exchange1 = lmktitem[i].Exchange;
                    objScrip.Exchange2 = lmktitem[i + 1].Exchange;
                    objScrip.Series1 = lmktitem[i].InstrumentType;
                    objScrip.ScripCode1 = lmktitem[i].Token;
                    objScrip.Series2 = lmktitem[i + 1].InstrumentType;
                    objScrip.ScripCode2 = lmktitem[i + 1].Token;
                    objScrip.PriceMultiply = false;
                    objScrip.Ratio1 = objcomb.price1ratio;
                    objScrip.Ratio2 = objcomb.price2ratio;
                    objScrip.IsPriceDiff = objcomb.isPr2diff;
                    lsDualScrip.Add(objScrip);
                }

                bool blnVisibility =
                objStgyMarketWatch.SubscribeStgyMarketWatchDualScrips(lsDualScrip);

                // A single item has no pair, so it is focused and subscribed on its own. Any other
                // count, including zero, falls to the else branch, which reads lmktitem[1]. With
                // zero items that read throws, and the outer catch only logs it.
                if (lmktitem.Count == 1)
                {
                    // The lookup and IndexOf run under the same lock on StrategyWatchItems. This
                    // way the index found still matches the tick found if another thread is
                    // changing the list.
                    lock (objStgyMarketWatch.StrategyWatchItems)
                    {
                        Tick tick = objStgyMarketWatch.StrategyWatchItems.FirstOrDefault(x => x.Token == lmktitem[0].Token);
                        if (tick != null)
                        {
                            int rowHandle = objStgyMarketWatch.StrategyWatchItems.IndexOf(tick);
                            // IndexOf gives a position in the list, not a grid row.
                            // GetRowHandleByListIndex converts it, because the grid can sort or
                            // filter its rows.
                            if (rowHandle >= 0)
                            {
                                objStgyMarketWatch.grdView.FocusedRowHandle = objStgyMarketWatch.gridControl.GetRowHandleByListIndex(rowHandle);
                            }
                        }
                    }
                    SubscribeAndAssignLTP(this, lmktitem[0], true, Constants.TTModules.StrategyMarketWatch);
                }
                else
                {
                    lock (objStgyMarketWatch.StrategyWatchItems)
                    {
                        // With two or more items, focus goes to the second scrip of the first
                        // pair, not the first.
                        Tick tick = objStgyMarketWatch.StrategyWatchItems.FirstOrDefault(x => x.Token == lmktitem[1].Token);
                        if (tick != null)
                        {
                            int rowHandle = objStgyMarketWatch.StrategyWatchItems.IndexOf(tick);
                            if (rowHandle >= 0)
                            {
                                objStgyMarketWatch.grdView.FocusedRowHandle = objStgyMarketWatch.gridControl.GetRowHandleByListIndex(rowHandle);
                            }
                        }
                    }
                    SubscribeAndAssignLTP(this, lmktitem, true, Constants.TTModules.StrategyMarketWatch);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.ErrorLog(Assembly.GetCallingAssembly().GetName().Name.ToString() + "||" + MethodBase.GetCurrentMethod().Name.ToString(), exp);
            }
        }

        public void AddRemoveScripsInStgyMarketWatch(AddStgyScripControl.CScripCombination objcomb, bool isAdded)
        {
            try
            {
                // A layout is added when no strategy watch has focus (the key converts to 0), or
                // when a key is set but no strategy watch windows exist. Either way, a window
                // should exist before the dictionary lookup below.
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

                // The indexer throws KeyNotFoundException if the focused key has no window. It is
                // caught only by the general handler below, so the add or remove is silently
                // skipped apart from the log.
                StrategyMarketWatchControl objSWC = this.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch];

                AddRemoveScripsInStgyMarketWatch(objSWC, objcomb, isAdded);
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.ErrorLog(Assembly.GetCallingAssembly().GetName().Name.ToString() + "||" + MethodBase.GetCurrentMethod().Name.ToString(), exp);
            }
        }


    }
}
