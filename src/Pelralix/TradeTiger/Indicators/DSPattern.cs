namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Defines the Demand Supply Pattern based on which Base has formed
    /// </summary>
    public enum DSPattern
    {
        /// <summary>
        /// when Pattern is yet to identified
        /// </summary>
        None,
        /// <summary>
        /// when base is formed when Demand is high and supply is low
        /// </summary>
        Demand,
        /// <summary>
        /// when base is formed when Supply is high and demand is low
        /// </summary>
        Supply
    }
}
