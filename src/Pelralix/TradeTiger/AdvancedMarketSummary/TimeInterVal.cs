/*
 * An interval option with a caption and a value and no change notification. ToString returns
 * Caption, so lists and text built from it show the caption, never Value.
 */
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class TimeInterVal
    {
        #region Variable

        private string _caption;
        private string _value;

        #endregion
        #region Constructor and Properties
        public TimeInterVal()
        {

        }
        public string Caption
        {
            get { return _caption; }
            set { _caption = value;}
                
        }
        /// <summary>
        /// Value is carried alongside Caption, but ToString never shows it.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value;}
                
        }

        /// <summary>
        /// The interval as the summary shows and sends it: its caption.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }
        #endregion
    }
}
