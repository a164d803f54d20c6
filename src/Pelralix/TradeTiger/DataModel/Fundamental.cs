/*
 * Holds one instrument's fundamental values as plain properties, each reading and writing its own
 * private field with no checks or conversion. Nothing here fills or validates the values, so until
 * they are set, strings stay null, floats zero and IsParsed false.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Per-instrument fundamental data filled from a text feed record split into fields; only the
    /// exchange and scrip code are set by ParseFeed.
    /// </summary>
    public partial class Fundamental
    {
        #region Variables

        private string _exchCode;
        /// <summary>
        /// Enum form of the exchange, kept apart from ExchCode, so setting one does not update the
        /// other.
        /// </summary>
        private Constants.ExCode _exchange;
        private string _exchangeName;
        private string _exchangeShort;
        private string _scripCode;
        private float _divident;
        private float _corpAction;
        private float _pi;
        private float _target;
        /// <summary>
        /// Starts false, and only the IsParsed setter changes it in this class.
        /// </summary>
        private bool _isParsed;

        #endregion

        /// <summary>
        /// Leaves every field at its default, so a new instance reads as unparsed.
        /// </summary>
        public Fundamental()
        {
        }

        public string ExchCode
        {
            get { return _exchCode; }
            set { _exchCode = value; }
        }

        public Constants.ExCode Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        public string ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }

        public string ExchangeShort
        {
            get { return _exchangeShort; }
            set { _exchangeShort = value; }
        }

        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        /// <summary>
        /// Stores whatever float the caller gives, with no rounding or range check.
        /// </summary>
        public float Divident
        {
            get { return _divident; }
            set { _divident = value; }
        }

        public float CorporateAction
        {
            get { return _corpAction; }
            set { _corpAction = value; }
        }

        public float PI
        {
            get { return _pi; }
            set { _pi = value; }
        }

        public float Target
        {
            get { return _target; }
            set { _target = value; }
        }

        public bool IsParsed
        {
            get { return _isParsed; }
            set { _isParsed = value; }
        }
    }
}
