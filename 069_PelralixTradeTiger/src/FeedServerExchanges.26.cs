using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.MarketDepth;


namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {

        #region mktADS   
        public void MarketADS(MarketADS mktADS)
        {
            try
            {
                // The return value is assigned only to the local parameter, so callers keep their
                // own reference. Any effect comes from what SetADSData does to the object.
                mktADS = SetADSData(mktADS);
            }
            catch (StackOverflowException ex)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketADS : " + ".StackTrace->" + ex.StackTrace + "." + ex.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketADS : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- MarketStatus -
        public void MarketStatus(Constants.ExCode xcode, string status)
        {
            try
            {
                // The previous BF status is captured before it is overwritten, so the message
                // board below can tell whether the status actually changed.
                string tradeBoardStatus = Constants.BFMktStatus;
                if (ScreenContolVariables.objTradeTigerDashBoard != null)
                {
                    TradeTigerDashBoard.SetMarketStatus(TradeTigerDashBoard.staticTradeTigerDashBoard, xcode, status);
                    // The stored status is updated only while the dashboard exists. With no
                    // dashboard, tradeBoardStatus stays stale and every later call looks like a
                    // change.
                    Constants.BFMktStatus = status;
                }
                // && binds tighter than ||, so this reads as "flag False" OR ("flag True" AND
                // status changed). The first event always posts a message. After that, only a
                // change posts one, and repeated identical statuses are suppressed.
                if (Constants.BFMkStatusOnMsgBoard == "False" || Constants.BFMkStatusOnMsgBoard == "True" && tradeBoardStatus != status)
                {
                    if (Constants.BFMkStatusOnMsgBoard == "False")
                    {
                        // After the first message the flag is latched to "True", so later messages
                        // depend only on a status change. Any flag value other than "False" or
                        // "True" suppresses messages entirely.
                        Constants.BFMkStatusOnMsgBoard = "True";
                    }

                    // The comparison ignores case and surrounding spaces. Any status other than
                    // OPEN, including an empty one, is shown in red. A null status throws here and
                    // is only logged.
                    if (status.Trim().ToUpper() == Constants.Status.OPEN.ToString().ToUpper())
                    {
                        ObjMsgBoard.SetMarketStatus("BF Market Status : " + status, Constants.GreenColor);
                    }
                    else
                    {
                        ObjMsgBoard.SetMarketStatus("BF Market Status : " + status, Constants.RedColor);
                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- MarketStatus -
        public void RnmMarketStatus(Constants.ExCode xcode, string status)
        {
            try
            {
                // This follows the same change-detection pattern as MarketStatus, but uses the RN
                // status and flag fields.
                string tradeBoardStatus = Constants.RNMktStatus;
                if (ScreenContolVariables.objTradeTigerDashBoard != null)
                {
                    TradeTigerDashBoard.SetMarketStatus(TradeTigerDashBoard.staticTradeTigerDashBoard, xcode, status);
                    Constants.RNMktStatus = status;
                }
                if (Constants.RNMkStatusOnMsgBoard == "False" || Constants.RNMkStatusOnMsgBoard == "True" && tradeBoardStatus != status)
                {
                    if (Constants.RNMkStatusOnMsgBoard == "False")
                    {
                        Constants.RNMkStatusOnMsgBoard = "True";
                    }

                    if (status.Trim().ToUpper() == Constants.Status.OPEN.ToString().ToUpper())
                    {
                        ObjMsgBoard.SetMarketStatus("RN Market Status : " + status, Constants.GreenColor);
                    }
                    else
                    {
                        ObjMsgBoard.SetMarketStatus("RN Market Status : " + status, Constants.RedColor);
                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- NfMarketStatus-

        public void NfMarketStatus(Constants.ExCode xcode, string status)
        {
            try
            {
                // This follows the same change-detection pattern as MarketStatus, but uses the NF
                // status and flag fields.
                string tradeBoardStatus = Constants.NFMktStatus;
                if (ScreenContolVariables.objTradeTigerDashBoard != null)
                {
                    TradeTigerDashBoard.SetMarketStatus(TradeTigerDashBoard.staticTradeTigerDashBoard, xcode, status);
                    Constants.NFMktStatus = status;
                }
                if (Constants.NFMkStatusOnMsgBoard == "False" || Constants.NFMkStatusOnMsgBoard == "True" && tradeBoardStatus != status)
                {
                    if (Constants.NFMkStatusOnMsgBoard == "False")
                    {
                        Constants.NFMkStatusOnMsgBoard = "True";
                    }

                    if (status.Trim().ToUpper() == Constants.Status.OPEN.ToString().ToUpper())
                    {
                        ObjMsgBoard.SetMarketStatus("NF Market Status : " + status, Constants.GreenColor);
                    }
                    else
                    {
                        ObjMsgBoard.SetMarketStatus("NF Market Status : " + status, Constants.RedColor);
                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        [Obsolete("This method is obsolete. Call updateGraphFeedData1 instead.")]
        #region- UpdateGraphFeedData -
        public void UpdateGraphFeedData(IVTickData _tick)
        {
            try
            {
                // The tick's ExToken is matched against "curEx:Price_Token" for each chart. Each
                // matching chart's CurrentBar is replaced with the last trade time and the LTP as
                // a float.
                foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    // Convert.ToSingle narrows LTP, so a value like 1234.56789 keeps about seven
                    // significant digits.
                    if (item.Value.curEx + ":" + item.Value.Price_Token == _tick.ExToken)
                    {
                        item.Value.CurrentBar = new KeyValuePair<string, float>(_tick.LTT, Convert.ToSingle(_tick.LTP));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateGraphFeedData() : Error -" + ex.Message);
            }
        }

        #endregion

        #region- UpdateMarketHours-
        public void UpdateMarketHours(string[] strArr)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    // Updates are dropped silently while the terminal object is null and are not
                    // queued for later.
                    TradeTigerConnector.updateExHours(ScreenContolVariables.TradeTigerTerminalObj, strArr);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketHours() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketHours() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- UpdateScripNames-
        public void UpdateScripNames(string[] strArr)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateScripNamesCodes(ScreenContolVariables.TradeTigerTerminalObj, strArr);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateScripNames() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateScripNames() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- UpdateMarketWatchFeedData -
        public void UpdateMarketWatchFeedData(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateMarketWatchDisplay(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion


        #region- UpdateMarketWatchCE1MList -
        public void UpdateMarketWatchCE1MList(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateMarketWatchDisplayCE1M(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- UpdateMarketWatchMSList -
        public void UpdateMarketWatchMSList(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateMarketWatchDisplayMS(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- UpdatePriceAlert -
        public void UpdatePriceAlert(string _Exchange, string _ExchToken, List<MarketSummaryData> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {

                    TradeTigerConnector.UpdatePriceAlert(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdatePriceAlert() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdatePriceAlert() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion


        #region- UpdateAdvMarketWatch -
        public void UpdateAdvMarketWatch(string _Exchange, string _ExchToken, List<MarketSummaryData> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateActiveCustomAdvMarketWatch(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateAdvMarketWatch() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateAdvMarketWatch() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- Update Multi-legdata -
        public void UpdateMultiLegData(List<string> _lstPositionTrackerToken)
        {
            try
            {
                // Unlike its siblings, this call passes TradeTigerTerminalObj without a null check
                // and relies on the callee's handling.
                TradeTigerConnector.GetDataForMultiLeg(ScreenContolVariables.TradeTigerTerminalObj, _lstPositionTrackerToken);
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMultiLegData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMultiLegData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- DepthPrmAndOldScripResponse_1L -
        public void DepthPrmAndOldScripResponse(MarketDepthVO target)
        {
            try
            {
                // "M" selects depth forwarding. Any other TL value ignores the response entirely.
                if (target.TL == "M")// Checks either Normal or Strategy MarketDepth
                {
                    if (MarketDepthWindows.ContainsKey(target.TkSymbol))
                    {
                        MarketDepthControl mktDepthControl = GetMarketDepthControlInstance(this, target._Exchange, target._Token, target.TkSymbol);
                        if (mktDepthControl != null)
                        {
                            Parser.UpdateDepth(mktDepthControl, target.Depth);
                        }
                    }
                    // Strategy depth windows are keyed by token here, but by TkSymbol in
                    // DepthPrmAndOldScrip.
                    if (OpenStrategyDepthDic.ContainsKey(target._Token))
                    {
                        // eg is a shared field, not a local. Its earlier value survives when
                        // TryGetValue fails, and TryGetValue sets it to null or default in that
                        // case, so the null check is what skips the update.
                        bool isSucessToken = DicStgyMarketDepthCollection.TryGetValue(target._Token, out eg);
                        if (eg != null)
                        {
                            Parser.UpdateDepth(eg, target.Depth);
                        }

                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("DepthPrmAndOldScripResponse() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);

            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("DepthPrmAndOldScripResponse() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }
        #endregion

        #region- DepthPrmAndOldScrip_Lms -
        #endregion

        #region- UpdatePcrData -
        public void UpdatePcrData(PCRUpdateData pcrUpdateData)
        {
            try
            {
                foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (item.Value.curEx + ":" + item.Value.Price_Token == pcrUpdateData.ExchangeToken)
                    {
                        // PCR is stored in GRP as a float on every chart whose "curEx:Price_Token"
                        // equals the exchange token.
                        item.Value.GRP = Convert.ToSingle(pcrUpdateData.PCR);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdatePcrData() : Error -" + ex.Message);
            }
        }

        #endregion

        #region- UpdateOiData -
        public void UpdateOiData(OIUpdateData oiUpdateData)
        {
            try
            {
                foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    // A null oiUpdateData makes this a no-op, though the chart collection is still
                    // walked.
                    if (oiUpdateData != null)
                    {
                        if (item.Value.curEx + ":" + item.Value.Price_Token == oiUpdateData.ExchangeToken)
                        {
                            item.Value.GetOIDataForDataForLiveUpdate(oiUpdateData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateOiData() : Error -" + ex.Message);
            }
        }

        #endregion


        #region- Ads_Singnal -
        public void AdvMarketWatchSingnal(hequeTypes _Response, object _oVal)
        {
            // Hash types other than Offline and Online are ignored.
            switch (_Response)
            {
                case hequeTypes.Offline:
                    if (ScreenContolVariables.objAdvMarketWatch != null)
                    {
                        ScreenContolVariables.objAdvMarketWatch.ucAdvanceMarketwatch.StopStreaming();
                    }
                    break;
                case hequeTypes.Online:
                    if (ScreenContolVariables.objAdvMarketWatch != null)
                    {
                        ScreenContolVariables.objAdvMarketWatch.ucAdvanceMarketwatch.StartStreaming();
                    }
                    break;
            }
        }
        #endregion 


        #region- UpdatePriceFeed_1L -
        public void UpdatePriceFeed(IVTickData _tick)
        {
            try
            {
                #region Market Watch

                // Each consumer below is guarded by its own null or flag check. A closed window
                // only skips its own update and does not block the rest of the fan-out.
                if (Global.Constants.marketWatch == true)
                {

                    if (TradeTigerTerminalObj != null && TradeTigerTerminalObj._CustomAdvMktWatch != null)
                    {
                        new PriceFeedHandler().GetPriceFeedObjectAndUpdate(TradeTigerTerminalObj, _tick);
                    }

                }
                #endregion
                #region Open Order
                if (ScreenContolVariables.objTradeTigerAllPendingOrders != null)
                {
                    // This open-order update reads
                    // TradeTigerTerminalObj.objTradeTigerAllPendingOrders.DicAdvPendingOrder. The
                    // "Order Book" block below passes TradeTigerTerminalObj.DicAdvPendingOrder, so
                    // the same tick is sent to UpdatePriceFeedObjectsOpenOrders twice with
                    // different dictionaries.
                    new PriceFeedHandler().UpdatePriceFeedObjectsOpenOrders(TradeTigerTerminalObj.objTradeTigerAllPendingOrders.DicAdvPendingOrder, _tick);
                }
                #endregion
                #region Market depth
                if (MarketDepthWindows.ContainsKey(_tick.ExToken))
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsMktDepth(MarketDepthWindows[_tick.ExToken], _tick);
                }
                #endregion
                #region Watch List
                // DicWatchList is read only under SyncRootDic, so the ContainsKey check and the
                // indexer see the same dictionary state while other threads change it.
                lock (this.SyncRootDic)
                {
                    if (DicWatchList != null && DicWatchList.Count > 0)
                    {
                        if (DicWatchList.ContainsKey(_tick.ExToken))
                        {
                            new PriceFeedHandler().UpdatePriceFeedObjectsWatchList(DicWatchList[_tick.ExToken], _tick);
                        }
                    }
                }
                #endregion
                #region Single Watch List
                // This dereferences ScreenContolVariables.TradeTigerTerminalObj without a null
                // check. If the terminal is null, the exception is caught and logged, and every
                // later consumer for this tick is skipped.
                if (ScreenContolVariables.TradeTigerTerminalObj._SingleWatchWindow != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsSingleWatchWindow(_tick);
                }
                #endregion

                #region- alert -
                // The alert and pending-alert-order updates are both gated on _MilestonAlert being
                // non-null.
                if (ScreenContolVariables.TradeTigerTerminalObj._MilestonAlert != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsSetAlert(ScreenContolVariables.TradeTigerTerminalObj.dicMilestoneAlert, _tick);
                }
                #endregion
                #region- PendingAlertOrders -

                if (ScreenContolVariables.TradeTigerTerminalObj._MilestonAlert != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsPendingOrders(_tick);
                }

                #endregion

                #region- Stgy Squre Off Feed -
                // Strategy square-off prices update only while BIsGetATPLFeedForStgy is true and
                // the strategy price window exists.
                if (Global.Constants.BIsGetATPLFeedForStgy == true)
                {
                    if (ScreenContolVariables.TradeTigerTerminalObj != null && ScreenContolVariables.TradeTigerTerminalObj.ObjUCStgyPriceWindow != null)
                    {
                        new PriceFeedHandler().UpdatePriceFeedObjectStgy(ScreenContolVariables.TradeTigerTerminalObj.ObjUCStgyPriceWindow, _tick);
                    }

                }
                #endregion
                #region- Position Book Market Price -
                // Position book prices update only while BIsATpUpdate is true, and only for
                // ExTokens already present in dicPosition.
                if (Global.Constants.BIsATpUpdate == true)
                {
                    if (TradeTigerConnector.dicPosition != null)
                    {
                        if (TradeTigerConnector.dicPosition.ContainsKey(_tick.ExToken))
                        {
                            new PriceFeedHandler().UpdatePriceFeedObjectPositionBook(TradeTigerConnector.dicPosition[_tick.ExToken], _tick);
                        }
                    }
                }
                #endregion Position Book
                #region- Order Book -
                if (ScreenContolVariables.objTradeTigerAllPendingOrders != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsOpenOrders(TradeTigerTerminalObj.DicAdvPendingOrder, _tick);
                }

                #endregion
                #region Show Stock Ticker
                if (TradeTigerTerminalObj != null && TradeTigerTerminalObj.ObjShowStockTicker != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectShowStockTicker(TradeTigerTerminalObj, _tick);
                }
                #endregion
                #region Index

                if (TradeTigerTerminalObj != null && TradeTigerTerminalObj.ObjUCIndi != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsUCIndi(TradeTigerTerminalObj.ObjUCIndi, _tick);
                }

                #endregion
                // For graph feed
                #region- 1 spider graph data -
                UpdateSpiderGraphData(_tick);
                #endregion
                #region TechnicalIndicator Data 
                // Every chart is walked on every tick, and one dispatcher callback is queued per
                // indicator. The work grows with charts times indicators, whichever scrip the tick
                // is for.
                foreach (KeyValuePair<String, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (
                        item.Value != null && item.Value.m_technicalIndicatorCollection != null
                        && item.Value.m_technicalIndicatorCollection.Count > 0
                        )
                    {
                        foreach (TechnicalIndicatorView technicalIndicator in item.Value.m_technicalIndicatorCollection)
                        {
                            {
                                // Each indicator gets its own queued callback on the WPF
                                // dispatcher, so the recalculation runs later on the UI thread,
                                // after this method has returned. Exceptions thrown inside the
                                // callback are therefore not caught by the surrounding try block.
                                // The captured item and _tick are read when the callback runs.
                                Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                                {
                                    int filterScriptCount = 0;

                                    if (item.Value != null && item.Value.GraphPanel != null && item.Value.GraphPanel.dc_RTDataPanel != null)
                                    {
                                        // new bool() is false, so the flag starts cleared for
                                        // every indicator pass. It is set to true only when a
                                        // script or LineAddIndi line on this chart matches the
                                        // tick. A true value stops the plain graph-token check
                                        // below from recalculating the same indicator twice.
                                        item.Value.ScriptesCustomIndicator = new bool();
                                        foreach (ChartingBuilder.MachineTrans.DataInterface.IDataLine chartLine in item.Value.GraphPanel.dc_RTDataPanel.AllDataLines)
                                        {
                                            if (chartLine is ChartingBuilder.RtData.ChartingDataLines)
                                            {
                                                // BasketIndex lines also pass this check, but the
                                                // next line casts every match to TechIndiScript. A
                                                // BasketIndex that is not a TechIndiScript throws
                                                // InvalidCastException inside the dispatcher
                                                // callback.
                                                if (chartLine.DataLine is DataServices.TechIndiScript || chartLine.DataLine is DataServices.BasketIndex)
                                                {
                                                    filterScriptCount = filterScriptCount + 1;

                                                    ChartingBuilder.RtData.ChartingDataLines chartTechLine = ((ChartingBuilder.RtData.ChartingDataLines)chartLine);
                                                    TechIndiScript techIndiInd = (TechIndiScript)chartTechLine.DataLine;
                                                    if (techIndiInd != null)
                                                    {

                                                        // Script lines are matched by building
                                                        // "exchange:token" from their parts. This is the
                                                        // same shape as _tick.ExToken and as the curEx + ":"
                                                        // + Price_Token keys used elsewhere in this class.
                                                        if (_tick.ExToken == techIndiInd.ExchangeCode + ":" + techIndiInd.Token)
                                                        {
                                                            item.Value.ScriptesCustomIndicator = true;

                                                            if (technicalIndicator is RelativeStrengthIndexData)
                                                            {

                                                                RelativeStrengthIndexData rsiData = (RelativeStrengthIndexData)technicalIndicator;
                                                                float Price;

                                                                // RSI gets the live price only when the script's
                                                                // token equals the chart's own GraphToken. For any
                                                                // other scrip the price passed is 0 and the tick's
                                                                // ExToken is still supplied. Changing this alters
                                                                // what CalculateAvgRSI receives for secondary
                                                                // scrips.
                                                                if (techIndiInd.Token == item.Value.GraphToken)
                                                                    Price = (float)Convert.ToDouble(_tick.LTP);
                                                                else
                                                                    Price = 0;
                                                                // CalculateAvgRSI must run before CalculateRsiValue,
                                                                // because the value step reads the averages updated
                                                                // from this price.
                                                                rsiData.CalculateAvgRSI(Price, _tick.ExToken);
                                                                rsiData.CalculateRsiValue();
                                                            }
                                                            else
                                                            {
                                                                technicalIndicator.Calculate();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // LineAddIndi lines are scanned only when no script or
                                        // basket line matched. So a chart whose TechIndiScript
                                        // already consumed this tick does not also recalculate
                                        // through a LineAddIndi line.
                                        if (item.Value.ScriptesCustomIndicator == false)
                                        {
                                            foreach (ChartingBuilder.MachineTrans.DataInterface.IDataLine chartLine in item.Value.GraphPanel.dc_RTDataPanel.AllDataLines)
                                            {
                                                if (chartLine is ChartingBuilder.RtData.ChartingDataLines)
                                                {
                                                    if (chartLine.DataLine is DataServices.LineAddIndi)
                                                    {
                                                        filterScriptCount = filterScriptCount + 1;

                                                        ChartingBuilder.RtData.ChartingDataLines chartTechLine = ((ChartingBuilder.RtData.ChartingDataLines)chartLine);
                                                        LineAddIndi techIndiInd = (LineAddIndi)chartTechLine.DataLine;
                                                        if (techIndiInd != null)
                                                        {
                                                            // Unlike script lines, LineAddIndi.Token is compared
                                                            // directly against the whole ExToken, so it is
                                                            // expected to already hold the "exchange:token"
                                                            // form.
                                                            if (_tick.ExToken == techIndiInd.Token)
                                                            {
                                                                item.Value.ScriptesCustomIndicator = true;

                                                                if (technicalIndicator is RelativeStrengthIndexData)
                                                                {

                                                                    RelativeStrengthIndexData rsiData = (RelativeStrengthIndexData)technicalIndicator;
                                                                    float Price;

                                                                    if (techIndiInd.Token == item.Value.GraphToken)
                                                                        Price = (float)Convert.ToDouble(_tick.LTP);
                                                                    else
                                                                        Price = 0;
                                                                    rsiData.CalculateAvgRSI(Price, _tick.ExToken);
                                                                    rsiData.CalculateRsiValue();
                                                                }
                                                                else
                                                                {
                                                                    technicalIndicator.Calculate();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // This is the fallback when no custom line matched. The
                                    // indicator is recalculated only for ticks of the chart's own
                                    // GraphToken, using the full LTP.
                                    if (item.Value.ScriptesCustomIndicator == false)
                                    {

                                        if (_tick.ExToken == item.Value.GraphToken)
                                        {

                                            if (technicalIndicator is RelativeStrengthIndexData)
                                            {

                                                RelativeStrengthIndexData rsiData = (RelativeStrengthIndexData)technicalIndicator;
                                                float Price;

                                                Price = (float)Convert.ToDouble(_tick.LTP);
                                                rsiData.CalculateAvgRSI(Price, _tick.ExToken);
                                                rsiData.CalculateRsiValue();
                                            }
                                            else
                                            {
                                                technicalIndicator.Calculate();
                                            }
                                        }
                                    }

                                    // ZeroLagIndicator is recalculated on every tick for every
                                    // chart, matched or not. This may add a second Calculate call
                                    // on top of one made above. The match is by type name string,
                                    // so renaming the class silently stops this.
                                    if (technicalIndicator.GetType().Name == "ZeroLagIndicator")
                                    {
                                        ((ZeroLagIndicator)technicalIndicator).Calculate();
                                    }
                                }));
                            }
                        }
                    }
                    // For graph feed
                    #region- 1 spider graph data -
                    UpdateSpiderGraphData(_tick);
                    #endregion
                }
                #endregion
            }
            catch (Exception e)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdatePriceFeed" + e.Message);
            }
        }
        #endregion
        #region Mutual Funds Data

        #region- UpdateMFMarketWatchFeedData -
        /// <summary>
        /// These mutual-fund and OHLCV forwarders have no try/catch, so exceptions from the
        /// connector propagate to the feed caller.
        /// </summary>
        public void UpdateMFMarketWatchFeedData(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            if (ScreenContolVariables.TradeTigerTerminalObj != null)
            {
                TradeTigerConnector.UpdateMFMarketWatchDisplay(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
            }
        }
        #endregion

        #region- UpdateMFAdvMarketWatch -
        public void UpdateMFAdvMarketWatch(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            if (ScreenContolVariables.TradeTigerTerminalObj != null)
            {
                TradeTigerConnector.UpdateMFActiveCustomAdvMarketWatch(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
            }
        }
        #endregion

        #region- UpdateOHLCVData -
        public void UpdateOHLCVData(string[] strArr)
        {
            if (ScreenContolVariables.TradeTigerTerminalObj != null)
            {
                TradeTigerConnector.UpdateOHLCVData(ScreenContolVariables.TradeTigerTerminalObj, strArr);
            }
        }
        #endregion

        #endregion
    }
}
