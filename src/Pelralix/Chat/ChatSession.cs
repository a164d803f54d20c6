using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Xml.Serialization;

namespace Pelralix.Chat
{
    /// <summary>
    /// The chat's file store, as the contact list loader calls it: each
    /// list is an XML file named after it in the folder the loader gives; a missing file reads as an
    /// empty list, an unreadable contact list as null. The services themselves are ServiceData's.
    /// </summary>
    public class ChatUtility
    {
        /// <summary>Splits a conference name into its owner and name.</summary>
        public char ConferenceSeperator = '|';
        string folder = string.Empty;

        public void LoadContactsfromFile(string path, out CContactList contactList)
        {
            try { contactList = Load<CContactList>(path, "ChatDetails"); }
            catch (Exception) { contactList = null; }
        }

        public ObservableCollection<CMessageBox> LoadSendMessengefromFile(string path) { return Load<ObservableCollection<CMessageBox>>(path, "SendMessages"); }
        public ObservableCollection<CNameList> LoadRecievedfromFile(string path) { return Load<ObservableCollection<CNameList>>(path, "ReceivedMessages"); }
        public ObservableCollection<CContactListAlert> LoadAlertsfromFile(string path) { return Load<ObservableCollection<CContactListAlert>>(path, "Alerts"); }
        public ObservableCollection<CConference> LoadConferencedetails(string path) { return Load<ObservableCollection<CConference>>(path, "Conferences"); }
        public ObservableCollection<CMoveToGroup> LoadMoveToGroupdetails(string path) { return Load<ObservableCollection<CMoveToGroup>>(path, "MoveToGroup"); }

        /// <summary>Writes the received messages; with no messages there is nothing to write.</summary>
        public void SaveMessege(string path, ObservableCollection<CNameList> messages)
        {
            if (messages != null)
                Save(path, "ReceivedMessages", messages);
        }

        /// <summary>Writes the contact alerts to the folder the lists were last read from.</summary>
        public void InsertUpdateChatAlerts(bool isUpdate, List<ContactListAlert> alerts)
        {
            lock (this)
                Save(folder, "ChatAlerts", alerts);
        }

        /// <summary>Shows the user online (or not) on the service: its online status in the service store.</summary>
        public void ShowSelfOnline(ServiceStatus service, bool show)
        {
            IMService im = ServiceData.Reference.FetchService(service.ShortName);
            if (im != null)
                im.OnlineStatus = show ? CStatus.cnOnline : CStatus.cnOffline;
        }

        public void PrioritypersonCheck(bool isPriority, CContact contact)
        {
            if (contact != null)
                contact.IsPriority = isPriority;
        }

        T Load<T>(string path, string name) where T : new()
        {
            folder = path;
            string file = Path.Combine(path, name + ".xml");
            if (!File.Exists(file))
                return new T();
            using (FileStream stream = File.OpenRead(file))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        void Save<T>(string path, string name, T data)
        {
            using (FileStream stream = File.Create(Path.Combine(path, name + ".xml")))
                new XmlSerializer(typeof(T)).Serialize(stream, data);
        }
    }

    /// <summary>One service of the chat details file: its account, port, groups and contacts.</summary>
    public class IM_Details
    {
        public string ShortName { get; set; }
        public bool CanShow { get; set; } = true;
        public CCredential Cred { get; set; }
        public string Port { get; set; }
        public List<ContactGroup> ContactGroup { get; set; }
        public List<Contact> Contact { get; set; }
    }

    /// <summary>A group of the chat details file; InvolveTiger "Y" marks a house-service group.</summary>
    public class ContactGroup
    {
        public string ContactGroupName { get; set; }
        public string InvolveTiger { get; set; }
    }

    /// <summary>A contact of the chat details file and the group it is in.</summary>
    public class Contact
    {
        public string UserID { get; set; }
        public string ContactGroup { get; set; }
    }

    /// <summary>An account's nicknames: its own (CName), its contacts', and whom it blocks or puts first.</summary>
    public class NickName
    {
        public string ContactName { get; set; }
        public string CName { get; set; }
        public List<NickNameDetail> Nicknames { get; set; } = new List<NickNameDetail>();
        public List<string> BlockPerson { get; set; }
        public List<string> PriorityPerson { get; set; }
    }

    public class NickNameDetail
    {
        public string Name { get; set; }
        public string NickName { get; set; }
    }

    /// <summary>A contact whose messages raise an alert, as the alert list is saved.</summary>
    public class ContactListAlert
    {
        public string ScreenName { get; set; }
        public int SNo { get; set; }
    }

    /// <summary>Names a messenger adapter type: its short and full name and its menu icon.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MessengerDetail : Attribute
    {
        public string IMShortName { get; set; }
        public string IMName { get; set; }
        public string IconPath { get; set; }

        public object getIcon()
        {
            if (string.IsNullOrEmpty(IconPath))
                return null;
            return new System.Windows.Controls.Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(IconPath, UriKind.RelativeOrAbsolute)) };
        }
    }

    public enum MessegeType { ChatLoginFail }

    public enum MsgBoxDialogBtnType { YesNo }

    /// <summary>The chat's question box: the message with Yes/No buttons under the messenger's caption.</summary>
    public class CCustomMessege
    {
        string message;
        MsgBoxDialogBtnType buttons;

        public CCustomMessege(string message, MessegeType type, MsgBoxDialogBtnType buttons)
        {
            this.message = message;
            this.buttons = buttons;
        }

        public MessageBoxResult ShowMsg1()
        {
            return MessageBox.Show(message, CMessageBox._Header, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }
    }

    /// <summary>The window that invites contacts to a conference (a WinForms form).</summary>
    public class InviteMembers : System.Windows.Forms.Form
    {
    }
}
