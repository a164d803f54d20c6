using System;
using System.Windows;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Adds a group to a service, or renames OldGroupName when one is given, through the
    /// messenger window that owns this one.
    /// </summary>
    public partial class WndAddGroup : Window
    {
        public delegate void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;

        public WndAddGroup()
        {
            InitializeComponent();
            addGroup1.OnAddClick += addGroup1_OnAddClick;
            addGroup1.OnClose += Close;
        }

        public string OldGroupName { get; set; }
        public string IMCode { set { addGroup1.ServiceShortName = value; } }
        public string ServiceName { set { addGroup1.ServiceName = value; } }
        public string DisplayServiceName { set { addGroup1.ServiceName = value; } }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(OldGroupName)) { Title = "Rename Group"; addGroup1.txtGroupName.Text = OldGroupName; }
            addGroup1.txtGroupName.Focus();
        }

        void addGroup1_OnAddClick(string im, string groupName)
        {
            try
            {
                Messenger owner = (Messenger)Owner;
                bool done = string.IsNullOrEmpty(OldGroupName) ? owner.AddGroup(im, groupName) : owner.RenameGroup(im, OldGroupName, groupName);
                if (done) Close();
                else MessageBox.Show(this, "The group could not be saved; a group of that name may already exist.", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            catch (Exception ex)
            {
                if (OnRaiseError != null) OnRaiseError("WndAddGroup: " + ex.Message + "-->" + ex.StackTrace);
            }
        }
    }
}
