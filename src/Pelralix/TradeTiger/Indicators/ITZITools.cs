using System.ComponentModel;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// A study implement this interface for TZI Star, Block and Wedge Calculations
    /// </summary>
    public interface ITZITools
    {
        /// <summary>
        /// Start Date
        /// </summary>
        [Browsable(false)]
        long StartDate { get; set; }

        /// <summary>
        /// End Date
        /// </summary>
        [Browsable(false)]
        long EndDate { get; set; }

        /// <summary>
        /// Start Time
        /// </summary>
        [Browsable(false)]
        long StartTime { get; set; }

        /// <summary>
        /// End Time
        /// </summary>
        [Browsable(false)]
        long EndTime { get; set; }

        /// <summary>
        /// Start Price
        /// </summary>
        [Browsable(false)]
        float StartPrice { get; set; }

        /// <summary>
        /// End Price
        /// </summary>
        [Browsable(false)]
        float EndPrice { get; set; }
    }
}
