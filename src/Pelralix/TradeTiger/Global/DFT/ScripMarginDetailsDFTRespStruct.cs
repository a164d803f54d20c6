/*
 * Describes per-scrip trading permissions for one group: GroupID, the exchange and symbol, and
 * three single-character flags for trading, margin trading and Mplus trading. The class only
 * stores these values; nothing here interprets the flag characters.
 */
#region Using
using System.Xml.Serialization;
#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class ScripMarginDetailsDFTRespStruct
    {
        #region Data Members
        private string _GroupID;
        private ExchangeCode _ExchangeCode;
        private string _ScripSymbol;
        /// <summary>
        /// The flags are chars, so an instance whose flags were never set holds '\0' rather than
        /// any yes or no character, and readers must decide how to treat that default.
        /// </summary>
        private char _TradingAllowed;
        private char _MarginTradingAllowed;
        private char _MplusTradingAllowed;
        #endregion
        #region Accessors & Mutators
        public string GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }
        public ExchangeCode ExchangeCode
        {
            get { return _ExchangeCode; }
            set { _ExchangeCode = value; }
        }
        public string ScripSymbol
        {
            get { return _ScripSymbol; }
            set { _ScripSymbol = value; }
        }
        public char TradingAllowed
        {
            get { return _TradingAllowed; }
            set { _TradingAllowed = value; }
        }
        public char MarginTradingAllowed
        {
            get { return _MarginTradingAllowed; }
            set { _MarginTradingAllowed = value; }
        }
        public char MplusTradingAllowed
        {
            get { return _MplusTradingAllowed; }
            set { _MplusTradingAllowed = value; }
        }
        #endregion
    }
}
