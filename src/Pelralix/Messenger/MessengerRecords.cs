using System;

namespace Pelralix.Messenger
{
    /// <summary>
    /// An outside IM account as the sign-in window keeps it: the saved name and password, the
    /// sign-in choices, and whether a sign-in for it is under way.
    /// </summary>
    [Serializable]
    public class LoginCompress
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsRemember { get; set; }
        public bool IsLoginAuto { get; set; }
        public bool IsVisible { get; set; }
        public bool IsLoging { get; set; }
    }

    /// <summary>A sign-in waiting its turn: one is sent each time the previous one is answered.</summary>
    public class LoginRequest
    {
        public string IM { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string VisibleStatus { get; set; }
    }

    /// <summary>A message that arrived while the user was away, as the offline window lists it.</summary>
    public class COfflineMsgs
    {
        public string LoginName { get; set; }
        public string DateTime { get; set; }
        public string Message { get; set; }
        public string ActualMsg { get; set; }
        public string MessageTag { get; set; }
    }

    /// <summary>
    /// A line of the corner pop-up: the contact, its service and status, and the text shown,
    /// which is the contact's status change unless a text is given.
    /// </summary>
    public class PopupItem
    {
        string message;
        public string ContactName { get; set; }
        public string IM { get; set; }
        public string Status { get; set; }

        public string Message
        {
            get { return message ?? ContactName + (Status == "1" ? " is online" : " is offline"); }
            set { message = value; }
        }
    }
}
