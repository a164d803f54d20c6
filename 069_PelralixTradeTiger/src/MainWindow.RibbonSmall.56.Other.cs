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
        private void AddScriptsToMarketWatch(List<MarketWatchItem> marketWatchItemsCollection, TTModules moduleType)
        {
            Pelralix.TradeTiger.Global.Constants.optionChainVM.AddScriptsToMarketWatch(marketWatchItemsCollection, moduleType);
        }
        public void ScannerData()
        {
            try
            {
                // BeginInvoke queues the menu enabling on the window's dispatcher, so this method
                // can be called from a non-UI thread and returns at once.
                DispatcherOperation dummyObject = this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(delegate
                {
                    rbScannerNew_EQ.IsEnabled = true; rbScannerEdit_Eq.IsEnabled = true; rbScannerNew_IG.IsEnabled = true; rbScannerEdit_IG.IsEnabled = true; rbScannerEdit_XLT.IsEnabled = true; rbScannerNew_XLT.IsEnabled = true;
                }));
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(ScannerData) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }
        private void RefreshScannerMenus()
        {
            try
            {
                // The two scanner menus are cleared right away, while the condition requests are
                // queued at Background priority and run only after pending UI work.
                xt.Items.Clear(); xu.Items.Clear();
                // Dispatcher.FromThread uses the calling thread's dispatcher, so this method is
                // expected to run on the UI thread.
                DispatcherOperation DummyObject = Dispatcher.FromThread(System.Threading.Thread.CurrentThread).BeginInvoke(DispatcherPriority.Background, new ThreadStart(delegate
                {
                    var lstOpenCond = Connections.RequestScannerConditions(0, (int)Constants.eAccessModule.IgniteCallsScanner, "select");
                    var lstOpenCondXLT = Connections.RequestScannerConditions(0, (int)Constants.eAccessModule.XLTCallsScanner, "select");
                }));
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(RefreshScannerMenus) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred + ex.ToString());
            }


        }
        /// <summary>
        /// Launches the external scanner with the user id, client key, customer id, a mode word and
        /// the condition set as space-separated arguments; "edit" and "EditBt" give Edit mode and
        /// anything else gives NewCon.
        /// </summary>
        public void ScannerMenu(Pelralix.TradeTiger.IgniteScanner.ConditionSet cs, string RequestType)
        {
            try
            {
                // Invoke runs the launch synchronously on the UI thread; the scanner path is taken
                // from the current directory at call time, not from the executable's folder.
                object DummyObject = this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    string appFile = $"{Directory.GetCurrentDirectory()}\\SkIgnite\\PelralixIgnite.exe";
                    string appPath1 = null;

                    if (RequestType == "edit" || RequestType == "EditBt")
                        appPath1 = $"{Constants.UserId}" + " " + $"{Constants.ClientKey}" + " " + $"{Constants.CustID}" + " " + "Edit" + " " + $"{cs}";

                    else
                        appPath1 = $"{Constants.UserId}" + " " + $"{Constants.ClientKey}" + " " + $"{Constants.CustID}" + " " + "NewCon" + " " + $"{cs}";

                    appPath1 += @" -ip" +  " " + "inet-api.broker.example" + " " + "-port" + " " + "443" + " "+ "-WebserviceUrl" + " " + "api.broker.example" + " " + "-clientVersion" + " " + $"{Constants.CLIENT_VERSION}";
                    // Any running scanner instance is killed before a new one starts, so only one
                    // copy is left running.
                    Connections.KillIgnite();
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    proc.StartInfo.FileName = appFile;
                    proc.StartInfo.Arguments = appPath1;
                    proc.Start();

                }));
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(ScannerMenu) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }

        private void rbScannerNew_XLT_Click(object sender, RoutedEventArgs e)
        {
            // The XLT scanner hub is created lazily; IsMentor is cleared before the scanner is
            // shown, so the new or edit action below runs in non-mentor mode.
            if (Constants.optionChainVM.GetXltScannerHub() == null)
            {
                Constants.optionChainVM.CreateXltScannerHub();
            }
            Constants.optionChainVM.GetXltScannerHub().IsMentor = false;
            StartApp(this, LcDasCollection.Controls.WindowKeys.XltScanner, false, false, null, false);
            Constants.optionChainVM.GetXltScannerHub().ShowScanner();
            bool budress = ShowClientInfo(this, LcDasCollection.Controls.WindowKeys.XltScanner, true);
            Constants.optionChainVM.GetXltScannerHub().NewScanner();
        }
        private void rbMenuEdit_XLT_Click(object sender, RoutedEventArgs e)
        {
            // Choosing the XLT module first makes the hub's edit action work on XLT conditions.
            Constants.optionChainVM.SelectScannerModule(Constants.AlphaScreenModules.XLT, false);
            if (Constants.optionChainVM.GetXltScannerHub() == null)
            {
                Constants.optionChainVM.CreateXltScannerHub();
            }
            Constants.optionChainVM.GetXltScannerHub().IsMentor = false;
            StartApp(this, LcDasCollection.Controls.WindowKeys.XltScanner, false, false, null, false);
            Constants.optionChainVM.GetXltScannerHub().ShowScanner();

            bool budress = ShowClientInfo(this, LcDasCollection.Controls.WindowKeys.XltScanner, true);
            Constants.optionChainVM.GetXltScannerHub().EditScanner();
            // Handled stops the click from bubbling to parent menu handlers.
            e.Handled = true;
        }
        /// <summary>
        /// Calls the Create Position Window
        /// </summary>
        public void AddRiskPositionPlanar()
        {
            try

            {
                // The planner opens modally inside a queued dispatcher callback, so this method
                // returns before the dialog closes; isPlanarOpen is cleared only after ShowDialog
                // returns.
                DispatcherOperation zDummyObject = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    // Only API users get the planner; other users are logged and nothing is shown.
                    if (Constants.userType == Constants.UserType.API_USER)
                    {
                        Pelralix.TradeTiger.RiskPlanner.PlannerMainWindow wndMgmt = new Pelralix.TradeTiger.RiskPlanner.PlannerMainWindow();
                        wndMgmt.Owner = this;
                        wndMgmt.ShowDialog();
                        Pelralix.TradeTiger.Global.Constants.isPlanarOpen = false;
                    }
                    else
                    {
                        _log.WriteErrorLog(GetType().Name + Constants.UserId + Constants.underscore + Constants.MethodBase().Name + " : Error while opening trade planner!, User type is not APi_User");
                    }
                }));

            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(ex);
            }
        }

        public void RiskPositionEnableDisable()
        {
            try
            {
                if (Constants.userType == Constants.UserType.API_USER)
                {
                    // ContextIdle defers enabling the planner until the dispatcher has no pending
                    // layout or input work; non-API users return without any change.
                    DispatcherOperation dummyObject = this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new ThreadStart(delegate
                    {
                        Pelralix.TradeTiger.RiskPlanner.PlannerMainWindow.IsPlannerEnabled = true;
                    }));
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(RiskPositionEnableDisable) + ": Error occured:" + ex.Message);
            }
        }
        private void ToolsIgniteCallsWatch_Click(object sender, RoutedEventArgs e)
        {
            ToolsavedLayoutSelection(this, LcDasCollection.Controls.WindowKeys.IgniteCallsWatch, Constants.eAccessModule.IgniteCalls, "");

        }
        private void ToolsIgniteCallPerformance_Click(object sender, RoutedEventArgs e)
        {
            ToolsavedPerformanceLayoutSelection(this, LcDasCollection.Controls.WindowKeys.IgniteCallPerformance, Constants.eAccessModule.IgniteCalls, "");
        }
    }
}
