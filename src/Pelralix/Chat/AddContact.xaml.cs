using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.Chat
{
    /// <summary>
    /// A new contact for one of the user's groups: Next shows what will be asked, Add hands the
    /// contact and the message for it on.
    /// </summary>
    public partial class AddContact : UserControl
    {
        public delegate void OnAddHandler(CContact e, string Description);
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnCloseHandler();
        public event OnAddHandler OnAddClick;
        public event OnRaiseErrorHandler OnRaiseError;
        public event OnCloseHandler OnClose;

        public AddContact()
        {
            InitializeComponent();
        }

        /// <summary>Whether the contact is a new one, rather than one being edited.</summary>
        public bool IsNew { get; set; }

        /// <summary>Offers the service's groups, with the given one chosen (else the first).</summary>
        public void BindContacts(string service, List<CGroup> groups, string groupName)
        {
            cboService.ItemsSource = new[] { service };
            cboService.SelectedIndex = 0;
            cboGroup.ItemsSource = groups;
            cboGroup.SelectedItem = (groups ?? new List<CGroup>()).FirstOrDefault(x => string.Equals(x.GroupName, groupName, StringComparison.OrdinalIgnoreCase));
            if (cboGroup.SelectedIndex < 0 && cboGroup.Items.Count > 0) cboGroup.SelectedIndex = 0;
        }

        public void SetContactName(string contactName)
        {
            txtName.Text = contactName;
            txtName.IsEnabled = false;
        }

        CContact Contact
        {
            get
            {
                CGroup group = cboGroup.SelectedItem as CGroup;
                return new CContact { ContactName = txtName.Text.Trim(), NickName = txtNickName.Text.Trim(), GroupName = group == null ? string.Empty : group.GroupName, IM = cboService.Text, Status = "3", Accepted = "N", Blocked = "no" };
            }
        }

        void btnNext_Click(object sender, RoutedEventArgs e)
        {
            CContact contact = Contact;
            if (contact.ContactName.Length == 0) { txtName.Focus(); return; }
            txtConfirmText.Text = "Add " + contact.ContactName + " to " + contact.GroupName + " (" + contact.IM + ")?";
            btnNext.IsDefault = false;
            btnAddContact.IsEnabled = btnAddContact.IsDefault = true;
        }

        void btnAddContact_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnAddClick != null) OnAddClick(Contact, txtDescription.Text.Trim());
            }
            catch (Exception ex)
            {
                if (OnRaiseError != null) OnRaiseError("AddContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        void btnClose_Click(object sender, RoutedEventArgs e) { if (OnClose != null) OnClose(); }
    }
}
