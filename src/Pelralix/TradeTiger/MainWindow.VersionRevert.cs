using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using MessageBoxEx = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Submenu click handler. The parent menu's Tag and the clicked item's Tag are passed to
        /// MainRes. Items that are not nested under a MenuItem are ignored.
        /// </summary>
        void rmSub_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var curr = sender as MenuItem;
                if (curr == null)
                    return;

                var curLayer = curr.Parent as MenuItem;
                if (curLayer == null)
                    return;

                MainRes.RmAddWTSub(this, Convert.ToString(curLayer.Tag),
                                   Convert.ToString(curr.Tag));
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }

        /// <summary>
        /// Sets up the report tool and the layout, then tells each market watch whether saved
        /// layout files exist. A missing folder or an empty folder both count as no layout.
        /// </summary>
        internal void LayOutLoad()
        {
            try
            {
                WebAppDataFiles.Initialize(MainWindow.Reference);
                CreateDynamicReportTool();
                this.LayoutSampleApplication();
                MainWindow.Reference.SetIndicesOnTop(Constants.UserSettings.IndicesOnTop);
                string Path = FoldersPath.Reference.MarketWatchLayoutsPath;
                Boolean HasLayout = false;
                if (Directory.Exists(Path))
                {
                    if (Directory.GetFiles(Path).Count() > 0)
                    {
                        HasLayout = true;
                    }
                    else
                    {
                        HasLayout = false;
                    }
                }

                marketWatchWindow1.IsMarketWatchLayoutAvailable(HasLayout);
                marketWatchWindow2.IsMarketWatchLayoutAvailable(HasLayout);
                marketWatchWindow4.IsMarketWatchLayoutAvailable(HasLayout);
                marketWatchWindow5.IsMarketWatchLayoutAvailable(HasLayout);
                marketWatchWindow7.IsMarketWatchLayoutAvailable(HasLayout);
                marketWatchWindow8.IsMarketWatchLayoutAvailable(HasLayout);
                MainWindow.Reference.LayOutLoadExcecuted();

            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }

        /// <summary>
        /// When revert is enabled, the revert window is shown and nothing else happens. Otherwise
        /// the executables in the working directory are swapped: the current one becomes the backup
        /// and the previous one becomes current, after any older backup has been deleted. The
        /// finally block always queues CompleteVersionRevert with the outcome, which is false on
        /// the window path and on failure.
        /// </summary>
        public void VersionRevertBack()
        {
            bool isVersionReverted = false;
            try
            {
                if (Constants.IsVersionRevertEnabled)
                {
                    if (MainWindow.Reference.GetVersionRevertWindow() == null)
                    {
                        MainWindow.Reference.CreateVersionRevertWindow();
                    }
                    MainWindow.Reference.GetVersionRevertWindow().Show();
                    return;
                }
                // The old backup is deleted before the Move calls, because File.Move throws when
                // the target already exists.
                if (File.Exists("TradeTiger_Backup.exe"))
                {
                    File.Delete("TradeTiger_Backup.exe");
                }
                if (File.Exists("TradeTiger_Previous.exe"))
                {
                    File.Move("TradeTiger.exe", "TradeTiger_Backup.exe");
                    File.Move("TradeTiger_Previous.exe", "TradeTiger.exe");
                    MessageBoxEx.MessageBoxResult revertedResult = MessageBoxEx.Show("The previous version has been restored. Please restart the application.", Constants.AppTitle, MessageBoxEx.MessageBoxButton.OK, MessageBoxEx.MessageBoxIcon.Information, MessageBoxEx.SetButtonFocus.None);
                    isVersionReverted = true;
                }
                else
                {
                    MessageBoxEx.MessageBoxResult notFoundResult = MessageBoxEx.Show("The previous version is not available.", Constants.AppTitle, MessageBoxEx.MessageBoxButton.OK, MessageBoxEx.MessageBoxIcon.Information, MessageBoxEx.SetButtonFocus.None);
                }
                return;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Exception in VersionRevertBack: " + ex.Source + ex.Message);
                return;
            }
            finally
            {
                DispatcherOperation operation = Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => CompleteVersionRevert(isVersionReverted)));
            }
        }
    }
}
