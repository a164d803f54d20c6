using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Global
{
  public partial class AdminUserInfo
  {
    /// <summary>
    /// The customer id of the given client (empty for none): the id MainWindow.cmbPBClientList_KeyDown looks the
    /// client up and sends its request with.
    /// </summary>
    public static string GetCustWithCustomerId(AdminUserInfo info)
    {
      return info == null ? string.Empty : info.CustomerID;
    }

    /// <summary>
    /// The client's name and id, "Name(Id)" as the client box's caption shows a user, for the MF report window's title.
    /// </summary>
    public static string GetCustNameNId(AdminUserInfo info)
    {
      return info == null ? string.Empty : info.CustomerName + "(" + info.CustomerID + ")";
    }

    /// <summary>
    /// The client of the given id in the user's client list (UserInfo.ClientList), as the customer information the
    /// selection hands on; null when the list holds no such client (MainWindow.cmbPBClientList_KeyDown).
    /// </summary>
    public static CustomerInformation GetCustomerInformationFromCustomerCollection(string custId)
    {
      AdminUserInfo info = UserInfo.ClientList.FirstOrDefault(c => c != null && c.CustomerID == custId);
      return info == null ? null : new CustomerInformation { CustId = info.CustomerID, CustomerName = info.CustomerName };
    }

    /// <summary>
    /// Makes the given client the selected one, where the program keeps the selected client's id and name
    /// (UserInfo.ClientCustId, UserInfo.ClientCustName), for the requests sent on the given trade exchange.
    /// </summary>
    public static void SelectCustomerOnCustomerMarketClientInfoRequest(GETExchange exchange, CustomerInformation info)
    {
      UserInfo.ClientCustId = info.CustId;
      UserInfo.ClientCustName = info.CustomerName;
    }

    /// <summary>
    /// Whether the given client is the selected one (UserInfo.ClientCustId).
    /// </summary>
    public static bool IsSelectedAdminCustomer(CustomerInformation info)
    {
      return info != null && info.CustId == UserInfo.ClientCustId;
    }

    /// <summary>
    /// The code the client of the given id is shared under (codeSharing: client id to code), or the id itself when it
    /// is not shared (MainWindow.cmbPBClientList_KeyDown hands it to ChildWindow.ProcessingOnNewCodeCD).
    /// </summary>
    public static string GetCustomerIdAndCodeSharing(Dictionary<string, string> codeSharing, string custId)
    {
      string code;
      return codeSharing != null && custId != null && codeSharing.TryGetValue(custId, out code) ? code : custId;
    }
  }
}
