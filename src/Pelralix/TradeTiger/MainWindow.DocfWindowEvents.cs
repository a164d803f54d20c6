/*
 * Adds to the MainWindow partial class a pair of handlers with routed-event signatures for
 * ToolWndDOCF load and unload; both bodies are empty, so calling either one changes no window
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows.Input;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using ButtonBase = System.Windows.Controls.Primitives.ButtonBase;
using Pelralix.TradeTiger.Tools;
using System.IO;
using System.Windows.Threading;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.TradeTigerLayer;
using System.Diagnostics;
using System.Linq;
using Pelralix.TradeTiger.MarketWatch;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {


        /// <summary>
        /// Calling this on load sets up nothing, so the window needs no matching teardown.
        /// </summary>
        private void ToolWndDOCF_Loaded(object sender, RoutedEventArgs e)
        {


        }
        /// <summary>
        /// Has nothing to release on unload, because the load handler acquires nothing.
        /// </summary>
        private void ToolWndDOCF_Unloaded(object sender, RoutedEventArgs e)
        {
        }


    }
}
