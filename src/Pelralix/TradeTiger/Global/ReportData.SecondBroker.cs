namespace Pelralix.TradeTiger.Global
{
    public partial class ReportData
    {
        /// <summary>
        /// Whether the user's limits come from a second broker, whose figure is the limit row's
        /// second value (the BSE limit that RequestUtility.GetClientPosDetails reads). No second broker
        /// is ever known, so this is false: the BSE limit stays "--".
        /// </summary>
        public static bool IsBroker2()
        {
            return false;
        }
    }
}
