/*
 * Keeps the favorite chart page list merged, free of repeats and capped at fifty, builds the list
 * of intervals a drawing tool may be replicated to, rolls back unsaved alert changes, and records
 * the current options of each chart tool as a user activity entry. The two favorite methods read
 * and rewrite P.Default.ocFavoriteChartPages in place, so calling RemoveExtraFavoriteChartPages
 * after GetDistinctFavorite trims whatever the merge added. Each UAT method copies selected fields
 * of a ChartSettings into a new record, sets its SettingType to "Graph" and passes it to
 * UATActivityLog.UATActivity. Every method catches its own exceptions and writes them through
 * GeneralEvents.Reference.UpdateLog, so none reaches the caller.
 */
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global.UserActivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew : Window
    {
        /// <summary>
        /// Uses to get the distinct favorite chart
        /// </summary>
        private void GetDistinctFavorite()
        {
            // An exception thrown before the assignment to ocFavoriteChartPages below is logged,
            // and the favorites list stays as it was.
            try
            {
                // Merging starts from every chart page returned by H.Chart_Page.GetAll().
                // Favorites are added to this same collection, so the final favorites list holds
                // these pages followed by the favorites not already among them.
                var LstAllChartPage = H.Chart_Page.GetAll();                                         
                foreach (var chartPage in P.Default.ocFavoriteChartPages)
                {
                    // A favorite with a null or empty symbol name is never merged, so it drops out
                    // of the favorites list when that list is replaced below.
                    if (Convert.ToString(chartPage.SymbolName) != null && Convert.ToString(chartPage.SymbolName) != "")
                    {
                        // A favorite is added only when no page already in the merged collection
                        // has the same symbol, time interval, horizontal indicators and vertical
                        // indicators. Added favorites join the collection being searched, so a
                        // later identical favorite is skipped too. For example, favorites X, X, Y
                        // with no match among the GetAll pages give X, Y.
                        if ((LstAllChartPage.Where(r => Convert.ToString(r.SymbolName) == chartPage.SymbolName && Convert.ToString(r.TimeInterval) == chartPage.TimeInterval && r.HorizontalIndicators == chartPage.HorizontalIndicators && r.VerticalIndicators == chartPage.VerticalIndicators).Count()) == 0)
                            LstAllChartPage.Add(chartPage);
                    }

                }
                // The old favorites list is replaced only after the loop has finished reading it,
                // so the enumeration above never sees its source change.
                P.Default.ocFavoriteChartPages = LstAllChartPage.ToList();
                var datafav = P.Default.ocFavoriteChartPages.Distinct(new ColumnEqualityComparer()).ToList();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, "Exception: Inside GetDistinctFavorite() " + exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Uses to remove the extra favorite chart page collection
        /// </summary>
        private void RemoveExtraFavoriteChartPages()
        {
            // An exception during the trim is logged, and any entries already removed stay
            // removed.
            try
            {
                // A list of fifty or fewer favorites is left untouched. Only the entries after the
                // first fifty are dropped.
                if (P.Default.ocFavoriteChartPages.Count > 50)
                {                    
                    // The copy gets one new ChartPage per favorite, so its Count equals the
                    // favorites count and gives the last index used below.
                    var LstAllChartPage = new ObservableCollection<ChartPage>();
                    foreach (var chartPage in P.Default.ocFavoriteChartPages)
                    {
                        var _chrtpage = new ChartPage(chartPage.SymbolName, chartPage.FavoriteName, chartPage.TimeInterval, 0);
                        LstAllChartPage.Add(_chrtpage);
                    }

                    int index = 0;
                    // This is the last valid index of the favorites list, because the copy holds
                    // exactly one entry per favorite.
                    index = LstAllChartPage.Count - 1;
                    // Removal runs from the end down to index 50, so indices 0 to 49 survive, and
                    // each removal leaves the lower indices where they were. With 53 favorites, i
                    // runs 52, 51, 50 and fifty entries remain.
                    for (int i = index; 50 <= i; i--)
                    {
                        P.Default.ocFavoriteChartPages.RemoveAt(i);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATPitchFork(ChartSettings chartSettings)
        {
            try
            {
                // The pitchfork record takes the line extension flag, the level data list,
                // opacity, price snapping, selected level background visibility, the replication
                // settings and the show name flag straight from chartSettings.
                UATGraphsettingPitchFork obj_UATSetting = new UATGraphsettingPitchFork();
                obj_UATSetting.ISPFLineExtended = chartSettings.ISPFLineExtended;
                obj_UATSetting.LstPFLevelData = chartSettings.LstPFLevelData;
                obj_UATSetting.PFOpacity = chartSettings.PFOpacity;
                obj_UATSetting.SnapToPrice = chartSettings.SnapToPrice;
                obj_UATSetting.IsSelectedPFLevelBackgroundVisible = chartSettings.IsSelectedPFLevelBackgroundVisible;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                // Every record built in this file gets this same SettingType value before it is
                // handed to UATActivityLog.
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                // The log receives exception.ToString(), so it includes the stack trace. An
                // exception thrown before UATActivity is called means no record is passed on.
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// Gets the Requested Id
        /// </summary>
        /// <returns></returns>
        private static string GetReqID()
        {
            try
            {
                // The result never varies: 3031 turned into text with "11" appended gives
                // "303111".
                int reqID = 3031;
                return reqID.ToString() + "11";
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(null, exception.ToString());
                // If something fails, the caller gets an empty string instead of an exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the tool replication intervals from the higher to the lower time frame of the drawn interval
        /// </summary>
        /// <returns>Returns List of Strings</returns>
        private static List<string> GetHigherToLowerToolReplicationIntervalList(string drawnInterval)
        {
            // The list is declared outside the try so the catch can return whatever was gathered
            // before a failure.
            List<string> lstAccessibleToolReplicationInterval = new List<string>();

            try
            {
                // These are the names of the DailyIntervals enum in declaration order. That order
                // decides which names fall between "Day" and the drawn interval.
                var dayIntervals = Enum.GetNames(typeof(Global.Constants.DailyIntervals));

                // A drawn interval that matches one of these names takes the daily branch. Any
                // other value is parsed as an integer in the else branch.
                if (dayIntervals.ToList().Contains(drawnInterval))
                {
                    // Names are taken from the position of "Day" through the drawn interval
                    // inclusive, so the list holds the drawn interval and every name declared
                    // between the two. If the drawn interval is declared before "Day", endIndex is
                    // below startIndex and no names are added.
                    int startIndex = dayIntervals.ToList().IndexOf("Day");
                    int endIndex = dayIntervals.ToList().IndexOf(drawnInterval);
                    if (endIndex == dayIntervals.Length)
                    {
                        endIndex = endIndex - 1;
                    }
                    for (int i = startIndex; i <= endIndex; i++)
                    {
                        lstAccessibleToolReplicationInterval.Add(dayIntervals[i]);
                    }

                    // After the names, the strings "0" through "400" are appended, 401 entries,
                    // whichever daily interval was drawn.
                    for (int i = 0; i <= 400; i++)
                    {
                        lstAccessibleToolReplicationInterval.Add(i.ToString());
                    }
                }
                else
                {
                    // For a numeric interval the list runs from "0" up to the interval itself: "5"
                    // gives "0", "1", … "5", six entries. A negative number gives an empty list. A
                    // null or non-numeric value makes int.Parse throw, and the catch returns the
                    // empty list.
                    for (int i = 0; i <= int.Parse(drawnInterval); i++)
                    {
                        lstAccessibleToolReplicationInterval.Add(i.ToString());
                    }
                }

                return lstAccessibleToolReplicationInterval;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(null, exception.ToString());
                // Both paths return a list object, so a caller gets an empty list rather than null
                // when parsing fails.
                return lstAccessibleToolReplicationInterval;
            }

        }

        /// <summary>
        /// Undoes the unsaved alerts: keeps only the display alerts and the unsaved alerts without a chart page,
        /// removes the deleted ones and restores the deleted display alerts to the serialized alerts.
        /// </summary>
        public void UndoUnsaveAlert()
        {
            try
            {
                // This call comes before any alert filtering, and an exception from it skips the
                // whole undo through the catch.
                External.Global.OpenTradeTigerPage(P.Default, null);
                // Nothing is undone when hor or its listAlerts is null.
                if (hor != null)
                {
                    if (hor.listAlerts != null)
                    {
                        // The alerts to keep are gathered here. They replace hor.listAlerts only
                        // after the loop, so an exception partway through leaves the old list in
                        // place.
                        List<AlertList> lstDestinationPortaAlert = new List<AlertList>();

                        foreach (var item in hor.listAlerts)
                        {
                            // Two kinds of alert are kept here: those whose destination is
                            // "DisplayMessage", and those with no destination whose Portal text
                            // contains "Portal". Portal is read only when Destination is null or
                            // empty, because || short-circuits. If it is read and is null, the
                            // exception goes to the catch.
                            if (item.Destination == "DisplayMessage" || (string.IsNullOrEmpty(item.Destination) && item.Portal.Contains("Portal")))
                            {
                                lstDestinationPortaAlert.Add(item);
                            }
                            else if (item.CurrentChartPage == null)
                            {
                                // An alert with no chart page is kept only when it also has no
                                // destination. A chart-less alert with some other destination is
                                // dropped, and so is any alert that has both a chart page and a
                                // destination other than "DisplayMessage".
                                if (string.IsNullOrEmpty(item.Destination))
                                {
                                    lstDestinationPortaAlert.Add(item);
                                }
                            }
                        }
                        hor.listAlerts = lstDestinationPortaAlert;
                    }
                    if (hor.listAlerts != null)
                    {
                        // Every kept alert whose Status is 2 is then removed, whichever rule kept
                        // it. Example: A (destination "DisplayMessage", Status 2), B (no
                        // destination, Portal containing "Portal", Status 1) and C (destination X,
                        // no chart page) leave only B.
                        var lstAlert = hor.listAlerts.Where(r => r.Status != 2).ToList();
                        hor.listAlerts = lstAlert;
                        // The alerts in liDeleteAlert are assigned to hor.lstRequiredFields, and
                        // those with an empty or "DisplayMessage" destination are added back to
                        // AlertList.SerializedAlerts. When liDeleteAlert is empty, neither step
                        // happens.
                        if (liDeleteAlert.Count > 0)
                        {
                            hor.lstRequiredFields = liDeleteAlert;
                            foreach (var item in liDeleteAlert)
                            {
                                if (string.IsNullOrEmpty(item.Destination) || Convert.ToString(item.Destination) == "DisplayMessage")
                                {
                                    // Deleted alerts with any other destination are not added back
                                    // to SerializedAlerts, though they remain in the list given to
                                    // lstRequiredFields.
                                    AlertList.SerializedAlerts.Add(item);
                                }
                            }
                        }
                    }                                 
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, "Exception: Inside UndoUnsaveAlert() " + exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphsettingText(ChartSettings chartSettings)
        {
            try
            {
                // The text tool record carries the font family, weight and size, the text itself,
                // and the three replication settings.
                UATGraphsettingText obj_UATSetting = new UATGraphsettingText();
                obj_UATSetting.FontFamily = chartSettings.FontFamily;
                obj_UATSetting.FontWeight = chartSettings.FontWeight;
                obj_UATSetting.FontSize = chartSettings.FontSize;
                obj_UATSetting.TextValue = chartSettings.TextValue;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                // As in every UAT method here, a failure is only logged, and the caller cannot
                // tell whether a record was sent.
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphSetting_MousePointer(ChartSettings chartSettings)
        {
            try
            {
                // Only the mouse type is recorded for the mouse pointer setting.
                UATGraphSetting_MousePointer obj_UATSetting = new UATGraphSetting_MousePointer();
                obj_UATSetting.MouseType = chartSettings.MouseType;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphSettingDaySeprator(ChartSettings chartSettings)
        {
            try
            {
                // The divider enable flag comes from chartSettings itself, while style, thickness
                // and opacity come from chartSettings.DividerLineSetting. If that object is null,
                // reading it throws and the catch logs the error before any record reaches
                // UATActivityLog.
                UATGraphSettingDaySeprator obj_UATSetting = new UATGraphSettingDaySeprator();
                obj_UATSetting.IsDividerLineEnable = chartSettings.IsDividerLineEnable;
                obj_UATSetting.Style = chartSettings.DividerLineSetting.Style;
                obj_UATSetting.Thickness = chartSettings.DividerLineSetting.Thickness;
                obj_UATSetting.Opacity = chartSettings.DividerLineSetting.Opacity;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphSettingDataListing(ChartSettings chartSettings)
        {
            try
            {
                UATGraphSettingDataListing obj_UATSetting = new UATGraphSettingDataListing();
                obj_UATSetting.FontFamily = External.TimeZone.GetTimeZone();
                // The data listing style is read from chartSettings.myDataListingStyle.
                obj_UATSetting.DataListingStyle = chartSettings.myDataListingStyle;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphSettingStopLoss(ChartSettings chartSettings)
        {
            try
            {
                // Style and thickness come from chartSettings.stpdlnSetting. The target and entry
                // records below follow the same pattern with trgtSetting and entrSetting.
                UATGraphSettingStopLoss obj_UATSetting = new UATGraphSettingStopLoss();
                obj_UATSetting.Style = chartSettings.stpdlnSetting.Style;
                obj_UATSetting.Thickness = chartSettings.stpdlnSetting.Thickness;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphSettingTarget(ChartSettings chartSettings)
        {
            try
            {
                // This is the same shape as the stop-loss record but reads trgtSetting. If
                // trgtSetting is null, the method ends in the catch without sending a record.
                UATGraphSettingTarget obj_UATSetting = new UATGraphSettingTarget();
                obj_UATSetting.Style = chartSettings.trgtSetting.Style;
                obj_UATSetting.Thickness = chartSettings.trgtSetting.Thickness;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphSettingEntry(ChartSettings chartSettings)
        {
            try
            {
                // On top of the style and thickness read from entrSetting, this record adds
                // EntryType, which comes directly from chartSettings.
                UATGraphSettingEntry obj_UATSetting = new UATGraphSettingEntry();
                obj_UATSetting.Style = chartSettings.entrSetting.Style;
                obj_UATSetting.Thickness = chartSettings.entrSetting.Thickness;
                obj_UATSetting.EntryType = chartSettings.EntryType;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphsettingSupplyZone(ChartSettings chartSettings)
        {
            try
            {
                // The zone record reads opacity, both extension flags, price snapping, style and
                // thickness directly from chartSettings rather than from a nested setting object,
                // and adds the replication settings.
                UATGraphsettingSupplyZone obj_UATSetting = new UATGraphsettingSupplyZone();
                obj_UATSetting.opacity = chartSettings.opacity;
                obj_UATSetting.IsRightExtesion = chartSettings.IsRightExtesion;
                obj_UATSetting.IsLeftExtension = chartSettings.IsLeftExtension;
                obj_UATSetting.Snap2Price = chartSettings.Snap2Price;
                obj_UATSetting.Style = chartSettings.Style;
                obj_UATSetting.Thickness = chartSettings.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphsettingDemandZone(ChartSettings chartSettings)
        {
            try
            {
                // This copies the same fields as the supply zone record; only the record type
                // differs. For the same settings object, both records carry the same values.
                UATGraphsettingDemandZone obj_UATSetting = new UATGraphsettingDemandZone();
                obj_UATSetting.opacity = chartSettings.opacity;
                obj_UATSetting.IsRightExtesion = chartSettings.IsRightExtesion;
                obj_UATSetting.IsLeftExtension = chartSettings.IsLeftExtension;
                obj_UATSetting.Snap2Price = chartSettings.Snap2Price;
                obj_UATSetting.Style = chartSettings.Style;
                obj_UATSetting.Thickness = chartSettings.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphsettingTickAvgLine(ChartSettings chartSettings)
        {
            try
            {
                // Every option here comes from chartSettings.avgTickSetting: the line visibility
                // flag stored there, the label and value flags, the left, center and right
                // placement flags, and the style and thickness.
                UATGraphsettingTickAvgLine obj_UATSetting = new UATGraphsettingTickAvgLine();
                obj_UATSetting.IsShowPreviousCloseLine = chartSettings.avgTickSetting.IsShowPreviousCloseLine;
                obj_UATSetting.ShowLabel = chartSettings.avgTickSetting.ShowLabel;
                obj_UATSetting.ShowValue = chartSettings.avgTickSetting.ShowValue;
                obj_UATSetting.RdTickLeft = chartSettings.avgTickSetting.RdTickLeft;
                obj_UATSetting.RdTickCenter = chartSettings.avgTickSetting.RdTickCenter;
                obj_UATSetting.RdTickRight = chartSettings.avgTickSetting.RdTickRight;
                obj_UATSetting.Style = chartSettings.avgTickSetting.Style;
                obj_UATSetting.Thickness = chartSettings.avgTickSetting.Thickness;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGraphsettingPreviousCloseLine(ChartSettings chartSettings)
        {
            try
            {
                // This reads the same set of options as the tick average record, but from
                // chartSettings.prevClose, with the RdPrev placement flags in place of the RdTick
                // ones.
                UATGraphsettingPreviousCloseLine obj_UATSetting = new UATGraphsettingPreviousCloseLine();
                obj_UATSetting.IsShowPreviousCloseLine = chartSettings.prevClose.IsShowPreviousCloseLine;
                obj_UATSetting.ShowLabel = chartSettings.prevClose.ShowLabel;
                obj_UATSetting.ShowValue = chartSettings.prevClose.ShowValue;
                obj_UATSetting.RdPrevLeft = chartSettings.prevClose.RdPrevLeft;
                obj_UATSetting.RdPrevCenter = chartSettings.prevClose.RdPrevCenter;
                obj_UATSetting.RdPrevRight = chartSettings.prevClose.RdPrevRight;
                obj_UATSetting.Style = chartSettings.prevClose.Style;
                obj_UATSetting.Thickness = chartSettings.prevClose.Thickness;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATPivotLevels(ChartSettings chartSettings)
        {
            try
            {
                // The record copies the seven level toggles (three resistances, the pivot point
                // and three supports) from chartSettings, and takes style and thickness from the
                // pivot fields of chartSettings.ToolsSettings.
                UATGraphsettingPivotLevels obj_UATSetting = new UATGraphsettingPivotLevels();
                obj_UATSetting.IsResistance1 = chartSettings.isResistance1;
                obj_UATSetting.IsResistance2 = chartSettings.isResistance2;
                obj_UATSetting.IsResistance3 = chartSettings.isResistance3;
                obj_UATSetting.IsPivotPoint = chartSettings.isPivotPoint;
                obj_UATSetting.IsSupport1 = chartSettings.isSupport1;
                obj_UATSetting.IsSupport2 = chartSettings.isSupport2;
                obj_UATSetting.IsSupport3 = chartSettings.isSupport3;
                obj_UATSetting.Style = chartSettings.ToolsSettings.pivStyle;
                obj_UATSetting.Thickness = chartSettings.ToolsSettings.pivThickness;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATSymbol(ChartSettings chartSettings)
        {
            try
            {
                // Only the three replication settings are recorded for the symbol tool.
                UATGraphsettingSymbol obj_UATSetting = new UATGraphsettingSymbol();
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATFreeline(ChartSettings chartSettings)
        {
            try
            {
                // The extension flags, replication settings and show name flag come from
                // chartSettings itself, while style and thickness come from
                // chartSettings.freeSetting.
                UATGraphsettingFreeLine obj_UATSetting = new UATGraphsettingFreeLine();
                obj_UATSetting.IsRightExtesion = chartSettings.IsRightExtesion;
                obj_UATSetting.IsLeftExtension = chartSettings.IsLeftExtension;
                obj_UATSetting.Style = chartSettings.freeSetting.Style;
                obj_UATSetting.Thickness = chartSettings.freeSetting.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATTrendline(ChartSettings chartSettings)
        {
            try
            {
                // The fields match the free line record, but style and thickness are read from
                // chartSettings.slantSetting.
                UATGraphsettingTrendLine obj_UATSetting = new UATGraphsettingTrendLine();
                obj_UATSetting.IsRightExtesion = chartSettings.IsRightExtesion;
                obj_UATSetting.IsLeftExtension = chartSettings.IsLeftExtension;
                obj_UATSetting.Style = chartSettings.slantSetting.Style;
                obj_UATSetting.Thickness = chartSettings.slantSetting.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATRetracement_Series(ChartSettings chartSettings)
        {
            try
            {
                // The retracement, arc, fan and extension records all read the same Refer fields
                // and chartSettings.Reference style and thickness. For one settings object, they
                // differ only in record type.
                UATGraphsettingRetracementSeries obj_UATSetting = new UATGraphsettingRetracementSeries();
                obj_UATSetting.RetacementFibSeries = chartSettings.ReferSeriesWithSelectedSeries;
                obj_UATSetting.ShowPercent = chartSettings.ReferShowPercentage;
                obj_UATSetting.ShowPrice = chartSettings.ReferShowPrice;
                obj_UATSetting.Snap2Price = chartSettings.ReferSnap;
                obj_UATSetting.Style = chartSettings.Reference.Style;
                obj_UATSetting.Thickness = chartSettings.Reference.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATFibArc_Series(ChartSettings chartSettings)
        {
            try
            {
                // This is the same copy as the retracement record, sent as a fib arc record.
                UATGraphsettingFibArcSeries obj_UATSetting = new UATGraphsettingFibArcSeries();
                obj_UATSetting.RetacementFibSeries = chartSettings.ReferSeriesWithSelectedSeries;
                obj_UATSetting.ShowPercent = chartSettings.ReferShowPercentage;
                obj_UATSetting.ShowPrice = chartSettings.ReferShowPrice;
                obj_UATSetting.Snap2Price = chartSettings.ReferSnap;
                obj_UATSetting.Style = chartSettings.Reference.Style;
                obj_UATSetting.Thickness = chartSettings.Reference.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATFibFan_Series(ChartSettings chartSettings)
        {
            try
            {
                // This is the same copy as the retracement record, sent as a fib fan record.
                UATGraphsettingFibFanSeries obj_UATSetting = new UATGraphsettingFibFanSeries();
                obj_UATSetting.RetacementFibSeries = chartSettings.ReferSeriesWithSelectedSeries;
                obj_UATSetting.ShowPercent = chartSettings.ReferShowPercentage;
                obj_UATSetting.ShowPrice = chartSettings.ReferShowPrice;
                obj_UATSetting.Snap2Price = chartSettings.ReferSnap;
                obj_UATSetting.Style = chartSettings.Reference.Style;
                obj_UATSetting.Thickness = chartSettings.Reference.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATFibonacci_Ext(ChartSettings chartSettings)
        {
            try
            {
                // This is the same copy as the retracement record, sent as a Fibonacci extension
                // record.
                UATGraphsettingFibonacciExtenstion obj_UATSetting = new UATGraphsettingFibonacciExtenstion();
                obj_UATSetting.RetacementFibSeries = chartSettings.ReferSeriesWithSelectedSeries;
                obj_UATSetting.ShowPercent = chartSettings.ReferShowPercentage;
                obj_UATSetting.ShowPrice = chartSettings.ReferShowPrice;
                obj_UATSetting.Snap2Price = chartSettings.ReferSnap;
                obj_UATSetting.Style = chartSettings.Reference.Style;
                obj_UATSetting.Thickness = chartSettings.Reference.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATVerticalLine(ChartSettings chartSettings)
        {
            try
            {
                // Style and thickness come from chartSettings.verticalSetting. The replication
                // settings and show name flag come from chartSettings itself.
                UATGraphsettingVerticalLine obj_UATSetting = new UATGraphsettingVerticalLine();
                obj_UATSetting.Style = chartSettings.verticalSetting.Style;
                obj_UATSetting.Thickness = chartSettings.verticalSetting.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATHorizontalLine(ChartSettings chartSettings)
        {
            try
            {
                UATGraphsettingHorizontalLine obj_UATSetting = new UATGraphsettingHorizontalLine();
                obj_UATSetting.Style = chartSettings.PriceLine;
                // Thickness comes from chartSettings.horizontalSetting. The replication settings
                // and show name flag below are read from chartSettings directly.
                obj_UATSetting.Thickness = chartSettings.horizontalSetting.Thickness;
                obj_UATSetting.IsToolReplicate = chartSettings.IsToolReplicate;
                obj_UATSetting.SpecificIntervalsReplication = chartSettings.SpecificIntervalsReplication;
                obj_UATSetting.ToolReplicationType = chartSettings.ToolReplicationType;
                obj_UATSetting.ShowName = chartSettings.ShowName;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }

        /// <summary>
        /// UAT
        /// </summary>
        /// <param name="chartSettings"></param>
        public void UATGeneralSetting(ChartSettings chartSettings)
        {
            try
            {
                // The general record copies the top and bottom values, chart type, linking mode,
                // pre-open and post-close display and merge flags, data window, volume and bid
                // panels, market hour adjustment, tick count, tool menu flag and default template
                // flag.
                UATGraphSettingGeneral obj_UATSetting = new UATGraphSettingGeneral();
                obj_UATSetting.TopValue = chartSettings.TopValue;
                obj_UATSetting.BottomValue = chartSettings.BottomValue;
                obj_UATSetting.ChartType = chartSettings.ChartType;
                obj_UATSetting.LinkingBy = chartSettings.LinkingBy;
                obj_UATSetting.ShowPostCloseData = chartSettings.ShowPostCloseData;
                obj_UATSetting.ShowPreOpenData = chartSettings.ShowPreOpenData;
                obj_UATSetting.ShowDataWindow = chartSettings.ShowDataWindow;
                obj_UATSetting.ShowVolumePanel = chartSettings.ShowVolumePanel;
                obj_UATSetting.AdjustMktHours = chartSettings.AdjustMktHours;
                obj_UATSetting.PreOpenMerge = chartSettings.PreOpenMerge;
                obj_UATSetting.PostCloseMerge = chartSettings.PostCloseMerge;
                obj_UATSetting.NoOfTicks = chartSettings.NoOfTicks;
                obj_UATSetting.ShowToolMenu = chartSettings.ShowToolMenu;
                obj_UATSetting.ShowBidPanel = chartSettings.ShowBidPanel;
                obj_UATSetting.IsDefaultTemplate = chartSettings.IsDefaultTemplate;
                obj_UATSetting.SettingType = "Graph";
                UATActivityLog.UATActivity(obj_UATSetting);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.UpdateLog(this, exception.ToString());
            }
        }
    }
}
