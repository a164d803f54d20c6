/*
 * Extends the margin contract for derivatives with a titled lot quantity, which may be null, and a
 * span value.
 */
#region using directives
using System;
using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public interface IDerivativeMarginCalc:IMargin,ICloneable
    {
        string LotQtyTitle { get; set; }
        Nullable<int> LotQty { get; set; }

        decimal SpanValue { get; set; }
    }
}
