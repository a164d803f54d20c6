using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Themes;
using System.Net.Sockets;
using Pelralix.RawSocket;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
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
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System.Windows.Input;
using Microsoft.Web.WebView2;
using Microsoft.Web.WebView2.Core;
using System.Security.Cryptography;
using Microsoft.Win32;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.PriceAlert;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The market watch ribbon's Save and Load scrip list handlers: the ribbon wires them to btnSaveScrip and
    /// sbtnLoadScrip, and a market watch's save and
    /// load short cuts call them.
    /// </summary>
    public partial class MainWindow : Window
    {
        private void SaveScrip_Click(object sender, RoutedEventArgs e)
        {
            // Saving passes the clicked element on, and this handler does not mark the event
            // handled.
            UtilityFunctions.SaveMarketWatchScrip(this, sender);

        }
        private void LoadScrip_Click(object sender, RoutedEventArgs e)
        {
            UtilityFunctions.LoadMarketWatchScrip(this);
            // The null check lets these handlers be called directly with no event args. When args
            // are given, marking them handled stops the click from bubbling to parent elements.
            if (e != null) e.Handled = true;

        }
    }
}
