/*
 * Carries admin report details (scrip, exchange, report, order status, customer name) as an
 * EventArgs payload. Each string property here just reads and writes its own private field, with
 * no checks or conversion, so a handler reads exactly what the sender set.
 */
using System;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminEventArgs : EventArgs
    {

        #region Declarations

        private string _scripName;
        private string _scripCode;
        private string _exchange;
        private string _exchangeShortName;
        private string _report;
        private string _OrderStatus;
        private string _customeName;
        private string _limitStatmentExchange;

        #endregion

        #region Construction

        /// <summary>
        /// Sets nothing, so every property stays null until the sender assigns it; handlers should
        /// expect null for any value left unset.
        /// </summary>
        public AdminEventArgs()
        {
        }

        #endregion

        #region Properties

        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }

        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        public string ExchangeShortName
        {
            get { return _exchangeShortName; }
            set { _exchangeShortName = value; }
        }

        public string Report
        {
            get { return _report; }
            set { _report = value; }
        }

        public string OrderStatus
        {
            get { return _OrderStatus; }
            set { _OrderStatus = value; }
        }

        /// <summary>
        /// Backed by _customeName, so code inside the class must use that field name to reach this
        /// value.
        /// </summary>
        public string CustomerName
        {
            get { return _customeName; }
            set { _customeName = value; }
        }

        /// <summary>
        /// Kept separate from Exchange; setting one never changes the other.
        /// </summary>
        public string LimitStatmentExchange
        {
            get { return _limitStatmentExchange; }
            set { _limitStatmentExchange = value; }
        }

        #endregion
    }
}
