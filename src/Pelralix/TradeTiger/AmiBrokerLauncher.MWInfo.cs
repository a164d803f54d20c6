using System.IO;
using System.Windows;
using CalroVia;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Starts AmiBroker for the AmiBroker tab's Start AmiBroker button (MainWindow.StartAmiBroker_Click) through the
    /// program's AmiBroker plug-in (DorridexAmiBrokerPlugIn), with the import format kept in the AmiBroker folder
    /// (FoldersPath.AMIBROKER_PATH).
    /// </summary>
    public sealed class AmiBrokerLauncher
    {
        private static readonly AmiBrokerLauncher instance = new AmiBrokerLauncher();
        private readonly DorridexAmiBrokerPlugIn plugIn = new DorridexAmiBrokerPlugIn();

        /// <summary>The one launcher of the program.</summary>
        public static AmiBrokerLauncher GetInstance()
        {
            return instance;
        }

        /// <summary>Starts (or shows) AmiBroker; the plug-in's message is shown when it does not start.</summary>
        public void OpenAmiBroker()
        {
            string result = plugIn.StartAmiBroker(Path.Combine(FoldersPath.Reference.AMIBROKER_PATH, "dorridex.format"));
            if (result != "SUCCESS")
                CustomMessageBox.CustomMessageBox.Show(result, Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
        }
    }
}
