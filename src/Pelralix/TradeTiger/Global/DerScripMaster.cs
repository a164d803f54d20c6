using System;
using System.Globalization;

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
        /// and strike (the F&amp;O reports, the span calculator's list). The advance option chain finds an underlying's
        /// contracts by Segment and reads Expiry as dd-MMM-yy.
        /// </summary>
        public DerScripMaster(string exchangeName, string scripCode, string[] sdata)
        {
            Exchange = ExchangeName = exchangeName;
            ScripCode = Token = scripCode;
            InstrumentType = sdata[0];
            Name = Underlying = ScripName = UniqueInstrumentID = Segment = sdata[1];
            ExpiryDate = sdata[2];
            DateTime expiry;
            Expiry = DateTime.TryParse(ExpiryDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry) ? expiry.ToString("dd-MMM-yy", CultureInfo.InvariantCulture) : ExpiryDate;
            StrikePrice = Strike = Convert.ToSingle(sdata[3], CultureInfo.InvariantCulture);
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
        /// <summary>The expiry as the advance option chain's expiry handler reads it (WatchConstants.dateformat4, dd-MMM-yy).</summary>
        public string D_ExpiryDate { get { return Expiry; } }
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
        /// <summary>The contract's family as the add scrip pane's Show filters it: futures (FUTIDX, FUTSTK) or options.</summary>
        public string Instrument { get { return InstrumentType != null && InstrumentType.StartsWith("FUT") ? Constants.BCInstrument.Futures : Constants.BCInstrument.Options; } }
        public string InstrumentIdentifier { get; set; }
        public string InstrumentName { get; set; }
        public string InstrumentShortName { get; set; }
        public string InstrumentType { get; set; }
        /// <summary>
        /// The instrument type as the advance option chain compares it: the number of InstrumentType's c-entry of the type
        /// (cFUTIDX, cOPTSTK ...); null for a type that has none.
        /// </summary>
        public string InstType
        {
            get
            {
                global::Pelralix.TradeTiger.Global.InstrumentType type;
                return Enum.TryParse("c" + InstrumentType, out type) ? ((int)type).ToString(CultureInfo.InvariantCulture) : null;
            }
        }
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
        /// <summary>The contract's token, under the name the advance option chain's underlying list reads.</summary>
        public string InstCode { get { return Token; } }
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
