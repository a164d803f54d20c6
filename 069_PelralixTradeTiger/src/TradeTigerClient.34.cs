namespace Pelralix.TradeTiger
{
	using ActiproSoftware.Windows.Controls.Docking;
	using Pelralix.TradeTiger.Chart;
	using Pelralix.TradeTiger.CustomMessageBox;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.Links;
	using Pelralix.TradeTiger.MarketWatch;
	using Pelralix.TradeTiger.OrderReport;
	using Pelralix.TradeTiger.OrderServices;
	using Pelralix.TradeTiger.TradeTigerLayer;
	using Pelralix.TradeTiger.TraderLibrary;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using System.Windows.Threading;
	using Constants = Pelralix.TradeTiger.Global.Constants;

	public sealed partial class TradeTigerClient
	{
		#region MethodsForHeatMap

		void SendHeatmap(List<Global.MarketWatchItem> mItem)
		{
			// The post-increment gives each heat map a distinct name: with HeatmapCount at 2 the
			// name is "HeatMap2", and the count becomes 3.
			MainWindow.Reference.AddHeatMap("HeatMap" + (this.FeedServerExchanges.HeatmapCount++), "1Tick Graph", mItem, 0, null);
		}

		#endregion MethodsForHeatMap

		#region MiscellaneousMethods

		public void UpdatePriceAlert(DataModel.Tick tick)
		{
			try
			{
				if (MW3Manager.Instance.CurrentMarketWatch != null)
				{
					// Alert values are applied on the market watch's own dispatcher, because ticks
					// arrive off the UI thread. Without a current market watch the tick is
					// dropped.
					_ = MW3Manager.Instance.CurrentMarketWatch.Dispatcher.BeginInvoke(new Action(() =>
					{
						MW3Manager.Instance.UpdateAlertValues(tick);
					}), DispatcherPriority.Normal);
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		private void HandleTradeRequest(string message, string scripInformation, List<Global.MarketWatchItem> items)
		{
			this.HandleTradeRequest(null, message, scripInformation, items);
		}

		private void HandleTradeRequest(object sender, string message, string scripInformation, List<Global.MarketWatchItem> items)
		{
			int iReadingCount = 0;
			bool isClearChart = true;
			try
			{
				// Only the first container whose base is a "1Tick Graph" becomes LastFocusChart,
				// and the loop stops there. A graph whose Tag is null also stops the search, with
				// nothing counted.
				foreach (GraphContainer graph in this.FeedServerExchanges.DicGraphCollection.Values)
				{
					GraphBaseContainer graphBaseContainer = null;
					// Parent must be read on the control's own thread, so the lookup is marshalled
					// with Invoke when called from another thread.
					if (graph.InvokeRequired)
					{
						_ = graph.Invoke(new MethodInvoker(() =>
						{
							// The GraphBaseContainer is expected three parents up the control
							// tree. With any other nesting, "as" yields null and the graph is
							// skipped.
							graphBaseContainer = graph.Parent.Parent.Parent as GraphBaseContainer;
						}));
					}
					else
					{
						graphBaseContainer = graph.Parent.Parent.Parent as GraphBaseContainer;
					}

					if (graphBaseContainer != null)
					{
						if (graphBaseContainer.GraphType.Equals("1Tick Graph"))
						{
							ToolWindow chartWindow = (ToolWindow)graph.Tag;
							if (chartWindow == null)
							{
								break;
							}

							Constants.RecentlyOpenedGraph = chartWindow.Name;
							try
							{
								// RecentlyOpenedGraph is already set before this lookup. If the
								// window name is not a key in the dictionary, the error is
								// reported and the loop still counts a match.
								LastFocusChart = this.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
							}
							catch (Exception ex)
							{
								MessageDispatcher.Instance.ShowPopupMessage("HandleTradeRequest.Error : " + ex);
							}

							iReadingCount++;
							break;
						}
					}
				}
				// The chart is cleared unless a 1Tick graph was found, and a found graph keeps it.
				// The second Count check repeats the first and never changes the result.
				if (this.FeedServerExchanges.DicGraphCollection.Count == 0)
				{
					isClearChart = true;
				}
				else if (iReadingCount == 0)
				{
					isClearChart = true;
				}
				else
				{
					isClearChart = false;
				}
				if (this.FeedServerExchanges.DicGraphCollection.Count == 0)
				{
					isClearChart = true;
				}

				// When charts are disabled, no order window is opened for the trade request.
				if (Utilities.SetSettings.ShowChart)
				{
					this.CreateOrderWindow(message, scripInformation, isClearChart, false, false, false, "TradeRequest", items);
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		private void LoadBrowser()
		{
			// Only BackOffice users with the browser enabled get the secure-works page. Everyone
			// else, including those with the browser disabled, gets the allocation report instead.
			if (ApplicationSettings.EnableBrowser)
			{
				if (ClientInfo.UserType == Constants.UserType.BackOffice)
				{
					// The Gecko path also passes the pre-login page message, while the other path
					// gets only the URL and the display name.
					if (Constants.IsGeckoBrowEnabled)
					{
						MainWindow.Reference.OpenNewNavigation(PortalLinks.RedirectToSecureWorks.ToString(), DisplayNames.BrowserDisplayName, Messages.PreLoginWebPage, null);
						return;
					}

					MainWindow.Reference.OpenNewNavigation(PortalLinks.RedirectToSecureWorks, DisplayNames.BrowserDisplayName);
					return;
				}
			}

			MainWindow.Reference.OpenNextLevelWindows(ReportLinks.AllocationReport(), DisplayNames.BrowserDisplayName, string.Empty);
		}

		private void OpenBrowser()
		{
			MainWindow.Reference.OpenNextLevelWindows(ReportLinks.AllocationReport(), DisplayNames.BrowserDisplayName, string.Empty);
		}

		private void OpenReportWindow(Global.ReportsName reportType, string gridName)
		{
			try
			{
				if (reportType == Global.ReportsName.FONetPositionReport)
				{
					MainWindow.Reference.OpenTurnOverReport(DisplayNames.DerivativeSummaryScreenNameText, gridName, false);
				}
				else if (reportType == Global.ReportsName.DerivativeULSummary)
				{
					MainWindow.Reference.OpenULWiseReport(DisplayNames.DerivativeSummaryScreenNameText, gridName, false);
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		private void ShowReportWindow(Global.ReportsName reportType, string gridName)
		{
			try
			{
				switch (reportType)
				{
					case Global.ReportsName.DrawDownReport:
						// Only the draw-down report is reset before opening. The other report
						// types reopen with their existing state.
						this.ResetReportWindow(Global.ReportsName.DrawDownReport);
						MainWindow.Reference.OpenDrawDownReport(DisplayNames.DrawDownReportText, "");
						break;

					case Global.ReportsName.DerivativeULSummary:
						MainWindow.Reference.OpenULWiseReport(DisplayNames.GetReportHeader(1), gridName, false);
						break;

					case Global.ReportsName.FONetPositionReport:
						MainWindow.Reference.OpenTurnOverReport(DisplayNames.GetReportHeader(1), gridName, false);
						break;

					case Global.ReportsName.CashSummaryReport:
						MainWindow.Reference.OpenCashNetPositionReport(gridName, false);
						break;

					case Global.ReportsName.Holding:
						MainWindow.Reference.OpenHoldingReport(gridName, false);
						break;

					case Global.ReportsName.AllocatedReport:
						MainWindow.Reference.OpenAllocationReport(gridName, false);
						break;

					case Global.ReportsName.DPStatus:
						MainWindow.Reference.OpenCashDpsrReport(gridName, false);
						break;

					case Global.ReportsName.DPDetailReport:
						MainWindow.Reference.OpenDpDetailsReport(gridName, false);
						break;

					case Global.ReportsName.NetLedgerReport:
						MainWindow.Reference.OpenNetLedgerReport(gridName, false);
						break;
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		private void OpenReportWindow(Global.ReportsName reportType, string gridName, string reportName)
		{
			try
			{
				if (reportType == Global.ReportsName.FONetPositionReport)
				{
					MainWindow.Reference.OpenTurnOverReport(reportName, gridName, false);
				}
				else if (reportType == Global.ReportsName.DerivativeULSummary)
				{
					MainWindow.Reference.OpenULWiseReport(reportName, gridName, false);
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		private bool ifUnlockSuccess(string commingFromWindow)
		{
			this.UnlockTerminal(commingFromWindow);
			// Reads the flag left by UnlockTerminal. Unlike ProcessWebLinks, this method does not
			// reset it.
			if (MainWindow.Reference.IsUnlockSucces)
			{
				return true;
			}

			return false;
		}

		#endregion MiscellaneousMethods

		/// <summary>
		/// Method not in use
		/// </summary>
		public void InitilaizeAddNewPortfolio()
		{
		}

		/// <summary>
		/// Routes a bulk order action from the settings screen. CancelAll confirms with the
		/// all-orders text, while CancelAllBefore and CancelAllAfter pass flgOnlyPlacedOrder
		/// without isAllOrd, so ConfirmCancellation returns true and no dialog is shown. Both
		/// SquareOff variants go to square-off with the original invoke value, and every other
		/// invoke value is passed to CancelOrders unchanged.
		/// </summary>
		private void TSettingsHandler(List<IOrder> orders, Global.OrderType orderType, Global.OrderInvoke orderInvoke)
		{
			switch (orderInvoke)
			{
				case Global.OrderInvoke.CancelAll:
					this.CancelOrders(orders, orderType, Global.OrderInvoke.Cancel, false, true);
					break;
				case Global.OrderInvoke.SquareOff:
				case Global.OrderInvoke.SquareOffAll:
					this.SquareOffOrders(null, OrderConverter.ToOrderInfoList(orders), true, false, false, orderInvoke);
					break;
				case Global.OrderInvoke.CancelAllBefore:
				case Global.OrderInvoke.CancelAllAfter:
					this.CancelOrders(orders, orderType, Global.OrderInvoke.Cancel, true, false);
					break;
				default:
					this.CancelOrders(orders, orderType, orderInvoke, false, false);
					break;
			}
		}

		/// <summary>
		/// Method used to cancell orders
		/// </summary>
		/// <param name="orders"></param>
		/// <param name="orderType"></param>
		/// <param name="orderInvoke"></param>
		private void CancelOrders(List<Pelralix.TradeTiger.OrderServices.IOrder> orders, Global.OrderType orderType, Global.OrderInvoke orderInvoke, bool flgOnlyPlacedOrder = false, bool isAllOrd = false)
		{
			try
			{
				// An empty list shows no confirmation and queues nothing. A null list throws and
				// is reported through the catch below.
				if (orders.Count > 0)
				{
					Global.BuySellType buySellType = Global.BuySellType.Buy;
					IEnumerable<IGrouping<Global.Exchange, IOrder>> groupedOrders = orders.GroupBy(order => order.Exchange);
					// Confirmation uses the exchange of the first order only, even when the list
					// holds orders from several exchanges. For an all-orders request, that first
					// exchange alone decides between the cash cancel text and the square-off text.
					if (ConfirmCancellation(orderType, orderInvoke, orders[0].Exchange, flgOnlyPlacedOrder, isAllOrd))
					{
						// The cancellation runs on a thread-pool thread so the UI stays
						// responsive. groupedOrders is a deferred GroupBy over the caller's list,
						// so it is enumerated on the worker only when CancelGroupedOrders walks
						// it.
						_ = ThreadPool.QueueUserWorkItem(state => this.CancelGroupedOrders(groupedOrders, buySellType, orderType, orderInvoke, flgOnlyPlacedOrder, isAllOrd));
					}
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Method used to confirm the cancellation with the user
		/// </summary>
		private static bool ConfirmCancellation(Global.OrderType orderType, Global.OrderInvoke orderInvoke, Global.Exchange exchange, bool flgOnlyPlacedOrder = false, bool isAllOrd = false)
		{
			try
			{
				bool isConfirmed = false;
				string confirmationText = string.Empty;
				// When only placed orders are targeted and this is not the all-orders path, no
				// confirmation is asked at all.
				if (flgOnlyPlacedOrder)
				{
					if (!isAllOrd)
					{
						return true;
					}
				}

				switch (orderType)
				{
					case Global.OrderType.Pending:
						confirmationText = DisplayNames.PendingOrderC;
						break;

					// Open orders are cancelled without any prompt or validation dialog.
					case Global.OrderType.Open:
						return true;

					case Global.OrderType.All:
						confirmationText = orderInvoke.ToString() + DisplayNames.AllOrderC;
						break;
				}

				// For an order type not matched above, confirmationText is still empty here, so
				// the prompt holds only the AreYouSures text.
				confirmationText = DisplayNames.AreYouSures + confirmationText;
				// The all-orders path replaces the text built so far. NC and BC get the cash
				// cancel-all summary, and every other exchange gets the square-off-all message.
				if (isAllOrd)
				{
					if (exchange == Global.Exchange.NC || exchange == Global.Exchange.BC)
					{
						confirmationText = MessageInfo.CancelAllPlacedOrMsg + Environment.NewLine +
							"Symbol : All" + Environment.NewLine +
							"Quantity : All" + Environment.NewLine +
							"Order Type : All" + Environment.NewLine +
							"Price : All" + Environment.NewLine +
							Environment.NewLine + "Are you sure to cancel all the placed orders?" +
							Environment.NewLine;
					}
					else
					{
						confirmationText = MessageInfo.SquareOffAllMsg;
					}
				}

				if (CustomMessageBox.CustomMessageBox.Show(confirmationText, DisplayNames.ConfirmationT, CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None) == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
				{
					// Users other than BackOffice must also pass the OrderValidation dialog.
					// BackOffice users are confirmed by the OK click alone.
					if (ClientInfo.UserType != Constants.UserType.BackOffice)
					{
						OrderValidation objOrderValidation = new OrderValidation();
						objOrderValidation.UserName = Constants.Username;
						// requestType is either the invoke name or the order-type name, followed
						// by ",AllPlacedOrdersCancellation". For example, Cancel gives
						// "Cancel,AllPlacedOrdersCancellation", and Pending with another invoke
						// gives "Pending,AllPlacedOrdersCancellation".
						if (orderInvoke == Global.OrderInvoke.Cancel)
						{
							objOrderValidation.requestType = orderInvoke.ToString() + ",AllPlacedOrdersCancellation";
						}
						else
						{
							objOrderValidation.requestType = orderType.ToString() + ",AllPlacedOrdersCancellation";
						}

						// Its result is discarded. The later trading-status check on pbTrading
						// decides the outcome.
						_ = Extensions.IsTradingEnabled(objOrderValidation.pbTrading);
						// ShowDialog returns bool?, so only an explicit false counts as a
						// dismissal here. A null result falls through to the trading-status check.
						if (objOrderValidation.ShowDialog() == false)
						{
							isConfirmed = false;
						}
						else if (Convert.ToBoolean(Extensions.GetTradingStatus(objOrderValidation.pbTrading.Trim())))
						{
							isConfirmed = true;
						}
						else
						{
							_ = CustomMessageBox.CustomMessageBox.Show("Unable to validate the order request.", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
							isConfirmed = false;
						}
					}
					else
					{
						isConfirmed = true;
					}
				}

				return isConfirmed;
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}

			// Reached only after an exception, so any failure counts as "not confirmed".
			return false;
		}

		/// <summary>
		/// Method used to verify and process with current order
		/// </summary>
		/// <param name="order"></param>
		/// <param name="orderInvoke"></param>
		private void OrderCancelAndModify(IOrder order, Global.OrderInvoke orderInvoke = Global.OrderInvoke.None)
		{
			this.DisplayOrderWindow(order, null, orderInvoke, 0);
		}

		/// <summary>
		/// Method for processing weblinks
		/// </summary>
		/// <param name="url"></param>
		/// <param name="closeBrowser"></param>
		/// <param name="windowNamePrefix"></param>
		private void ProcessWebLinks(string url, Constants.BrowserOption closeBrowser, string windowNamePrefix)
		{
			try
			{
				// A locked terminal must be unlocked before the secure link opens. IsUnlockSucces
				// is reset afterwards so a later request has to unlock again.
				if (!Constants.IsTerminalLocked)
				{
					// The url, closeBrowser and windowNamePrefix parameters are not used. The link
					// is always built from UserCode.
					MainWindow.Reference.OpenNextLevelWindows(WebLinks.BuildSecureLink(this.UserCode), "Secure Browser", WebLinks.OpenSecure);
				}
				else
				{
					this.UnlockTerminal(ControlName.Browser);
					if (MainWindow.Reference.IsUnlockSucces)
					{
						MainWindow.Reference.OpenNextLevelWindows(WebLinks.BuildSecureLink(this.UserCode), "Secure Browser", WebLinks.OpenSecure);
						MainWindow.Reference.IsUnlockSucces = false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		/// <summary>
		/// Method for redirecting order window to new order window
		/// </summary>
		/// <param name="order"></param>
		private void RedirectOldToNew(object sender, Global.OrderInfo order)
		{
			try
			{
				OrderWindow.CreateOrderForm(this, order, true);
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Method to change current mw
		/// </summary>
		private void ChangeMW(string name)
		{
			try
			{
				this.ConnectionManager.ProcessMessage(name, false);
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		/// <summary>
		/// Method to validate the change of current mw
		/// </summary>
		private void MMW(string name)
		{
			try
			{
				MW3Manager.ValidateChangeMW(name);
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Method to open reports based on report name
		/// </summary>
		/// <param name="order"></param>
		/// <param name="orderType"></param>
		private void DisplayReportWindow(List<Global.OrderInfo> order, Constants.OrderType orderType)
		{
			try
			{
				if (IsCancelModifyOrderType(orderType))
				{
					this.instanceWebInvoke.GetInformationForCancelModify(order, orderType);
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Method to open order window based on order name
		/// </summary>
		/// <param name="order"></param>
		/// <param name="obj"></param>
		private void DisplayOrderWindow(Global.OrderInfo order, bool obj)
		{
			try
			{
				OrderWindow.CreateOrderForm(this, order, obj);
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
			}
		}

		private void DispatchGraphHorizontalLines()
		{
			_ = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => { RefreshGraphHorizontalLines(); }));
		}

		private void ShowReportData(Global.ReportsName reportType, object reportData)
		{
			_ = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => this.LoadReportData(reportType, reportData)));
		}


		private void UpdateCPRInformation(bool updateCPR, string scripInformation)
		{
		}


		private void UpdateReportCount(Global.ReportsName reportType, int recordCount, int totalCount)
		{
			_ = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => this.SetReportCount(reportType, recordCount, totalCount)));
		}

		private void UpdateReport(string scripInformation, Global.ReportsName reportType, bool updateCPR)
		{
			try
			{
				_ = MainWindow.Reference.Dispatcher.BeginInvoke(new Action(() => MainWindow.Reference.UpdateReport(updateCPR, scripInformation, reportType)), DispatcherPriority.Normal);
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		/// <summary>
		/// Method to fill the NC reports
		/// </summary>
		/// <param name="tranCode"></param>
		/// <param name="msg"></param>
		private void FillReports(Constants.TradeRequestTranCode tranCode, string msg)
		{
			try
			{
				switch (tranCode)
				{
					case Constants.TradeRequestTranCode.OrderDetail:
					case Constants.TradeRequestTranCode.OrdersWithCharges:
						NCReportWindow.AcceptOrderDetailList(this.TradingServerExchanges.NCTradeExchange.OrderDetailsList);
						break;

					case Constants.TradeRequestTranCode.TradeDetails:
						NCReportWindow.AcceptTradeReportList(this.TradingServerExchanges.NCTradeExchange.TradeReportList);
						break;

					case Constants.TradeRequestTranCode.BackOfficeLedgerReport:
						NCReportWindow.AcceptBackOfficeLedgerList(this.TradingServerExchanges.NCTradeExchange.SObligationReportList);
						break;

					case Constants.TradeRequestTranCode.NetLedgerReport:
						NCReportWindow.AcceptNetObligationReportList(this.TradingServerExchanges.NCTradeExchange.ObligationReportList);
						break;

					case Constants.TradeRequestTranCode.DPDetails:
						NCReportWindow.AcceptDPDetailReportList(this.TradingServerExchanges.NCTradeExchange.DPDetailReportList);
						break;

					case Constants.TradeRequestTranCode.SRDetails:
						NCReportWindow.AcceptSRDetailReportList(this.TradingServerExchanges.NCTradeExchange.SRDetailReportList);
						break;
				}

				// The message is forwarded after the NC report window has received the list
				// matching the tran code. Codes not listed still forward the message.
				if (this.ConnectionManager != null)
				{
					this.ConnectionManager.ProcessMessage(msg, false);
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex);
			}
		}

		/// <summary>
		/// Method for report request message
		/// </summary>
		/// <param name="tranCode"></param>
		/// <param name="msg"></param>
		private void FillReportRequest(Constants.TradeRequestTranCode tranCode, string msg)
		{
			// tranCode is not used here, and this method has no null check on ConnectionManager,
			// unlike FillReports.
			this.ConnectionManager.ProcessMessage(msg, false);
		}

		/// <summary>
		/// Method to get grouping feed from server
		/// </summary>
		private void GetGroupingFeedFromServer(object sender, string mclientId, string mconnectionCode)
		{
			try
			{
				// The new order control sends the 3010 grouping request through oClient, and
				// nothing is sent while oClient is null. Otherwise the request is posted through
				// the web invoker.
				if (Constants.IsNewOrderControl)
				{
					if (this.oClient != null)
					{
						this.oClient.UpdateRequest(this.GetFeedReuest(mclientId, mconnectionCode, Constants.RequestTranCode.GetGroupingFeed_3010));
					}
				}
				else
				{
					this.instanceWebInvoke.WebInvokeGetStreamingFeedPostRequest(this.GetFeedReuest(mclientId, mconnectionCode, Constants.RequestTranCode.GetGroupingFeed_3010));
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
			}
		}

		private bool SingleWindowMode()
		{
			return SingleWindowInitializer.isPelralixSiteOpened(
				this.ConnectionManager.PrimSClient);
		}

		/// <summary>
		/// Method to Update order Placement status
		/// </summary>
		/// <param name="selectedValue"></param>
		/// <param name="pendingOrderCount"></param>
		private void UpdateOrderPlacementStatus(decimal selectedValue, decimal pendingOrderCount)
		{
			_ = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => UpdateOrderPlacementInformation(selectedValue, pendingOrderCount)));
		}

		/// <summary>
		/// Method to refresh Data
		/// </summary>
		private void RefreshDataOfMarketWatch()
		{
			_ = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => MW3Manager.Instance.RefreshMarketWatch()));
		}

		/// <summary>
		/// Method to set captions
		/// </summary>
		/// <param name="reportType"></param>
		/// <param name="toolWnd"></param>
		public void SetCashReportWindowCaption(Global.ReportsName reportType, ToolWindow toolWnd, AdminUserInfo admin = null)
		{
			try
			{
				if (toolWnd == null)
				{
					return;
				}

				string reportTypeText = string.Empty;

				if (reportType == Global.ReportsName.Order)
				{
					// For Order, "Cash" is removed from the string value, so a value of "Cash
					// Order" becomes " Order" with its leading space kept.
					reportTypeText = reportType.GetStringValue().Replace("Cash", string.Empty);
				}
				else
				{
					reportTypeText = reportType.GetStringValue();
				}

				// Only the "KK" and "SS" flavors set a caption. Any other flavor leaves the window
				// caption unchanged.
				switch (ClientInfo.GetClientInfo().ApplicationFlavor)
				{
					case "KK":
						this.ShowKKCaption(reportTypeText, toolWnd, admin);
						break;

					case "SS":
						this.ShowSSCaption(reportTypeText, toolWnd);
						break;
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Method to set report window captions 
		/// </summary>
		/// <param name="reportType"></param>
		/// <param name="toolWnd"></param>
		/// <param name="admin"></param>
		public void SetDeriReportWindowCaption(Global.ReportsName reportType, ToolWindow toolWnd, AdminUserInfo admin = null)
		{
			try
			{
				if (toolWnd == null)
				{
					return;
				}

				string reportTypeText = string.Empty;

				// Both draw-down variants use the KK constant as their caption text in place of
				// their string value.
				if (reportType == Global.ReportsName.ICORDrawDownReport || reportType == Global.ReportsName.NCFnoDrawDownReport)
				{
					reportTypeText = Constants.KK;
				}
				else
				{
					reportTypeText = reportType.GetStringValue();
				}

				switch (ClientInfo.GetClientInfo().ApplicationFlavor)
				{
					case "KK":
						this.ShowKKDeriCaption(reportTypeText, toolWnd, admin);
						break;

					case "SS":
						this.ShowSSDeriCaption(reportTypeText, toolWnd);
						break;
				}
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Method to get report headers
		/// </summary>
		/// <param name="reportType"></param>
		/// <returns>report title</returns>
		private string GetHeaderText(Global.ReportsName reportType)
		{
			string header = string.Empty;

			try
			{
				switch (reportType)
				{
					case Global.ReportsName.CashSummaryReport:
						header = DisplayNames.CashSummaryScreenNameText;
						break;

					case Global.ReportsName.Holding:
						header = DisplayNames.HoldingSummaryScreenNameText;
						break;

					case Global.ReportsName.Order:
						header = DisplayNames.CashOrderStatusScreenHeaderText;
						break;

					case Global.ReportsName.DrawDownReport:
						header = Constants.KK;
						break;

					case Global.ReportsName.FNO:
						header = DisplayNames.DerivativeOrderStatusScreenHeaderText;
						break;

					// Unmapped report types use the enum member name as the header.
					default:
						header = reportType.ToString();
						break;
				}

				return header;
			}
			catch (Exception ex)
			{
				MessageDispatcher.Instance.ShowPopupMessage(ex.ToString());
				return header;
			}
		}
	}
}
