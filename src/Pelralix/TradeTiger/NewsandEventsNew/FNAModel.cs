/*
 * Holds one news item for data binding. Each property with a backing field raises PropertyChanged
 * under its own name when set, while the auto-properties NewsID, NewsDate, NewsFNAVersion,
 * Exchange and ScripCode change without notice. The constructor stamps Time and NewsDate with the
 * current local time and passes a default text through the Description setter, which keeps only
 * the first line and caps its length. The event is left out of serialization, so a deserialized
 * copy starts with no subscribers.
 */
using System;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    [Serializable]
    public partial class FNAModel : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is attached;
        /// the name must match the property exactly for bindings to refresh.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public FNAModel()
        {
            Time = DateTime.Now;
            NewsDate = DateTime.Now;
            // Assigning through the property rather than the field applies the same first-line cut
            // and length cap to the default text.
            Description = CConstants.Description;
        }

        private string symbol;
        private string headlines;
        private string count;
        private string excode;
        private string desc;

        public string NewsID { get; set; }
        public DateTime NewsDate { get; set; }

        private DateTime time;
        public DateTime Time { get { return time; } set { time = value; NotifyPropertyChanged("Time"); } }
        private string _time;
        public string _Time { get { return _time; } set { _time = value; NotifyPropertyChanged("_Time"); } }
        public string Symbol { get { return symbol; } set { symbol = value; NotifyPropertyChanged("Symbol"); } }
        private float cmp;
        public float CMP { get { return cmp; } set { cmp = value; NotifyPropertyChanged("CMP"); } }
        private float perchange;
        public float PerChange { get { return perchange; } set { perchange = value; NotifyPropertyChanged("PerChange"); } }
        public string HeadLines { get { return headlines; } set { headlines = value; NotifyPropertyChanged("HeadLines"); } }
        public string Count { get { return count; } set { count = value; NotifyPropertyChanged("Count"); } }
        public string Excode { get { return excode; } set { excode = value; NotifyPropertyChanged("Excode"); } }

        private string fnasource;
        public string Fnasource { get { return fnasource; } set { fnasource = value; NotifyPropertyChanged("Fnasource"); } }

        private float prevcurrent;
        public float PrevCurrent { get { return prevcurrent; } set { prevcurrent = value; NotifyPropertyChanged("PrevCurrent"); } }
        public string NewsFNAVersion { get; set; }

        public string Exchange { get; set; }
        public string ScripCode { get; set; }

        public string Description
        {
            get
            {
                return desc;
            }
            // The value must be non-null, since IndexOf is called on it directly. Cutting at the
            // first carriage return and then at the first line feed keeps the text before
            // whichever break comes first: "ab\ncd\ref" becomes "ab\ncd" and then "ab".
            set
            {
                string des = value;
                if (des.IndexOf("\r") != -1)
                {
                    des = des.Substring(0, des.IndexOf("\r"));
                }
                if (des.IndexOf("\n") != -1)
                {
                    des = des.Substring(0, des.IndexOf("\n"));
                }
                // The test is >=, so text exactly at the limit also gets the ellipsis: with a
                // limit of 5, "Hello" becomes "Hello..." while "Hi" is kept as it is.
                if (des.Length >= CConstants.DescribeMaxLength)
                {
                    desc = des.Substring(0, CConstants.DescribeMaxLength) + "...";
                }
                else
                {
                    desc = des;
                }

                NotifyPropertyChanged("Description");
            }
        }
    }
}
