using System.Linq;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Types of a TradeHunter level zone (THZoneDetails.ZoneType and ZoneTypeCode).
    /// </summary>
    public enum eTHZoneType
    {
        IndicativePriceZone = 1
    }

    /// <summary>
    /// The time codes of TradeHunter's zones read against the time frames of its trade master
    /// (TradeHunterBusinessObjects.GetAllTimeFrame: the value and the time frame text of each).
    /// </summary>
    public sealed class TimeCodeMaster
    {
        private static readonly TimeCodeMaster instance = new TimeCodeMaster();

        private TimeCodeMaster()
        {
        }

        /// <summary>The one master.</summary>
        public static TimeCodeMaster Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The time frame text of the master's time frame of that value; the code itself as text where the master holds none.
        /// </summary>
        public string GetTimeCodeName(int timeCode)
        {
            var timeFrame = TradeHunterBusinessObjects.Reference.GetAllTimeFrame().FirstOrDefault(frame => frame.TimeFrameValue == timeCode);
            return timeFrame != null ? timeFrame.TimeFrameData : timeCode.ToString();
        }

        /// <summary>
        /// The time frame text of the master's next larger time frame value; null where there is none.
        /// </summary>
        public string GetNextTimeFrame(int timeCode)
        {
            var next = TradeHunterBusinessObjects.Reference.GetAllTimeFrame().Where(frame => frame.TimeFrameValue > timeCode).OrderBy(frame => frame.TimeFrameValue).FirstOrDefault();
            return next != null ? next.TimeFrameData : null;
        }
    }
}
