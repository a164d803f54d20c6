/*
 * Holds the calls shown in an alert pop-up and the call currently selected. Reset swaps in an
 * empty collection and clears the selection before new calls arrive. Only CurrentItem raises a
 * change notification through the Notifier base.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.XltOption
{
    public class XltPopupDistributer : Notifier
    {
        ObservableCollection<XltOptCall> _XltOptPopup;
        XltOptCall _CurrentItem;
        public XltPopupDistributer()
        {
            // Creating the collection here means XltOptPopup is not null right after construction.
            XltOptPopup = new ObservableCollection<XltOptCall>();
        }

        public void SetPopUpConfig()
        {
            try
            {
                // Duration and opacity are read from IgniteSettings into local variables.
                int Duration = IgniteSettings.Reference.IgAlertDuration;
                string Opacity = IgniteSettings.Reference.IgAlertOpacity.ToString();
            }
            catch (Exception ex)
            {
                // Errors while reading the settings go to the shared exception handler and are not
                // thrown.
                GeneralEvents.Reference.ExceptionHandler("SetPopUpConfig", ex);
            }
        }

        public ObservableCollection<XltOptCall> XltOptPopup
        {
            get { return _XltOptPopup; }
            // Assigning this property raises no change notification, so bindings are not told when
            // Reset replaces the collection.
            set { _XltOptPopup = value; }
        }

        /// <summary>
        /// Empties the pop-up's calls and selection before it is filled anew.
        /// </summary>
        public void Reset()
        {
            XltOptPopup = new ObservableCollection<XltOptCall>();
            // The field is cleared directly, bypassing the notifying setter of CurrentItem.
            _CurrentItem = null;
        }

        public XltOptCall CurrentItem
        {
            get
            { return _CurrentItem; }
            set
            {
                // The backing field is passed by reference to the base class together with the
                // property name and the new value.
                NotifyPropertyChanged("CurrentItem", ref _CurrentItem, value);
            }
        }
    }
}
