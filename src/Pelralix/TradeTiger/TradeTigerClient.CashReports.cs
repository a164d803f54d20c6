// The cash report openers of the client (the Show*Report openers, UpdateHeaderInformation, SendReqForOpenDetailsRpts
// and ShowCashNetPositionReport): each makes its report window once, hooks the client's callbacks to it and shows the
// report. The windows' events hooked are OnLoadReportWindow, OnOpenEODReportNew, OnOpenNewsWindow and ReportType, and
// the active user is MyUser; ShowCashNetPositionReport's window takes the same handlers as the others (UpdateHeaderInformation,
// OpenOrderEntry, OnMarketDepth, InsideRptCustChanged, OnLoadReportWindow/OnShowInfoMsg, ShowWindow). The details
// requests of SendReqForOpenDetailsRpts go through the report service (RequestUtilityNew.RequestReport), which holds
// those reports.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Builds the combined depository and settlement report window on first use and wires it to
		/// order entry, market watch, news, heat map, chartbook, alerts and ledger actions.
		/// </summary>
		private void ShowCashDPSRReport()
		{
			if (CashDPSRRptWindow == null)
			{
				CashDPSRRptWindow = CashReportWindow.Create();
				// Modify/cancel and pop-up order actions both route to OpenOrderEntry; the
				// OrderInvoke argument is what tells the entry screen which case it is.
				CashDPSRRptWindow.OnModifyCancelOrder = new Action<IOrder, OrderInvoke>(this.OpenOrderEntry);
				CashDPSRRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(UpdateHeaderInformation);
				CashDPSRRptWindow.OnPopUpOrder = new Action<IOrder, OrderInvoke>(this.OpenOrderEntry);
				CashDPSRRptWindow.OnAddInMarketWatch += new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
				CashDPSRRptWindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
				CashDPSRRptWindow.OnShowAlertMsg += new Action<string>(this.ShowAlertMsg);
				CashDPSRRptWindow.OnShowInfoMsg += new Action<string>(this.ShowInfoMsg);
				CashDPSRRptWindow.OnOpenEODReportNew += new Action<string, Global.Constants.BrowserOption, string, string>(this.OpenLedgerReport);
				CashDPSRRptWindow.OnOpenNewsWindow += new Action<Global.Constants.NewsNeventsModuleType, MarketWatchItem>(this.ShowOnlineNews);
				CashDPSRRptWindow.OnLoadHeatMap += new Action<List<MarketWatchItem>>(this.LoadHeatMap);
				CashDPSRRptWindow.OnLoadChartbook = new Action<string, string, List<MarketWatchItem>>(this.OnLoadChartbook);
				CashDPSRRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
				CashDPSRRptWindow.OnPriceAlert = new Action<MarketWatchItem>(this.mnuPriceAlert_Click);
				CashDPSRRptWindow.OnMarketDepth = new Action<MarketWatchItem>(this.OnMarketDepth);
				CashDPSRRptWindow.OnLimitMouseUp = new Action<ReportsName, string>(this.LimitMouseUp);
				CashDPSRRptWindow.OnProcessAllOrder += new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrder);
			}
            // The window and its handlers are created once and cached in the field, so later calls
            // only re-show it. Handlers added here are never re-added, which keeps "+="
            // subscriptions from stacking up into duplicate callbacks on each reopen.
            CashDPSRRptWindow.ShowWindow(ReportsName.CashDPSRRptWindow);
		}

		/// <summary>
		/// Only header, market watch, report options and customer change are wired here; any other
		/// action this window raises reaches no handler in this client.
		/// </summary>
		private void ShowCashUnsettledReport()
		{
			if (cashUnsettledRptwindow == null)
			{
				cashUnsettledRptwindow = CashReportWindow.Create();
				cashUnsettledRptwindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
				cashUnsettledRptwindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
				cashUnsettledRptwindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
				cashUnsettledRptwindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
			}
			cashUnsettledRptwindow.ShowWindow(ReportsName.CashUnsettledRptwindow);
		}

		private void ShowCashIntradayLimitReport()
		{
			if (CashIntradayLmtRptWindow == null)
			{
				CashIntradayLmtRptWindow = CashReportWindow.Create();
				CashIntradayLmtRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
				CashIntradayLmtRptWindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
				CashIntradayLmtRptWindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
				CashIntradayLmtRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
			}
			CashIntradayLmtRptWindow.ShowWindow(ReportsName.CashIntradayLmtRptWindow);
		}

		private void ShowCashLimitStatementReport()
		{
			if (cashLimitstmtRptWindow == null)
			{
				cashLimitstmtRptWindow = CashReportWindow.Create();
				cashLimitstmtRptWindow.OnOrderReportRequest = new Action<Global.Constants.TradeRequestTranCode, string>(SendOrderReportRequest);
				cashLimitstmtRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
				cashLimitstmtRptWindow.OnNFOrderReportRequest = new Action<string>(this.NFOrderReportRequest);
				cashLimitstmtRptWindow.OnOpenEODReportNew += new Action<string, Global.Constants.BrowserOption, string, string>(this.OpenLedgerReport);
				// Fund transfer uses the window's own OnFundTrasferHandler delegate type rather
				// than an Action, so FundTransfer must keep that signature.
				cashLimitstmtRptWindow.OnFundTrasfer += new CashReportWindow.OnFundTrasferHandler(this.FundTransfer);
				cashLimitstmtRptWindow.OnLimitMouseUp += new Action<ReportsName, string>(this.LimitMouseUp);
				cashLimitstmtRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
			}
            // Cached as cashLimitstmtRptWindow but shown under ReportsName.CashLedgerrptWindow, so
            // the header lookup in UpdateHeaderInformation resolves the tool window by that ledger
            // name.
            cashLimitstmtRptWindow.ShowWindow(ReportsName.CashLedgerrptWindow);
		}

		private void ShowCashSRDetailsReport()
		{
			if (CashSRDetailsRptWindow == null)
			{
				CashSRDetailsRptWindow = CashReportWindow.Create();
				CashSRDetailsRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
				CashSRDetailsRptWindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
				CashSRDetailsRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
			}
			CashSRDetailsRptWindow.ShowWindow(ReportsName.CashSRDetailsRptWindow);
		}

		private void ShowCashDPDetailsReport()
		{
			if (CashDPDetailsRptWindow == null)
			{
				CashDPDetailsRptWindow = CashReportWindow.Create();
				CashDPDetailsRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
				CashDPDetailsRptWindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
				CashDPDetailsRptWindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
				CashDPDetailsRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
			}
			CashDPDetailsRptWindow.ShowWindow(ReportsName.CashDPDetailsRptWindow);
		}

		private void ShowCashEMFDetailsReport()
		{
			if (CashEMFDetailsRptWindow == null)
			{
				CashEMFDetailsRptWindow = CashReportWindow.Create();
				CashEMFDetailsRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
				CashEMFDetailsRptWindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
				CashEMFDetailsRptWindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
				CashEMFDetailsRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
				// Margin-funding windows also forward cash margin requests and alert messages,
				// which the other detail windows do not.
				CashEMFDetailsRptWindow.OnCashMarginRequest = new Action<string>(this.CashMarginRequest);
				CashEMFDetailsRptWindow.OnShowAlertMsg += new Action<string>(this.ShowAlertMsg);
			}
			CashEMFDetailsRptWindow.ShowWindow(ReportsName.CashEMFDetailsRptWindow);
		}

		private void ShowCashEMFToDPDetailsReport()
		{
			if (CashEMFToDPDetailsRptWindow == null)
			{
				CashEMFToDPDetailsRptWindow = CashReportWindow.Create();
				CashEMFToDPDetailsRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
				CashEMFToDPDetailsRptWindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
				CashEMFToDPDetailsRptWindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
				CashEMFToDPDetailsRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
				CashEMFToDPDetailsRptWindow.OnCashMarginRequest = new Action<string>(this.CashMarginRequest);
				CashEMFToDPDetailsRptWindow.OnLimitMouseUp += new Action<ReportsName, string>(this.LimitMouseUp);
				CashEMFToDPDetailsRptWindow.OnShowAlertMsg += new Action<string>(this.ShowAlertMsg);
			}
			// The ReportsName member spells "Dp" in lower case, unlike the field name; the enum
			// value is what the docking lookup matches on.
			CashEMFToDPDetailsRptWindow.ShowWindow(ReportsName.CashEMFToDpDetailsRptWindow);
		}

		private void ShowCashOrderReport()
		{
			// Any failure while creating or showing the window is logged and swallowed so a report
			// error does not reach the menu or command that opened it.
			try
			{
				if (CashOrderRptWindow == null)
				{
					CashOrderRptWindow = CashReportWindow.Create();
					CashOrderRptWindow.OnOrderReportRequest = new Action<Global.Constants.TradeRequestTranCode, string>(SendOrderReportRequest);
					CashOrderRptWindow.OnModifyCancelOrder = new Action<IOrder, OrderInvoke>(this.OpenOrderEntry);
					CashOrderRptWindow.OnProcessAllOrder += new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrder);
					CashOrderRptWindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
					CashOrderRptWindow.OnDetailsReport = new Action<ReportsName, DataRow>(this.ShowDetailsReport);
					CashOrderRptWindow.OnPopUpOrder = new Action<IOrder, OrderInvoke>(this.OpenOrderEntry);
					// The order report can ask for every open detail report to be reloaded;
					// SendReqForOpenDetailsRpts runs that on the dock site dispatcher.
					CashOrderRptWindow.OnUpdateDetailsReport = new Action(this.SendReqForOpenDetailsRpts);
					CashOrderRptWindow.OnPriceAlert = new Action<MarketWatchItem>(this.mnuPriceAlert_Click);
					CashOrderRptWindow.OnMarketDepth = new Action<MarketWatchItem>(this.OnMarketDepth);
					CashOrderRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
					CashOrderRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
					CashOrderRptWindow.OnResizeRptWnd = new Action<ReportsName>(this.ResizeReportWindow);
					CashOrderRptWindow.OnShowKYCMsg = new Action<string>(this.ShowKYCMsg);
				}
				CashOrderRptWindow.ShowWindow(ReportsName.CashOrderRptWindow);
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.Exception(exception);
			}
		}

		/// <summary>
		/// One shared window that can show any cash report; the caller's ReportsName picks which
		/// one. It carries the union of all handlers wired by the single-report methods above.
		/// </summary>
		private void ShowAllCashReport(ReportsName e)
		{
			try
			{
				if (AllCashRptWindow == null)
				{
					AllCashRptWindow = CashReportWindow.Create();
					AllCashRptWindow.OnOrderReportRequest = new Action<Global.Constants.TradeRequestTranCode, string>(SendOrderReportRequest);
					AllCashRptWindow.OnModifyCancelOrder = new Action<IOrder, OrderInvoke>(this.OpenOrderEntry);
					AllCashRptWindow.OnProcessAllOrder += new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrder);
					AllCashRptWindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
					AllCashRptWindow.OnDetailsReport = new Action<ReportsName, DataRow>(this.ShowDetailsReport);
					AllCashRptWindow.OnPopUpOrder = new Action<IOrder, OrderInvoke>(this.OpenOrderEntry);
					AllCashRptWindow.OnUpdateDetailsReport = new Action(this.SendReqForOpenDetailsRpts);
					AllCashRptWindow.OnPriceAlert = new Action<MarketWatchItem>(this.mnuPriceAlert_Click);
					AllCashRptWindow.OnMarketDepth = new Action<MarketWatchItem>(this.OnMarketDepth);
					AllCashRptWindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
					AllCashRptWindow.OnNFOrderReportRequest = new Action<string>(this.NFOrderReportRequest);
					AllCashRptWindow.OnOpenEODReportNew += new Action<string, Global.Constants.BrowserOption, string, string>(this.OpenLedgerReport);
					AllCashRptWindow.OnFundTrasfer += new CashReportWindow.OnFundTrasferHandler(this.FundTransfer);
					AllCashRptWindow.OnLimitMouseUp += new Action<ReportsName, string>(this.LimitMouseUp);
					AllCashRptWindow.OnShowAlertMsg += new Action<string>(this.ShowAlertMsg);
					AllCashRptWindow.OnShowInfoMsg += new Action<string>(this.ShowInfoMsg);
					AllCashRptWindow.OnOpenNewsWindow += new Action<Global.Constants.NewsNeventsModuleType, MarketWatchItem>(this.ShowOnlineNews);
					AllCashRptWindow.OnLoadHeatMap += new Action<List<MarketWatchItem>>(this.LoadHeatMap);
					AllCashRptWindow.OnLoadChartbook = new Action<string, string, List<MarketWatchItem>>(this.OnLoadChartbook);
					AllCashRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
					AllCashRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
					AllCashRptWindow.OnResizeRptWnd = new Action<ReportsName>(this.ResizeReportWindow);
					AllCashRptWindow.OnCashMarginRequest = new Action<string>(this.CashMarginRequest);
					AllCashRptWindow.OnShowKYCMsg = new Action<string>(this.ShowKYCMsg);
				}
				// Unlike the other methods, the report shown is whatever the caller passes, so the
				// same cached window is reused for different reports.
				AllCashRptWindow.ShowWindow(e);
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.Exception(exception);
			}
		}

		/// <summary>
		/// Refreshes the title of the report's tool window for the active exchange, then, for
		/// trader-pro users with the new F&amp;O report enabled, re-titles any visible F&amp;O
		/// order or open-position windows too.
		/// </summary>
		private void UpdateHeaderInformation(ReportsName e, AdminUserInfo adminUserInfo)
		{
			try
			{
				// The false argument selects the regular rather than the small report tab; a null
				// result means the report is not docked and nothing is updated.
				ToolWindow toolWindow = WindowsAccess.Instance.ConvertTabToToolWindow(e, false);
				if (toolWindow == null)
				{
					return;
				}
				string text = string.Empty;
				if (e == ReportsName.NoOfCustRptWindow)
				{
					// Only the customer-count report has the "pressF9" text stripped from its enum
					// string before it becomes a title.
					text = EnumHelper.GetEnumString(e).Replace("pressF9", string.Empty);
				}
				else
				{
					text = EnumHelper.GetEnumString(e);
				}
				// Only "BSE" and "NSE" are handled; for any other exchange type the main header is
				// left unchanged while the F&O loop below still runs.
				switch (new Global.Constants().EXC_TYPE())
				{
					case "BSE":
						this.UpdateToolWindowHeader(text, toolWindow, adminUserInfo);
						break;

					case "NSE":
						this.UpdateNseToolWindowHeader(text, toolWindow, adminUserInfo);
						break;
				}
				// ToList snapshots the dock site's tool windows so headers can change while
				// iterating without altering the collection being enumerated.
				foreach (ToolWindow toolWindow2 in Enumerable.ToList<ToolWindow>(WindowsAccess.Instance.DockSite.ToolWindows))
				{
					// Each window is guarded separately so one failing header update does not stop
					// the rest.
					try
					{
						if (Global.Constants.IsNewFOReport && 
                            (toolWindow2.Name == Global.Constants.FOOrderRPTToolWindow || toolWindow2.Name == Global.Constants.FOOpenPositionToolWindow) && 
                            toolWindow2.IsVisible)
						{
							FNOReportWindow fnoreportWindow = toolWindow2.Content as FNOReportWindow;
							if (fnoreportWindow != null)
							{
								if (Global.Constants.MyUser == Global.Constants.User.TRADER_PRO_USER)
								{
									// F&O order and open-position reports share the fixed
									// WindowHeaderName title; any other F&O report uses its enum
									// string.
									this.UpdateReportWindowHeader((fnoreportWindow.ReportType == ReportsName.FOOrderRptWindow || fnoreportWindow
                                                .ReportType == ReportsName.FOOpenPositionRptWindow) 
                                        ? Global.Constants.WindowHeaderName 
                                        : EnumHelper.GetEnumString(fnoreportWindow.ReportType), toolWindow2, adminUserInfo);
								}
							}
						}
					}
					catch (Exception exception)
					{
						GeneralEvents.Reference.Error("gtClient.UpdateHeaderInformation(E)" + exception.StackTrace + "Message :" + exception.Message);
					}
				}
			}
			catch (Exception e2)
			{
				GeneralEvents.Reference.Error(e2.ToString());
			}
		}

		public void SendReqForOpenDetailsRpts()
		{
			try
			{
				// Invoke blocks the caller until the four loads finish on the interface thread, so
				// the requests go out in this order: order, DP, SR, then unsettled.
				WindowsAccess.Instance.DockSiteDispatcher.Invoke(delegate()
                {
                    RequestUtilityNew.ObjRequestUtilityNew.RequestReport(ReportsName.OrderDetails);
                    RequestUtilityNew.ObjRequestUtilityNew.RequestReport(ReportsName.DpsrReport);
                    RequestUtilityNew.ObjRequestUtilityNew.RequestReport(ReportsName.SRDetailsReport);
                    RequestUtilityNew.ObjRequestUtilityNew.RequestReport(ReportsName.UnsettledPositionReport);
                }, System.Windows.Threading.DispatcherPriority.Normal);
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.Error("gtClient.SendReqForOpenDetailsRpts(E)" + exception.StackTrace + "Message :" + exception.Message);
			}
		}


		private void ShowCashNetPositionReport()
		{
			// The window is built and its handlers attached only once; OnProcessAllOrder and
			// OnAddInMarketWatch use +=, so running this wiring a second time on the same window
			// would invoke those handlers twice.
			if (this.CashNetPosRptWindow == null)
			{
				this.CashNetPosRptWindow = new CashReportWindow();
				this.CashNetPosRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.UpdateHeaderInformation);
				this.CashNetPosRptWindow.OnPopUpOrder = new Action<IOrder, OrderInvoke>(this.OpenOrderEntry);
				this.CashNetPosRptWindow.OnProcessAllOrder += new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrder);
				this.CashNetPosRptWindow.OnAddInMarketWatch += new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
				this.CashNetPosRptWindow.OnLoadReportWindow += new Action<ReportOptions, string>(this.ReportOptionRequest);
				this.CashNetPosRptWindow.OnShowInfoMsg += new Action<string>(this.ShowInfoMsg);
				this.CashNetPosRptWindow.OnPriceAlert = new Action<MarketWatchItem>(this.mnuPriceAlert_Click);
				this.CashNetPosRptWindow.OnMarketDepth = new Action<MarketWatchItem>(this.OnMarketDepth);
				this.CashNetPosRptWindow.OnInsideRptCustChanged = new Action<ReportsName>(this.InsideRptCustChanged);
				this.CashNetPosRptWindow.OnShowKYCMsg = new Action<string>(this.ShowKYCMsg);
			}
			this.CashNetPosRptWindow.ShowWindow(ReportsName.CashNetPositionReport);
		}
	}
}
