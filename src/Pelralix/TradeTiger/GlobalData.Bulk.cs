namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The main window's shared display data: the one instance the bulk order window's first
    /// opening reads.
    /// </summary>
    public sealed class GlobalData
    {
        /// <summary>The one instance.</summary>
        public static readonly GlobalData Instance = new GlobalData();

        private GlobalData()
        {
        }

        /// <summary>True once the column selector skin has been applied.</summary>
        public bool IsColumnSelectorSkinSet { get; private set; }

        /// <summary>
        /// Applies the skin of the grids' column selector: the selector of the stand-in grid takes
        /// the grid's own theme, so this only records that it was applied.
        /// </summary>
        public void SetColumnSelectorSkin()
        {
            IsColumnSelectorSkinSet = true;
        }
    }
}
