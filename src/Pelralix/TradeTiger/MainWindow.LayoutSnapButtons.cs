/*
 * Handles three ribbon actions on the main window: removing every saved layout, loading a snap,
 * and opening the thread monitor. Layout removal asks for confirmation, then deletes each .tt file
 * in the layout folder together with the subfolder of the same base name, and resets the
 * remove-layout menu. The thread monitor opens only when Ctrl+Shift is held, and the gp, gl, files
 * and hj fields carry state between calls. Actions are recorded through UATLogger.
 */
namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using Microsoft.Windows.Controls.Ribbon;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;


    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Utility Function
        #endregion

        #region Events...
        /// <summary>
        /// click on 'RemoveAllLayout' menuitem opens clears all the savelayout from the savelayout list and removes all the files from the folder
        /// </summary>
        /// <param name="sender"> Ribbon Menu Item</param>
        /// <param name="e"> Arguments </param>
        private void RemoveallLayout_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from the dialog, the file deletes or the menu reset is logged through
            // CLogger and swallowed, so the click never propagates an error.
            try
            {
                var result = CustomMessageBox.CustomMessageBox.Show(Constants.WARNINGRAVELAYOUT, Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
                {
                    // gp and gl are fields, so the layout folder path and its DirectoryInfo stay
                    // on the window after this handler returns.
                    gp = FoldersPath.Reference.clsPath;
                    gl = new DirectoryInfo(gp);
                    if (Directory.Exists(gp))
                    {
                        // Only *.tt files count as saved layouts; for a file named Day.tt the loop
                        // deletes Day.tt and then the folder Day in the same location.
                        this.files = gl.GetFiles("*.tt");
                        if (this.files.Length != 0 && this.files != null)
                        {
                            foreach (FileInfo file in this.files)
                            {
                                File.Delete(FoldersPath.Reference.clsPath + file);
                                string previousLayout = Path.GetFileNameWithoutExtension(FoldersPath.Reference.clsPath + file);
                                // The true flag deletes the folder with all its contents; if that
                                // folder is missing the call throws, the loop stops and the
                                // remaining layouts stay on disk.
                                Directory.Delete(FoldersPath.Reference.clsPath + previousLayout, true);
                                // This menu reset runs on every pass, so after the loop the
                                // remove-layout menu is empty and shows the HandleLayout header,
                                // however many layouts there were.
                                mniRemoveLayout.Items.Clear();
                                RemoveContextMenuItem();
                                mniRemoveLayout.Header = Constants.HandleLayout;
                            }
                        }
                    }
                    // Handled is set on both the OK and the cancel path so the click is not routed
                    // further.
                    e.Handled = true;
                    return;
                }
                e.Handled = true;
            }
            catch (Exception ec)
            {
                CLogger.LogError(ec.ToString());
            }
        }

        private void mnuitmLoadSnap_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the other load-snap handler with a null sender and null arguments, then marks
            // this event as handled.
            this.mnuItemLoadSnap_Click(null, null);
            e.Handled = true;
            // The UAT entry records NewSnap as false for this menu path.
            UATSnapToExcel_Open UATSnapToExcel_Open = new UATSnapToExcel_Open();
            UATSnapToExcel_Open.NewSnap = false;
            UATLogger.Log(UATSnapToExcel_Open);
        }


        /// <summary>
        /// Click on ThreadMonitor start button to start thread monitoring fetaures of the application which help us for
        /// threads monitoring
        /// </summary>
        /// <param name="sender">button click</param>
        /// <param name="e">Arguments</param>
        private void ThreadMonitorBtn_Click(object sender, RoutedEventArgs e)
        {
            // The comparison is exact, so only Ctrl+Shift opens the monitor; Ctrl alone or
            // Ctrl+Shift+Alt falls through to the warning.
            if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift))
            {
                // hj holds at most one open monitor; a new one is built only when none exists or
                // the old one is disposed.
                if (hj == null || hj.IsDisposed)
                {
                    hj = new ThreadMonitor();
                    hj.OnReload += new ThreadMonitor.OnReloadHanlder(OnReloadThreadMonitor);
                    hj.OnAddRemoveThread += new ThreadMonitor.OnAddRemoveThreadHanlder(OnAddRemoveThreadMonitor);
                    hj.OnViewDetail += new ThreadMonitor.OnDetailHandler(OpenDetailInfo);
                    // Clearing hj when the window closes lets the next click create a fresh
                    // monitor.
                    hj.Closed += (sender1, e1) => { hj = null; };
                    hj.Show();
                    UATTools UATTools = new UATTools();
                    UATTools.SubTranCode = 5; // Monitor Click
                    UATLogger.Log(UATTools);
                }
                else
                {
                    // An already open monitor is brought to focus instead of opening a second one.
                    bool focused = hj.Focus();
                }

            }
            else
            {
                // Without the key combination the user only sees the MonitorMsg warning and
                // nothing is opened.
                var result = CustomMessageBox.CustomMessageBox.Show(Constants.MonitorMsg, Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
            }
        }
        #endregion
    }
}
