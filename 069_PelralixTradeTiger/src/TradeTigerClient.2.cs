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

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// The view model and its event wiring are created once and reused. Later calls only fetch
		/// the calls again.
		/// </summary>
		internal void LoadXltPicksCalls()
		{
			try
			{
				if (xltpicksCallsVM == null)
				{
					xltpicksCallsVM = new IgniteCallsVM(Constants.eAccessModule.XltPicks);
					xltpicksCallsVM.ReqOrderPlace += PlaceIgniteBasketOrder;
					xltpicksCallsVM.ReqOrderPlaceNew += OnIgniteOrderPlaceNew;
					xltpicksCallsVM.ReqShowPopup += OnIgniteShowPopup;
					xltpicksCallsVM.ReqSetAlert += SetIgniteAlert;
					xltpicksCallsVM.OnCallUpdate += UpdateIgniteCallStatus;
					xltpicksCallsVM.OnSaveReport += ExportIgniteCalls;
					xltpicksCallsVM.OnChartOpen += OnIgniteChartOpen;
					xltPicks = new IgniteCallWatch(xltpicksCallsVM);
					xltpicksCallsVM.OnserverConnected += OnXltServerConnected;
					xltpicksCallsVM.eProdType = Constants.eAccessModule.XltPicks;
				}
				// A null id list with state 0 asks for the full call list rather than an update of
				// particular calls.
				xltpicksCallsVM.GetIgniteCalls(null, 0);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(5892), ex);
			}
		}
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
		public void ShowIgniteCallPopup(string exchange, string scripName, int igniteCallId, Constants.eAccessModule pType)
		{
			try
			{
				InitIgnitePopupDistributor();
				ignitePopupDistributor.ShowIgniteCallPopup(exchange, scripName, pType, igniteCallId);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(6208), ex);
			}
		}
		private void ExportIgniteCallPerformance(object sender)
		{
			try
			{
				GridControl gridControl = sender as GridControl;
				if (gridControl == null)
				{
					return;
				}
				IgniteCallPerformsVM iigniteCallPerformsVM = gridControl.DataContext as IgniteCallPerformsVM;
				if (iigniteCallPerformsVM == null)
				{
					return;
				}
				Constants.eAccessModule moduleID = iigniteCallPerformsVM.ModuleID;
				if (moduleID == Constants.eAccessModule.XltPicks)
				{
					ExportGridToExcel(sender, StringTable.Get(6281), moduleID);
				}
				else
				{
					ExportGridToExcel(sender, StringTable.Get(6310), moduleID);
				}
				UATResearch_Data obj = new UATResearch_Data(1)
				{
					IsExport = true,
					ReportType = TTModules.TT_IGNITE_CALL_PERFORMANCE_EXPORT
				};
				obj.InsertOnTrade();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(6359), ex);
			}
		}
		private void ExportIgniteCalls(object sender)
		{
			try
			{
				GridControl gridControl = sender as GridControl;
				if (gridControl == null)
				{
					return;
				}
				IgniteCallsVM iigniteCallsVM = gridControl.DataContext as IgniteCallsVM;
				if (iigniteCallsVM == null)
				{
					return;
				}
				Constants.eAccessModule eProdType = iigniteCallsVM.eProdType;
				if (eProdType == Constants.eAccessModule.XltPicks)
				{
					ExportGridToExcel(sender, StringTable.Get(6470), eProdType);
				}
				else
				{
					ExportGridToExcel(sender, StringTable.Get(6487), eProdType);
				}
				UATResearch_Data obj = new UATResearch_Data(1)
				{
					IsExport = true,
					ReportType = TTModules.TT_IGNITE_CALL_EXPORT
				};
				obj.InsertOnTrade();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(6524), ex);
			}
		}
		/// <summary>
		/// Exports a call grid chosen by the user in a save dialog. The folder under the working
		/// directory is named after FileName and is created up front, so the dialog opens inside
		/// it. PDF is chosen only when the typed name contains the PDF marker string at an index
		/// above zero; any other name goes to the Excel path. Errors are shown as an alert rather
		/// than rethrown.
		/// </summary>
		private void ExportGridToExcel(object sender, string FileName, Constants.eAccessModule VideoProduct)
		{
			try
			{
				GridControl gridControl = sender as GridControl;
				if (gridControl == null)
				{
					return;
				}
				TableView tableView = (TableView)gridControl.View;
				DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(Directory.GetCurrentDirectory(), StringTable.Get(6615), FileName));
				if (!directoryInfo.Exists)
				{
					directoryInfo.Create();
				}
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.DefaultExt = StringTable.Get(6618);
				saveFileDialog.InitialDirectory = Path.Combine(Directory.GetCurrentDirectory(), StringTable.Get(6615), FileName);
				saveFileDialog.FileName = FileName;
				saveFileDialog.Title = FileName;
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					PrintableControlLink printableLink = new PrintableControlLink((TableView)gridControl.View);
					if (saveFileDialog.FileName.IndexOf(StringTable.Get(6715)) > 0)
					{
						printableLink.ExportToPdf(saveFileDialog.FileName);
					}
					else
					{
						// The grid layout is saved to memory before the export changes it.
						// Best-fit widths and the disabled formatting menu apply only while the
						// file is written, and the saved layout is restored afterwards.
						MemoryStream memoryStream = new MemoryStream();
						try
						{
							gridControl.SaveLayoutToStream(memoryStream);
							// The stream must be rewound after saving. Otherwise
							// RestoreLayoutFromStream would read from the end and restore nothing.
							memoryStream.Seek(0L, SeekOrigin.Begin);
							tableView.AllowConditionalFormattingMenu = false;
							tableView.BestFitColumns();
							XlsExportOptions xlsExportOptions = new XlsExportOptions();
							xlsExportOptions.ShowGridLines = true;
							tableView.ExportToXls(saveFileDialog.FileName, xlsExportOptions);
							// Only the confirmation text differs by module. XltPicks gets its own
							// message and every other module shares one.
							if (VideoProduct == Constants.eAccessModule.XltPicks)
							{
								MiscRoutines.CustomMessageBox(StringTable.Get(6724), MiscRoutines.GetTranslatedString(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
							}
							else
							{
								MiscRoutines.CustomMessageBox(StringTable.Get(6821), MiscRoutines.GetTranslatedString(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
							}
							tableView.AllowConditionalFormattingMenu = true;
							gridControl.RestoreLayoutFromStream(memoryStream);
						}
						finally
						{
							memoryStream?.Dispose();
						}
						// This runs after the layout has been restored, so the same file is
						// written a second time through the printable link, using the restored
						// column layout.
						printableLink.ExportToXls(saveFileDialog.FileName);
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.ShowAlertMessage(MethodBase.GetCurrentMethod(), ex);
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
		/// <summary>
		/// Only Ignite and XltPicks send a request, each with its own API name. Any other module is
		/// silently ignored.
		/// </summary>
		public void GenerateNewIgniteCall(Tuple<IgniteCall, Constants.TradeRequestTranCode> inParams, Constants.eAccessModule pType)
		{
			try
			{
				if (pType == Constants.eAccessModule.Ignite)
				{
					RequestManager.Reference.APIRequester(StringTable.Get(7060), inParams);
				}
				else if (pType == Constants.eAccessModule.XltPicks)
				{
					RequestManager.Reference.APIRequester(StringTable.Get(7101), inParams);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(StringTable.Get(6030) + ex.StackTrace);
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
		/// <summary>
		/// The user has the module only if it is present in DicModule and set to true. A missing
		/// key counts as false.
		/// </summary>
		public bool IsXltUser()
		{
			try
			{
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XltPicks))
				{
					if (UserInfo.DicModule[Constants.eAccessModule.XltPicks])
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(ex);
			}
			return false;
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
		/// <summary>
		/// This follows the same rule as IsXltUser, applied to the XltOption module.
		/// </summary>
		public bool IsXltOptionUser()
		{
			try
			{
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XltOption))
				{
					if (UserInfo.DicModule[Constants.eAccessModule.XltOption])
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7849), ex);
			}
			return false;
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
