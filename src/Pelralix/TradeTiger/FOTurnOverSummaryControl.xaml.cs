/*
 * Applies shared visibility settings to this window's controls on creation, resets the window
 * state on a single left click, and on a double click shows the turnover summary dialog modally,
 * owned by the main window; each handler logs and swallows exceptions.
 */
namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for FOTurnOverSummaryControl.xaml
    /// </summary>
    public partial class FOTurnOverSummaryControl : Window
    {
        public FOTurnOverSummaryControl()
        {
            InitializeComponent();
            try
            {
                // Runs after InitializeComponent so the XAML's controls exist; a failure is logged
                // and the window still opens.
                ControlVisibility.SetVisibility(this, SetControlVisibility.SetVisibility());
            }
            catch (Exception exception)
            {
                SMLogger.Instance().WriteLog("FOTurnOverSummaryControl: " + exception.Message + " | " + exception.ToString());
            }
        }

        private void FOTurnOverSummaryWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A double click raises this event again with ClickCount 2, so the check skips
                // that second press.
                if (e.ClickCount == 1)
                {
                    WindowResizeDrag.ResetWindowState(this);
                }
            }
            catch (Exception exception)
            {
                SMLogger.Instance().WriteLog("FOTurnOverSummaryWindow_MouseLeftButtonDown: " + exception.Message + " | " + exception.ToString());
            }
        }

        private void Window_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                WndFOTurnOverSummary summary = WndFOTurnOverSummary.Instance();
                // Owner is set before ShowDialog, which blocks until the dialog closes.
                summary.Owner = MainWindow.Reference;
                bool? nullable = summary.ShowDialog();
            }
            catch (Exception exception)
            {
                SMLogger.Instance().WriteLog("Window_MouseDoubleClick: " + exception.Message + " | " + exception.ToString());
            }
        }
    }
}
