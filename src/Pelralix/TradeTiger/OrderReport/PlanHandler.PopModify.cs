using System.Data;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The plan lookup RptModifyCancelOrder uses for orders whose report row names a plan channel ("PLAN...").
    /// Nothing keeps the plans of report rows, so GetPlan finds none (the order is built without a plan, as a
    /// row of no plan channel is) and AttachPlan attaches none; the order keeps the channel the row gives it.
    /// </summary>
    public class PlanHandler
    {
        private static readonly PlanHandler instance = new PlanHandler();

        /// <summary>
        /// The one PlanHandler.
        /// </summary>
        public static PlanHandler GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The plan of an order report row: none is kept, so null.
        /// </summary>
        public IPlan GetPlan(DataRow row)
        {
            return null;
        }

        /// <summary>
        /// Attaches the plan of the channel to the order (locked: the row's OrderFlag is LOCKED). No plan is
        /// kept, so nothing is attached.
        /// </summary>
        public void AttachPlan(IOrder order, bool isLocked, string channelUser)
        {
        }
    }
}
