using System.Collections.Generic;
using System.Linq;

namespace Pelralix.Chat
{
    /// <summary>
    /// The signed-in user's chat session as the contact and group menus read it:
    /// its groups are the groups of every service in the service store (ServiceData), its users the
    /// contacts of those groups; Mode is what the send window opens for (message, order, SMS).
    /// </summary>
    public class CChat
    {
        public const int cnModeMessenger = 0;
        public const int cnModeOrder = 1;
        public const int cnModeSMS = 2;

        public int Mode { get; set; }
        public CContact SelectedUser { get; set; }

        public IEnumerable<CGroup> UserGroups
        {
            get { return ServiceData.Reference.lstServicegrp.Where(s => s.ServiceGroup != null).SelectMany(s => s.ServiceGroup); }
        }

        public IEnumerable<CContact> Users
        {
            get { return UserGroups.Where(g => g.Contacts != null).SelectMany(g => g.Contacts); }
        }

        /// <summary>The send window's tabs take their labels from the mode; the messenger keeps none.</summary>
        public void ResetTabLabels()
        {
        }
    }
}
