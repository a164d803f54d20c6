namespace Pelralix.TradeTiger
{
    /// <summary>The start-up choices kept for the session: the load distributor chosen and the user it was asked for.</summary>
    public static class Store
    {
        /// <summary>The load distributor's name (a key of the connection info); null until one is chosen.</summary>
        public static string SelectedLD { get; set; }

        /// <summary>The web key ID of the user the auto-login runs for.</summary>
        public static string ActiveUser { get; set; }
    }
}
