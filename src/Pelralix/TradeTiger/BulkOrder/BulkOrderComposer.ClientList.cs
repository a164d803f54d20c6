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
        /// Takes the admin's client list for the composer's rows: their ids are the composer's customers
        /// (lstBoxCustomerList, which Enter needs before it sends) and the accounts an order is sent for (cmbAccountID),
        /// the first of them chosen.
        /// </summary>
        public void SetClientList(List<AdminUserInfo> clientList)
        {
            ClientList = clientList;
            lstBoxCustomerList.Items.Clear();
            cmbAccountID.Items.Clear();
            foreach (AdminUserInfo client in clientList ?? new List<AdminUserInfo>())
            {
                lstBoxCustomerList.Items.Add(client.CustomerID);
                cmbAccountID.Items.Add(client.CustomerID);
            }
            cmbAccountID.SelectedIndex = cmbAccountID.Items.Count > 0 ? 0 : -1;
        }
    }
}
