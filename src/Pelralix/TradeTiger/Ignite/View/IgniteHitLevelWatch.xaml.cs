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
                // anything is stored.
                if (this.cIgniteHitsAlert.IsEmailSelected == false
                         && this.cIgniteHitsAlert.IsSMS == false)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MStatus.NoActionSelectedErrorMsg);
                    return;
                }

                if (this.cIgniteHitsAlert.IsHighSelected == false && this.cIgniteHitsAlert.IsLowSelected == false
                         && this.cIgniteHitsAlert.IsOpenSelected == false && this.cIgniteHitsAlert.IsCloseSelected == false)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MStatus.NoConditionSelectedErrorMsg);
                    return;
                }

                // When the alert equals the one stored before (CurHLAlert) the dialog closes without
                // storing it or raising the save event.
                if (this.cIgniteHitsAlert.Equals(this.IgHitListVM.CurHLAlert))
                {
                    OnWindowClosing();
                    return;
                }


                // The alert is attached to the hit list view model before storing so handlers of
                // the save event see it.
                this.IgHitListVM.IsAlertWindowOpen = true;
                this.IgHitListVM.HLAlert = this.cIgniteHitsAlert;

                IgniteBusinessObjects.IgcBusinessObjects.AddIgniteHLAlert(this.IgHitListVM.HLAlert);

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
                // Cancel removes the stored alert of this hit list row (by its id), not only the one
                // edited here.
                IgniteBusinessObjects.IgcBusinessObjects.RemoveIgniteHLAlert(this.IgHitListVM.HitListID);

                if (this.OnIgniteHLDeleteAlert != null)
                {
                    this.OnIgniteHLDeleteAlert(this.cIgniteHitsAlert);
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
            // Setting the view model reloads the alert for its hit list row, so it must be set
            // after the instance exists and has its id.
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
                // An existing alert for the row is edited in place; a clone is kept in
                // CurHLAlert as the earlier state.
                this.cIgniteHitsAlert = IgniteBusinessObjects.IgcBusinessObjects.IgniteHLAlertsbyCallID(this.IgHitListVM.HitListID);
                if (this.cIgniteHitsAlert == null)
                {
                    // A new alert is filled from the hit list view model and the current user, and
                    // CurHLAlert is cleared to mark that none existed.
                    this.cIgniteHitsAlert = new CIgniteHLAlert();
                    this.cIgniteHitsAlert.IgcHitListID = this.IgHitListVM.HitListID;
                    this.cIgniteHitsAlert.IsIchartCmdReceived = this.IgHitListVM.IsIchartCmdReceived;
                    this.cIgniteHitsAlert.IsSubscribed = this.IgHitListVM.IsSubscribed;
                    this.cIgniteHitsAlert.LoginId = Constants.LoginID;
                    this.IgHitListVM.CurHLAlert = null;
                }
                else
                {
                    this.IgHitListVM.CurHLAlert = this.cIgniteHitsAlert.Clone() as CIgniteHLAlert;
                }


                this.cIgniteHitsAlert.ShowAlert = true;
                // The condition group is disabled on every load, whether the alert is new or
                // existing.
                this.cIgniteHitsAlert.IsConditionEnabled = false;
                this.DataContext = this.cIgniteHitsAlert;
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
