using System.Windows;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// The maker of the alert windows (the main window's InitializeAlertWindow calls it for each fired alert).
    /// </summary>
    public static class DialogManagerAlert
    {
        /// <summary>A new alert window owned by the window given, its trade buttons handed on to the order window (OpenAlertOrder).</summary>
        public static AlertWindow CreateAlertWidows(Window owner)
        {
            AlertWindow window = new AlertWindow();
            window.Owner = owner;
            window.OnOrderClickNew += window.OpenAlertOrder;
            return window;
        }
    }
}
