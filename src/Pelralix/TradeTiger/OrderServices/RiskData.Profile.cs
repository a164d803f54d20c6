namespace Pelralix.TradeTiger.OrderServices
{
    public partial class RiskData
    {
        private string _ProfileName;
        private bool _IsServiceStarted;

        /// <summary>
        /// The name of the ignite risk profile this plan is; MainWindow.IgniteAddRemoveRiskFlag lists the profiles of each plan
        /// type by it in the add/remove risk menus and matches menu items back to plans by it.
        /// </summary>
        public string ProfileName
        {
            get
            {
                return _ProfileName;
            }
            set
            {
                _ProfileName = value;
                this.OnPropertyChanged("ProfileName");
            }
        }

        /// <summary>
        /// Whether the profile's risk service is running: MainWindow.IgniteAddRemoveRiskFlag enables the profile's add-risk item
        /// while it is not and its remove-risk item while it is.
        /// </summary>
        public bool IsServiceStarted
        {
            get
            {
                return _IsServiceStarted;
            }
            set
            {
                _IsServiceStarted = value;
                this.OnPropertyChanged("IsServiceStarted");
            }
        }
    }
}
