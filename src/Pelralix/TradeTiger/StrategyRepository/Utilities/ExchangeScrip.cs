/*
 * Holds an exchange ID and a scrip name in private fields exposed as read-write properties, with
 * no validation or other behavior.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository.Utilities
{
    class ExchangeScrip
    {
        #region Public Properties
        int _ExchangeID;
        string _ScripName;
        public int ExchangeID
        {
            get { return _ExchangeID; }
            set { _ExchangeID = value; }
        }

        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; }
        }

        #endregion
    }
}
