/*
 * Holds the trade calls shown as popups and the one currently selected, and lets any instance ask
 * for user settings to be opened. The collection starts empty. Its setter only assigns the field,
 * while CurrentItem updates go through Notifier's NotifyPropertyChanged. This class declares its
 * own static event, separate from any other class's event of the same name.
 */
using System;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// This methods which is mange the collection of TradeHunterPopup.
    /// </summary>
    public class TradeHunterPopupDistributer : Notifier
    {
        #region Declaration

        private ObservableCollection<THCallDetails> _TradeHunterPopup;
        private THCallDetails _currentItem;
        #endregion

        public TradeHunterPopupDistributer()
        {
            TradeHunterPopup = new ObservableCollection<THCallDetails>();
        }

        #region Events

        /// <summary>
        /// Shared by all instances because it is static, so one subscription hears requests from
        /// every distributer of this type.
        /// </summary>
        public static event OnOpenUserSettingsArgs OnOpenUserSettings;

        #endregion

        #region Accessor Methods

        /// <summary>
        /// This is to add the popup calls from coreresponse.
        /// </summary>
        public ObservableCollection<THCallDetails> TradeHunterPopup
        {
            get { return _TradeHunterPopup; }
            set
            {
                _TradeHunterPopup = value;
            }
        }

        /// <summary>
        /// This is to add the popup calls from coreresponse.
        /// </summary>
        public THCallDetails CurrentItem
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
                // The null check lets OpenUserSettings run harmlessly when nothing is subscribed.
                if (OnOpenUserSettings != null)
                    OnOpenUserSettings();
            }
            catch (Exception excOUS)
            {
                // A failing handler is logged rather than rethrown, so any handlers after it in
                // the invocation list do not run.
                GeneralEvents.Reference.RaiseExceptionLog("OpenUserSettings ::Error : ", excOUS);
            }
        }

        /// <summary>
        /// Handlers get no arguments and no reference to the calling instance.
        /// </summary>
        public delegate void OnOpenUserSettingsArgs();
        #endregion
    }
}
