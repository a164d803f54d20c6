namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The names StockViewCoreData.DeserializeStockViewData reads its cached stock board data under (files in
    /// FoldersPath.StockViewsUserDefinedFolderPath, and the per-client files it dates), the financial table's
    /// name and the title line of the scrip list. Each name holds itself; the file
    /// extension and the date stamp take a plain working form (".bin", as the program's other cache
    /// files; "ddMMyyyy", a day's stamp that a file name can hold).
    /// </summary>
    public static partial class GlobalConstants
    {
        public const string StocFavourites = "StocFavourites";
        public const string StocFundamental = "StocFundamental";
        public const string StocMarket = "StocMarket";
        public const string StocTechnical = "StocTechnical";
        public const string StocViewCalls = "StocViewCalls";
        public const string StockNewsColorfulWordsPath = "StockNewsColorfulWordsPath";
        public const string StockViewCustomerHoldingsFile = "StockViewCustomerHoldingsFile";
        public const string StockViewFinancialDataFile = "StockViewFinancialDataFile";
        public const string StockViewFinancialTableName = "StockViewFinancialTableName";
        public const string StockViewFinancialViewFile = "StockViewFinancialViewFile";
        public const string StockViewIndex = "StockViewIndex";
        public const string StockViewLaunchAfterSelectionFileName = "StockViewLaunchAfterSelectionFileName";
        public const string StockViewMasters = "StockViewMasters";
        public const string StockViewPeers = "StockViewPeers";
        public const string StockViewScipsDetailsPath = "StockViewScipsDetailsPath";
        public const string StockViewScripCodesFile = "StockViewScripCodesFile";
        public const string StockViewScripMastersPath = "StockViewScripMastersPath";
        public const string StockViewTranCodeVersionFile = "StockViewTranCodeVersionFile";
        public const string StockViewTrendMastersFile = "StockViewTrendMastersFile";
        public const string TodaysCue = "TodaysCue";
        public const string stockViewFundamentalGraphDataFile = "stockViewFundamentalGraphDataFile";
        public const string stockViewListingTypesFile = "stockViewListingTypesFile";
        public const string stockViewNewsTypeMastersFile = "stockViewNewsTypeMastersFile";
        public const string stockViewStockExchangeFile = "stockViewStockExchangeFile";
        public const string stockViewTechnicalGraphDataFile = "stockViewTechnicalGraphDataFile";
        public const string FileType = "FileType";
        public const string StockViewScripsTitle = "StockViewScripsTitle";
        public const string BinaryFileType = ".bin";
        public const string DisplayTimeShortFormat = "ddMMyyyy";
    }
}
