using System;
using System.Text;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The price levels a trend line carries into its copy (the CloneTrendline shortcut of
    /// GraphContainer.PerformAction and WinFormChartHelper.CreateTrendLine).
    /// </summary>
    public partial class TTTrendLineNew
    {
        /// <summary>The start price level of the line, as text.</summary>
        public string YStartLevel
        {
            get { return Convert.ToString(StartPrice); }
        }

        /// <summary>The price levels written at the line's end, one after another.</summary>
        public StringBuilder XEndPrice { get; set; }

        /// <summary>The last traded price when the line was copied.</summary>
        public string LastPrice { get; set; }

        /// <summary>The BO/SL tooltip of the line; empty when it shows none.</summary>
        public string BARSLAQToolTip { get; set; } = string.Empty;

        /// <summary>The buy price levels that override the line's own.</summary>
        public StringBuilder Bpoverride { get; set; }

        /// <summary>The stop-loss levels that override the line's own.</summary>
        public StringBuilder Slsetoverride { get; set; }

        /// <summary>Whether the line was drawn on an Ignite chart.</summary>
        public bool isIgniteChart { get; set; }

        /// <summary>The first buy price, first stop-down and second scale levels of the line.</summary>
        public float Bp1value { get; set; }
        public float Sd1value { get; set; }
        public float Sc2value { get; set; }

        /// <summary>The opens and closes of the line's start and end bars, as text.</summary>
        public string StartOpen { get; set; }
        public string EndOpen { get; set; }
        public string StartClose { get; set; }
        public string EndClose { get; set; }

        /// <summary>Whether the line is a bullish one.</summary>
        public bool Bull { get; set; }
    }
}
