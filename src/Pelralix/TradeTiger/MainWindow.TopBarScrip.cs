using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        ///      Sets the given scrip as the top bar scrip and publishes the selection.
        /// </summary>
        /// <param name="e"></param>
        internal void SetAsTopBar(MarketWatchItem e)
        {
            string scripToShowInTemar = string.Empty;
            // Anything still queued for the old top-bar scrip is dropped first.
            Globals.ClearQueue(Globals.LoadedApplicationInstance);
            Globals.StopTimer(Globals.LoadedApplicationInstance);

            // UpdateTopBarScrips takes a list, so the single item is wrapped in a one-element
            // list.
            List<MarketWatchItem> MarketWatchItems = new List<MarketWatchItem>();
            MarketWatchItems.Add(e);

            Globals.UpdateTopBarScrips(Globals.LoadedApplicationInstance, MarketWatchItems);
            scripToShowInTemar = MarketWatchItem.getScrip(e);
            // The scrip is written with a pipe on each side, so "ABC" is stored as "|ABC|".
            Globals.WriteTopBarScrips(Globals.LoadedApplicationInstance, "|" + scripToShowInTemar + "|");

            // Subscribers are told of the new selection only after the top-bar scrips have been
            // updated and written.
            CommonRunningProject.Publish(Globals.LoadedApplicationInstance, "scripSelected");
            Globals.StartTimer(Globals.LoadedApplicationInstance);
        }
    }
}
