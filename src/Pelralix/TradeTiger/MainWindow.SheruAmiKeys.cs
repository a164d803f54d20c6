/*
 * Handles key presses for the tool window named in the handler. Escape closes the active dock-site
 * window when it is shown as a document. Other keys are passed to MainWindow_PreviewKeyDown only
 * while a document window is active and a plain TextBox holds keyboard focus. Any exception raised
 * while doing this is logged instead of escaping the event handler. A separate helper maps several
 * numeric-keypad keys to their top-row digit keys.
 */
#region Using Directives

using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

#endregion Using Directives

#pragma warning disable 1591, 7281

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Events

        #region ToolSheruAmiMonitorr Events

        #region KeyDown

        public void ToolSheruAmiMonitorr_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Escape)
                {
                    // Escape does nothing when no window is active or when the active window is
                    // docked as a tool rather than a document.
                    if (dockSiteMain.ActiveWindow != null && dockSiteMain.ActiveWindow.State == DockingWindowState.Document)
                    {
                        bool CloseResult = DockSiteWindowCommands.CloseWindow(dockSiteMain.ActiveWindow);
                    }
                }
                else if (dockSiteMain.ActiveWindow != null)
                {
                    if (dockSiteMain.ActiveWindow.State == DockingWindowState.Document)
                    {
                        if (Keyboard.FocusedElement != null)
                        {
                            // The comparison is on the exact runtime type, so controls derived
                            // from TextBox do not get the key forwarded.
                            if (Keyboard.FocusedElement.GetType() == typeof(TextBox))
                            {
                                // The same event args object is reused, so anything the preview
                                // handler sets on e, such as Handled, applies to this event too.
                                MainWindow_PreviewKeyDown(this, e);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging here keeps a failure in forwarding or closing from propagating out of
                // the key event.
                Logger.Logger.LogException(ex);
            }
        }

        #endregion KeyDown

        #region GotFocus

        #endregion GotFocus

        #endregion ToolSheruAmiMonitorr Events

        #region CreateGraphToolWindow

        #endregion CreateGraphToolWindow

        #region Tool Window Associated Events

        #endregion Tool Window Associated Events

        #region Control Associated Events

        /// <summary>
        /// Keys not listed in the switch, including non-keypad keys, come back unchanged. For
        /// example, NumPad7 returns D7 and Key.A returns Key.A.
        /// </summary>
        public Key keyConvert(Key keyPressed)
        {
            switch (keyPressed)
            {
                case Key.NumPad0:
                    return Key.D0;

                case Key.NumPad1:
                    return Key.D1;

                case Key.NumPad2:
                    return Key.D2;

                case Key.NumPad4:
                    return Key.D4;

                case Key.NumPad6:
                    return Key.D6;

                case Key.NumPad7:
                    return Key.D7;

                case Key.NumPad8:
                    return Key.D8;

                case Key.NumPad9:
                    return Key.D9;

                default:
                    return keyPressed;
            }
        }

        #endregion Control Associated Events

        #region Bind Chart

        #endregion Bind Chart

        #endregion Events

        #region Public Members

        #endregion Public Members

    }
}
