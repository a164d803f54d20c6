namespace Pelralix.TradeTiger
{
    public partial class TradeTigerClient
    {
        /// <summary>
        /// The panel whose list the add scrip window adds to (the market watch, the global market watch, the F&amp;O
        /// panel or the strategy watch), as the Add Scrip shortcut last named it.
        /// </summary>
        public string AddScripTarget { get; private set; }

        /// <summary>Names the panel whose list the add scrip window adds the next scrip to.</summary>
        public void SetAddScripTarget(string windowName)
        {
            AddScripTarget = windowName;
        }
    }
}
