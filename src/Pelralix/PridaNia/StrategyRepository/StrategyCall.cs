/*
 * Holds one strategy recommendation call for display: its ids, prices, targets, dates and codes,
 * plus derived names, colours and flags that bound views follow through change notifications. A
 * call is built from a 27-element string array read by fixed index, copied from another call, or
 * refreshed in place by Update. Setters for ids look up display names in Template.CoreData,
 * RecoType picks the background brush, and StrategyCode yields RowNumber. Assignment order matters
 * because some setters read fields set earlier. History entries are handed to AlertWatch on the UI
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pelralix.PridaNia.Global;
using Pelralix.TradeTiger.StockBoard;
using ICMP = Pelralix.TradeTiger.StrategyRepository.ICMP;
using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.StrategyRepository
{
    [Serializable]
    public partial class StrategyCall : Notifier, ICMP
    {
        # region - public members -
        public StrategyCall() {}

        /// <summary>
        /// Copies fields directly rather than through properties, so no CoreData lookups or
        /// notifications run and the source's names are taken as they are. The history, isActed,
        /// newUpdate, ltPrice, previousLTPrice, BidPrice, OfferPrice and buySellColor members are
        /// not copied and keep their defaults. A null source or a bad strategy code is caught and
        /// reported, and whatever was copied before the failure stays in place.
        /// </summary>
        public StrategyCall(StrategyCall strategyCall)
        {
            try
            {
                this.strategyCallId = strategyCall.strategyCallId;
                this.strategyId = strategyCall.strategyId;
                this.productId = strategyCall.productId;
                this.tradeId = strategyCall.tradeId;
                this.detailStatusId = strategyCall.detailStatusId;
                this.statusId = strategyCall.statusId;
                this.exchangeId = strategyCall.exchangeId;
                this.scripCode = strategyCall.scripCode;
                this.scripName = strategyCall.scripName;
                this.recoType = strategyCall.recoType;
                this.alertPrice = strategyCall.alertPrice;
                this.entryPriceOne = strategyCall.entryPriceOne;
                this.entryPriceTwo = strategyCall.entryPriceTwo;
                this.buySellUpto = strategyCall.buySellUpto;
                this.targetOne = strategyCall.targetOne;
                this.targetTwo = strategyCall.targetTwo;
                this.stopLoss = strategyCall.stopLoss;
                this.msg = strategyCall.msg;
                this.alertDateTime = strategyCall.alertDateTime;
                this.initDate = strategyCall.initDate;
                this.updateDate = strategyCall.updateDate;
                this.initiateDateTime = strategyCall.initiateDateTime;
                this.updateDateTime = strategyCall.updateDateTime;
                this.exitPrice = strategyCall.exitPrice;
                this.strategyInfo = strategyCall.strategyInfo;
                this.strategyCode = strategyCall.strategyCode;
                this.parentMapping = strategyCall.parentMapping;
                this.updateFlag = strategyCall.updateFlag;
                this.strategyName = strategyCall.strategyName;
                this.tradeName = strategyCall.tradeName;
                this.statusName = strategyCall.statusName;
                this.exchangeName = strategyCall.exchangeName;
                this.remark = strategyCall.remark;
                this.buySell = strategyCall.buySell;
                
                // Set Part change BackGround
                switch (this.recoType)
                {
                    case (byte)global::Pelralix.PridaNia.Global.RecoType.BUY:
                        this.CMPColor = new System.Windows.Media.SolidColorBrush(AlertWatch.BuySetColor);
                        break;
                    case (byte)global::Pelralix.PridaNia.Global.RecoType.SELL:
                        this.CMPColor = new System.Windows.Media.SolidColorBrush(AlertWatch.SellSetColor);
                        break;
                    default:
                        this.CMPColor = System.Windows.Media.Brushes.White;
                        break;
                }
                // Takes the text before the first dot of the strategy code, so both "12.3" and
                // "12" give 12. A null or non-numeric code throws, and the catch below reports it.
                this.rowNumber = int.Parse(this.strategyCode.Split('.')[0].ToString());

            }
             catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseExceptionOccuredEvent(this, exception.ToString());
            }     
        }

        /// <summary>
        /// Has no exception handling, so an array with fewer than 27 items or an unparseable value
        /// throws to the caller. Assigning through properties runs the CoreData lookups, and the
        /// order matters. DetailStatusId at index 4 first builds the coloured name while recoType
        /// is still 0, and RecoType at index 9 rebuilds it with the real value. EntryPriceOne comes
        /// before EntryPriceTwo so that BuySellUpto uses both prices. AlertDateTime at 17 comes
        /// before UpdateDateTime at 21 for the NEW/UPDATED check. No index supplies BuySell or
        /// Remark.
        /// </summary>
        public StrategyCall(string[] ret)
        {
            this.StrategyCallId = Convert.ToInt64(ret[0]);
            this.StrategyId = Convert.ToInt32(ret[1]);
            this.ProductId = Convert.ToInt32(ret[2]);
            this.TradeId = Convert.ToInt32(ret[3]);
            this.DetailStatusId = Convert.ToInt32(ret[4]);
            this.StatusId = Convert.ToInt32(ret[5]);
            this.ExchangeId = Convert.ToInt32(ret[6]);
            this.ScripCode = Convert.ToInt32(ret[7]);
            this.ScripName = ret[8];
            this.RecoType = Convert.ToByte(ret[9]);
            this.AlertPrice = Convert.ToSingle(ret[10]);
            this.EntryPriceOne  = Convert.ToSingle(ret[11]);
            this.EntryPriceTwo = Convert.ToSingle(ret[12]);
            this.TargetOne = Convert.ToSingle(ret[13]);
            this.TargetTwo = Convert.ToSingle(ret[14]);              
            this.StopLoss = Convert.ToSingle(ret[15]);           
            this.Msg = ret[16];        
            this.AlertDateTime = Convert.ToDateTime(ret[17]);
            this.InitDate = Convert.ToInt32(ret[18]);
            this.UpdateDate = Convert.ToInt32(ret[19]);
            this.InitiateDateTime = Convert.ToDateTime(ret[20]);
            this.UpdateDateTime = Convert.ToDateTime(ret[21]);
            this.ExitPrice = Convert.ToSingle(ret[22]);
            this.StrategyInfo = ret[23];
            this.StrategyCode = ret[24];
            this.ParentMapping = Convert.ToInt32(ret[25]);
            this.UpdateFlag = Convert.ToInt32(ret[26]);            
            // Unlike the StrategyCode setter, this parse is not guarded. A code whose first
            // segment is not an integer is first reported by the setter and then throws out of the
            // constructor here.
            this.rowNumber = int.Parse(this.strategyCode.Split('.')[0].ToString());
        }
        public ObservableCollection<StrategyCallHistory> History
        {
            get { return this.history; }
            set
            {
                this.history = value;
                base.NotifyPropertyChanged("History");
            }
        }
       
        /// <summary>
        /// Returns at once, because the work is queued on the application dispatcher at Normal
        /// priority and runs later on the UI thread. If the AlertWatch reference for this call is
        /// null, an empty history list is registered first and the entry is then added to it.
        /// Failures are reported through GeneralEvents and are not thrown to the caller.
        /// </summary>
        public void AddHistory(StrategyCallHistory strategyCallHistory)
        {
            System.Threading.ThreadStart threadstart = delegate
            {
                try
                {
                    if (global::Pelralix.PridaNia.StrategyRepository.Views.AlertWatch.References[this] == null)
                    {
                        global::Pelralix.PridaNia.StrategyRepository.Views.AlertWatch.AddStratergyHistory(this, new List<StrategyCallHistory>());
                    }
                    AlertWatch.UpdateStratergyHistory(AlertWatch.References[this], strategyCallHistory);
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.RaiseExceptionOccuredEvent("Error while adding strategy call history. - ", exception);
                }
            };
            App.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, threadstart); 
        }
        
        public long StrategyCallId
        {
            get { return this.strategyCallId; }
            set { strategyCallId = value; }
        }

        /// <summary>
        /// Each assignment also looks up StrategyName in Template.CoreData, and neither property
        /// raises a change notification.
        /// </summary>
        public int StrategyId
        {
            get { return this.strategyId; }
            set
            {
                this.strategyId = value;
                this.StrategyName = Template.CoreData.GetStrategyName(value);
            }
        }

        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        /// <summary>
        /// Notifies TradeId before looking up the name, and the TradeName setter then raises its
        /// own notification.
        /// </summary>
        public int TradeId
        {
            get { return this.tradeId; }
            set
            {
                this.tradeId = value;
                base.NotifyPropertyChanged("TradeId");
                this.TradeName = Template.CoreData.GetTradeName(value);
            }
        }

        /// <summary>
        /// The notification is raised as "detailStatusId" and also as the property name "DetailStatusId".
        /// </summary>
        public int DetailStatusId
        {
            get { return this.detailStatusId; }
            // Both derived names are computed with the current recoType, so the coloured name is
            // only right once RecoType holds its final value.
            set
            {
                this.detailStatusId = value;
                base.NotifyPropertyChanged("detailStatusId");
                base.NotifyPropertyChanged("DetailStatusId");
                this.DetailStatusName = Template.CoreData.GetDetailStatusName(detailStatusId);
                this.ColoredDetailStatusName = Template.CoreData.GetColoredDetailStatusName(detailStatusId,this.recoType);
            }
        }
      
        public int StatusId
        {
            get { return this.statusId; }
            set
            {
                this.statusId = value;
                base.NotifyPropertyChanged("StatusId");
            }
        }

        /// <summary>
        /// Looks up ExchangeName, and no notification is raised for either property.
        /// </summary>
        public int ExchangeId
        {
            get { return this.exchangeId; }
            set
            {
                this.exchangeId = value;
                this.ExchangeName = Template.CoreData.GetExchangeName(value);
            }
        }

        public int ScripCode
        {
            get { return this.scripCode; }
            set { this.scripCode = value; }
        }

        public string ScripName
        {
            get { return this.scripName; }
            set { this.scripName = value; }
        }

        /// <summary>
        /// Also recomputes the coloured detail status name from the current detailStatusId and
        /// chooses CMPColor. Buy and sell get a new brush from the AlertWatch colours on every
        /// assignment, and any other value gets white.
        /// </summary>
        public byte RecoType
        {
            get { return this.recoType; }
            set
            {
                this.recoType = value;
                this.RecoTypeName = Template.CoreData.GetRecoTypeName(value);
                this.ColoredDetailStatusName = Template.CoreData.GetColoredDetailStatusName(detailStatusId, value); 

                switch (value)
                {
                    case (byte)global::Pelralix.PridaNia.Global.RecoType.BUY:
                        this.CMPColor = new System.Windows.Media.SolidColorBrush(AlertWatch.BuySetColor);
                        break;
                    case (byte)global::Pelralix.PridaNia.Global.RecoType.SELL:
                        this.CMPColor = new System.Windows.Media.SolidColorBrush(AlertWatch.SellSetColor);
                        break;
                    default:
                        this.CMPColor = System.Windows.Media.Brushes.White;
                        break;
                }
            }
        }

        public float AlertPrice
        {  
            get { return this.alertPrice; }
            set { this.alertPrice = value; }
        }

        /// <summary>
        /// Only notifies. BuySellUpto is recomputed by the EntryPriceTwo setter, not here, so
        /// EntryPriceOne must be set first.
        /// </summary>
        public float EntryPriceOne
        {
            get { return this.entryPriceOne; }
            set
            {
                this.entryPriceOne = value;
                base.NotifyPropertyChanged("EntryPriceOne");                
            }
        }

        /// <summary>
        /// Builds the displayed range from both prices: 100 and 105 give "100 - 105", and 0 and 105
        /// give "0 - 105". When the second price is 0 or equal to the first, a single price is
        /// shown, so 100 and 0 give "100". The field is written directly, and BuySellUpto is
        /// notified separately.
        /// </summary>
        public float EntryPriceTwo
        {
            get { return this.entryPriceTwo;  }
            set
            {
                this.entryPriceTwo = value;
                base.NotifyPropertyChanged("EntryPriceTwo");
                if (entryPriceOne != entryPriceTwo && entryPriceTwo != 0)
                    this.buySellUpto = this.entryPriceOne + " - " + this.entryPriceTwo;
                else
                {
                    float price = this.entryPriceOne == 0 ? this.entryPriceTwo : this.entryPriceOne;
                    this.buySellUpto = price.ToString(); 
                }
                base.NotifyPropertyChanged("BuySellUpto");
            }
        }

        public string BuySellUpto 
        { 
            get { return this.buySellUpto; } 
            set 
            { 
                this.buySellUpto = value; 
                base.NotifyPropertyChanged("BuySellUpto");
            }
        }

        public float TargetOne
        {
            get { return this.targetOne; }
            set
            {
                this.targetOne = value;
                base.NotifyPropertyChanged("TargetOne");
            }
        }

        public float TargetTwo
        {
            get  {  return this.targetTwo; }
            set
            {
                this.targetTwo = value;
                base.NotifyPropertyChanged("TargetTwo");
            }
        }

        public float StopLoss
        {
            get { return this.stopLoss; }
            set
            {
                this.stopLoss = value;
                base.NotifyPropertyChanged("StopLoss");
            }
        }

        public string Msg
        {
            get { return this.msg; }
            set { this.msg = value; }
        }

        public DateTime AlertDateTime
        {
            get { return this.alertDateTime; }
            set { this.alertDateTime = value; }
        }

        public int InitDate
        {
            get { return this.initDate; }
            set { this.initDate = value; }
        }

        public int UpdateDate
        {
            get { return this.updateDate; }
            set { this.updateDate = value; }
        }

        public DateTime InitiateDateTime
        {
            get { return this.initiateDateTime; }
            set { this.initiateDateTime = value; }
        }

        public DateTime UpdateDateTime
        {
            get { return this.updateDateTime; }
            // Compares dates as dd/MM/yyyy strings against today, ignoring the time of day, so
            // AlertDateTime must already be set. With an alert at 09:15 today, an update at 10:30
            // today gives "UPDATED" and an update at 09:15 today gives "NEW". An update dated any
            // other day clears NewUpdate.
            set
            {
                this.updateDateTime = value;
                base.NotifyPropertyChanged("UpdateDateTime");
                if (value.ToString("dd/MM/yyyy") == DateTime.Today.ToString("dd/MM/yyyy") && this.UpdateDateTime != this.AlertDateTime)
                    this.NewUpdate = "UPDATED";
                else
                {
                    if (value.ToString("dd/MM/yyyy") == DateTime.Today.ToString("dd/MM/yyyy"))
                        this.NewUpdate = "NEW";
                    else
                        this.NewUpdate = string.Empty;
                }
            }
        }

        public float ExitPrice
        {
            get { return this.exitPrice; }
            set
            {
                this.exitPrice = value;
                base.NotifyPropertyChanged("ExitPrice");
            }
        }

        public string StrategyInfo
        {
            get { return this.strategyInfo;  }
            set { this.strategyInfo = value;  }
        }

        public string StrategyCode
        {
            get { return this.strategyCode; }
            // Stores the code first and then sets RowNumber from the text before the first dot, so
            // "7.2" gives 7. If parsing fails, the new code is kept, RowNumber keeps its old
            // value, and the error is reported.
            set
            {
                try
                {
                    this.strategyCode = value;
                    this.rowNumber = int.Parse(this.strategyCode.Split('.')[0].ToString());
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.RaiseExceptionOccuredEvent(this, "Error while Parsing StrategyCode - " + strategyCode + exception.ToString());
                }
            }
        }
       
        public int RowNumber
        {
            get { return this.rowNumber; }
            set { this.rowNumber = value; }
        }

        public int ParentMapping
        {
            get { return this.parentMapping;  }
            set { this.parentMapping = value;  }
        }

        public int UpdateFlag
        {
            get { return this.updateFlag; }
            set { this.updateFlag = value;  }
        }

        /// <summary>
        /// Notifies on change and is not filled from the string array.
        /// </summary>
        public bool IsActed
        {
            get { return this.isActed; }
            set 
            { 
                this.isActed = value;
                base.NotifyPropertyChanged("IsActed");
            }
        }
       
        public string NewUpdate
        {
            get { return this.newUpdate; }
            set
            {
                this.newUpdate = value;
                base.NotifyPropertyChanged("NewUpdate");
            }
        }

        public string StrategyName
        {
            get { return this.strategyName; }
            set { this.strategyName = value; }
        }
      
        public string TradeName
        {
            get { return this.tradeName; }
            set
            {
                this.tradeName = value;
                base.NotifyPropertyChanged("TradeName");
            }
        }

        public string StatusName
        {
            get { return this.statusName; }
            set
            {
                this.statusName = value;
                base.NotifyPropertyChanged("StatusName");
            }
        }

        public string ExchangeName
        {
            get { return this.exchangeName; }
            set { this.exchangeName = value; }
        }

        public string Remark
        {
            get { return this.remark; }
            set
            {
                this.remark = value;
                base.NotifyPropertyChanged("Remark");
            }
        }

        public string BuySell
        {
            get
            {
                return this.buySell;
            }
            set
            {
                this.buySell = value;
            }
        }

        public string BuySellColor
        {
            get
            {
                return this.buySellColor;
            }
            set
            {
                this.buySellColor = value;
            }
        }

        public float LTPrice
        {
            get { return this.ltPrice; }
            // Chooses LTPriceColor by comparing the incoming price with the stored one before it
            // is replaced. A rise gives LightBlue, no change gives White and a fall gives Pink, so
            // 101 after 100 gives LightBlue. ltPrice starts at 0 and is not serialized, so the
            // first tick after construction or deserialization is compared with 0. PreviousLTPrice
            // is not touched here.
            set
            {
                if (value > this.ltPrice)
                {
                    LTPriceColor = System.Windows.Media.Brushes.LightBlue;
                }
                else
                {
                    LTPriceColor = (value == this.ltPrice) ? System.Windows.Media.Brushes.White :
                                                        System.Windows.Media.Brushes.Pink;
                }

                base.NotifyPropertyChanged("LTPrice",ref this.ltPrice,value);
            }
        }

        public void UpdateHistory(StrategyCall strategy)
        {
            try
            {
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseExceptionOccuredEvent("Error occurred in SetPosition. - ", exception);               
            }
        }

        /// <summary>
        /// Reassigns each value to itself through its property so that the setters run again. Names
        /// are looked up afresh in CoreData, notifications fire, CMPColor and the coloured status
        /// name are rebuilt, and NewUpdate is recalculated against today's date. RecoType comes
        /// after DetailStatusId, and UpdateDateTime reuses the existing AlertDateTime.
        /// </summary>
        public void ResetStrategyDataByCoreData()
        {
            this.StrategyId = this.strategyId;
            this.TradeId = this.tradeId;
            this.StatusId = this.statusId;
            this.DetailStatusId = this.detailStatusId;
            this.RecoType = this.recoType;
            this.UpdateDateTime = this.updateDateTime;
        }

        /// <summary>
        /// Refreshes an existing call from an array laid out like the constructor's, reading
        /// indices 4, 5 and 10 to 26. The ids, exchange, scrip and RecoType at 0 to 3 and 6 to 9
        /// keep their values, so the coloured status name uses the recoType already held.
        /// Exceptions are caught and reported, and values assigned before a bad field stay in
        /// place.
        /// </summary>
        public void Update(string[] ret)
        {
            try
            {
                this.DetailStatusId = Convert.ToInt32(ret[4]);
                this.StatusId = Convert.ToInt32(ret[5]);
                this.AlertPrice = Convert.ToSingle(ret[10]);
                this.EntryPriceOne = Convert.ToSingle(ret[11]);
                this.EntryPriceTwo = Convert.ToSingle(ret[12]);
                this.TargetOne = Convert.ToSingle(ret[13]);
                this.TargetTwo = Convert.ToSingle(ret[14]);
                this.StopLoss = Convert.ToSingle(ret[15]);
                this.Msg = ret[16];
                this.AlertDateTime = Convert.ToDateTime(ret[17]);
                this.InitDate = Convert.ToInt32(ret[18]);
                this.UpdateDate = Convert.ToInt32(ret[19]);
                this.InitiateDateTime = Convert.ToDateTime(ret[20]);
                this.UpdateDateTime = Convert.ToDateTime(ret[21]);
                this.ExitPrice = Convert.ToSingle(ret[22]);
                this.StrategyInfo = ret[23];
                this.StrategyCode = ret[24];
                this.ParentMapping = Convert.ToInt32(ret[25]);
                this.UpdateFlag = Convert.ToInt32(ret[26]);  
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseExceptionOccuredEvent(this, exception.ToString());
            }
        }

        public float PreviousLTPrice
        {
            get { return this.previousLTPrice; }
            set { this.previousLTPrice = value; }
        }

        /// <summary>
        /// Not serialized, so it is 0 after deserialization.
        /// </summary>
        [NonSerialized]
        private float ltPrice;

        /// <summary>
        /// Plain public fields with no change notification, and neither constructor copies or fills
        /// them.
        /// </summary>
        public float BidPrice;
        public float OfferPrice;

        /// <summary>
        /// Public field behind PreviousLTPrice, and nothing in this class assigns it except that
        /// property.
        /// </summary>
        public float previousLTPrice;

        private string buySellColor;

        public System.Windows.Media.SolidColorBrush CMPColor
        {
            get { return this.cmpColor; }
            set
            {
                this.cmpColor = value;
                base.NotifyPropertyChanged("CMPColor");
            }
        }

        # endregion

        #region - private members -
        /// <summary>
        /// This field, newUpdate and cmpColor are not serialized, so all three are null after
        /// deserialization. NewUpdate and CMPColor stay null until their setters or
        /// ResetStrategyDataByCoreData run, and History stays null until assigned.
        /// </summary>
        [NonSerialized]
        private ObservableCollection<StrategyCallHistory> history;
        private long strategyCallId;
        private int strategyId;
        private int productId;
        private int tradeId;
        private int detailStatusId;
        private int statusId;
        private int exchangeId;
        private int scripCode;
        private string scripName;
        private byte recoType;
        private float alertPrice;
        private float entryPriceOne;
        private float entryPriceTwo;
        private string buySellUpto;
        private float targetOne;
        private float targetTwo;
        private float stopLoss;
        private string msg;
        private DateTime alertDateTime;
        private int initDate;
        private int updateDate;
        private DateTime initiateDateTime;
        private DateTime updateDateTime;
        private float exitPrice;
        private string strategyInfo;
        private string strategyCode;
        /// <summary>
        /// Derived from the leading segment of StrategyCode. It can also be set through RowNumber,
        /// but the next StrategyCode assignment overwrites it.
        /// </summary>
        private int rowNumber;
        private int parentMapping;
        private int updateFlag;
        private bool isActed;
        [NonSerialized]
        public string newUpdate;
        private string strategyName;
        private string tradeName;
        private string statusName;
        private string exchangeName;
        private string remark;
        private string buySell;
        [NonSerialized]
        private System.Windows.Media.SolidColorBrush cmpColor;
        #endregion
    }
}
