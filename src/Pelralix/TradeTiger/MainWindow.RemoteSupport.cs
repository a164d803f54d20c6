/*
 * Handles several of the main window's ribbon and menu actions: it starts a remote support tool,
 * opens charts, the scanner in edit or mentor mode, screener document windows and the ticker
 * window, and it exposes a static data request event whose subscriptions are thread safe. The
 * remote support path runs in a fixed order. It first removes the file at ij, then checks the hash
 * of the file at ik against a constant, then extracts an archive, and finally starts the
 * executable if no copy is already running. When that process exits, the file at ij is deleted
 * again. Most handlers catch and log every exception, so a failing action never escapes the click.
 */
namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using ActiproSoftware.Windows.Themes;
    using DevExpress.Xpf.Core;
    using Microsoft.Win32;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;
    using Pelralix.TradeTiger;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.ServiceModel.Channels;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media.Media3D;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using FeedStructures;
    using Order;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Login;

    public partial class MainWindow : Window
    {
        #region Properties

        /// <summary>
        /// Reads and writes the field ip directly, with no checks or notification.
        /// </summary>
        public LoginNew UnLockWindow
        {
            get { return ip; }
            set { ip = value; }
        }

        /// <summary>
        /// Represents the method that will handle data request event
        /// </summary>
        public static event OnDataRequestHandler OnDataRequest
        {
            // Adds a handler without a lock. The loop builds a combined delegate from the value it
            // read and stores it only if jh still holds that value. If another thread changed jh
            // first, CompareExchange returns the newer value and the loop retries with it, so no
            // concurrent subscription is lost.
            add
            {
                OnDataRequestHandler requestHandler;
                OnDataRequestHandler objValue = jh;
                do
                {
                    requestHandler = objValue;
                    OnDataRequestHandler handler3 = (OnDataRequestHandler) Delegate.Combine(requestHandler, value);
                    objValue = Interlocked.CompareExchange<OnDataRequestHandler>(ref jh, handler3, requestHandler);
                }
                while (objValue != requestHandler);
            }
            // Uses the same compare-and-retry loop as add. Removing a handler that is not
            // subscribed leaves the list unchanged, and removing the last one sets jh to null.
            remove
            {
                OnDataRequestHandler requestHandler;
                OnDataRequestHandler objValue = jh;
                do
                {
                    requestHandler = objValue;
                    OnDataRequestHandler handler3 = (OnDataRequestHandler)Delegate.Remove(requestHandler, value);
                    objValue = Interlocked.CompareExchange<OnDataRequestHandler>(ref jh, handler3, requestHandler);
                }
                while (objValue != requestHandler);
            }
        }
        #endregion

        /// <summary>
        /// Launches the remote support executable only after the hash check and the archive
        /// extraction both succeed, and only when no process with that name is running.
        /// </summary>
        private void TTRemoteSupport_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                string str = string.Empty;
                CXceed zipClassObject = new CXceed();
                // Deleting the file here means the later File.Exists check can only succeed for a
                // file the extraction has just produced.
                if (File.Exists(ij))
                {

                    File.Delete(ij);

                }
                // The hash bytes are turned into a string with Encoding.Default, so the constant
                // they are compared with must hold the same text form of the bytes.
                using (MD5 md5 = MD5.Create())
                {
                    using (FileStream stream2 = File.OpenRead(ik))
                    {
                        str = Encoding.Default.GetString(md5.ComputeHash(stream2));
                    }
                }
                if (Constants.ReomtezipEncde.Equals(str))
                {
                    // The archive is read from the same folder as ij and unpacked under
                    // Constants.FolderPath. A false result ends the handler quietly, without
                    // showing any message.
                    if (zipClassObject.Extract(Path.GetDirectoryName(ij) + "\\RemoteSupport.zip", Constants.FolderPath, string.Empty, "RemoteSupport"))
                    {
                        if (File.Exists(ij))
                        {
                            using (Stream st = File.Open(ij, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            {
                                // Repeated clicks while the tool is open find the running process
                                // and start nothing, so a second copy is never launched.
                                Process[] RunningInstancesResult = Process.GetProcessesByName("TRRemoteSupport");
                                if (RunningInstancesResult == null || RunningInstancesResult.Length == 0)
                                {
                                    var process = new Process();
                                    process.StartInfo.FileName = $@"{Constants.FolderPath}\remoteSupport\TRRemoteSupport.exe";
                                    // Without EnableRaisingEvents the Exited event would not fire,
                                    // and process_Exited would never remove the extracted file.
                                    process.EnableRaisingEvents = true;
                                    process.Exited += new EventHandler(process_Exited);
                                    bool result = process.Start();

                                }
                            }
                        }
                    }
                }
                else
                {
                    // A hash mismatch is the only failure that is reported to the user. Failed
                    // extraction, a missing file or an already running process produce no message.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.TradeTigerMessageBox.Show("Something went wrong. Please Contact to support@helpdesk.example");
                }
            }
            catch (Exception ex)
            {
                // Any failure in hashing, extraction or start is logged and swallowed here.
                Logger.Logger.Write(ex.StackTrace);
            }

        }
        /// <summary>
        /// Process.Exited is raised on a thread pool thread, so this handler touches only the file
        /// system and no UI objects. Removing the file means the next click works from a fresh
        /// extraction.
        /// </summary>
        void process_Exited(object sender, System.EventArgs e)
        {
            try
            {
                if (File.Exists(ij))
                {
                    File.Delete(ij);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }
        /// <summary>
        /// Switches the title bar style to match the ribbon state. A minimized ribbon gets the
        /// button style, and an expanded one gets the transparent style.
        /// </summary>
        private void ribbon1_SizeChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ribbonMain.IsMinimized)
                {
                    titleBarControl.Style = FindResource("WindowControlButtonStyle") as Style;
                }
                else if (!ribbonMain.IsMinimized)
                {
                    titleBarControl.Style = FindResource("MainWindowTransparentStyle") as Style;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }
        /// <summary>
        /// Opens a chart for the selected row of the last focused market watch. If there is no
        /// usable selection, it falls back to a fixed instrument, and if there are no market
        /// watches at all it uses the default graph key.
        /// </summary>
        public void btnNewChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Container Marketwatch Selected Item
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                }

                // For example, a selected row with an empty ScripCode is replaced by Exchange
                // "NSE" and ScripCode "12285" before the chart opens.
                if (it == null || (string.IsNullOrWhiteSpace(it.Exchange) || string.IsNullOrWhiteSpace(it.ScripCode)))
                {
                    it = new MarketWatchItem()
                    {
                        Exchange = "NSE",
                        ScripCode = "12285"
                    };
                }

                #endregion
                // When the collection is empty, the field it set above is ignored and the chart is
                // opened from the key filled in by SetDefaultGraphKey.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {

                    TradeTigerClient.Reference.InvokeGraph(it.Exchange, it.ScripCode, true, false, false, false, null, null);
                }
                else
                {
                    Pelralix.TradeTiger.Global.GraphKey graphKey = new Pelralix.TradeTiger.Global.GraphKey();
                    SetDefaultGraphKey(graphKey);
                    TradeTigerClient.Reference.InvokeGraph(graphKey.Exchange, graphKey.ScripCode, true, false, false, false, null, null);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex);
            }
        }

        /// <summary>
        /// Update the current selected exchange Segment
        /// </summary>
        private void UpdateCurrentExchangeSegment()
        {
            // Refreshes the status bar, passing true, and logs any failure instead of throwing.
            try
            {
                UpdateStatusBar(true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex);
            }
        }
        void rbVersion_Click(object sender, RoutedEventArgs e)
        {
            // Opens the version page in a new window with no extra query text.
            Links.WebLinks.OpenWebLink(this, Links.WebLinks.LnkVersion, string.Empty, Links.WebLinks.OpenNewWindow);
        }

        void rbContactUs_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenWebLink(this, Links.WebLinks.LnkContactUs, string.Empty, Links.WebLinks.OpenNewWindow);
        }

        private void rbScannerNew_Click(object sender, RoutedEventArgs e)
        {
            LaunchScanner();
        }

        private void rbMenuEdit_Click(object sender, RoutedEventArgs e)
        {
            MenuEdit_Click(e);

        }

        /// <summary>
        /// Opens the scanner in edit mode. It first closes the EODC tool windows, then makes sure
        /// ScannerCondition exists before writing IsMentor, which would otherwise fail on null. The
        /// opened and closed module records are written around ManageWindowState, and Handled stops
        /// the routed event from bubbling further.
        /// </summary>
        private void MenuEdit_Click(RoutedEventArgs e)
        {
            WindowsFunction.Instance.CloseAllToolWindow(TradeTigerClient.Reference, Constants.AlphaScreenModules.EODC, false);

            if (TradeTigerClient.Reference.ScannerCondition == null)
            {
                TradeTigerClient.Reference.InitializeMentor();
            }
            TradeTigerClient.Reference.ScannerCondition.IsMentor = false;

            Login.MiniPanel3.ShowIgnScannerStats(this, Constants.IGNITE_SCANNER, false, false, null, false);

            AlphaScreenModuleHelper.WriteModulesOpened(TradeTigerClient.Reference.ScannerCondition);

            bool blnResult = GlobalMethods.ManageWindowState(this, Constants.IGNITE_SCANNER, true);
            AlphaScreenModuleHelper.WriteModulesClosed(TradeTigerClient.Reference.ScannerCondition);

            e.Handled = true;
        }

        /// <summary>
        /// Works like the edit handler, except that it sets mentor mode and passes true for the
        /// mentor flag when showing scanner stats. It writes only the modules-opened record and
        /// leaves the routed event unhandled.
        /// </summary>
        private void rbMentor_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.ScannerCondition == null)
            {
                TradeTigerClient.Reference.InitializeMentor();
            }
            TradeTigerClient.Reference.ScannerCondition.IsMentor = true;

            TradeTigerClient.Reference.InitializeMentor();
            Login.MiniPanel3.ShowIgnScannerStats(this, Constants.IGNITE_SCANNER, false, true, null, false);

            AlphaScreenModuleHelper.WriteModulesOpened(TradeTigerClient.Reference.ScannerCondition);
            bool blnResult = GlobalMethods.ManageWindowState(this, Constants.IGNITE_SCANNER, true);
        }

        /// <summary>
        /// Opens a new screener document window for the clicked split button and marks it as the
        /// focused view.
        /// </summary>
        private void DynamicOneClickFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string screenerName = string.Empty;
                Microsoft.Windows.Controls.Ribbon.RibbonSplitButton quickAccessItem = sender as Microsoft.Windows.Controls.Ribbon.RibbonSplitButton;

                // Any sender that is not a ribbon split button ends the handler before a window is
                // created.
                if (quickAccessItem == null)
                    return;

                if (e != null)
                {
                    screenerName = quickAccessItem.Label;
                }
                else
                {
                    screenerName = (string)sender;
                }

                // The post-increment gives each window its own key. For example, a counter of 3
                // yields "TWDOC_3" and leaves the counter at 4.
                string twKey = "TWDOC_" + Constants.TWDOCF++;
                ToolWindow docw = CreateDOCFWindow(twKey, screenerName, null, false, null, string.Empty, null);
                // The focused view is recorded before ManageWindowState runs, so the new key is
                // already current while its state is managed.
                Constants.FocusedDOCFView = twKey;
                bool blnResult = GlobalMethods.ManageWindowState(this, twKey, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write("Error while creating default screener doc window", ex);
            }
        }


        /// <summary>
        /// Passes this window to the shared close routine and logs any failure.
        /// </summary>
        private void CloseWindow()
        {
            try
            {
                Constants.CloseWindow(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the ticker window for the given segment
        /// </summary>
        /// <param name="segment">Ticker segment</param>
        private static void OpenTickerWindow(Constants.Segement segment)
        {
            // Keeps at most one ticker window. Any existing one is closed and cleared before a new
            // one is created and owned by the application's main window. Ticker scrips are
            // assigned only when at least one market watch exists, so with none the new ticker
            // starts without them.
            try
            {
                if (TradeTigerClient.Reference.TickerWindow != null)
                {
                    TradeTigerClient.Reference.TickerWindow.Close();
                    TradeTigerClient.Reference.TickerWindow = null;
                }
                TradeTigerClient.Reference.TickerWindow = new TickerWindow();
                TradeTigerClient.Reference.TickerWindow.Owner = System.Windows.Application.Current.MainWindow;
                TradeTigerClient.Reference.TickerWindow.OnAlwaysOnTopTicker += new TickerWindow.AlwaysOnTopTickerHandler(OnAlwaysOnTopTicker);
                TradeTigerClient.Reference.TickerWindow.Segment = segment;
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    TradeTigerClient.Reference.TickerWindow.TickerScrips = TradeTigerClient.Reference.FeedServerExchanges.GetMarketWatchScripInTicker(segment);
                }
            }
            catch (ThreadAbortException ex)
            {
                Logger.Logger.Write("Error while opening ticker window : " + Logger.Logger.GetExceptionDetails(ex));
            }
            catch (ThreadInterruptedException ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            catch (ThreadStateException ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the ticker's always-on-top choice onto the main window, which owns the ticker.
        /// </summary>
        private static void OnAlwaysOnTopTicker(bool isOnTop)
        {
            System.Windows.Application.Current.MainWindow.Topmost = isOnTop;
        }
    }
}
