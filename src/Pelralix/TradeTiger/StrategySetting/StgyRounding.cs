using System;

namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// The rounding the strategy checks apply to prices, spreads and ratios before they compare them.
    /// </summary>
    public static class StgyRounding
    {
        /// <summary>
        /// The value rounded to the given number of places, a half going away from zero as the
        /// AmiBroker link's RoundOffDecimal does; e.g. 0.125 to 2 places gives 0.13.
        /// </summary>
        public static double RoundOff(this double value, int digits)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }
    }
}
