using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class App
    {
        /// <summary>
        /// The client an admin last chose in the ribbon's client list (MainWindow.cmbPBClientList_KeyDown sets and reads it).
        /// </summary>
        public static AdminUserInfo CurrentClientInfo { get; set; }

        /// <summary>
        /// The logged-in user's name as UserInfo holds it (first, middle and last name), the name part of the client
        /// box's own caption "Name(LoginID) - " that MainWindow.cmbPBClientList_KeyDown compares with.
        /// </summary>
        public static string CustomerName
        {
            get { return string.Join(" ", new[] { UserInfo.FirstName, UserInfo.MiddleName, UserInfo.LastName }.Where(n => !string.IsNullOrEmpty(n))); }
        }
    }
}
