/*
 * Turns a list of order details into one commodity bulk-order request.
 */
namespace Pelralix.TradeTiger.Order
{
    public interface IOrderAPI
    {
        Global.BulkOrderRequestCommodity PopulateBulkOrderRequestCommodity(System.Collections.Generic.List<Global.OrderInfo> orderInfo);
    }
}
