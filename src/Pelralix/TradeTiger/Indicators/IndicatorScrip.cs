/*
 * Holds an exchange and scrip code that are fixed when the object is built, plus a scrip name that
 * can be set later; the code and name are hidden from property grids.
 */
using System.ComponentModel;
namespace Pelralix.TradeTiger.Indicators
{
    [System.Serializable()]
    public class IndicatorScrip
    {
        private string exchange;
        private string scripCode;
        private string scripName;


        /// <summary>
        /// ScripName is not set here and stays null until it is assigned.
        /// </summary>
        public IndicatorScrip(string exch, string scripCode)
        {
            exchange = exch;
            this.scripCode = scripCode;

        }

        /// <summary>
        /// Read-only, like ScripCode, so the pair cannot change after construction.
        /// </summary>
        public string Exchange
        {
            get { return exchange; }

        }

        [Browsable(false)]
        public string ScripCode
        {
            get { return scripCode; }

        }

        [Browsable(false)]
        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }


    }
}
