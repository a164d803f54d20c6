using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Gecko;
using Gecko.Events;
using Microsoft.Win32;

using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;


using System.Diagnostics;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        public void CreateOther_GeckoWebBrowserWindow(string path, string toolWndKey, string name, string title = null)
        {
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    LockManager.Current.ShowUnlock(MessageInfo.LockFundTransferInfo);

                    if (!Reference.IsUnlockSucces)
                    {
                        return;
                    }
                }

                if (Constants.IsWebview2Enabled || (Constants.IsGeckoBrowEnabled && Constants.IsAddOnsAvailable))
                {
                    if (name != null)
                    {
                        if (name.Equals(Constants.FundTransfer))
                        {
                            if (ToolFundTransferWindow == null)
                            {
                                ToolFundTransferWindow = new ToolWindow();
                                ToolFundTransferWindow.Title = Constants.FundTransfer;
                                dockSiteMain.ToolWindows.Add(ToolFundTransferWindow);
                                ToolFundTransferWindow.DockTo(tabbedMdiContainer, Direction.Content);
                                ToolFundTransferWindow.TabText = toolWndKey;
                            }

                            if (ToolFundTransferWindow.Content == null)
                            {
                                DockPanel dp = new DockPanel();
                                dp.LastChildFill = true;
                                hs = new TextBlock();
                                hs.Height = 20;
                                hs.TextAlignment = TextAlignment.Center;
                                DockPanel.SetDock(hs, Dock.Top);
                                hs.Visibility = Visibility.Collapsed;
                                dp.Children.Add(hs);

                                BrowserOptions bo3 = new BrowserOptions();
                                bo3.Url = path;
                                bo3.Title = Constants.FundTransfer;
                                var fundTransferBrowser = Utility.OpenActiveXControl(this, bo3);
                                ToolFundTransferWindow.Tag = fundTransferBrowser.Host.Child;
                                dp.Children.Add(fundTransferBrowser.Host);
                                ToolFundTransferWindow.Content = dp;
                            }
                            ToolFundTransferWindow.Activate();
                            ToolFundTransferWindow.Focus();
                        }
                        else if (name.Equals(Constants.EMF))
                        {
                            if (ToolEMFDashBoard == null)
                            {
                                ToolEMFDashBoard = new ToolWindow();
                                ToolEMFDashBoard.Title = Constants.EMF;
                                dockSiteMain.ToolWindows.Add(ToolEMFDashBoard);
                                ToolEMFDashBoard.DockTo(tabbedMdiContainer, Direction.Content);
                                ToolEMFDashBoard.TabText = toolWndKey;
                            }

                            if (ToolEMFDashBoard.Content == null)
                            {
                                DockPanel dp = new DockPanel();
                                dp.LastChildFill = true;
                                hs = new TextBlock();
                                hs.Height = 20;
                                hs.TextAlignment = TextAlignment.Center;
                                DockPanel.SetDock(hs, Dock.Top);
                                hs.Visibility = Visibility.Collapsed;
                                dp.Children.Add(hs);

                                BrowserOptions bo4 = new BrowserOptions();
                                bo4.Url = path;
                                bo4.Title = Constants.EMF;
                                var otherBrowser = Utility.OpenActiveXControl(this, bo4);
                                ToolEMFDashBoard.Tag = otherBrowser.Host.Child;
                                dp.Children.Add(otherBrowser.Host);
                                ToolEMFDashBoard.Content = dp;
                            }
                            ToolEMFDashBoard.Activate();
                            ToolEMFDashBoard.Focus();
                        }
                        else if (name.Equals(Constants.MF))
                        {
                            if (ToolMFBrowserWindow == null || ToolMFBrowserWindow.Content == null)
                            {
                                DockPanel dp = new DockPanel();
                                dp.LastChildFill = true;
                                ho = new TextBlock();
                                ho.Height = 20;
                                ho.TextAlignment = TextAlignment.Center;
                                DockPanel.SetDock(ho, Dock.Top);
                                ho.Text = Constants.AdvisoryMsg;
                                ho.Foreground = Constants.AdvisoryBrush;
                                try
                                {

                                    string ID = Path.Combine(Constants.spDirectory, Constants.UserType == Constants.User.Client ? Constants.UserId : Constants.TLMFPath);

                                    BrowserOptions bo = new BrowserOptions();
                                    bo.Url = path;
                                    bo.UserDir = ID;
                                    bo.Title = "MF_" + title;
                                    var otherBrowser = Utility.OpenActiveXControl(this, bo);

                                    if (ToolMFBrowserWindow == null)
                                    {
                                        ToolMFBrowserWindow = new ToolWindow();
                                        ToolMFBrowserWindow.Title = "MF_" + title;
                                        dockSiteMain.ToolWindows.Add(ToolMFBrowserWindow);
                                        ToolMFBrowserWindow.DockTo(tabbedMdiContainer, Direction.Content);
                                        ToolMFBrowserWindow.Activate();
                                        ToolMFBrowserWindow.Focus();

                                    }

                                    dp.Children.Add(ho);
                                    ToolMFBrowserWindow.Tag = otherBrowser;
                                    dp.Children.Add(otherBrowser.Host);

                                    ToolMFBrowserWindow.Content = dp;
                                    if (title.Contains('_'))
                                    {
                                        title = title.Replace('_', ' ');
                                    }
                                    ToolMFBrowserWindow.TabText = title;

                                    otherBrowser.Invoke(new Action<object>(DomAuthenticate));
                                }
                                catch (Exception ex)
                                {
                                    Logger.Logger.GetInstance.Error(ex.ToString());
                                }
                            }
                            else
                            {
                                if (ToolMFBrowserWindow.Tag != null)
                                {
                                    if (ToolMFBrowserWindow.Tag is WebBrowserHelper mfWebBrowser)
                                    {
                                        BrowserOptions bo = new BrowserOptions();
                                        bo.Url = path;

                                        mfWebBrowser.Navigate(bo);
                                    }
                                }

                                ToolMFBrowserWindow.Activate();
                                ToolMFBrowserWindow.Focus();
                            }
                        }
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mdr = CustomMessageBox.CustomMessageBox.Show(Constants.AddonDownloadFailed, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogException("Error in CreateOther_GeckoWebBrowserWindow", E);
            }
        }

        private void DomAuthenticate(object browser)
        {
            if (browser is WebBrowserHelper geckoBrowser)
            {
                string url = geckoBrowser.GetUrl();
                if (string.IsNullOrEmpty(url))
                    return;

                var ToolMFBrowserDockPanel = ToolMFBrowserWindow.Content as DockPanel;
                if (ToolMFBrowserDockPanel != null)
                {
                    var txtAdorisary = ToolMFBrowserDockPanel.Children[0] as TextBlock;
                    if (txtAdorisary != null)
                    {
                        txtAdorisary.Visibility = Visibility.Collapsed;
                    }

                    ho.Foreground = Constants.DefaultBrush;
                }

                KeyValuePair<string, string> MFUrl = WebLinks.MFLinks.FirstOrDefault(keyValue => keyValue.Value == url);
                string MFUrl_String = MFUrl.Key;

                if(MFUrl_String != null)
                {
                    if (MFUrl_String.Contains('_'))
                    {
                        MFUrl_String = MFUrl_String.Replace('_', ' ');
                    }
                    ToolMFBrowserWindow.TabText = MFUrl_String;
                }

                if (string.IsNullOrEmpty(geckoBrowser.GetUrl()))
                    return;

                BrowserOptions bo = new BrowserOptions();
                bo.Url = url;

                geckoBrowser.Navigate(bo);
            }
        }

        private bool CheckRequiredFilesforEngine()
        {
            try
            {
                if (!DownloadManager.VCRedistributablesExist())
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mdr = CustomMessageBox.CustomMessageBox.Show(Constants.VCppInstallationInfo, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return false;
                }

                if (Constants.IsNative64bit)
                {
                    Constants.CurrentGeckoLibraryPath = Constants.ResourcePath + MessageInfo.x64;
                }
                else
                {
                    Constants.CurrentGeckoLibraryPath = Constants.ResourcePath + MessageInfo.x86;
                }

                Microsoft.Win32.Registry.SetValue(Constants.RegistryKey, Constants.FirstLaunch, false);

                return true;
            }
            catch (Exception E)
            {
                Logger.Logger.GetInstance.Error("Error in CheckRequiredFilesforEngine: " + E);
                return false;
            }
        }

        private void browser_DocumentCompleted(WindowsFormsHost e)
        {
            try
            {
                WebBrowserHelper browser = e.Tag as WebBrowserHelper;
                if (browser != null)
                {
                    GeckoWebBrowserExtensions.Execute(browser);
                }
            }
            catch (Exception E)
            {
                Logger.Logger.GetInstance.Error("Error in browser_DocumentCompleted: " + E);
            }
        }

        public void ProcessAddonDownload()
        {

            try
            {
                if(Constants.IsWebview2Enabled)
                {
                    Logger.Logger.GetInstance.Info("WebView2 is available, Geckofx download canclled.");
                    DownloadWebView2Runtime(false);
                    return;
                }

                if (!DownloadManager.VCRedistributablesExist())
                {
                    Logger.Logger.GetInstance.Info("VCP Redist does not exists. Please install VCP redist.");
                    object showReconfMsg = Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(ShowVCppReconfMsg));
                }
                else if (!Constants.IsAddOnsAvailable)
                {
                    Logger.Logger.GetInstance.Info("Addon is not avialable. Start download.");
                    using (FileDownloader fileDownloader = new FileDownloader())
                    {
                        fileDownloader.OnDownloadCompleted = new Action<bool>(AddonDownload_Completed);
                        fileDownloader.OnProgressChanged = new Action<int>(this.AddonDownload_ProgressChanged);
                        object waitandShowReconfMsg = Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(ShowDownloadProgressWindow));
                        if (Constants.IsNative64bit)
                        {
                            fileDownloader.DownloadFile(WebLinks.GeckoAddon64Bit, Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.downExtractedPath));
                        }
                        else
                        {
                            fileDownloader.DownloadFile(WebLinks.GeckoAddon32Bit, Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.downExtractedPath));
                        }
                    }
                }
                else
                {
                    Logger.Logger.GetInstance.Info("Addon is avialable, proceed to download VCP Redis.");
                    object reconfMsg = Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(ShowAddonAvailableInfo));
                }
            }
            catch (Exception E)
            {
                Logger.Logger.GetInstance.Error(MessageInfo.DOWNLOAD_FILE, E);
            }
        }

        private void DownloadWebView2Runtime(bool _skip = false)
        {
            try
            {
                if(!DoesFileExists() || _skip)
                {
                    using (FileDownloader fileDownloader = new FileDownloader())
                    {
                        fileDownloader.OnDownloadCompleted = new Action<bool>(WebView2_DownloadCompleted);
                        fileDownloader.OnProgressChanged = new Action<int>(this.AddonDownload_ProgressChanged);
                        if (Constants.IsNative64bit)
                        {
                            fileDownloader.DownloadFile(WebLinks.WebView2RuntimeInstaller64Bit, Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.WebView2Installer64));
                        }
                        else
                        {
                            fileDownloader.DownloadFile(WebLinks.WebView2RuntimeInstaller32Bit, Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.WebView2Installer32));
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Logger.Logger.GetInstance.Error("Error while downloading WebView2 runtime.", E);
            }
        }

        internal void AddonDownload_Completed(bool Iscompleted)
        {
            try
            {
                if (Iscompleted)
                {
                    string str = Constants.IsNative64bit ? Path.Combine(Constants.ResourcePath, MessageInfo.x64) :
                                 Path.Combine(Constants.ResourcePath, MessageInfo.x86);
                    if (!Directory.Exists(str))
                    {
                        DirectoryInfo directoryInfo = Directory.CreateDirectory(str);
                    }
                    DownloadManager.DeleteAddOnDirectory();
                    string sourceDirPath = Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.downExtractedPath);
                    string destDirPath = Path.Combine(str, MessageInfo.downExtractedPath);
                    DownloadManager.CopyDirectory(sourceDirPath, destDirPath, true);
                    bool result = ExtractContents(destDirPath, str);
                    bool engineReady = false;
                    object checkEngine = this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => engineReady = CheckRequiredFilesforEngine()));
                    string firstLaunch = Constants.AppSettings.Get(Constants.FirstLaunchSetting);
                    if ((firstLaunch == null || firstLaunch.Equals(bool.TrueString.ToLower())) && result && engineReady)
                    {
                        Constants.IsGeckoBrowEnabled = true;
                        Constants.IsAddOnsAvailable = true;
                    }
                }
                else
                {
                    Logger.Logger.GetInstance.Info("Cancel Download");
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mdr = CustomMessageBox.CustomMessageBox.Show(Constants.AddonDownloadFailed, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("Error in AddonDownload_Completed.", ex);
            }
            finally
            {
                object extractionCompleted = this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(OnExtractioncompleted));
            }
        }
    }
}
