/*
 * Builds an order object for one exchange from an AdvOrderType, a plan and a product type. Each
 * AbstractOrderFactory subclass maps the order type to one of the OrderFactoryUtility builders
 * with its own exchange fixed, then stamps the result with GeneralParameters.iTC64Id as the
 * original platform. The NSE and BSE cash factories split TSL and BracketTSL by whether the
 * product is MTF, and add a CTCL id to cash stop orders. The derivative, commodity and currency
 * factories support fewer order kinds and often force EMF whatever product is passed.
 * OrderFactory.GetOrderObject picks the factory by exchange, and only the two cash factories leave
 * the order null from their switch, for order types they do not handle.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// NSE cash orders: Normal and Cover both become normal orders, and unknown types give null.
    /// </summary>
    public class NCOrderFactory : AbstractOrderFactory
    {
        /// <summary>
        /// Product type only changes the choice of builder for TSL and BracketTSL. Normal, Bracket
        /// and Cover pass it to the builder unchanged.
        /// </summary>
        public override IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            IOrder order = null;

            switch (orderType)
            {
                case AdvOrderType.Normal:
                    {
                        order = OrderFactoryUtility.GetNormalOrder(Exchange.NSE, productType, plan);
                    }
                    break;

                case AdvOrderType.TSL:
                    {
                        // MTF uses the plain stop order; every other product takes the cash
                        // variant plus a CTCL id.
                        if (productType == ProductType.MTF)
                            order = OrderFactoryUtility.GetOnStopOrder(Exchange.NSE, productType, plan);
                        else
                        {
                            order = OrderFactoryUtility.GetCashOnStopOrder(Exchange.NSE, productType, plan);
                            // SetCTCLID is called only after the cash stop builder. MTF TSL orders
                            // and all bracket TSL orders get no CTCL id here.
                            OrderFactoryUtility.SetCTCLID(order, productType);
                        }
                    }
                    break;

                case AdvOrderType.Bracket:
                    {
                        // Bracket always uses the trigger builder, MTF included, unlike TSL and
                        // BracketTSL, which split on MTF.
                        order = OrderFactoryUtility.GetOnTriggerOrder(Exchange.NSE, productType, plan);
                    }
                    break;

                case AdvOrderType.BracketTSL:
                    {
                        // This is the same MTF split as TSL, but the cash variant gets no
                        // SetCTCLID call.
                        if (productType == ProductType.MTF)
                            order = OrderFactoryUtility.GetOnTriggerStopOrder(Exchange.NSE, productType, plan);
                        else
                            order = OrderFactoryUtility.GetCashOnTriggerStopOrder(Exchange.NSE, productType, plan);
                    }
                    break;

                case AdvOrderType.Cover:
                    {
                        // Cover calls the same builder with the same arguments as Normal. The
                        // order type itself is never passed to the builder.
                        order = OrderFactoryUtility.GetNormalOrder(Exchange.NSE, productType, plan);
                    }
                    break;

                default:
                    // Any AdvOrderType without a case above ends here, so callers of this factory
                    // must handle a null result.
                    order = null;
                    break;
            }

            // Platform is set only when an order was built, because the default branch yields
            // null.
            if (order != null) OrderFactoryUtility.SetOriginalPlatForm(order, GeneralParameters.iTC64Id);

            return order;
        }
    }

    /// <summary>
    /// BSE cash mirrors NCOrderFactory case for case, differing only in the exchange.
    /// </summary>
    public class BCOrderFactory : AbstractOrderFactory
    {
        /// <summary>
        /// The switch below matches NCOrderFactory case for case. A change to either one's
        /// branching should be made in both, or NSE and BSE cash orders will diverge.
        /// </summary>
        public override IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            IOrder order = null;

            switch (orderType)
            {
                case AdvOrderType.Normal:
                    {
                        order = OrderFactoryUtility.GetNormalOrder(Exchange.BSE, productType, plan);
                    }
                    break;

                case AdvOrderType.TSL:
                    {
                        if (productType == ProductType.MTF)
                            order = OrderFactoryUtility.GetOnStopOrder(Exchange.BSE, productType, plan);
                        else
                        {
                            order = OrderFactoryUtility.GetCashOnStopOrder(Exchange.BSE, productType, plan);
                            // As on NSE, only the cash stop order built just above receives the
                            // CTCL id.
                            OrderFactoryUtility.SetCTCLID(order, productType);
                        }
                    }
                    break;

                case AdvOrderType.Bracket:
                    {
                        order = OrderFactoryUtility.GetOnTriggerOrder(Exchange.BSE, productType, plan);
                    }
                    break;

                case AdvOrderType.BracketTSL:
                    {
                        if (productType == ProductType.MTF)
                            order = OrderFactoryUtility.GetOnTriggerStopOrder(Exchange.BSE, productType, plan);
                        else
                            order = OrderFactoryUtility.GetCashOnTriggerStopOrder(Exchange.BSE, productType, plan);
                    }
                    break;

                case AdvOrderType.Cover:
                    {
                        order = OrderFactoryUtility.GetNormalOrder(Exchange.BSE, productType, plan);
                    }
                    break;

                default:
                    order = null;
                    break;
            }

            // A null order from the default branch skips the platform stamp, so null reaches the
            // caller unchanged.
            if (order != null) OrderFactoryUtility.SetOriginalPlatForm(order, GeneralParameters.iTC64Id);

            return order;
        }
    }

    /// <summary>
    /// NSEFO ignores the given productType and forces EMF, except TSL, which always uses MTF.
    /// </summary>
    public class NFOrderFactory : AbstractOrderFactory
    {
        /// <summary>
        /// There is no BracketTSL case here, so BracketTSL drops to the default branch and becomes
        /// a normal EMF order.
        /// </summary>
        public override IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            IOrder order = null;

            switch (orderType)
            {
                case AdvOrderType.Normal:
                    {
                        order = OrderFactoryUtility.GetNormalOrder(Exchange.NSEFO, ProductType.EMF, plan);
                    }
                    break;

                // NSEFO has no MTF check and no cash stop variant, so SetCTCLID is never called
                // for this exchange.
                case AdvOrderType.TSL:
                    {
                        order = OrderFactoryUtility.GetOnStopOrder(Exchange.NSEFO, ProductType.MTF, plan);
                    }
                    break;

                case AdvOrderType.Bracket:
                    {
                        // Bracket builds a trigger order with EMF, matching the cash factories'
                        // builder but not their product handling.
                        order = OrderFactoryUtility.GetOnTriggerOrder(Exchange.NSEFO, ProductType.EMF, plan);
                    }
                    break;

                case AdvOrderType.Cover:
                    {
                        // Cover here builds the NSEFO cover order, unlike the cash factories.
                        order = OrderFactoryUtility.GetShareesBasketOrder(Exchange.NSEFO, ProductType.EMF, plan);
                    }
                    break;

                default:
                    // Unknown types fall back to a normal order, so this factory never returns
                    // null from the switch.
                    order = OrderFactoryUtility.GetNormalOrder(Exchange.NSEFO, ProductType.EMF, plan);
                    break;
            }

            // There is no null check here, unlike the cash factories, because every branch above
            // assigns a builder result.
            OrderFactoryUtility.SetOriginalPlatForm(order, GeneralParameters.iTC64Id);
            return order;
        }
    }

    /// <summary>
    /// Both branches build the same normal EMF order whatever the order type.
    /// </summary>
    public class BFOrderFactory : AbstractOrderFactory
    {
        public override IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            IOrder order = null;

            if (orderType == AdvOrderType.Normal)
                order = OrderFactoryUtility.GetNormalOrder(Exchange.BSEFO, ProductType.EMF, plan);
            else
                order = OrderFactoryUtility.GetNormalOrder(Exchange.BSEFO, ProductType.EMF, plan);

            // There is no null guard, as in the NSEFO factory, since both branches assign the
            // builder's result.
            OrderFactoryUtility.SetOriginalPlatForm(order, GeneralParameters.iTC64Id);
            return order;
        }
    }

    /// <summary>
    /// Always builds a normal order with the caller's productType, whatever the order type.
    /// </summary>
    public class NXOrderFactory : AbstractOrderFactory
    {
        public override IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            // The variable is typed NormalOrder because only GetNormalOrder is called. It is
            // returned through the IOrder return type.
            NormalOrder order = OrderFactoryUtility.GetNormalOrder(Exchange.NCDEX, productType, plan);
            OrderFactoryUtility.SetOriginalPlatForm(order, GeneralParameters.iTC64Id);
            return order;
        }
    }

    /// <summary>
    /// Only TSL differs here; every other type, including Bracket and BracketTSL, gives a normal order.
    /// </summary>
    public class MXOrderFactory : AbstractOrderFactory
    {
        public override IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            IOrder order = null;

            // MCX keeps the caller's productType in every branch, unlike NSEFO and BSEFO, which
            // force EMF.
            switch (orderType)
            {
                case AdvOrderType.Normal:
                    order = OrderFactoryUtility.GetNormalOrder(Exchange.MCX, productType, plan);
                    break;

                case AdvOrderType.TSL:
                    // TSL uses the plain stop builder for every product, with no MTF split and no
                    // CTCL id, unlike the cash factories.
                    order = OrderFactoryUtility.GetOnStopOrder(Exchange.MCX, productType, plan);
                    break;

                default:
                    // Bracket, BracketTSL, Cover and any other type fall through to a normal
                    // order, so this method never leaves order null from the switch.
                    order = OrderFactoryUtility.GetNormalOrder(Exchange.MCX, productType, plan);
                    break;
            }

            OrderFactoryUtility.SetOriginalPlatForm(order, GeneralParameters.iTC64Id);
            return order;
        }
    }

    /// <summary>
    /// Always a normal EMF order; order type and product are ignored.
    /// </summary>
    public class RNOrderFactory : AbstractOrderFactory
    {
        public override IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            // productType is replaced by EMF, so a caller passing another product still gets an
            // EMF order on NSECURR.
            NormalOrder order = OrderFactoryUtility.GetNormalOrder(Exchange.NSECURR, ProductType.EMF, plan);
            OrderFactoryUtility.SetOriginalPlatForm(order, GeneralParameters.iTC64Id);
            return order;
        }
    }

    /// <summary>
    /// Always a normal EMF order; order type and product are ignored.
    /// </summary>
    public class RMOrderFactory : AbstractOrderFactory
    {
        public override IOrder GetOrder(AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            // This is the same construction as RNOrderFactory, differing only in passing MCXCURR
            // as the exchange.
            NormalOrder order = OrderFactoryUtility.GetNormalOrder(Exchange.MCXCURR, ProductType.EMF, plan);
            OrderFactoryUtility.SetOriginalPlatForm(order, GeneralParameters.iTC64Id);
            return order;
        }
    }
}
