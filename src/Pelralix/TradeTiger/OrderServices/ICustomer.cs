/*
 * Customer identity fields; IOrder inherits this interface, so every order exposes them.
 */
#region using directives
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public interface ICustomer
    {
        string CustomerName { get; set; }
        string CustomerID { get; set; }
        string S2kID { get; set; }
        string DPID { get; set; }
        string DPClientID { get; set; }
    }
}
