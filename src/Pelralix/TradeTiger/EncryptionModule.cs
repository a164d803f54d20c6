using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The saved sign-in as the main window's start-up reads it: the log-in details it keeps encrypted in the window's hidden
    /// text (the program's own CXceed encryption of saved passwords) and the user's web key ID.
    /// </summary>
    public static class EncryptionModule
    {
        /// <summary>The saved sign-in's log-in ID, encrypted; null when there is no sign-in.</summary>
        public static string EncryptTT410(StayLoggedIn loggedIn)
        {
            if (loggedIn == null || loggedIn.LoginId == null)
                return null;
            return new CXceed().Encrypt(loggedIn.LoginId);
        }

        /// <summary>The web key ID of the saved sign-in: its log-in ID.</summary>
        public static string GetWebKeyID(StayLoggedIn loggedIn)
        {
            return loggedIn == null ? null : loggedIn.LoginId;
        }
    }
}
