using System;
using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The setters the chart's template save (mnuGraph_SaveTemplate_Click) fills a price-relative overlay with:
    /// the average's type, period, scrip and track hand on to the overlay's own settings; the trend colours are kept
    /// beside them as they are given.
    /// </summary>
    public partial class PriceRelativeObject
    {
        /// <summary>The colour of the overlay's up trend.</summary>
        public Color UpTrendColor { get; set; }

        /// <summary>The colour of the overlay's down trend.</summary>
        public Color DownTrendColor { get; set; }

        /// <summary>The colour of the analysed data plot's up trend.</summary>
        public Color AnalyzedDataPlotUpTrendColor { get; set; }

        /// <summary>The colour of the analysed data plot's down trend.</summary>
        public Color AnalyzedDataPlotDownTrendColor { get; set; }

        /// <summary>Sets the moving average's type as the study shows it (AvgType).</summary>
        public void SetMAPeriodValue(string value) { AvgType = value; }

        /// <summary>Sets the moving average's period (AvgPeriod).</summary>
        public void SetMaPeriod(byte period) { AvgPeriod = period; }

        /// <summary>Sets the scrip the overlay is drawn for (ScripInput).</summary>
        public void SetScriptName(string scripName) { ScripInput = scripName; }

        /// <summary>Sets the overlay's track, the position of its graph (Position).</summary>
        public void SetTrackID(int trackId) { Position = trackId; }

        /// <summary>Sets the colour of the overlay's up trend.</summary>
        public void SetNewUpTrendColor(Color color) { UpTrendColor = color; }

        /// <summary>Sets the colour of the overlay's down trend.</summary>
        public void SetNewDownTrendColor(Color color) { DownTrendColor = color; }

        /// <summary>Sets the colour of the analysed data plot's up trend.</summary>
        public void SetAnalyzedDataPlotUpTrendPenColor(Color color) { AnalyzedDataPlotUpTrendColor = color; }

        /// <summary>Sets the colour of the analysed data plot's down trend.</summary>
        public void SetAnalyzedDataPlotDownTrendPenColor(Color color) { AnalyzedDataPlotDownTrendColor = color; }
    }
}
