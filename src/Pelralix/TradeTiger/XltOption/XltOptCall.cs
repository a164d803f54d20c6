/*
 * Holds one trading call as a bindable, serializable record. It stores raw IDs and prices, and
 * most of its text properties are worked out on every read or write by mapping those IDs through
 * XltOptionCoreHelper against XltOptions.XltOptionCore. A call is built either empty, with one
 * blank remark per configured remark title, or from a split row of text fields in one of two
 * layouts, and ToString writes a pipe-delimited row back out. Remarks travel as one
 * "id~text&&id~text" string that is parsed into, and rebuilt from, the XltOptRemark collection.
 * Returns and RiskAmount are computed afresh on each read.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// Raises change notifications through Notifier, and also serves as its own IEqualityComparer,
    /// so any instance can be passed where a comparer of calls is needed.
    /// </summary>
    [Serializable]
    public class XltOptCall : Notifier, IEqualityComparer<XltOptCall>
    {
        /// <summary>
        /// The list of configured remark titles, filled by the field initializer before any
        /// constructor body runs; the parameterless constructor copies it into XltOptRemark for a
        /// new call.
        /// </summary>
        public ObservableCollection<XltOptionsCore> xltoptRemark = XltOptionCoreHelper.StaticGetXltOptionCoreList(XltOptions.XltOptionCore, XltOptCoreType.Remarks, true);
        public long CallId { get; set; }
        public int ExchangeID { get; set; }
        /// <summary>
        /// Read-only name for ExchangeID, looked up on every read, so it follows ExchangeID without
        /// a separate notification.
        /// </summary>
        public string Exchange { get { return XltOptionCoreHelper.StaticMapXltOptionCoreID(XltOptions.XltOptionCore, (int)this.ExchangeID, XltOptCoreType.Exchange); } }
        public int ScripCode { get; set; }
        public string ScripName { get; set; }
        public string InitiatedBy { get; set; }
        public string VolZone { get; set; }
        public decimal Target1 { get; set; }
        public decimal Target2 { get; set; }
        public int Quantity { get; set; }
        public string EntryType { get; set; }
        public string ExitType { get; set; }
        private int assetid;
        public int AssetID
        {
            get
            {
                // The getter always recomputes the ID from ExchangeID and stores it in assetid, so
                // a value written through the setter or AssetName is replaced on the next read.
                return assetid = XltOptionCoreHelper.StaticMapXltOptionCoreID(XltOptions.XltOptionCore, (int)this.ExchangeID);
            }
            set { assetid = value; }
        }
        public int DetailCallStatusID { get; set; }
        public int CallStatusID { get; set; }
        /// <summary>
        /// Only StrategyID, StrategyName and the price and colour members raise change
        /// notifications; the other setters here store silently.
        /// </summary>
        public int StrategyID { get { return strategyID; } set { NotifyPropertyChanged("StrategyID", ref this.strategyID, value); } }
        private int strategyID;
        public string AssetName
        {
            get { return XltOptionCoreHelper.MapXltOptionCoreID(XltOptions.XltOptionCore, this.AssetID); }
            set { this.AssetID = XltOptionCoreHelper.MapXltOptionCoreName(XltOptions.XltOptionCore, value); }
        }
        public string StrategyName
        {
            get
            {
                return XltOptionCoreHelper.StaticMapXltOptionCoreID(XltOptions.XltOptionCore, (int)this.StrategyID, XltOptCoreType.Strategy);
            }
            set
            {
                // Maps the strategy name to its ID and stores it in strategyID, raising the change
                // under "StrategyID" rather than "StrategyName".
                NotifyPropertyChanged("StrategyID", ref this.strategyID, XltOptionCoreHelper.StaticMapXltOptionCoreName(XltOptions.XltOptionCore, value, XltOptCoreType.Strategy));
            }

        }
        public string DetailCallStatus
        {
            get
            {
                return XltOptionCoreHelper.StaticMapXltOptionCoreID(XltOptions.XltOptionCore, (int)this.DetailCallStatusID, XltOptCoreType.Status);
            }
            set { this.DetailCallStatusID = XltOptionCoreHelper.StaticMapXltOptionCoreName(XltOptions.XltOptionCore, value, XltOptCoreType.Status); }
        }
        private float ltPrice;
        public float LTPrice
        {
            get { return ltPrice; }
            set
            {
                // The new value is compared with the old one before NotifyPropertyChanged stores
                // it; this order is what makes the colour reflect the direction of the move.
                // Example: 100 to 101 gives Positive, 101 to 101 gives Neutral, 101 to 99 gives
                // Negative. The first price after construction is compared against 0.
                this.CMPColor = value > this.ltPrice ? this.Positive() : (value == this.ltPrice ? this.Neutral() : this.Negative());
                NotifyPropertyChanged("LTPrice", ref ltPrice, value);
            }
        }
        /// <summary>
        /// The brush is kept out of serialization, so after deserialization CMPColor stays null
        /// until LTPrice is set again.
        /// </summary>
        [field: NonSerialized]
        System.Windows.Media.SolidColorBrush CMPrice;
        public System.Windows.Media.SolidColorBrush CMPColor
        {
            get { return CMPrice; }
            private set
            {
                CMPrice = value;
                NotifyPropertyChanged("CMPColor");
            }
        }
        /// <summary>
        /// The recommended price as received, held as text; Returns and RiskAmount parse it into
        /// RecoPric each time they are read.
        /// </summary>
        public string RecoPrice { get; set; }
        public decimal RecoPric { get; set; }
        public decimal Returns
        {
            get
            {
                // Reading Returns also overwrites RecoPric as a side effect. Example: ProfitLoss
                // 50 with RecoPrice "1000" gives 0.05; a price that converts to 0 returns zero
                // instead of dividing.
                this.RecoPric = ConversionHelper.ToDecimal(this.RecoPrice);
                if (this.RecoPric != 0)
                    return ((decimal)this.ProfitLoss / this.RecoPric);
                return decimal.Zero;
            }
        }
        public decimal ExitPrice { get; set; }
        public byte RecoID { get; set; }
        public decimal UpperStopLoss { get; set; }
        public decimal LowerStopLoss { get; set; }
        public decimal RiskAmount
        {
            get
            {
                try
                {
                    this.RecoPric = ConversionHelper.ToDecimal(this.RecoPrice);
                    // The ratio is only computed for calls whose detail status is ClosedHandOver;
                    // every other status yields zero.
                    if (this.DetailCallStatusID == (int)XltOptCallStatus.ClosedHandOver)
                    {
                        byte RecoID = this.RecoID;
                        switch (RecoID)
                        {
                            // Buy example: entry 100, exit 110, LowerStopLoss 95 gives 10 / 5 = 2.
                            case 0:
                                //(Buy) : (Exit Price - Entry Price)/(Entry Price - Stop Loss Price)
                                return ((this.ExitPrice - this.RecoPric) / (this.RecoPric - Convert.ToDecimal(this.LowerStopLoss)));
                            // Sell example: entry 100, exit 90, LowerStopLoss 105 gives 10 / 5 =
                            // 2. Both cases read LowerStopLoss; UpperStopLoss is not used here.
                            case 1:
                                //(Sell ): (Entry price - Exit Price)/(Stop Loss price - Entry Price)

                                return ((this.RecoPric - this.ExitPrice) / (Convert.ToDecimal(this.LowerStopLoss) - this.RecoPric));
                            // Any RecoID other than 0 or 1 yields zero.
                            default:
                                return decimal.Zero;
                        }
                    }
                    return decimal.Zero;
                }
                catch (DivideByZeroException)
                {
                    // A stop loss equal to the entry price makes the divisor zero and lands here,
                    // so the property reads as zero rather than throwing.
                    return decimal.Zero;
                }
                catch(Exception )
                {
                    // Any other failure, such as a decimal overflow, is also reported as zero,
                    // which makes a failed computation indistinguishable from a genuine zero
                    // ratio.
                    return decimal.Zero;
                }
            }
        }
        public decimal ProfitLoss { get; set; }
        public DateTime EntryDate { get; set; }
        public DateTime InitDateTime { get; set; }
        public DateTime UpdDateTime { get; set; }
        public int InitDate { get; set; }
        public int UpdateDate { get; set; }
        /// <summary>
        /// Returns CallName; it has no value of its own.
        /// </summary>
        public string UserName { get { return this.CallName; } }
        public byte TradeID { get; set; }
        public string ChartType { get; set; }
        public string TimeFrame { get; set; }
        public DateTime EntryDateTime { get; set; }
        //TargetOneTime
        public DateTime TgtOneDateTime { get; set; }
        /// <summary>
        /// Nullable, unlike TgtOneDateTime and SLDateTime; neither constructor nor ToString touches
        /// it.
        /// </summary>
        public DateTime? TgtTwoDateTime { get; set; }
        public DateTime SLDateTime { get; set; }
        public string UpdatedBy { get; set; }
        public int OutlookID { get; set; }
        public int ShortTermTrendID { get; set; }
        public int LongTermTrendID { get; set; }
        public string OutLook
        {
            get { return XltOptionCoreHelper.StaticMapXltOptionCoreID(XltOptions.XltOptionCore, (int)this.OutlookID, XltOptCoreType.Outlook); }
            set { this.OutlookID = XltOptionCoreHelper.StaticMapXltOptionCoreName(XltOptions.XltOptionCore, value, XltOptCoreType.Outlook); }
        }
        public string ShortTermTrend
        {
            get { return XltOptionCoreHelper.StaticMapXltOptionCoreID(XltOptions.XltOptionCore, (int)this.ShortTermTrendID, XltOptCoreType.Trend); }
            set { this.ShortTermTrendID = XltOptionCoreHelper.StaticMapXltOptionCoreName(XltOptions.XltOptionCore, value, XltOptCoreType.Trend); }
        }
        public string LongTermTrend
        {
            get { return XltOptionCoreHelper.StaticMapXltOptionCoreID(XltOptions.XltOptionCore, (int)this.LongTermTrendID, XltOptCoreType.Trend); }
            set { this.LongTermTrendID = XltOptionCoreHelper.StaticMapXltOptionCoreName(XltOptions.XltOptionCore, value, XltOptCoreType.Trend); }
        }
        public string CallName { get; set; }
        /// <summary>How the call's last update came (its listeners are told it as text).</summary>
        public string Mode { get; set; }
        /// <summary>The share of the call's targets met (0 to 1), as the performance summary averages it.</summary>
        public double CallAccuracy { get; set; }
        public long CallVersion { get; set; }
        public string Remarks {
            get {
                StringBuilder data = new StringBuilder();
                // Each remark is written as "id~text" with "&&" after it, and the final "&&" is
                // cut off. Example: remarks (3, "abc") and (5, "def") give "3~abc&&5~def". An
                // empty collection gives an empty string.
                if (this.XltOptRemark.Count > 0)
                {
                    foreach (XltOptRemark rem in this.XltOptRemark)
                    {
                        // The title ID is re-derived from the title text on every read and written
                        // back onto the remark, so the output follows the title rather than any ID
                        // stored earlier.
                        rem.RemarkTitleID = XltOptionCoreHelper.StaticMapXltOptionCoreName(XltOptions.XltOptionCore, rem.RemarkTitle, XltOptCoreType.Remarks, true);
                        data.AppendFormat("{0}~{1}&&", rem.RemarkTitleID, rem.ActualRemark);
                    }
                    data = data.Remove(data.Length - "&&".Length, "&&".Length);
                }
                else
                    data.Append("");
                    return data.ToString();
            }
            set { 
                   // Splitting on the characters of "&&" breaks at every single '&', and empty
                   // pieces are dropped. Example: "3~abc&&5~def" gives "3~abc" and "5~def"; empty
                   // input gives no pieces and just clears the collection.
                   var vArrRemarks = value.Split("&&".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Setting Remarks replaces the whole remark list, including the blank titles a new
                // call starts with.
                this.XltOptRemark.Clear();
                for (int i = 0; i < vArrRemarks.Count(); i++)
                {
                    // Each piece must contain a '~', or reading vArr[1] throws; any text after a
                    // second '~' is discarded.
                    var vArr = vArrRemarks[i].Split("~".ToCharArray());
                    // The title is looked up from the numeric ID in the piece, while the stored
                    // RemarkTitleID is the parsed number itself.
                    var key = XltOptionCoreHelper.StaticMapXltOptionCoreID(XltOptions.XltOptionCore, ConversionHelper.ToNumber(vArr[0]), XltOptCoreType.Remarks, true);
                    this.XltOptRemark.Add(new XltOptRemark() { RemarkTitleID = ConversionHelper.ToNumber(vArr[0]), RemarkTitle = key, ActualRemark = vArr[1] });
                }
            }
        }
        public string Description { get; set; }
        public int ModuleID { get; set; }
        public string LogText { get; set; }
        public ObservableCollectionEx<XltOptTradeStrategy> XltOptTradeStrategy { get; set; }
        /// <summary>The legs the pop-up shows (those with a sort order).</summary>
        public ObservableCollectionEx<XltOptTradeStrategy> ActiveTradeStrategies { get; set; }
        public ObservableCollectionEx<XltOptRemark> XltOptRemark { get; set; }
        public ObservableCollectionEx<XltOptDSZoneDetail> XltOptDSZoneDetail { get; set; }
        /// <summary>
        /// Builds a new collection on every read: it leaves out details whose ActionID is 2, sorts
        /// the rest by DSZoneText descending, then by LTP ascending. Adding to or removing from the
        /// result does not change XltOptDSZoneDetail.
        /// </summary>
        public ObservableCollectionEx<XltOptDSZoneDetail> XltOptDSZoneDetails { 
            get {
                ObservableCollectionEx<XltOptDSZoneDetail> XltOptDSZoneDetails = new ObservableCollectionEx<XltOptDSZoneDetail>();
                XltOptDSZoneDetails.AddRange(this.XltOptDSZoneDetail.Where(d=>d.ActionID != 2)
                                .OrderByDescending(d => d.DSZoneText)
                                .ThenBy(d => d.LTP));
                return XltOptDSZoneDetails;
            } 
        }
        public ObservableCollectionEx<XltOptLogDetail> XltOptLogDetail { get; set; }

        /// <summary>
        /// The collections are created before Remarks is assigned, because the Remarks setter
        /// clears XltOptRemark and would fail on a null collection.
        /// </summary>
        public XltOptCall(bool isNewCall = true)
        {
            this.XltOptTradeStrategy = new ObservableCollectionEx<XltOptTradeStrategy>();
            this.XltOptRemark = new ObservableCollectionEx<XltOptRemark>();
            this.XltOptLogDetail = new ObservableCollectionEx<XltOptLogDetail>();
            // Assigning empty text runs the Remarks setter, which leaves an empty remark list.
            this.Remarks = this.Description = string.Empty;
            this.XltOptDSZoneDetail = new ObservableCollectionEx<XltOptDSZoneDetail>();
            // Only a new call gets one blank remark per configured title; calls built from data
            // pass false and take their remarks from the incoming Remarks field.
            if (isNewCall)
            {
                this.XltOptRemark.Clear();
                foreach (XltOptionsCore xltOptRemk in this.xltoptRemark)
                {
                    this.XltOptRemark.Add(new XltOptRemark()
                    {
                        RemarkTitle = xltOptRemk.Name,
                        RemarkTitleID = xltOptRemk.Id
                    });
                }
            }
        }

        /// <summary>
        /// Reads a row of text fields by position. The full layout uses indexes 0 to 37 and the
        /// performance layout uses 0 to 17, with a different field at each index. Chaining to
        /// this(false) creates the collections without the default remark titles.
        /// </summary>
        public XltOptCall(string[] actualData, bool isPerformance = false) : this(false)
        {
            try
            {
                if (!isPerformance)
                {
                    this.CallId = ConversionHelper.ToLong(actualData[0]);
                    this.ExchangeID = ConversionHelper.ToNumber(actualData[1]);
                    this.ScripCode = ConversionHelper.ToNumber(actualData[2]);
                    this.ScripName = actualData[3];
                    this.StrategyID = ConversionHelper.ToNumber(actualData[4]);
                    this.DetailCallStatusID = ConversionHelper.ToNumber(actualData[5]);
                    this.OutlookID = ConversionHelper.ToNumber(actualData[6]);
                    this.ShortTermTrendID = ConversionHelper.ToNumber(actualData[7]);
                    this.LongTermTrendID = ConversionHelper.ToNumber(actualData[8]);
                    this.CallStatusID = ConversionHelper.ToNumber(actualData[9]);
                    this.TimeFrame = actualData[10];
                    this.VolZone = actualData[11];
                    // InitDateTime is read as an epoch value, while the other date fields must
                    // match the exact "dd-MM-yyyy HH:mm:ss" form that ParseDateTime expects.
                    this.InitDateTime = ConversionHelper.ToDateTimeFromEpoch(actualData[12]);
                    this.EntryDateTime = this.ParseDateTime(actualData[13]);
                    this.RecoPrice = actualData[14];
                    this.Target1 = ConversionHelper.ToDecimal(actualData[15]);
                    this.Target2 = ConversionHelper.ToDecimal(actualData[16]);
                    this.LowerStopLoss = ConversionHelper.ToDecimal(actualData[17]);
                    this.UpperStopLoss = ConversionHelper.ToDecimal(actualData[18]);
                    this.Quantity = ConversionHelper.ToNumber(actualData[19]);
                    this.EntryType = actualData[20];
                    this.ExitType = actualData[21];
                    this.ProfitLoss = ConversionHelper.ToDecimal(actualData[22]);
                    this.UpdDateTime = this.ParseDateTime(actualData[23]);
                    this.InitiatedBy = actualData[24];
                    this.UpdatedBy = actualData[25];
                    this.Remarks = actualData[26];
                    this.Description = actualData[27];
                    this.InitDate = ConversionHelper.ToNumber(actualData[28]);
                    this.UpdateDate = ConversionHelper.ToNumber(actualData[29]);

                    this.TgtOneDateTime = this.ParseDateTime(actualData[30]);
                    this.SLDateTime = this.ParseDateTime(actualData[31]);
                    this.CallVersion = ConversionHelper.ToLong(actualData[32]);
                    this.ExitPrice = ConversionHelper.ToDecimal(actualData[33]);
                    this.ChartType = actualData[34];
                    this.CallName = actualData[35];
                    this.LogText = actualData[36];
                    this.ModuleID = ConversionHelper.ToNumber(actualData[37]);
                }
                else //performancecall
                {
                    this.CallId = ConversionHelper.ToLong(actualData[0]);  
                    this.ExchangeID = ConversionHelper.ToNumber(actualData[1]);
                    this.ScripCode = ConversionHelper.ToNumber(actualData[2]);
                    this.ScripName = actualData[3];
                    this.StrategyID = ConversionHelper.ToNumber(actualData[4]);
                    this.DetailCallStatusID = ConversionHelper.ToNumber(actualData[5]);
                    this.OutlookID = ConversionHelper.ToNumber(actualData[6]);
                    this.CallStatusID = ConversionHelper.ToNumber(actualData[7]);
                    this.VolZone = actualData[8];
                    this.RecoPrice = actualData[9];
                    this.LowerStopLoss = ConversionHelper.ToDecimal(actualData[10]);
                    this.UpperStopLoss = ConversionHelper.ToDecimal(actualData[11]);
                    this.ProfitLoss = ConversionHelper.ToDecimal(actualData[12]);
                    this.Remarks = actualData[13];
                    this.TgtOneDateTime = this.ParseDateTime(actualData[14]);
                    this.SLDateTime = this.ParseDateTime(actualData[15]);
                    this.ExitPrice = ConversionHelper.ToDecimal(actualData[16]);
                    this.ModuleID = ConversionHelper.ToNumber(actualData[17]);
                }
            }
            catch (Exception exc)
            {
                // A short array, an unparsable date or a bad remark string stops filling at that
                // field. The error is logged and the call keeps the values set so far, with
                // defaults for the rest.
                GeneralEvents.Reference.RaiseErrorLog(GeneralEvents.Reference, "Error", exc.ToString());
            }
        }

        /// <summary>
        /// Joins the fields with "|" and places a "|" after each one, including the last, so the
        /// row ends with a separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder data = new StringBuilder();
            data.Append(this.CallId).Append("|");
            data.Append(this.ExchangeID).Append("|");
            data.Append(this.ScripCode).Append("|");
            data.Append(this.ScripName).Append("|");
            data.Append(this.StrategyID).Append("|");
            data.Append(this.DetailCallStatusID).Append("|");
            data.Append(this.OutlookID).Append("|");
            data.Append(this.ShortTermTrendID).Append("|");
            data.Append(this.LongTermTrendID).Append("|");
            data.Append(this.CallStatusID).Append("|");
            data.Append(this.TimeFrame).Append("|");
            data.Append(this.VolZone).Append("|");
            // Unlike the other dates, InitDateTime is written with DateTime's default formatting,
            // so its text depends on the current culture.
            data.Append(this.InitDateTime).Append("|");
            // Uses the same pattern that ParseDateTime reads.
            data.Append(this.EntryDateTime.ToString("dd-MM-yyyy HH:mm:ss")).Append("|");
            data.Append(this.RecoPrice).Append("|");
            data.Append(this.Target1).Append("|");
            data.Append(this.Target2).Append("|");
            data.Append(this.LowerStopLoss).Append("|");
            data.Append(this.UpperStopLoss).Append("|");
            data.Append(this.Quantity).Append("|");
            data.Append(this.EntryType).Append("|");
            data.Append(this.ExitType).Append("|");
            data.Append(this.ProfitLoss).Append("|");
            data.Append(this.UpdDateTime.ToString("dd-MM-yyyy HH:mm:ss")).Append("|");
            data.Append(this.InitiatedBy).Append("|");
            data.Append(this.UpdatedBy).Append("|");
            data.Append(this.CallName).Append("|");
            data.Append(this.Description).Append("|");
            data.Append(this.InitDate).Append("|");
            data.Append(this.UpdateDate).Append("|");
            data.Append(this.TgtOneDateTime.ToString("dd-MM-yyyy HH:mm:ss")).Append("|");
            data.Append(this.SLDateTime.ToString("dd-MM-yyyy HH:mm:ss")).Append("|");
            data.Append(this.CallVersion).Append("|");
            data.Append(this.ExitPrice).Append("|");
            data.Append(this.ChartType).Append("|");
            // The Remarks getter runs here, so the remark string is rebuilt and the title IDs are
            // remapped as a side effect.
            data.Append(this.Remarks).Append("|");
            data.Append(this.LogText).Append("|");
            data.Append(35).Append("|");
            return data.ToString();
        }

        /// <summary>
        /// ParseExact with the invariant culture accepts only this exact form, such as "05-03-2021
        /// 14:30:00", and throws FormatException on anything else, including an empty string.
        /// </summary>
        private DateTime ParseDateTime(string value)
        {
            return DateTime.ParseExact(value, "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        #region IEqualityComparer
        /// <summary>
        /// Two calls are equal when their CallName strings match exactly (ordinal, case-sensitive);
        /// two null names also count as equal.
        /// </summary>
        public bool Equals(XltOptCall x, XltOptCall y)
        {
            return string.Equals(x.CallName, y.CallName);
        }
        public int GetHashCode(XltOptCall obj)
        {
            // Hashes CallName only, to stay consistent with Equals; a null CallName makes this
            // throw.
            return obj.CallName.GetHashCode();
        }
        #endregion
        /// <summary>
        /// Returns a new array of 24 property names of this class on each call. The list mixes
        /// stored IDs with the names mapped from them, and includes the computed RiskAmount and
        /// Returns.
        /// </summary>
        public static string[] GetComparableFields()
        {
            return new string[]{
                 "StrategyID"
                ,"Exchange"
                ,"ScripCode"
                ,"ScripName"
                ,"AssetName"
                ,"InitiatedBy"
                ,"ExchangeID"
                ,"StrategyName"
                ,"OutLook"
                ,"ShortTermTrend"
                ,"LongTermTrend"
                ,"VolZone"
                ,"Target1"
                ,"Target2"
                ,"UserName"
                ,"Remarks"
                ,"DetailCallStatus"
                ,"InitDateTime"
                ,"RiskAmount"
                ,"Returns"
                ,"CallName"
                ,"RecoPrice"
                ,"ExitPrice"
                ,"ProfitLoss"
                  };
        }
    }
}
