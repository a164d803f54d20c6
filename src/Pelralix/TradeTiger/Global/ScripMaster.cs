using System;
using System.Management;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Abstract class to indicate the base class of all the scripMaster class which represnts single scrip infomation
    /// </summary>
    [Serializable]
    public abstract partial class ScripMaster
    {
        private string companyName;
        private string sector;
        private string indexGroup;
        /// <summary>
        /// Exchange is not serialized, so it comes back as null after deserializing and must be set
        /// again.
        /// </summary>
        [NonSerialized]
        private string exchange;

        protected ScripMaster()
        {
        }

        /// <summary>
        /// Property to hold token no of scrip.
        /// </summary>
        public string ScripCode
        {
            get;
            set;
        }
        /// <summary>
        /// Property to hold name of scrip
        /// </summary>
        public string ScripName
        {
            get;
            set;
        }
        /// <summary>
        /// The short and display names of a scrip are its name.
        /// </summary>
        public string ShortName { get { return ScripName; } }
        public string DisplayName { get { return ScripName; } }
        /// <summary>
        /// Property to hold segment information of scrip
        /// </summary>
        public string Segment
        {
            get;
            set;
        }
        /// <summary>
        /// Property to hold master index information of scrip
        /// </summary>
        public string MasterIndex
        {
            get;
            set;
        }
        /// <summary>
        /// Property to hold company name of scrip
        /// </summary>
        public string CompanyName
        {
            get
            {
                return this.companyName;
            }
            set
            {
                this.companyName = value;
            }
        }
        /// <summary>
        /// Property to hold index group to which scrip belongs
        /// </summary>
        public string IndexName
        {
            get;
            set;
        }
        /// <summary>
        /// Property to hold sector to which scrip belongs
        /// </summary>
        public string Sector
        {
            get
            {
                return this.sector;
            }
            set
            {
                this.sector = value;
            }
        }
        /// <summary>
        /// Property to hold indexgroup informatio of scrip
        /// </summary>
        public string IndexGroup
        {
            get
            {
                return this.indexGroup;
            }
            set
            {
                this.indexGroup = value;
            }
        }
        /// <summary>
        /// Property to hold name of exchange to which scrip belongs
        /// </summary>
        public string Exchange
        {
            get
            {
                return this.exchange;
            }
            set
            {
                this.exchange = value;
            }
        }

        /// <summary>
        /// The exchange under the name the masters' parsers set it by.
        /// </summary>
        public string ExchangeName { get { return Exchange; } set { Exchange = value; } }

        /// <summary>
        /// Method to update scrip name of scripmaster object
        /// </summary>
        /// <param name="scripName">scrip name to be wriiten for the scrip code</param>
        public void UpdateScripName(string scripName)
        {
            this.ScripName = scripName;
        }
    }
}
