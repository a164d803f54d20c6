/*
 * Holds macro events loaded from a binary backup and exposes a filtered, sorted view of them.
 * LoadData deserializes Macros.dat into getMacrodata and makes MacrosList that object's event
 * collection. SetMacroEvents copies the events that fall within a day range from MacrosList into
 * MacroEventBase in the requested order, and ManualSort reorders MacroEventBase in place.
 * MacroEventBase is refilled with Clear and Add rather than replaced, so anything holding that
 * collection sees the changes. Errors go to the exception log and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class MacroEventsController
    {
        #region Declaration
        private ObservableCollection<MacroEventsModel> macroeventbase;
        private ObservableCollection<MacroEventsModel> macrosList;
        /// <summary>
        /// Single shared instance, set by CreateMacroEventsController.
        /// </summary>
        public static MacroEventsController Reference = null;
        /// <summary>
        /// Read when an instance is constructed, so FoldersPath.Reference must already be set at
        /// that point; the backup file is Macros.dat inside this folder.
        /// </summary>
        private readonly string macrosBackUpPath = FoldersPath.Reference.NewsNEventsFolderPath;
        public NewsNEventsModel<MacroEventsModel> getMacrodata;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the MacroEventsController class
        /// </summary>
        public MacroEventsController()
        {
            // Both collections start empty, so until LoadData finds a backup, filtering yields no
            // events.
            MacrosList = new ObservableCollection<MacroEventsModel>();
            MacroEventBase = new ObservableCollection<MacroEventsModel>();
            getMacrodata = new NewsNEventsModel<MacroEventsModel>();
        }
        #endregion

        #region Properties

        public ObservableCollection<MacroEventsModel> MacroEventBase
        {
            get { return macroeventbase; }
            set { macroeventbase = value; }
        }

        public ObservableCollection<MacroEventsModel> MacrosList
        {
            get { return macrosList; }
            set { macrosList = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// CreateMacroEventsController
        /// </summary>
        public static void CreateMacroEventsController()
        {
            try {
                // Only the first call creates the instance; later calls keep it.
                if (Reference == null)
                    Reference = new MacroEventsController();
            } catch (Exception ex) {
                GeneralEvents.Reference.WriteExceptionLog("CreateMacroEventsController", ex.ToString());
            }
        }

        /// <summary>
        /// Method responsible for LoadData from the macros backup file
        /// </summary>
        public void LoadData()
        {
            try
            {
                var getMacros = macrosBackUpPath + @"\Macros.dat";
                // With no backup file, getMacrodata and MacrosList stay as they were.
                if (File.Exists(getMacros))
                {
                    var reader = new FileStream(macrosBackUpPath + @"\Macros.dat", FileMode.Open);
                    try
                    {
                        var serializer = new BinaryFormatter();
                        serializer.Binder = new MacrosBackupBinder();
                        // getMacrodata and MacrosList are replaced only when deserialization and
                        // the cast both succeed; a failure is logged and leaves both unchanged.
                        getMacrodata = (NewsNEventsModel<MacroEventsModel>)serializer.Deserialize(reader);
                        // MacrosList now shares the deserialized NEModel collection, so adding to
                        // MacrosList also changes getMacrodata.NEModel.
                        MacrosList = getMacrodata.NEModel;
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }
                }

            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteExceptionLog(this, exception.ToString());
            }
        }


        /// <summary>
        /// SetMacroEvents
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        public void SetMacroEvents(DateTime dtStart, DateTime dtEnd, int sortOrder = 0, string headerColumn = null)
        {
            // The effect is in MacroEventBase, which MacroEventsSorting refills; the returned
            // reference is that same collection.
            var result = MacroEventsSorting(dtStart, dtEnd, sortOrder, headerColumn);
        }


        public void ManualSort(int sortorder, string headerColumn)
        {
            // Reorders what the last SetMacroEvents placed in MacroEventBase, without filtering
            // MacrosList again.
            ObservableCollection<MacroEventsModel> result = SortMacroEvents(sortorder, headerColumn);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// SortMacroEvents
        /// </summary>
        /// <param name="sortorder"></param>
        /// <param name="headerColumn"></param>
        private ObservableCollection<MacroEventsModel> SortMacroEvents(int sortorder, string headerColumn)
        {
            IEnumerable<MacroEventsModel> GetMacroEvent = null;
            try
            {
                GetMacroEvent = this.MacroEventBase;
                // Any sortorder other than 1 or 2 keeps the current order, though the collection
                // is still cleared and refilled.
                switch (sortorder)
                {
                    case 1:
                        // The key is read by reflection from the property named headerColumn; a
                        // null name, or one with no such property, throws, and the values must be
                        // comparable with each other.
                        GetMacroEvent = GetMacroEvent.OrderBy(x => x.GetType().GetProperty(headerColumn).GetValue(x, null));
                        break;
                    case 2:
                        GetMacroEvent = GetMacroEvent.OrderByDescending(x => x.GetType().GetProperty(headerColumn).GetValue(x, null));
                        break;
                }
                // Copying to a list runs the sort before Clear, so the collection is not emptied
                // while it is still the source, and a failing sort leaves MacroEventBase as it
                // was.
                GetMacroEvent = GetMacroEvent.ToList();
                MacroEventBase.Clear();
                foreach (var macroEvent in GetMacroEvent)
                {
                    this.MacroEventBase.Add(macroEvent);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExceptionLog(this, ex.ToString());
            }
            return this.MacroEventBase;
        }

        private ObservableCollection<MacroEventsModel> MacroEventsSorting(DateTime dtStart, DateTime dtEnd, int indx, string headerColumn)
        {
            IEnumerable<MacroEventsModel> GetMacroEvents = null;
            // Cleared before the try, so any later failure leaves the view empty.
            MacroEventBase.Clear();
            try
            {
                // Widens the range to whole days: a start at 14:30 becomes 00:00:00 of that day
                // and an end at 09:00 becomes 23:59:59 of its day, so an event at 23:59:59.5 falls
                // outside.
                var startDate = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, 0, 0, 0);
                var sDate = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, 23, 59, 59);
                GetMacroEvents = this.MacrosList.Where(x => x.DateTime >= startDate && x.DateTime <= sDate);
                if (GetMacroEvents != null)
                {
                    // Count() runs the filter once; the foreach below runs it again together with
                    // the ordering.
                    if (GetMacroEvents.Count() > 0)
                    {
                        // 0, the default, gives newest first by DateTime; 1 and 2 sort by
                        // headerColumn; other values keep the order of MacrosList.
                        switch (indx)
                        {
                            case 0:
                                GetMacroEvents = GetMacroEvents.OrderByDescending(x => x.DateTime);
                                break;
                            case 1:
                                GetMacroEvents = GetMacroEvents.OrderBy(x => x.GetType().GetProperty(headerColumn).GetValue(x, null));
                                break;
                            case 2:
                                GetMacroEvents = GetMacroEvents.OrderByDescending(x => x.GetType().GetProperty(headerColumn).GetValue(x, null));
                                break;
                        }
                        MacroEventBase.Clear();
                        // OrderBy reads every key before yielding the first item, so a bad
                        // headerColumn throws before any Add and the view stays empty.
                        foreach (var macroEvent in GetMacroEvents)
                        {
                            this.MacroEventBase.Add(macroEvent);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExceptionLog(this, ex.ToString());
            }
            return this.MacroEventBase;
        }

        #endregion

        /// <summary>
        /// Binds only the types of the macros backup: the model, its event collection (with the
        /// collection's monitor and list) and the events; any other type stops the load.
        /// </summary>
        private sealed class MacrosBackupBinder : SerializationBinder
        {
            private static readonly Type[] AllowedTypes =
            {
                typeof(NewsNEventsModel<MacroEventsModel>), typeof(ObservableCollection<MacroEventsModel>),
                typeof(ObservableCollection<MacroEventsModel>).GetField("_monitor", BindingFlags.NonPublic | BindingFlags.Instance).FieldType,
                typeof(List<MacroEventsModel>), typeof(MacroEventsModel)
            };

            /// <summary>
            /// Resolves the name the stream gives and accepts it only if it, or for an array its
            /// element type, is in AllowedTypes, which lets the array behind the List through; a
            /// name that does not resolve is rejected as well.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (type == null || Array.IndexOf(AllowedTypes, type.IsArray ? type.GetElementType() : type) < 0)
                {
                    throw new SerializationException("Unexpected type in macros backup file: " + typeName);
                }
                return type;
            }
        }
    }
}
