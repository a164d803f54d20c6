using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// The XLT option lookup rows (strategies, statuses, outlooks, trends, remarks, exchanges) that
    /// the calls map their ids and names through.
    /// </summary>
    public static class XltOptions
    {
        public static ObservableCollection<XltOptionsCore> XltOptionCore { get; } = new ObservableCollection<XltOptionsCore>();
    }

    /// <summary>
    /// Maps ids to names and back within one list of the lookup rows.
    /// </summary>
    public static class XltOptionCoreHelper
    {
        static IEnumerable<XltOptionsCore> Of(IEnumerable<XltOptionsCore> cores, XltOptCoreType type, bool? isActive)
        {
            return cores.Where(v => v.TypeId == type && (!isActive.HasValue || v.IsActive == isActive.Value));
        }

        public static ObservableCollection<XltOptionsCore> StaticGetXltOptionCoreList(IEnumerable<XltOptionsCore> cores, XltOptCoreType type, bool? isActive = null)
        {
            return new ObservableCollection<XltOptionsCore>(Of(cores, type, isActive));
        }

        /// <summary>Name of the row with this id in the list of the given type; null when none.</summary>
        public static string StaticMapXltOptionCoreID(IEnumerable<XltOptionsCore> cores, int id, XltOptCoreType type, bool? isActive = null)
        {
            XltOptionsCore core = Of(cores, type, isActive).FirstOrDefault(v => v.Id == id);
            return core == null ? null : core.Name;
        }

        /// <summary>Id of the row with this name in the list of the given type; -1 when none.</summary>
        public static int StaticMapXltOptionCoreName(IEnumerable<XltOptionsCore> cores, string name, XltOptCoreType type, bool? isActive = null)
        {
            XltOptionsCore core = Of(cores, type, isActive).FirstOrDefault(v => v.Name == name);
            return core == null ? -1 : core.Id;
        }

        /// <summary>
        /// Asset of an exchange: the equity exchanges (NC, BC, NF, BF) give 1, the commodity ones
        /// (MX, NX) 2, the currency ones (RN, RM) 3; any other gives -1.
        /// </summary>
        public static int StaticMapXltOptionCoreID(IEnumerable<XltOptionsCore> cores, int exchangeId)
        {
            switch ((XltOptionExchange)exchangeId)
            {
                case XltOptionExchange.NC: case XltOptionExchange.BC: case XltOptionExchange.NF: case XltOptionExchange.BF: return 1;
                case XltOptionExchange.MX: case XltOptionExchange.NX: return 2;
                case XltOptionExchange.RN: case XltOptionExchange.RM: return 3;
            }
            return -1;
        }

        /// <summary>Name of the row with this id, whatever its list; null when none.</summary>
        public static string MapXltOptionCoreID(IEnumerable<XltOptionsCore> cores, int id)
        {
            XltOptionsCore core = cores.FirstOrDefault(v => v.Id == id);
            return core == null ? null : core.Name;
        }

        /// <summary>Id of the row with this name, whatever its list; -1 when none.</summary>
        public static int MapXltOptionCoreName(IEnumerable<XltOptionsCore> cores, string name)
        {
            XltOptionsCore core = cores.FirstOrDefault(v => v.Name == name);
            return core == null ? -1 : core.Id;
        }

        /// <summary>Colour of a price that rose.</summary>
        public static SolidColorBrush Positive(this Notifier item)
        {
            return Brushes.Green;
        }

        /// <summary>Colour of a price that fell.</summary>
        public static SolidColorBrush Negative(this Notifier item)
        {
            return Brushes.Red;
        }

        /// <summary>Colour of an unchanged price.</summary>
        public static SolidColorBrush Neutral(this Notifier item)
        {
            return Brushes.White;
        }
    }

    /// <summary>
    /// Text-to-number conversions of the XLT option records; text that does not parse gives 0.
    /// </summary>
    public static class ConversionHelper
    {
        public static decimal ToDecimal(string value)
        {
            decimal result;
            return decimal.TryParse(value, out result) ? result : 0m;
        }

        public static int ToNumber(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        public static long ToLong(string value)
        {
            long result;
            return long.TryParse(value, out result) ? result : 0L;
        }

        /// <summary>Seconds since 1 January 1970 (UTC), as local time.</summary>
        public static DateTime ToDateTimeFromEpoch(string value)
        {
            return Utility.ConvertLongTimestampToDateTime(ToLong(value));
        }
    }
}
