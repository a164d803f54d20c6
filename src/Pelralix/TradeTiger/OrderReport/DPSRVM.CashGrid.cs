namespace Pelralix.TradeTiger.OrderReport
{
    public partial class DPSRVM
    {
        private bool loadingRequired;

        /// <summary>
        /// Whether the DPSR view shows its loading indicator: set by LoadComboLists while the DPSR report's request
        /// is still pending.
        /// </summary>
        public bool LoadingRequired
        {
            get { return loadingRequired; }
            set
            {
                loadingRequired = value;
                NotifyPropertyChanged("LoadingRequired");
            }
        }
    }
}
