using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using System.Web.Script.Serialization;

namespace Pelralix.TradeTiger.Global
{
    public partial class ClientList : Window
    {
        /// <summary>
        /// IsPortFolio picks portfolio over transaction report; name is null for the plain report
        /// and "PB" for the PB button.
        /// </summary>
        public delegate void OnTransactionRepHandler(string userId, bool IsPortFolio, string name = null);
        public event OnTransactionRepHandler OnTransactionRep;
        public Action<string> OnEMFDashBoard;
        private List<string> Logins = null;
        /// <summary>
        /// Static, so the last chosen customer is shared across every ClientList instance; Cancel
        /// and closing the window reset it to null.
        /// </summary>
        public static string selectedCustomerId = null;

        public ClientList()
        {
            InitializeComponent();
        }

        public void UpdateClient(List<AdminUserInfo> clientList)
        {
            try
            {

                // Callers may pass the list from a background thread; the call re-posts itself to
                // the UI dispatcher before touching the combo box.
                if (cmbPBCustID.Dispatcher.CheckAccess() == false)
                {
                    cmbPBCustID.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate () { UpdateClient(clientList); }));
                    return;
                }

                // A null clientList throws here and is only logged, leaving the previous items in
                // place.
                Logins = clientList.Select(x => x.LoginID).ToList();
                // Clearing ItemsSource first makes the combo box rebind even when the list object
                // looks unchanged.
                cmbPBCustID.ItemsSource = null;
                cmbPBCustID.ItemsSource = Logins;
                // Index 0 on an empty list leaves nothing selected.
                cmbPBCustID.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteToLogFile(GeneralEvents.Reference, this, "UpdateClient Failed : " + ex.StackTrace + " : " + ex.Message);
            }
        }

        private void cmbPBCustID_LostFocus(object sender, RoutedEventArgs e)
        {
            // Resets the typed-key buffer so type-to-search starts over after focus leaves or the
            // mouse is used.
            cmbPBCustID.PressedKey = string.Empty;
        }

        private void cmbPBCustID_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cmbPBCustID.PressedKey = string.Empty;
        }

        private void cmbPBCustID_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBoxHandler.KeyHandler(cmbPBCustID, e, false);

            if (GlobalMethods.IsNumeric(e))
            {
                // The WPF key name is parsed as a Windows Forms Keys value, which relies on the
                // two enums sharing names for the digit keys.
                var key = (System.Windows.Forms.Keys)System.Enum.Parse(typeof(System.Windows.Forms.Keys), e.Key.ToString());
                var IsBroadcast = GlobalMethods.IsBroadCastEnabled(GeneralEvents.Reference, this, key);
            }
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Entries are expected as "x-id"; text with no '-' throws IndexOutOfRange, which
                // is logged, and no event is raised.
                if (!string.IsNullOrWhiteSpace(cmbPBCustID.Text))
                    selectedCustomerId = cmbPBCustID.Text.Split('-')[1];

                var btn = sender as Button;
                if (btn != null)
                {
                    // Both OK and PB use this handler, told apart by the button's x:Name.
                    switch (btn.Name)
                    {
                        case "btnOk":
                            // An empty combo box leaves selectedCustomerId at its old value, which
                            // may be null; with no subscriber this throws and is logged.
                            OnTransactionRep(selectedCustomerId, false, null);
                            break;

                        case "PB":
                            OnTransactionRep(selectedCustomerId, false, "PB");
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteToLogFile(GeneralEvents.Reference, this, "btnOk_Click Failed : " + ex.StackTrace + " : " + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            selectedCustomerId = null;
        }

        /// <summary>
        /// Closing is cancelled and the window only hidden, so the same instance and its event
        /// subscriptions are reused.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
            selectedCustomerId = null;
        }

        private void btnPortfo_Click(object sender, RoutedEventArgs e)
        {
            // This handler has no try/catch, so a bad entry or a missing subscriber raises an
            // exception past the dialog.
            if (!string.IsNullOrWhiteSpace(cmbPBCustID.Text))
                selectedCustomerId = cmbPBCustID.Text.Split('-')[1];

            OnTransactionRep(selectedCustomerId, true, null);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GlobalMethods.ApplyTheme(this, UserInfo.ClientList);
            var result = GlobalMethods.GetFocus(cmbPBCustID);
        }

        private void btnEMFDashboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(cmbPBCustID.Text))
                    selectedCustomerId = cmbPBCustID.Text.Split('-')[1];

                OnEMFDashBoard(selectedCustomerId);
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteToLogFile(GeneralEvents.Reference, this, "btnEMFDashboard_Click Failed : " + ex.StackTrace + " : " + ex.Message);
            }
        }
    }
}
