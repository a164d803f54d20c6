using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the header message of the unsettled position report carries;
    /// UnsettledPos adds them as they come and sizes each row by them.
    /// </summary>
    public static class DataStorage
    {
        private static readonly List<string> unsettledPosHeader = new List<string>();

        /// <summary>
        /// The F&amp;O turnover and ranking figures FOTurnOverDataStorage keeps; null until it fills them.
        /// </summary>
        public static FOData FORankings;

        public static List<string> GetUnsettledPosHeader()
        {
            return unsettledPosHeader;
        }
    }
}
