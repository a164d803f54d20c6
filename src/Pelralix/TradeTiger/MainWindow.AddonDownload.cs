/*
 * Covers the add-on menu actions of the main window: fetching the browser add-on in the
 * background, checking that its folders and the WebView2 runtime are present, downloading the VC++
 * package and running account closure. Each path is picked from Constants.IsNative64bit, so 64-bit
 * and 32-bit machines use separate folders, folder lists and download links. Errors are caught and
 * logged inside each method rather than passed to the caller.
 */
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

        /// <summary>
        /// Shows the confirmation, removes any existing add-on folder for this architecture, then
        /// hands the download to a thread-pool thread so the UI thread is not held up. Failures are
        /// logged at Info level only.
        /// </summary>
        private void DownloadAddon()
        {
            try
            {
                string libPath;
                if (Constants.IsNative64bit)
                {
                    libPath = Path.Combine(Constants.ResourcePath, MessageInfo.x64);
                }
                else
                {
                    libPath = Path.Combine(Constants.ResourcePath, MessageInfo.x86);
                }

                CustomMessageBox.CustomMessageBox.MessageBoxResult mdr = CustomMessageBox.CustomMessageBox.Show(Constants.AddonDownloadedConfirmation, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                // The old folder is deleted before the background work is queued, so the new
                // download does not start while the previous contents are still in place.
                if (Directory.Exists(libPath))
                {
                    DownloadManager.DeleteAddOnDirectory();
                }

                bool queued = ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadAddonInBackground));
            }
            catch (Exception)
            {
                Logger.Logger.GetInstance.Info("Error in DownloadAddon.");
            }
        }

        /// <summary>
        /// Returns true only when the architecture's add-on folder exists, has entries, and
        /// contains every required name. Any failure or exception yields false.
        /// </summary>
        internal static bool FilesExists()
        {
            bool isFileExists = false;
            try
            {
                string LibPath = Constants.IsNative64bit ? Path.Combine(Constants.ResourcePath, MessageInfo.x64) :
                                                               Path.Combine(Constants.ResourcePath, MessageInfo.x86);

                List<string> FileDefinition = Constants.IsNative64bit ? Constants.lstGecko64RequiredFiles
                                                                             : Constants.lstGecko32RequiredFiles;

                List<string> FilesInDirectory = new List<string>();

                if (Directory.Exists(LibPath))
                {
                    // Only subdirectory names are collected, taken without their paths, so the
                    // required list is matched against folder names.
                    foreach (string File in Directory.GetDirectories(LibPath).ToList())
                    {
                        FilesInDirectory.Add(Path.GetFileName(File));
                    }
                }
                else
                {
                    Logger.Logger.GetInstance.Info("Gecko path not found.");
                    return isFileExists;
                }

                // An existing but empty folder counts as missing.
                if (FilesInDirectory.Count == 0)
                {
                    Logger.Logger.GetInstance.Info("No file found under gecko path.");
                    return isFileExists;
                }

                // Stops at the first missing name. For example, with required ["a","b"] and
                // entries ["a"], "a" sets true, then "b" sets false and returns. If the required
                // list is empty, the loop never runs and the initial false is returned.
                foreach (string eRequiredFile in FileDefinition)
                {
                    isFileExists = (FilesInDirectory.Contains(eRequiredFile));
                    if (!isFileExists)
                    {
                        Logger.Logger.GetInstance.Info(MessageInfo.doesrDonotMatch + eRequiredFile);
                        return isFileExists;
                    }
                }

                return isFileExists;
            }
            catch (Exception)
            {
                Logger.Logger.GetInstance.Info("Error while checking gecko files.");
                return isFileExists;
            }
        }

        /// <summary>
        /// Reports whether the WebView2 runtime is registered: false when the registry value is
        /// absent or the read throws, true otherwise.
        /// </summary>
        private static bool DoesFileExists()
        {
            try
            {
                // Registry.GetValue returns null when the key or the value name is not present, so
                // both cases count as not installed.
                if (Registry.GetValue(Constants.WebView2RegistryKey, Constants.WebView2RegistryValue, null) == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception E)
            {
                Logger.Logger.GetInstance.Error("Error while checking WebView2 runtime.", E);
            }

            return false;
        }

        /// <summary>
        /// Only logs when the runtime is found after the process ends; nothing is logged when it is
        /// absent.
        /// </summary>
        private void Process_Exited(object sender, EventArgs e)
        {
            try
            {
                if(DoesFileExists())
                {
                    Logger.Logger.GetInstance.Info("WebView2 is installed, process Exited.");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("Error in Process_Exited.", ex);
            }
        }

        private void rbDownloadAddOn_Click(object sender, RoutedEventArgs e)
        {
            DownloadAddon();

        }

        private void rbDownloadVcpp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no handler attached to OnDownloadFile, the click does nothing.
                if (OnDownloadFile != null)
                {
                    if (Constants.IsNative64bit)
                    {
                        // The architecture chooses both the source link and the zip file name
                        // under the add-on downloads folder.
                        OnDownloadFile(WebLinks.VCpp64Link, Path.Combine(Constants.AddOnDownloadsPath,
                            MessageInfo.VCpp64Zip));
                    }
                    else
                    {
                        OnDownloadFile(WebLinks.VCpp32Link, Path.Combine(Constants.AddOnDownloadsPath,
                            MessageInfo.VCpp32Zip));
                    }
                }
            }
            catch (Exception E)
            {
                Logger.Logger.GetInstance.Error("Error in rbDownloadVcpp_Click.", E);
            }
        }

        private void rbAccClosure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.AccClosure, Constants.AppTitle,
                                     CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo,
                                     CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                // Nothing happens unless the user answers Yes.
                if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    // The payload is built from the current user id and application id and passed
                    // as a string to the installer call.
                    string encodedString = LoginManager.PreparePayload(Constants.UserId, Constants.genAppid).ToString();

                    JavaScriptCommunication.JavaScriptCommunication.RunMsiInstaller(this, encodedString, MessageInfo.MsiInstaller, Pelralix.TradeTiger.Links.WebLinks.OpenNewWindow);

                    // The process killer runs after the installer has been started.
                    JavaScriptCommunication.JavaScriptCommunication.RunProcessKiller(this, Constants.AccClosureProcessKiller, null);
                }
            }

            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("Error in rbAccClosure_Click", ex);
            }
        }
    }
}
