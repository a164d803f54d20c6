/*
 * Serializable settings holder for a price-relative chart: averaging type and period, average and
 * price colours, the scrip and comparison scrip inputs, graph key, caption and position. Values
 * start at null, 0 or Color.Empty.
 */
using System;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable()]
    public partial class PriceRelativeObject
    {
        public PriceRelativeObject()
        {
        }

        public string AvgType { get; set; }
        public int AvgPeriod { get; set; }

        public System.Drawing.Color AvgColor { get; set; }
        public System.Drawing.Color PriceColor { get; set; }

        public string ScripInput { get; set; }
        public string CompareScripInput { get; set; }
        public string GraphKey { get; set; }
        public string Caption { get; set; }
        
        public int Position { get; set; }
        
    }
}
