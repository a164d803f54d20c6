namespace Pelralix.TradeTiger.Chart
{
    public partial class Target1New
    {
        /// <summary>
        /// Which line of an entry/stop/target set this is: Constants.ET, Constants.TGT or
        /// Constants.STL; null while the line is none of them (the chart settings' position check,
        /// ChartSettingsNew.ValidateEntryStopTargetPosition, then skips it).
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// The key (GraphKey.ToString()) of the graph the line was set for; the position check
        /// uses only the lines of the graph it validates.
        /// </summary>
        public string SelectedExpiry { get; set; }
    }
}
