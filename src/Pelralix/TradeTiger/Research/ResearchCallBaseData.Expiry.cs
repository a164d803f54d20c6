namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallBaseData
    {
        /// <summary>
        /// The leg's expiry text, whose part before the first "-" the research watch's update menu (UCResearchWat
        /// mnuItemUpdateCall_Click) matches against the advanced calls' Expiry.
        /// </summary>
        public string Expiry { get; set; }
    }
}
