namespace Pelralix.TradeTiger.Global
{
    public partial class ReportData
    {
        /// <summary>
        /// Whether the user's limits come from a second broker, whose figure is the limit row's
        /// second value (the BSE limit that 036 RequestUtility.GetClientPosDetails reads). No file
        /// tells how a second broker is known, so none is: the BSE limit stays "--".
        /// </summary>
        public static bool IsBroker2()
        {
            return false;
        }
    }
}
