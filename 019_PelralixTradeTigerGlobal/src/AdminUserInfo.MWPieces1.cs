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
  }
}
