using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Research;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
public sealed partial class TradeTigerClient
{
private void OpenChart(string selectedExchange, string scripName, bool isAnalysis, string invokeFrom, GraphContainer obj, XYChartDataInfo chartSwitchInfo, bool isCreateNewAnalysisGraph = false, bool isFromDownloaderAnalysisGraph = false, bool isShortCutUse = false, string chartInvoke = null, bool isDailyAnalysisGraph = false, bool isOFS = false, List<MarketWatchItem> listMWIS = null)
{
try
{
ChartWindow chartWindow = null;
// GetChartWindow runs on the UI thread through a blocking Invoke, so chartWindow is set before the
// code below reads it; a null result only skips the window steps.
ThreadStart voidDependency = delegate
{
chartWindow = ChartWrapper.Instance.GetChartWindow(obj);
};
object dd = Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, voidDependency);
if (chartInvoke == Constants.VALUE_INVOKE_FROM_MY_PICK)
{
if (!isAnalysis)
{
if (obj.showMode != WinFormChartConstant.Mode.StockInvestor)
{
obj.showMode = WinFormChartConstant.Mode.StockInvestor;
// Investor pages are built only once, on the first switch into StockInvestor mode; later switches
// reuse the existing list.
if (obj.lstStockInvestorChartPage.Count == 0)
{
// Sorting the default view also changes the order any other binding to StockIdeaAllCalls sees;
// ideas are added newest PublishDate first, ties by ascending IdeaId.
CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(StockIdeaProcessor.StockIdeaAllCalls);
view.SortDescriptions.Clear();
view.SortDescriptions.Add(new SortDescription("PublishDate", ListSortDirection.Descending));
view.SortDescriptions.Add(new SortDescription("IdeaId", ListSortDirection.Ascending));
foreach (ResearchStockIdea item in view)
{
GraphKey gk = new GraphKey();
gk.Exchange = item.Idea_Exchange.ToUpper();
gk.InstrumentToken = item.Script_Code;
gk.Period = "Day";
gk.Interval = 0;
gk.PlotUnit = obj.GraphKey.PlotUnit;
gk.GraphDataType = Constants.GraphDataType.TICK_DATA;
gk.EndDate = 0;
gk.StartDate = 0;
obj.lstStockInvestorChartPage.Add(ChartBase.CreatingBaseData(gk, item.IdeaId, false, 0));
}
}
if (chartWindow != null)
{
chartWindow.ClearInvestorIdeas();
chartWindow.InvokeMainWindowEvent(true, null, false);
}
}
}
}
if (chartWindow != null)
{
object activated = Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
{
chartWindow.Activate();
}));
}
if (isAnalysis)
{
// Alerts are matched while the existing graphs are still loaded, before ClearChartGraphsAndArray
// wipes them.
AddAlertAndPaint(obj);
obj.rdata.ClearChartGraphsAndArray();
if (isCreateNewAnalysisGraph)
{
obj.MyAnalysisGraphTemplate = null;
}
if (ChartSettings.Instance.TemplatePath.Length != 0 && File.Exists(ChartSettings.Instance.TemplatePath) && !isFromDownloaderAnalysisGraph && !isOFS)
{
// Only a market-watch invoke loads data on the pool instead of applying the template; in that case
// the template is not applied.
if (chartInvoke == null || (chartInvoke != null && chartInvoke != Constants.VALUE_INVOKE_FROM_MW))
{
ChartBase.ApplyAnalysisTemplate(obj, ChartSettings.Instance.TemplatePath, isAnalysis);
}
else
{
// Work queued here runs after this method goes on, so the subscription and tick steps below may
// run before the data is loaded.
bool retValue = ThreadPool.QueueUserWorkItem(state =>
{
LoadChartData(selectedExchange, scripName, invokeFrom, chartSwitchInfo, obj, isAnalysis, chartInvoke);
ChartBase.NewAnalyisisGraph(obj, true);
});
}
}
else
{
LoadChartData(selectedExchange, scripName, invokeFrom, chartSwitchInfo, obj, isAnalysis, chartInvoke);
ChartBase.NewAnalyisisGraph(obj, true);
}
if (ChartSettings.Instance.GraphLinkMode == ConstantsFunction.AnalysisGraphLink)
{
if (FeedServerExchanges.DicGraphCollection.Count > 1)
{
ChartBase.ScriesCurrentEvents(obj);
}
}
}
else
{
ThreadStart voidDependency1 = delegate
{
RSGraphContainer.Instance.Hide();
};
object volatility = Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, voidDependency1);
if (Constants.IsThreadPool)
{
bool retValue = ThreadPool.QueueUserWorkItem(state =>
{
LoadChartData(selectedExchange, scripName, invokeFrom, chartSwitchInfo, obj, isAnalysis, "");
ChartBase.NewAnalyisisGraph(obj, true);
});
}
else
{
LoadChartData(selectedExchange, scripName, invokeFrom, chartSwitchInfo, obj, isAnalysis, "");
ChartBase.NewAnalyisisGraph(obj, true);
}
UserActivity.UATChangeScrip changeScrip = UserActivity.UATChangeScrip.CreateInstance();
changeScrip.Exchange = selectedExchange;
changeScrip.ScripName = ChartBase.GetScriesKey(obj, obj.GraphKey);
changeScrip.IsShortCutUse = isShortCutUse;
changeScrip.ChartInvokFrom = chartInvoke;
UserActivity.AddUserActivityAndInformIgnite(changeScrip);
}
FeedServerExchanges feedServer = FeedServerExchanges;
MarketWatchItem marketWatchItem = MarketWatchItem.CreateInstance();
marketWatchItem.Exchange = selectedExchange;
marketWatchItem.ScripName = scripName;
bool oflDDResult = feedServer.SubUnsubScrip(marketWatchItem, true, Constants.TTModules.Chart);
// The flag is reset after subscribing so the next data request is not treated as already sent.
obj.bDataAlreadyRequested = false;
bool isIndex = MainWindow.Reference.IsIndexForScrip(invokeFrom, true);
if (chartWindow != null)
{
// The ticker, window show and idea window run only for invoke sources not in this list; null
// passes, while an empty string does not.
if (chartInvoke == null || (chartInvoke != Constants.VALUE_INVOKE_FROM_MW_DBLCLICK && !chartInvoke.Equals(Constants.VALUE_INVOKE_FROM_POST_CALL) && chartInvoke != Constants.VALUE_INVOKE_FROM_MY_PICK && chartInvoke != WinFormChartConstant.WF_PORTFOLIO && chartInvoke != Constants.VALUE_INVOKE_FROM_WORK_SHIT && chartInvoke != string.Empty && chartInvoke != ConstantsFunction.Indices && !chartInvoke.Equals(ConstantsFunction.Summary)))
{
chartWindow.TickerOpening(null, null);
chartWindow.ShowWindow();
ChartBase.OpenInvestorIdeaWindow(obj, selectedExchange, false, false);
}
}
if (chartWindow != null)
{
chartWindow.UpdateLayout();
}
if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Ignite))
{
// Without Ignite access, Ignite studies already on the chart are removed.
List<GraphDesigner> listGraphDesigner = obj.graphInstContainer.Where(graph => graph.Value.IsIgniteStudy).Select(graph => graph.Value).ToList();
if (listGraphDesigner.Count > 0)
{
listGraphDesigner.ForEach(graphDesigner => ChartWrapper.Instance.RemoveIgniteStudy(obj, graphDesigner));
}
}
Tick tickToYield = GetTick(selectedExchange, scripName);
DateTime exchangeConvertedTime = Constants.ExchangeTime;
// The time is formatted with DATE_FORMAT_START_TIME_ONLY and must parse as an Int32, or Convert
// throws and the catch ends the whole open.
int ExcDateTime = Convert.ToInt32(exchangeConvertedTime.ToString(WinFormChartConstant.DATE_FORMAT_START_TIME_ONLY));
if (tickToYield != null)
{
exchangeConvertedTime = ChartBase.GetTime(obj.GraphKey.Exchange, ExcDateTime);
ChartBase.Process(obj, tickToYield, false);
if (tickToYield.IsValid)
{
// Open-level data is sent only for a valid tick with positive last, open and high prices, and only
// for tick graphs.
if ((tickToYield.LastTradePrice > 0) && (tickToYield.Open > 0) && (tickToYield.High > 0))
{
if (obj.GraphKey.GraphDataType == Constants.GraphDataType.TICK_DATA)
{
MarketDataConnector.Instance.BuildAndSendForOL(Constants.GraphDataType.TICK_DATA, tickToYield.Exchange, tickToYield.ScripCode, tickToYield.Low, tickToYield.TotalTradedQty);
}
}
}
}
if (obj.graphInstContainer.ContainsKey(ConstantsFunction.StockIdeaStudy) && chartWindow != null)
{
chartWindow.ShowStudyPanel();
if (!string.IsNullOrEmpty(chartInvoke) && chartInvoke == ConstantsFunction.StockIdeaStudy)
{
chartWindow.SetStudyPanelActive(true);
}
else
{
chartWindow.SetStudyPanelActive(false);
}
}
ChartBase.RefreshAllCharts();
if (chartInvoke == Constants.VALUE_INVOKE_FROM_MW_GROUP && chartWindow != null)
{
chartWindow.LoadMarketWatch(Convert.ToString(ActiveMarketWatch.SelectedGroup), listMWIS);
}
ChartBase.SetChartInvokeSource(obj, obj, chartInvoke);
if (Constants.isEnabledGraphLinkByScrip || ChartSettings.Instance.GraphLinkMode == ConstantsFunction.AnalysisGraphLink)
{
// Linking from a menu click is not sent again, which would loop the linking event back to this
// window.
if (chartInvoke != ConstantsFunction.LinkingByMenuClickForScrip)
{
MainWindow.Reference.SendLinkingEvent(selectedExchange, scripName);
}
}
ThreadStart voidDependency3 = delegate
{
ChartWrapper.Instance.CheckProviderAndExchange(selectedExchange);
};
// BeginInvoke queues the provider check without waiting for it.
DispatcherOperation de = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, voidDependency3);
}
catch (Exception ex)
{
GeneralEvents.Reference.Error(ex.ToString());
}
}

private void NewAnalyisisGraph(GraphContainer obj)
{
try
{
int analysisCount = 0;
int exchangeCount = 0;
// analysisCount counts charts with the same token and exchange; exchangeCount also needs the same
// graph type.
foreach (KeyValuePair<string, GraphContainer> item in FeedServerExchanges.DicGraphCollection)
{
if (item.Value.GraphKey.InstrumentToken == obj.GraphKey.InstrumentToken)
{
if (item.Value.GraphKey.Exchange == obj.GraphKey.Exchange)
{
analysisCount += 1;
}
}
if (item.Value.GraphKey.InstrumentToken == obj.GraphKey.InstrumentToken)
{
if (item.Value.GraphKey.Exchange == obj.GraphKey.Exchange)
{
if (item.Value.GraphKey.GraphDataType == obj.GraphKey.GraphDataType)
{
exchangeCount += 1;
}
}
}
}
// The feed is unsubscribed only when this is the last chart for the scrip.
if (analysisCount == 1)
{
FeedServerExchanges feedServer = FeedServerExchanges;
MarketWatchItem mw = MarketWatchItem.CreateInstance();
mw.Exchange = obj.GraphKey.Exchange;
mw.ScripName = obj.GraphKey.InstrumentToken;
bool unsubscribed = feedServer.SubUnsubScrip(mw, false, Constants.TTModules.Chart);
if (obj != null && obj.RDATA != null && obj.RDATA.Expressions.Count == 1)
{
MarketDataConnector.Instance.GetRealTimeShoWindowInfo(obj.GraphKey);
obj.ChartBaseData.ClearChartGraphsAndArray();
}
}
if (exchangeCount > 0 && obj != null)
{
ChartWrapper.Instance.LinkifyCatchAll(obj, obj.GraphKey, false, null);
}
}
catch (Exception ex)
{
GeneralEvents.Reference.Error("NewAnalyisisGraph--->>" + ex);
}
}

private void EnumerateLinkers(string scripCode)
{
if (!Constants.isGraphicalView)
{
ThreadStart voidDependency = delegate
{
// scripCode must hold a comma followed by a '~' part; with no comma, index 1 throws on the UI
// thread.
string GraphkeyLinker = scripCode.Split(',')[1].Split('~')[0];
if (!GraphkeyLinker.Equals(string.Empty))
{
EnumerateLinkers(GraphkeyLinker, Pelralix.TradeTiger.Global.Constants.SELECT_WINDOW_OPDATE);
}
};
object dd = Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, voidDependency);
}
}

private void AddAlertAndPaint(GraphContainer obj)
{
try
{
List<ZoneRectangleNew> listZones = new List<ZoneRectangleNew>();
List<ITool> listTrendLines = new List<ITool>();
List<AlertList> SavedTrendLineAlert = new List<AlertList>();
IgniteHitList igniteCandlestickAlerts = new IgniteHitList();
List<AlertList> alertList = new List<AlertList>();
foreach (AlertList Editem in Global.AlertList.SerializedAlerts)
{
if (Editem.Alert_Description != null)
{
// Alert_Description is expected as "exchange$token$..."; a description with no '$' makes index 1
// throw and the catch ends the whole pass.
if (Editem.Alert_Description.Split('$')[0] == obj.GraphKey.Exchange)
{
if (Editem.Alert_Description.Split('$')[1] == obj.GraphKey.InstrumentToken)
{
alertList.Add(Editem);
}
}
}
}
foreach (AlertList cnEditem in alertList)
{
string[] aa = cnEditem.Alert_Info.Split('$');
// Both alert kinds split on '$'; indexes 15 and 16 are read without a length check, so an
// Alert_Info with 16 or fewer fields throws here and the catch below skips all remaining alerts.
if (aa[0] == "ZoneAlert" || aa[0] == "TTConditionalZoneAlert____")
{
if (aa[15] == WinFormChartConstant.Mode.Pravesh.ToString())
{
IgniteCall savedZone = Controller.Instance.GetIgnitevwObsData(aa[16].Trim()).FirstOrDefault();
listTrendLines.Add(obj.GrabbingIgniteHit(savedZone));
}
else if (aa[15] == WinFormChartConstant.Mode.AdvPeePy.ToString())
{
igniteCandlestickAlerts = Controller.Instance.GetAdvPeePyIgniteObsData(aa[16].Trim());
listTrendLines.Add(obj.GrabbingIgniteHitAdvPepy(igniteCandlestickAlerts));
}
}
}
foreach (ITool itm in listTrendLines)
{
if (itm.ToolType == Constants.ToolType.ZONE_RECTANGLE || itm.ToolType == Constants.ToolType.TT_TOOL_ZONE_RECTANGLE_UNLIMITED)
{
listZones.Add((ZoneRectangleNew)itm);
}
}
if (listZones.Count > 0)
{
foreach (ZoneRectangleNew objT in listZones)
{
foreach (AlertList Editem in alertList)
{
string[] bb = Editem.Alert_Info.Split('$');
// An alert counts as saved only when script name, time frame, upper price (field 5) and lower
// price (field 8) all match a drawn zone.
if (bb[3] == objT.GetCreationScriptName())
{
if (bb[6] == objT.GetCreationTimeFrame())
{
// Prices are compared as strings after rounding to two places, so 101.004 and 101.0 both give
// "101" and match, while 101.005 may round either way through double representation.
if (Math.Round(Convert.ToDouble(bb[5]), 2).ToString() == Math.Round(Convert.ToDouble(objT.GetUpperPrice().ToString()), 2).ToString())
{
if (Math.Round(Convert.ToDouble(bb[8]), 2).ToString() == Math.Round(Convert.ToDouble(objT.GetLowerPrice().ToString()), 2).ToString())
{
SavedTrendLineAlert.Add(Editem);
}
}
}
}
}
}
// The cleanup below runs only when no stored alert matched any drawn zone; if even one matched,
// nothing is removed.
if (SavedTrendLineAlert.Count == 0)
{
foreach (AlertList Editem in alertList)
{
string[] bb = Editem.Alert_Info.Split('$');
if (bb[0] == "ZoneAlert" || bb[0] == "TTConditionalZoneAlert____")
{
string[] descriptionParts = Editem.Alert_Description.Split(Constants.AlertDescriptionSeparator.ToCharArray());
// This guards only against 12 or fewer fields, yet indexes 15 and 16 are read next, so a record
// with 13 to 16 fields still throws.
if (bb.Length > 12)
{
if (bb[15] == WinFormChartConstant.Mode.Pravesh.ToString())
{
// A Pravesh alert whose stored zone data can no longer be found is skipped here; only alerts whose
// data is still found go on to the message and removal below.
if (Controller.Instance.GetIgnitevwObsData(bb[16].Trim()).FirstOrDefault() == null)
{
continue;
}
CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show("The scrip of the Alert \nhas been deleted", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
DateTime infoTime = UtilityFunctions.ConvertExchangeTime(Constants.ExchangeTime);
string infotime = infoTime.ToString(WinFormChartConstant.DATE_FORMAT_FTM_WITH_TIME);
string zoneMessage = string.Empty;
zoneMessage = UtilityFunctions.GetSecurityShortNameFromTicker(descriptionParts[0]);
string aQuote = "\"";
zoneMessage = zoneMessage + Environment.NewLine + aQuote + ":" + aQuote + 3.ToString() + aQuote + ":" + aQuote + Convert.ToString(Editem.Alert_Id) + aQuote + ":" + aQuote + infotime + aQuote + ":" + aQuote + Editem.Alert_Description + aQuote;
GeneralEvents.Reference.Info("First Loop--" + zoneMessage);
UtilityFunctions.Createtextfile(obj, zoneMessage);
// Removal is by Alert_Description, so every stored alert sharing that description is removed, not
// just this one; the foreach walks alertList, a separate copy, so changing SerializedAlerts here
// does not break enumeration.
Global.AlertList.SerializedAlerts.RemoveAll(AlertListItem => AlertListItem.Alert_Description == Editem.Alert_Description);
continue;
}
}
if (bb.Length > 12)
{
if (bb[15] == WinFormChartConstant.Mode.AdvPeePy.ToString())
{
igniteCandlestickAlerts = Controller.Instance.GetAdvPeePyIgniteObsData(bb[16].Trim());
if (igniteCandlestickAlerts != null)
{
CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show("The scrip of the Alert \nhas been deleted", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
DateTime infoTime = UtilityFunctions.ConvertExchangeTime(Constants.ExchangeTime);
string infotime = infoTime.ToString(WinFormChartConstant.DATE_FORMAT_FTM_WITH_TIME);
string zoneMessage = string.Empty;
zoneMessage = UtilityFunctions.GetSecurityShortNameFromTicker(descriptionParts[0]);
string aQuote = "\"";
zoneMessage = zoneMessage + Environment.NewLine + aQuote + ":" + aQuote + 3.ToString() + aQuote + ":" + aQuote + Convert.ToString(Editem.Alert_Id) + aQuote + ":" + aQuote + infotime + aQuote + ":" + aQuote + Editem.Alert_Description + aQuote;
GeneralEvents.Reference.Info("First Loop--" + zoneMessage);
UtilityFunctions.Createtextfile(obj, zoneMessage);
Global.AlertList.SerializedAlerts.RemoveAll(Editemda => Editemda.Alert_Description == Editem.Alert_Description);
}
}
}
}
}
// The alert store is saved only on this path, when nothing matched; matched alerts leave the store
// untouched.
IgniteSettings.SaveAlerts();
}
}
}
catch (Exception ex)
{
GeneralEvents.Reference.Error("AddAlertAndPaint-->>>>" + ex);
}
}

public static void LinkingByMenuDisplay()
{
try
{
ThreadStart voidDependency = delegate
{
EnumerateForLinking(false);
};
// The call is queued; an error inside EnumerateForLinking is raised on the dispatcher, not caught
// by this handler.
DispatcherOperation dd = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, voidDependency);
}
catch (InvalidOperationException ex)
{
GeneralEvents.Reference.Error("LinkingByMenuDisplay-->>" + ex);
}
}
    }
}
