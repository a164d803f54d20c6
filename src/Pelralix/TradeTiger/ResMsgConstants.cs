namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The keys of the client's messages to the user.
    /// </summary>
    public static class ResMsgConstants
    {
        /// <summary>A segment is in view mode (the segment's name follows).</summary>
        public static string EquitiesViewMode = "EquitiesViewMode";
    }
}
