using System;
using System.Linq;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the ribbon's home handlers (MainWindow.LogOff_Click, ExitBtn_Click, the home tabs, the themes) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The sender a timed-out session's log-off passes: it logs off without asking.</summary>
        private static readonly object onTimeout = new object();

        /// <summary>The forms the log-off names; frmMdLogin is the log-in window.</summary>
        private enum frmName { frmMdLogin }

        /// <summary>The log-in window, which the log-off names by its form name.</summary>
        private Window GetfrmLoginWin(string name)
        {
            return LoginWindow;
        }

        /// <summary>Writes the session's client type to the log at the log-off.</summary>
        private static void WriteClientTypeIntoSBLogdb(Window loginWindow)
        {
            WriteLog.WriteLogEntry("Client type: " + Constants.GetClientType);
        }

        /// <summary>Keeps the ribbon's minimised state in the user settings (HideRibbon) at the log-off.</summary>
        private static void SaveRibbonState(bool isMinimized)
        {
            Global.UserSettings.Instance.HideRibbon = isMinimized;
        }

        /// <summary>The link with its parameter placeholder (key) replaced by the value.</summary>
        private static string RPFromEncrypt(string link, string key, string value)
        {
            return link.Replace(key, value);
        }

        /// <summary>The open tool window of the dock site with the given name, or null.</summary>
        private static ToolWindow IsVisibleDocWindow(DockSite dockSite, string name)
        {
            return dockSite.ToolWindows.FirstOrDefault(w => w.Name == name && w.IsOpen);
        }

        /// <summary>Logs the session off (without asking) when one is logged in, then closes the program.</summary>
        private void LogOut(MainWindow window)
        {
            if (!window.btnLogIn.IsEnabled)
                window.LogOff_Click(null, null);
            Application.Current.Shutdown();
        }

        /// <summary>Selects the ribbon tab that the opened screen belongs to.</summary>
        private static void ReportFormChangeInTabheader(Ribbon ribbon, RibbonTab tab)
        {
            tab.IsSelected = true;
        }

        /// <summary>The theme status line: the current theme's name.</summary>
        private static string GetThemeSession()
        {
            return "Theme: " + Themes.CurrentTheme;
        }

        /// <summary>Writes a status line to the program's log.</summary>
        private static void AddStatusTableInfo(string status)
        {
            WriteLog.WriteLogEntry(status);
        }

        /// <summary>Sets how a tool window is sized when floated.</summary>
        private static void ParameterHandler(ToolWindow window, FloatSizingBehavior behavior)
        {
            window.FloatSizingBehavior = behavior;
        }

        /// <summary>
        /// Fades the re-fitted order window's container in again after a theme change (the order type and central
        /// window choice are those of its order screen).
        /// </summary>
        private void FadeInControl(ToolWindowContainer container, AdvOrderType orderType = AdvOrderType.None, bool isCentralOrderWindow = false)
        {
            if (container != null)
                container.BeginAnimation(UIElement.OpacityProperty, new System.Windows.Media.Animation.DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(300)));
        }
    }

    /// <summary>The Add Scrip window's state kept in UserData.dicRecentlyOpenedMW (serialised with it): its selected sheet.</summary>
    [Serializable]
    public class AddUserData
    {
        public string SheetName;
    }
}
