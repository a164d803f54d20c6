using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// TradeHunter asset types; the numbers are the ids THAssetType rows carry.
    /// </summary>
    public enum eTHAssetType
    {
        Equity = 1,
        Future = 2,
        Options = 3
    }

    /// <summary>
    /// Long or short recommendation of a TradeHunter trade; the numbers follow CeveatType
    /// (ReverseCaveat, LONG, is 1; Caveat, SHORT, is 2).
    /// </summary>
    public enum THRecotype
    {
        Long = 1,
        Short = 2
    }

    /// <summary>
    /// Status of a level-watch record. The numbers follow CallStatuses (pending 1, open 2); a
    /// level only watched is 7, past the call statuses.
    /// </summary>
    public enum LWCALLSTATUSTYPE
    {
        PENDING = 1,
        LIVE = 2,
        WATCHLIST = 7
    }

    /// <summary>
    /// How a call-watch batch reached the list, as its listeners are told.
    /// </summary>
    public enum eUpdateCallWatch
    {
        Initial = 0
    }

    /// <summary>
    /// Zone names of TradeHunter; a name ending in the dynamic long label is a long zone.
    /// </summary>
    public static class eZoneType
    {
        public const string DynamicLonglabel = "DynamicLonglabel";
    }

    /// <summary>
    /// Keys of the texts TradeHunter reads from the application's resource dictionaries.
    /// </summary>
    public static class ResourceLiterals
    {
        public const string TH_Equity = "TH_Equity";
        public const string TH_Future = "TH_Future";
        public const string TH_Option = "TH_Option";
        public const string ResourceDictionary_Exceptions = "ResourceDictionary_Exceptions";
    }

    /// <summary>
    /// Keys of the messages TradeHunter's screens show.
    /// </summary>
    public static class StringConstants
    {
        public const string NoTHAlertOrCeveatActionsAvailableMessage = "NoTHAlertOrCeveatActionsAvailableMessage";
        public const string TradeHunterLevelWatchReport = "TradeHunterLevelWatchReport";
    }

    /// <summary>
    /// TradeHunter's reader of the application resources.
    /// </summary>
    public static class AppSettings
    {
        /// <summary>
        /// The resource of that key in the application's dictionaries, or null where none holds it
        /// or no WPF application can be loaded (as under Mono).
        /// </summary>
        public static object GetResourceValue(string key)
        {
            try
            {
                return FindResource(key);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }

        private static object FindResource(string key)
        {
            return Application.Current == null ? null : Application.Current.TryFindResource(key);
        }
    }

    /// <summary>
    /// The level watch list's own operations.
    /// </summary>
    public static class ZoneDataItemList
    {
        /// <summary>
        /// Drops the rows whose levels are no longer live.
        /// </summary>
        public static void RemoveClosedLevels(this ObservableCollection<ZoneDataItem> levels)
        {
            foreach (ZoneDataItem closed in levels.Where(level => !level.IsLive).ToList())
                levels.Remove(closed);
        }
    }

    /// <summary>
    /// The main window's own operations that TradeHunter's screens call.
    /// </summary>
    public static class TradeHunterWindowExtensions
    {
        /// <summary>
        /// Shows the wait cursor over the screen until its dispatcher has done the work queued
        /// now (the screen's loading).
        /// </summary>
        public static void SetUserControlInWaitCursor(this Window owner, UserControl control, object sender)
        {
            control.Cursor = Cursors.Wait;
            control.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new System.Action(() => control.Cursor = null));
        }
    }

    /// <summary>
    /// The level watch's views of the levels by trade type (the tab of the trade's name).
    /// </summary>
    public sealed class TradeHunterTools
    {
        public static readonly TradeHunterTools Instance = new TradeHunterTools();

        /// <summary>The trade type id of the tab's trade name.</summary>
        public int GetQueueViewFromZoneTab(string zoneTab)
        {
            return TradeHunterBusinessObjects.Reference.GetTradeIdbyName(zoneTab);
        }

        /// <summary>
        /// The level rows of the trade type the key starts with ("id" or "id/detail").
        /// </summary>
        public static List<ZoneDataItem> GetTradeHunterQueueViewBySegment(string segment)
        {
            string tradeType = segment.Split('/')[0];
            return TradeHunterBusinessObjects.Reference.GetZoneDetails().Where(level => level.tradeTypeID.ToString() == tradeType).ToList();
        }
    }
}
