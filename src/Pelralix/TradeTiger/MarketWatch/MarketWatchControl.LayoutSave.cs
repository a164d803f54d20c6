using System.Linq;
using System.Xml.Linq;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// What the main window's saved-layout save (MainWindow.SaveLayout1_Click) reads of a market watch: the watch's
    /// file beside the layout and the two flags the save sets on it.
    /// </summary>
    public partial class MarketWatchControl
    {
        /// <summary>Whether the watch still waits to be saved; the layout save clears it once the watch is written.</summary>
        public bool saveflag;

        /// <summary>Whether the watch has been written to a file; the layout save sets it once the watch is written.</summary>
        public bool WriteToFile;

        /// <summary>
        /// Writes the watch's scrips (exchange and scrip code of each row, in order) to fileName, the watch's file in the
        /// saved layout's folder.
        /// </summary>
        public void SaveFile(string fileName)
        {
            new XElement("MarketWatch",
                new XAttribute("Key", ToolWindowKey ?? string.Empty),
                new XAttribute("Caption", Caption ?? string.Empty),
                marketWatchItems.Select(t => new XElement("Scrip", new XAttribute("Exchange", t.ExchangeName ?? string.Empty), new XAttribute("ScripCode", t.ScripCode ?? string.Empty))))
                .Save(fileName);
        }
    }
}
