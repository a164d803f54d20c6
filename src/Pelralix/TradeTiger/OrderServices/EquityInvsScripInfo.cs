/*
 * Holds the details shown for one scrip as display text, along with three yes-or-no flags, and
 * reports changes through INotifyPropertyChanged. Every setter first checks whether the value
 * really differs: string properties use Utilities.IsPropertyValueChanged and the flags use !=.
 * Only on a change does a setter store the value and raise PropertyChanged with a name from
 * MessageConstants. No handler is attached by default, so the event stays null until a listener
 * subscribes.
 */
using System;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// There is no constructor, so a new instance reads as null text and false flags until a caller
    /// fills it in.
    /// </summary>
    public class EquityInvsScripInfo : IScripInfo, INotifyPropertyChanged
    {
        #region "Properties"

        /// <summary>
        /// Whether two strings count as different, including how null and empty text compare, is
        /// decided in Utilities.IsPropertyValueChanged. Assigning the same text twice therefore
        /// raises at most one event.
        /// </summary>
        public string MarginReq
        {
            get { return _marginReq; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_marginReq, value))
                {
                    _marginReq = value;
                    OnPropertyChanged(MessageConstants.PropMarginReq);
                }
            }
        }

        /// <summary>
        /// The limit is held as text here, so any number formatting is done by whoever assigns it,
        /// and no parsing happens in this class.
        /// </summary>
        public string TradingLimit
        {
            get { return _tradingLimit; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_tradingLimit, value))
                {
                    _tradingLimit = value;
                    OnPropertyChanged(MessageConstants.PropTradingLimit);
                }
            }
        }

        public string ApprQty
        {
            get { return _apprQty; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_apprQty, value))
                {
                    _apprQty = value;
                    OnPropertyChanged(MessageConstants.PropApprQty);
                }
            }
        }

        public string DayPriceRange
        {
            get { return _dayPriceRange; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_dayPriceRange, value))
                {
                    _dayPriceRange = value;
                    OnPropertyChanged(MessageConstants.PropDayPriceRange);
                }
            }
        }

        public string LTP
        {
            get { return _lTP; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_lTP, value))
                {
                    _lTP = value;
                    OnPropertyChanged(MessageConstants.PropLTP);
                }
            }
        }

        /// <summary>
        /// The date is stored as the given text and is never parsed, so the format is whatever the
        /// caller supplies.
        /// </summary>
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_expiryDate, value))
                {
                    _expiryDate = value;
                    OnPropertyChanged(MessageConstants.PropExpiryDate);
                }
            }
        }

        public string BigTradeMarginPerc
        {
            get { return _bigTradeMarginPerc; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_bigTradeMarginPerc, value))
                {
                    _bigTradeMarginPerc = value;
                    OnPropertyChanged(MessageConstants.PropBigTradeMarginPerc);
                }
            }
        }

        public string RiskTrigMarginPerc
        {
            get { return _riskTrigMarginPerc; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_riskTrigMarginPerc, value))
                {
                    _riskTrigMarginPerc = value;
                    OnPropertyChanged(MessageConstants.PropRiskTrigMarginPerc);
                }
            }
        }

        public string RiskMarginBM
        {
            get { return _riskMarginBM; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_riskMarginBM, value))
                {
                    _riskMarginBM = value;
                    OnPropertyChanged(MessageConstants.PropRiskMarginBM);
                }
            }
        }

        public string RiskMarginSM
        {
            get { return _riskMarginSM; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_riskMarginSM, value))
                {
                    _riskMarginSM = value;
                    OnPropertyChanged(MessageConstants.PropRiskMarginSM);
                }
            }
        }

        public string OrderValue
        {
            get { return _orderValue; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_orderValue, value))
                {
                    _orderValue = value;
                    OnPropertyChanged(MessageConstants.PropOrderValue);
                }
            }
        }

        /// <summary>
        /// The flags compare with !=, so assigning false to a fresh instance raises nothing,
        /// because false is already the starting value.
        /// </summary>
        public bool IsTradable
        {
            get
            {
                return _isTradable;
            }
            set
            {
                if (_isTradable != value)
                {
                    _isTradable = value;
                    OnPropertyChanged(MessageConstants.PropIsTradable);
                }
            }
        }

        public bool IsSAMAllowed
        {
            get
            {
                return _isSAMAllowed;
            }
            set
            {
                if (_isSAMAllowed != value)
                {
                    _isSAMAllowed = value;
                    OnPropertyChanged(MessageConstants.PropIsSAMAllowed);
                }
            }
        }

        public bool IsBigTradeAllowed
        {
            get
            {
                return _isBigTradeAllowed;
            }
            set
            {
                if (_isBigTradeAllowed != value)
                {
                    _isBigTradeAllowed = value;
                    OnPropertyChanged(MessageConstants.PropIsBigTradeAllowed);
                }
            }
        }

        /// <summary>
        /// The margin text and the IsTradable flag are set independently; neither setter updates or
        /// checks the other.
        /// </summary>
        public string TradableMargin
        {
            get { return _tradableMargin; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_tradableMargin, value))
                {
                    _tradableMargin = value;
                    OnPropertyChanged(MessageConstants.PropTradableMargin);
                }
            }
        }

        public string SAMMargin
        {
            get { return _sAMMargin; }
            set
            {
                if (Utilities.IsPropertyValueChanged(_sAMMargin, value))
                {
                    _sAMMargin = value;
                    OnPropertyChanged(MessageConstants.PropSAMMargin);
                }
            }
        }

        #endregion "Properties"

        #region "Event OnPropertyChanged"

        /// <summary>
        /// The field target puts the attribute on the event's hidden delegate field, so serializers
        /// that honour NonSerialized leave subscribed listeners out.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null test is needed because nothing subscribes by default; without it, a setter
        /// called before any listener attaches would throw.
        /// </summary>
        void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region "attributes"
        /// <summary>
        /// These explicit initial values are the same as the runtime defaults, so the first real
        /// assignment of any non-null text always counts as a change.
        /// </summary>
        private string _marginReq = null;
        private string _tradingLimit = null;
        private string _apprQty = null;
        private string _dayPriceRange = null;
        private string _lTP = null;
        private string _expiryDate = null;
        private string _bigTradeMarginPerc = null;
        private string _riskTrigMarginPerc = null;
        private string _riskMarginBM = null;
        private string _riskMarginSM = null;
        private string _orderValue = null;
        private bool _isTradable = false;
        private bool _isSAMAllowed = false;
        private bool _isBigTradeAllowed = false;
        private string _tradableMargin = null;
        private string _sAMMargin = null;
        #endregion "attributesE"
    }
}
