namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The research subscription check that UCResearchWat.gridControl_MouseDoubleClick calls on a
    /// double-clicked Cash call. Nothing holds the subscription data, so the check refuses: ValidateSubscription reports
    /// every call as not subscribed.
    /// </summary>
    public class ResearchCode
    {
        private static readonly ResearchCode reference = new ResearchCode();

        public static ResearchCode Reference
        {
            get { return reference; }
        }

        /// <summary>
        /// Always false: no call is taken as subscribed.
        /// </summary>
        public bool ValidateSubscription(SimpleResearchCall researchCall)
        {
            return false;
        }
    }
}
