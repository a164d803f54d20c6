/*
 * Handles focus arriving on a docked portfolio Greeks watch tool window. It records that window's
 * key as the last focused portfolio Greeks watch in a shared static value, looks the key up in the
 * feed server's collection of such watches, and then activates the window. Any exception is logged
 * rather than thrown back into the docking framework.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;

using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.ServiceModel;
using System.Windows.Media.TextFormatting;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.StrategySetting;
using Window = System.Windows.Window;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {



        /// <summary>
        /// Runs when a portfolio Greeks watch tool window gets focus; sender is expected to be the
        /// ToolWindow itself.
        /// </summary>
        private void ToolWndPortfoliowatch_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ToolWindow wnd = sender as ToolWindow;
                // If the sender is not a ToolWindow, the handler ends with nothing recorded or
                // activated.
                if (wnd == null)
                    return;
                var portfoliowatchitem = wnd.Content as PortFolioGreeksWatchControl;
                // When the content is not a portfolio Greeks watch control, the earlier stored key
                // is kept, so the lookup below uses the window that was focused before.
                if (portfoliowatchitem != null)
                    Constants.LastFocusedPortfGreeksWatch = portfoliowatchitem.ToolWindowKey;
                // ContainsKey guards the indexer, which would throw for a missing key.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicPortFGreeksWatchCollection.ContainsKey(Constants.LastFocusedPortfGreeksWatch))
                {
                    portfoliowatchitem = TradeTigerClient.Reference.FeedServerExchanges.DicPortFGreeksWatchCollection[Constants.LastFocusedPortfGreeksWatch];
                }
                // The window is activated whether or not the key was found.
                wnd.Activate();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
