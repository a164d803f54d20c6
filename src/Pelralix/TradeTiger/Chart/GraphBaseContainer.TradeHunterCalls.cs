/*
 * Switches chart containers between interval settings and call-driven display modes for two kinds
 * of recorded calls, and builds the menu that lists TradeHunter trades. An interval string from a
 * call or trade is either matched by name to a daily-or-longer interval, or parsed as a minute
 * count plus a numeric interval type. The menu handlers first store the selected graph container
 * in the shared anz field, then look for a call on the current graph that matches the clicked
 * TradeID. When a call matches, its interval and drawing-tool highlights are applied; when none
 * does, the trade's calls are filtered by status and a summary view is offered after a Yes/No
 * prompt. All non-empty methods catch exceptions and publish them through GeneralEvents instead of
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.XltOption;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Applies the interval stored on an XLT option call to gc. A name defined in
        /// DailyIntervals maps to the matching GraphIntervalType, and any other string is read as
        /// minutes plus an interval type. IsIgniteMode is passed unchanged to every interval
        /// setter. A null call changes no interval but still clears the current tool.
        /// </summary>
        public void ChangeXltOptCallInterval(GraphContainer gc, XltOptCall call, bool IsIgniteMode = false)
        {
            try
            {
                if (call != null)
                {
                    // Enum.IsDefined with a string compares it case-sensitively against the enum
                    // member names, so only an exact name such as Daily takes this branch. A
                    // defined name that has no case in the switch sets nothing.
                    if (Enum.IsDefined(typeof(DailyIntervals), GraphIntervalHelper.GetXltOptCallInterval(call)))
                    {
                        switch (GraphIntervalHelper.GetXltOptCallInterval(call))
                        {
                            case "Daily":
                                GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.DAILY, IsIgniteMode);
                                break;
                            case "Weekly":
                                GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.WEEKLY, IsIgniteMode);
                                break;
                            case "Monthly":
                                GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.MONTHLY, IsIgniteMode);
                                break;
                            case "Quarterly":
                                GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.QUARTERLY, IsIgniteMode);
                                break;
                            case "HalfYearly":
                                GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.HALFYEARLY, IsIgniteMode);
                                break;
                            case "Yearly":
                                GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.YEARLY, IsIgniteMode);
                                break;

                        }
                    }
                    else
                    {
                        // Example: "15Min" has no 'D' and contains "Min", so 15 is passed as the
                        // minute interval. "30MinD" is first cut at the 'D' to "30Min", which
                        // gives 30. A string without "Min" sets the minute interval to 0.
                        string callinterval = GraphIntervalHelper.GetXltOptCallInterval(call);
                        if (callinterval.Contains('D'))
                        {
                            // Remove(index) drops the first 'D' and everything after it, so only
                            // the text before it is parsed.
                            callinterval = callinterval.Remove(callinterval.IndexOf('D'));
                        }
                        if (callinterval.Contains("Min"))
                        {
                            // Convert.ToInt32 throws FormatException if the text left after
                            // removing "Min" is not a whole number, e.g. "1.5Min". The catch below
                            // then publishes the error, and the daily interval is not set.
                            GraphIntervalHelper.SetMinInterval(gc, Convert.ToInt32(callinterval.Replace("Min", "")), IsIgniteMode);
                        }
                        else
                        {
                            GraphIntervalHelper.SetMinInterval(gc, 0, IsIgniteMode);
                        }
                        // Runs after the minute interval on both the "Min" and non-"Min" paths.
                        // The interval type is read from the call as text and must convert to an
                        // int.
                        GraphIntervalHelper.SetDailyInterval(gc, Convert.ToInt32(GraphIntervalHelper.GetXltOptCallIntervalType(call)), IsIgniteMode);
                    }
                }
                // Reached on every path that does not throw, including a null call.
                ToolManager.ClearCurrentTool(IndicatorType.Select);
            }
            catch (Exception ex)
            {
                // Errors are published, not rethrown, so the caller sees no failure.
                GeneralEvents.Reference.Publish(this, "Method : ChangeIntervalfromXltOptOnNextCall,Exception : " + ex.ToString());
            }
        }
        private void UpdateNextXltOptcall(XltOptCall call, int index)
        {
        }

        /// <summary>
        /// Does nothing until xltoptUpdateCall is set. It then passes the active call list, an
        /// empty string and that call's description to
        /// ActiveGraphMST.ChangeIntervalfromXltOptOnNextCall.
        /// </summary>
        private void tsNextOrderCall_Click(object sender, EventArgs e)
        {
            try
            {
                ObservableCollection<XltOptCall> observableList = ActiveGraphMST.GetActiveGraphInstance();
                if (xltoptUpdateCall != null)
                {
                    ObservableCollection<XltOptCall> calls = observableList;
                    int index = calls.IndexOf(xltoptUpdateCall);
                    ActiveGraphMST.ChangeIntervalfromXltOptOnNextCall(observableList, "", xltoptUpdateCall.Description);

                }
            }
            catch (Exception ez)
            {
                GeneralEvents.Reference.Publish("Method : tsNextOrderCall_Click,Exception : ", ez);
            }
        }

        /// <summary>
        /// Finds the first call in the active list whose Description equals callType exactly. With
        /// no match or an empty list, the graph is left untouched.
        /// </summary>
        private void ChangeOrderTypeGraph(string callType)
        {
            XltOptCall xltoptReq = null;
            try
            {
                List<XltOptCall> lstCalls = ActiveGraphMST.GetActiveGraphInstance().ToList();
                if (lstCalls.Count > 0)
                {
                    xltoptReq = lstCalls.FirstOrDefault(t => t.Description == callType);
                    if (xltoptReq != null)
                    {
                        // All drawing tools on this control are deleted before the price update
                        // for the matched call runs.
                        ToolFactory.DeleteAllTools(this);
                        GraphMenuHandler.UpdatePriceUpdate(this, xltoptReq, false);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish("Method : ChangeOrderTypeGraph,Exception : ", ex);
            }
        }
        /// <summary>
        /// Uses the same interval logic as ChangeXltOptCallInterval, but the interval and its type
        /// are looked up by tradeid in the active TradeHunter strategy instance. IsThCallMode is
        /// forwarded to every setter.
        /// </summary>
        public void ChangeTradeHunterInterval(GraphContainer gc, int tradeid, bool IsThCallMode = false)
        {
            try
            {
                // Both strings are read before any parsing. A null Interval makes Enum.IsDefined
                // throw ArgumentNullException, which the catch publishes, and gc is left
                // unchanged.
                string Interval = ThStrategyMST.GetInterval(thstrategy.GetActiveGraphInstance(), tradeid);
                string IntervalType = ThStrategyMST.GetIntervalType(thstrategy.GetActiveGraphInstance(), tradeid);
                if (Enum.IsDefined(typeof(DailyIntervals), Interval))
                {
                    switch (Interval)
                    {
                        case "Daily":
                            GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.DAILY, IsThCallMode);
                            break;
                        case "Weekly":
                            GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.WEEKLY, IsThCallMode);
                            break;
                        case "Monthly":
                            GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.MONTHLY, IsThCallMode);
                            break;
                        case "Quarterly":
                            GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.QUARTERLY, IsThCallMode);
                            break;
                        case "HalfYearly":
                            GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.HALFYEARLY, IsThCallMode);
                            break;
                        case "Yearly":
                            GraphIntervalHelper.SetDailyInterval(gc, WinFormChartConstant.GraphIntervalType.YEARLY, IsThCallMode);
                            break;

                    }
                }
                else
                {
                    if (Interval.Contains('D'))
                    {
                        Interval = Interval.Remove(Interval.IndexOf('D'));
                    }
                    if (Interval.Contains("Min"))
                    {
                        GraphIntervalHelper.SetMinInterval(gc, Convert.ToInt32(Interval.Replace("Min", "")), IsThCallMode);
                    }
                    else
                    {
                        GraphIntervalHelper.SetMinInterval(gc, 0, IsThCallMode);
                    }
                    // Convert.ToInt32 returns 0 for a null IntervalType and throws for non-numeric
                    // text, which is published below. By that point the minute interval has
                    // already been set.
                    GraphIntervalHelper.SetDailyInterval(gc, Convert.ToInt32(IntervalType), IsThCallMode);
                }
                ToolManager.ClearCurrentTool(IndicatorType.Select);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(null, "Method : ChangeTradeHunterInterval,Exception : " + ex.ToString());
            }
        }
       
        /// <summary>
        /// Rebuilds the aor drop-down from the TradeHunterCalls trades. aor is shown only when the
        /// TradeHunter and TradeHunterCalls keys both exist in UserInfo.DicModule and both are
        /// true. A missing key or a false value hides it.
        /// </summary>
        public void TradeHunterCallMenus()
        {
            try
            {
                if (UserInfo.DicModule.ContainsKey(eAccessModule.TradeHunter))
                {
                    if (UserInfo.DicModule[eAccessModule.TradeHunter])
                    {
                        if (UserInfo.DicModule.ContainsKey(eAccessModule.TradeHunterCalls))
                        {
                            if (UserInfo.DicModule[eAccessModule.TradeHunterCalls])
                            {
                                aor.Visible = true;

                                // Trades are read from the active strategy instance for the
                                // TradeHunterCalls strategy type.
                                IEnumerable<THTradeDetails> tempThTrade = thstrategy.GetActiveGraphInstance().GetAllTradeDts(eStrategyType.TradeHunterCalls);

                                // Clearing first keeps repeated calls from stacking duplicate
                                // items.
                                aor.DropDownItems.Clear();
                                var MenuItem = new ToolStripMenuItem();

                                // Items are added in TradeID order by looking up IDs 1 up to the
                                // trade count. Example: trades with IDs 1, 2, 3 give three items.
                                // With IDs 1, 2, 5, the lookup for ID 3 finds nothing and TH is
                                // null. Reading its Description then throws, so the catch ends the
                                // build after two items and ID 5 is never listed.
                                for (int i = 1; i <= tempThTrade.Count(); i++)
                                {
                                    var TH = tempThTrade.FirstOrDefault(x => x.TradeID == i);

                                    MenuItem = new ToolStripMenuItem(TH.Description);
                                    MenuItem.Name = TH.Description;
                                    // The Tag holds the TradeID as a boxed int.
                                    // TradeHunterCallMenuHandler unboxes it with (int), so it must
                                    // stay an int.
                                    MenuItem.Tag = TH.TradeID;
                                    int index = aor.DropDownItems.Add(MenuItem);
                                    MenuItem.Click += TradeHunterCallMenuHandler;
                                }
                            }
                            else
                            {
                                aor.Visible = false;
                            }
                        }
                        else
                        {
                            aor.Visible = false;
                        }
                    }
                    else
                    {
                        aor.Visible = false;
                    }
                }
                else
                {
                    aor.Visible = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, "Method : TradeHunterCallMenus,Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Handles a click on a trade item. If the current graph holds a call for the clicked
        /// TradeID, the chart switches to TradeHunterCalls mode and shows that call. Otherwise the
        /// trade's calls are filtered and a summary view is offered.
        /// </summary>
        private void TradeHunterCallMenuHandler(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsItem = (ToolStripMenuItem)sender;
                // Unboxing needs the Tag set in TradeHunterCallMenus to be an int. Any other Tag
                // type throws InvalidCastException, which is published.
                int index = (int)tsItem.Tag;
                // Sets the shared anz field to the selected container. CheckSymbolFromThCallDt
                // assigns it again from the same selection.
                anz = GeneralMethod.GetSelectedGraphContainer(this);
                string Message = string.Empty;

                THCallDetails th = null;
                var result = CheckSymbolFromThCallDt(out th, index);
                // The branch is chosen by the out value rather than the returned bool. The two
                // agree, because the helper returns true only for a non-null result.
                if (th == null)
                {
                    lstTempThCalls = ThStrategyMST.GetAllThCallForTradeID(thstrategy.GetActiveGraphInstance(), index);                    
                    // When the trade has no calls, only a message is shown and the graph mode is
                    // not changed.
                    if (lstTempThCalls.Count == 0)
                    {
                        var res = WinFormMessageBox.ShowMessageBox(string.Concat("Graph Change", sender.ToString(), ""));
                    }
                    else
                    {
                        // Iterates over a copy, because removing from lstTempThCalls inside a
                        // foreach over the same list would throw InvalidOperationException. Calls
                        // whose status setting is Normal are dropped, and types not listed in the
                        // switch are kept.
                        foreach (TradeHunterCallTemp call in new List<TradeHunterCallTemp>(lstTempThCalls))
                        {
                            switch (call.Type)
                            {
                                case "Buy":
                                    if (THCallSettings.BuyStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "Sell":
                                    if (THCallSettings.SellStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_Golden Cross":
                                    if (THCallSettings.GoldenCrossStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_Death Cross":
                                    if (THCallSettings.DeathCrossStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_Overbought":
                                    if (THCallSettings.OverboughtStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_Oversold":
                                    if (THCallSettings.OversoldStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                // P_100 is filtered by OversoldStatus, and P_0 below by
                                // OverboughtStatus.
                                case "P_100":
                                    if (THCallSettings.OversoldStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_0":
                                    if (THCallSettings.OverboughtStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "SLCrossing":
                                    if (THCallSettings.SLCrossingStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "NotCloseTomorrow":
                                    if (THCallSettings.NotCloseTomorrowStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                            }
                        }
                        // The message box caption depends on the application ID.
                        if (Constants.AppID == AppIDs.ComTigerNew)
                        {
                            Message = Constants.ComTigerMsgHeader;
                        }
                        else
                        {
                            Message = Constants.TradeTigerMsgHeader;
                        }
                        // Only a Yes answer changes the graph. Focus starts on the second button.
                        if (WinFormMessageBox.ShowMessageBox(string.Concat("Graph Change", sender.ToString(), "Are you sure, you want to change the graph to", sender.ToString(), "Summary View of TeacherTiger Calls"), Message, MsgBox.MessageBoxButton.YesNo, MsgBox.MessageBoxIcon.Question, MsgBox.SetButtonFocus.Second) == MsgBox.MessageBoxResult.Yes)
                        {
                            WinFormMessageBox.RemoveToolTip(this);
                            // ChangeGraphMode is called only when the mode differs, so a container
                            // already in this mode is not switched again.
                            if (anz.GraphMode != WinFormChartConstant.Mode.TradeHunterCalls)
                            {
                                anz.ChangeGraphMode(WinFormChartConstant.Mode.TradeHunterCalls);
                            }
                            // TradeID is set after the mode change and before GetTHCallSummary
                            // runs.
                            anz.TradeID = index;
                            GetTHCallSummary();
                        }
                    }
                    // Every not-found case returns here, so the single-call display below runs
                    // only with a non-null th.
                    return;
                }
                if (anz.GraphMode != WinFormChartConstant.Mode.TradeHunterCalls)
                {
                    anz.ChangeGraphMode(WinFormChartConstant.Mode.TradeHunterCalls);
                }
                // The found call is kept in thUpdateCalls, and its TradeID is set on the
                // container.
                thUpdateCalls = th;
                anz.TradeID = index;
                tsCurrentMode.Text = "Chart Mind [" + sender.ToString() + "]";
                ChangeGraphIntervalMenuVisibility();
                // The interval comes from the call's description as split by
                // THCalls.DescriptionSplit and is applied to anz.
                GraphMenuHandler.ChangeIntervalfromThIndicatorZone(this, anz, THCalls.DescriptionSplit(th.Description), true);
                List<ITool> ettiArea = GraphMenuHandler.YourTradeHunterDrawingToolHighligter(anz, th);
                tsIGTools.Visible = false;
                tsUpdate.Visible = false;
                ToolManager.ClearMenuSelection(this);
                anz.TradehunterCallsType = true;
                RefreshCallModeView();
                // The BSP alert is shown only when an indicator named exactly "Integrated
                // Graphing" is applied to the container.
                if (anz.graphInstContainer.IsIndicatorApplied("Integrated Graphing"))
                {
                    GraphMenuHandler.ShowBSPAlertForTrade(this);
                }
                tsItem.Checked = true;
                // The tools strip grows by 10 pixels on each successful selection, e.g. from 200
                // to 210, then to 220 on the next click.
                int newModerWidth = toolStripChartToolsMenuVisible.Width + 10;
                toolStripChartToolsMenuVisible.Width = newModerWidth;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, "Method : TradeHunterCallMenuHandler,Exception : " + ex.ToString());
            }
        }        
        /// <summary>
        /// Looks up a TradeHunter call for index on the graph currently selected in this control.
        /// The container's GraphKey is converted to a string and back into a Global.GraphKey, whose
        /// raw key also gives the key type passed to the lookup. Returns true only when a call is
        /// found. Any exception yields a null out value and false.
        /// </summary>
        private bool CheckSymbolFromThCallDt(out THCallDetails th, int index)
        {
            try
            {
                // Assigning anz here changes the shared field that callers read after this
                // returns.
                anz = GeneralMethod.GetSelectedGraphContainer(this);
                Pelralix.TradeTiger.Global.GraphKey key = new Pelralix.TradeTiger.Global.GraphKey(anz.GraphKey.ToString());
                th = thstrategy.GetActiveGraphInstance().GetThCallsbyTradeID(anz.GetGraphInst(key), index, GeneralMethod.GetGraphKeyType(key._graphKey));
                if (th != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, "Method : CheckSymbolFromThCallDt,Exception : " + ex.ToString());
                th = null;
                return false;
            }
        }
        /// <summary>
        /// Does the same lookup as the THCallDetails overload, but returns a ZoneDataItem through
        /// GetCallsbyTradeID. The two overloads differ only in the type of the out parameter.
        /// </summary>
        private bool CheckSymbolFromThCallDt(out ZoneDataItem zdi, int index)
        {
            try
            {
                anz = GeneralMethod.GetSelectedGraphContainer(this);
                Pelralix.TradeTiger.Global.GraphKey key = new Pelralix.TradeTiger.Global.GraphKey(anz.GraphKey.ToString());
                zdi = thstrategy.GetActiveGraphInstance().GetCallsbyTradeID(anz.GetGraphInst(key), index, GeneralMethod.GetGraphKeyType(key._graphKey));
                if (zdi != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, "Method : CheckSymbolFromThCallDt,Exception : " + ex.ToString());
                zdi = null;
                return false;
            }
        }
        /// <summary>
        /// Zone-level counterpart of TradeHunterCallMenuHandler. It reads zone calls through
        /// TH_ZonesMST and switches to TradeHunterLevelCalls mode. For a found item it also hides
        /// the drawing-tool menus and clears TH levels for the candle chart. Unlike the call
        /// handler, it does not store the item in thUpdateCalls.
        /// </summary>
        private void TradeHunterZoneCallMenuHandler(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsItem = (ToolStripMenuItem)sender;
                int index = (int)tsItem.Tag;
                anz = GeneralMethod.GetSelectedGraphContainer(this);
                string Message = string.Empty;

                ZoneDataItem zdi = null;
                var result = CheckSymbolFromThCallDt(out zdi, index);
                if (zdi == null)
                {
                    // The filtered list uses the same lstTempThCalls field as the call handler, so
                    // whichever handler ran last decides its contents.
                    lstTempThCalls = TH_ZonesMST.GetAllTHZoneCallForTradeID(thstrategy.GetActiveGraphInstance(), index);
                    if (lstTempThCalls.Count == 0)
                    {
                        var res = WinFormMessageBox.ShowMessageBox(string.Concat("Graph Change", sender.ToString(), ""));
                    }
                    else
                    {
                        // Filtered the same way as in TradeHunterCallMenuHandler, on a copy for
                        // the same reason.
                        foreach (TradeHunterCallTemp call in new List<TradeHunterCallTemp>(lstTempThCalls))
                        {
                            switch (call.Type)
                            {
                                case "Buy":
                                    if (THCallSettings.BuyStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "Sell":
                                    if (THCallSettings.SellStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_Golden Cross":
                                    if (THCallSettings.GoldenCrossStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_Death Cross":
                                    if (THCallSettings.DeathCrossStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_Overbought":
                                    if (THCallSettings.OverboughtStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_Oversold":
                                    if (THCallSettings.OversoldStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_100":
                                    if (THCallSettings.OversoldStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "P_0":
                                    if (THCallSettings.OverboughtStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "SLCrossing":
                                    if (THCallSettings.SLCrossingStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                                case "NotCloseTomorrow":
                                    if (THCallSettings.NotCloseTomorrowStatus == TradeStatus.Normal)
                                    {
                                        lstTempThCalls.Remove(call);
                                    }
                                    break;
                            }
                        }
                        if (WinFormMessageBox.ShowMessageBox(string.Concat("Graph Change", sender.ToString(), "Are you sure, you want to change the graph to", sender.ToString(), "Summary View of TS_TH_Levels for Help File"), Message, MsgBox.MessageBoxButton.YesNo, MsgBox.MessageBoxIcon.Question, MsgBox.SetButtonFocus.Second) == MsgBox.MessageBoxResult.Yes)
                        {
                            WinFormMessageBox.RemoveToolTip(this);
                            if (anz.GraphMode != WinFormChartConstant.Mode.TradeHunterLevelCalls)
                            {
                                anz.ChangeGraphMode(WinFormChartConstant.Mode.TradeHunterLevelCalls);
                            }
                            anz.TradeID = index;
                            // GetTHZoneCallSummary runs only after a Yes answer, once TradeID is
                            // already set.
                            GetTHZoneCallSummary();
                        }
                    }
                    return;
                }
                if (anz.GraphMode != WinFormChartConstant.Mode.TradeHunterLevelCalls)
                {
                    anz.ChangeGraphMode(WinFormChartConstant.Mode.TradeHunterLevelCalls);
                }
                anz.TradeID = index;
                tsCurrentMode.Text = "Chart Mind [" + sender.ToString() + "]";
                ChangeGraphIntervalMenuVisibility();
                // The interval comes from ZoneCalls.DescriptionSplit applied to the whole item
                // rather than to a description string.
                GraphMenuHandler.ChangeIntervalfromThIndicatorZone(this, anz, ZoneCalls.DescriptionSplit(zdi), true);
                List<ITool> ettiArea = GraphMenuHandler.YourThZoneDrawingToolHighligter(anz, zdi);

                // Drawing-tool menus are hidden while a zone call is shown. The call handler hides
                // only tsIGTools and tsUpdate.
                tsHorizontalLineMain.Visible = false;
                tsTrendLineMain.Visible = false;
                tsFibonacciLineMain.Visible = false;
                tsFreeLineMain.Visible = false;
                tsParallelMain.Visible = false;
                tsParallelMain_tsToolsMain.Visible = false;
                tsRetracementLineMain.Visible = false;
                tVerticalLineMain.Visible = false;
                tsMeasureToolMain.Visible = false;
                tsFibonacciArcMain.Visible = false;
                tsFibonacciFanMain.Visible = false;
                apo.Visible = false;
                app.Visible = false;
                tsIGTools.Visible = false;
                tsUpdate.Visible = false;
                // Existing TH levels for the candle chart type are cleared before the view
                // refreshes.
                GraphManager.ClearThLevel(anz, WinFormChartConstant.ChartType.Candle);
                ToolManager.ClearMenuSelection(this);
                anz.TradehunterCallsType = true;
                RefreshCallModeView();
                if (anz.graphInstContainer.IsIndicatorApplied("Integrated Graphing"))
                {
                    GraphMenuHandler.ShowBSPAlertForTrade(this);
                }
                tsItem.Checked = true;
                int newModerWidth = toolStripChartToolsMenuVisible.Width + 10;
                toolStripChartToolsMenuVisible.Width = newModerWidth;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, "Method : TradeHunterZoneCallMenuHandler,Exception : " + ex.ToString());
            }
        }
    }    
}
