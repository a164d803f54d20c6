/*
 * Holds one options search: scrip name and code, three SSConstants enum choices and two flags, all
 * as unchecked get/set properties whose values are stored as given.
 */
namespace Pelralix.TradeTiger.Tools
{
    public class SS_Options
    {
        public SS_Options()
        {

        }

        private string scripName;
        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }

        private string scripCode;
        public string ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        /// <summary>
        /// Left unset, each enum property holds the enum's zero value, which need not be a named
        /// member.
        /// </summary>
        private SSConstants.SS_OptionType optType;
        public SSConstants.SS_OptionType OptType
        {
            get { return optType; }
            set { optType = value; }
        }


        private SSConstants.SS_ExpiryType expiryType;
        public SSConstants.SS_ExpiryType ExpiryType
        {
            get { return expiryType; }
            set { expiryType = value; }
        }

        private SSConstants.SS_MoneyType moneyType;
        public SSConstants.SS_MoneyType MoneyType
        {
            get { return moneyType; }
            set { moneyType = value; }
        }

        /// <summary>
        /// IsMoreClick and IsMatch default to false and are stored apart from the other fields,
        /// with no link between them.
        /// </summary>
        private bool isMoreClick;
        public bool IsMoreClick
        {
            get { return isMoreClick; }
            set { isMoreClick = value; }
        }

        private bool isMatch;
        public bool IsMatch
        {
            get { return isMatch; }
            set { isMatch = value; }
        }
    }
}
