using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.JavaScriptCommunication
{
    /// <summary>
    /// The program's own outside steps that the account closure button runs (MainWindow.rbAccClosure_Click): the
    /// closure installer and then the process killer, each a file of the program's folder (Constants.StartUpApplicationPath).
    /// </summary>
    public static class JavaScriptCommunication
    {
        /// <summary>
        /// Starts the installer named installerName (MessageInfo.MsiInstaller) from the program's folder with payload as its
        /// argument. The installer runs in a window of its own, as windowOption (WebLinks.OpenNewWindow) asks.
        /// </summary>
        public static void RunMsiInstaller(Window owner, string payload, string installerName, string windowOption)
        {
            Run(installerName, payload);
        }

        /// <summary>
        /// Starts the process killer named processKillerName (Constants.AccClosureProcessKiller) from the program's folder
        /// with arguments (none from the closure).
        /// </summary>
        public static void RunProcessKiller(Window owner, string processKillerName, string arguments)
        {
            Run(processKillerName, arguments);
        }

        /// <summary>Starts the program's file fileName with arguments; a file that is not there is logged and nothing starts.</summary>
        private static void Run(string fileName, string arguments)
        {
            try
            {
                string path = Path.Combine(Constants.StartUpApplicationPath, fileName);
                if (!File.Exists(path))
                {
                    GeneralEvents.Reference.LogEvent("JavaScriptCommunication: " + path + " not found.");
                    return;
                }
                Process.Start(new ProcessStartInfo(path, arguments ?? string.Empty) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Error in JavaScriptCommunication.Run", ex);
            }
        }
    }
}
