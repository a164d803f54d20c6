using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using A;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MessageBoard;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the constructor piece (MainWindow.xaml.cs) reads that no piece declares, written from its calls.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The research message control of the message board tool window, which opens its browser through OnCreateNewHost.</summary>
        internal ResearchMessageControl ResearchMessage;

        /// <summary>The message board the network and market messages are added to.</summary>
        public MessageBoardControl MessageBoard;

        /// <summary>
        /// The browser add-on is the Gecko engine folder the Gecko browser (A.PMT) starts from: it is available when that
        /// folder, for this process's bitness, stands beside the program.
        /// </summary>
        private static bool CheckAddOnsAvailable()
        {
            return Directory.Exists(Constants.CurrentPath + (TWD.IsAssemblyx86(Assembly.GetExecutingAssembly()) ? ADU.A(4552) : ADU.A(4559)));
        }

        /// <summary>The running program's module file is found on disk (the static constructor's start-up check).</summary>
        private static bool AddModuleFileExists()
        {
            return File.Exists(Process.GetCurrentProcess().MainModule.FileName);
        }

        /// <summary>Gives the window the language of the culture named (the thread's culture at start).</summary>
        private void ApplyCulture(string cultureName)
        {
            Language = XmlLanguage.GetLanguage(cultureName);
        }
    }
}
