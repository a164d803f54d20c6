/*
 * Adds to the main window a helper that turns a pay-in limit received as text into a number and
 * subtracts a margin from it, plus a window-closing handler.
 */
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using Timer = global::System.Threading.Timer;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region iGenUpgrade
        #endregion

        #region MyAccount

        /// <summary>
        /// Returns the parsed limit minus the margin. For example, "5000.5" with a margin of 1200
        /// gives 3800.5. Text that cannot be parsed gives 0, with no margin subtracted.
        /// </summary>
        private float FetchTotalPayinLimit(string totNetPayinLimit, float? spanOrExposureMargin)
        {
            // TryParse reads the text using the current culture's number format, so a decimal
            // separator that does not match that culture makes the parse fail.
            if (float.TryParse(totNetPayinLimit, out float varNetPayin))
            {
                // The margin must be non-null whenever the text parses, because reading Value on
                // an empty nullable throws InvalidOperationException.
                varNetPayin -= spanOrExposureMargin.Value;
                return varNetPayin;
            }
            else
            {
                // Unparseable, null or empty text all end here.
                return 0;
            }
        }

        #endregion

        private void Windowsss_Closing(object sender, CancelEventArgs e)
        {

        }
    }
}
