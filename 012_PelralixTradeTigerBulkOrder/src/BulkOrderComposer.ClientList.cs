using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    public partial class BulkOrderComposer
    {
        /// <summary>
        /// The clients of the logged-in admin, given to the composer when the client list arrives.
        /// </summary>
        public List<AdminUserInfo> ClientList { get; private set; }

        /// <summary>
        /// Takes the admin's client list for the composer's rows.
        /// </summary>
        public void SetClientList(List<AdminUserInfo> clientList)
        {
            ClientList = clientList;
        }
    }
}
