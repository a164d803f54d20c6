/*
 * Describes one report entry by name, position and visibility, and raises PropertyChanged from
 * each setter so bound views refresh. The event's backing field is kept out of serialization, so
 * instances can be serialized while handlers are attached.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class DynamicReport : INotifyPropertyChanged
    {
        string rptName;
        int visibleIndex;
        bool isVisible;


        public string RptName
        {
            get
            {
                return rptName;
            }
            set
            {
                // The setter assigns and then notifies, so a notification goes out even when the
                // new value equals the old one; the same holds for VisibleIndex and IsVisible.
                rptName = value;
                NotifyPropertyChanged("RptName");
            }
        }

        public int VisibleIndex
        {
            get
            {
                return visibleIndex;
            }
            set
            {
                visibleIndex = value;
                NotifyPropertyChanged("VisibleIndex");
            }
        }

        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = value;
                NotifyPropertyChanged("IsVisible");
            }
        }


        //Disable serialization for PropertyChanged - To avoid serialization exception for this event.
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given property name as a plain string, so that name must
        /// match the property exactly; when no handler is attached the call does nothing.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
