using System;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Sets up the settings view made by InitializeUserSettingsControl the first time it is shown (MainWindow's
        /// CreateUserSettingsToolWindow): it is filled as a later opening refreshes it (RefreshSettings).
        /// </summary>
        public void InitUserSettingView()
        {
            UserSettingsWindow.RefreshSettings();
        }

        /// <summary>
        /// Handler of the settings view's OnSettingsApplied (wired by InitializeUserSettingsControl): the applied
        /// settings file is logged; the windows read the saved settings as they next load them.
        /// </summary>
        private void UpdateOnRaiseSettingsApplied(object sender, Constants.SettingsFile settingsFile)
        {
            Logger.Logger.Instance.Debug("Settings applied: " + settingsFile);
        }

        /// <summary>
        /// Handler of the settings view's OnRaisePBClientList (wired by InitializeUserSettingsControl): the view asks
        /// for the PB client list; nothing is sent from here.
        /// </summary>
        private void userSettings_OnRaisePBClientList(object sender)
        {
        }

        /// <summary>
        /// The research alert pop-up's test (TestAlertPopUp), made at the first test.
        /// </summary>
        private Research.TestAlertPopUp testResearchPopUp;

        /// <summary>
        /// Handler of the settings view's OnTestResearchPopUp (wired by InitializeUserSettingsControl; the research alert
        /// settings' Test button): the research alert pop-up is shown as a test (TestAlertPopUp, which shows it
        /// through TestAlertTool) with the duration (seconds) and opacity the settings view holds now, before they are
        /// saved.
        /// </summary>
        private void UpdateOnTestResearchPopUp()
        {
            if (testResearchPopUp == null)
            {
                testResearchPopUp = new Research.TestAlertPopUp();
            }
            testResearchPopUp.queue.Enqueue(new object[] { "ShowPopUp", Convert.ToInt32(UserSettingsWindow.txtResAlertDuration.Value), UserSettingsWindow.txtResAlertOpacity.Value });
        }

        /// <summary>
        /// Handler of the settings view's OnRaiseUpdateRschStockIdea (wired by InitializeUserSettingsControl; the settings'
        /// update button of the research stock ideas): the stock ideas are asked for again (MainWindow.StockIdeaRequestAsync),
        /// and their replies refresh the stock ideas lists.
        /// </summary>
        private void UserSettingsWindow_OnRaiseUpdateRschStockIdea()
        {
            MainWindow.Reference.StockIdeaRequestAsync();
        }

        /// <summary>
        /// Handler of the settings view's OnTestIgnitePopUp (wired by InitializeUserSettingsControl): the test of the
        /// Ignite pop-up; no test pop-up stands in the program, so nothing is shown.
        /// </summary>
        private void UpdateOnTestIgnitePopUp()
        {
        }

        /// <summary>
        /// Handler of the settings view's OnReportSeparation (set by InitializeUserSettingsControl): the report
        /// separation setting changed; the report windows read it as they next open.
        /// </summary>
        private void UserSettingsWindow_OnReportSeparation()
        {
        }

        /// <summary>
        /// Handler of the settings view's OnReportPBClientVisibile (set by InitializeUserSettingsControl): the PB client
        /// setting of the reports changed; the report windows read it as they next open.
        /// </summary>
        private void UserSettingsWindow_OnReportPBClientVisibile()
        {
        }

        /// <summary>
        /// Handler of the settings view's OnHideRibbonMenu (set by InitializeUserSettingsControl): the ribbon setting
        /// changed; the ribbon reads it as the main window next loads.
        /// </summary>
        private void UserSettingsWindow_OnHideRibbonMenu()
        {
        }

        /// <summary>
        /// Attaches the settings view's remaining handlers (InitializeUserSettingsControl): the view raises no other event
        /// that the client handles, so there is nothing more to attach.
        /// </summary>
        private void LinkUserSettingsEvents(UserSettingsControl userSettingsControl)
        {
        }

        /// <summary>
        /// Binds a report window to its tool window again (UserSettingsWindow_OnDynamicRptEnable, for DP users): the
        /// report becomes the tool window's content; either being absent (not opened yet) leaves things as they are.
        /// </summary>
        private void SetReportToolWindowRef(object reportWindow, ToolWindow toolWindow)
        {
            if (reportWindow != null && toolWindow != null)
                toolWindow.Content = reportWindow;
        }

        /// <summary>
        /// Sets the label of a report's tool window to the report's name (UserSettingsWindow_OnDynamicRptEnable); a tool
        /// window not opened yet is left.
        /// </summary>
        private void UpdatedActiveLinkLabelText(string text, ToolWindow toolWindow)
        {
            if (toolWindow != null)
                toolWindow.Title = text;
        }

        /// <summary>
        /// The report the combined cash report window shows.
        /// </summary>
        private ReportsName GetAllCashReportType(CashReportWindow reportWindow)
        {
            return reportWindow.ReportType;
        }

        /// <summary>
        /// The report the combined derivatives report window shows.
        /// </summary>
        private ReportsName GetFNOReportType(FNOReportWindow reportWindow)
        {
            return reportWindow.ReportType;
        }
    }
}
