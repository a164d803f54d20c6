namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The row values UCTodaysCalls reads off a call.
    /// </summary>
    public partial class SimpleResearchCall
    {
        private string _TotalQtyTraded;

        /// <summary>
        /// The scrip's total traded quantity as shown text: UCTodaysCalls' tick worker sets it with CMP from
        /// each tick (formatted by RemoveSymbol), so it raises its name as CMP does.
        /// </summary>
        public string TotalQtyTraded
        {
            get { return _TotalQtyTraded; }
            set { _TotalQtyTraded = value;
                OnPropertyChanged("TotalQtyTraded");
            }
        }

        /// <summary>
        /// The call's exit date as text (UCTodaysCalls reads it with Convert.ToDateTime) and whether the call is
        /// closed: the closed-today lists take a call whose exit date is today and IsClosed is set. Nothing sets
        /// them, so those lists hold only the calls made today.
        /// </summary>
        public string ExitDateString { get; set; }
        public bool IsClosed { get; set; }
    }
}
