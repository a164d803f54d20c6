using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the Tools and Advanced Tools handlers (MainWindow.23) read that no piece declares, written from their calls.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>A notice of the ribbon handlers (the screen-locked notice): an OK box with the program's title.</summary>
        private void ShowMessage(string message)
        {
            CustomMessageBox.CustomMessageBox.Show(message, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
        }
    }
}
