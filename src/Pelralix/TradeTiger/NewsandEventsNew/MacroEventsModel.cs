/*
 * Holds one event entry with a version, a timestamp, a name and a type. Each setter raises
 * PropertyChanged with the property's name, so bound views refresh on every assignment.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    [Serializable]
    public partial class MacroEventsModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Leaves every field at its default: the strings are null and the timestamp is
        /// DateTime.MinValue.
        /// </summary>
        public MacroEventsModel()
        {
        }

        /// <summary>
        /// Handlers are left out of serialization, so a deserialized instance starts with no
        /// subscribers and bindings must attach again.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private string meversion;
        private DateTime dt;
        private string eventName;
        private string eventType;

        public string MeVersion
        {
            get { return meversion; }
            set { meversion = value; NotifyPropertyChanged("MeVersion"); }
        }
        public DateTime DateTime
        {
            get { return dt; }
            set { dt = value; NotifyPropertyChanged("DateTime"); }
        }
        public string EventName
        {
            get { return eventName; }
            set { eventName = value; NotifyPropertyChanged("EventName"); }
        }
        public string EventType
        {
            get { return eventType; }
            set { eventType = value; NotifyPropertyChanged("EventType"); }
        }
    }

}
