/*
 * Switches the chart to a new scrip according to an exchange code, then refreshes the attached
 * sub-studies and their context-menu items, notifies listeners with the updated GraphKey and
 * redraws. The sub-studies are looked up in graphInstContainer, which is keyed by tag and holds
 * GraphDesigner entries whose Param is the IStudy. Saved per-indicator visibility is read from
 * dicAdvOptions, a map from study tag to indicator name to a boolean string. The same refresh
 * pattern serves the timer handler, the price-difference refresh and the five-day and daily view
 * switches: rebind to BaseStudy.DataProvider.ItemList, rebuild ResultData from GraphDataItems,
 * then reapply visibility.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Research;
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Threading;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using static Pelralix.TradeTiger.Chart.WinFormChartConstant;

    public partial class GraphContainer
    {
        /// <summary>
        /// Clears IsLoadChartContainer first and never sets it back, so it stays false after this
        /// call. Then the base container is found and told to check its back-data calculation, and
        /// the chart is cleared if the key is empty. Next one branch runs for cash, derivatives,
        /// the other exchange code or currency. Finally OnChangeScrip is raised and the container
        /// is shown and redrawn.
        /// </summary>
        public void ChangeScripForChartBook( string excode)
        {
            try
            {
                IsLoadChartContainer = false;

                GraphBaseContainer baseContainer = null;
                // The base container is the control three parents up; the as cast leaves it null
                // when that control is not a GraphBaseContainer, and both call sites below skip on
                // null.
                if (InvokeRequired)
                {
                    this.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate()
                   {
                       baseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                   }));
                }
                else
                {
                    baseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                }
                // When invoked off the UI thread, the lookup above is only queued, so
                // baseContainer is usually still null here; the queued call below must run after
                // the lookup queued before it, and it is null-checked there as on the UI thread.
                if (InvokeRequired)
                {
                    this.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate()
                   {
                       if (baseContainer != null)
                           baseContainer.CheckBackDataCalStatus();
                   }));
                }
                else if (baseContainer != null)
                {
                    baseContainer.CheckBackDataCalStatus();
                }

                // The chart is cleared only when all three hold together: a default interval type,
                // an ExchangeIndex of -1 and a ScripToken of 0. A key with a non-default interval
                // and token 0, for example, still goes on to the branches below.
                if (GraphIntervalType == default(GraphIntervalType))
                {
                    if (GraphKey.ExchangeIndex == -1)
                    {
                        if (GraphKey.ScripToken == 0L)
                        {
                            // The early return skips OnChangeScrip and the Visible and redraw
                            // calls, so listeners hear nothing about an empty key.
                            ClearChart();
                            return;
                        }
                    }
                }

                // iscurrency is reset on every call so a previous currency scrip does not carry
                // over. It is only acted on in the last else-if, which runs only when excode
                // matched none of the cash, derivatives or other codes.
                iscurrency = false;
                if (excode == exCodeCurrency || excode == exCodeCurrencyAlt)
                {
                    iscurrency = true;
                }

                // Cash branch: refreshes the historical-price and delivery studies, sets the
                // delivery menu items from their presence, and hides the menus of derivative-only
                // studies.
                if (excode == exCodeCash || excode == exCodeCashAlt)
                {
                    if (GraphIntervalType == GraphIntervalType.DAILY)
                    {
                        // The historical-price refresh runs only for the DAILY interval and only
                        // when that study is attached; it is passed null rather than a study.
                        if (this.graphInstContainer.ContainsKey(advTypeHistoricalPrice))
                        {
                            this.HistoricalPriceSubTypeManipulation(null, false);
                        }
                    }

                    // Only one delivery study gets the sub-type refresh. When both are attached,
                    // the percentage study wins and the quantity study is not refreshed here.
                    if (this.graphInstContainer.ContainsKey(strTagDeliveryPercentage))
                    {
                        this.PriceDifferenceSubTypeManipulation(graphInstContainer[strTagDeliveryPercentage].Param as IStudy, false);
                    }
                    else if (this.graphInstContainer.ContainsKey(strTagDeliveryQuantity))
                    {
                        this.PriceDifferenceSubTypeManipulation(graphInstContainer[strTagDeliveryQuantity].Param as IStudy,false);
                    }
                    // The percentage menu item is visible exactly when its study is attached,
                    // whatever the state of its ResultData.
                    if (this.graphInstContainer.ContainsKey(strTagDeliveryPercentage))
                    {
                        mnuGraph_DeliveryPercentage.Visible = true;
                        IStudy study_Dp = graphInstContainer[strTagDeliveryPercentage].Param as IStudy;
                        if (study_Dp != null)
                        {
                            if (study_Dp.ResultData != null)
                            {
                                // The study is rebound to the current provider items before its
                                // result list is rebuilt. The list is rebuilt from a ToList
                                // snapshot of GraphDataItems and stored under dpResultKey,
                                // replacing whatever was there.
                                study_Dp.BaseItemList = BaseStudy.DataProvider.ItemList;
                                study_Dp.ResultData[dpResultKey] = study_Dp.GraphDataItems.ToList().Select(x => x.ResultData).ToList<ResultData>();
                                lstdpGraphMaster.ForEach(dpGraphMaster =>
                                {
                                });
                            }
                        }
                    }
                    else
                    {
                        mnuGraph_DeliveryPercentage.Visible = false;
                    }

                    if (this.graphInstContainer.ContainsKey(strTagDeliveryQuantity))
                    {
                        mnuGraph_DeliveryQuantity.Visible = true;
                        IStudy study_Dq = graphInstContainer[strTagDeliveryQuantity].Param as IStudy;
                        if (study_Dq != null)
                        {
                            if (study_Dq.ResultData != null)
                            {
                                study_Dq.BaseItemList = BaseStudy.DataProvider.ItemList;
                                // The quantity study stores its rebuilt list under dqResultKey,
                                // the same way the percentage study uses dpResultKey.
                                study_Dq.ResultData[dqResultKey] = study_Dq.GraphDataItems.ToList().Select(x => x.ResultData).ToList<ResultData>();
                                lstdpGraphMaster.ForEach(dpGraphMaster =>
                                {
                                });
                            }
                            else
                            {
                                // Only the quantity study reports missing ResultData to the user;
                                // when the percentage study's ResultData is null, it is skipped
                                // silently.
                                TTMessageBox.Show(GeneralEvents.Reference, this, "This Data not available");
                            }
                        }
                    }
                    else
                    {
                        mnuGraph_DeliveryQuantity.Visible = false;
                    }

                    // Matching here is by the designer's Name, not by dictionary key. A menu item
                    // is hidden only if its study is present; menus of absent studies keep their
                    // previous visibility.
                    foreach (KeyValuePair<string, GraphDesigner> keyValue7 in graphInstContainer)
                    {
                        if (keyValue7.Value.Name == strTagOI)
                        {
                            mnuGraph_OI.Visible = false;
                        }
                        else if (keyValue7.Value.Name == advTypeVolatilityQoutes)
                        {
                            mnuGraph_Volatility.Visible = false;
                        }
                        else if (keyValue7.Value.Name == strTagPcr)
                        {
                            mnuGraph_PutCallRatio.Visible = false;
                        }
                    }
                }
                else if (excode == exCodeDerivatives)
                {
                    // When the provider has no items, the whole derivatives branch is skipped,
                    // including the menu visibility updates after the loop.
                    if (BaseStudy.DataProvider.ItemList.Count > 0)
                    {
                        // Each designer is matched by Name, but its study is then read back
                        // through the entry's Key. Independent ifs mean each entry is checked
                        // against all three names.
                        foreach (KeyValuePair<string, GraphDesigner> keyValue1 in graphInstContainer)
                        {
                            if (keyValue1.Value.Name == strTagOI) // this is for options graph
                            {
                                IStudy studyForOI = this.graphInstContainer[keyValue1.Key].Param as IStudy;
                                if (studyForOI != null)
                                {
                                    // The sub-type refresh runs before the ResultData null check,
                                    // so it runs even for a study whose results are then left
                                    // untouched.
                                    this.PriceDifferenceSubTypeManipulation(studyForOI, false);
                                    if (studyForOI.ResultData != null)
                                    {
                                        studyForOI.BaseItemList = BaseStudy.DataProvider.ItemList;
                                        // The OI study stores its rebuilt list under its
                                        // StudyName, while the volatility and PCR studies below
                                        // use ItemKey.
                                        studyForOI.ResultData[studyForOI.StudyName] = studyForOI.GraphDataItems.ToList().Select(x => x.ResultData).ToList<ResultData>();
                                        // Saved options for OI are keyed by the study's own name.
                                        // Each value goes through Convert.ToBoolean, so a value
                                        // other than a boolean string throws FormatException; the
                                        // catch below logs it and skips only that indicator.
                                        if (dicAdvOptions.ContainsKey(studyForOI.StudyName))
                                        {
                                            if (studyForOI.ResultData[studyForOI.StudyName].Count > 0)
                                            {
                                                foreach (string indicator in dicAdvOptions[studyForOI.StudyName].Keys)
                                                {
                                                    try
                                                    {
                                                        int id;
                                                        string studyName = studyForOI.StudyName;
                                                        // For the three OI study types, an indicator key is
                                                        // split on '-'. The first part is trimmed and the
                                                        // second is not, so "A-B" gives "A" and "B". A key
                                                        // with no '-' throws IndexOutOfRangeException at
                                                        // [1], which is caught and logged.
                                                        if (studyName == strTagOIType1 || studyName == strTagOIType2 || studyName == strTagOIType3)
                                                        {
                                                            id = GetOIGraphType(this, indicator.Split('-')[0].Trim(), indicator.Split('-')[1]);
                                                        }
                                                        else
                                                        {
                                                            id = GetPriceDiffGraphType(this, indicator.Trim(), string.Empty);
                                                        }

                                                        // A negative id means the lookup found no matching
                                                        // graph type, so that indicator's saved visibility
                                                        // is not applied.
                                                        if (id >= 0)
                                                        {
                                                            if (studyForOI.ResultData[studyForOI.ItemKey].Count > id)
                                                            {
                                                                if (studyForOI.ResultData[studyForOI.StudyName].Count > 0)
                                                                {
                                                                    studyForOI.ResultData[studyForOI.StudyName][id].IndicatorVisible = Convert.ToBoolean(dicAdvOptions[studyForOI.StudyName][indicator]);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // The per-indicator catch keeps one bad option from
                                                        // stopping the rest from being applied.
                                                        WriteLog.LogErrorToFile(GeneralEvents.Reference, this, ex.Message);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                            // The volatility study follows the OI pattern, but its results and the
                            // bounds check both use ItemKey, and its options come from the
                            // advTypeVolatilityQoutes entry.
                            if (keyValue1.Value.Name == advTypeVolatilityQoutes) // this is for volatility graoh
                            {
                                IStudy studyForVolQou = this.graphInstContainer[keyValue1.Key].Param as IStudy;
                                if (studyForVolQou != null)
                                {
                                    this.PriceDifferenceSubTypeManipulation(studyForVolQou, false);
                                    if (studyForVolQou.ResultData != null)
                                    {
                                        studyForVolQou.BaseItemList = BaseStudy.DataProvider.ItemList;
                                        studyForVolQou.ResultData[studyForVolQou.ItemKey] = studyForVolQou.GraphDataItems.ToList().Select(x => x.ResultData).ToList<ResultData>();
                                        if (dicAdvOptions.ContainsKey(advTypeVolatilityQoutes))
                                        {
                                            if (studyForVolQou.ResultData[studyForVolQou.ItemKey].Count > 0)
                                            {
                                                foreach (string indicator in dicAdvOptions[advTypeVolatilityQoutes].Keys)
                                                {
                                                    try
                                                    {

                                                        // The graph-type lookup gets the whole trimmed
                                                        // indicator name and an empty second argument,
                                                        // unlike the split OI keys above.
                                                        int id = GetPriceDiffGraphType(this, indicator.Trim(), string.Empty);
                                                        if (id >= 0)
                                                        {
                                                            // The count check keeps an id larger than the
                                                            // rebuilt list from throwing; such an indicator is
                                                            // simply left as it was.
                                                            if (studyForVolQou.ResultData[studyForVolQou.ItemKey].Count > id)
                                                            {
                                                                studyForVolQou.ResultData[studyForVolQou.ItemKey][id].IndicatorVisible = Convert.ToBoolean(dicAdvOptions[advTypeVolatilityQoutes][indicator]);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog.LogErrorToFile(GeneralEvents.Reference, this, ex.Message);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The PCR study repeats the volatility pattern, with its options read
                            // from the strTagPcr entry.
                            if (keyValue1.Value.Name == strTagPcr) // this is for pcr graph
                            {
                                IStudy studyForPcr = this.graphInstContainer[keyValue1.Key].Param as IStudy;//pcr
                                if (studyForPcr != null)
                                {
                                    this.PriceDifferenceSubTypeManipulation(studyForPcr, false);
                                    if (studyForPcr.ResultData != null)
                                    {
                                        studyForPcr.BaseItemList = BaseStudy.DataProvider.ItemList;
                                        studyForPcr.ResultData[studyForPcr.ItemKey] = studyForPcr.GraphDataItems.ToList().Select(x => x.ResultData).ToList<ResultData>();
                                        if (dicAdvOptions.ContainsKey(strTagPcr))
                                        {
                                            if (studyForPcr.ResultData[studyForPcr.ItemKey].Count > 0)
                                            {
                                                foreach (string indicator in dicAdvOptions[strTagPcr].Keys)
                                                {
                                                    try
                                                    {
                                                        int id = GetPriceDiffGraphType(this, indicator.Trim(), string.Empty);
                                                        if (id >= 0)
                                                        {
                                                            if (studyForPcr.ResultData[studyForPcr.ItemKey].Count > id)
                                                            {
                                                                studyForPcr.ResultData[studyForPcr.ItemKey][id].IndicatorVisible = Convert.ToBoolean(dicAdvOptions[strTagPcr][indicator]);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog.LogErrorToFile(GeneralEvents.Reference, this, ex.Message);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // After the loop, each derivative menu item is made visible exactly when a
                        // study with that key is attached, so these checks use keys while the loop
                        // above used Names.
                        if (graphInstContainer.ContainsKey(strTagOI))
                        {
                            mnuGraph_OI.Visible = true;
                        }
                        else
                        {
                            mnuGraph_OI.Visible = false;
                        }
                        if (graphInstContainer.ContainsKey(advTypeVolatilityQoutes))
                        {
                            mnuGraph_Volatility.Visible = true;
                        }
                        else
                        {
                            mnuGraph_Volatility.Visible = false;
                        }
                        if (graphInstContainer.ContainsKey(strTagPcr))
                        {
                            mnuGraph_PutCallRatio.Visible = true;
                        }
                        else
                        {
                            mnuGraph_PutCallRatio.Visible = false;
                        }
                        // In derivatives mode the delivery menu items are hidden only when those
                        // studies are attached; otherwise their visibility is left unchanged.
                        if (graphInstContainer.ContainsKey(strTagDeliveryPercentage))
                        {
                            mnuGraph_DeliveryPercentage.Visible = false;
                        }
                        if (graphInstContainer.ContainsKey(strTagDeliveryQuantity))
                        {
                            mnuGraph_DeliveryQuantity.Visible = false;
                        }
                    }
                }
                else if (excode == exCodeOther)
                {
                    // For the other exchange code the key is reset to daily data with the default
                    // graph type and zero time bounds and record count. No data is reloaded here;
                    // listeners receive the reset key through OnChangeScrip below.
                    GraphKey.GraphDataType = Constants.GraphDataType.Daily;
                    GraphKey.GraphType = GraphKey.DefaultGraphType;
                    GraphKey.FromTime = 0L;
                    GraphKey.ToTime = 0L;
                    GraphKey.RecordCount = 0;
                }
                else if (iscurrency == true)  //handling in case of currency latest changes 
                {
                    // FirstOrDefault with an equality test only checks whether SubTypeKey is a
                    // container key, giving null when it is not. When it is, the price-difference
                    // study is refreshed regardless of which sub-type matched.
                    string indicatorName = graphInstContainer.Keys.FirstOrDefault(key => key == GraphKey.SubTypeKey);
                    if (indicatorName != null)
                    {
                        if (graphInstContainer.ContainsKey(indicatorName))
                        {
                            foreach (var item in graphInstContainer.Keys)
                            {
                                if (item == advTypePricediff)
                                {
                                    PriceDifferenceSubTypeManipulation(this.graphInstContainer[item].Param as IStudy, false);
                                }

                            }
                        }
                    }
                }
                // Listeners receive GraphKey after the branch changes, so a subscriber sees, for
                // example, the reset daily key from the other-exchange branch.
                if (OnChangeScrip != null)
                {
                    OnChangeScrip(GraphKey);
                }

                // The container is made visible before the graph-container, axis and visibility
                // updates run.
                this.Visible = true;
                this.OnChangeGraphContainer();
                this.UpdateAxisParameters();
                this.OnChangeChartVisibility();
            }
            catch (ArgumentNullException ex)
            {
                WriteLog.LogErrorToFile(GeneralEvents.Reference, this, "ChangeScripForChartBook()" + ex.Message);
            }
            catch (ArgumentException ex)
            {
                WriteLog.LogErrorToFile(GeneralEvents.Reference, this, "ChangeScripForChartBook()" + ex.Message);
            }
            catch (Exception ex)
            {
                WriteLog.LogErrorToFile(GeneralEvents.Reference, this, "ChangeScripForChartBook()" + ex.Message);
            }
        }

        /// <summary>
        /// Event Handler on Timed Event 
        /// </summary>
        public void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            // The Elapsed handler is called off the UI thread, so LB is marshalled with Invoke,
            // which blocks the timer thread until LB finishes on the UI thread.
            try
            {

                lock (new object())
                {
                    this.Invoke(new System.Windows.Forms.MethodInvoker(LB));
                }
            }
            catch (Exception ex)
            {

                // Invoke throws if the control cannot marshal, for example after its handle is
                // gone. Such errors are logged with no sender and with the inner exception text
                // placed before the message.
                WriteLog.LogErrorToFile(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, "OnTimedEvent() " + ex.InnerException  +" "+  ex.Message);
            }
        }

        /// <summary>
        /// Refreshes each price-difference designer. It rebuilds the study's result list, appends a
        /// placeholder entry, rebuilds the indexed results, reapplies saved visibility from
        /// dicAdvOptions under a lock, and asks for a graph refresh for the current scrip.
        /// </summary>
        private void FiveDayPriceChange()
        {
            try
            {
                foreach (var key in graphInstContainer)
                {
                    if (key.Value.Name == advTypePricediff)
                    {
                        IStudy study1 = this.graphInstContainer[key.Key].Param as IStudy;
                        if (study1 != null)
                        {
                            PriceDifferenceSubTypeManipulation(study1, false);
                            if (study1.ResultData != null)
                            {
                                study1.BaseItemList = BaseStudy.DataProvider.ItemList;
                                int indicatorIndex = 0;
                                study1.ResultData[study1.ItemKey] = study1.GraphDataItems.ToList().Select(x => x.ResultData).ToList<ResultData>();
                                List<ResultData> resultList = study1.ResultData[study1.ItemKey];
                                // The post-increment passes 0 as the new entry's index and leaves
                                // indicatorIndex at 1. The placeholder is appended last, after the
                                // entries rebuilt from GraphDataItems.
                                resultList.Add(new ResultData(indicatorIndex++, study1.ItemKey, 0F, false, 0F));
                                // The price-difference map in IndexedResults must already exist; a
                                // missing entry throws KeyNotFoundException into the outer catch,
                                // which ends the loop and skips RefreshGraph.
                                study1.IndexedResults[advTypePricediff].Clear();
                                foreach (ResultData rd in study1.ResultData[study1.ItemKey])
                                {
                                    // Entries are keyed by their own Index, so a later entry with
                                    // the same Index overwrites an earlier one; the appended
                                    // index-0 placeholder replaces any rebuilt entry with index 0.
                                    study1.IndexedResults[advTypePricediff][rd.Index] = rd;
                                }
                                // indicatorIndex is 1 at this point, so a second placeholder goes
                                // in at index 1 of the ItemKey map, not the price-difference map
                                // cleared above.
                                study1.IndexedResults[study1.ItemKey][indicatorIndex] = new ResultData(indicatorIndex, study1.ItemKey, 0F, false, 0F);
                                if (dicAdvOptions.ContainsKey(advTypePricediff))
                                {
                                    if (study1.ResultData[study1.ItemKey].Count > 0)
                                    {
                                        ConcurrentDictionary<string, string> priceDiffOptions = dicAdvOptions[advTypePricediff];
                                        // The lock on the options dictionary instance serializes
                                        // this pass with any other code that locks the same
                                        // instance while it reads the keys.
                                        lock (priceDiffOptions)
                                        {
                                            foreach (string indicator in dicAdvOptions[advTypePricediff].Keys)
                                            {
                                                try
                                                {
                                                    int id = GetPriceDiffGraphType(this, indicator.Trim(), string.Empty);
                                                    if (id >= 0)
                                                    {
                                                        if (study1.ResultData[study1.ItemKey].Count > id)
                                                        {
                                                            if (dicAdvOptions[advTypePricediff].ContainsKey(indicator))
                                                            {
                                                                study1.ResultData[study1.ItemKey][id].IndicatorVisible = Convert.ToBoolean(dicAdvOptions[advTypePricediff][indicator]);
                                                                // Visibility is mirrored into the indexed map when
                                                                // that id exists there, so the list and the indexed
                                                                // view agree for each saved indicator.
                                                                if (study1.IndexedResults.ContainsKey(advTypePricediff))
                                                                {
                                                                    if (study1.IndexedResults[advTypePricediff].ContainsKey(id))
                                                                    {
                                                                        study1.IndexedResults[advTypePricediff][id].IndicatorVisible = Convert.ToBoolean(dicAdvOptions[advTypePricediff][indicator]);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (IndexOutOfRangeException ex)
                                                {
                                                    WriteLog.LogErrorToFile(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, "FiveDayPriceChange() " + ex.Message);
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog.LogErrorToFile(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, "FiveDayPriceChange() " + ex.Message);
                                                }

                                            }
                                        }

                                    }
                                }
                            }
                        }
                        // RefreshGraph runs once for each matching designer, even when its study
                        // was null or had no ResultData.
                        GeneralEvents.RefreshGraph(true, GraphKey.ScripCode, GraphKey.ExchangeCode);
                    }
                }
            }
            catch (Exception ex)
            {

                WriteLog.LogErrorToFile(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, "FiveDayPriceChange() " + ex.Message);
            }
        }

        public void FiveDayChart()
        {
            try
            {
                // atc is assigned before Calculate so the calculation runs with that value; the
                // visibility refresh follows the calculation.
                atc = "atc12";
                Calculate();
                OnChangeChartVisibility();


            }
            catch (Exception ex)
            {

                WriteLog.LogErrorToFile(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, "FiveDayChart() " + ex.Message);
            }
        }
        /// <summary>
        /// Does nothing when the key already uses daily data. Otherwise it switches the key to
        /// daily and loads a provider built by the factory from that key. The historical-price
        /// refresh runs only when the base study then has data.
        /// </summary>
        public void DailyChart()
        {
            try
            {
                if (GraphKey.GraphDataType == Constants.GraphDataType.Daily)
                {
                    return;
                }
                // The data type must be changed before Create, because the factory builds the
                // provider from this same GraphKey.
                GraphKey.GraphDataType = Constants.GraphDataType.Daily;
                LoadDataProvider(DataProviderFactory.Instance.Create(this, GraphKey));
                if (BaseStudy.HasData)
                {
                    HistoricalPriceSubTypeManipulation(BaseStudy, false);
                }

            }
            catch (Exception ex)
            {

                // Failures from provider creation or loading are logged with no sender; the key
                // stays daily even if loading failed.
                WriteLog.LogErrorToFile(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, "DailyChart() " + ex.InnerException + " " + ex.Message);
            }
        }
    }
}
