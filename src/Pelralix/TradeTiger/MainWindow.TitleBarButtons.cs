using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ExchangeIndices;
using System.ServiceModel;
using System.IO.Compression;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.OrderReport;
using PreRequest = Pelralix.TradeTiger.OrderReport.PreRequest;
using System.Windows.Forms.Integration;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The close button runs the same closing routine as the application's Closing
                // event. It passes null sender and args, so that routine must not dereference
                // either.
                Window_Closing(null, null);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // While gd is Visible (set by Restore, collapsed by Maximize), a left press on the
                // title bar goes to RestoreWindow. Otherwise the press starts a window drag.
                if (btnMaximize.Visibility == Visibility.Visible)
                {
                    WindowExtensions.RestoreWindow(this);
                }
                else
                {
                    // DragWindowfun takes the mouse event. It has to run inside this
                    // left-button-down handler while the button is still held.
                    WindowExtensions.DragWindowfun(e, true);
                }
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException is caught on its own, but it is shown in the same way
                // as every other exception: message followed by stack trace.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.Message + ex.StackTrace);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void btnMaximize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // gb and gd are swapped in opposite directions by Maximize and Restore. The
                // visibility of gd is what the title-bar handler reads to decide between restoring
                // and dragging.
                btnRestore.Visibility = System.Windows.Visibility.Visible;
                btnMaximize.Visibility = System.Windows.Visibility.Collapsed;

                // The work-area sizing is applied only from the Normal state. The window is sized
                // to SystemParameters.WorkArea rather than set to WindowState.Maximized, so it
                // stays clear of the taskbar.
                if (this.WindowState == WindowState.Normal)
                {
                    this.Width = SystemParameters.WorkArea.Width;
                    this.Height = SystemParameters.WorkArea.Height;
                    this.Top = SystemParameters.WorkArea.Top;
                    this.Left = SystemParameters.WorkArea.Left;
                    // CanMinimize removes the resize grip and border sizing while the window fills
                    // the work area. Restore switches back to CanResizeWithGrip.
                    this.ResizeMode = ResizeMode.CanMinimize;
                }

                // IsMaximisedOrRestore is raised only around the queuing call and lowered straight
                // after it, within this handler on the UI thread.
                IsMaximisedOrRestore = true;

                // BeginInvoke only queues SubscribeAllExchange on this window's dispatcher and
                // returns at once, so the subscription refresh runs after this handler has
                // finished and after the new size has been applied. The Status read here is taken
                // at the moment of queuing.
                DispatcherOperationStatus dpop = this.Dispatcher.BeginInvoke(new Action(SubscribeAllExchange), new object[0]).Status;

                IsMaximisedOrRestore = false;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }

        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // gd becomes Visible here. A title-bar press then calls RestoreWindow instead of
                // starting a drag.
                btnRestore.Visibility = System.Windows.Visibility.Collapsed;
                btnMaximize.Visibility = System.Windows.Visibility.Visible;

                // The restored window is 70% of the work area in each direction (half plus a
                // fifth). For a 1920 by 1040 work area that gives 1344 by 728.
                this.Width = SystemParameters.WorkArea.Width / 2 + (SystemParameters.WorkArea.Width / 5);
                this.Height = SystemParameters.WorkArea.Height / 2 + (SystemParameters.WorkArea.Height / 5);
                // The 50-unit offset from the work area's top-left corner keeps the restored
                // window inside the work area. At 70% size, a work area of at least about 167
                // units in each direction leaves room for it.
                this.Top = SystemParameters.WorkArea.Top + 50;
                this.Left = SystemParameters.WorkArea.Left + 50;
                this.ResizeMode = ResizeMode.CanResizeWithGrip;

                // IsMaximisedOrRestore is raised only around the queuing call and lowered straight
                // after it, within this handler on the UI thread.
                IsMaximisedOrRestore = true;

                // RestoreSubscribeAllExchange is queued rather than called, so it runs on the UI
                // thread once this handler returns and the window has taken its restored size and
                // position.
                DispatcherOperationStatus dpop = this.Dispatcher.BeginInvoke(new Action(RestoreSubscribeAllExchange), new object[0]).Status;

                IsMaximisedOrRestore = false;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
    }
}
