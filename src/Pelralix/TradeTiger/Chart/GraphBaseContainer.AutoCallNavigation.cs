/*
 * Keeps the chart-book navigation buttons and the interval drop-down in step with the chart
 * container that is currently active. GetCurrentModeChartBook builds a list of chart pages from
 * the source that fits the container's chart mode, along with a selected index.
 * SetChartbookCurrentScripFont compares the pages around that index with the container's current
 * key and styles the previous, current and next buttons to match. AutoCallNavigation and
 * CircularNext step through the container's page list using the shared IndexCounter, reload the
 * chart and then restyle the buttons. The interval methods fill tsIntervalMain with last-viewed
 * and fixed intervals; a click writes the chosen interval into the container's GraphKey and
 * reloads, and several methods reassign the shared anz field from ActiveControl, so they expect
 * that control to be a GraphContainer.
 */
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.XltOption;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFormChartConstant = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {

        /// <summary>
        /// Styles the three chart-book buttons from the page list. A button gets the 15-high white
        /// background with a black border when its page has the same exchange segment and token as
        /// the active container's GraphKey, and either the same CurrentScripKey or a page
        /// CurrentScripKey of 0. Otherwise it gets the 12-high dimmed colours. Errors are logged,
        /// not thrown, so a failure partway leaves some buttons restyled and others as they were.
        /// </summary>
        public void SetChartbookCurrentScripFont()
        {
            try
            {
                var graphContainer = (GraphContainer)this.ActiveControl;
                int selectedIndex = 0;
                int count = 0;
                List<ChartPage> chartPagelst = GetCurrentModeChartBook(graphContainer, ref selectedIndex, ref count);
                // The count is taken from the list itself, because GetCurrentModeChartBook never
                // writes its totalRecs argument.
                count = chartPagelst.Count;
                // Clamps a stale index to the last page, e.g. 5 pages with index 7 gives 4. An
                // empty list clamps 0 to -1, which later makes the current-page lookup throw, and
                // that error is logged.
                if (selectedIndex >= count)
                    selectedIndex = count - 1;
                if (selectedIndex > 0)
                {
                    // Past the first page, btnPre is judged against the page just before the
                    // selection; btnF7 for this case is styled further down, after the current
                    // button.
                    if (chartPagelst[selectedIndex - 1].PageKey.ExchangeSegment == graphContainer.GraphKey.ExchangeSegment
                        && chartPagelst[selectedIndex - 1].PageKey.Token == graphContainer.GraphKey.Token
                        && (graphContainer.CurrentScripKey == chartPagelst[selectedIndex - 1].CurrentScripKey || chartPagelst[selectedIndex - 1].CurrentScripKey == 0))
                    {
                        ChartBookControl.btnPre.Height = 15;
                        ChartBookControl.btnPre.Background = System.Windows.Media.Brushes.White;
                        ChartBookControl.btnPre.BorderBrush = System.Windows.Media.Brushes.Black;
                    }
                    else
                    {
                        ChartBookControl.btnPre.Height = 12;
                        ChartBookControl.btnPre.Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#A3A3A3");
                        ChartBookControl.btnPre.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#E5DBDB");
                    }
                }
                else
                {
                    // On the first page (or with index -1) there is no earlier page, so btnPre is
                    // dimmed here and btnF7 is styled from page index + 1.
                    ChartBookControl.btnPre.Height = 12;
                    ChartBookControl.btnPre.Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#A3A3A3");
                    ChartBookControl.btnPre.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#E5DBDB");
                    // The bound check stops a one-page book from reading index 1, so btnF7 is
                    // dimmed in that case.
                    if (selectedIndex + 1 < count
                        && chartPagelst[selectedIndex + 1].PageKey.ExchangeSegment == graphContainer.GraphKey.ExchangeSegment
                        && chartPagelst[selectedIndex + 1].PageKey.Token == graphContainer.GraphKey.Token
                        && (graphContainer.CurrentScripKey == chartPagelst[selectedIndex + 1].CurrentScripKey || chartPagelst[selectedIndex + 1].CurrentScripKey == 0))
                    {
                        ChartBookControl.btnF7.Height = 15;
                        ChartBookControl.btnF7.Background = System.Windows.Media.Brushes.White;
                        ChartBookControl.btnF7.BorderBrush = System.Windows.Media.Brushes.Black;
                    }
                    else
                    {
                        ChartBookControl.btnF7.Height = 12;
                        ChartBookControl.btnF7.Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#A3A3A3");
                        ChartBookControl.btnF7.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#E5DBDB");
                    }
                }
                // The current button is judged against the selected page itself, whatever the
                // index.
                if (chartPagelst[selectedIndex].PageKey.ExchangeSegment == graphContainer.GraphKey.ExchangeSegment
                    && chartPagelst[selectedIndex].PageKey.Token == graphContainer.GraphKey.Token
                    && (graphContainer.CurrentScripKey == chartPagelst[selectedIndex].CurrentScripKey || chartPagelst[selectedIndex].CurrentScripKey == 0))
                {
                    ChartBookControl.btnCurrentScrip.Height = 15;
                    ChartBookControl.btnCurrentScrip.Background = System.Windows.Media.Brushes.White;
                    ChartBookControl.btnCurrentScrip.BorderBrush = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    ChartBookControl.btnCurrentScrip.Height = 12;
                    ChartBookControl.btnCurrentScrip.Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#A3A3A3");
                    ChartBookControl.btnCurrentScrip.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#E5DBDB");
                }
                // last record
                if (selectedIndex > 0)
                {
                    // The next button is styled from page index + 1 for any index above 0, and is
                    // dimmed on the last page. For example, with 3 pages and index 2 the first
                    // test fails and btnF7 is dimmed.
                    if (selectedIndex != (count - 1)
                        && selectedIndex + 1 < count
                        && chartPagelst[selectedIndex + 1].PageKey.ExchangeSegment == graphContainer.GraphKey.ExchangeSegment
                        && chartPagelst[selectedIndex + 1].PageKey.Token == graphContainer.GraphKey.Token
                        && (graphContainer.CurrentScripKey == chartPagelst[selectedIndex + 1].CurrentScripKey || chartPagelst[selectedIndex + 1].CurrentScripKey == 0))
                    {
                        ChartBookControl.btnF7.Height = 15;
                        ChartBookControl.btnF7.Background = System.Windows.Media.Brushes.White;
                        ChartBookControl.btnF7.BorderBrush = System.Windows.Media.Brushes.Black;
                    }
                    else
                    {
                        ChartBookControl.btnF7.Height = 12;
                        ChartBookControl.btnF7.Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#A3A3A3");
                        ChartBookControl.btnF7.BorderBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#E5DBDB");
                    }
                }
                // A SolidColorBrush prints its colour as #AARRGGBB with alpha first, so the dimmed
                // btnPre brush prints as "#FFA3A3A3" and that button ends up 20 high instead of
                // 12.
                if (ChartBookControl.btnPre.Background.ToString() == "#FFA3A3A3")
                {
                    ChartBookControl.btnPre.Height = 20;
                }
                if (ChartBookControl.btnF7.Background.ToString() == "#FF5DBDB")
                {
                    ChartBookControl.btnF7.Height = 20;
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.WriteError(this, "SetChartbookCurrentScripFont : " + Convert.ToString(ex)); }
        }
        /// <summary>
        /// Builds a fresh page list for the container's mode and reports the selected index through
        /// the index argument. Ignite levels, Ignite calls and XLT calls read lstTempCalls with
        /// tsCBnavigation's selection. XLT options read the list stored in
        /// tsXLTOptionNavigation.Tag. MyAnalysis and StockInvestor read the container's own lists
        /// with IndexCounter as the index. Any other mode returns an empty list and leaves index
        /// untouched. A key is added only when no page already in the list has a PageKey that ==
        /// reports equal to it. On an error the partial list built so far is returned after
        /// logging.
        /// </summary>
        public List<ChartPage> GetCurrentModeChartBook(GraphContainer gc1, ref int index, ref int totalRecs)
        {
            List<ChartPage> chartPagelst = new List<ChartPage>();
            try
            {
                if (gc1.ChartMode == WinFormChartConstant.Mode.IgniteLevels || gc1.ChartMode == WinFormChartConstant.Mode.IgniteCalls || gc1.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                {
                    // A ToolStripComboBox reports -1 when nothing is selected, and that value is
                    // passed back unchanged.
                    index = this.tsCBnavigation.SelectedIndex;
                    chartPagelst.Clear();
                    foreach (IgniteCallTemp it in lstTempCalls)
                    {
                        Pelralix.TradeTiger.Global.GraphKey graphKey = new Pelralix.TradeTiger.Global.GraphKey();
                        graphKey.ExchangeSegment = ExchangeSegment.GetExchangeSegment(it.ExchangeSegment).ToString();
                        graphKey.Token = it.Token.ToString();
                        // GetTimeFrame's result supplies the data type as Item1 and the time value
                        // as Item2.
                        var arr = GetTimeFrame(it.BarInterval, it.BarIntervalType);
                        graphKey.TimeValue = arr.Item2;
                        graphKey.GraphDataType = arr.Item1;
                        int Day = 0;
                        // Intervals outside DailyIntervals that contain 'D' carry a day count
                        // before the 'D', so "3D" gives NoofDays = 3. Anything else keeps NoofDays at 0. A
                        // non-numeric prefix throws, and the whole list is then returned only
                        // partly built.
                        if (!Enum.IsDefined(typeof(DailyIntervals), it.BarInterval))
                        {
                            if (it.BarInterval.Contains('D'))
                            {
                                Day = Convert.ToInt32(it.BarInterval.Split('D')[0]);
                            }
                        }
                        graphKey.NoofDays = Day;
                        if (chartPagelst.Count(x => x.PageKey == graphKey) == 0)
                        {
                            // Call pages carry the call's CallID and a trailing 0, while XLT
                            // option pages below carry their CodalToken in that last position.
                            chartPagelst.Add(new ChartPage(graphKey, it.CallID, false, 0));
                        }
                    }
                }
                else if (gc1.ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    index = this.tsXLTOptionNavigation.SelectedIndex;
                    chartPagelst.Clear();
                    // If the Tag does not hold a List<XltOptCall>, the as-cast yields null and the
                    // foreach throws; the error is logged and an empty list is returned.
                    foreach (XltOptCall it in tsXLTOptionNavigation.Tag as List<XltOptCall>)
                    {
                        Pelralix.TradeTiger.Global.GraphKey graphKey = new Pelralix.TradeTiger.Global.GraphKey();
                        graphKey.ExchangeSegment = ExchangeSegment.GetExchangeSegment(it.Exchange).ToString();
                        graphKey.Token = it.TokenNo.ToString();
                        var arr = GetTimeFrame(it.BarInterval, it.BarIntervalType);
                        graphKey.TimeValue = arr.Item2;
                        graphKey.GraphDataType = arr.Item1;
                        int Day = 0;
                        // Uses the same day-count parsing as the call branch above.
                        if (!Enum.IsDefined(typeof(DailyIntervals), it.BarInterval))
                        {
                            if (it.BarInterval.Contains('D'))
                            {
                                Day = Convert.ToInt32(it.BarInterval.Split('D')[0]);
                            }
                        }
                        graphKey.NoofDays = Day;
                        if (chartPagelst.Count(x => x.PageKey == graphKey) == 0)
                        {
                            chartPagelst.Add(new ChartPage(graphKey, it.CallId, false, it.CodalToken));
                        }
                    }
                }
                else if (gc1.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                {
                    // Uses IndexCounter as the index, the same counter that CircularNext advances.
                    index = this.IndexCounter;
                    chartPagelst.Clear();
                    foreach (ChartPage chartPage1 in gc1.lstChartPage)
                    {
                        // Each key is rebuilt from the string form of the stored PageKey, and the
                        // page's linktoken is carried over.
                        Pelralix.TradeTiger.Global.GraphKey graphKey = new Pelralix.TradeTiger.Global.GraphKey(Convert.ToString(chartPage1.PageKey));
                        if (chartPagelst.Count(x => x.PageKey == graphKey) == 0)
                        {
                            chartPagelst.Add(new ChartPage(graphKey, chartPage1.linktoken, false, 0));
                        }
                    }
                }
                else if (gc1.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    index = this.IndexCounter;
                    chartPagelst.Clear();
                    foreach (ChartPage NSDTimframe in gc1.lstStockInvestorChartPage)
                    {
                        // Same as the MyAnalysis branch, but reads the container's StockInvestor
                        // page list.
                        Pelralix.TradeTiger.Global.GraphKey graphKey = new Pelralix.TradeTiger.Global.GraphKey(Convert.ToString(NSDTimframe.PageKey));
                        if (chartPagelst.Count(x => x.PageKey == graphKey) == 0)
                        {
                            chartPagelst.Add(new ChartPage(graphKey, NSDTimframe.linktoken, false, 0));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, "GetCurrentModeChartBook() __ " + Convert.ToString(ex));
            }
            return chartPagelst;
        }

        #region AUTONAVIGATION
        public void AutoCallNavigation()
        {
            try
            {
                // For every user other than "Livefeed", each call clears the pause, checks
                // tsMaxMize and disables play and pause. As a result, the IsPaused test below can
                // only stop a "Livefeed" session, and only when IsLoadChartContainer is false.
                if (!Login.Details.UserName.Equals("Livefeed"))
                {
                    anz.IsPaused = false; this.tsMaxMize.Checked = true;
                    tsPlay.Enabled = false; tsPause.Enabled = false;
                }
                if (anz.IsLoadChartContainer)
                { anz.IsPaused = false; }
                if (anz.lstChartPage == null || anz.lstChartPage.Count == 0 || anz.IsPaused)
                { return; }

                // IndexCounter must be a valid position in the active container's lstChartPage; an
                // out-of-range value throws and is logged before anything is loaded.
                this.anz = (GraphContainer)this.ActiveControl;
                Pelralix.TradeTiger.Global.GraphKey gKey = new Pelralix.TradeTiger.Global.GraphKey();
                gKey.ExchangeSegment = anz.lstChartPage[this.IndexCounter].PageKey.ExchangeSegment;
                gKey.Token = anz.lstChartPage[this.IndexCounter].PageKey.Token;
                int index = 0;
                // NoofDays is always 0 here, so the navigated key carries no day span.
                gKey.NoofDays = index;
                if (this.aof != null)
                {
                    // aof is called before the container's key is overwritten, so the handler
                    // still sees the previous segment and token next to the new key.
                    aof(this.anz.GraphKey, gKey, this.anz);
                }
                this.anz.GraphKey.ExchangeSegment = gKey.ExchangeSegment;
                this.anz.GraphKey.Token = gKey.Token;
                this.anz.SettoDefault();
                this.anz.ExchangeSegment = gKey.ExchangeSegment;
                // Mode names are compared as strings. In StockInvestor mode, when PrevMode is also
                // StockInvestor, IsLoadChartContainer is cleared before the load.
                if (this.anz.ChartMode.ToString() == WinFormChartConstant.Mode.StockInvestor.ToString())
                {
                    if (this.PrevMode == WinFormChartConstant.Mode.StockInvestor.ToString())
                        this.anz.IsLoadChartContainer = false;
                }
                // Loads with the container's own LinkToken. The next line expects the container's
                // Tag to be a ToolWindow, and a failed cast there is logged.
                this.LoadNavigatedChart(this.anz, this.anz.GraphKey.LinkToken, false);
                ((ActiproSoftware.Windows.Controls.Docking.ToolWindow)this.anz.Tag).BringToFront(((ActiproSoftware.Windows.Controls.Docking.ToolWindow)this.anz.Tag));
                // Restyling after the load lets the buttons reflect the key just written.
                SetChartbookCurrentScripFont();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, "AutoCallNavigation() __ " + Convert.ToString(ex));
            }

        }
        /// <summary>
        /// Advances auto-navigation in a loop, but only in normal mode. With 3 pages and
        /// IndexCounter 0, the counter is first bumped to 1, so the calls show pages 1, 2, 0, 1, 2,
        /// 0. Wrapping resets the counter to 0 after the zero check has already run, so page 0 is
        /// shown before the increment.
        /// </summary>
        public void CircularNext()
        {
            try
            {
                if (!IsNormalMode()) return;

                // When called off the UI thread, it queues itself with BeginInvoke and returns at
                // once; the mode check runs again on the UI thread.
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(CircularNext));
                    return;
                }
                GraphContainer _graphContainer = (GraphContainer)this.ActiveControl;
                if (IndexCounter == 0)
                    this.IndexCounter += 1;

                // The counter is compared with the active container's page count, which must not
                // be empty for AutoCallNavigation to load anything.
                if (IndexCounter > _graphContainer.lstChartPage.Count - 1)
                    this.IndexCounter = 0;
                AutoCallNavigation();
                // The increment happens after the load, so the next call shows the following page.
                this.IndexCounter += 1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, "CircularNext() __" + Convert.ToString(ex));
            }
        }
        #endregion

        #region INTERVAL MENU
        /// <summary>
        /// Rebuilds tsIntervalMain's drop-down from scratch. It adds a disabled "Last-Viewed 4"
        /// heading, then one item per entry in Login.Details.ocLastViewed4TimeFrames, each
        /// captioned by GetLastViewdTimeFrame, tagged with its entry and handled by
        /// tsiGraphLast4_Click. After a separator come a disabled "Favorite 5 Min" heading, the
        /// fixed interval items handled by tsiGraphIntervalChange_Click, and "More".
        /// </summary>
        public void AddLastViewd4TimeFrames()
        {
            try
            {
                tsIntervalMain.DropDown.Items.Clear();
                ToolStripMenuItem graphDesignGroup = new ToolStripMenuItem();
                graphDesignGroup.Text = "Last-Viewed 4";
                graphDesignGroup.Enabled = false;
                graphDesignGroup.TextAlign = ContentAlignment.TopLeft;
                // A single bold font object is created on each rebuild and shared by both disabled
                // headings.
                Font boldArialFont = new Font("Sans Serif Collection", 9.7f, FontStyle.Bold);
                graphDesignGroup.Font = boldArialFont;
                graphDesignGroup.ForeColor = Color.Black;
                int idx = tsIntervalMain.DropDown.Items.Add(graphDesignGroup);
                this.anz = (GraphContainer)this.ActiveControl;
                if (Login.Details.ocLastViewed4TimeFrames != null)
                {
                    if (Login.Details.ocLastViewed4TimeFrames.Count > 0)
                    {
                        foreach (ChartTimeFrames ct in Login.Details.ocLastViewed4TimeFrames)
                        {
                            ToolStripMenuItem iCartinet4Graph = new ToolStripMenuItem();
                            iCartinet4Graph.Text = GetLastViewdTimeFrame(ct);
                            iCartinet4Graph.Click += tsiGraphLast4_Click;
                            iCartinet4Graph.Tag = ct;
                            int index4Graph = tsIntervalMain.DropDown.Items.Add(iCartinet4Graph);
                            // In MyAnalysis mode HideLast4ITems(true) runs once for every
                            // last-viewed entry. Other modes call HideLast4ITems(false) once,
                            // after the whole menu is built.
                            if (this.anz.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                            {
                                this.HideLast4ITems(true);
                            }
                        }
                    }
                }
                int idxFav = tsIntervalMain.DropDown.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem GraphDesignGroup = new ToolStripMenuItem();
                GraphDesignGroup.Text = "Favorite 5 Min";
                GraphDesignGroup.Enabled = false;
                GraphDesignGroup.Font = boldArialFont;
                GraphDesignGroup.ForeColor = Color.Black;
                GraphDesignGroup.TextAlign = ContentAlignment.TopLeft;
                int iResult = tsIntervalMain.DropDown.Items.Add(GraphDesignGroup);

                ToolStripMenuItem arialMenuItem = new ToolStripMenuItem();
                arialMenuItem.Text = "1 min";
                // tsiGraphIntervalChange_Click chooses the interval from the item's Text, not its
                // Tag, so the Tag values do not affect what loads.
                arialMenuItem.Click += tsiGraphIntervalChange_Click;
                arialMenuItem.Tag = "1 min";
                int iResult1 = tsIntervalMain.DropDown.Items.Add(arialMenuItem);

                ToolStripMenuItem bookmanOldStyle = new ToolStripMenuItem();
                bookmanOldStyle.Text = "5 min";
                bookmanOldStyle.Click += tsiGraphIntervalChange_Click;
                bookmanOldStyle.Tag = "1 min";
                int iResult2 = tsIntervalMain.DropDown.Items.Add(bookmanOldStyle);

                ToolStripMenuItem bookPostColorMenuItem = new ToolStripMenuItem();
                bookPostColorMenuItem.Text = "15 min";
                bookPostColorMenuItem.Click += tsiGraphIntervalChange_Click;
                bookPostColorMenuItem.Tag = "1 min";
                int iResult3 = tsIntervalMain.DropDown.Items.Add(bookPostColorMenuItem);

                ToolStripMenuItem bookPreColorMenuItem = new ToolStripMenuItem();
                bookPreColorMenuItem.Text = "15 min";
                bookPreColorMenuItem.Click += tsiGraphIntervalChange_Click;
                bookPreColorMenuItem.Tag = "1 min";
                int iResult4 = tsIntervalMain.DropDown.Items.Add(bookPreColorMenuItem);

                ToolStripMenuItem Comments = new ToolStripMenuItem();
                Comments.Text = "Daily";
                Comments.Click += tsiGraphIntervalChange_Click;
                Comments.Tag = "1 min";
                int iResult5 = tsIntervalMain.DropDown.Items.Add(Comments);

                ToolStripMenuItem ToDoItem = new ToolStripMenuItem();
                ToDoItem.Text = "More";
                // "More" has no Tag and is routed to tsiMore_Click instead of the interval
                // handler.
                ToDoItem.Click += tsiMore_Click;
                int iResult6 = tsIntervalMain.DropDown.Items.Add(ToDoItem);

                if (this.anz.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                {
                    this.HideLast4ITems(false);
                }
                // After Clear, item 0 is the heading added first, unless HideLast4ITems changed
                // the items. Its disabled state is re-applied here after that call.
                if (((ToolStripMenuItem)this.tsIntervalMain.DropDown.Items[0]).Text == "Last-Viewed 4")
                {
                    ((ToolStripMenuItem)this.tsIntervalMain.DropDown.Items[0]).Enabled = false;
                }
            }
            catch (Exception ex)
            { GeneralEvents.Reference.WriteError(this, "AddLastViewdTimeFrames: " + Convert.ToString(ex)); }
        }
        /// <summary>
        /// Maps the clicked caption to a time value, a day count and a data type. "1 min", "5 min"
        /// and "15 min" give the minute count as text, 5 days and WEEK. "Daily" gives "Daily", 0
        /// and DAY. Any other caption keeps "", 0 and DAY. Daily reloads through LoadHistoricaldata
        /// with the DAILY interval type; the others go through LoadNavigatedChart. The buttons are
        /// restyled afterwards, even when the sender is not a menu item.
        /// </summary>
        void tsiGraphIntervalChange_Click(object sender, EventArgs e)
        {
            try
            {
                string strTimeValue = "";
                int Day = 0;
                GraphDataType graphDataType = GraphDataType.DAY;
                if (sender is ToolStripMenuItem)
                {
                    switch (((ToolStripMenuItem)sender).Text)
                    {
                        case "1 min":
                            {
                                strTimeValue = "1";
                                Day = 5;
                                graphDataType = GraphDataType.WEEK;
                                break;
                            }

                        case "5 min":
                            {
                                strTimeValue = "5";
                                Day = 5;
                                graphDataType = GraphDataType.WEEK;
                                break;
                            }

                        case "15 min":
                            {
                                strTimeValue = "15";
                                Day = 5;
                                graphDataType = GraphDataType.WEEK;
                                break;
                            }

                        case "Daily":
                            {
                                strTimeValue = "Daily";
                                Day = 0;
                                graphDataType = GraphDataType.DAY;
                                break;
                            }
                    }
                    // The clicked item is marked checked, but other items' check marks are not
                    // cleared here.
                    this.anz = (GraphContainer)this.ActiveControl;
                    ((ToolStripMenuItem)sender).Checked = true;
                    if (((ToolStripMenuItem)sender).Text == "Daily")
                    {
                        this.anz.GraphKey.GraphDataType = graphDataType;
                        this.anz.GraphKey.TimeValue = strTimeValue;
                        this.anz.GraphKey.NoofDays = Day;
                        this.anz.LoadHistoricaldata(WinFormChartConstant.GraphIntervalType.DAILY, false, null);
                    }
                    else
                    {
                        this.anz.GraphKey.GraphDataType = graphDataType;
                        this.anz.GraphKey.TimeValue = strTimeValue;
                        this.anz.GraphKey.NoofDays = Day;
                        this.LoadNavigatedChart(this.anz, this.anz.GraphKey.LinkToken, false);
                    }
                }
                this.SetChartbookCurrentScripFont();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, "tsiGraphIntervalChange_Click(): " + Convert.ToString(ex));
            }
        }
        /// <summary>
        /// Builds the caption for a last-viewed entry from its data type. MINUTE gives "1 day " +
        /// txtTime + timeFrame. DAY turns a known txtTime such as "15 min" into "5 day 15 " +
        /// timeFrame, and "Daily" into "5 day D" with no space. WEEK uses a fixed "5 week" caption
        /// or the entry's NoofDays; for example, 3, "5" and "min" give "3  week 5min". Unmatched
        /// types or DAY captions return an empty string.
        /// </summary>
        public string GetLastViewdTimeFrame(ChartTimeFrames ct)
        {
            string txt = string.Empty;
            // The cast sits outside the try block, so an active control that is not a
            // GraphContainer throws to the caller.
            this.anz = (GraphContainer)this.ActiveControl;
            try
            {
                switch (ct.DataType)
                {
                    case GraphDataType.MINUTE:
                        txt = "1 day " + ct.txtTime + ct.timeFrame;
                        break;
                    case GraphDataType.DAY:
                        if (ct.txtTime == "1 min")
                        {
                            txt = "5 day " + "1" + " " + ct.timeFrame;
                        }
                        else if (ct.txtTime == "5 min")
                        {
                            txt = "5 day " + "5" + " " + ct.timeFrame;
                        }
                        else if (ct.txtTime == "15 min")
                        {
                            txt = "5 day " + "15" + " " + ct.timeFrame;
                        }
                        else if (ct.txtTime == "30 min")
                        {
                            txt = "5 day " + "30" + " " + ct.timeFrame;
                        }
                        else if (ct.txtTime == "60 min")
                        {
                            txt = "5 day " + "60" + " " + ct.timeFrame;
                        }
                        else if (ct.txtTime == "Daily")
                        {
                            txt = "5 day " + "D" + ct.timeFrame;
                        }
                        break;
                    case GraphDataType.WEEK:
                        // A NoofDays value of -1, or a chart loaded locally, has no stored span, so a
                        // fixed "5 week" caption is used instead.
                        if (this.anz.isLoadLocal || ct.NoofDays == -1)
                        {
                            txt = "5 week " + ct.txtTime + ct.timeFrame;
                        }
                        else
                        {
                            // NoofDays is concatenated into the format string before formatting,
                            // so only txtTime and timeFrame fill the placeholders.
                            txt = string.Format(ct.NoofDays + "  week {0}{1}", ct.txtTime, ct.timeFrame);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, "GetLastViewdTimeFrame(ChartTimeFrames ct): " + Convert.ToString(ex));
            }
            return txt;
        }
        /// <summary>
        /// Applies a last-viewed entry. It moves the entry to the front of ocLastViewed4TimeFrames
        /// by removing it and inserting it at 0; an entry that was not in the collection is still
        /// inserted, so the collection grows. It then copies the entry's data type, time, frame,
        /// day count and interval into the container's GraphKey and reloads the chart. The menu
        /// itself is not rebuilt here.
        /// </summary>
        void tsiGraphLast4_Click(object sender, EventArgs e)
        {
            try
            {
                // This handler uses an as-cast and returns quietly when the active control is not
                // a GraphContainer, unlike the handlers above that cast directly.
                this.anz = this.ActiveControl as GraphContainer;
                if (anz == null)
                    return;
                if (sender is ToolStripMenuItem)
                {
                    ((ToolStripMenuItem)sender).Checked = true;
                    // The item is marked checked before its Tag is validated, so an item without a
                    // ChartTimeFrames Tag still ends up checked.
                    if ((sender as ToolStripMenuItem).Tag as ChartTimeFrames == null) return;

                    bool local = Login.Details.ocLastViewed4TimeFrames.Remove((sender as ToolStripMenuItem).Tag as ChartTimeFrames);
                    Login.Details.ocLastViewed4TimeFrames.Insert(0, (sender as ToolStripMenuItem).Tag as ChartTimeFrames);
                    ChartTimeFrames last4Time = (sender as ToolStripMenuItem).Tag as ChartTimeFrames;
                    this.anz.GraphKey.GraphDataType = last4Time.DataType;
                    this.anz.GraphKey.TimeValue = last4Time.txtTime;
                    this.anz.GraphKey.TimeFrame = last4Time.timeFrame;
                    this.anz.GraphKey.NoofDays = last4Time.NoofDays;
                    this.anz.GraphKey.Interval = last4Time.Interval;
                    this.LoadNavigatedChart(this.anz, this.anz.GraphKey.LinkToken, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, "tsiGraphLast4_Click(): " + Convert.ToString(ex));
            }
        }
        #endregion
    }
}
