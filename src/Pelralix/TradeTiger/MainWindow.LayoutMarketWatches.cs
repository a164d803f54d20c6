using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The restore that the saved-layout load (MainWindow.LoadLayout1_Click) runs once the dock site's layout is read:
    /// the market watches that the layout's save (MainWindow.SaveLayout1_Click) wrote beside the layout file.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Puts back the market watches of a saved layout from the folder the save wrote beside it (folder ends with the
        /// separator): each watch file of its Layout folder (MarketWatchControl.SaveFile: the watch's key, caption and scrips)
        /// goes into the watch held for that key in FeedServerExchanges.DicMarketWatchCollection (a key the collection does
        /// not hold, whose tool window the layout brought back, first gets a blank watch through CreateBlankMarketWatchWindow,
        /// which docks it into that window): its rows are emptied and each saved scrip put back, as the tick the client
        /// holds for it (TradeTigerClient.GetTick) or, when it holds none, as a scrip added to the watch
        /// (RaiseOnSingleScripAdded).
        /// layoutTextMatches is the load's comparison of the layout text read by its second loader (PGU.A); the restore does
        /// not need it.
        /// </summary>
        private void D(string folder, bool layoutTextMatches)
        {
            string watchFolder = Path.Combine(folder, "Layout");
            if (!Directory.Exists(watchFolder))
            {
                return;
            }
            Dictionary<string, MarketWatchControl> watches = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection;
            foreach (string file in Directory.GetFiles(watchFolder, "*.xml"))
            {
                try
                {
                    XElement saved = XElement.Load(file);
                    string key = (string)saved.Attribute("Key");
                    if (string.IsNullOrEmpty(key))
                    {
                        continue;
                    }
                    MarketWatchControl watch;
                    if (!watches.TryGetValue(key, out watch))
                    {
                        if (!dockSiteMain.ToolWindows.Contains(key))
                        {
                            continue;
                        }
                        watch = CreateBlankMarketWatchWindow(key, (string)saved.Attribute("Caption") ?? key, true, false);
                        if (watch == null)
                        {
                            continue;
                        }
                    }
                    watch.marketWatchItems.Clear();
                    foreach (XElement scrip in saved.Elements("Scrip"))
                    {
                        string exchange = (string)scrip.Attribute("Exchange");
                        string scripCode = (string)scrip.Attribute("ScripCode");
                        Tick tick = TradeTigerClient.Reference.GetTick(exchange, scripCode);
                        if (tick != null)
                        {
                            watch.marketWatchItems.Add(tick);
                        }
                        else
                        {
                            watch.RaiseOnSingleScripAdded(exchange, scripCode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error(ex);
                }
            }
        }
    }
}
