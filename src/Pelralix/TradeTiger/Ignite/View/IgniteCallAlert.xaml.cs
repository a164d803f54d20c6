/*
 * Lets the user set, change or remove the alert attached to one watched call. Assigning
 * IgniteCallWatchVM loads any stored alert for that call, disables the checkboxes that the call's
 * strike price and scrip type rule out, keeps a clone of the loaded alert and binds the alert as
 * DataContext. Save validates the bound alert, stores it and raises OnIgniteCallSaveAlert, while
 * Cancel removes the stored alert and raises OnIgniteCallDeleteAlert. Both then raise
 * OnIgniteAlertClose and leave closing the control to its subscribers.
 */
namespace Pelralix.TradeTiger.Ignite.View
{
    using Global;
    using Model;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Ignite.ViewModel;
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for IgniteCallAlert.xaml
    /// </summary>
    public partial class IgniteCallAlert : UserControl
    {
        /// <summary>
        /// Watched call being edited; it must be set before Save or Cancel is clicked, and its
        /// IgniteCallID keys every store lookup, store write and store removal here.
        /// </summary>
        private IgniteCallWatchVM _IgniteCallWatchVM;
        private IgniteAlertCloseAgrs _IgniteAlertCloseEvent;
        private IgniteCallSaveAlertAgrs _IgniteCallSaveAlertEvent;
        private IgniteCallDeleteAlertAgrs _IgniteCallDeleteAlertAgrs;
        /// <summary>
        /// Alert object bound as DataContext and edited in place by the checkboxes, then saved as
        /// the call's alert.
        /// </summary>
        private CIgniteCallAlert _CIgniteCallAlert;
        public IgniteCallAlert()
        {
            this.InitializeComponent();
            // Only enables the checkboxes; nothing is loaded or bound until IgniteCallWatchVM is
            // assigned.
            Initialise(true);           
        }

        public IgniteCallWatchVM IgniteCallWatchVM
        {
            get { return _IgniteCallWatchVM; }
            // Each assignment reloads from the store, overwriting cIgniteCallAlert,
            // OriginalCallAlert and the checkbox enablement.
            set
            {
                _IgniteCallWatchVM = value;
                Initialise();
            }
        }

        public event IgniteAlertCloseAgrs OnIgniteAlertClose
        {
            add
            {
                // Lock-free add: read the delegate, build the combined list, and publish it only
                // if the field still holds what was read; otherwise retry with the newer value.
                IgniteAlertCloseAgrs snapshot;
                IgniteAlertCloseAgrs current = _IgniteAlertCloseEvent;
                do
                {
                    snapshot = current;
                    IgniteAlertCloseAgrs updated = (IgniteAlertCloseAgrs)Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange(ref _IgniteAlertCloseEvent, updated, snapshot);
                } while (current != snapshot);
            }
            remove
            {
                // Same compare-and-retry loop as add, using Delegate.Remove so a concurrent
                // subscriber change is never lost.
                IgniteAlertCloseAgrs snapshot;
                IgniteAlertCloseAgrs current = _IgniteAlertCloseEvent;
                do
                {
                    snapshot = current;
                    IgniteAlertCloseAgrs updated = (IgniteAlertCloseAgrs)Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange(ref _IgniteAlertCloseEvent, updated, snapshot);
                } while (current != snapshot);
            }
        }

        public event IgniteCallSaveAlertAgrs OnIgniteCallSaveAlert
        {
            add
            {
                IgniteCallSaveAlertAgrs snapshot;
                IgniteCallSaveAlertAgrs current = _IgniteCallSaveAlertEvent;
                do
                {
                    snapshot = current;
                    IgniteCallSaveAlertAgrs updated = (IgniteCallSaveAlertAgrs)Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange(ref _IgniteCallSaveAlertEvent, updated, snapshot);
                } while (current != snapshot);
            }
            remove
            {
                IgniteCallSaveAlertAgrs snapshot;
                IgniteCallSaveAlertAgrs current = _IgniteCallSaveAlertEvent;
                do
                {
                    snapshot = current;
                    IgniteCallSaveAlertAgrs updated = (IgniteCallSaveAlertAgrs)Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange(ref _IgniteCallSaveAlertEvent, updated, snapshot);
                } while (current != snapshot);
            }
        }

        public event IgniteCallDeleteAlertAgrs OnIgniteCallDeleteAlert
        {
            add
            {
                IgniteCallDeleteAlertAgrs snapshot;
                IgniteCallDeleteAlertAgrs current = _IgniteCallDeleteAlertAgrs;
                do
                {
                    snapshot = current;
                    IgniteCallDeleteAlertAgrs updated = (IgniteCallDeleteAlertAgrs)Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange(ref _IgniteCallDeleteAlertAgrs, updated, snapshot);
                } while (current != snapshot);
            }
            remove
            {
                IgniteCallDeleteAlertAgrs snapshot;
                IgniteCallDeleteAlertAgrs current = _IgniteCallDeleteAlertAgrs;
                do
                {
                    snapshot = current;
                    IgniteCallDeleteAlertAgrs updated = (IgniteCallDeleteAlertAgrs)Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange(ref _IgniteCallDeleteAlertAgrs, updated, snapshot);
                } while (current != snapshot);
            }
        }

        /// <summary>
        /// Replacing this from outside does not rebind DataContext or refresh OriginalCallAlert;
        /// only Initialise() does both.
        /// </summary>
        public CIgniteCallAlert cIgniteCallAlert
        {
            get { return _CIgniteCallAlert; }
            set { _CIgniteCallAlert = value; }
        }

        /// <summary>
        /// Sets enablement of five checkboxes together; chkIsAboveOptTwo is never touched here and
        /// keeps its XAML state.
        /// </summary>
        void Initialise(bool value)
        {
            chkIsAbove.IsEnabled = value;
            chkIsBelow.IsEnabled = value;
            chkIsFreezed.IsEnabled = value;
            chkIsPopup.IsEnabled = value;
            chkIsEmail.IsEnabled = value;
        }

        /// <summary>
        /// Precondition: _IgniteCallWatchVM is non-null and its call exists in the store. Any
        /// failure is logged, and the control keeps whatever state was reached before it.
        /// </summary>
        void Initialise()
        {
            try
            {
                // Re-enable everything first so that rules from a previously assigned call do not
                // carry over.
                Initialise(true);
                // A null result is treated below as the call having no saved alert yet.
                cIgniteCallAlert = IgniteBusinessObjects.IgcBusinessObjects.IgniteCallAlertsbyCallID(_IgniteCallWatchVM.IgniteCallID);

                IgniteCall call = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallById(_IgniteCallWatchVM.IgniteCallID);
                // A strike price of zero or less disables only the freeze option; the scrip type
                // checks below can only disable more.
                if (call.StrikePrice <= 0)
                {
                    chkIsFreezed.IsEnabled = false;
                }
                // Thresholds run from highest down, so each type gets one branch. Example:
                // ScripType 4 disables Above and Below, 3 disables only Above, 5 or more disables
                // all but Email, and anything below 3 disables nothing.
                if (Convert.ToInt32(call.ScripType) >= 5)
                {
                    chkIsFreezed.IsEnabled = false;
                    chkIsBelow.IsEnabled = false;
                    chkIsPopup.IsEnabled = false;
                    chkIsAbove.IsEnabled = false;
                }
                else if (Convert.ToInt32(call.ScripType) >= 4)
                {
                    chkIsAbove.IsEnabled = false;
                    chkIsBelow.IsEnabled = false;
                }
                else if (Convert.ToInt32(call.ScripType) >= 3)
                {
                    chkIsAbove.IsEnabled = false;
                }

                if (cIgniteCallAlert == null)
                {
                    // With no stored alert, a fresh one is filled from the watched call, and
                    // OriginalCallAlert is cleared, so Save compares against null.
                    cIgniteCallAlert = new CIgniteCallAlert();
                    cIgniteCallAlert.IgcCallID = _IgniteCallWatchVM.IgniteCallID;
                    cIgniteCallAlert.ScripCode = _IgniteCallWatchVM.ScripCode;
                    cIgniteCallAlert.UpdateDateTime = _IgniteCallWatchVM.InitDateTime;
                    cIgniteCallAlert.LoginId = GeneralEvents.ClientCode;
                    _IgniteCallWatchVM.OriginalCallAlert = null;
                }
                else
                {
                    // The clone is the baseline Save compares the edited object against to decide
                    // whether anything changed.
                    _IgniteCallWatchVM.OriginalCallAlert = cIgniteCallAlert.Clone() as CIgniteCallAlert;
                }
                // Both flags are reset on every load, whether the alert is new or came from the
                // store.
                cIgniteCallAlert.IsCallAlerted = true;
                cIgniteCallAlert.IsCallEdting = false;
                this.DataContext = cIgniteCallAlert;
            }
            catch (Exception e)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, "IgniteCallAlert Initialise ", e);
            }
        }

        /// <summary>
        /// Runs in order: amount check, alert type check, unchanged check, then store and notify.
        /// Each failed check returns early without closing.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message appears only when both the Above and Below amounts are invalid;
                // either one being valid passes.
                if (!cIgniteCallAlert.IsAboveAmountValid)
                {
                    if (!cIgniteCallAlert.IsBelowAmountValid)
                    {
                        CustomMessageBox.MessageBoxResult messResult = CustomMessageBox.Show("Kindly add Above Amount");
                        return;
                    }
                }
                // Rejects the alert only when all six active flags are false; any single one
                // passes.
                if (!cIgniteCallAlert.IsAboveActive)
                {
                    if (!cIgniteCallAlert.IsBelowActive)
                    {
                        if (!cIgniteCallAlert.IsFreezeActive)
                        {
                            if (!cIgniteCallAlert.IsAboveOptTwoActive)
                            {
                                if (!cIgniteCallAlert.IsEmailActive)
                                {
                                    if (!cIgniteCallAlert.IsPopupActive)
                                    {
                                        CustomMessageBox.MessageBoxResult messResult = CustomMessageBox.Show("Atleast one alert type must be selected");
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                // When the edited alert equals the baseline from Initialise, the control just
                // closes, with no store write and no save event.
                if (cIgniteCallAlert.Equals(_IgniteCallWatchVM.OriginalCallAlert))
                {
                    Close();
                    return;
                }


                // The call is marked attached and the edited alert becomes its CallAlert
                // before subscribers are told.
                _IgniteCallWatchVM.IsAlert = true;
                _IgniteCallWatchVM.CallAlert = cIgniteCallAlert;
                // The store receives the same object that is assigned to CallAlert and that is
                // later passed to subscribers.
                IgniteBusinessObjects.IgcBusinessObjects.AddIgniteCallAlert(_IgniteCallWatchVM.CallAlert);
                if (_IgniteCallSaveAlertEvent != null)
                {
                    _IgniteCallSaveAlertEvent.Invoke(_IgniteCallWatchVM.CallAlert);
                }
                Close();
            }
            catch (Exception ds)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, "IgniteCallAlert btnSave_Click ", ds);
            }
        }
        
        /// <summary>
        /// Builds an alert from the current checkbox states rather than from the bound object,
        /// stamped with the current time; if any step throws, it logs and returns null.
        /// </summary>
        private CIgniteCallAlert GetNewAlert()
        {
            try
            {
                CIgniteCallAlert alert = new CIgniteCallAlert();
                alert.IgcCallID = _IgniteCallWatchVM.IgniteCallID;
                alert.IsAboveActive = (bool)chkIsAbove.IsChecked;
                alert.IsBelowActive = (bool)chkIsBelow.IsChecked;
                alert.IsPopupActive = (bool)chkIsPopup.IsChecked;
                alert.IsFreezeActive = (bool)chkIsFreezed.IsChecked;
                alert.IsEmailActive = (bool)chkIsEmail.IsChecked;
                alert.IsAboveOptTwoActive = (bool)chkIsAboveOptTwo.IsChecked;
                alert.IsCallAlerted = true;
                alert.LoginId = GeneralEvents.ClientCode;
                alert.IsCallEdting = false;
                alert.ScripCode = _IgniteCallWatchVM.ScripCode;
                alert.UpdateDateTime = DateTime.Now;
                return alert;
            }
            catch (Exception ds)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, "IgniteCallAlert GetNewAlert ", ds);
            }
            return null;
        }

        /// <summary>
        /// Deletes regardless of what was edited: it clears IsAlert, removes the call's stored
        /// alert, notifies, then closes.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                _IgniteCallWatchVM.IsAlert = false;
                IgniteBusinessObjects.IgcBusinessObjects.RemoveIgniteCallAlert(_IgniteCallWatchVM.IgniteCallID);
                if (_IgniteCallDeleteAlertAgrs != null)
                {
                    // Delete subscribers get a freshly built alert, which is null when GetNewAlert
                    // failed.
                    _IgniteCallDeleteAlertAgrs.Invoke(GetNewAlert());
                }
                Close();
            }
            catch (Exception ds)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, "IgniteCallAlert btnCancel_Click ", ds);
            }
        }

        /// <summary>
        /// Only raises the close event; with no subscribers, nothing happens and the control stays
        /// shown.
        /// </summary>
        private void Close()
        {
            if (_IgniteAlertCloseEvent == null) return;
            _IgniteAlertCloseEvent.Invoke();
        }
    }
}
