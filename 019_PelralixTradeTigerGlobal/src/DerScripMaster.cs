using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// One derivative contract (future or option) of the scrip master, keyed by scrip code.
    /// </summary>
    [Serializable]
    public class DerScripMaster : ScripMaster
    {
        public DerScripMaster() { }

        /// <summary>
        /// Built from one master record of the feed (NFExchange.ParseScripMasterData): its space-separated fields are the
        /// instrument type, the underlying, the expiry, the strike and the option type; the code is also the token. The
        /// contract is listed under its underlying (the add scrip pane's scrip and expiry boxes), and named, as the DFT
        /// master names its contracts (ScripFullName) with spaces between, by underlying and expiry, then an option's type
        /// and strike (the F&amp;O reports, the span calculator's list).
        /// </summary>
        public DerScripMaster(string exchangeName, string scripCode, string[] sdata)
        {
            Exchange = ExchangeName = exchangeName;
            ScripCode = Token = scripCode;
            InstrumentType = sdata[0];
            Name = Underlying = ScripName = UniqueInstrumentID = sdata[1];
            Expiry = ExpiryDate = sdata[2];
            StrikePrice = Strike = Convert.ToSingle(sdata[3], System.Globalization.CultureInfo.InvariantCulture);
            OptionType = sdata[4];
            TradingSymbol = Strike != 0f ? string.Join(" ", Name, ExpiryDate, OptionType, sdata[3]) : Name + " " + ExpiryDate;
        }

        public string ApplicableMargin { get; set; }
        public string AssetToken { get; set; }
        public string AutoGenToken { get; set; }
        public string BoardLot { get; set; }
        public int BOARDLOTQTY { get; set; }
        public string BuyOrSell { get; set; }
        public string c_expirydt { get; set; }
        public float CallPrice { get; set; }
        public string Category { get; set; }
        public string cExchType { get; set; }
        public string Change { get; set; }
        public string Close { get; set; }
        public string CommodityName { get; set; }
        public long ContractGID { get; set; }
        public string D_ExpiryDate { get; set; }
        public string Date { get; set; }
        public string DecimalLocator { get; set; }
        public char DelDeactActFlag { get; set; }
        public string Description { get; set; }
        public double DistanceWithAtm { get; set; }
        public string DPRange { get; set; }
        public string ETOs { get; set; }
        public string ExchangeCode { get; set; }
        public string ExchangeName { get; set; }
        public string ExchInstType { get; set; }
        public string ExCode { get; set; }
        public string ExpDay { get; set; }
        public string Expiry { get; set; }
        public string ExpiryDate { get; set; }
        public string ExpiryType { get; set; }
        public string ExpMonth { get; set; }
        public string Flag { get; set; }
        public string FuncType { get; set; }
        public string HeadScripName { get; set; }
        public string IndexString { get; set; }
        public string instname { get; set; }
        public string InstrName { get; set; }
        public string Instrument { get; set; }
        public string InstrumentIdentifier { get; set; }
        public string InstrumentName { get; set; }
        public string InstrumentShortName { get; set; }
        public string InstrumentType { get; set; }
        public string InstType { get; set; }
        public string ISIN { get; set; }
        public string LastTradingDay { get; set; }
        public long LOT { get; set; }
        public long LotSize { get; set; }
        public int MARKET_LOT { get; set; }
        public int MarketIncrementQty { get; set; }
        public long MarketLot { get; set; }
        public string MaturityDate { get; set; }
        public string MExpiryDate { get; set; }
        public string MNearExpiry { get; set; }
        public string MOptType { get; set; }
        public string MScripName { get; set; }
        public string MTradingSymbol { get; set; }
        public string Name { get; set; }
        public string NFToken { get; set; }
        public string NFTradingSymbol { get; set; }
        public string OpenInt { get; set; }
        public string OpenInt_Change { get; set; }
        public float OpenProtectionPercentage { get; set; }
        public string Option { get; set; }
        public string OptionType { get; set; }
        public string OptType { get; set; }
        public string OtherCode { get; set; }
        public string PermittedToTrade { get; set; }
        public string PriceTick { get; set; }
        public string SC_Group { get; set; }
        public string SC_Symbol { get; set; }
        public string scripCode { get; set; }
        public string Scripcode { get; set; }
        public string ScripData { get; set; }
        public string ScripFullName { get; set; }
        public string Scripname { get; set; }
        public string ScripSymbol { get; set; }
        public string SecuCode { get; set; }
        public string SegmentType { get; set; }
        public string Series { get; set; }
        public string ShortName { get; set; }
        public string Shscode { get; set; }
        public string Shsrtname { get; set; }
        public string strExpDt { get; set; }
        public float Strike { get; set; }
        public double Strikeprice { get; set; }
        public float StrikePrice { get; set; }
        public string Symbol { get; set; }
        public string SymbolName { get; set; }
        public string TickSize { get; set; }
        public string Token { get; set; }
        public string TokenNo { get; set; }
        public string Tradingsymbol { get; set; }
        public string TradingSymbol { get; set; }
        public string Underlying { get; set; }
        public string UnderLying { get; set; }
        public string UnderlyingAsset { get; set; }
        public string UniqueInstrumentID { get; set; }
        public long VolumeSetup { get; set; }
        public int DaysRemaining { get; set; }
        public string InstCode { get; set; }
        public string MLotQuantity { get; set; }
        public string MScripCode { get; set; }
        public string OrganIndexSerial { get; set; }
        public long QuantityMultiplier { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string ScripToken { get; set; }
        public bool IsIndex { get; set; }
        public float GMTOffset { get; set; }

        /// <summary>
        /// A contract is an index contract when the master names the index it belongs to.
        /// </summary>
        public bool IsIndexScrip { get { return !string.IsNullOrEmpty(IndexString); } }

        public string GetDate() { return ExpiryDate; }
        public string GetSeries() { return Series; }
        public float GetGMTOffset() { return GMTOffset; }

        /// <summary>
        /// Value of the named property as text; an unknown name gives an empty string.
        /// </summary>
        public string GetValue(object propertyName)
        {
            var property = GetType().GetProperty(Convert.ToString(propertyName));
            return property == null ? string.Empty : Convert.ToString(property.GetValue(this, null));
        }
    }
}
