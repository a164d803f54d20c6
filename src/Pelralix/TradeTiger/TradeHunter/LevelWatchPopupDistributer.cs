/*
 * Holds the zone items shown as level-watch popups and the one currently selected, and lets any
 * instance ask for user settings to be opened through a static event. The constructor starts the
 * collection empty. Replacing the collection through its setter only assigns the field, while
 * CurrentItem changes go through the Notifier base's NotifyPropertyChanged. OpenUserSettings logs
 * any exception a handler throws instead of passing it to the caller.
 */
using System;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// This methods which is mange the collection of LevelWatchPopup.
    /// </summary>
    public class LevelWatchPopupDistributer : Notifier
    {
        #region Declaration

        private ObservableCollection<ZoneDataItem> _LevelWatchPopup;
        private ZoneDataItem _currentItem;
        #endregion

        public LevelWatchPopupDistributer()
        {
            LevelWatchPopup = new ObservableCollection<ZoneDataItem>();
        }

        #region Events

        /// <summary>
        /// Static, so one set of subscribers is shared by every instance, and handlers stay
        /// attached until they are removed.
        /// </summary>
        public static event OnOpenUserSettingsArgs OnOpenUserSettings;

        #endregion

        #region Accessor Methods

        /// <summary>
        /// This is to add the popup calls from LevelWatchresponse.
        /// </summary>
        public ObservableCollection<ZoneDataItem> LevelWatchPopup
        {
            get { return _LevelWatchPopup; }
            set
            {
                _LevelWatchPopup = value;
            }
        }

        /// <summary>
        /// This is to add the popup calls from coreresponse.
        /// </summary>
        public ZoneDataItem CurrentItem
        {
            get { return _currentItem; }
            set
            {
                NotifyPropertyChanged("CurrentItem", ref _currentItem, value);
            }
        }

        #endregion

        #region Methods

        public void OpenUserSettings()
        {
            try
            {
                // With no handler attached the call is skipped, so OpenUserSettings then does
                // nothing.
                if (OnOpenUserSettings != null)
                    OnOpenUserSettings();
            }
            catch (Exception excOUS)
            {
                // The exception is logged through GeneralEvents and swallowed, so the caller
                // carries on.
                GeneralEvents.Reference.RaiseExceptionLog("OpenUserSettings ::Error : ", excOUS);
            }
        }

        /// <summary>
        /// Takes no arguments, so a handler cannot tell which instance raised the request.
        /// </summary>
        public delegate void OnOpenUserSettingsArgs();
        #endregion
    }
}
