using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the header message of the unsettled position report carries;
    /// UnsettledPos adds them as they come and sizes each row by them. Written from its callers.
    /// </summary>
    public static class DataStorage
    {
        private static readonly List<string> unsettledPosHeader = new List<string>();

        public static List<string> GetUnsettledPosHeader()
        {
            return unsettledPosHeader;
        }
    }
}
