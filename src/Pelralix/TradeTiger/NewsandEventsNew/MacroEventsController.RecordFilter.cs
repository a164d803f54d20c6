using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class MacroEventsController
    {
        /// <summary>An event of the macro events reply (MacroEvents.UpdateData) joins the events the page filters (MacrosList).</summary>
        public void AddRecord(MacroEventsModel record)
        {
            MacrosList.Add(record);
        }

        /// <summary>
        /// The page's list filtered again for the date range (MacroEvents.RefreshMacroEvents): the events of those days,
        /// in the order asked (SetMacroEvents); the focused row stays the page grid's.
        /// </summary>
        public void FilterRecords(DateTime startDate, DateTime endDate, MacroEventsModel focusedRow, int sortOrder, string headerColumn)
        {
            SetMacroEvents(startDate, endDate, sortOrder, headerColumn);
        }
    }
}
