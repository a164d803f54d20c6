using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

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
}
