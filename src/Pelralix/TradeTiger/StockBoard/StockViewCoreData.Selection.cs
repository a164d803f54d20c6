namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData
    {
        /// <summary>
        /// Zero means no scrip is selected. This value is paired with SelectedScripName, and the
        /// two should be updated together.
        /// </summary>
        public int SelectedScripCode = 0;
        /// <summary>
        /// Empty until a scrip is selected, matching SelectedScripCode being zero.
        /// </summary>
        public string SelectedScripName = string.Empty;
    }
}
