namespace Pelralix.TradeTiger.Global.ResearchDataTypes
{
    /// <summary>
    /// The research screens' constants (written for a gap: no file held the class; members as its callers use them).
    /// </summary>
    public static class ResearchConstants
    {
        /// <summary>
        /// The status filter that takes every call, the "All" item the research lists show.
        /// </summary>
        public const string ALL = "All";
    }
}
