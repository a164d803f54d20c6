/*
 * Groups an exchange, a selected field, a CMP value and a scrip name and code into one mutable
 * record whose setters store values unchecked.
 */
namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Subscription details class to create subscription detail item
    /// </summary>
    public class SubDetails
    {
        private string _exch;
        private object _selectedField;
        private float _cmp;
        private string _scripName;
        private string _scripCode;

        #region constructor
        /// <summary>
        /// Leaves the strings and SelectedField null and CMP at 0 until they are assigned.
        /// </summary>
        public SubDetails()
        { }
        #endregion 

        #region properties
        public string Exchange
        {
            get { return _exch; }
            set { _exch = value; }
        }

        /// <summary>
        /// Typed as object, so any value fits, but value types are boxed and readers must cast them
        /// back.
        /// </summary>
        public object SelectedField
        {
            get { return _selectedField; }
            set { _selectedField = value; }
        }

        public float CMP
        {
            get { return _cmp; }
            set { _cmp = value; }
        }

        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }

        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
        #endregion properties
    }
}
