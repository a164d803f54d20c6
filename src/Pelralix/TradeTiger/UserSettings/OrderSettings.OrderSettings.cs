namespace Pelralix.TradeTiger.UserSettings
{
    /// <summary>
    /// Members of the order settings window that the ribbon's Order Settings item sets before it shows the window
    /// (MainWindow.aml SOrderSettings_Click).
    /// </summary>
    public partial class OrderSettings
    {
        /// <summary>
        /// Whether the price-change tick is applied, as the active order window has it (seeded when the window opens).
        /// </summary>
        public bool ApplyPriceChangeTick { get; set; }

        /// <summary>
        /// The number of price-change ticks allowed, as the active order window has it (seeded when the window opens).
        /// </summary>
        public int AllowedPriceChangeTickCount { get; set; }

        /// <summary>
        /// Whether the OK button is enabled; the ribbon opens the window with it off.
        /// </summary>
        public bool OKBtnEnable { get; set; }
    }
}
