namespace Pelralix.Chat
{
    /// <summary>
    /// The messenger user's own sign-in state, handed by the messenger window to the contact list
    /// (Messenger.SetLogin). AvailableStatus is 1 available, 2 busy, 3 invisible (the status combo's
    /// index plus one); IsMessengerLogin is 1 while signed in to the messenger, 0 after sign-out.
    /// </summary>
    public class CLogin
    {
        public string LoginName { get; set; }
        public int AvailableStatus { get; set; }
        public int IsMessengerLogin { get; set; }
        /// <summary>The chat session the contact and group menus read (users, selection, mode).</summary>
        public CChat Chat { get; } = new CChat();
        /// <summary>True when a conference is invited from a group, false from picked contacts.</summary>
        public bool ConferenceGroup { get; set; }
    }
}
