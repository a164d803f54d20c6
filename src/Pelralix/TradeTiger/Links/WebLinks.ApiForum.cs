namespace Pelralix.TradeTiger.Links
{
    public static partial class WebLinks
    {
        /// <summary>
        /// The API forum page of a section for the logged-in user: the address template of this name in the settings,
        /// filled with the section code, the demo flag (Y or N), the log-in ID and the session ID.
        /// </summary>
        public static string APIForumLink(string section, string demoUser, string loginId, string sessionId) => string.Format(Link(), section, demoUser, loginId, sessionId);
    }
}
