namespace Pelralix.TradeTiger.Links
{
    public static partial class WebLinks
    {
        /// <summary>The chat page of a logged-in user (Chat With Us, MainWindow.OpenChatWithUs), its address template in the settings filled with the customer and login ids.</summary>
        public static string LinkChatWithUsAfterLogin(string customerId, string loginId) => string.Format(Link(), customerId, loginId);

        /// <summary>The commodity app's chat page of a logged-in user (Chat With Us, MainWindow.OpenChatWithUs), its address template in the settings filled with the customer id.</summary>
        public static string LinkChatwithAfterLoginComm(string customerId) => string.Format(Link(), customerId);
    }
}
