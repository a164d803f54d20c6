namespace Pelralix.TradeTiger.Tools.Language
{
    /// <summary>
    /// The tools' entries of the language table that Import reads by name (Language.Tools.Import.*).
    /// </summary>
    public static class Tools
    {
        public static readonly ImportTexts Import = new ImportTexts();
    }

    /// <summary>
    /// Import's texts: its labels and messages, the exchange names and aliases, series and expiry markers and
    /// instrument words it matches the rows of a scrip file against. Each holds
    /// its own name (as Constants' keys do); the file extension and the open dialog's filter hold the plain
    /// values their names and the dialog ask for.
    /// </summary>
    public sealed class ImportTexts
    {
        public readonly string CsvExtension = ".csv";
        public readonly string ExchangeCash = "ExchangeCash";
        public readonly string ExchangeCash2 = "ExchangeCash2";
        public readonly string ExchangeCash2Alias = "ExchangeCash2Alias";
        public readonly string ExchangeCashAlias = "ExchangeCashAlias";
        public readonly string ExchangeCommodity = "ExchangeCommodity";
        public readonly string ExchangeCommodity2 = "ExchangeCommodity2";
        public readonly string ExchangeCommodity2Alias1 = "ExchangeCommodity2Alias1";
        public readonly string ExchangeCommodity2Alias2 = "ExchangeCommodity2Alias2";
        public readonly string ExchangeCommodityAlias1 = "ExchangeCommodityAlias1";
        public readonly string ExchangeCommodityAlias2 = "ExchangeCommodityAlias2";
        public readonly string ExchangeCurrency = "ExchangeCurrency";
        public readonly string ExchangeCurrency2 = "ExchangeCurrency2";
        public readonly string ExchangeCurrency2Alias = "ExchangeCurrency2Alias";
        public readonly string ExchangeCurrencyAlias1 = "ExchangeCurrencyAlias1";
        public readonly string ExchangeCurrencyAlias2 = "ExchangeCurrencyAlias2";
        public readonly string ExchangeCurrencyAlias3 = "ExchangeCurrencyAlias3";
        public readonly string ExchangeFO = "ExchangeFO";
        public readonly string ExchangeFO2 = "ExchangeFO2";
        public readonly string ExchangeFO2Alias1 = "ExchangeFO2Alias1";
        public readonly string ExchangeFO2Alias2 = "ExchangeFO2Alias2";
        public readonly string ExchangeFOAlias1 = "ExchangeFOAlias1";
        public readonly string ExchangeFOAlias2 = "ExchangeFOAlias2";
        public readonly string FarExpiry = "FarExpiry";
        public readonly string FarSeries = "FarSeries";
        public readonly string Format1 = "Format1";
        public readonly string Format2 = "Format2";
        public readonly string Format3 = "Format3";
        public readonly string Formats = "Formats";
        public readonly string FutureInstrument = "FutureInstrument";
        public readonly string Import = "Import";
        public readonly string ImportFile = "ImportFile";
        public readonly string ImportFile1 = "ImportFile1";
        public readonly string ImportFile_V = "ImportFile_V";
        public readonly string ImportFile_V1 = "ImportFile_V1";
        public readonly string ImportFormat = "ImportFormat";
        public readonly string ImportFormatA = "ImportFormatA";
        public readonly string ImportFormatB = "ImportFormatB";
        public readonly string ImportHeader = "ImportHeader";
        public readonly string ImportTitle = "ImportTitle";
        public readonly string ImportTitle1 = "ImportTitle1";
        public readonly string InvalidRows = "InvalidRows";
        public readonly string InvalidRowsEnd = "InvalidRowsEnd";
        public readonly string MidExpiry = "MidExpiry";
        public readonly string MidSeries = "MidSeries";
        public readonly string NearExpiry = "NearExpiry";
        public readonly string NearSeries = "NearSeries";
        public readonly string OptionType1 = "OptionType1";
        public readonly string OptionType2 = "OptionType2";
        public readonly string SymbolSeparator = "SymbolSeparator";
        public readonly string VFormat = "CSV (*.csv)|*.csv";
        public readonly string VirtualScrip = "VirtualScrip";
    }
}
