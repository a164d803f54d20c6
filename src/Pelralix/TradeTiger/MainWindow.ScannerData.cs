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
        /// <summary>
        /// Builds a tick for the underlying from the exchange and token, registers it with
        /// BluezenAPI, then opens the sheet under the fixed key "TradeTiger Head1", so every call
        /// through this overload replaces the same window.
        /// </summary>
        private void CreateOptionSheetToolWindow(Global.OptionChainInfo optChainInfo, string zToken)
   {
            
                try
                {
                    Pelralix.TradeTiger.Global.Constants.ExCode ExcodeEnum = Constants.GetExCode(optChainInfo.Exchange);
                    Exchange exSeg = Constants.GetExchange(optChainInfo.Exchange);
                    Pelralix.TradeTiger.DataModel.Tick curTick = Constants.GetNewTick(ExcodeEnum);
                    curTick.Token = zToken;
                    curTick.ExchangeSegment = Constants.GetExchangeSegmentValue(exSeg);
                    // The tick is registered before the window is created, so the quote request in
                    // the called overload refers to a tick that already exists.
                    BluezenAPI.AddTick(curTick);
                    String TTH = "TradeTiger Head1";
                    CreateOptionSheetToolWindow(TTH, optChainInfo, curTick);
                }
                catch (Exception ex)
                {
                    _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateOptionSheetToolWindow) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred + ex.ToString());
                }

            
        }

        //Smart Option
        public void CreateSmartOptionToolWindow(string toolWndKey, Pelralix.TradeTiger.DataModel.Tick tick)
        {
            try
            {
                String titleSO = " Smart Option";
                // The smart option key becomes the last focused market watch before anything else
                // runs, so later scrip additions from elsewhere go to this panel.
                Constants.LastFocusedMarketWatch = toolWndKey;
                Pelralix.TradeTiger.Global.Constants.optionChainVM.InitializeSmartOption();
                if (!this.dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    if (Pelralix.TradeTiger.Global.Constants.optionChainVM.UcSmartOption != null)
                    {
                        // The market watch control is registered under the same key as the tool
                        // window; the ContainsKey check stops a second Add from throwing when the
                        // dictionary already holds it.
                        if (!TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(toolWndKey))
                        {
                            MarketWatchControl marketWatchCtrl = CreateMarketWatchControl(toolWndKey, titleSO, true, false);
                            TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Add(toolWndKey, marketWatchCtrl);
                            Pelralix.TradeTiger.Global.Constants.optionChainVM.UcSmartOption.GridFOMarketWatchContainer.Children.Add(marketWatchCtrl);
                        }
                        Pelralix.TradeTiger.Global.Constants.optionChainVM.UcSmartOption.AddSmartOption_UIScriptsToMarketWatch(tick);
                    }
                    if (tick != null)
                    {
                        // A quote is requested only when the tick has no traded price yet (zero or
                        // negative), so the panel shows a price without resubscribing ticks that
                        // already carry one; the request always uses the NSE index exchange.
                        if (tick.LastTradedPrice <= 0)
                        {
                            FeedServerExchanges FsExh = TradeTigerClient.Reference.FeedServerExchanges;
                            MarketWatchItem mrk = new MarketWatchItem();
                            mrk.Symbol = Constants.GetExchangeSymbol(Constants.IndexExchNSE);
                            mrk.ExchangeCode = Constants.IndexExchNSE;
                            mrk.Token = tick.Token;
                            mrk.ScripCode = tick.ScripCode;

                            bool resp = FsExh.RequestMarketWatchQuote(mrk, true, Pelralix.TradeTiger.Global.Constants.TTModules.SmartOption);//Adding for Mkt data request when called opt chain from other windows.
                        }
                    }

                    kg = new ToolWindow();
                    kg.KeyUp += new KeyEventHandler(ToolWindow_KeyUp);
                    kg.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.UcSmartOption;
                    this.kg.CanClose = true;
                    this.kg.CanFloat = true;
                    this.kg.CanAutoHide = true;
                    this.kg.CanDockAsTabbedDocument = true;
                    this.kg.CanDockAsToolWindow = false;
                    this.kg.CanDockAsMdiDocument = false;
                    this.kg.CanTogglePinState = true;
                    this.kg.CanHide = true;
                    this.kg.Name = toolWndKey;
                    this.kg.Tag = toolWndKey;
                    this.kg.TabIndex = 0;
                    this.kg.Title = titleSO;
                    this.dockSiteMain.ToolWindows.Add(this.kg);
                    this.kg.Dock(this.tabbedMdiContainer, Direction.Content);
                    // GotFocus is wired on both paths, so reopening an existing window adds
                    // another handler each time and the handler then runs once per open.
                    this.kg.GotFocus += new RoutedEventHandler(ToolWndMarketWatch_GotFocus);
                }
                else
                {
                    this.kg = this.dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    this.kg.Title = titleSO;
                    kg.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.UcSmartOption;
                    this.kg.GotFocus += new RoutedEventHandler(ToolWndMarketWatch_GotFocus);
                }
                this.kg.Focus();
            }
            catch (Exception e)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateSmartOptionToolWindow) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, e);
            }
        }

        public void CreateAggregateOIToolWindow(string toolWndKey)
        {
            try
            {
                // The aggregate OI control is created once on first use and reused for every later
                // window.
                if (Pelralix.TradeTiger.Global.Constants.optionChainVM.UcAggregateOI == null)
                {
                    Pelralix.TradeTiger.Global.Constants.optionChainVM.InitAggregateOI();
                }

                if (!this.dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    this.kq = new ToolWindow();
                    this.kq.KeyUp += new KeyEventHandler(ToolWindow_KeyUp);
                    this.kq.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.UcAggregateOI;
                    this.kq.CanClose = true;
                    this.kq.CanFloat = true;
                    this.kq.CanAutoHide = true;
                    this.kq.CanDockAsTabbedDocument = true;
                    this.kq.CanDockAsToolWindow = false;
                    this.kq.CanDockAsMdiDocument = false;
                    this.kq.CanTogglePinState = true;
                    this.kq.CanHide = true;
                    this.kq.Name = toolWndKey;
                    this.kq.Tag = toolWndKey;
                    this.kq.TabIndex = 0;
                    this.kq.Title = "Aggregate OI";
                    this.dockSiteMain.ToolWindows.Add(this.kq);
                    this.kq.Dock(this.tabbedMdiContainer, Direction.Content);
                    this.kq.Focus();
                }
                else
                {
                    this.kq = this.dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    this.kq.Title = "Aggregate OI";
                    this.kq.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.UcAggregateOI;
                    this.kq.Focus();
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateAggregateOIToolWindow) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }

        public void CreateXltCallGenerationToolWindow(string toolWndKey, Tuple<Pelralix.TradeTiger.Ignite.IgniteCall, Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode> inParams)
        {
            try
            {
                // The generation dialog is created once and reset to null on close; the Escape and
                // Closed handlers are attached only at creation, so they are never duplicated.
                if (ku == null)
                {
                    this.ku = new DevExpress.Xpf.Core.DXWindow();
                    this.ku.Owner = this;
                    if (Constants.optionChainVM.XltCallGenerate == null)
                    {
                        Constants.optionChainVM.InitXltCallGenerate();
                    }
                    this.ku.Content = Constants.optionChainVM.XltCallGenerate;
                    this.ku.SizeToContent = SizeToContent.WidthAndHeight;
                    this.ku.WindowStyle = WindowStyle.ToolWindow;
                    this.ku.ShowIcon = false;
                    this.ku.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    this.ku.KeyDown += new KeyEventHandler(delegate (object x, KeyEventArgs y) { if (y.Key == Key.Escape) { CloseWindow(x, y); } });
                    this.ku.Closed += new EventHandler(delegate (object s, EventArgs e) { ku = null; });
                }
                // Only the two known tran codes set a title; any other code keeps the previous
                // title, or none on a new window.
                switch (inParams.Item2)
                {
                    case Constants.TradeRequestTranCode.IgniteXLTCall:
                        this.ku.Title =" Xlt Trade";
                        break;
                    case Constants.TradeRequestTranCode.IgniteBlockTrade:
                        this.ku.Title =" Ignite Block Trade";
                        break;
                    default:
                        break;
                }
                // Parameters are passed before Show, so the dialog opens already filled in.
                Constants.optionChainVM.XltCallGenerate.sendParameters(inParams);
                this.ku.Show();
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateXltCallGenerationToolWindow) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }
        public void CreateIgniteOddEnhancerToolWindow(string toolWndKey, Tuple<bool, string, string> inParams, Constants.eAccessModule pType)
        {
            try
            {
                if (Constants.optionChainVM.IgniteOddEnhance == null)
                {
                    Constants.optionChainVM.InitOddEnhancer(pType);
                }
                // The editor window is reused until it closes. Content and parameters are reset on
                // every call, and ShowDialog blocks until the user closes it.
                if (this.kv == null)
                {
                    this.kv = new DevExpress.Xpf.Core.DXWindow();
                    this.kv.Name = toolWndKey;
                    this.kv.Tag = toolWndKey;
                    this.kv.TabIndex = 0;
                    this.kv.Closed += new EventHandler(ToolwndIgniteOddEnhancer_Closed);
                    this.kv.WindowStyle = WindowStyle.ToolWindow;
                    this.kv.ResizeMode = ResizeMode.NoResize;
                    this.kv.MinWidth = 250;
                    this.kv.MinHeight = 270;
                    this.kv.ShowIcon = false;
                    this.kv.Owner = this;
                    this.kv.Title = " Odd Enhancer Editor";
                }
                this.kv.Content = Constants.optionChainVM.IgniteOddEnhance;
                // The odd enhancer view is created with the first pType it receives; later calls
                // only pass the new type through SetParameters.
                Constants.optionChainVM.IgniteOddEnhance.SetParameters(inParams, pType);
                this.kv.ShowDialog();
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateIgniteOddEnhancerToolWindow) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }
    }
}
