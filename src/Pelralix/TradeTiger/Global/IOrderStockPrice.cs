/*
 * Cloneable price band with a quantity; nothing here requires LowerPrice to be at or below
 * UpperPrice.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public interface IOrderStockPrice : ICloneable
    {
        decimal LowerPrice { get; set; }
        decimal UpperPrice { get; set; }

        Int64 Qty { get; set; }
    }
}
