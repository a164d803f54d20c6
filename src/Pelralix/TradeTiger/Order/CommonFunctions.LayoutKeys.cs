namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The graph keys a saved layout leaves out (MainWindow.SaveLayout1_Click writes every other graph).
    /// </summary>
    public static partial class CommonFunctions
    {
        /// <summary>
        /// Whether the graph key is one that a saved layout leaves out. No graph of this program is marked so, so every
        /// graph is written.
        /// </summary>
        public static bool IsKeyContains(string key)
        {
            return false;
        }
    }
}
