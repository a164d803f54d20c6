namespace Pelralix.TradeTiger.Research
{
    public partial class SimpleResearchCall
    {
        /// <summary>
        /// The advanced call this simple call is closed as (the research watch's close-call menu hands it on), mapped as the
        /// currency fund watch's close does it (new AdvancedResearchCall(simpleCall)).
        /// </summary>
        public AdvancedResearchCall Parent
        {
            get { return new AdvancedResearchCall(this); }
        }

        /// <summary>
        /// The order series of the call (e.g. "MIS60D"), which the research watch's update menu hands to its order-item
        /// limit check; unset, the check refuses.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// The order item of the call within its series, which the order-item limit check reads.
        /// </summary>
        public string OrderItemNumber { get; set; }
    }
}
