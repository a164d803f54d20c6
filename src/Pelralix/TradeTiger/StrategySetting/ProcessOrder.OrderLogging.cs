/*
 * Turns order, trade, order-response and RMS-response objects into single text lines for the info
 * log, each led by the strategy the record belongs to. Every method first resolves a strategy ID
 * through the class's shared lookup maps, then appends fixed "Label : value," pairs in a set order
 * and hands the finished string to LogInfo. The route to the strategy ID differs by method: some
 * key the strategy map directly with a field of the record, while others first map a TT-side ID to
 * an internal ID and then to a user ID. Each method catches every exception and passes it to
 * Logger.LogException, so a failed lookup or append drops that one line instead of reaching the
 * caller.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class ProcessOrder
    {
        #region "EMail Log"
        /// <summary>
        /// Writes one line for a two-leg order. The strategy map is keyed by intTargetOrderID
        /// itself, with no translation through the ID maps the other methods use, so the order has
        /// to be registered there under that value for anything to be logged.
        /// </summary>
        public void Log2LOrder(Order2Leg objOrder)
        {
            try
            {
                #region "Build Body"
                StringBuilder sbMsg = new StringBuilder();

                // Resolved before any text is built, so if this lookup throws, the catch block
                // runs and nothing is written to the info log for this order.
                Int64 lngStrategyID = StgyProcess.StgyRef.dicUserIDvs2LStgyId[objOrder.intTargetOrderID];

                // Every pair ends with a comma, the last one too: a strategy 7 and target order 42
                // start the line as "StrategyID : 7,OrderID : 42," and it ends with "ErrorCode : "
                // followed by the value and a comma. Double fields such as the rates and prices go
                // through StringBuilder.Append, which formats them with the current culture's
                // number format.
                sbMsg.Append("StrategyID : ").Append(lngStrategyID.ToString()).Append(",")
                         .Append("OrderID : ").Append(objOrder.intTargetOrderID).Append(",")
                         .Append("ExchangeOrderId : ").Append(objOrder.intExchOrderID).Append(",")
                         .Append("SheruOrderID : ").Append(objOrder.intSheruOrderID).Append(",")
                         .Append("ScripCode1 : ").Append(objOrder.intScrip1Code).Append(",")
                         .Append("HedgeScripCode : ").Append(objOrder.intScrip2Code).Append(",")
                         .Append("TotalQty : ").Append(objOrder.intSheruTotQty).Append(",")
                         .Append("TotalHedgeQty : ").Append(objOrder.intSheruHedgeQty).Append(",")
                         .Append("PendingQty : ").Append(objOrder.intPendingQty).Append(",")
                         .Append("PendingHedge : ").Append(objOrder.intPendingHedgeQty).Append(",")
                         .Append("BuySell : ").Append(objOrder.strBuySell).Append(",")
                         .Append("BuySellHedge : ").Append(objOrder.intBuySellHedge).Append(",")
                         .Append("Buy/SellRate : ").Append(objOrder.dblBuySellRate).Append(",")
                         .Append("HedgeRate : ").Append(objOrder.dblHedgeRate).Append(",")
                         .Append("RateFirstLeg : ").Append(objOrder.dblLeg1Rate).Append(",")
                         .Append("ScripExchAdd : ").Append(objOrder.strScrip1ExchAdd).Append(",")
                         .Append("IsMarket : ").Append(objOrder.condMarket).Append(",")
                         .Append("BookProfit : ").Append(objOrder.dblBookProft).Append(",")
                         .Append("StopLoss : ").Append(objOrder.dblStopLoss).Append(",")
                         .Append("IsSpread : ").Append(objOrder.condSpread).Append(",")
                         .Append("SpreadPrice : ").Append(objOrder.dblSpreadPrice).Append(",")
                         .Append("IsIoc : ").Append(objOrder.condIOC).Append(",")
                         .Append("RejectionQty : ").Append(objOrder.dblRejectionQty).Append(",")
                         .Append("OrderStatus : ").Append(objOrder.intOrderStatus).Append(",")
                         .Append("LogInOut : ").Append(objOrder.bLogInOut).Append(",")
                         .Append("TradedQty : ").Append(objOrder.intTradedQty).Append(",")
                         .Append("Price : ").Append(objOrder.dblPrice).Append(",")
                         .Append("EnteredSqrOffQty : ").Append(objOrder.intEnteredSqOffQty).Append(",")
                         .Append("EnteredSqrOffQty2L : ").Append(objOrder.intEnteredSqOffQty2L).Append(",")
                         .Append("SqrOffPrice : ").Append(objOrder.dblSqOffPrice).Append(",")
                         .Append("BrkCode : ").Append(objOrder.intBrkCode).Append(",")
                         .Append("AvgPrice : ").Append(objOrder.dblAvgPrice).Append(",")
                         .Append("AvgHedgePrice : ").Append(objOrder.dblAvgHedgePrice).Append(",")
                         .Append("ExchType : ").Append(objOrder.intExchType).Append(",")
                         .Append("Scrip1Series : ").Append(objOrder.strScrip1Series).Append(",")
                         .Append("Scrip2Series : ").Append(objOrder.strScrip2Series).Append(",")
                         .Append("TradedHedgeQty : ").Append(objOrder.intTradedHedgeQty).Append(",")
                         .Append("TargetPrice : ").Append(objOrder.dblTargetPrice).Append(",")
                         .Append("TrailingStopLoss : ").Append(objOrder.dblTrailingStopLoss).Append(",")
                         .Append("IsTrailing : ").Append(objOrder.condTrailing).Append(",")
                         .Append("IsSqrOff : ").Append(objOrder.condSqOff).Append(",")
                         .Append("SqrOffQty : ").Append(objOrder.intSqOffQty).Append(",")
                         .Append("SqrOffQty2L : ").Append(objOrder.intSqOffQty2L).Append(",")
                         .Append("Leg : ").Append(objOrder.intLegNo).Append(",")
                         .Append("Scrip1PendingQty : ").Append(objOrder.intScript1PendingQty).Append(",")
                         .Append("Scrip2PendingQty : ").Append(objOrder.intScript2PendingQty).Append(",")
                         .Append("ErrorCode : ").Append(objOrder.ErrorCode).Append(",");


                #endregion

                // LogInfo receives one comma-separated line per call.
                LogInfo(sbMsg.ToString());
            }
            catch (Exception ex)
            {
                // Reports the exception under the logger's shared source, tagged with the text of
                // the current method's reflection info so the failing logging method can be told
                // apart; the exception is not rethrown.
                Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }

        }
        /// <summary>
        /// Writes one line for a trade report. Unlike Log2LOrder, it reaches the strategy in three
        /// steps: TT ID to internal ID, internal ID to user ID, then user ID to strategy ID.
        /// </summary>
        public void Log1LTTTrade(Pelralix.TradeTiger.Global.OrderTrade objTrade)
        {
            try
            {
                #region "Build Body"
                StringBuilder strBodyBuilder = new StringBuilder();

                // The 1-leg map is checked first, and the 2L map is used only when the 1-leg map
                // lacks TTSheruID. The 2L map is indexed without a check, so an ID absent from
                // both maps is left to that indexer, and any exception it raises ends in the catch
                // block. An ID present in both maps resolves through the 1-leg map.
                Int32 intSheruID = dicTTSheruIdvsSheruID1Leg.ContainsKey(objTrade.TTSheruID)
                    ? dicTTSheruIdvsSheruID1Leg[objTrade.TTSheruID]
                    : dicTTSheruIDvsSheruID2L[objTrade.TTSheruID];
                // The resolved internal ID goes through dicSheruIDvsUserID, and that result then
                // keys the strategy map, so all three maps must hold matching entries for the line
                // to be written.
                Int64 lngStrategyID = StgyProcess.StgyRef.dicUserIDvs2LStgyId[dicSheruIDvsUserID[intSheruID]];

                // Eleven fields are written, the resolved strategy first; SheruOrdID here is the
                // raw TTSheruID from the trade, not the internal ID found above.
                strBodyBuilder.Append("StrategyID : ").Append(lngStrategyID.ToString()).Append(",")
                         .Append("OrderId : ").Append(objTrade.intOrderID).Append(",")
                         .Append("SheruOrdID : ").Append(objTrade.TTSheruID).Append(",")
                         .Append("TargetOrderId : ").Append(objTrade.lngTargetOrderID).Append(",")
                         .Append("TradeQty : ").Append(objTrade.intTradeQty).Append(",")
                         .Append("BuySell : ").Append(objTrade.strBuySell).Append(",")
                         .Append("AvgPrice : ").Append(objTrade.dblAvgPrice).Append(",")
                         .Append("TradePrice : ").Append(objTrade.dblTradePrice).Append(",")
                         .Append("Scrip1Code : ").Append(objTrade.intScrip1Code).Append(",")
                         .Append("Scrip2Code : ").Append(objTrade.intScrip2Code).Append(",")
                         .Append("ExchType : ").Append(objTrade.intExchType).Append(",");
                #endregion

                // Reached only when every lookup and append above succeeded.
                LogInfo(strBodyBuilder.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }

        }

        /// <summary>
        /// Writes one line for a one-leg order response, resolving the strategy the same way as
        /// Log1LTTTrade but starting from TTSheruId.
        /// </summary>
        public void LogOrderResp1Leg(Pelralix.TradeTiger.Global.OrderResp1Leg objOrdResp)
        {
            try
            {
                #region "Build Body"
                StringBuilder strBodyBuilder = new StringBuilder();

                // Same fallback as in Log1LTTTrade: the 1-leg map if it holds the key, otherwise
                // the 2L map indexed without a check.
                Int32 intSheruID = dicTTSheruIdvsSheruID1Leg.ContainsKey(objOrdResp.TTSheruId)
                    ? dicTTSheruIdvsSheruID1Leg[objOrdResp.TTSheruId]
                    : dicTTSheruIDvsSheruID2L[objOrdResp.TTSheruId];
                // Internal ID to user ID, then user ID to strategy ID; a gap in either map sends
                // control to the catch block before any text reaches LogInfo.
                Int64 lngStrategyID = StgyProcess.StgyRef.dicUserIDvs2LStgyId[dicSheruIDvsUserID[intSheruID]];

                // The resolved strategy leads, followed by the TT, internal and exchange order
                // IDs, then quantities, status, timing values and the error text taken straight
                // from the response object.
                strBodyBuilder.Append("StrategyID : ").Append(lngStrategyID.ToString()).Append(",")
                        .Append("TTOrdID : ").Append(objOrdResp.intTTOrderID).Append(",")
                        .Append("SheruOrdID : ").Append(objOrdResp.TTSheruId).Append(",")
                        .Append("ExchOrdID :").Append(objOrdResp.intExchOrderID).Append(",")
                        .Append("RespType : ").Append(objOrdResp.intRespType).Append(",")
                        .Append("ModifyQty : ").Append(objOrdResp.intModifyQty).Append(",")
                        .Append("PendingQty :").Append(objOrdResp.intPendingQty).Append(",")
                        .Append("TradeQty :").Append(objOrdResp.intTradeQty).Append(",")
                        .Append("ErrorCode :").Append(objOrdResp.intErrorCode).Append(",")
                        .Append("OrderStatus :").Append(objOrdResp.intOrderStatus).Append(",")
                        .Append("PendingQty :").Append(objOrdResp.intPendingQty).Append(",")
                        .Append("TradeQty :").Append(objOrdResp.intTradeQty).Append(",")
                        .Append("TimeHitExchange :").Append(objOrdResp.intTimeHitExchange).Append(",")
                        .Append("ErrorMSG :").Append(objOrdResp.strErrorMsg).Append(",")
                        .Append("ExchFillPrice :").Append(objOrdResp.dblExchFillPrice).Append(",")
                        .Append("TimeExchFill :").Append(objOrdResp.intTimeExchFill).Append(",")
                        .Append("TimePlaceOrd :").Append(objOrdResp.intTimePlaceOrd).Append(",")
                        .Append("LastActivityRef :").Append(objOrdResp.strActivityRef).Append(",")
                        .Append("LogInOut :").Append(objOrdResp.bLogInOut).Append(",");
                #endregion
                // One response object yields one info line per call.
                LogInfo(strBodyBuilder.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }
        }
        /// <summary>
        /// Writes one line for an RMS response to a one-leg order. Here intOrderID itself keys
        /// dicSheruIDvsUserID, skipping the TT-to-internal translation, so that value has to
        /// already be an internal ID held in that map.
        /// </summary>
        public void LogOrderRMSResp1Leg(Global.OrderRMSResp1Leg objOrder)
        {
            try
            {
                #region "Build Body"
                StringBuilder strBodyBuilder = new StringBuilder();

                // Two steps only: order ID to user ID, then user ID to strategy ID.
                Int64 lngStrategyID = StgyProcess.StgyRef.dicUserIDvs2LStgyId[dicSheruIDvsUserID[objOrder.intOrderID]];

                // intTTOrderID and intSheruOrderID are written alongside intOrderID, so the log
                // line ties the RMS result to both the TT side and the internal side of the order.
                strBodyBuilder.Append("StrategyID : ").Append(lngStrategyID.ToString()).Append(",")
                          .Append("OrderID :").Append(objOrder.intOrderID).Append(",")
                          .Append("Status :").Append(objOrder.intStatus).Append(",")
                          .Append("Message :").Append(objOrder.strMessage).Append(",")
                          .Append("TTOrderId :").Append(objOrder.intTTOrderID).Append(",")
                          .Append("SheruOrderId: ").Append(objOrder.intSheruOrderID).Append(",");
                #endregion
                // Skipped entirely when either lookup above threw.
                LogInfo(strBodyBuilder.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }
        }
        /// <summary>
        /// Writes one line for a two-leg order response and, unlike the other four methods, is
        /// private. The strategy map is keyed directly by intTTOrderID, whereas Log2LOrder keys it
        /// by intTargetOrderID; lngTargetOrderID is only written here, never used for the lookup.
        /// </summary>
        private void LogOrderResp2Leg(Global.OrderResp2Leg objOrder)
        {
            try
            {
                #region "Build Body"
                StringBuilder strBodyBuilder = new StringBuilder();

                // A missing intTTOrderID entry ends the method in the catch block before any text
                // is built.
                Int64 lngStrategyID = StgyProcess.StgyRef.dicUserIDvs2LStgyId[objOrder.intTTOrderID];

                // Field order differs from Log2LOrder's, so lines for the same two-leg order from
                // the two methods do not line up position by position. strTTSheruOrderID and
                // intSheruOrderID are both written, and LogInOut appears twice, first from
                // bLogInOut and at the end from intLogInOut.
                strBodyBuilder.Append("StrategyID : ").Append(lngStrategyID.ToString()).Append(",")
                        .Append("TTOrdID  :  ").Append(objOrder.intTTOrderID).Append(",")
                        .Append("OrderStatus  :  ").Append(objOrder.intOrderStatus).Append(",")
                        .Append("TargetOrderId : ").Append(objOrder.lngTargetOrderID).Append(",")
                        .Append("RespType  :  ").Append(objOrder.strRespType).Append(",")
                        .Append("SheruOrdID : ").Append(objOrder.strTTSheruOrderID).Append(",")
                        .Append("SheruOrderID : ").Append(objOrder.intSheruOrderID).Append(",")
                        .Append("ScripCode1 : ").Append(objOrder.intScrip1Code).Append(",")
                        .Append("HedgeScripCode : ").Append(objOrder.intScrip2Code).Append(",")
                        .Append("TotalQty : ").Append(objOrder.intSheruTotQty).Append(",")
                        .Append("TotalHedgeQty : ").Append(objOrder.intSheruHedgeQty).Append(",")
                        .Append("PendingHedge : ").Append(objOrder.intPendingHedgeQty).Append(",")
                        .Append("PendingQty : ").Append(objOrder.intPendingQty).Append(",")
                        .Append("BuySell : ").Append(objOrder.strBuySell).Append(",")
                        .Append("BuySellHedge : ").Append(objOrder.intBuySellHedge).Append(",")
                        .Append("Buy/SellRate : ").Append(objOrder.dblBuySellRate).Append(",")
                        .Append("HedgeRate : ").Append(objOrder.dblHedgeRate).Append(",")
                        .Append("RateFirstLeg : ").Append(objOrder.dblLeg1Rate).Append(",")
                        .Append("ScripExchAdd : ").Append(objOrder.strScrip1ExchAdd).Append(",")
                        .Append("IsMarket : ").Append(objOrder.condMarket).Append(",")
                        .Append("BookProfit : ").Append(objOrder.dblBookProft).Append(",")
                        .Append("IsSpread : ").Append(objOrder.condSpread).Append(",")
                        .Append("StopLoss : ").Append(objOrder.dblStopLoss).Append(",")
                        .Append("SpreadPrice : ").Append(objOrder.dblSpreadPrice).Append(",")
                        .Append("IsIoc : ").Append(objOrder.condIOC).Append(",")
                        .Append("RejectionQty : ").Append(objOrder.dblRejectionQty).Append(",")
                        .Append("LogInOut : ").Append(objOrder.bLogInOut).Append(",")
                        .Append("Scrip1TradeQty  :  ").Append(objOrder.intScript1TradeQty).Append(",")
                        .Append("TradedQty : ").Append(objOrder.intTradedQty).Append(",")
                        .Append("Price : ").Append(objOrder.dblPrice).Append(",")
                        .Append("EnteredSqrOffQty : ").Append(objOrder.intEnteredSqOffQty).Append(",")
                        .Append("Scrip2TradeQty  :  ").Append(objOrder.intScript2TradeQty).Append(",")
                        .Append("EnteredSqrOffQty2L : ").Append(objOrder.intEnteredSqOffQty2L).Append(",")
                        .Append("SqrOffPrice : ").Append(objOrder.dblSqOffPrice).Append(",")
                        .Append("BrkCode : ").Append(objOrder.intBrkCode).Append(",")
                        .Append("AvgHedgePrice : ").Append(objOrder.dblAvgHedgePrice).Append(",")
                        .Append("ErrorMsg  :  ").Append(objOrder.strErrorMsg).Append(",")
                        .Append("TradedHedgeQty : ").Append(objOrder.intTradedHedgeQty).Append(",")
                        .Append("TargetPrice : ").Append(objOrder.dblTargetPrice).Append(",")
                        .Append("TrailingStopLoss : ").Append(objOrder.dblTrailingStopLoss).Append(",")
                        .Append("IsTrailing : ").Append(objOrder.condTrailing).Append(",")
                        .Append("IsSqrOff : ").Append(objOrder.condSqOff).Append(",")
                        .Append("Leg : ").Append(objOrder.intLegNo).Append(",")
                        .Append("SqrOffQty : ").Append(objOrder.intSqOffQty).Append(",")
                        .Append("SqrOffQty2L : ").Append(objOrder.intSqOffQty2L).Append(",")
                        .Append("ErrorCode : ").Append(objOrder.ErrorCode).Append(",")
                        .Append("LogInOut :").Append(objOrder.intLogInOut).Append(",");
                #endregion
                // Handed to LogInfo as one comma-separated string, like the other four methods.
                LogInfo(strBodyBuilder.ToString());
            }
            catch (Exception ex)
            {
                // Same reporting path as the other methods; the caller receives no sign that the
                // line was dropped.
                Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }

        }


        #endregion

    }
}
