/*
 * Turns string-array messages into trade or order-response objects, wraps each in a CObject tagged
 * with its type, and puts it on OrderRespQueue; ResponseOrder takes items off that queue and
 * passes each to ProcessOrderResp, ProcessTradeAll or ProcessRMSResp according to its tag. Each
 * handler finds the matching OrderFormat through a chain of dictionaries, updates it, copies its
 * fields into the matching row of dt, and then queues the row's sheru id on UpdateOrdRespQueue.
 * Trades are matched only through dicExchgIDvsTTSheruID, and only ProcessOrderResp fills that map.
 * A trade is therefore applied only if an accepted response for the same exchange order number was
 * processed earlier.
 */
using System;
using System.Data;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList : IDisposable
    {
        /// <summary>
        /// Builds an OrderTrade from fixed positions in inData: token 13, quantity 16, side 19,
        /// price 23, trade id 24, average price 25 and exchange order number 21. It then queues the
        /// trade for ResponseOrder. A short array or a non-numeric quantity throws here; the catch
        /// publishes the error and nothing is queued.
        /// </summary>
        public static void SendBBExchTradeFOExcel(string[] inData)
        {
            try
            {
                OrderTrade orderTrade = ObjectCreator.NewOrderTrade();

                orderTrade.ActivityID = 9;
                orderTrade.Token = inData[13];
                orderTrade.Qty = Convert.ToInt32(inData[16]);
                // Only the exact strings "BUY" and "Buy" give OrderType 1. Any other value,
                // including "buy" or "SELL", gives 2.
                if (!(inData[19].Equals("BUY") || inData[19].Equals("Buy")))
                {
                    orderTrade.OrderType = 2;
                }
                else
                {
                    orderTrade.OrderType = 1;
                }

                orderTrade.Price = inData[23].ToNumInt();
                orderTrade.AvgPrice = inData[25].ToNumInt();
                orderTrade.TradeID = inData[24].ToNumInt();
                orderTrade.ExchangeOrderNumber = inData[21].ToNumInt();


                // The envelope's type tag decides which handler ResponseOrder calls, so it must
                // match the payload set next to it.
                CObject trade = (CObject)ObjectCreator.CreateObject();
                trade.type = Constants.objecttype.Trade;
                trade.Trade = orderTrade;
                OrderReponse(trade);
            }
            catch (Exception Ex)
            {
                // The method is static, so there is no instance to report and null is passed as
                // the sender.
                GeneralEvents.PublishExceptionDetails(GeneralEvents.Reference,
                  null,"Exception Occured:"+ Ex.Message +" StackTrace : "+ Ex.StackTrace);
            }
        }
        /// <summary>
        /// Builds a single-leg order response from inData and sets OrderStatus from the caller.
        /// Unlike the trade message, this one reads price from position 19 and the client order
        /// number from position 9. RejectionReason is always set to an empty string here.
        /// </summary>
        public static void SendBBExchConfirmationFOExcel(string[] inData, int OrderStatus)
        {
            
            try
            {
                OrderResp1Leg ordresp = ObjectCreator.NewOrderResp1Leg();
                ordresp.Token = inData[13];
                // When OrderStatus is 3, quantity is not read from inData. Qty keeps whatever
                // value NewOrderResp1Leg gave it.
                if (OrderStatus != 3)
                {
                    ordresp.Qty = Convert.ToInt32(inData[16]);
                }
                ordresp.OrderNumber = (inData[9]);
                // Convert.ToInt64 throws on a non-numeric value. That skips the enqueue, and the
                // catch below reports the error.
                ordresp.ExchangeOrderNumber = Convert.ToInt64(inData[21]);
                ordresp.Price = inData[19].ToNumInt();
                ordresp.AvgPrice = inData[25].ToNumInt();
                ordresp.RefNo = inData[15];
                ordresp.RejectionReason = "";
                ordresp.Status = OrderStatus;
                CObject ccp = (CObject)ObjectCreator.CreateObject();
                ccp.type = Constants.objecttype.Order;
                ccp.Order = ordresp;
                OrderReponse(ccp);
            }
            catch (Exception Ex)
            {
                GeneralEvents.PublishExceptionDetails(GeneralEvents.Reference,
                  null, "Exception Occured:" + Ex.Message + " StackTrace : " + Ex.StackTrace);
            }
        }




        /// <summary>
        /// Every producer in this file goes through this single point. Handling happens later on
        /// the ResponseOrder loop, not on the caller's thread.
        /// </summary>
        public static void OrderReponse(CObject Order)
        {
            OrderRespQueue.Enqueue(Order);
        }

        /// <summary>
        /// Consumer loop with no exit condition, so whichever thread calls it never returns. Items
        /// are handled one at a time in queue order. An exception from one item is published and
        /// the loop moves on to the next item.
        /// </summary>
        public void ResponseOrder()
        {
            CObject Order;

            while (true)
            {
                try
                {
                    Order = OrderRespQueue.Dequeue();
                    // A tag other than Order, Trade or RMSconf matches no case, and that item is
                    // dropped without notice.
                    switch (Order.type)
                    {
                        case Constants.objecttype.Order:
                            ProcessOrderResp(Order.Order);
                            break;
                        case Constants.objecttype.Trade:
                            ProcessTradeAll(Order.Trade);
                            break;
                        case Constants.objecttype.RMSconf:
                            ProcessRMSResp(Order.RMSConf);
                            break;

                    }
                }
                catch (Exception Ex)
                {
                    GeneralEvents.PublishExceptionDetails(GeneralEvents.Reference, this, Ex.Message + " StackTrace : " + Ex.StackTrace);
                }
            }
        }


        /// <summary>
        /// Maps the response's TTSheruID to the internal sheru id through dicTTSheruIDvsSheruID2L.
        /// It then looks up the OrderFormat by that id as a string. If either lookup misses,
        /// nothing changes and nothing is queued.
        /// </summary>
        public void ProcessOrderResp(OrderResp1Leg ExchangeOrderResp)
        {

            try
            {
                if (dicTTSheruIDvsSheruID2L.ContainsKey(ExchangeOrderResp.TTSheruID))
                {
                    int sheruid = dicTTSheruIDvsSheruID2L[ExchangeOrderResp.TTSheruID.ToString()];
                    if (dicExcelSheruidvsOrderFormat.ContainsKey(sheruid.ToString()))
                    {
                        OrderFormat iOrder = dicExcelSheruidvsOrderFormat[sheruid.ToString()];
                        // A non-zero exchange order number marks the order NEW and records which
                        // TTSheruID it belongs to, so later trades can be routed back. Zero takes
                        // the rejection reason as the status. For a response built by
                        // SendBBExchConfirmationFOExcel, that reason is the empty string.
                        if (ExchangeOrderResp.ExchangeOrderNumber != 0)
                        {
                            iOrder.OrderStatus = "NEW";
                            // If the number is already present, the older mapping is overwritten,
                            // so the latest response for a given exchange order number wins.
                            if (!dicExchgIDvsTTSheruID.ContainsKey(Convert.ToInt64(ExchangeOrderResp.ExchangeOrderNumber)))
                                dicExchgIDvsTTSheruID.Add(Convert.ToInt64(ExchangeOrderResp.ExchangeOrderNumber), ExchangeOrderResp.TTSheruID);
                            else
                                dicExchgIDvsTTSheruID[Convert.ToInt64(ExchangeOrderResp.ExchangeOrderNumber)] = ExchangeOrderResp.TTSheruID;
                        }
                        else
                        {
                            iOrder.OrderStatus = ExchangeOrderResp.RejectionReason;
                        }
                        // Finds the grid row by a Sheruid filter string and writes into the first
                        // match. If no row matches, indexing Drow[0] throws and the catch
                        // publishes it. The fields set on iOrder above stay changed.
                        DataRow[] Drow = dt.Select("Sheruid='" + dicTTSheruIDvsSheruID2L[ExchangeOrderResp.TTSheruID] + "'");
                        Drow[0]["CurrentPrice"] = iOrder.LTP;
                        Drow[0]["PriceChange"] = iOrder.PriceChange;
                        Drow[0]["PercChange"] = iOrder.PercChange;
                        Drow[0]["OrderLTP"] = iOrder.OrderLTP;
                        Drow[0]["OrderStatus"] = iOrder.OrderStatus;
                        Drow[0]["Pending"] = iOrder.Pending;
                        Drow[0]["Completed"] = iOrder.Completed;
                        Drow[0]["AvgTradePrice"] = iOrder.AvgTradePrice;
                        Drow[0]["OrderRate"] = iOrder.OrderRate;
                        Drow[0]["NetRate"] = iOrder.NetRate;
                        Drow[0]["Scrip_Code"] = iOrder.ScripCode;
                        Drow[0]["ExchangeOrderNumber"] = iOrder.ExchangeOrderNumber;
                        Drow[0]["OrderType"] = iOrder.OrderType;
                        Drow[0]["Qty"] = iOrder.Qty;
                        Drow[0]["StartPrice"] = iOrder.StartPrice;
                        Drow[0]["TriggerPrice"] = iOrder.TriggerPrice.ToString();
                        // Open interest is shown divided by 100; for example, 12345 becomes
                        // "123.45".
                        Drow[0]["OpenInterest"] = (iOrder.OpenInterest / 100d).ToString();
                        // The sheru id is queued only after the row is updated, so whatever reads
                        // UpdateOrdRespQueue sees the new values.
                        UpdateOrdRespQueue.Enqueue(sheruid.ToString());
                    }
                }

            }
            catch (Exception Ex)
            {
                GeneralEvents.PublishExceptionDetails(GeneralEvents.Reference, this, Ex.Message + " StackTrace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a risk-check reply. Unlike the other handlers, it looks up the OrderFormat
        /// directly by TTSheruID, with no id mapping in between.
        /// </summary>
        public void ProcessRMSResp(OrderRMSResp1Leg orderRMSResp1Leg)
        {

            try
            {
                if (dicExcelSheruidvsOrderFormat.ContainsKey(orderRMSResp1Leg.TTSheruID.ToString()))
                {
                    OrderFormat iOrder = dicExcelSheruidvsOrderFormat[orderRMSResp1Leg.TTSheruID.ToString()];
                    // When the status contains '=', the text after the first '=' is stored as the
                    // id. For "X=15" that is "15", and the status becomes the whole "X=15". For
                    // "X=" the text after '=' is empty, so the status becomes NEW. For "a=b=c"
                    // only "b" is used.
                    if (orderRMSResp1Leg.SheruIDStatus.Contains('='))
                    {
                        dicExcelidVsTTSheruid[orderRMSResp1Leg.TTSheruID] = orderRMSResp1Leg.SheruIDStatus.Split('=')[1].ToNumInt();
                        if ((orderRMSResp1Leg.SheruIDStatus.Split('=')[1]).Equals(""))
                        {
                            iOrder.OrderStatus = "NEW";
                        }
                        else
                        {
                            iOrder.OrderStatus = orderRMSResp1Leg.SheruIDStatus;
                        }
                    }
                    else
                    {
                        // Without '=', text that is empty or not numeric gives status NEW. A
                        // numeric string such as "15" becomes the status itself.
                        dicExcelidVsTTSheruid[orderRMSResp1Leg.TTSheruID] = orderRMSResp1Leg.SheruIDStatus.ToNumInt();
                        if (!orderRMSResp1Leg.SheruIDStatus.IsNumInt() || (orderRMSResp1Leg.SheruIDStatus.Equals("")))
                        {
                            iOrder.OrderStatus = "NEW";
                        }
                        else
                        {
                            iOrder.OrderStatus = orderRMSResp1Leg.SheruIDStatus;
                        }
                    }
                    // This row is matched by TTSheruID, the same key used for the OrderFormat
                    // lookup above.
                    DataRow[] Drow = dt.Select("Sheruid='" + orderRMSResp1Leg.TTSheruID + "'");
                    Drow[0]["CurrentPrice"] = iOrder.LTP;
                    Drow[0]["PriceChange"] = iOrder.PriceChange;
                    Drow[0]["PercChange"] = iOrder.PercChange;
                    Drow[0]["OrderLTP"] = iOrder.OrderLTP;
                    Drow[0]["OrderStatus"] = iOrder.OrderStatus;
                    Drow[0]["Pending"] = iOrder.Pending;
                    Drow[0]["Completed"] = iOrder.Completed;
                    Drow[0]["AvgTradePrice"] = iOrder.AvgTradePrice;
                    Drow[0]["OrderRate"] = iOrder.OrderRate;
                    Drow[0]["NetRate"] = iOrder.NetRate;
                    Drow[0]["Scrip_Code"] = iOrder.ScripCode;
                    Drow[0]["ExchangeOrderNumber"] = iOrder.ExchangeOrderNumber;
                    Drow[0]["OrderType"] = iOrder.OrderType;
                    Drow[0]["Qty"] = iOrder.Qty;
                    Drow[0]["StartPrice"] = iOrder.StartPrice;
                    Drow[0]["TriggerPrice"] = iOrder.TriggerPrice.ToString();
                    Drow[0]["OpenInterest"] = (iOrder.OpenInterest / 100d).ToString();

                    // After the grid update, this records a user-tracking entry of kind
                    // OrderNotPossible. Its SheruID is taken with the same '=' rule as above.
                    UpdateOrdRespQueue.Enqueue(orderRMSResp1Leg.TTSheruID.ToString());
                    UATOAlertOrders uAT = new UATOAlertOrders();
                    uAT.RequestID = orderRMSResp1Leg.TTSheruID.ToString();
                    uAT.SheruID = orderRMSResp1Leg.SheruIDStatus.Contains('=') ? orderRMSResp1Leg.SheruIDStatus.Split('=')[1] : orderRMSResp1Leg.SheruIDStatus;
                    uAT.ModuleName = TTUserTracking.OrderNotPossible;
                    uAT.ModuleTranscode = (int)TTUserTracking.OrderNotPossible;
                    TTUserTrackingRecorder.SaveUserAction(uAT);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.PublishExceptionDetails(GeneralEvents.Reference, this, Ex.Message + " StackTrace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Routes a trade back to its order in three steps: exchange order number to TTSheruID,
        /// TTSheruID to sheru id, then sheru id to OrderFormat. Any missed lookup drops the trade
        /// without notice, for example when it arrives before an accepted order response.
        /// </summary>
        public void ProcessTradeAll(OrderTrade orderTrade)
        {
            try
            {
                if (dicExchgIDvsTTSheruID.ContainsKey(Convert.ToInt64(orderTrade.ExchangeOrderNumber)))
                {
                    string ttsheruid = dicExchgIDvsTTSheruID[Convert.ToInt64(orderTrade.ExchangeOrderNumber)];
                    if (dicTTSheruIDvsSheruID2L.ContainsKey(ttsheruid))
                    {
                        int sheruid = dicTTSheruIDvsSheruID2L[ttsheruid];
                        if (dicExcelSheruidvsOrderFormat.ContainsKey(sheruid.ToString()))
                        {
                            OrderFormat iOrder = dicExcelSheruidvsOrderFormat[sheruid.ToString()];
                            {
                                iOrder.AvgTradePrice = orderTrade.AvgPrice;
                                // Completed is set to this trade's quantity, not added to it. A
                                // later trade for the same order replaces the earlier figure, and
                                // AvgTradePrice is replaced the same way.
                                iOrder.Completed = orderTrade.Qty;
                                iOrder.OrderStatus = "Trade";
                                DataRow[] Drow = dt.Select("Sheruid='" + sheruid + "'");
                                Drow[0]["CurrentPrice"] = iOrder.LTP;
                                Drow[0]["PriceChange"] = iOrder.PriceChange;
                                Drow[0]["PercChange"] = iOrder.PercChange;
                                Drow[0]["OrderLTP"] = iOrder.OrderLTP;
                                Drow[0]["OrderStatus"] = iOrder.OrderStatus;
                                Drow[0]["Pending"] = iOrder.Pending;
                                Drow[0]["Completed"] = iOrder.Completed;
                                Drow[0]["AvgTradePrice"] = iOrder.AvgTradePrice;
                                Drow[0]["OrderRate"] = iOrder.OrderRate;
                                Drow[0]["NetRate"] = iOrder.NetRate;
                                Drow[0]["ExchangeOrderNumber"] = iOrder.ExchangeOrderNumber;
                                Drow[0]["OrderType"] = iOrder.OrderType;
                                Drow[0]["Qty"] = iOrder.Qty;
                                Drow[0]["StartPrice"] = iOrder.StartPrice;
                                Drow[0]["TriggerPrice"] = iOrder.TriggerPrice.ToString();
                                Drow[0]["OpenInterest"] = (iOrder.OpenInterest / 100d).ToString();
                                UpdateOrdRespQueue.Enqueue(sheruid.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.PublishExceptionDetails(GeneralEvents.Reference, this, Ex.Message + " StackTrace : " + Ex.StackTrace);

            }
        }



    }
}
