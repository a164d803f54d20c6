using System.Windows;

namespace Pelralix.TradeTiger.CustomMessageBox
{
    public partial class CustomMessageBox
    {
        /// <summary>
        /// The box the ribbon handlers show over a window they name (Application.Current.MainWindow), titled with that
        /// window's title.
        /// </summary>
        public static MessageBoxResult Show(string msgboxText, Window owner, MessageBoxButton msgboxType, MessageBoxIcon msgboxIcon, SetButtonFocus buttonFocus = SetButtonFocus.None)
            => Show(msgboxText, owner?.Title, msgboxType, msgboxIcon, buttonFocus);
    }
}
