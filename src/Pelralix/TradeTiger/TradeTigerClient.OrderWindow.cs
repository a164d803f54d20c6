using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the order-window openers of MainWindow (MainWindow.OpenOrderWinNew, OpenOrderWindowFromShortCut and the
    /// others) read on the client.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The connection check made before an order window opens (OpenOrderWinNew, OpenOrderWindowFromShortCut,
        /// OpenOrderWindowFromShortCutNew pass 0): with no network up, the no-internet message is shown and false
        /// returned, as the report window's check of the same name does.
        /// </summary>
        public bool ValidateInternetConnection(int mode)
        {
            if (Utilities.Utilities.IsInternetConnectionAvailable())
            {
                return true;
            }
            CustomMessageBox.CustomMessageBox.Show(Constants.NoInternetMsg, Constants.appName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
            return false;
        }

        /// <summary>
        /// Whether the user settings the order windows read are in place (InitializeUserSettings fills them from the
        /// settings file the program keeps); OpenOrderWinNew opens no window without them.
        /// </summary>
        public bool ReadSettingsFile()
        {
            return Global.UserSettings.Reference != null;
        }
    }
}
