/*
 * Declares the factory contract that builds an IOrder from an advanced order type, plan and
 * product type.
 */
namespace Pelralix.TradeTiger.OrderServices
{
    using Pelralix.TradeTiger.Global;

    public abstract class AbstractOrderFactory
    {
        protected AbstractOrderFactory()
        {
        }

        public abstract IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType);
    }
}
