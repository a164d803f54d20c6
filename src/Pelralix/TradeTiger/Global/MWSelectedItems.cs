/*
 * Describes one scrip in a market watch, plus a scan result built on it. MarketWatchItem stores
 * exchange, code and name once and exposes several alias properties that read and write those same
 * values, so setting any alias changes the others. Items sort by scrip code. Any instance also
 * serves as an IEqualityComparer that treats two items as equal when both code and exchange match,
 * with a matching hash. ScanResultItem adds time, price, index names and time frame as plain
 * strings.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public partial class MarketWatchItem : IComparable<MarketWatchItem>, IEqualityComparer<MarketWatchItem>
    {
        /// <summary>
        /// Backing field for Sector; it starts empty, so Sector reads as empty rather than null
        /// until it is set.
        /// </summary>
        private string sector = string.Empty;

        public MarketWatchItem() { }

        /// <summary>
        /// Whether a cash scrip code is listed on BSE too (RequestUtilityNew subscribes an NC holding
        /// on BC as well, under the same code): the BSE cash master holds the code.
        /// </summary>
        public static bool IsDualListed(string scripCode) { return MarketData.FetchScrip("BC", scripCode) != null; }

        /// <summary>The watch item of a scrip master: its exchange, code (also the token, which the add of the picks reads) and name (the add-scrip pick lists).</summary>
        public MarketWatchItem(ScripMaster master)
        {
            Exchange = master.Exchange;
            ScripCode = Token = master.ScripCode;
            ScripName = master.ScripName;
            Symbol = master.ScripName;
        }

        public string Exchange { get; set; }
        public string ExchangeIndex { get; set; }
        public string ScripCode { get; set; }
        public string ScripName { get; set; }
        public string IndexCodes { get; set; }
        public string IndexGroup { get; set; }
        public string Sector { get => sector; set => sector = value; }
        public string ExchangeShortName { get; set; }
        public string Modules { get; set; }
        /// <summary>
        /// Alias of ScripCode: reading or writing it acts on ScripCode itself, so the two never
        /// differ.
        /// </summary>
        public string TTScripCode { get { return ScripCode; } set { ScripCode = value; } }
        /// <summary>
        /// Alias of ScripName in the same way.
        /// </summary>
        public string CompanyName { get { return ScripName; } set { ScripName = value; } }
        public string Product { get; set; }
        public string ExchangeToken { get; set; }
        public string PriceQuoteKey { get; set; }
        public Constants.ExCode ExchangeValue { get; set; }
        public string SegmentName { get; set; }
        /// <summary>
        /// ScripExchange and ExchangeName are both aliases of Exchange. ExchangeShortName is a
        /// separate value, and ToString uses it.
        /// </summary>
        public string ScripExchange { get { return Exchange; } set { Exchange = value; } }
        public string ExchangeName { get { return Exchange; } set { Exchange = value; } }
        /// <summary>
        /// A third alias of ScripCode.
        /// </summary>
        public string ScrpCode { get { return ScripCode; } set { ScripCode = value; } }
        public string Token { get; set; }
        public string Symbol { get; set; }
        public string ExchangeCode { get; set; }
        public string Segment { get; set; }
        /// <summary>The market watch an item is subscribed for (the watch's MWName).</summary>
        public string MarketWatchName { get; set; }
        public string ExchangeSegment { get; set; }
        public string InstrumentType { get; set; }
        public string StrikePrice { get; set; }
        public string OptionType { get; set; }
        public string sEnhancement { get; set; }
        public string InstrumentIdentifier { get; set; }
        public string Series { get; set; }
        public string Description { get; set; }
        public string ModuleName { get; set; }
        public string ScripMF { get; set; }

        /// <summary>
        /// Orders by ScripCode with string.CompareTo, which is culture-sensitive. A null ScripCode
        /// on this item, or a null other, throws NullReferenceException.
        /// </summary>
        public int CompareTo(MarketWatchItem other)
        {
            return this.ScripCode.CompareTo(other.ScripCode);
        }

        public void Add()
        {

        }

        /// <summary>
        /// Joins the short exchange name and the code with a hyphen, e.g. ExchangeShortName "NC"
        /// and ScripCode "22" give "NC-22"; a null part becomes empty, so an unset short name gives
        /// "-22".
        /// </summary>
        public override string ToString()
        {
            return this.ExchangeShortName + "-" + this.ScripCode;
        }

        /// <summary>
        /// Equal only when ScripCode and then Exchange both match by ordinal, case-sensitive string
        /// equality; a null x or y throws.
        /// </summary>
        public bool Equals(MarketWatchItem x, MarketWatchItem y)
        {
            if (x.ScripCode == y.ScripCode)
            {
                return x.Exchange == y.Exchange;
            }
            return false;
        }

        /// <summary>
        /// XORs the two hash codes, so items that Equals calls equal always hash alike; a null
        /// ScripCode or Exchange throws NullReferenceException.
        /// </summary>
        public int GetHashCode(MarketWatchItem obj)
        {
            return obj.ScripCode.GetHashCode() ^ obj.Exchange.GetHashCode();
        }
    }

    /// <summary>
    /// A market watch item with a scanner's extra columns; it inherits the ordering, the comparer
    /// and ToString unchanged.
    /// </summary>
    public class ScanResultItem : MarketWatchItem
    {
        private string ltpTime;
        private string ltpPrice;
        private string indexNames;
        private string timeFrame;

        public string LtpTime
        {
            get { return ltpTime; }
            set { ltpTime = value; }
        }
        public string LtpPrice
        {
            get { return ltpPrice; }
            set { ltpPrice = value; }
        }
        public string IndexNames
        {
            get { return indexNames; }
            set { indexNames = value; }
        }
        public string TimeFrame
        {
            get { return timeFrame; }
            set { timeFrame = value; }
        }
    }
}
