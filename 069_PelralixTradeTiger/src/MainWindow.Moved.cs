namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Global;

    /// <summary>
    /// Members of the main window moved unchanged out of MainWindow.xaml.cs (which stays out of the build) because
    /// other pieces of MainWindow read them.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// for IsMultiExeRunning
        /// </summary>
        static bool IsMultiExeRunning = false;

        /// <summary>
        /// close fialg
        /// </summary>
        bool canExit = true;

        /// <summary>
        /// Market Watch List.
        /// </summary>
        List<string> localMktWatchList = new List<string>();

        /// <summary>
        /// Market Watch List.
        /// </summary>
        public List<string> LocalMktWatchList
        {
            get { return localMktWatchList; }
            set { localMktWatchList = value; }
        }

        /// <summary>
        /// List of Editable scrips
        /// </summary>
        List<string> lstEditableMktWatch = new List<string>();

        /// <summary>
        /// List of Editable scrips
        /// </summary>
        List<string> LstEditableMktWatch
        {
            get { return lstEditableMktWatch; }
            set { lstEditableMktWatch = value; }
        }

        /// <summary>
        /// ModeDisplay is use to Change Market Status Display in UI
        /// </summary>
        /// <param name="mode">Mode Name</param>
        /// <param name="tooltip">Tooltip of Mode</param>
        /// <param name="color">Satus Color</param>
        public void ModeDisplay(string mode, string tooltip, Brush color)
        {
            // Same pattern as above: calls off the UI thread queue the update and return at once.
            // Only calls on the UI thread have their errors caught here.
            if (lblMarketMode.Dispatcher.Thread != Thread.CurrentThread)
            {
                DispatcherOperation dispatcherOperation = lblMarketMode.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    lblMarketMode.Content = mode;
                    lblMarketMode.Background = color;
                    lblMarketMode.ToolTip = tooltip;
                }));
            }
            else
            {
                try
                {
                    lblMarketMode.Content = mode;
                    lblMarketMode.Background = color;
                    lblMarketMode.ToolTip = tooltip;

                }
                catch (Exception  )
                {
                    Constants.Logger.LogInfo("Error in ModeDisplay" );
                }

            }
        }
    }
}
