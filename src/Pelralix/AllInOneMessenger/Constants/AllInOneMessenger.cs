using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pelralix.AllInOneMessenger.Constants;

namespace Pelralix.AllInOneMessenger.Constants
{
    public enum IMServers { Yahoo, MSN, Jabber }
    public enum MessengerStatus { Available, Busy, Idle, Invisible }
    public enum FriendShipType { ForwardList, Accepted, Remove, Blocked, UnBlocked }
    public enum GroupType { UserDefine, Rename, Move }
    public enum TypingType { IMTyping, IMStopTyping }
}

namespace Pelralix.AllInOneMessenger
{
    // What the gateway reports, one record per entry of a response.
    public class LoginResponse { public string IM; public string Type; public string Code; public string ResponseText; }
    public class Buddies { public string IM; public string Login; }
    public class Buddy { public string Name; public string Group; public string Status; public string Blocked; }
    public class UpdateBuddy { public string IM; public string Name; public string Group; public string Status; public string Blocked; }
    public class Typing { public string IM; public string Name; public string Type; }
    public class RenameGroup { public string IM; public string OldGroup; public string Group; }
    public class RemoveGroup { public string IM; public string Group; }
    public class MoveContact { public string IM; public string Name; public string OldGroup; public string Group; }
    public class TextMessage { public string IM; public string Name; public string MessageText; public string TimeStamp; }
    public class LogOut { public string IM; public string Login; }
    public class BuddyApprove { public string IM; public string Login; public string Name; public string Type; }
    public class AddBuddy { public string IM; public string Login; public string Name; public string Group; }

    /// <summary>
    /// The IM codes the messenger keeps its services under ("yah", "msn", "jab") and their
    /// gateway names and statuses.
    /// </summary>
    public static class Utility
    {
        static readonly string[] codes = { "yah", "msn", "jab" };

        public static IMServers GetIM(string imCode)
        {
            int index = Array.IndexOf(codes, (imCode ?? string.Empty).Trim().ToLower());
            if (index < 0) throw new ArgumentException("No messenger service " + imCode);
            return (IMServers)index;
        }

        /// <summary>The IM code of a service named by its display name.</summary>
        public static string GetIMCode(string imFullName)
        {
            return Array.Find(codes, x => string.Equals(GetIMFullName(x), imFullName, StringComparison.OrdinalIgnoreCase));
        }

        internal static string Code(IMServers im)
        {
            return codes[(int)im];
        }

        /// <summary>The service's display name, as the trading screens name it.</summary>
        public static string GetIMFullName(string imCode)
        {
            return Pelralix.TradeTiger.Global.Utility.GetIMFullName(imCode);
        }

        /// <summary>The messenger's status numbers: 1 available, 2 busy, 5 idle; any other invisible.</summary>
        public static MessengerStatus GetMessengerStatus(int status)
        {
            switch (status)
            {
                case 1: return MessengerStatus.Available;
                case 2: return MessengerStatus.Busy;
                case 5: return MessengerStatus.Idle;
                default: return MessengerStatus.Invisible;
            }
        }
    }

    /// <summary>
    /// Client of the messenger gateway that signs the user in to the outside IM services and
    /// carries their traffic. Each request and each response is one line of JSON: a request names
    /// its action and fields; a response names its kind, its IM and its records, and is handed to
    /// the event of that kind. The gateway's address is the MessengerServer / MessengerPort
    /// setting of the program's configuration (this machine by default).
    /// </summary>
    public class Messenger
    {
        public delegate void OnExceptionHandler(Exception ex);
        public delegate void OnErrorHandler(string error);
        public delegate void OnErrorLogHandler(string error);
        public delegate void OnErrorLoggerHandler(string error);
        public delegate void OnLoginResponseHandler(List<LoginResponse> ValidLogin);
        public delegate void OnLoginSucessfulHandler(List<Buddies> ValidLogin);
        public delegate void OnUpdateBuddyListHandler(List<UpdateBuddy> UpdateBuddyList);
        public delegate void OnTypingHandler(List<Typing> Typing);
        public delegate void OnRenameGroupHandler(List<RenameGroup> RenameGroup);
        public delegate void OnRemoveGroupHandler(List<RemoveGroup> RemoveGroup);
        public delegate void OnMoveContactHandler(List<MoveContact> MoveContact);
        public delegate void OnMessageHandler(List<TextMessage> Message, string ResponseDate);
        public delegate void OnLogOutHandler(List<LogOut> LogOut);
        public delegate void OnLogOutAllHandler();
        public delegate void OnFetchBuddyListHandler(string IM, List<Buddy> BuddyList);
        public delegate void OnBuddyApproveHandler(List<BuddyApprove> BuddyApprove);
        public delegate void OnAddBuddyHandler(List<AddBuddy> AddBuddy);
        public delegate void OnResponseHandler(IMServers IM, string ResponseText);
        public delegate void OnResponseTypeHandler(string im, string type, string ResponseText);

        public event OnExceptionHandler OnException;
        public event OnErrorHandler OnError;
        public event OnErrorLogHandler OnErrorLog;
        public event OnErrorLoggerHandler OnErrorLogger;
        public event OnLoginResponseHandler OnLoginResponse;
        public event OnLoginSucessfulHandler OnLoginSucessful;
        public event OnUpdateBuddyListHandler OnUpdateBuddyList;
        public event OnTypingHandler OnTyping;
        public event OnRenameGroupHandler OnRenameGroup;
        public event OnRemoveGroupHandler OnRemoveGroup;
        public event OnMoveContactHandler OnMoveContact;
        public event OnMessageHandler OnMessage;
        public event OnLogOutHandler OnLogOut;
        public event OnLogOutAllHandler OnLogOutAll;
        public event OnFetchBuddyListHandler OnGetBuddyList;
        public event OnBuddyApproveHandler OnBuddyApprove;
        public event OnAddBuddyHandler OnAddBuddy;
        public event OnResponseHandler OnResponse;
        public event OnResponseTypeHandler OnResponseType;

        TcpClient client;
        StreamWriter writer;
        readonly object sendLock = new object();

        public string ServerName = ConfigurationManager.AppSettings["MessengerServer"] ?? "localhost";
        public int Port = int.Parse(ConfigurationManager.AppSettings["MessengerPort"] ?? "5090");

        /// <summary>Connects to the gateway and starts reading its responses on a background thread.</summary>
        public void ConnectServer()
        {
            try
            {
                client = new TcpClient(ServerName, Port);
                writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                            Process(line);
                    }
                    catch (Exception ex) { if (OnErrorLog != null) OnErrorLog("AllInOneMessenger: " + ex.Message); }
                    if (OnLogOutAll != null) OnLogOutAll();
                });
                thread.IsBackground = true;
                thread.Name = "AllInOneMessengerReader";
                thread.Start();
            }
            catch (Exception ex)
            {
                if (OnError != null) OnError("Unable to connect to the messenger server.");
                if (OnException != null) OnException(ex);
            }
        }

        public void Login(IMServers im, string userID, string password, string mode)
        {
            Send(Request("Login", im, userID, "Password", password, "Mode", mode));
        }

        public void LogOut(IMServers im, string userID)
        {
            Send(Request("LogOut", im, userID));
        }

        public void SendMessage(IMServers im, string userID, string to, string message)
        {
            Send(Request("Message", im, userID, "To", to, "Message", message));
        }

        public void AddFriend(IMServers im, string userID, string friend, FriendShipType type, string group, string message)
        {
            Send(Request("Friend", im, userID, "Friend", friend, "FriendShip", type.ToString(), "Group", group, "Message", message));
        }

        public void AddGroup(IMServers im, string userID, string group, GroupType type, string friend, string newGroup)
        {
            Send(Request("Group", im, userID, "Group", group, "GroupType", type.ToString(), "Friend", friend, "NewGroup", newGroup));
        }

        public void Typing(IMServers im, string userID, string to, TypingType type)
        {
            Send(Request("Typing", im, userID, "To", to, "TypingType", type.ToString()));
        }

        public void ChangeStatus(IMServers im, MessengerStatus status)
        {
            Send(Request("Status", im, null, "Status", status.ToString()));
        }

        /// <summary>
        /// One request line: {"Action":..,"IM":"yah","Login":..} and the given name/value pairs.
        /// </summary>
        public static string Request(string action, IMServers im, string userID, params string[] fields)
        {
            JObject request = new JObject { ["Action"] = action, ["IM"] = Utility.Code(im) };
            if (userID != null) request["Login"] = userID;
            for (int i = 0; i + 1 < fields.Length; i += 2)
                request[fields[i]] = fields[i + 1] ?? string.Empty;
            return request.ToString(Formatting.None);
        }

        void Send(string line)
        {
            try
            {
                if (writer == null) throw new InvalidOperationException("The messenger server is not connected.");
                lock (sendLock) writer.WriteLine(line);
            }
            catch (Exception ex)
            {
                if (OnErrorLogger != null) OnErrorLogger("AllInOneMessenger: " + ex.Message);
                if (OnException != null) OnException(ex);
            }
        }

        /// <summary>
        /// Hands one response line to the event of its kind: {"Response":"BuddyList","IM":"yah",
        /// "Items":[{"Name":..,"Group":..,"Status":..}]}. "Error" and "Progress" carry a Text and go to
        /// OnResponseType with their kind lower-cased; a kind no event takes goes to OnResponse.
        /// </summary>
        public void Process(string line)
        {
            try
            {
                JObject response = JObject.Parse(line);
                string kind = (string)response["Response"] ?? string.Empty;
                string im = (string)response["IM"] ?? string.Empty;
                JArray items = response["Items"] as JArray ?? new JArray();
                switch (kind)
                {
                    case "LoginResponse": if (OnLoginResponse != null) OnLoginResponse(items.ToObject<List<LoginResponse>>()); break;
                    case "LoginSucessful": if (OnLoginSucessful != null) OnLoginSucessful(items.ToObject<List<Buddies>>()); break;
                    case "BuddyList": if (OnGetBuddyList != null) OnGetBuddyList(im, items.ToObject<List<Buddy>>()); break;
                    case "UpdateBuddy": if (OnUpdateBuddyList != null) OnUpdateBuddyList(items.ToObject<List<UpdateBuddy>>()); break;
                    case "Typing": if (OnTyping != null) OnTyping(items.ToObject<List<Typing>>()); break;
                    case "RenameGroup": if (OnRenameGroup != null) OnRenameGroup(items.ToObject<List<RenameGroup>>()); break;
                    case "RemoveGroup": if (OnRemoveGroup != null) OnRemoveGroup(items.ToObject<List<RemoveGroup>>()); break;
                    case "MoveContact": if (OnMoveContact != null) OnMoveContact(items.ToObject<List<MoveContact>>()); break;
                    case "Message": if (OnMessage != null) OnMessage(items.ToObject<List<TextMessage>>(), (string)response["Date"]); break;
                    case "LogOut": if (OnLogOut != null) OnLogOut(items.ToObject<List<LogOut>>()); break;
                    case "LogOutAll": if (OnLogOutAll != null) OnLogOutAll(); break;
                    case "BuddyApprove": if (OnBuddyApprove != null) OnBuddyApprove(items.ToObject<List<BuddyApprove>>()); break;
                    case "AddBuddy": if (OnAddBuddy != null) OnAddBuddy(items.ToObject<List<AddBuddy>>()); break;
                    case "Error":
                    case "Progress": if (OnResponseType != null) OnResponseType(im, kind.ToLower(), (string)response["Text"]); break;
                    default: if (OnResponse != null) OnResponse(Utility.GetIM(im), line); break;
                }
            }
            catch (Exception ex)
            {
                if (OnException != null) OnException(ex);
            }
        }
    }
}
