using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class NormalOrder
    {
        /// <summary>
        /// The value the order id, executed price and executed quantity start from before any report fills them.
        /// </summary>
        private const string globelstring = "";

        /// <summary>
        /// 1 when an EDIS approval applies to the order (delivery on a cash exchange), else 0.
        /// </summary>
        private static int GetEDISApprovalAppliedStatus(Exchange exchange, ProductType productType)
        {
            return (exchange == Exchange.NSE || exchange == Exchange.BSE) && productType == ProductType.Investment ? 1 : 0;
        }
    }
}
