namespace Pelralix.TradeTiger.Research
{
    public partial class AdvancedResearchCall
    {
        /// <summary>
        /// The call group whose status the research watch's close-call menu checks and whose legs it closes: the grid's row
        /// of an advanced call is the group itself.
        /// </summary>
        public AdvancedResearchCall Parent
        {
            get { return this; }
        }

        /// <summary>
        /// The call's expiry text, which the research watch's update menu (UCResearchWat mnuItemUpdateCall_Click) matches
        /// with the prefix of the selected leg's Expiry.
        /// </summary>
        public string Expiry { get; set; }
    }
}
