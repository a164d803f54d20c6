using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Pelralix.Chat
{
    /// <summary>
    /// An instant-messenger adapter that the messenger's service list loads by type: the short and
    /// full names it is listed under come from its MessengerDetail attribute.
    /// </summary>
    public interface Messenger_Interface
    {
        string ShortName { get; set; }
        string MessengerName { get; set; }
    }

    /// <summary>One loaded messenger service as the service menus list it.</summary>
    public class ServiceStatus
    {
        public ServiceStatus(Messenger_Interface messenger)
        {
            Messenger = messenger;
            ShortName = messenger.ShortName;
            Name = messenger.MessengerName;
        }

        public Messenger_Interface Messenger { get; private set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public object IconImage { get; set; }
    }

    /// <summary>The account a messenger service is signed in with.</summary>
    public class CCredential
    {
        public string Account { get; set; }
    }

    /// <summary>The sign-in that runs for one messenger service without a window of its own.</summary>
    public class X_Signin_Headless
    {
        public X_Signin_Headless(Messenger_Interface service)
        {
            Service = service;
        }

        public Messenger_Interface Service { get; private set; }
    }

    /// <summary>The contact list read from the chat details file.</summary>
    public class CContactList
    {
        public List<IM_Details> IM { get; set; }
        public List<NickName> CNickname { get; set; }
        public List<ContactListAlert> ChatAlerts { get; set; }

        /// <summary>A copy of the list (its own service, nickname and alert lists) for the tree to bind.</summary>
        public static ObservableCollection<CContactList> Copy(CContactList list)
        {
            return new ObservableCollection<CContactList> { new CContactList { IM = list.IM == null ? null : new List<IM_Details>(list.IM), CNickname = list.CNickname == null ? null : new List<NickName>(list.CNickname), ChatAlerts = list.ChatAlerts == null ? null : new List<ContactListAlert>(list.ChatAlerts) } };
        }
    }

    /// <summary>A conference the user takes part in on one service; its name is "owner separator name".</summary>
    public class CConference
    {
        public string IM { get; set; }
        public string ConfName { get; set; }
    }

    /// <summary>A contact moved to another group, kept until the service confirms it.</summary>
    public class CMoveToGroup
    {
    }

    /// <summary>A message the user sent, as the sent list keeps it.</summary>
    public class CMessageBox
    {
        /// <summary>The caption of the messenger's message boxes.</summary>
        public static string _Header = Pelralix.TradeTiger.Global.Constants.ApplicationTitle;
    }

    /// <summary>A received message as the received list shows it.</summary>
    public class CNameList
    {
        public string Content { get; set; }
    }

    /// <summary>A contact whose messages raise an alert.</summary>
    public class CContactListAlert
    {
        public string ScreenName { get; set; }
    }
}
