namespace Pelralix.TradeTiger.Global
{
    public partial class GraphKey
    {
        /// <summary>
        /// The name of the chart setting a key is kept under in the chart's local data (the additional
        /// tick-and-bar series is kept under MiscConstants.ATB_SETTING_KEY).
        /// </summary>
        public string GraphSettingKey { get; set; }
    }
}
