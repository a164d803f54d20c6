#region Imports
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite.ViewModel;
using System;
using System.Windows.Controls;
#endregion Imports

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// Interaction logic for IgniteHitLevelWatch.xaml
    /// </summary>
    public partial class IgniteHitListAlert : UserControl
    {
        #region Variables

        IgniteHitListVM objHitsHitVM;
        public event IgniteAlertHLCloseAgrs OnIgniteHLAlertClose;
        public event IgniteHLSaveAlertAgrs OnIgniteHLSaveAlert;
        public event IgniteHLDeleteAlertAgrs OnIgniteHLDeleteAlert;

        CIgniteHLAlert objIgniteHLAlert;
        #endregion Variables

        #region Constructor
        public IgniteHitListAlert()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Events

        void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // At least one notification channel and one condition must be chosen before
                // anything is queued.
                if (this.cIgniteHLAlert.IsEmailSelected == false
                         && this.cIgniteHLAlert.IsSmsSelected == false)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MStatus.NoActionSelectedErrorMsg);
                    return;
                }

                if (this.cIgniteHLAlert.IsHighSelected == false && this.cIgniteHLAlert.IsLowSelected == false
                         && this.cIgniteHLAlert.IsOpenSelected == false && this.cIgniteHLAlert.IsCloseSelected == false)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MStatus.NoConditionSelectedErrorMsg);
                    return;
                }

                // When the alert matches the hit data the dialog closes without queueing or
                // raising the save event.
                if (MIgnite.CheckForHLAlert(this.cIgniteHLAlert, this.IgHitListVM.HitData))
                {
                    OnWindowClosing();
                    return;
                }


                // The alert is attached to the hit list view model before queueing so handlers of
                // the save event see it.
                this.IgHitListVM.IsAlertWindowOpen = true;
                this.IgHitListVM.HLAlert = this.cIgniteHLAlert;

                MClient.Enqueue(MClient.MainVM, this.IgHitListVM.HLAlert);

                if (this.OnIgniteHLSaveAlert != null)
                {
                    this.OnIgniteHLSaveAlert(this.IgHitListVM.HLAlert);
                }
                OnWindowClosing();
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MStatus.AlertCreationErrorMsg, ex);
            }
            #endregion catch
        }

        void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                this.IgHitListVM.IsAlertWindowOpen = false;
                // Cancel dequeues by script code, removing any queued alert for this script, not
                // only the one edited here.
                MClient.Dequeue(MClient.MainVM, this.IgHitListVM.ScripCode);

                if (this.OnIgniteHLDeleteAlert != null)
                {
                    this.OnIgniteHLDeleteAlert(this.cIgniteHLAlert);
                }

                OnWindowClosing();

            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MStatus.AlertCancellationErrorMsg, ex);
            }
            #endregion catch
        }
        #endregion Events

        #region Properties
        public IgniteHitListVM IgHitListVM
        {
            // Setting the view model reloads the alert for its script code, so it must be set
            // after the instance exists and has a script code.
            set
            {
                this.objHitsHitVM = value;
                UpdateUIData();
            }
            get
            {
                return objHitsHitVM;
            }
        }
        public CIgniteHLAlert cIgniteHitsAlert
        {
            set
            {
                this.objIgniteHLAlert = value;
            }
            get
            {
                return objIgniteHLAlert;
            }
        }

        #endregion Properties

        #region Private methods

        void UpdateUIData()
        {
            try
            {
                // An existing alert for the script is edited in place; a clone is kept in
                // CurHLAlert as the earlier state.
                this.cIgniteHLAlert = MIgnite.GetIgHitsAlert(MClient.MainVM, this.IgHitListVM.ScripCode);
                if (this.cIgniteHLAlert == null)
                {
                    // A new alert is filled from the hit list view model and the current user, and
                    // CurHLAlert is cleared to mark that none existed.
                    this.cIgniteHLAlert = MIgnite.CreateCIgniteHLAlert();
                    this.cIgniteHLAlert.ScripCode = this.IgHitListVM.ScripCode;
                    this.cIgniteHLAlert.IsIchartCmdReceived = this.IgHitListVM.IsIchartCmdReceived;
                    this.cIgniteHLAlert.IsSubscribed = this.IgHitListVM.IsSubscribed;
                    this.cIgniteHLAlert.UserId = MClient.ID;
                    this.IgHitListVM.CurHLAlert = null;
                }
                else
                {
                    this.IgHitListVM.CurHLAlert = this.cIgniteHLAlert.Clone() as CIgniteHLAlert;
                }


                this.cIgniteHLAlert.ShowAlert = true;
                // The condition group is disabled on every load, whether the alert is new or
                // existing.
                this.cIgniteHLAlert.IsConditionEnabled = false;
                this.DataContext = this.cIgniteHLAlert;
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MStatus.HitAlertUIDataErrorMsg, ex);
            }
            #endregion catch
        }
        private void OnWindowClosing()
        {
            // With no listener the dialog is not closed.
            if (this.OnIgniteHLAlertClose == null)
                return;
            this.OnIgniteHLAlertClose("Close this alert dialog box.");
        }

        #endregion Private methods
    }
}
