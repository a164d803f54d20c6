using System;
using A;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    /// <summary>
    /// Identifies a scrip on an exchange and flags whether it is newly added.
    /// </summary>
    public class ExchangeIndicesEventArgs : EventArgs
    {
        /// <summary>
        /// Handlers can still change each value after construction, because the properties have
        /// public setters.
        /// </summary>
        public ExchangeIndicesEventArgs(string exchName, string scripCode, bool isNew)
        {
            ZKD.A(this, scripCode);
            YKD.A(this, exchName);
            XKD.A(this, isNew);
        }

        public string ScripCode
        {
            get
            {
                return this.scripCodeValue;
            }
            set
            {
                this.scripCodeValue = value;
            }
        }

        public string Exchange
        {
            get
            {
                return this.exchangeValue;
            }
            set
            {
                this.exchangeValue = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return this.isNewValue;
            }
            set
            {
                this.isNewValue = value;
            }
        }

        private string scripCodeValue;
        private string exchangeValue;
        private bool isNewValue;
    }
}
