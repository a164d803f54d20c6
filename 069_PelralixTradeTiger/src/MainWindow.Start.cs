using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using A;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MessageBoard;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the constructor piece (MainWindow.xaml.cs) and the start-up piece (MainWindow.2.xaml.cs) read that no
    /// piece declares, written from their calls.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The application launch, queued on the thread pool once the window is first drawn: the client's feed
        /// exchanges, feed server and trading server are made.
        /// </summary>
        private void LaunchApplication(object state)
        {
            TradeTigerClient.Reference.InitApp();
        }
    }
}
