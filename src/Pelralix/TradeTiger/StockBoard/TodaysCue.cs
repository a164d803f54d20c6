using System;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// One daily cue. CueTypeId is a byte, matching StockViewTodaysCueMaster, so ids above 255
    /// cannot be stored.
    /// </summary>
    [Serializable]
    public class TodaysCue
    {
        public TodaysCue()
        {
        }
        /// <summary>
        /// API Declaration: public var TodaysCueId:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public long TodaysCueId
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var CueTypeId:uint = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public byte CueTypeId
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var CueNote:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public string CueNote
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var InitDateTime:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public DateTime InitDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var TodaysCueVersion:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public long TodaysCueVersion
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var IsActive:Boolean = true;
        /// Set:Yes- Get:Yes
        /// </summary>
        public bool IsActive
        {
            // Defaults to false here, though the declaration above shows true.
            get;
            set;
        }
    }
}
