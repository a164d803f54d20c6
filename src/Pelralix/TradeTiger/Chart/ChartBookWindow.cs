/*
 * Shows a small chart-book window that steps the parent chart through an ordered set of scrips and
 * reports the current position and a trade time. The window's Tag holds a GraphBaseContainer, and
 * GeneralMethods.ParentWindow on it gives the GraphContainer whose ChartMode picks the index and
 * list that drive navigation. Mode 0, IgniteLevels and XLTCalls use the link index with
 * lstTempCalls; XLTOption uses the XLTOption index with the container's ChartMode collection;
 * MyAnalysis and StockInvestor use the MyAnalysis index with lstChartPage. Navigation handlers
 * change that index on the container, call BtnCurrentScrip_Click_Common to show the scrip, then
 * refresh buttons and caption. On close the page index saved by SetChartBookTtle is written back
 * and, on the EDGE platform, the parent's timer may be restarted.
 */
namespace Pelralix.TradeTiger.Chart
{
    using ActiproSoftware.Windows.Controls.Docking;
    using Global;
    using Indicators;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for ChartBookWindow.xaml
    /// </summary>
    /// 
    public partial class ChartBook : Window
    {
        /// <summary>
        /// Most handlers cast Tag straight to GraphBaseContainer and resolve its parent from it, so
        /// Tag needs to be set before the window is shown and used.
        /// </summary>
        public ChartBook()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Positions the window near the cursor, moves focus, fills the caption and sets the
        /// initial state of the previous and next buttons. If Tag is missing, is not a
        /// GraphBaseContainer, or its parent is not a GraphContainer, the handler returns at once
        /// and none of that happens.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            #region Windo adjust code

            if (Tag == null)
            {
                return;
            }

            GraphBaseContainer aBaseContainer = Tag as GraphBaseContainer;

            if (aBaseContainer == null)
            {
                return;
            }

            GraphContainer aChartControl = GeneralMethods.ParentWindow(aBaseContainer) as GraphContainer;
            if (aChartControl == null)
            {
                return;
            }

            // Placement below is based on the cursor's screen position at load time and on the
            // height of the host ToolWindow.
            System.Drawing.Point mousePos = System.Windows.Forms.Control.MousePosition;

            // With the cursor at the far left edge, the window moves only when the host height
            // minus 30 fits in the work area. Its top is then host height minus window height plus
            // 5: host 600 and window 100 give Top 505, with Left 200 to the right of the cursor.
            if (mousePos.X < 10)
            {
                if ((((ToolWindow)aChartControl.HostWindow).ActualHeight - 30) < (SystemParameters.WorkArea.Height))
                {
                    this.Top = ((ToolWindow)aChartControl.HostWindow).ActualHeight - this.ActualHeight + 5;
                    this.Left = mousePos.X + 200;
                }
            }
            else
            {
                // When the cursor's Y plus the host height fits in the work area, the window opens
                // 110 above that sum. For example, Y 200, host 400 and work area 1000 give 600 <
                // 1000, so Top is 490 and Left is the cursor X plus 5.
                if ((mousePos.Y + ((ToolWindow)aChartControl.HostWindow).ActualHeight) < (SystemParameters.WorkArea.Height))
                {
                    this.Top = mousePos.Y + ((ToolWindow)aChartControl.HostWindow).ActualHeight - 110;
                    this.Left = mousePos.X + 5;
                }
                else
                {
                    // Otherwise the window is pinned 20 above the bottom of the work area: a work
                    // area of 1040 and a window 120 high give Top 900.
                    this.Top = SystemParameters.WorkArea.Height - this.ActualHeight - 20;
                    this.Left = mousePos.X + 5;
                }
            }

            // The chart is refocused here only while the analysis window is hidden; Window_Closed
            // applies the same test.
            if (!aBaseContainer.wndMyAnalysis.IsVisible)
            {
                aChartControl.FocusChart();
            }

            this.Focus();
            this.Activate();
            // SetChartBookTtle also stores TmpChartPageIndex, which the close paths later write
            // back, so it must run on load for that value to match the page shown.
            SetChartBookTtle(aBaseContainer, aChartControl);

            GeneralMethods.SetFocusChart(aBaseContainer);

            GraphContainer gcainer = GeneralMethods.ParentWindow(aBaseContainer) as GraphContainer;

            // The count comes from the list that matches the mode. Modes outside the three groups
            // leave it at 0, which disables Next; in MyAnalysis mode with one page in lstChartPage
            // the count is 1, so Next is disabled too.
            int CalledIDsCount = 0;

            if (gcainer != null)
            {
                if ((int)(gcainer.ChartMode) == 0 || (gcainer.ChartMode == WinFormChartConstant.Mode.IgniteLevels || gcainer.ChartMode == WinFormChartConstant.Mode.XLTCalls))
                {
                    CalledIDsCount = aBaseContainer.lstTempCalls.Count;
                }
                else if (gcainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis || gcainer.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    CalledIDsCount = gcainer.lstChartPage.Count;
                }
                else if (gcainer.ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    CalledIDsCount = aBaseContainer.ChartMode.Count;
                }
            }

            if (CalledIDsCount < 2)
            {
                btnCBNext.IsEnabled = false;
            }

            // At index 0 or below this puts the first-scrip marker into btnPrevScrip, which
            // btnPrevScrip_Click checks later.
            SetPrevScripButtonFont();

            // lblOpenChart_GotFocus and StackPanel_MouseDown send keyboard focus back to this same
            // button.
            Keyboard.Focus(btnCurrentScrip);
            #endregion
        }

        public void SetbtnSearchImage()
        {

        }
        /// <summary>
        /// Builds the caption as a one-based position over the total from GetChartBookScrips, finds
        /// the open scrip by matching both Exchange and ScripCode against the parent's GraphKey,
        /// and writes a prefixed trade time. Any exception is logged, and labels set before the
        /// failure keep their new text.
        /// </summary>
        public void SetChartBookTtle(GraphBaseContainer gbc, GraphContainer gc, string status = "")
        {
            try
            {
                int CalledIDCount = 0;
                int noOfScripsExecuted = 0;
                List<ChartPage> lstAllChartPages = gbc.GetChartBookScrips(gc, ref CalledIDCount, ref noOfScripsExecuted);

                // IndexOf on the first match plus one gives the one-based position: a match at
                // list position 2 of 5 yields 3 and the caption ends " 3 / 5 ChartBook". If no
                // page matches, FirstOrDefault gives null, IndexOf returns -1 unless the list
                // holds a null, the position becomes 0 and TmpChartPageIndex becomes -1.
                int index = lstAllChartPages.IndexOf(lstAllChartPages.FirstOrDefault(p => (p.PageKey.Exchange == gc.GraphKey.Exchange) && (p.PageKey.ScripCode == gc.GraphKey.ScripCode))) + 1;
                lblOpenChart.Content = HelperMethods.GetSecondOrTokenName(gc);
                lblCBCaption.Content = "ChartBookTitle" + HelperMethods.GetCBTitle(gbc);
                lblCBCaption.Content = lblCBCaption.Content + " " + index + " / " + lstAllChartPages.Count + " ChartBook";
                // Stores that page's zero-based index. Window_Closed and btnClose_Click write it back
                // through SetChartBookMyAnalysisIndex, so the chart's index on close depends on
                // the last title refresh.
                TmpChartPageIndex = index - 1;
                // An empty status, the default, or "2" selects the CurrentTime prefix and any
                // other value selects PreviousTime; both branches read the same last-trade time
                // from the parent.
                if (string.IsNullOrEmpty(status) || status.Equals("2"))
                {
                    lblTime.Content = "CurrentTime " + gc.GetPreviousCBLastTradeTime(gc.GraphKey.Exchange, gc.GetVendorSessionCode());

                }
                else
                {
                    lblTime.Content = "PreviousTime " + gc.GetPreviousCBLastTradeTime(gc.GraphKey.Exchange, gc.GetVendorSessionCode());
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }

        }

        /// <summary>
        /// Flips the button content between "4" and empty, then closes the window. On EDGE it
        /// restarts the parent's timer if one exists and is stopped.
        /// </summary>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            if (Convert.ToString(btnPlay.Content) == "4")
            {
                btnPlay.Content = "";
            }
            else
            {
                btnPlay.Content = "4";
            }

            // The parent is resolved before Close and reused after it.
            GraphContainer lsGIcontainer = (GraphContainer)GeneralMethods.ParentWindow((GraphBaseContainer)Tag);
            Close();
            // Close raises Closed, so Window_Closed runs before this check. If that handler
            // already restarted the timer, Enabled is true and StartOrStopTimer is not called a
            // second time.
            if (Constants.AppPlatform.Equals("EDGE") && lsGIcontainer.aTimer != null)
            {
                if (!lsGIcontainer.aTimer.Enabled)
                {
                    lsGIcontainer.StartOrStopTimer(true);
                }
            }
        }

        /// <summary>
        /// Closes the window, restarts a stopped parent timer on EDGE as btnPlay_Click does, then
        /// writes TmpChartPageIndex back to the container.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                Close();
                GraphContainer lsGIcontainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);
                if (Constants.AppPlatform.Equals("EDGE"))
                {
                    if (lsGIcontainer.aTimer != null)
                    {
                        if (!lsGIcontainer.aTimer.Enabled)
                        {
                            lsGIcontainer.StartOrStopTimer(true);
                        }
                    }
                }
                lsBaseContainer.SetChartBookMyAnalysisIndex(TmpChartPageIndex);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// Escape closes the window. Left and Right go to the shared static Prev and Next handlers
        /// and are marked handled so no focused control also reacts to them.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = this.Tag as GraphBaseContainer;
                // Escape does not return, but a single key event cannot also be Left or Right, so
                // nothing further runs for it.
                if (e.Key == Key.Escape)
                {
                    Close();
                }

                if (lsBaseContainer == null)
                {
                    return;
                }

                if (e.Key == Key.Left)
                {
                    // The handlers receive the container's ChartBookControl, not this window, so
                    // the arrows act on whichever ChartBook the container references.
                    GraphBaseContainer.BtnPrevScrip_Click_Common(lsBaseContainer.ChartBookControl as ChartBook, null, null);
                    e.Handled = true;
                }

                if (e.Key == Key.Right)
                {
                    GraphBaseContainer.BtnNextScrip_Click_Common(lsBaseContainer.ChartBookControl as ChartBook, null, null);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// When the button shows the first-scrip marker it jumps to the first page. Otherwise it
        /// decrements the index for the current mode, clamps it at 0, shows that scrip and moves
        /// the chart.
        /// </summary>
        public void btnPrevScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;

                GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);

                if (Convert.ToString(btnPrevScrip.Content) == "btncbFirst")
                {
                    MoveToFirstScripOfChartBook();
                }
                else
                {
                    if (gcainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis || gcainer.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                    {
                        lsBaseContainer.SetChartBookMyAnalysisIndex(lsBaseContainer.GetChartBookMyAnalysisIndex() - 1);
                        // A decrement from 0 gives -1, which is reset to 0 here, so repeated
                        // presses at the start stay on the first page.
                        if (lsBaseContainer.GetChartBookMyAnalysisIndex() <= 0)
                            lsBaseContainer.SetChartBookMyAnalysisIndex(0);
                    }
                    else if ((int)gcainer.ChartMode == 0 || (gcainer.ChartMode == WinFormChartConstant.Mode.IgniteLevels || gcainer.ChartMode == WinFormChartConstant.Mode.XLTCalls))
                    {
                        lsBaseContainer.SetChartBookLinkIndex(lsBaseContainer.GetChartBookLinkIndex() - 1);
                        if (lsBaseContainer.GetChartBookLinkIndex() <= 0)
                            lsBaseContainer.SetChartBookLinkIndex(0);
                    }
                    else if (gcainer.ChartMode == WinFormChartConstant.Mode.XLTOption)
                    {
                        lsBaseContainer.SetChartBookXLTOptionIndex(lsBaseContainer.GetChartBookXLTOptionIndex() - 1);
                        if (lsBaseContainer.GetChartBookXLTOptionIndex() <= 0)
                            lsBaseContainer.SetChartBookXLTOptionIndex(0);
                    }
                    // Unlike the other navigation handlers, this one calls MoveToChart with false
                    // and then with true, in that order, and does not refresh the caption.
                    GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, true);
                    GeneralMethods.SetFocusChart(lsBaseContainer);
                    lsBaseContainer.MoveToChart(false);
                    lsBaseContainer.MoveToChart(true);
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }
        /// <summary>
        /// A null event argument marks a call from code rather than a click and passes "Force" to
        /// the shared handler. Only real clicks call MoveToChart(false).
        /// </summary>
        public void btnCurrentScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                if (e == null)
                {
                    GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, true, "Force");
                }
                else
                {
                    GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, true);
                }
                GeneralMethods.SetFocusChart(lsBaseContainer);

                GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);
                if (e != null)
                {
                    lsBaseContainer.MoveToChart(false);
                }

                // SetChartBookTtle writes a prefix before the time, so after a normal title
                // refresh the label differs from the bare time returned here and the title is
                // rebuilt.
                if (!Convert.ToString(lblTime.Content).Equals(gcainer.GetPreviousCBLastTradeTime(gcainer.GraphKey.Exchange, gcainer.GetVendorSessionCode())))
                {
                    SetChartBookTtle(lsBaseContainer, gcainer);
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// Mirror of btnPrevScrip_Click. When the button shows the last-scrip marker it jumps to
        /// the last page; otherwise it increments the mode's index, clamps it at the last position,
        /// shows the scrip and refreshes the title.
        /// </summary>
        public void btnNextScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);

                if (Convert.ToString(btnNextScrip.Content) == "btncbLast")
                {
                    MoveToLastScripOfChartBook();
                }
                else
                {
                    if (gcainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis || gcainer.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                    {
                        lsBaseContainer.SetChartBookMyAnalysisIndex(lsBaseContainer.GetChartBookMyAnalysisIndex() + 1);
                        // The clamp keeps the index at count minus one: with 4 pages, index 3
                        // becomes 4, meets 4 >= 3 and is set back to 3. With an empty list the
                        // index is set to -1.
                        if (lsBaseContainer.GetChartBookMyAnalysisIndex() >= gcainer.lstChartPage.Count - 1)
                            lsBaseContainer.SetChartBookMyAnalysisIndex(gcainer.lstChartPage.Count - 1);
                    }
                    else if ((int)gcainer.ChartMode == 0 || (gcainer.ChartMode == WinFormChartConstant.Mode.IgniteLevels || gcainer.ChartMode == WinFormChartConstant.Mode.XLTCalls))
                    {
                        lsBaseContainer.SetChartBookLinkIndex(lsBaseContainer.GetChartBookLinkIndex() + 1);
                        if (lsBaseContainer.GetChartBookLinkIndex() >= lsBaseContainer.lstTempCalls.Count - 1)
                            lsBaseContainer.SetChartBookLinkIndex(lsBaseContainer.lstTempCalls.Count - 1);
                    }
                    else if (gcainer.ChartMode == WinFormChartConstant.Mode.XLTOption)
                    {
                        lsBaseContainer.SetChartBookXLTOptionIndex(lsBaseContainer.GetChartBookXLTOptionIndex() + 1);
                        // In XLTOption mode the bound comes from the container's ChartMode
                        // collection, not from the parent's ChartMode value.
                        if (lsBaseContainer.GetChartBookXLTOptionIndex() >= lsBaseContainer.ChartMode.Count - 1)
                            lsBaseContainer.SetChartBookXLTOptionIndex(lsBaseContainer.ChartMode.Count - 1);
                    }
                    GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, true);
                    GeneralMethods.SetFocusChart(lsBaseContainer);
                    lsBaseContainer.MoveToChart(false);
                    SetChartBookTtle(lsBaseContainer, gcainer);
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// With no network it shows a message in the time label, moves the chart and returns
        /// without touching the index. Otherwise SetChartBookPrevious moves the index and updates
        /// the buttons, and the scrip is shown through the shared handler with false.
        /// </summary>
        private void btnCBPrev_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);
                if (!Pelralix.TradeTiger.Global.Constants.IsNetworkAvailable)
                {
                    lblTime.Content = "PleaseCheckInternet";
                    lsBaseContainer.MoveToChart(false);
                    return;
                }
                lsBaseContainer = SetChartBookPrevious();
                GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, false);
                lsBaseContainer.MoveToChart(false);
                // The second MoveToChart(true) happens only when the page held in
                // btnCurrentScrip.Tag has the same ScripCode as the parent's GraphKey at this
                // point.
                ChartPage prevPage = btnCurrentScrip.Tag as ChartPage;
                if (prevPage != null)
                {
                    if (prevPage.PageKey.ScripCode == gcainer.GraphKey.ScripCode)
                    {
                        lsBaseContainer.MoveToChart(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// Moves the chart book to the previous scrip and updates the navigation buttons
        /// </summary>
        /// <returns>GraphBaseContainer</returns>
        public GraphBaseContainer SetChartBookPrevious()
        {
            // The index is decremented with no clamp here, unlike btnPrevScrip_Click: from 0 the
            // setter receives -1.
            GraphBaseContainer lsChartBookContanier = (GraphBaseContainer)Tag;
            GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsChartBookContanier);

            if (gcainer.ChartMode == WinFormChartConstant.Mode.StockInvestor || gcainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
            {
                lsChartBookContanier.SetChartBookMyAnalysisIndex(lsChartBookContanier.GetChartBookMyAnalysisIndex() - 1);
                // At index 0 or below, MyAnalysis and StockInvestor disable both previous buttons,
                // while the other two mode groups disable btnCBPrev but enable btnPrevScrip. Going
                // from 1 to 0 therefore disables btnCBPrev in every mode.
                if (lsChartBookContanier.GetChartBookMyAnalysisIndex() <= 0)
                {
                    btnCBPrev.IsEnabled = false;
                    btnPrevScrip.IsEnabled = false;
                }
                else
                {
                    btnCBPrev.IsEnabled = true;
                    btnPrevScrip.FontFamily = GeneralMethods.GetFont(Language.GetSpecificCulture());
                }

                // Each of the three branches re-enables Next when lstChartPage holds more than one
                // entry, including the modes whose index runs over lstTempCalls or the ChartMode
                // collection.
                if (gcainer.lstChartPage.Count > 1)
                {
                    btnCBNext.IsEnabled = true;
                }
            }
            else if ((int)gcainer.ChartMode == 0 || (gcainer.ChartMode == WinFormChartConstant.Mode.IgniteLevels || gcainer.ChartMode == WinFormChartConstant.Mode.XLTCalls))
            {
                lsChartBookContanier.SetChartBookLinkIndex(lsChartBookContanier.GetChartBookLinkIndex() - 1);
                if (lsChartBookContanier.GetChartBookLinkIndex() <= 0)
                {
                    btnCBPrev.IsEnabled = false;
                    btnPrevScrip.IsEnabled = true;
                }
                else
                {
                    btnCBPrev.IsEnabled = true;
                    btnPrevScrip.FontFamily = GeneralMethods.GetFont(Language.GetSpecificCulture());
                }
                if (gcainer.lstChartPage.Count > 1)
                {
                    btnCBNext.IsEnabled = true;
                }
            }
            else if (gcainer.ChartMode == WinFormChartConstant.Mode.XLTOption)
            {
                lsChartBookContanier.SetChartBookXLTOptionIndex(lsChartBookContanier.GetChartBookXLTOptionIndex() - 1);
                if (lsChartBookContanier.GetChartBookXLTOptionIndex() <= 0)
                {
                    btnCBPrev.IsEnabled = false;
                    btnPrevScrip.IsEnabled = true;
                }
                else
                {
                    btnCBPrev.IsEnabled = true;
                    btnPrevScrip.FontFamily = GeneralMethods.GetFont(Language.GetSpecificCulture());
                }

                if (gcainer.lstChartPage.Count > 1)
                {
                    btnCBNext.IsEnabled = true;
                }
            }

            return lsChartBookContanier;
        }

        /// <summary>
        /// Mirror of btnCBPrev_Click: the same network check and early return, then
        /// SetChartBookNext moves the index forward before the scrip is shown.
        /// </summary>
        private void btnCBNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);
                if (!Pelralix.TradeTiger.Global.Constants.IsNetworkAvailable)
                {
                    lblTime.Content = "PleaseCheckInternet";
                    lsBaseContainer.MoveToChart(false);
                    return;
                }
                lsBaseContainer = SetChartBookNext();
                GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, false);
                lsBaseContainer.MoveToChart(false);
                ChartPage prevPage = btnCurrentScrip.Tag as ChartPage;
                if (prevPage != null)
                {
                    if (prevPage.PageKey.ScripCode == gcainer.GraphKey.ScripCode)
                    {
                        lsBaseContainer.MoveToChart(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// Picks the current index by mode and puts btnPrevScrip into its first-scrip state at 0 or
        /// below. Otherwise it sets the culture font and a tooltip built from the ChartPage in the
        /// button's Tag. Modes outside the three groups keep index 0 and so get the first-scrip
        /// state.
        /// </summary>
        public void SetPrevScripButtonFont()
        {
            GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
            GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);

            if (lsBaseContainer == null) return;
            try
            {
                int arrayIndex = 0;
                if ((gcainer.ChartMode == WinFormChartConstant.Mode.IgniteLevels || ((int)gcainer.ChartMode == 0 || gcainer.ChartMode == WinFormChartConstant.Mode.XLTCalls)))
                {
                    arrayIndex = lsBaseContainer.GetChartBookLinkIndex();
                }
                else if (gcainer.ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    arrayIndex = lsBaseContainer.GetChartBookXLTOptionIndex();
                }
                else if (gcainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis || gcainer.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    arrayIndex = lsBaseContainer.GetChartBookMyAnalysisIndex();
                }

                // The else branch leaves Content as it is, so a marker set earlier stays until
                // other code replaces it.
                if (arrayIndex <= 0)
                {
                    btnPrevScrip.Content = "btncbFirst";
                    btnPrevScrip.ToolTip = "btncbFirst";
                }
                else
                {
                    FontFamily aFont = GeneralMethods.GetFont(Language.GetSpecificCulture());
                    btnPrevScrip.FontFamily = aFont;
                    btnNextScrip.FontSize = 12;
                    ChartPage p = btnPrevScrip.Tag as ChartPage;
                    if (p != null)
                    {
                        btnPrevScrip.ToolTip = GeneralMethods.GetSenescode(p);
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "WARNING-" + ex.ToString());
            }
        }

        /// <summary>
        /// Uses the same mode selection as SetPrevScripButtonFont, paired with the length of the
        /// matching list, and shows the last-scrip marker at the final position.
        /// </summary>
        public void SetNextScripButtonFont()
        {
            GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
            if (lsBaseContainer == null) return;
            try
            {
                GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);

                int arrayIndex = 0;
                int arrayLength = 0;

                if ((gcainer.ChartMode == WinFormChartConstant.Mode.IgniteLevels || ((int)gcainer.ChartMode == 0 || gcainer.ChartMode == WinFormChartConstant.Mode.XLTCalls)))
                {
                    arrayIndex = lsBaseContainer.GetChartBookLinkIndex();
                    arrayLength = lsBaseContainer.lstTempCalls.Count;
                }
                else if (gcainer.ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    arrayIndex = lsBaseContainer.GetChartBookXLTOptionIndex();
                    arrayLength = lsBaseContainer.ChartMode.Count;
                }
                else if (gcainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis || gcainer.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    arrayIndex = lsBaseContainer.GetChartBookMyAnalysisIndex();
                    arrayLength = gcainer.lstChartPage.Count;
                }
                // With length 5 and index 4, 4 >= 4 gives the last-scrip marker. An empty list or
                // an unmatched mode leaves index 0 and length 0, and 0 >= -1 also gives the
                // marker.
                if (arrayIndex >= arrayLength - 1)
                {
                    btnNextScrip.Content = "btncbLast";
                    btnNextScrip.ToolTip = "btncbLast";
                }
                else
                {
                    FontFamily aFont = GeneralMethods.GetFont(Language.GetSpecificCulture());
                    btnNextScrip.FontFamily = aFont;
                    btnNextScrip.FontSize = 12;
                    ChartPage p = btnNextScrip.Tag as ChartPage;
                    if (p != null)
                    {
                        btnNextScrip.ToolTip = GeneralMethods.GetSenescode(p);
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "WARNING-" + ex.ToString());
            }
        }

        /// <summary>
        /// Moves the chart book to the next scrip and updates the navigation buttons
        /// </summary>
        /// <returns>GraphBaseContainer</returns>
        public GraphBaseContainer SetChartBookNext()
        {
            // Increments the mode's index, clamps it at the last position, disables Next there and
            // enables Prev when the list has more than one entry. Exceptions are logged and the
            // container is still returned, so callers go on to show whatever index was stored.
            GraphBaseContainer lsChartBookContainer = (GraphBaseContainer)Tag;
            try
            {
                GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsChartBookContainer);

                if (gcainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis || gcainer.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    lsChartBookContainer.SetChartBookMyAnalysisIndex(lsChartBookContainer.GetChartBookMyAnalysisIndex() + 1);
                    if (lsChartBookContainer.GetChartBookMyAnalysisIndex() >= gcainer.lstChartPage.Count - 1)
                    {
                        lsChartBookContainer.SetChartBookMyAnalysisIndex(gcainer.lstChartPage.Count - 1);
                        btnCBNext.IsEnabled = false;
                    }
                    else
                    {
                        btnCBNext.IsEnabled = true;
                    }
                    if (gcainer.lstChartPage.Count > 1)
                    {
                        btnCBPrev.IsEnabled = true;
                    }
                }
                else if ((int)gcainer.ChartMode == 0 || (gcainer.ChartMode == WinFormChartConstant.Mode.IgniteLevels || gcainer.ChartMode == WinFormChartConstant.Mode.XLTCalls))
                {
                    lsChartBookContainer.SetChartBookLinkIndex(lsChartBookContainer.GetChartBookLinkIndex() + 1);
                    // With three calls, index 1 becomes 2, meets 2 >= 2, is set to 2 and Next is
                    // disabled.
                    if (lsChartBookContainer.GetChartBookLinkIndex() >= lsChartBookContainer.lstTempCalls.Count - 1)
                    {
                        lsChartBookContainer.SetChartBookLinkIndex(lsChartBookContainer.lstTempCalls.Count - 1);
                        btnCBNext.IsEnabled = false;
                    }
                    else
                    {
                        btnCBNext.IsEnabled = true;
                    }
                    if (lsChartBookContainer.lstTempCalls.Count > 1)
                    {
                        btnCBPrev.IsEnabled = true;
                    }
                }
                else if (gcainer.ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    lsChartBookContainer.SetChartBookXLTOptionIndex(lsChartBookContainer.GetChartBookXLTOptionIndex() + 1);
                    if (lsChartBookContainer.GetChartBookXLTOptionIndex() >= lsChartBookContainer.ChartMode.Count - 1)
                    {
                        lsChartBookContainer.SetChartBookXLTOptionIndex(lsChartBookContainer.ChartMode.Count - 1);
                        btnCBNext.IsEnabled = false;
                    }
                    else
                    {
                        btnCBNext.IsEnabled = true;
                    }
                    // In XLTOption mode Prev is enabled according to lstTempCalls, not the
                    // ChartMode collection used for the clamp above.
                    if (lsChartBookContainer.lstTempCalls.Count > 1)
                    {
                        btnCBPrev.IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
            return lsChartBookContainer;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove lets the window be dragged from any spot. It throws
                // InvalidOperationException when the left button is not down, and that case is
                // logged here.
                DragMove();
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// On EDGE in MyAnalysis mode, when the timer exists and is stopped and play was checked
        /// while the parent is not paused, it restarts the timer, switches the play and pause items
        /// to paused and calls SetPlayMode(false).
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                if (lsBaseContainer == null)
                {
                    return;
                }

                GraphContainer gcainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);
                if (Constants.AppPlatform.Equals("EDGE"))
                {
                    if (gcainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis && gcainer.aTimer != null)
                    {
                        if (!gcainer.aTimer.Enabled)
                        {
                            if (lsBaseContainer.tsPlay.Checked && !gcainer.IsPaused)
                            {
                                gcainer.StartOrStopTimer(true);
                                lsBaseContainer.tsPlay.Checked = false;
                                lsBaseContainer.tsPause.Checked = true;
                                lsBaseContainer.SetPlayMode(false);
                            }
                        }
                    }
                }
                // The chart is moved back and the saved page index is applied before focus is
                // handed back.
                lsBaseContainer.MoveToChart(false);
                lsBaseContainer.SetChartBookMyAnalysisIndex(TmpChartPageIndex);
                // Focus goes back to the parent chart only while the analysis window is hidden,
                // matching the test in Window_Loaded.
                if (!lsBaseContainer.wndMyAnalysis.IsVisible)
                {
                    GeneralMethods.SetFocusChart(gcainer);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// Uses the MyAnalysis index and lstChartPage whatever the mode, disables Next, shows the
        /// scrip and refreshes the title without calling MoveToChart. An empty list sets the index
        /// to -1.
        /// </summary>
        public void MoveToLastScripOfChartBook()
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                GraphContainer gcontainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);
                lsBaseContainer.SetChartBookMyAnalysisIndex(gcontainer.lstChartPage.Count - 1);
                btnCBNext.IsEnabled = false;
                GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, true);
                GeneralMethods.SetFocusChart(lsBaseContainer);
                SetChartBookTtle(lsBaseContainer, gcontainer);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, "Error due to : " + ex.ToString());
            }
        }

        /// <summary>
        /// Sets the MyAnalysis index to 0 whatever the mode. The test below changes it only when
        /// the list holds one page or none: one page gives 0 again, an empty list gives -1.
        /// </summary>
        public void MoveToFirstScripOfChartBook()
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                GraphContainer gcontainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);

                lsBaseContainer.SetChartBookMyAnalysisIndex(0);
                if (lsBaseContainer.GetChartBookMyAnalysisIndex() >= gcontainer.lstChartPage.Count - 1)
                {
                    lsBaseContainer.SetChartBookMyAnalysisIndex(gcontainer.lstChartPage.Count - 1);
                }

                GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, true);
                GeneralMethods.SetFocusChart(lsBaseContainer);
                SetChartBookTtle(lsBaseContainer, gcontainer);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }

        /// <summary>
        /// Clicking the caption label or the panel hands keyboard focus back to the current-scrip
        /// button; StackPanel_MouseDown does the same below.
        /// </summary>
        private void lblOpenChart_GotFocus(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(btnCurrentScrip);
        }

        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Keyboard.Focus(btnCurrentScrip);
        }

        /// <summary>
        /// Shows the current scrip with false, then replaces a hidden analysis window with a new
        /// ChartBookWindow bound to the parent container and titled from that container's
        /// ToolWindow. If wndMyAnalysis is null, no window is opened.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GraphBaseContainer lsBaseContainer = (GraphBaseContainer)Tag;
                GraphContainer lsContainer = (GraphContainer)GeneralMethods.ParentWindow(lsBaseContainer);

                GraphBaseContainer.BtnCurrentScrip_Click_Common(lsBaseContainer, false);
                if (lsBaseContainer.wndMyAnalysis != null)
                {
                    if (!lsBaseContainer.wndMyAnalysis.IsVisible)
                    {
                        lsBaseContainer.wndMyAnalysis = new ChartBookWindow();
                        lsBaseContainer.wndMyAnalysis.SetGraphBaseControl(lsContainer);
                        lsBaseContainer.wndMyAnalysis.SetMyAnalysisCaption(((ToolWindow)GeneralMethods.ParentWindow(lsContainer)).Title);
                        lsBaseContainer.wndMyAnalysis.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ExceptionLog(this, "GeneralException" + ex.ToString());
            }
        }
    }
}
