namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Learn entries of the panel headers' help buttons (AddLearnIconInHeader's image argument).
    /// </summary>
    public static class LearnResources
    {
        /// <summary>The heat map's learn entry.</summary>
        public const string Learnheatmap = "Learnheatmap";
    }
}
