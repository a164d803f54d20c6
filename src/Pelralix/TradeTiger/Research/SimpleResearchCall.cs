/*
 * Holds one research call on a scrip as string-valued properties, including entry rates, targets,
 * stop losses and status. Each setter raises PropertyChanged so that bound views refresh. Several
 * read-only properties are computed from the stored fields on every read. Returns and ToDateReturn
 * derive percentages from CMP, the targets, BuySellRate1 and ExitPrice, choosing a formula by
 * CallStatus and OrderTradeType. DisplayWeights, DisplayUpdatedDateTime, InitiatedDateTime and
 * Remarks reformat stored values. Computed properties have no setters, so the setters of their
 * inputs also raise the computed names, and the class can be serialized and shallow-copied.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.ComponentModel;
namespace Pelralix.TradeTiger.Research
{
    [Serializable]
    public partial class SimpleResearchCall : IResearchCallBaseData, IResearchCallMasterData, INotifyPropertyChanged, ICloneable
    {
        #region Fields
        /// <summary>
        /// All values, prices and quantities included, are kept as strings, so parsing happens each
        /// time a computed property is read rather than at assignment.
        /// </summary>
        string _MasterResearchID;
        string _ResearchUniqueID;
        string _ProductType;
        string _CallName;
        string _Instrument;
        string _Exchange;
        string _ScripCode;
        string _ScripName;
        /// <summary>
        /// Compared after ToUpper with BUY and SELL by Returns and ToDateReturn; any other value
        /// makes both of them empty.
        /// </summary>
        string _OrderTradeType;
        string _CMP;
        string _BuySellRange;
        string _BuySellRate1;
        string _BuySellRate2;
        string _Sector;
        string _Quantity;
        string _Corpus;
        string _Value;
        string _Weights;
        string _Target1;
        string _Target2;
        string _StopLoss1;
        string _StopLoss2;
        string _Resistance1;
        string _Resistance2;
        string _Support1;
        string _Support2;
        string _TimeFrame;
        string _Source;
        string _Rating;
        string _Message;
        string _CreatedDateTime;
        string _UpdatedDateTime;
        string _RecommendedBy;
        string _UpdatedBy;
        string _Status;
        /// <summary>
        /// These two flags are the only non-string fields and start false.
        /// </summary>
        bool _IsUpdated;
        bool _HasActed;
        string _ReceiverType;
        string _ReceiverChannel;
        string _CloseCallType;
        string _PreviousCMP;
        string _CallStatus;
        string _RiskReward;
        string _ProfitLoss;
        string _UpdDate;
        string _ExitPrice;
        string _BPPQty;
        string _TSLFlag;
        string _BPPPrice;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Each setter stores the value and raises PropertyChanged with the property's own name; no
        /// comparison with the old value is made, so assigning the same value still raises the
        /// event.
        /// </summary>
        public string MasterResearchID
        {
            get { return _MasterResearchID; }
            set 
            {
                _MasterResearchID = value;
                OnPropertyChanged("MasterResearchID");
            }
        }


        public string ResearchUniqueID
        {
            get { return _ResearchUniqueID; }
            set { _ResearchUniqueID = value;
                OnPropertyChanged("ResearchUniqueID");
            }
        }

        public string ProductType
        {
            get { return _ProductType; }
            set { _ProductType = value;
                OnPropertyChanged("ProductType");
            }
        }


        public string CallName
        {
            get { return _CallName; }
            set { _CallName = value;
                OnPropertyChanged("CallName");
            }
        }

        public string Instrument
        {
            get { return _Instrument; }
            set { _Instrument = value;
                OnPropertyChanged("Instrument");
            }
        }

        public string Exchange
        {
            get { return _Exchange; }
            set { _Exchange = value;
                OnPropertyChanged("Exchange");
            }
        }

        public string ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; 
                OnPropertyChanged("ScripCode");
            }
        }

        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; 
                OnPropertyChanged("ScripName");
            }
        }

        public string OrderTradeType
        {
            get { return _OrderTradeType; }
            set { _OrderTradeType = value; 
                OnPropertyChanged("OrderTradeType");
            }
        }

        /// <summary>
        /// Also raises ToDateReturn and Returns, whose getters read _CMP, plus ProfitLossAvg, so
        /// bound views re-read them after a price change.
        /// </summary>
        public string CMP
        {
            get { return _CMP; }
            set { _CMP = value; 
                OnPropertyChanged("CMP");
                OnPropertyChanged("ToDateReturn");
                OnPropertyChanged("Returns");
                OnPropertyChanged("ProfitLossAvg");
            }
        }

        public string BuySellRange
        {
            get { return _BuySellRange; }
            set { _BuySellRange = value;
                OnPropertyChanged("BuySellRange");
            }
        }

        /// <summary>
        /// ToDateReturn uses this as the entry rate and divides by it. Its setter raises only its
        /// own name, so a bound ToDateReturn refreshes on the next CMP, CallStatus or ExitPrice
        /// change.
        /// </summary>
        public string BuySellRate1
        {
            get { return _BuySellRate1; }
            set { _BuySellRate1 = value;
                OnPropertyChanged("BuySellRate1");
            }
        }

        public string BuySellRate2
        {
            get { return _BuySellRate2; }
            set { _BuySellRate2 = value;
                OnPropertyChanged("BuySellRate2");
            }
        }
        public string Sector
        {
            get { return _Sector; }
            set { _Sector = value;
                OnPropertyChanged("Sector");
            }
        }
        public string Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }
        public string Corpus
        {
            get { return _Corpus; }
            set { _Corpus = value;
                 OnPropertyChanged("Corpus");
            }
        }
        public string Value
        {
            get { return _Value; }
            set { _Value = value;
                OnPropertyChanged("Value");
            }
        }
        public string Weights
        {
            get
            {
                return _Weights;
            }
            set
            {
                // DisplayWeights is derived from _Weights and has no setter of its own, so it is
                // raised here.
                _Weights = value;
                OnPropertyChanged("Weights");
                OnPropertyChanged("DisplayWeights");
            }
        }

        /// <summary>
        /// Appends a percent sign, e.g. "12.5" becomes "12.5 %"; returns null, not an empty string,
        /// when Helper.IsNullOrEmptyOrWhiteSpace accepts _Weights.
        /// </summary>
        public string DisplayWeights
        {
            get
            {
                if (Global.Helper.IsNullOrEmptyOrWhiteSpace(_Weights))
                    return null;

                return _Weights + " %";
            }
        }


        /// <summary>
        /// Returns falls back to Target1 only when Target2 parses to zero; the setters of both
        /// targets raise only their own names.
        /// </summary>
        public string Target1
        {
            get { return _Target1; }
            set { _Target1 = value;
                OnPropertyChanged("Target1");
            }
        }
        public string Target2
        {
            get { return _Target2; }
            set { _Target2 = value;
                OnPropertyChanged("Target2");
            }
        }

        public string StopLoss1
        {
            get { return _StopLoss1; }
            set { _StopLoss1 = value;
                OnPropertyChanged("StopLoss1");
            }
        }
        public string StopLoss2
        {
            get { return _StopLoss2; }
            set { _StopLoss2 = value;
                OnPropertyChanged("StopLoss2");
            }
        }
        public string Resistance1
        {
            get { return _Resistance1; }
            set { _Resistance1 = value; 
                OnPropertyChanged("Resistance1");
            }
        }

        public string Resistance2
        {
            get { return _Resistance2; }
            set { _Resistance2 = value;
                OnPropertyChanged("Resistance2");
            }
        }

        public string Support1
        {
            get { return _Support1; }
            set { _Support1 = value;
                OnPropertyChanged("Support1");
            }
        }

        public string Support2
        {
            get { return _Support2; }
            set { _Support2 = value;
                OnPropertyChanged("Support2");
            }
        }
        /// <summary>
        /// The event name matches the property, so a binding to TimeFrame is told of this change.
        /// </summary>
        public string TimeFrame
        {
            get { return _TimeFrame; }
            set { _TimeFrame = value;
                OnPropertyChanged("TimeFrame");
            }
        }
        public string Source
        {
            get { return _Source; }
            set { _Source = value; 
                OnPropertyChanged("Source");
            }
        }
        public string Rating
        {
            get { return _Rating; }
            set { _Rating = value;
                OnPropertyChanged("Rating");
            }
        }
        public string Message
        {
            get { return _Message; }
            set { _Message = value;
                OnPropertyChanged("Message");
            }
        }
        public string CreatedDateTime
        {
            get { return _CreatedDateTime; }
            // InitiatedDateTime is formatted from _CreatedDateTime, so it is raised alongside.
            set { _CreatedDateTime = value;
                OnPropertyChanged("CreatedDateTime");
                OnPropertyChanged("InitiatedDateTime");
            }
        }
        public string UpdatedDateTime
        {
            get { return _UpdatedDateTime;}
            set 
            { 
                _UpdatedDateTime = value;
                OnPropertyChanged("UpdatedDateTime");
                OnPropertyChanged("DisplayUpdatedDateTime");
            }
        }

        /// <summary>
        /// Parses the stored string with Helper.GetDateTime and reformats it as day/month/year
        /// followed by 24-hour time with seconds; the UpdatedDateTime setter raises this name.
        /// </summary>
        public string DisplayUpdatedDateTime
        {
            get 
            {
                var thisDate = Global.Helper.GetDateTime(_UpdatedDateTime);
                return Global.Helper.FormatDate(ref thisDate,"dd/MM/yyyy HH:mm:ss");
            }
        }

        /// <summary>
        /// Same formatting as DisplayUpdatedDateTime, applied to _CreatedDateTime.
        /// </summary>
        public string InitiatedDateTime
        {
            get
            {
                var thisDate = Global.Helper.GetDateTime(_CreatedDateTime);
                return Global.Helper.FormatDate(ref thisDate, "dd/MM/yyyy HH:mm:ss");
            }
        }

        public string RecommendedBy
        {
            get { return _RecommendedBy; }
            set { _RecommendedBy = value;
                OnPropertyChanged("RecommendedBy");
            }
        }
        public string UpdatedBy
        {
            get { return _UpdatedBy; }
            set { _UpdatedBy = value;
                OnPropertyChanged("UpdatedBy");
            }
        }
        public string Status
        {
            get { return _Status; }
            set { _Status = value;
                OnPropertyChanged("Status");
            }
        }
        public bool IsUpdated
        {
            get { return _IsUpdated; }
            set { _IsUpdated = value;
                OnPropertyChanged("IsUpdated");
            }
        }
        public bool HasActed
        {
            get { return _HasActed; }
            set { _HasActed = value;
                OnPropertyChanged("HasActed");
            }
        }
        public string ReceiverType
        {
            get { return _ReceiverType;}
            set { _ReceiverType = value;
                OnPropertyChanged("ReceiverType");
            }
        }
        public string ReceiverChannel
        {
            get { return _ReceiverChannel; }
            set { _ReceiverChannel = value;
                OnPropertyChanged("ReceiverChannel");
            }
        }
        
        public string CloseCallType
        {
            get { return _CloseCallType; }
            set { _CloseCallType = value;
                // Remarks is a mapping of _CloseCallType, so it is raised with it.
                OnPropertyChanged("CloseCallType");
                OnPropertyChanged("Remarks");
            }
        }

        public string PreviousCMP
        {
            get { return _PreviousCMP; }
            set { _PreviousCMP = value;
                OnPropertyChanged("PreviousCMP");
            }
        }
        /// <summary>
        /// Both computed returns branch on this value, compared case-insensitively; the setter
        /// raises them so they re-evaluate when the status moves, e.g. to TARGET1HIT.
        /// </summary>
        public string CallStatus
        {
            get { return _CallStatus; }
            set { _CallStatus = value;
                OnPropertyChanged("CallStatus");
                OnPropertyChanged("Returns");
                OnPropertyChanged("ToDateReturn");
            }
        }

        public string RiskReward
        {
            get { return _RiskReward; }
            set { _RiskReward = value; 
                OnPropertyChanged("RiskReward");
            }
        }


        /// <summary>
        /// The potential return to the furthest set target as a percent of CMP while the call is
        /// open; the value is neither rounded nor suffixed with a percent sign.
        /// </summary>
        public string Returns
        {
            get
            {
                try
                {
                    // The bool results of GetDecimal are not read; only the out values steer the
                    // branches below.
                    decimal decTarget1, decTarget2, decCMP;

                    decTarget1 = 0;
                    bool blnIsTarget1 = Global.Helper.GetDecimal(_Target1, out decTarget1);

                    decTarget2 = 0;
                    bool blnIsTarget2 = Global.Helper.GetDecimal(_Target2, out decTarget2);

                    decCMP = 0;
                    bool blnIsCMP = Global.Helper.GetDecimal(_CMP, out decCMP);

                    // A zero CMP ends here with an empty string, which also keeps the divisions
                    // below from dividing by zero.
                    if (decCMP == 0)
                    {
                        return string.Empty;
                    }

                    // Because of ToUpper, "open" and "Open" both take the OPEN branch. A null
                    // _CallStatus throws here, and the catch below turns that into an empty
                    // string.
                    switch (_CallStatus.ToUpper())
                    {
                        case "OPEN":
                        case "REOPEN":

                            switch (_OrderTradeType.ToUpper())
                            {
                                // Target2 wins when non-zero. E.g. Target1 110, Target2 120, CMP
                                // 100 gives (120 - 100) * 100 / 100 = 20.
                                case "BUY":
                                    if (decTarget1 == 0 && decTarget2 == 0)
                                        return string.Empty;

                                    if (decTarget2 == 0)
                                        return ((((decTarget1 - decCMP) * 100) / decCMP)).ToString();
                                    else
                                        return ((((decTarget2 - decCMP) * 100) / decCMP)).ToString();

                                // Same formula for a sell, wrapped in Math.Abs so a target below
                                // CMP reads positive: Target1 90, Target2 zero, CMP 100 gives |(90
                                // - 100) * 100 / 100| = 10.
                                case "SELL":
                                    if (decTarget1 == 0 && decTarget2 == 0)
                                        return string.Empty;

                                    if (decTarget2 == 0)
                                        return Math.Abs((((decTarget1 - decCMP) * 100) / decCMP)).ToString();
                                    else
                                        return Math.Abs((((decTarget2 - decCMP) * 100) / decCMP)).ToString();

                                default:
                                    return string.Empty;
                            }

                        // Once the first target is hit, the constant CallConstants.TARGET_HIT is
                        // returned instead of a number.
                        case "TARGET1HIT":
                            return CallConstants.TARGET_HIT;

                        default:
                            return string.Empty;
                    }
                }
                catch (DivideByZeroException ex)
                {
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as a null _OrderTradeType, also yields an empty
                    // string, so the getter never throws to a binding.
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The return realised so far against the entry rate BuySellRate1, rounded to two places
        /// with " %" appended. Open and reopened calls measure against CMP, TARGET1HIT calls
        /// against ExitPrice, and any other status gives an empty string.
        /// </summary>
        public string ToDateReturn
        {
            get
            {
                try
                {
                    decimal decBuyRate, decCMP, decExitPrice;

                    decBuyRate = 0;
                    bool blnIsBuyRate = Global.Helper.GetDecimal(_BuySellRate1, out decBuyRate);

                    decCMP = 0;
                    bool blnCMP = Global.Helper.GetDecimal(_CMP, out decCMP);

                    decExitPrice = 0;
                    bool blnExitPrice = Global.Helper.GetDecimal(_ExitPrice, out decExitPrice);

                    switch (_CallStatus.ToUpper())
                    {
                        case "OPEN":
                        case "REOPEN":

                            // An open call whose CMP parses to zero shows nothing.
                            if (decCMP != 0)
                            {
                                switch (_OrderTradeType.ToUpper())
                                {
                                    // Buy: (CMP - rate) * 100 / rate. Rate 200 and CMP 210 give
                                    // 1000 / 200 = 5, shown as "5 %"; a zero rate returns empty
                                    // before the division.
                                    case "BUY":
                                        if (decBuyRate == 0)
                                            return string.Empty;
                                        return Math.Round((((decCMP - decBuyRate) * 100) / decBuyRate),2).ToString() + " %";

                                    // Sell reverses the difference so that a falling price is a
                                    // gain: rate 200 and CMP 190 give (200 - 190) * 100 / 200 = 5,
                                    // shown as "5 %".
                                    case "SELL":
                                        if (decBuyRate == 0)
                                            return string.Empty;
                                        return Math.Round((((decBuyRate - decCMP) * 100) / decBuyRate),2).ToString() + " %";

                                    default:
                                        return string.Empty;
                                }
                            }
                            return string.Empty;

                        case "TARGET1HIT":

                            // After Target1 is hit, the stored exit price replaces CMP in the same
                            // buy and sell formulas; a zero exit price shows nothing.
                            if (decExitPrice != 0)
                            {
                                switch (_OrderTradeType.ToUpper())
                                {
                                    case "BUY":
                                        if (decBuyRate == 0)
                                            return string.Empty;
                                        return Math.Round((((decExitPrice - decBuyRate) * 100) / decBuyRate),2).ToString() +" %";

                                    case "SELL":
                                        if (decBuyRate == 0)
                                            return string.Empty;
                                        return Math.Round((((decBuyRate - decExitPrice) * 100) / decBuyRate),2).ToString() + " %";

                                    default:
                                        return string.Empty;
                                }
                            }
                            return string.Empty;

                        default:
                            return string.Empty;
                    }
                }
                catch (DivideByZeroException ex)
                {
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    // As in Returns, a null _CallStatus or _OrderTradeType and any other exception
                    // end as an empty string.
                    return string.Empty;
                }
            }
        }

        public string ProfitLoss
        {
            get { return _ProfitLoss; }
            set { _ProfitLoss = value; 
                OnPropertyChanged("ProfitLoss");
                OnPropertyChanged("ProfitLossAvg");
            }
        }

        /// <summary>
        /// ProfitLoss rounded to two places with a percent sign, e.g. "3.456" becomes "3.46 %".
        /// Empty when ProfitLoss is blank. Both the ProfitLoss and CMP setters raise this name.
        /// </summary>
        public string ProfitLossAvg
        {
            get 
            {
                if (!Global.Helper.IsNullOrEmptyOrWhiteSpace(_ProfitLoss))
                {
                    decimal decValue = Global.Helper.GetDecimal(_ProfitLoss);
                    return Math.Round(decValue,2).ToString() + " %";
                }
                return string.Empty;
            }
        }

        public string UpdDate
        {
            get { return _UpdDate; }
            set { _UpdDate = value;
                OnPropertyChanged("UpdDate");
            }
        }
       
        public string ExitPrice
        {
            get { return _ExitPrice; }
            set { _ExitPrice = value;
                // Raised because the TARGET1HIT branch of ToDateReturn reads _ExitPrice.
                OnPropertyChanged("ExitPrice");
                OnPropertyChanged("ToDateReturn");
            }
        }
        
        public string BPPQty
        {
            get { return _BPPQty; }
            set { _BPPQty = value;
                OnPropertyChanged("BPPQty");
            }
        }
        
        /// <summary>
        /// Maps the exact, case-sensitive _CloseCallType text to a display label; unmatched text
        /// and null both fall to the default empty string. "Stoploss Hit" becomes "SL 1 Hit" and
        /// "SL 1 and Target 2 hit" becomes "Both Reach". Of the three BPP labels, only the
        /// current-price one changes, and only by capitalising "Current".
        /// </summary>
        public string Remarks
        {
            
            get
            {
                switch (_CloseCallType)
                {
                    case "Reach Target 1":
                        return "Target 1 Hit";

                    case "Reach Target 2":
                        return "Target 2 Hit";

                    case "Stoploss Hit":
                        return "SL 1 Hit";

                    case "Reach SL 2":
                        return "SL 2 Hit";

                    case "SL 1 and Target 2 hit":
                        return "Both Reach";

                    case "Both Stoploss Hit":
                        return "Both SL Hit";

                    case "BPP at current Price":
                        return "BPP at Current Price";

                    case "BPP at last closing Price":
                        return "BPP at last closing Price";

                    case "BPP at fixed Price":
                        return "BPP at fixed Price";

                    default:
                        return "";

                }
                
            }
                  
        }

        public string TSLFlag
        {
            get { return _TSLFlag; }
            set { _TSLFlag = value;
                OnPropertyChanged("TSLFlag");
            }
        }

        public string BPPPrice
        {
            get { return _BPPPrice; }
            set { _BPPPrice = value;
                OnPropertyChanged("BPPPrice");
            }
        }

        #endregion Properties
        #region Constructor
        /// <summary>
        /// Leaves every field at its default, strings null and flags false. On a fresh instance
        /// Returns and ToDateReturn both yield an empty string, either through the zero-CMP check
        /// or through the caught exception from reading a null _CallStatus.
        /// </summary>
        public SimpleResearchCall()
        {
          
        }
        #endregion Constructor

        #region Methods
        #endregion Methods

        #region INotifyPropertyChanged

        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribers out of the serialized form.
        /// After deserialization the event has no handlers, and OnPropertyChanged checks for that
        /// case.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached; the name passed must
        /// match a property name exactly for a binding to re-read that property.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion INotifyPropertyChanged

        #region ICloneable Members

        /// <summary>
        /// Copies the fields with MemberwiseClone. All fields are strings or bools, so later
        /// assignments on the copy leave the original unchanged. The PropertyChanged delegate is
        /// copied as well, so the clone notifies the same handlers as the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        

    
    }
}
