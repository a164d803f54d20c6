/*
 * Two small MainWindow helpers: one maps a bool onto a WPF Visibility value, and the other passes
 * a list of market watch items on to the trade calculator reached through
 * TradeTigerClient.Reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Printing;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using NSpring.Logging;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 

        public Visibility bool2VisConvertor(bool value)
        {
            // False maps to Collapsed rather than Hidden, so a hidden element also gives up its
            // layout space instead of leaving a gap.
            if (value)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        /// <summary>
        /// The list is forwarded as-is, with no null or empty check at this level.
        /// </summary>
        private void OnAddScripClick(List<MarketWatchItem> list)
        {
            TradeTigerClient.Reference.UCTradeCalculator.ShowAddScripData(list);
        }
        #endregion
    }
}
