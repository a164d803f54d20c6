using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// One price band of the order settings: orders priced from LowerPrice up to UpperPrice take
    /// Qty. OrderSetting keeps its buy and sell bands and its two entry objects as these.
    /// </summary>
    [Serializable]
    public class OrderStockPrice : IOrderStockPrice
    {
        public decimal LowerPrice { get; set; }
        public decimal UpperPrice { get; set; }
        public Int64 Qty { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
