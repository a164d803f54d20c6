/*
 * Bindable row describing one expiry entry of a portfolio scrip, with date, instrument, buy/sell
 * flag, quantity and rate. Each setter stores the value and raises PropertyChanged with the
 * property's name, but only when the value actually differs.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.ReportServices
{
    public class PortfolioScripExpiry : INotifyPropertyChanged
    {
        #region "Constructor"
        public PortfolioScripExpiry()
        {

        }
        #endregion

        #region "Member Variables"
        private DateTime _date;
        private string _instrument;
        private char _buySell;
        private int _Qty;
        private decimal _rate;

        #endregion

        #region "Properties"
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // The equality test suppresses redundant notifications. For decimal Rate, 1.0 and
                // 1.00 compare equal, so a change of scale alone raises nothing.
                if (_date != value)
                {
                    _date = value;
                    Notify("Date");
                }
            }
        }

        public string Instrument
        {
            get { return _instrument; }
            set
            {
                if (_instrument != value)
                {
                    _instrument = value;
                    Notify("Instrument");
                }
            }
        }

        public char BuySell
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
            get { return _Qty; }
            set
            {
                if (_Qty != value)
                {
                    _Qty = value;
                    Notify("Qty");
                }
            }
        }

        public decimal Rate
        {
            get { return _rate; }
            set
            {
                if (_rate != value)
                {
                    _rate = value;
                    Notify("Rate");
                }
            }
        }

        #endregion
        /// <summary>
        /// Starting with an empty handler means the event is never null. The string passed to
        /// Notify must match the property name exactly, or bindings miss the update.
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
