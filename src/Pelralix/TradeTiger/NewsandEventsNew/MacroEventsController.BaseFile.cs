using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class MacroEventsController
    {
        /// <summary>
        /// Returns false and logs instead of throwing when the folder or the file cannot be
        /// written.
        /// </summary>
        internal bool SaveBaseFile(ObservableCollection<MacroEventsModel> macroEventBase, string flag)
        {
            try
            {
                if (!Directory.Exists(macrosBackUpPath))
                    Directory.CreateDirectory(macrosBackUpPath);
                // FileMode.Create truncates an existing backup, so a serializer failure can leave
                // a partial or empty file.
                var writer = new FileStream(macrosBackUpPath + @"\Macros.dat", FileMode.Create);
                try
                {
                    var serializer = new BinaryFormatter();
                    var macroData = new NewsNEventsModel<MacroEventsModel>();
                    macroData.Base = macroEventBase;
                    macroData.Flag = flag;
                    serializer.Serialize(writer, macroData);
                }
                finally
                {
                    if (writer != null)
                        writer.Close();
                }
                return true;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteExceptionLog(this, "Exception in Saving the Message in Macros Event Base File" + exception.Message + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// DynamicMacroUpdates
        /// </summary>
        /// <param name="selectedRow"></param>
        public void DynamicMacroUpdates(DateTime dtStart, DateTime dtEnd, MacroEventsModel selectedRow, int sortOrder = 0, string headerColumn = null)
        {
            var result = MacroEventsSorting(dtStart, dtEnd, sortOrder, headerColumn);

            // BeginInvoke queues the reselect on the grid's dispatcher, so it runs after the
            // rebuilt view reaches the grid.
            MacroWindow.MacroEventsWindowInstance.dgrdMacroEvents.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (MacroWindow.MacroEventsWindowInstance.dgrdMacroEvents.VisibleRowCount > 0)
                {
                    for (var i = 0; i < MacroWindow.MacroEventsWindowInstance.dgrdMacroEvents.VisibleRowCount; i++)
                    {
                        var Index = MacroWindow.MacroEventsWindowInstance.dgrdMacroEvents.GetRow(i) as MacroEventsModel;
                        if (Index != null)
                        {
                            // Compares with object.Equals, so the match depends on how
                            // MacroEventsModel defines equality; with none defined, only the same
                            // instance matches.
                            if (object.Equals(Index, selectedRow))
                            {
                                // Focuses the first matching visible row and stops; with no match,
                                // focus is left as it was.
                                MacroWindow.MacroEventsWindowInstance.dgrdMacroEvents.View.FocusedRowHandle = i;
                                return;
                            }
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// AddCA
        /// </summary>
        /// <param name="mem"></param>
        public void AddCA(MacroEventsModel mem = null)
        {
            try
            {
                // Invoke waits for the window's dispatcher, so MacrosList is only changed on the
                // UI thread and the caller returns after the merge.
                MacroWindow.MacroEventsWindowInstance.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    // An event is a duplicate when date, time and MacroEncryptedData all match; a
                    // null mem throws inside the lambda.
                    IEnumerable<MacroEventsModel> MacroEvent = this.MacrosList.Where(x => x.EventDate == mem.EventDate && x.EventTime == mem.EventTime && x.MacroEncryptedData == mem.MacroEncryptedData);
                    if (MacroEvent != null)
                    {
                        if (MacroEvent.Count() > 0)
                        {
                            foreach (var macros in MacroEvent)
                            {
                                // Copies back the same three values used to match, so a duplicate
                                // changes nothing and no second copy is added.
                                macros.EventDate = mem.EventDate;
                                macros.EventTime = mem.EventTime;
                                macros.MacroEncryptedData = mem.MacroEncryptedData;
                            }
                        }
                        else
                        {
                            // Only MacrosList gets the new event; the grid shows it once the range
                            // is filtered again.
                            MacrosList.Add(mem);
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExceptionLog(this, ex.ToString());
            }
        }
    }
}
