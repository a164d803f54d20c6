using System;
using System.ComponentModel;

namespace Pelralix.Chat
{
    /// <summary>
    /// One contact of a messenger service, as the groups (CGroup), the service store (ServiceData)
    /// and the contact list show it. Status "3" is offline; any other status counts as active.
    /// Every property notifies, so the tree and the group labels follow changes.
    /// </summary>
    public class CContact : INotifyPropertyChanged, ICloneable
    {
        string contactName, groupName, status, im, blocked, nickName, accepted, s2kid, custID, email;
        bool isSelected, showOffline;

        public string ContactName { get { return contactName; } set { contactName = value; Notify("ContactName"); Notify("CntNickName"); } }
        public string GroupName { get { return groupName; } set { groupName = value; Notify("GroupName"); } }
        public string Status { get { return status; } set { status = value; Notify("Status"); } }
        public string IM { get { return im; } set { im = value; Notify("IM"); } }
        public string Blocked { get { return blocked; } set { blocked = value; Notify("Blocked"); } }
        public string NickName { get { return nickName; } set { nickName = value; Notify("NickName"); Notify("CntNickName"); } }
        public string Accepted { get { return accepted; } set { accepted = value; Notify("Accepted"); } }
        public string S2KID { get { return s2kid; } set { s2kid = value; Notify("S2KID"); } }
        public string CustID { get { return custID; } set { custID = value; Notify("CustID"); } }
        public string Email { get { return email; } set { email = value; Notify("Email"); } }
        public bool IsSelected { get { return isSelected; } set { isSelected = value; Notify("IsSelected"); } }
        public bool ShowOffline { get { return showOffline; } set { showOffline = value; Notify("ShowOffline"); } }
        public bool Alert { get; set; }
        public bool IsBlock { get; set; }
        public bool IsPriority { get; set; }
        public string UserId { get; set; }
        public string AccName { get; set; }

        /// <summary>The name the list shows: the nick name where one is set, else the contact name.</summary>
        public string CntNickName
        {
            get { return string.IsNullOrEmpty(nickName) || nickName.Trim().Length == 0 ? contactName : nickName; }
        }

        /// <summary>Whether the contact is signed in and visible (any status but "3", offline).</summary>
        public bool IsIMVisible
        {
            get { return status != "3"; }
        }

        /// <summary>The short code of the contact's service ("sski", "yah", ...), looked up from IM.</summary>
        public string IMShortName
        {
            get { return ServiceData.Reference.FetchIMCode(im); }
        }

        public object Clone()
        {
            CContact contact = (CContact)MemberwiseClone();
            contact.PropertyChanged = null;
            return contact;
        }

        void Notify(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
