namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using ActiproSoftware.Windows.Themes;
    using DevExpress.Xpf.Core;
    using Microsoft.Win32;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;
    using Pelralix.TradeTiger;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.ServiceModel.Channels;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media.Media3D;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using FeedStructures;
    using Order;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Login;

    public partial class MainWindow : Window
    {
        private void CloneSelectedScrip()
        {
            try
            {
                CloneScrip.ButtonCloneScrip_Click(this, null, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }

        #region [ Ignite Window Creation]
        /// <summary>
        /// Ignite Call For Generate Window
        /// </summary>
        public void CreateIgniteCallGenerationToolWindow(string toolWndKey, Tuple<IgniteCall, Constants.TradeRequestTranCode> inParams)
        {
            try
            {
                // Only one call-generation dialog exists at a time. It is reused while open, and
                // the Closed handler clears il so the next call builds a fresh one.
                if (il == null)
                {
                    il = new DXWindow();
                    il.Owner = this;
                    if (TradeTigerClient.Reference.IgnCallGenerate == null)
                        TradeTigerClient.Reference.InitIgniteCallGenerate();
                    il.Content = TradeTigerClient.Reference.IgnCallGenerate;
                    il.SizeToContent = SizeToContent.WidthAndHeight;
                    il.WindowStyle = WindowStyle.ToolWindow;
                    il.ShowInTaskbar = false;
                    il.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    il.KeyDown += docWindow_KeyDown;
                    il.Closed += (sen, ee) =>
                    {
                        il = null;
                    };

                }
                // Only the buy and sell codes set a title. Any other code leaves the title the
                // reused dialog already has.
                switch (inParams.Item2)
                {
                    case Constants.TradeRequestTranCode.IgniteBuyOrderRequest:
                        il.Title = "IGNITE BUY";
                        break;
                    case Constants.TradeRequestTranCode.IgniteSellOrderRequest:
                        il.Title = "IGNITE SELL";
                        break;
                }
                // LoadData runs on every call, so a reused dialog shows the new call's data.
                TradeTigerClient.Reference.IgnCallGenerate.LoadData(inParams);
                il.Show();

            }
            catch (Exception ex)
            {
                Logger.Logger.Write("Error while creating ignite call", ex);
            }
        }

        #endregion

        /// <summary>
        /// Link the graph by scrip to corrosponding graphs
        /// </summary>
        /// <param name="Exchange">Exchange</param>
        /// <param name="ScripCode">Scrip Code</param>
        public void LinkGraphByScrip(string Exchange, string ScripCode)
        {
            try
            {
                // Linking is skipped entirely when the registry shows this layout type is loaded.
                if (Convert.ToString(HelperSRWB.GetValueFromRegistery((Microsoft.Win32.Registry.CurrentUser), "TTLayoutLoaded")) == Constants.TT2019pro)
                {
                    return;
                }

                // The last linked exchange and scrip are kept in jd and je.
                jd = Exchange;
                je = ScripCode;
                _log.Debug("Entering Search Exchange = " + Exchange + " " + ScripCode);
                var matchingOpenGraph = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Where(graph => graph.Value.OpenedStatus).Select(graph => graph.Key);

                // First throws when no graph is open. The catch below then logs the error, and no
                // graph is reloaded or focused.
                string firstOpenGraphKey = matchingOpenGraph.ToList().First();

                foreach (KeyValuePair<string, GraphContainer> graph in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    // A graph is reloaded when either its exchange or its scrip code matches; both
                    // do not need to match.
                    if ((graph.Value.GraphKey.Exchange == Exchange) || (graph.Value.GraphKey.ScripCode == ScripCode))
                    {
                        WindowsFunction.Instance.LoadGraphData(TradeTigerClient.Reference, Exchange, ScripCode, false, graph.Key, graph.Value.GraphKey, graph.Value.ChartDataInfo, false, false, false, "Link Graph By Scrip", false, false, null, false);
                    }
                }

                // Focus goes to the first open graph found, not necessarily one that was reloaded.
                bool blnResult = RibbonUtility.SetFocusToolWindow(this, firstOpenGraphKey, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write("Error on Link Graph By Scrip : " + Logger.Logger.GetExceptionDetails(ex));
            }
        }

        /// <summary>
        /// Method to create blank mw with IS open
        /// </summary>
        /// <param name="caption">mw Name</param>
        /// <returns>mw control</returns>
        public MarketWatchControl CreateBlankMarketWatchWindowRpt(string caption, bool isColumnVisibilitySet)
        {
            try
            {
                // The key comes from the caption with spaces removed: "Top Gainers" gives
                // "..._TopGainers". The same caption therefore always gives the same key.
                string key = IgniteColumnsCaption.Get(IgniteColumns.MarketWatchKey) + "_" + caption.Replace(" ", "");
                #region
                Constants.LastFocusedMarketWatch = key;
                #endregion
                return WindowsFunction.Instance.CreateMarketWatch(this, key, caption, isColumnVisibilitySet, false, null, null, false, false, false);                
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Method used to create the MarketWatch for Option Chain
        /// </summary>
        /// <param name="key">MarketWatch Key</param>
        /// <param name="caption">MarketWatch Caption</param>
        /// <returns>MarketWatch Created</returns>
        public MarketWatchControl CreateMarketWatchForOptionChain(string key, string caption, bool isColumnVisibilitySet, bool IsLayout)
        {
            // Builds and wires an option-chain market watch but does not host it in any window;
            // the caller must place it.
            try
            {
                MarketWatchControl MW = new MarketWatchControl();
                if (isColumnVisibilitySet)
                {
                    MW.OptionChainSetMarketWatch();
                }

                MW.MouseUpOnMarketWatch += MW_MouseUpOnMarketWatch;
                MW.OnMarketWatchBulkScripRemoved += MW_OnScripAddedAfterSortingHanlder;

                MW.OnSingleScripRemoved += MW_OnSingleScripRemoved;
                MW.OnMarketWatchScripOut += MW_OnMarketWatchScripOut;
                MW.OnSaveScripList += MW_OnSaveScripList;
                MW.OnAfterAddScripToMarketWatch += MW_OnAfterAddScripToMarketWatch;//For Opotion
                MW.OnKeyPressedOnMarketWatch += MW_OnKeyPressedOnMarketWatch;
                MW.OnScripListSaved += MW_OnScripListSaved;
                MW.LoadLayoutEvent += MW_LoadLayoutEvent;
                MW.SaveLayoutEvent += MW_SaveLayoutEvent;
                MW.EnableDisableOnMarketWatch += MW_EnableDisableOnMarketWatch;
                // KeyonMarketWatch shares its handler with OnMarketWatchScripOut.
                MW.KeyonMarketWatch += MW_OnMarketWatchScripOut;
                MW.OnScripAddedAfterSortingEvent += MW_OnScripAddedAfterSortingEvent; //corrosponding windows issue after sorting
                MW.OnGetRelatedNews += MW_OnGetRelatedNews; //For Option Chain News related
                MW.Caption = caption;
                MW.grdView.ContextMenu = contextMenu.cmMarketWatch;
                // All three name properties take the key, so lookups by tool window or by market
                // watch name resolve to this control.
                Constants.LastFocusedMarketWatch = key;
                MW.OnExcelOrderPlaced += MW_OnExcelOrderPlaced;
                MW.ToolWindowKey = key;
                MW.MWName = key;
                MW.DiffMWName = key;


                UtilitySubscription.Instance.Unsubscription(this, false);


                return MW;
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Update the scrip to market watch mapping for the given scrips
        /// </summary>
        /// <param name="predefinedScrips">predefined Scrips List</param>
        /// <param name="MW">MW Control</param>
        private void MW_OnScripAddedAfterSortingHanlder(List<MarketWatchItem> predefinedScrips, MarketWatchControl MW)
        {
            try
            {

                // currentExchange is set only by the cases below. An exchange that matches none of
                // them keeps the value from the previous scrip.
                FeedExchange currentExchange = null;

                foreach (MarketWatchItem marketWatchScrip in predefinedScrips)
                {
                    switch (marketWatchScrip.Exchange)
                    {
                        case NSEOptionChain.ExchangeKey:
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.NCExchange;
                            break;

                        case BSEOptionChain.ExchangeKey:
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.BCExchange;
                            break;

                        case "NFX":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.NFExchange;
                            break;

                        case "RNG":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.RNExchange;
                            break;

                        case "BFX":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.BFExchange;
                            break;

                        case "MCX":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.MXExchange;
                            break;

                        case "RMG":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.RMExchange;
                            break;

                        case "NCX":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.NXExchange;
                            break;
                    }

                    if (currentExchange != null)
                    {
                        if (currentExchange.ScripInMarketWatch.ContainsKey(marketWatchScrip.ScripCode))
                        {
                           bool sorted =  currentExchange.ScripInMarketWatch[marketWatchScrip.ScripCode].Contains(MW.MWName);
                           // An entry is removed only once its list of market watches is empty.
                           // Entries still used by other windows stay.
                           if (currentExchange.ScripInMarketWatch[marketWatchScrip.ScripCode].Count == 0)
                            {
                               bool removed = currentExchange.ScripInMarketWatch.Remove(marketWatchScrip.ScripCode);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }
    }
}
