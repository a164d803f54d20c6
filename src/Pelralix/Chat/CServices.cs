/*
 * Holds a chat service's full and short names and its contacts, each stored as a CArchiveMsg. The
 * contact collection is created only when the first contact is added, so Contacts stays null until
 * then unless a caller assigns it. RemoveContact does nothing while the collection is null.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Threading;

using Pelralix.HTMLParser;


namespace Pelralix.Chat
{
    public class CServices
    {

        #region Variables

        private string serviceName;
        private string serviceShortName;
        /// <summary>
        /// The public setter can replace this collection or set it back to null.
        /// </summary>
        private ObservableCollectionEx<CArchiveMsg> contacts;

        #endregion

        #region Properties

        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        public string ServiceShortName
        {
            get { return serviceShortName; }
            set { serviceShortName = value; }
        }

        public ObservableCollectionEx<CArchiveMsg> Contacts
        {
            get {  return contacts;  }
            set { contacts = value; }
        }

        #endregion

        #region Methods

        public void AddContact(CArchiveMsg contact)
        {
            if (this.Contacts == null)
                this.Contacts = new ObservableCollectionEx<CArchiveMsg>();

            // Nothing checks for duplicates, so the same contact can be added twice.
            this.Contacts.Add(contact);
        }

        public void RemoveContact(CArchiveMsg contact)
        {
            if (this.Contacts == null)
                return;

            this.Contacts.Remove(contact);
        }

        #endregion
    }
}
