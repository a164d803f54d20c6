using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The cash margin calculators shared by the order screens, one per exchange and product, made on first use.
    /// </summary>
    public static class GlobalDataDic
    {
        private static readonly Dictionary<Tuple<Exchange, ProductType>, ICashMarginCalc> cashMargins = new Dictionary<Tuple<Exchange, ProductType>, ICashMarginCalc>();

        public static ICashMarginCalc GetCashMarginInstance(Exchange exchange, ProductType productType)
        {
            lock (cashMargins)
            {
                var key = Tuple.Create(exchange, productType);
                ICashMarginCalc margin;
                if (!cashMargins.TryGetValue(key, out margin))
                    cashMargins[key] = margin = new CashRiskMargin { Exchange = exchange, ProductType = productType };
                return margin;
            }
        }
    }
}
