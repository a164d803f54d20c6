using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Global.UAT;
using System.Windows.Threading;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Window Closing

        #endregion

        #region Market Watch

        #region NewMarketWatch_Click

        /// <summary>
        /// Opens a new market watch. If "don't repeat" was saved for the global watch, it opens one
        /// directly without asking the user.
        /// </summary>
        private void NewMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Global MW Functionality

                // The saved flag is read from recently opened watches; when there is no global
                // entry the flag is treated as unset.
                if (UserData.dicRecentlyOpenedMW.ContainsKey(ResourceMessage.GlobalMW))
                {
                    Constants.isCheckedForGM = ((GlobalMW)UserData.dicRecentlyOpenedMW[ResourceMessage.GlobalMW]).DtrepatMsgGM;
                }
                else
                {
                    Constants.isCheckedForGM = false;
                }
                // The count of open market watches is read before the prompt and passed to it for
                // its message text.
                int newMWMessage = TradeTigerClient.Reference.FeedServerExchanges.MarketWatchCount;
                AlertMessageForMW alertmessagemw;
                #endregion

                alertmessagemw = new AlertMessageForMW();
                Utility.SetOwnerForWPFWindow(alertmessagemw);
                alertmessagemw.Count = newMWMessage;
                alertmessagemw.chkDontRepeat.IsChecked = Constants.isCheckedForGM;

                #region Opening MarketWatches

                // When the flag is set, a global watch opens and the method returns before the
                // dialog is shown.
                if (Constants.isCheckedForGM)
                {
                    string gmKey = ResourceMessage.GlobalMW + MarketWatchIndex;
                    var GlobalMW = UtilityMethods.OpenMarketWatch(this, gmKey);
                    return;
                }
                // The dialog can return null, which is handled the same as false: no watch is
                // opened.
                bool? dialog = alertmessagemw.ShowDialog();
                if (dialog == true)
                {
                    if (alertmessagemw.OpenWindow == ResourceMessage.MarketWatchMyTrader)
                    {
                        string cmwKey = ResourceMessage.CustomMW + CMarketWatchIndex;
                        var CMarketWatch = UtilityMethods.OpenMarketWatch(this, cmwKey, isMyTrader: true);
                    }
                    else if (alertmessagemw.OpenWindow == ResourceMessage.GlobalMW)
                    {
                        // The flag is only ever set to true here; unchecking the box leaves the
                        // current value unchanged.
                        if ((bool)alertmessagemw.chkDontRepeat.IsChecked)
                            Constants.isCheckedForGM = (bool)alertmessagemw.chkDontRepeat.IsChecked;
                        // The flag is persisted before the global watch opens, so the next click
                        // honours it.
                        SetGlobalMwFlag(Constants.isCheckedForGM);
                        string gmKey = ResourceMessage.GlobalMW + MarketWatchIndex;
                        var GlobalMW = UtilityMethods.OpenMarketWatch(this, gmKey);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }
        /// <summary>
        /// Replaces the global watch entry with a new GlobalMW holding only isRemove, then writes
        /// the user settings. Nothing is done when the dictionary is null.
        /// </summary>
        public void SetGlobalMwFlag(bool isRemoveFlag)
        {
            if (UserData.dicRecentlyOpenedMW != null)
            {
                if (!UserData.dicRecentlyOpenedMW.ContainsKey(ResourceMessage.GlobalMW))
                {
                    var val = new GlobalMW();
                    val.DtrepatMsgGM = isRemoveFlag;
                    UserData.dicRecentlyOpenedMW.Add(ResourceMessage.GlobalMW, val);
                }
                else
                {
                    // The existing entry is replaced rather than updated, so any other fields it
                    // held are lost.
                    var v = new GlobalMW();
                    v.DtrepatMsgGM = isRemoveFlag;
                    UserData.dicRecentlyOpenedMW[ResourceMessage.GlobalMW] = v;
                }
                // Writes the settings folder so the changed flag survives a restart.
                UserData.SerializeUserDetails(null);
            }
        }
        #endregion
        #endregion

        #region HGeneral_Click

        private void HGeneral_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region HVideos_Click

        private void HVideos_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region HWhatsNew_Click

        private void HWhatsNew_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region Market Watch Left Panels Clik

        #region AddScrip_Click

        private void AddScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait window opens before the watch is chosen. It is passed false, which
                // leaves it open after this call returns.
                this.ShowDialogWindow("PleaseWaitwindow", null, false);
                // The order of these checks matters: the first matching name wins, and anything
                // that matches none falls back to the plain market watch.
                if (Constants.LastFocusedMarketWatch.Contains(ResourceMessage.CustomMW))
                {
                    string CMW = ResourceMessage.CustomMW;
                    DisplayMarketWatch(MainWindow.Reference, CMW);
                }
                else if (Constants.LastFocusedMarketWatch.Contains(ResourceMessage.MarketWatchMyTrader))
                {
                    string MTG = ResourceMessage.MarketWatchMyTrader;
                    DisplayMarketWatch(MainWindow.Reference, MTG);
                }
                else if (Constants.LastFocusedMarketWatch.Contains(ResourceMessage.GlobalMW))
                {
                    string MWG = ResourceMessage.GlobalMW;
                    DisplayMarketWatch(MainWindow.Reference, MWG);
                }
                else
                {
                    string MW = Constants.MarketWatch;
                    DisplayMarketWatch(MainWindow.Reference, MW);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }

        #endregion

        #region MCXPredefinedScrip

        private void MCXPredefinedScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RibbonMenuItem item = sender as RibbonMenuItem;
                if (item != null)
                {
                    OpenPreDefined(this, item.Header.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ExceptionMCXPredfinedScrip + ex);
            }
        }

        #endregion

        #endregion

        #region Indices
        #region AllIndices_Click

        private void AllIndices_Click(object sender, RoutedEventArgs e)
        {
            // Opens the BSE indices view. The open check after it does not affect the result.
            OpenIndices(this, ResourceMessage.BSEIndices, null);
            bool isItsOpen = UtilityMethods.IsMarketIndicesIsOpen(this, ResourceMessage.BSEIndices);

        }

        #endregion

        #region WorldIndices_Click
        private void WorldIndices_Click(object sender, RoutedEventArgs e)
        {
            OpenWorldIndices(this, ResourceMessage.WorldIndices, null);
            bool isItsOpen = UtilityMethods.IsMarketIndicesIsOpen(this, ResourceMessage.WorldIndices);
        }
        #endregion



        #region MarketDepth_Click

        private void MarketDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing opens when the focused watch is not in the collection.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    // When the watch has no selected scrip, reading it fails and the exception is
                    // written to the log.
                    MarketWatchItem scrip = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                    TradeTigerClient.Reference.InvokeMarketDepth(scrip.Exchange, scrip.Token, false, null, Constants.TTModules.MarketDepth);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }
        #endregion
        #endregion
    }
}
