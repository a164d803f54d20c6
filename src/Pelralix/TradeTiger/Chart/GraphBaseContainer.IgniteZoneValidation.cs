/*
 * Validates Ignite zone data on the chart and builds request lists from zone rectangles drawn on
 * the parent container. Get and GetHit cast Parent to GraphContainer and store it in the shared
 * field anz, then fetch a call or hit list for the chart's symbol and exchange. ValidateTarget and
 * AddZoneSRCall later read anz, so they depend on it having been set. The overlap checks compare
 * every pair of items once, and any error is caught, sent through GeneralEvents.Reference with a
 * StringTable message plus the exception text, and reported as false or as an empty or partial
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ignite;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.Ignite.Model;
using StringTable = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger.Chart
{
    #region Class GraphBaseContainer
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region Local Variables and properties

        /// <summary>
        /// ZoneType codes written by AddZoneSRCall: "S" for DS zone tools and "R" for RS zone
        /// tools.
        /// </summary>
        const string typeDSZone = "S", typeRSZone = "R";

        #endregion  Local Variables and properties

        #region Zone Calls
        /// <summary>
        /// validate the calls
        /// </summary>
        /// <param name="zone"></param>
        private bool Get(out IgniteCall zone, int tid, int zid)
        {
            try
            {
                // Sets the shared anz field as a side effect; a parent that is not a
                // GraphContainer throws InvalidCastException, which the catch turns into a null
                // zone and false.
                anz = (GraphContainer)this.Parent;
                // The container's Tag must hold text that GraphKey.Parse accepts; the parsed key
                // supplies both the symbol and the exchange code for the service call.
                GraphKey graphKey = GraphKey.Parse(anz.Tag.ToString());
                zone = IgniteZoneService.GetCall(LinkManager.GetLinkSet(), ChartHelper.GetSymbol(anz, graphKey), tid, zid, IgniteHelper.GetExchangeCode(GraphKeyHelper.GetExchange(graphKey)));
                // Success means only that the service returned a non-null call for this trade id
                // and zone id.
                return zone!=null? true:false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(62430), ex.ToString()));
                zone = null;
                return false;
            }
        }

        /// <summary>
        /// validate the calls
        /// </summary>
        /// <param name="zone"></param>
        private bool GetHit(out IgniteHitList zone, int tid)
        {
            try
            {
                // Like Get, this refreshes the shared anz field before the lookup, so any later
                // reader of anz sees this container.
                anz = (GraphContainer)this.Parent;
                GraphKey graphKey = GraphKey.Parse(anz.Tag.ToString());
                zone = IgniteZoneService.GetHitList(LinkManager.GetLinkSet(), ChartHelper.GetSymbol(anz, graphKey),tid,IgniteHelper.GetExchangeCode(GraphKeyHelper.GetExchange(graphKey)));
                // True only when the service returned a non-null hit list for this trade id.
                return zone != null ? true : false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(62445), ex.ToString()));
                zone = null;
                return false;
            }
        }

        /// <summary>
        /// Valiadate the zones before creating the table and drawing the 3lines
        /// </summary>
        /// <param name="lstHLDetails">curretn zones in the screen</param> 
        public bool ValidateZones(List<IgniteHitListDetail> lstHLDetails)
        {
            try
            {
                // Each unordered pair is tested once, as j always starts after i; an empty or
                // one-item list skips the loops and returns true.
                for (int i = 0; i < lstHLDetails.Count; i++)
                {
                    for (int j = i + 1; j < lstHLDetails.Count; j++)
                    {
                        // The same instance listed twice is never treated as overlapping itself,
                        // while two distinct objects with equal values are still compared.
                        if ((object)lstHLDetails[i] == (object)lstHLDetails[j])
                            continue;

                        //If starting price of current zone is in between the other zone start or end date
                        if ((object)lstHLDetails[i] != (object)lstHLDetails[j])
                        {
                            // Bounds are inclusive. With i at Bear 10 and Bull 20, a j whose Bull
                            // is 10 or 20 is already rejected.
                            if ((lstHLDetails[j].Bull >= lstHLDetails[i].Bear) && (lstHLDetails[j].Bull <= lstHLDetails[i].Bull))
                            {
                                return false;
                            }
                        }

                        //'If end date of the current zone is in between the other zone start or end date
                        if ((object)lstHLDetails[i] != (object)lstHLDetails[j])
                        {
                            // Rejects j when its bottom lies inside i, or when j fully encloses i
                            // with both edges outside.
                            if (((lstHLDetails[j].Bear >= lstHLDetails[i].Bear) && (lstHLDetails[j].Bear <= lstHLDetails[i].Bull)) || ((lstHLDetails[j].Bear <= lstHLDetails[i].Bear) && (lstHLDetails[j].Bull >= lstHLDetails[i].Bull)))
                            {
                                return false;
                            }
                        }
                    }
                }
                // Reached only when no pair hit a reject rule. Because j always follows i, each
                // rule tests j's edges against i and not i's edges against j.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a null list or a null element, reports the error and
                // counts as failed validation.
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(62460), ex.ToString()));
                return false;
            }
        }

        /// <summary>
        /// Valiadate the zones before creating the table and drawing the 3lines
        /// </summary>
        /// <param name="lstHLDetails">curretn zones in the screen</param> 
        public bool ValidateGraphContainerZones(List<ZoneRectangleNew> lstHLDetails)
        {
            try
            {
                // Same pairwise scan as the hit-list check, but applied to drawn rectangles, with
                // At and Rt as the edges being compared.
                for (int i = 0; i < lstHLDetails.Count; i++)
                {
                    for (int j = i + 1; j < lstHLDetails.Count; j++)
                    {
                        if ((object)lstHLDetails[i] == (object)lstHLDetails[j])
                            continue;

                        // Only rectangles of different ZoneType are compared, so two rectangles of
                        // the same type may overlap freely and this method still passes them.
                        if (lstHLDetails[i].ZoneType != lstHLDetails[j].ZoneType)
                        {
                            if ((object)lstHLDetails[i] != (object)lstHLDetails[j])
                            {
                                // Rejects j when it starts at or before i and ends at or past i's
                                // At edge, with j.At <= i.At and j.Rt >= i.At; equal edges count
                                // as overlap.
                                if (lstHLDetails[j].At <= lstHLDetails[i].At)
                                {
                                    if (lstHLDetails[j].Rt >= lstHLDetails[i].At)
                                    {
                                        return false;
                                    }
                                }

                                // Rejects j when it starts inside i. Example: i = 10..20 and
                                // j = 15..25 fails.
                                if (lstHLDetails[j].At >= lstHLDetails[i].At)
                                {
                                    if (lstHLDetails[j].Rt >= lstHLDetails[i].At)
                                    {
                                        if (lstHLDetails[j].At <= lstHLDetails[i].Rt)
                                        {
                                            return false;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }

                // Example of a pass: i = 10..20 and j = 25..30. The first rule fails because 25 >
                // 10, and the second fails because 25 > 20, so neither rejects.
                return true;

            }
            catch (Exception ex)
            {
                // This shares its message id with the hit-list ValidateZones overload, so the
                // logged text alone cannot tell the two apart.
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(62460), ex.ToString()));
                return false;
            }
        }

        /// <summary>
        /// Valiadate the zones before creating the table and drawing the 3lines
        /// </summary>
        /// <param name="lstcallzones">curretn zones in the screen</param>
        public bool ValidateZones(List<IgniteDSZoneDetail> lstcallzones)
        {
            try
            {
                // Pairwise scan over DS or RS zone details with ZS and ZT as the edges; a pair is
                // compared only when their TradeType strings share a first character.
                for (int i = 0; i < lstcallzones.Count; i++)
                {
                    for (int j = i + 1; j < lstcallzones.Count; j++)
                    {
                        if ((object)lstcallzones[i] == (object)lstcallzones[j])
                            continue;

                        //For Overlapping
                        //If start date of the current zone is in between the other zone start or end date
                        if ((object)lstcallzones[i] != (object)lstcallzones[j])
                        {
                            // Example: i has ZS 100 and ZT 200, j has ZT 150, and both TradeType
                            // values start with the same character, so this returns false. With
                            // different first characters the pair passes.
                            if (((lstcallzones[j].ZT >= lstcallzones[i].ZS) && (lstcallzones[j].ZT <= lstcallzones[i].ZT)) && (lstcallzones[i].TradeType.Substring(0, 1) == lstcallzones[j].TradeType.Substring(0, 1)))
                            {
                                return false;
                            }
                        }

                        //If end date of the current zone is in between the other zone start or end date
                        if ((object)lstcallzones[i] != (object)lstcallzones[j])
                        {
                            // Substring(0, 1) throws on an empty or null TradeType; the catch
                            // below then turns that into a failed validation.
                            if ((((lstcallzones[j].ZS >= lstcallzones[i].ZS) && (lstcallzones[j].ZS <= lstcallzones[i].ZT)) || ((lstcallzones[j].ZS <= lstcallzones[i].ZS) && (lstcallzones[j].ZT >= lstcallzones[i].ZT))) && (lstcallzones[i].TradeType.Substring(0, 1) == lstcallzones[j].TradeType.Substring(0, 1)))
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Failure here means a false result only; the caller decides whether to show
                // anything to the user.
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(62469), ex.ToString()));
                return false;
            }
        }

        /// <summary>
        /// Display the message boxes based on the targets sets by user
        /// </summary>
        /// <param name="target1">No. of zones to create</param>
        /// <param name="target2">No. of zones to create</param>
        /// <param name="target3">No. of zones to create</param>
        private bool ValidateTarget(Target1New target1, Target1New target2, Target1New target3)
        {
            // The checks run in a fixed order and stop at the first failure, each showing one
            // information box, so the user sees only one problem per attempt.
            try
            {
                #region Target 1
                CustomMessageBox.CustomMessageBox.MessageBoxResult res;
                // Target 1 is checked first, so a missing target 1 hides any problem with targets
                // 2 and 3.
                if (target1 == null)
                {
                    res = CustomMessageBox.CustomMessageBox.Show("Please select Target 1!! Target 1 is Compulsory", "Choose Target", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                #endregion Target 1

                #region Target 2
                // When target 2 is missing, the message changes depending on whether target 3 was
                // chosen, but both cases fail.
                if (target2 == null)
                {
                    if (target3 == null)
                    {
                        res = CustomMessageBox.CustomMessageBox.Show("You have not selected the Target 2. Can you select the target 2.", "Choose Target", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                    else
                    {
                        res = CustomMessageBox.CustomMessageBox.Show("You have not selected the Target 2 but target 3. Can you select the target 2.", "Choose Target", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                }
                #endregion Target 2

                #region Target 3
                // Reached only with targets 1 and 2 present.
                if (target3 == null)
                {
                    res = CustomMessageBox.CustomMessageBox.Show("You have not selected the Target 3. Can you select the target 3.", "Choose Target", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                #endregion Target 3

                // The overlap check runs only after all three targets are set, and it reads the
                // shared anz field. If anz is null, the resulting exception is caught and the
                // method returns false.
                if (!this.ValidateGraphContainerZones(anz.lstTools.OfType<ZoneRectangleNew>().ToList()))
                {
                    res = CustomMessageBox.CustomMessageBox.Show("Zone dates cannot lie in between other zones.");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(63152), ex.ToString()));
                // An exception here returns false, so validation fails when an error occurs.
                return false;
            }
        }


        /// <summary>
        /// Generic function to call Ds or RS zones and add them to the graph
        /// </summary>
        /// <param name="selectedGraph">Graph holding the drawn zones</param>
        private List<IgniteDSZoneDetail> GetZoneSRCalls(GraphContainer selectedGraph)
        {
            // The list is created before the try, so a failure partway through still returns the
            // zones gathered up to that point.
            List<IgniteDSZoneDetail> calls = new List<IgniteDSZoneDetail>();

            try
            {
                // Only DS and RS zone tools are taken; hit zones and other tools on the graph are
                // ignored here.
                var z = selectedGraph.lstTools.OfType<ZoneRectangleNew>().Where(a => a.toolType == Constants.ToolType.DSZone || a.toolType == Constants.ToolType.RSZone);

                if (z.Count() > 0)
                {
                    using (IEnumerator<ZoneRectangleNew> zoneRect = z.GetEnumerator())
                    {
                        while (zoneRect.MoveNext())
                        {
                            ZoneRectangleNew tool = (ZoneRectangleNew)zoneRect.Current;
                            // Defaults used for "HLofW" rectangles: trade id 0, zone id 1 and
                            // theme 0.
                            int tid = 0, zid = 1;
                            byte Theme = 0;
                            // Other rectangle names are read as "tradeId-zoneId-theme". A
                            // non-numeric part or fewer than three parts throws, which ends the
                            // loop and returns the zones collected so far.
                            string[] textzone = tool.Name.Split('-');
                            string DataInterval = "0.000025";
                            if (selectedGraph != null && anz.iscurrency)
                            {
                                DataInterval = "0.000025";
                            }
                            // Rectangles named with "HLofW" become new detail objects built by
                            // AddZoneSRCall. All other rectangles reuse an existing entry from
                            // igcUpdateCall.ZoneDetails.
                            if (tool.Name.Contains("HLofW"))
                            {
                                tid = 0;
                                AddZoneSRCall(calls, tool, tid, zid, Theme);
                            }
                            else
                            {
                                tid = Convert.ToInt32(textzone[0]);
                                zid = Convert.ToInt32(textzone[1]);
                                Theme = ThemeSelector(textzone[2]);
                                // If no entry matches both ids, zc is null and the next assignment
                                // throws; the catch then returns the partial list.
                                IgniteDSZoneDetail zc = igcUpdateCall.ZoneDetails.FirstOrDefault(x => x.TradeId == tid && x.ZoneId == zid);
                                // initialdata refers to the same object as the entry in
                                // igcUpdateCall.ZoneDetails, so the updates below change that
                                // stored entry as well as the returned one.
                                IgniteDSZoneDetail initialdata = zc;
                                // ZS is taken from the rectangle's Rt edge and ZT from its At
                                // edge, each formatted with DataInterval and then converted by
                                // DateHelper.
                                float _at = (float)tool.Rt;
                                initialdata.ZS = DateHelper.GetInMillisecSpentSinceEpoch(_at.ToString(DataInterval));
                                float _rt = (float)tool.At;
                                initialdata.ZT = DateHelper.GetInMillisecSpentSinceEpoch(_rt.ToString(DataInterval));
                                // BullAbove is sized from the right and left points and BearBelow
                                // from the top and bottom points, the same pairing AddZoneSRCall
                                // uses.
                                initialdata.BullAbove = ToolSizeCalculation(tool.RightPoints, tool.LeftPoints);
                                initialdata.BearBelow = ToolSizeCalculation(tool.TopPoints, tool.BottomPoints);
                                calls.Add(initialdata);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(63163), ex.ToString()));
            }
            return calls;
        }

        /// <summary>
        ///adding zone calls
        /// </summary>
        private void AddZoneSRCall(List<IgniteDSZoneDetail> calls, ZoneRectangleNew tool, int tradeid, int zoneid, byte theme_overlap)
        {
            // The format string is the same whether or not the chart is a currency chart.
            string DataInterval = "0.000025";
            if (anz != null)
            {
                if (anz.iscurrency)
                {
                    DataInterval = "0.000025";
                }
            }
            string TradeTypeInterval = string.Empty;
            // Computed before the try; GetZoneDrawnChartTypeInterval catches its own errors and
            // returns an empty string when it fails.
            TradeTypeInterval = GetZoneDrawnChartTypeInterval(tool.TradeType, tool.Interval);
            try
            {
                // Only DS and RS zone tools add a detail; any other toolType leaves calls
                // unchanged.
                switch (tool.toolType)
                {
                    case Constants.ToolType.DSZone:
                        IgniteDSZoneDetail newDSZone = new IgniteDSZoneDetail();
                        newDSZone.TradeId = tradeid;
                        newDSZone.ZoneId = zoneid;
                        // The DS and RS branches differ only in this ZoneType code; every other
                        // field is filled the same way.
                        newDSZone.ZoneType = typeDSZone;
                        newDSZone.TradeType = TradeTypeInterval;

                        //Rounding up to 2 decimal places
                        float _at = (float)tool.Rt;
                        // As in GetZoneSRCalls, ZS comes from Rt and ZT from At.
                        newDSZone.ZS = DateHelper.GetInMillisecSpentSinceEpoch(_at.ToString(DataInterval));
                        float rt_ = (float)tool.At;
                        newDSZone.ZT = DateHelper.GetInMillisecSpentSinceEpoch(rt_.ToString(DataInterval));
                        newDSZone.BullAbove = ToolSizeCalculation(tool.RightPoints, tool.LeftPoints);
                        newDSZone.BearBelow = ToolSizeCalculation(tool.TopPoints, tool.BottomPoints);

                        // Only this path sets ThemeOverlap. Entries reused in GetZoneSRCalls keep
                        // whatever ThemeOverlap they already had.
                        newDSZone.ThemeOverlap = theme_overlap;
                        calls.Add(newDSZone);
                        break;
                    case Constants.ToolType.RSZone:
                        IgniteDSZoneDetail newRSZone = new IgniteDSZoneDetail();
                        newRSZone.TradeId = tradeid;
                        newRSZone.ZoneId = zoneid;
                        newRSZone.ZoneType = typeRSZone;
                        newRSZone.TradeType = TradeTypeInterval;
                        //Rounding up to 2 decimal places
                        float _at1 = (float)tool.Rt;
                        newRSZone.ZS = DateHelper.GetInMillisecSpentSinceEpoch(_at1.ToString(DataInterval));
                        float rt_1 = (float)tool.At;
                        newRSZone.ZT = DateHelper.GetInMillisecSpentSinceEpoch(rt_1.ToString(DataInterval));
                        newRSZone.BullAbove = ToolSizeCalculation(tool.RightPoints, tool.LeftPoints);
                        newRSZone.BearBelow = ToolSizeCalculation(tool.TopPoints, tool.BottomPoints);

                        newRSZone.ThemeOverlap = theme_overlap;
                        calls.Add(newRSZone);
                        break;
                }

            }
            catch (Exception ex)
            {
                // A failure here adds nothing to calls, and the caller's loop goes on to the next
                // tool.
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(63202), ex.ToString()));
            }
        }

        #endregion Zone Calls

        /// <summary>
        /// Builds the TradeType string stored on zone details from a chart data type and an
        /// interval. An empty or null DataType throws inside the try, and an empty string is
        /// returned.
        /// </summary>
        public static string GetZoneDrawnChartTypeInterval(string DataType, string interval)
        {
            string TradeTypeInterval = string.Empty;
            try
            {
                int result = 0;
                // Enum.IsDefined with a string matches a member name, so only the first character
                // is tested here. A one-character match returns that character, and a longer
                // DataType returns just the interval.
                if (Enum.IsDefined(typeof(Constants.DailyIntervals), DataType.Substring(0, 1)))
                {
                    if (DataType.Length > 1)
                    {
                        TradeTypeInterval = interval;
                    }
                    else
                    {
                        TradeTypeInterval = DataType.Substring(0, 1);
                    }
                }
                else if (Int32.TryParse(DataType, out result))
                {
                    TradeTypeInterval = DataType + "-" + interval;
                }
                else if (!Enum.IsDefined(typeof(Constants.DailyIntervals), DataType) && (DataType.ElementAt(DataType.Length - 1) == 'D'))
                {
                    TradeTypeInterval = DataType + "-" + interval;
                }
                else
                {
                    // Any other DataType is replaced by a fixed StringTable prefix followed by the
                    // interval.
                    TradeTypeInterval = string.Concat(StringTable.Get(63215), interval);
                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.RaiseEvent(null, string.Concat(StringTable.Get(63220), ex.ToString()));
            }
            return TradeTypeInterval;
        }


        /// <summary>
        /// Works in the reverse direction from a stored TradeType. A single-part value that names a
        /// DailyIntervals member comes back as that part, and any other input leads to the whole
        /// TradeType being returned.
        /// </summary>
        public static string GetRevZoneDrawnChartTypeInterval(string TradeType)
        {
            string revinazone = string.Empty;
            string[] z = new string[0];
            // This runs outside the try, so a null TradeType throws to the caller instead of being
            // logged.
            z = TradeType.Split('-');
            try
            {
                int result = 0;
                if (z.Length == 1)
                {
                    if (Enum.IsDefined(typeof(Constants.DailyIntervals), z[0]))
                    {
                        revinazone = z[0];
                        return revinazone;
                    }
                }
                if (Int32.TryParse(z[0], out result))
                {
                    if (revinazone.Length > 1)
                    {
                        revinazone = z[0] + "-" + z[1];
                        return revinazone;
                    }
                }
                // Reached by every input that did not return earlier, so the whole TradeType
                // string is returned.
                revinazone = TradeType;

            }
            catch (Exception ex)
            {

                // Only failures after the split are reported, and the method then returns the
                // value of revinazone at the time of the error.
                GeneralEvents.Reference.RaiseEvent(null, string.Concat(StringTable.Get(63237), ex.ToString()));
            }
            return revinazone;
        }



        #region hit zone Calls
        /// <summary>
        /// Generic function to collect the hit zones drawn on the graph
        /// </summary>
        /// <param name="selectedGraph">Graph holding the drawn zones</param>
        private List<IgniteHitListDetail> num(GraphContainer selectedGraph)
        {
            // Created before the try, so a parse failure part way through still returns the hit
            // entries already added.
            List<IgniteHitListDetail> calls = new List<IgniteHitListDetail>();

            try
            {
                // Only hit-zone rectangles are collected. The list is built once so the same
                // snapshot can be both enumerated and passed to AddHitList.
                var z = selectedGraph.lstTools.OfType<ZoneRectangleNew>().Where(t => t.toolType == Constants.ToolType.HitZone);
                List<ZoneRectangleNew> _hitCall = z.ToList();

                if (_hitCall.Count() > 0)
                {
                    using (List<ZoneRectangleNew>.Enumerator zoneRect = _hitCall.GetEnumerator())
                    {
                        while (zoneRect.MoveNext())
                        {
                            ZoneRectangleNew tool = zoneRect.Current;
                            int tid = 0, zid = 1;
                            byte Theme = 0;
                            // Names are read as "tradeId-zoneId-theme" unless they contain
                            // "HLofW". A non-numeric part or a missing part throws and ends the
                            // loop.
                            string[] text = tool.Name.Split('-');
                            if (tool.Name.Contains("HLofW"))
                            {
                                tid = 0;
                                // "HLofW" rectangles are passed with trade id 0, zone id 1 and
                                // theme 0.
                                AddHitList(calls, _hitCall, tool, tid, zid, Theme);
                            }
                            else
                            {
                                tid = Convert.ToInt32(text[0]);
                                zid = Convert.ToInt32(text[1]);
                                Theme = ThemeSelector(text[2]);
                                // This overload is called without the theme argument, so the value
                                // parsed into Theme on the line above is not used.
                                AddHitList(calls, _hitCall, tool, tid, zid);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported and the hit entries gathered so far are still returned to
                // the caller.
                GeneralEvents.Reference.RaiseEvent(this, string.Concat(StringTable.Get(63256), ex.ToString()));
            }
            return calls;

        }
        #endregion hit Zone Calls
    }
    #endregion Class GraphBaseContainer
}
