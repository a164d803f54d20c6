using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    /// <summary>
    /// The house messenger's transaction codes for conferences, as the message loop numbers them.
    /// </summary>
    public enum enumMsnGerConference
    {
        MsgRequest = 10053,
        ExitConfRequest = 10054
    }

    /// <summary>
    /// A request to the house messenger laid out like its neighbours (MessengerClienttoClientRequest
    /// and the rest): the header text, each body field as Key=Value| in the order the fields are
    /// first set, then the ### terminator.
    /// </summary>
    public abstract class MessengerRequest
    {
        protected readonly Dictionary<string, string> data = new Dictionary<string, string>();

        public MessengerHeader Header { get; set; }

        /// <summary>
        /// The header every messenger request carries, as the chat windows build it: one
        /// uncompressed record of the transaction, on the general exchange, no ack and no repeat.
        /// </summary>
        public static MessengerHeader CreateHeader(string tranCode)
        {
            OrderReportHeader header = new OrderReportHeader();
            header.SessionId = Constants.SessionID.ToString();
            header.TranCode = tranCode;
            header.RequestId = RequestIDGen.RequestID(tranCode, "GE");
            header.CompressStatus = "U";
            header.NoOfRec = "1";
            header.TotalNoOfRec = "1";
            header.Error = "";
            header.Exchange = "GE";
            return new MessengerHeader
            {
                Header = header, Channel = "MSNGR", TransCode = tranCode, MsgUniqueId = RequestIDMsgr.RequestID(UserInfo.LoginID),
                Compression = "U", NoOfRec = "1", TotNoOfRec = "1", Error = "", ISP = "0", UsrCatg = "0", ServerCatg = "0",
                AckReq = "N", RepeatFlag = "N", TimeInterval = "", MaxTime = ""
            };
        }

        /// <summary>
        /// The fields of one record the server sends, by name: Key=Value pairs joined by "|", as
        /// the requests are written.
        /// </summary>
        public static Dictionary<string, string> ParseRecord(string record)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (record ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0) fields[pair.Substring(0, equals).Trim()] = pair.Substring(equals + 1);
            }
            return fields;
        }

        protected string Get(string key) { string value; return data.TryGetValue(key, out value) ? value : string.Empty; }
        protected void Set(string key, string value) { data[key] = value ?? string.Empty; }

        public override string ToString()
        {
            try
            {
                StringBuilder sb = new StringBuilder(Header.ToString());
                foreach (KeyValuePair<string, string> field in data)
                    sb.Append(field.Key).Append("=").Append(field.Value).Append("|");
                return sb.Append("###").ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
        }
    }

    /// <summary>Asks to add a contact to one of the user's groups.</summary>
    public class MessengerAddFriendRequest : MessengerRequest
    {
        public MessengerAddFriendRequest() { LoginId = FriendId = GroupName = NickName = Message = string.Empty; }
        public string LoginId { get { return Get("LoginId"); } set { Set("LoginId", value); } }
        public string FriendId { get { return Get("FriendId"); } set { Set("FriendId", value); } }
        public string GroupName { get { return Get("GroupName"); } set { Set("GroupName", value); } }
        public string NickName { get { return Get("NickName"); } set { Set("NickName", value); } }
        public string Message { get { return Get("Message"); } set { Set("Message", value); } }
    }

    /// <summary>Signs the user in to the house messenger with a status.</summary>
    public class MessengerLoginRequest : MessengerRequest
    {
        public MessengerLoginRequest() { LoginId = Status = string.Empty; }
        public string LoginId { get { return Get("LoginId"); } set { Set("LoginId", value); } }
        public string Status { get { return Get("Status"); } set { Set("Status", value); } }
    }

    /// <summary>Invites contacts to a conference.</summary>
    public class MessengerInviteConference : MessengerRequest
    {
        public MessengerInviteConference() { FromLoginId = ToGroupId = ToLoginId = Msg = string.Empty; }
        public string FromLoginId { get { return Get("FromLoginId"); } set { Set("FromLoginId", value); } }
        public string ToGroupId { get { return Get("ToGroupId"); } set { Set("ToGroupId", value); } }
        public string ToLoginId { get { return Get("ToLoginId"); } set { Set("ToLoginId", value); } }
        public string Msg { get { return Get("Msg"); } set { Set("Msg", value); } }
    }

    /// <summary>Answers a conference invitation: Option Y joins, N turns it down with a reason.</summary>
    public class MessengerConfAcceptDenied : MessengerRequest
    {
        public MessengerConfAcceptDenied() { ToLoginId = FromLoginId = ConfID = Option = Msg = string.Empty; }
        public string ToLoginId { get { return Get("ToLoginId"); } set { Set("ToLoginId", value); } }
        public string FromLoginId { get { return Get("FromLoginId"); } set { Set("FromLoginId", value); } }
        public string ConfID { get { return Get("ConfID"); } set { Set("ConfID", value); } }
        public string Option { get { return Get("Option"); } set { Set("Option", value); } }
        public string Msg { get { return Get("Msg"); } set { Set("Msg", value); } }
    }

    /// <summary>Answers a request to be added as a contact: Accepted Y, or R to refuse.</summary>
    public class MessengerConfirmFriend : MessengerRequest
    {
        public MessengerConfirmFriend() { LoginId = FriendId = Accepted = string.Empty; }
        public string LoginId { get { return Get("LoginId"); } set { Set("LoginId", value); } }
        public string FriendId { get { return Get("FriendId"); } set { Set("FriendId", value); } }
        public string Accepted { get { return Get("Accepted"); } set { Set("Accepted", value); } }
    }

    /// <summary>Takes a contact out of one of the user's groups.</summary>
    public class MessengerDeleteContact : MessengerRequest
    {
        public MessengerDeleteContact() { LoginId = FriendId = GroupName = string.Empty; }
        public string LoginId { get { return Get("LoginId"); } set { Set("LoginId", value); } }
        public string FriendId { get { return Get("FriendId"); } set { Set("FriendId", value); } }
        public string GroupName { get { return Get("GroupName"); } set { Set("GroupName", value); } }
    }

    /// <summary>Changes the nick name of a contact in one of the user's groups.</summary>
    public class MessengerEditContact : MessengerRequest
    {
        public MessengerEditContact() { LoginId = FriendId = GroupName = NickName = string.Empty; }
        public string LoginId { get { return Get("LoginId"); } set { Set("LoginId", value); } }
        public string FriendId { get { return Get("FriendId"); } set { Set("FriendId", value); } }
        public string GroupName { get { return Get("GroupName"); } set { Set("GroupName", value); } }
        public string NickName { get { return Get("NickName"); } set { Set("NickName", value); } }
    }

    /// <summary>Copies a contact into another of the user's groups.</summary>
    public class MessengerCopyContact : MessengerRequest
    {
        public MessengerCopyContact() { LoginId = FriendId = NewGroupName = string.Empty; }
        public string LoginId { get { return Get("LoginId"); } set { Set("LoginId", value); } }
        public string FriendId { get { return Get("FriendId"); } set { Set("FriendId", value); } }
        public string NewGroupName { get { return Get("NewGroupName"); } set { Set("NewGroupName", value); } }
    }

    /// <summary>Moves a contact from one of the user's groups to another.</summary>
    public class MessengerMoveContact : MessengerRequest
    {
        public MessengerMoveContact() { LoginId = FriendId = OldGroupName = NewGroupName = string.Empty; }
        public string LoginId { get { return Get("LoginId"); } set { Set("LoginId", value); } }
        public string FriendId { get { return Get("FriendId"); } set { Set("FriendId", value); } }
        public string OldGroupName { get { return Get("OldGroupName"); } set { Set("OldGroupName", value); } }
        public string NewGroupName { get { return Get("NewGroupName"); } set { Set("NewGroupName", value); } }
    }

    /// <summary>Leaves a conference.</summary>
    public class MessangerExitConference : MessengerRequest
    {
        public MessangerExitConference() { User = ConfID = string.Empty; }
        public string User { get { return Get("User"); } set { Set("User", value); } }
        public string ConfID { get { return Get("ConfID"); } set { Set("ConfID", value); } }
    }
}
