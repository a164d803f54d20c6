using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.CMSRepository.Objects
{
    [Serializable]
    public class LookUp
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public int DisplayOrder { get; set; }
        public string SoldOutIndicator { get; set; }
    }

    [Serializable]
    public class ActionPoint
    {
        public int ActionPointId { get; set; }
        public string ModifiedDate { get; set; }
    }

    [Serializable]
    public class ActionPointDetail
    {
        public int ActionPointId { get; set; }
        public string ModifiedDate { get; set; }
        public int MasterActionId { get; set; }
    }

    /// <summary>
    /// A span of the day in which messages that exclude volatile timings are not shown.
    /// </summary>
    public class VolatileTiming
    {
        public TimeSpan MCXMasterOpenTime { get; set; }
        public TimeSpan MCXMasterCloseTime { get; set; }
    }

    /// <summary>
    /// How often and when a message was last shown.
    /// </summary>
    public class DisplayedActivity
    {
        public long VersionId { get; set; }
        public int DisplayCount { get; set; }
        public DateTime DisplayTime { get; set; }
        public bool DisplayExhausted { get; set; }
    }

    /// <summary>
    /// One central message, read from its 24 fields in the order of Constants.eCenMsg: shown from
    /// StartDate to EndDate between StartTime and EndTime, at most MaxFrequency times, Interval
    /// seconds apart when a Frequency is set, and not in volatile timings when
    /// IsExcludeVolatileTimings is set.
    /// </summary>
    public class CenMsgActivity
    {
        public CenMsgActivity(string[] data)
        {
            ActionPointId = Convert.ToInt32(data[(int)Constants.eCenMsg.CmsgId]);
            ExpiresOn = Convert.ToDateTime(data[(int)Constants.eCenMsg.StartDate]);
            ReachedOn = Convert.ToDateTime(data[(int)Constants.eCenMsg.EndDate]);
            DisplayInterval = Convert.ToInt32(data[(int)Constants.eCenMsg.Interval]);
            BoughtOpportunity = Convert.ToInt32(data[(int)Constants.eCenMsg.Frequency]);
            TotalOpportunity = Convert.ToInt32(data[(int)Constants.eCenMsg.MaxFrequency]);
            ExpiresAt = TimeSpan.Parse(data[(int)Constants.eCenMsg.StartTime]);
            ReachedAt = TimeSpan.Parse(data[(int)Constants.eCenMsg.EndTime]);
            string excludeVolatile = data[(int)Constants.eCenMsg.IsExcludeVolatileTimings].Trim();
            SoldOutIndicator = excludeVolatile == "1" || string.Equals(excludeVolatile, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            CreatedDate = Convert.ToDateTime(data[(int)Constants.eCenMsg.CreatedDateTime]);
            ModifiedDate = Convert.ToDateTime(data[(int)Constants.eCenMsg.UpdatedDateTime]);
        }

        public int ActionPointId { get; private set; }
        public DateTime ExpiresOn { get; private set; }
        public DateTime ReachedOn { get; private set; }
        public int DisplayInterval { get; private set; }
        public int BoughtOpportunity { get; private set; }
        public int TotalOpportunity { get; private set; }
        public TimeSpan ExpiresAt { get; private set; }
        public TimeSpan ReachedAt { get; private set; }
        public bool SoldOutIndicator { get; private set; }
        public DateTime CreatedDate { get; private set; }
        public DateTime ModifiedDate { get; private set; }
    }
}
