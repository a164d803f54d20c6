namespace Pelralix.TradeTiger.StockBoard
{
    using System.Collections.ObjectModel;

    public partial class StockViewCoreData
    {
        /// <summary>
        /// The todays cue
        /// </summary>
        private ObservableCollection<TodaysCue> _todaysCue = new ObservableCollection<TodaysCue>();

        /// <summary>
        /// Occurs when [on todays cue update].
        /// </summary>
        public static event OnTodaysCueUpdateHandler OnTodaysCueUpdate;

        /// <summary>
        /// Gets the todays cue.
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<TodaysCue> GetTodaysCue()
        {
            return this._todaysCue;
        }
    }
}
