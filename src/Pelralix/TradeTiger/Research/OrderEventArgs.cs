using System;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Carries the exchange and scrip of an order request; values are set only through the
    /// constructors.
    /// </summary>
    public class OrderEventArgs : EventArgs
    {
        #region Properties

        private string A;
        public string ScripCode
        {
            get { return A; }
            private set { A = value; }
        }

        private string B;
        public string ExchangeName
        {
            get { return B; }
            private set { B = value; }
        }

        private string C;
        public string ToHandle
        {
            get { return C; }
            private set { C = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// ToHandle stays null when this overload is used.
        /// </summary>
        public OrderEventArgs(string exchangeName, string scripCode)
        {
            this.ExchangeName = exchangeName;
            this.ScripCode = scripCode;
        }
        public OrderEventArgs(string exchangeName, string scripCode,String toHandle)
        {
            this.ExchangeName = exchangeName;
            this.ScripCode = scripCode;
            this.ToHandle = toHandle;
        }
        #endregion
    }
}
