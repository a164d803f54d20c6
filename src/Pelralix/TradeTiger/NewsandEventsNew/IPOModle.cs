/*
 * Base for the listing models below, supplying the change event and a public notifier that the
 * derived setters call with their property names.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    [Serializable]
    public partial class IPOModle : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// These back the derived _DateOpen and _DateClose properties; writing them directly raises
        /// no notification.
        /// </summary>
        public DateTime _open;
        public DateTime _close;

        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
