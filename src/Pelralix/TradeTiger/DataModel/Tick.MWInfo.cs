namespace Pelralix.TradeTiger.DataModel
{
    public abstract partial class Tick
    {
        /// <summary>
        /// The scrip's remark ("/"-separated, with the expiry at index 1 and the instrument type at index 3) from which
        /// the market watch's Option Pricing item (MainWindow.mnuItemOptionPricing_Click) fills the option calculator;
        /// empty when the scrip carries none.
        /// </summary>
        public string Comment { get; set; } = string.Empty;
    }
}
