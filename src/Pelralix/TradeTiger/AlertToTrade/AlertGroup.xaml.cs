/*
 * A WPF user control that attaches a note to each alert in a list. The user can type a new note,
 * reuse an existing alert group name, or clear the note. LisAlert must be set before Save or Enter
 * is used, since both loop over it and call SaveAlert once per alert. SaveAlert builds a
 * separator-delimited request string from the common header in GetAlertSaveRequest and hands it to
 * OnSaveGroupAlert subscribers rather than sending it. When the host passes a reply to
 * ProcessData, the chosen note is copied onto every alert in LisAlert if field 9 holds the success
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// Interaction logic for AlertGroup.xaml
    /// </summary>
    public partial class AlertGroup : UserControl
    {
        /// <summary>
        /// Receives one fully built request string per alert, so saving a list of three alerts
        /// raises this three times.
        /// </summary>
        public delegate void OnSaveGroupAlertHandler(string data);
        public event OnSaveGroupAlertHandler OnSaveGroupAlert;

        /// <summary>
        /// Raised only by the Cancel button handler; pressing Escape does not raise it.
        /// </summary>
        public delegate void OnClosingEventHandler();
        public event OnClosingEventHandler OnClosing;

        /// <summary>
        /// Backing list for LisAlert, read by the save loops and by ProcessData; if it is null
        /// those loops throw, and each handler's catch block reports the error.
        /// </summary>
        List<AlertList> _lisAlert;

        public List<AlertList> LisAlert
        {
            get { return _lisAlert; }
            set { _lisAlert = value; }
        }
        /// <summary>
        /// Both combo boxes are filled from MainWindow.Reference's alert group list, then
        /// EnableControls decides which inputs start enabled.
        /// </summary>
        public AlertGroup()
        {
            InitializeComponent();
            this.txtAlertMsg.Focusable = true;
            this.txtAlertMsg.Focus();
            EnableControls();

            this.cmbOldAlert.ItemsSource = MainWindow.Reference.GetAllAlertGroup();
            cmbDeleteAlert.ItemsSource = MainWindow.Reference.GetAllAlertGroup();
            // KeyDown bubbles in WPF, so Enter or Escape pressed inside the text box or a combo
            // box still reaches HandleEsc.
            this.KeyDown += new KeyEventHandler(HandleEsc);
            if (txtAlertMsg.IsVisible)
            {
                txtAlertMsg.Focusable = true;
            }
        }

        /// <summary>
        /// With no saved groups only the new-note path is usable, so New is forced on and
        /// reuse/delete are disabled; otherwise reuse/delete are enabled without changing which
        /// radio button is checked.
        /// </summary>
        public void EnableControls()
        {
            if (MainWindow.Reference.GetAllAlertGroup().Count == 0)
            {
                this.rdbNewAlert.IsChecked = true;
                this.txtAlertMsg.IsEnabled = true;
                this.cmbOldAlert.IsEnabled = false;
                this.cmbDeleteAlert.IsEnabled = false;
                this.rdbOldAlert.IsEnabled = false;
                this.rdbDeleteAlert.IsEnabled = false;
            }
            else
            {
                this.cmbOldAlert.IsEnabled = true;
                this.cmbDeleteAlert.IsEnabled = true;
                this.rdbOldAlert.IsEnabled = true;
                this.rdbDeleteAlert.IsEnabled = true;
            }
        }

        /// <summary>
        /// Sets the alerts as the data context and picks the heading: one alert shows "Alert : "
        /// plus its text, several show "Alerts", and an empty list leaves the heading unchanged.
        /// </summary>
        public void LoadData(List<AlertList> objAlert)
        {
            try
            {
                this.DataContext = objAlert;
                // A null list has already been assigned to DataContext at this point; the Count
                // call then throws and is reported by the catch block.
                if (objAlert.Count == 1)
                    tbAlert.Text = "Alert : " + objAlert[0].AlertText;
                else if (objAlert.Count > 1)
                    tbAlert.Text = "Alerts";
               
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise("AlertGroup : LoadData", ex);
            }
        }

        /// <summary>
        /// Calls the New handler directly with null arguments because setting IsChecked to true on
        /// an already checked button raises no Checked event, and the text must still be cleared
        /// and the combo boxes disabled.
        /// </summary>
        public void SetFocus()
        {
            try
            {
                RdbNewAlert_Checked(null, null);

                this.rdbNewAlert.IsChecked = true;
                this.txtAlertMsg.IsEnabled = true;
                this.txtAlertMsg.Focusable = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise("AlertGroup : SetFocus", ex);
            }
        }

        /// <summary>
        /// Builds the leading fields shared by every save request, each followed by the field
        /// separator; if an append throws, whatever was built so far is returned.
        /// </summary>
        private static string GetAlertSaveRequest()
        {
            StringBuilder requestData = new StringBuilder();
            try
            {
                requestData.Append(ESConstants.APPID).Append(Constants.FIELD_SEPARATOR);
                requestData.Append(Constants.SessionID).Append(Constants.FIELD_SEPARATOR);
                requestData.Append(ESConstants.NEW_MESSAGE_TYPE).Append(Constants.FIELD_SEPARATOR);
                // The sub-type field is the message type's text immediately followed by the
                // alert-settings code, with no separator between them.
                requestData.Append(ESConstants.NEW_MESSAGE_TYPE.ToString() + ESConstants.ALERT_TYPE[ESConstants.ALERT_TYPE_DATA.ALERT_SETTINGS]).Append(Constants.FIELD_SEPARATOR);
                requestData.Append(ESConstants.REQUEST_TYPE[ESConstants.REQUEST_TYPE_DATA.SAVE]).Append(Constants.FIELD_SEPARATOR);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise("AlertGroup : GetAlertSaveRequest", ex);
            }
            return requestData.ToString();
        }

        /// <summary>
        /// Escape only shows an information message and leaves the control open; Enter runs the
        /// same per-alert save loop as the Save button.
        /// </summary>
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    GeneralEvents.Reference.Information(this, ResourceConstants.ALERT_GROUPSAVE_CANCEL, false);
                }
                else if (e.Key == Key.Return)
                {
                    foreach (AlertList item in this.LisAlert)
                    {
                        SaveAlert(item);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise("AlertGroup : HandleEsc", ex);
            }
        }

        /// <summary>
        /// Expects the reply already split into fields; a reply with fewer than ten fields throws
        /// on index 9 and ends up in the warning below.
        /// </summary>
        public void ProcessData(string[] data)
        {
            try
            {
                if (data[9] == ESConstants.SUCCESS_RESPONSE_CODE)
                {
                    // The note is read from the controls' current state, not from the request that
                    // was sent, so changing the selection or text before the reply arrives changes
                    // what is stored.
                    foreach (var item in LisAlert)
                    {

                        if (rdbNewAlert.IsChecked == true)
                        {
                            item.Notes = txtAlertMsg.Text;
                        }
                        else if (rdbOldAlert.IsChecked == true)
                        {
                            // Uses the same ToString text that SaveAlert sent; with no selected
                            // item this throws and no further alerts are updated.
                            item.Notes = cmbOldAlert.SelectedItem.ToString();
                        }
                        else
                        {
                            // Both the delete option and the case where no radio button is checked
                            // store an empty note.
                            item.Notes = "";
                        }
                     
                    }
                }
               
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "AlertGroup : ProcessData " + Constants.NEWLINE + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (AlertList item in this.LisAlert)
                {
                    SaveAlert(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "AlertGroup : btnSave_Click " + Constants.NEWLINE + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Every branch produces the same layout: header, request time, the value 4, the alert's
        /// token and the note, each followed by a separator. Only the note differs: typed text, the
        /// selected group name, or empty for delete. If no radio button is checked, nothing is
        /// raised.
        /// </summary>
        private void SaveAlert(AlertList alertList)
        {
            try
            {
                StringBuilder data = new StringBuilder();
                if (rdbNewAlert.IsChecked == true)
                {
                    // Validation runs once per alert, so with three alerts and blank text the
                    // error box appears three times and no request is raised.
                    if (string.IsNullOrWhiteSpace(txtAlertMsg.Text))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceConstants.ENTER_ALERT_TITLE, ResourceConstants.ENTER_ALERT_TEXT, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,  CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        txtAlertMsg.Focus();
                        return;
                    }
                    data.Append(GetAlertSaveRequest());
                    data.Append(Constants.RequestTime).Append(Constants.FIELD_SEPARATOR);
                    data.Append(4.ToString()).Append(Constants.FIELD_SEPARATOR);
                    data.Append(alertList.Token).Append(Constants.FIELD_SEPARATOR);
                    data.Append(txtAlertMsg.Text).Append(Constants.FIELD_SEPARATOR);
                    if (OnSaveGroupAlert != null)
                    {
                        OnSaveGroupAlert(data.ToString());
                    }
                }
                else if (rdbOldAlert.IsChecked == true)
                {
                    // This branch shows a plain MessageBox instead of the custom box used for
                    // blank text, and moves no focus.
                    if (cmbOldAlert.SelectedItem == null)
                    {
                        MessageBox.Show("Pls select Alert Group");
                        return;
                    }
                    data.Append(GetAlertSaveRequest());
                    data.Append(Constants.RequestTime).Append(Constants.FIELD_SEPARATOR);
                    data.Append(4.ToString()).Append(Constants.FIELD_SEPARATOR);
                    data.Append(alertList.Token).Append(Constants.FIELD_SEPARATOR);
                    data.Append(cmbOldAlert.SelectedItem.ToString()).Append(Constants.FIELD_SEPARATOR);
                    if (OnSaveGroupAlert != null)
                    {
                        OnSaveGroupAlert(data.ToString());
                    }
                }
                else if (rdbDeleteAlert.IsChecked == true)
                {
                    data.Append(GetAlertSaveRequest());
                    data.Append(Constants.RequestTime).Append(Constants.FIELD_SEPARATOR);
                    data.Append(4.ToString()).Append(Constants.FIELD_SEPARATOR);
                    data.Append(alertList.Token).Append(Constants.FIELD_SEPARATOR);
                    // The empty note field keeps its separator, so a delete request has the same
                    // field count as the other two kinds; cmbDeleteAlert's selection is never read
                    // here.
                    data.Append("").Append(Constants.FIELD_SEPARATOR);
                    if (OnSaveGroupAlert != null)
                    {
                        OnSaveGroupAlert(data.ToString());
                    }
                }
              

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "AlertGroup : SaveAlert " + Constants.NEWLINE + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Raises OnClosing only when something has subscribed; this control does no cleanup of its
        /// own.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (OnClosing != null)
            {
                OnClosing();
            }

        }

        /// <summary>
        /// Clears the text each time New is chosen, so switching to another option and back
        /// discards anything typed.
        /// </summary>
        private void RdbNewAlert_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.txtAlertMsg.IsEnabled = true;
                this.cmbDeleteAlert.IsEnabled = false;
                this.cmbOldAlert.IsEnabled = false;
                this.txtAlertMsg.Focus();
                this.txtAlertMsg.Text = String.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "AlertGroup : RdbNewAlert_Checked " + Constants.NEWLINE + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebinds the combo box from MainWindow each time, so groups saved since the control
        /// opened appear. It stays disabled when that list is empty.
        /// </summary>
        private void RdbOldAlert_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.txtAlertMsg.IsEnabled = false;
                this.cmbOldAlert.ItemsSource = MainWindow.Reference.GetAllAlertGroup();
                if (MainWindow.Reference.GetAllAlertGroup().Count == 0)
                {
                    this.cmbOldAlert.IsEnabled = false;
                }
                else
                {
                    this.cmbOldAlert.IsEnabled = true;
                }
                this.cmbDeleteAlert.IsEnabled = false;
                this.cmbOldAlert.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "AlertGroup : RdbOldAlert_Checked " + Constants.NEWLINE + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes and enables the delete combo box the same way as the reuse option; the item
        /// picked here has no effect on the request SaveAlert builds.
        /// </summary>
        private void RdbDeleteAlert_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.txtAlertMsg.IsEnabled = false;
                this.cmbOldAlert.IsEnabled = false;
                this.cmbDeleteAlert.ItemsSource = MainWindow.Reference.GetAllAlertGroup();
                if (MainWindow.Reference.GetAllAlertGroup().Count == 0)
                {
                    this.cmbDeleteAlert.IsEnabled = false;
                }
                else
                {
                    this.cmbDeleteAlert.IsEnabled = true;
                }
                this.cmbDeleteAlert.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "AlertGroup : RdbDeleteAlert_Checked " + Constants.NEWLINE + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }
    }
}
