/*
 * Builds per-customer net position and holding requests for a scrip, turns the JSON replies into
 * cached CustomerHolding rows, values those rows at the scrip's last traded price, and writes the
 * cache to disk. ProcessNetPositionreq sends four related requests that share one basket header,
 * while ProcessRmCustNetPositionReq sends a single request with 0 in place of a scrip code, and
 * only for corporate users. ParseDPHoldingData parses a reply list and passes it to
 * AddUpdateCustomerHolding. That method changes dicCustomerScripHolding under a lock, queues
 * ReloadGrid on the UI dispatcher to refresh prices, and then saves the whole dictionary to a
 * per-login file. The shared state is dicCustomerScripHolding, _scripdetails as the price source,
 * SelectedScripCode as the filter on incoming rows, and the market watch list used by
 * AddScripToMarketWatch.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {
        /// <summary>
        /// Sends one net position request only when Utility.GetUserType() is Corporate, and does
        /// nothing for any other user type. Trader is fixed to "NSE" here, where
        /// ProcessNetPositionreq puts a customer id, and no waitingForClose entry is recorded. Any
        /// exception while building the request is logged and swallowed.
        /// </summary>
        public void ProcessRmCustNetPositionReq()
        {
            try
            {
                if (Utility.GetUserType() == Constants.UserType.Corporate)
                {
                    OrderReportHeader basket = PacketFormat_Orders.GetOrderReportHeader();
                    PacketFormat_Orders.SetBasket(basket, Constants.SessionID.ToString());
                    PacketFormat_Orders.SetRequestType(basket, ((int)Constants.TradeRequestTranCode.CustomerNetPositionRequest).ToString());
                    // Return string 1 is the request code, BaseRecordMarker, UnderScore and then
                    // 0. ProcessNetPositionreq builds the same shape with the scrip code as the
                    // last part.
                    PacketFormat_Orders.SetReturnString1(basket, ((int)Constants.TradeRequestTranCode.CustomerNetPositionRequest).ToString() + Constants.BaseRecordMarker + Constants.UnderScore + 0);
                    PacketFormat_Orders.SetMessageLength(basket, Constants.Zero.Ordinal());
                    PacketFormat_Orders.SetMessageSequenceNumber(basket, String.Empty);
                    PacketFormat_Orders.SetReturnString2(basket, String.Empty);
                    PacketFormat_Orders.SetReturnString3(basket, String.Empty);
                    PacketFormat_Orders.SetCustomerId(basket, Constants.BaseRecordMarker);

                    // The admin request wraps the basket. User id and branch id both take the
                    // trading id derived from the current login.
                    AdminReportRequest clientRequest = ServerRequest_Orders.GetAdminReportRequest();
                    ServerRequest_Orders.SetUserID(clientRequest, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                    ServerRequest_Orders.SetBranchId(clientRequest, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                    ServerRequest_Orders.SetTrader(clientRequest, "NSE");
                    ServerRequest_Orders.SetCTCL(clientRequest, String.Empty);
                    ServerRequest_Orders.SetInterActive(clientRequest, String.Empty);
                    ServerRequest_Orders.SetRMS(clientRequest, String.Empty);
                    ServerRequest_Orders.SetSettlor(clientRequest, null);
                    ServerRequest_Orders.SetReportingRequestID(clientRequest, 9022.ToString());
                    ServerRequest_Orders.SetBasket(clientRequest, basket);

                    // The request text comes from clientRequest.ToString() and is handed to dv
                    // only when dv is set. When dv is null, only the optional log line runs.
                    if (dv != null)
                    {
                        dv(Constants.TradeRequestTranCode.CustomerNetPositionRequest, clientRequest.ToString());
                    }
                    if (Reference.IsLog)
                    {
                        GeneralEvents.Reference.LogEvent(this, "Data Sent for Net Position All Buy/Sell Request : " + PacketFormat_Orders.GetSessionID(basket));
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError(null, Constants.EmptyStr + "Controller[StockViewCoreData] Exception in Method [ProcessRmCustNetPositionReq]" + Constants.BaseRecordMarker + Ex.Message + "\r\t" + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends four requests for one scrip and customer, in this order: net position, then the
        /// unsettled, confirmed and verifiable holding tran codes. All four are built from the same
        /// basket, so they carry the same session id. Returns at once when the terminal is locked.
        /// An exception part way through is logged. Requests already handed off stay handed off,
        /// and the later ones are not built.
        /// </summary>
        public void ProcessNetPositionreq(int scripCode, string scripname, string CustId)
        {
            try
            {
                if (Constants.IsTerminalLocked) return;
                OrderReportHeader basket = PacketFormat_Orders.GetOrderReportHeader();
                PacketFormat_Orders.SetBasket(basket, Constants.SessionID.ToString());
                PacketFormat_Orders.SetRequestType(basket, ((int)Constants.TradeRequestTranCode.CustomerNetPositionRequest).ToString());
                // The return string ends with the scrip code. For example, scripCode 500 gives the
                // request code, BaseRecordMarker, UnderScore and then "500".
                PacketFormat_Orders.SetReturnString1(basket, ((int)Constants.TradeRequestTranCode.CustomerNetPositionRequest).ToString() + Constants.BaseRecordMarker + Constants.UnderScore + scripCode);
                PacketFormat_Orders.SetMessageLength(basket, Constants.Zero.Ordinal());
                PacketFormat_Orders.SetMessageSequenceNumber(basket, String.Empty);
                PacketFormat_Orders.SetReturnString2(basket, String.Empty);
                PacketFormat_Orders.SetReturnString3(basket, String.Empty);
                PacketFormat_Orders.SetCustomerId(basket, Constants.BaseRecordMarker);

                AdminReportRequest clientRequest = ServerRequest_Orders.GetAdminReportRequest();
                ServerRequest_Orders.SetUserID(clientRequest, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                ServerRequest_Orders.SetBranchId(clientRequest, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                // CustId goes into the Trader field and scripname into RMS. The follow-up requests
                // reuse CustId in Trader in the same way.
                ServerRequest_Orders.SetTrader(clientRequest, CustId);
                ServerRequest_Orders.SetCTCL(clientRequest, String.Empty);
                ServerRequest_Orders.SetInterActive(clientRequest, String.Empty);
                ServerRequest_Orders.SetRMS(clientRequest, scripname);
                ServerRequest_Orders.SetSettlor(clientRequest, null);
                ServerRequest_Orders.SetReportingRequestID(clientRequest, 9022.ToString());
                ServerRequest_Orders.SetBasket(clientRequest, basket);
                // fp and the waitingForClose entry are set before dv is called. The entry is keyed
                // by this request's session id and scrip name and starts as false.
                fp = scripname;

                waitingForClose[new PWM { Key = PacketFormat_Orders.GetSessionID(basket), Value = scripname }] = false;

                if (dv != null)
                {
                    dv(Constants.TradeRequestTranCode.CustomerNetPositionRequest, clientRequest.ToString());
                }
                if (Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(this, "Data Sent for Net Position Buy/Sell Request : " + PacketFormat_Orders.GetSessionID(basket));
                }

                // call 1849
                var basketCopy1849 = (OrderReportHeader)basket.Clone();
                // Each follow-up request sets its request type and return string on basket.Clone()
                // rather than on basket, so the first request's header stays as it was built.
                PacketFormat_Orders.SetRequestType(basketCopy1849, ((int)Constants.TradeRequestTranCode.CustomerUnsettledHoldingRequest).ToString());
                // This return string ends with UnderScore and carries no scrip code, unlike the
                // other three.
                PacketFormat_Orders.SetReturnString1(basketCopy1849, ((int)Constants.TradeRequestTranCode.CustomerUnsettledHoldingRequest).ToString() + Constants.BaseRecordMarker + Constants.UnderScore);
                AdminReportRequest clr1849 = ServerRequest_Orders.GetAdminReportRequest();
                ServerRequest_Orders.SetUserID(clr1849, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                ServerRequest_Orders.SetBranchId(clr1849, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                ServerRequest_Orders.SetTrader(clr1849, CustId);
                // RMS is not set to the scrip name for this request. It is set for the net
                // position and confirmed holding requests.
                ServerRequest_Orders.SetCTCL(clr1849, String.Empty);
                ServerRequest_Orders.SetInterActive(clr1849, String.Empty);
                ServerRequest_Orders.SetSettlor(clr1849, null);
                // Each of the four requests carries its own reporting request id, alongside its
                // own tran code.
                ServerRequest_Orders.SetReportingRequestID(clr1849, 9072.ToString());
                ServerRequest_Orders.SetBasket(clr1849, basketCopy1849);

                if (dv != null)
                {
                    dv(Constants.TradeRequestTranCode.CustomerUnsettledHoldingRequest, clr1849.ToString());
                }
                if (Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(this, "Data Sent for Customer Unsettled Holding Request : " + PacketFormat_Orders.GetSessionID(basketCopy1849));
                }


                // call 1852
                var basketCopy1852 = (OrderReportHeader)basket.Clone();
                PacketFormat_Orders.SetRequestType(basketCopy1852, ((int)Constants.TradeRequestTranCode.CustomerCnfsdHoldingRequest).ToString());
                // Same return string shape as the net position request: code, BaseRecordMarker,
                // UnderScore, scrip code.
                PacketFormat_Orders.SetReturnString1(basketCopy1852, ((int)Constants.TradeRequestTranCode.CustomerCnfsdHoldingRequest).ToString() + Constants.BaseRecordMarker + Constants.UnderScore + scripCode);
                AdminReportRequest clr1852 = ServerRequest_Orders.GetAdminReportRequest();
                ServerRequest_Orders.SetUserID(clr1852, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                ServerRequest_Orders.SetBranchId(clr1852, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                ServerRequest_Orders.SetTrader(clr1852, CustId);
                ServerRequest_Orders.SetCTCL(clr1852, String.Empty);
                ServerRequest_Orders.SetInterActive(clr1852, String.Empty);
                ServerRequest_Orders.SetRMS(clr1852, scripname);
                ServerRequest_Orders.SetSettlor(clr1852, null);
                ServerRequest_Orders.SetReportingRequestID(clr1852, 9052.ToString());
                ServerRequest_Orders.SetBasket(clr1852, basketCopy1852);

                if (dv != null)
                {
                    dv(Constants.TradeRequestTranCode.CustomerCnfsdHoldingRequest, clr1852.ToString());
                }
                if (Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(this, "Data Sent for Confirmed Holding Request : " + PacketFormat_Orders.GetSessionID(basketCopy1852));
                }

                // call 1855
                var basketCopy1855 = (OrderReportHeader)basket.Clone();
                PacketFormat_Orders.SetRequestType(basketCopy1855, ((int)Constants.TradeRequestTranCode.CustomerVrfblHoldingRequest).ToString());
                // Two UnderScore parts come before the scrip code. For example, scripCode 500 ends
                // the string with two underscores and then "500".
                PacketFormat_Orders.SetReturnString1(basketCopy1855, ((int)Constants.TradeRequestTranCode.CustomerVrfblHoldingRequest).ToString() + Constants.BaseRecordMarker + Constants.UnderScore + Constants.UnderScore + scripCode);
                AdminReportRequest clr1855 = ServerRequest_Orders.GetAdminReportRequest();
                ServerRequest_Orders.SetUserID(clr1855, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                ServerRequest_Orders.SetBranchId(clr1855, ServerRequest_Orders.GetTradingId(ProtocolBuilder.GetLogin()));
                ServerRequest_Orders.SetTrader(clr1855, CustId);
                ServerRequest_Orders.SetCTCL(clr1855, String.Empty);
                ServerRequest_Orders.SetInterActive(clr1855, String.Empty);
                ServerRequest_Orders.SetSettlor(clr1855, null);
                ServerRequest_Orders.SetReportingRequestID(clr1855, 9042.ToString());
                ServerRequest_Orders.SetBasket(clr1855, basketCopy1855);

                if (dv != null)
                {
                    dv(Constants.TradeRequestTranCode.CustomerVrfblHoldingRequest, clr1855.ToString());

                }
                if (Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(this, "Data Sent for Verifiable Holding Request : " + PacketFormat_Orders.GetSessionID(basketCopy1855));
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError(null, Constants.EmptyStr + "Controller[StockViewCoreData] Exception in Method [ProcessNetPositionreq]" + Constants.BaseRecordMarker + Ex.Message + "\r\t" + Ex.StackTrace);

            }
        }
        /// <summary>
        /// Deletes files in the folder whose name, split on ChrAtTheRate, has the current login as
        /// the first piece and either the web login time or ListHistoryFileName as the second.
        /// There is no try here, so GetFiles or File.Delete failures go to the caller.
        /// </summary>
        private static void DeleteOldDSFiles(DirectoryInfo directoryInfo)
        {
            FileInfo[] fileLists = directoryInfo.GetFiles();
            for (int i = 0; i < fileLists.Length; i++)
            {
                // A name made of the login, the separator and a suffix splits into two pieces. Any
                // extension stays in the second piece, so the comparison must match it exactly. A
                // name with no separator gives one piece and the file is kept.
                String[] spArr = fileLists[i].Name.Split(Constants.ChrAtTheRate);
                if (spArr.Length > 1 && spArr[0].Equals(ProtocolBuilder.GetLogin())
                    && (spArr[1].Equals(ClientInfo.Instance.Login.webLoginTime) || spArr[1].Equals(Constants.ListHistoryFileName)))
                {
                    File.Delete(fileLists[i].FullName);
                }
            }
        }
        /// <summary>
        /// Writes objectToSerialize with a DataContractSerializer for T. FileMode.Create replaces
        /// any existing file. Errors are logged and swallowed, so the caller gets no sign of a
        /// failed write.
        /// </summary>
        private void SerializeHolding<T>(string filePath, T objectToSerialize)
        {
            try
            {
                using (Stream stream = File.Open(filePath, FileMode.Create))
                {
                    DataContractSerializer formatter = new DataContractSerializer(typeof(T));
                    formatter.WriteObject(stream, objectToSerialize);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(null, Constants.EmptyStr + "Core[StockViewCoreData] Exception in Method [SerializeHolding]" + Constants.BaseRecordMarker + ex.Message + "\r\t" + ex.StackTrace);
            }
        }

        /// <summary>
        /// holdings is assigned only after ReadObject returns. A missing file or unreadable content
        /// is therefore logged and leaves holdings as the caller passed it.
        /// </summary>
        private void RefreshHoldingFromFile<T>(string filePath, ref T holdings)
        {
            try
            {
                using (Stream openFileStream = File.Open(filePath, FileMode.Open))
                {
                    DataContractSerializer deserializer = new DataContractSerializer(typeof(T));
                    holdings = (T)deserializer.ReadObject(openFileStream);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(null, Constants.EmptyStr + "Core[StockViewCoreData] Exception in Method [RefreshHoldingFromFile]" + Constants.BaseRecordMarker + ex.Message + "\r\t" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Records dpId with its dpName only when dpId is non-empty and not yet present, so the
        /// first name seen for an id is kept. If id "A" arrives first with "X" and later with "Y",
        /// fs still holds "X".
        /// </summary>
        private void UpdateDematList(JasonScripHolding jHold)
        {
            try
            {
                if (!String.IsNullOrEmpty(jHold.dpId) && !fs.ContainsKey(jHold.dpId))
                    fs[jHold.dpId] = jHold.dpName;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError(null, Constants.EmptyStr + "Controller[StockViewCoreData] Exception in Method [UpdateDematList]" + Constants.BaseRecordMarker + Ex.Message + "\r\t" + Ex.StackTrace);
            }
        }

        /// <summary>
        /// The setter calls Notify("CustCount") on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public int CustCount
        {
            get { return fr; }
            set { fr = value; Notify("CustCount"); }
        }

        /// <summary>
        /// The setter only replaces the field and raises no notification, unlike CustCount.
        /// </summary>
        public ObservableCollection<CustomerHolding> CustomerHoldings
        {
            get { return customerHoldings; }
            set
            {
                customerHoldings = value;
            }
        }
        /// <summary>
        /// Parses a JSON array into _customerHoldingJasonData and passes the whole list to
        /// UpdateDematList. The list count is written to the log when IsLog is on.
        /// </summary>
        public void ParseHoldingData(String jsonString)
        {
            try
            {
                JavaScriptSerializer jsonDe = new JavaScriptSerializer();
                // Malformed JSON throws here and is logged, and _customerHoldingJasonData keeps its previous list.
                _customerHoldingJasonData = jsonDe.Deserialize<List<JasonScripHolding>>(jsonString);
                UpdateDematList(_customerHoldingJasonData);

                if (Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(this, "Holding checking of scrips in stockview" + _customerHoldingJasonData.Count);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
        }
        /// <summary>
        /// The scrip code is passed through unchanged. AddUpdateCustomerHolding discards the rows
        /// if that scrip is not the selected one.
        /// </summary>
        public void ParseDPHoldingData(string jsonString, int scripCode)
        {
            try
            {
                JavaScriptSerializer jsonDe = new JavaScriptSerializer();
                // The parsed list is merged into the scrip's cache. A parse failure leaves both _customertHoldingJasonData
                // and the cache as they were.
                _customertHoldingJasonData = jsonDe.Deserialize<List<JasonCustHolding>>(jsonString);
                AddUpdateCustomerHolding(_customertHoldingJasonData, scripCode);

                if (Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(this, "Holding checking of scrips in stockview for Scripe code :" + scripCode + " record count : " + _customertHoldingJasonData.Count);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
        }

        /// <summary>
        /// Passes a header OrderInfo (Buy, MessageLength 5) and a list of exactly one order from
        /// InitilizeBulkOrderList to dr, and only when dr is set. InitilizeBulkOrderList returns an
        /// order even when it fails part way, so the list still has one entry.
        /// </summary>
        public void PlaceBulkOrder(PriceDetails pDetails)
        {
            try
            {
                OrderInfo customerInfoRequest = new OrderInfo();
                customerInfoRequest.OrderType = Constants.OrderType.Buy;
                customerInfoRequest.MessageLength = 5;

                List<OrderInfo> orderInfoList = new List<OrderInfo>();
                OrderInfo orderInfo = InitilizeBulkOrderList(pDetails);
                orderInfoList.Add(orderInfo);

                if (dr != null)
                {
                    dr(customerInfoRequest, orderInfoList);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError(this, Constants.EmptyStr + "Controller[StockViewCoreData] Exception in Method [PlaceBulkOrder]" + Constants.BaseRecordMarker + Ex.Message + "\r\t" + Ex.StackTrace);
            }
        }
        /// <summary>
        /// When All is true, the market watch list is passed on as it is. When All is false, the
        /// scrip is first added if no item has its code. AddToDictionary runs only when the list
        /// has at least one item.
        /// </summary>
        public void AddScripToMarketWatch(bool All, PriceDetails pDetails)
        {
            try
            {
                List<MarketWatchItem> lst = MarketWatchGridStackData.lstCompleteMarketWatchData;

                if (!All)
                {
                    MarketWatchItem obj = null;
                    try
                    {
                        // Any failure in the lookup or while building the new item is caught by
                        // the inner catch and logged. AddToDictionary then still runs with the
                        // list as it stands.
                        obj = lst.FirstOrDefault(x => x.ScripCode.Value == pDetails.ScripCode);
                        if (obj == null)
                        {
                            obj = new MarketWatchItem();
                            obj.ScripName = pDetails.ScripName;
                            obj.TickType = pDetails.ScripName.ToUpper();
                            obj.ScripCode = pDetails.ScripCode;
                            // int.Parse followed by ToString normalises the exchange type, so "02"
                            // becomes "2". A non-numeric value throws before lst.Add, so the scrip
                            // is not added.
                            obj.ExchangeType = int.Parse(GetExchangeType(pDetails.ScripCode)).ToString();
                            lst.Add(obj);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.LogError(this, ex.Message);
                    }
                }

                if (lst.Count > 0)
                {
                    MarketWatchGridStackData.AddToDictionary(GeneralEvents.Reference, Constants.BestFiveDataResponsePacketHandler, lst);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MarketWatchGridStackData.Reference, ex.ToString());
            }
        }
        /// <summary>
        /// Fills a Buy, Limit, Delivery order for NSE from the price details, dated with the
        /// transaction time. On an exception the error is logged and the partly filled object is
        /// still returned. Fields set before the failing step keep their values, and the rest stay
        /// as OrderInfo starts them.
        /// </summary>
        public OrderInfo InitilizeBulkOrderList(PriceDetails pDetail)
        {
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                orderInfo.ScripName = pDetail.ScripName;
                // Convert.ToInt32 followed by ToString normalises the exchange type here too, so
                // "02" becomes "2".
                orderInfo.ExchangeType = Convert.ToInt32(GetExchangeType(pDetail.ScripCode)).ToString();
                orderInfo.ScripCode = pDetail.ScripCode;
                // ScripInst is looked up from the ScripCode assigned just above, so these two
                // lines must stay in this order.
                orderInfo.ScripInst = Utility.GetExchangeName(orderInfo.ScripCode);
                orderInfo.OrderType = Constants.OrderType.Buy;
                orderInfo.OrderFor = "NSE";
                orderInfo.PriceType = Constants.OrderPriceType.Limit;
                orderInfo.OrderDate = ServerRequest_Orders.GetTransactionDateTime();
                orderInfo.TradeType = Constants.OrderTradeType.Delivery;
                orderInfo.TradeTypeText = Constants.OrderTradeType.Delivery.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(null, Constants.EmptyStr + "Core[StockViewCoreData] Exception in Method [InitilizeBulkOrderList]" + Constants.BaseRecordMarker + ex.Message + "\r\t" + ex.StackTrace);
            }
            return orderInfo;
        }
        /// <summary>
        /// Maps a value to one of three bands. For example, 29 gives "Req", 30 and 180 give "OK",
        /// and 181 gives "Exc". Zero and negative values fall under "Req".
        /// </summary>
        private string GetHoldingValueString(int qty)
        {
            try
            {
                if (qty < 30)
                {
                    return "Req";
                }
                else if ((qty >= 30) && (qty <= 180))
                {
                    return "OK";
                }
                return "Exc";
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError("Stock Scrip View", Ex.ToString());
                return null;
            }

        }
        /// <summary>
        /// When several _scripdetails entries share the scrip code, the first one's LTP is used.
        /// </summary>
        private float GetLtp(int strScripCode)
        {
            try
            {
                // When _scripdetails has no entry for the scrip, FirstOrDefault returns null and reading LTP
                // throws. That is logged, and 0 is returned, so holdings are then valued at a
                // price of 0.
                return _scripdetails.Where(x => x.ScripCode == strScripCode).FirstOrDefault().LTP;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError("StockView", Ex.ToString());
                return 0.0f;
            }
        }


        /// <summary>
        /// Returns the list object stored in dicCustomerScripHolding, so changes a caller makes to
        /// it change the cached rows. Returns null when the scrip has no cached list.
        /// </summary>
        internal List<CustomerHolding> GetScripWiseHolding(int Scripcode)
        {
            try
            {
                List<CustomerHolding> data = null;
                if (dicCustomerScripHolding.TryGetValue(Scripcode, out data))
                    return data;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError(this, Ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Uses the same split rule as DeleteOldDSFiles, but deletes only the login's files whose
        /// second piece equals VolumeHistoryFileName.
        /// </summary>
        private static void DeleteOldHldgFiles(DirectoryInfo directoryInfo)
        {
            FileInfo[] fileLists = directoryInfo.GetFiles();
            for (int i = 0; i < fileLists.Length; i++)
            {
                String[] spArr = fileLists[i].Name.Split(Constants.ChrAtTheRate);
                if (spArr.Length > 1 && spArr[0].Equals(ProtocolBuilder.GetLogin())
                    && spArr[1].Equals(Constants.VolumeHistoryFileName))
                {
                    File.Delete(fileLists[i].FullName);
                }
            }
        }

        /// <summary>
        /// Queues the refresh on the WPF dispatcher with BeginInvoke and returns at once. The
        /// try/catch here covers only the queuing, and exceptions inside the lambda are raised
        /// later on the dispatcher thread. The lambda takes none of the locks used in
        /// AddUpdateCustomerHolding while it changes advisorTable rows.
        /// </summary>
        private void ReloadGrid(List<CustomerHolding> advisorTable, int scripCode)
        {
            try
            {
                System.Windows.Threading.DispatcherOperation op = Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // IsLive is set to true whenever the lambda runs, even when no _scripdetails
                    // entry matches the scrip.
                    ClientInfo.Instance.IsLive = true;

                    float ltp = GetLtp(scripCode);
                    // Rows are recomputed once for each matching entry, and each pass uses the
                    // same ltp. With no match, the rows are left unchanged.
                    foreach (var item in _scripdetails)
                    {
                        if (item.ScripCode == scripCode)
                        {
                            foreach (var qItem in advisorTable)
                            {
                                qItem.LTP = item.LTP;
                                // Worked case: ltp 105 and NetTotal 4 give NetAmount 420 and band
                                // "Exc". With AvgPrice 100 and OpenQuantity 10, UnrealizedPL is
                                // (105 - 100) * 10 = 50.
                                qItem.NetAmount = Utility.RoundOfDecimal(ltp * Convert.ToInt64(qItem.NetTotal), 2);
                                qItem.HoldingValueString = GetHoldingValueString(qItem.NetAmount);
                                qItem.UnrealizedPL = Utility.RoundOfDecimal(((ltp - qItem.AvgPrice) * qItem.OpenQuantity), 2);
                            }
                        }

                    }
                }));
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError("StockViewCoreData", Ex.ToString());
            }
        }

        /// <summary>
        /// Merges parsed rows for one scrip into the cache, queues a price refresh, then saves the
        /// whole cache and sets CustCount. Only rows for SelectedScripCode are accepted. For any
        /// other scrip the method returns without changing or saving anything.
        /// </summary>
        public void AddUpdateCustomerHolding(List<JasonCustHolding> data, int scripCode)
        {
            try
            {
                if (SelectedScripCode != scripCode)
                {
                    return;
                }
                float ltp = GetLtp(scripCode);

                // dicCustomerScripHolding is locked so that the lookup-or-create step and the save below see a
                // consistent dictionary. The inner lock guards the scrip's own list while rows are
                // changed.
                lock (dicCustomerScripHolding)
                {
                    List<CustomerHolding> holdingTable = null;
                    if (dicCustomerScripHolding.TryGetValue(scripCode, out holdingTable))
                    {
                        lock (holdingTable)
                        {
                            foreach (var item in data)
                            {
                                // Rows with a null status are skipped, and status becomes the
                                // customer id through Convert.ToInt32. A non-numeric status
                                // throws, which ends the loop and skips the save and CustCount.
                                // Rows already changed stay changed, and both locks are released
                                // as the blocks exit.
                                if (item.status != null)
                                {
                                    int dRec = Convert.ToInt32(item.status);
                                    // Rows are matched by customer id. If one id appears twice in
                                    // a batch, the first occurrence adds a row and the second
                                    // updates that same row.
                                    CustomerHolding qholding = holdingTable.FirstOrDefault(x => x.CustomerId == dRec);
                                    if (qholding == null)
                                    {
                                        qholding = new CustomerHolding();

                                        qholding.ScripCode = scripCode;
                                        qholding.CustomerId = dRec;
                                        qholding.BuyQty = item.buyQty;
                                        qholding.SellQty = Convert.ToInt32(item.sellQty);
                                        qholding.OpenQuantity = Convert.ToInt32(item.netQty);
                                        qholding.NetTotal = Utility.RoundOfDecimal(item.openQty, 2);
                                        // Worked case: ltp 100, AvgPrice 90 and NetTotal 5 give
                                        // (100 - 90) * 5 = 50, which falls in the "OK" band.
                                        qholding.NetAmount = Utility.RoundOfDecimal((ltp - qholding.AvgPrice) * qholding.NetTotal, 2);
                                        qholding.HoldingValueString = GetHoldingValueString(qholding.NetAmount);
                                        holdingTable.Add(qholding);
                                    }
                                    else
                                    {
                                        // An existing row keeps its OpenQuantity. Only newly added
                                        // rows take netQty.
                                        qholding.CustomerId = dRec;
                                        qholding.ScripCode = scripCode;
                                        qholding.BuyQty = item.buyQty;
                                        qholding.SellQty = Convert.ToInt32(item.sellQty);
                                        qholding.NetTotal = Utility.RoundOfDecimal(item.openQty, 2);
                                        qholding.NetAmount = Utility.RoundOfDecimal((ltp - qholding.AvgPrice) * qholding.NetTotal, 2);
                                        qholding.HoldingValueString = GetHoldingValueString(qholding.NetAmount);
                                    }
                                }
                            }
                        }
                        // Runs after the inner lock is released but while dicCustomerScripHolding
                        // is still locked. It only queues work, so the lock is not held for the
                        // refresh itself.
                        ReloadGrid(holdingTable, scripCode);

                    }
                    else
                    {
                        // With no cached list, a new one is built without any lookup, so a
                        // customer id appearing twice in this batch gives two rows. The list is
                        // stored in the dictionary only after every row is built.
                        holdingTable = new List<CustomerHolding>();

                        foreach (var item in data)
                        {
                            if (item.status != null)
                            {
                                CustomerHolding qholding = new CustomerHolding();

                                qholding.ScripCode = scripCode;
                                qholding.CustomerId = Convert.ToInt32(item.status);
                                qholding.BuyQty = item.buyQty;
                                qholding.SellQty = Convert.ToInt32(item.sellQty);
                                qholding.OpenQuantity = Convert.ToInt32(item.netQty);
                                qholding.NetTotal = Utility.RoundOfDecimal(item.openQty, 2);
                                qholding.NetAmount = Utility.RoundOfDecimal((ltp - qholding.AvgPrice) * qholding.NetTotal, 2);
                                qholding.HoldingValueString = GetHoldingValueString(qholding.NetAmount);
                                holdingTable.Add(qholding);
                            }
                        }
                        dicCustomerScripHolding[scripCode] = holdingTable;
                        ReloadGrid(holdingTable, scripCode);
                    }
                }

                #region Save Data

                // The folder is created when missing, because DeleteOldHldgFiles calls GetFiles on
                // it, which throws for a missing directory.
                string sDir = FoldersPath.Reference.StockViewsUserDefinedFolderPath;
                DirectoryInfo filepath = new DirectoryInfo(sDir);
                if (!filepath.Exists)
                {
                    filepath.Create();
                }

                // The file name is the folder path, the login, ChrAtTheRate, the four-digit year
                // of ExchangeTime, and "_DMAT.tsp".
                string sFileName = sDir + ProtocolBuilder.GetLogin() + Constants.ChrAtTheRate + Constants.ExchangeTime.ToString("yyyy") + "_DMAT.tsp";

                // Old files are removed before the write. The removal matches on
                // VolumeHistoryFileName, not on the name built above.
                DeleteOldHldgFiles(filepath);

                // The whole dictionary for every scrip is saved, and this happens outside the lock
                // on dicCustomerScripHolding.
                Serializer.Serialize(dicCustomerScripHolding, Path.Combine(sDir, sFileName));
                #endregion

                CustCount = customerHoldings.Count;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError("UserControl_Net_Position[StockViewCoreData] Exception in Method [AddUpdateCustomerHolding]", Ex.ToString());
            }
        }
    }
}
