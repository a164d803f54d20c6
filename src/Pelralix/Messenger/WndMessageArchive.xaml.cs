using System.Collections.Generic;
using System.Windows;

namespace Pelralix.Messenger
{
    /// <summary>
    /// The message archive: the archived conversations under FileName (Archive\network\contact),
    /// shown by contact display name, and their deletion.
    /// </summary>
    public partial class WndMessageArchive : Window
    {
        public delegate void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;

        public WndMessageArchive()
        {
            InitializeComponent();
            ContactNameWithDispName = new List<string>();
            msgArchive1.OnRaiseError += RaiseError;
            msgArchive1.OnDeleteContact += (im, contact) => msgArchive1.DeleteContact(im, contact);
            msgArchive1.OnDeleteService += im => msgArchive1.DeleteService(im);
            msgArchive1.OnDeleteMessage += (date, path) => msgArchive1.deletemessage(date, path);
            msgArchive1.OnClose += Close;
        }

        public string FileName { get; set; }

        /// <summary>"contact,display name" entries for the contacts whose archives are shown.</summary>
        public List<string> ContactNameWithDispName { get; set; }

        public object SelectedContact { get; set; }

        void RaiseError(string message)
        {
            if (OnRaiseError != null) OnRaiseError(message);
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            msgArchive1.GetData(FileName, ContactNameWithDispName, SelectedContact);
        }
    }
}
