/*
 * Pairs a module name with a scrip name and code as three settable strings that are stored
 * unchecked.
 */
namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Subscription class to creates subcription list
    /// </summary>
    public class Subscription
    {
        private string _moduleName;
        private string _scripName;
        private string _scripCode;

        #region constructor
        /// <summary>
        /// All three strings start null, and since Equals is not overridden, two instances holding
        /// the same values compare unequal.
        /// </summary>
        public Subscription()
        { }
        #endregion 

        #region properties
        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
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
