using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using FeedStructures;
using Microsoft.Win32;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MarketDepth;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Constants = Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        //Aggregate Open Interst
        private void rbAggregateOI_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AddTagsForUATGA(LcDasCollection.Controls.WindowKeys.AggregateOI);
                bool budress = ShowClientInfo(this, LcDasCollection.Controls.WindowKeys.AggregateOI, true);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(rbAggregateOI_Click) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }


        public void HandleCallLogEsc(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // kt is created lazily and cleared in WndXltCallLog_Closed; if Escape arrives
                    // when it is null, the exception is caught and only a trace warning is
                    // written.
                    this.kt.Close();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteTraceWarning(nameof(MainWindow) + Constants.underscore + nameof(HandleCallLogEsc) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }
        public void CreateXltCallLogWindow(string toolWndKey, List<Pelralix.TradeTiger.Ignite.ViewModel.XltCallLogs> lstData)
        {
            DispatcherOperation dummyObject = Dispatcher.FromThread(System.Threading.Thread.CurrentThread).BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The call log window is built once and reused until it closes; its Closed handler
                // resets kt so the next call builds a new one. The toolWndKey and lstData
                // arguments are not used here.
                if (this.kt == null)
                {
                    this.kt = new DevExpress.Xpf.Core.DXWindow();
                    this.kt.Owner = this;
                    this.kt.SizeToContent = SizeToContent.WidthAndHeight;
                    this.kt.WindowStyle = WindowStyle.ToolWindow;
                    this.kt.ShowIcon = false;
                    this.kt.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    this.kt.KeyDown += new KeyEventHandler(HandleCallLogEsc);
                    this.kt.Closed += new EventHandler(WndXltCallLog_Closed);
                }
            }));
        }
        private void WndXltCallLog_Closed(object sender, EventArgs e)
        {
            kt = null;
        }

        private void ToolwndXltCallGenerate_Closed(object sender, EventArgs e)
        {
            this.ku = null;
        }

        private void ToolwndIgniteOddEnhancer_Closed(object sender, EventArgs e)  //Ignite Odd Enhancer Editor
        {
            this.kv = null;
        }
        //Ignite calls Watch
        //Ignite calls performance
        //XLT calls watch
        private void ToolsXLTCallsWatch_Click(object sender, RoutedEventArgs e)
        {
            CreateXltOptCallWatchToolWindow(LcDasCollection.Controls.WindowKeys.XltCallsWatch, "");
        }

        //XLT calls performance
        private void ToolsXLTCallPerformance_Click(object sender, RoutedEventArgs e)
        {
            CreateXltOptCallPerformanceToolWindow(LcDasCollection.Controls.WindowKeys.XltCallPerformance, "");
        }

        //TradeHunter Tradeing Idea
        private void ToolsTradeHunterTradingIdea_Click(object sender, RoutedEventArgs e)
        {
            th_ToolsavedLayoutSelection(LcDasCollection.Controls.WindowKeys.TradeHunterTradingIdea, "");
        }

        //TradeHunter performance
        private void ToolsTradeHunterPerformance_Click(object sender, RoutedEventArgs e)
        {
            th_ToolsavedPerformanceLayoutSelection(LcDasCollection.Controls.WindowKeys.TradeHunterPerformance, "");
        }
    }
}
