/*
 * Sizes and opens the mutual-fund order tool window, loads order details from the focused
 * mutual-fund market watch, and keeps a per-customer terms-and-conditions record in
 * MData.Instance.dicMFAuthHolder. It also builds and sends the profile, position, nominee,
 * scrip-master and order requests through oBO, processClient, RequestTracker or ExchangeSettings.
 * A typical flow runs ShowTermsnConditionWindow, then UpdateMFAuthentication, which opens or
 * refreshes the terms window; UpdateRemarks later records the server's acceptance on the same
 * dictionary entry. The static confirmation handlers take a split server message, look up the
 * stored order in Constants.DicMFOrderHistory by element 3, and pass a formatted text to
 * ProcessClient.SocketCallBackMethod. CallBack decodes raw socket bytes and forwards only a fixed
 * set of message types. Most methods catch and log their own exceptions, so a failure there ends
 * that call without reaching the caller.
 */
namespace Pelralix.TradeTiger
{
	using System;
	using System.Data;
	using System.Diagnostics;
	using System.Linq;
	using System.Text;
	using System.Windows;
	using System.Xml.Serialization;

	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.AddScrip;
	using Pelralix.TradeTiger.MarketDepth;
	using Pelralix.TradeTiger.Order;
	using Pelralix.TradeTiger.Research;
	using Pelralix.TradeTiger.Ticker;
	using Pelralix.TradeTiger.StrategySetting;
	using Pelralix.TradeTiger.OptionChain;
	using Pelralix.TradeTiger.Indices;
	using Pelralix.TradeTiger.RelativeStrength;
	using Pelralix.TradeTiger.SpanCalculator;
	using Pelralix.TradeTiger.MFMarketWatch;
	using Pelralix.TradeTiger.AdminReport;
	using Pelralix.TradeTiger.StockBoard;
	using Pelralix.TradeTiger.MFAddScrip;
	using Pelralix.TradeTiger.MFOrder;
	using Pelralix.TradeTiger.UserSettings;
	using Pelralix.TradeTiger.OrderReport;
	using Pelralix.TradeTiger.BulkOrder;
	using Pelralix.TradeTiger.AlertToTrade;
	using Pelralix.TradeTiger.OrderServices;
	using Pelralix.TradeTiger.MarketWatch;
	using Pelralix.TradeTiger.SheruAmibroker;
	using Pelralix.TradeTiger.ExchangeIndices;
	using Pelralix.TradeTiger.ReportServices;
	using Pelralix.TradeTiger.MFOrderReport;
	using Pelralix.TradeTiger.Ignite;
	using Pelralix.TradeTiger.IgniteScanner;
	using Pelralix.TradeTiger.AdvanceOptionChain;
	using Pelralix.TradeTiger.OptionCalculator;
	using Pelralix.MCastRawSocket;
	using Pelralix.RawSocket;
	using Pelralix.TradeTiger.PriceAlert;
	using Pelralix.TradeTiger.Downloader;

	using Pelralix.TradeTiger.TradeTigerLayer;
	using Pelralix.TradeTiger.TS.Equity;


	using Pelralix.TradeTiger.TS.MutualFund;
	using System.Windows.Controls;
	using Pelralix.TradeTiger.GraphSettings;

	using MFOrderType = Pelralix.TradeTiger.Global.Constants.MFOrderType;
	using MFOrderTradeType = Pelralix.TradeTiger.Global.Constants.MFOrderTradeType;
	using UserType = Pelralix.TradeTiger.Global.Constants.UserType;
	using RequestTranCode = Pelralix.TradeTiger.Global.Constants.RequestTranCode;

	#region TradeTigerClient
	/// <summary>
	/// A TradeTiger Client Encapsulating all the launching window properties and events 
	/// </summary>
	public sealed partial class TradeTigerClient
    {
        #region Private Function

        #region Launch Mutul Fund Normal Order Window & Method

        /// <summary>
        /// LaunchMFOrderScreen.
        /// </summary>
        /// <param name="type">type.</param>
        /// <param name="isHide">isHide.</param>
        /// <param name="customerCode">customerCode.</param>
        /// <param name="isbomuser">isbomuser.</param>
        private void LaunchMFOrderScreen(MFOrderType type, string customerCode, bool isHide, bool isbomuser)
        {
            // Picks the window height from a table keyed by order type, then by upper-cased
            // customer code ("T", or "H"/"F" sharing a row), then by isHide, and adds 10 for a
            // back-office user. The window is shown even when no branch sets a height.
            try
            {
                // Stays 0 for Pause, for any order type not listed and for a customer code other
                // than T, H or F. The window then opens with height 0, or 10 when isbomuser adds
                // its offset.
                int iHeight = 0;
                string custType;

				// In every branch that uses isHide, the isHide case is taller. For example, Buy
				// with "T" gives 345 when visible and 370 when hidden.
				switch (type)
                {
                    case MFOrderType.Buy:
                        // Upper-casing lets "t", "h" and "f" match. A null customerCode throws
                        // here, the catch logs it, and no window is shown.
                        custType = customerCode.ToUpper();
						
                        switch (custType)
                        {
                            case "T":
                                if (!isHide)
                                {
                                    iHeight = 345;
                                }
                                else
                                {
                                    iHeight = 370;
                                }

                                break;
                            // "H" and "F" share the same heights in each order type except Switch,
                            // where all three codes get the same value.
                            case "H":
                            case "F":
                                if (!isHide)
                                {
                                    iHeight = 360;
                                }
                                else
                                {
                                    iHeight = 380;
                                }

                                break;
                            default: break;
                        }

						// This is done for the open and close appeariance for forward pay
						if (isbomuser)
                        {
                            // Worked case: Buy, code "h", isHide true, back-office user gives 380
                            // + 10 = 390. With an unknown code it gives 0 + 10 = 10.
                            iHeight = iHeight + 10;
                        }

						break;
                    // SIP and SWP share one table, the tallest of the unhidden layouts apart from
                    // SellSelect and SellMax with "H" or "F".
                    case MFOrderType.SIP:
                    case MFOrderType.SWP:
                        custType = customerCode.ToUpper();
                        switch (custType)
                        {
                            case "T":
                                if (!isHide)
                                {
                                    iHeight = 420;
                                }
                                else
                                {
                                    iHeight = 465;
                                }

                                break;
                            case "H":
                            case "F":
                                if (!isHide)
                                {
                                    iHeight = 430;
                                }
                                else
                                {
                                    iHeight = 500;
                                }

                                break;
                            default: break;
                        }

						// This is done for the open and close appeariance for forward pay
						if (isbomuser)
                        {
                            iHeight = iHeight + 10;
                        }

						break;
                    // Lumpsum and ISPSB share the smallest table. For example, "F" hidden with a
                    // back-office user gives 270 + 10 = 280.
                    case MFOrderType.Lumpsum:
                    case MFOrderType.ISPSB:
                        custType = customerCode.ToUpper();
                        switch (custType)
                        {
                            case "T":
                                if (!isHide)
                                {
                                    iHeight = 230;
                                }
                                else
                                {
                                    iHeight = 255;
                                }

                                break;
                            case "H":
                            case "F":
                                if (!isHide)
                                {
                                    iHeight = 250;
                                }
                                else
                                {
                                    iHeight = 270;
                                }

                                break;
                            default: break;
                        }

						// This is done for the open and close appeariance for forward pay
						if (isbomuser)
                        {
                            iHeight = iHeight + 10;
                        }

                        break;
                    case MFOrderType.SUB:
						// A fixed height, applied without checking customer code, isHide or
						// isbomuser.
						iHeight = 250;//As of now SUB hardcode
						break;
                    case MFOrderType.Sell:
                        custType = customerCode.ToUpper();
                        switch (custType)
                        {
                            case "T":
                                if (!isHide)
                                {
                                    iHeight = 320;
                                }
                                else
                                {
                                    iHeight = 350;
                                }

                                break;
                            case "H":
                            case "F":
                                if (!isHide)
                                {
                                    iHeight = 340;
                                }
                                else
                                {
                                    iHeight = 370;
                                }

                                break;
                            default: break;
                        }

						// This is done for the open and close appeariance for forward pay
						if (isbomuser)
                        {
                            iHeight = iHeight + 10;
                        }

						break;
                    // SellSelect and SellMax have the widest spread: "H" or "F" hidden reaches
                    // 515, or 525 for a back-office user.
                    case MFOrderType.SellSelect:
                    case MFOrderType.SellMax:
                        custType = customerCode.ToUpper();
                        switch (custType)
                        {
                            case "T":
                                if (!isHide)
                                {
                                    iHeight = 325;
                                }
                                else
                                {
                                    iHeight = 385;
                                }

                                break;
                            case "H":
                            case "F":
                                if (!isHide)
                                {
                                    iHeight = 390;
                                }
                                else
                                {
                                    iHeight = 515;
                                }

                                break;
                            default: break;
                        }

						// This is done for the open and close appeariance for forward pay
						if (isbomuser)
                        {
                            iHeight = iHeight + 10;
                        }

						break;
                    // All known codes get 265, and isHide and isbomuser are not applied. An
                    // unknown code leaves the height at 0.
                    case MFOrderType.Switch:
                        custType = customerCode.ToUpper();

						switch (custType)
                        {
                            case "T":
                                iHeight = 265;
                                break;
                            case "H":
                            case "F":
                                iHeight = 265;
                                break;
                            default:
                                break;
                        }

						break;
                    // Pause sets no height, so the window is requested at height 0.
                    case MFOrderType.Pause:
                        break;
                    default: break;
                }

                // The window always opens at position (200,200) with width 400. Only the height
                // varies.
                Utils.ShowViewModel(Singleton<ProcessClient>.Instance.ToolWndMFOrder, new Point(200, 200), new Size(400, iHeight));
                bool isMFOrderScreenOpened = Singleton<ProcessClient>.Instance.IsToolWindowOpened(Singleton<ProcessClient>.Instance.ToolWndMFOrder.Name, true);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("LaunchMFOrderScreen" + exc.Message + exc.StackTrace);
            }
        }

        /// <summary>
        /// Load Default MAXSellOrder
        /// </summary>
        private void LoadDefaultMAXSellOrderScreen(object sender, string customerCode)
        {
            // The customerCode string itself is sent as the request payload, not wrapped in a
            // header.
            oBO.SendRequest(customerCode, false);
        }

        /// <summary>
        /// Send Scrip Details for MF Order
        /// </summary>
        /// <param name="sender">Send</param>
        /// <param name="CustomerCode">Customer Code</param>
        private void SendScripDetailMFOrder(object sender, string CustomerCode)
        {
            // The scrip-master request for the customer is built and sent by processMFOrder.
            processMFOrder.SendRequestForMFOrderScripMaster(CustomerCode);
        }

		/// <summary>
		/// Send MFOrderRequest
		/// </summary>
		/// <param name="sender">Send</param>
		/// <param name="order">order</param>
		/// <param name="CustomerCode">Customer Code</param>
		private void SendMFOrderReq(object sender, string order, string CustomerCode)
        {
            try
            {
                // The IsNewOrderControl flag chooses which connection the same MFOrderRequest
                // packet goes through.
                if (Constants.IsNewOrderControl)
                {
                    // If the tracker has no entry for this client, nothing is sent and nothing is
                    // logged.
                    if (Singleton<RequestTracker>.Instance[this] != null)
                    {
						MarketData.SendMFOrderReq(Singleton<RequestTracker>.Instance[this], RequestPacketBuilder.BuildMFOrderRequest(this, order, CustomerCode, RequestTranCode.MFOrderRequest));
                    }
                }
                else
                {
					// The older path sends through the ExchangeSettings entry for this client,
					// with no null check. Any exception it raises is logged below.
					MarketData.SendMFOrderReq(Singleton<ExchangeSettings>.Instance[this], RequestPacketBuilder.BuildMFOrderRequest(this, order, CustomerCode, RequestTranCode.MFOrderRequest));
                }
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn(exc);
            }
        }

        /// <summary>
        /// Update MFAuthentication
        /// </summary>
        /// <param name="type">Order Type</param>
        /// <param name="tradetype">Order Type</param>
        /// <param name="customerID">Customer Id</param>
        private void UpdateMFAuthentication(MFOrderType type, MFOrderTradeType tradetype, string customerID)
        {
            try
            {
                // The lock covers both the presence check and the add or update, so two callers
                // for the same customer cannot both add an entry.
                lock (MData.Instance.dicMFAuthHolder)
                {
                    // The first request for a customer creates the record and opens the terms
                    // window. Later requests reuse the record and only refresh the window's data.
                    if (!MData.Instance.dicMFAuthHolder.ContainsKey(customerID))
                    {
                        // The MFOrderType argument is stored in TradeType and the MFOrderTradeType
                        // argument in OrderType. Code that reads this entry must use the same
                        // pairing.
                        MData.Instance.dicMFAuthHolder.Add(customerID, new MFAuthentication() { TradeType = type, OrderType = tradetype });
                        BeginInvokeTermsnConditionWindow(this, customerID);
                    }
                    else
                    {
                        // Updating the existing entry in place keeps its AcceptedStatus and
                        // Remarks from earlier responses.
                        MData.Instance.dicMFAuthHolder[customerID].TradeType = type;
                        MData.Instance.dicMFAuthHolder[customerID].OrderType = tradetype;
                        GetDataTermsnCoditionWindow(this, customerID);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("UpdateMFAuthentication" + exc.Message + exc.StackTrace);
            }
        }        
		#endregion
      #endregion

        #region Public Functions

		/// <summary>
		/// ShowTermsnConditionWindow.
		/// </summary>
		/// <param name="orderType">OrderType.</param>
		/// <param name="orderTradeType">TradeType.</param>
		/// <param name="customerID">CustomerID.</param>
		public void ShowTermsnConditionWindow(MFOrderType orderType, MFOrderTradeType orderTradeType, string customerID)
        {
            try
            {
				// When the terminal is unlocked, the authentication record is updated directly.
				// Otherwise an unlock is tried first.
				if (!Constants.IsTerminalLocked)
                {
                    UpdateMFAuthentication(orderType, orderTradeType, customerID);
                }
                else
                {
                    // UnLockTerminal is given Message.Trying_to_Connect as its message. The result
                    // is read from ProcessClient's IsUnlockSucces flag, not from a return value.
                    Extensions.UnLockTerminal(this, Message.Trying_to_Connect);
                    if (Singleton<ProcessClient>.Instance.IsUnlockSucces)
                    {
                        UpdateMFAuthentication(orderType, orderTradeType, customerID);
                        // The flag is cleared after use, so the next locked call needs a fresh
                        // successful unlock. If the unlock fails, the request is dropped without
                        // logging.
                        Singleton<ProcessClient>.Instance.IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("ShowTermsnConditionWindow" + exc.Message + exc.StackTrace);
            }
        }
       
        /// <summary>
        /// Get CustomerId Based On Current User login for MF.
        /// </summary>
        public string GetCustomerId()
        {
            try
            {
                string customerId = string.Empty;
                // Any user type other than BackOffice, IB or Advisor leaves the ID empty.
                switch (Singleton<HelperMethods>.Instance.ActiveTradeUser)
                {
                    case UserType.BackOffice:
                        // A null or whitespace-only back-office ID counts as missing, so an empty
                        // string is returned.
                        if (Singleton<ProcessClient>.Instance.BOCustomerId != null)
                        {
                            if (Singleton<ProcessClient>.Instance.BOCustomerId.Trim().Length > 0)
                            {
                                customerId = Singleton<ProcessClient>.Instance.BOCustomerId;
                            }
                        }
                        break;
                    case UserType.IB:
                        if (Singleton<ClientAuthentication>.Instance.MainUstomerCode != null)
                        {
                            if (Singleton<ClientAuthentication>.Instance.MainUstomerCode.Trim().Length > 0)
                            {
                                customerId = Singleton<ClientAuthentication>.Instance.MainUstomerCode;
                            }
                        }
                        break;
                    case UserType.Advisor:
                        // For an Advisor, the back-office ID is used when it is non-blank. When
                        // advance orders are enabled it is used even if blank or whitespace.
                        if ((Singleton<ProcessClient>.Instance.BOCustomerId != null && Singleton<ProcessClient>.Instance.BOCustomerId.Trim().Length > 0) || Singleton<Exchange>.Instance.IsAdvanceOrderEnabled)
                        {
                            // The null-coalesce covers the advance-order case, where BOCustomerId
                            // may be null.
                            customerId = Singleton<ProcessClient>.Instance.BOCustomerId ?? string.Empty;
                        }
                        break;
                }
                return customerId;
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn(exc);
            }

            // Reached only after an exception, so callers see an empty ID rather than a failure.
            return string.Empty;
        }

        /// <summary>
        /// UpdateRemarks.
        /// </summary>
		/// <param name="oTermsnConditionResponce">Terms and Condition.</param>
        public void UpdateRemarks(TermsnConditionResponce oTermsnConditionResponce)
        {
            try
            {
                // A response for a customer with no record still refreshes the terms window, with
                // nothing stored.
                if (MData.Instance.dicMFAuthHolder.ContainsKey(oTermsnConditionResponce.CustomerId))
                {
                    MFAuthentication authentication = MData.Instance.dicMFAuthHolder[oTermsnConditionResponce.CustomerId];
                    // Only "Y" and "N" change the status. Any other value keeps the previous
                    // status, but the remarks below are still overwritten.
                    switch (oTermsnConditionResponce.Acceptstatus)
                    {
                        case "Y":
							authentication.AcceptedStatus = MFAuthAccepted.Accepted;
							break;
                        case "N":
							authentication.AcceptedStatus = MFAuthAccepted.Failure;
							break;
                    }
                    authentication.Remarks = oTermsnConditionResponce.Remarks;
                }
                // The refresh runs after the record changes, so the window reads the updated
                // status and remarks.
                GetDataTermsnCoditionWindow(this, oTermsnConditionResponce.CustomerId);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("UpdateRemarks" + exc.Message + exc.StackTrace);
            }
        }


		/// <summary>
		/// Sends a request for the Customer Profile
		/// </summary>
		/// <param name="CustomerId">The Customer Id</param>
        public void ProcessRequestCustomerProfile(string CustomerId)
        {
            try
            {
                // The argument is only checked for emptiness. The ID placed in the request comes
                // from GetCustomerId.
                if (string.IsNullOrEmpty(CustomerId)) { return; }
                CustomerProfileReport request = new CustomerProfileReport();
                OrderReportHeader reportHeader = new OrderReportHeader();
                // The session ID and message type go through Extensions.GetValue by reference,
                // which is why the message type is first copied into a local.
                reportHeader.SeesionId = Extensions.GetValue(ref Constants.SessionID);
                int messageType = 1628;
                reportHeader.MessageType = Extensions.GetValue(ref messageType);
                // The product code is formatted by Extensions.GetValue using the header's own
                // GetLength().
                reportHeader.ProductCode = Extensions.GetValue(reportHeader.GetLength(), Constants.MFProductCode);
                reportHeader.SourceID = Constants.MFSourceID;
                reportHeader.ExchangeCode = string.Empty;
                reportHeader.WorkstationID = string.Empty;
                reportHeader.EndofTail = string.Empty;
                reportHeader.ProcessID = Constants.MFProductCode;
                request.OrderHead = reportHeader;
                request.CustomerID = GetCustomerId();
                // The request's ToString() produces the wire text sent through oBO.
                oBO.SendRequest(request.ToString(), false);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("ProcessRequestCustomerProfile" + exc.Message + exc.StackTrace);
            }
        }
		/// <summary>
		/// Sends the request for Customer Position
		/// </summary>
		/// <param name="CustomerId">The Customer Id</param>
        public void ProcessRequestCustomerPosition(string CustomerId)
        {
            try
            {
                // Same layout as the profile request but with message type 1629. It is skipped for
                // a null or empty argument.
                if (string.IsNullOrEmpty(CustomerId)) { return; }
                PositionReport request = new PositionReport();
                OrderReportHeader reportHeader = new OrderReportHeader();
                reportHeader.SeesionId = Extensions.GetValue(ref Constants.SessionID);
                int messageType = 1629;
                reportHeader.MessageType = Extensions.GetValue(ref messageType);
                reportHeader.ProductCode = Extensions.GetValue(reportHeader.GetLength(), Constants.MFProductCode);
                reportHeader.SourceID = Constants.MFSourceID;
                reportHeader.ExchangeCode = string.Empty;
                reportHeader.WorkstationID = string.Empty;
                reportHeader.EndofTail = string.Empty;
                reportHeader.ProcessID = Constants.MFProductCode;
                request.OrderHead = reportHeader;
                request.CustomerID = GetCustomerId();
                oBO.SendRequest(request.ToString(), false);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("ProcessRequestCustomerPosition" + exc.Message + exc.StackTrace);
            }
        }


		/// <summary>
		/// Sends a request for the Nominee Details.
		/// </summary>
		/// <param name="CustomerId">Customer Profile</param>
        public void ProcessRequestCustomerNamineeDetails(string CustomerId)
        {
            try
            {
                // Unlike the profile and position requests, this one has no empty-ID guard, so it
                // is sent whatever the argument is.
                NamineeRequest request = new NamineeRequest();
                OrderReportHeader reportHeader = new OrderReportHeader();
                reportHeader.SeesionId = Extensions.GetValue(ref Constants.SessionID);
                int messageType = 1631;
                reportHeader.MessageType = Extensions.GetValue(ref messageType);
                reportHeader.ProductCode = Extensions.GetValue(reportHeader.GetLength(), Constants.MFProductCode);
                reportHeader.SourceID = Constants.MFSourceID;
                reportHeader.ExchangeCode = string.Empty;
                reportHeader.WorkstationID = string.Empty;
                reportHeader.EndofTail = string.Empty;
                reportHeader.ProcessID = Constants.MFProductCode;
                request.OrderHead = reportHeader;
                request.CustomerID = GetCustomerId();
                oBO.SendRequest(request.ToString(), false);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("ProcessRequestCustomerPosition" + exc.Message + exc.StackTrace);
            }
        }

        #region Launch Mutul Fund Normal Order Window

        /// <summary>
        /// LaunchMFNewOrderScreen Order.
        /// </summary>
		/// <param name="type">MFOrderType.</param>
		/// <param name="tradetype">TradeType.</param>
		/// <param name="customerID">CustomerID.</param>
        private void LaunchMFOrderWindow(MFOrderType type, MFOrderTradeType tradetype, string customerID)
        {
            try
            {
                // An order window is loaded only when at least one mutual-fund market watch exists
                // and one has been focused. Otherwise nothing happens.
                if (processMFMarketWatch.DicMFMarketWatchCollection.Count > 0)
                {
                    if (Constants.LastFocusedMFMarketWatch.Length != 0)
                    {
                        MFOrderInfo mfOrderInfo = null;
                        if (Constants.LastFocusedMFMarketWatch.Length > 0)
                        {
                            // Builds the order details from the last focused watch for the
                            // requested type and trade type. Any exception from the lookup is
                            // caught and logged below.
                            mfOrderInfo = processMFMarketWatch.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].ToOrderInfo(type, tradetype);
                        }

						// When the watch cannot produce order details, the order window is left as
						// it was.
						if (mfOrderInfo == null)
						{
							return;
						}

						// Loads the details into the already created normal order window; this
						// method does not open or size it.
						oNormalOrderWindow.LoadOrderDetails(mfOrderInfo);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("LaunchMFOrderWindow" + exc.Message + exc.StackTrace);
            }
        }
        #endregion
        
        /// <summary>
        /// MFOrderConfirm Responce.
        /// </summary>
        /// <param name="data">data.</param>
        public static void MFOrderConfirmation(string[] data)
        {
            try
            {
                string orderStatus = string.Empty;
                // Element 3 of the split message is the key used to find the stored order placed
                // earlier. Every other field except the status and the three key=value fields
                // comes from that stored order.
                MFOrderInfo mfOrderInfo = OrderExtensionMethods.GetMFOrderFromHistory(Constants.DicMFOrderHistory, data[3]);
				// The status is taken raw from element 7. It is not a key=value field like
				// elements 9 to 11.
				orderStatus = data[7];
                MFOrderConfirmationMessage confirmOrder = new MFOrderConfirmationMessage();

				confirmOrder.OrderStatus = orderStatus;
                // Takes the text between the first and second '='. For "ORD=123" this gives "123".
                // An element with no '=' throws, and the whole confirmation is dropped and logged.
                confirmOrder.OrderNo = data[9].Split('=')[1];
                confirmOrder.FolioNo = data[10].Split('=')[1];
                // Trim treats Message.Date_Format as a set of characters, so any of those
                // characters are stripped from both ends, not the format text as a whole.
                confirmOrder.OrderStatusMessage = data[11].Split('=')[1].Trim(Message.Date_Format.ToCharArray());

				confirmOrder.OrderType = mfOrderInfo.OrderType;
                confirmOrder.OrderTradeType = mfOrderInfo.OrderTradeType;
                DateTime orderStatusTime = DateTime.Now;
                // The status time is the local time at which this client processed the message,
                // not a time sent by the server.
                confirmOrder.OrderStatusDateTime = Utils.GetTimeFormat(ref orderStatusTime);
                confirmOrder.CustomerCode = mfOrderInfo.CustomerCode;
                confirmOrder.SchemeCode = mfOrderInfo.SchemeCode;
                double totalUnits = mfOrderInfo.TotalUnits;
                // Units are passed through the price formatter, so they are shown with the same
                // formatting as prices.
                confirmOrder.TotalUnits = Utils.GetPriceFormat(ref totalUnits);
                mfOrderInfo.FrequencyType = mfOrderInfo.FreType;
                confirmOrder.TotalAmount = mfOrderInfo.TotalAmount;
                confirmOrder.StartDate = mfOrderInfo.Startdate;
                confirmOrder.EndDate = mfOrderInfo.Enddate;

				// The message text and DefaultCheck go to the shared socket callback for display.
				ProcessClient.SocketCallBackMethod(confirmOrder.ToString(), confirmOrder.DefaultCheck);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("MFOrderConfirmation" + exc.Message + exc.StackTrace);
            }
        }

        /// <summary>
        /// Blackbox SOP MFOrderConfirm Responce.
        /// </summary>
        /// <param name="data">data.</param>
        public static void SOPMFOrderConfirmation(string[] data)
        {
            try
            {
                // Looked up by element 3 like the normal confirmation, but the status here comes
                // from the value part of element 9.
                MFOrderInfo mfOrderInfo = OrderExtensionMethods.GetMFOrderFromHistory(Constants.DicMFOrderHistory, data[3]);

				string OrderStatus = data[9].Split('=')[1];
				StringBuilder sb = new StringBuilder();

				// Only status "T" builds a rejection text. Any other status leaves the builder
				// empty.
				if (OrderStatus.Equals("T"))
                {
                    sb.Append(Constants.CompanyName).Append("#Internal Rejected for ");
                    sb.Append(Constants.CompanyName).Append(" client |O#| Client ID #").Append(mfOrderInfo.CustomerCode).Append("$|");
                    // The order number slot is always filled with an empty value.
                    sb.Append(" order #|O#").Append("").Append("$|");
                    sb.Append(" order time #C|O#").Append(mfOrderInfo.EntryTime).Append("$|");
                    sb.Append(" scheme #|O#").Append(mfOrderInfo.SchemeCode).Append("$|");
                    sb.Append(" SOP unit #").Append(mfOrderInfo.SopUnits).Append("$|");
                    sb.Append(" Sop Value #").Append(mfOrderInfo.TotalAmount).Append("$|");
                }

				// Called even when no text was built, so an empty message is passed to the
				// callback for statuses other than "T".
				ProcessClient.SocketCallBackMethod(sb.ToString(), Constants.ShowOrderMessage);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("SOPMFOrderConfirmation" + exc.Message + exc.StackTrace);
            }
        }

		/// <summary>
		/// ProcessMF Order.
		/// </summary>
		/// <param name="inData">rawdata.</param>
        public static void ProcessUpdateSOPOrder(string[] inData)
        {
            try
            {
                // The value part of element 9 has any '@' removed from both ends. For example,
                // "STATUS=Y@" gives "Y".
                string orderStatus = inData[9].Split('=')[1].Trim('@');
                MFOrderInfo mfOrderInfo = OrderExtensionMethods.GetMFOrderFromHistory(Constants.DicMFOrderHistory, inData[3]);
				StringBuilder sb = new StringBuilder();

                // The check is case-sensitive: only an upper-case "Y" builds the accepted text.
                if (orderStatus.Equals("Y"))
                {
                    sb.Append(Constants.CompanyName).Append("#BlackBox Accepted for ");
                    sb.Append("|O#Pending with exchange#").Append("$|");
                    sb.Append(" scheme #|O#").Append(mfOrderInfo.SchemeCode.ToUpper()).Append("$|");
                    // TotalAmount is upper-cased as a string, the same as the scheme code.
                    sb.Append(" Sop Value #|O#").Append(mfOrderInfo.TotalAmount.ToUpper()).Append("$|");
                    sb.Append(" status #|O#").Append(orderStatus).Append("$|");
                }

				// As with the SOP rejection, an empty text is still passed on when the status is
				// not "Y".
				ProcessClient.SocketCallBackMethod(sb.ToString(), Constants.ShowOrderMessage);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn("ProcessUpdateSOPOrder" + exc.Message + exc.StackTrace);
            }
        }

		/// <summary>
		/// SendCustomerProfile Request Packet.
		/// </summary>
        private void SendCustomerProfile()
        {
            // Unlike the request methods above, this one has no try/catch, so exceptions reach the
            // caller. It also builds the body by hand instead of through a request object.
            Logger.Logger.Instance.Debug("SendCustomerProfile - Called.....");
            string customerId = Constants.BlankSpace;
            StringBuilder outData = new StringBuilder();
            OrderReportHeader reportHeader = new OrderReportHeader();
            reportHeader.SeesionId = Extensions.GetValue(ref Constants.SessionID);
            int messageType = 1932;
            reportHeader.MessageType = Extensions.GetValue(ref messageType);
            reportHeader.ProductCode = Extensions.GetValue(reportHeader.GetLength(), Constants.ConstantOrder);
            reportHeader.SourceID = Constants.ProdType;
            reportHeader.ExchangeCode = Constants.LocalExchange;
            reportHeader.EndofTail = string.Empty;
            reportHeader.ProcessID = Constants.ConstantOrder;
            // The body fields are main customer code, timestamp, requested customer ID and HMAC.
            // SplitChar follows each of the first three.
            outData.Append(reportHeader.ToString()).Append(Singleton<ClientAuthentication>.Instance.MainUstomerCode).Append(Constants.SplitChar);
            outData.Append(Utils.GetCurrentTimeStamp()).Append(Constants.SplitChar);
            // Constants.BlankSpace is used as the customer ID when no profile customer code has
            // been set.
            if (!string.IsNullOrEmpty(Constants.MFProfileCustomerCode))
            {
                customerId = Constants.MFProfileCustomerCode;
            }

			outData.Append(customerId).Append(Constants.SplitChar);
            // Constants.HMAC closes the packet with no separator after it.
            outData.Append(Constants.HMAC);
            oBO.SendRequest(outData.ToString(), false);
            Logger.Logger.Instance.Debug("SendCustomerProfile - Exit.....");
        }

		/// <summary>
		/// SendCustomerProfile Request Packet.
		/// </summary>
        private void SendCustomerPosition()
        {
            // Same layout and exception behaviour as SendCustomerProfile, but with message type
            // 1933 and the position customer code.
            StringBuilder outData = new StringBuilder();
            OrderReportHeader reportHeader = new OrderReportHeader();
            reportHeader.SeesionId = Extensions.GetValue(ref Constants.SessionID);
            int messageType = 1933;
            reportHeader.MessageType = Extensions.GetValue(ref messageType);
            reportHeader.ProductCode = Extensions.GetValue(reportHeader.GetLength(), Constants.ConstantOrder);
            reportHeader.SourceID = Constants.ProdType;
            reportHeader.ExchangeCode = Constants.LocalExchange;
            reportHeader.EndofTail = string.Empty;
            reportHeader.ProcessID = Constants.ConstantOrder;
            outData.Append(reportHeader.ToString()).Append(Singleton<ClientAuthentication>.Instance.MainUstomerCode).Append(Constants.SplitChar);
            outData.Append(Utils.GetCurrentTimeStamp()).Append(Constants.SplitChar);
            string customerId = Constants.BlankSpace;
            if (!string.IsNullOrEmpty(Constants.MFPositionCustomerCode))
            {
                customerId = Constants.MFPositionCustomerCode;
            }

			outData.Append(customerId).Append(Constants.SplitChar);
            outData.Append(Constants.HMAC);
            oBO.SendRequest(outData.ToString(), false);
        }

		/// <summary>
		/// Callback function from the server
		/// </summary>
		/// <param name="sender">An object typically referencing the sender</param>
		/// <param name="e">Data received from the server</param>
        private void CallBack(object sender, DataInEventArgs e)
        {
            try
            {
                // The received bytes are decoded as ASCII. Anything shorter than 9 characters is
                // ignored.
                string response = Encoding.ASCII.GetString(e.TextA);
                if (response == null || response.Length < 9)
                {
                    return;
                }

				// Only messages without the OrderMatch.REQ marker carry a five-character length
				// prefix that needs stripping.
				if (response.IndexOf(OrderMatch.REQ) == -1)
                {
					// The prefix is parsed as a decimal number. A non-numeric prefix throws, and
					// the message is dropped and logged.
					int iRespLength = Convert.ToInt32(response.Substring(0, 5));
                    // Removes the 5-character prefix and the last character. A 20-character
                    // response becomes a 14-character body.
                    response = response.Substring(5, response.Length - 6);
                    // The declared length must count everything after the prefix. For the
                    // 20-character case, "00015" matches because 15 = 14 + 1. On a mismatch the
                    // stripped body is kept unchanged.
                    if (iRespLength == response.Length + 1)
                    {
                        response = response.Replace(Message.ReponseLengthMisMatch, OrderMatch.ONTR);
                        // Puts the lower-cased name of Constants.ExCode.None before a body whose
                        // length matched.
                        response = string.Concat(Constants.ExCode.None.ToString().ToLower(), response);
                    }
                }

				// The message type sits between the first two OrderMatch.ONTR occurrences.
				int startIndx = response.IndexOf(OrderMatch.ONTR, 0);
				// If ONTR is missing, both indexes are -1. If it appears once, the end is -1.
				// Either way the check below fails and the message is dropped.
				int endIndx = response.IndexOf(OrderMatch.ONTR, startIndx + 1);
				string messageType;

				if (startIndx < endIndx)
                {
                    // Skips one character after the first occurrence. Occurrences at 3 and 8 give
                    // Substring(4, 4), which is characters 4 to 7.
                    messageType = response.Substring(startIndx + 1, endIndx - startIndx - 1);

					// The comparison is case-sensitive. Any type not in this list is ignored
					// without logging.
					if (string.Compare(messageType, "2704") == 0
						|| string.Compare(messageType, Extensions.GetValue(ref Constants.SessionID)) == 0
						|| string.Compare(messageType, "RESTLRPT") == 0
						|| string.Compare(messageType, OrderMatch.ONSR) == 0
						|| string.Compare(messageType, "ORD") == 0
						|| string.Compare(messageType, OrderMatch.ONOR) == 0)
					{
						// Matching messages go on to Oclient with processClient's primary client,
						// unchanged apart from the decoding above.
						Oclient.CallbackMethod(processClient.PrimClient, response);
					}
				}
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.Warn(exc);
            }
        }
        #endregion
    }
    #endregion
}
