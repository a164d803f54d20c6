/*
 * Holds the descriptive fields of one tradable scrip as plain mutable properties and renders them
 * as one line of text. Each property is a bare get/set over its backing field, with no validation
 * or change notification, so any value, including null, is stored as given.
 */
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger
{
    public class ScripDetail
    {
        string _exchange;
        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }
        string _scripName;
        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }
        string _scripCode;
        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        /// <summary>
        /// Expiry, OptionType and MoneyType are enums from the SmartSearch namespace, while
        /// ExpiryDate and StrikePrice stay as strings and are never parsed.
        /// </summary>
        Pelralix.TradeTiger.SmartSearch.SS_ExpiryType _expiry;
        public Pelralix.TradeTiger.SmartSearch.SS_ExpiryType Expiry
        {
            get { return _expiry; }
            set { _expiry = value; }
        }
        string _expiryDate;
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }
        string _strikePrice;
        public string StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }
        Pelralix.TradeTiger.SmartSearch.SS_OptionType _optionType;
        public Pelralix.TradeTiger.SmartSearch.SS_OptionType OptionType
        {
            get { return _optionType; }
            set { _optionType = value; }
        }
        Pelralix.TradeTiger.SmartSearch.SS_MoneyType _moneyType;
        public Pelralix.TradeTiger.SmartSearch.SS_MoneyType MoneyType
        {
            get { return _moneyType; }
            set { _moneyType = value; }
        }
        /// <summary>
        /// Produces comma-separated Name=value pairs in fixed property order, with no comma after
        /// the last pair. A null string appends as empty text and each enum appends through its own
        /// ToString. For example, all-null strings give "Exchange=,ScripName=,ScripCode=," and so
        /// on up to the final MoneyType pair.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Exchange" + "=" + this.Exchange + ",");
            sb.Append("ScripName" + "=" + this.ScripName + ",");
            sb.Append("ScripCode" + "=" + this.ScripCode + ",");
            sb.Append("Expiry" + "=" + this.Expiry + ",");
            sb.Append("ExpiryDate" + "=" + this.ExpiryDate + ",");
            sb.Append("StrikePrice" + "=" + this.StrikePrice + ",");
            sb.Append("OptionType" + "=" + this.OptionType + ",");
            sb.Append("MoneyType" + "=" + this.MoneyType);
            return sb.ToString();
        }
    }
}
