/*
 * The exchange selects an exchange-specific factory, and the order type, plan and product type are
 * passed on to it unchanged. The product type defaults to EMF when the caller omits it.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public class OrderFactory
    {
        /// <summary>
        /// The private constructor blocks instantiation, so the class is used only through its
        /// static method.
        /// </summary>
        private OrderFactory()
        { }

        public static IOrder GetOrderObject(Exchange exchange, AdvOrderType orderType, IPlan plan, ProductType productType = ProductType.EMF)
        {
            AbstractOrderFactory orderFactory = null;

            switch (exchange)
            {
                case Exchange.BSE: orderFactory = new BCOrderFactory(); break;
                case Exchange.MCX: orderFactory = new MXOrderFactory(); break;
                case Exchange.NSECURR: orderFactory = new RNOrderFactory(); break;
                case Exchange.NSEFO: orderFactory = new NFOrderFactory(); break;
                case Exchange.MCXCURR: orderFactory = new RMOrderFactory(); break;
                case Exchange.NCDEX: orderFactory = new NXOrderFactory(); break;
                case Exchange.NSE: orderFactory = new NCOrderFactory(); break;
                case Exchange.BSEFO: orderFactory = new BFOrderFactory(); break;
            }

            // An exchange with no matching case returns null rather than throwing, so callers must
            // check the result.
            if (orderFactory == null) return null;

            return orderFactory.GetOrder(orderType, plan, productType);
        }
    }
}
