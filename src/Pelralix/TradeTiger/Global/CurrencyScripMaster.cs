using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// One currency derivative contract of the scrip master, keyed by scrip code.
    /// </summary>
    [Serializable]
    public class CurrencyScripMaster : ScripMaster
    {
        public CurrencyScripMaster() { }

        /// <summary>
        /// Built from one master record: the code is also the token, and the last field of the
        /// record names the segment.
        /// </summary>
        public CurrencyScripMaster(string exchangeName, string scripCode, string[] sdata)
        {
            Exchange = exchangeName;
            ScripCode = Token = scripCode;
            if (sdata != null && sdata.Length > 0) Segment = sdata[sdata.Length - 1];
        }

        public string c_expirydt { get; set; }
        public long CDEXLotSize { get; set; }
        public long ContractGID { get; set; }
        public float ContractSize { get; set; }
        public float CumulativeOpenInterest { get; set; }
        public string Currency { get; set; }
        public long DeliveryLot { get; set; }
        public string DeliveryUnit { get; set; }
        public string DisplayName { get; set; }
        public string Ex { get; set; }
        public string ExchangeCode { get; set; }
        public string ExchangeInstrumentType { get; set; }
        public string ExchangeSegment { get; set; }
        public string ExchName { get; set; }
        public string ExCode { get; set; }
        public string ExpDate { get; set; }
        public string Expiry { get; set; }
        public string ExpiryDate { get; set; }
        public string FullName { get; set; }
        public string Group { get; set; }
        public string HeadScripName { get; set; }
        public string instname { get; set; }
        public string Instrument { get; set; }
        public string InstrumentName { get; set; }
        public string InstrumentType { get; set; }
        public string InstType { get; set; }
        public string ISIN { get; set; }
        public long LOT { get; set; }
        public decimal LotSize { get; set; }
        public string LotUnit { get; set; }
        public long MarketLot { get; set; }
        public int MinimumQty { get; set; }
        public long MinLotQty { get; set; }
        public int MinQty { get; set; }
        public string MOptType { get; set; }
        public string MScripName { get; set; }
        public string MTradingSymbol { get; set; }
        public float Multiplier { get; set; }
        public string Name { get; set; }
        public string NormalExpDate { get; set; }
        public string Option { get; set; }
        public string OptionType { get; set; }
        public string OptType { get; set; }
        public string OrderFlow { get; set; }
        public string PermittedToTrade { get; set; }
        public string PriceQuoteQuantity { get; set; }
        public int PriceQuoteUnitFactor { get; set; }
        public string PriceTick { get; set; }
        public string QuantityUnit { get; set; }
        public string scripCode { get; set; }
        public string Scripname { get; set; }
        public string ScripToken { get; set; }
        public string SegmentType { get; set; }
        public string Series { get; set; }
        public string SeriesCode { get; set; }
        public string ShortName { get; set; }
        public string Shscode { get; set; }
        public string Shsrtname { get; set; }
        public string StockName { get; set; }
        public float Strike { get; set; }
        public double Strikeprice { get; set; }
        public float StrikePrice { get; set; }
        public long StrikePriceMultiplier { get; set; }
        public float StrikePriceValue { get; set; }
        public string Symbol { get; set; }
        public string Tag { get; set; }
        public string TickSize { get; set; }
        public string Tickvalue { get; set; }
        public string Token { get; set; }
        public string TokenNo { get; set; }
        public string TradingSymbol { get; set; }
        public string TradingUnit { get; set; }
        public string Underlying { get; set; }
        public char UnderlyingName { get; set; }
        public string UnderType { get; set; }
        public string UniqueToken { get; set; }
        public string VolumeSetup { get; set; }
        public int DaysRemaining { get; set; }
        public string InstCode { get; set; }
        public string MLotQuantity { get; set; }
        public string MScripCode { get; set; }
        public string OrganIndexSerial { get; set; }
        public long QuantityMultiplier { get; set; }
        public string MExpiryDate { get; set; }
        public string MNearExpiry { get; set; }
        public string Scripcode { get; set; }

        public string GetDate() { return ExpiryDate; }
        public string GetSeries() { return Series; }
    }
}
