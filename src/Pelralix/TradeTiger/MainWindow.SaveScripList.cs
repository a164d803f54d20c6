/*
 * Handles the market watch context menu commands that save a market watch's scrip list or write it
 * to a file. SaveScripListForCMW picks an entry from the shared DicMarketWatchCollection and
 * clears its SaveScripsFlag. The entry is either the last focused market watch or, for a flash
 * save, an explicit key. When a cloud-formatted name can be built, the matching dock site tool
 * window is renamed to it, and the header and footer scrip list entries are renamed through
 * MarketWatchUtilitiesWPF. Otherwise the list is saved under the last focused key, and some cases
 * open the cloud popup instead; failures are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Order;
using System.Windows.Threading;
using System.IO;
using System.Threading;
using System.Linq;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Chart;
using Microsoft.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Indices;
using System.Speech.Synthesis;
using Microsoft.Web.WebView2.Wpf;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.Research;

using System.Windows.Forms;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Ticker;
using System.Security.Cryptography.X509Certificates;
using Pelralix.TradeTiger.MFAddScrip;
using System.Management;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Global.DFT;
using System.ServiceModel;
using Pelralix.TradeTiger.OrderServices;
using Microsoft.Web.WebView2.Core;
using static System.Net.Mime.MediaTypeNames;
using Clipboard = System.Windows.Clipboard;
using Rectangle = System.Windows.Shapes.Rectangle;
using Color = System.Windows.Media.Color;
using MenuItem = System.Windows.Controls.MenuItem;
using Password = System.Windows.Controls.PasswordBox;
using System.ServiceModel.Channels;
using CustomMessageBoxWin = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketDepth;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The market watch context menu's Save Scrip List and Save To File items (with SaveScripListForCMW); the layout's
        /// windows are the dock site's.
        /// </summary>
        private void mnuItemSaveScripList_Click(object sender, RoutedEventArgs e)
        {
            SaveScripListForCMW();
        }

        /// <summary>
        /// isFlash selects the path: null handles the last focused market watch, true handles
        /// tempMarketWatchKey, and false clears the flag on the last focused entry and opens the
        /// cloud popup for it. tempMarketWatchKey is read only when isFlash is true.
        /// </summary>
        private void SaveScripListForCMW(bool? isFlash = null, string tempMarketWatchKey = null)
        {
            try
            {
                // Without the shared collection there is nothing to save, so the case is logged
                // and the method returns before either branch runs.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection == null)
                {
                    Logger.Logger.GetInstance.WriteLog(CommonStrings.CMarketWtchIsNull);
                    return;
                }

                // The key is checked first, so an unknown last focused key makes the menu path do
                // nothing.
                if (isFlash == null)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch)
                   )
                    {
                        // The flag is cleared before the name checks, so it stays false even when
                        // neither naming branch below runs.
                        TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]
                            .SaveScripsFlag = false;

                        // DiffMWName decides the branch. The Falsestring value or the
                        // LastFocusedMktWtch key goes to renaming or saving, and the UserStr value
                        // opens the cloud popup. Any other value does nothing more, and a null
                        // value throws on Equals and ends in the outer catch.
                        var cloudLmt = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]
                            .DiffMWName;

                        if (cloudLmt.Equals(CommonStrings.Falsestring) || Constants.LastFocusedMarketWatch.Equals(CommonStrings.LastFocusedMktWtch)
                        )
                        {
                            // The cloud name is built from the entry under the same key in
                            // CoreUtilities' own DicMarketWatchCollection, not from the
                            // TradeTigerClient collection read above.
                            var CmwKey =
                                CoreUtilities.GetInstance()
                                    .GetCloudFormatedMWName(CoreUtilities.GetInstance()
                                        .DicMarketWatchCollection[
                                            Constants.LastFocusedMarketWatch]);
                            try
                            {
                                // A non-empty name means a rename; a null or empty one falls back
                                // to saving the list under the current key with the final argument
                                // true.
                                if (!string.IsNullOrEmpty(CmwKey))
                                {
                                    // The tool window is found by its Name matching the market
                                    // watch key; if none matches, nothing is renamed.
                                    var fa =
                                        dockSiteMain.ToolWindows.FirstOrDefault(o => o.Name == Constants.LastFocusedMarketWatch);
                                    if (fa != null)
                                    {
                                        // Title and Name are both set to the cloud name, so later
                                        // lookups by the old key no longer find this window.
                                        fa.Title = fa.Name = CmwKey;
                                        // Header and footer are renamed in turn with the new
                                        // title, and both calls receive the main local ribbon menu
                                        // item.
                                        MarketWatchUtilitiesWPF.RenameScripListForCMW(this,
                                            CommonStrings.ScriptWatchFileHeader, fa.Title, RbnmnuitmMainLocal);
                                        MarketWatchUtilitiesWPF.RenameScripListForCMW(this,
                                            CommonStrings.ScriptWatchFileFooter, fa.Title, RbnmnuitmMainLocal);

                                    }
                                }
                                else
                                {
                                    MarketWatchUtilitiesWPF.SaveScripListForCMW(this, Constants.LastFocusedMarketWatch, true);
                                }

                            }
                            catch (Exception ex)
                            {
                                // Errors while renaming or saving are logged here, so they do not
                                // reach the outer catch.
                                Logger.Logger.GetInstance.WriteLogWF(CommonStrings.TestMktName + ex);
                            }
                        }
                        else
                        {
                            if (cloudLmt.Equals(CommonStrings.UserStr))
                            {
                                OpenCloudPopupWindow(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], null);
                            }

                        }
                    }
                }
                // Since isFlash is never changed, a call runs either the menu block above or this
                // block, never both.
                if (isFlash != null)
                {
                    if (isFlash == true)
                    {
                        // A null or unknown key skips the flash save without logging anything.
                        if (tempMarketWatchKey != null)
                        {
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(tempMarketWatchKey))
                            {
                                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tempMarketWatchKey]
                                    .SaveScripsFlag = false;
                                var cmwKey =
                                    CoreUtilities.GetInstance()
                                        .GetCloudFormatedMWName(CoreUtilities.GetInstance()
                                            .DicMarketWatchCollection[tempMarketWatchKey]);
                                try
                                {
                                    if (!string.IsNullOrEmpty(cmwKey))
                                    {
                                        var fa =
                                            dockSiteMain.ToolWindows.FirstOrDefault(o => o.Name == tempMarketWatchKey);
                                        if (fa != null)
                                        {
                                            // A UserStr name is replaced by DefaultMWName plus the
                                            // counter. For example, with MarketWatchIndex at 3 the
                                            // entry gets DefaultMWName followed by 3, and the
                                            // counter moves to 4. This happens only when a tool
                                            // window was found. Because cmwKey was computed
                                            // earlier, the new name does not change the title set
                                            // below.
                                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tempMarketWatchKey]
                                                .DiffMWName.Equals(CommonStrings.UserStr))
                                            {
                                                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tempMarketWatchKey]
                                                    .DiffMWName = CommonStrings.DefaultMWName + MarketWatchIndex;
                                                MarketWatchIndex++;
                                            }
                                            fa.Title = fa.Name = cmwKey;
                                            MarketWatchUtilitiesWPF.RenameScripListForCMW(this,
                                                CommonStrings.ScriptWatchFileHeader, fa.Title, RbnmnuitmMainLocal);
                                            MarketWatchUtilitiesWPF.RenameScripListForCMW(this,
                                                CommonStrings.ScriptWatchFileFooter, fa.Title, RbnmnuitmMainLocal);
                                        }
                                    }
                                    else
                                    {
                                        MarketWatchUtilitiesWPF.SaveScripListForCMW(this, Constants.LastFocusedMarketWatch, true);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Flash-path errors are logged with their own prefix, which
                                    // keeps them apart from the menu path's log entries.
                                    Logger.Logger.GetInstance.WriteLogWF(CommonStrings.TestFlashMktName + ex);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing last focused key throws here and is logged by the outer catch,
                        // so the popup is then not opened.
                        TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch
                                ]
                            .SaveScripsFlag = false;
                        OpenCloudPopupWindow(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try blocks, such as missing keys or null
                // names, and logs them after SaveScripListErr.
                Logger.Logger.GetInstance.WriteLogWF(CommonStrings.SaveScripListErr + ex);
            }
        }

        /// <summary>
        /// Passes the last focused entry straight to MarketWatchUtilitiesWPF, without the null, key
        /// or DiffMWName checks that the save path makes.
        /// </summary>
        private void mnuItemSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            MarketWatchUtilitiesWPF.SaveMarketWatchToFile(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);
        }
    }

}
