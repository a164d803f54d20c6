/*
 * Declares an abstract base whose subclasses must supply long and short price totals and their
 * long and short order lists.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public abstract class AbstStrategy
    {
        public abstract double LongDiff();
        public abstract double ShortDiff();
        public abstract List<Pelralix.TradeTiger.Global.OrderInfo> LongOrders();
        public abstract List<Pelralix.TradeTiger.Global.OrderInfo> ShortOrders();
    }
}
