/*
 * Holds one fixed trend number and turns it into a background brush through NewHitMap.ColorSet,
 * recomputed on every read.
 */
using System.Windows.Media;
using System.Windows;

namespace Pelralix.TradeTiger.MarketWatch
{
    public class Trend
    {
        public Trend(float trendValue)
        {
            this.TrendValue = trendValue;
        }

        public Brush BGColor
        {
            get { return NewHitMap.ColorSet(TrendValue); }
        }

        public readonly float TrendValue;
    }
}
