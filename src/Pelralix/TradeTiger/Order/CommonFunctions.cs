namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// What the order form's converters change on the order they show.
    /// </summary>
    public static partial class CommonFunctions
    {
        /// <summary>
        /// Sets the order's SAM choice, which the form's SAM box shows.
        /// </summary>
        public static void SetCmbSAM(OrderServices.IOrder order, bool isSAM)
        {
            order.IsSAM = isSAM;
        }

        /// <summary>
        /// A caught failure of the report windows, logged with its tag through the events object given.
        /// </summary>
        public static void LogMessage(Global.GeneralEvents events, object sender, object message)
        {
            events.ErrorLog(sender, message);
        }
    }
}
