/*
 * Ribbon and menu click handlers for the main window. The add-scrip handler calls ShowDialogWindow
 * with "PleaseWaitwindow" and then passes DisplayMarketWatch a market watch name chosen from
 * Constants.LastFocusedMarketWatch. The MCX handler hands the clicked menu item's header text to
 * OpenPreDefined. The index handlers pass OpenIndices or OpenWorldIndices a fixed resource name.
 * The add-scrip and MCX handlers log any exception through Logger.Logger.Reference instead of
 * letting it propagate to the caller.
 */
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

        /// <summary>
        /// The checks run in a fixed order (custom, my-trader, global) and the first match wins. If
        /// the last-focused name contains more than one of these strings, the earlier check
        /// decides. When none match, Constants.MarketWatch is used.
        /// </summary>
        private void AddScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This call comes before the branch, so it is made on every click, including when
                // DisplayMarketWatch later throws.
                this.ShowDialogWindow("PleaseWaitwindow", null, false);
                // string.Contains is an ordinal, case-sensitive substring test. A name that only
                // differs in letter case falls through to the default branch.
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
                // ex.ToString() writes the exception type, message and stack trace to the log. The
                // exception is then swallowed, not rethrown.
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }

        #endregion

        #region MCXPredefinedScrip

        private void MCXPredefinedScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The "as" cast yields null for any sender that is not a RibbonMenuItem. In that
                // case nothing is opened and nothing is logged.
                RibbonMenuItem item = sender as RibbonMenuItem;
                if (item != null)
                {
                    // The menu item's visible header text becomes the predefined-scrip name. If
                    // Header is null, the ToString call throws, and the catch block below logs it.
                    OpenPreDefined(this, item.Header.ToString());
                }
            }
            catch (Exception ex)
            {
                // Concatenating the exception onto the message string calls its ToString, so the
                // stack trace is included.
                Logger.Logger.Reference.LogException(ResourceMessage.ExceptionMCXPredfinedScrip + ex);
            }
        }

        #endregion

        #endregion

        #region Indices
        #region AllIndices_Click

        private void AllIndices_Click(object sender, RoutedEventArgs e)
        {
            // The BSE indices resource name selects the window, and the third argument is passed
            // as null.
            OpenIndices(this, ResourceMessage.BSEIndices, null);
            bool isItsOpen = UtilityMethods.IsMarketIndicesIsOpen(this, ResourceMessage.BSEIndices);

        }

        #endregion

        #region WorldIndices_Click
        private void WorldIndices_Click(object sender, RoutedEventArgs e)
        {
            // This follows the same pattern as AllIndices_Click, but uses OpenWorldIndices with
            // the world-indices resource name.
            OpenWorldIndices(this, ResourceMessage.WorldIndices, null);
            bool isItsOpen = UtilityMethods.IsMarketIndicesIsOpen(this, ResourceMessage.WorldIndices);
        }
        #endregion



        #region MarketDepth_Click

        #endregion
        #endregion
    }
}
