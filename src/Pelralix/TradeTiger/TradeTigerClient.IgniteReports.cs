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
		void SendHeatmap(List<Global.MarketWatchItem> mItem)
		{
			// The post-increment gives each heat map a distinct name: with HeatmapCount at 2 the
			// name is "HeatMap2", and the count becomes 3.
			MainWindow.Reference.AddHeatMap("HeatMap" + (this.FeedServerExchanges.HeatmapCount++), "1Tick Graph", mItem, 0, null);
		}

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

namespace Pelralix.TradeTiger
{
    using StringTable = global::TradeTiger.StringTable;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Printing;
    using DevExpress.XtraPrinting;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.AlertToTrade;
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Downloader;
    using Pelralix.TradeTiger.ExchangeIndices;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.Ignite.View;
    using Pelralix.TradeTiger.Ignite.ViewModel;
    using Pelralix.TradeTiger.Ignite.Model;
    using Pelralix.TradeTiger.IgniteScanner;
    using Pelralix.TradeTiger.Indices;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.OrderServices;
    using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.SpanCalculator;
    using Pelralix.TradeTiger.TradeHunter;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.UserSettings;
    using Pelralix.TradeTiger.XltOption;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Threading;

    public sealed partial class TradeTigerClient
    {
		internal void ShowXltCallLog(List<XltCallLogs> callLogs)
		{
			try
			{
				if (callLogVM == null)
				{
					callLogVM = new XltCallLogVM();
				}
				if (UCXltCallLog == null)
				{
					UCXltCallLog = new CallLog();
					UCXltCallLog.DataContext = callLogVM;
				}
				// The header and details are taken from the first entry only. An empty list throws
				// here and is reported through ClientException, and the grid keeps its previous
				// rows.
				XltCallLogs xltCallLogs = callLogs[0];
				callLogVM.selctedItem = IgniteCallCache.Reference.GetCallHeader(xltCallLogs.CallID);
				callLogVM.callDetails = IgniteCallCache.Reference.GetCallDetails(xltCallLogs.CallID);
				// Old rows are cleared before the new ones are added, so the log shows only the
				// entries from this call.
				if (callLogVM.modelCollection.Count > 0)
				{
					callLogVM.modelCollection.Clear();
				}
				foreach (XltCallLogs callLog in callLogs)
				{
					callLogVM.modelCollection.Add(callLog);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(5963), ex);
			}
		}

		/// <summary>
		/// The view is created once, so repeated calls do not attach its handlers twice. Unlike
		/// InitXltCallGenerate, InitEvents is not called here.
		/// </summary>
		internal void InitIgniteCallGenerate()
		{
			try
			{
				if (IgnCallGenerate == null)
				{
					IgnCallGenerate = new IgniteCallGenerate(Constants.eAccessModule.Ignite);
					IgnCallGenerate.ApiRequestHandler += SubscribeIgniteEvents;
					IgnCallGenerate.OnClose += OnIgniteCallGenerateClose;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(StringTable.Get(6030) + ex.StackTrace);
			}
		}

		internal void InitOddEnhancer(Constants.eAccessModule pType)
		{
			try
			{
				if (IgniteOddEnhance == null)
				{
					IgniteOddEnhance = new OddEnhancerCalc(pType);
					IgniteOddEnhance.OnOddEnhancerLink += OpenOddEnhancerLink;
					IgniteOddEnhance.CloseHandler += OnOddEnhancerClose;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(StringTable.Get(6030) + ex.StackTrace);
			}
		}

		internal void InitXltCallGenerate()
		{
			try
			{
				if (XltCallGenerate == null)
				{
					XltCallGenerate = new IgniteCallGenerate(Constants.eAccessModule.XltPicks);
					XltCallGenerate.ApiRequestHandler += SubscribeIgniteEvents;
					XltCallGenerate.OnClose += OnIgniteCallGenerateClose;
					XltCallGenerate.InitEvents(Constants.eAccessModule.XltPicks);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(StringTable.Get(6121) + ex.StackTrace);
			}
		}

		private void OnIgniteCallLink(Tuple<int, IgniteCall, IgniteHitList> callInfo, Constants.eAccessModule prodType)
		{
			IgnLinkCallReqst(callInfo, prodType);
		}

		private void OnIgniteShowPopup(IIgniteCallWatchVM callWatch, Constants.eAccessModule prodType)
		{
			IgnCallReqst(callWatch.ExchangeCode, callWatch.ScripCode, callWatch.IgniteCallId, prodType);
		}

		/// <summary>
		/// Item1 selects the source of the request. A value of 0 opens the popup from the
		/// IgniteCall in Item2, and 1 expands the hit-list entry in Item3. Any other value is
		/// ignored.
		/// </summary>
		private void OnIgniteHitListPopup(Tuple<int, IgniteCall, IgniteHitList> callInfo, Constants.eAccessModule prodType)
		{
			switch (callInfo.Item1)
			{
			case 0:
				IgnCallReqst(callInfo.Item2.ExchName, callInfo.Item2.ScripName, callInfo.Item2.IgniteCallID, prodType);
				break;
			case 1:
				ExpandIgniteCalls(callInfo.Item3.ExchangeCode, callInfo.Item3.ScripCode, callInfo.Item3.IgniteCallId);
				break;
			}
		}

		private void OnIgniteOrderPlaceNew(Tuple<int, IgniteCall, IgniteHitList> callInfo, Constants.eAccessModule prodType)
		{
			IgnLinkCallReqst(callInfo, prodType);
		}

		private void OnIgniteChartOpen(Tuple<int, IgniteCall, IgniteHitList> callInfo, Constants.eAccessModule prodType)
		{
			IgnLinkCallReqst(callInfo, prodType);
		}

		private void RefreshCallPerformance(Constants.eAccessModule prodType)
		{
			try
			{
				if (prodType == Constants.eAccessModule.Ignite)
				{
					if (igniteCallPerformsVM != null)
					{
						igniteCallPerformsVM.GetIgniteCallPerforms();
					}
				}
				else if (prodType == Constants.eAccessModule.XltPicks && xltCallPerformsVM != null)
				{
					xltCallPerformsVM.GetXltCallPerforms();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(ex);
			}
		}

		private void UpdateIgniteCallStatus(List<int> CallID, int ReportState, int eType)
		{
			try
			{
				// When eType is zero, both call watches are refreshed with the same call ids and
				// report state.
				if (eType == 0)
				{
					if (igniteCallsVM != null)
					{
						igniteCallsVM.GetIgniteCalls(CallID, ReportState);
					}
					if (xltpicksCallsVM != null)
					{
						xltpicksCallsVM.GetIgniteCalls(CallID, ReportState);
					}
				}
				else
				{
					// A nonzero eType is read as the numeric value of an eAccessModule. A value
					// that matches neither Ignite nor XltPicks falls through and does nothing.
					switch ((Constants.eAccessModule)Enum.Parse(typeof(Constants.eAccessModule), eType.ToString()))
					{
					case Constants.eAccessModule.Ignite:
						if (igniteCallsVM != null)
						{
							igniteCallsVM.GetIgniteCalls(CallID, ReportState);
						}
						break;
					case Constants.eAccessModule.XltPicks:
						if (xltpicksCallsVM != null)
						{
							xltpicksCallsVM.GetIgniteCalls(CallID, ReportState);
						}
						break;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(StringTable.Get(6924) + ex.StackTrace);
			}
		}

		private void ClearIgniteScannerData()
		{
			try
			{
				// Scanner state is reset only when one of these modules is on CM/CF.
				// ResetScannerView runs synchronously on the RequestManager dispatcher before the
				// bound lists are cleared.
				if (IsExchangeCMCF(Constants.eAccessModule.Ignite) || IsExchangeCMCF(Constants.eAccessModule.Scanner))
				{
					RequestManager.Reference.IsScanData = false;
					if (ScannerConditionDetWnd.igMain != null)
					{
						ScannerConditionDetWnd.igMain = null;
					}
					RequestManager.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(ResetScannerView));
					RequestManager.Reference.listBind.Clear();
					RequestManager.Reference.strings.Clear();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(StringTable.Get(7021) + ex.StackTrace);
			}
		}

		private void OnIgniteCallStatusReceived(string response, Constants.TradeRequestTranCode tranCode)
		{
			try
			{
				UpdateIgniteCallGenerateStatus(tranCode, response);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7136), ex);
			}
		}

		/// <summary>
		/// Each call adds its handlers again without removing the old ones. Calling it more than
		/// once makes every event run its handler that many times.
		/// </summary>
		internal void SubscribeIgniteEvents()
		{
			try
			{
				IgniteBusinessObjects.OnCallWatchDownloadCompleted += UpdateIgniteCallStatus;
				IgniteBusinessObjects.OnCallPerformanceDownloadCompleted += RefreshCallPerformance;
				IgniteBusinessObjects.OnCallHitListDownloadCompleted += OnIgniteCallStatusReceived;
				IgniteBusinessObjects.OnIgniteCallPopupInitiate += OnIgniteShowPopup;
				IgniteBusinessObjects.OnIgniteHLPopupInitiate += OnIgniteHitListPopup;
				IgniteBusinessObjects.OnXltCallLog += XltCallLog;
				IgniteBusinessObjects.OnProcessCallLogReq += IgniteBusinessObjects_OnProcessCallLogRequest;
				GeneralEvents.OnScripRequest += CreateManagementDashboard;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7249), ex);
			}
		}

		public void XltCallLog(List<XltCallLogs> lstData)
		{
			RequestManager.Reference.APIRequester(StringTable.Get(7312), lstData);
		}

		internal void OpenOptionCallGeneration(bool isNewCall)
		{
			try
			{
				// A new window is created on every call and its close handler is attached to that
				// new instance.
				xltoptCallGenerate = new OptionCallGeneration(isNewCall);
				xltoptCallGenerate.OnClose += OnXltOptionWindowClose;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7493), ex);
			}
		}

		internal void LoadXltOptionCalls()
		{
			try
			{
				if (IsXltOptionUser())
				{
					RequestManager.Reference.FetchXltOptCalls();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7582), ex);
			}
		}

		private void PlaceXltOptionBasketOrder(string data)
		{
			try
			{
				OrderRoutines.ReqOrderPlaceWithBasketData(data, false);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7673), ex);
			}
		}

		/// <summary>
		/// The window is closed and the reference cleared, so the next open creates a new one.
		/// </summary>
		private void OnXltOptionWindowClose(string vc)
		{
			Constants.CloseWindow(RequestManager.Reference.xltOptionWind);
			RequestManager.Reference.xltOptionWind = null;
		}

		private void OnXltOptionCallPlaced(XltOptCall optionCall, Constants.eAccessModule prodType)
		{
			OptionCallPlaced(optionCall, prodType);
		}

		private void OpenXltOptionChart(XltOptCall eArgs, Constants.eAccessModule prodType)
		{
			try
			{
				string exchangeCode = MiscRoutines.GetExchangeCode(eArgs.ExchName).ToString();
				string pScripCodeAndSymbol = eArgs.QScripCode.ToString();
				if (UserSettingsModel.Reference.ShowChart)
				{
					// Holding Ctrl while opening is passed through as the flag to SharechartTiger.
					bool Key = Keyboard.Modifiers == ModifierKeys.Control;
					SharechartTiger(exchangeCode, pScripCodeAndSymbol, Key, isIgnite: false, isTradeHunter: false, isXltOptCalls: false);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7738), ex);
			}
		}

		private void LoadInAdvanceOptionChain(bool IsRemove, MarketWatchItem marketWatchItem)
		{
			SelectedMarketWatchView.LoadInAdvOC(marketWatchItem, IsRemove, Constants.TTModules.TT_ADVANCE_OC);
		}

		private void OpenMarketDepth(MarketWatchItem VC)
		{
			Tick md = GetMarketDepth(VC.ExchangeCode, VC.ScripCode, Constants.RequestTranCode.MARKETDEPTH);
			RequestManager.Reference.OpenMarketDepthTickTable(md);
		}

		private void OpenTimeShareChart(List<MarketWatchItem> ScripsList)
		{
			OpenChartingControl(ScripsList, TTModules.EQUITY_TIMESHARE_CHART);
		}

		private void PlaceIgniteBasketOrder(string data)
		{
			try
			{
				OrderRoutines.ReqOrderPlaceWithBasketData(data, false);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7908), ex);
			}
		}

		/// <summary>
		/// "Performance" opens the performance call view, and any other value opens the call watch.
		/// The static callbacks are added again on every call. UnsubscribeCallWatchEvents removes
		/// only the call-watch pair, not the performance pair.
		/// </summary>
		internal void OpenTradeHunterCalls(string VC)
		{
			try
			{
				if (VC == "Performance")
				{
					tradehunterPerformance = new TradeHunterCalls(VC);
					TradeHunterCallWatchVM.OpenChartFromTradeHunterPerformanceCallback += OpenTimeShareChart;
					TradeHunterCallWatchVM.TradeHunterFromPerfFormanceCallback += PlaceTradeHunterPerformanceOrder;
				}
				else
				{
					tradehunterCalls = new TradeHunterCalls(VC);
					TradeHunterCallWatchVM.OpenChartFromTradeHunterCallWatchCallback += OnOpenChartFromTHCallWatch;
					TradeHunterCallWatchVM.TradeHunterFromCallWatchCallaback += PlaceTradeHunterOrder;
				}
				TradeHunterPopupDistributer.FetchUserSettings += OnFetchUserSettings;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8050), ex);
			}
		}

		public void UnsubscribeCallWatchEvents()
		{
			try
			{
				TradeHunterCallWatchVM.OpenChartFromTradeHunterCallWatchCallback -= OnOpenChartFromTHCallWatch;
				TradeHunterCallWatchVM.TradeHunterFromCallWatchCallaback -= PlaceTradeHunterOrder;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8137), ex);
			}
		}

		private void PlaceTradeHunterPerformanceOrder(IOrder order, Tick md)
		{
			try
			{
				Orders(order, md, OrderInvoke.LocalOrder, 0);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8431), ex);
			}
		}

		/// <summary>
		/// This does nothing until InitCaveatScanner has created the scanner.
		/// </summary>
		internal void LoadCaveatCalls()
		{
			try
			{
				if (thCeveatScanner == null)
				{
					return;
				}
				thCeveatScanner.LoadCaveatCalls();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8720), ex);
			}
		}

		/// <summary>
		/// Nothing here creates thDatrScanner, so this method is a no-op until it has been set.
		/// </summary>
		internal void LoadDatrCalls()
		{
			try
			{
				if (thDatrScanner == null)
				{
					return;
				}
				thDatrScanner.LoadDATRCalls();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8795), ex);
			}
		}
    }
}

namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Media.Media3D;
    using ActiproSoftware.Windows.Controls.Docking;
    using Pelralix.TradeTiger.AddScrip;
    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.AlertToTrade;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Downloader;
    using Pelralix.TradeTiger.ExchangeIndices;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.Indices;
    using Pelralix.TradeTiger.MarketDepth;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.MFAddScrip;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.MFOrderReport;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.OptionCalculator;
    using Pelralix.TradeTiger.OptionChain;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.PriceAlert;
    using Pelralix.TradeTiger.OrderReport.UserControls;
    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.SheruAmibroker;
    using Pelralix.TradeTiger.SpanCalculator;
    using Pelralix.TradeTiger.StockBoard;
    using Pelralix.TradeTiger.UserSettings;
    using Pelralix.TradeTiger.Tools;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.Links;
    using Pelralix.TradeTiger.OrderServices;
    using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
    using Pelralix.TradeTiger.BulkOrder;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;

    public sealed partial class TradeTigerClient
    {
        void AttachOrderEvents()
        {
            try
            {
                // A new OrderControl is created on every call with nothing checking first. Calling
                // this again replaces OrderControlObj, and the handlers on the earlier instance
                // are left attached to it.
                OrderControlObj = new Order.OrderControl();
                OrderControlObj.OnLoadScripForOrder += OrderControlObj_OnLoadScripForOrder;
                OrderControlObj.OnReqForOrder += OnReqForOrder;
                OrderControlObj.OnTickReqForOrder += OrderControlObj_OnTickReqForOrder;
                OrderControlObj.OnResearchSqrOff += OrderControlObj_OnResearchSqrOff;
                OrderControlObj.OnOrderTradeConfirmation += OrderControlObj_OnOrderTradeConfirmation;
                OrderControlObj.OnAction += OrderControl_OnAction;

                OrderControlObj.OnToolWindowSize += OrderControlObj_OnToolWindowSize;
                OrderControlObj.OnOpenLink += OrderControl_OnOpenLink;
                OrderControlObj.OnUnLock += OrderControlObj_OnUnLock;
                OrderControlObj.OnLogger += OrderControl_OnLogger;



            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void AttachOrderWindowEvents()
        {
            try
            {
                // The order window and its handlers are built only once. A second call returns
                // early, so the handlers, including the IgniteUtility pop-up subscription, are
                // never attached twice.
                if (OrderWindow != null)
                {
                    return;
                }
                OrderWindow = new OrderControlNew();
                OrderWindow.OnLoadScripForOrder += OrderWindowNew_OnLoadScripForOrder;
                OrderWindow.OnReqForOrder += OrderWindowNew_OnReqForOrder;
                OrderWindow.OnTickReqForOrder += OrderWindowNew_OnTickReqForOrder;
                OrderWindow.OnOrderTradeConfirmation += OrderWindowNew_OnOrderTradeConfirmation;
                OrderWindow.OnToolWindowSize += OrderWindowNew_OnToolWindowSize;
                OrderWindow.OnUnLock += OrderControlObj_OnUnLock;
                IgniteUtility.Reference.OnPopUpOrder += IgniteUtility_OnPopUpOrder;
                OrderWindow.OnOpenLink += OrderWindowNew_OnOpenLink;
                OrderWindow.OnBigTradeReqForOrder += new OnBigTradeReqForOrderHandler(OrderWindowNew_OnBigTradeReqForOrder);
                OrderWindow.OnShowBTPlusTnC += OrderWindow_OnShowBTPlusTnC;
                // The handlers assigned with "=" replace any earlier delegate rather than adding
                // to it. The window therefore holds a single target for each of them.
                OrderWindow.OnOpenBigTradeTnC = OrderWindow_OnOpenBigTradeTnC;
                OrderWindow.OnSpanRequest += OrderWindow_OnSpanRequest;
                // The cash-margin request uses the same handler as the SPAN request, so both go
                // through OrderWindowSpanRequest.
                OrderWindow.OnCashMarginRequest += OrderWindow_OnSpanRequest;
                OrderWindow.OnCashMarginEnableChanged += OrderWindow_OnCashMarginEnableChanged;
                OrderWindow.OnMarginRequest += OrderWindow_OnMarginRequest;
                OrderWindow.OnShowKYCMsg = ShowKYCMsg;
                OrderWindow.OnPushToBulkOrder = OrderWindow_OnPushToBulkOrder;
                OrderWindow.OnShowDDPILink = ShowDDPILink;
                OrderWindow.OnUpdatePriceInTitleBarEvent += OrderWindowNew_OnUpdatePriceInTitleBarEvent;
                OrderWindow.OnShowEDisLink = OrderWindow_OnShowEDisLink;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }

        }

        private void OrderWindow_OnPushToBulkOrder(List<IOrder> lstOrders, int type)
        {
            try
            {
                AdvanceBulkOrder.Instance.OpenWindow(AdvanceBulkOrderWindow, lstOrders, type);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void OrderWindow_OnMarginRequest(string orderNumber)
        {
            this.MarginRequest.OrderWindowMarginRequest(orderNumber, false);
        }

        void OrderWindowNew_OnUpdatePriceInTitleBarEvent(Pelralix.TradeTiger.DataModel.Tick nfTick)
        {
            try
            {
                if (MainWindow.Reference.ToolWndOrderNew == null)
                {
                    return;
                }
                ToolWindowContainer toolWindowContainer = MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer;
                if (toolWindowContainer == null)
                {
                    Logger.Logger.Instance.LogError("OrderUpperBar_OnToolWindowSize:toolWindowContainer is null");
                    return;
                }
                DockPanel topbar = toolWindowContainer.GetFirstDescendant("DP_Window_Top", toolWindowContainer) as DockPanel;
                if (topbar == null)
                {
                    return;
                }
                // Children are keyed by name, so two StackPanels with the same name in the top bar
                // would make Add throw. The exception is only logged and the title is not updated.
                Dictionary<string, UIElement> frameworkElements = new Dictionary<string, UIElement>();
                foreach (var item in topbar.Children)
                {
                    if (item is StackPanel)
                    {
                        FrameworkElement _f = item as FrameworkElement;
                        if (_f != null)
                            frameworkElements.Add(_f.Name, item as UIElement);
                    }
                }
                if (frameworkElements.ContainsKey("SP_Title"))
                {
                    OrderControlNew order = MainWindow.Reference.ToolWndOrderNew.Content as OrderControlNew;
                    if (order != null)
                    {
                        if (order.MaxProperties != null)
                        {
                            TradeTigerClient.Reference.SetTitle(frameworkElements["SP_Title"] as StackPanel, order.MaxProperties.FuturePlace);
                            TradeTigerClient.Reference.SetTitle(order.MaxProperties);

                            if (nfTick != null)
                            {
                                // A tick updates the CMP of the current symbol first. Only when it
                                // does not match does the code check it against the user-defined
                                // scrip.
                                if (OrderWindow.CurrentTradingSymbol != null && nfTick.ScripCode == OrderWindow.CurrentTradingSymbol.ScripCode)
                                {
                                    OrderWindow.UpdateCmp(nfTick);
                                }
                                else if (OrderWindow.UserDefined != null && nfTick.ScripCode == OrderWindow.UserDefined.ScripCode)
                                {
                                    OrderWindow.UpdateUserDefinedCmp(nfTick);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + ":" + ex.Message + "|Trace:" + ex.StackTrace);
            }
        }

        void OrderWindow_OnCashMarginEnableChanged()
        {
            try
            {
                if (MainWindow.Reference.ToolWndOrderNew == null)
                {
                    return;
                }
                ToolWindowContainer toolWindowContainer = MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer;
                if (toolWindowContainer == null)
                {
                    Logger.Logger.Instance.LogError("OrderUpperBar_OnToolWindowSize:toolWindowContainer is null");
                    return;
                }
                DockPanel topbar = toolWindowContainer.GetFirstDescendant("DP_Window_Top", toolWindowContainer) as DockPanel;
                if (topbar == null)
                {
                    // If the top bar cannot be found, the tool window is switched to auto-size and
                    // the button state is left unchanged.
                    MainWindow.Reference.ToolWndOrderNew.FloatSizingBehavior = FloatSizingBehavior.AutoSize;
                    return;
                }
                Dictionary<string, UIElement> frameworkElements = new Dictionary<string, UIElement>();
                foreach (var item in topbar.Children)
                {
                    if (item is TitleBarButton)
                    {
                        FrameworkElement _f = item as FrameworkElement;
                        if (_f != null)
                            frameworkElements.Add(_f.Name, item as UIElement);
                    }
                }

                if (frameworkElements.ContainsKey("BT_CashOrderEnable"))
                {
                    OrderControlNew order = MainWindow.Reference.ToolWndOrderNew.Content as OrderControlNew;
                    if (order != null)
                    {
                        ((TitleBarButton)frameworkElements["BT_CashOrderEnable"]).IsEnabled = !order.IsCashMargin;
                    }
                    // The enabled-cash icon is loaded only when the button becomes disabled.
                    // Clearing Source first forces the image to be replaced.
                    if (!((TitleBarButton)frameworkElements["BT_CashOrderEnable"]).IsEnabled)
                    {
                        Image cashOrderImage = ((TitleBarButton)frameworkElements["BT_CashOrderEnable"]).Content as Image;
                        if (cashOrderImage != null)
                        {
                            cashOrderImage.Source = null;
                            Uri oUri = new Uri("pack://application:,,,/ThemeResources;component/Images/tooltbar_icon_cash_enabled.png");
                            BitmapImage logoImage = new BitmapImage();
                            logoImage.BeginInit();
                            logoImage.UriSource = oUri;
                            logoImage.EndInit();
                            cashOrderImage.Stretch = Stretch.Fill;
                            cashOrderImage.Source = (ImageSource)logoImage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + ":" + ex.Message + "|Trace:" + ex.StackTrace);
            }
        }

        void OrderWindow_OnSpanRequest(string orderNumber)
        {
            try
            {
                // An empty or null order number sends no SPAN request.
                if (string.IsNullOrEmpty(orderNumber))
                {
                    return;
                }
                this.SPANRequest.OrderWindowSpanRequest(orderNumber, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + ":" + ex.Message + "|Trace:" + ex.StackTrace);
            }
        }

        private void OrderWindow_OnShowBTPlusTnC(ProductType productType, Tuple<List<IOrder>, List<string>, string> orderDetails)
        {
            try
            {
                BTPlusTnC tncWindow = new BTPlusTnC(productType);
                tncWindow.Owner = TradeTigerClient.Reference;
                tncWindow.OnAgree += btPlus_Agree;
                bool? dialogResult = tncWindow.ShowDialog();
                // Orders are placed only when the dialog is accepted and the product chosen in the
                // dialog is BigTradePlus. Other products, or a cancel, place nothing.
                if (dialogResult == true)
                {
                    if (tncWindow.ProductType == ProductType.BigTradePlus)
                    {
                        OrderWindow.PlaceBTPlusOrders(true, orderDetails);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + "|" + Logger.Logger.GetExceptionDetails(ex));
            }
        }

        private void OrderWindow_OnOpenBigTradeTnC(ProductType productType)
        {
            try
            {
                // BigTrade opens the commodity terms link for the commodity app and the general
                // link for any other app. Any other product type opens nothing.
                if (productType == ProductType.BigTrade)
                {
                    if (Constants.AppID == Constants.AppIDs.BlackGoldCommodity)
                    {
                        Process.Start(WebLinks.CommBigTradeTnC);
                    }
                    else
                    {
                        Process.Start(WebLinks.BigTradeTnC);
                    }
                }
                else if (productType == ProductType.BigTradePlus)
                {
                    Process.Start(WebLinks.BigTradePlusTnC);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(MethodBase.GetCurrentMethod().Name + ":" + ex.Message + "|Trace:" + ex.StackTrace);
            }
        }

        private void btPlus_Agree()
        {
            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.BTPlusIntraCheckBoxMsg, CaptionInfoMFO.ConnectionnError, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
        }

        /// <summary>
        /// This is the financial control for checking big trade request or else 
        /// </summary>
        /// <param name="nfTick"></param>
        /// <param name="updateMarket"></param>
        public void OrderWindowNew_OnBigTradeReqForOrder(Pelralix.TradeTiger.DataModel.Tick nfTick, short updateMarket)
        {
            try
            {
                // An updateMarket of 1 passes the tick as big-trade data and 2 passes it as offer
                // rates. Any other value is ignored.
                if (updateMarket == 1 && OrderWindow != null)
                {
                    OrderWindow.OnBigTrade(nfTick);
                }

                else if (updateMarket == 2)
                {
                    if (OrderWindow != null)
                    {
                        OrderWindow.OfferRates(nfTick);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void OrderWindowNew_OnTickReqForOrder(string exchange, string scripCode)
        {
            try
            {
                OrderWindow.OnBigTrade(GetTick(exchange, scripCode, Constants.RequestTranCode.TouchLine));
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void OrderWindowNew_OnReqForOrder(string orderNumber)
        {
            this.SPANRequest.OrderWindowSpanRequest(orderNumber, false);
        }

        public void OrderWindowNew_OnToolWindowSize(Exchange exchange, AdvOrderType advOrderType, ProductType productType, bool isPlanExists, bool isRiskMarginOpen, int RowId = 0)
        {

            // Futures, BigTrade and BigTradePlus are each turned into a flag once, because both
            // sizing branches use them.
            bool isfuturePlace = productType == ProductType.Futures;
            bool isBigTrade = productType == ProductType.BigTrade;
            bool isBigTradePlus = productType == ProductType.BigTradePlus;

            RaftingWindow raftingWindow = null;

            try
            {
                if (MainWindow.Reference.ToolWndOrderNew != null)
                {
                    ToolWindowContainer toolWinMax = MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer;
                    // This branch runs only while the window is docked, meaning its container is
                    // not hosted in a RaftingHost. A window that already floats is resized through
                    // its RaftingWindow below, so its position is kept.
                    if (toolWinMax != null && !(toolWinMax.Parent is RaftingHost))
                    {
                        try
                        {
                            Size ordWindowSize = new Size();

                            // Observer users get the wider 900-pixel layout when advance orders
                            // are enabled or when a RowId is passed. Everyone else gets 738. The
                            // rafting branch below repeats the same rule.
                            if (Constants.LoggedInUser == Constants.User.Observer && (UserSignonInfo.Instance.IsAdvanceOrderEnabled || RowId != 0))
                                ordWindowSize.Width = 900;
                            else
                                ordWindowSize.Width = 738;

                            // These heights are for the docked-to-float case. Several of them
                            // differ from the rafting branch for the same inputs. For example, a
                            // commodity exchange with a plan on BigTradePlus gives 297 here and
                            // 320 there. The two tables must be edited separately.
                            switch (advOrderType)
                            {
                                case AdvOrderType.Normal:

                                    if (isPlanExists)
                                        ordWindowSize.Height = 200;
                                    else
                                        ordWindowSize.Height = 153;
                                    // Futures and Options each add 25 pixels and BigTrade adds 50.
                                    // Because productType holds only one value, at most one of
                                    // these increments applies.
                                    if (isfuturePlace || productType == ProductType.Options)
                                        ordWindowSize.Height = ordWindowSize.Height + 25;
                                    if (isBigTrade)
                                        ordWindowSize.Height = ordWindowSize.Height + 50;
                                    break;
                                case AdvOrderType.OCO:
                                case AdvOrderType.AMO:
                                case AdvOrderType.GTT_GTC:
                                    if (Constants.IsCommodityExchange(exchange))
                                    {
                                        if (isPlanExists && isBigTradePlus)
                                            ordWindowSize.Height = 297;
                                        else if (isPlanExists && !isBigTradePlus)
                                            ordWindowSize.Height = 330;
                                        else if (!isPlanExists && isBigTradePlus && advOrderType == AdvOrderType.AMO)
                                            ordWindowSize.Height = 280;
                                        else if (!isPlanExists && isBigTradePlus)
                                            ordWindowSize.Height = 278;
                                        else
                                            ordWindowSize.Height = 308;
                                    }
                                    else
                                    {
                                        if (isPlanExists)
                                            ordWindowSize.Height = 301;
                                        else
                                            ordWindowSize.Height = 254;

                                    }
                                    break;
                                case AdvOrderType.OTO:

                                    ordWindowSize.Height = 308;
                                    break;
                                default:

                                    ordWindowSize.Height = 153;

                                    break;
                            }

                            // Docks the window at 20% of the primary screen width and 50% of its
                            // height from the top-left. On a 1920x1080 screen that is (384, 540).
                            // The size computed above is applied in the same call, so the height
                            // switch must finish before this line.
                            MainWindow.Reference.ToolWndOrderNew.Float(new Point(SystemParameters.PrimaryScreenWidth - (SystemParameters.PrimaryScreenWidth * 0.8), SystemParameters.PrimaryScreenHeight - (SystemParameters.PrimaryScreenHeight * 0.50)), ordWindowSize);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.Instance.LogError(ex);
                        }
                    }
                    // The parent is read again because Float in the block above can move the
                    // container under a RaftingHost. The rafting window is then found through
                    // RaftingHost and RaftingWindow so that an already floating window is resized
                    // directly.
                    toolWinMax = MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer;
                    if (toolWinMax != null)
                    {
                        RaftingHost host = toolWinMax.Parent as RaftingHost;
                        if (host != null)
                        {
                            raftingWindow = host.Parent as RaftingWindow;
                        }
                    }

                    if (raftingWindow != null)
                    {
                        if (Constants.LoggedInUser == Constants.User.Observer && (UserSignonInfo.Instance.IsAdvanceOrderEnabled || RowId != 0))
                            raftingWindow.Width = 900;
                        else
                            raftingWindow.Width = 738;

                        switch (advOrderType)
                        {
                            case AdvOrderType.Normal:
                                if (isPlanExists)
                                    raftingWindow.Height = 200;
                                else
                                    raftingWindow.Height = 153;
                                if (isfuturePlace || productType == ProductType.Options)
                                    raftingWindow.Height = raftingWindow.Height + 25;
                                if (isBigTrade)
                                    raftingWindow.Height = raftingWindow.Height + 50;
                                break;
                            case AdvOrderType.OCO:
                            case AdvOrderType.AMO:
                            case AdvOrderType.GTT_GTC:
                                if (Constants.IsCommodityExchange(exchange))
                                {
                                    if (isPlanExists && isBigTradePlus)
                                        raftingWindow.Height = 320;
                                    else if (isPlanExists && !isBigTradePlus)
                                        raftingWindow.Height = 350;
                                    else if (!isPlanExists && isBigTradePlus && advOrderType == AdvOrderType.AMO)
                                        raftingWindow.Height = 280;
                                    else if (!isPlanExists && isBigTradePlus)
                                        raftingWindow.Height = 280;
                                    else
                                        raftingWindow.Height = 308;
                                }
                                else
                                {
                                    if (isPlanExists)
                                        raftingWindow.Height = 320;
                                    else
                                        raftingWindow.Height = 280;
                                }
                                break;
                            case AdvOrderType.OTO:
                                raftingWindow.Height = 308;
                                break;
                            default:
                                raftingWindow.Height = 153;
                                break;
                        }
                        // One pixel is added after the height is set. For a Normal order with no
                        // plan on the Futures product the height ends at 153 + 25 + 1 = 179.
                        raftingWindow.Height = raftingWindow.Height + 1;
                    }
                }
                // This step is skipped when the window is docked and no rafting window was found,
                // so the risk-margin height is applied only to a floating window.
                if (isRiskMarginOpen && raftingWindow != null)
                {
                    // The risk-margin panel needs another 50 pixels. Subtracting one pixel after
                    // that leaves the height changed twice, not once, and the net gain is 49. For
                    // example, 179 becomes 229 and then 228.
                    raftingWindow.Height = raftingWindow.Height + 50;
                    raftingWindow.Height = raftingWindow.Height - 1;
                }
                // The maximised title is refreshed even when no size change happened. OrderWindow
                // must already exist here, because a null OrderWindow throws and the exception is
                // only logged.
                TradeTigerClient.Reference.SetMaxTitle(MainWindow.Reference.ToolWndOrderNew.Parent as ToolWindowContainer, advOrderType, OrderWindow.MaxProperties);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }

        void OrderWindow_OnAction(IOrder order)
        {
            Reference_OnAction(order);
        }

        /// <summary>
        /// The original trade is modified only for the exchanges listed below, and only when that
        /// exchange's reverse scrip master has entries. An empty master, or any other exchange,
        /// does nothing.
        /// </summary>
        private void ModifyOrderControl_ModifyOriginalTrade(Exchange exchange)
        {
            try
            {
                switch (exchange)
                {
                    case Exchange.BSE_CURRENCY:

                        if (this.FeedServerExchanges.BCExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickBSECurrency, this.FeedServerExchanges.BCExchange.ReverseScripMaster);
                        }
                        break;
                    // MCX uses the BF scrip master and the TickBFuture tick.
                    case Exchange.MCX:

                        if (this.FeedServerExchanges.BFExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickBFuture, this.FeedServerExchanges.BFExchange.ReverseScripMaster);
                        }
                        break;
                    case Exchange.MX_CURRENCY:

                        if (this.FeedServerExchanges.MXExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickMXCurrency, this.FeedServerExchanges.MXExchange.ReverseScripMaster);
                        }
                        break;
                    // NONAME_F is matched with the RM scrip master.
                    case Exchange.NONAME_F:

                        if (this.FeedServerExchanges.RMExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickRMFuture, this.FeedServerExchanges.RMExchange.ReverseScripMaster);
                        }
                        break;
                    case Exchange.NCDEX:
                        if (this.FeedServerExchanges.NXExchange.ReverseScripMaster.Count > 0)
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickNXFuture, this.FeedServerExchanges.NXExchange.ReverseScripMaster);
                        break;
                    case Exchange.NSE_CURRENCY:
                        if (this.FeedServerExchanges.NCExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickNSECurrency, this.FeedServerExchanges.NCExchange.ReverseScripMaster);
                        }
                        break;
                    case Exchange.RACX_CDS:
                        if (this.FeedServerExchanges.RNExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickRACurrency, this.FeedServerExchanges.RNExchange.ReverseScripMaster);
                        }
                        break;
                    case Exchange.NSE_FO:
                        if (this.FeedServerExchanges.NFExchange.ReverseScripMaster.Count > 0)
                        {
                            ModifyOriginalTrade(exchange, ModifyOrderControl.TickNSEFuture, this.FeedServerExchanges.NFExchange.ReverseScripMaster);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex);
            }
        }
    }
}

namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.Subcription;
    using Pelralix.TradeTiger.IgniteScanner;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.OrderServices;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Threading;

    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// This overload is used when no time frame is given. Its time-series field is fixed
        /// literals rather than values from ManageTimeFrameTimeSeriesType.
        /// </summary>
        private void ScannerCondition_OnScanRegisterRequest(string ScanName, string ScanDescription, string ScanQuery, string FilterQuery, Constants.ScanUserType scanuserType)
        {
            StringBuilder objLoginBuilder = new StringBuilder();
            try
            {
                objLoginBuilder.Append(Constants.CustomerLogin);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.SessionID);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(UserInfo.IsIgniteLive || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine) ? 3027 : 3059);
                objLoginBuilder.Append(Constants.COMMA);

                // Here both codes use the same condition, so they always match.
                int tranCode = UserInfo.IsIgniteLive || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine) ? 3027 : 3059;
                objLoginBuilder.Append(tranCode + Constants.ROWSEPERATOR);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.NEW_ORDER_ID_LABEL);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append("9441");
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(UserInfo.ClientCode);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(1);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(UserInfo.LoginId);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);

                objLoginBuilder.Append(Constants.ExchangeTime.ToString("26294"));
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(FilterQuery);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanName);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                // The time-series parts are constants, so this request does not depend on the
                // scanner's time-frame setting.
                objLoginBuilder.Append("0");
                objLoginBuilder.Append("1418");
                objLoginBuilder.Append("26672");
                objLoginBuilder.Append("1418");
                objLoginBuilder.Append("0");
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanDescription);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanQuery);
                if (!UserInfo.IsIgniteLive && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine))
                {
                    objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                    objLoginBuilder.Append((int)scanuserType);
                    objLoginBuilder.Append(Constants.COMMA);
                }
                objLoginBuilder.Append("13993");

                ToolsServer.SendSocketRequest(objLoginBuilder.ToString(), false);
            }
            catch (Exception exp)
            {
                FileLogger.Instance.Error("       ScannerCondition_OnScanRegisterRequest : ", exp);
            }
        }

        /// <summary>
        /// BeginInvoke lets this be called from a non-UI thread. It returns at once, and ShowDialog
        /// blocks only inside the dispatcher callback.
        /// </summary>
        public void OpenOtpPasswordwindow()
        {
            DispatcherOperation async_docking = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The window is enabled, made visible and centered before ShowDialog, because
                // ShowDialog does not return until it is closed.
                MainWindow.Reference.OTPWindow.IsEnabled = true;
                MainWindow.Reference.OTPWindow.Visibility = Visibility.Visible;
                MainWindow.Reference.OTPWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                TradeTigerGlobalFunctions.CenterChildWindowOnParentOnOpen(MainWindow.Reference, MainWindow.Reference.OTPWindow);
                MainWindow.Reference.OTPWindow.ShowDialog();
            }));
        }

        public void OpenSmartQ(string question)
        {
            var async_docking = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                MainWindow.Reference.SmartQWindow.IsEnabled = true;
                MainWindow.Reference.SmartQWindow.Visibility = Visibility.Visible;
                MainWindow.Reference.SmartQWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                TradeTigerGlobalFunctions.CenterChildWindowOnParentOnOpen(MainWindow.Reference, MainWindow.Reference.SmartQWindow);
                // The question is set before ShowDialog so that it is already shown when the modal
                // dialog opens.
                MainWindow.Reference.SmartQWindow.SetSmartQQuestion(question);
                MainWindow.Reference.SmartQWindow.ShowDialog();
            }));
        }

        /// <summary>
        /// client request to retrive current day order count to ignite control
        /// </summary>
        public void RequestIgniteControlOrderCount(Constants.TradeRequestTranCode transcode)
        {
            try
            {

                var hdr = new OrderReportHeader();
                hdr.SubreqType = Constants.SessionID.ToString();
                hdr.SubreqMode = ((int)transcode).ToString();
                hdr.MType = (int)transcode + Constants.IgniteControlOrderCountRequest;
                hdr.Exchange = "17351";
                hdr.RequestStatus = "0";
                hdr.StatusCode = "0";
                hdr.FilterTag = string.Empty;
                hdr.MessageExchange = Constants.ROWSEPERATOR;
                MessengerHeader hdr2 = new MessengerHeader()
                {
                    Header = hdr,
                    Mtype = Constants.IgniteControlOrderCountRequest,
                    SubreqMode = ((int)transcode).ToString(),
                    ClientCode = UserInfo.ClientCode,
                    Exchange = "17351",
                    RequestStatus = "0",
                    ErrorCode = "0",
                    MessageExchange = string.Empty,
                    SubreqType = "2704",
                    StatusCode = "2704",
                    TotalRecords = "2704",
                    StatusMessage = "3103",
                    Msg = "3103",
                    FilterTag = string.Empty,
                    FilterTagValue = string.Empty
                };

                IgniteControlOrderRequest req = new IgniteControlOrderRequest();
                req.Header = hdr2;
                req.ClientCode = UserInfo.ClientCode;
                req.LoginId = UserInfo.LoginId;
                // IgniteReq is set only after the send returns. If building or sending throws, the
                // flag is left as it was and the error is only logged.
                ReportServer.SendSocketRequest(req.ToString(), false);
                Constants.IgniteReq = true;
            }
            catch (Exception ex)
            {
                FileLogger.Instance.Error("    RequestIgniteControlOrderCount : " + ex.ToString());
            }
        }
    }
}

namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderReport;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Media;
    using System.Threading;
    using System.Windows.Threading;
    using static Pelralix.TradeTiger.Global.Constants;

    public sealed partial class TradeTigerClient
    {
        private void EnableHeaderAndPB()
        {
            try
            {
                // Set when the cash report shows the limit statement; a derivatives window showing
                // the turnover report then takes a different header path below.
                bool _isAllCashCall = false;
                if (ReportData.AppLoginType == Constants.User.BROKER)
                {
                    LoginViewModel.Instance.LockInboxPositions(ReportData.LoggedInUserName);
                }
                if (Global.UserSettings.Reference.ShowSeparateReportsWnd)
                {
                    if (MainWindow.mainWindow.ToolWndAllCashReport != null)
                    {
                        if (MainWindow.mainWindow.ToolWndAllCashReport.IsOpen == true)
                        {
                            MainWindow.mainWindow.EnableHeader(Constants.CASH_ALLCASH_ID, false);
                            ReportsName iAllCashReportType = GetAllCashReportType(AllCashRptWindow);
                            MainWindow.mainWindow.SetAllCashReportHeader(iAllCashReportType);

                            if (iAllCashReportType == ReportsName.LIMIT_STATEMENT)
                                _isAllCashCall = true;
                        }
                    }
                    if (Constants.IsNewFOReport)
                    {
                        if (MainWindow.mainWindow.ToolWndAllDerivativesReport != null)
                        {
                            if (MainWindow.mainWindow.ToolWndAllDerivativesReport.IsOpen == true)
                            {
                                // Turnover shown together with the cash limit statement: the
                                // derivatives header is enabled first, and if that leaves it
                                // disabled the method returns early without updating the turnover
                                // label or header.
                                if ((_isAllCashCall == true) && (GetFNOReportType(AllDerivativesRptWindow) == ReportsName.TURNOVER_REPORT))
                                {
                                    MainWindow.mainWindow.EnableHeader(Constants.DERIVATIVES_ALL, false);
                                    // This early return also skips everything after it, which is
                                    // harmless only because no further steps follow in this
                                    // branch.
                                    if (!MainWindow.mainWindow.IsHeaderEnabled)
                                        return;

                                    TradeTigerClient.Reference.UpdatedActiveLinkLabelText(ReportsName.TURNOVER_REPORT, GenDPName(AllDerivativesRptWindow));
                                    MainWindow.mainWindow.SetHeaderText(Constants.TURNOVER_WINDOW, "");
                                    TradeTigerClient.Reference.SetFNOReportHeader(ReportsName.TURNOVER_REPORT, MainWindow.mainWindow.ToolWndTurnOverReport, null);
                                }
                                else
                                {
                                    MainWindow.mainWindow.EnableHeader(Constants.DERIVATIVES_ALL, false);
                                    ReportsName iFNOReportType = GetFNOReportType(AllDerivativesRptWindow);
                                    MainWindow.mainWindow.SetFNOReportHeader(iFNOReportType, GenDPName(AllDerivativesRptWindow));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With combined report windows, the docked tool windows are scanned once to
                    // collect the open cash and derivatives report types. Headers are applied
                    // after the loop, so the cash type is known before the derivatives header is
                    // chosen.
                    ReportsName iCashReportType = ReportsName.NONE, iFNOReportType = ReportsName.NONE;
                    string strDPNameNew = null;
                    // ToList takes a snapshot, so changes to the docking collection during header
                    // updates do not break the enumeration.
                    foreach (ToolWindow tw in MainWindow.mainWindow.DockingManager.ToolWindows.ToList())
                    {
                        if (tw.Name == Constants.CASH_ID)
                        {
                            if (tw.IsOpen)
                            {
                                if (tw.GetContent() is CashReportWindow _caReportWindow)
                                    iCashReportType = GetAllCashReportType(_caReportWindow);

                                MainWindow.mainWindow.EnableHeader(tw.Name, false);

                                // iCashReportType keeps its value from an earlier cash window if
                                // this one is not a CashReportWindow, so the flag follows the last
                                // cash window whose type could be read.
                                if (iCashReportType == ReportsName.LIMIT_STATEMENT)
                                    _isAllCashCall = true;
                            }
                        }
                        if (Constants.IsNewFOReport)
                        {
                            if (tw.Name == Constants.DERIVATIVES_ID)
                            {
                                if (tw.IsOpen)
                                {
                                    if (tw.GetContent() is FNOReportWindow _fnoReportWindow)
                                    {
                                        iFNOReportType = GetFNOReportType(_fnoReportWindow);
                                        strDPNameNew = GenDPName(_fnoReportWindow);
                                    }
                                    MainWindow.mainWindow.EnableHeader(tw.Name, false);
                                }
                            }
                        }
                    }
                    // NONE means no open cash window was found, and then the cash header is left
                    // unchanged.
                    if (iCashReportType != ReportsName.NONE)
                    {
                        MainWindow.mainWindow.SetAllCashReportHeader(iCashReportType);
                    }
                    if (iFNOReportType != ReportsName.NONE)
                    {
                        // Turnover gets the special treatment only when the cash side is on the
                        // limit statement; every other combination uses the plain derivatives
                        // header.
                        if ((_isAllCashCall == false) || (iFNOReportType != ReportsName.TURNOVER_REPORT))
                        {
                            MainWindow.mainWindow.SetFNOReportHeader(iFNOReportType, strDPNameNew);
                        }
                        else
                        {
                            if (!MainWindow.mainWindow.IsHeaderEnabled)
                                return;

                            TradeTigerClient.Reference.UpdatedActiveLinkLabelText(ReportsName.TURNOVER_REPORT, strDPNameNew);
                            MainWindow.mainWindow.UpdateHeaderText(Constants.DERIVATIVES_ALL, ReportsName.TURNOVER_REPORT, "");
                            TradeTigerClient.Reference.SetFNOReportHeader(ReportsName.TURNOVER_REPORT, MainWindow.mainWindow.ToolWndAllDerivativesReport, null);
                        }
                    }
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.Message + "-" + generalException.StackTrace);
            }
        }

        /// <summary>
        /// Runs only when the new report layout is active. It adds the selected client code, loads
        /// that customer when advance order is off, then restores report buttons and headers for
        /// open broker report windows.
        /// </summary>
        private void EnableHeaderAndPBForDPUser()
        {
            try
            {
                if (Constants.IsNewReport)
                {
                    if (Global.UserSettings.Reference.IsAdvanceOrderEnabled == false)
                    {
                        // A null client code means no client was picked, so neither the combo box
                        // nor the customer lookup is touched.
                        if (ReportData.PBClientCode != null)
                        {
                            MainWindow.mainWindow.cmbPBClientList.AddItem(ReportData.PBClientCode);
                            GetCustomerInformationFromWeb();
                        }
                    }

                    // The ledger, unsettled and turnover windows are not handled inside the loop.
                    // They are kept here so they can be processed afterwards in a fixed order.
                    ToolWindow toolWndCashLedgerTemp = null;
                    ToolWindow toolWndUnsettledTemp = null;
                    ToolWindow toolWndFNOTurnoverTemp = null;
                    foreach (ToolWindow tw in MainWindow.mainWindow.DockingManager.ToolWindows.ToList())
                    {
                        if ((tw.Name == Constants.CASH_ID) || ((tw.Name == Constants.CASH_ALLCASH_ID) && (Global.UserSettings.Reference.ShowSeparateReportsWnd == false)))
                        {
                            if (tw.IsOpen)
                            {
                                if (tw.Name == Constants.CA_LEDGER_WND_NAME)
                                {
                                    toolWndCashLedgerTemp = tw;
                                }
                                else if (tw.Name == Constants.UNSETTLED_WND_NAME)
                                {
                                    toolWndUnsettledTemp = tw;
                                }
                                else
                                {
                                    if (tw.GetContent() is CashReportWindow _caReportWindow)
                                    {
                                        if (TradeTigerClient.Reference.UserType == UserType.BROKER)
                                        {
                                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                                            {
                                                MainWindow.mainWindow.EnableHeader(tw.Name, true);
                                                RestoreAdvOrderCashReportButtonView(_caReportWindow, true);
                                            }
                                            else
                                                RestoreAdvOrderCashReportButtonView(_caReportWindow, true);

                                            SetAllCashReportHeader(GetAllCashReportType(_caReportWindow), tw, ReportData.PBClientCode);
                                        }
                                    }
                                }
                            }
                        }
                        if (IsNewFOReport)
                        {
                            if ((tw.Name == Constants.DERIVATIVES_ID) || ((tw.Name == Constants.DERIVATIVES_ALL) && (Global.UserSettings.Reference.ShowSeparateReportsWnd == false)))
                            {
                                if (tw.IsOpen)
                                {
                                    if (tw.Name == Constants.TURNOVER_WINDOW)
                                    {
                                        toolWndFNOTurnoverTemp = tw;
                                    }
                                    else
                                    {
                                        if (tw.GetContent() is FNOReportWindow _fnoReportWindow)
                                        {
                                            if (TradeTigerClient.Reference.UserType == UserType.BROKER)
                                            {
                                                if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                                                {
                                                    MainWindow.mainWindow.EnableHeader(tw.Name, true);
                                                    RestoreAdvOrderFNOReportButtonView(_fnoReportWindow);
                                                }
                                                else
                                                    RestoreNormalOrderFNOReportView(_fnoReportWindow);

                                                SetFNOReportHeader(GetFNOReportType(_fnoReportWindow), tw, ReportData.PBClientCode);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // When the ledger window is open it is processed first with the client code
                    // flag set, and the unsettled window then gets false; without the ledger, the
                    // unsettled window takes the flag itself.
                    if (toolWndCashLedgerTemp == null)
                    {
                        if (toolWndUnsettledTemp != null)
                            EnableHeaderAndPBForNormalReport(toolWndUnsettledTemp, true);

                        if (toolWndFNOTurnoverTemp != null)
                            EnableHeaderAndPBForAdvanceReport(toolWndFNOTurnoverTemp);
                    }
                    else
                    {
                        EnableHeaderAndPBForNormalReport(toolWndCashLedgerTemp, true);

                        if (toolWndUnsettledTemp != null)
                            EnableHeaderAndPBForNormalReport(toolWndUnsettledTemp, false);

                        if (toolWndFNOTurnoverTemp != null)
                            EnableHeaderAndPBForAdvanceReport(toolWndFNOTurnoverTemp);
                    }
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.Message + "-" + generalException.StackTrace);
            }
        }

        /// <summary>
        /// Restores the button view and header of a cash report for broker users. _pbCode is passed
        /// through to the button restore; a window whose content is not a CashReportWindow is
        /// ignored.
        /// </summary>
        private void EnableHeaderAndPBForNormalReport(ToolWindow currToolWindow, bool _pbCode)
        {
            try
            {
                CashReportWindow _caReportWindow = currToolWindow.GetContent() as CashReportWindow;
                if (_caReportWindow == null)
                {
                    return;
                }

                if (_caReportWindow != null)
                {
                    if (TradeTigerClient.Reference.UserType == UserType.BROKER)
                    {
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            MainWindow.mainWindow.EnableHeader(_caReportWindow.Name, true);
                            RestoreAdvOrderCashReportButtonView(_caReportWindow, _pbCode);
                        }
                        else
                            RestoreAdvOrderCashReportButtonView(_caReportWindow, _pbCode);

                        SetAllCashReportHeader(GetAllCashReportType(_caReportWindow), currToolWindow, ReportData.PBClientCode);
                    }
                }
            }
            catch (Exception caError)
            {
                ExceptionUtility.Instance.LogServiceException(nameof(EnableHeaderAndPBForNormalReport) + "-" + caError.Message + "-" + caError.StackTrace);
            }
        }

        /// <summary>
        /// Derivatives counterpart of the normal report handler. A non-FNO content is ignored, and
        /// only broker users are affected.
        /// </summary>
        private void EnableHeaderAndPBForAdvanceReport(ToolWindow currToolWindow)
        {
            try
            {
                FNOReportWindow _fnoReportWindow = currToolWindow.GetContent() as FNOReportWindow;

                if (_fnoReportWindow != null)
                {
                    if (TradeTigerClient.Reference.UserType == UserType.BROKER)
                    {
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            MainWindow.mainWindow.EnableHeader(_fnoReportWindow.Name, true);
                            RestoreAdvOrderFNOReportButtonView(_fnoReportWindow);
                        }
                        else
                            RestoreAdvOrderFNOReportButtonView(_fnoReportWindow);

                        SetFNOReportHeader(GetFNOReportType(_fnoReportWindow), currToolWindow, ReportData.PBClientCode);
                    }
                }
            }
            catch (Exception caError)
            {
                ExceptionUtility.Instance.LogServiceException(nameof(EnableHeaderAndPBForAdvanceReport) + "-" + caError.Message + "-" + caError.StackTrace);
            }
        }

        /// <summary>
        /// Notifies report code which client code was added, so the latest selection is the one
        /// reported; the third argument is passed as null.
        /// </summary>
        private void SetPBClientCodeInserted()
        {
            try
            {
                //Below function used to update which pb clicode is appadded. bcoz last data should be updated
                ReportCommonCode.Instance.OnUpdatePBClientAdded(this, CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode), default(bool?));
            }
            catch (Exception caError)
            {
                ExceptionUtility.Instance.LogServiceException(caError.Message + "-" + caError.StackTrace);
            }

        }

        /// <summary>
        /// Each matching window is handled through a synchronous Dispatcher.Invoke, so this can be
        /// called from a background thread. A failure on one window is logged and the loop carries
        /// on with the next.
        /// </summary>
        public void UpdateRptHeaderPB()
        {
            foreach (ToolWindow currToolWindow in MainWindow.mainWindow.DockingManager.ToolWindows.ToList())
            {
                // The local function captures the loop variable; because Invoke is synchronous,
                // each call sees its own window.
                void Action()
                {
                    if ((currToolWindow.Name == Constants.CASH_ID) || ((currToolWindow.Name == Constants.CASH_ALLCASH_ID) && (Global.UserSettings.Reference.ShowSeparateReportsWnd == false)))
                    {
                        EnableHeaderAndPBForNormalReport(currToolWindow, true);
                    }
                    else if ((Constants.IsNewFOReport) && ((currToolWindow.Name == Constants.DERIVATIVES_ID) || ((currToolWindow.Name == Constants.DERIVATIVES_ALL) && (Global.UserSettings.Reference.ShowSeparateReportsWnd == false))))
                    {
                        EnableHeaderAndPBForAdvanceReport(currToolWindow);
                    }
                }
                try
                {
                    Dispatcher dispatcher = MainWindow.mainWindow.Dispatcher;
                    object o = dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(Action));
                }
                catch (Exception generalException)
                {
                    ExceptionUtility.Instance.LogServiceException(generalException.Message + "-" + generalException.StackTrace);
                }
            }
        }

        /// <summary>
        /// Dealers resolve the customer locally first and ask the web service only when no local
        /// record is found; clients always go to the web service.
        /// </summary>
        private void GetCustomerInformationFromWeb()
        {
            try
            {
                if (ReportData.AppLoginType == Constants.User.DEALER)
                {
                    // The dealer window is created on demand so the customer can be selected in
                    // it.
                    if (LoginWindow == null)
                    {
                        DealerWindowDelegate();
                    }
                    CustomerInformation _custInfoObj = LoginViewModel.Instance.FndCustomerInfo(CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode));
                    // Set before the lookup result is checked, so it is true for both the found
                    // and the not-found paths.
                    Constants.IsFrmCustDnt = true;

                    if (_custInfoObj != null)
                    {
                        if (LoginWindow != null)
                        {
                            MainWindow.mainWindow.IsFromInsideRptSelection = true;
                            LoginDealerWindow.SelectCustomer(TradeTigerClient.Reference.TradingServerExchanges.GenTradeExchange, _custInfoObj);
                            // Clearing this marks that no web lookup is pending; the else branch
                            // stores the code so the web response can be matched to the client.
                            ReportData.LastCustomerSelectionClient = string.Empty;
                        }
                    }
                    else
                    {
                        ReportData.LastCustomerSelectionClient = CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode);

                        // LoginWindow is used here without a null check, unlike the branch above;
                        // if it is null the exception is caught and logged below.
                        string strResponse = LoginWindow.GetCustomerInformationFromWeb(CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode));

                        MainWindow.mainWindow.IsFromInsideRptSelection = true;
                        CustomerInfoLoader.LoadCustomerInformationFromWeb(strResponse, false);
                        LogMessage(Constrcutor.StringMessage(Constants.GETTING_CUST_TV_FNTIY, CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode)));
                    }
                }
                else if (ReportData.AppLoginType == Constants.User.CLIENT)
                {
                    ReportData.LastCustomerSelectionClient = CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode);
                    string strResponse = TradeTigerClient.Reference.LoginWindow.GetCustomerInformationFromWeb(CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode));

                    TradeTigerClient.Reference.CustomerInfoLoader.LoadCustomerInformationFromWeb(strResponse, false);
                    LogMessage(Constrcutor.StringMessage(Constants.GETTING_CUST_TV_FNTIY, CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode)));
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.Message + "-" + generalException.StackTrace);
            }

        }

        /// <summary>
        /// Resets the popup before feeding the new price, so the rule scan starts from a cleared
        /// popup.
        /// </summary>
        private void Dp_RescanIgniteRuleScan(int iTradingSymbol, double dLtp)
        {
            RestIgnitePopUp();
            ignitePopupDistributor.UpdateFeed(iTradingSymbol, dLtp);
        }

        private void MD()
        {
            try
            {
                // The three holding requests are sent one after another on the calling thread with
                // short sleeps between them, so this blocks the caller for about 250 ms in total
                // (100 + 100 + 50).
                SendLoginRequest(Constants.TradeRequestTranCode.EQUITY_DP_HOLDING_BY_DP);
                Thread.Sleep(100);

                SendLoginRequest(Constants.TradeRequestTranCode.EQUITY_DP_HOLDING_BY_BANKERS);
                Thread.Sleep(100);

                SendLoginRequest(Constants.TradeRequestTranCode.EQUITY_DP_EMF_DETAILS);
                Thread.Sleep(50);
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.ToString());
            }
        }

        private void RescanIgnite(int iTradingSymbol, double dLtp)
        {
            RescanIgniteRules(iTradingSymbol, dLtp);
        }

        void RequestBranchUserList(object requestObj)
        {
            try
            {
                // Rate limit: a new admin list request is sent only once the exchange clock is
                // more than 30 seconds past the last accepted request; dt is reset only on a sent
                // request, so refused clicks do not extend the wait.
                if (Constants.ExchangeTime > dt.AddSeconds(30))
                {
                    oAdminList = TradeTigerClient.Reference.SourceDataBase.GetAdminList();
                    InvokeRequested(Constants.TradeRequestTranCode.ADMIN_USER_LIST);
                    // Stamp the time after the request is queued; if GetAdminList or
                    // InvokeRequested throws, dt stays unchanged and the next click is not
                    // blocked.
                    dt = Constants.ExchangeTime;
                }
                else
                {
                    // The remaining wait is measured against the local clock (DateTime.Now), while
                    // the gate above uses Constants.ExchangeTime, so the figure shown can differ
                    // from the real wait. Only the seconds component of the TimeSpan is shown, not
                    // the total.
                    string message = "Administration user list has been requested already." + Environment.NewLine + "You will able to request again at " + dt.AddSeconds(30).Subtract(DateTime.Now).Seconds + " seconds.";
                    CustomMessageBox.CustomMessageBox.Show(message, "Request Admin User List", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.ToString());
            }
        }
    }
}
