using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the Tools and Advanced Tools handlers (MainWindow.rbActiveTOTP_Click, rbAdvRelativeStrength_Click and the others) read.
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
