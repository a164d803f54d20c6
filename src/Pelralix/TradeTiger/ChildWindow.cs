using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's one handler of a client chosen by code (MainWindow.cmbPBClientList_KeyDown: a client typed by a
    /// dealer, or not in an admin's client list).
    /// </summary>
    public class ChildWindow
    {
        private static ChildWindow single;

        private readonly TradeTigerClient client;

        private ChildWindow(TradeTigerClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// The one handler for the given client.
        /// </summary>
        public static ChildWindow GetSingleChildClass(TradeTigerClient client)
        {
            if (single == null || single.client != client)
            {
                single = new ChildWindow(client);
            }
            return single;
        }

        /// <summary>
        /// Makes the client of the given code the selected one (UserInfo.ClientCustId, and its name from the user's
        /// client list when the list holds it) and clears the client's screens of the previous client.
        /// </summary>
        public void ProcessingOnNewCodeCD(string code, bool isFromList)
        {
            AdminUserInfo info = UserInfo.ClientList.Find(c => c != null && c.CustomerID == code);
            UserInfo.ClientCustId = code;
            UserInfo.ClientCustName = info == null ? string.Empty : info.CustomerName;
            client.ResetValuesOnCustomerSelectionChange();
        }
    }
}
