namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The row state the market watch keeps on each of its ticks.
    /// </summary>
    public abstract partial class Tick
    {
        /// <summary>Whether the row is in the watch's Shift range selection.</summary>
        public bool IsSelected;

        /// <summary>Whether the row takes feed updates; the watch's lock column turns it off and on.</summary>
        public bool IsTickUpdateEnabled = true;

        /// <summary>The news mark shown on the row; null when the scrip has none.</summary>
        public string NewsNotify;

        /// <summary>The scrip's series; the snap to Excel counts a code and series once.</summary>
        public string Series;

        /// <summary>The price conversion factor the snap to Excel's volume cell compares the last price with (ExchangeRange); no feed sets it.</summary>
        public float PriceConversionFactor;

        /// <summary>The last price's change from the average traded price, in percent (the heat map's Conditions colour scale).</summary>
        public float ChangeAverageTradePercentage
        {
            get { return (LTPrice - AvgTrdPrice) / AvgTrdPrice * 100f; }
        }
    }
}
