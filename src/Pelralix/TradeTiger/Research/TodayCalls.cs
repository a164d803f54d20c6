/*
 * Holds one research call as a bindable record. Every stored value is text except the two flags
 * IsUpdated and HasActed. Each setter stores its value and then raises PropertyChanged under a
 * name taken from the GeneralBinding constants. CreatedDateTime also feeds two read-only views,
 * InitiatedDate and InitiatedTime, which parse it on every read and format it with the current
 * culture. Clone gives a shallow copy, and NotifyPropertyChanged is the single point through which
 * every change event leaves the object.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// There is no explicit constructor, so every string starts as null and both flags start false
    /// until a caller assigns them.
    /// </summary>
    public class TodayCalls : IResearchCallBaseData, IResearchCallMasterData, INotifyPropertyChanged, ICloneable
    {
        #region IResearchCall Members
        /// <summary>
        /// Each setter here and below has the same shape: it stores the value exactly as given,
        /// with no validation, trimming or check for an unchanged value, and then raises
        /// PropertyChanged. Assigning the same text twice therefore raises two events.
        /// </summary>
        public string MasterResearchID
        {
            get { return _MasterResearchID; }
            set
            {
                _MasterResearchID = value;
                // The raised name is a GeneralBinding constant rather than the property's own
                // name. A WPF binding on this property refreshes only if that constant's text
                // matches the binding path.
                NotifyPropertyChanged(GeneralBinding.ResearchCallMasterResearchID);
            }
        }
        private string _MasterResearchID;

        public string ResearchUniqueID
        {
            get { return _ResearchUniqueID; }
            set
            {
                _ResearchUniqueID = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallResearchUniqueID);
            }
        }
        private string _ResearchUniqueID;

        public string ProductType
        {
            get { return _ProductType; }
            set
            {
                _ProductType = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallProductType);
            }
        }
        private string _ProductType;

        public string CallName
        {
            get { return _CallName; }
            set
            {
                _CallName = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallCallName);
            }
        }
        private string _CallName;

        /// <summary>
        /// This setter raises ResearchCallInstrumentType, not a constant named after Instrument, so
        /// a listener that filters on the event name must compare against that constant.
        /// </summary>
        public string Instrument
        {
            get { return _Instrument; }
            set
            {
                _Instrument = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallInstrumentType);
            }
        }
        private string _Instrument;

        public string Exchange
        {
            get { return _Exchange; }
            set
            {
                _Exchange = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallExchange);
            }
        }
        private string _Exchange;

        public string ScripCode
        {
            get { return _ScripCode; }
            set
            {
                _ScripCode = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallScripCode);
            }
        }
        private string _ScripCode;

        public string ScripName
        {
            get { return _ScripName; }
            set
            {
                _ScripName = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallScripName);
            }
        }
        private string _ScripName;

        public string OrderTradeType
        {
            get { return _OrderTradeType; }
            set
            {
                _OrderTradeType = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallOrderTradeType);
            }
        }
        private string _OrderTradeType;

        /// <summary>
        /// CMP, the buy and sell range and rates, targets, stop losses, resistances and supports
        /// are all plain strings. Nothing in this class parses or compares them, so number formats,
        /// empty text and null all pass through unchanged.
        /// </summary>
        public string CMP
        {
            get { return _CMP; }
            set
            {
                _CMP = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallCMP);
            }
        }
        private string _CMP;

        public string BuySellRange
        {
            get { return _BuySellRange; }
            set
            {
                _BuySellRange = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallBuySellRange);
            }
        }
        private string _BuySellRange;

        public string BuySellRate1
        {
            get { return _BuySellRate1; }
            set
            {
                _BuySellRate1 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallBuySellRate1);
            }
        }
        private string _BuySellRate1;

        public string BuySellRate2
        {
            get { return _BuySellRate2; }
            set
            {
                _BuySellRate2 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallBuySellRate2);
            }
        }
        private string _BuySellRate2;

        /// <summary>
        /// Sector reads and writes the field _SectorID, so the public name and the backing field
        /// differ while holding the same single value.
        /// </summary>
        public string Sector
        {
            get { return _SectorID; }
            set
            {
                _SectorID = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallSector);
            }
        }
        private string _SectorID;

        /// <summary>
        /// Quantity, Corpus, Value and Weights are kept as text too. Any arithmetic on them has to
        /// convert first and handle null or non-numeric content.
        /// </summary>
        public string Quantity
        {
            get { return _Quantity; }
            set
            {
                _Quantity = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallQuantity);
            }
        }
        private string _Quantity;

        public string Corpus
        {
            get { return _Corpus; }
            set
            {
                _Corpus = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallCorpus);
            }
        }
        private string _Corpus;

        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallValue);
            }
        }
        private string _Value;

        public string Weights
        {
            get { return _Weights; }
            set
            {
                _Weights = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallWeights);
            }
        }
        private string _Weights;

        public string Target1
        {
            get { return _Target1; }
            set
            {
                _Target1 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallTarget1);
            }
        }
        private string _Target1;

        public string Target2
        {
            get { return _Target2; }
            set
            {
                _Target2 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallTarget2);
            }
        }
        private string _Target2;

        public string StopLoss1
        {
            get { return _StopLoss1; }
            set
            {
                _StopLoss1 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallStopLoss1);
            }
        }
        private string _StopLoss1;

        public string StopLoss2
        {
            get { return _StopLoss2; }
            set
            {
                _StopLoss2 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallStopLoss2);
            }
        }
        private string _StopLoss2;

        public string Resistance1
        {
            get { return _Resistance1; }
            set
            {
                _Resistance1 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallResistance1);
            }
        }
        private string _Resistance1;

        public string Resistance2
        {
            get { return _Resistance2; }
            set
            {
                _Resistance2 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallResistance2);
            }
        }
        private string _Resistance2;

        public string Support1
        {
            get { return _Support1; }
            set
            {
                _Support1 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallSupport1);
            }
        }
        private string _Support1;

        public string Support2
        {
            get { return _Support2; }
            set
            {
                _Support2 = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallSupport2);
            }
        }
        private string _Support2;

        public string TimeFrame
        {
            get { return _TimeFrame; }
            set
            {
                _TimeFrame = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallTimeFrame);
            }
        }
        private string _TimeFrame;

        public string Source
        {
            get { return _Source; }
            set
            {
                _Source = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallSource);
            }
        }
        private string _Source;

        public string Rating
        {
            get { return _Rating; }
            set
            {
                _Rating = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallRating);
            }
        }
        private string _Rating;

        public string Message
        {
            get { return _Message; }
            set
            {
                _Message = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallMessage);
            }
        }
        private string _Message;

        /// <summary>
        /// Setting the creation time raises three events: its own GeneralBinding name, then
        /// InitiatedDate, then InitiatedTime. Those two have no setters and would otherwise never
        /// report that their derived text changed.
        /// </summary>
        public string CreatedDateTime
        {
            get { return _CreatedDateTime; }
            set
            {
                _CreatedDateTime = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallCreatedDateTime);
                NotifyPropertyChanged("InitiatedDate");
                NotifyPropertyChanged("InitiatedTime");
            }
        }
        private string _CreatedDateTime;

        /// <summary>
        /// Parses _CreatedDateTime with Convert.ToDateTime on every read, using the current
        /// culture. A null value yields DateTime.MinValue, and text that does not parse throws
        /// FormatException from this getter. The result uses the current culture's short date
        /// pattern, so the same stored text can display differently under different regional
        /// settings.
        /// </summary>
        public string InitiatedDate
        {
            get
            {
                var date = Convert.ToDateTime(_CreatedDateTime);
                return date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            }
        }

        /// <summary>
        /// Uses the same parse as InitiatedDate but formats with the current culture's long time
        /// pattern, so only the time of day appears. Unparsable creation text throws here as well.
        /// </summary>
        public string InitiatedTime
        {
            get
            {
                var date = Convert.ToDateTime(_CreatedDateTime);
                return date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);
            }
        }

        /// <summary>
        /// Unlike CreatedDateTime, changing this raises only its own event, because no derived
        /// property reads it.
        /// </summary>
        public string UpdatedDateTime
        {
            get { return _UpdatedDateTime; }
            set
            {
                _UpdatedDateTime = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallUpdatedDateTime);
            }
        }
        private string _UpdatedDateTime;

        public string RecommendedBy
        {
            get { return _RecommendedBy; }
            set
            {
                _RecommendedBy = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallRecommendedBy);
            }
        }
        private string _RecommendedBy;

        public string UpdatedBy
        {
            get { return _UpdatedBy; }
            set
            {
                _UpdatedBy = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallUpdatedBy);
            }
        }
        private string _UpdatedBy;

        public string Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallStatus);
            }
        }
        private string _Status;

        /// <summary>
        /// IsUpdated and HasActed are the only non-text values. They default to false, and like the
        /// string setters they raise an event on every assignment.
        /// </summary>
        public bool IsUpdated
        {
            get { return _IsUpdated; }
            set
            {
                _IsUpdated = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallIsUpdated);
            }
        }
        private bool _IsUpdated;

        public bool HasActed
        {
            get { return _HasActed; }
            set
            {
                _HasActed = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallHasActed);
            }
        }
        private bool _HasActed;

        public string ReceiverType
        {
            get { return _ReceiverType; }
            set
            {
                _ReceiverType = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallReceiverType);
            }
        }
        private string _ReceiverType;

        /// <summary>
        /// ReceiverChannel is backed by _ReceiverChannelID and raises
        /// ResearchCallReceiverChannelID, so the field and the event name carry an ID suffix that
        /// the property name lacks.
        /// </summary>
        public string ReceiverChannel
        {
            get { return _ReceiverChannelID; }
            set
            {
                _ReceiverChannelID = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallReceiverChannelID);
            }
        }
        private string _ReceiverChannelID;

        /// <summary>
        /// Backed by _CallClosingType. After its own event it also raises CloseCallTypeCaption, a
        /// name that has no member in this class, so any listener or binding keyed to that name is
        /// told to refresh whenever the closing type changes.
        /// </summary>
        public string CloseCallType
        {
            get { return _CallClosingType; }
            set
            {
                _CallClosingType = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallCloseCallType);
                NotifyPropertyChanged("CloseCallTypeCaption");
            }
        }
        private string _CallClosingType;

        /// <summary>
        /// PreviousCMP stores into _PrevCMP and raises ResearchCallPrevCMP. It is independent of
        /// CMP, and setting either one never updates the other.
        /// </summary>
        public string PreviousCMP
        {
            get { return _PrevCMP; }
            set
            {
                _PrevCMP = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallPrevCMP);
            }
        }
        private string _PrevCMP;

        public string CallStatus
        {
            get { return _CallStatus; }
            set
            {
                _CallStatus = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallCallStatus);
            }
        }
        private string _CallStatus;

        public string RiskReward
        {
            get { return _RiskReward; }
            set
            {
                _RiskReward = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallRiskReward);
            }
        }
        private string _RiskReward;

        public string Returns
        {
            get { return _Returns; }
            set
            {
                _Returns = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallReturns);
            }
        }
        private string _Returns;

        public string ProfitLoss
        {
            get { return _ProfitLoss; }
            set
            {
                _ProfitLoss = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallProfitLoss);
            }
        }
        private string _ProfitLoss;

        public string ProfitLossAvg
        {
            get { return _ProfitLossAvg; }
            set
            {
                _ProfitLossAvg = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallProfitLossAvg);
            }
        }
        private string _ProfitLossAvg;

        /// <summary>
        /// Raises the constant ResearchCalUpdDate, spelled as it stands. This value is separate
        /// from UpdatedDateTime, and setting one leaves the other unchanged.
        /// </summary>
        public string UpdDate
        {
            get { return _UpdDate; }
            set
            {
                _UpdDate = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCalUpdDate);
            }
        }
        private string _UpdDate;

        public string ExitPrice
        {
            get { return _ExitPrice; }
            set
            {
                _ExitPrice = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallExitPrice);
            }
        }
        private string _ExitPrice;

        public string BPPQty
        {
            get { return _BPPQty; }
            set
            {
                _BPPQty = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallBPPQty);
            }
        }
        private string _BPPQty;

        public string TSLFlag
        {
            get { return _TSLFlag; }
            set
            {
                _TSLFlag = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallTSLFlag);
            }
        }
        private string _TSLFlag;

        public string BPPPrice
        {
            get { return _BPPPrice; }
            set
            {
                _BPPPrice = value;
                NotifyPropertyChanged(GeneralBinding.ResearchCallBPPPrice);
            }
        }
        private string _BPPPrice;

        #endregion IResearchCall Members

        #region Clone
        /// <summary>
        /// MemberwiseClone makes a shallow copy: the immutable strings are shared and the bools are
        /// copied. The backing delegate of the field-like PropertyChanged event is copied too.
        /// Handlers subscribed to the original at clone time therefore also receive the clone's
        /// change events, while later subscriptions on either object do not reach the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region IResearchCall Members
        /// <summary>
        /// This is a field-like event whose backing delegate stays null until the first handler
        /// subscribes. NotifyPropertyChanged checks for that null before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Supporting Methods
        /// <summary>
        /// Raises PropertyChanged, with this object as sender and the given name, only when at
        /// least one handler is attached. With no subscribers a setter just stores its value. The
        /// name is passed on untouched, so a null or empty name reaches listeners as it is.
        /// </summary>
        void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
