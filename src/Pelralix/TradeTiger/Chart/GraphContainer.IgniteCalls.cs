/*
 * Adds to the chart container the dialogs, tool-list edits, event forwarding and file storage used
 * for ignite calls and odd-enhancer data. ShowInterval and LaunchFormatIndicatorWindow prepare UI
 * state from global chart settings before opening a window or calling a handler. ApplyTRRemoval
 * and GetIgniteCallToolLists rebuild the shared lstTools list, and GetIgniteCallToolLists also
 * turns one IgniteCall into line tools plus matching trade alerts. The Raise methods wrap their
 * arguments and invoke the matching delegate when one is attached. Set writes odd-enhancer text to
 * a file named from the graph key, and DeSerializeOddEnhancerData reads it back with the same name
 * rule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ignite;
using Color = System.Drawing.Color;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Font = System.Drawing.Font;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;
using Label = System.Windows.Forms.Label;
using MessageBox = System.Windows.Forms.MessageBox;
using System.IO;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Opens the interval picker as a modal dialog after colouring it from the global indicator
        /// settings; any failure is logged rather than thrown.
        /// </summary>
        public void ShowInterval()
        {
            try
            {
                // The dialog receives this container, so it can act on this chart while it is
                // open.
                IntervalSeletion oIntervalSeletion = new IntervalSeletion(this);
                // panel1 is coloured first because every button below copies panel1.BackColor;
                // Color.FromArgb(int) reads the setting as a packed 32-bit ARGB value.
                oIntervalSeletion.panel1.BackColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.BackGroundColor);
                oIntervalSeletion.panel1.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                // The form itself takes the same foreground as panel1, so any text drawn outside
                // the panels matches.
                oIntervalSeletion.ForeColor = oIntervalSeletion.panel1.ForeColor;
                // Each button and panel2 gets the shared interval-selection foreground colour, so
                // text looks the same across the dialog.
                oIntervalSeletion.panel2.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.cmdSixty.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.cmdThirty.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.cmdFifteen.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.cmdTen.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.cmdFive.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.cmdThree.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.cmdOne.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.cmdZero.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnQuarterly.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnMonthly.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnWeekly.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnDaily.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btn5day.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btn1D.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnYearly.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnHalfYearly.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btn30Day.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnPlot.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnUD.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btn90Day.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                oIntervalSeletion.btnOk.ForeColor = Color.FromArgb(Pelralix.TradeTiger.Global.GlobalChartSettings.IndicatorSettings.IntervalSelectionControlForeColor);
                // Button backgrounds copy panel1 so the buttons blend into the panel; this only
                // works after panel1.BackColor has been set above.
                oIntervalSeletion.cmdSixty.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.cmdThirty.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.cmdFifteen.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.cmdTen.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.cmdFive.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.cmdThree.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.cmdOne.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.cmdZero.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnQuarterly.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnMonthly.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnWeekly.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnDaily.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btn5day.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btn1D.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnYearly.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnHalfYearly.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btn30Day.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnPlot.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnUD.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btn90Day.BackColor = oIntervalSeletion.panel1.BackColor;
                oIntervalSeletion.btnOk.BackColor = oIntervalSeletion.panel1.BackColor;
                // ShowDialog blocks until the user closes the picker.
                DialogResult oDialogResult = oIntervalSeletion.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here to release its window handle and controls.
                oIntervalSeletion.Dispose();
            }
            catch (Exception ex)
            {
                // Message, stack trace and separators are joined into one log entry, and the
                // exception stops here.
                GeneralLogging.Fn_LogGeneralExceptionMessage("Error in ShowInterval()" + GeneralSeparators.Separate_ErrorMessageWith + ex.Message + GeneralSeparators.Separator_TTMessageBoxBetweenErrorType + ex.StackTrace, GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Copies a trend line's display and replication settings into the global chart settings
        /// and then invokes aww so a format window can read them; with a null argument it falls
        /// back to SelectedTool.
        /// </summary>
        public void LaunchFormatIndicatorWindow(TTTrendLineNew oTTTrendLine)
        {
            try
            {
                // Nothing is done when no graph is active.
                if (Pelralix.TradeTiger.Global.GraphProperties.ActiveGraph == null) { return; }
                // The fallback cast throws InvalidCastException when SelectedTool is not a
                // TTTrendLineNew, and the catch below logs it.
                if (oTTTrendLine == null) { oTTTrendLine = (TTTrendLineNew)SelectedTool; }

                //**************Updating Indicator Preferences****************//
                Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectColor = oTTTrendLine.DisplayColor;
                // Extension, snapping, dash style, thickness and replication type are stored
                // globally so the window edits the selected line's current values, not defaults.
                Pelralix.TradeTiger.Global.GlobalChartSettings.IsTLineLeftExtended = oTTTrendLine.IsLeftExtended;
                Pelralix.TradeTiger.Global.GlobalChartSettings.IsTLineRightExtended = oTTTrendLine.IsRightExtended;
                Pelralix.TradeTiger.Global.GlobalChartSettings.IsTLineSnapToPrice = oTTTrendLine.IsTLineSnapped;
                Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectDashStyle = oTTTrendLine.DisplayDashStyle;
                Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectThickness = oTTTrendLine.DisplayThickness;
                Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectToolReplicationType =
                    oTTTrendLine.ToolReplicationType;
                // When no interval list exists yet, one is created holding the interval the line
                // was drawn on.
                if (Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectLstToolReplicationIntervals == null)
                {
                    Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectLstToolReplicationIntervals = new List<Interval>();
                    Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectLstToolReplicationIntervals.Add(oTTTrendLine.ToolDrawingInterval);
                }

                // ToList gives the global settings their own copy, so changes made through the
                // window do not change the tool's list until they are applied.
                Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectLstToolReplicationIntervals = oTTTrendLine.lstToolReplicationIntervals.ToList();
                Pelralix.TradeTiger.Global.GlobalChartSettings.SelectedObjectDrawnInterval = oTTTrendLine.ToolDrawingInterval;
                // The interval is stored and the handler runs only when aww is attached;
                // SaveOpenInterests runs only on that same path, after the handler returns.
                if (aww != null)
                {
                    Pelralix.TradeTiger.Global.Constants.SelectedToolInterval = SelectedTool.Interval;
                    aww(Pelralix.TradeTiger.Global.Constants.ToolType.TrendLine, oTTTrendLine.Id, oTTTrendLine, this);
                    SaveOpenInterests(oTTTrendLine);
                }
            }
            catch (Exception ex)
            {
                GeneralLogging.Fn_LogGeneralExceptionMessage("Error to Launch selected Indicator Window..." + GeneralSeparators.Separate_ErrorMessageWith + ex.Message + GeneralSeparators.Separator_TTMessageBoxBetweenErrorType + ex.StackTrace, GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Removes one tool, matched by both Exchange and Id, from lstTools, then prunes the list
        /// and clears the current selection.
        /// </summary>
        public void ApplyTRRemoval(ITool tool)
        {
            try
            {
                // A trade-request tool already listed for this graph's ScripCode is left as it is,
                // and the method returns before any list changes.
                if (tool.IsTradeRequest)
                {
                    if (tool.lstToolReplicationIntervals.Contains(GraphKey.ScripCode))
                    {
                        return;
                    }
                }

                // Adds the tool's own interval to its replication list once, with no duplicate.
                if (!tool.lstToolReplicationIntervals.Contains(tool.Interval))
                {
                    tool.lstToolReplicationIntervals.Add(tool.Interval);
                }

                // The cast throws InvalidCastException when Tag is not a boxed Mode value, and
                // that is logged by the catch below.
                if ((WinFormChartConstant.Mode)this.Tag == WinFormChartConstant.Mode.MyAnalysis)
                {
                    // In MyAnalysis mode lstTools is rebuilt from oToolHolder, not from itself. A
                    // tool is kept unless both its Exchange and its Id match; for example Exchange
                    // "NSE" with Id 7 drops only NSE/7, not BSE/7.
                    this.lstTools = this.oToolHolder.Where(x => !string.Equals(x.Exchange, tool.Exchange) || x.Id != tool.Id).ToList();
                    // After the rebuild the ignite-call tool lists are gathered again.
                    GetIgniteCallToolLists();
                }
                else
                {
                    // In any other mode the current lstTools is filtered with the same
                    // Exchange-and-Id rule.
                    lstTools = this.lstTools.Where(x => !string.Equals(x.Exchange, tool.Exchange) || x.Id != tool.Id).ToList();
                }

                // Removing items from a List while a foreach runs over it throws
                // InvalidOperationException, so the loop below runs over this copy.
                List<ITool> _lstTools = new List<ITool>();
                foreach (var temp in lstTools)
                {
                    // Store in a list and remove it to avoid change.
                    _lstTools.Add(temp);
                }
                foreach (var temp in _lstTools)
                {
                    // What stays in lstTools is every trade-request tool plus any tool whose
                    // Interval equals this graph's ScripCode; every other tool is removed.
                    if (!temp.IsTradeRequest && !string.Equals(temp.Interval, GraphKey.ScripCode))
                    {
                        lstTools.Remove(temp);
                    }
                }
                // Clears the selection so nothing still points at the removed tool.
                RemoveSelectionFromSelectedTool(eSelectToolSelection.NotSelected);
            }
            catch (Exception ex)
            {
                GeneralLogging.Fn_LogGeneralExceptionMessage("Error in ApplyTRRemoval()" + GeneralSeparators.Separate_ErrorMessageWith + ex.Message + GeneralSeparators.Separator_TTMessageBoxBetweenErrorType + ex.StackTrace, GeneralEvents.Reference);
            }
        }

        /// <summary>
        /// Change period of the graph selected based on graph link key (Interval selected)
        /// </summary>
        /// <param name="key">IntervalEnd1</param>
        /// <param name="graphKey">Graph Identification</param>
        /// <param name="isIntervalSelection">1 Minute, 5 days</param>
        public void ChangeGraphLinkPeriod(string key, GraphKey graphKey, bool isIntervalSelection)
        {
            // Only queueing the work item is covered by this catch; errors in the background read
            // are handled inside DeSerializeOddEnhancerData.
            try
            {
                // The odd-enhancer file is read on a thread-pool thread, so the method returns
                // before the read ends.
                ThreadPool.QueueUserWorkItem((status) =>
                {
                    DeSerializeOddEnhancerData();
                }
                                       );
            }
            catch (Exception ex)
            {
                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in GraphContainer.ChangeGraphLinkPeriod." + GeneralSeparators.Separate_ErrorMessageWith + ex.ToString(), GeneralEvents.Reference, this);
            }
        }

        /// <summary>
        /// Sends this graph's scrip, as a single market-watch item, to the atp handler under the
        /// given list name, unless the contract matches an index entry.
        /// </summary>
        public void AddToMwandSaveScripList(Constants.BullBearNames mwName)
        {
            try
            {
                // ato is cleared first so only this graph's item is sent.
                ato.Clear();
                // The match is case-insensitive, since both sides are upper-cased, and it is a
                // substring test: contract "NIFTY" matches chart key "nifty24jan". On a match the
                // user is told to pick an expiry month and nothing is sent.
                if (Pelralix.TradeTiger.Global.MarketData.NCIndexMaster.Any(s => s.ChartKey.ToUpper().Contains(this.GraphKey.Contract.ToUpper())))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult cmr = CustomMessageBox.CustomMessageBox.Show("Select the proper expiry month", "Contract", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                MarketWatchItem oMItem = new MarketWatchItem();
                // The exchange is turned into its caption form before it is stored in the item.
                oMItem.Exchange = GraphContainer.GetImagesCaption(this.GraphKey.Exchange);
                oMItem.ScripCode = this.GraphKey.ScripCode;
                oMItem.ClientCode = this.GraphKey.ClientCode;
                oMItem.InstrumentType = GetInstrumentType(this.GraphKey.Exchange, this.GraphKey.ClientCode);
                // SecurityName holds the enum member's name text, not a scrip name.
                oMItem.SecurityName = ((Constants.TTModules.SignedInClientGraph.ToString()));
                ato.Add(oMItem);
                if (ato.Count > 0)
                {
                    // The list goes out only when atp has a handler attached.
                    if (atp != null)
                        atp(mwName, ato);
                }
            }
            catch (Exception ex)
            {
                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in GraphContainer.AddToMwandSaveScripList" + GeneralSeparators.Separate_ErrorMessageWith + ex.ToString(), GeneralEvents.Reference, this);
            }
        }
        /// <summary>
        /// Packs the call and its transaction code into one Tuple and invokes atq with the access
        /// module; exceptions thrown by the handler are caught and logged here.
        /// </summary>
        public void RaiseGenerateCall(IgniteCall igc, Constants.TradeRequestTranCode transCode, Constants.eAccessModule pType)
        {
            try
            {
                if (atq != null)
                    atq(new Tuple<IgniteCall, Constants.TradeRequestTranCode>(igc, transCode), pType);
            }
            catch (Exception ex)
            {

                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in GraphContainer.RaiseGenerateCall" + GeneralSeparators.Separate_ErrorMessageWith + ex.ToString(), GeneralEvents.Reference, this);
            }
        }
        /// <summary>
        /// Same pattern as RaiseGenerateCall for a hit list, except that atr takes only the tuple
        /// and no module.
        /// </summary>
        public void RaiseGenerateHL(IgniteHitList igc, Constants.TradeRequestTranCode transCode)
        {
            try
            {
                if (atr != null)
                    atr(new Tuple<IgniteHitList, Constants.TradeRequestTranCode>(igc, transCode));
            }
            catch (Exception ex)
            {

                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in GraphContainer.RaiseGenerateHL" + GeneralSeparators.Separate_ErrorMessageWith + ex.ToString(), GeneralEvents.Reference, this);
            }
        }
        /// <summary>
        /// Packs the mentor flag, the odd-enhancer text and the graph key string into a Tuple for
        /// ats, passing the access module beside it.
        /// </summary>
        public void RaiseOddEnhancer(bool IsMentorID, string OddEnhancerData, string GKey, Constants.eAccessModule pType)
        {
            try
            {
                if (ats != null)
                    ats(new Tuple<bool, string, string>(IsMentorID, OddEnhancerData, GKey), pType);
            }
            catch (Exception ex)
            {

                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in GraphContainer.RaiseOddEnhancer" + GeneralSeparators.Separate_ErrorMessageWith + ex.ToString(), GeneralEvents.Reference, this);
            }
        }
        /// <summary>
        /// Passes the exchange, scrip name, ignite id and mode directly to att when it is attached.
        /// </summary>
        public void RaiseOnDetailOpen(string exch, string scripName, int IgniteID, WinFormChartConstant.Mode igmode)
        {
            try
            {
                if (att != null)
                    att(exch, scripName, IgniteID, igmode);
            }
            catch (Exception ex)
            {

                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in GraphContainer.RiseOnDetailOpen" + GeneralSeparators.Separate_ErrorMessageWith + ex.ToString(), GeneralEvents.Reference, this);
            }
        }


        #region GetOddEnancher
        /// <summary>
        /// Writes odd-enhancer text to a file whose name is built from the parsed graph key; errors
        /// are logged, not thrown.
        /// </summary>
        private void Set(string value, string graphKey)
        {
            try
            {
                // The string key is parsed into its parts, so the file name uses the same fields
                // as DeSerializeOddEnhancerData.
                var GrHkey = HelperMethods.GetGraphKeyFromKey(graphKey);
                string[] oddstring = new string[5];

                oddstring[0] = GrHkey.Exchange;
                oddstring[1] = GrHkey.ClientCode;
                oddstring[2] = GrHkey.Mode.ToString();
                // The interval is written as whole seconds, so a 5-minute interval becomes "300".
                oddstring[3] = ((int)GrHkey.IntervalDuration.TotalSeconds).ToString();
                oddstring[4] = GrHkey.Scripcode;
                // The parts are joined with no separator in the order exchange, client code, mode,
                // seconds, scrip. For example "NSE", "C1", "Live", "300", "1234" give
                // "NSEC1Live3001234".
                string fileName = string.Concat(oddstring);
                string folderName = FoldersPath.Reference.ChartSettingDataFolderPath;

                // The settings folder is created when it is missing, so opening the file does not
                // fail on a new install.
                if (Directory.Exists(folderName) == false)
                {
                    DirectoryInfo di = Directory.CreateDirectory(folderName);
                }
                // FileMode.Create replaces any existing file, so each call overwrites the last
                // saved value. The name is the OddEnhacerPath prefix, the key name, then "XML"
                // with no dot.
                using (Stream stream = new FileStream(folderName + "\\" + Constants.OddEnhacerPath + fileName + "XML", System.IO.FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        // The string is written as it is, with no serialization step; StreamWriter
                        // uses UTF-8 by default.
                        writer.Write(value);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception  On Serialize odd enhancer data" + ex.ToString(), GeneralEvents.Reference, this);

            }
        }

        /// <summary>
        /// Reads the saved odd-enhancer text for this graph. It returns an empty string when the
        /// file is missing or the read fails, and null when the outer catch runs.
        /// </summary>
        public string DeSerializeOddEnhancerData()
        {
            try
            {
                string _oddEnhancerStream = string.Empty;
                // Must join the same five fields in the same order as Set, or the file written
                // there is never found here.
                string fileName = this.GraphKey.Exchange + this.GraphKey.ClientCode + this.GraphKey.Mode.ToString() + ((int)this.GraphKey.IntervalDuration.TotalSeconds).ToString() + this.GraphKey.ScripCode;
                string folderName = FoldersPath.Reference.ChartSettingDataFolderPath;
                // Path.Combine inserts the backslash that Set adds by hand, so both build the same
                // path on Windows.
                string filePath = Path.Combine(folderName, Constants.OddEnhacerPath + fileName + "XML");

                if (File.Exists(filePath))
                {
                    // Opening the stream sits outside the inner try, so an open failure, such as a
                    // locked file, reaches the outer catch and returns null.
                    using (Stream stream = new FileStream(filePath, System.IO.FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                // A failure during ReadToEnd is logged by the inner catch and the
                                // method still returns the empty string.
                                _oddEnhancerStream = reader.ReadToEnd();
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralLogging.Fn_LogGeneralExceptionMessage("Exception  On GetDeSerialize data" + ex.ToString(), GeneralEvents.Reference, this);

                        }
                    }
                }
                return _oddEnhancerStream;
            }
            catch (Exception ex)
            {
                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception  On GetDeSerialize data" + ex.ToString(), GeneralEvents.Reference, null);
                return null;
            }
        }
        #endregion

        #region GetToollist
        /// <summary>
        /// Closes the current tools, then adds line tools for an ignite call's enter, exit,
        /// optional target 1 and stop loss, plus its action tools. It then collects matching trade
        /// alerts, marks tools as closed and returns the same lstTools list.
        /// </summary>
        public List<ITool> GetIgniteCallToolLists(IgniteCall igc)
        {
            // This runs outside the try, so an exception from closing tools goes to the caller;
            // with a null igc the list is returned with its tools closed and nothing added.
            ToolHelper.CloseAllTools(lstTools);
            try
            {
                if (igc != null)
                {

                    // Each line tool gets its start date as SQL text and its time of day, and
                    // ToolID.Next derives a number from them and this chart.
                    string startTime = igc.CallDateTime.Date.ToSQLString();
                    string duration = igc.CallDateTime.TimeOfDay.ToString();
                    int toolDuration = ToolID.Next(this, startTime, duration);
                    var sortStr = string.Empty;
                    // The text after the first '#' becomes the sort string: "Buy#Intraday" gives
                    // "Intraday", and text with no '#' leaves it empty.
                    if (igc.CallActionType.Split(new char[] { '#' }).Length > 1)
                        sortStr = igc.CallActionType.Split(new char[] { '#' }).ElementAt(1);
                    string enterPrice = igc.EntryPrice.Contains('-') ? igc.EntryPrice.Split('-')[0] : igc.EntryPrice;
                    // The tool id is a constant prefix plus this graph's ScripCode, so a graph
                    // holds at most one enter line of this id. The same price is passed twice.
                    lstTools.Add(new Target1New(Constants.CallEnterID + GraphKey.ScripCode, Constants.ExchangeTime.Date.ToSQLString(), GraphKey.ScripCode, Constants.CallEnterID + GraphKey.ScripCode, false, true,
                        Convert.ToDouble(enterPrice),
                        toolDuration,
                           Convert.ToDouble(enterPrice),

                        Constants.IgniterScipID, startTime, duration, true, Constants.ToolType.EnterToolId,
                        GlobalChartSettings.IgniteToolSettings.EnterColor, GlobalChartSettings.IgniteToolSettings.EnterThickness, GlobalChartSettings.IgniteToolSettings.EnterDashStyle, sortStr));

                    startTime = igc.ExitDateTime.Date.ToSQLString();
                    duration = igc.ExitDateTime.TimeOfDay.ToString();
                    toolDuration = ToolID.Next(this, startTime, duration);
                    // The exit line uses ExitPrice and the target colour, thickness and dash
                    // settings, with an empty sort string.
                    lstTools.Add(new Target1New(Constants.CallExitID + GraphKey.ScripCode, Constants.ExchangeTime.Date.ToSQLString(), GraphKey.ScripCode,
                        Constants.CallExitID + GraphKey.ScripCode, false, true, igc.ExitPrice, toolDuration,
                          igc.ExitPrice,
                        Constants.IgniterScipID, startTime,
                        duration, true, Constants.ToolType.ExitToolId,
                        GlobalChartSettings.IgniteToolSettings.TargetColor, GlobalChartSettings.IgniteToolSettings.TargetThickness, GlobalChartSettings.IgniteToolSettings.TargetDashStyle, ""));

                    // A target 1 line is added only when a target 1 time exists.
                    if (igc.Target1DateTime.HasValue)
                    {
                        startTime = igc.Target1DateTime.Value.Date.ToSQLString();
                        duration = igc.Target1DateTime.Value.TimeOfDay.ToString();
                        toolDuration = ToolID.Next(this, startTime, duration);
                        lstTools.Add(new Target1New(Constants.CallTarget1ID + GraphKey.ScripCode, Constants.ExchangeTime.Date.ToSQLString(), GraphKey.ScripCode, Constants.CallTarget1ID + GraphKey.ScripCode, false, true,
                            igc.Target1Price,
                            toolDuration,
                                 igc.Target1Price,
                            Constants.IgniterScipID, startTime, duration, true, Constants.ToolType.Target1ToolId,
                            GlobalChartSettings.IgniteToolSettings.TargetColor, GlobalChartSettings.IgniteToolSettings.TargetThickness, GlobalChartSettings.IgniteToolSettings.TargetDashStyle, ""));
                    }

                    startTime = igc.SLDateTime.Date.ToSQLString();
                    duration = igc.SLDateTime.TimeOfDay.ToString();
                    toolDuration = ToolID.Next(this, startTime, duration);
                    // The stop-loss line is always added and uses its own colour, thickness and
                    // dash style.
                    lstTools.Add(new Target1New(Constants.CallStopLossID + GraphKey.ScripCode, Constants.ExchangeTime.Date.ToSQLString(), GraphKey.ScripCode, Constants.CallStopLossID + GraphKey.ScripCode, false, true,
                        igc.StopLoss,
                        toolDuration,
                             igc.StopLoss,
                        Constants.IgniterScipID, startTime, duration, true, Constants.ToolType.StopLossToolId,
                        GlobalChartSettings.IgniteToolSettings.StopLossColor, GlobalChartSettings.IgniteToolSettings.StopLossThickness, GlobalChartSettings.IgniteToolSettings.StopLossDashStyle, ""));

                    // Each call action goes through GetITool, and only results that are not null
                    // are added.
                    for (int intTemp = 0; intTemp < igc.CallActions.Count; intTemp++)
                    {
                        ITool temp;
                        if ((temp = GetITool(igc.CallActions[intTemp])) != null)
                            lstTools.Add(temp);
                    }
                    List<ITradeAlertNew> oTradeAlert = new List<ITradeAlertNew>();
                    try
                    {
                        // Alerts are collected only when LatestToolHolder.liTool exists. A foreach
                        // with an explicit type casts each item, so an item that is not
                        // ITradeAlertNew throws, and the catch below logs it.
                        if (LatestToolHolder.liTool != null)
                        {
                            foreach (ITradeAlertNew temp in LatestToolHolder.liTool)
                            {
                                foreach (var alertList in temp.AlertHistory)
                                {
                                    // History entries without an AlertId are skipped, since the
                                    // key is parsed from it.
                                    if (alertList.AlertId != null)
                                    {
                                        GraphKey gKey = HelperMethods.GetGraphKeyFromKey(alertList.AlertId);
                                        if (!temp.IsTradeRequest)
                                        {
                                            // A plain alert matches on client code, on its
                                            // Interval being the key's ScripCode, and on Tag text
                                            // being the entry's Mode. The break stops after the
                                            // first match, so it is added once.
                                            if (this.GraphKey.ClientCode == gKey.ClientCode && temp.Interval == gKey.ScripCode &&
                                                this.Tag.ToString() == alertList.Mode)
                                            {
                                                oTradeAlert.Add(temp);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // A trade-request alert matches on client code, on its
                                            // replication list holding this graph's ScripCode, and
                                            // on Mode. With no break, it is added once for each
                                            // history entry that matches.
                                            if (this.GraphKey.ClientCode == gKey.ClientCode)
                                            {
                                                if (temp.lstToolReplicationIntervals.Contains(this.GraphKey.ScripCode))
                                                {
                                                    if (this.Tag.ToString() == alertList.Mode)
                                                    {
                                                        oTradeAlert.Add(temp);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        // Errors while collecting alerts are caught here, so the tools added above
                        // are still passed to MarkAsClosed.
                        GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in ToolManager RestoreLatestNavigatedTool" + GeneralSeparators.Separate_ErrorMessageWith + ex.Message + GeneralSeparators.Separator_TTMessageBoxBetweenErrorType + ex.ToString(), GeneralEvents.Reference, this);
                    }
                    catch (Exception ex)
                    {
                        GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in ToolManager RestoreLatestNavigatedTool" + GeneralSeparators.Separate_ErrorMessageWith + ex.Message + GeneralSeparators.Separator_TTMessageBoxBetweenErrorType + ex.ToString(), GeneralEvents.Reference, this);
                    }

                    // The lines and the collected alerts go to MarkAsClosed together with this
                    // chart.
                    ToolHelper.MarkAsClosed(this, lstTools, oTradeAlert);
                }
            }
            catch (Exception ex)
            {
                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception in GraphContainer.GetIgniteCallToolLists" + GeneralSeparators.Separate_ErrorMessageWith + ex.ToString(), GeneralEvents.Reference, this);
            }
            // Returns the lstTools field itself, so the caller and this container share one list.
            return lstTools;
        }

        #endregion
        /// <summary>
        /// Public entry point that saves odd-enhancer text for the given graph key through Set.
        /// </summary>
        public void GetOddEnhancerFOrSerialization(string value, string graphKey)
        {
            try
            {
                Set(value, graphKey);
            }
            catch (Exception ex)
            {

                GeneralLogging.Fn_LogGeneralExceptionMessage("Exception on Thread of SetOddEnhancer data" + ex.ToString(), GeneralEvents.Reference, this);
            }
        }
    }
}
