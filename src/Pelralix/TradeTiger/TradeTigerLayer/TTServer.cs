/*
 * Hosts the socket server that client programs talk to and answers their market depth and index
 * requests. The constructor picks a port, binds ServerListener to one of the host's IPv4
 * addresses, wires the listener and ChartBuffer events, and only at the end publishes the instance
 * through TTServer.Reference. Market depth requests are decoded from raw bytes and tracked by an
 * exchange-plus-scrip key in LstRepeatCount, so a key is subscribed at most once until it is
 * unsubscribed; AddMarketDepth turns a found record into a MarketDepthResponse. Index requests
 * send one IndiceResponse for each usable entry of MarketData.IndexValues while holding that
 * dictionary's lock. Every reply goes to the first entry of ServerListener.ConnList, and each
 * struct received or sent is also reported to APITracker when tracking is enabled.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Linq;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// Setup runs in a fixed order: port, listener events, bind address, start listening, chart
        /// events, then Reference. An exception in the outer block jumps straight to
        /// RecordOldException and skips every later step, so Reference stays unset in that case.
        /// </summary>
        public TTServer()
        {
            // The default port depends on the application ID: 9000 for rabbitTT and 8000 for any
            // other ID. It is stored in VarXmlServerPort at once, so the default holds if the
            // configured value is missing or cannot be parsed.
            int varXML = (Constants.AppID == Constants.AppIDs.rabbitTT) ? 9000 : 8000;
            VarXmlServerPort = varXML;
            try
            {
                string ServerIPAdd;
                try
                {
                    // The setting key also follows the application ID, so the two application IDs
                    // can be configured separately.
                    if (Constants.AppID == Constants.AppIDs.rabbitTT)
                        ServerIPAdd = System.Configuration.ConfigurationManager.AppSettings["RabbitServerIPAdd"];
                    else
                        ServerIPAdd = System.Configuration.ConfigurationManager.AppSettings["ServerIPAdd"];
                    if (!String.IsNullOrEmpty(ServerIPAdd))
                    {
                        int port;
                        // The configured string replaces the default port only when the whole
                        // value parses as an Int32. For example, "9100" gives port 9100, while an
                        // empty, null or non-numeric value leaves 8000 or 9000 in place.
                        if (Int32.TryParse(ServerIPAdd, out port))
                            VarXmlServerPort = port;
                    }
                }
                catch (Exception ex0)
                {
                    // A failure while reading configuration is only logged, and the constructor
                    // goes on with the default port.
                    GeneralEvents.Reference.SaveLog(this, "Exception while parsing port :" + ex0.ToString());
                }

                APILogger.Instance.Info(System.Reflection.Assembly.GetCallingAssembly().FullName + " , Started.. " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + ".");
                // The handlers are attached before Listening is switched on, so connections and
                // data that arrive right after the listener starts already reach them.
                ServerListener.ConnectionEvent += _socketlistener__OnServerConnected;
                ServerListener.DisconnectionEvent += _socketlistener__OnServerDisconnected;
                ServerListener.DataInEvent += _socketlistener__OnOrderRaw;
                // Dns.GetHostEntry with an empty string resolves the local host, and the filter
                // keeps only IPv4 addresses.
                IPAddress[] addressList = Array.FindAll(Dns.GetHostEntry(string.Empty).AddressList, address => address.AddressFamily == AddressFamily.InterNetwork);
                // The last IPv4 address in the list is used. With no IPv4 address the array is
                // empty, indexing throws, and control goes to the outer catch.
                ServerListener.ServerIP = addressList[addressList.Length - 1].ToString();
                try
                {
                    // The port is assigned before Listening is set to true, so the listener starts
                    // on the chosen port.
                    ServerListener.ServerPort = VarXmlServerPort;
                    ServerListener.Listening = true;
                    // The connected handler is called by hand with a null event argument once
                    // listening starts, so that handler must accept a null second argument.
                    _socketlistener__OnServerConnected(ServerListener, null);
                }
                catch (Exception eAdd)
                {
                    // A failure to start listening is logged here, and the constructor still wires
                    // the chart events and sets Reference.
                    APILogger.Instance.Error(eAdd.ToString());
                }

                // The four ChartBuffer events are subscribed only after the listener step, whether
                // that step succeeded or failed.
                ChartBuffer.DataAddByToken += ChartBuffer_DataAddByToken;
                ChartBuffer.DataUpdateByToken += ChartBuffer_DataUpdateByToken;
                ChartBuffer.DataProgressByToken += ChartBuffer_DataProgressByToken;
                ChartBuffer.DataFillByToken += ChartBuffer_DataFillByToken;

                // Reference is assigned last, so it points to this instance only when every
                // earlier step in the outer try finished without throwing.
                TTServer.Reference = this;
            }
            catch (Exception ex)
            {
                // Any exception from the setup above ends up here, and this instance is not
                // published through Reference.
                GeneralEvents.Reference.RecordOldException(this, ex);
            }
        }


        /// <summary>
        /// Calls the OnMarketDepth handler to look up depth for the request, with isSubscribe
        /// passed through. It returns null when no handler is attached, and callers treat null the
        /// same as a record that was not found.
        /// </summary>
        private MarketDepthVO ProcessMarketDepth(MarketDepthRequest marketDepthRequest, bool isSubscribe)
        {
            if (OnMarketDepth != null)
            {
                return OnMarketDepth(marketDepthRequest, isSubscribe);
            }
            return null;
        }

        /// <summary>
        /// Handles both subscribe and unsubscribe for one instrument. Subscribe answers only when a
        /// record is found and the key is new. Unsubscribe always answers with a Success
        /// GeneralMessage that says whether the key was present. Any exception, including a failed
        /// decode, is logged and nothing is sent.
        /// </summary>
        private void MarketDepthRequest(byte[] _data, bool IsSubscribe)
        {
            try
            {

                // The raw bytes are converted straight into the MarketDepthRequest struct, so
                // _data must match that struct's layout.
                MarketDepthRequest MarketDepthRequest = Tools.FromBytesToType<MarketDepthRequest>(_data);
                APILogger.Instance.Info("MarketDepthRequest = " + MarketDepthRequest.GetStructInfo());

                // The tracker receives the request only when the tracker exists, settings exist
                // and IsGeneral is set. IsSimple then chooses the short GetStructInfo text or the
                // full ToString text.
                if (APITracker.Reference != null)
                {
                    if (APISettings.Reference != null)
                    {
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                                APITracker.Reference.ReceivedData(MarketDepthRequest.GetStructInfo());
                            else
                                APITracker.Reference.ReceivedData(MarketDepthRequest.ToString());
                        }
                    }
                }

                // The key is the upper-cased exchange followed by the scrip code as sent. For
                // example, Exchange "nse" with ScripCode "1234" gives "NSE1234". Only the exchange
                // part is upper-cased, so scrip codes that differ in letter case form different
                // keys.
                string strMktDepthRequest = new StringBuilder().Append(MarketDepthRequest.Exchange.ToUpper()).Append(MarketDepthRequest.ScripCode).ToString();
                if (IsSubscribe == true)
                {
                    // A repeated subscribe for a key already in the list does nothing and sends no
                    // reply.
                    if (LstRepeatCount.Contains(strMktDepthRequest) == false)
                    {
                        MarketDepthVO response = ProcessMarketDepth(MarketDepthRequest, IsSubscribe);
                        // The key is added even when the lookup returned null. A later subscribe
                        // for the same key is then ignored until an unsubscribe removes it.
                        LstRepeatCount.Add(strMktDepthRequest);
                        if (response != null)
                        {
                            // Only a found record produces a message to the client. A null result
                            // is just logged.
                            AddMarketDepth(response);
                        }
                        else
                        {
                            APILogger.Instance.Info("Data Not Found For Token : " + MarketDepthRequest.GetStructInfo());
                        }
                        APILogger.Instance.Info("Adding market depth to context : " + MarketDepthRequest.Exchange + MarketDepthRequest.ScripCode + " Context : " + String.Join(",", LstRepeatCount));
                    }
                }
                else
                {
                    // The reply message is created before the branch so both outcomes send the
                    // same kind of message, and only the text differs.
                    GeneralMessage modata = new GeneralMessage();
                    if(LstRepeatCount.Contains(strMktDepthRequest)==true)
                    {
                        // The handler is called with false so it can drop its own subscription.
                        // Its return value is not used.
                        MarketDepthVO response = ProcessMarketDepth(MarketDepthRequest, false);
                        bool reasponse = LstRepeatCount.Remove(strMktDepthRequest);
                        APILogger.Instance.Info("Removing market depth from context : " + MarketDepthRequest.Exchange + MarketDepthRequest.ScripCode + " Context : " + String.Join(",", LstRepeatCount));
                        modata.Message = "Market Depth " + strMktDepthRequest + " removed successfully from exist-context.";
                    }
                    else
                    {
                        modata.Message = "Market Depth " + strMktDepthRequest + " not found in exist-context.";
                    }
                    
                    // Both the removed and the not-found cases are reported with the Success
                    // request type.
                    modata.SetArrangement((int)Enums.Arrangement.Fields);
                    modata.ReqType = (short)Enums.DataType.Success;
                    // FirstOrDefault returns the default pair, with key 0, when ConnList is empty.
                    // The reply always targets the first connection in the list, not the
                    // connection the request came from.
                    ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, modata.StructToByte());
                    APILogger.Instance.Info(modata.Message);
                    if (APITracker.Reference != null)
                    {
                        if (APISettings.Reference != null)
                        {
                            if (APISettings.Reference.IsGeneral)
                            {
                                if (APISettings.Reference.IsSimple)
                                    APITracker.Reference.SentData(modata.GetStructInfo());
                                else
                                    APITracker.Reference.SentData(modata.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception errMarketDepth)
            {
                APILogger.Instance.LogException(errMarketDepth);
            }
        }

        /// <summary>
        /// Copies the depth record into a MarketDepthResponse field by field, formats the price
        /// fields as strings, and sends the struct to the first connection. Any failure is logged
        /// and nothing is sent.
        /// </summary>
        private void AddMarketDepth(MarketDepthVO response)
        {
            try
            {
                // ReqType marks the struct as a MarketDepthResponse for the receiving client.
                MarketDepthResponse ddresponse = new MarketDepthResponse();
                ddresponse.ReqType = (short)Enums.DataType.MarketDepthResponse;
                // Quantities, order counts, LTQ, LTT and volume are cast to int for the struct's
                // int fields. TotalTradedValue and ExchangeTimeStamp are stored without a cast.
                ddresponse.TotBuyQty = (int)VOUtility.GetTotalBuyQty(response);
                ddresponse.TotSellQty = (int)VOUtility.GetTotalSellQty(response);
                ddresponse.LTQ = (int)VOUtility.GetLTQ(response);
                ddresponse.LTT = (int)VOUtility.GetLTT(response);
                ddresponse.TotalTradedVolume = (int)VOUtility.GetTotalTradedVolume(response);
                ddresponse.AddFirstBuyVol = (int)VOUtility.GetFirstBidQty(response);
                ddresponse.AddFirstBuyOrders = (int)VOUtility.GetFirstBidOrders(response);
                ddresponse.AddFirstSellVol = (int)VOUtility.GetFirstAskQty(response);
                ddresponse.AddFirstSellOrders = (int)VOUtility.GetFirstAskOrders(response);
                ddresponse.AddSecondBuyVol = (int)VOUtility.GetSecondBidQty(response);
                ddresponse.TotalTradedValue = VOUtility.GetTotalTradedValue(response).ToString();
                ddresponse.ExchangeTimeStamp = VOUtility.GetExchangeTimeStamp(response);
                ddresponse.BuyDepth = VOUtility.GetBuyDepth(response.depth);
                ddresponse.SellDepth = VOUtility.GetSellDepth(response.depth);
                ddresponse.AddSecondBuyOrders = (int)VOUtility.GetSecondBidOrders(response);
                ddresponse.AddSecondSellVol = (int)VOUtility.GetSecondAskQty(response);
                ddresponse.AddSecondSellOrders = (int)VOUtility.GetSecondAskOrders(response);
                ddresponse.AddThirdBuyVol = (int)VOUtility.GetThirdBidQty(response);
                ddresponse.AddThirdBuyOrders = (int)VOUtility.GetThirdBidOrders(response);

                // The precision passed to Tools.FormatPrice depends on InstType. "FUT" and "OPT"
                // use 4, and any other value uses 2.
                if (ddresponse.InstType != "FUT" && ddresponse.InstType != "OPT")
                {
                    ddresponse.High = Tools.FormatPrice(VOUtility.GetHigh(response).ToString(), 2);
                    ddresponse.Low = Tools.FormatPrice(VOUtility.GetLow(response).ToString(), 2);
                    ddresponse.OpenPrice = Tools.FormatPrice(VOUtility.GetOpen(response).ToString(), 2);
                    ddresponse.ClosePrice = Tools.FormatPrice(VOUtility.GetClose(response).ToString(), 2);
                    ddresponse.ReferencePrice = Tools.FormatPrice(VOUtility.GetReferencePrice(response).ToString(), 2);
                    ddresponse.LTP = Tools.FormatPrice(VOUtility.GetLTP(response).ToString(), 2);
                    ddresponse.AverageTradedPrice = Tools.FormatPrice(VOUtility.GetAverageTradedPrice(response).ToString(), 2);
                    ddresponse.ATP = Tools.FormatPrice(VOUtility.GetATP(response).ToString(), 2);
                    ddresponse.UpperCktLimit = Tools.FormatPrice(VOUtility.GetUpperCircuit(response).ToString(), 2);
                    ddresponse.LowerCktLimit = Tools.FormatPrice(VOUtility.GetLowerCircuit(response).ToString(), 2);
                }
                else
                {
                    // This branch formats the same ten price fields as the branch above, with
                    // precision 4 instead of 2.
                    ddresponse.High = Tools.FormatPrice(VOUtility.GetHigh(response).ToString(), 4);
                    ddresponse.Low = Tools.FormatPrice(VOUtility.GetLow(response).ToString(), 4);
                    ddresponse.OpenPrice = Tools.FormatPrice(VOUtility.GetOpen(response).ToString(), 4);
                    ddresponse.ClosePrice = Tools.FormatPrice(VOUtility.GetClose(response).ToString(), 4);
                    ddresponse.ReferencePrice = Tools.FormatPrice(VOUtility.GetReferencePrice(response).ToString(), 4);
                    ddresponse.LTP = Tools.FormatPrice(VOUtility.GetLTP(response).ToString(), 4);
                    ddresponse.AverageTradedPrice = Tools.FormatPrice(VOUtility.GetAverageTradedPrice(response).ToString(), 4);
                    ddresponse.ATP = Tools.FormatPrice(VOUtility.GetATP(response).ToString(), 4);
                    ddresponse.UpperCktLimit = Tools.FormatPrice(VOUtility.GetUpperCircuit(response).ToString(), 4);
                    ddresponse.LowerCktLimit = Tools.FormatPrice(VOUtility.GetLowerCircuit(response).ToString(), 4);
                }

                ddresponse.AddThirdSellVol = (int)VOUtility.GetThirdAskQty(response);
                ddresponse.AddThirdSellOrders = (int)VOUtility.GetThirdAskOrders(response);
                ddresponse.AddFourthBuyVol = (int)VOUtility.GetFourthBidQty(response);
                ddresponse.AddFourthBuyOrders = (int)VOUtility.GetFourthBidOrders(response);
                ddresponse.AddFourthSellVol = (int)VOUtility.GetFourthAskQty(response);
                // The total order counts are computed from response.depth, like BuyDepth and
                // SellDepth, while the other values are read from the whole record.
                ddresponse.TotalBuyOrders = (int)VOUtility.GetTotalBuyOrders(response.depth);
                ddresponse.TotalSellOrders = (int)VOUtility.GetTotalSellOrders(response.depth);
                SocketListener _tcpSvr = ServerListener;
                // With an empty ConnList this gives the default pair with key 0. The message is
                // sent with Send, while the unsubscribe reply above uses SendDataToID.
                KeyValuePair<int, StateObject> _ConnId = ServerListener.ConnList.FirstOrDefault();
                _tcpSvr.Send(_ConnId.Key, ddresponse.StructToByte());
                APILogger.Instance.Info("Record found while subscribing market depth: " + ddresponse.GetStructInfo());
                if (APITracker.Reference != null)
                {
                    if (APISettings.Reference != null)
                    {
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                                APITracker.Reference.SentData(ddresponse.GetStructInfo());
                            else
                                APITracker.Reference.SentData(ddresponse.ToString());
                        }
                    }
                }
            }
            catch (Exception errMarketDepth)
            {
                APILogger.Instance.LogException(errMarketDepth);
            }
        }

        /// <summary>
        /// Sends a snapshot of known indices when the request passes IsValidate, and sets
        /// LoginTimeLogFlag to show whether it did. Each qualifying index goes out as its own
        /// IndiceResponse to the first connection. Exceptions are logged.
        /// </summary>
        private void IndiceRequest(byte[] _data)
        {
            try
            {
                // The raw bytes are converted into the IndiceRequest struct, so _data must match
                // its layout.
                IndiceRequest IndRequest = Tools.FromBytesToType<IndiceRequest>(_data);
                APILogger.Instance.Info("IndiceRequest = " + IndRequest.GetStructInfo());

                if (APITracker.Reference != null)
                {
                    if (APISettings.Reference != null)
                    {
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                                APITracker.Reference.ReceivedData(IndRequest.GetStructInfo());
                            else
                                APITracker.Reference.ReceivedData(IndRequest.ToString());
                        }
                    }
                }
                // An invalid request sends nothing and only clears LoginTimeLogFlag.
                if (IndRequest.IsValidate())
                {
                    // The dictionary is stored in a local variable so that Monitor.Exit releases
                    // the same object that Monitor.Enter locked.
                    Dictionary<string, MarketIndex> tempMarketIndex = MarketData.IndexValues;
                    bool _acquiredLock = false;
                    try
                    {
                        // The Enter overload with a ref flag sets _acquiredLock only once the lock
                        // is really held, so the finally block releases only a lock that was
                        // taken. The lock is held while all responses are sent, so other code that
                        // locks this dictionary waits until the loop ends.
                        Monitor.Enter(tempMarketIndex, ref _acquiredLock);


                        foreach (var valArray in MarketData.IndexValues)
                        {
                            // An index is sent only when Open, HighValue, Low and Close are all
                            // greater than zero and IndexName is not empty. For example, an entry
                            // with Close 0 is skipped without any message.
                            if (valArray.Value.Open > 0)
                            {
                                if (valArray.Value.HighValue > 0)
                                {
                                    if (valArray.Value.Low > 0)
                                    {
                                        if (valArray.Value.Close > 0)
                                        {
                                            if (!String.IsNullOrEmpty(valArray.Value.IndexName))
                                            {
                                                IndiceResponse IndResponse = new IndiceResponse();
                                                IndResponse.ReqType = (short)Enums.DataType.IndiceResponse;
                                                IndResponse.ExchangeIdentifier = valArray.Value.ExchangeIdentifier;
                                                IndResponse.Token = valArray.Value.ExchangeToken;
                                                IndResponse.ExchangeSegment = valArray.Value.ExchangeSegment;
                                                IndResponse.IndexName = valArray.Value.IndexName;
                                                // The opening and closing prices come from OpenValue
                                                // and CloseValue, not from the Open and Close fields
                                                // checked above, and they are cast to int.
                                                IndResponse.OpeningPrice = (int)valArray.Value.OpenValue;
                                                IndResponse.ClosingPrice = (int)valArray.Value.CloseValue;
                                                // The precision depends on the segment. Exactly
                                                // "INDICES" uses 4, and any other segment, including
                                                // a different letter case, uses 2.
                                                if (valArray.Value.ExchangeSegment != "INDICES")
                                                {
                                                    IndResponse.High = Tools.FormatPrice(valArray.Value.HighValue.ToString(), 2);
                                                    IndResponse.Low = Tools.FormatPrice(valArray.Value.Low.ToString(), 2);
                                                    IndResponse.Value = Tools.FormatPrice(valArray.Value.IndexValue.ToString(), 2);
                                                    IndResponse.Close = Tools.FormatPrice(valArray.Value.Close.ToString(), 2);
                                                    IndResponse.Open = Tools.FormatPrice(valArray.Value.Open.ToString(), 2);
                                                    IndResponse.HighPrice = Tools.FormatPrice(valArray.Value.HighValue.ToString(), 2);
                                                    IndResponse.LowPrice = Tools.FormatPrice(valArray.Value.LowValue.ToString(), 2);
                                                    IndResponse.Change = Tools.FormatPrice(valArray.Value.NetChange.ToString(), 2);
                                                    IndResponse.PercentageChange = Tools.FormatPrice(valArray.Value.ChangePercent.ToString(), 2);
                                                }
                                                else
                                                {
                                                    IndResponse.High = Tools.FormatPrice(valArray.Value.HighValue.ToString(), 4);
                                                    IndResponse.Low = Tools.FormatPrice(valArray.Value.Low.ToString(), 4);
                                                    IndResponse.Value = Tools.FormatPrice(valArray.Value.IndexValue.ToString(), 4);
                                                    IndResponse.Close = Tools.FormatPrice(valArray.Value.Close.ToString(), 4);
                                                    IndResponse.Open = Tools.FormatPrice(valArray.Value.Open.ToString(), 4);
                                                    IndResponse.HighPrice = Tools.FormatPrice(valArray.Value.HighValue.ToString(), 4);
                                                    IndResponse.LowPrice = Tools.FormatPrice(valArray.Value.LowValue.ToString(), 4);
                                                    IndResponse.Change = Tools.FormatPrice(valArray.Value.NetChange.ToString(), 4);
                                                    IndResponse.PercentageChange = Tools.FormatPrice(valArray.Value.ChangePercent.ToString(), 4);
                                                }
                                                // The token is cleared on purpose, so every index
                                                // response carries an empty pelralixToken.
                                                IndResponse.pelralixToken = string.Empty;
                                                SocketListener _tcpSvr = ServerListener;
                                                // With an empty ConnList this gives key 0. Every
                                                // index goes to the first connection in the list.
                                                KeyValuePair<int, StateObject> _ConnId = ServerListener.ConnList.FirstOrDefault();
                                                _tcpSvr.Send(_ConnId.Key, IndResponse.StructToByte());
                                                APILogger.Instance.Info("Record found while subscribing indice: " + IndResponse.GetStructInfo());
                                                if (APITracker.Reference != null)
                                                {
                                                    if (APISettings.Reference != null)
                                                    {
                                                        if (APISettings.Reference.IsGeneral)
                                                        {
                                                            if (APISettings.Reference.IsSimple)
                                                                APITracker.Reference.SentData(IndResponse.GetStructInfo());
                                                            else
                                                                APITracker.Reference.SentData(IndResponse.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    finally
                    {
                        // The lock is released even when building or sending a response throws,
                        // before the exception reaches the outer catch.
                        if (_acquiredLock) Monitor.Exit(tempMarketIndex);
                    }
                    // The flag is set only after the whole loop has finished, so an exception
                    // during sending leaves it unchanged.
                    LoginTimeLogFlag = true;
                }
                else
                {
                    LoginTimeLogFlag = false;
                }
                // The request is logged again and reported to the tracker a second time here,
                // after any responses, whether or not it was valid.
                APILogger.Instance.Info("Indice Request found : " + IndRequest.GetStructInfo());
                if (APITracker.Reference != null)
                {
                    if (APISettings.Reference != null)
                    {
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                                APITracker.Reference.ReceivedData(IndRequest.GetStructInfo());
                            else
                                APITracker.Reference.ReceivedData(IndRequest.ToString());
                        }
                    }
                }
            }
            catch (Exception errIndexRq)
            {
                // Failures from the decode, the loop or the tracker calls end here. The lock has
                // already been released by the finally block.
                APILogger.Instance.LogException(errIndexRq);
            }
        }
    }
}
