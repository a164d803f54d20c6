using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>Builds the bulk order request for an order placed from the Excel sheet.</summary>
    public interface IOrderExcel
    {
        BulkOrderRequestCommodity PopulateAdvanceOrder(OrderInfo orderInfo);
    }
}
