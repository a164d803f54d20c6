using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.NewsandEventsNew;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class MacroEvents : UserControl
    {
        /// <summary>
        /// Both lists are cleared before the controller is dropped, so any view still bound to them
        /// shows nothing rather than stale rows.
        /// </summary>
        public void DisposeMacroObject()
        {
            try
            {
                if (MacroEventsController.Reference != null)
                {
                    MacroEventsController.Reference.getMacrodata.Clear();
                    MacroEventsController.Reference.MacroEventBase.Clear();
                    MacroEventsController.Reference = null;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        /// <summary>
        /// Returns null when isNewsModule is false or on any error, including an event name that
        /// does not parse. The name is matched without regard to case, and a blank one means
        /// today's events.
        /// </summary>
        public IEnumerable<MacroEventsModel> GetDataForSmartSearch(bool isNewsModule, object[] parameter)
        {
            try
            {
                DateTime startdate, enddate;
                startdate = enddate = DateTime.Now;
                IEnumerable<MacroEventsModel> newsEvents = null;
                if (isNewsModule)
                {
                    string id = StringLibrary.Parse(parameter[0]);
                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        var check = (Events)Enum.Parse(typeof(Events), id, true);
                        GetDateRange(check, out startdate, out enddate);
                    }
                    else
                    {
                        GetDateRange(Events.TodaysEvents, out startdate, out enddate);
                    }
                    // The range is widened to whole days, from midnight on the start day to
                    // 23:59:59 on the end day, so events at any time on those days are included.
                    var fromDateLocal = new DateTime(startdate.Year, startdate.Month, startdate.Day, 0, 0, 0);
                    var toDateLocal = new DateTime(enddate.Year, enddate.Month, enddate.Day, 23, 59, 59);
                    // The query is lazy; Count() and the caller's enumeration each rerun it
                    // against the live list.
                    newsEvents = MacroEventsController.Reference.getMacrodata.Where(c => c.EVENT_DT >= fromDateLocal && c.EVENT_DT <= toDateLocal);
                    if (newsEvents != null)
                    {
                        if (newsEvents.Count() > 0)
                        {
                            newsEvents = newsEvents.OrderByDescending(k => k.EVENT_DT);
                        }
                    }
                }
                return newsEvents;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog("MacroEvents.GetDataForSmartSearch", ex.GetFullException());
                return null;
            }
        }

    }
}
