using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.StrategyMarketWatch
{
    /// <summary>
    /// What the main window's saved-layout save (MainWindow.SaveLayout1_Click) reads of a strategy watch.
    /// </summary>
    public partial class StrategyMarketWatchControl
    {
        /// <summary>
        /// Writes the watch's pairs to fileName as SaveMarketWatchToByteFile writes them to the file the user picks, so that
        /// LoadLayout(fileName, ...) reads them back.
        /// </summary>
        public void SaveFile(string fileName)
        {
            List<dualScrip> scrips;
            lock (dt)
                scrips = dt.Rows.Cast<DataRow>().Select(ToDualScrip).ToList();
            using (Stream stream = File.Open(fileName, FileMode.Create, FileAccess.Write))
                new BinaryFormatter().Serialize(stream, scrips);
        }
    }
}
