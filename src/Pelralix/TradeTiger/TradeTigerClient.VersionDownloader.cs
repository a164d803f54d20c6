using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Research.Controls;
using TTMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
		public Downloader.VersionDownloader VersionDownloaderWindow
		{
			get
			{
				return this.oVersDownloader;
			}
			private set
			{
				this.oVersDownloader = value;
			}
		}

        /// <summary>
        /// Unlike the other initializers, this always creates a new downloader. Calling it again
        /// replaces the window, and the old instance keeps its handlers.
        /// </summary>
        public void InitializeVersionDownloader()
        {
            try
            {
                VersionDownloaderWindow = new VersionDownloader();
                VersionDownloaderWindow.OnLogger += new VersionDownloader.OnLoggerHanlder(VersionDownloader_OnLogger);
                VersionDownloaderWindow.OnShowMessageBox += new VersionDownloader.OnShowMessageBoxHanlder(VersionDownloader_OnShowMessageBox);
                VersionDownloaderWindow.OnAction += new VersionDownloader.OnActionHandler(VersionDownloader_OnAction);
                VersionDownloaderWindow.UserSettingsChanged += new VersionDownloader.OnDownloaderUserSettingsChanged(VersionDownloader_OnUserSettingsChanged);
            }
            catch (Exception ex)
            {
                TTLogger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Existing settings are refreshed first, then the secure link is opened only when
        /// requested.
        /// </summary>
        private void VersionDownloader_OnUserSettingsChanged(bool openSecureLink)
        {
            try
            {
                if (UserSettingsWindow != null)
                {
                    UserSettingsWindow.RefreshSettings();
                }
                if (openSecureLink)
                {
                    WebLinks.OpenWebLink(MainWindow.Reference, Constants.SecureUrl, "", WebLinks.OpenSecure);
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Action codes from the downloader: 0 hides its window and 1 shows it. Code 3 clears exit
        /// confirmation and shuts down through WPF. Code 4 asks first and then ends the process at
        /// once with Environment.Exit(0). Code 2 and any other value do nothing.
        /// </summary>
        private void VersionDownloader_OnAction(object sender, Constants.ActionEventArgs e)
        {
            try
            {
                switch (e.StatusCode)
                {
                    case 0:
                        bool isHidden = GlobalMethods.ManageWindowState(MainWindow.Reference, "", false);
                        break;
                    case 1:
                        bool isShown = GlobalMethods.ManageWindowState(MainWindow.Reference, "", true);
                        break;
                    case 3:
                        // Confirmation is cleared first so that shutdown does not prompt the user
                        // again.
                        Constants.IsConfirmationRequired = false;
                        MainWindow.Reference.canExit = false;
                        Application.Current.Shutdown();
                        break;
                    case 4:
                        Constants.IsConfirmationRequired = false;
                        if (TTMessageBox.Show("", Constants.MessageBoxTitle, TTMessageBox.MessageBoxButton.YesNo, TTMessageBox.MessageBoxIcon.Question, TTMessageBox.SetButtonFocus.First) == TTMessageBox.MessageBoxResult.Yes)
                        {
                            MainWindow.Reference.CloseAllWindows();
                            // Environment.Exit skips the normal WPF shutdown, so windows are
                            // closed explicitly beforehand.
                            Environment.Exit(0);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.LogException(ex);
            }
        }

        private void VersionDownloader_OnLogger(object sender, string message)
        {
            TTLogger.Instance.LogMessage(message);
        }

        private void VersionDownloader_OnShowMessageBox(object sender, Constants.MessageEventArgs e)
        {
            try
            {
                // The downloader may raise this event from a worker thread. The message box must
                // run on the UI dispatcher, and Invoke blocks the caller until it is dismissed.
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    object result = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        TTMessageBox.Show(e.Message, Constants.MessageBoxTitle, TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Information, TTMessageBox.SetButtonFocus.First);
                    }));
                }
                else
                {
                    TTMessageBox.MessageBoxResult result = TTMessageBox.Show(e.Message, Constants.MessageBoxTitle, TTMessageBox.MessageBoxButton.OK, TTMessageBox.MessageBoxIcon.Information, TTMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.LogException(ex);
            }
        }

    }
}
