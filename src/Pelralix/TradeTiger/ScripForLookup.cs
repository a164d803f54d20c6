/*
 * Holds an exchange, a scrip and a scrip code as string properties over private fields, all null
 * after the empty constructor.
 */
using System.ComponentModel;
namespace Pelralix.TradeTiger
{
    public class ScripForLookup
    {
        public ScripForLookup() { }
        private string _exchange;
        private string _scrip;
        private string _scripcode;
        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }
        public string Scrip
        {
            get { return _scrip; }
            set { _scrip = value; }
        }
        /// <summary>
        /// Hides ScripCode from property grids and other tools that honor Browsable, while code can
        /// still read and set it.
        /// </summary>
        [Browsable(false)]
        public string ScripCode
        {
            get { return _scripcode; }
            set { _scripcode = value; }
        }
    }
}
