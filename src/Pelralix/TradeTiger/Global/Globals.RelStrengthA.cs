using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Pelralix.TradeTiger.RelativeStrength;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The relative strength screen's shared state that UCRelativeStrength's Get Data button and chart read: the trade
    /// area, the last request, the cached relative strength rows and the colour of the other scrips.
    /// </summary>
    public static partial class Globals
    {
        private static int _rsTradesArea;

        private static int _rsPositionDateType;

        /// <summary>
        /// Set when the Get Data button asks the feed for both the index and the scrip rows.
        /// </summary>
        public static bool AskForCurrentDataMessageByType { get; set; }

        /// <summary>
        /// The index code of the last relative strength request (Go's live request, answered from the feed or the held
        /// rows); the page keeps the answer's rows under it.
        /// </summary>
        public static string RS_LAST_REQUEST_IDX { get; set; } = string.Empty;

        /// <summary>
        /// The date of the last relative strength request.
        /// </summary>
        public static string RS_LAST_REQUEST_DATE { get; set; } = string.Empty;

        /// <summary>
        /// The scrip the relative strength requests of trade area 0 are made for.
        /// </summary>
        public static string SelectedScripCode { get; set; } = string.Empty;

        /// <summary>
        /// The trade type chosen on the screen; SetTradesArea takes it over when the Get Data button is pressed.
        /// </summary>
        public static int SelectedTradeType { get; set; }

        /// <summary>
        /// The colour picker whose colour the chart gives to the scrips other than the selected one; none until the
        /// screen sets one. It is kept in an object field so that Globals, which the order services read, loads
        /// without the WPF assemblies.
        /// </summary>
        public static Pelralix.TradeTiger.Tools.ColorPicker OthersScripColorPicker
        {
            get { return (Pelralix.TradeTiger.Tools.ColorPicker)_othersScripColorPicker; }
            set { _othersScripColorPicker = value; }
        }

        private static object _othersScripColorPicker;

        /// <summary>
        /// The trade area (0 to 4) whose relative strength the screen shows.
        /// </summary>
        public static int GetTradesArea()
        {
            return _rsTradesArea;
        }

        /// <summary>
        /// Sets the trade area that GetTradesArea returns.
        /// </summary>
        public static void SetTradesArea(int tradesArea)
        {
            _rsTradesArea = tradesArea;
        }

        /// <summary>
        /// The trade type chosen on the screen.
        /// </summary>
        public static int GetSelectedTradeType()
        {
            return SelectedTradeType;
        }

        /// <summary>
        /// Keeps the kind of date (1 live, 2 historical, 3 US) the next relative strength request is made for.
        /// </summary>
        public static void CurrentPositionDate(int dateType)
        {
            _rsPositionDateType = dateType;
        }

        /// <summary>
        /// The relative strength rows held for an index or scrip code (the analyzer's dictionary), or null when none
        /// are held yet.
        /// </summary>
        public static List<RSIDataSelective> GetSPOutputFormat(string code)
        {
            List<RSIDataSelective> rows;
            if (code != null && RSIAnalyzer.RSDictionary.TryGetValue(code, out rows))
            {
                return rows;
            }
            return null;
        }

        /// <summary>
        /// The scrip code the load-all-scrip grid request is made for: the selected scrip.
        /// </summary>
        public static string GetLoadAllScripGridContainer()
        {
            return SelectedScripCode;
        }

        /// <summary>
        /// A relative strength request needs an index code and a time band.
        /// </summary>
        public static bool IsValidDate(string indexCode, string timeBand)
        {
            return !string.IsNullOrEmpty(indexCode) && !string.IsNullOrEmpty(timeBand);
        }

        /// <summary>
        /// Shows the relative strength of the screen's held rows again (historical bands).
        /// </summary>
        public static void ShowRelativeStrength(UCRelativeStrength screen, Constants.eRSUserAction action)
        {
            screen.Refresh();
        }

        /// <summary>
        /// Shows the relative strength of the screen's held rows again (US trade area).
        /// </summary>
        public static void ShowUSRelativeStrength(UCRelativeStrength screen, Constants.eRSUserAction action)
        {
            screen.Refresh();
        }

        /// <summary>
        /// Runs the action on the target's UI thread; nothing runs when there is no target.
        /// </summary>
        public static void RunOnUiThread<T>(T target, Action<T> action) where T : DispatcherObject
        {
            if (target == null)
            {
                return;
            }
            if (target.Dispatcher.CheckAccess())
            {
                action(target);
            }
            else
            {
                target.Dispatcher.Invoke(new Action(() => action(target)));
            }
        }
    }
}
