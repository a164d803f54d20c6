namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The FNA item values FNAController reads.
    /// </summary>
    public partial class FNAModel
    {
        /// <summary>
        /// The item's key text beside Symbol: FNAController matches a feed item and a description update
        /// (UpdateFNANews(symbol, version, description)) on Customdatetime plus Symbol.
        /// </summary>
        public string Customdatetime { get; set; }

        /// <summary>The company name the keyword search matches besides the symbol.</summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// The collapsed view's count of items for the symbol, as text ("Red" for an item tabbed Red);
        /// CSTabColor is the item's tab colour ("Red" is the one FNAController checks).
        /// </summary>
        public string FilterCount { get; set; }
        public string CSTabColor { get; set; }
    }

    public partial class NewsNEventsModel<T>
        where T : class, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The date FNAController.SaveData stores beside the list in its cache file (IPOController stores its
        /// version string the same way in MaxVersion).
        /// </summary>
        public string dateModified;
    }
}
