namespace Pelralix.TradeTiger.Global
{
    public partial class MarketWatchItem
    {
        /// <summary>
        /// The scrip id the company-info page is opened with for this row (MainWindow.CompanyInfoMethod sets it from
        /// the scrip master entry's ID before it builds the link); empty when the scrip master holds no entry.
        /// </summary>
        public string InfoClickIcon { get; set; }
    }
}
