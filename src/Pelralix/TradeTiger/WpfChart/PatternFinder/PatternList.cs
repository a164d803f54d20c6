/*
 * Holds one detected pattern: its label, the bar indexes and dates it covers, and start and end
 * prices.
 */
using System;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    [Serializable]
    public class PatternList
    {
        #region Constructor
        public PatternList()
        { }
        #endregion

        #region Properties
        public String DisplayText { get; set; }
        public Int32 StartIndex { get; set; }
        public Int32 EndIndex { get; set; }
        public Int32 StartDate { get; set; }
        public Int32 EndDate { get; set; }
        public Int32 StartTime { get; set; }
        public Int32 EndTime { get; set; }
        /// <summary>
        /// BullishHammer, BullishHarami and BullishPiercingLine leave both prices at 0.
        /// </summary>
        public Single StartPrice { get; set; }
        public Single EndPrice { get; set; }
        #endregion
    }

}
