/*
 * Chart-book switching and favourite-chart handling for a chart container's tool strip. Each
 * loader follows the same steps. It rebuilds anz.lstChartPage from a source: the last-viewed list,
 * a binary .pfcdw file, or the shared favourites collection. It sets SelectedIndex and, for some
 * sources, calls InitMultiChart. It then moves the check marks among the chart-book menu items and
 * finishes with EnableDisableMarketWatch and LoadDropDown on the caption held in aoj. Favourite
 * toggling changes CommonGlobal.Reference.ocFavoriteChartPages, saves a clone of the global
 * settings to FavoriteCharts.settings, and refreshes the favourites book if it is the one shown.
 * Each handler reports its exceptions through GeneralEvents instead of rethrowing them.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;using Pelralix.TradeTiger.Indicators;using Pelralix.TradeTiger.OrderServices;using Pelralix.TradeTiger.Research;using Pelralix.TradeTiger.Tools;using DevExpress.Xpf.Grid;using System;using System.Collections.Generic;using System.Drawing;using System.IO;using System.Linq;using System.Windows.Forms;
using System.Collections;
using System.Collections.ObjectModel;
using System.Runtime.Serialization.Formatters.Binary;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Fills the chart book from CommonGlobal.Reference.lstLastViewd10Charts and selects the
        /// page that matches the current chart. This method does not call InitMultiChart or
        /// LoadDropDown.
        /// </summary>
        private void LoadLastViewedChartBook(object sender)
        {
            try
            {
                // The hidden label receives the caption from before the switch, because the
                // caption is overwritten two lines later.
                this.ChartBookControl.HiddenLbl.Content = this.aoj.Text;
                ToolStripMenuItem item = (ToolStripMenuItem) sender;
                // A null sender casts to a null item and falls back to the placeholder caption. A
                // sender of any other type throws InvalidCastException, which the catch below
                // reports.
                this.aoj.Text = item != null ? item.Text : "<<Select Chart>>";
                // The pages are copied one by one, so lstChartPage is a separate list that holds
                // the same ChartPage references.
                this.anz.lstChartPage.Clear();
                List<ChartPage>.Enumerator enumerator = CommonGlobal.Reference.lstLastViewd10Charts.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ChartPage current     = enumerator.Current;
                        this.anz.lstChartPage.Add(current);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
                // An empty last-viewed list leaves lstChartPage empty and does not change
                // SelectedIndex or the menu checks.
                if (CommonGlobal.Reference.lstLastViewd10Charts.Count > 0)
                {
                    // The index defaults to 0, so when no page matches, the first page is
                    // selected. For example, if the current exchange and token are at position 3
                    // of the list, num becomes 3; if they appear nowhere, num stays 0.
                    var num   = 0;
                    enumerator = CommonGlobal.Reference.lstLastViewd10Charts.GetEnumerator();
                    ChartPage current2;
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            current2 = enumerator.Current;
                            // A page matches only when both Exchange and Token equal those of the
                            // current GraphKey. The loop breaks at the first match, so that
                            // match's index is the one used.
                            if (current2.PageKey.Exchange == this.anz.GraphKey.Exchange)
                            {
                                if (current2.PageKey.Token == this.anz.GraphKey.Token)
                                {
                                    num = CommonGlobal.Reference.lstLastViewd10Charts.IndexOf(current2);
                                    break;
                                }
                            }
                        }
                    }
                    finally
                    {
                        enumerator.Dispose();
                    }
                    this.SelectedIndex = num;
                    // The check marks move to the last-viewed item: every predefined market-watch
                    // item is unchecked, favourites are unchecked, and last-viewed is checked.
                    IEnumerator enumerator2 = this.tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems.GetEnumerator();
                    try
                    {
                        while (enumerator2.MoveNext())
                        {
                            object current3 = enumerator2.Current;
                            ((ToolStripMenuItem) current3).Checked = false;
                        }
                    }
                    finally
                    {
                        IDisposable disposable = enumerator2 as IDisposable;
                        disposable?.Dispose();
                    }
                    this.tsFavoriteStocksSub.Checked   = false;
                    this.tsLastViewd10ScripsSub.Checked = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_ToStrip_ItemClicked: "                        + ex);
            }
        }

        /// <summary>
        /// Menu handler for a saved chart book. The clicked item's text is used as the book name
        /// and as the file name.
        /// </summary>
        private void SavedChartBookItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The caption from before the switch is kept in the hidden label before
                // LoadSavedMWChartBook overwrites it.
                this.ChartBookControl.HiddenLbl.Content = this.aoj.Text;
                var tool     = (ToolStripMenuItem) sender;
                this.LoadSavedMWChartBook(tool.Text);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this.anz, "TS_Saved_item_Click: "                           + ex);
            }
        }

        /// <summary>
        /// Loads a saved market-watch list from disk and opens one chart page for each of its
        /// items.
        /// </summary>
        public void LoadSavedMWChartBook(string chartBookName) {
            try
            {
                this.aoj.Text = chartBookName;
                var text = string.Empty;
                // The path is ChartsFolder plus the name plus the .pfcdw extension; for example,
                // "Banks" opens ChartsFolder + "Banks.pfcdw".
                text = FoldersPath.Reference.ChartsFolder + chartBookName
                                                                   + ".pfcdw";
                var list = new List<MarketWatchItem>();
                // A missing file throws here, before lstChartPage is cleared. The catch then
                // reports the error and the pages already shown stay in place, although the
                // caption has already changed.
                using (Stream tool = new FileStream(text, FileMode.Open, FileAccess.Read))
                {
                    // A zero-length file is not deserialized, and the empty list leads to an empty
                    // chart book further down.
                    if (tool.Length != 0L)
                    {
                        var obj = new BinaryFormatter();
                        list = (List<MarketWatchItem>) obj.Deserialize(tool);
                    }
                }
                // Each page takes only Token and Exchange from the saved item. The chart type,
                // offer type, time frame, start time and EOD settings are copied from the chart
                // shown now, so all pages in the book share its settings.
                this.anz.lstChartPage.Clear();
                List<MarketWatchItem>.Enumerator enumerator = list.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        MarketWatchItem current = enumerator.Current;
                        var             graphKey2 = new GraphKey(){
                                                Token         = current.Token,
                                                Exchange  = current.ExchangeName,
                                                DefaultType   = this.anz.GraphKey.DefaultType,
                                                MarketOfferType     = this.anz.GraphKey.MarketOfferType,
                                                TimeFrameType = this.anz.GraphKey.TimeFrameType,
                                                FromDateTime  = this.anz.GraphKey.FromDateTime,
                                                IsEODChart    = this.anz.GraphKey.IsEODChart,
                                                EODChartPeriod  = this.anz.GraphKey.EODChartPeriod
                                            };
                        this.anz.lstChartPage.Add(new ChartPage(graphKey2, current.GetChartSymbol(), false, 0L));
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
                // When the file yields no items, selection, InitMultiChart and the menu updates
                // are skipped, but the market watch and drop-down are still refreshed with the
                // empty list.
                if (this.anz.lstChartPage.Count > 0)
                {
                    this.SelectedIndex = 0;
                    // SelectedIndex is set to 0 before InitMultiChart runs, so the multi-chart
                    // view starts at the first saved item.
                    this.InitMultiChart(true, null, false);
                    IEnumerator enumerator2 = this.tsSavedMarketWatchSub.DropDownItems.GetEnumerator();
                    try
                    {
                        while (enumerator2.MoveNext())
                        {
                            var otoolStripMenuItem = (ToolStripMenuItem) enumerator2.Current;
                            // Only the saved item whose text equals the book name is checked. The
                            // checks on other saved items are left as they are.
                            if (otoolStripMenuItem.Text == chartBookName)
                            {
                                otoolStripMenuItem.Checked = true;
                                break;
                            }
                        }
                    }
                    finally
                    {
                        IDisposable disposable = enumerator2 as IDisposable;
                        disposable?.Dispose();
                    }
                    // The last-viewed, favourites and predefined entries are unchecked so that
                    // they do not stay checked alongside the saved book.
                    if (this.tsLastViewd10ScripsSub.Checked)
                    {
                        this.tsLastViewd10ScripsSub.Checked = false;
                    }
                    if (this.tsFavoriteStocksSub.Checked)
                    {
                        this.tsFavoriteStocksSub.Checked = false;
                    }
                    enumerator2 = this.tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems.GetEnumerator();
                    try
                    {
                        while (enumerator2.MoveNext())
                        {
                            object current2 = enumerator2.Current;
                            ((ToolStripMenuItem) current2).Checked = false;
                        }
                    }
                    finally
                    {
                        IDisposable disposable = enumerator2 as IDisposable;
                        disposable?.Dispose();
                    }
                }
                // These two calls run whether or not any pages were loaded, and they use the new
                // caption and page list.
                this.EnableDisableMarketWatch(this.aoj.Text);
                this.LoadDropDown(this.anz.lstChartPage);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this.anz, "TS_SavedMW_item_Click: "                                    + ex);
            }
        }

        /// <summary>
        /// Toggles the favourite state of the chart shown now, matched by exchange and token. It
        /// then saves the settings and refreshes views that depend on the favourites.
        /// </summary>
        private void FavoriteMain_Click(object sender, EventArgs e) {
            try
            {
                // anz is re-read from Parent, so this handler and later calls use the current
                // parent GraphContainer.
                this.anz = (GraphContainer) this.Parent;
                var num           = 0;
                // cpage describes the current chart; it is either added itself or used as the
                // template for the added copy.
                var cpage = new ChartPage(this.anz.GraphKey, this.anz.Script, false, 0L);
                // When no favourites collection exists yet, a new one is created. Since it starts
                // empty, the count below is 0 and the current chart always becomes the first
                // favourite.
                if (CommonGlobal.Reference.ocFavoriteChartPages == null)
                {
                    CommonGlobal.Reference.ocFavoriteChartPages = new ObservableCollection<ChartPage>();
                    cpage.IsFavourite                            = true;
                    var count = CommonGlobal.Reference.ocFavoriteChartPages.Count(
                                   this.A);
                    if (count == 0)
                    {
                        CommonGlobal.Reference.ocFavoriteChartPages.Add(cpage);
                    }
                    this.tsFavoriteMain.Text = "Mark as Favorite";
                }
                else
                {
                    // A snapshot of the favourites is taken because entries are removed from the
                    // live collection further down. Removing from an ObservableCollection while
                    // enumerating it makes the enumerator throw InvalidOperationException.
                    List<ChartPage> list = new List<ChartPage>();
                    IEnumerator<ChartPage> enumerator = CommonGlobal.Reference.ocFavoriteChartPages.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            var current = enumerator.Current;
                            list.Add(current);
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }
                    // num counts the favourites whose exchange and token match the current chart.
                    // Zero means the chart is not yet a favourite.
                    enumerator = CommonGlobal.Reference.ocFavoriteChartPages.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            var current2 = enumerator.Current;
                            if (current2.PageKey.Exchange == this.anz.GraphKey.Exchange)
                            {
                                if (current2.PageKey.Token == this.anz.GraphKey.Token)
                                {
                                    num++;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }
                    if (num == 0)
                    {
                        // The limit check runs only when adding. With 51 or more entries the
                        // message is shown and the method returns, so the settings save and the
                        // refreshes below are skipped; with exactly 50 entries the add goes ahead,
                        // which makes 51.
                        if (CommonGlobal.Reference.ocFavoriteChartPages.Count > 50)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Upto 50 Charts Maintain in Favorites");
                            return;
                        }
                        cpage.IsFavourite = true;
                        // A new ChartPage is built from cpage's key, name and EOD flag, and that
                        // new object is the one stored in the collection.
                        var chartPage = new ChartPage(cpage.PageKey, cpage.ScripName, cpage.IsEodActive,
                                                  0L);
                        CommonGlobal.Reference.ocFavoriteChartPages.Add(chartPage);
                        this.tsFavoriteMain.Text         = "Mark as Favorite";
                        this.tsFavoriteMain.Image     = Resources.unFavorite;
                        this.tsFavoriteMain.ToolTipText = "Remove from Favorite";
                    }
                    else
                    {
                        // index ends as the position of the last matching favourite, because the
                        // loop has no break.
                        var index = -1;
                        enumerator = CommonGlobal.Reference.ocFavoriteChartPages.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                var current3 = enumerator.Current;
                                if (current3.PageKey.Exchange == this.anz.GraphKey.Exchange)
                                {
                                    if (current3.PageKey.Token == this.anz.GraphKey.Token)
                                    {
                                        index = CommonGlobal.Reference.ocFavoriteChartPages.IndexOf(current3);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                enumerator.Dispose();
                            }
                        }
                        // The loop runs over the snapshot, so removing from the live collection at
                        // index does not upset it. With a single match, exactly that entry is
                        // removed.
                        List<ChartPage>.Enumerator enumerator2 = list.GetEnumerator();
                        try
                        {
                            while (enumerator2.MoveNext())
                            {
                                var current4 = enumerator2.Current;
                                if (current4.PageKey.Exchange == this.anz.GraphKey.Exchange)
                                {
                                    if (current4.PageKey.Token == this.anz.GraphKey.Token)
                                    {
                                        CommonGlobal.Reference.ocFavoriteChartPages.RemoveAt(index);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            enumerator2.Dispose();
                        }
                        this.tsFavoriteMain.Text         = "Mark as Favorite";
                        this.tsFavoriteMain.Image     = Resources.Favorite;
                        this.tsFavoriteMain.ToolTipText = "Mark as Favorite";
                    }
                }
                // A clone of the global settings object, cast to ChartSettings, is written to disk
                // so the favourites survive a restart.
                var chartSettings = (ChartSettings) CommonGlobal.Reference.Clone();
                this.SerializeGraphSettings(chartSettings);
                // If the favourites book is the one shown, it is rebuilt. Passing a null EventArgs
                // marks this as an internal call inside FavoriteStocksSub_Click.
                if (this.aoj.Text == "Favorite Stocks")
                {
                    this.FavoriteStocksSub_Click(this.tsFavoriteStocksSub, null);
                }
                this.MarketWatchForGalaxy();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this.anz, "TS_Favorite_Click: "                           + ex);
            }
        }

        /// <summary>
        /// Writes the given settings with BinaryFormatter to ChartsFolder +
        /// "FavoriteCharts.settings". It returns true on success. On any exception it reports the
        /// message and stack trace and returns false.
        /// </summary>
        public bool SerializeGraphSettings(ChartSettings obj)
        {
            try
            {
                // FileMode.Create replaces any existing file, so each save overwrites the earlier
                // favourites.
                Stream stream = new FileStream(FoldersPath.Reference.ChartsFolder
                                               + "FavoriteCharts.settings", FileMode.Create);
                new BinaryFormatter().Serialize(stream, obj);
                stream.Close();
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "Error while Serialization: Function:SerializeGraphSettings: "
                                                                 + ex.Message
                                                                 + ", "
                                                                 + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Opens the favourites book, using the sender's text as the caption.
        /// </summary>
        private void FavoriteStocksSub_Click(object sender, EventArgs e)
        {
            try
            {
                var toolStripMenuItem = (ToolStripMenuItem) sender;
                // A null EventArgs means the call came from code such as FavoriteMain_Click rather
                // than a real menu click. That choice sets the invokeFrom value checked in
                // OpenFavoriteStockChartBook.
                if (e == null)
                {
                    this.OpenFavoriteStockChartBook("Favorite Stocks", toolStripMenuItem.Text);
                }
                else
                {
                    this.OpenFavoriteStockChartBook("FromMenuClick", toolStripMenuItem.Text);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_tsFavoriteStocks_Sub_Click: "                           + ex.Message + ", " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the chart book from CommonGlobal.Reference.ocFavoriteChartPages and selects the
        /// first page.
        /// </summary>
        public void OpenFavoriteStockChartBook(string invokeFrom, string ChartBookName = "Favorite Stocks")
        {
            try
            {
                // The page list is cleared and the caption is set before the favourites are read.
                // If the favourites collection is null, GetEnumerator throws after these steps,
                // and the catch leaves the book empty without refreshing the market watch.
                this.anz.lstChartPage.Clear();
                this.aoj.Text = ChartBookName;
                IEnumerator<ChartPage> enumerator = CommonGlobal.Reference.ocFavoriteChartPages.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var current = enumerator.Current;
                        // As with saved books, only Token and Exchange come from the favourite.
                        // The other key fields come from the chart shown now, and the favourite's
                        // ScripName is used as the page symbol.
                        var           graphKey      = new GraphKey()
                                                          {
                                                  Token         = current.PageKey.Token,
                                                  Exchange  = current.PageKey.Exchange,
                                                  DefaultType   = this.anz.GraphKey.DefaultType,
                                                  MarketOfferType     = this.anz.GraphKey.MarketOfferType,
                                                  TimeFrameType = this.anz.GraphKey.TimeFrameType,
                                                  FromDateTime  = this.anz.GraphKey.FromDateTime,
                                                  IsEODChart    = this.anz.GraphKey.IsEODChart,
                                                  EODChartPeriod  = this.anz.GraphKey.EODChartPeriod
                                              };
                        var chartPage = new ChartPage(graphKey, current.ScripName, false, 0L);
                        this.anz.lstChartPage.Add(chartPage);
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
                // Nothing is checked, selected or initialised for an empty favourites collection,
                // but the market watch and drop-down are still refreshed.
                if (this.anz.lstChartPage.Count > 0)
                {
                    this.tsFavoriteStocksSub.Checked = true;
                    this.SelectedIndex = 0;
                    // The internal call path ("Favorite Stocks") passes "FromMenuClick" to
                    // InitMultiChart, and a real menu click passes null.
                    if (invokeFrom == "Favorite Stocks")
                    {
                        this.InitMultiChart(true, "FromMenuClick", false);
                    }
                    else
                    {
                        this.InitMultiChart(true, null, false);
                    }
                    IEnumerator enumerator2 = this.tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems.GetEnumerator();
                    try
                    {
                        while (enumerator2.MoveNext())
                        {
                            object current2 = enumerator2.Current;
                            ((ToolStripMenuItem) current2).Checked = false;
                        }
                    }
                    finally
                    {
                        IDisposable disposable = enumerator2 as IDisposable;
                        disposable?.Dispose();
                    }
                    if (this.tsLastViewd10ScripsSub.Checked)
                    {
                        this.tsLastViewd10ScripsSub.Checked = false;
                    }
                }
                // Refreshes the market watch and page drop-down from the caption and page list set
                // above.
                this.EnableDisableMarketWatch(this.aoj.Text);
                this.LoadDropDown(this.anz.lstChartPage);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "OpenFavoriteStockChartBook: "                           + ex.Message + ", " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards the click's EventArgs to anz.ShowResearchTips with the "Technical" category.
        /// </summary>
        private void TechnicalTips_Click(object sender, EventArgs e)
        {
            try
            {
                this.anz.ShowResearchTips("Technical", e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_tsFavoriteStocks_Sub_Click: "                           + ex.Message + ", " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Delegates to OpenObjectWatch and reports any exception it throws.
        /// </summary>
        private void OpenObjectWatch_Click(object sender, EventArgs e)
        {
            try
            {
                this.OpenObjectWatch();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_tsOpenObjectWatch_Click: "                           + ex.Message + ", " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Resumes the chart. IsPaused, PanelPlayPause and the buffer-image call all get the
        /// opposite values to Pause_Click, and the Play button is swapped for Pause.
        /// </summary>
        private void Play_Click(object sender, EventArgs e)
        {
            try
            {
                // anz is refreshed from Parent before use, as in the other handlers that change
                // the chart's state.
                this.anz = (GraphContainer) this.Parent;
                this.anz.IsPaused = false;
                this.PanelPlayPause(false);
                this.anz.graphPanelChartBufferImg(true);
                this.tsPlay.Visible              = false;
                this.tsPause.Visible              = true;
                this.tsPause.Enabled = true;
                this.tsPause.Enabled = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_Start_Click: "                           + ex.Message + ", " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Enables or disables the drawing and annotation tools as a group, then passes the flag on
        /// to band-price calculation and the zone, entry, stop-loss and target sub-items.
        /// </summary>
        public void EnableDisableAutoNavigationMode(bool flag)
        {
            try
            {
                this.anz = (GraphContainer) this.Parent;
                // When flag is false, every listed tool is disabled, including apo and app.
                if (!flag)
                {
                    this.tsRemoveToolsMain.Enabled         = flag;
                    this.tsDemandZoneMain.Enabled         = flag;
                    this.tsSupplyZoneMain.Enabled         = flag;
                    this.tsEntryM1.Enabled         = flag;
                    this.tsStoplossMain.Enabled         = flag;
                    this.tsTargetMain.Enabled         = flag;
                    this.tsHorizontalLineMain.Enabled         = flag;
                    this.tsTrendLineMain.Enabled         = flag;
                    this.tsFibonacciLineMain.Enabled         = flag;
                    this.tsFreeLineMain.Enabled         = flag;
                    this.tsParallelMain.Enabled         = flag;
                    this.tsParallelMain_tsToolsMain.Enabled         = flag;
                    this.tsRetracementLineMain.Enabled         = flag;
                    this.tVerticalLineMain.Enabled         = flag;
                    this.tsPitchForkMain.Enabled         = flag;
                    this.tsToolsMain.Enabled         = flag;
                    this.toolStripRemoveToolsMain.Enabled = flag;
                    this.tsToolsMain.Enabled         = flag;
                    this.tsMeasureToolMain.Enabled = flag;
                    this.tsFibonacciArcMain.Enabled = flag;
                    this.tsFibonacciFanMain.Enabled      = flag;
                    this.apo.Enabled                  = flag;
                    this.app.Enabled                  = flag;
                }
                else
                {
                    this.tsRemoveToolsMain.Enabled = true;
                    // Demand and supply zones are enabled only if the user has the ResearchPro
                    // module, a tips research subscription, or the StarMFTips module. The other
                    // tools are enabled without any access check.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ResearchPro) || UserInfo.IsTipsResearchSubscribed 
                        || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.StarMFTips))
                    {
                        this.tsDemandZoneMain.Enabled         = true;
                        this.tsSupplyZoneMain.Enabled         = true;
                    }
                    else
                    {
                        this.tsDemandZoneMain.Enabled         = false;
                        this.tsSupplyZoneMain.Enabled         = false;
                    }
                    this.tsEntryM1.Enabled         = true;
                    this.tsStoplossMain.Enabled         = true;
                    this.tsTargetMain.Enabled         = true;
                    this.tsHorizontalLineMain.Enabled         = true;
                    this.tsTrendLineMain.Enabled         = true;
                    this.tsFibonacciLineMain.Enabled         = true;
                    this.tsFreeLineMain.Enabled         = true;
                    this.tsParallelMain.Enabled         = true;
                    this.tsParallelMain_tsToolsMain.Enabled         = true;
                    this.tsRetracementLineMain.Enabled         = true;
                    this.tVerticalLineMain.Enabled         = true;
                    this.tsPitchForkMain.Enabled         = true;
                    this.tsToolsMain.Enabled         = true;
                    this.toolStripRemoveToolsMain.Enabled = true;
                    this.tsMeasureToolMain.Enabled = true;
                    this.tsFibonacciArcMain.Enabled = true;
                    this.tsFibonacciFanMain.Enabled      = true;
                    this.apo.Enabled                  = true;
                    this.app.Enabled                  = true;
                }
                // CalculateBandPrices receives the same flag for both branches.
                this.anz.CalculateBandPrices(flag);
                // The zone sub-items follow the flag directly, so they are enabled even when the
                // access check above disabled the main zone items.
                this.tsDemandZoneSub.Enabled         = flag;
                this.tsSupplyZoneSub.Enabled         = flag;
                this.tsEntrySub.Enabled         = flag;
                this.tsStopLossSub.Enabled         = flag;
                this.tsTargetSub.Enabled         = flag;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "EnableToolBars: " + ex.Message + ", " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Pauses the chart by setting IsPaused, telling the panel and buffer image about the
        /// pause, and showing Play in place of Pause.
        /// </summary>
        private void Pause_Click(object sender, EventArgs e)
        {
            try
            {
                this.anz = (GraphContainer) this.Parent;
                this.anz.IsPaused = true;
                this.PanelPlayPause(true);
                this.anz.graphPanelChartBufferImg(false);
                this.tsPlay.Visible         = true;
                this.tsPlay.Enabled = true;
                this.tsPause.Visible         = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_Pause_Click: "                           + ex.Message + ", " + ex.StackTrace);
            }
        }

        private void ToolStrip_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Before the chart-book list opens, decides whether the favourites entry can be used.
        /// </summary>
        private void ChartBookList_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                this.tsChartBookListMain.ToolTipText = string.Empty;
                this.anz = (GraphContainer) this.Parent;
                // The favourites entry is enabled only in MyAnalysis mode with a non-null,
                // non-empty favourites collection; the early return then keeps its check mark as
                // it was.
                if (this.anz.ApplicationMode == WinFormChartConstant.Mode.MyAnalysis)
                {
                    if (CommonGlobal.Reference.ocFavoriteChartPages != null)
                    {
                        if (CommonGlobal.Reference.ocFavoriteChartPages.Count > 0)
                        {
                            this.tsFavoriteStocksSub.Enabled = true;
                            return;
                        }
                    }
                }
                // In every other case the entry is disabled and also unchecked, so a disabled item
                // never shows as the active book.
                this.tsFavoriteStocksSub.Enabled   = false;
                this.tsFavoriteStocksSub.Checked = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_DropDownIt_nOpening: "
                                                                 + ex);
            }
        }

        /// <summary>
        /// Loads the star-stock book through A with the clicked item, then refreshes the market
        /// watch and drop-down from the caption and page list that A leaves behind.
        /// </summary>
        private void BestPickForTheDay_Click(object sender, EventArgs e)
        {
            try
            {
                var item   = (ToolStripMenuItem) sender;
                this.A(item, Constants.NewsTypes.StarStock);
                this.EnableDisableMarketWatch(this.aoj.Text);
                this.LoadDropDown(this.anz.lstChartPage);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_tsBestPickForTheDay_Click: "
                                                                 + ex);
            }
        }
    }
}
