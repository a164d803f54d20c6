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
    }
}
