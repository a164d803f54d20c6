namespace Pelralix.TradeTiger
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.Windows.Threading;

    using Microsoft.Win32;


    using Microsoft.Windows.Controls.Ribbon;


    using System.Management;
    using System.Windows.Forms;


    #region NameSpace Pelralix
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.StockBoard;
    using Pelralix.TradeTiger.Indices;
    using Pelralix.TradeTiger.Downloader;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.UserSettings;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.ExchangeIndices;
    using Pelralix.TradeTiger.MFOrderReport;
    using Pelralix.TradeTiger.TS.Equity;
    #endregion

    using System.Net.Http;
    using Microsoft.Web.WebView2.WinForms;
    using Microsoft.Web.WebView2.Core;
    using Pelralix.TradeTiger.TradeTigerLayer;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.MarketWatch;
    using Newtonsoft.Json.Linq;
    using Pelralix.TradeTiger.MarketDepth;
    using System.IO.Packaging;
    using Pelralix.TradeTiger.Links;



    #region MainWindow Class

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the index menu held in pg. It has one disabled header and one two-column grid
        /// for the NSE group, and the same for the BSE group. Index groups come from
        /// LoadIndexGroups, and only the two groups matched against QHUVUD texts are shown.
        /// </summary>
        public void CreateNiftySectoralPredefinedScrip()
        {
            string scripPredefineName = string.Empty;

            try
            {

                // CLear Ribbon Menu Items before adding 
                pg.Items.Clear();

                RibbonMenuItem shBSE = null;

                #region NSE Index Cash New 

                Grid gridNSE = new Grid();
                gridNSE.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                gridNSE.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                gridNSE.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });


                Grid gridBSE = new Grid();
                gridBSE.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                gridBSE.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                gridBSE.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                List<string> headers = new List<string>();

                // Each index whose InterExchangeCode has no predefined scrip in BCScripmaster is
                // collected into headers.
                foreach (CashIndexMaster item in MarketData.BCIndexMaster.Values)
                {
                    scripPredefineName = item.InterExchangeCode + Pelralix.TradeTiger.TradeTiger.Language.LanguageDataProvider.GetLanguageText(1418);

                    bool isExist = MarketData.BCScripmaster.Any(details => details.Value.InterExchangeCode == item.InterExchangeCode && details.Value.IsPredefined);

                    if (!isExist)
                    {
                        headers.Add(item.InterExchangeCode);
                    }
                }

                // Assigning to the lambda parameter changes only a local copy, so the strings in
                // headers stay exactly as they were added.
                headers.ForEach(x => x = new string(Array.FindAll(x.ToCharArray(), c => (char.IsLetterOrDigit(c)
                        || char.IsWhiteSpace(c)
                        || c == '-'))));

                // BCIndexMaster is replaced by a dictionary keyed on ExchangeToken and built from
                // the list sorted by IndexName. ToDictionary throws if two entries share an
                // ExchangeToken. That exception is caught by the outer handler, which leaves
                // BCIndexMaster cleared and the menu empty.
                List<CashIndexMaster> sortedHeader = MarketData.BCIndexMaster.Values.ToList();

                sortedHeader.Sort((x, y) => x.IndexName.CompareTo(y.IndexName));
                MarketData.BCIndexMaster.Clear();
                MarketData.BCIndexMaster = sortedHeader.ToDictionary(x => x.ExchangeToken);

                LoadIndexGroups(QHUVUD.GWs(9441));

                #region Nifty 

                foreach (string indexGroup in MarketData.BCListIndexgroup)
                {
                    try
                    {
                        // gq is the next column (0 or 1) and gs is the current row. Both are reset
                        // for each group, so each grid starts filling at its own top-left cell.
                        gq = 0;
                        gs = 0;

                        if (String.Equals(Convert.ToString(indexGroup), QHUVUD.GWs(93147)))
                        {
                            RibbonMenuItem sh = new RibbonMenuItem();
                            sh.Header = Convert.ToString(indexGroup);

                            var nseIndexes = MarketData.BCIndexMaster.Values.Where(x => x.ExchangeCode == "C" && x.IndexGroup == indexGroup).OrderBy(x => x.IndexName);
                            if (!string.IsNullOrEmpty(toolTips(indexGroup)))
                                BindHover(sh, this.TryFindResource(toolTips(indexGroup)));

                            sh.IsEnabled = false;
                            sh.IsCheckable = false;

                            pg.Items.Add(sh);

                            foreach (CashIndexMaster item in nseIndexes)
                            {
                                try
                                {
                                    RibbonMenuItem rmi = new RibbonMenuItem();
                                    // Before the name is shown, ".PT" is replaced with ".85" and
                                    // the change is written back to the shared CashIndexMaster.
                                    // Later lookups by Name, such as OpenBSEPredefineMktWatch,
                                    // must therefore use the rewritten name.
                                    if (Convert.ToString(item.IndexName).Contains(".PT"))
                                        item.IndexName = Convert.ToString(item.IndexName).Replace(".PT", ".85");

                                    rmi.Header = item.IndexName;
                                    if (!string.IsNullOrEmpty(toolTips(item.IndexName)))
                                        BindHover(rmi, this.TryFindResource(toolTips(item.IndexName)));
                                    rmi.Click += new RoutedEventHandler(rmi1_Click);

                                    // After two items a new Auto row is added. For example, five
                                    // items fill rows 0, 0, 1, 1 and 2, which needs three rows.
                                    if (gq == 2)
                                    {
                                        gq = 0;
                                        gs = gs + 1;
                                        gridNSE.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                    }

                                    // The column is read before gq is incremented, so gq holds 1
                                    // or 2 after each item.
                                    Grid.SetColumn(rmi, gq++);
                                    Grid.SetRow(rmi, gs);
                                    gridNSE.Children.Add(rmi);
                                }
                                catch (System.Exception itemEx)
                                {
                                    // A failure on one index is logged and skipped, and the
                                    // remaining items are still placed.
                                    Logger.Logger.LogException(itemEx);
                                }
                            }

                            pg.Items.Add(gridNSE);
                        }
                        else if (String.Equals(Convert.ToString(indexGroup), QHUVUD.GWs(90782)))
                        {
                            shBSE = new RibbonMenuItem();
                            shBSE.Header = Convert.ToString(indexGroup);

                            // Unlike the NSE filter, names ending in "PT" are left out here before
                            // any rename is applied.
                            var bseIndexes = MarketData.BCIndexMaster.Values.Where(x => x.ExchangeCode == "C" && !x.IndexName.EndsWith("PT") && x.IndexGroup == indexGroup).OrderBy(x => x.IndexName);

                            if (!string.IsNullOrEmpty(toolTips(indexGroup)))
                                BindHover(shBSE, this.TryFindResource(toolTips(indexGroup)));

                            shBSE.IsEnabled = false;
                            shBSE.IsCheckable = false;

                            foreach (CashIndexMaster item in bseIndexes)
                            {
                                try
                                {
                                    RibbonMenuItem rmi = new RibbonMenuItem();
                                    if (Convert.ToString(item.IndexName).Contains(".PT"))
                                        item.IndexName = Convert.ToString(item.IndexName).Replace(".PT", ".85");
                                    rmi.Header = item.IndexName;
                                    if (!string.IsNullOrEmpty(toolTips(item.IndexName)))
                                        BindHover(rmi, this.TryFindResource(toolTips(item.IndexName)));
                                    rmi.Click += new RoutedEventHandler(rmi1_Click);

                                    if (gq == 2)
                                    {
                                        gq = 0;
                                        gs = gs + 1;
                                        gridBSE.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                                    }

                                    Grid.SetColumn(rmi, gq++);
                                    Grid.SetRow(rmi, gs);
                                    gridBSE.Children.Add(rmi);
                                }
                                catch (System.Exception itemEx)
                                {
                                    Logger.Logger.LogException(itemEx);
                                }
                            }
                        }
                    }
                    catch (System.Exception s)
                    {
                        Logger.Logger.LogException(s);
                    }
                }
                #endregion


                // The BSE header and grid are added after the loop, so they always come after the
                // NSE section whatever the group order is. If no BSE group matched, shBSE is still
                // null and a null item is added.
                pg.Items.Add(shBSE);
                pg.Items.Add(gridBSE);

                #endregion
            }
            catch (System.Exception ex)
            {
                Logger.Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Also called directly with a header string as sender and a null e. In that case the
        /// sender is taken as the index name.
        /// </summary>
        private void rmi1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string header = string.Empty;
                if (e != null)
                    header = Convert.ToString(((RibbonMenuItem)sender).Header);
                else
                    header = sender as string;

                ShowIndicesWindow(header);
            }
            catch (System.Exception ex)
            {
                Logger.Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Looks up the index by its displayed name. First() throws when no name matches, and that
        /// is logged. The watch list is filled with the index's member scrips sorted by name.
        /// </summary>
        public void OpenBSEPredefineMktWatch(string header)
        {
            try
            {
                var objBSEIndex = MarketData.BCIndexMaster.Values.Where(x => x.IndexName == header).First();
                var indexes = MarketData.BCScripmaster.Values.Where(x => x.InterExchangeCode == objBSEIndex.InterExchangeCode).OrderBy(x => x.Name);
                if (indexes.Count() > 0)
                {
                    string wName = string.Empty;
                    List<MarketWatchItem> objMarketWatchItems = new List<MarketWatchItem>();
                    foreach (CashScripMaster indexitem in indexes)
                    {
                        // Every branch sets wName to "BSE W500", so all items share that watch
                        // name.
                        if (indexitem.Name == "BSE DOL")
                            wName = "BSE W500";

                        if (string.IsNullOrEmpty(wName))
                            wName = "BSE W500";

                        objMarketWatchItems.Add(new MarketWatchItem { WatchName = wName, ExchangeToken = indexitem.ExchangeToken, TradingSymbol = indexitem.Name });
                    }
                    NAVIGATION(header, objMarketWatchItems);
                }
                // This runs even when the index has no member scrips, so the watch still opens,
                // empty.
                OpenIndexWatch("BSE W500", objBSEIndex.InterExchangeCode);
            }
            catch (System.Exception ex)
            {
                Logger.Logger.LogException(ex, "[ShowIndicesWindow");
            }
        }

        /// <summary>
        /// The result comes from Unlock's IsUnlockSucces after VerifyPassword, not from
        /// VerifyPassword's own return.
        /// </summary>
        private static bool EnterPassword(string eActionText)
        {
            MainWindow.Reference.VerifyPassword(eActionText);
            if (Unlock.GetInstance().IsUnlockSucces)
                return true;
            return false;
        }

        /// <summary>
        /// A warning is shown until the portfolio data is loaded. Only DealerA with advance order
        /// enabled both globally and in user settings gets MFOrderNav. Everyone else gets the
        /// secure web link keyed by UCCCode.
        /// </summary>
        public void getMyPortfolio()
        {
            if (!Pelralix.TradeTiger.Global.Constants.IsMyPortfolioLoaded)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = ShowMessageBox(QHUVUD.GWs(97574), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
            }
            else
            {
                if (Constants.AppUser == Constants.User.DealerA)
                {
                    // call default with C
                    if (Constants.IsAdvanceOrderEnabled && Constants.UserSettings.IsAdvanceOrderEnabled)
                        MFOrderNav(MainWindow.Reference, QHUVUD.GWs(86541));
                    else
                        WebLinks.OpenLinks(this, new string[] { MainWindow.ObjLoginDetails.UCCCode }, Links.LinksPages.MY_STOCK_PORTFOLIO, WebLinks.OpenSecure);
                }
                else
                    WebLinks.OpenLinks(this, new string[] { MainWindow.ObjLoginDetails.UCCCode }, Links.LinksPages.MY_STOCK_PORTFOLIO, WebLinks.OpenSecure);
            }
        }
    }
}
#endregion
