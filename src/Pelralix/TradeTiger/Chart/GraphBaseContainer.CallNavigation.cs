/*
 * Rebuilds the chart-book navigation strip of this GraphBaseContainer for the parent
 * GraphContainer's chart mode and, when asked, loads the chart for the selected page or call.
 * CallNavigation branches on ChartMode. The StockInvestor and MyAnalysis paths page through
 * ChartPage lists by CurrentGraphKeyIndex. The Ignite and XLT call paths build a GraphKey from the
 * selected call record and get their page list from CurrentCallLabel. The TradeHunter modes only
 * close the chart book. Each paging path makes sure a ChartBookControl exists and belongs to this
 * container, fills its current, previous and next labels, then reparents, refreshes and shows it;
 * every exception is caught and logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// FromChartBook decides whether the selected entry is also pushed into the container's
        /// GraphKey and reloaded; when false, only the navigation labels are rebuilt. A non-null
        /// source can skip the final UpdateChartBook step in several branches, and
        /// fromCurrentChartBookName is not read in this method.
        /// </summary>
        public void CallNavigation(bool FromChartBook = true, string source = null, bool fromCurrentChartBookName = false)
        {
            // Everything runs inside one try, so a failure part-way leaves in place any key, tool
            // or label changes already made before the throw.
            try
            {
                // The parent must be a GraphContainer; any other parent makes this cast throw, and
                // the general catch below logs it.
                anz = (GraphContainer)this.Parent;

                // The chart book is attached to this container before the mode switch, so the
                // HiddenLbl checks in each branch read it from here.
                ControllerCs.SetParent(ChartBookControl, this);

                switch (anz.ChartMode)
                {
                    // StockInvestor pages come from lstStockInvestorChartPage, which is copied
                    // into lstChartPage further down before the labels are built.
                    case WinFormChartConstant.Mode.StockInvestor:

                        if (FromChartBook)
                        {

                            #region Set ChartBook
                            // CurrentGraphKeyIndex must already be a valid index into
                            // lstStockInvestorChartPage here, because the clamp against the page
                            // count runs only after these reads.
                            anz.RemovalDateTime = 0;
                            anz.GraphKey.instrument =
                                anz.lstStockInvestorChartPage[this.CurrentGraphKeyIndex].GraphKey.instrument;
                            anz.GraphKey.ScripID =
                                Convert.ToString(anz.lstStockInvestorChartPage[this.CurrentGraphKeyIndex].GraphKey.ScripID);
                            anz.GraphKey.TimeFrameString =
                                anz.lstStockInvestorChartPage[this.CurrentGraphKeyIndex].GraphKey.TimeFrameString;
                            anz.GraphKey.Level =
                                anz.lstStockInvestorChartPage[this.CurrentGraphKeyIndex].GraphKey.Level;
                            // Zero start and end dates are written after the page's key fields are
                            // copied, so the load below is not tied to any stored date range.
                            anz.GraphKey.StartDateIST = 0;
                            anz.GraphKey.EndDateIST = 0;

                            // The enum name is compared as text, so a caller passing
                            // "StockInvestor" as source keeps the container's Refresh flag as it
                            // was; a null or any other source forces a refresh.
                            if (source == null || source != WinFormChartConstant.Mode.StockInvestor.ToString())
                            {
                                anz.Refresh = true;
                            }

                            // The historical data for the newly copied key is loaded before chart
                            // colours and tools are reset, so SetChartColor works on the chart
                            // that was just loaded.
                            ControllerCs.SearchFromDatabaseAndAddtoListToViewHistoricalData(this, anz, anz.GraphKey.Level, false);

                            anz.SetChartColor();

                            aoj.Text = "&ChartBook >> To Current Label";
                            // The first LetterNew whose ToolName is the XColor tool is copied
                            // field by field into a new object, because the list that holds the
                            // original is cleared two steps later.
                            LetterNew XColor = null;
                            foreach (var tool in anz.lstTools.OfType<LetterNew>())
                            {
                                if (tool.ToolName == WinFormChartConstant.ChartToolsString.XColor)
                                {
                                    XColor = new LetterNew
                                    {
                                        ToolName = tool.ToolName,
                                        LineColorFall = tool.LineColorFall,
                                        LineColorRise = tool.LineColorRise,
                                        RemovalDateTime = tool.RemovalDateTime,
                                        RemoveDate = tool.RemoveDate,
                                        RemoveScripID = tool.RemoveScripID,
                                        RemovalExpiry = tool.RemovalExpiry,
                                        GraphArea = tool.GraphArea,
                                        LineColor = tool.LineColor,
                                        LineDash = tool.LineDash,
                                        LineThickness = tool.LineThickness
                                    };
                                    break;
                                }
                            }
                            // lstTools is cleared and the tool holder told to drop all tools on
                            // this container, so drawings from the previous instrument do not
                            // carry over.
                            anz.lstTools.Clear();
                            anz.oToolHolder.RemoveAllTools(anz);
                            // The saved XColor copy is put back only when no tool with a non-null
                            // ToolName is left in lstTools after the removal; if no XColor tool
                            // existed, nothing is added.
                            if (anz.lstTools.Count(P => P.ToolName != null) == 0)
                            {
                                if (XColor != null)
                                {
                                    anz.lstTools.Add(XColor);
                                }
                            }
                            // In the Silver edition, play and pause are turned off for every mode
                            // except MyAnalysis.
                            if ((ControllerCs.GetEdition(Register.TTLicenseKeyString) == (LicenseMode.LicenseSilver)))
                            {
                                if (anz.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                                {
                                    tsPlay.Enabled = false;
                                    tsPause.Enabled = false;
                                }
                            }

                            #endregion
                        }

                        // lstChartPage is replaced by a new list holding the StockInvestor pages,
                        // so later edits to lstChartPage do not change lstStockInvestorChartPage.
                        anz.lstChartPage.Clear();
                        anz.lstChartPage = new List<ChartPage>(anz.lstStockInvestorChartPage);
                        // An index at or past the end wraps to 0; for example with 3 pages an
                        // index of 3 becomes 0.
                        if (CurrentGraphKeyIndex >= anz.lstChartPage.Count()) CurrentGraphKeyIndex = 0;

                        // When HiddenLbl holds a value whose object name differs from aoj's, the
                        // current chart book is treated as belonging elsewhere and is replaced.
                        if (ControllerCs.TryToConvertObjectToString(ChartBookControl.HiddenLbl) != null)
                        {

                            if (ControllerCs.ConvertToString(ControllerCs.GetObjectName(ChartBookControl.HiddenLbl)) != ControllerCs.ConvertToString(ControllerCs.GetObjectName(aoj)))
                            {
                                if (ControllerCs.IsNotNull(ChartBookControl))
                                {
                                    // Replacing the chart book closes the old one, resets the page
                                    // index to 0 and builds a new one parented to the docking
                                    // ToolWindow that holds the container.
                                    ControllerCs.Close(ChartBookControl);
                                    CurrentGraphKeyIndex = 0;
                                    ChartBookControl = ControllerCs.GetChartBook();
                                    ControllerCs.SetParent(ChartBookControl, (ActiproSoftware.Windows.Controls.Docking.ToolWindow)ControllerCs.GetParent(anz));
                                    if (ControllerCs.IsNotNull(cbw))
                                    {
                                        // cbw is closed and cleared through SetChartBookWindown so
                                        // it is not left pointing at the old chart book.
                                        ControllerCs.Close(cbw);
                                        ControllerCs.SetChartBookWindown(this, null, null);
                                    }
                                }
                            }
                        }

                        // When no chart book exists at all, a new one is built and parented the
                        // same way, without touching the index.
                        if (ControllerCs.IsNotNull(ChartBookControl) == false)
                        {
                            ChartBookControl = ControllerCs.GetChartBook();
                            ControllerCs.SetParent(ChartBookControl, (ActiproSoftware.Windows.Controls.Docking.ToolWindow)ControllerCs.GetParent(anz));
                        }

                        // lstChartPage must not be empty here: indexing an empty List throws
                        // ArgumentOutOfRangeException, which the catch below logs, and no labels
                        // are shown.
                        ControllerCs.SetText(ChartBookControl.labelText, anz.lstChartPage[CurrentGraphKeyIndex]);
                        ControllerCs.SetToolTip(ChartBookControl.labelText, ControllerCs.GetInputInstructionToShow(anz.lstChartPage[CurrentGraphKeyIndex]));

                        #region Set previous label
                        // With 3 pages and index 0 the previous label is blanked, disabled and its
                        // icon hidden, while the next label shows page 1.
                        if (CurrentGraphKeyIndex == 0)
                        {
                            ControllerCs.SetText(ChartBookControl.prevLabelText, "");
                            ControllerCs.SetToolTip(ChartBookControl.prevLabelText, string.Empty);
                            ControllerCs.SetEnabled(ChartBookControl.prevLabelText, false);
                            ControllerCs.SetVisible(ChartBookControl.prevIcon, false);
                        }

                        // With 3 pages and index 2 the previous label shows page 1, its tooltip
                        // comes from GetInputInstructionToShow, and the previous icon is shown.
                        if (CurrentGraphKeyIndex > 0)
                        {
                            ControllerCs.SetText(ChartBookControl.prevLabelText, anz.lstChartPage[CurrentGraphKeyIndex - 1]);
                            ControllerCs.SetToolTip(ChartBookControl.prevLabelText, ControllerCs.GetInputInstructionToShow(anz.lstChartPage[CurrentGraphKeyIndex - 1]));
                            ControllerCs.SetEnabled(ChartBookControl.prevLabelText, true);
                            ControllerCs.SetVisible(ChartBookControl.prevIcon, true);
                        }
                        #endregion

                        #region Set Next label
                        // Only the last page blanks the next label; with a single page both
                        // previous and next are blanked, because index 0 is also Count minus 1.
                        if ((CurrentGraphKeyIndex == (anz.lstChartPage.Count() - 1)))
                        {
                            ControllerCs.SetText(ChartBookControl.nextLabelText, "");
                            ControllerCs.SetToolTip(ChartBookControl.nextLabelText, string.Empty);
                            ControllerCs.SetEnabled(ChartBookControl.nextLabelText, false);
                            ControllerCs.SetVisible(ChartBookControl.nextIcon, false);
                        }
                        // For any other index the next label shows the following page; the two
                        // checks exclude each other, so only one of them runs.
                        if (CurrentGraphKeyIndex != (anz.lstChartPage.Count() - 1))
                        {
                            ControllerCs.SetText(ChartBookControl.nextLabelText, anz.lstChartPage[CurrentGraphKeyIndex + 1]);
                            ControllerCs.SetToolTip(ChartBookControl.nextLabelText, ControllerCs.GetInputInstructionToShow(anz.lstChartPage[CurrentGraphKeyIndex + 1]));
                            ControllerCs.SetEnabled(ChartBookControl.nextLabelText, true);
                            ControllerCs.SetVisible(ChartBookControl.nextIcon, true);
                        }
                        #endregion
                        // After building the labels the chart book is moved from the ToolWindow
                        // back onto this container and shown, and this container is brought to the
                        // top.
                        ControllerCs.SetParent(ChartBookControl, this);
                        ControllerCs.Refresh(ChartBookControl);
                        ControllerCs.Show(ChartBookControl);
                        ControllerCs.BringToTop(this);
                        // When a source is given and the container's mode equals the one GetMode
                        // reports, the branch ends here and skips the UpdateChartBook step.
                        if (source != null)
                        {
                            if (anz.ChartMode == ControllerCs.GetMode(anz))
                            {
                                break;
                            }
                        }

                        if (ControllerCs.IsNull(ChartBookControl))
                        {
                            ControllerCs.UpdateChartBook(ChartBookControl);
                        }
                        break;
                    // The two Ignite modes and XLTCalls share one path, driven by the call records
                    // in lstTempCalls and the index CurrentIgCallNavigationIndex.
                    case WinFormChartConstant.Mode.IgniteCalls:
                    case WinFormChartConstant.Mode.IgniteLevels:
                    case WinFormChartConstant.Mode.XLTCalls:
                        // With no call records nothing in this case runs: no labels change and the
                        // chart book stays as it is.
                        if (ControllerCs.Count(lstTempCalls) > 0)
                        {
                            // XLTCalls keeps the container's RemovalDateTime, while both Ignite
                            // modes reset it to 0.
                            if (anz.ChartMode != WinFormChartConstant.Mode.XLTCalls)
                            {
                                anz.RemovalDateTime = 0;
                            }


                            if (FromChartBook)
                            {
                                #region "Set Chart Book"
                                // A fresh GraphKey is filled from the selected call: instrument
                                // from instrumentIndex applied to EXPIRY, ScripID from SCRIP_CODE,
                                // and Level and TimeFrameString from GetGraphLevel on the candle
                                // interval and start date.
                                GraphKey TempGraphKey = ControllerCs.GetGraphKey();

                                // CurrentIgCallNavigationIndex must be valid for lstTempCalls
                                // here; the clamp further down checks it only against the page
                                // list returned by CurrentCallLabel.
                                TempGraphKey.instrument = Convert.ToString(ControllerCs.instrumentIndex(lstTempCalls[CurrentIgCallNavigationIndex].EXPIRY));
                                int scrip;
                                scrip = lstTempCalls[CurrentIgCallNavigationIndex].SCRIP_CODE;
                                TempGraphKey.ScripID = scrip.ToString();
                                Tuple<Constants.GraphDataType, string> graphLevel = GetGraphLevel(
                                    lstTempCalls[CurrentIgCallNavigationIndex].CANDLE_INTERVAL, lstTempCalls[CurrentIgCallNavigationIndex].STARTDATE_IST);
                                TempGraphKey.Level = graphLevel.Item1;
                                TempGraphKey.TimeFrameString = graphLevel.Item2;
                                int scripDate = 0;
                                // Only an interval that is not a DailyIntervals name and contains
                                // a 'D' sets currentDaysScrip, using the text from its last 'D'
                                // onward; any other interval leaves it at 0.
                                if (!Enum.IsDefined(typeof(Constants.DailyIntervals), lstTempCalls[CurrentIgCallNavigationIndex].CANDLE_INTERVAL))
                                {
                                    if (lstTempCalls[CurrentIgCallNavigationIndex].CANDLE_INTERVAL.Contains('D'))
                                    {
                                        scripDate = Convert.ToInt32(lstTempCalls[CurrentIgCallNavigationIndex].CANDLE_INTERVAL.Substring(
                                            lstTempCalls[CurrentIgCallNavigationIndex].CANDLE_INTERVAL.LastIndexOf('D')));  //fetch day
                                    }

                                }
                                TempGraphKey.currentDaysScrip = scripDate;

                                // The key is handed over first, then the tools are reset for the
                                // container, then this control is initialized, in that order.
                                ControllerCs.SetChartBookData(anz, TempGraphKey);
                                ControllerCs.SetInitializeTools(anz);
                                ControllerCs.Initialize(this);
                                #endregion
                            }

                            int totalInstance = 0;
                            // CurrentCallLabel builds the list of pages for the calls and takes
                            // _IgCallIndex and totalInstance by reference, so it can change both.
                            List<ChartPage> newinstruments = CurrentCallLabel(anz, ref _IgCallIndex, ref totalInstance);
                            // An index at or past the end of the returned pages wraps to 0.
                            if (CurrentIgCallNavigationIndex >= ControllerCs.Count(newinstruments))
                            {
                                CurrentIgCallNavigationIndex = 0;
                            }

                            if (ControllerCs.TryToConvertObjectToString(ChartBookControl.HiddenLbl) != null)
                            {

                                if (ControllerCs.ConvertToString(ControllerCs.GetObjectName(ChartBookControl.HiddenLbl)) != ControllerCs.ConvertToString(ControllerCs.GetObjectName(aoj)))
                                {
                                    if (ControllerCs.IsNotNull(ChartBookControl))
                                    {
                                        // As in the StockInvestor path, a chart book that fails
                                        // the HiddenLbl check is closed and rebuilt, and here the
                                        // call index is reset to 0.
                                        ControllerCs.Close(ChartBookControl);
                                        CurrentIgCallNavigationIndex = 0;
                                        ChartBookControl = ControllerCs.GetChartBook();
                                        ControllerCs.SetParent(ChartBookControl, (ActiproSoftware.Windows.Controls.Docking.ToolWindow)ControllerCs.GetParent(anz));
                                        if (ControllerCs.IsNotNull(cbw))
                                        {
                                            ControllerCs.Close(cbw);
                                            ControllerCs.SetChartBookWindown(this, null, null);
                                        }
                                    }
                                }
                            }

                            if (ControllerCs.IsNotNull(ChartBookControl) == false)
                            {
                                ChartBookControl = ControllerCs.GetChartBook();
                                ControllerCs.SetParent(ChartBookControl, (ActiproSoftware.Windows.Controls.Docking.ToolWindow)ControllerCs.GetParent(anz));
                            }

                            // A negative index is moved to 0 only when pages exist; with no pages
                            // it stays negative and the label step below throws into the catch
                            // blocks.
                            if (CurrentIgCallNavigationIndex < 0)
                            {
                                if (ControllerCs.Count(newinstruments) > 0)
                                {
                                    CurrentIgCallNavigationIndex = 0;
                                }
                            }

                            // Labels come from the pages returned by CurrentCallLabel, not from
                            // lstChartPage.
                            ControllerCs.SetText(ChartBookControl.labelText, newinstruments[CurrentIgCallNavigationIndex]);
                            ControllerCs.SetToolTip(ChartBookControl.labelText, ControllerCs.GetInputInstructionToShow(newinstruments[CurrentIgCallNavigationIndex]));

                            // At index 0 the previous label is blanked, disabled and its icon
                            // hidden.
                            if ((CurrentIgCallNavigationIndex == 0))
                            {
                                ControllerCs.SetText(ChartBookControl.prevLabelText, "");
                                ControllerCs.SetToolTip(ChartBookControl.prevLabelText, string.Empty);
                                ControllerCs.SetEnabled(ChartBookControl.prevLabelText, false);
                                ControllerCs.SetVisible(ChartBookControl.prevIcon, false);
                            }

                            if ((CurrentIgCallNavigationIndex > 0))
                            {
                                ControllerCs.SetText(ChartBookControl.prevLabelText, newinstruments[CurrentIgCallNavigationIndex - 1]);
                                ControllerCs.SetToolTip(ChartBookControl.prevLabelText, ControllerCs.GetInputInstructionToShow(newinstruments[CurrentIgCallNavigationIndex - 1]));
                                ControllerCs.SetEnabled(ChartBookControl.prevLabelText, true);
                                ControllerCs.SetVisible(ChartBookControl.prevIcon, true);
                            }

                            // The next label is blanked when the index is the last page or equal
                            // to the page count, and here its tooltip is _IgCallNextToolString
                            // rather than empty.
                            if ((CurrentIgCallNavigationIndex == (ControllerCs.Count(newinstruments) - 1)) || (CurrentIgCallNavigationIndex == (ControllerCs.Count(newinstruments))))
                            {
                                ControllerCs.SetText(ChartBookControl.nextLabelText, "");
                                ControllerCs.SetToolTip(ChartBookControl.nextLabelText, _IgCallNextToolString);
                                ControllerCs.SetEnabled(ChartBookControl.nextLabelText, false);
                                ControllerCs.SetVisible(ChartBookControl.nextIcon, false);
                            }
                            // For any index other than the last the next label shows the following
                            // page.
                            if ((CurrentIgCallNavigationIndex != (ControllerCs.Count(newinstruments) - 1)))
                            {
                                ControllerCs.SetText(ChartBookControl.nextLabelText, newinstruments[CurrentIgCallNavigationIndex + 1]);
                                ControllerCs.SetToolTip(ChartBookControl.nextLabelText, ControllerCs.GetInputInstructionToShow(newinstruments[CurrentIgCallNavigationIndex + 1]));
                                ControllerCs.SetEnabled(ChartBookControl.nextLabelText, true);
                                ControllerCs.SetVisible(ChartBookControl.nextIcon, true);
                            }
                            // The chart book is reparented onto this container, refreshed and
                            // shown, and this container is brought to the top, as in the other
                            // paging paths.
                            ControllerCs.SetParent(ChartBookControl, this);
                            ControllerCs.Refresh(ChartBookControl);
                            ControllerCs.Show(ChartBookControl);
                            ControllerCs.BringToTop(this);


                            // Unlike the StockInvestor path, this step runs when source is null or
                            // the container's mode differs from the one GetMode reports, and does
                            // not end the case early.
                            if (source == null || anz.ChartMode != ControllerCs.GetMode(anz))
                            {
                                if (ControllerCs.IsNull(ChartBookControl))
                                {
                                    ControllerCs.UpdateChartBook(ChartBookControl);
                                }
                            }

                            // The Silver edition turns off play and pause here too, after
                            // navigation has been rebuilt.
                            if ((ControllerCs.GetEdition(Register.TTLicenseKeyString) == (LicenseMode.LicenseSilver)))
                            {
                                if (anz.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                                {
                                    tsPlay.Enabled = false;
                                    tsPause.Enabled = false;
                                }
                            }
                        }
                        break;
                    // Both TradeHunter modes only close an existing chart book and show no
                    // navigation.
                    case WinFormChartConstant.Mode.TradeHunterCalls:
                    case WinFormChartConstant.Mode.TradeHunterLevelCalls:
                        if (ControllerCs.IsNotNull(ChartBookControl))
                        {
                            ControllerCs.Close(ChartBookControl);
                        }

                        break;

                    // XLTOption walks the records in XLTTrendCall with CurrentXLTCallIndex, and
                    // its page list is built with xltOptCallIndex.
                    case WinFormChartConstant.Mode.XLTOption:
                        if (ControllerCs.Count(XLTTrendCall) > 0)
                        {
                            if (FromChartBook)
                            {
                                GraphKey TempGraphKey = ControllerCs.GetGraphKey();
                                TempGraphKey.instrument = Convert.ToString(ControllerCs.instrumentIndex(XLTTrendCall[CurrentXLTCallIndex].EXPIRY));
                                int scrip;
                                scrip = XLTTrendCall[CurrentXLTCallIndex].SCRIP_CODE;
                                TempGraphKey.ScripID = scrip.ToString();
                                // aof is called with the container's current key, the new key and
                                // the container, only when the instrument, scrip or expiry differs
                                // from what the container holds; it is called before Level and
                                // TimeFrameString are set on the new key.
                                if (aof != null)
                                {
                                    if (anz.GraphKey.instrument != TempGraphKey.instrument
                                        || anz.GraphKey.ScripID != TempGraphKey.ScripID
                                        || XLTTrendCall[CurrentXLTCallIndex].EXPIRY_IST != anz.RemovalDateTime)
                                    {
                                        aof(anz.GraphKey, TempGraphKey, anz);
                                    }
                                }
                                // The level, time frame and day count are worked out the same way
                                // as in the Ignite path.
                                Tuple<Constants.GraphDataType, string> graphLevel = GetGraphLevel(XLTTrendCall[CurrentXLTCallIndex].CANDLE_INTERVAL, XLTTrendCall[CurrentXLTCallIndex].STARTDATE_IST);
                                TempGraphKey.Level = graphLevel.Item1;
                                TempGraphKey.TimeFrameString = graphLevel.Item2;
                                int scripDate = 0;
                                if (!Enum.IsDefined(typeof(Constants.DailyIntervals), XLTTrendCall[CurrentXLTCallIndex].CANDLE_INTERVAL))
                                {
                                    if (XLTTrendCall[CurrentXLTCallIndex].CANDLE_INTERVAL.Contains('D'))
                                    {
                                        scripDate = Convert.ToInt32(XLTTrendCall[CurrentXLTCallIndex].CANDLE_INTERVAL.Substring(
                                            XLTTrendCall[CurrentXLTCallIndex].CANDLE_INTERVAL.LastIndexOf('D')));//fetch day
                                    }
                                }
                                TempGraphKey.currentDaysScrip = scripDate;
                                ControllerCs.SetChartBookData(anz, TempGraphKey);
                                ControllerCs.SetInitializeTools(anz);
                                // RemovalDateTime takes the call's EXPIRY_IST after the key and
                                // tools are set, for XLTCalls and XLTOption.
                                if (anz.ChartMode == WinFormChartConstant.Mode.XLTCalls
                                    || anz.ChartMode == WinFormChartConstant.Mode.XLTOption)
                                {
                                    anz.RemovalDateTime = XLTTrendCall[CurrentXLTCallIndex].EXPIRY_IST;
                                }
                                // SuggestedTradePriceBlink gets the selected call's suggested
                                // trade price and expiry once the new key has been applied.
                                SuggestedTradePriceBlink(XLTTrendCall[CurrentXLTCallIndex].SUGGESTED_TRADE_PRICE,
                                    XLTTrendCall[CurrentXLTCallIndex].EXPIRY_IST);
                            }

                            int totalInstance = 0;

                            List<ChartPage> newinstruments = CurrentCallLabel(anz, ref xltOptCallIndex, ref totalInstance);

                            // CreateXLTFreeCharting runs only when the chart was reloaded from the
                            // chart book, and after CurrentCallLabel has built the page list.
                            if (FromChartBook)
                            {
                                CreateXLTFreeCharting();
                            }

                            // An index at or past the page count wraps to 0, as in the Ignite
                            // path.
                            if (CurrentXLTCallIndex >= ControllerCs.Count(newinstruments))
                            {
                                CurrentXLTCallIndex = 0;
                            }

                            if (ControllerCs.TryToConvertObjectToString(ChartBookControl.HiddenLbl) != null)
                            {

                                if (ControllerCs.ConvertToString(ControllerCs.GetObjectName(ChartBookControl.HiddenLbl)) != ControllerCs.ConvertToString(ControllerCs.GetObjectName(aoj)))
                                {
                                    if (ControllerCs.IsNotNull(ChartBookControl))
                                    {
                                        // A chart book that fails the HiddenLbl check is rebuilt
                                        // and CurrentXLTCallIndex is reset to 0.
                                        ControllerCs.Close(ChartBookControl);
                                        CurrentXLTCallIndex = 0;
                                        ChartBookControl = ControllerCs.GetChartBook();
                                        ControllerCs.SetParent(ChartBookControl, (ActiproSoftware.Windows.Controls.Docking.ToolWindow)ControllerCs.GetParent(anz));
                                        if (ControllerCs.IsNotNull(cbw))
                                        {
                                            ControllerCs.Close(cbw);
                                            ControllerCs.SetChartBookWindown(this, null, null);
                                        }
                                    }
                                }
                            }


                            if (ControllerCs.IsNotNull(ChartBookControl) == false)
                            {
                                ChartBookControl = ControllerCs.GetChartBook();
                                ControllerCs.SetParent(ChartBookControl, (ActiproSoftware.Windows.Controls.Docking.ToolWindow)ControllerCs.GetParent(anz));
                            }

                            // A negative index becomes 0 only when pages exist.
                            if (CurrentXLTCallIndex < 0)
                            {
                                if (ControllerCs.Count(newinstruments) > 0)
                                {
                                    CurrentXLTCallIndex = 0;
                                }
                            }

                            ControllerCs.SetText(ChartBookControl.labelText, newinstruments[CurrentXLTCallIndex]);
                            ControllerCs.SetToolTip(ChartBookControl.labelText, ControllerCs.GetInputInstructionToShow(newinstruments[CurrentXLTCallIndex]));

                            if ((CurrentXLTCallIndex == 0))
                            {
                                ControllerCs.SetText(ChartBookControl.prevLabelText, "");
                                ControllerCs.SetToolTip(ChartBookControl.prevLabelText, string.Empty);
                                ControllerCs.SetEnabled(ChartBookControl.prevLabelText, false);
                                ControllerCs.SetVisible(ChartBookControl.prevIcon, false);
                            }

                            if ((CurrentXLTCallIndex > 0))
                            {
                                ControllerCs.SetText(ChartBookControl.prevLabelText, newinstruments[CurrentXLTCallIndex - 1]);
                                ControllerCs.SetToolTip(ChartBookControl.prevLabelText, ControllerCs.GetInputInstructionToShow(newinstruments[CurrentXLTCallIndex - 1]));
                                ControllerCs.SetEnabled(ChartBookControl.prevLabelText, true);
                                ControllerCs.SetVisible(ChartBookControl.prevIcon, true);
                            }
                            // Like the Ignite path, the next label is blanked for the last page or
                            // an index equal to the count, using _IgCallNextToolString as its
                            // tooltip.
                            if ((CurrentXLTCallIndex == (ControllerCs.Count(newinstruments) - 1)) || (CurrentXLTCallIndex == (ControllerCs.Count(newinstruments))))
                            {
                                ControllerCs.SetText(ChartBookControl.nextLabelText, "");
                                ControllerCs.SetToolTip(ChartBookControl.nextLabelText, _IgCallNextToolString);
                                ControllerCs.SetEnabled(ChartBookControl.nextLabelText, false);
                                ControllerCs.SetVisible(ChartBookControl.nextIcon, false);
                            }
                            if ((CurrentXLTCallIndex != (ControllerCs.Count(newinstruments) - 1)))
                            {
                                ControllerCs.SetText(ChartBookControl.nextLabelText, newinstruments[CurrentXLTCallIndex + 1]);
                                ControllerCs.SetToolTip(ChartBookControl.nextLabelText, ControllerCs.GetInputInstructionToShow(newinstruments[CurrentXLTCallIndex + 1]));
                                ControllerCs.SetEnabled(ChartBookControl.nextLabelText, true);
                                ControllerCs.SetVisible(ChartBookControl.nextIcon, true);
                            }
                            ControllerCs.SetParent(ChartBookControl, this);
                            ControllerCs.Refresh(ChartBookControl);
                            ControllerCs.Show(ChartBookControl);
                            ControllerCs.BringToTop(this);


                            // Beyond the Ignite condition, this also skips the update step when
                            // GetMode reports MyAnalysis.
                            if (source == null || (anz.ChartMode != ControllerCs.GetMode(anz)
                                && ControllerCs.GetMode(anz) != WinFormChartConstant.Mode.MyAnalysis))
                            {
                                if (ControllerCs.IsNull(ChartBookControl))
                                {
                                    ControllerCs.UpdateChartBook(ChartBookControl);
                                }
                            }
                            // The Silver edition turns off play and pause for this mode as well.
                            if ((ControllerCs.GetEdition(Register.TTLicenseKeyString) == (LicenseMode.LicenseSilver)))
                            {
                                if (anz.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                                {
                                    tsPlay.Enabled = false;
                                    tsPause.Enabled = false;
                                }
                            }

                        }
                        break;

                    // MyAnalysis pages through lstChartPage directly; it builds the labels first
                    // and only then loads the selected page when FromChartBook is true.
                    case WinFormChartConstant.Mode.MyAnalysis:
                        // The parent is cast again here; this is the same cast made at the top of
                        // the method.
                        anz = (GraphContainer)this.Parent;
                        anz.RemovalDateTime = 0;
                        // Both ends are clamped: an index past the end or below zero becomes 0, so
                        // with 4 pages both 7 and -1 become 0.
                        if (CurrentGraphKeyIndex >= anz.lstChartPage.Count())
                        {
                            CurrentGraphKeyIndex = 0;
                        }

                        if (CurrentGraphKeyIndex < 0)
                        {
                            CurrentGraphKeyIndex = 0;
                        }

                        // The chart book is attached to this container before the HiddenLbl check,
                        // as at the top of the method.
                        ControllerCs.SetParent(ChartBookControl, this);


                        if (ControllerCs.TryToConvertObjectToString(ChartBookControl.HiddenLbl) != null)
                        {

                            if (ControllerCs.ConvertToString(ControllerCs.GetObjectName(ChartBookControl.HiddenLbl)) != ControllerCs.ConvertToString(ControllerCs.GetObjectName(aoj)))
                            {
                                if (ControllerCs.IsNotNull(ChartBookControl))
                                {
                                    // A chart book that fails the HiddenLbl check is rebuilt and
                                    // CurrentGraphKeyIndex is reset to 0.
                                    ControllerCs.Close(ChartBookControl);
                                    CurrentGraphKeyIndex = 0;
                                    ChartBookControl = ControllerCs.GetChartBook();
                                    ControllerCs.SetParent(ChartBookControl, (ActiproSoftware.Windows.Controls.Docking.ToolWindow)ControllerCs.GetParent(anz));
                                    if (ControllerCs.IsNotNull(cbw))
                                    {
                                        ControllerCs.Close(cbw);
                                        ControllerCs.SetChartBookWindown(this, null, null);
                                    }
                                }
                            }
                        }


                        if (ControllerCs.IsNotNull(ChartBookControl) == false)
                        {
                            ChartBookControl = ControllerCs.GetChartBook();
                            ControllerCs.SetParent(ChartBookControl, (ActiproSoftware.Windows.Controls.Docking.ToolWindow)ControllerCs.GetParent(anz));
                        }

                        // An empty lstChartPage makes this indexing fail into the catch blocks,
                        // before any data is loaded.
                        ControllerCs.SetText(ChartBookControl.labelText, anz.lstChartPage[CurrentGraphKeyIndex]);
                        ControllerCs.SetToolTip(ChartBookControl.labelText, ControllerCs.GetInputInstructionToShow(anz.lstChartPage[CurrentGraphKeyIndex]));

                        if ((CurrentGraphKeyIndex == 0))
                        {
                            ControllerCs.SetText(ChartBookControl.prevLabelText, "");
                            ControllerCs.SetToolTip(ChartBookControl.prevLabelText, string.Empty);
                            ControllerCs.SetEnabled(ChartBookControl.prevLabelText, false);
                            ControllerCs.SetVisible(ChartBookControl.prevIcon, false);
                        }

                        if ((CurrentGraphKeyIndex > 0))
                        {
                            ControllerCs.SetText(ChartBookControl.prevLabelText, anz.lstChartPage[CurrentGraphKeyIndex - 1]);
                            ControllerCs.SetToolTip(ChartBookControl.prevLabelText, ControllerCs.GetInputInstructionToShow(anz.lstChartPage[CurrentGraphKeyIndex - 1]));
                            ControllerCs.SetEnabled(ChartBookControl.prevLabelText, true);
                            ControllerCs.SetVisible(ChartBookControl.prevIcon, true);
                        }

                        // As in the StockInvestor path, only the last page blanks the next label,
                        // and a single page blanks both previous and next.
                        if ((CurrentGraphKeyIndex == (anz.lstChartPage.Count() - 1)))
                        {
                            ControllerCs.SetText(ChartBookControl.nextLabelText, "");
                            ControllerCs.SetToolTip(ChartBookControl.nextLabelText, string.Empty);
                            ControllerCs.SetEnabled(ChartBookControl.nextLabelText, false);
                            ControllerCs.SetVisible(ChartBookControl.nextIcon, false);
                        }
                        if ((CurrentGraphKeyIndex != (anz.lstChartPage.Count() - 1)))
                        {
                            ControllerCs.SetText(ChartBookControl.nextLabelText, anz.lstChartPage[CurrentGraphKeyIndex + 1]);
                            ControllerCs.SetToolTip(ChartBookControl.nextLabelText, ControllerCs.GetInputInstructionToShow(anz.lstChartPage[CurrentGraphKeyIndex + 1]));
                            ControllerCs.SetEnabled(ChartBookControl.nextLabelText, true);
                            ControllerCs.SetVisible(ChartBookControl.nextIcon, true);
                        }

                        ControllerCs.SetParent(ChartBookControl, this);
                        ControllerCs.Refresh(ChartBookControl);
                        ControllerCs.Show(ChartBookControl);
                        ControllerCs.BringToTop(this);

                        // The selected page's instrument and scrip are copied into a fresh key
                        // with currentDaysScrip set to 0, and the container's key is then updated
                        // from it.
                        if (FromChartBook)
                        {
                            #region Set ChartBook
                            GraphKey currentGraphkey = ControllerCs.GetGraphKey();
                            currentGraphkey.instrument =
                              anz.lstChartPage[CurrentGraphKeyIndex].GraphKey.instrument;
                            currentGraphkey.ScripID =
                                Convert.ToString(anz.lstChartPage[CurrentGraphKeyIndex].GraphKey.ScripID);
                            int daysScrip = 0;
                            currentGraphkey.currentDaysScrip = daysScrip;
                            // aof is called only when the instrument or scrip of the selected page
                            // differs from the container's current key, and before that key is
                            // overwritten.
                            if (aof != null)
                            {
                                if (anz.GraphKey.instrument != currentGraphkey.instrument
                                    || anz.GraphKey.ScripID != currentGraphkey.ScripID)
                                {
                                    aof(anz.GraphKey, currentGraphkey, anz);

                                }
                            }
                            anz.GraphKey.instrument = currentGraphkey.instrument;
                            anz.GraphKey.ScripID = currentGraphkey.ScripID;
                            // Refresh is forced on before the data reload, whatever the caller
                            // passed as source.
                            anz.Refresh = true;
                            if (anz.GraphKey.instrument != currentGraphkey.instrument
                                || anz.GraphKey.ScripID != currentGraphkey.ScripID)
                            {
                                anz.SetMyAnalysisFilePath(currentGraphkey.instrument);
                            }
                            else
                            {
                                RefreshMyAnalysisData();
                            }
                            // Historical data is reloaded with the container's existing Level,
                            // since this path changes only the instrument and scrip.
                            ControllerCs.SearchFromDatabaseAndAddtoListToViewHistoricalData(this, anz, anz.GraphKey.Level, false);
                            #endregion
                        }

                        // UpdateChartBook is reached only when no chart book exists and no source
                        // was given.
                        if ((ControllerCs.IsNotNull(ChartBookControl) == false && source == null))
                        {
                            ControllerCs.UpdateChartBook(ChartBookControl);
                        }


                        break;

                }




            }

            catch (IndexOutOfRangeException ex1)
            {
                // Index errors, argument range errors and any other exception are all logged with
                // the same message, and none is rethrown to the caller.
                ControllerCs.LogException(GeneralEvents.Reference, this, string.Format("Error CallNavigation() {0}.", Convert.ToString(ex1)));
            }
            catch (ArgumentOutOfRangeException ex2)
            {
                ControllerCs.LogException(GeneralEvents.Reference, this, string.Format("Error CallNavigation() {0}.", Convert.ToString(ex2)));
            }
            catch (Exception ex)
            {
                ControllerCs.LogException(GeneralEvents.Reference, this, string.Format("Error CallNavigation() {0}.", Convert.ToString(ex)));
            }
        }
    }
}
