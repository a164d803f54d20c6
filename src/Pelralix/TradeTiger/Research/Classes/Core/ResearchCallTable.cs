/*
 * Holds the editable values of two kinds of research call, a pair trade and a cross-currency
 * trade, each split into a buy leg and a sell leg. Every value is a plain string behind a property
 * whose setter stores it and then raises PropertyChanged, so a bound view updates as soon as code
 * assigns a value. Both classes are serializable and clone themselves through Basic.DeepCopy, and
 * their change event is kept out of serialization. No property derives, parses or checks another,
 * so callers must set each related value themselves.
 */
namespace Pelralix.TradeTiger.Research.Classes.Core
{
    using System;
    using System.ComponentModel;
    
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// One pair-trade call: a shared header of ID, instrument, exchange and trade type, then nine
    /// buy-leg values and nine matching sell-leg values, twenty-two strings in all.
    /// </summary>
    [Serializable]
    public class ResearchCallBaseDataPairTrading : IResearchCallBaseDataPairTrading, INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Every backing field is a string, prices, lot sizes and margins included, so nothing is
        /// parsed or range-checked here; "12.50", an empty string or text that is not a number is
        /// stored exactly as given, and any arithmetic happens in the code that reads it.
        /// </summary>
        private string _ResearchUniqueID;
        private string _Instrument;
        private string _Exchange;
        private string _OrderTradeType;
        private string _BuyScripCode;
        private string _BuyScripName;
        private string _BuyLTP;
        private string _BuyAtPrice;
        private string _BuyLotsize;
        private string _BuyAdjShares;
        private string _BuyCashLTP;
        private string _BuyAdjSharesPrice;
        private string _BuyMargins;
        private string _SellScripCode;
        private string _SellScripName;
        private string _SellLTP;
        private string _SellAtPrice;
        private string _SellLotsize;
        private string _SellAdjShares;
        private string _SellCashLTP;
        private string _SellAdjSharesPrice;
        private string _SellMargins;


        /// <summary>
        /// All fields start as null, and no PropertyChanged event fires until a setter runs, so a
        /// view bound to a fresh instance first shows empty values.
        /// </summary>
        public ResearchCallBaseDataPairTrading()
        {

        }

        /// <summary>
        /// Every property here follows one pattern: the getter returns the field, and the setter
        /// stores the value and then notifies with the property's own name as a literal. That
        /// literal must match the property name exactly, or bindings on that property will not
        /// refresh.
        /// </summary>
        public string ResearchUniqueID
        {
            get
            {
                return _ResearchUniqueID;
            }
            set
            {
                // The field is written before the event is raised, so a handler that reads
                // ResearchUniqueID inside PropertyChanged already sees the new value.
                _ResearchUniqueID = value;
                OnPropertyChanged("ResearchUniqueID");
            }
        }

        public string Instrument
        {
            get
            {
                return _Instrument;
            }
            set
            {
                // There is no equality check, so assigning the same instrument twice raises two
                // events.
                _Instrument = value;
                OnPropertyChanged("Instrument");
            }
        }

        public string Exchange
        {
            get
            {
                return _Exchange;
            }
            set
            {
                _Exchange = value;
                OnPropertyChanged("Exchange");
            }
        }

        // buy Grid        
        public string BuyScripCode
        {
            get
            {
                return _BuyScripCode;
            }
            set
            {
                _BuyScripCode = value;
                OnPropertyChanged("BuyScripCode");
            }
        }

        public string BuyScripName
        {
            get
            {
                return _BuyScripName;
            }
            set
            {
                _BuyScripName = value;
                OnPropertyChanged("BuyScripName");
            }
        }

        /// <summary>
        /// Although it sits among the buy-leg properties, the name carries no Buy prefix and the
        /// sell leg has no counterpart, so this one value serves the whole call.
        /// </summary>
        public string OrderTradeType
        {
            get
            {
                return _OrderTradeType;
            }
            set
            {
                _OrderTradeType = value;
                OnPropertyChanged("OrderTradeType");
            }
        }

        public string BuyLTP
        {
            get
            {
                return _BuyLTP;
            }
            set
            {
                _BuyLTP = value;
                OnPropertyChanged("BuyLTP");
            }
        }

        public string BuyAtPrice
        {
            get
            {
                return _BuyAtPrice;
            }
            set
            {
                _BuyAtPrice = value;
                OnPropertyChanged("BuyAtPrice");
            }
        }

        public string BuyLotsize
        {
            get
            {
                return _BuyLotsize;
            }
            set
            {
                _BuyLotsize = value;
                OnPropertyChanged("BuyLotsize");
            }
        }

        /// <summary>
        /// Shares, cash price and adjusted-share price are stored independently; changing
        /// BuyAdjShares does not update BuyAdjSharesPrice, so a caller that changes one must set
        /// the other too.
        /// </summary>
        public string BuyAdjShares
        {
            get
            {
                return _BuyAdjShares;
            }
            set
            {
                _BuyAdjShares = value;
                OnPropertyChanged("BuyAdjShares");
            }
        }

        public string BuyCashLTP
        {
            get
            {
                return _BuyCashLTP;
            }
            set
            {
                _BuyCashLTP = value;
                OnPropertyChanged("BuyCashLTP");
            }
        }

        public string BuyAdjSharesPrice
        {
            get
            {
                return _BuyAdjSharesPrice;
            }
            set
            {
                _BuyAdjSharesPrice = value;
                OnPropertyChanged("BuyAdjSharesPrice");
            }
        }

        /// <summary>
        /// Like every other value, a margin is stored as text; no total across the two legs is
        /// computed in this class.
        /// </summary>
        public string BuyMargins
        {
            get
            {
                return _BuyMargins;
            }
            set
            {
                _BuyMargins = value;
                OnPropertyChanged("BuyMargins");
            }
        }


        //sell grid

        public string SellScripCode
        {
            // The sell-leg properties mirror the buy-leg ones name for name with a Sell prefix,
            // and no setter on one leg touches the other.
            get
            {
                return _SellScripCode;
            }
            set
            {
                _SellScripCode = value;
                OnPropertyChanged("SellScripCode");
            }
        }
        public string SellScripName
        {
            get
            {
                return _SellScripName;
            }
            set
            {
                _SellScripName = value;
                OnPropertyChanged("SellScripName");
            }
        }
        public string SellLTP
        {
            get
            {
                return _SellLTP;
            }
            set
            {
                _SellLTP = value;
                OnPropertyChanged("SellLTP");
            }
        }
        public string SellAtPrice
        {
            get
            {
                return _SellAtPrice;
            }
            set
            {
                _SellAtPrice = value;
                OnPropertyChanged("SellAtPrice");
            }
        }
        public string SellLotsize
        {
            get
            {
                return _SellLotsize;
            }
            set
            {
                _SellLotsize = value;
                OnPropertyChanged("SellLotsize");
            }
        }
        public string SellAdjShares
        {
            get
            {
                return _SellAdjShares;
            }
            set
            {
                _SellAdjShares = value;
                OnPropertyChanged("SellAdjShares");
            }
        }
        public string SellCashLTP
        {
            get
            {
                return _SellCashLTP;
            }
            set
            {
                _SellCashLTP = value;
                OnPropertyChanged("SellCashLTP");
            }
        }
        public string SellAdjSharesPrice
        {
            get
            {
                return _SellAdjSharesPrice;
            }
            set
            {
                _SellAdjSharesPrice = value;
                OnPropertyChanged("SellAdjSharesPrice");
            }
        }
        /// <summary>
        /// Last sell-leg value; after this the class holds only notification and cloning members.
        /// </summary>
        public string SellMargins
        {
            get
            {
                return _SellMargins;
            }
            set
            {
                _SellMargins = value;
                OnPropertyChanged("SellMargins");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The attribute applies to the event's backing delegate field, so serializing the object
        /// leaves out its subscribers, such as bound views, and carries only the string data.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The copy comes back typed as object, so callers must cast it to this class before use.
        /// </summary>
        public object Clone()
        {
            return Basic.DeepCopy(this);
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Shared by every setter; when nothing has subscribed, PropertyChanged is null and the
        /// call does nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // The sender is this instance, so a handler listening to several calls can tell
                // which one changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    /// <summary>
    /// One cross-currency call, with the same four header values as the pair-trade class; each leg
    /// swaps adjusted shares, adjusted-share price and margins for a target and a stop loss, giving
    /// eight values per leg. It does not implement IResearchCallBaseDataPairTrading, so it cannot
    /// be passed where that interface is required.
    /// </summary>
    [Serializable]
    public class ResearchCrossCurrencyBase : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Twenty string fields, stored as given with no parsing or validation.
        /// </summary>
        private string _ResearchUniqueID;
        private string _Instrument;
        private string _Exchange;
        private string _OrderTradeType;
        private string _BuyScripCode;
        private string _BuyScripName;
        private string _BuyLTP;
        private string _BuyAtPrice;
        private string _BuyLotsize;
        private string _BuyTarget;
        private string _BuyCashLTP;
        private string _BuyStopLoss;
        private string _SellScripCode;
        private string _SellScripName;
        private string _SellLTP;
        private string _SellAtPrice;
        private string _SellLotsize;
        private string _SellTarget;
        private string _SellCashLTP;
        private string _SellStopLoss;


        /// <summary>
        /// Leaves every field null; no events are raised until a property is assigned.
        /// </summary>
        public ResearchCrossCurrencyBase()
        {

        }

        /// <summary>
        /// Each setter writes its field first and then raises PropertyChanged with a literal name
        /// that must match the property name exactly.
        /// </summary>
        public string ResearchUniqueID
        {
            get
            {
                return _ResearchUniqueID;
            }
            set
            {
                _ResearchUniqueID = value;
                OnPropertyChanged("ResearchUniqueID");
            }
        }

        public string Instrument
        {
            get
            {
                return _Instrument;
            }
            set
            {
                _Instrument = value;
                OnPropertyChanged("Instrument");
            }
        }

        public string Exchange
        {
            get
            {
                return _Exchange;
            }
            set
            {
                _Exchange = value;
                OnPropertyChanged("Exchange");
            }
        }

        // buy Grid        
        public string BuyScripCode
        {
            get
            {
                return _BuyScripCode;
            }
            set
            {
                _BuyScripCode = value;
                OnPropertyChanged("BuyScripCode");
            }
        }

        public string BuyScripName
        {
            get
            {
                return _BuyScripName;
            }
            set
            {
                _BuyScripName = value;
                OnPropertyChanged("BuyScripName");
            }
        }

        /// <summary>
        /// This is the only value without a leg prefix, so it applies to the call as a whole.
        /// </summary>
        public string OrderTradeType
        {
            get
            {
                return _OrderTradeType;
            }
            set
            {
                _OrderTradeType = value;
                OnPropertyChanged("OrderTradeType");
            }
        }

        public string BuyLTP
        {
            get
            {
                return _BuyLTP;
            }
            set
            {
                _BuyLTP = value;
                OnPropertyChanged("BuyLTP");
            }
        }

        public string BuyAtPrice
        {
            get
            {
                return _BuyAtPrice;
            }
            set
            {
                _BuyAtPrice = value;
                OnPropertyChanged("BuyAtPrice");
            }
        }

        public string BuyLotsize
        {
            get
            {
                return _BuyLotsize;
            }
            set
            {
                _BuyLotsize = value;
                OnPropertyChanged("BuyLotsize");
            }
        }

        /// <summary>
        /// Target, stop loss and at-price are separate strings; no setter checks that a target lies
        /// above or below the entry price, so such rules belong to callers.
        /// </summary>
        public string BuyTarget
        {
            get
            {
                return _BuyTarget;
            }
            set
            {
                _BuyTarget = value;
                OnPropertyChanged("BuyTarget");
            }
        }

        public string BuyCashLTP
        {
            get
            {
                return _BuyCashLTP;
            }
            set
            {
                _BuyCashLTP = value;
                OnPropertyChanged("BuyCashLTP");
            }
        }

        public string BuyStopLoss
        {
            get
            {
                return _BuyStopLoss;
            }
            set
            {
                _BuyStopLoss = value;
                OnPropertyChanged("BuyStopLoss");
            }
        }


        //sell grid

        public string SellScripCode
        {
            // The sell leg repeats the buy leg's eight values with a Sell prefix, and nothing
            // keeps the two legs in step.
            get
            {
                return _SellScripCode;
            }
            set
            {
                _SellScripCode = value;
                OnPropertyChanged("SellScripCode");
            }
        }
        public string SellScripName
        {
            get
            {
                return _SellScripName;
            }
            set
            {
                _SellScripName = value;
                OnPropertyChanged("SellScripName");
            }
        }
        public string SellLTP
        {
            get
            {
                return _SellLTP;
            }
            set
            {
                _SellLTP = value;
                OnPropertyChanged("SellLTP");
            }
        }
        public string SellAtPrice
        {
            get
            {
                return _SellAtPrice;
            }
            set
            {
                _SellAtPrice = value;
                OnPropertyChanged("SellAtPrice");
            }
        }
        public string SellLotsize
        {
            get
            {
                return _SellLotsize;
            }
            set
            {
                _SellLotsize = value;
                OnPropertyChanged("SellLotsize");
            }
        }
        public string SellTarget
        {
            get
            {
                return _SellTarget;
            }
            set
            {
                _SellTarget = value;
                OnPropertyChanged("SellTarget");
            }
        }
        public string SellCashLTP
        {
            get
            {
                return _SellCashLTP;
            }
            set
            {
                _SellCashLTP = value;
                OnPropertyChanged("SellCashLTP");
            }
        }
        public string SellStopLoss
        {
            get
            {
                return _SellStopLoss;
            }
            set
            {
                _SellStopLoss = value;
                OnPropertyChanged("SellStopLoss");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The event's backing field is excluded from serialization, so only the string data is
        /// serialized and subscribers are not carried along.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns object rather than ResearchCrossCurrencyBase, so the result must be cast before
        /// use.
        /// </summary>
        public object Clone()
        {
            return Basic.DeepCopy(this);
        }
        #endregion

        #region Private Members

        /// <summary>
        /// When no subscribers are attached, PropertyChanged is null and the notification is
        /// skipped.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
