/*
 * Keeps chat contacts in named groups and tells bound views when a group's values change. A CGroup
 * owns a Contacts collection that must be assigned before AddContact, RemoveContact or EditContact
 * run, since the constructor leaves it null. AddContact skips names already present and subscribes
 * the group to each added contact, so a contact's ShowOffline change makes the group raise
 * CntGroupName again; RemoveContact undoes that subscription. EditContact copies incoming values
 * onto the contact with the same name. CntGroupName builds the label shown for the group from the
 * group name and counts taken over its contacts. CArchiveMsgDetail is a separate notifying row for
 * one archived message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    public class CGroup : INotifyPropertyChanged 
    {
        String groupName, serviceName;
        Boolean isselected;
        /// <summary>
        /// Cache for the label built by the CntGroupName getter; it stays null until one build
        /// succeeds and keeps the last good label when a later build fails.
        /// </summary>
        String cntGroupName;
        /// <summary>
        /// Null until the Contacts setter is called.
        /// </summary>
        ObservableCollectionEx<CContact> contacts;

        public String GroupName
        {
            get
            {
                return groupName;
            }
            set
            {
                // The label in CntGroupName embeds the group name, so a rename also raises
                // CntGroupName for any view showing the label.
                groupName = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("GroupName"));
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CntGroupName"));
            }
        }
        public String ServiceName
        {
            get
            {
                return serviceName;
            }
            set
            {
                serviceName = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ServiceName"));
            }
        }
        /// <summary>Whether the group takes part in the house service (its InvolveTiger flag is "Y").</summary>
        public bool IsTiger { get; set; }
        /// <summary>The chat details entry of the service the group was read from.</summary>
        public IM_Details IMDetails { get; set; }
        public Boolean IsSelected
        {
            get
            {
                return isselected;
            }
            set
            {
                isselected = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
            }
        }

        public ObservableCollectionEx<CContact> Contacts
        {
            get 
            {
                return contacts;
            }
            // Assigning a collection raises no event and subscribes to none of its contacts, so
            // only contacts added later through AddContact refresh the label when their
            // ShowOffline changes.
            set
            {
                contacts = value;
            }
        }

        /// <summary>
        /// The groups the messenger keeps for itself (All Clients, Default RM), which the user
        /// cannot add contacts to or take them from.
        /// </summary>
        public bool IsDefaultGroup
        {
            // Compares the trimmed, lower-cased name, so " Default RM " also counts as a default
            // group; a null name returns false.
            get { return groupName != null && (groupName.Trim().ToLower() == "all clients" || groupName.Trim().ToLower() == "default rm"); }
        }

        /// <summary>
        /// Builds the label from the name and counts over a copy of Contacts. Example: 5 contacts,
        /// 2 of them with Status "3", and 1 with ShowOffline true gives "Name (3/5)". With no
        /// ShowOffline contact it gives "Name (3)". An empty group gives "Name (0)".
        /// </summary>
        public String CntGroupName
        {
            get
            {
                List<CContact> conts;
                Int32 activeCnt, totalCnt, offlineCnt;

                try
                {
                    // Copies the contacts into a list so the three counts below all run over the
                    // same set of contacts.
                    conts = new List<CContact>(this.Contacts);
                    lock (conts)
                    {
                        // Any contact whose Status is anything but "3" counts as active, including
                        // a contact whose Status is null.
                        activeCnt = conts.Count(x => x.Status != "3");
                        totalCnt = conts.Count;
                        offlineCnt = conts.Count(x => x.ShowOffline == true);
                    }
                    if (totalCnt == 0)
                    {
                        cntGroupName = groupName + " (" + activeCnt + ")";
                    }
                    else
                    {
                        // The "active/total" form is used only while at least one contact has
                        // ShowOffline set. Otherwise only the active count is shown.
                        if (offlineCnt > 0)
                        {
                            cntGroupName = groupName + " (" + activeCnt + "/" + totalCnt + ")";
                        }
                        else
                        {
                            cntGroupName = groupName + " (" + activeCnt + ")";
                        }
                    }
                }
                catch (Exception e)
                {
                    // When the build throws, for example because Contacts is null, the error is
                    // printed and the getter returns the label from the last good build, which may
                    // still be null.
                    Console.WriteLine(e.ToString());
                }
                finally
                {
                    conts = null;
                }
                return cntGroupName;
            }
        }

        /// <summary>
        /// Subscribed to each contact that AddContact adds. It acts only on a ShowOffline change,
        /// because that value picks which label form CntGroupName builds. It ignores every other
        /// property name.
        /// </summary>
        private void CGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyName)
                {
                    case "ShowOffline":
                        
                        if (PropertyChanged != null)
                            PropertyChanged(this, new PropertyChangedEventArgs("CntGroupName"));
                        break;
                }
                
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public CGroup()
        {
        }

        /// <summary>
        /// Adds the contact unless one with the same trimmed, case-insensitive ContactName is
        /// already there. A duplicate returns early and raises no event. A null name in either
        /// contact throws, and the exception is caught and printed without adding anything.
        /// </summary>
        public void AddContact(CContact contact)
        {
            Int32 icnt;
            try
            {
                icnt = Contacts.Count(x => x.ContactName.Trim().ToLower() == contact.ContactName.Trim().ToLower());
                if (icnt > 0)
                    return;
                if (icnt == 0)
                {
                    // The group subscribes before the contact goes into the collection, so any
                    // contact in the collection added through this method is already hooked.
                    contact.PropertyChanged += new PropertyChangedEventHandler(CGroup_PropertyChanged);
                    Contacts.Add(contact);
                }
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CntGroupName"));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Unsubscribes and raises CntGroupName only when Remove reports that the contact was
        /// found. This method has no try/catch, so when Contacts is null the exception reaches the
        /// caller.
        /// </summary>
        public void RemoveContact(CContact contact)
        {
                if (Contacts.Remove(contact))
                {
                    // A new delegate works for the unsubscribe because C# delegates with the same
                    // target and method compare equal.
                    contact.PropertyChanged -= new PropertyChangedEventHandler(CGroup_PropertyChanged);
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("CntGroupName"));
                }
        }

        /// <summary>
        /// Finds the contact with the same trimmed, case-insensitive ContactName and copies the
        /// incoming values onto it. Each text field changes only when the values differ after
        /// trimming and lower-casing. For example, a stored NickName "Abc" is kept when "abc "
        /// arrives.
        /// </summary>
        public void EditContact(CContact contact)
        {
            IEnumerable<CContact> cont;
            // The query is lazy, so each ElementAt(0) below scans Contacts again. The fields it
            // matches on must keep matching while this method runs.
            cont = Contacts.Where(x => x.ContactName.Trim().ToLower() == contact.ContactName.Trim().ToLower());
            try
            {
                if (cont.Count() > 0)
                {
                    (cont.ElementAt(0)).ContactName = contact.ContactName;

                    // A null Accepted resets the stored value to "N". CustID, Email and NickName
                    // below reset to an empty string instead.
                    if (contact.Accepted != null)
                    {
                        if (cont.ElementAt(0).Accepted == null)
                            cont.ElementAt(0).Accepted = contact.Accepted;
                        else if (cont.ElementAt(0).Accepted.Trim().ToLower() != contact.Accepted.Trim().ToLower())
                        {
                            cont.ElementAt(0).Accepted = contact.Accepted;
                        }
                    }
                    else
                        cont.ElementAt(0).Accepted = "N";
                    if (contact.CustID != null)
                    {
                        if (cont.ElementAt(0).CustID == null)
                            cont.ElementAt(0).CustID = contact.CustID;
                        else if (cont.ElementAt(0).CustID.Trim().ToLower() != contact.CustID.Trim().ToLower())
                            cont.ElementAt(0).CustID = contact.CustID;
                    }
                    else
                        cont.ElementAt(0).CustID = string.Empty;
                    if (contact.Email != null)
                    {
                        if (cont.ElementAt(0).Email == null)
                            cont.ElementAt(0).Email = contact.Email;
                        else if (cont.ElementAt(0).Email.Trim().ToLower() != contact.Email.Trim().ToLower())
                            cont.ElementAt(0).Email = contact.Email;
                    }
                    else
                        cont.ElementAt(0).Email = string.Empty;
                    // GroupName and Status are compared without null checks. A null value throws
                    // here, and the catch leaves the fields copied before this point already
                    // changed.
                    if (cont.ElementAt(0).GroupName.Trim().ToLower() != contact.GroupName.Trim().ToLower())
                        cont.ElementAt(0).GroupName = contact.GroupName;
                    if (contact.NickName != null)
                    {
                        if (cont.ElementAt(0).NickName == null)
                            cont.ElementAt(0).NickName = contact.NickName;
                        else if (cont.ElementAt(0).NickName.Trim().ToLower() != contact.NickName.Trim().ToLower())
                            cont.ElementAt(0).NickName = contact.NickName;
                    }
                    else
                        cont.ElementAt(0).NickName = string.Empty;
                    // A null S2KID, and a null Blocked just below, is copied through as null
                    // rather than replaced.
                    if (contact.S2KID != null)
                    {
                        if (cont.ElementAt(0).S2KID == null)
                            cont.ElementAt(0).S2KID = contact.S2KID;
                        else if (cont.ElementAt(0).S2KID.Trim().ToLower() != contact.S2KID.Trim().ToLower())
                            cont.ElementAt(0).S2KID = contact.S2KID;
                    }
                    else
                        cont.ElementAt(0).S2KID = contact.S2KID;
                        if (contact.Blocked != null)
                    {
                        if (cont.ElementAt(0).Blocked == null)
                            cont.ElementAt(0).Blocked = contact.Blocked;
                        else if (cont.ElementAt(0).Blocked.Trim().ToLower() != contact.Blocked.Trim().ToLower())
                            cont.ElementAt(0).Blocked = contact.Blocked;
                    }
                    else
                        cont.ElementAt(0).Blocked = contact.Blocked;
                    if (cont.ElementAt(0).Status.Trim().ToLower() != contact.Status.Trim().ToLower())
                        cont.ElementAt(0).Status = contact.Status;
                    // ShowOffline is copied every time, and through the contact's own event this
                    // can also make the group raise CntGroupName.
                    cont.ElementAt(0).ShowOffline = contact.ShowOffline;
                }
                // Raised even when no contact matched, so views re-read the label after every
                // edit.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CntGroupName"));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        void Contacts_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// One archived chat message. Each setter stores its value and raises PropertyChanged under its
    /// own property name only.
    /// </summary>
    public class CArchiveMsgDetail : INotifyPropertyChanged
    {
        String msgdate, contactName, nickName, message;
        DateTime dateTime;
        public String MsgDate
        {
            get
            {
                return msgdate;
            }
            set
            {
                msgdate = value;
                if(PropertyChanged != null)
                    PropertyChanged(this,new PropertyChangedEventArgs("MsgDate"));
            }
        }
        /// <summary>
        /// Set separately from the MsgDate text, and neither setter updates the other value.
        /// </summary>
        public DateTime MsgDateTime
        {
            get
            {
                return dateTime;
            }
            set
            {
                dateTime = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MsgDateTime"));
            }
        }
        public String ContactName
        {
            get
            {
                return contactName;
            }
            set
            {
                contactName = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ContactName"));
            }
        }
        public String NickName
        {
            get
            {
                return nickName;
            }
            set
            {
                nickName = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("NickName"));
            }
        }
        public String Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Message"));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
