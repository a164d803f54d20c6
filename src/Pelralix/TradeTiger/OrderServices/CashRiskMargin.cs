/*
 * Holds margin figures for a customer, product type and exchange as a bindable object. The amount
 * setters store the value and raise PropertyChanged with a name from MessageConstants on every
 * write, even when the value is unchanged. Setting ProductType also refreshes
 * ProductTypeDescription and raises a second event for it. The title strings and the percentage
 * auto-properties raise nothing. Equality and hashing use only ProductType and Exchange, so an
 * instance works as a key for a product and exchange pair, and Clone gives a shallow copy.
 */
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.OrderServices
{
    public class CashRiskMargin : IMargin, ICashMarginCalc, INotifyPropertyChanged, ICloneable
    {
        #region "Properties"

        /// <summary>
        /// The description is assigned before its own event is raised, so a listener handling the
        /// second notification reads the new text. During the first event the description still
        /// holds the previous product's text.
        /// </summary>
        public ProductType ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                _productType = value;

                OnPropertyChanged(MessageConstants.PropProductType);

                ProductTypeDescription = _productType.GetDescription();

                OnPropertyChanged(MessageConstants.PropProductTypeDescription);
            }
        }

        /// <summary>
        /// Only the ProductType setter writes this, and this private setter raises nothing itself,
        /// so the change notification for it comes from that setter.
        /// </summary>
        public string ProductTypeDescription
        {
            get
            {
                return _productTypeDescription;
            }
            private set
            {
                _productTypeDescription = value;
            }
        }

        public string CustomerId
        {
            get
            {
                return _customerId;
            }
            set
            {
                _customerId = value;

                OnPropertyChanged(MessageConstants.PropCustomerId);
            }
        }

        /// <summary>
        /// Like the other amount setters in this class, this raises PropertyChanged even when the
        /// same value is assigned again, so bound views refresh on every write.
        /// </summary>
        public decimal BuyMarginPercentage
        {
            get
            {
                return _buyMarginPercentage;
            }
            set
            {
                _buyMarginPercentage = value;

                OnPropertyChanged(MessageConstants.PropBuyMarginPercentage);
            }
        }

        public decimal BuyMarginReq
        {
            get
            {
                return _buyMarginReq;
            }
            set
            {
                _buyMarginReq = value;

                OnPropertyChanged(MessageConstants.PropBuyMarginReq);
            }
        }

        public decimal MarginPercentage
        {
            get
            {
                return _marginPercentage;
            }
            set
            {
                _marginPercentage = value;

                OnPropertyChanged(MessageConstants.PropMarginPercentage);
            }
        }

        public decimal RiskMarginReq
        {
            get
            {
                return _riskMarginReq;
            }
            set
            {
                _riskMarginReq = value;

                OnPropertyChanged(MessageConstants.PropRiskMarginReq);
            }
        }

        #endregion "Properties"

        #region "Event OnPropertyChanged"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The constructor attaches an empty handler and keeps no reference to it, so it cannot be
        /// removed. On constructed instances the event is therefore never null when raised here.
        /// </summary>
        void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public CashRiskMargin()
        {
            PropertyChanged += (sender, eventArgs) => { };
        }
        #endregion

        #region ICashMarginCalc implementation

        /// <summary>
        /// The title properties hold labels only and raise no PropertyChanged, so a bound view is
        /// not told when one of them changes.
        /// </summary>
        public string BuyMarginReqTitle
        {
            get
            {                
                return _buyMarginReqTitle;
            }
            set
            {
                _buyMarginReqTitle = value;
            }
        }

        public string BuyMarginPercentageTitle
        {
            get
            {
                return _buyMarginPercentageTitle;
            }
            set
            {
                _buyMarginPercentageTitle = value;
            }
        }

        public string MarginPercentageTitle
        {
            get
            {
                return _marginPercentageTitle;
            }
            set
            {
                _marginPercentageTitle = value;
            }
        }

        public string RiskMarginReqTitle
        {
            get
            {
                return _riskMarginReqTitle;
            }
            set
            {
                _riskMarginReqTitle = value;
            }
        }

        /// <summary>
        /// Exchange is one of the two fields that Equals and GetHashCode use. Change it only while
        /// the instance is not a key in a hash-based collection, or lookups will stop finding it.
        /// </summary>
        public Exchange Exchange
        {
            get { return _exchange; }

            set
            {
                _exchange = value;

                OnPropertyChanged(MessageConstants.PropExchange);
            }
        }

        public decimal? TradingLimit
        {
            get
            {
                return _tradingLimit;
            }
            set
            {
                _tradingLimit = value;

                OnPropertyChanged(MessageConstants.PropTradingLimit);
            }
        }

        public string TradingLimitTitle
        {
            get
            {
                return _tradingLimitTitle;
            }
            set
            {
                _tradingLimitTitle = value;
            }
        }

        public decimal? DisplayBuyMarginReq
        {
            get
            {
                return _displayBuyMarginReq;
            }
            set
            {
                _displayBuyMarginReq = value;

                OnPropertyChanged(MessageConstants.PropDisplayBuyMarginReq);
            }
        }

        #endregion ICashMarginCalc implementation

        #region ICloneable implementation

        /// <summary>
        /// MemberwiseClone copies every field, including the delegate behind PropertyChanged, so
        /// handlers attached to the original also run when the copy's properties change. All other
        /// fields are values or strings, so changing the copy's amounts leaves the original
        /// untouched.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion ICloneable implementation

        public decimal RiskMarginReqSM
        {
            get { return _riskMarginReqSM; }
            set
            {
                _riskMarginReqSM = value;

                OnPropertyChanged(MessageConstants.PropRiskMarginReqSM);
            }
        }

        /// <summary>
        /// The scrip's margin percentages (fractions, e.g. 0.20) as the cash margin message gives them.
        /// </summary>
        public decimal CashMarginPer { get; set; }
        /// <summary>
        /// Like CashMarginPer, this and the three properties below are plain auto-properties that
        /// raise no PropertyChanged.
        /// </summary>
        public decimal NSETMCashMarginSpecialPer { get; set; }
        public decimal RiskMarginPer { get; set; }
        public decimal MarginCheck { get; set; }
        public decimal MarginCheckWithExPos { get; set; }

        #region Equals, GetHashCode implementation

        /// <summary>
        /// Any IMargin with the same ProductType and Exchange counts as equal, whatever its class
        /// or amounts. A DerivativeRiskMargin for the same pair compares equal, and so do two
        /// instances that differ only in CustomerId.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }

            IMargin otherMargin = other as IMargin;

            if (otherMargin == null)
            {
                return false;
            }

            if (((int)this.ProductType == (int)otherMargin.ProductType) && (this.Exchange == otherMargin.Exchange))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The hash uses the same two fields as Equals, so equal instances share a hash. XOR lets
        /// distinct pairs collide: underlying values 1 and 3 give 2, as do 3 and 1, and Equals then
        /// tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return ((int)this.ProductType ^ (int)this.Exchange);
        }

        #endregion Equals, GetHashCode implementation

        #region "attributes"
        /// <summary>
        /// The fields start at their defaults: null strings, zero amounts, null nullable amounts
        /// and the zero value of each enum.
        /// </summary>
        private ProductType _productType;
        private string _productTypeDescription;
        private string _customerId;
        private decimal _buyMarginPercentage;
        private decimal _buyMarginReq;
        private decimal _marginPercentage;
        private decimal _riskMarginReq;
        private string _buyMarginReqTitle;
        private string _buyMarginPercentageTitle;
        private string _marginPercentageTitle;
        private string _riskMarginReqTitle;
        private Exchange _exchange;
        private decimal? _tradingLimit;
        private string _tradingLimitTitle;
        private decimal? _displayBuyMarginReq;
        private decimal _riskMarginReqSM;
        #endregion "attributes"
    }
}
