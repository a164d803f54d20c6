/*
 * Keeps one parser instance per kind of news-style feed item, chooses one by condition code, and
 * turns the flat string array of a packet into a list of records. NewsDataType maps a condition
 * code to a parser, and that class's ParseData reads a header shared by all records: condition
 * code at index 8, last-packet flag at 9, expected total at 10, record count at 11 and version at
 * 12. Fixed-width record fields follow from index 13. The four parser classes here keep static
 * counters across calls, add one per record, and on the final record of a packet flagged as last
 * compare the counter with the expected total, log a mismatch and reset it. Records whose fields
 * fail to parse are still returned, with IsParsed false, and properties shown on screen raise
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Lazily created shared instances, one per feed kind, used as the parser objects that
    /// NewsDataType hands out.
    /// </summary>
    public static class LookupNewsDataType
    {
        /// <summary>
        /// Null until NewsData is first read, and then the same instance for the rest of the
        /// process.
        /// </summary>
        private static News _list = null;

        /// <summary>
        /// The getter creates the instance on first read and afterwards always returns that same
        /// one; every other property in this class works the same way.
        /// </summary>
        public static News NewsData
        {
            get
            {
                return _list = _list == null ? new News() : _list;
            }
            set { }
        }

        private static OtherNews _List = null;

        public static OtherNews OtherNewsData
        {
            get
            {
                return _List = _List == null ? new OtherNews() : _List;
            }
            set { }
        }

        private static CorpActionData _CorpList = null;

        public static CorpActionData CorpAct
        {
            get
            {
                return _CorpList = _CorpList == null ? new CorpActionData() : _CorpList;
            }
            set { }
        }

        private static EarningData earningData = null;
        private static BulkDeal bulkDeal = null;
        private static BrokerageRpt brkRpt = null;
        private static EventTimer eventTimerList = null;

        public static EarningData Earningdata
        {
            get
            {
                return earningData = earningData == null ? new EarningData() : earningData;
            }
            set { }
        }

        public static BulkDeal Bulk
        {
            get
            {
                return bulkDeal = bulkDeal == null ? new BulkDeal() : bulkDeal;
            }
            set { }
        }

        public static BrokerageRpt BrkRpt
        {
            get
            {
                return brkRpt = brkRpt == null ? new BrokerageRpt() : brkRpt;
            }
            set { }
        }

        public static EventTimer EventTime
        {
            get
            {
                return eventTimerList = eventTimerList == null ? new EventTimer() : eventTimerList;
            }
            set { }
        }

        /// <summary>
        /// Falls through to OtherNewsData for any code not listed, so a new condition code goes to
        /// OtherNews parsing unless a case is added here.
        /// </summary>
        public static NewsDataStore NewsDataType(Constants.HeckylConditionCode cc)
        {
            switch (cc)
            {
                case Constants.HeckylConditionCode.News:
                    return NewsData;

                case Constants.HeckylConditionCode.BulkDelas:
                    return Bulk;

                case Constants.HeckylConditionCode.BrokerReport:
                    return BrkRpt;

                case Constants.HeckylConditionCode.CorporateAction:
                    return CorpAct;

                case Constants.HeckylConditionCode.Earnings:
                    return Earningdata;

                case Constants.HeckylConditionCode.EconomicEvent:
                // Both economic codes share the EventTimer parser and so also share its static
                // batch counter.
                case Constants.HeckylConditionCode.EconomicCalendar:
                    return EventTime;

                default:
                    return OtherNewsData;
            }
        }
    }

    #region --==News Structure==--

    /// <summary>
    /// One parsed news headline; an instance also serves as the parser that builds new instances
    /// from a packet.
    /// </summary>
    [Serializable]
    public class News : INotifyPropertyChanged, NewsDataStore
    {
        /// <summary>
        /// Stride between consecutive records in the packet array, taken from the name count of the
        /// field-layout enum less a fixed offset, so adding or removing enum members moves every
        /// record after the first.
        /// </summary>
        static int count = Enum.GetNames(typeof(Constants.HeckylNewsDataStruct)).Count() - 5;
        
        public Constants.HeckylConditionCode ConditionCode { get; set; }
        public string ExchangeShort { get; set; }
        public bool IsLastPacket { get; set; }
        public bool IsParsed { get; set; }
        public string ScripCode { get; set; }
        /// <summary>
        /// Empty until a name is assigned; while empty, ScripName falls back to the scrip lookup.
        /// </summary>
        private string scripName = string.Empty;
        /// <summary>
        /// When no name has been stored, the lookup runs on every read and its display name is not
        /// cached; an unknown exchange and code pair yields an empty string.
        /// </summary>
        public string ScripName
        {
           get 
            {
                if (string.IsNullOrEmpty(scripName))
                {
                    var foundScrip = Constants.ScripList.GetScripDetailByExchCodeAndInstType(this.ExchangeShort, this.ScripCode) as ScripMaster;

                    if (foundScrip != null)
                    {
                        return foundScrip.DisplayName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else 
                {
                    return scripName;
                }
               
            }
            set 
            {
                this.scripName = value;
            }
        }
        public string CompanyName { get; set; }
        public string PubDate { get; set; }
        private DateTime pubDateT = new DateTime();
        /// <summary>
        /// The default DateTime marks "not yet parsed", so PubDate is converted on first read and
        /// cached after that; a PubDate that Convert.ToDateTime cannot parse throws from this
        /// getter, since nothing here catches it.
        /// </summary>
        public DateTime PubDateT { get { return pubDateT = pubDateT == new DateTime() ? Convert.ToDateTime(this.PubDate) : pubDateT; } set { } }
        public Int64 Version { get; set; }
        public string Link { get; set; }
        public string Sentiment { get; set; }
        public string Source { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// Backing fields for the two live-price values; their setters raise PropertyChanged so
        /// bound views refresh.
        /// </summary>
        private float ltPrice;
        private float perchange;

        public float LTPrice 
        {
            get { return ltPrice; } 
            set 
           { 
                ltPrice = value;
                OnPropertyChanged("LTPrice");
            } 
        }

        public float PercentChange 
        {
            get { return perchange; } 
            set 
            {
                perchange = value;
                OnPropertyChanged("PercentChange");
            } 
        }

        /// <summary>
        /// Static, so it counts records across every ParseData call and every News instance until
        /// the final record of a last packet resets it.
        /// </summary>
        private static int count_1 = 0;

        /// <summary>
        /// Builds one News per record named in the header; with a record count of zero the loop
        /// never runs, an empty list comes back and the counter is unchanged.
        /// </summary>
        public List<NewsDataStore> ParseData(String[] data)
        {
            List<NewsDataStore> list = new List<NewsDataStore>();
            int ts = 0;
            int TC = 0;

            // Header reads outside the try block, here and for the flag and version below, are not
            // caught in this method, so a malformed header stops the whole call.
            TC = data[11].ToInt32();

            for (int i = 0; i < TC; i++)
            {
                count_1++;
                // Offset of record i from the first record; for example with a stride of 8, record
                // 1 reads its fields from indices 21 to 28.
                ts = i * count;

                News news = new News();

                // The last-packet flag and version come from the header, so every record of one
                // packet gets the same values.
                news.IsLastPacket = data[9].ToBoolean();

                news.Version = Convert.ToInt64(data[12].ToInt32());

                // The check runs only on the final record of the packet, after the counter has
                // already counted it, so it compares the full running total with the expected
                // total at index 10.
                if (news.IsLastPacket && i == TC - 1)
                {
                    if (data[10].ToInt32() != count_1)
                    {
                        GlobalLoggers.Logger(GeneralEvents.Reference, "NewsData ", 
                            "Last Packet -- " + data[10] + "    Count  -- " + count_1);
                    }
                    count_1 = 0;
                }

                // An index past the end of the array, or a bad condition-code conversion, lands in
                // the catch; fields assigned before the failure keep their values.
                try
                {
                    news.ScripCode = data[ts + 13];
                    news.ExchangeShort = data[ts + 14];
                    news.CompanyName = data[ts + 16];
                    // Every record of a packet takes its condition code from the shared header
                    // rather than from its own fields.
                    news.ConditionCode = (Constants.HeckylConditionCode)data[8].ToInt32();
                    news.PubDate = data[ts + 17];
                    news.Source = data[ts + 20];
                    news.Sentiment = data[ts + 19];
                    news.Title = data[ts + 18];
                    news.Link = data[ts + 15];
                    news.IsParsed = true;
                }
                catch (Exception ex)
                {
                    // The record is still added to the result below, so callers must check
                    // IsParsed before using its fields.
                    news.IsParsed = false;
                    GlobalLoggers.Logger(GeneralEvents.Reference, "NewsData Parsing", "Error ---  " + ex.Message);
                }

                // Records from a packet flagged as last add to the batch count and are returned to
                // the caller as well.
                list.Add(news);
            }
            return list;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Subscribers are kept out of serialization so that a serialized copy carries only the
        /// data.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
      
        /// <summary>
        /// A handler that throws is caught and logged, so a failing subscriber cannot abort the
        /// property setter that raised the event.
        /// </summary>
        private void OnPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
               try
               {
                   
                   PropertyChanged(this, new PropertyChangedEventArgs(info));
               }
               catch (Exception ex)
               { GlobalLoggers.Logger(GeneralEvents.Reference, "News", ex); }
            }
        }
        #endregion
    }

    #endregion
    
    #region --==Other News Structure==--

    /// <summary>
    /// One parsed item for the remaining condition codes, such as rating changes, stake deals, fund
    /// activity and events; it is also the fallback parser for unknown codes.
    /// </summary>
    [Serializable]
    public class OtherNews : INotifyPropertyChanged, NewsDataStore
    {
        /// <summary>
        /// Stride between records, derived the same way as in News but from a different layout
        /// enum, so the two record layouts can differ in width.
        /// </summary>
        static int count = Enum.GetNames(typeof(Constants.HeckylDataStruct)).Count() - 5;

        public Constants.HeckylConditionCode ConditionCode { get; set; }
        public string ExchangeShort { get; set; }
        public bool IsLastPacket { get; set; }
        public bool IsParsed { get; set; }
        public string ScripCode { get; set; }
        /// <summary>
        /// ParseData stores a name taken from the packet, so the lookup in ScripName runs only when
        /// that field arrives empty.
        /// </summary>
        private string scripName = string.Empty;
        public string ScripName
        {
            get
            {
                if (string.IsNullOrEmpty(scripName))
                {
                    var foundScrip = Constants.ScripList.GetScripDetailByExchCodeAndInstType(this.ExchangeShort, this.ScripCode) as ScripMaster;

                    if (foundScrip != null)
                    {
                        return foundScrip.DisplayName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return scripName;
                }

            }
            set
            {
                this.scripName = value;
            }
        }
        public string CompanyName { get; set; }
        public string PubDate { get; set; }
        private DateTime pubDateT = new DateTime();
        public DateTime PubDateT { get { return pubDateT = pubDateT == new DateTime() ? Convert.ToDateTime(this.PubDate) : pubDateT; } set { } }
        public Int64 Version { get; set; }
        public string Link { get; set; }
        /// <summary>
        /// Read from the packet as a flag; it is independent of the upgrade and downgrade checks
        /// below, which look only at the condition code.
        /// </summary>
        public bool IsRatingAgency { get; set; }
        /// <summary>Whether the item came as a rating downgrade (or upgrade), by its condition code.</summary>
        public bool IsDowngrade { get { return ConditionCode == Constants.HeckylConditionCode.Downgrade; } }
        public bool IsUpgrade { get { return ConditionCode == Constants.HeckylConditionCode.Upgrade; } }
        public string Source { get; set; }
        public string Title { get; set; }

        private float ltPrice;
        private float perchange;

        public float LTPrice
        {
            get { return ltPrice; }
            set
            {
                ltPrice = value;
                OnPropertyChanged("LTPrice");
            }
        }

        public float PercentChange
        {
            get { return perchange; }
            set
            {
                perchange = value;
                OnPropertyChanged("PercentChange");
            }
        }

        /// <summary>
        /// Separate running totals per condition group: count_1 for events, count_2 for fund
        /// activity, count_3 for stake deals and count_4 for upgrades and downgrades together.
        /// </summary>
        private static Int32 count_1 = 0;
        private static Int32 count_2 = 0;
        private static Int32 count_3 = 0;
        private static Int32 count_4 = 0;

        /// <summary>
        /// Unlike News, records whose codes fall outside the four counted groups are parsed but
        /// never counted or checked.
        /// </summary>
        public  List<NewsDataStore> ParseData(String[] data)
        {
            Int32 ts = 0;
            Int32 TC = 0;
            List<NewsDataStore> list = new List<NewsDataStore>();

            TC = data[11].ToInt32();

            for (int i = 0; i < TC; i++)
            {
                // Same stride rule as News; the field order within a record differs, with index 15
                // as the rating-agency flag and index 17 as the scrip name.
                ts = i * count;

                OtherNews other = new OtherNews();

                other.IsLastPacket = data[9].ToBoolean();

                // Counting happens before the try block, so a record that fails to parse is still
                // counted toward its group's total.
                switch ((Constants.HeckylConditionCode)data[8].ToInt32())
                {
                    case Constants.HeckylConditionCode.Downgrade:
                    case Constants.HeckylConditionCode.Upgrade:
                        count_4++;
                        break;
                    case Constants.HeckylConditionCode.StakeBuySell:
                        count_3++;
                        break;
                    case Constants.HeckylConditionCode.FundActivity:
                        count_2++;
                        break;
                    case Constants.HeckylConditionCode.Events:
                        count_1++;
                        break;
                }

                try
                {
                    other.ScripCode = data[ts + 13];

                    other.ExchangeShort = data[ts + 14];

                    other.ScripName = data[ts + 17];
                    other.ConditionCode = (Constants.HeckylConditionCode)data[8].ToInt32();
                    other.PubDate = data[ts + 18];
                    other.Source = data[ts + 20];
                    other.Title = data[ts + 19];
                    other.IsRatingAgency = data[ts + 15].ToBoolean();
                    other.Link = data[ts + 16];
                    other.IsParsed = true;
                    // The version is set inside the try block, so on a parse failure it stays
                    // zero, unlike News, where it is set before the try.
                    other.Version = Convert.ToInt64(data[12].ToInt32());

                    // Each record adds to its counter at the start of the loop, so the comparison
                    // with data[10] sees the whole batch. The counter is reset right after the
                    // comparison.
                    if (other.IsLastPacket && i == TC - 1)
                    {
                        var indresult = other.ConditionCode;

                        // Upgrade and Downgrade both check and reset count_4, because both codes
                        // feed that one counter.
                        switch (indresult)
                        {
                            case Constants.HeckylConditionCode.Downgrade:

                                if (data[10].ToInt32() != count_4)
                                {
                                    GlobalLoggers.Logger(GeneralEvents.Reference, "OtherNewsData", "Last Packet -- " + data[10] + "    Count  -- " + count_4);
                                }
                                count_4 = 0;
                                break;

                            case Constants.HeckylConditionCode.Upgrade:

                                if (data[10].ToInt32() != count_4)
                                {
                                    GlobalLoggers.Logger(GeneralEvents.Reference, "OtherNewsData", "Last Packet -- " + data[10] + "    Count  -- " + count_4);
                                }
                                count_4 = 0;
                                break;

                            case Constants.HeckylConditionCode.StakeBuySell:

                                if (data[10].ToInt32() != count_3)
                                {
                                    GlobalLoggers.Logger(GeneralEvents.Reference, "OtherNewsData", "Last Packet -- " + data[10] + "    Count  -- " + count_3);
                                }
                                count_3 = 0;
                                break;

                            case Constants.HeckylConditionCode.FundActivity:

                                if (data[10].ToInt32() != count_2)
                                {
                                    GlobalLoggers.Logger(GeneralEvents.Reference, "OtherNewsData", "Last Packet -- " + data[10] + "    Count  -- " + count_2);
                                }
                                count_2 = 0;
                                break;

                            case Constants.HeckylConditionCode.Events:

                                if (data[10].ToInt32() != count_1)
                                {
                                    GlobalLoggers.Logger(GeneralEvents.Reference, "OtherNewsData", "Last Packet -- " + data[10] + "    Count  -- " + count_1);
                                }
                                count_1 = 0;
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // As in News, the failed record is still added to the returned list.
                    other.IsParsed = false;
                    GlobalLoggers.Logger(GeneralEvents.Reference, "OtherNewsData", "Error ---  " + ex.Message);
                }

                list.Add(other);
            }
            return list;
        }

        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                try
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
                catch(Exception ex)
                { GlobalLoggers.Logger(GeneralEvents.Reference, "PropertyChanged" , ex); }
            }
        }

        #endregion
    }

    #endregion
    
    #region --==Corp Structure==--
    /// <summary>
    /// One parsed corporate action; its record width is computed from the packet length instead of
    /// a layout enum.
    /// </summary>
    [Serializable]
    public class CorpActionData: NewsDataStore
    {
        public Constants.HeckylConditionCode ConditionCode { get; set; }
        public string ExchangeShort { get; set; }
        public bool IsLastPacket { get; set; }
        public bool IsParsed { get; set; }
        public string ScripCode { get; set; }
        private string scripName = string.Empty;
        public string ScripName
        {
            get
            {
                if (string.IsNullOrEmpty(scripName))
                {
                    var foundScrip = Constants.ScripList.GetScripDetailByExchCodeAndInstType(this.ExchangeShort, this.ScripCode) as ScripMaster;

                    if (foundScrip != null)
                    {
                        return foundScrip.DisplayName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return scripName;
                }

            }
            set
            {
                this.scripName = value;
            }
        }
        public string CompanyName { get; set; }
        public string PubDate { get; set; }
        private DateTime pubDateT = new DateTime();
        /// <summary>
        /// Parses PubDate once, expecting at least four space-separated parts with the time and a
        /// two-character suffix run together in the fourth, and caches the result.
        /// </summary>
        public DateTime PubDateT
        {
            get 
            {
                try
                {
                    if (pubDateT == new DateTime())
                    {
                        // Returns the default without caching, so later reads try again once
                        // PubDate is set.
                        if (string.IsNullOrEmpty(this.PubDate))
                            return new DateTime();

                        string[] parts = this.PubDate.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // Drops the last two characters of the fourth part to get the bare time;
                        // for "09:30PM" this gives "09:30".
                        string time = parts[3].Substring(0, parts[3].Length - 2);
                        // A five-character time is taken as hours and minutes, so seconds are
                        // added; for example "09:30" becomes "09:30:00".
                        if (time.Length == 5)
                            time = time + ":00";

                        // Reorders the first three parts as second-first-third and appends the
                        // time and the split-off suffix; for parts "A B C 09:30PM" the string
                        // converted is "B-A-C 09:30:00 PM".
                        pubDateT = Convert.ToDateTime(parts[1] + "-" + parts[0] + "-" + parts[2] + " " + time + " " + parts[3].Substring(parts[3].Length - 2));
                    }
                    return pubDateT;
                }
                catch (Exception) { return new DateTime(); }
            } 
            set { } 
        }
        public Int64 Version { get; set; }
        public string ExchangeDate { get; set; }
        public string Purpose { get; set; }
        public string Value { get; set; }
        public string BookClosureStartDate { get; set; }
        public string BookClosureEndDate { get; set; }
        public string RecordDate { get; set; }

        /// <summary>
        /// Static running total across calls, reset on the final record of a last packet, as in
        /// News.
        /// </summary>
        private static Int32 count_1 = 0;
        
        /// <summary>
        /// The record width is derived from the packet itself, so every record in one packet must
        /// have the same number of fields.
        /// </summary>
        public List<NewsDataStore> ParseData(String[] data)
        {
            List<NewsDataStore> list = new List<NewsDataStore>();
            Int32 ts = 0;
            Int32 TC = 0;
            Int32 len = 0;
            TC = data[11].ToInt32();

            for (int i = 0; i < TC; i++)
            {
                count_1++;
                // Field count per record: all entries after the 13 header entries divided by the
                // record count; for example 33 entries with 2 records gives width 10, so records
                // start at 13 and 23.
                len = (data.Length - 13) / TC;
                ts = i * len;

                CorpActionData corpAct = new CorpActionData();

                corpAct.IsLastPacket = data[9].ToBoolean();

                corpAct.Version = Convert.ToInt64(data[12].ToInt32());

                if (corpAct.IsLastPacket && i == TC - 1)
                {
                    if (data[10].ToInt32() != count_1)
                    {
                        GlobalLoggers.Logger(GeneralEvents.Reference, "CorpAction" , "Last Packet -- " + data[10] + "    Count  -- " + count_1);
                    }
                    count_1 = 0;
                }

                try
                {
                    corpAct.ScripCode = data[ts + 13];
                    corpAct.ExchangeShort = data[ts + 14];
                    corpAct.CompanyName = data[ts + 15];
                    corpAct.ConditionCode = (Constants.HeckylConditionCode)data[8].ToInt32();
                    // A slash-separated value is reordered as second-first-third, with an optional
                    // fourth part after a space; "A/B/C" becomes "B-A-C", and a value without a
                    // slash is kept as is.
                    var TC_1 = data[ts + 19].Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    // A value with exactly two slash-free parts throws on the missing third part
                    // and marks the record unparsed.
                    corpAct.PubDate = TC_1.Length > 1 ? TC_1[1] + "-" + TC_1[0] + "-" + TC_1[2] + (TC_1.Length > 3 ? " " + TC_1[3] : "") : TC_1[0];
                    var TC_2 = data[ts + 18].Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    corpAct.RecordDate = TC_2.Length > 1 ? TC_2[1] + "-" + TC_2[0] + "-" + TC_2[2] + (TC_2.Length > 3 ? " " + TC_2[3] : "") : TC_2[0];
                    // The exchange date is stored exactly as received, without the reordering
                    // applied to the other date fields.
                    corpAct.ExchangeDate = data[ts + 16];
                    var TC_3 = data[ts + 20].Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    // Purpose goes through the same slash reordering as the date fields.
                    corpAct.Purpose = TC_3.Length > 1 ? TC_3[1] + "-" + TC_3[0] + "-" + TC_3[2] + (TC_3.Length > 3 ? " " + TC_3[3] : "") : TC_3[0];
                    corpAct.Value = data[ts + 17];
                    corpAct.IsParsed = true;
                }
                catch (Exception)
                {
                    // Unlike News and OtherNews, the failure is not logged, and the record is
                    // still returned.
                    corpAct.IsParsed = false;
                }

                list.Add(corpAct);
            }
            return list;
        }
    }
    #endregion
    
    #region --== Event Timer Structure ==--
    /// <summary>
    /// One economic event with a live countdown shown on screen; its width rule and counting match
    /// CorpActionData.
    /// </summary>
    [Serializable]
    public class EventTimer : INotifyPropertyChanged, NewsDataStore
    {
        public Constants.HeckylConditionCode ConditionCode { get; set; }
        public string ExchangeShort { get; set; }
        public bool IsLastPacket { get; set; }
        public bool IsParsed { get; set; }
        /// <summary>
        /// Always returns "1" and ignores assignments, so the scrip lookup in ScripName always uses
        /// that fixed code with the record's exchange.
        /// </summary>
        public string ScripCode { get { return "1"; } set { } }
        private string scripName = string.Empty;
        public string ScripName
        {
            get
            {
                if (string.IsNullOrEmpty(scripName))
                {
                    var foundScrip = Constants.ScripList.GetScripDetailByExchCodeAndInstType(this.ExchangeShort, this.ScripCode) as ScripMaster;

                    if (foundScrip != null)
                    {
                        return foundScrip.DisplayName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return scripName;
                }

            }
            set
            {
                this.scripName = value;
            }
        }
        public string CompanyName { get; set; }
        public string PubDate { get; set; }

        private DateTime pubDateT = new DateTime();

        /// <summary>
        /// A PubDate without a colon is treated as a bare date: spaces become dashes and midnight
        /// is appended, so "A B C" is converted as "A-B-C 00:00".
        /// </summary>
        public DateTime PubDateT
        {
            get
            {
                DateTime retDate;
                try
                {
                    // A successful parse is cached in pubDateT; a default result, whether unparsed
                    // or failed, is parsed again on the next read.
                    retDate = pubDateT = pubDateT == new DateTime() ?
                                (!this.PubDate.Contains(':') ?
                                Convert.ToDateTime(this.PubDate.Replace(' ', '-') + " " + "00:00")
                                : Convert.ToDateTime(this.PubDate))
                            : pubDateT;
                }
                catch (Exception)
                {
                    // Also reached when PubDate is null, because Contains throws on a null string.
                    retDate = default(DateTime);
                }
                return retDate;
            }
            set { }
        }
        public Int64 Version { get; set; }
        public string RegionName { get; set; }
        /// <summary>
        /// The countdown and the state it drives are display-only and are left out of
        /// serialization.
        /// </summary>
        [NonSerialized]
        private string countdown;
        [NonSerialized]
        private Visibility hourVisibility;
        [NonSerialized]
        private bool isAnnounced;
        [NonSerialized]
        private string fontsz = "12";

        /// <summary>
        /// Fed directly from the packet; a countdown of zero switches the event to its announced
        /// state.
        /// </summary>
        public string CountDown
        {
            get { return countdown; }
            set
            {
                countdown = value;
                // Zero formatted with this pattern is "0.00:00:00", so only that exact text
                // triggers the switch; any other form of zero is shown as received.
                if (value == new TimeSpan(0).ToString(@"d\.hh\:mm\:ss"))
                {
                    countdown = "Announced";
                    this.Fontsz = "10";
                    this.HourVisible = Visibility.Collapsed;
                    this.IsAnnounced = true;
                }
                // Raised after the font, visibility and announced changes, so a handler reading
                // CountDown sees "Announced" along with the related state.
                OnPropertyChanged("CountDown");
            }
        }

        public Visibility HourVisible
        {
            get { return hourVisibility; }
            set
            {
                hourVisibility = value;
                OnPropertyChanged("HourVisible");
            }
        }

        public bool IsAnnounced
        {
            get { return isAnnounced; }
            set
            {
                isAnnounced = value;
                OnPropertyChanged("IsAnnounced");
            }
        }

        public string Fontsz
        {
            get { return fontsz; }
            set
            {
                fontsz = value;
                OnPropertyChanged("Fontsz");
            }
        }

        /// <summary>
        /// Static running total shared by both economic condition codes, since NewsDataType sends
        /// both to this parser.
        /// </summary>
        private static Int32 count_1 = 0;
        
        public List<NewsDataStore> ParseData(String[] data)
        {
            List<NewsDataStore> list = new List<NewsDataStore>();
            Int32 ts = 0;
            Int32 TC = 0;
            Int32 len = 0;
            TC = data[11].ToInt32();

            for (int i = 0; i < TC; i++)
            {
                count_1++;
                // Same width rule as CorpActionData; the layout of one record does not change
                // within a packet.
                len = (data.Length - 13) / TC;
                ts = i * len;

                EventTimer evt = new EventTimer();

                evt.IsLastPacket = data[9].ToBoolean();

                evt.Version = Convert.ToInt64(data[12].ToInt32());

                if (evt.IsLastPacket && i == TC - 1)
                {
                    if (data[10].ToInt32() != count_1)
                    {
                        GlobalLoggers.Logger(GeneralEvents.Reference, "EconomicEvents", "Last Packet -- " + data[10] + "    Count  -- " + count_1);
                    }
                    count_1 = 0;
                }
                try
                {

                    // This assignment has no effect, because the ScripCode setter discards its
                    // value.
                    evt.ScripCode = data[ts + 13];
                    evt.ExchangeShort = data[ts + 14];
                    // Assigning through the property applies the zero check, so a record that
                    // arrives at zero is marked as announced during parsing.
                    evt.CountDown = data[ts + 15];
                    evt.ConditionCode = (Constants.HeckylConditionCode)data[8].ToInt32();
                    evt.IsParsed = true;

                }
                catch (Exception)
                {
                    // Failures are not logged here, and the record is still returned.
                    evt.IsParsed = false;
                }

                // As in News, records from a packet flagged as last are returned here as well.
                list.Add(evt);
            }
            return list;
        }

        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                try
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
                catch (Exception ex)
                { GlobalLoggers.Logger(GeneralEvents.Reference, "EventTimer", ex); }
            }
        }
        #endregion

    }
    #endregion
}
