/*
 * Declares the types a WPF chat control uses. On the partial Messenger these are static routed
 * commands, delegate signatures and a group holder. Beside it sit login holders and two request
 * classes that turn a header plus a fixed set of string fields into one wire string. Each request
 * class keeps its fields in a private dictionary that its constructor fills with empty strings.
 * Its properties read and write those keys, and ToString writes the header, then each key as
 * key=value followed by a pipe, then a ### terminator. BoundPasswordBox mirrors a PasswordBox's
 * Password into an attached property in both directions, using a static flag to stop the feedback
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Data;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Pelralix.Chat
{
    public partial class Messenger : UserControl
    {
        #region RoutedCommands defined in the class and attached to the XAML objects
        /// <summary>
        /// Static, so one command object serves every Messenger instance, and a CommandBinding
        /// matches it by this reference; each is created with no name and no input gestures.
        /// </summary>
        public static RoutedCommand AddContactRoutedCommand = new RoutedCommand();

        public static RoutedCommand ShowOfflineRoutedCommand = new RoutedCommand();

        public static RoutedCommand BuyRoutedCommand = new RoutedCommand();
        public static RoutedCommand SellRoutedCommand = new RoutedCommand();

        #endregion

        /// <summary>
        /// Plain holder of three strings; each starts null, and the setters store values as given
        /// with no checks.
        /// </summary>
        public class GroupDetails
        {
            private string _groupName;
            private string _serviceShortName;
            private string _serviceName;

            public string GroupName
            {
                get { return _groupName; }
                set { _groupName = value; }
            }

            public string ServiceShortName
            {
                get { return _serviceShortName; }
                set { _serviceShortName = value; }
            }

            public string ServiceName
            {
                get { return _serviceName; }
                set { _serviceName = value; }
            }
        }

        #region "Event Hnadler"

        /// <summary>
        /// Signature types only; identifiers such as the IM, group names and friend ids travel as
        /// plain strings rather than typed objects.
        /// </summary>
        public delegate void OnSendEmailHandler(string e);
        public delegate void OnAddGroupHandler(string im);
        public delegate void OnAddOrderHandler(string im);
        public delegate void OnContactNodeDoubleClickHandler(string IM, CContact e);
        public delegate void OnGroupNodeDoubleClickHandler(CGroup e);
        public delegate void OnLoginClickHandler(string e);
        public delegate void OnLoginOffClickHandler();
        public delegate void OnStatusChangedHandler(int e);
        public delegate void OnMsgArchiveHandler();
        public delegate void OnArchiveSettingsHandler();
        public delegate void OnLogOutIMHandler(string im, string user);
        public delegate void OnSquareOffClickHandler(List<string> item);
        public delegate void OnDeleteGroupHandler(string im, string e);
        public delegate void OnRenameGroupHandler(string im, string e);
        public delegate void OnSendReqEditContacthandler(CContact e);
        public delegate void OnEditContactHandler(CContact e);
        public delegate void OnAddContactHandler(string IM, string GroupName);
        public delegate void OnMoveContactHandler(string IM, string FriendId, string OldGroupName, string NewGroupName, int contactmoved);
        public delegate void OnCopyContactHandler(string IM, string FriendId, string NewGroupName, int contactmoved);
        public delegate void OnCopyContactExceedHandler(string message);
        public delegate void OnMoveHandler(string IM, string FriendId, string OldGroupName, string NewGroupName);
        public delegate void OnCopyHandler(string IM, string FriendId, string NewGroupName);
        public delegate void OnSendReqDeleteContacthandler(CContact e);
        public delegate void OnDeleteContactHandler(string IM, string FriendId, string GroupName);
        public delegate void OnInviteConferenceHandler(string IM, BindingList<CContact> contacts);
        public delegate void OnAddContactGroupHandler(string e);
        public delegate void OnBlockUnBlockContactHandler(CContact e);
        public delegate void OnSendMsgGroupHandler(string IM, string e);
        public delegate void OnSendMsgtoListHandler(string IM, List<string> GroupName, List<string> ContactName);
        public delegate void OnSendOrderHandler(string IM, string OrderType, List<string> GroupName, List<string> ContactName);
        public delegate void OnSendMsgHandler(string IM, List<string> e);
        public delegate void OnConnectionHandler();
        public delegate void OnShowCallHandler(string from, string to);
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void OnExportHandler(string format, string source);
        public delegate void OnSendSMSHandler(string contactName);
        public delegate void OnThemeChangedHandler();
        public delegate void OnMessengerClickHandler(string im);
        public delegate void OnAllClientDownloadHandler();
        public delegate void OnIMStatusChangeHandler(string im, string status);
        public delegate void OnCloseHandler();
        #endregion
    }

    public class MessengerClienttoClientRequest
    {
        /// <summary>
        /// Keys are only ever overwritten, never removed, so after construction all five keys
        /// always exist and the property getters cannot throw KeyNotFoundException.
        /// </summary>
        Dictionary<string, string> data;

        MessengerHeader _header;
        public MessengerHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }
        public string ToLoginId
        {
            get { return data["ToLoginId"]; }
            set { data["ToLoginId"] = value; }
        }
        public string ToGroupId
        {
            get { return data["ToGroupId"]; }
            set { data["ToGroupId"] = value; }
        }
        public string FromLoginId
        {
            get { return data["FromLoginId"]; }
            set { data["FromLoginId"] = value; }
        }

        /// <summary>
        /// Assigning null stores null; ToString then writes "Message=" with nothing after it, since
        /// StringBuilder.Append of a null string appends nothing.
        /// </summary>
        public string Message
        {
            get { return data["Message"]; }
            set { data["Message"] = value; }
        }

        public string MsgDateTime
        {
            get { return data["MsgDateTime"]; }
            set { data["MsgDateTime"] = value; }
        }

        /// <summary>
        /// Filling every key here means an unset field still serializes, as its key followed by
        /// "=|", instead of being left out of the body.
        /// </summary>
        public MessengerClienttoClientRequest()
        {
            data = new Dictionary<string, string>();
            data["ToLoginId"] = string.Empty;
            data["ToGroupId"] = string.Empty;
            data["FromLoginId"] = string.Empty;
            data["Message"] = string.Empty;
            data["MsgDateTime"] = string.Empty;
        }

        /// <summary>
        /// Builds header text, then one entry per key, e.g. Message "hi" gives "Message=hi|", in
        /// the dictionary's enumeration order. If Header was never set, Header.ToString() throws,
        /// the catch writes the message to the console and an empty string is returned, so callers
        /// must treat an empty result as failure.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string request = string.Empty;
            try
            {
                //Header Request
                sb.Append(Header.ToString());

                //Body Request
                foreach (KeyValuePair<string, string> sendData in data)
                {
                    sb.Append(sendData.Key).Append("=").Append(sendData.Value).Append("|");
                }

                // At least one key always exists, so a successful result always ends in "|###",
                // which marks the end of one request.
                sb.Append("###");

                request = sb.ToString();
                sb.Remove(0, sb.Length);
                return request;
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
        }

    }

    /// <summary>
    /// Holder for one login; the setters store the id and both passwords as given, with no checks,
    /// and each starts null.
    /// </summary>
    public class LoginDetail
    {
        string _loginId;

        public string LoginID
        {
            get { return _loginId; }
            set { _loginId = value; }
        }
        string _mItem;

        public string MemberShipPassword
        {
            get { return _mItem; }
            set { _mItem = value; }
        }
        string _tItem;
        public string TradingPassword
        {
            get { return _tItem; }
            set { _tItem = value; }
        }
    }

    /// <summary>
    /// Same wire layout as the client-to-client request, but with three keys, all filled by the
    /// constructor, so every getter finds its key.
    /// </summary>
    public class MessengerMsgConference
    {
        Dictionary<string, string> data;


        MessengerHeader _header;
        public MessengerHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string ConfID
        {
            get { return data["ConfID"]; }
            set { data["ConfID"] = value; }
        }
        public string Sender
        {
            get { return data["Sender"]; }
            set { data["Sender"] = value; }
        }

        public string Msg
        {
            get { return data["Msg"]; }
            set { data["Msg"] = value; }
        }

        public MessengerMsgConference()
        {
            data = new Dictionary<string, string>();
            data["ConfID"] = string.Empty;
            data["Sender"] = string.Empty;
            data["Msg"] = string.Empty;
        }

        /// <summary>
        /// Example: with ConfID "7", Sender "bob" and Msg "hi", the body holds "ConfID=7|",
        /// "Sender=bob|" and "Msg=hi|" in enumeration order, followed by "###". A null Header is
        /// caught and gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string request = string.Empty;
            try
            {
                //Header Request
                sb.Append(Header.ToString());

                //Body Request
                foreach (KeyValuePair<string, string> sendData in data)
                {
                    sb.Append(sendData.Key).Append("=").Append(sendData.Value).Append("|");
                }

                sb.Append("###");

                request = sb.ToString();
                sb.Remove(0, sb.Length);
                return request;
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
        }

    }

    /// <summary>
    /// The static flag is shared by every bound PasswordBox; it is set and cleared within one
    /// synchronous PasswordChanged call, which also runs the change callback.
    /// </summary>
    public class BoundPasswordBox
    {
        // flag used to stop recacluation loop
        // since we are modifying the text box and it triggers that event
        // which updates our passowrd that changes the text box - which triggers it… :-S
        static bool _updating = false;

        /// <summary>
        /// Attached property so a PasswordBox, whose Password is not a dependency property, can
        /// take part in data binding; the default is null, so a bound empty string still counts
        /// as a change.
        /// </summary>
        public static readonly DependencyProperty BoundPasswordProperty =
            DependencyProperty.RegisterAttached("BoundPassword",
            typeof(string),
            typeof(BoundPasswordBox),
            new FrameworkPropertyMetadata(null, OnBoundPasswordChanged));

        /// <summary>
        /// The Get/Set pair named after the registered "BoundPassword" is what lets XAML set and
        /// bind the attached property on any element.
        /// </summary>
        public static string GetBoundPassword(DependencyObject d)
        {
            return (string)d.GetValue(BoundPasswordProperty);
        }

        public static void SetBoundPassword(DependencyObject d, string value)
        {
            d.SetValue(BoundPasswordProperty, value);
        }

        /// <summary>
        /// Runs on each value change, whether it comes from the binding source or from
        /// PasswordChanged pushing typed text back.
        /// </summary>
        private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // only handle this event when the property is attached to a PasswordBox
            PasswordBox password_box = d as PasswordBox;

            if (password_box == null) { return; }

            // avoid recursive updating by ignoring the box's changed event
            password_box.PasswordChanged -= PasswordChanged;

            // A null value clears the box. An empty string takes the other branch, and when it
            // comes from the source it also empties the box.
            if (e.NewValue != null)
            {
                // When the change came from typing, _updating is true and the box already holds
                // this text, so it is not written back.
                if (!_updating)
                {
                    // The handler is detached at this point, so this assignment does not loop back
                    // through PasswordChanged.
                    password_box.Password = e.NewValue.ToString();
                }
            }
            else
            {
                password_box.Password = string.Empty;
            }

            // Removing and re-adding keeps exactly one subscription per box. Because the handler
            // is attached only here, typed text flows back only after BoundPassword has changed at
            // least once.
            password_box.PasswordChanged += PasswordChanged;
        }

        /// <summary>
        /// Trace: the user types, the flag is set, SetBoundPassword runs the callback, which skips
        /// rewriting the box, and the binding source receives the new text.
        /// </summary>
        private static void PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The handler is only ever attached to PasswordBox instances by the callback, so the
            // cast succeeds for every event it receives.
            PasswordBox password_box = sender as PasswordBox;

            // set a flag to indicate that we're updating the password
            _updating = true;
            // push the new password into the BoundPassword property
            SetBoundPassword(password_box, password_box.Password);
            // Cleared right away so that later source-side assignments are again written into the
            // box.
            _updating = false;
        }
    }
}
