namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Supportive Pattern for Formation and Behaviour Pattern
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Pattern is yet to find that should it Opposite/Related
        /// </summary>
        None,
        /// <summary>
        /// Price For Caniddle was Up
        /// </summary>
        Up,
        /// <summary>
        /// Price For Caniddle was Down
        /// </summary>
        Down
    }
}
