using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// A saved heat map: its window, the segment, index and sort chosen, and the scrips it showed.
    /// NewHitMap writes it with WatchListMethod.SerializeObjects; a layout reopens it with Load.
    /// </summary>
    [Serializable]
    public class HeatMapTemplate
    {
        public string title;
        public string windowKey;
        public string exchange;
        public string Index;
        public string sortBy;
        public string filePath;
        public List<MarketWatchItem> lstSerMKT = new List<MarketWatchItem>();
        public int gridLength;

        public HeatMapTemplate()
        {
        }

        public HeatMapTemplate(string title, string windowKey, string exchange, string index, string sortBy, string filePath, List<MarketWatchItem> lstSerMKT, int gridLength)
        {
            this.title = title;
            this.windowKey = windowKey;
            this.exchange = exchange;
            this.Index = index;
            this.sortBy = sortBy;
            this.filePath = filePath;
            this.lstSerMKT = lstSerMKT;
            this.gridLength = gridLength;
        }

        public HeatMapTemplate Load(string fileName)
        {
            using (Stream stream = File.OpenRead(fileName))
            {
                return (HeatMapTemplate)new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>The caption the reopened heat map window takes.</summary>
        public string GenerateLayout()
        {
            return title;
        }
    }

    /// <summary>
    /// Writes the heat map's saved objects to their files.
    /// </summary>
    public static class WatchListMethod
    {
        public static void SerializeObjects(object obj, string filePath)
        {
            using (Stream stream = File.Open(filePath, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(stream, obj);
            }
        }
    }
}
