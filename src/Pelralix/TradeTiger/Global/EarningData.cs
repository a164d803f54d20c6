/*
 * Holds market news records (quarterly earnings, brokerage reports and bulk deals) and turns flat
 * string arrays into lists of them, along with two equality comparers and two small exchange and
 * user-plan records. Each ParseData reads shared header fields from fixed slots 8 to 12 of the
 * array, then walks rcdCount fixed-width records that start at slot 13 and builds one new object
 * per record. A static messageCount in each news class runs across calls and instances and is
 * compared with the header count, then reset, only in the last-packet branch. Display properties
 * such as ScripName, PubDateT and Quarter2Disp are computed on read from the stored raw strings
 * and the shared scrip map.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MarketScripMap = Pelralix.TradeTiger.Global.MarketData;
    using NumberResolver = Pelralix.TradeTiger.Global.Utility;

    /// <summary>
    /// One quarterly earnings record, parsed from the feed by ParseData, with derived display
    /// values for the scrip name, publication date and quarter label.
    /// </summary>
    [Serializable]
    public class EarningData : NewsDataStore
    {
        [NonSerialized]
        private static int messageCount;
        [NonSerialized]
        private int recordIndxIncrement = Enum.GetNames(typeof(Constants.HeckylEarningsDataStruct)).Count() - 5;

        public EarningData() { }
        #region Property

        public Constants.HeckylConditionCode ConditionCode { get; set; }
        public short SourceType { get; set; }
        public DateTime Timestamp { get; set; }
        public string ExchangeShort { get; set; }
        public bool IsLastPacket { get; set; }
        public bool IsParsed { get; set; }
        public string ScripCode { get; set; }
        string scripName;
        /// <summary>
        /// When no name was assigned, looks the scrip up by ScripCode and ExchangeShort on every
        /// read and returns its ShortName, or an empty string if no ScripMaster is found; the
        /// lookup result is not stored in scripName.
        /// </summary>
        public string ScripName { get
            {
                if (string.IsNullOrEmpty(scripName))
                {
                    ScripMaster sm = MarketScripMap.GetScripfromCode(this.ScripCode, this.ExchangeShort) as ScripMaster;
                    if (sm != null)
                    {
                        return sm.ShortName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                return scripName;
            }
            set { scripName = value; }
        }
        DateTime pubDateT;
        public string CompanyName { get; set; }
        public string PubDate { get; set; }
        public DateTime PubDateT { get
            {
                try
                {
                    if (pubDateT == default(DateTime))
                    {
                        if (string.IsNullOrEmpty(this.PubDate))
                        {
                            // A null or empty PubDate yields default(DateTime) without caching, so
                            // the next read checks PubDate again.
                            return new DateTime();
                        }
                        else
                        {
                            // Builds the text as everything before the last two characters of
                            // PubDate, then "20", then those last two characters, and parses it with the
                            // current culture. The result is cached in pubDateT only when it
                            // differs from default(DateTime).
                            return pubDateT = Convert.ToDateTime(this.PubDate.Substring(0, this.PubDate.Length - 2) + "20" + this.PubDate.Substring(this.PubDate.Length - 2));
                        }
                    }
                    else
                    {
                        return pubDateT;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the substring or the conversion leaves the cache at its
                    // default, so each later read tries the parse again.
                    return pubDateT = default(DateTime);
                }
            }
            // Assigned values are discarded; the getter always derives the date from PubDate.
            set { }
        } 
        public long Version { get; set; }
        public string StandaloneConsolidate { get; set; }
        public string Quarter { get; set; }
        string quarter2Disp;
        /// <summary>
        /// Builds a label from Quarter and PubDate once and caches it; later reads return the
        /// cached text until the setter replaces it.
        /// </summary>
        public String Quarter2Disp { get {
            if(string.IsNullOrEmpty(quarter2Disp))
            {
                switch(this.Quarter)
                {
                    case "1":
                        // PubDate minus its last two characters follows the prefix; for Quarter
                        // "2" and PubDate "Jun24" the label is "Q1-Jun".
                        return quarter2Disp = "H1-" + this.PubDate.Substring(0, this.PubDate.Length - 2);
                    case "2":
                        return quarter2Disp = "Q1-" + this.PubDate.Substring(0, this.PubDate.Length - 2);
                    case "3":
                        return quarter2Disp = "9M-" + this.PubDate.Substring(0, this.PubDate.Length - 2);
                    case "4":
                        return quarter2Disp = "Du-" + this.PubDate.Substring(0, this.PubDate.Length - 2);
                    default:
                        // Any other Quarter value is shown as it stands; a null or empty Quarter
                        // is stored but recomputed on the next read, because the cache test treats
                        // it as unset.
                        return quarter2Disp = this.Quarter;
                }
            }
            return quarter2Disp;
            }
            set
            {
                quarter2Disp = value;
            }
        }
        public float MarketCap { get; set; }
        public float NetCurrent { get; set; }
        public float NetQOQ { get; set; }
        public float NetQOQPerChg { get; set; }
        public float NetYOY { get; set; }
        public float NetYOYPerChg { get; set; }
        public float RevCurrent { get; set; }
        public float RevQOQ { get; set; }
        public float RevQOQPerChg { get; set; }
        public float RevYOY { get; set; }
        public float RevYOYPerChg { get; set; }
        public string Year { get; set; }
        #endregion

        /// <summary>
        /// Builds one new EarningData per record and returns them as NewsDataStore items; this
        /// instance is used only for its record width. Header slots 8 to 12 are converted outside
        /// the try, so a bad header or a short array throws out of the method, while a bad record
        /// field only marks that record unparsed.
        /// </summary>
        public List<NewsDataStore> ParseData(string[] data)
        {
            int recordIndx = 0;
            int rcdCount = 0;
            List<NewsDataStore> lst = new List<NewsDataStore>();
            // Slot 11 holds the number of records in this array; zero returns an empty list.
            rcdCount = Convert.ToInt32(data[11]);
            for (int i = 0; i < rcdCount; ++i)
            {
                // Counted before the record is read, so records that fail to parse still count.
                ++messageCount;
                // With a record width of 16, record 2 starts at 32, so its ScripCode is read from
                // slot 45.
                recordIndx = i * recordIndxIncrement;
                EarningData earningData = new EarningData();
                earningData.SourceType = Convert.ToInt16(data[9]);
                earningData.Timestamp = NumberResolver.ConvertLongTimestampToDateTime(Convert.ToInt64(data[12]));
                // Only for the final record of a last packet is the running count checked against
                // the header total in slot 10; a mismatch is logged, and the count starts again
                // from zero in either case.
                if (earningData.IsLastPacket && i == rcdCount - 1)
                {
                    if (Convert.ToInt64(data[10]) != messageCount)
                    {
                        LogMessage.Send(GeneralEvents.Reference, Constants.Events.Report_Mismatch_Count.ToString(), "Message Count " + data[10] + " Check Count " + messageCount.ToString());
                    }
                    messageCount = 0;
                }
                // Fields set before a failing conversion keep their values and the rest stay at
                // their defaults, with IsParsed set to false.
                try
                {
                    earningData.ScripCode = data[recordIndx + 13];
                    earningData.ExchangeShort = data[recordIndx + 14];
                    earningData.CompanyName = data[recordIndx + 15];
                    // The condition code comes from header slot 8, so every record in one array
                    // gets the same code.
                    earningData.ConditionCode = (Constants.HeckylConditionCode)Convert.ToInt32(data[8]);
                    earningData.PubDate = data[recordIndx + 16];
                    earningData.MarketCap = Convert.ToSingle(data[recordIndx + 17]);
                    earningData.NetCurrent = Convert.ToSingle(data[recordIndx + 18]);
                    earningData.NetQOQ = Convert.ToSingle(data[recordIndx + 19]);
                    earningData.NetQOQPerChg = Convert.ToSingle(data[recordIndx + 20]);
                    earningData.NetYOY = Convert.ToSingle(data[recordIndx + 21]);
                    earningData.NetYOYPerChg = Convert.ToSingle(data[recordIndx + 22]);
                    earningData.RevCurrent = Convert.ToSingle(data[recordIndx + 23]);
                    earningData.RevQOQ = Convert.ToSingle(data[recordIndx + 24]);
                    earningData.RevQOQPerChg = Convert.ToSingle(data[recordIndx + 25]);
                    earningData.RevYOY = Convert.ToSingle(data[recordIndx + 26]);
                    earningData.RevYOYPerChg = Convert.ToSingle(data[recordIndx + 27]);
                    earningData.Quarter = data[recordIndx + 28];
                    earningData.IsParsed = true;
                }
                catch (Exception e)
                {
                    earningData.IsParsed = false;
                }
                // Unparsed records are still added; callers can tell them apart only by IsParsed.
                if (!earningData.IsLastPacket)
                {
                    lst.Add(earningData);
                }
            }
            return lst;
        }
    }

    /// <summary>
    /// Treats two earnings records as equal when their ScripCode strings match, ignoring all other
    /// fields, so set and Distinct operations keep one record per scrip.
    /// </summary>
    public class EarningDataComparer : IEqualityComparer<EarningData>
    {
        public EarningDataComparer()
        {
        }

        public bool Equals(EarningData x, EarningData y)
        {
            try
            {
                //Ensures that we are not looking at the same object
                if (Object.ReferenceEquals(x, y))
                {
                    return true;
                }
                // Check if product is null
                if (x == null || y == null)
                {
                    return false;
                }
                // String equality here is ordinal and case-sensitive; two null codes compare
                // equal.
                return x.ScripCode == y.ScripCode;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        // If Equals() returns true for a pair of objects 
        // then GetHashCode() must return the same value for these objects.

        public int GetHashCode(EarningData product)
        {
            // Hashes ScripCode alone, matching Equals; a null record or null code hashes to 0.
            try
            {
                //Check whether the object is null
                if (product == null)
                {
                    return 0;
                }
                //Get hash code for the scrip code
                int hashScripCode = product.ScripCode == null ? 0 : product.ScripCode.GetHashCode();

                //Calculate the hash code for the product.
                return hashScripCode;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Treats two news records as equal only when both ScripCode and ConditionCode match, so one
    /// scrip can appear once for each condition code.
    /// </summary>
    public class NewsDataComparer : IEqualityComparer<NewsDataStore>
    {
        public NewsDataComparer()
        {
        }

        public bool Equals(NewsDataStore x, NewsDataStore y)
        {
            try
            {
                //Ensures that we are not looking at the same object
                if (Object.ReferenceEquals(x, y))
                {
                    return true;
                }
                // Check if product is null
                if (x == null || y == null)
                {
                    return false;
                }
                return x.ScripCode == y.ScripCode && x.ConditionCode == y.ConditionCode;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        // If Equals() returns true for a pair of objects 
        // then GetHashCode() must return the same value for these objects.
        public int GetHashCode(NewsDataStore product)
        {
            // XORs the condition-code hash with the scrip-code hash; records that Equals calls
            // equal share both parts and so produce the same hash.
            try
            {
                //Check whether the object is null
                if (product == null)
                {
                    return 0;
                }
                //Get hash code for the condition code
                int hashConditionCode = product.ConditionCode.GetHashCode();

                //Get hash code for the scrip code
                int hashScripCode = product.ScripCode == null ? 0 : product.ScripCode.GetHashCode();

                //Calculate the hash code for the product.
                return hashConditionCode ^ hashScripCode;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// One brokerage report record parsed from the feed; its parsing, static running count and
    /// scrip-name lookup follow the same pattern as EarningData.
    /// </summary>
    [Serializable]
    public class BrokerageRpt : NewsDataStore
    {
        [NonSerialized]
        private static int messageCount;
        [NonSerialized]
        private int recordIndxIncrement = Enum.GetNames(typeof(Constants.HeckylBrokerageReportStruct)).Count() - 5;

        public BrokerageRpt() { }
        #region Property

        public Constants.HeckylConditionCode ConditionCode { get; set; }
        public short SourceType { get; set; }
        public DateTime Timestamp { get; set; }
        public string ExchangeShort { get; set; }
        public bool IsLastPacket { get; set; }
        public bool IsParsed { get; set; }
        public string ScripCode { get; set; }
        string scripName;
        public string ScripName
        {
            get
            {
                if (string.IsNullOrEmpty(scripName))
                {
                    ScripMaster sm = MarketScripMap.GetScripfromCode(this.ScripCode, this.ExchangeShort) as ScripMaster;
                    if (sm != null)
                    {
                        return sm.ShortName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                return scripName;
            }
            set { scripName = value; }
        }
        DateTime pubDateT;
        public string CompanyName { get; set; }
        public string PubDate { get; set; }
        public DateTime PubDateT
        {
            get
            {
                // Unlike EarningData, PubDate is converted as it stands with no try, so text that
                // cannot be parsed throws out of the getter; a null PubDate gives
                // DateTime.MinValue, which is not cached because it equals the default.
                if (pubDateT == default(DateTime))
                {
                    return pubDateT = Convert.ToDateTime(this.PubDate);
                }
                else
                {
                    return pubDateT;
                }
            }
            // Assigned values are discarded; the getter always derives the date from PubDate.
            set { }
        }
        public long Version { get; set; }
        public string Action { get; set; }
        public string BrokerageName { get; set; }
        public string ReportDate { get; set; }
        public float ReturnPercent { get; set; }
        public float PriceOnReportDate { get; set; }
        public float TargetPrice { get; set; }
        public long TotalTrades { get; set; }
        public string Link { get; set; }
        #endregion

        /// <summary>
        /// Same header handling, counting, last-packet check and error handling as
        /// EarningData.ParseData, producing BrokerageRpt records. Version, TotalTrades and Link are
        /// never filled here.
        /// </summary>
        public List<NewsDataStore> ParseData(string[] data)
        {
            int recordIndx = 0;
            int rcdCount = 0;
            List<NewsDataStore> lst = new List<NewsDataStore>();
            rcdCount = Convert.ToInt32(data[11]);
            for (int i = 0; i < rcdCount; ++i)
            {
                ++messageCount;
                recordIndx = i * recordIndxIncrement;
                BrokerageRpt brokerageRpt = new BrokerageRpt();
                brokerageRpt.SourceType = Convert.ToInt16(data[9]);
                brokerageRpt.Timestamp = NumberResolver.ConvertLongTimestampToDateTime(Convert.ToInt64(data[12]));
                if (brokerageRpt.IsLastPacket && i == rcdCount - 1)
                {
                    if (Convert.ToInt64(data[10]) != messageCount)
                    {
                        LogMessage.Send(GeneralEvents.Reference, Constants.Events.Report_Mismatch_Count.ToString(), "Message Count " + data[10] + " Check Count " + messageCount.ToString());
                    }
                    messageCount = 0;
                }
                try
                {
                    // Record offsets from the start: 13 scrip, 14 exchange, 15 brokerage name, 16
                    // company, 17 publication date, 18 action, 19 price on report date, 20 report
                    // date, 21 target price, 22 return percent.
                    brokerageRpt.ScripCode = data[recordIndx + 13];
                    brokerageRpt.ExchangeShort = data[recordIndx + 14];
                    brokerageRpt.Action = data[recordIndx + 18];
                    brokerageRpt.ConditionCode = (Constants.HeckylConditionCode)Convert.ToInt32(data[8]);

                    brokerageRpt.BrokerageName = data[recordIndx + 15];
                    brokerageRpt.CompanyName = data[recordIndx + 16];
                    // Of these fields, only the three prices and the percent are converted; a bad
                    // value in any of them marks the record unparsed.
                    brokerageRpt.PriceOnReportDate = Convert.ToSingle(data[recordIndx + 19]);
                    brokerageRpt.TargetPrice = Convert.ToSingle(data[recordIndx + 21]);
                    brokerageRpt.ReturnPercent = Convert.ToSingle(data[recordIndx + 22]);
                    brokerageRpt.ReportDate = data[recordIndx + 20];
                    brokerageRpt.PubDate = data[recordIndx + 17];

                    brokerageRpt.IsParsed = true;
                }
                catch (Exception e)
                {
                    brokerageRpt.IsParsed = false;
                }
                if (!brokerageRpt.IsLastPacket)
                {
                    lst.Add(brokerageRpt);
                }
            }
            return lst;
        }
    }

    /// <summary>
    /// One bulk deal record parsed from the feed; the deal figures are kept as raw strings, so only
    /// the header fields and the date getter do any conversion.
    /// </summary>
    [Serializable]
    public class BulkDeal : NewsDataStore
    {
        [NonSerialized]
        private static int messageCount;
        /// <summary>
        /// Record width taken from the bulk-deal struct enum minus 5; this field is not marked
        /// NonSerialized, so it is included when the object is serialized.
        /// </summary>
        private int recordIndxIncrement = Enum.GetNames(typeof(Constants.HeckylBulkDealDataStruct)).Count() - 5;

        public BulkDeal() { }
        #region Property

        public Constants.HeckylConditionCode ConditionCode { get; set; }
        public short SourceType { get; set; }
        public DateTime Timestamp { get; set; }
        public string ExchangeShort { get; set; }
        public bool IsLastPacket { get; set; }
        public bool IsParsed { get; set; }
        public string ScripCode { get; set; }
        string scripName;
        public string ScripName
        {
            get
            {
                if (string.IsNullOrEmpty(scripName))
                {
                    ScripMaster sm = MarketScripMap.GetScripfromCode(this.ScripCode, this.ExchangeShort) as ScripMaster;
                    if (sm != null)
                    {
                        return sm.ShortName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                return scripName;
            }
            set { scripName = value; }
        }
        DateTime pubDateT;
        public string CompanyName { get; set; }
        public string PubDate { get; set; }
        public DateTime PubDateT
        {
            get
            {
                if (pubDateT == default(DateTime))
                {
                    // Text that cannot be parsed throws out of the getter; a null PubDate gives
                    // DateTime.MinValue, which stays uncached.
                    return pubDateT = Convert.ToDateTime(this.PubDate);
                }
                else
                {
                    return pubDateT;
                }
            }
            set { }
        }
        public long Version { get; set; }
        public string Action { get; set; }
        public string DealId { get; set; }
        public string DealValue { get; set; }
        public string DimValue { get; set; }
        public string Quantity { get; set; }
        public string TradePrice { get; set; }

        #endregion

        /// <summary>
        /// Same header handling, counting, last-packet check and error handling as the other
        /// ParseData methods, producing BulkDeal records.
        /// </summary>
        public List<NewsDataStore> ParseData(string[] data)
        {
            int recordIndx = 0;
            int rcdCount = 0;
            List<NewsDataStore> lst = new List<NewsDataStore>();
            rcdCount = Convert.ToInt32(data[11]);
            for (int i = 0; i < rcdCount; ++i)
            {
                ++messageCount;
                recordIndx = i * recordIndxIncrement;
                BulkDeal bulkDeal = new BulkDeal();
                bulkDeal.SourceType = Convert.ToInt16(data[9]);
                bulkDeal.Timestamp = NumberResolver.ConvertLongTimestampToDateTime(Convert.ToInt64(data[12]));
                if (bulkDeal.IsLastPacket && i == rcdCount - 1)
                {
                    if (Convert.ToInt64(data[10]) != messageCount)
                    {
                        LogMessage.Send(GeneralEvents.Reference, Constants.Events.Report_Mismatch_Count.ToString(), "Message Count " + data[10] + " Check Count " + messageCount.ToString());
                    }
                    messageCount = 0;
                }
                try
                {
                    // Record offsets from the start: 13 scrip, 14 exchange, 15 company, 16 action,
                    // 17 publication date, then 18 to 22 for deal id, deal value, dim value,
                    // quantity and trade price.
                    bulkDeal.ScripCode = data[recordIndx + 13];
                    bulkDeal.ExchangeShort = data[recordIndx + 14];
                    bulkDeal.PubDate = data[recordIndx + 17];
                    bulkDeal.ConditionCode = (Constants.HeckylConditionCode)Convert.ToInt32(data[8]);
                    bulkDeal.CompanyName = data[recordIndx + 15];
                    bulkDeal.Action = data[recordIndx + 16];

                    bulkDeal.DealId = data[recordIndx + 18];
                    bulkDeal.DealValue = data[recordIndx + 19];
                    bulkDeal.DimValue = data[recordIndx + 20];
                    bulkDeal.Quantity = data[recordIndx + 21];
                    bulkDeal.TradePrice = data[recordIndx + 22];
                    // Because the record fields are plain string copies, only a short array,
                    // raising IndexOutOfRangeException, or a bad condition code in slot 8 can mark
                    // a record unparsed.
                    bulkDeal.IsParsed = true;
                }
                catch (Exception e)
                {
                    bulkDeal.IsParsed = false;
                }
                if (!bulkDeal.IsLastPacket)
                {
                    lst.Add(bulkDeal);
                }
            }
            return lst;
        }
    }

    /// <summary>
    /// An exchange entry with an id, names and an active flag, plus a grouped label derived from
    /// the id.
    /// </summary>
    [Serializable]
    public class IgniteExchange
    {
        public IgniteExchange()
        {
        }
        public Int32 ExchangeId { get; set; }
        public String ExchangeName { get; set; }
        public String ExchangeShortName { get; set; }
        public Boolean IsActive { get; set; }
        public String DisplayName
        {
            get
            {
                // Ids come in pairs that share one label: ExchangeId 5 or 6 gives "S&MS", and 7 or
                // 8 gives "F&O".
                switch (this.ExchangeId)
                {
                    case 1:
                    case 2:
                        return "All";
                    case 3:
                    case 4:
                        return "A&MS";
                    case 5:
                    case 6:
                        return "S&MS";
                    case 7:
                    case 8:
                        return "F&O";
                }
                // Any id outside 1 to 8, including 0, has no label and returns null.
                return null;
            }
        }
    }

    /// <summary>
    /// A user plan entry holding its id, name, channel code, active flag and risk or trade style as
    /// plain settable properties.
    /// </summary>
    [Serializable]
    public class IgniteUserPlanMaster
    {
        public IgniteUserPlanMaster()
        {

        }
        public Int32 UserPlanId { get; set; }
        public String UserPlanName { get; set; }
        public String ChannelCode { get; set; }
        public Boolean IsActive { get; set; }
        public String RiskTradeStyle { get; set; }
    }
}
