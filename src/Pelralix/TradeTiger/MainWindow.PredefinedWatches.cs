/*
 * Builds market-watch windows from the in-memory scrip masters and fills the ribbon menus that
 * open them. A menu header selects an index master entry, and that entry's Company_Name filters
 * the scrip master into a list of MarketWatchItem objects. Lists that can be long go through
 * MakeMultipleMarketWatch, which cuts them into chunks of GlobalMethodCollection.DEFAULTMWROW
 * rows, and each window is created in OpenMarketWatch. After an open, the name is recorded in
 * UserData.dicRecentlyOpenedMW under a per-segment key, with the most recent entry last. The menu
 * builders attach click handlers that pass the clicked header back into the matching open method.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using System.Security.Cryptography;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region Fill NSE Predefined Market Watch Strucutre

        /// <summary>
        /// Opens the predefined watch whose index master PredefinedMenu, after trimming, equals
        /// header; any exception, including no match, is logged and nothing opens.
        /// </summary>
        public void OpenNSEPredifineMktWatch(string header)
        {
            try
            {
                // First() throws when no entry matches; the catch below turns that into a log
                // line.
                var indexMaster = MarketData.NCIndexMaster.Values.Where(x => x.PredefinedMenu.Trim() == header).First();
                string simulationValue  = indexMaster.Company_Name;
                // Contains is a substring test, so every symbol that includes Company_Name is
                // taken, not only exact matches.
                var filteredScripMaster = MarketData.NCScripmaster.Values.Where(d => d.Symbol.Contains(simulationValue));
                var orderedFilteredScripMaster = filteredScripMaster.OrderBy(d => d.Symbol);
                // With no matching scrips nothing opens and nothing is added to the recently
                // opened list.
                if (orderedFilteredScripMaster.Count() > 0)
                {
                    // Declared outside the loop, so a title set for one of the two named trading
                    // symbols stays on every later scrip until the other is met; scrips before
                    // either match keep an empty title.
                    string PredefinedMenuTitle = string.Empty;
                    List<MarketWatchItem> lst = new List<MarketWatchItem>();
                    foreach (CashScripMaster scrip in orderedFilteredScripMaster)
                    {
                        if (scrip.NFTradingSymbol == "NIFTY IT INDEX")
                        {
                            PredefinedMenuTitle = "NS";
                        }
                        else if (scrip.NFTradingSymbol == "NIFTY MIDCAP 50")
                        {
                            PredefinedMenuTitle = "Nifty Midcap 50";
                        }
                        lst.Add(new MarketWatchItem() { Title = PredefinedMenuTitle, Exchange = scrip.cExchType, Token_No = scrip.NFToken, Trade_symbol = scrip.TradingSymbol, Serial_No = scrip.SerialNo });
                    }
                    // Example: with DEFAULTMWROW at 50, a list of 120 goes to
                    // MakeMultipleMarketWatch and becomes three windows, while 50 or fewer opens
                    // one window titled by AddTabName.
                    if (lst.Count() > GlobalMethodCollection.DEFAULTMWROW)
                    {
                        this.MakeMultipleMarketWatch(header, lst);
                    }
                    else
                    {
                        this.OpenMarketWatch(lst, GlobalMethodCollection.AddTabName(header));
                    }
                    // The key segment is "NS" and the stored value is the index's Company_Name,
                    // not the menu header.
                    AddItemInRecentlyOpenedMarket("NS", indexMaster.Company_Name);
                }
            }
            catch (Exception ex)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog($"Error in OpenNSEPredifineMktWatch : {ex.Message} {ex.StackTrace}");
            }
        }
        /// <summary>
        /// Keeps a per-segment list of recently opened names under the key "StartMenu" plus
        /// segment; new names go to the end, and a full list drops its oldest entry. Example: with
        /// [A,B,C,D,E,F], opening G gives [B,C,D,E,F,G], and then opening C gives [B,D,E,F,G,C].
        /// </summary>
        private static void AddItemInRecentlyOpenedMarket(string segment, string item)
        {
            try
            {
                if (UserData.dicRecentlyOpenedMW.ContainsKey("StartMenu" + segment))
                {
                 
                    // The cast requires the stored value to be a List<string>; any other type
                    // throws, and the catch logs it.
                    List<string> items = (List<string>)UserData.dicRecentlyOpenedMW["StartMenu" + segment];
                   
                    // Below six entries a new name is appended, so the list grows to at most six;
                    // an existing name keeps its place.
                    if (items.Count < 6)
                    {
                        if (!items.Contains(item))
                        {
                            if (items == null) items = new List<string>();
                            items.Add(item);
                            UserData.dicRecentlyOpenedMW["StartMenu" + segment] = items;
                        }
                    }
                    else
                    {
                        if (!items.Contains(item))
                        {
                            if (items == null) items = new List<string>();
                            // Adding before RemoveAt(0) keeps the count unchanged once the list is
                            // full.
                            items.Add(item);
                            UserData.dicRecentlyOpenedMW["StartMenu" + segment] = items;
                            // The dictionary holds the same list reference that was just stored,
                            // so removing here still changes the saved entry.
                            items.RemoveAt(0);
                        }
                        else
                        {
                            // The entry is stored before the move, but it is the same reference,
                            // so the later remove and append still reorder the saved list and
                            // bring the name to the end.
                            UserData.dicRecentlyOpenedMW["StartMenu" + segment] = items;
                            items.RemoveAt(items.IndexOf(item));
                            items.Add(item);
                        }
                    }
                }
                else
                {
                    // The first open in a segment creates the key; ContainsKey above keeps Add
                    // from meeting a duplicate key.
                    List<string> items = new List<string>();
                    items.Add(item);
                    UserData.dicRecentlyOpenedMW.Add("StartMenu" + segment, items);
                }
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog("Error in AddItemInRecentlyOpenedMarket : " + exc.ToString());
            }
        }

        /// <summary>
        /// Creates one market-watch window from lst, but only when lst has items and
        /// IsAdvanceAddScrip is false; otherwise it does nothing.
        /// </summary>
        private void OpenMarketWatch(List<MarketWatchItem> lst, string WindowTitle)
        {
            try
            {
                if (lst.Count() > 0)
                {
                    if (IsAdvanceAddScrip == false)
                    {
                        MarketWatchControl marketWatch = MarketWatchControl.CreateMarketWatch(this, WindowTitle, true, lst, null, false, true, false, false);
                        // Hands the new control and the same item list to MarketWatchService on
                        // the shared market data.
                        SharedMemoryLayer.Instance.MarketData.MarketWatchService(marketWatch, lst, true, true, false);
                        // The workspace is saved once for each window, so a split list saves once
                        // per chunk.
                        this.SaveWorkSpace(true);
                    }
                }
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog($"Error in MakeMultipleMarketWatch : {exc.ToString()}");
            }
        }

        /// <summary>
        /// Rebuilds the ph ribbon menu: it clears the menu, adds one item for each FO index master
        /// entry, then appends three fixed index items at the end.
        /// </summary>
        public void CreateNSEFOSectoralPredefinedScrip()
        {
            try
            {
                RibbonMenuItem rmi;
                this.ph.Items.Clear();
                RibbonMenuItem rmiTitle = new RibbonMenuItem();
                RibbonMenuItem rmiSeparator = new RibbonMenuItem();
                RibbonMenuItem rmiSeparator1 = new RibbonMenuItem();
                Grid g = new Grid();
                foreach (var item in SharedMemoryLayer.Instance.MarketData.NFExchange.DicFOIndexMaster.Values)
                {
                    rmi = new RibbonMenuItem();
                    rmi.Header = GlobalMethodCollection.AddTabName(item.Predefined);
                    // GetPredefinedImageName is called again to load the icon; an item whose image
                    // name is blank gets no icon.
                    if (!GlobalMethodCollection.IsNullorWhiteSpace(GetPredefinedImageName(item.Predefined)))
                    {
                        rmi.Icon = GetMenuImage(GetPredefinedImageName(item.Predefined)); 
                    }
                    // The header text goes into SubheaderContiner, and every item uses rmi_Click,
                    // which reads the header back when the item is clicked.
                    rmi.SubheaderContiner = rmi.Header.ToString();
                    rmi.Click += new RoutedEventHandler(rmi_Click);
                    // Tag holds the separator image path only when the header is exactly
                    // "seperator"; otherwise it is an empty string.
                    rmi.Tag = getImage(rmi.Header.ToString());
                    int index = this.ph.Items.Add(rmi);
                }

                // These headers equal the three names that OpenFOPredefineMktWatch handles as
                // index-option lists, so clicking them takes that branch.
                rmiTitle.Header = "NIFTY";
                rmiSeparator.Header = "BANKNIFTY";
                rmiSeparator1.Header = "FINNIFTY";
                rmiTitle.ToolTip = "NIFTY";
                rmiSeparator.ToolTip = "BANKNIFTY";
                rmiSeparator1.ToolTip = "FINNIFTY";
                rmiTitle.Click += new RoutedEventHandler(rmi_Click);
                rmiSeparator.Click += new RoutedEventHandler(rmi_Click);
                rmiSeparator1.Click += new RoutedEventHandler(rmi_Click);
                int j = this.ph.Items.Add(rmiTitle);
                int k = this.ph.Items.Add(rmiSeparator);
                int l = this.ph.Items.Add(rmiSeparator1);
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog($"Error in CreateNSEFOSectoralPredefinedScrip : {exc?.ToString()}");
            }

        }

        /// <summary>
        /// Routes a menu click to OpenFOPredefineMktWatch. With non-null event args the header is
        /// read from the RibbonMenuItem sender; with null args the sender itself is taken as the
        /// header string.
        /// </summary>
        private void rmi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string header = string.Empty;
                if (e != null)
                {
                    header = ((RibbonMenuItem)sender).Header.ToString();
                }
                else
                {
                    // A sender that is not a string yields null here, so OpenFOPredefineMktWatch
                    // gets null.
                    header = sender as string;
                }
                OpenFOPredefineMktWatch(header);
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog(exc.ToString());
            }
        }
        #endregion
        #region Open NSE FO Predefined MarketWatch

        /// <summary>
        /// Opens an FO watch in one of two ways: the three fixed index names list their index
        /// options, and any other name is looked up in DicFOIndexMaster by Predefined, after which
        /// every derivative with that Company_Name is listed. The name is then recorded under "NF".
        /// </summary>
        public void OpenFOPredefineMktWatch(string itemClicked)
        {
            try
            {
                if (itemClicked == "NIFTY" || itemClicked == "BANKNIFTY" || itemClicked == "FINNIFTY")
                {
                    List<MarketWatchItem> lst = new List<MarketWatchItem>();
                    #region for Instrument type of derivative , Expiry asc date, strikeprice asc
                    // Keeps OPTIDX scrips whose PredefinedMenu contains itemClicked as a
                    // substring, ordered by symbol, then expiry, then strike. The query is
                    // deferred and only runs in the foreach below.
                    var filterScripMasterForInsType = SharedMemoryLayer.Instance.MarketData.NFExchange.DicScripMaster.Values.Where(d => d.PredefinedMenu.Contains(itemClicked) && d.NFExTypeScrip == "OPTIDX").OrderBy(d => d.Symbol).ThenBy(d => d.NFExpiryDate).ThenBy(d => d.NFStrikePrice).Select(d => new MarketWatchItem() { Symbol_Name = d.NFTradingSymbol, Exchange = d.cExchType, Token_No = d.NFToken, Trade_symbol = d.NFTradingSymbol, Serial_No = d.SSerailNo });
                    if (filterScripMasterForInsType != null)
                    {
                        foreach (MarketWatchItem obj in filterScripMasterForInsType)
                        {
                            // Each item is rebuilt with only Symbol_Name, Title, Exchange and
                            // Token_No; Title is the symbol with its spaces removed by
                            // RemoveSpaceFromString.
                            MarketWatchItem mdr = new MarketWatchItem();
                            mdr.Symbol_Name = obj.Symbol_Name;
                            mdr.Title = GlobalMethodCollection.RemoveSpaceFromString(obj.Symbol_Name);
                            mdr.Exchange = obj.Exchange;
                            mdr.Token_No = obj.Token_No;
                            lst.Add(mdr);
                        }
                        #endregion
                        // The whole option list opens as a single window titled with the raw name,
                        // without the chunking in MakeMultipleMarketWatch.
                        this.OpenMarketWatch(lst, itemClicked);
                    }
                }
                else
                {
                    // First() throws when no entry's Predefined equals itemClicked; the exception
                    // is logged and the recent-list update below is skipped.
                    var indexMaster = SharedMemoryLayer.Instance.MarketData.NFExchange.DicFOIndexMaster.Values.Where(x => x.Predefined == itemClicked).First();
                    string simulationValue = indexMaster.Company_Name;
                    // Unlike the cash path, this is an exact equality match on Symbol.
                    var filteredScripMaster = SharedMemoryLayer.Instance.MarketData.NFExchange.DicScripMaster.Values.Where(d => d.Symbol == simulationValue);
                    var orderedFilteredScripMaster = filteredScripMaster.OrderBy(d => d.NFTradingSymbol);
                    if (orderedFilteredScripMaster.Count() > 0)
                    {
                        List<MarketWatchItem> lst = new List<MarketWatchItem>();
                        foreach (DerScripMaster obj in orderedFilteredScripMaster)
                        {
                            lst.Add(new MarketWatchItem() { Symbol_Name = obj.NFTradingSymbol, Title = GlobalMethodCollection.RemoveSpaceFromString(obj.NFTradingSymbol), Exchange = obj.cExchType, Token_No = obj.NFToken });
                        }
                        // This path always goes through MakeMultipleMarketWatch, which opens one
                        // window or several depending on size.
                        this.MakeMultipleMarketWatch(itemClicked, lst);
                    }
                }
                // Reached even when no scrip matched and nothing opened, so the name can be
                // recorded without a window.
                AddItemInRecentlyOpenedMarket("NF", itemClicked);
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog($"Error in OpenFOPredefineMktWatch : {exc.Message} {exc.StackTrace}");
            }
        }
        #region Change Simulation name 
        /// <summary>
        /// Rebuilds the pi ribbon menu with only the three fixed index items, each wired to
        /// rmiBF_Click; no entries come from an index master.
        /// </summary>
        public void CreateBSEFOSectoralPredefinedScrip()
        {
            try
            {
                this.pi.Items.Clear();

                RibbonMenuItem rmiTitle = new RibbonMenuItem();
                RibbonMenuItem rmiSeparator = new RibbonMenuItem();
                RibbonMenuItem rmiSeparator1 = new RibbonMenuItem();
                Grid g = new Grid();

                rmiTitle.Header = "NIFTY";
                rmiSeparator.Header = "BANKNIFTY";
                rmiSeparator1.Header = "FINNIFTY";

                rmiTitle.ToolTip = "NIFTY";
                rmiSeparator.ToolTip = "BANKNIFTY";
                rmiSeparator1.ToolTip = "FINNIFTY";

                rmiTitle.Click += new RoutedEventHandler(rmiBF_Click);
                rmiSeparator.Click += new RoutedEventHandler(rmiBF_Click);
                rmiSeparator1.Click += new RoutedEventHandler(rmiBF_Click);

                int j = this.pi.Items.Add(rmiTitle);
                int k = this.pi.Items.Add(rmiSeparator);
                int l = this.pi.Items.Add(rmiSeparator1);
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog($"Error in CreateBSEFOSectoralPredefinedScrip : {exc?.ToString()}");
            }
        }

        /// <summary>
        /// Same routing as rmi_Click, but it sends the header to OpenBFPredefineMktWatch: the
        /// header comes from the RibbonMenuItem when args are present, or from a string sender when
        /// args are null.
        /// </summary>
        private void rmiBF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string header = string.Empty;
                if (e != null)
                {
                    header = ((RibbonMenuItem)sender).Header.ToString();
                }
                else
                {
                    header = sender as string;
                }               
                OpenBFPredefineMktWatch(header);
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog(exc.ToString());
            }
        }
        #endregion
        #region Open BSE FO Predefined MarketWatch

        /// <summary>
        /// Same two paths as OpenFOPredefineMktWatch, but it reads BFExchange's scrip and index
        /// masters and records the name under "BF".
        /// </summary>
        public void OpenBFPredefineMktWatch(string itemClicked)
        {
            try
            {
                if (itemClicked == "NIFTY" || itemClicked == "BANKNIFTY" || itemClicked == "FINNIFTY")
                {
                    List<MarketWatchItem> lst = new List<MarketWatchItem>();

                    #region for Instrument type of derivative , Expiry asc date, strikeprice asc

                    // Same filter and ordering as the FO option list: OPTIDX scrips whose
                    // PredefinedMenu contains the name, ordered by symbol, expiry and strike.
                    var filterScripMasterForInsType = SharedMemoryLayer.Instance.MarketData.BFExchange.DicScripMaster.Values.Where(d => d.PredefinedMenu.Contains(itemClicked) && d.NFExTypeScrip == "OPTIDX").OrderBy(d => d.Symbol).ThenBy(d => d.NFExpiryDate).ThenBy(d => d.NFStrikePrice).Select(d => new MarketWatchItem() { Symbol_Name = d.NFTradingSymbol, Exchange = d.cExchType, Token_No = d.NFToken, Trade_symbol = d.NFTradingSymbol, Serial_No = d.SSerailNo });
                    if (filterScripMasterForInsType != null)
                    {
                        foreach (MarketWatchItem obj in filterScripMasterForInsType)
                        {
                            MarketWatchItem mdr = new MarketWatchItem();
                            mdr.Symbol_Name = obj.Symbol_Name;
                            mdr.Title = GlobalMethodCollection.RemoveSpaceFromString(obj.Symbol_Name);
                            mdr.Exchange = obj.Exchange;
                            mdr.Token_No = obj.Token_No;
                            lst.Add(mdr);
                        }

                        #endregion

                        this.OpenMarketWatch(lst, itemClicked);
                    }
                }
                else
                {
                    // When no BF index entry has this Predefined value, First() throws and the
                    // open is logged as an error.
                    var indexMaster = SharedMemoryLayer.Instance.MarketData.BFExchange.DicFOIndexMaster.Values.Where(x => x.Predefined == itemClicked).First();
                    string simulationValue = indexMaster.Company_Name;
                    var filteredScripMaster = SharedMemoryLayer.Instance.MarketData.BFExchange.DicScripMaster.Values.Where(d => d.Symbol == simulationValue);
                    var orderedFilteredScripMaster = filteredScripMaster.OrderBy(d => d.NFTradingSymbol);
                    if (orderedFilteredScripMaster.Count() > 0)
                    {
                        List<MarketWatchItem> lst = new List<MarketWatchItem>();
                        foreach (DerScripMaster obj in orderedFilteredScripMaster)
                        {
                            lst.Add(new MarketWatchItem() { Symbol_Name = obj.NFTradingSymbol, Title = GlobalMethodCollection.RemoveSpaceFromString(obj.NFTradingSymbol), Exchange = obj.cExchType, Token_No = obj.NFToken });
                        }
                        this.MakeMultipleMarketWatch(itemClicked, lst);
                    }
                }
                // Recorded whenever the lookup above does not throw, whether or not any window
                // opened.
                AddItemInRecentlyOpenedMarket("BF", itemClicked);
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog($"Error in OpenFOPredefineMktWatch : {exc.Message} {exc.StackTrace}");
            }
        }
        #endregion





        /// <summary>
        /// Splits lst into consecutive chunks of DEFAULTMWROW items and opens one window per chunk.
        /// Example: 120 items at 50 rows give Ceiling(2.4) = 3 chunks, holding items 0–49, 50–99
        /// and 100–119.
        /// </summary>
        private void MakeMultipleMarketWatch(string header, List<MarketWatchItem> lst)
        {
            try
            {
                // When DEFAULTMWROW is zero no split is tried, and the full list opens as one
                // window.
                if (GlobalMethodCollection.DEFAULTMWROW != 0)
                {
                    // Converting to double before dividing keeps the fraction, so Ceiling rounds a
                    // partial last chunk up to a whole window.
                    double loopCount = Math.Ceiling(Convert.ToDouble(lst.Count) / GlobalMethodCollection.DEFAULTMWROW);
                    // A list that fits in one chunk, or is empty, takes the single-window path
                    // with the AddTabName title.
                    if (loopCount > 1)
                    {
                        int counter = 0;
                        for (int i = 0; i < loopCount; i++)
                        {
                            List<MarketWatchItem> lstt = new List<MarketWatchItem>();
                            counter = i * GlobalMethodCollection.DEFAULTMWROW;
                            while (counter < (GlobalMethodCollection.DEFAULTMWROW * (i + 1)))
                            {
                                // Stops the last chunk at the end of lst when the list does not
                                // fill it.
                                if (counter >= lst.Count) break;
                                lstt.Add(lst.ElementAt(counter));
                                counter++;
                            }
                            // The title is the header, Constants.Space, "-", Constants.Space, the
                            // one-based chunk number and "of", so chunks are told apart by their
                            // numbers.
                            string windowTitle = header + Constants.Space + "-" + Constants.Space + (i + 1) + "of";
                            this.OpenMarketWatch(lstt, windowTitle);
                          
                        }
                    }
                    else
                        this.OpenMarketWatch(lst, GlobalMethodCollection.AddTabName(header));
                }
                else
                    this.OpenMarketWatch(lst, GlobalMethodCollection.AddTabName(header));
            }
            catch (Exception exc)
            {
                WritePelralixTraerWindowsLog.Instance.WriteLog($"Error in MakeMultipleMarketWatch : {exc.ToString()}");
            }
        }

        /// <summary>
        /// Returns the separator image path only for the exact header "seperator"; a blank header
        /// or any other text gives an empty string.
        /// </summary>
        private string getImage(string header)
        {
            if (!GlobalMethodCollection.IsNullorWhiteSpace(header))
            {
                if (header.Equals("seperator"))
                {
                    return SharedMemoryLayer.PREDEFINEDINDICESMENUIMAGEPATH + @"\seperator.png";
                }
            }
            return string.Empty;
        }

        #endregion
    }
}
