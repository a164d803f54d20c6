/*
 * Keeps a bindable view of one call's performance that can be refreshed in place from a string
 * array, and derives profit, risk multiple and return from its fields. The constructor and later
 * refreshes share UpdateIgniteCallPerformance, which reads the same positions as
 * IgniteCallPerformance and stores values through property setters, most of which raise change
 * notices through Notifier. ProfitLoss, RiskAmount, Returns and RecoRange are worked out on each
 * read from the entry, exit and live prices, the stop loss and the status IDs. Setting CMP is what
 * tells bound views to re-read ProfitLoss and Returns. The trade-type, asset, status and
 * recommendation-type names are also looked up on every read.
 */
namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite.Model;
    using System;
    using System.Globalization;
    using System.Linq;

    public class IgniteCallPerformanceVM : Notifier, IIgniteCallPerformance, ICMP, IIgnitePerforCalc
    {
        private string _InitBy;
        private int _IgniteCallID;
        private byte _AssetID;
        private byte _TradeID;
        private byte _DetailStatusID;
        private byte _CallStatusID;
        private string _Exchange;
        private int _ScripCode;
        private string _ScripName;
        private byte _RecoID;
        private float _CMP;
        private string _RecoPrice;
        private float _TargetOne;
        private float _TargetTwo;
        private float _StopLoss;
        private string _ChartType;
        private string _TimeFrame;
        private DateTime _InitDateTime;
        private DateTime _UpdDateTime;
        private decimal _ExitPrice;
        private string _EntryType;
        private float _PreviousCMP;
        private decimal _RecoPriceOne;
        private decimal _RecoPriceTwo;
        private string _UserName;
        private int _LogCount;

        /// <summary>
        /// All parsing goes through UpdateIgniteCallPerformance, so creation and later refreshes
        /// share one path; a bad array yields an instance with only the leading fields set.
        /// </summary>
        public IgniteCallPerformanceVM(string[] actualData, Constants.TradeRequestTranCode transCode)
        {
            UpdateIgniteCallPerformance(actualData, transCode);
        }

        private DateTime ParseDateTime(string dateTimeString)
        {
            return DateTime.ParseExact(dateTimeString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Refreshes this same instance, so bound views keep their object and receive notices as
        /// each setter runs. Positions match IgniteCallPerformance: 0 to 19 always, then a tail
        /// chosen by transCode.
        /// </summary>
        public void UpdateIgniteCallPerformance(string[] actualData, Constants.TradeRequestTranCode transCode)
        {
            // Fields are set in array order, so an exception at one index leaves the later
            // properties holding their values from the previous update rather than defaults.
            try
            {
                IgniteCallID = Convert.ToInt32(actualData[0]);
                AssetID = Convert.ToByte(actualData[1]);
                TradeID = Convert.ToByte(actualData[2]);
                DetailStatusID = Convert.ToByte(actualData[3]);
                CallStatusID = Convert.ToByte(actualData[4]);
                Exchange = actualData[5];
                ScripCode = Convert.ToInt32(actualData[6]);
                ScripName = actualData[7];
                RecoID = Convert.ToByte(actualData[8]);
                CMP = Convert.ToSingle(actualData[9], CultureInfo.InvariantCulture);
                // This local shadows the RecoPrice property, so the raw string is never stored in
                // RecoPrice; only the parsed decimals are kept.
                var RecoPrice = actualData[10];
                // A single price resets RecoPriceTwo to zero, so an update from a range to a
                // single price drops the old upper bound.
                if (RecoPrice.Contains('-'))
                {
                    RecoPriceOne = Convert.ToDecimal(RecoPrice.Split('-')[0], CultureInfo.InvariantCulture);
                    RecoPriceTwo = Convert.ToDecimal(RecoPrice.Split('-')[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    RecoPriceOne = Convert.ToDecimal(RecoPrice, CultureInfo.InvariantCulture);
                    RecoPriceTwo = decimal.Zero;
                }
                TargetOne = Convert.ToSingle(actualData[11], CultureInfo.InvariantCulture);
                TargetTwo = Convert.ToSingle(actualData[12], CultureInfo.InvariantCulture);
                StopLoss = Convert.ToSingle(actualData[13], CultureInfo.InvariantCulture);
                // A null or empty position 15 leaves ChartType as position 14 alone. TimeFrame is
                // not filled by this method.
                ChartType = string.IsNullOrEmpty(actualData[15]) ? actualData[14] : actualData[14] + GeneralEvents.Comma + actualData[15];
                InitDateTime = ParseDateTime(actualData[16]);
                UpdDateTime = ParseDateTime(actualData[17]);
                ExitPrice = Convert.ToDecimal(actualData[18], CultureInfo.InvariantCulture);
                EntryType = actualData[19];
                // With any transaction code other than the two below, UserName and LogCount keep
                // whatever an earlier update stored.
                switch (transCode)
                {
                    case Constants.TradeRequestTranCode.TickerSelectedIgniteCallRecord_Response:
                        UserName = actualData[20];
                        break;
                    case Constants.TradeRequestTranCode.IgniteCallChangeResponse_TranCode:
                        UserName = actualData[21];
                        LogCount = Convert.ToInt32(actualData[22]);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Unlike IgniteCallPerformance, this passes GeneralEvents.CommonLogList and the
                // exception object itself, not its text; nothing is rethrown.
                GeneralEvents.Reference.Publish(GeneralEvents.CommonLogList, ex);
            }
        }

        /// <summary>
        /// These four names are looked up from their IDs on each read and raise no notice of their
        /// own when the ID changes.
        /// </summary>
        public string TradeTypeName { get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteTradeTypebyID(TradeID); } }

        public string AssetName { get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteAssetNamebyID(AssetID); } }

        public string CallStatus { get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallStatusbyID(CallStatusID); } }

        public string RecoType { get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteRecoTypebyID(RecoID); } }

        public string InitBy
        {
            get { return _InitBy; }
            set { NotifyPropertyChanged("InitBy", ref _InitBy, value); }
        }

        public int IgniteCallID
        {
            get { return _IgniteCallID; }
            set { NotifyPropertyChanged("IgniteCallID", ref _IgniteCallID, value); }
        }

        public byte AssetID
        {
            get { return _AssetID; }
            set { NotifyPropertyChanged("AssetID", ref _AssetID, value); }
        }

        public byte TradeID
        {
            get { return _TradeID; }
            set { NotifyPropertyChanged("TradeID", ref _TradeID, value); }
        }

        public byte DetailStatusID
        {
            get { return _DetailStatusID; }
            set { NotifyPropertyChanged("DetailStatusID", ref _DetailStatusID, value); }
        }

        public byte CallStatusID
        {
            get { return _CallStatusID; }
            set { NotifyPropertyChanged("CallStatusID", ref _CallStatusID, value); }
        }

        public string Exchange
        {
            get { return _Exchange; }
            set { NotifyPropertyChanged("Exchange", ref _Exchange, value); }
        }

        public int ScripCode
        {
            get { return _ScripCode; }
            set { NotifyPropertyChanged("ScripCode", ref _ScripCode, value); }
        }

        public string ScripName
        {
            get { return _ScripName; }
            set { NotifyPropertyChanged("ScripName", ref _ScripName, value); }
        }

        public byte RecoID
        {
            get { return _RecoID; }
            set { NotifyPropertyChanged("RecoID", ref _RecoID, value); }
        }

        /// <summary>
        /// ProfitLoss and Returns read CMP while a call is open, so their notices go out with every
        /// CMP set; the ExitPrice, RecoPriceOne and status setters raise only their own names.
        /// </summary>
        public float CMP
        {
            get { return _CMP; }
            set
            {
                NotifyPropertyChanged("CMP", ref _CMP, value);
                NotifyPropertyChanged("ProfitLoss");
                NotifyPropertyChanged("Returns");
            }
        }

        public string RecoPrice
        {
            get { return _RecoPrice; }
            set { NotifyPropertyChanged("RecoPrice", ref _RecoPrice, value); }
        }

        public float TargetOne
        {
            get { return _TargetOne; }
            set { NotifyPropertyChanged("TargetOne", ref _TargetOne, value); }
        }

        public float TargetTwo
        {
            get { return _TargetTwo; }
            set { NotifyPropertyChanged("TargetTwo", ref _TargetTwo, value); }
        }

        public float StopLoss
        {
            get { return _StopLoss; }
            set { NotifyPropertyChanged("StopLoss", ref _StopLoss, value); }
        }

        public string ChartType
        {
            get { return _ChartType; }
            set { NotifyPropertyChanged("ChartType", ref _ChartType, value); }
        }

        public string TimeFrame
        {
            get { return _TimeFrame; }
            set { NotifyPropertyChanged("TimeFrame", ref _TimeFrame, value); }
        }

        public DateTime InitDateTime
        {
            get { return _InitDateTime; }
            set { NotifyPropertyChanged("InitDateTime", ref _InitDateTime, value); }
        }

        public DateTime UpdDateTime
        {
            get { return _UpdDateTime; }
            set { NotifyPropertyChanged("UpdDateTime", ref _UpdDateTime, value); }
        }

        public decimal ExitPrice
        {
            get { return _ExitPrice; }
            set { NotifyPropertyChanged("ExitPrice", ref _ExitPrice, value); }
        }

        public string EntryType
        {
            get { return _EntryType; }
            set { NotifyPropertyChanged("EntryType", ref _EntryType, value); }
        }

        /// <summary>
        /// Stored with no change notice, like RecoPriceOne, RecoPriceTwo, UserName and LogCount
        /// below; nothing in this class reads it.
        /// </summary>
        public float PreviousCMP
        {
            get { return _PreviousCMP; }
            set
            {
                _PreviousCMP = value;
            }
        }

        /// <summary>
        /// Gives the per-unit profit or loss, and zero when DetailStatusID is 1 or 5 or when RecoID
        /// is neither 0 nor 1. Once CallStatusID is 1 the exit price is used, otherwise the live
        /// CMP, so an open long entered at 100 with CMP 110 gives 10. A float CMP that can't
        /// convert to decimal, such as NaN, throws OverflowException, which the general catch turns
        /// into zero.
        /// </summary>
        public decimal ProfitLoss
        {
            get
            {
                try // 0 - Long, 1 - Short
                {
                    if (DetailStatusID == 1 || DetailStatusID == 5)
                        return decimal.Zero;

                    switch (RecoID)
                    {
                        case 0:
                            return CallStatusID == 1 ? (ExitPrice - RecoPriceOne) : ((decimal)CMP - RecoPriceOne);
                        case 1:
                            // Short: the exit price is used once call status is 1, otherwise the
                            // live price. Entry 100 and CMP 90 gives 10.
                            return CallStatusID == 1 ? (RecoPriceOne - ExitPrice) : (RecoPriceOne - (decimal)CMP);
                        default:
                            return decimal.Zero;
                    }
                }
                catch (DivideByZeroException)
                {
                    return decimal.Zero;
                }
                catch (Exception)
                {
                    return decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Only for DetailStatusID 3, gives the gain at exit as a multiple of the distance from
        /// entry to stop loss; any other status gives zero. A long entered at 100 with stop 95 and
        /// exit 110 gives (110-100)/(100-95) = 2. A short entered at 100 with stop 105 and exit 90
        /// gives (100-90)/(105-100) = 2. A stop loss equal to the entry price divides by zero and
        /// returns zero.
        /// </summary>
        public decimal RiskAmount
        {
            get
            {
                try // 0 - Long, 1 - Short
                {
                    if (DetailStatusID == 3)
                    {
                        switch (RecoID)
                        {
                            case 0:
                                return ((ExitPrice - RecoPriceOne) / (RecoPriceOne - (decimal)StopLoss));
                            case 1:
                                return (((RecoPriceOne - ExitPrice) / ((decimal)StopLoss - RecoPriceOne)));
                            default:
                                return decimal.Zero;
                        }
                    }
                    else
                        return decimal.Zero;
                }
                catch (DivideByZeroException)
                {
                    return decimal.Zero;
                }
                catch (Exception)
                {
                    return decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Shows RecoPriceOne alone when RecoPriceTwo is zero, otherwise both joined by
        /// GeneralEvents.Comma, formatted with the current culture. For example, 100 and 110 become
        /// "100", the comma text, then "110". It raises no notice of its own.
        /// </summary>
        public string RecoRange
        {
            get
            {
                return RecoPriceTwo.Equals(decimal.Zero) ? RecoPriceOne.ToString() : RecoPriceOne.ToString() + GeneralEvents.Comma + RecoPriceTwo.ToString();
            }
        }

        public decimal RecoPriceOne
        {
            get { return _RecoPriceOne; }
            set { _RecoPriceOne = value; }
        }

        public decimal RecoPriceTwo
        {
            get { return _RecoPriceTwo; }
            set { _RecoPriceTwo = value; }
        }

        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }

        public int LogCount
        {
            get
            {
                return _LogCount;
            }
            set
            {
                _LogCount = value;
            }
        }

        /// <summary>
        /// Read by the call performance summary, which averages it (times 100) per call status;
        /// nothing fills it yet.
        /// </summary>
        public decimal ScripFormat { get; set; }

        /// <summary>
        /// Read by the call performance summary, which shows the average of the status-3 calls;
        /// nothing fills it yet.
        /// </summary>
        public decimal CostToCost { get; set; }

        /// <summary>
        /// Gives ProfitLoss as a fraction of the entry price, not a percentage, so a profit of 10
        /// on an entry of 100 gives 0.1. A zero entry price is checked first and gives zero.
        /// </summary>
        public decimal Returns
        {
            get
            {
                try
                {
                    if (!RecoPriceOne.Equals(decimal.Zero))
                        return ProfitLoss / RecoPriceOne;
                    else
                        return decimal.Zero;
                }
                catch (DivideByZeroException)
                {
                    return decimal.Zero;
                }
                catch (Exception)
                {
                    return decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Looked up from DetailStatusID on each read; the DetailStatusID setter raises no notice
        /// under this name.
        /// </summary>
        public string DetailStatus
        {
            get { return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteDetailStatusbyID(DetailStatusID); }
        }
    }
}
