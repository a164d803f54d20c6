namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Zone Strength Indicator
    /// </summary>
    public enum ZonePower
    {
        /// <summary>
        /// Zone formed is still Validating the strength
        /// </summary>
        None,
        /// <summary>
        /// Zone had only one touch and has a very strong impact
        /// </summary>
        Strong,
        /// <summary>
        /// Zone had recently one touch
        /// </summary>
        Retouch,
        /// <summary>
        /// Zone has numerous number of touches and over years of 
        /// time has seen many patterns.
        /// </summary>
        Weak,
        /// <summary>
        /// Zone has often got breached by many patterns
        /// </summary>
        Breached
    }
}
