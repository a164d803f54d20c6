using System.Net.NetworkInformation;

namespace Pelralix.TradeTiger.Utilities
{
    public static partial class Utilities
    {
        /// <summary>
        /// Whether a network connection is up, read by the status bar's start texts (MainWindow.InitialStatusBarTexts)
        /// to choose the exchange status shown.
        /// </summary>
        public static bool IsInternetConnectionAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
