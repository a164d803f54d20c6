using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
namespace Pelralix.TradeTiger.SmartSearch
{

    /// <summary>
    /// This class will use to Create the instance of the SS_Options class to use options data.
    /// </summary>
    public class SS_Options
    {
        /// <summary>
        /// To get or set the Scrip name
        /// </summary>
        private string scripName;

        /// <summary>
        /// To get or set the Scrip name.
        /// </summary>
        public string ScripName
        {
            // None of the SS_Options properties raise change notifications; the class only carries
            // search criteria and results.
            get { return scripName; }
            set { scripName = value; }
        }

        /// <summary>
        /// To get or set the Scrip code.
        /// </summary>
        private string scripCode;

        /// <summary>
        /// To get or set the Scrip code.
        /// </summary>
        public string ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        /// <summary>
        /// To get or set option type.
        /// </summary>
        private SS_OptionType optType;

        /// <summary>
        /// To get or set option type.
        /// </summary>
        public SS_OptionType OptType
        {
            // OptType, ExpiryType and MoneyType are the default enum members until set.
            get { return optType; }
            set { optType = value; }
        }

        /// <summary>
        /// To get or set expiry type.
        /// </summary>
        private SS_ExpiryType expiryType;

        /// <summary>
        /// To get or set expiry type.
        /// </summary>
        public SS_ExpiryType ExpiryType
        {
            get { return expiryType; }
            set { expiryType = value; }
        }

        /// <summary>
        /// To get or set ATM / ITM / OTM types.
        /// </summary>
        private SS_MoneyType moneyType;

        /// <summary>
        /// To get or set ATM / ITM / OTM types.
        /// </summary>
        public SS_MoneyType MoneyType
        {
            get { return moneyType; }
            set { moneyType = value; }
        }

        /// <summary>
        /// To get or set the IsClick flag
        /// </summary>
        private bool isMoreClick;

        /// <summary>
        /// To get or set the IsClick flag.
        /// </summary>
        public bool IsMoreClick
        {
            // IsMoreClick and IsMatch are false until set.
            get { return isMoreClick; }
            set { isMoreClick = value; }
        }

        /// <summary>
        /// To get or set the IsMatch flag.
        /// </summary>
        private bool isMatch;

        /// <summary>
        /// To get or set the IsMatch flag.
        /// </summary>
        public bool IsMatch
        {
            get { return isMatch; }
            set { isMatch = value; }
        }


        /// <summary>
        /// To get or set the ScripMaster class which contains the Future and Near Term Future.
        /// </summary>
        private IEnumerable<ScripMaster> nfTempData;

        /// <summary>
        /// To get or set the object to call the FNOScrip class in which one of the method will return the Present,
        /// Current and Next Month Future contracts with near term future.
        /// </summary>
        public IEnumerable<ScripMaster> NFTempData
        {
            // NFTempData stays null until assigned, so callers enumerating it must check for null
            // first.
            get { return nfTempData; }
            set { nfTempData = value; }
        }
    }
}
