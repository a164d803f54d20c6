/*
 * Restores the drawing and alert tools saved for a chart from a binary file in the tools folder
 * and rebuilds the container's visible tool list from them. GetToolFromOtoolHolder is the entry
 * point: when the container's LastKey differs from its current symbol-plus-periodicity key, it
 * calls DeserializeGraphToolobj to reload oToolHolder, then filters that holder into lstTools.
 * DeserializeGraphToolobj also folds the alerts in liTool into lstTools, picking those that match
 * the chart's periodicity, exchange and chart mode. The static
 * DeserializeGraphToolobjForZoneAlertOrder reads the same file format but returns a filtered list
 * and leaves any container untouched. On a failed read, both loaders log the error and delete the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using Pelralix.TradeTiger.Global;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Tools;
using A;
namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder : List<ITool>
    {
        /// <summary>
        /// Replaces gc.oToolHolder with the tools stored for gc's key, then merges matching alerts
        /// from liTool into gc.lstTools. It does not return a value and does not rethrow: every
        /// failure is logged.
        /// </summary>
        private void DeserializeGraphToolobj(GraphContainer gc)
        {
            // Collects the liTool alerts that pass the chart filters below; they are handed to
            // MergeAlertTools at the end.
            List<ITradeAlertNew> tools = new List<ITradeAlertNew>();
            // Periodicity is a string here, so the key is plain concatenation: symbol "ABC" with
            // periodicity "5" gives "ABC5". The same key, plus a fixed suffix, names the file.
            var graphKey = string.Concat(gc.GraphKey.SymbolFullName, gc.GraphKey.Periodicity);
            // LastKey is set before the file is read, so GetToolFromOtoolHolder treats this key as
            // loaded even when the file is missing or unreadable, and does not retry until the key
            // changes.
            gc.LastKey = graphKey;
            string toolPath = string.Concat(FoldersPath.Reference.ToolsFolder, graphKey, JJG.A(48110));
            if (File.Exists(toolPath))
            {
                // Taking serialProcess serializes this read with any other code that locks the
                // same object, so the file is not read while it is being rewritten elsewhere.
                lock (serialProcess)
                {
                    using (Stream stream = File.Open(toolPath, FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            // The holder is emptied before deserializing, so a failed read leaves
                            // it empty rather than holding tools from the previous chart.
                            gc.oToolHolder.Clear();
                            LatestToolHolder deserializing = (LatestToolHolder)new BinaryFormatter().Deserialize(stream);
                            if (deserializing != null)
                            {
                                // Each stored tool is kept only if it belongs to this chart; the
                                // rest are logged and dropped.
                                if (deserializing.Count > 0)
                                {
                                    foreach (ITool tool in deserializing)
                                    {
                                        // A tool saved without a symbol is adopted by this chart:
                                        // it is stamped with the current symbol and periodicity
                                        // before it is added.
                                        if (string.IsNullOrEmpty(tool.SymbolFullName))
                                        {
                                            tool.SymbolFullName = gc.GraphKey.SymbolFullName;
                                            tool.Periodicity = gc.GraphKey.Periodicity;
                                            gc.oToolHolder.Add(tool);
                                        }
                                        else if ((tool.SymbolFullName != null) && (tool.SymbolFullName == gc.GraphKey.SymbolFullName) && (tool.Periodicity == gc.GraphKey.Periodicity))
                                            gc.oToolHolder.Add(tool);
                                        else
                                            GeneralEvents.Reference.LogInfo(null, string.Concat(new string[] { JJG.A(48498), tool.ToolType.ToString(), JJG.A(48244), tool.SymbolFullName, JJG.A(48267), tool.Periodicity, JJG.A(48292), gc.GraphKey.SymbolFullName, JJG.A(48327), gc.GraphKey.Periodicity }));
                                    }
                                }
                            }
                            // Clears each LetterNew's lblEditWindow reference; it is not restored
                            // from the file.
                            gc.oToolHolder.ForEach((item) => { if (item is LetterNew) ((LetterNew)item).lblEditWindow = null; });

                        }
                        catch (TargetInvocationException tie)
                        {
                            // Every catch branch does the same thing: it logs the exception,
                            // empties lstTools, closes the stream and deletes the file. The stream
                            // is closed first because the file cannot be deleted while this handle
                            // is still open on it.
                            GeneralEvents.Reference.LogException(null, string.Concat(tie.Message, JJG.A(1008), tie.ToString()));
                            gc.lstTools.Clear();
                            stream.Close();
                            File.Delete(toolPath);
                        }
                        catch (ApplicationException ex)
                        {
                            GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                            gc.lstTools.Clear();
                            stream.Close();
                            File.Delete(toolPath);
                        }
                        catch (ArgumentNullException ex)
                        {
                            GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                            gc.lstTools.Clear();
                            stream.Close();
                            File.Delete(toolPath);
                        }
                        catch (SerializationException ex)
                        {
                            // Unlike the other branches, this log entry contains only
                            // ex.ToString(), without the message prefix.
                            GeneralEvents.Reference.LogException(null, ex.ToString());
                            gc.lstTools.Clear();
                            stream.Close();
                            File.Delete(toolPath);
                        }
                        catch (SecurityException ex)
                        {
                            GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                            gc.lstTools.Clear();
                            stream.Close();
                            File.Delete(toolPath);
                        }
                        catch (InvalidOperationException ex)
                        {
                            GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                            gc.lstTools.Clear();
                            stream.Close();
                            File.Delete(toolPath);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                            gc.lstTools.Clear();
                            stream.Close();
                            File.Delete(toolPath);
                        }
                        finally
                        {
                            {
                                // The stream is also disposed by the enclosing using block, so
                                // this is a second disposal; disposing a Stream twice is harmless.
                                if (stream != null)
                                    stream.Dispose();
                            }
                        }
                    }
                }
                // This runs after the lock is released. When at least one letter has
                // TradeLineInMktPsotion set, every letter has its edit-window and stop label
                // references cleared.
                if (gc.oToolHolder.OfType<LetterNew>().Count((item) => item.TradeLineInMktPsotion != null) > 0)
                {
                    gc.oToolHolder.OfType<LetterNew>().ToList().ForEach(z => z.lblEditWindow = null);
                    gc.oToolHolder.OfType<LetterNew>().ToList().ForEach(m => m.lblStopExist = null);
                }
                // Letters whose saved size is zero in either dimension get a size computed from
                // their text, and their color is reset to black.
                try
                {
                    foreach (LetterNew item in gc.oToolHolder.OfType<LetterNew>())
                    {
                        if (item.Width == 0 || item.Height == 0)
                        {
                            // A throwaway Control supplies a Graphics object for measuring; both
                            // are disposed when the block ends. MeasureString returns floats, and
                            // the cast truncates them, so 42.7 by 15.9 becomes 42 by 15.
                            using (Control measureControl = new Control())
                            using (Graphics measureGraphics = measureControl.CreateGraphics())
                            {
                                System.Drawing.SizeF size = measureGraphics.MeasureString(item.Text, item.Font);
                                item.Width = (int)size.Width;
                                item.Height = (int)size.Height;
                            }
                            item.ForeColorArgb = Color.Black.ToArgb();
                        }
                    }
                    // Runs after the size fix-up and inside the same try block, so an exception
                    // from the measuring loop skips this call.
                    this.AssignGraphContainer(gc);
                    int num = gc.oToolHolder.RemoveAll((item) => ((LetterNew)item).EditWindowShown = false);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogException(null, string.Concat(JJG.A(48615), ex.ToString()));
                }
            }
            else
            {
                // Without a saved file, the chart starts with no stored tools and an empty visible
                // list.
                gc.oToolHolder.Clear();
                gc.lstTools.Clear();
            }
            // Only the first of the four zone flags that is set takes effect. Each branch scans
            // the LatestStandardAlert and LatestAlert items in liTool. For each alert list whose
            // exchange is one of three values, it makes sure one fixed exchange is in the alert's
            // Exchanges. It then adds the alert to lstTools unless lstTools already holds a
            // notifying INotifyCommand of that branch's NotifyType (2, 5, 7 or 11).
            if (Constants.IsZoneAnalysis1)
            {
                foreach (ITradeAlertNew alertNew in liTool)
                    if ((alertNew.ToolType == Constants.ToolType.LatestStandardAlert) || (alertNew.ToolType == Constants.ToolType.LatestAlert))
                    {
                        foreach (AlertList oAlert in alertNew.AlertLists)
                        {
                            if ((oAlert.Exchange == JJG.A(39977)) || (oAlert.Exchange == JJG.A(46738)) || (oAlert.Exchange == JJG.A(35931)))
                            {
                                if (!alertNew.Exchanges.Contains(JJG.A(39977)))
                                    alertNew.Exchanges.Add(JJG.A(39977));

                                // This check looks only for a notifying tool of type 2, not for
                                // the alert itself, so the same alert is added once for each of
                                // its alert lists that matches.
                                if (gc.lstTools.Count(m => (m is INotifyCommand) && (((INotifyCommand)m).IsNotify == true) && (((INotifyCommand)m).NotifyType == 2)) == 0)
                                    gc.lstTools.Add(alertNew);
                            }
                        }
                    }
            }
            else if (Constants.IsZoneAnalysis2)
            {
                // Same pattern as the branch above, with different exchange values and NotifyType
                // 5.
                foreach (ITradeAlertNew alertNew in liTool)
                    if ((alertNew.ToolType == Constants.ToolType.LatestStandardAlert) || (alertNew.ToolType == Constants.ToolType.LatestAlert))
                    {
                        foreach (AlertList oAlert in alertNew.AlertLists)
                        {
                            if ((oAlert.Exchange == JJG.A(39977)) || (oAlert.Exchange == JJG.A(48628)) || (oAlert.Exchange == JJG.A(35931)))
                            {
                                if (!alertNew.Exchanges.Contains(JJG.A(5219)))
                                    alertNew.Exchanges.Add(JJG.A(5219));

                                if (gc.lstTools.Count(m => (m is INotifyCommand) && (((INotifyCommand)m).IsNotify == true) && (((INotifyCommand)m).NotifyType == 5)) == 0)
                                    gc.lstTools.Add(alertNew);
                            }
                        }
                    }
            }
            else if (Constants.IsZoneAnalysis3)
            {
                // Same pattern, checking for NotifyType 7.
                foreach (ITradeAlertNew alertNew in liTool)
                    if ((alertNew.ToolType == Constants.ToolType.LatestStandardAlert) || (alertNew.ToolType == Constants.ToolType.LatestAlert))
                    {
                        foreach (AlertList oAlert in alertNew.AlertLists)
                        {
                            if ((oAlert.Exchange == JJG.A(48635)) || (oAlert.Exchange == JJG.A(48628)) || (oAlert.Exchange == JJG.A(39977)))
                            {
                                if (!alertNew.Exchanges.Contains(JJG.A(48635)))
                                    alertNew.Exchanges.Add(JJG.A(48635));

                                if (gc.lstTools.Count(m => (m is INotifyCommand) && (((INotifyCommand)m).IsNotify == true) && (((INotifyCommand)m).NotifyType == 7)) == 0)
                                    gc.lstTools.Add(alertNew);
                            }
                        }
                    }
            }
            else if (Constants.IsZoneAnalysis4)
            {
                // Same pattern, checking for NotifyType 11; GetToolFromOtoolHolder and
                // GetToolsForGraphKey also screen out tools of this type.
                foreach (ITradeAlertNew alertNew in liTool)
                    if ((alertNew.ToolType == Constants.ToolType.LatestStandardAlert) || (alertNew.ToolType == Constants.ToolType.LatestAlert))
                    {
                        foreach (AlertList oAlert in alertNew.AlertLists)
                        {
                            if ((oAlert.Exchange == JJG.A(48635)) || (oAlert.Exchange == JJG.A(48628)) || (oAlert.Exchange == JJG.A(29918)))
                            {
                                if (!alertNew.Exchanges.Contains(JJG.A(29918)))
                                    alertNew.Exchanges.Add(JJG.A(29918));

                                if (gc.lstTools.Count(m => (m is INotifyCommand) && (((INotifyCommand)m).IsNotify == true) && (((INotifyCommand)m).NotifyType == 11)) == 0)
                                    gc.lstTools.Add(alertNew);
                            }
                        }
                    }
            }
            try
            {
                if (liTool != null)
                {
                    if (liTool.Count > 0)
                    {
                        // Alert lists without ChartInfo are skipped. Every other list first goes
                        // through UpdateAlertChart and is then tested against the chart.
                        foreach (ITradeAlertNew tool2 in liTool)
                        {
                            foreach (AlertList Analysis in tool2.AlertLists)
                            {
                                if (Analysis.ChartInfo != null)
                                {
                                    var gkAlert = Analysis.ChartInfo.GraphKey;
                                    UpdateAlertChart(gc, Analysis);
                                    // A single-exchange alert needs the same periodicity and
                                    // exchange as the alert's chart. The alert types listed below
                                    // also need the same chart mode. The first alert list that
                                    // passes adds the tool and breaks out of the inner loop, so
                                    // each such tool is added at most once. Every path in this
                                    // block either continues or breaks, so the code after it runs
                                    // only for multi-exchange tools.
                                    if (!tool2.IsMultiExchange)
                                    {
                                        if ((gc.GraphKey.Periodicity != gkAlert.Periodicity || tool2.Exchange != gkAlert.Exchange))
                                            continue;

                                        if (tool2.ToolType == Constants.ToolType.LatestStandardAlert || tool2.ToolType == Constants.ToolType.LatestAlert || tool2.ToolType == Constants.ToolType.continousalert || tool2.ToolType == Constants.ToolType.OHLCAlert || tool2.ToolType == Constants.ToolType.CommonAlert)
                                        {
                                            if (Analysis.ChartMode != gc.ChartMode.ToString())
                                                continue;
                                            tools.Add(tool2);
                                            break;
                                        }
                                        else
                                        {
                                            tools.Add(tool2);
                                            break;
                                        }
                                    }
                                    // A multi-exchange alert matches on periodicity and on this
                                    // chart's exchange being in its Exchanges. A null ChartMode
                                    // counts as a match, but not for the two LatestAlert types,
                                    // which need the mode to be equal. There is no break here, so
                                    // the tool is added once for each matching alert list.
                                    if (gc.GraphKey.Periodicity == gkAlert.Periodicity)
                                    {
                                        if (!tool2.Exchanges.Contains(gc.GraphKey.Exchange))
                                            continue;

                                        if (Analysis.ChartMode == gc.ChartMode.ToString() || Analysis.ChartMode == null)
                                        {
                                            if ((tool2.ToolType == Constants.ToolType.LatestStandardAlert) || (tool2.ToolType == Constants.ToolType.LatestAlert))
                                            {
                                                if (Analysis.ChartMode == gc.ChartMode.ToString())
                                                    tools.Add(tool2);
                                            }
                                            else
                                                tools.Add(tool2);
                                        }
                                    }
                                }
                            }
                        }
                        // The merge is skipped when liTool is null or empty, leaving lstTools as
                        // set above.
                        gc.MergeAlertTools(gc.lstTools, tools);
                    }
                }
            }

            catch (ArgumentException ax)
            {
                GeneralEvents.Reference.LogException(null, string.Concat(JJG.A(48640), ax.Message, JJG.A(1008), ax.ToString()));
            }
            catch (Exception ddd)
            {
                GeneralEvents.Reference.LogException(null, string.Concat(JJG.A(48640), ddd.Message, JJG.A(1008), ddd.ToString()));
            }
        }
        /// <summary>
        /// Reads the same per-key tool file without a lock and without touching any GraphContainer.
        /// It returns the tools GetToolsForGraphKey keeps for gk. If the file is missing or the
        /// read fails, it returns an empty list; a failed read also deletes the file.
        /// </summary>
        public static List<ITool> DeserializeGraphToolobjForZoneAlertOrder(GraphKey gk)
        {
            string graphKey = string.Concat(gk.SymbolFullName, gk.Periodicity);
            string toolPath = string.Concat(FoldersPath.Reference.ToolsFolder, graphKey, JJG.A(48110));
            List<ITool> forSerializedGraph = new List<ITool>();
            if (File.Exists(toolPath))
            {
                using (Stream stream = File.Open(toolPath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        LatestToolHolder deserializing = (LatestToolHolder)new BinaryFormatter().Deserialize(stream);
                        // If Deserialize yields null, this line throws a NullReferenceException,
                        // which the general catch below handles like any other failure, so the
                        // file is deleted.
                        forSerializedGraph = deserializing.GetToolsForGraphKey(deserializing, gk);
                    }
                    catch (TargetInvocationException tie)
                    {
                        // As in DeserializeGraphToolobj, each branch logs the exception, then
                        // closes the stream so the file can be deleted.
                        GeneralEvents.Reference.LogException(null, string.Concat(tie.Message, JJG.A(1008), tie.ToString()));
                        stream.Close();
                        File.Delete(toolPath);
                    }
                    catch (ApplicationException ex)
                    {
                        GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                        stream.Close();
                        File.Delete(toolPath);
                    }
                    catch (ArgumentNullException ex)
                    {
                        GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                        stream.Close();
                        File.Delete(toolPath);
                    }
                    catch (SerializationException ex)
                    {
                        GeneralEvents.Reference.LogException(null, ex.ToString());
                        stream.Close();
                        File.Delete(toolPath);
                    }
                    catch (SecurityException ex)
                    {
                        GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                        stream.Close();
                        File.Delete(toolPath);
                    }
                    catch (InvalidOperationException ex)
                    {
                        GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                        stream.Close();
                        File.Delete(toolPath);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.LogException(null, string.Concat(ex.Message, JJG.A(1008), ex.ToString()));
                        stream.Close();
                        File.Delete(toolPath);
                    }
                }
            }
            return forSerializedGraph;
        }
        /// <summary>
        /// Rebuilds oGraphContainer.lstTools from oToolHolder, reloading the holder from disk when
        /// the chart's symbol or periodicity has changed since the last load. Exceptions are logged
        /// and not rethrown.
        /// </summary>
        public void GetToolFromOtoolHolder(GraphContainer oGraphContainer)
        {
            try
            {
                // A null holder is only logged here; execution continues.
                if (oGraphContainer.oToolHolder == null)
                    GeneralEvents.Reference.LogInfo(JJG.A(48681), JJG.A(48702));

                // Outside MyAnalysis and StockInvestor modes, no tools are loaded. The holder is
                // only emptied when the key has changed, and LastKey is left as it was.
                if (oGraphContainer.ChartMode != WinFormChartConstant.Mode.MyAnalysis && oGraphContainer.ChartMode != WinFormChartConstant.Mode.StockInvestor)
                {
                    if (oGraphContainer.LastKey != string.Concat(oGraphContainer.GraphKey.SymbolFullName, oGraphContainer.GraphKey.Periodicity))
                        oGraphContainer.oToolHolder.Clear();
                    return;
                }
                if (oGraphContainer.LastKey != string.Concat(oGraphContainer.GraphKey.SymbolFullName, oGraphContainer.GraphKey.Periodicity))
                {
                    DeserializeGraphToolobj(oGraphContainer);
                    // If the reload finds no tools, the method returns early, leaving lstTools,
                    // ToolIndex and the timers as they were.
                    if (oGraphContainer.oToolHolder.Count == 0) return;
                }
                // New tools are numbered one past the highest number already in the holder, so new
                // numbers never repeat existing ones.
                oGraphContainer.ToolIndex = GetLastToolNumber(oGraphContainer.oToolHolder) + 1;

                // Keeps every tool that is not an INotifyCommand, plus INotifyCommands that are
                // not notifying and are not NotifyType 11.
                oGraphContainer.lstTools = oGraphContainer.oToolHolder.Where(m => (m as INotifyCommand) == null || (((INotifyCommand)m).IsNotify == false && ((INotifyCommand)m).NotifyType != 11)).ToList();

                // Adds back Target1New items on this chart's exchange, symbol and periodicity
                // whose GraphIdentifier is not yet in lstTools, so duplicates are not added.
                foreach (Target1New item in oGraphContainer.oToolHolder.OfType<Target1New>())
                {
                    if (item.Exchange == oGraphContainer.GraphKey.Exchange)
                    {
                        if (oGraphContainer.lstTools.Count(m => m.GraphIdentifier == item.GraphIdentifier) == 0)
                        {
                            if (item.SymbolFullName == oGraphContainer.GraphKey.SymbolFullName)
                            {

                                if (oGraphContainer.GraphKey.Periodicity == item.Periodicity)
                                {
                                    oGraphContainer.lstTools.Add(item);
                                }
                            }
                        }
                    }
                }
                // The loop runs over a copy so that entries can be removed from lstTools during
                // iteration. Single-exchange tools from another exchange are removed;
                // multi-exchange tools stay.
                foreach (ITool tz in oGraphContainer.lstTools.ToList())
                {
                    if (!tz.IsMultiExchange)
                    {
                        if (tz.Exchange != oGraphContainer.GraphKey.Exchange)
                        {
                            oGraphContainer.lstTools.Remove(tz);
                        }
                    }
                }

                oGraphContainer.RefreshToolList();


                // The container's letobj is appended only when lstTools holds no notifying tool
                // and letobj is set.
                if (oGraphContainer.lstTools.Count(m => (m as INotifyCommand) != null && ((INotifyCommand)m).IsNotify) == 0 && oGraphContainer.letobj != null)
                    oGraphContainer.lstTools.Add(oGraphContainer.letobj);

                // The timer fill receives the final list, after filtering and after letobj has
                // been added.
                oGraphContainer.FillTimerDel(oGraphContainer.lstTools);

            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.LogException(null, string.Concat(JJG.A(48803), ex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(null, string.Concat(JJG.A(48852), ex.ToString()));
            }
        }
        /// <summary>
        /// Filters holder (not necessarily this instance) down to the tools for gk.
        /// </summary>
        private List<ITool> GetToolsForGraphKey(LatestToolHolder holder, GraphKey gk)
        {
            List<ITool> byResolution = new List<ITool>();
            try
            {
                // An item is kept when its GraphIdentifier equals gk.GetGraphIdentifier(), which
                // is called once per item, and when it is either not an INotifyCommand or is not
                // notifying and is not NotifyType 11. This is the same notify rule
                // GetToolFromOtoolHolder applies.
                byResolution = holder.Where(m => m.GraphIdentifier == gk.GetGraphIdentifier() && ((m as INotifyCommand) == null || ((((INotifyCommand)m).IsNotify == false) && ((INotifyCommand)m).NotifyType != 11))).ToList();
                // Iterates over a copy so removals are safe. A tool on another exchange is removed
                // unless it is multi-exchange.
                foreach (ITool tz in byResolution.ToList())
                {
                    if (!tz.IsMultiExchange)
                    {
                        if (tz.Exchange != gk.Exchange)
                        {
                            byResolution.Remove(tz);

                        }
                    }
                }
                return byResolution;
            }
            catch (Exception ex)
            {
                // If the Where query throws, byResolution is still the empty list. If a removal
                // throws, it is partly filtered. Either way, that list is returned.
                GeneralEvents.Reference.LogException(this, ex.ToString());
                return byResolution;
            }
        }

    }
}
