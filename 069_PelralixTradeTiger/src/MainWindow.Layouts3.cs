using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The restore that the saved-layout load (MainWindow.28's LoadLayout1_Click) runs once the dock site's layout is read:
    /// the market watches that the layout's save (MainWindow.30's SaveLayout1_Click) wrote beside the layout file.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Puts back the market watches of a saved layout from the folder the save wrote beside it (folder ends with the
        /// separator): each watch file of its Layout folder (MarketWatchControl.SaveFile: the watch's key, caption and scrips)
        /// goes into the watch held for that key in FeedServerExchanges.DicMarketWatchCollection, whose rows are emptied and
        /// each saved scrip added again (B); a key the collection does not hold, whose tool window the layout brought back,
        /// gets a blank watch with the saved scrips (CreateBlankMarketWatchWindow, which docks it into that window).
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
                    List<MarketWatchItem> items = saved.Elements("Scrip").Select(s => new MarketWatchItem
                    {
                        ExchangeCode = (string)s.Attribute("Exchange"),
                        InstrumentIdentifier = (string)s.Attribute("ScripCode"),
                        Exchange = (string)s.Attribute("Exchange"),
                        Token = (string)s.Attribute("ScripCode")
                    }).ToList();
                    if (watches.ContainsKey(key))
                    {
                        B(items, watches[key]);
                    }
                    else if (dockSiteMain.ToolWindows.Contains(key))
                    {
                        CreateBlankMarketWatchWindow(key, (string)saved.Attribute("Caption") ?? key, true, false, items);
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
