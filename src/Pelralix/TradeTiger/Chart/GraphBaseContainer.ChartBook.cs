using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.Chart
{
    // The chart book's two windows of this panel (its scrip list and its navigation bar), and the chart book the
    // window's Chart Book list makes: its pages are the
    // chart's lstChartPage, its name is shown on the list's chart book item (btnChartBookName), its current page is
    // ChartPageIndex; showing a page asks the chart's owner to put the page's scrip on the chart
    // (OnChangeScripForChartBook).
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        public ChartBookWindow cbw = new ChartBookWindow();
        public ChartBook ChartBookControl = new ChartBook();

        /// <summary>The chart the chart book works on (the window's chart).</summary>
        public GraphContainer GetGraphContainer()
        {
            return anz;
        }

        /// <summary>The name of the chart book shown (the list's chart book item).</summary>
        public string ChartBookName
        {
            get { return btnChartBookName.Text; }
        }

        /// <summary>Makes the page at index the chart book's current page.</summary>
        public void SetCurrentPage(int index)
        {
            ChartPageIndex = index;
        }

        /// <summary>
        /// The chart book shows its current page: the page's scrip is put on the chart (when fromChartBook) and the
        /// chart book's navigation bar shows over the chart with the page's place in the book.
        /// </summary>
        public void ShowChartPage(bool fromChartBook, string source, bool fromCurrentChartBookName)
        {
            if (anz == null || anz.lstChartPage.Count == 0)
            {
                return;
            }
            if (ChartPageIndex < 0 || ChartPageIndex >= anz.lstChartPage.Count)
            {
                ChartPageIndex = 0;
            }
            ChartPage page = anz.lstChartPage[ChartPageIndex];
            if (fromChartBook && OnChangeScripForChartBook != null)
            {
                OnChangeScripForChartBook(anz.GraphKey, page.PageKey, anz);
            }
            if (!ChartBookControl.IsVisible)
            {
                ChartBookControl = new ChartBook();
            }
            ChartBookControl.Tag = this;
            ChartBookControl.btnCurrentScrip.Tag = page;
            ChartBookControl.btnCurrentScrip.Content = page.ScripName;
            ChartBookControl.Show();
        }

        /// <summary>The chart book's scrip list of the My Analysis mode (the window the chart book's search shows).</summary>
        public ChartBookWindow wndMyAnalysis
        {
            get { return cbw; }
            set { cbw = value; }
        }

        /// <summary>
        /// The XLT option calls the chart book steps through in the XLT option mode (their count bounds its XLT option
        /// index). Nothing fills it here: the XLT option calls stay with the XLT screens.
        /// </summary>
        public List<Pelralix.TradeTiger.XltOption.XltOptCall> ChartMode { get; } = new List<Pelralix.TradeTiger.XltOption.XltOptCall>();

        /// <summary>The page index of the My Analysis and Stock Investor modes (the chart's pages).</summary>
        public int GetChartBookMyAnalysisIndex()
        {
            return ChartPageIndex;
        }

        public void SetChartBookMyAnalysisIndex(int index)
        {
            ChartPageIndex = index;
        }

        /// <summary>The index of the Ignite and XLT call modes (lstTempCalls).</summary>
        public int GetChartBookLinkIndex()
        {
            return IgCallIndex;
        }

        public void SetChartBookLinkIndex(int index)
        {
            IgCallIndex = index;
        }

        /// <summary>The index of the XLT option mode.</summary>
        public int GetChartBookXLTOptionIndex()
        {
            return XltOptCallIndex;
        }

        public void SetChartBookXLTOptionIndex(int index)
        {
            XltOptCallIndex = index;
        }

        /// <summary>The chart book's pages (the chart's), with their count and the number of the page shown.</summary>
        public List<ChartPage> GetChartBookScrips(GraphContainer gc, ref int calledIDCount, ref int noOfScripsExecuted)
        {
            calledIDCount = gc.lstChartPage.Count;
            noOfScripsExecuted = ChartPageIndex + 1;
            return gc.lstChartPage;
        }

        /// <summary>The chart book's pages the scrip list shows, with their count and the window's left edge on the screen.</summary>
        public List<ChartPage> WindowLocationChartBook(GraphContainer gc, out int count, out int left)
        {
            count = gc.lstChartPage.Count;
            left = PointToScreen(System.Drawing.Point.Empty).X;
            return gc.lstChartPage;
        }

        /// <summary>
        /// The chart book shows the entry at its index for the chart's mode: a page of the chart (My Analysis, Stock
        /// Investor) or the scrip of an Ignite call (the Ignite and XLT call modes); the bar's current scrip is that entry.
        /// </summary>
        public static void BtnCurrentScrip_Click_Common(GraphBaseContainer graphBase, bool isMove, string force = null)
        {
            GraphContainer gc = graphBase.anz;
            if (gc == null)
            {
                return;
            }
            if ((int)gc.ChartMode == 0 || gc.ChartMode == WinFormChartConstant.Mode.IgniteLevels || gc.ChartMode == WinFormChartConstant.Mode.XLTCalls)
            {
                if (graphBase.IgCallIndex >= 0 && graphBase.IgCallIndex < graphBase.lstTempCalls.Count)
                {
                    IgniteCallTemp call = graphBase.lstTempCalls[graphBase.IgCallIndex];
                    ChartPage page = graphBase.NewChartPage(call.Exchange, call.ScripCode.ToString(), call.ScripName);
                    if (graphBase.OnChangeScripForChartBook != null)
                    {
                        graphBase.OnChangeScripForChartBook(gc.GraphKey, page.PageKey, gc);
                    }
                    graphBase.ChartBookControl.btnCurrentScrip.Tag = page;
                    graphBase.ChartBookControl.btnCurrentScrip.Content = page.ScripName;
                }
                return;
            }
            graphBase.ShowChartPage(true, force, false);
        }

        /// <summary>The chart book steps back one entry (the bar's previous button).</summary>
        public static void BtnPrevScrip_Click_Common(ChartBook chartBook, object sender, System.Windows.RoutedEventArgs e)
        {
            chartBook.btnPrevScrip_Click(sender, e);
        }

        /// <summary>The chart book steps on one entry (the bar's next button).</summary>
        public static void BtnNextScrip_Click_Common(ChartBook chartBook, object sender, System.Windows.RoutedEventArgs e)
        {
            chartBook.btnNextScrip_Click(sender, e);
        }

        /// <summary>The chart takes the focus (true) or the chart book's bar keeps it.</summary>
        public void MoveToChart(bool toChart)
        {
            if (toChart)
            {
                GeneralMethods.SetFocusChart(this);
            }
            else
            {
                ChartBookControl.Activate();
            }
        }

        /// <summary>The chart book plays its pages (Pause shows) or not (Play shows).</summary>
        public void SetPlayMode(bool isPlaying)
        {
            tsPlay.Visible = !isPlaying;
            tsPause.Visible = isPlaying;
        }

        /// <summary>The chart book shows the entry at that index in the Ignite and XLT call modes.</summary>
        public void ChangeScreenForScriptCode(int index)
        {
            SetChartBookLinkIndex(index);
            BtnCurrentScrip_Click_Common(this, true);
        }

        /// <summary>The chart book shows the entry at that index in the XLT option mode.</summary>
        public void ChangeOptionScreenForScriptCode(int index)
        {
            SetChartBookXLTOptionIndex(index);
            BtnCurrentScrip_Click_Common(this, true);
        }

        /// <summary>The chart book shows the page at that index in the My Analysis and Stock Investor modes.</summary>
        public void ChangeFundScreenForScriptCode(int index)
        {
            SetChartBookMyAnalysisIndex(index);
            BtnCurrentScrip_Click_Common(this, true);
        }

        /// <summary>After a page is picked in the scrip list: the list closes and the bar's caption shows the page.</summary>
        public void ResetChartBook(bool isReset, string action, bool isFromChartBook)
        {
            cbw.Hide();
            ChartBookControl.SetChartBookTtle(this, anz);
        }

        /// <summary>
        /// Makes a chart book of the pages under the name given: they become the chart's pages, the item they were
        /// picked with is ticked (the other sources are not), the page of the chart's scrip (else the first) is the
        /// current page and is shown.
        /// </summary>
        private void LoadChartBook(string chartBookName, IEnumerable<ChartPage> pages, ToolStripMenuItem item)
        {
            anz.lstChartPage = pages.ToList();
            btnChartBookName.Text = chartBookName;
            if (anz.ChartMode != WinFormChartConstant.Mode.StockInvestor)
            {
                tsMyAnalysis_Click(this, EventArgs.Empty);
            }
            foreach (ToolStripItem source in tsChartBookListMain.DropDownItems)
            {
                ToolStripMenuItem menuItem = source as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.Checked = menuItem == item || menuItem == item.OwnerItem;
                }
            }
            int index = anz.lstChartPage.FindIndex(p => p.PageKey.Exchange == anz.GraphKey.Exchange && p.PageKey.ScripCode == anz.GraphKey.ScripCode);
            SetCurrentPage(index < 0 ? 0 : index);
            ShowChartPage(index < 0, null, false);
        }

        /// <summary>A page of the scrip of an exchange, its chart at the chart's interval.</summary>
        private ChartPage NewChartPage(string exchange, string scripCode, string scripName)
        {
            GraphKey key = new GraphKey();
            key.Exchange = exchange;
            key.ScripCode = scripCode;
            key.ScripName = scripName;
            key.DataType = anz.GraphKey.DataType;
            key.Interval = anz.GraphKey.Interval;
            return new ChartPage { PageKey = key, ScripName = string.IsNullOrEmpty(scripName) ? scripCode : scripName };
        }

        /// <summary>The Chart Book button shows the chart book's scrip list (the chart's pages) beside the chart.</summary>
        private void tsChartBookListMain_Click(object sender, EventArgs e)
        {
            btnChartBookName_Click(sender, e);
        }

        /// <summary>The Chart Book list opens with the client's market watches listed again.</summary>
        public void tsChartBookList_DropDownOpened(object sender, EventArgs e)
        {
            SetPortfolioWatchlist();
            this.tsChartBookListMain.ToolTipText = string.Empty;
        }

        /// <summary>The chart book's item shows its scrip list (ChartBookWindow) for the chart, when it has pages.</summary>
        public void btnChartBookName_Click(object sender, EventArgs e)
        {
            if (anz == null || anz.lstChartPage.Count == 0)
            {
                return;
            }
            if (!cbw.IsVisible)
            {
                cbw = new ChartBookWindow();
            }
            cbw.DataContext = anz;
            cbw.Show();
            cbw.Activate();
        }

        /// <summary>
        /// Last Viewed 10 Scrips: the charts last viewed (the chart keys the charts record in the chart settings,
        /// ChartSettings.lstLastViewd10Charts, newest first) become the chart book.
        /// </summary>
        public void tsLastViewd10Scrips_Click(object sender, EventArgs e)
        {
            LoadChartBook(tsLastViewd10ScripsSub.Text, ChartPages(ChartSettings.Current.lstLastViewd10Charts), tsLastViewd10ScripsSub);
        }

        /// <summary>The pages of chart keys as their text holds them (GraphKey.ToString).</summary>
        private IEnumerable<ChartPage> ChartPages(IEnumerable<string> keys)
        {
            return keys.Select(text => new GraphKey(text)).Select(key => NewChartPage(key.Exchange, key.ScripCode, key.ScripName));
        }

        /// <summary>The keys of the favourite charts, as the chart settings keep them (ocFavoriteChartPages, one a line).</summary>
        private static List<string> FavoriteCharts
        {
            get { return (ChartSettings.Current.ocFavoriteChartPages ?? string.Empty).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList(); }
            set { ChartSettings.Current.ocFavoriteChartPages = string.Join(Environment.NewLine, value); }
        }

        /// <summary>A market watch of the Saved Market Watch list: its scrips become the chart book.</summary>
        private void LoadMarketWatchChartBook(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            Pelralix.TradeTiger.MarketWatch.MarketWatchControl watch;
            if (!TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(item.Text, out watch))
            {
                return;
            }
            LoadChartBook(item.Text, watch.marketWatchItems.Select(tick => NewChartPage(tick.ExchangeName, tick.ScripCode, tick.ScripName)), item);
        }

        /// <summary>Favorite Stock List marks the chart's scrip as a favourite, or a favourite no more.</summary>
        private void tsFavoriteMain_Click(object sender, EventArgs e)
        {
            List<string> favorites = FavoriteCharts;
            string key = anz.GraphKey.ToString();
            if (!favorites.Remove(key))
            {
                favorites.Add(key);
            }
            FavoriteCharts = favorites;
            tsFavoriteMain.Checked = favorites.Contains(key);
        }

        /// <summary>Favorite Stocks: the favourite charts become the chart book.</summary>
        private void tsFavoriteStocksSub_Click(object sender, EventArgs e)
        {
            LoadChartBook(tsFavoriteStocksSub.Text, ChartPages(FavoriteCharts), tsFavoriteStocksSub);
        }

        /// <summary>Chart Book Settings: the chart's settings (its chart book tab among them).</summary>
        private void tsChartBookSettingsSub_Click(object sender, EventArgs e)
        {
            anz.mnuSettings.PerformClick();
        }

        /// <summary>
        /// The scrips that have news or events of the type become the chart book, one page a scrip (as the chart's
        /// news and events hold them, NewsAndEventsHolder).
        /// </summary>
        private void LoadNewsChartBook(ToolStripMenuItem item, Constants.NewsTypes newsType)
        {
            LoadChartBook(item.Text, NewsAndEventsHolder.LstChartNewsAndEvents.Where(news => news.NewsType == newsType && !string.IsNullOrEmpty(news.ScripCode))
                .GroupBy(news => news.Exchange + "$" + news.ScripCode).Select(group => NewChartPage(group.First().Exchange, group.First().ScripCode, group.First().ScripName)), item);
        }

        private void tsFNA_Click(object sender, EventArgs e)
        {
            LoadNewsChartBook(tsFNA, Constants.NewsTypes.FN);
        }

        private void tsEarnings_Click(object sender, EventArgs e)
        {
            LoadNewsChartBook(tsEarnings, Constants.NewsTypes.ER);
        }

        private void tsCorporateActionEvents_Click(object sender, EventArgs e)
        {
            LoadNewsChartBook(tsCorporateActionEvents, Constants.NewsTypes.CE);
        }

        private void tsNewsType_Click(object sender, EventArgs e)
        {
            LoadNewsChartBook(tsNewsType, Constants.NewsTypes.Nw);
        }

        private void tsIPO_Click(object sender, EventArgs e)
        {
            LoadNewsChartBook(tsIPO, Constants.NewsTypes.I);
        }

        private void tsFutureCorporateEvents_Click(object sender, EventArgs e)
        {
            LoadNewsChartBook(tsFutureCorporateEvents, Constants.NewsTypes.FE);
        }
    }
}
