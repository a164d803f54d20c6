using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;

namespace Pelralix.TradeTiger
{
    /// <summary>The level hunter opener of the ribbon's tools.</summary>
    public static class DXWindowExtenstion
    {
        /// <summary>Opens the trade hunter level watch pane under title.</summary>
        public static void OpenLevelHunter(MainWindow owner, string title, Constants.eAccessModule module, string layoutName)
        {
            owner.CreateTradeHunterLevelWatchToolWindow(title, module, layoutName);
        }
    }

    /// <summary>The caveat scanner openers of the ribbon's tools.</summary>
    public static class CeveatScannerExtension
    {
        /// <summary>Opens the caveat scanner pane (the partial exit view list).</summary>
        public static void OpenCeveatScannerViewList(MainWindow owner, string title, Constants.eAccessModule module, string layoutName)
        {
            owner.CreateTHCeveatScannerToolWindow(title, module, layoutName);
        }

        /// <summary>Opens the DATR (level break) scanner pane.</summary>
        public static void OpenLevel_BreakCeveatScanner(MainWindow owner, string title, Constants.eAccessModule module, string layoutName)
        {
            owner.CreateTHDatrScannerToolWindow(title, module, layoutName);
        }
    }

    /// <summary>The management dashboard opener of the ribbon's tools.</summary>
    public static class MangamentExtensions
    {
        /// <summary>Opens the management dashboard pane under title.</summary>
        public static void OpenManagementDashboard(MainWindow owner, string title, string layoutName)
        {
            owner.CreateManagementDashboard(title, layoutName);
        }
    }

    /// <summary>The scanner's strategy setting opener.</summary>
    public static class StrategyExtensions
    {
        /// <summary>Opens the scanner pane under toolWndKey, with rsObj (if any) as its default scan.</summary>
        public static void OpenStrategySetting(MainWindow owner, string toolWndKey, RohitScannerTemplate rsObj, string layoutName)
        {
            owner.CreateRohitScannerToolWindow(toolWndKey, rsObj, layoutName);
        }
    }

    /// <summary>The trade hunter's alert to the user.</summary>
    public static class NFOTradeHunterError
    {
        /// <summary>Shows message in the program's message box over owner.</summary>
        public static void CreateAlert(string message, Window owner)
        {
            CustomMessageBox.CustomMessageBox.Show(message, owner, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
        }
    }
}
