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
        private void MainWindow_ValidityOverride(object sender, CertOverrideEventArgs e)
        {
            try
            {
                e.Handled = false;
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogException("Error in MainWindow_ValidityOverride", E);
            }
        }

        internal void LauncherDialog_Download(object sender, LauncherDialogEvent e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "Save file as";
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.FileName = e.Filename;

                Nullable<bool> result = saveFileDialog.ShowDialog(this);
                if (result == true && result.Value == true)
                {
                    nsILocalFileWin file = Xpcom.CreateInstance<nsILocalFileWin>("@mozilla.org/file/local;1");
                    using (var filepath = new nsAString(saveFileDialog.FileName))
                    {
                        file.InitWithPath(filepath);
                    }
                    e.HelperAppLauncher.SaveToDisk(file, false);
                }
            }
            catch (Exception E)
            {
                Logger.Logger.GetInstance.Error("Error in LauncherDialog_Download: " + E);
            }

        }

        private void DownloadAddOnonNavigatedTo(string downloadLink, string downloadPath)
        {
            try
            {

                using (FileDownloader fileDownloader = new FileDownloader())
                {
                    fileDownloader.OnDownloadCompleted += new Action<bool>(ShowAddonDownloadReconfMsg);
                    fileDownloader.OnDownloadPercentage += new Action<int>(this.AddonDownload_ProgressChanged);
                    fileDownloader.DownloadFile(downloadLink, downloadPath);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("Error in DownloadAddOnonNavigatedTo.", ex);

            }
        }

        internal void AddonDownload_ProgressChanged(int progress)
        {
            if (progress % 5 == 0)
            {
                DispatcherOperation op = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => UpdateDownloadProgress(progress)));
            }
        }

        internal bool ExtractContents(string upper, string lower)
        {
            try
            {
                bool result = false;

                if (File.Exists(upper))
                {
                    result = new LibArchiver().ExtractContent(Path.GetFileNameWithoutExtension(upper) + MessageInfo.ZipExtension, lower, string.Empty, "ARCHIVE_PASSWORD_PLACEHOLDER");
                }

                return result;
            }
            catch(Exception E)
            {
                Logger.Logger.GetInstance.Error("Error in ExtractContents.", E);
                return false;
            }
        }

        private void ShowAddonDownloadReconfMsg(bool show)
        {

            try
            {
                if (show)
                {
                    string downLoadPath = string.Empty;

                    if (Constants.IsNative64bit)
                    {
                        downLoadPath = Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.VCpp64Installer);

                        if (File.Exists(downLoadPath))
                        {
                            File.Delete(downLoadPath);
                        }

                        bool isGeckFilesExists = ExtractContents(Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.VCpp64Zip), Constants.AddOnDownloadsPath);
                    }
                    else
                    {
                        downLoadPath = Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.VCpp32Installer);

                        if (File.Exists(downLoadPath))
                        {
                            File.Delete(downLoadPath);
                        }

                        bool isGeckFilesExists = ExtractContents(Path.Combine(Constants.AddOnDownloadsPath, MessageInfo.VCpp32Zip), Constants.AddOnDownloadsPath);
                    }

                    if (!String.IsNullOrEmpty(downLoadPath))
                    {
                        if (File.Exists(downLoadPath))
                        {
                            Process addonInstaller = Process.Start(downLoadPath, MessageInfo.runAsAdmin);
                            addonInstaller.WaitForExit();
                            if(addonInstaller.ExitCode == 0)
                            {
                                DownloadManager.RefreshVCppStatus();
                            }
                        }
                    }
                }
                else
                {
                    Logger.Logger.GetInstance.Info(MessageInfo.AddOnDownloadCancelled);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mdr = CustomMessageBox.CustomMessageBox.Show(MessageInfo.AddOnDownloadCancelled, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("Error in ShowAddonDownloadReconfMsg.", ex);
            }
            finally
            {
                DispatcherOperation op2 = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(ResetAuthentication));
            }
        }
    }
}
