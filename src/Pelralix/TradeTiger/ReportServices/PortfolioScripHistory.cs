/*
 * Bindable row for one past trade of a portfolio scrip: date, exchange, buy/sell text, quantity,
 * price and total. As in the expiry row, each setter raises PropertyChanged only when the new
 * value differs from the stored one, so repeated assignments of the same data cause no UI refresh.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.ReportServices
{
    public class PortfolioScripHistory : INotifyPropertyChanged
    {
        #region "Constructor"
        public PortfolioScripHistory()
        {

        }
        #endregion

        #region "Member Variables"
        private DateTime _date;
        private string _exchange;
        private string _buySell;
        private int _qty;
        private decimal _price;
        private decimal _total;

        #endregion

        #region "Properties"
        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    Notify("Date");
                }
            }
        }

        public string Exchange
        {
            get { return _exchange; }
            set
            {
                if (_exchange != value)
                {
                    _exchange = value;
                    Notify("Exchange");
                }
            }
        }

        public string BuySell
        {
            get { return _buySell; }
            set
            {
                if (_buySell != value)
                {
                    _buySell = value;
                    Notify("BuySell");
                }
            }
        }

        public int Qty
        {
            get { return _qty; }
            set
            {
                if (_qty != value)
                {
                    _qty = value;
                    Notify("Qty");
                }
            }
        }

        public decimal Price
        {
            get { return _price; }
            set
            {
                if (_price != value)
                {
                    _price = value;
                    Notify("Price");
                }
            }
        }

        /// <summary>
        /// Total is stored, not computed. Setting Qty to 10 and Price to 5 leaves Total unchanged
        /// until the caller sets it, and no Total notification follows those setters.
        /// </summary>
        public decimal Total
        {
            get { return _total; }
            set
            {
                if (_total != value)
                {
                    _total = value;
                    Notify("Total");
                }
            }
        }

        #endregion
        /// <summary>
        /// The empty initial handler keeps the event non-null; Notify's name strings must match the
        /// properties exactly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void Notify(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }



      
    }
}
