namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Has 5 Values to Identify Formation which caused the base to formed
    /// </summary>
    public enum FormationPattern
    {
        /// <summary>
        /// Pattern is yet to identified when it is used for Formation and this is the default flag
        /// until being identified
        /// </summary>
        None,
        /// <summary>
        /// R-B-R Formation
        /// </summary>
        RlyBaseRly,
        /// <summary>
        /// D-B-R
        /// </summary>
        DrBaseRly,
        /// <summary>
        /// R-B-D
        /// </summary>
        RlyBaseDr,
        /// <summary>
        /// D-B-D
        /// </summary>
        DrBaseDr
    }
}
