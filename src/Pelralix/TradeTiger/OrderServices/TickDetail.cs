using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Market data for one instrument: bid, offer, last traded price, tick and lot size, circuit
    /// limits and trading allowances. Every setter except LTDate notifies, even when the value is
    /// unchanged.
    /// </summary>
    public class TickDetail : INotifyPropertyChanged
    {
        private decimal _bidPrice;
        private decimal _offerPrice;
        private decimal _ltP;
        private decimal _priceTick;
        private decimal _lotSize;
        private decimal _multipler;
        private decimal _maxBigTradePerc;
        private decimal _marketPadingPerc;
        private string _maxMTIAllow;
        private string _maxTradeAllow;
        private decimal _lowerCircuit;
        private decimal _upperCircuit;
        private string _isPhysicalMandate;
        private DateTime _lTDate;
        public decimal BidPrice { get { return _bidPrice; } set { _bidPrice = value; NotifyPropertyChanged("BidPrice"); } }
        public decimal OfferPrice { get { return _offerPrice; } set { _offerPrice = value; NotifyPropertyChanged("OfferPrice"); } }
        public decimal LTP { get { return _ltP; } set { _ltP = value; NotifyPropertyChanged("LTP"); } }
        public decimal PriceTick { get { return _priceTick; } set { _priceTick = value; NotifyPropertyChanged("PriceTick"); } }
        public decimal LotSize { get { return _lotSize; } set { _lotSize = value; NotifyPropertyChanged("LotSize"); } }
        public decimal Multipler { get { return _multipler; } set { _multipler = value; NotifyPropertyChanged("Multipler"); } }
        public decimal MaxBigTradePerc { get { return _maxBigTradePerc; } set { _maxBigTradePerc = value; NotifyPropertyChanged("MaxBigTradePerc"); } }
        public decimal MarketPadingPerc { get { return _marketPadingPerc; } set { _marketPadingPerc = value; NotifyPropertyChanged("MarketPadingPerc"); } }
        public string MaxMTIAllow { get { return _maxMTIAllow; } set { _maxMTIAllow = value; NotifyPropertyChanged("MaxMTIAllow"); } }
        public string MaxTradeAllow { get { return _maxTradeAllow; } set { _maxTradeAllow = value; NotifyPropertyChanged("MaxTradeAllow"); } }
        public decimal LowerCircuit { get { return _lowerCircuit; } set { _lowerCircuit = value; NotifyPropertyChanged("LowerCircuit"); } }
        public decimal UpperCircuit { get { return _upperCircuit; } set { _upperCircuit = value; NotifyPropertyChanged("UpperCircuit"); } }
        public string IsPhysicalMandate { get { return _isPhysicalMandate; } set { _isPhysicalMandate = value; NotifyPropertyChanged("IsPhysicalMandate"); } }
        /// <summary>
        /// LTDate is the only property here that raises no change event, so bound screens do not
        /// see it update on its own.
        /// </summary>
        public DateTime LTDate { get { return _lTDate; } set { _lTDate = value; } }
        /// <summary>The scrip's unique id (the order confirmation's underlying-mismatch check reads it).</summary>
        public string UniqueID { get; set; }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Starts with an empty delegate so the event is never null unless every handler is
        /// removed; the null check below guards that case.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
