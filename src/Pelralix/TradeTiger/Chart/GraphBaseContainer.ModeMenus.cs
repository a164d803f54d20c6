/*
 * Builds the chart's TradeHunter menus and acts on their items, and sends several toolbar and
 * mouse events to the parent GraphContainer. TradeHunterLevelMenus fills the aos dropdown with one
 * item per level signal, naming each item after its StrategyCode. N and O use that name to find
 * the item again after opening a graph for the call at TabIndex in lstTempThCalls. TickScripType
 * does the same lookup by name. N, O, UE and VE store the parent cast in anz. TickScripType reads
 * anz without setting it, so one of those must have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeHunter;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Shows aos only when both the eTHCalls and eTHCallsPremiumLevel module entries exist and
        /// are true, and rebuilds its items from scratch each time.
        /// </summary>
        public void TradeHunterLevelMenus()
        {
            try
            {
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.eTHCalls)
                    && UserInfo.DicModule[Constants.eAccessModule.eTHCalls]
                    && UserInfo.DicModule.ContainsKey(Constants.eAccessModule.eTHCallsPremiumLevel)
                    && UserInfo.DicModule[Constants.eAccessModule.eTHCallsPremiumLevel])
                {
                    aos.Visible = true;
                    IEnumerable<THTradeDetails> signals = TradeHunterLibTradeTiger.Instance.GetAvailableSignals(eStrategyType.Level);
                    // Returning here leaves aos visible with its previous items, because Clear has
                    // not run yet.
                    if (signals == null)
                    {
                        return;
                    }
                    aos.DropDownItems.Clear();
                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    // Items are added by looking up SignalID 1, 2, … up to the signal count. For
                    // example, three signals with IDs 3, 1, 2 appear in the order 1, 2, 3.
                    for (int i = 1; i <= signals.Count(); i++)
                    {
                        THTradeDetails detail = signals.FirstOrDefault(signal => signal.SignalID == i);
                        menuItem = new ToolStripMenuItem(detail.StrategyCode);
                        menuItem.ToolTipText = detail.StrategyCode;
                        // The Name must equal StrategyCode, because O and TickScripType locate
                        // this item with DropDownItems.Find on that code.
                        menuItem.Name = detail.StrategyCode;
                        // This Tag is later replaced by the opened graph when O or TickScripType
                        // selects the item.
                        menuItem.Tag = strategyHelperDetails(detail);
                        aos.DropDownItems.Add(menuItem);
                        menuItem.Click += new EventHandler(TE);
                    }
                }
                else
                {
                    aos.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported through GeneralEvents and not rethrown. Every method
                // here follows this pattern, so a failing step silently skips the rest of its
                // method.
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Opens a graph for the call at TabIndex using the time frame stored on that call. In
        /// TradeHunterCalls mode it then tags the matching aor item with the new graph and runs SE
        /// on it.
        /// </summary>
        void N()
        {
            try
            {
                anz = (GraphContainer)Parent;
                GraphKey graphKey = new GraphKey();
                // Trimming and upper-casing gives the graph key one spelling for the scrip,
                // whatever case the call stored.
                graphKey.ScripCode = lstTempThCalls[TabIndex].ScriptCode.Trim().ToUpper();
                GraphKey gk = graphKey;
                int exchange = lstTempThCalls[TabIndex].Exchange;
                gk.Exchange = exchange.ToString();
                var timeFrame = nup(lstTempThCalls[TabIndex].TimeFrame, lstTempThCalls[TabIndex].TimeFrameLength);
                graphKey.TimeFrame = timeFrame.Item1;
                graphKey.TimeFrameLength = timeFrame.Item2;
                int interval = 0;
                // Interval stays 0 unless TimeFrame is not a DailyIntervals name and contains 'D'.
                // Then it is the number before the first 'D': "5D" becomes "5", giving 5. A
                // TimeFrame of "D" leaves an empty string, Convert.ToInt32 throws, and the catch
                // reports it.
                if (!Enum.IsDefined(typeof(Constants.DailyIntervals), lstTempThCalls[TabIndex].TimeFrame))
                {
                    if (lstTempThCalls[TabIndex].TimeFrame.Contains('D'))
                    {
                        interval = Convert.ToInt32(lstTempThCalls[TabIndex].TimeFrame.Remove(lstTempThCalls[TabIndex].TimeFrame.IndexOf('D')));
                    }
                }
                graphKey.Interval = interval;
                // The key must be registered with the parent before LoadGraph, so the graph that
                // loads is the one for this key.
                anz.AddNewGraphContainerEventHandler(graphKey);
                anz.LoadGraph();
                // Takes the first level signal matched by A. If none matches, an error is raised
                // instead of an exception.
                THTradeDetails detail = TradeHunterLibTradeTiger.Instance.GetAvailableSignals(eStrategyType.Level).FirstOrDefault(A);
                if (detail == null)
                {
                    GeneralEvents.Reference.OnErrorOccurred(this, "TradeHunter Attributes not available");
                    return;
                }
                if (anz.ReturnCurrentMode == WinFormChartConstant.Mode.TradeHunterCalls)
                {
                    var menuItem = (ToolStripMenuItem)aor.DropDownItems.Find(detail.StrategyCode, true).FirstOrDefault();
                    // The Tag is set before SE runs, so the item carries the graph that was just
                    // opened.
                    menuItem.Tag = anz.ReturnOpenedGraph;
                    SE(menuItem, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Works like N, but the time frame and its length come from the library by the call's
        /// StrategyCode. It acts only in TradeHunterLevelCalls mode, on the aos item, through TE.
        /// </summary>
        void O()
        {
            try
            {
                anz = (GraphContainer)Parent;
                GraphKey graphKey = new GraphKey();
                graphKey.ScripCode = lstTempThCalls[TabIndex].ScriptCode.Trim().ToUpper();
                GraphKey gt = graphKey;
                int exchange = lstTempThCalls[TabIndex].Exchange;
                gt.Exchange = exchange.ToString();
                string tf = TradeHunterLibTradeTiger.Instance.GetTimeFrame(lstTempThCalls[TabIndex].StrategyCode);
                string tfl = TradeHunterLibTradeTiger.Instance.GetTimeFrameLength(lstTempThCalls[TabIndex].StrategyCode);
                var wft = nup(tf, tfl);
                graphKey.TimeFrame = wft.Item1;
                graphKey.TimeFrameLength = wft.Item2;
                int interval = 0;
                // Uses the same interval rule as N, applied to the time frame the library
                // returned: "3D" gives 3, a DailyIntervals name or a value without 'D' gives 0.
                if (!Enum.IsDefined(typeof(Constants.DailyIntervals), tf))
                {
                    if (tf.Contains('D'))
                    {
                        interval = Convert.ToInt32(tf.Remove(tf.IndexOf('D')));
                    }
                }
                graphKey.Interval = interval;
                anz.AddNewGraphContainerEventHandler(graphKey);
                anz.LoadGraph();
                THTradeDetails detail = TradeHunterLibTradeTiger.Instance.GetAvailableSignals(eStrategyType.Level).FirstOrDefault(B);
                if (detail == null)
                {
                    GeneralEvents.Reference.OnErrorOccurred(this, "TradeHunter Attributes not available");
                    return;
                }
                if (anz.ReturnCurrentMode == WinFormChartConstant.Mode.TradeHunterLevelCalls)
                {
                    var tstf = (ToolStripMenuItem)aos.DropDownItems.Find(detail.StrategyCode, true).FirstOrDefault();
                    tstf.Tag = anz.ReturnOpenedGraph;
                    TE(tstf, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Checks the item named Tradetype in the menu for the parent's current mode and tags it
        /// with the opened graph. In any mode it then hides tsIGTools and tsUpdate.
        /// </summary>
        public void TickScripType(string Tradetype)
        {
            try
            {
                if (anz.ReturnCurrentMode == WinFormChartConstant.Mode.TradeHunterCalls)
                {
                    // If no item has that name, the next line throws. The catch reports it, and
                    // the two toolbar items stay visible.
                    var callsItem = (ToolStripMenuItem)aor.DropDownItems.Find(Tradetype, true).FirstOrDefault();
                    callsItem.Tag = anz.ReturnOpenedGraph;
                    callsItem.Checked = true;
                }
                else if (anz.ReturnCurrentMode == WinFormChartConstant.Mode.TradeHunterLevelCalls)
                {
                    var levelItem = (ToolStripMenuItem)aos.DropDownItems.Find(Tradetype, true).FirstOrDefault();
                    levelItem.Tag = anz.ReturnOpenedGraph;
                    levelItem.Checked = true;
                }
                tsIGTools.Visible = false;
                tsUpdate.Visible = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Builds the five menus in a fixed order. When the parent is a GraphContainer and the call
        /// is off its UI thread, the work goes to Z through BeginInvoke, which queues it and
        /// returns without waiting. A parent of any other type gets the menus built directly on the
        /// calling thread.
        /// </summary>
        public void ModeMenuCreation()
        {
            try
            {
                var gc = Parent as GraphContainer;
                if (gc != null)
                {
                    if (gc.InvokeRequired)
                    {
                        gc.BeginInvoke(new MethodInvoker(Z));
                    }
                    else
                    {
                        CreateProfileMenus();
                        CreateIndicatorMenus();
                        CreateStrategyMenus();
                        CreateScreenerMenus();
                        CreateSymbolMenus();
                    }
                }
                else
                {
                    CreateProfileMenus();
                    CreateIndicatorMenus();
                    CreateStrategyMenus();
                    CreateScreenerMenus();
                    CreateSymbolMenus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Asks the parent whether a line-extension indicator can be added. A parent that is not a
        /// GraphContainer makes the cast throw, and the catch reports it.
        /// </summary>
        private void UE(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)Parent;
                anz.CanAdd(Constants.ActionName.AddLineExtensionIndicator);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Does the same check as UE, but for a plain indicator.
        /// </summary>
        private void VE(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)Parent;
                anz.CanAdd(Constants.ActionName.AddIndicator);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Calls the parent's new-graph handler directly with null sender and arguments, as if its
        /// own event had fired.
        /// </summary>
        private void WE(object sender, EventArgs e)
        {
            try
            {
                ((GraphContainer)Parent).NewGraphContainer_EventHandler(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Adds to the parent's watch list with a fixed name. When the parent is not a
        /// GraphContainer it does nothing.
        /// </summary>
        private void XE(object sender, EventArgs e)
        {
            try
            {
                var gc = Parent as GraphContainer;
                if (gc != null)
                {
                    gc.AddToWatchList("}??", null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
        /// <summary>
        /// Hands the mouse event to I, with no use of the event arguments.
        /// </summary>
        private void D(object sender, MouseEventArgs e)
        {
            try
            {
                I();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionOccured(this, "", Logger.Logger.GetExceptionDetails(ex));
            }
        }
    }
}
