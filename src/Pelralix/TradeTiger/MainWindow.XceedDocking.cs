using System;
using System.Windows;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The docking focus handler a news page's selected scrip is routed to (TradeTigerClient.NewsEvents_ScripSelected):
        /// the main dock site keeps its own focus, so nothing more is kept here.
        /// </summary>
        internal void XceedDocking_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The docking selection handler a news pane's tab change is routed to (TradeTigerClient.NewsEvents_TabChange): the
        /// main dock site keeps its own selection, so nothing more is kept here.
        /// </summary>
        internal void XceedDocking_SelectionChanged(object sender, EventArgs e)
        {
        }
    }
}
