using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        public WebBrowserHelper CreateWebBrowser(BrowserOptions bwOptions)
        {
            WebBrowserHelper wb = null;
            try
            {
                // WebView2 is used only when it is enabled and installed; in every other case the
                // Chromium helper is used. The method returns null only when construction or
                // navigation throws.
                if (Constants.IsWebview2Enabled && IsWebViewInstalled())
                {
                    wb = new WebView2Chromium();
                }
                else
                {
                    wb = new WebBrowserChromium();
                }

                if (wb != null)
                {
                    wb.Navigate(bwOptions);
                }
                else
                {
                    Logger.Logger.LogWrite(Constants.LogFileName, "Failed to initilize browser using the WebView2 :" + Constants.IsWebview2Enabled);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(ex);
            }
            return wb;
        }

        public void CreateGeckoBrowserWindow(string openSecure, BrowserOptions options, string title = null, bool isLoadingVisible = false)
        {
            try
            {
                // Holding Ctrl clears openSecure, which turns the OpenSecure check below against
                // the docked window, so the URL goes to Process.Start instead.
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    openSecure = string.Empty;
                }
                if (openSecure.Contains(WebLinks.OpenSecure))
                {
                    if (Thread.CurrentThread != this.Dispatcher.Thread)
                    {
                        DispatcherOperation dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            this.OpenGeckoBrowserWindow(title, isLoadingVisible, options);
                        });
                    }
                    else
                    {
                        this.OpenGeckoBrowserWindow(title, isLoadingVisible, options);
                    }
                }
                else
                {
                    Process process = Process.Start(options.Url);
                }
                // The usage record (SubTranCode 5) is written on both paths, after the window is
                // queued or the external process starts.
                UATTools uat = new UATTools();
                uat.Data = options.Url;
                uat.SubTranCode = 5;
                uat.NpsLog();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(exception);
            }
        }

        private void OpenGeckoBrowserWindow(string title, bool isLoadingVisible, BrowserOptions opts)
        {
            try
            {
                this.BrowserWindow = new ToolWindow();

                WindowsFormsHost browserHost = null;

                var wb = this.CreateWebBrowser(opts);

                if (wb != null)
                {
                    // browserHost stays null if CreateWebBrowser failed. Line 458 then throws and
                    // the catch logs it, with the ToolWindow already made but not docked.
                    browserHost = wb.Host;
                }
                if (isLoadingVisible)
                {
                    DockPanel dPanel = new DockPanel();
                    dPanel.LastChildFill = true;
                    this.ho = new TextBlock();
                    this.ho.FontSize = 20;
                    this.ho.TextAlignment = TextAlignment.Center;
                    DockPanel.SetDock(this.ho, Dock.Top);
                    this.ho.Text = Constants.strBrowserStatus;
                    this.ho.Foreground = Brushes.Gray;
                    int itemIndex1 = dPanel.Children.Add(this.ho);
                    int itemIndex2 = dPanel.Children.Add(browserHost);
                    this.BrowserWindow.Content = dPanel;
                }
                else
                {
                    this.BrowserWindow.Content = browserHost;
                }
                if (string.IsNullOrEmpty(title))
                {
                    this.BrowserWindow.Title = string.IsNullOrEmpty(opts.Title) ? opts.Url : opts.Title;
                }
                else
                {
                    this.BrowserWindow.Title = title;
                }
                // The tab header shows the URL with "%20" turned back into spaces. No other
                // escapes are decoded.
                this.BrowserWindow.TabHeader = opts.Url.Replace("%20", " ");
                // The ToolWindow Tag takes the host's Tag, the value OnBrowserLoaded compares with
                // its helper.
                this.BrowserWindow.Tag = browserHost.Tag;

                this.dockSiteMain.ToolWindows.Add(this.BrowserWindow);
                this.BrowserWindow.Dock(this.tabbedMdiContainer, Direction.Content);
                this.BrowserWindow.Activate();
                var result = this.BrowserWindow.Focus();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError("MainWindow ::OpenBrowserWindow ::" + ex);
            }
        }

        /// <summary>
        /// Opens a tab only when WebView2 is on, or Gecko with add-ons. Otherwise it shows the
        /// add-on download warning.
        /// </summary>
        private void OpenBrowserWindow(string url, string customData, string title, bool isLockUnlockOption)
        {
            try
            {
                if (Constants.IsWebview2Enabled || (Constants.IsGeckoBrowEnabled && Constants.IsAddOnsAvailable))
                {
                    ToolWindow toolWindow = null;
                    if (isLockUnlockOption && this.LstBrowserWndwWithLockUnlock != null)
                    {
                        if (this.LstBrowserWndwWithLockUnlock.Count > 0)
                        {
                            // Windows are matched by TabHeader, TwseIndicesBrowser plus the first
                            // space-separated word of customData. A match is activated again, not
                            // rebuilt, so two requests differing only after that word share one
                            // tab.
                            toolWindow = this.LstBrowserWndwWithLockUnlock.FirstOrDefault((ToolWindow t) => Equals(t.TabHeader, Constants.TwseIndicesBrowser + customData.Split(' ')[0]));
                        }
                    }
                    if (toolWindow == null)
                    {
                        DockPanel dPanel = new DockPanel();
                        dPanel.LastChildFill = true;
                        this.ho = new TextBlock();
                        this.ho.FontSize = 20;
                        this.ho.TextAlignment = TextAlignment.Center;
                        DockPanel.SetDock(this.ho, Dock.Top);
                        this.ho.Text = Constants.strBrowserStatus;
                        this.ho.Foreground = Brushes.Gray;
                        // The status TextBlock must be child 0 and the browser host child 1.
                        // OnBrowserLoaded and LockUnLockGeckoBrowserWindow read the children by
                        // these positions.
                        int statusIndex = dPanel.Children.Add(this.ho);

                        if (this.LstBrowserWndwWithLockUnlock == null)
                        {
                            this.LstBrowserWndwWithLockUnlock = new List<ToolWindow>();
                        }
                        //// Create a new tool window instance
                        toolWindow = new ToolWindow();

                        //// Add the new tool window to tool windows collection
                        this.LstBrowserWndwWithLockUnlock.Add(toolWindow);

                        string windowTitle = Constants.TwseIndicesBrowser + customData.Split(' ')[0];

                        BrowserOptions bwOptions = new BrowserOptions();
                        bwOptions.Url = url;
                        bwOptions.Title = windowTitle;
                        WebBrowserHelper helper = this.CreateWebBrowser(bwOptions);
                        int itemIndex = dPanel.Children.Add(helper.Host);

                        //// Assign content for the new tool window
                        toolWindow.Content = dPanel;
                        // Tag must hold the WebBrowserHelper. OnBrowserLoaded compares it with
                        // reference equality, and LockUnLockGeckoBrowserWindow casts it back.
                        toolWindow.Tag = helper.Host.Tag;

                        //// Assign tile for the newly created tool window
                        toolWindow.Title = title;

                        toolWindow.TabHeader = windowTitle;

                        //// Add the tool window to document tab.
                        this.dockSiteMain.ToolWindows.Add(toolWindow);
                        toolWindow.Dock(this.tabbedMdiContainer, Direction.Content);

                        // The handler is attached after the window is docked and listed, so the
                        // first load can find its window.
                        helper.LoadCompleted = new Action<object>(this.OnBrowserLoaded);
                    }
                    toolWindow.Activate();
                    var aa = toolWindow.Focus();
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mbResult = CustomMessageBox.CustomMessageBox.Show(Constants.AddonDownloadFailed, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.CatchBrowserWindow + ex);
            }
        }
    }
}
