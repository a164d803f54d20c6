using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// The relative strength screen's access to the received data (RSIAnalyzer.RSDictionary, keyed by
    /// index or scrip code) and the state of the view being loaded.
    /// </summary>
    public static class RSHelper
    {
        /// <summary>True when the last load found no data.</summary>
        public static bool NoDataFound { get; private set; }

        /// <summary>Which comparison the loaded view shows.</summary>
        public static int Scenario { get; private set; }

        /// <summary>How the loaded view is displayed (2 one time frame, 3 all periods).</summary>
        public static int DisplayMode { get; private set; }

        /// <summary>Last status code of a load.</summary>
        public static int Status { get; private set; }

        /// <summary>Display name of the selected index: its name in the index master, else its code.</summary>
        public static string IndexDisplayName { get { return DisplayName(CStore.SelectedIndex); } }

        /// <summary>Display name of the selected symbol: its name in the index master, else its code.</summary>
        public static string SymbolDisplayName { get { return DisplayName(CStore.SelectedSymbol); } }

        public static void SetNoDataFound(bool noData) { NoDataFound = noData; }

        public static void SetScenario(int scenario) { Scenario = scenario; }

        public static void SetDisplayMode(int mode) { DisplayMode = mode; }

        public static void SetStatus(int status) { Status = status; }

        /// <summary>True when rows were received for the code.</summary>
        public static bool HasData(string code)
        {
            List<RSIDataSelective> rows;
            return code != null && RSIAnalyzer.RSDictionary.TryGetValue(code, out rows) && rows != null && rows.Count > 0;
        }

        /// <summary>The rows received for the code (empty when none).</summary>
        public static List<RSIDataSelective> GetData(string code)
        {
            return HasData(code) ? RSIAnalyzer.RSDictionary[code] : new List<RSIDataSelective>();
        }

        /// <summary>True when rows of the period were received for the code.</summary>
        public static bool HasPeriodData(string code, string period)
        {
            return GetPeriodData(code, period).Count > 0;
        }

        /// <summary>The rows of the period received for the code.</summary>
        public static List<RSIDataSelective> GetPeriodData(string code, string period)
        {
            return GetData(code).Where(row => row.PeriodName == period).ToList();
        }

        /// <summary>A new list holding the same rows.</summary>
        public static List<RSIDataSelective> CloneList(List<RSIDataSelective> rows)
        {
            return rows == null ? new List<RSIDataSelective>() : new List<RSIDataSelective>(rows);
        }

        /// <summary>Adds the rows of the second list to the first.</summary>
        public static void MergeData(List<RSIDataSelective> target, List<RSIDataSelective> rows)
        {
            if (target != null && rows != null)
            {
                target.AddRange(rows);
            }
        }

        /// <summary>Shows the rows of both codes together on the screen.</summary>
        public static void LoadComparison(UCRelativeStrength owner, string first, string second)
        {
            List<RSIDataSelective> rows = CloneList(GetData(first));
            MergeData(rows, GetData(second));
            owner.ShowRSData(rows);
        }

        /// <summary>Clears the chart before an all-period load.</summary>
        public static void ResetAllPeriodView(UCRelativeStrength owner)
        {
            owner.ShowRSData(null);
        }

        private static string DisplayName(string code)
        {
            string name = code == null ? null : MarketData.NCIndexMaster.Values.Where(index => index.IndexCode == code).Select(index => index.IndexName).FirstOrDefault();
            return string.IsNullOrEmpty(name) ? code : name;
        }
    }
}
