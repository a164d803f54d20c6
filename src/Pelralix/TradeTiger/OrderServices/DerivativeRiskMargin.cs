/*
 * Holds margin figures for a customer, product type and exchange as a bindable object. Most
 * setters store the value and raise PropertyChanged on every write, even when the value is
 * unchanged; setting ProductType also refreshes its description and raises a second event. LotQty
 * is clamped so it is never negative. Titles and SpanValue raise nothing. Equality and hashing use
 * only ProductType and Exchange, and Clone gives a shallow copy.
 */
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.OrderServices
{
    public class DerivativeRiskMargin : IMargin, IDerivativeMarginCalc, INotifyPropertyChanged, ICloneable
    {
        #region "Properties"

        /// <summary>
        /// The description is assigned before its event is raised, so a listener handling the
        /// second notification reads the new text. During the first event the description is still
        /// the previous product's text.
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
        /// Only the ProductType setter writes this, and this private setter raises nothing itself.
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

        public Exchange Exchange
        {
            get { return _exchange; }

            set
            {
                _exchange = value;

                OnPropertyChanged(MessageConstants.PropExchange);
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
        /// This raises PropertyChanged even when the same value is assigned again, like the other
        /// notifying setters here.
        /// </summary>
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

        public decimal? BigTradePlus
        {
            get
            {
                return _bigTradePlus;
            }
            set
            {
                _bigTradePlus = value;

                OnPropertyChanged(MessageConstants.PropBigTradePlus);
            }
        }

        /// <summary>
        /// Null is kept as null, a negative value is stored as 0, and anything else is stored as
        /// given: -5 becomes 0 and 10 stays 10. The event is raised in every case, even when the
        /// stored value does not change.
        /// </summary>
        public int? LotQty
        {
            get
            {
                return _lotQty;
            }
            set
            {
                if (value == null)
                {
                    _lotQty = null;
                }
                else if (value < 0)
                {
                    _lotQty = 0;
                }
                else
                {
                    _lotQty = value;
                }

                OnPropertyChanged(MessageConstants.PropLotQty);
            }
        }

        #endregion "Properties"

        #region "Event OnPropertyChanged"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The constructor attaches an empty handler that cannot be removed, so on constructed
        /// instances the event is never null here.
        /// </summary>
        void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public DerivativeRiskMargin()
        {
            PropertyChanged += (sender, eventArgs) => { };
        }
        #endregion

        #region IDerivativeMarginCalc implementation

        /// <summary>
        /// The title properties hold labels only and raise no PropertyChanged.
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

        public string LotQtyTitle
        {
            get
            {
                return _lotQtyTitle;
            }
            set
            {
                _lotQtyTitle = value;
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

        #endregion IDerivativeMarginCalc implementation

        #region ICloneable implementation

        /// <summary>
        /// MemberwiseClone also copies the delegate behind PropertyChanged, so handlers attached to
        /// the original run when the copy changes. The other fields are values or strings, so the
        /// copy's amounts are independent of the original's.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion ICloneable implementation

        #region Equals, GetHashCode implementation

        /// <summary>
        /// Any IMargin with the same ProductType and Exchange is equal, whatever its class or
        /// amounts. A CashRiskMargin for the same pair compares equal, and so do two instances that
        /// differ only in LotQty.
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
        /// The hash uses the same fields as Equals, so equal instances share a hash. Underlying
        /// values 2 and 5 give 2 ^ 5 = 7. Changing either field while the instance is a key in a
        /// hash-based collection will lose it.
        /// </summary>
        public override int GetHashCode()
        {
            return ((int)this.ProductType ^ (int)this.Exchange);
        }

        #endregion Equals, GetHashCode implementation

        /// <summary>
        /// Unlike the other amounts, this setter raises no PropertyChanged, so a bound view is not
        /// told when it changes.
        /// </summary>
        public decimal SpanValue
        {
            get
            {
                return _spanValue;
            }
            set
            {
                _spanValue = value;
            }
        }

        #region "attributes"
        /// <summary>
        /// The fields start at their defaults: null strings and nullable numbers, zero amounts and
        /// the zero value of each enum.
        /// </summary>
        private ProductType _productType;
        private string _productTypeDescription;
        private Exchange _exchange;
        private string _customerId;
        private decimal _buyMarginReq;
        private decimal? _tradingLimit;
        private decimal? _bigTradePlus;
        private int? _lotQty;
        private string _buyMarginReqTitle;
        private string _tradingLimitTitle;
        private string _lotQtyTitle;
        private decimal? _displayBuyMarginReq;
        private decimal _spanValue;
        #endregion "attributes"
    }
}
