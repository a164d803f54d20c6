namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The SAM call id that ResearchOrder reads off a call: a call that carries one is placed as a
    /// SAM order, and the id goes out as the order's RecommendedRequestID.
    /// </summary>
    public partial class SimpleResearchCall
    {
        public string SamCallId { get; set; }
    }

    /// <summary>The SAM call id of one leg, read by ResearchOrder as for SimpleResearchCall.</summary>
    public partial class ResearchCallBaseData
    {
        public string SamCallId { get; set; }
    }

    /// <summary>The SAM call id of a multi-leg call, compared by ResearchOrder with each leg's.</summary>
    public partial class AdvancedResearchCall
    {
        public string SamCallId { get; set; }
    }
}
