/*
 * Builds and toggles the chart's option-derived sub-graphs: put-call ratio, volatility, delivery
 * percentage and open interest. Each study gets one zeroed ResultData per candle. Values from
 * dicAdvOptions (or lstdpGraphMaster for delivery percentage) are then written onto the bars their
 * keys map to. The click handlers flip their menu item's Checked state and either add the
 * sub-graph through CarbonCopyUtility or remove it. RunWhenOIChangs refills the study held under
 * "<PCR>" by matching year-month or year keys to candles, guarded by the shared
 * isFutToSpotPriceDiffDataReceived flag. It then raises DataReadCompleteForStudy.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;

using System.Drawing.Drawing2D;

using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;

using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Rebuilds the results of the study held under "&lt;PCR&gt;" from the stored option
        /// values, one entry per candle, then raises DataReadCompleteForStudy; every exception is
        /// logged and swallowed.
        /// </summary>
        private void RunWhenOIChangs()
        {
            try
            {
                GeneralEvents.Reference.OnDebugEvent(this, "GraphContainer:RunWhenOIChangs :: Started");
                if (graphInstContainer.ContainsKey("<PCR>"))
                {
                    IStudy study = graphInstContainer["<PCR>"].Tag as IStudy;
                    // Work continues only while AppReference.Reference.lstRequestComp is empty;
                    // otherwise the method just logs and returns through the reset at the end.
                    if (AppReference.Reference.lstRequestComp.Count == 0)
                    {
                        // Both lookups use a key of the form study code or FutToSpotPriceDiff,
                        // then UnderLyingPriceTime, then UnderLyingPelralixCode. If either key is
                        // already present, the series is left untouched.
                        if (!dicFutToSpotPriceDiffDataReceived.ContainsKey(study.UniquePelralixCode + this.StudyInst.UnderLyingPriceTime + this.StudyInst.UnderLyingPelralixCode))
                        {
                            if (!dicFutToSpotPriceDiffDataReceived.ContainsKey(Constants.StudyType.FutToSpotPriceDiff.ToString() + this.StudyInst.UnderLyingPriceTime + this.StudyInst.UnderLyingPelralixCode))
                            {
                                if (study.ResultData != null)
                                {
                                    lock (study)
                                    {
                                        // The first pass that finds the FutToCashFut key sets the
                                        // flag and goes on to rebuild; if the flag is already set,
                                        // or the key is absent, the method logs and returns.
                                        if (!isFutToSpotPriceDiffDataReceived && dicFutToCashFutDataReceived.ContainsKey(study.UniquePelralixCode + this.StudyInst.UnderLyingPriceTime + this.StudyInst.UnderLyingPelralixCode))
                                        {
                                            isFutToSpotPriceDiffDataReceived = true;
                                        }
                                        else
                                        {
                                            GeneralEvents.Reference.OnDebugEvent(this, string.Format("GraphContainer:RunWhenOIChangs   2 -{0}", isFutToSpotPriceDiffDataReceived));
                                            // Returning here leaves
                                            // isFutToSpotPriceDiffDataReceived as it was, because
                                            // the reset at the end of the method runs only after
                                            // the try/catch finishes.
                                            return;
                                        }
                                    }

                                    // The result list for the study code is emptied after UpdateUI
                                    // so that the loops below can rebuild it with exactly one
                                    // entry per candle, in candle order.
                                    study.UpdateUI(this.StockInfo.Series.Candlebars.ToList());
                                    study.ResultData[study.UniquePelralixCode].Clear();

                                    if (dicAdvOptions.ContainsKey(study.UniquePelralixCode))
                                    {
                                        if (study.Candlebars.Count > 0)
                                        {
                                            GeneralEvents.Reference.OnDebugEvent(this, "GraphContainer:RunWhenOIChangs :: strike price started");
                                            // The sorted copy lets the loops remove consumed
                                            // entries without touching dicAdvOptions, and presents
                                            // keys in ascending string order, which for
                                            // fixed-width years and months is also date order.
                                            SortedDictionary<string, string> sortedoptionDictionary = new SortedDictionary<string, string>(dicAdvOptions[study.UniquePelralixCode]);
                                            // In the year-month branch j never changes, so the
                                            // while loop runs while entries remain and always
                                            // looks at the smallest remaining key.
                                            int j = 0;
                                            // IsInc false means the previous entry is reused on
                                            // the next candle instead of fetching the element at j
                                            // again.
                                            bool IsInc = true;
                                            KeyValuePair<string, string> keyValue = new KeyValuePair<string, string>();
                                            // These three studies use keys of the form year-month;
                                            // the other studies use plain year keys.
                                            if (study.UniquePelralixCode == Constants.StudyType.Pcr.ToString() || study.UniquePelralixCode == Constants.StudyType.Vix.ToString() || study.UniquePelralixCode == Constants.StudyType.Delivery_Percentage.ToString())
                                            {
                                                for (int i = 0; i < study.Candlebars.Count; i++)
                                                {
                                                    study.ResultData[study.UniquePelralixCode].Add(new ResultData(i, study.IndicatorPaneIndex, 0f, false, 0f));
                                                    while (j < sortedoptionDictionary.Count())
                                                    {
                                                        if (IsInc)
                                                        {
                                                            keyValue = sortedoptionDictionary.ElementAtOrDefault(j);
                                                        }
                                                        IsInc = true;

                                                        // A key whose first part is not an integer throws
                                                        // here; the outer catch logs it and the rest of the
                                                        // rebuild is abandoned.
                                                        int currentYear = Convert.ToInt32(keyValue.Key.Split('-')[0]);
                                                        string currentMonth = keyValue.Key.Split('-')[1];

                                                        if (study.Candlebars[i].time_t == currentYear)
                                                        {
                                                            // The month is compared as a string, so the candle's
                                                            // time_str must match the key's month text exactly.
                                                            if (study.Candlebars[i].time_str == currentMonth)
                                                            {
                                                                study.ResultData[study.UniquePelralixCode][i].ObjValue = Convert.ToDouble(keyValue.Value);
                                                                bool removed = sortedoptionDictionary.Remove(keyValue.Key);
                                                                break;
                                                            }

                                                            // The gap is counted in days from the candle's
                                                            // year-month to the entry's. For example, a candle
                                                            // in one month and an entry in the next give roughly
                                                            // 30 days; an entry earlier in the same year gives a
                                                            // negative gap.
                                                            DateTime mon = DateTime.Parse(currentYear + "-" + currentMonth);
                                                            TimeSpan ts = mon - DateTime.Parse(study.Candlebars[i].time_t + "-" + study.Candlebars[i].time_str);
                                                            int diffToCompare = (int)ts.TotalDays;

                                                            // If the candle's futexpdays is below the gap, the
                                                            // candle takes this entry's value and the entry
                                                            // stays for later candles. With futexpdays 10 and a
                                                            // gap of 31, the value is used and kept; with
                                                            // futexpdays 40, the entry is dropped and the next
                                                            // one is tried.
                                                            if (study.Candlebars[i].futexpdays < diffToCompare)
                                                            {
                                                                study.ResultData[study.UniquePelralixCode][i].ObjValue = Convert.ToDouble(keyValue.Value);
                                                                IsInc = false;
                                                                break;
                                                            }
                                                            // The entry is treated as used up for this candle
                                                            // and removed, and the loop tries the next smallest
                                                            // key.
                                                            bool status = sortedoptionDictionary.Remove(keyValue.Key);
                                                        }
                                                        else if (study.Candlebars[i].time_t > currentYear)
                                                        {
                                                            // An entry from an earlier year than the candle can
                                                            // no longer match any later candle, so it is
                                                            // discarded.
                                                            bool status = sortedoptionDictionary.Remove(keyValue.Key);
                                                        }
                                                        else
                                                        {
                                                            // The smallest remaining entry lies in a later year,
                                                            // so this candle keeps its zero value.
                                                            break;
                                                        }
                                                    }
                                                    // The per-pane store receives the same result object
                                                    // at the candle's index.
                                                    study.ResultDataSegregatedPerPane[study.UniquePelralixCode][i] = study.ResultData[study.UniquePelralixCode][i];
                                                }
                                            }
                                            else
                                            {
                                                // Year-keyed studies walk the sorted entries with j.
                                                // Only the first candle of each year gets that
                                                // year's value. With candles 2020, 2020, 2021 and
                                                // keys 2020, 2021, the values land on candles 0 and
                                                // 2, and candle 1 stays zero.
                                                for (int i = 0; i < study.Candlebars.Count; i++)
                                                {
                                                    study.ResultData[study.UniquePelralixCode].Add(new ResultData(i, study.IndicatorPaneIndex, 0f, false, 0f));
                                                    while (j < sortedoptionDictionary.Count())
                                                    {
                                                        keyValue = sortedoptionDictionary.ElementAtOrDefault(j);
                                                        int currentYear = Convert.ToInt32(keyValue.Key);
                                                        if (study.Candlebars[i].time_t == currentYear)
                                                        {
                                                            study.ResultData[study.UniquePelralixCode][i].ObjValue = Convert.ToDouble(keyValue.Value);
                                                            j++;
                                                            break;
                                                        }
                                                        else if (study.Candlebars[i].time_t > currentYear)
                                                        {
                                                            // A key older than the candle's year is skipped and
                                                            // never revisited.
                                                            j++;
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    study.ResultDataSegregatedPerPane[study.UniquePelralixCode][i] = study.ResultData[study.UniquePelralixCode][i];
                                                }
                                            }
                                            // Runs only when option values were mapped above; the
                                            // completion event below is raised even without them.
                                            AddOptionalIndicatorHighLowObject(this, study);
                                            GeneralEvents.Reference.OnDebugEvent(this, "GraphContainer:RunWhenOIChangs :: strike price end");
                                        }
                                    }
                                    // Raised whenever the study had ResultData and the flag checks
                                    // passed, whether or not any option values existed.
                                    if (DataReadCompleteForStudy != null)
                                    {
                                        DataReadCompleteForStudy(study, this.StudyInst);
                                    }
                                }
                            }

                        }
                    }
                }
                GeneralEvents.Reference.OnDebugEvent(this, "GraphContainer:RunWhenOIChangs :: Finished");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorEvent(null, "GraphContainer:RunWhenOIChangs - " + ex.Message + " - " + ex.StackTrace);
            }
            // Reached after normal completion or a caught exception, so the next call starts with
            // the flag cleared.
            isFutToSpotPriceDiffDataReceived = false;
        }


        /// <summary>
        /// Refreshes when any OI data arrives
        /// </summary>
        /// <param name="study"></param>
        public void RefreshOIData(IStudy study)
        {
            // Runs in a fixed order. Delivery-percentage and volatility permissions are evaluated
            // first, then the graph is refreshed and shown from index 0, then secondary graphs are
            // recalculated. Any exception stops the remaining steps and is logged.
            try
            {
                PermissionForDeliveryPercentageCalc();
                PermissionForVolatilityCalc();
                RefreshGraph(-1.0f);

                this.ShowGraphAtIndex(0.0f, false, false);
                CalculateSecondaryGraphs();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorEvent(null, "GraphContainer RefreshOIData() " + ex);
            }
        }

        /// <summary>
        /// Menu Item for Put Call Ratio Graph
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphPutCallRatioClicked(object sender, EventArgs e)
        {
            // The pen stays white unless the sender is a GraphObject whose ToString contains
            // "Model"; any error while reading its style falls back to a new white pen.
            System.Drawing.Pen pen = null;
            try
            {
                pen = new Pen(Color.White);

                try
                {
                    if (sender != null)
                    {
                        if (sender.ToString().Contains("Model"))
                        {
                            GraphObject gridMenu = sender as GraphObject;
                            if (gridMenu != null)
                            {
                                pen.Color = GrapUtil.GetColor(gridMenu.GCode, gridMenu.DotWeight);
                                // A DotSize of zero is replaced by 1 both on the pen and on the
                                // GraphObject itself.
                                pen.Width = gridMenu.DotSize == 0.0f ? (gridMenu.DotSize = 1.0f) : gridMenu.DotSize;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    //Just ignore this error - we will not modify anything 
                    pen = new Pen(Color.White);
                }

                // The menu check state acts as the toggle. Unchecked builds and adds the PCR
                // sub-graph; checked removes it.
                if (!mnuGraph_PutCallRatio.Checked)
                {

                    string title = Constants.StudyType.Pcr.ToString();
                    IStudy pcrPupulateStudy = StudyUtil.CreateFreeDefaultIndicator(title, title);
                    InitializeStudy(pcrPupulateStudy, false);
                    if (pcrPupulateStudy.ResultData != null)
                    {
                        pcrPupulateStudy.UpdateUI(this.StockInfo.Series.Candlebars);

                        int j = 0;

                        // j increments once per candle while ToList runs, so the entries get
                        // indices 0 to n−1 and j ends at n. With three candles, j is 3 afterwards.
                        pcrPupulateStudy.ResultData[pcrPupulateStudy.IndicatorPaneIndex] = pcrPupulateStudy.Candlebars.ToList().Select(X => new ResultData(j++, pcrPupulateStudy.IndicatorPaneIndex, 0f, false, 0f)).ToList();

                        if (dicAdvOptions.ContainsKey(title))
                        {
                            if (pcrPupulateStudy.ResultData[pcrPupulateStudy.IndicatorPaneIndex].Count > 0)
                            {
                                foreach (string key in dicAdvOptions[title].Keys)
                                {
                                    try
                                    {
                                        // Each key is read as an integer and mapped to a bar
                                        // index. A negative index means no bar matches, and a bad
                                        // key is logged and skipped without stopping the loop.
                                        int index = CommonMethods.GetIntradayXaxisIndex(this, Convert.ToInt32(key), string.Empty);
                                        if (index >= 0)
                                        {
                                            pcrPupulateStudy.ResultData[pcrPupulateStudy.IndicatorPaneIndex][index].ObjValue = Convert.ToDouble(dicAdvOptions[title][key]);
                                        }
                                    }
                                    catch (Exception ec)
                                    {
                                        GeneralEvents.Reference.OnErrorEvent(this, "GraphContainer PutCallRatioGraphClicked() - " + ec.Message + " - " + ec.StackTrace);
                                    }
                                }

                                // When live PCR data exists for this underlying, the last candle's
                                // entry is overwritten with its LastValue. Its Index becomes j−1,
                                // which equals that last position because j ends at the candle
                                // count.
                                if (Constants.dicPcrUpdateData.ContainsKey(studyInfo.UnderLyingPriceTime + studyInfo.UnderLyingPelralixCode))
                                {
                                    //fix for not updateing PCR value current candle 
                                    pcrPupulateStudy.ResultData[pcrPupulateStudy.IndicatorPaneIndex][this.StockInfo.Series.Candlebars.Count - 1].Index = j - 1;
                                    pcrPupulateStudy.ResultData[pcrPupulateStudy.IndicatorPaneIndex][this.StockInfo.Series.Candlebars.Count - 1].Name = Constants.StudyType.Pcr.ToString();
                                    pcrPupulateStudy.ResultData[pcrPupulateStudy.IndicatorPaneIndex][this.StockInfo.Series.Candlebars.Count - 1].ObjValue = Convert.ToDouble(Constants.dicPcrUpdateData[studyInfo.UnderLyingPriceTime + studyInfo.UnderLyingPelralixCode].LastValue);
                                }
                            }
                        }
                    }
                    // The sub-graph is added and the menu checked even when ResultData was null;
                    // an exception anywhere above skips both.
                    string key1 = CarbonCopyUtility.AddSubGraphIndicatorWithColor(this, pcrPupulateStudy, pen, pen, pen_cum, true);

                    mnuGraph_PutCallRatio.Checked = true;
                }
                else
                {
                    mnuGraph_PutCallRatio.Checked = false;
                    // Removal uses the Pcr study name, the same name given to the study when it
                    // was created.
                    CarbonCopyUtility.RemoveImportedGraphEx(this, Constants.StudyType.Pcr.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorEvent(this, "GraphContainer PutCallRatioGraphClicked() - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Calculates Volatility when preference is checked for volatility
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphVolatilityClicked(object sender, EventArgs e)
        {
            try
            {
                Pen pen = new Pen(Color.White);
                try
                {
                    // There is no null check here. A null sender throws inside this inner try, and
                    // the handler continues with a white pen.
                    if (sender.ToString().Contains("Model"))
                    {
                        GraphObject gridMenu = sender as GraphObject;
                        if (gridMenu != null)
                        {
                            pen.Color = GrapUtil.GetColor(gridMenu.GCode, gridMenu.DotWeight);
                            pen.Width = gridMenu.DotSize == 0.0f ? (gridMenu.DotSize = 1.0f) : gridMenu.DotSize;
                        }
                    }
                }
                catch (Exception)
                {
                    //Just ignore this error - we will not modify anything 
                    pen = new Pen(Color.White);
                }


                // Same toggle as the PCR handler, for the Vix study, without the live
                // current-candle override.
                if (!mnuGraph_Volatility.Checked)
                {
                    string title = Constants.StudyType.Vix.ToString();
                    IStudy volatilityPopulate = StudyUtil.CreateFreeDefaultIndicator(title, title);
                    InitializeStudy(volatilityPopulate, false);
                    if (volatilityPopulate.ResultData != null)
                    {
                        volatilityPopulate.UpdateUI(this.StockInfo.Series.Candlebars);

                        int j = 0;

                        // One zeroed entry per candle, indexed 0 to n−1 through the j counter.
                        volatilityPopulate.ResultData[volatilityPopulate.IndicatorPaneIndex] = volatilityPopulate.Candlebars.ToList().Select(X => new ResultData(j++, volatilityPopulate.IndicatorPaneIndex, 0f, false, 0f)).ToList();

                        if (dicAdvOptions.ContainsKey(title))
                        {
                            if (volatilityPopulate.ResultData[volatilityPopulate.IndicatorPaneIndex].Count > 0)
                            {
                                foreach (string key in dicAdvOptions[title].Keys)
                                {
                                    try
                                    {
                                        int index = CommonMethods.GetIntradayXaxisIndex(this, Convert.ToInt32(key), string.Empty);
                                        if (index >= 0)
                                        {
                                            volatilityPopulate.ResultData[volatilityPopulate.IndicatorPaneIndex][index].ObjValue = Convert.ToDouble(dicAdvOptions[title][key]);
                                        }
                                    }
                                    catch (Exception ec)
                                    {
                                        GeneralEvents.Reference.OnErrorEvent(this, "GraphContainer PutCallRatioGraphClicked() - " + ec.Message + " - " + ec.StackTrace);
                                    }
                                }
                            }
                        }
                    }

                    // The volatility sub-graph is drawn with pen_field as its second pen, unlike
                    // the PCR graph, which passes the same pen twice.
                    string key1 = CarbonCopyUtility.AddSubGraphIndicatorWithColor(this, volatilityPopulate, pen, pen_field, pen_cum, true);

                    mnuGraph_Volatility.Checked = true;
                }
                else
                {
                    mnuGraph_Volatility.Checked = false;
                    CarbonCopyUtility.RemoveImportedGraphEx(this, Constants.StudyType.Vix.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorEvent(null, "GraphContainer PutCallRatioGraphClicked() - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds the open interest graph to the chart.
        /// </summary>
        /// <param name="paneIndex"></param>
        /// <param name="graphKey"></param>
        /// <param name="pen"></param>
        private void AddOpenInterestGraph(int paneIndex, string graphKey, Pen pen)
        {
            try
            {
                string title = Constants.StudyType.Open_Interest.ToString();
                // Unlike the menu handlers, this path does not toggle a menu item. The caller
                // chooses the pane index and graph key.
                IStudy openInterestStudy = StudyUtil.CreateFreeDefaultIndicator(title, title);
                InitializeStudy(openInterestStudy, false);
                // Fills the study before it is added, so the sub-graph starts with the stored
                // open-interest values.
                PopulateStudyResult(title, openInterestStudy);
                string key = CarbonCopyUtility.AddSubGraphIndicatorWithColor(this, openInterestStudy, pen, pen, pen_cum, false, paneIndex, graphKey);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorEvent(null, "GraphContainer AddOpenInterestGraph() - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fills the result data of the study with the stored values.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="study"></param>
        private void PopulateStudyResult(string title, IStudy study)
        {
            try
            {
                if (study.ResultData != null)
                {
                    study.UpdateUI(this.StockInfo.Series.Candlebars);

                    int j = 0;

                    // Builds n zeroed entries and then one more, so ResultData holds n+1 entries
                    // with indices 0 to n. With three candles, the indices are 0 to 3 and j ends
                    // at 4.
                    study.ResultData[study.IndicatorPaneIndex] = study.Candlebars.ToList().Select(X => new ResultData(j++, study.IndicatorPaneIndex, 0f, false, 0f)).ToList();
                    study.ResultData[study.IndicatorPaneIndex].Add(new ResultData(j++, study.IndicatorPaneIndex, 0f, false, 0f));

                    int currentIndex = 0;
                    foreach (ResultData result in study.ResultData[study.IndicatorPaneIndex])
                    {
                        // Inserting from position 0 puts the new entries ahead of anything already
                        // in the per-pane list, pushing older entries back.
                        study.ResultDataSegregatedPerPane[study.IndicatorPaneIndex].Insert(currentIndex, result);
                        currentIndex++;
                    }
                    // A further fresh entry with index j goes at position j, so the per-pane list
                    // gains n+2 entries in total; with three candles, the extra one has index 4.
                    study.ResultDataSegregatedPerPane[study.IndicatorPaneIndex].Insert(j, new ResultData(j, study.IndicatorPaneIndex, 0f, false, 0f));

                    if (dicAdvOptions.ContainsKey(title))
                    {
                        if (study.ResultData[study.IndicatorPaneIndex].Count > 0)
                        {
                            foreach (string key in dicAdvOptions[title].Keys)
                            {
                                try
                                {
                                    // Keys map to bar indices as in the other handlers. A negative
                                    // index skips the key, and a conversion failure is logged per
                                    // key.
                                    int index = CommonMethods.GetIntradayXaxisIndex(this, Convert.ToInt32(key), string.Empty);
                                    if (index >= 0)
                                    {
                                        study.ResultData[study.IndicatorPaneIndex][index].ObjValue = Convert.ToDouble(dicAdvOptions[title][key]);
                                        // The per-pane entry at the same index gets the same
                                        // value, so both stores agree for mapped bars.
                                        study.ResultDataSegregatedPerPane[study.IndicatorPaneIndex][index].ObjValue = Convert.ToDouble(dicAdvOptions[title][key]);
                                    }
                                }
                                catch (Exception ec)
                                {
                                    GeneralEvents.Reference.OnErrorEvent(this, "GraphContainer AddOpenInterestGraph() - " + ec.Message + " - " + ec.StackTrace);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorEvent(this, "GraphContainer PopulateStudyResult() " + ex.ToString());
            }
        }

        /// <summary>
        /// Menu item checking for Menu Item Delivery Percentage
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphDeliveryPercentageClicked(object sender, EventArgs e)
        {
            try
            {
                System.Drawing.Pen pen = new Pen(Color.White);
                try
                {
                    // As in the volatility handler, a null sender throws here and leaves the pen
                    // white.
                    if (sender.ToString().Contains("Model"))
                    {
                        GraphObject gridMenu = sender as GraphObject;
                        if (gridMenu != null)
                        {
                            pen.Color = GrapUtil.GetColor(gridMenu.GCode, gridMenu.DotWeight);
                            pen.Width = gridMenu.DotSize == 0.0f ? (gridMenu.DotSize = 1.0f) : gridMenu.DotSize;
                        }
                    }
                }
                catch (Exception)
                {
                    //Just ignore this error - we will not modify anything 
                    pen = new Pen(Color.White);
                }

                if (!mnuGraph_DeliveryPercentage.Checked)
                {
                    string title = Constants.StudyType.Delivery_Percentage.ToString();
                    IStudy deliveryPercentagePopulate = StudyUtil.CreateFreeDefaultIndicator(title, title);
                    InitializeStudy(deliveryPercentagePopulate, false);
                    if (deliveryPercentagePopulate.ResultData != null)
                    {
                        // ResultData stays locked while it is replaced and filled, so other code
                        // locking on the same object waits for a complete list.
                        lock (deliveryPercentagePopulate.ResultData)
                        {
                            deliveryPercentagePopulate.UpdateUI(this.StockInfo.Series.Candlebars);

                            int j = 0;

                            deliveryPercentagePopulate.ResultData[deliveryPercentagePopulate.IndicatorPaneIndex] = deliveryPercentagePopulate.Candlebars.ToList().Select(X => new ResultData(j++, deliveryPercentagePopulate.IndicatorPaneIndex, 0f, false, 0f)).ToList();

                            if (deliveryPercentagePopulate.ResultData[deliveryPercentagePopulate.IndicatorPaneIndex].Count > 0)
                            {
                                lstdpGraphMaster.ForEach(delegate (DeliveryPercentageGraphMaster dpg)
                                {
                                    // The bar index computed from each item's NseDate is stored
                                    // back on the item as pResultBarIndex, changing
                                    // lstdpGraphMaster as a side effect.
                                    dpg.pResultBarIndex = CardArranger.GetIntradayXaxisIndex(this.ucGraph, dpg.NseDate, -1, string.Empty);
                                    if (dpg.pResultBarIndex >= 0)
                                    {
                                        // Only items that map to a bar (index 0 or more) get a
                                        // value; an exception thrown here skips adding the graph
                                        // and checking the menu.
                                        deliveryPercentagePopulate.ResultData[deliveryPercentagePopulate.IndicatorPaneIndex][dpg.pResultBarIndex].ObjValue = dpg.pGraphValue;
                                    }
                                });
                            }
                        }
                    }

                    // Delivery percentage is drawn with pen_field and pen_delivery as its second
                    // and third pens.
                    string key = CarbonCopyUtility.AddSubGraphIndicatorWithColor(this, deliveryPercentagePopulate, pen, pen_field, pen_delivery, true);
                    mnuGraph_DeliveryPercentage.Checked = true;

                }
                else
                {
                    // Unchecking removes the sub-graph by the Delivery_Percentage study name.
                    mnuGraph_DeliveryPercentage.Checked = false;
                    CarbonCopyUtility.RemoveImportedGraphEx(this, Constants.StudyType.Delivery_Percentage.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorEvent(null, "GraphContainer DeliveryPercentageGraphClicked() ==" + ex.Message + " - " + ex.StackTrace);
            }
        }


    }
}
