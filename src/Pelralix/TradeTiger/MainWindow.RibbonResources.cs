using System;
using System.Diagnostics;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the ribbon's and alert windows' handlers (MainWindow.RBCapGainRpts_Click, InitializeAlertWindow,
    /// wndAlertWindow_Activated and the others) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The alert window last activated (wndAlertWindow_Activated, which each alert window wires).</summary>
        AlertToTrade.AlertWindow gu;

        /// <summary>
        /// The two chart-tab items that the indicator list hides for Iris and Admin charts and shows for every other
        /// chart (btnIndicators_DropDownOpened); MainWindow.xaml names no element for them.
        /// </summary>
        Microsoft.Windows.Controls.Ribbon.RibbonMenuItem IL = new Microsoft.Windows.Controls.Ribbon.RibbonMenuItem(), JL = new Microsoft.Windows.Controls.Ribbon.RibbonMenuItem();

        /// <summary>
        /// The Ignite buy and sell items' order when the new order control is off: the older control's order window
        /// for the order trade type (OTC, OTAOTC).
        /// </summary>
        private void CallPlaceOrder(Constants.OrderTradeType orderTradeType)
        {
            OpenOrderWinNew(false, ordType: orderTradeType);
        }

        /// <summary>Opens a file (a sample plan or blank template) in the program Windows gives it; a failure is logged.</summary>
        private void OpenExeFile(string filePath)
        {
            try
            {
                Process.Start(filePath);
            }
            catch (Exception ex)
            {
                TTLogger.Log("OpenExeFile " + filePath + " : " + ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// The profile lock prompt that a locked terminal puts to an auto-logged-in user before a report opens (true
        /// once passed). The program has no such prompt, so it is never passed: false, and the report stays refused.
        /// </summary>
        private bool ShowProfileLockWindow(string userAction)
        {
            return false;
        }
    }

    /// <summary>The client id the capital gain reports' link carries for a login.</summary>
    internal static class TTUserProxiesHelper
    {
        /// <summary>No proxy mapping of logins is kept, so the login id itself.</summary>
        internal static string GetUserProxies(string loginId)
        {
            return loginId;
        }
    }

    /// <summary>Window titles the ribbon's message boxes read; each is valued by its own name.</summary>
    internal static class Title_Resource
    {
        internal const string InformationMsgWindowTitle = "InformationMsgWindowTitle";
    }

    /// <summary>The chart messages the ribbon reads; valued by their own names.</summary>
    internal static class Resource_Chart
    {
        internal const string ChartMsgBox_DateRange_StatusMsg = "ChartMsgBox_DateRange_StatusMsg";
    }

    /// <summary>The capital gain reports' texts; valued by their own names.</summary>
    internal static class Resource_CapitalGain
    {
        internal const string titleName = "titleName";
    }

    /// <summary>The user lock's action names; valued by their own names.</summary>
    internal static class Resource_UserLock
    {
        internal const string usraction_showballoon = "usraction_showballoon";
        internal const string Please_Wait = "Please_Wait";
    }

    /// <summary>The user settings' action names the ribbon reads; each is valued by its own name.</summary>
    internal static class Resource_UserSettings
    {
        internal const string useraction_UserSettingOpen_ShortCuts_param = "useraction_UserSettingOpen_ShortCuts_param";
    }

    /// <summary>
    /// The names of the sample plan and blank template files that the Tools ribbon opens from the Samples and Templates
    /// folders; each is valued by its own name.
    /// </summary>
    internal static class Resource_Exe
    {
        internal const string RBSamplePlansFilename = "RBSamplePlansFilename";
        internal const string RBBlankTemplatesFileName = "RBBlankTemplatesFileName";
    }
}
