/*
 * Runs one report action picked from a report window's menus. The method first reads the window
 * header and the active order type, and asks Utility.GetPopUpForm for a popup object that matches
 * the action. Each case then checks the grid selection and the segment state, fills the popup with
 * row data and with callbacks into this control, and breaks. After the switch, any non-null popup
 * is shown through Utility.ShowPopUpWindow, so a case that returns early skips that step. Refresh
 * works differently: it clears the report data and requests it again through the service mapping
 * and CustomMiscPresenter. Any exception is caught and logged, not rethrown.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.OrderReport
{
	public partial class CashReportWindow : UserControl, IComponentConnector
	{
		/// <summary>
		/// The popup for style is fetched before any check is made, but it only reaches the screen
		/// when a case breaks out of the switch. A case that returns, whether after a failed check
		/// or after handing off elsewhere, leaves the popup unshown. A new case that wires a popup
		/// must therefore end with break.
		/// </summary>
		private void ProcessReportOption(ReportOptions style)
		{
			try
			{
				DataRowView oneSelectedrowview = null;
				string windowName = this.ReportHeader;
				string currentActiveOrder = this.GetCurrentActiveOrder();
				// Each case casts this object with as and returns when the result is null, so a
				// missing or mismatched popup ends the action quietly instead of throwing.
				object popUpFormReportObj = Utility.GetPopUpForm(style);
				CustomMessageBox.CustomMessageBox.MessageBoxResult result;
				switch (style)
				{
				case ReportOptions.Refresh:
					// The focused row index is saved before any check, so it is recorded even when
					// the refresh is abandoned below.
					this.savedFocusedRow = this.GetFocusedRowIndex();
					// A true result means the current selection blocks the action. If the terminal
					// is locked, the window is still brought to the front and ShowReport is called
					// with null, but no new request is sent.
					if (this.ReturnErrorBySelectedCount(true))
					{
						if (Constants.IsTerminalLocked)
						{
							this.MakeWindowForegroundAfterUnlock();
							this.ShowReport(null);
						}
						return;
					}
					// Every request below sends windowName, so an empty header stops the refresh
					// with an information message.
					if (string.IsNullOrEmpty(windowName))
					{
						CustomMessageBox.CustomMessageBox.Show(Constants.eMessages.GetMessage(Constants.eMessageCode.TSMessage11), Constants.eMessages.GetMessage(Constants.eMessageCode.ToolName), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					// When a report of the same type is already visible, Yes or Cancel aborts the
					// refresh and only No lets it continue. With no such report, the prompt is
					// skipped.
					if (Utility.IsPreviousReportVisible(this.ReportType))
					{
						result = CustomMessageBox.CustomMessageBox.Show(Constants.eMessages.GetMessage(Constants.eMessageCode.TSMessage12), Constants.eMessages.GetMessage(Constants.eMessageCode.DuplicateReport), CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes || result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
						{
							return;
						}
					}
					this.LoadExchange();
					// Both dealer-and-admin blocks raise OnChangeReportHeader. The first passes
					// the selected customer when the tablet flag and advanced ordering are both
					// on. The second passes null when advanced ordering is off. With advanced
					// ordering on but no tablet, neither block fires.
					if (Constants.LoginUserType == Constants.UserType.Dealer)
					{
						if (UserInfo.UserId == Constants.User.Admin)
						{
							if (Constants.IsTablet)
							{
								if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
								{
									this.OnChangeReportHeader?.Invoke(this.ReportType, this.cmbCustomerList.SelectedItem as AdminUserInfo);
								}
							}
						}
					}
					if (Constants.LoginUserType == Constants.UserType.Dealer)
					{
						if (UserInfo.UserId == Constants.User.Admin)
						{
							if (!Global.UserSettings.GetInstance().IsAdvanceOrderEnabled && this.OnChangeReportHeader != null)
							{
								this.OnChangeReportHeader(this.ReportType, null);
							}
						}
					}
					// A failure in ResetGroupCount is logged and ignored, so the data request
					// below still goes out.
					try
					{
						this.ResetGroupCount();
					}
					catch (Exception ex)
					{
						GeneralEvents.Reference.LogException(Constants.eMessages.GetMessage(Constants.eMessageCode.MessageName3030), ex.Message + "\r\n" + ex.StackTrace);
					}
					// Settlement reports send a date range: the header, then the from date and the
					// to date. A date editor holding null sends an empty string, so a cleared To
					// field sends {header, fromText, ""}.
					if (this.ReportType == ReportsName.Settlementamount || this.ReportType == ReportsName.SettlementamountFO)
					{
						Constants.GetServiceMapping().ClearReportData(this.ReportType);
						CustomMiscPresenter.RequestReportByDate(this.ReportType, new string[]
						{
							windowName,
							(this.dtFromDate.EditValue == null) ? string.Empty : Convert.ToString(this.dtFromDate.EditValue),
							(this.dtToDate.EditValue == null) ? string.Empty : Convert.ToString(this.dtToDate.EditValue)
						});
					}
					else if (this.ReportType == ReportsName.Cashledger || this.ReportType == ReportsName.Broker || this.ReportType == ReportsName.DPToMarginStatus)
					{
						// These three reports are requested with the header alone. Their stored
						// data is cleared, but their grids are not emptied here as they are in the
						// general branch.
						Constants.GetServiceMapping().ClearReportData(this.ReportType);
						CustomMiscPresenter.RequestReport(this.ReportType, new string[]
						{
							windowName
						});
					}
					else
					{
						try
						{
							// The visible grids are emptied first: three grids for AllOrderStatus,
							// the single shared grid otherwise. The stored report data is then
							// cleared and initialised before any request, so the store is reset
							// before the request goes out.
							this.ClearReportGrid();
							if (this.ReportType == ReportsName.AllOrderStatus)
							{
								this.grdPending.ItemsSource = null;
								this.grdExecuted.ItemsSource = null;
								this.grdOthers.ItemsSource = null;
							}
							else
							{
								this.gridOtherReports.ItemsSource = null;
								this.PostLoadSortProperty();
							}
							Constants.GetServiceMapping().ClearReportData(this.ReportType);
							Constants.GetServiceMapping().InitializeReportData(this.ReportType);
							// OrderStatus also pulls related reports. Pending orders are requested
							// when the client is online. Non-client users get a fresh NetPosition
							// request, with NetPosition and OrderStatusFO flagged as requested,
							// and the separate windows open when the setting asks for it.
							if (this.ReportType == ReportsName.OrderStatus)
							{
								if (Constants.IsClientOnline)
								{
									CustomMiscPresenter.SendReportRequest(ReportsName.PendingOrders, new string[]
									{
										windowName
									});
								}
								if (UserInfo.UserId != Constants.User.Client)
								{
									Constants.GetServiceMapping().ClearReportData(ReportsName.NetPosition);
									Constants.GetServiceMapping().InitializeReportData(ReportsName.NetPosition);
									Constants.GetServiceMapping().SetReportRequested(ReportsName.NetPosition, true);
									Constants.GetServiceMapping().SetReportRequested(ReportsName.OrderStatusFO, true);
									if (Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
									{
										CustomMiscPresenter.ShowNetPositionWindow(true);
									}
									CustomMiscPresenter.SendReportRequest(ReportsName.NetPosition, new string[]
									{
										windowName
									});
									// With the new FO report flag, OrderStatusFO is reset and
									// requested in the same way as NetPosition. Otherwise the
									// request goes to OnNFOrderReportRequest, and nothing is sent
									// when no handler is attached.
									if (Constants.IsNewFOReport)
									{
										Constants.GetServiceMapping().ClearReportData(ReportsName.OrderStatusFO);
										Constants.GetServiceMapping().InitializeReportData(ReportsName.OrderStatusFO);
										if (Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
										{
											CustomMiscPresenter.ShowOrderStatusFOWindow(true);
										}
										CustomMiscPresenter.SendReportRequest(ReportsName.OrderStatusFO, new string[]
										{
											windowName
										});
									}
									else if (this.OnNFOrderReportRequest != null)
									{
										this.OnNFOrderReportRequest(windowName);
									}
								}
							}
							this.PostLoadingData();
							// For these three reports, the refresh timer interval is set to zero,
							// the selection is cleared and ShowReport is called at once, all
							// before the main request below.
							if (this.ReportType == ReportsName.AllOrderStatus || this.ReportType == ReportsName.NetPosition || this.ReportType == ReportsName.Shareholding)
							{
								this.refreshTimer.Interval = TimeSpan.Zero;
								this.ClearSelectedRow();
								this.ShowReport(null);
							}
							// Every report on this branch, OrderStatus included, ends by
							// requesting its own type. The OrderStatus side requests above go out
							// before it.
							CustomMiscPresenter.SendReportRequest(this.ReportType, new string[]
							{
								windowName
							});
						}
						catch (Exception ex2)
						{
							// A failure anywhere on this branch is logged with the report type
							// appended to the message, and the port check below still runs.
							GeneralEvents.Reference.LogException(Constants.eMessages.GetMessage(Constants.eMessageCode.MessageName3041) + this.ReportType.ToString(), ex2.Message + "\r\n" + ex2.StackTrace);
						}
					}
					// Runs after every refresh path that gets this far. When the primary port is
					// down, the window shows a disconnected state and a reconnect is started.
					if (!ReportsUtility.OnPrimaryPortConnected())
					{
						this.ShowDisconnectedStatus();
						ReportsUtility.ReconnectPrimaryPort();
					}
					break;
				case ReportOptions.OrderRightClickAddPosition:
				case ReportOptions.DematJournalRightAddPosition:
					// A negative DecideRowIndex means there is no row to act on. A true
					// ReturnErrorBySelectedCount means the selection is not acceptable. Either one
					// ends the action before the popup is filled, and many row-based cases below
					// repeat this pair.
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					// If exactly one row is selected, that row is used. Otherwise the grid's
					// current item is used, so with two or more rows selected the focused row is
					// taken rather than any of the selection.
					if (this.gridOtherReports.SelectedItems.Count == 1)
					{
						oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetSelectedRowHandles()[0]) as DataRowView);
					}
					else
					{
						oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
					}
					if (oneSelectedrowview != null)
					{
						// The Symbol column is checked against what this style allows. A rejected
						// symbol ends the action with no popup.
						if (!ReportsUtility.IsSymbolAllowed(Utility.GetSafeString(oneSelectedrowview["Symbol"]), style))
						{
							return;
						}
						AddPosition popUpFormReqObj = popUpFormReportObj as AddPosition;
						if (popUpFormReqObj == null)
						{
							return;
						}
						popUpFormReqObj.RowData = oneSelectedrowview.Row;
						popUpFormReqObj.HeaderText = windowName;
						popUpFormReqObj.OrderType = currentActiveOrder;
						popUpFormReqObj.OnPopUpOrder = new AddPosition.OnPopUpOrderHandler(this.ProcessPopUpOrder);
					}
					break;
				case ReportOptions.modify:
				case ReportOptions.changelimit:
				case ReportOptions.changetriggerprice:
				case ReportOptions.changetrltrigger:
				{
					// The four edit styles share one LoadWindow, and the chosen style travels
					// through rptCommand. An order type is set only for an admin with advanced
					// ordering enabled, and is null otherwise. No grid row is read on this path.
					LoadWindow loadWindow = popUpFormReportObj as LoadWindow;
					if (loadWindow == null)
					{
						return;
					}
					loadWindow.rptCommand = style;
					loadWindow.OrderType = (UserInfo.UserId == Constants.User.Admin && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) ? windowName : null;
					loadWindow.OnLoadLimitWindow = new Action<ReportOptions, string>(this.ProcessLoadLimitWindow);
					this.ResetGroupCount();
					break;
				}
				case ReportOptions.ADPFTransfer:
				{
					// The account fund report opens through OnOpenEODReportNew, with a URL built
					// from the header. The case returns, so the popup object is not shown. Errors
					// are logged with the report type.
					string orderType = windowName;
					try
					{
						if (this.OnOpenEODReportNew != null)
						{
							this.OnOpenEODReportNew(ReportsUtility.GetReportUrl(new string[]
							{
								orderType
							}), Constants.BrowserOption.DirectURL, orderType, "AccountDeptFund");
						}
					}
					catch (Exception ex3)
					{
						GeneralEvents.Reference.LogException(Constants.eMessages.GetMessage(Constants.eMessageCode.MessageName3046) + this.ReportType.ToString(), ex3.Message + "\r\n" + ex3.StackTrace);
					}
					return;
				}
				case ReportOptions.TranscoLeadger:
					if (this.OnOpenLedger != null)
					{
						this.OnOpenLedger();
					}
					break;
				case ReportOptions.ScripDetails:
				{
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
					if (oneSelectedrowview != null)
					{
						// Both Exchange and Scrip must be non-empty and the scrip must be
						// available. ShowScripDetails receives the popup object directly, and the
						// shared show step after the switch still runs once the case breaks.
						string exchange = Utility.GetSafeString(oneSelectedrowview["Exchange"]);
						string scrip = Utility.GetSafeString(oneSelectedrowview["Scrip"]);
						if (string.IsNullOrEmpty(exchange) || string.IsNullOrEmpty(scrip))
						{
							return;
						}
						if (!ReportsUtility.IsScripAvailable(exchange, scrip))
						{
							return;
						}
						this.ShowScripDetails(oneSelectedrowview.Row, popUpFormReportObj);
					}
					break;
				}
				case ReportOptions.Print:
					this.PrintReport();
					break;
				case ReportOptions.HeatMap:
				{
					HeatMap heatMap = popUpFormReportObj as HeatMap;
					if (heatMap == null)
					{
						return;
					}
					// HeatMap and ChartBook below both get the scrips of this report type from
					// ReportsUtility. Results come back through the callbacks wired here.
					heatMap.DtMarketWatch = ReportsUtility.GetReportScrips(this.ReportType);
					heatMap.OnHeatMap = new Action<List<MarketWatchItem>>(this.ProcessMarketWatchItems);
					break;
				}
				case ReportOptions.ChartBook:
				{
					ChartBook chartBook = popUpFormReportObj as ChartBook;
					if (chartBook == null)
					{
						return;
					}
					chartBook.DtMarketWatc = ReportsUtility.GetReportScrips(this.ReportType);
					// The chart opens on the single selected row when exactly one is selected,
					// otherwise on gvOtherReports' focused handle. SelectedScrip joins the trimmed
					// exchange to the untrimmed scrip code, so "EX " and "100" give "EX100".
					int rowHandle = 0;
					if (this.gridOtherReports.SelectedItems.Count == 1)
					{
						rowHandle = this.gridOtherReports.GetSelectedRowHandles()[0];
					}
					else
					{
						rowHandle = this.gvOtherReports.FocusedRowHandle;
					}
					chartBook.exchangeName = Convert.ToString(this.gridOtherReports.GetCellValue(rowHandle, "Exchange")).Trim();
					chartBook.scripCode = Convert.ToString(this.gridOtherReports.GetCellValue(rowHandle, "Scrip"));
					chartBook.SelectedScrip = string.Concat(chartBook.exchangeName, chartBook.scripCode);
					chartBook.OnChartBook = new Action<string, string, List<MarketWatchItem>>(this.ProcessChartBookRequest);
					break;
				}
				case ReportOptions.AddToMarketWatch:
				{
					AddtoMarketWatch addtoMarketWatch = popUpFormReportObj as AddtoMarketWatch;
					if (addtoMarketWatch == null)
					{
						return;
					}
					// The popup gets the market watch items built for this report type, plus the
					// report id and header. The user's choice comes back as a tuple to
					// ProcessAddToMarketWatchRequest.
					addtoMarketWatch.LstMarketWatch = this.GetReportMarketWatchItems(this.ReportType);
					addtoMarketWatch.ReportID = this.ReportType;
					addtoMarketWatch.HeaderText = windowName;
					addtoMarketWatch.OnAddToMarketWatch = new Action<Tuple<ReportsName, string, List<MarketWatchItem>>>(this.ProcessAddToMarketWatchRequest);
					break;
				}
				case ReportOptions.modifyorder:
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
					if (oneSelectedrowview != null)
					{
						RptModifyCancelOrder popUpFormReqObj2 = popUpFormReportObj as RptModifyCancelOrder;
						if (popUpFormReqObj2 == null)
						{
							return;
						}
						popUpFormReqObj2.orderType = OrderType.Modify;
						popUpFormReqObj2.CurrentRow = oneSelectedrowview.Row;
						popUpFormReqObj2.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
						// After the popup is wired, the focused row index and the grid's vertical
						// scroll offset are stored in fields. These keep the row and scroll
						// position the user was on when the modify started.
						this.savedFocusedRow = this.GetFocusedRowIndex();
						ScrollViewer scrollViewer = this.GetScrollViewer(this.gvOtherReports);
						this.savedVerticalOffset = scrollViewer.VerticalOffset;
					}
					break;
				case ReportOptions.cancel:
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					// Cancel adds GridRowValidateForCancel to the usual row and selection checks.
					// A false result stops the action before the popup is wired.
					if (!this.GridRowValidateForCancel(windowName))
					{
						return;
					}
					oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
					if (oneSelectedrowview != null)
					{
						RptModifyCancelOrder popUpFormReqObj4 = popUpFormReportObj as RptModifyCancelOrder;
						if (popUpFormReqObj4 == null)
						{
							return;
						}
						popUpFormReqObj4.orderType = OrderType.Cancel;
						popUpFormReqObj4.CurrentRow = oneSelectedrowview.Row;
						popUpFormReqObj4.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
					}
					break;
				case ReportOptions.cancelAll:
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (!this.GridRowValidateForCancel(windowName))
					{
						return;
					}
					if (!this.gridSelectRowsHandler())
					{
						return;
					}
					// Every visible row of grdPending is copied, in visible order, into an array
					// sized by its own VisibleRowCount. The cancel-all popup therefore works on
					// the filtered pending list, not on the selected rows.
					if (this.GetVisibleRowCount() > 0)
					{
						DataRow[] orderRows = new DataRow[this.grdPending.VisibleRowCount];
						for (int i = 0; i < this.grdPending.VisibleRowCount; i++)
						{
							orderRows[i] = ((DataRowView)this.grdPending.GetRow(this.grdPending.GetRowHandleByVisibleIndex(i))).Row;
						}
						RptModifyCancelOrder popUpFormReqObj5 = popUpFormReportObj as RptModifyCancelOrder;
						if (popUpFormReqObj5 == null)
						{
							return;
						}
						popUpFormReqObj5.rptCommand = ReportOptions.cancelAll;
						popUpFormReqObj5.CurrentRows = orderRows;
						popUpFormReqObj5.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
						popUpFormReqObj5.OnProcessCancelSqOffAllOrder = new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrder);
					}
					break;
				case ReportOptions.BracketLegExit:
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (!this.GridRowValidateForCancel(windowName))
					{
						return;
					}
					// Bracket leg exit needs visible rows and a true IsBracketOrderExist. No row
					// data is attached, and CancelAlertBox is handed in as the confirmation
					// function the popup calls.
					if (this.GetVisibleRowCount() > 0)
					{
						if (!this.IsBracketOrderExist())
						{
							return;
						}
						RptModifyCancelOrder popUpFormReqObj6 = popUpFormReportObj as RptModifyCancelOrder;
						if (popUpFormReqObj6 == null)
						{
							return;
						}
						popUpFormReqObj6.rptCommand = ReportOptions.BracketLegExit;
						popUpFormReqObj6.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
						popUpFormReqObj6.OnProcessCancelSqOffAllOrder = new Action<List<IOrder>, OrderType, OrderInvoke>(this.ProcessAllOrder);
						popUpFormReqObj6.OnSqAllBktOrder = new Func<string, string, bool>(this.CancelAlertBox);
					}
					break;
				case ReportOptions.details:
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					// Details, trade details and trailing history each pass the focused row and
					// the report header to their popup. Each routes follow-up requests through
					// OpenDetailedReport.
					oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
					if (oneSelectedrowview != null)
					{
						RptOrderDetails popUpFormReqObj7 = popUpFormReportObj as RptOrderDetails;
						if (popUpFormReqObj7 == null)
						{
							return;
						}
						popUpFormReqObj7.CurrentRow = oneSelectedrowview.Row;
						popUpFormReqObj7.PopupHeader = this.ReportHeader;
						popUpFormReqObj7.OnGetOrderDetails = new Action<ReportsName, DataRow>(this.OpenDetailedReport);
					}
					break;
				case ReportOptions.TradeDetails:
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
					if (oneSelectedrowview != null)
					{
						string exchangeSegment;
						// The exchange column can hold DBNull, which is not null but converts to
						// an empty string. The empty check therefore sends both cases to
						// ReportConstant.CashExchange before the trade number is checked.
						if (oneSelectedrowview.Row[ReportConstant.ColExchange] != null && !string.IsNullOrEmpty(Convert.ToString(oneSelectedrowview.Row[ReportConstant.ColExchange])))
						{
							exchangeSegment = Convert.ToString(oneSelectedrowview.Row[ReportConstant.ColExchange]);
						}
						else
						{
							exchangeSegment = ReportConstant.CashExchange;
						}
						if (!this.CheckEmptyTradeNumber(Convert.ToString(oneSelectedrowview["TradeNo"]), Utility.GetExchangeByCode(exchangeSegment)))
						{
							return;
						}
						RptTradeDetails popUpFormReqObj8 = popUpFormReportObj as RptTradeDetails;
						if (popUpFormReqObj8 == null)
						{
							return;
						}
						popUpFormReqObj8.CurrentRow = oneSelectedrowview.Row;
						popUpFormReqObj8.PopupHeader = this.ReportHeader;
						popUpFormReqObj8.OnGetTradeDetails = new Action<ReportsName, DataRow>(this.OpenDetailedReport);
					}
					break;
				case ReportOptions.Trailinghistory:
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
					if (oneSelectedrowview != null)
					{
						// Trailing history is offered only when CheckIsDataIsAvailable accepts the
						// row. This popup can also start a modify or a cancel through
						// ProcessModifyAndCancelOrdersFromReport.
						if (!this.CheckIsDataIsAvailable(oneSelectedrowview))
						{
							return;
						}
						RptTRLDetails popUpFormReqObj9 = popUpFormReportObj as RptTRLDetails;
						if (popUpFormReqObj9 == null)
						{
							return;
						}
						popUpFormReqObj9.CurrentRow = oneSelectedrowview.Row;
						popUpFormReqObj9.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
						popUpFormReqObj9.PopupHeader = this.ReportHeader;
						popUpFormReqObj9.OnGetTRLDetails = new Action<ReportsName, DataRow>(this.OpenDetailedReport);
					}
					break;
				case ReportOptions.Save:
				{
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					SaveReport saveReport = popUpFormReportObj as SaveReport;
					if (saveReport == null)
					{
						return;
					}
					// The SaveOpen action is recorded through AddReportLayoutInDb when the popup
					// is set up, not when the report data is actually saved.
					saveReport.OnSaveReport = new Action(this.SaveReportData);
					this.AddReportLayoutInDb(Constants.eUserAction.SaveOpen);
					break;
				}
				case ReportOptions.ModifyTarget:
				case ReportOptions.modifyStopLossQuantity:
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					// ModifyTarget needs the cash segment open, and modifyStopLossQuantity needs
					// the derivative segment open. The status is compared with the text of
					// TradeStatus.Open. Any other status shows one information message and stops.
					if ((style == ReportOptions.ModifyTarget && Constants.CashSegmentStatus != Constants.TradeStatus.Open.ToString()) || (style == ReportOptions.modifyStopLossQuantity && Constants.DerivativeSegmentStatus != Constants.TradeStatus.Open.ToString()))
					{
						CustomMessageBox.CustomMessageBox.Show(Constants.eMessages.GetMessage(Constants.eMessageCode.TSMessage24), Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					// With more than one row selected, the rows go to PerformBulkModifyCancel as a
					// batch, and a null or empty list does nothing. With none selected, the
					// current item is used after the DecideRowIndex check. With exactly one
					// selected, that row's handle is read. The product type passed on is Simple
					// here.
					if (this.gridOtherReports.SelectedItems.Count > 1)
					{
						List<DataRow> selectedRows = this.SelectedGridRows(this.gridOtherReports);
						if (selectedRows != null)
						{
							if (selectedRows.Count > 0)
							{
								this.PerformBulkModifyCancel(selectedRows, popUpFormReportObj, ProductType.Simple, style);
							}
						}
					}
					else
					{
						if (this.gridOtherReports.SelectedItems.Count == 0)
						{
							if (this.DecideRowIndex() < 0)
							{
								return;
							}
							oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
						}
						else
						{
							oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetSelectedRowHandles()[0]) as DataRowView);
						}
						if (oneSelectedrowview != null)
						{
							this.ProcessingRecordAndShowingOrderWindow(oneSelectedrowview, popUpFormReportObj, ProductType.Simple, style);
						}
					}
					break;
				case ReportOptions.addposition:
				case ReportOptions.AddMTF:
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					// Same flow as above. addposition is gated on the cash segment and AddMTF on
					// the derivative segment, and ProductType.Normal is passed on.
					if ((style == ReportOptions.addposition && Constants.CashSegmentStatus != Constants.TradeStatus.Open.ToString()) || (style == ReportOptions.AddMTF && Constants.DerivativeSegmentStatus != Constants.TradeStatus.Open.ToString()))
					{
						CustomMessageBox.CustomMessageBox.Show(Constants.eMessages.GetMessage(Constants.eMessageCode.TSMessage24), Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					if (this.gridOtherReports.SelectedItems.Count > 1)
					{
						List<DataRow> selectedRows2 = this.SelectedGridRows(this.gridOtherReports);
						if (selectedRows2 != null)
						{
							if (selectedRows2.Count > 0)
							{
								this.PerformBulkModifyCancel(selectedRows2, popUpFormReportObj, ProductType.Normal, style);
							}
						}
					}
					else
					{
						if (this.gridOtherReports.SelectedItems.Count == 0)
						{
							if (this.DecideRowIndex() < 0)
							{
								return;
							}
							oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
						}
						else
						{
							oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetSelectedRowHandles()[0]) as DataRowView);
						}
						if (oneSelectedrowview != null)
						{
							this.ProcessingRecordAndShowingOrderWindow(oneSelectedrowview, popUpFormReportObj, ProductType.Normal, style);
						}
					}
					break;
				case ReportOptions.squareoff:
				case ReportOptions.squareoff_Normal:
				case ReportOptions.squareoff_Cnc:
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.gridOtherReports.SelectedItems.Count == 1)
					{
						oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetSelectedRowHandles()[0]) as DataRowView);
					}
					else
					{
						oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
					}
					if (oneSelectedrowview != null)
					{
						// A row already waiting in the modify or cancel queue, as
						// CheckModifyCancelQueue reports with its bulk flag false, ends the action
						// before the square-off popup is filled.
						if (this.CheckModifyCancelQueue(oneSelectedrowview.Row, false, "SquareOff"))
						{
							return;
						}
						TrailingSquareOff squareOff = popUpFormReportObj as TrailingSquareOff;
						if (squareOff == null)
						{
							return;
						}
						squareOff.OnErrorOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
						squareOff.RowData = oneSelectedrowview.Row;
						squareOff.HeaderText = windowName;
						squareOff.OrderType = currentActiveOrder;
						squareOff.Del = new TrailingSquareOff.OnPopUpOrderHandler(this.ProcessPopUpOrder);
					}
					break;
				case ReportOptions.squareoffselected:
				case ReportOptions.squareoffselected_Mis:
				{
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (this.gridOtherReports.VisibleRowCount <= 0)
					{
						return;
					}
					// The segment check mirrors the one above: squareoffselected needs the cash
					// segment open, and squareoffselected_Mis needs the derivative segment open.
					if ((style == ReportOptions.squareoffselected && Constants.CashSegmentStatus != Constants.TradeStatus.Open.ToString()) || (style == ReportOptions.squareoffselected_Mis && Constants.DerivativeSegmentStatus != Constants.TradeStatus.Open.ToString()))
					{
						CustomMessageBox.CustomMessageBox.Show(Constants.eMessages.GetMessage(Constants.eMessageCode.TSMessage24), Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					if (!this.GridRowValidateForCancel(windowName))
					{
						return;
					}
					// Only selected rows are gathered. A row is kept when its Product is not MTF
					// or its Quantity is zero, and it is not already queued for modify or cancel.
					// An MTF row with quantity 10 is skipped, while an MTF row with quantity 0 and
					// a non-MTF row with quantity 5 are kept. On this path the MTF rule applies to
					// every report type.
					List<DataRow> squareOffRows = new List<DataRow>();
					if (this.gridOtherReports.SelectedItems.Count > 0)
					{
						foreach (int rowHandle in this.gridOtherReports.GetSelectedRowHandles())
						{
							oneSelectedrowview = (this.gridOtherReports.GetRow(rowHandle) as DataRowView);
							if (oneSelectedrowview != null)
							{
								int quantity = Utility.ToInteger(Convert.ToString(oneSelectedrowview.Row["Quantity"]));
								if (Convert.ToString(oneSelectedrowview.Row["Product"]) != "MTF" || quantity == 0)
								{
									if (!this.CheckModifyCancelQueue(oneSelectedrowview.Row, true, "SquareOff"))
									{
										squareOffRows.Add(oneSelectedrowview.Row);
									}
								}
							}
						}
					}
					// If no row survives the filter, the popup is not shown and the user gets one
					// message listing why positions are skipped.
					if (squareOffRows.Count > 0)
					{
						SquareOffAll squareOffAll = popUpFormReportObj as SquareOffAll;
						if (squareOffAll == null)
						{
							return;
						}
						squareOffAll.Rows = squareOffRows;
						if (this.gridOtherReports.SelectedItems.Count > 0)
						{
							squareOffAll.isSquareoffSele = true;
						}
						else
						{
							squareOffAll.isSquareoffSele = false;
						}
						squareOffAll.ReportOption = style;
						squareOffAll.HeaderText = windowName;
						squareOffAll.OrderType = currentActiveOrder;
						squareOffAll.OnErrorOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
						squareOffAll.OnProcessAllOrder = new SquareOffAll.OnProcessAllOrderHandler(this.ProcessAllOrder);
					}
					else
					{
						string noRowsMessage = string.Concat(new string[]
						{
							"No selected position can be squared off.",
							Environment.NewLine,
							"Positions with pending orders are skipped.",
							Environment.NewLine,
							"Positions in this product with open quantity are skipped.",
							Environment.NewLine,
							"Please select other positions.",
							Environment.NewLine,
							"Please check the order book."
						});
						CustomMessageBox.CustomMessageBox.Show(noRowsMessage, "Square Off", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					break;
				}
				case ReportOptions.exitorder:
				case ReportOptions.squareoffall:
				case ReportOptions.squareoff_Mis:
				{
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (this.gridOtherReports.VisibleRowCount <= 0)
					{
						return;
					}
					// Exit, square off all and MIS square off walk every visible row, not the
					// selection. The segment check pairs squareoffall with the cash segment and
					// squareoff_Mis with the derivative segment. exitorder is not segment-checked.
					if ((style == ReportOptions.squareoffall && Constants.CashSegmentStatus != Constants.TradeStatus.Open.ToString()) || (style == ReportOptions.squareoff_Mis && Constants.DerivativeSegmentStatus != Constants.TradeStatus.Open.ToString()))
					{
						CustomMessageBox.CustomMessageBox.Show(Constants.eMessages.GetMessage(Constants.eMessageCode.TSMessage24), Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					if (!this.GridRowValidateForCancel(windowName))
					{
						return;
					}
					List<DataRow> allSquareOffRows = new List<DataRow>();
					// Walks the visible rows 0..VisibleRowCount-1 through their row handles. For
					// example, with 5 visible rows all 5 are read, regardless of which are selected.
					for (int rowHandle = 0; rowHandle < this.gridOtherReports.VisibleRowCount; rowHandle++)
					{
						oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetRowHandleByVisibleIndex(rowHandle)) as DataRowView);
						if (oneSelectedrowview == null)
						{
							continue;
						}
						// The MTF-with-open-quantity rule applies here only when this window shows
						// NetPosition. Other reports keep such rows and send them through the
						// queue check.
						if (this.ReportType == ReportsName.NetPosition)
						{
							int quantity = Utility.ToInteger(Convert.ToString(oneSelectedrowview.Row["Quantity"]));
							if (Convert.ToString(oneSelectedrowview.Row["Product"]) == "MTF" && quantity != 0)
							{
								continue;
							}
						}
						if (!this.CheckModifyCancelQueue(oneSelectedrowview.Row, true, "SquareOff"))
						{
							allSquareOffRows.Add(oneSelectedrowview.Row);
						}
					}
					if (allSquareOffRows.Count > 0)
					{
						SquareOffAll squareOffAll2 = popUpFormReportObj as SquareOffAll;
						if (squareOffAll2 == null)
						{
							return;
						}
						squareOffAll2.Rows = allSquareOffRows;
						// isSquareoffSele only records whether the grid had any selection. The
						// rows passed are still every eligible visible row.
						if (this.gridOtherReports.SelectedItems.Count > 0)
						{
							squareOffAll2.isSquareoffSele = true;
						}
						else
						{
							squareOffAll2.isSquareoffSele = false;
						}
						squareOffAll2.ReportOption = style;
						squareOffAll2.HeaderText = windowName;
						squareOffAll2.OrderType = currentActiveOrder;
						squareOffAll2.OnErrorOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
						squareOffAll2.OnProcessAllOrder = new SquareOffAll.OnProcessAllOrderHandler(this.ProcessAllOrder);
					}
					else
					{
						string noPositionsMessage = string.Concat(new string[]
						{
							"No position can be squared off.",
							Environment.NewLine,
							"Positions with pending orders are skipped.",
							Environment.NewLine,
							"Positions in this product with open quantity are skipped.",
							Environment.NewLine,
							"There are no open positions.",
							Environment.NewLine,
							"Please check the order book."
						});
						CustomMessageBox.CustomMessageBox.Show(noPositionsMessage, "Square Off", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					break;
				}
				case ReportOptions.SquareOffTrailSL:
				case ReportOptions.trailingCnc:
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.gridOtherReports.SelectedItems.Count == 1)
					{
						oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetSelectedRowHandles()[0]) as DataRowView);
					}
					else
					{
						oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
					}
					if (oneSelectedrowview != null)
					{
						// The product type starts as Simple and is read from the row only for
						// NetPosition. Normal and Mtf positions are refused with a message sent
						// through ProcessModifyAndCancelOrdersFromReport with its flag set to
						// true, so a Normal position ends here with no popup.
						ProductType productType = ProductType.Simple;
						if (this.ReportType == ReportsName.NetPosition)
						{
							Exchange exchange = Utility.GetExchangeByCode(Convert.ToString(oneSelectedrowview.Row["Exchange"]));
							if (!ReportsUtility.IsSymbolAllowed(Utility.GetSafeString(oneSelectedrowview["Symbol"]), style))
							{
								return;
							}
							productType = Utility.GetProductType(Convert.ToString(oneSelectedrowview.Row["Product"]), exchange, false);
							if (productType == ProductType.Normal || productType == ProductType.Mtf)
							{
								this.ProcessModifyAndCancelOrdersFromReport(Tuple.Create<bool, string, IOrder>(true, string.Concat("Trailing square off is not allowed for ", Utility.GetDescription(productType), " positions."), null));
								return;
							}
						}
						// Shareholding rows are checked on the Scrip column instead of Symbol.
						// Other report types skip the symbol check entirely.
						if (this.ReportType == ReportsName.Shareholding)
						{
							if (!ReportsUtility.IsSymbolAllowed(Utility.GetSafeString(oneSelectedrowview["Scrip"]), style))
							{
								return;
							}
						}
						if (this.CheckModifyCancelQueue(oneSelectedrowview.Row, false, "TrailingSquareOff"))
						{
							return;
						}
						TrailingSquareOff popUpFormReqObj10 = popUpFormReportObj as TrailingSquareOff;
						if (popUpFormReqObj10 == null)
						{
							return;
						}
						popUpFormReqObj10.OnErrorOrder = new Action<Tuple<bool, string, IOrder>>(this.ProcessModifyAndCancelOrdersFromReport);
						popUpFormReqObj10.RowData = oneSelectedrowview.Row;
						popUpFormReqObj10.RptName = this.ReportType;
						popUpFormReqObj10.HeaderText = windowName;
						popUpFormReqObj10.OrderType = currentActiveOrder;
						popUpFormReqObj10.Del = new TrailingSquareOff.OnPopUpOrderHandler(this.ProcessPopUpOrder);
					}
					break;
				case ReportOptions.changetoinvestment:
				{
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					// Investment transfer takes exactly one row. More than one selected shows a
					// message, exactly one uses that row, and none uses the current item. A null
					// row is reported through OnReportError.
					if (this.gridOtherReports.SelectedItems.Count > 1)
					{
						CustomMessageBox.CustomMessageBox.Show("Please select only one record.", Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					if (this.gridOtherReports.SelectedItems.Count == 1)
					{
						oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetSelectedRowHandles()[0]) as DataRowView);
					}
					else
					{
						oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
					}
					if (oneSelectedrowview == null)
					{
						this.OnReportError(Constants.eMessages.GetMessage(Constants.eMessageCode.NoPendingRowSelected));
						return;
					}
					// transferScrip.Symbol is set before ValidateTransferRow runs, so it stays set
					// even when validation fails.
					this.transferScrip.Symbol = Utility.GetSafeString(oneSelectedrowview["Symbol"]);
					if (!this.ValidateTransferRow(oneSelectedrowview.Row, style))
					{
						return;
					}
					BigToInvest bigToInvest = popUpFormReportObj as BigToInvest;
					if (bigToInvest == null)
					{
						return;
					}
					// The popup data holds, in order, the symbol, the exchange, the quantity and
					// the settlement date in transfer format, taken from the server clock's
					// current time. The server clock is stopped once the popup is wired.
					string[] transferData = new string[4];
					transferData[0] = Utility.GetSafeString(oneSelectedrowview.Row["Symbol"]);
					transferData[1] = Utility.GetSafeString(oneSelectedrowview.Row["Exchange"]);
					transferData[2] = Utility.GetSafeString(oneSelectedrowview.Row["Quantity"]);
					transferData[3] = SystemDateTime.ToTransferDate(SystemDateTime.GetSettlementDate(this.serverClock.ServerDateTime));
					bigToInvest.HeaderText = windowName;
					bigToInvest.Data = transferData;
					bigToInvest.Del = new BigToInvest.OnTransferHandler(this.CheckForeignDematInTransferWindow);
					this.AddReportLayoutInDb(Constants.eUserAction.InvestmentTransferOpen);
					this.serverClock.Stop();
					break;
				}
				case ReportOptions.dptomargin:
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					// Online, a client with the new pledge flag goes through
					// ProcessNewDPToPledgeTransferRequest(true). Anyone else opens the
					// DPToMarginStatus report through OnLimitMouseUp, with grouping reset first
					// when this window is Shareholding. Offline, the current row's scrip feeds a
					// DPtoMargin popup.
					if (Constants.IsClientOnline)
					{
						if (UserInfo.UserId == Constants.User.Client && Constants.IsNewDpToPledge)
						{
							this.ProcessNewDPToPledgeTransferRequest(true);
						}
						else
						{
							if (this.ReportType == ReportsName.Shareholding)
							{
								this.ResetGroupCount();
							}
							this.OnLimitMouseUp(ReportsName.DPToMarginStatus, windowName);
							this.AddReportLayoutInDb(Constants.eUserAction.dptomarginOpen);
						}
					}
					else
					{
						if (this.DecideRowIndex() < 0)
						{
							return;
						}
						oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
						if (oneSelectedrowview == null)
						{
							return;
						}
						this.transferScrip.Symbol = Utility.GetSafeString(oneSelectedrowview["Scrip"]);
						if (!this.ValidateTransferRow(oneSelectedrowview.Row, style))
						{
							return;
						}
						DPtoMargin dpToMarginReqObj = popUpFormReportObj as DPtoMargin;
						if (dpToMarginReqObj == null)
						{
							return;
						}
						// The data order is scrip, then the trade date converted to the regional
						// format, then exchange. MargintoDP below uses the same order.
						string[] array = new string[3];
						array[0] = Utility.GetSafeString(oneSelectedrowview.Row["Scrip"]);
						array[1] = SystemDateTime.ConvertDateAccToRegion(SystemDateTime.GetTradeDate(this.serverClock.ServerDateTime));
						array[2] = Utility.GetSafeString(oneSelectedrowview.Row["Exchange"]);
						dpToMarginReqObj.HeaderText = windowName;
						dpToMarginReqObj.Data = array;
						dpToMarginReqObj.Del = new DPtoMargin.OnTransferHandler(this.CheckForeignDematInTransferWindow);
						this.serverClock.Stop();
						this.AddReportLayoutInDb(Constants.eUserAction.dptomarginOpen);
					}
					break;
				case ReportOptions.lesstomargin:
				{
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					BindingList<EMFDetail> lstEMFDetail = RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail;
					List<EMFDetail> lessToMarginList;
					// The shared list is filtered inside a lock on it and copied with ToList, so
					// the snapshot's membership no longer follows the list. An entry is kept when
					// its EMFID differs from ConstantHelper.Value44, its EMF equals Constants.MTF,
					// and it has at least one LstMarginEMFForLess entry.
					lock (lstEMFDetail)
					{
						lessToMarginList = RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail.Where((EMFDetail items) => Utility.GetSafeString(items.EMFID) != ConstantHelper.Value44 && items.EMF == Constants.MTF && items.MarginEMFCollateral.LstMarginEMFForLess.Count > 0).ToList<EMFDetail>();
					}
					// An empty snapshot shows the retrieve error message and stops before the
					// confirmation prompt.
					if (lessToMarginList != null && lessToMarginList.Count == 0)
					{
						CustomMessageBox.CustomMessageBox.Show(Constants.eMessages.GetMessage(Constants.eMessageCode.DpRetrieveErrorMsg), Utility.GetDescription(ReportOptions.lesstomargin), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
						return;
					}
					CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult3 = CustomMessageBox.CustomMessageBox.Show(string.Concat(new string[]
					{
						Constants.eMessages.GetMessage(Constants.eMessageCode.ConfirmAddingStocksToMTFLMSCompletely),
						Environment.NewLine,
						Constants.eMessages.GetMessage(Constants.eMessageCode.CancelOptionToCancelTheMTFLMSOptionCompletely),
						Environment.NewLine,
						Constants.eMessages.GetMessage(Constants.eMessageCode.IndividualStockNotSupported)
					}), Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
					// Only Yes continues; No or Cancel ends the action.
					if (messageBoxResult3 == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || messageBoxResult3 == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
					{
						return;
					}
					// The window object is built from the snapshot on a thread-pool thread. The
					// case then returns, so the popup from GetPopUpForm is never shown for this
					// option.
					ThreadPool.QueueUserWorkItem((object state) => this.ReturnLessToMarginWindowObject(lessToMarginList));
					if (lessToMarginList != null && lessToMarginList.Count > 0)
					{
						this.AddReportLayoutInDb(Constants.eUserAction.lesstomarginOpen);
					}
					return;
				}
				case ReportOptions.margintodp:
				{
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (Constants.IsClientOnline)
					{
						if (UserInfo.UserId == Constants.User.Client && Constants.IsNewDpToPledge)
						{
							this.ProcessNewDPToPledgeTransferRequest(false);
							return;
						}
						if (this.ReportType == ReportsName.MarginToDPStatus)
						{
							// Moving the focused handle back one and then forward one leaves the
							// same handle focused, but the grid goes through two focus changes
							// before the lists are read.
							this.gvOtherReports.FocusedRowHandle = this.gvOtherReports.FocusedRowHandle - 1;
							this.gvOtherReports.FocusedRowHandle = this.gvOtherReports.FocusedRowHandle + 1;
							BindingList<EMFToDPDetail> lstEMFToDPDetail = RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail;
							List<EMFToDPDetail> marginToDPList;
							lock (lstEMFToDPDetail)
							{
								// Same snapshot pattern as less-to-margin, filtering only on an
								// EMFToDPID that differs from ConstantHelper.Value44.
								marginToDPList = RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.Where((EMFToDPDetail items) => Utility.GetSafeString(items.EMFToDPID) != ConstantHelper.Value44).ToList<EMFToDPDetail>();
							}
							if (marginToDPList != null && marginToDPList.Count == 0)
							{
								CustomMessageBox.CustomMessageBox.Show(Constants.eMessages.GetMessage(Constants.eMessageCode.DpRetrieveErrorMsg), Utility.GetDescription(ReportOptions.margintodp), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
								return;
							}
							result = CustomMessageBox.CustomMessageBox.Show(string.Concat(Constants.eMessages.GetMessage(Constants.eMessageCode.MessageName3066), Environment.NewLine, Constants.eMessages.GetMessage(Constants.eMessageCode.CANCEL) + " will withdraw the lot completely"), Constants.MessageName, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
							// Only Yes moves on to building the window on a thread-pool thread.
							if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
							{
								return;
							}
							ThreadPool.QueueUserWorkItem((object state) => this.ReturnMarginToDPWindowObject(marginToDPList));
							if (marginToDPList != null && marginToDPList.Count > 0)
							{
								this.AddReportLayoutInDb(Constants.eUserAction.margintodpOpen);
							}
						}
						else if (this.ReportType == ReportsName.Shareholding)
						{
							this.ResetGroupCount();
							this.OnLimitMouseUp(ReportsName.MarginToDPStatus, windowName);
							this.AddReportLayoutInDb(Constants.eUserAction.margintodpOpen);
						}
						// Unless an earlier return fires, the online path refreshes the grid data
						// and returns. It skips the shared popup step whether this window shows
						// MarginToDPStatus, Shareholding or any other report.
						this.gridOtherReports.RefreshData();
						return;
					}
					// Offline margin-to-DP follows the offline DP-to-margin flow. A missing
					// current row is reported through OnReportError instead of ending silently.
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					oneSelectedrowview = (this.gridOtherReports.CurrentItem as DataRowView);
					if (oneSelectedrowview == null)
					{
						this.OnReportError("Please select a record to transfer.");
						return;
					}
					this.transferScrip.Symbol = Utility.GetSafeString(oneSelectedrowview["Scrip"]);
					if (!this.ValidateTransferRow(oneSelectedrowview.Row, style))
					{
						return;
					}
					MargintoDP marginToDP = popUpFormReportObj as MargintoDP;
					if (marginToDP == null)
					{
						return;
					}
					string[] marginToDPData = new string[3];
					marginToDPData[0] = Utility.GetSafeString(oneSelectedrowview.Row["Scrip"]);
					marginToDPData[1] = SystemDateTime.ConvertDateAccToRegion(SystemDateTime.GetTradeDate(this.serverClock.ServerDateTime));
					marginToDPData[2] = Utility.GetSafeString(oneSelectedrowview.Row["Exchange"]);
					marginToDP.HeaderText = windowName;
					marginToDP.Data = marginToDPData;
					marginToDP.Del = new MargintoDP.OnTransferHandler(this.CheckForeignDematInTransferWindow);
					this.serverClock.Stop();
					this.AddReportLayoutInDb(Constants.eUserAction.margintodpOpen);
					break;
				}
				case ReportOptions.DefaultLayout:
				{
					DefaultLayout defaultLayout = popUpFormReportObj as DefaultLayout;
					if (defaultLayout == null)
					{
						return;
					}
					defaultLayout.OnDefaultLayout = new Action(this.OnRestoreenDefaultLayoutClick);
					this.AddReportLayoutInDb(Constants.eUserAction.SetdefaultOpen);
					break;
				}
				case ReportOptions.sqatmarket:
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (!this.GridRowValidateForCancel(windowName))
					{
						return;
					}
					oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
					if (oneSelectedrowview != null)
					{
						DataRow ordRow = oneSelectedrowview.Row;
						string orderNo = Convert.ToString(ordRow["OrderNo"]);
						string orderKind = Convert.ToString(ordRow["OrderType"]).ToUpper();
						// For BO or CO orders whose ENTRY leg has no trade yet, meaning TradeNo is
						// NA, or is 0 with a non-empty exchange value, the pending quantity is
						// looked up in the child order table.
						if (orderKind == "BO" || orderKind == "CO")
						{
							string tradeNo = Convert.ToString(ordRow["TradeNo"]).ToUpper();
							if (tradeNo == "NA" || (tradeNo == "0" && Convert.ToString(ordRow[ReportConstant.ColExchange]).Length > 0))
							{
								if (Convert.ToString(ordRow["Leg"]).ToUpper() == "ENTRY")
								{
									string childOrderNo = Convert.ToString(ordRow["OrderNo"]);
									// Single quotes in the order number are doubled to fit
									// DataTable.Select's filter syntax, so O'1 becomes 'O''1'.
									// Only the first matching child row is read.
									DataRow[] childRows = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChildTemp.Select("OrderNo = '" + childOrderNo.Replace("'", "''") + "'");
									if (childRows.Length != 0)
									{
										// PendingQty is parsed as a decimal from its string form,
										// and a non-numeric value throws into the outer catch. A
										// zero clears the row; otherwise, as when no child row
										// exists, the row is read again by order number.
										if (Convert.ToDecimal(Convert.ToString(childRows[0]["PendingQty"])) == decimal.Zero)
										{
											ordRow = null;
										}
										else
										{
											ordRow = this.GetOrderRowByOrderNo(orderNo);
										}
									}
									else
									{
										ordRow = this.GetOrderRowByOrderNo(orderNo);
									}
								}
							}
						}
						// A null row here comes from either a zero pending quantity or a lookup
						// that returned null. Both show the same message through the report result
						// handler.
						if (ordRow == null)
						{
							this.ProcessModifyAndCancelOrdersFromReport(Tuple.Create<bool, string, IOrder>(true, "No open quantity is left for this order.", null));
							return;
						}
						SqOffAtMarket popUpFormReqObj11 = popUpFormReportObj as SqOffAtMarket;
						if (popUpFormReqObj11 == null)
						{
							return;
						}
						popUpFormReqObj11.RowData = ordRow;
						popUpFormReqObj11.OnSqOffAtMarket = new Action<Tuple<bool, string, IOrder>>(this.ProcessSqOffAtMarketResult);
						popUpFormReqObj11.IsMsgBoxReturnYes = new Func<string, string, bool>(this.CancelAlertBox);
					}
					break;
				case ReportOptions.MarketDepth:
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					// Market depth and price alerts need only a usable row index. For Shareholding
					// and NetPosition, a single selected row wins over focus; other reports always
					// use the focused row.
					if (this.ReportType == ReportsName.Shareholding || this.ReportType == ReportsName.NetPosition)
					{
						if (this.gridOtherReports.SelectedItems.Count == 1)
						{
							oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetSelectedRowHandles()[0]) as DataRowView);
						}
						else
						{
							oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
						}
					}
					else
					{
						oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
					}
					if (oneSelectedrowview != null)
					{
						MarketDepth marketDepthReqObj = popUpFormReportObj as MarketDepth;
						if (marketDepthReqObj == null)
						{
							return;
						}
						marketDepthReqObj.CurrRow = oneSelectedrowview.Row;
						marketDepthReqObj.ReportType = this.ReportType;
						marketDepthReqObj.OnMarketDepth = new Action<MarketWatchItem>(this.ProcessRequestForDepth);
					}
					break;
				case ReportOptions.PriceAlert:
					if (this.DecideRowIndex() < 0)
					{
						return;
					}
					if (this.ReportType == ReportsName.Shareholding || this.ReportType == ReportsName.NetPosition)
					{
						if (this.gridOtherReports.SelectedItems.Count == 1)
						{
							oneSelectedrowview = (this.gridOtherReports.GetRow(this.gridOtherReports.GetSelectedRowHandles()[0]) as DataRowView);
						}
						else
						{
							oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
						}
					}
					else
					{
						oneSelectedrowview = (this.GetFocusedRow() as DataRowView);
					}
					if (oneSelectedrowview != null)
					{
						AddPriceAlert popUpFormReqObj12 = popUpFormReportObj as AddPriceAlert;
						if (popUpFormReqObj12 == null)
						{
							return;
						}
						popUpFormReqObj12.CurrRow = oneSelectedrowview.Row;
						popUpFormReqObj12.ReportType = this.ReportType;
						popUpFormReqObj12.OnPriceAlert = new Action<MarketWatchItem>(this.OpenPriceAlert);
					}
					break;
				case ReportOptions.allorderstatus:
				case ReportOptions.alltrades:
				case ReportOptions.AllRefresh:
					// These options hand off to ReportHelperAndExport, refresh the grid and
					// return, so no popup is shown.
					this.ReportHelperAndExport(style);
					this.gridOtherReports.RefreshData();
					return;
				case ReportOptions.DpTransaction:
				case ReportOptions.margintodptransaction:
				{
					if (this.ReturnErrorBySelectedCount(true))
					{
						return;
					}
					// The client code depends on the user kind. A client uses the user name and a
					// dealer the trading id. An admin uses the current row's ClientCode with
					// advanced ordering on, and the trading id otherwise. It stays null for other
					// users, or for an admin with no current row.
					string clientCode = null;
					if (UserInfo.UserId == Constants.User.Client)
					{
						clientCode = Constants.GetUserName();
					}
					else if (UserInfo.UserId == Constants.User.Dealer)
					{
						clientCode = Constants.GetTradingId();
					}
					else if (UserInfo.UserId == Constants.User.Admin)
					{
						if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
						{
							DataRowView focusedRowView = this.gridOtherReports.CurrentItem as DataRowView;
							if (focusedRowView != null)
							{
								clientCode = Convert.ToString(focusedRowView.Row[ReportConstant.ColClientCode]);
							}
						}
						else
						{
							clientCode = Constants.GetTradingId();
						}
					}
					// The EMF report window is created, owned by the WPF parent and shown here
					// directly. DpTransaction maps to EMFTransaction and the other style to
					// MarginToDPTransaction. The shared popup step still runs afterwards if
					// GetPopUpForm returned an object.
					WndEMFReport emfReport = new WndEMFReport((style == ReportOptions.DpTransaction) ? ReportsName.EMFTransaction : ReportsName.MarginToDPTransaction, clientCode);
					emfReport.Owner = Utility.WPFParent;
					emfReport.OnSell = new Action<IOrder>(this.ProcessEMFSellOrder);
					emfReport.Show();
					break;
				}
				}
				// Shared tail for every case that breaks: the popup is shown only when
				// GetPopUpForm produced one.
				if (popUpFormReportObj != null)
				{
					Utility.ShowPopUpWindow(popUpFormReportObj);
				}
			}
			catch (Exception ex4)
			{
				// Any exception in the method, including failed casts and parsing, is logged with
				// its stack trace and not rethrown.
				GeneralEvents.Reference.LogException(Constants.eMessages.GetMessage(Constants.eMessageCode.MessageName52865), ex4.Message + "\r\n" + ex4.StackTrace);
			}
		}
	}
}
