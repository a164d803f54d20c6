namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Defines the Behaviour Pattern which caused Base to form
    /// </summary>
    public enum BEPattern
    {
        /// <summary>
        /// No Pattern Yet!
        /// </summary>
        None,
        /// <summary>
        /// A Boring pattern would be Like-Range-Like => Less Strength Change => Less Profit Sharing
        /// </summary>
        Boring,
        /// <summary>
        /// A Exciting pattern would be Contrary-Range -Opposite => High Strength Change => High Profit Sharing
        /// </summary>
        Exciting
    }
}
