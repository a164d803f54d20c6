/*
 * Handles the main window's ribbon buttons for news, earnings, broker reports, corporate actions
 * and the two digest links. The news-settings button goes through ToolNews_Click, the same handler
 * as the news tool button, and then reads the news tool window's floating state and the settings
 * window's news tab. The two digest buttons each open a web page through WebLinks.OpenWebLink,
 * with this window as the first argument and a title from StrRes.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System.Windows.Threading;
using System.ServiceModel;

using Microsoft.Windows.Controls;
using Window = System.Windows.Window;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        private void rbNewsandEvnts_Click(object sender, RoutedEventArgs e)
        {

        }
        private void rbEarnings_Click(object sender, RoutedEventArgs e)
        {

        }
        private void rbBokerReport_Click(object sender, RoutedEventArgs e)
        {

        }
        private void rbNewsSettings_Click(object sender, RoutedEventArgs e)
        {
            // Forwarding the original sender and event arguments means the news tool window is
            // shown exactly as if its own button had been clicked.
            ToolNews_Click(sender, e);
            // Read after ToolNews_Click returns, so the value is the floating state as that
            // handler left it, not the state before the click.
            bool isRelocated = ToolWndNewsNEvents.IsFloating;
            // True when the settings window's TiNewsEvents reference is null at this point.
            bool isNewsTabNull = TradeTigerClient.Reference.UserSettingsWindow.TiNewsEvents == null;

        }

        private void DaringInfoKit_Click(object sender, RoutedEventArgs e)
        {
            // Passes this window as the first argument and the DAILY_DIGEST string resource as the
            // title. The last argument is empty.
            WebLinks.OpenWebLink(this, WebLinks.LinkDaringInfoKit, StrRes.DAILY_DIGEST, string.Empty);
        }

        private void DerivativeDigest_Click(object sender, RoutedEventArgs e)
        {
            // Same call shape as the daily digest handler, with the derivative digest link and its
            // own title resource.
            WebLinks.OpenWebLink(this, WebLinks.LinkDerivativeDigest, StrRes.DERIVATIVE_DIGEST, string.Empty);
        }

        private void rbCorpAction_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
