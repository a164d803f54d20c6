/*
 * Keeps the chart book of a GraphContainer in step with the chart it shows, and manages the menus
 * around it. Load sets the favorite toggle from the cached favorite pages. The SetChartBookIndex
 * pair finds the shown instrument in the page list that fits the chart mode and selects it. The
 * menu handlers rebuild the parent's lstChartPage or lstStockInvestorChartPage before selecting
 * and opening pages, and stock idea pages follow the order of the sorted default view of
 * StockIdeaProcessor.StockIdeaAllCalls. The parent form is read into anz on load and again at the
 * start of several methods, so the methods that do not refresh it need it set first, and every
 * method catches its own exceptions and reports them through GeneralEvents instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Data;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite.Model;
using ComboBox = System.Windows.Forms.ComboBox;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Research;

using System.Windows;
using MessageBox = System.Windows.MessageBox;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Load handler that counts the cached favorite pages with the same exchange and scrip code
        /// as the parent's GraphKey and switches the favorite button between its two states on that
        /// count. Any match, even a duplicate entry, picks the removal text and icon. When the
        /// cached list is null the button is left unchanged.
        /// </summary>
        private void gbc_Load(object sender, EventArgs e)
        {
            try
            {
                // The parent form is cached in anz here because later handlers in this class read
                // it without casting again; a parent of another type makes the cast throw, which
                // the catch below reports.
                anz = (GraphContainer)this.ParentForm;
                int FavoriteListCount = 0;

                if (CachedDataMgr.GetInstance.ocFavoriteChartPages != null)
                {
                    foreach (var item in CachedDataMgr.GetInstance.ocFavoriteChartPages)
                    {
                        if (String.Equals(item.GraphKey.Exchange, anz.GraphKey.Exchange))
                        {
                            if (String.Equals(item.GraphKey.ScripCode, anz.GraphKey.ScripCode))
                            {
                                FavoriteListCount += 1;
                            }
                        }
                    }

                    // The design-mode check comes after counting, so at design time the loop still
                    // runs but the button is never touched; with a null favorites list this return
                    // is not reached at all.
                    if (this.DesignMode)
                        return;

                    // One or more matches means the instrument is already a favorite, so the
                    // removal caption, icon and tooltip are shown; zero matches shows the adding
                    // ones.
                    if (FavoriteListCount > 0)
                    {
                        tsFavoriteMain.Text = ResourceHandler.GetString("String1707");
                        tsFavoriteMain.Image = ResourcesTradeTiger27.RemoveFromFavoriteLgIcn_16x16;
                        tsFavoriteMain.ToolTipText = ResourceHandler.GetString("String2990");
                    }
                    else
                    {
                        tsFavoriteMain.Text = ResourceHandler.GetString("String1705");
                        tsFavoriteMain.Image = ResourcesTradeTiger27.AddtofavoriteLgIcn_16x16;
                        tsFavoriteMain.ToolTipText = ResourceHandler.GetString("String3031");
                    }
                }
                // SetTradingSymbol runs only when the application path does not contain this
                // resource string, whether or not the favorites list was present.
                if (!CachedDataMgr.GetInstance.ApplicationPath.Contains(ResourceHandler.GetString("String823")))
                    SetTradingSymbol();
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_5222") + ex.Message);
            }
        }
        /// <summary>
        /// Finds the parent's current instrument in the page list that matches the chart mode and
        /// selects it in the chart book. Default, IgniteLevels and XLTCalls search the combined
        /// list from GetCombinedChartPageList, and XLTOption searches it too but also requires the
        /// page's strike price to equal CurrentStrikePrice. StockInvestor searches
        /// lstStockInvestorChartPage, and every other mode searches lstChartPage. A match is the
        /// first page whose PageKey has the same exchange and scrip code.
        /// </summary>
        public void SetChartBookIndex()
        {
            try
            {
                anz = (GraphContainer)ParentForm;
                int SetIndexValue = -1;

                if (anz.ChartMode == WinFormChartConstant.Mode.Default || anz.ChartMode == WinFormChartConstant.Mode.IgniteLevels || anz.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                {
                    int StarOfAllPagesIndex = 0;
                    int NumOfAllPages = 0;
                    // Only the list is used; the start index and page count returned through the
                    // out parameters are ignored here.
                    List<ChartPage> FinallstChartPage = GetCombinedChartPageList(
                        anz, out StarOfAllPagesIndex, out NumOfAllPages);
                    foreach (var current in FinallstChartPage)
                    {

                        if (string.Equals(current.PageKey.Exchange, anz.GraphKey.Exchange))
                        {
                            if (string.Equals(current.PageKey.ScripCode, anz.GraphKey.ScripCode))
                            {
                                SetIndexValue = FinallstChartPage.IndexOf(current);
                                break;
                            }
                        }

                    }
                    // An index of -1 means no page matched, so the selection call is skipped and
                    // the chart book keeps its current position.
                    if (SetIndexValue >= 0)
                        SetChartBookControlSelectIndex(SetIndexValue);
                }
                else if (anz.ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    int StarOfAllPagesIndex = 0;
                    int NumOfAllPages = 0;
                    List<ChartPage> FinallstChartPage = GetCombinedChartPageList(
                        anz, out StarOfAllPagesIndex, out NumOfAllPages);
                    foreach (var current in FinallstChartPage)
                    {

                        if (string.Equals(current.PageKey.Exchange, anz.GraphKey.Exchange))
                        {
                            if (string.Equals(current.PageKey.ScripCode, anz.GraphKey.ScripCode))
                            {
                                // Pages that share exchange and scrip code are told apart by
                                // strike price; for example, pages of one scrip at strikes 100 and
                                // 110 with CurrentStrikePrice 110 select the second.
                                if (current.StrikePrice == anz.CurrentStrikePrice)
                                {
                                    SetIndexValue = FinallstChartPage.IndexOf(current);
                                    break;
                                }

                            }
                        }
                    }
                    if (SetIndexValue >= 0)
                        SetChartBookIndexXLTOption(SetIndexValue);
                }
                else if (anz.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    foreach (var current in anz.lstStockInvestorChartPage)
                    {
                        if (string.Equals(current.PageKey.Exchange, anz.GraphKey.Exchange))
                        {
                            if (string.Equals(current.PageKey.ScripCode, anz.GraphKey.ScripCode))
                            {
                                SetIndexValue = anz.lstStockInvestorChartPage.IndexOf(current);
                                break;
                            }
                        }
                    }
                    // When the instrument is not among the stock idea pages, SetChartBook(null,
                    // null) is called instead of selecting an index.
                    if (SetIndexValue >= 0)
                        SetChartBookIndex(SetIndexValue);
                    else
                        SetChartBook(null, null);
                }
                else
                {
                    // When aoj shows this resource caption, lstChartPage is rebuilt before the
                    // search from the cached last viewed charts, copying chart type, exchange,
                    // graph key and strike price into new ChartPage objects; with a null cache the
                    // list stays empty.
                    if (string.Equals(aoj.Text, ResourceHandler.GetString("String3034")))
                    {
                        anz.lstChartPage.Clear();
                        if (CachedDataMgr.GetInstance.lstLastViewd10Charts != null)
                        {
                            foreach (var cp in CachedDataMgr.GetInstance.lstLastViewd10Charts)
                            {
                                anz.lstChartPage.Add(new ChartPage
                                {
                                    ChartType = cp.ChartType,
                                    Exchange = cp.Exchange,
                                    GraphKey = cp.GraphKey,
                                    StrikePrice = cp.StrikePrice

                                });
                            }
                        }
                    }
                    foreach (var current in anz.lstChartPage)
                    {
                        if (string.Equals(current.PageKey.Exchange, anz.GraphKey.Exchange))
                        {
                            if (string.Equals(current.PageKey.ScripCode, anz.GraphKey.ScripCode))
                            {
                                SetIndexValue = anz.lstChartPage.IndexOf(current);
                                break;
                            }
                        }
                    }
                    // With no match, the SetChartBook fallback is skipped while aoj shows that
                    // caption, so an instrument missing from the rebuilt history list leaves the
                    // book as it is.
                    if (SetIndexValue >= 0)
                        SetChartBookIndex(SetIndexValue);
                    else if (!Equals(aoj.Text,
                                 ResourceHandler.GetString("String3034")))
                        SetChartBook(null, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_5222") + ex.Message);
            }
        }
        /// <summary>
        /// Same search as the parameterless SetChartBookIndex, but the exchange, scrip code and
        /// mode come from the caller instead of the parent's GraphKey and ChartMode; anz is still
        /// refreshed because the page lists are read from the parent.
        /// </summary>
        public void SetChartBookIndex(String Exchange, String ScripCode, WinFormChartConstant.Mode CurrentMode)
        {
            try
            {
                anz = (GraphContainer)ParentForm;
                int SetIndexValue = -1;

                if (CurrentMode == WinFormChartConstant.Mode.Default || CurrentMode == WinFormChartConstant.Mode.IgniteLevels || CurrentMode == WinFormChartConstant.Mode.XLTCalls)
                {
                    int StarOfAllPagesIndex = 0;
                    int NumOfAllPages = 0;
                    List<ChartPage> FinallstChartPage = GetCombinedChartPageList(
                        anz, out StarOfAllPagesIndex, out NumOfAllPages);
                    foreach (var current in FinallstChartPage)
                    {

                        if (string.Equals(current.PageKey.Exchange, Exchange))
                        {
                            if (string.Equals(current.PageKey.ScripCode, ScripCode))
                            {
                                SetIndexValue = FinallstChartPage.IndexOf(current);
                                break;
                            }
                        }

                    }
                    if (SetIndexValue >= 0)
                        SetChartBookControlSelectIndex(SetIndexValue);
                }
                else if (CurrentMode == WinFormChartConstant.Mode.XLTOption)
                {
                    int StarOfAllPagesIndex = 0;
                    int NumOfAllPages = 0;
                    List<ChartPage> FinallstChartPage = GetCombinedChartPageList(
                        anz, out StarOfAllPagesIndex, out NumOfAllPages);
                    foreach (var current in FinallstChartPage)
                    {

                        if (string.Equals(current.PageKey.Exchange, Exchange))
                        {
                            if (string.Equals(current.PageKey.ScripCode, ScripCode))
                            {
                                // Unlike the parameterless version, this branch matches on
                                // exchange and scrip code only, so the first page of the scrip is
                                // taken whatever its strike price.
                                SetIndexValue = FinallstChartPage.IndexOf(current);
                                break;
                            }
                        }
                    }
                    if (SetIndexValue >= 0)
                        SetChartBookIndexXLTOption(SetIndexValue);
                }
                else if (CurrentMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    foreach (var current in anz.lstStockInvestorChartPage)
                    {
                        if (string.Equals(current.PageKey.Exchange, Exchange))
                        {
                            if (string.Equals(current.PageKey.ScripCode, ScripCode))
                            {
                                SetIndexValue = anz.lstStockInvestorChartPage.IndexOf(current);
                                break;
                            }
                        }
                    }
                    if (SetIndexValue >= 0)
                        SetChartBookIndex(SetIndexValue);
                    else
                        SetChartBook(null, null);
                }
                else
                {
                    // As in the parameterless version, this caption makes lstChartPage be rebuilt
                    // from the cached last viewed charts before the search.
                    if (string.Equals(aoj.Text, ResourceHandler.GetString("String3034")))
                    {
                        anz.lstChartPage.Clear();
                        foreach (var cp in CachedDataMgr.GetInstance.lstLastViewd10Charts)
                        {
                            anz.lstChartPage.Add(new ChartPage
                            {
                                ChartType = cp.ChartType,
                                Exchange = cp.Exchange,
                                GraphKey = cp.GraphKey,
                                StrikePrice = cp.StrikePrice

                            });
                        }
                    }
                    foreach (var current in anz.lstChartPage)
                    {
                        if (string.Equals(current.PageKey.Exchange, Exchange))
                        {
                            if (string.Equals(current.PageKey.ScripCode, ScripCode))
                            {
                                SetIndexValue = anz.lstChartPage.IndexOf(current);
                                break;
                            }
                        }
                    }
                    if (SetIndexValue >= 0)
                        SetChartBookIndex(SetIndexValue);
                    else if (!Equals(aoj.Text,
                                 ResourceHandler.GetString("String3034")))
                        SetChartBook(null, null);

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_5222") + ex.Message);
            }
        }
        /// <summary>
        /// Click handler for a predefined chart book menu item. It makes the clicked item the only
        /// checked one among the predefined items and the last viewed and favorite entries,
        /// replaces lstChartPage with the pages returned by anz.TopChartBookClick, and shows the
        /// item's text in aoj. When the book has pages the first one is selected and the charts are
        /// opened, and the strike price and favorite state are updated in either case.
        /// </summary>
        private void ToolStripChartBookItem(object sender, EventArgs e)
        {
            try
            {
                // This stores aoj's caption from before the click, because aoj.Text is only
                // replaced further down.
                ChartBookControl.HiddenLbl.Content = aoj.Text;

                ToolStripMenuItem tscb = (ToolStripMenuItem)sender;
                List<ChartPage> lstTempData;

                foreach (var toolStripItemObj in tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems)
                {
                    ((ToolStripMenuItem)toolStripItemObj).Checked = false;
                }
                if (tsLastViewd10ScripsSub.Checked)
                    tsLastViewd10ScripsSub.Checked = false;
                if (tsFavoriteStocksSub.Checked)
                    tsFavoriteStocksSub.Checked = false;
                tscb.Checked = true;
                // Clearing and refilling keeps the same list object in anz.lstChartPage, so
                // references to that list see the new pages.
                anz.lstChartPage.Clear();
                lstTempData = new List<ChartPage>();
                // If TopChartBookClick returns null, the copy loop below throws and the handler
                // stops in the catch before selecting or opening anything.
                lstTempData = anz.TopChartBookClick(tscb);
                aoj.Text = tscb.Text;
                foreach (var item in lstTempData)
                {
                    anz.lstChartPage.Add(item);
                }

                // For an empty book nothing is selected or opened, but SetStrikePrice and
                // SetFavorite still run with the new caption and the empty list.
                if (lstTempData.Count > 0)
                {
                    SetChartBookIndex(0);
                    HandleOpenCharts(true);
                }
                SetStrikePrice(aoj.Text);
                SetFavorite(lstTempData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_0070") + ex.Message);
            }
        }
        /// <summary>
        /// Opens a predefined chart book by exchange and name as if its menu item had been clicked.
        /// Each item's Tag is read as a ChartBooklet, and the first item matching both values is
        /// passed to ToolStripChartBookItem as the sender. With no match nothing changes, and an
        /// item whose Tag is null or of another type ends the search in the catch.
        /// </summary>
        public void OpenPreDefChartBook(string exchange, string chartBookName)
        {
            try
            {
                Pelralix.TradeTiger.Global.ChartBooklet cb = null;
                foreach (var toolStripItemObj in tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems)
                {
                    var tcbItem = (ToolStripMenuItem)toolStripItemObj;
                    cb = (Pelralix.TradeTiger.Global.ChartBooklet)tcbItem.Tag;
                    if (string.Equals(cb.Exchange, exchange))
                    {
                        if (string.Equals(cb.ChartBookName, chartBookName))
                        {
                            ToolStripChartBookItem(tcbItem, null);
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_0082") + ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the stock investor chart book from all stock ideas and then reloads the
        /// predefined chart book. The last viewed and favorite entries are unchecked,
        /// lstStockInvestorChartPage is refilled from the sorted default view, and
        /// GetPredefinedChartBook runs. Charts are opened only if lstChartPage then holds pages,
        /// while SetFavorite gets the stock investor list.
        /// </summary>
        public void SetChartBook()
        {
            try
            {
                ChartBookControl.HiddenLbl.Content = aoj.Text;

                if (tsLastViewd10ScripsSub.Checked)
                {
                    tsLastViewd10ScripsSub.Checked = false;
                }
                if (tsFavoriteStocksSub.Checked)
                    tsFavoriteStocksSub.Checked = false;
                anz.lstStockInvestorChartPage.Clear();
                // GetDefaultView returns the view WPF shares for this collection, so the sort set
                // here also orders every binding that uses the same default view.
                CollectionView view =
                    (System.Windows.Data.CollectionView)
                    CollectionViewSource.GetDefaultView(StockIdeaProcessor.StockIdeaAllCalls);
                // Clearing first stops sort descriptions from piling up when this runs more than
                // once; the view then sorts descending on the first resource-named property, with
                // ascending order on the second as a tie break.
                view.SortDescriptions.Clear();
                view.SortDescriptions.Add(new SortDescription(ResourceHandler.GetString("String3035"),
                                                              ListSortDirection.Descending));
                view.SortDescriptions.Add(new SortDescription(ResourceHandler.GetString("String3047"),
                                                              ListSortDirection.Ascending));
                foreach (ResearchStockIdea item in view)
                {
                    // Each idea becomes a GraphKey with its converted exchange and instrument ID,
                    // a fixed symbol from resources, zero lot, option type and price factor, the
                    // current chart's account type and data type SETK; ChartPageMgr.SetChartPage
                    // pairs that key with the idea's token.
                    GraphKey tempGK = new GraphKey();
                    tempGK.Exchange = GraphKeyConverter.GetExchangeType(item.Exchange);
                    tempGK.InstrumentId = item.InstrumentID;
                    tempGK.Symbol = ResourceHandler.GetString("String985");
                    tempGK.MarketLot = 0;
                    tempGK.AccountType = anz.GraphKey.AccountType;
                    tempGK.DataType = Constants.GraphDataType.SETK;
                    tempGK.OptionType = 0;
                    tempGK.PriceFactor = 0;
                    anz.lstStockInvestorChartPage.Add(ChartPageMgr.SetChartPage(tempGK, item.Token, false, 0));
                }
                GetPredefinedChartBook();
                if (anz.lstChartPage.Count > 0)
                {
                    HandleOpenCharts(true);
                }
                SetStrikePrice(aoj.Text);
                SetFavorite(anz.lstStockInvestorChartPage);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_0070") + ex.Message);
            }
        }
        /// <summary>
        /// Opens the chart of one stock idea. It switches the parent to StockInvestor mode if
        /// needed and rebuilds lstStockInvestorChartPage from the sorted default view as
        /// SetChartBook does. It then selects the page of gk1, activates the container and opens
        /// the charts for the current mode.
        /// </summary>
        public void OpenChartFromStockIdeaGrid(GraphKey gk1)
        {
            try
            {
                if (anz.ChartMode != WinFormChartConstant.Mode.StockInvestor)
                {
                    anz.SetStockInvestorMode(WinFormChartConstant.Mode.StockInvestor);
                }
                anz.lstStockInvestorChartPage.Clear();
                CollectionView view =
                    (System.Windows.Data.CollectionView)
                    CollectionViewSource.GetDefaultView(StockIdeaProcessor.StockIdeaAllCalls);
                // Both the page list and the index search below enumerate the view after these
                // sorts are set, so they see the same order.
                view.SortDescriptions.Add(new SortDescription(ResourceHandler.GetString("String3035"),
                                                              ListSortDirection.Descending));
                view.SortDescriptions.Add(new SortDescription(ResourceHandler.GetString("String3047"),
                                                              ListSortDirection.Ascending));
                foreach (ResearchStockIdea item in view)
                {
                    GraphKey tempGK = new GraphKey();

                    tempGK.Exchange = GraphKeyConverter.GetExchangeType(item.Exchange);
                    tempGK.InstrumentId = item.InstrumentID;
                    tempGK.Symbol = ResourceHandler.GetString("String985");
                    tempGK.MarketLot = 0;
                    tempGK.AccountType = anz.GraphKey.AccountType;
                    tempGK.DataType = Constants.GraphDataType.SETK;
                    tempGK.OptionType = 0;
                    tempGK.PriceFactor = 0;

                    anz.lstStockInvestorChartPage.Add(ChartPageMgr.SetChartPage(tempGK, item.Token, false, 0));
                }
                // The position of the idea in the view equals the position of its page in
                // lstStockInvestorChartPage, because both come from enumerating the same view with
                // nothing changing it between them; ideas A, B, C with gk1.ScripCode equal to B's
                // InstrumentID give index 1.
                int indexToOpen = 0;
                foreach (ResearchStockIdea item in view)
                {
                    if (string.Equals(item.InstrumentID, gk1.ScripCode))
                    {
                        break;
                    }
                    indexToOpen++;
                }
                // When no idea matches, the loop ends at the count, for example 5 with five pages,
                // and the clamp turns it into 4 so the last page is opened.
                if (indexToOpen >= anz.lstStockInvestorChartPage.Count)
                    indexToOpen = anz.lstStockInvestorChartPage.Count - 1;

                SetChartBookIndex(indexToOpen);

                anz.GraphContainer_Activated(ResourceHandler.GetString("String3040"));
                HandleOpenCharts(true, CurrentMode: anz.ChartMode.ToString());

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_0070") + ex.Message);
            }
        }
        /// <summary>
        /// Records a chart page list for user activity tracking through DataEntryMain.AddTracking;
        /// an empty list records nothing, and a null list throws inside the try and is reported.
        /// </summary>
        public void TrackingChartPage(List<ChartPage> lstChartPage)
        {
            try
            {
                if (lstChartPage.Count > 0)
                {
                    UATChartPage data = new UATChartPage();
                    data.lstChartPage = lstChartPage;
                    DataEntryMain.AddTracking(data);
                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_0070") + ex.Message);
            }
        }
        /// <summary>
        /// Records a chart book name for activity tracking; unlike TrackingChartPage it has no
        /// guard, so null or empty names are passed on as given.
        /// </summary>
        public void TrackingChartBookName(string cbName)
        {
            try
            {
                UATChartBookName data = new UATChartBookName();
                data.ChartBookName = cbName;
                DataEntryMain.AddTracking(data);
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_0070") + ex.Message);
            }
        }
        public void SetEntryStopLossVisibility(String interval, GraphContainer gc1)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_5195") + ex.Message);
            }
        }

        /// <summary>
        /// Shows or hides the Ignite menus for an instrument. Every item of the Ignite call, Ignite
        /// level and XLT call menus is first made visible. Then the items for the trade types
        /// returned for the instrument's segment and exchange segment are hidden. The two call
        /// queries pass case numbers 17 and 34, and the list query takes none.
        /// </summary>
        public void SetIgniteModeMenuVisibility(GraphKey gKey)
        {
            try
            {
                anz = (GraphContainer)this.ParentForm;

                int caseNumber = 17;
                List<IgniteCallTradeType> IgniteCallsList = IgniteServiceMan.GetInstance.GetSetOfTradeTypeByGraphKey(
                    GraphKeyConverter.GetSegment(gKey.Exchange),
                    anz.GetExchangeSegment(gKey), caseNumber);

                // Resetting must come before the hiding loops; without it, items hidden for a
                // previous instrument would stay hidden after switching to one whose query does
                // not return them.
                RefreshIgniteCallMenuItems();

                if (IgniteCallsList != null)
                {
                    foreach (var item in IgniteCallsList)
                    {
                        // Find searches the whole menu tree, nested items included, for the name
                        // from IgniteCallMenuManager. FirstOrDefault on the service's list yields
                        // an equal trade type when the list holds one, or the type's default
                        // otherwise. A name with no menu item gives null and is skipped.
                        ToolStripMenuItem tsIC = (ToolStripMenuItem)(this.tsGenerateIGCall.DropDownItems.Find(
                            IgniteCallMenuManager.GetIgniteCallMenuItemAccordingToMenuId(
                                IgniteServiceMan.GetInstance.IgniteCallTradeTypes.FirstOrDefault(a => a == item)),
                            true)).FirstOrDefault();
                        if (tsIC != null)
                            tsIC.Visible = false;

                    }
                }

                // The XLT call menu gets the same treatment, using the trade types from a second
                // query with case number 34.
                caseNumber = 34;
                List<IgniteCallTradeType> IgniteXLTCallsList = IgniteServiceMan.GetInstance.GetSetOfTradeTypeByGraphKey(
                     GraphKeyConverter.GetSegment(gKey.Exchange),
                     anz.GetExchangeSegment(gKey), caseNumber);
                if (IgniteXLTCallsList != null)
                {
                    foreach (var item in IgniteXLTCallsList)
                    {
                        ToolStripMenuItem tsC = (ToolStripMenuItem)(this.tsGenerateXltCall.DropDownItems.Find(
                            IgniteCallMenuManager.GetIgniteCallMenuItemAccordingToMenuId(
                                IgniteServiceMan.GetInstance.IgniteCallTradeTypes.FirstOrDefault(a => a == item)),
                            true)).FirstOrDefault();
                        if (tsC != null)
                            tsC.Visible = false;
                    }
                }

                // Hit list trade types come from a separate query and map to menu names through
                // IgniteSheetMenuManager, hiding entries in the Ignite level menu.
                List<IgniteHitListTradeType> IgniteListsList = IgniteServiceMan.GetInstance.GetSetOfTradeTypeByGraphKeyForIgniteList(
                   GraphKeyConverter.GetSegment(gKey.Exchange),
                   anz.GetExchangeSegment(gKey));
                if (IgniteListsList != null)
                {
                    foreach (var item in IgniteListsList)
                    {
                        ToolStripMenuItem tsIL = (ToolStripMenuItem)(this.tsGenerateIGLevel.DropDownItems.Find(
                            IgniteSheetMenuManager.GetIgniteSheetMenuItemAccordingToMenuId(
                                IgniteServiceMan.GetInstance.IgniteHitListTradeTypes.FirstOrDefault(a => a == item)),
                            true)).FirstOrDefault();
                        if (tsIL != null)
                            tsIL.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_5222") + ex.Message);
            }
        }


        /// <summary>
        /// Makes every item in the three Ignite menus visible again, which
        /// SetIgniteModeMenuVisibility relies on before hiding; it touches only the direct
        /// drop-down items of each menu, not nested ones.
        /// </summary>
        private void RefreshIgniteCallMenuItems()
        {
            try
            {
                foreach (ToolStripMenuItem _toolStripMenuItem in tsGenerateIGCall.DropDownItems)
                {
                    _toolStripMenuItem.Visible = true;
                }
                foreach (ToolStripMenuItem _toolStripMenuItem in tsGenerateIGLevel.DropDownItems)
                {
                    _toolStripMenuItem.Visible = true;
                }
                foreach (ToolStripMenuItem _toolStripMenuItem in tsGenerateXltCall.DropDownItems)
                {
                    _toolStripMenuItem.Visible = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleMessage(this, ResourceHandler.GetString("MT_5222") + ex.Message);
            }
        }
    }
}
