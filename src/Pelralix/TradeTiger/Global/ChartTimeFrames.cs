using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Used In TT- Chart Component, Holds The Shortcut List, Default Time Frames
    /// </summary>
    [Serializable]
    public class ChartTimeFrames   : INotifyPropertyChanged
    {
        /// <summary>
        /// A new instance has the default DataType value, null strings, and zero dates and day
        /// count until the setters fill it.
        /// </summary>
        public ChartTimeFrames() { }
        Constants.GraphDataType dataType;
        string interval;
        string timeFrameCaption;
        long startDate;
        long endDate;
        int noofDays;
      
        /// <summary>
        /// Every setter raises PropertyChanged, even when the value has not changed.
        /// </summary>
        public Constants.GraphDataType DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;
                NotifyPropertyChanged("DataType");
            }
        }
        public string Interval
        {
            get { return interval; }
            set {
                interval = value;
                NotifyPropertyChanged("Interval");
            }
        }
        public string TimeFrameCaption
        {
            get { return timeFrameCaption; }
            set {
                timeFrameCaption = value;
                NotifyPropertyChanged("TimeFrameCaption");
            }
        }
        public long StartDate
        {
            get { return startDate; }
            set {
                startDate = value;
                NotifyPropertyChanged("StartDate");
            }
        }
        public long EndDate
        {
            get { return endDate; }
            set {
                endDate = value;
                NotifyPropertyChanged("EndDate");
            }
        }
        public int NoofDays
        {
            get { return noofDays; }
            set {
                noofDays = value;
                NotifyPropertyChanged("NoofDays");
            }
        }

        /// <summary>
        /// TradeHunter's time frames: the number of units (15 of "ABC-15") and the unit text of
        /// the trade type.
        /// </summary>
        public int TimeFrameValue { get; set; }
        public string TimeFrameData { get; set; }

        /// <summary>
        /// Subscribers are usually UI handlers, so the event is left out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
