using System;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.Chat
{
    /// <summary>Changes the nick name a contact is shown under in one of its groups.</summary>
    public partial class EditContact : UserControl
    {
        public delegate void OnEditHandler(string im, string contactName, string groupName, string nickName);
        public delegate void OnFinishHandler();
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnCloseHandler();
        public event OnEditHandler OnEditClick;
        public event OnFinishHandler OnFinish;
        public event OnRaiseErrorHandler OnRaiseError;
        public event OnCloseHandler OnCloseClick;

        string contactName, groupName;

        public EditContact()
        {
            InitializeComponent();
        }

        public string IM { get; set; }
        public string ContactName { get { return contactName; } set { contactName = value; lblContact.Text = value; } }
        public string GroupName { get { return groupName; } set { groupName = value; lblGroup.Text = value; } }
        public string NickName { get { return txtNickName.Text; } set { txtNickName.Text = value; } }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnEditClick != null) OnEditClick(IM, ContactName, GroupName, NickName.Trim());
                if (OnFinish != null) OnFinish();
            }
            catch (Exception ex)
            {
                if (OnRaiseError != null) OnRaiseError("EditContact: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        void btnClose_Click(object sender, RoutedEventArgs e) { if (OnCloseClick != null) OnCloseClick(); }
    }
}
