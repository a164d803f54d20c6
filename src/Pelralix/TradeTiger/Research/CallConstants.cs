namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Fixed texts shown in the research call columns.
    /// </summary>
    public static class CallConstants
    {
        /// <summary>Shown as the return of a call whose first target is hit.</summary>
        public const string TARGET_HIT = "Target Hit";
    }
}
