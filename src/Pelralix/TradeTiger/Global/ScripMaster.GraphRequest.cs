namespace Pelralix.TradeTiger.Global
{
    public partial class ScripMaster
    {
        /// <summary>
        /// The description of a scrip that a continuous chart data request carries word by word
        /// (TradeTigerClient.BuildAndSendGraphRequest): its name.
        /// </summary>
        public string ScripDescription
        {
            get { return ScripName; }
        }
    }
}
