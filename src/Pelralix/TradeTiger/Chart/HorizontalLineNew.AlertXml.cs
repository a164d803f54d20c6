namespace Pelralix.TradeTiger.Chart
{
    public partial class HorizontalLineNew
    {
        /// <summary>
        /// The group name of the line that a chart alert's details string carries after the
        /// type code (TradeTigerClient.SaveAlertToXML); null until set.
        /// </summary>
        [field: System.NonSerialized]
        public string sGroupNameNew { get; set; }
    }
}
