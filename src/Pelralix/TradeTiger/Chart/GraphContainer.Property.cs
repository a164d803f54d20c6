/*
 * FillFundamentalData takes a batch of key/value pairs for one study type and merges it into any
 * history held for the current scrip. It saves the result through ModelHelper.UpsertFundamental,
 * then pushes the values into the output series of the matching studies in graphInstContainer. For
 * each key, the candle index comes from GetIndexByTime, and the value is written into that study's
 * result column. dicAdvOptions holds the latest dictionary per study, which later calls read back.
 * SelectedCandleStickInfo supplies the candles. The method ends by recalculating and redrawing the
 * graph, but early returns and caught exceptions skip that step.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Constants = Pelralix.TradeTiger.Global.Constants;
using System.Collections;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {


        #region FundamentalData

        public void FillFundamentalData(Dictionary<string, string> dic, StudyType type)
        {
            StringBuilder sbGraphKey = new StringBuilder();
            try
            {
                // Drops any cached entry keyed by the type combined with StockId and ExchangeId,
                // so a stale copy is not kept alongside the data merged below.
                if (dicOfFundamentalData.ContainsKey(type + this.ScripInfo.StockId + this.ScripInfo.ExchangeId))
                {
                    dicOfFundamentalData.Remove(type + this.ScripInfo.StockId + this.ScripInfo.ExchangeId);
                }
                // Picks the stored history to merge into. Dividend uses the hyphen-joined stock
                // and exchange key with Intraday. Any other type with an entry in dicAdvOptions
                // under its name reuses that entry. The rest load history using the resource 42532
                // suffix rule described below.
                Dictionary<string, string> dicForFundamental;
                if (type == StudyType.Dividend)
                {
                    // This load key and data type match the UpsertFundamental call for Dividend
                    // below, so data saved by one call is what the next call reads back.
                    dicForFundamental = ModelHelper.FundamentalForTableHistory(OrderHelper.StrategyName, StringHelper.ConcatStringWithHypen(this.ScripInfo.StockId, this.ScripInfo.ExchangeId), GraphDataType.Intraday, type, false);
                }
                else if (dicAdvOptions.ContainsKey(type.ToString()))
                {
                    // dicAdvOptions entries are stored through AddToConnectPool in the switch
                    // below and read back here through RemoveFromConnectPool. A type plotted
                    // before therefore starts from its last plotted dictionary instead of a fresh
                    // history load.
                    dicForFundamental = ModelHelper.RemoveFromConnectPool(dicAdvOptions[type.ToString()]);
                }
                else
                    dicForFundamental = type == StudyType.EarningPerShare || type == StudyType.EbitdaPerShare
                                    ? ModelHelper.FundamentalForTableHistory(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Fundamental, type, false)
                                    : type == StudyType.PriceToEarningRatio
                                          ? ModelHelper.FundamentalForTableHistory(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Daily, type, false)
                                          : ModelHelper.FundamentalForTableHistory(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Intraday, type, false);


                // When a history exists, incoming entries are upserted into it, so the dictionary
                // saved and plotted afterwards is the merged history rather than dic alone.
                if (dicForFundamental != null)
                {
                    // Locking dic only serializes this merge against other code that locks the
                    // same dictionary instance.
                    lock (dic)
                    {
                        foreach (var item in dic)
                        {
                            dicForFundamental.Upsert(item.Key, item.Value);
                        }
                    }
                }
                else
                {
                    // With no stored history, the caller's own dictionary becomes the working one.
                    // Later upserts from dicAdvDividendDates then write into the caller's dic.
                    dicForFundamental = dic;
                }


                // Dividend is saved unconditionally under the hyphen-joined key. First, the
                // dicGraphData entry with that same key is removed, so graph data is not served
                // from the old copy.
                if (type == StudyType.Dividend)
                {
                    if (dicGraphData.ContainsKey(StringHelper.ConcatStringWithHypen(this.ScripInfo.StockId, this.ScripInfo.ExchangeId)))
                    {
                        dicGraphData.Remove(StringHelper.ConcatStringWithHypen(this.ScripInfo.StockId, this.ScripInfo.ExchangeId));
                    }
                    ModelHelper.UpsertFundamental(OrderHelper.StrategyName, StringHelper.ConcatStringWithHypen(this.ScripInfo.StockId, this.ScripInfo.ExchangeId), GraphDataType.Intraday, type, dicForFundamental);
                }
                else
                {
                    // These hold partner data from another fundamental study. It is merged into
                    // dicForFundamental only after the save below, so this call plots the partner
                    // values but does not persist them.
                    Dictionary<string, string> dicAdvDividendDates = null;
                    IStudy normalDividendDateInstance = null;

                    // An empty batch saves nothing for non-Dividend types, and no partner data is
                    // collected. The switch below still runs.
                    if (dic.Count() > 0)
                    {
                        // EarningPerShare and EbitdaPerShare are saved as Fundamental. If the
                        // container holds an IStudy under resource key 4114, the
                        // PriceToEarningRatio data is pulled in as the partner. It comes from its
                        // dicAdvOptions entry when one exists, otherwise from the Daily history.
                        if (type == StudyType.EarningPerShare || type == StudyType.EbitdaPerShare)
                        {
                            ModelHelper.UpsertFundamental(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Fundamental, type, dicForFundamental);

                            if (this.graphInstContainer.ContainsKey(ResourceStrings.Get(4114)))
                            {
                                normalDividendDateInstance = this.graphInstContainer[ResourceStrings.Get(4114)].Instance as IStudy;
                                if (normalDividendDateInstance != null)
                                {
                                    if (this.dicAdvOptions.ContainsKey(StudyType.PriceToEarningRatio.ToString()))
                                    {
                                        dicAdvDividendDates = ModelHelper.RemoveFromConnectPool(this.dicAdvOptions[StudyType.PriceToEarningRatio.ToString()]);
                                    }
                                    else
                                    {
                                        dicAdvDividendDates = ModelHelper.FundamentalForTableHistory(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Daily, StudyType.PriceToEarningRatio, false);
                                    }
                                }
                            }
                        }
                        else if (type == StudyType.PriceToEarningRatio)
                        {
                            ModelHelper.UpsertFundamental(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Daily, type, dicForFundamental);

                            if (this.graphInstContainer.ContainsKey(ResourceStrings.Get(4114)))
                            {
                                normalDividendDateInstance = this.graphInstContainer[ResourceStrings.Get(4114)].Instance as IStudy;
                                if (normalDividendDateInstance != null)
                                {
                                    if (this.dicAdvOptions.ContainsKey(normalDividendDateInstance.StudyKey))
                                    {
                                        dicAdvDividendDates = ModelHelper.RemoveFromConnectPool(this.dicAdvOptions[normalDividendDateInstance.StudyKey]);
                                    }
                                    else if (normalDividendDateInstance.StudyKey != null)
                                    {
                                        if (normalDividendDateInstance.StudyKey == ResourceStrings.Get(39412))
                                        {
                                            dicAdvDividendDates = ModelHelper.FundamentalForTableHistory(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Fundamental, StudyType.EarningPerShare, false);
                                        }
                                        else if (normalDividendDateInstance.StudyKey == ResourceStrings.Get(39389))
                                        {
                                            dicAdvDividendDates = ModelHelper.FundamentalForTableHistory(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Fundamental, StudyType.EbitdaPerShare, false);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            ModelHelper.UpsertFundamental(OrderHelper.StrategyName, this.ScripInfo.StockId + this.ScripInfo.ExchangeId + (!string.IsNullOrEmpty(HelperFunctions.FundamentalPeriod) ? ResourceStrings.Get(42532) : string.Empty), GraphDataType.Intraday, type, dicForFundamental);
                        }

                    }

                    // Partner entries are upserted last, so for a shared key the partner value
                    // replaces the one just merged from dic.
                    if (dicAdvDividendDates != null)
                    {
                        foreach (var item in dicAdvDividendDates)
                        {
                            dicForFundamental.Upsert(item.Key, item.Value);
                        }
                    }
                }

                // Each branch below writes dicForFundamental into the studies that display it.
                // Types with no case are stored only and fall through to the common recalculation
                // after the switch.
                switch (type)
                {
                    case StudyType.NetSalesMargin:
                    case StudyType.EarningPerShare:
                    case StudyType.EbitdaPerShare:
                    case StudyType.PriceToEarningRatio:
                        {
                            // With no selected candles, no candles at all, or a scrip code
                            // containing resource string 34163, the branch sets
                            // bCurrencyDataAvailable and returns. That also skips the
                            // recalculation and redraw at the end of the method.
                            if (this.SelectedCandleStickInfo == null || this.SelectedCandleStickInfo.CandleData.CandleItems.Count == 0 || this.SelectedCandleStickInfo.ScripCode.Contains(ResourceStrings.Get(34163)))
                            {
                                this.bCurrencyDataAvailable = true;
                                return;
                            }
                            // Only container entries whose InstanceName equals resource string
                            // 4114 and whose Instance is an IStudy are handled.
                            foreach (KeyValuePair<string, GraphDesigner> quickInstance in this.graphInstContainer)
                            {
                                if (quickInstance.Value.InstanceName == ResourceStrings.Get(4114))
                                {
                                    IStudy currentInsForPlot = this.graphInstContainer[quickInstance.Key].Instance as IStudy;
                                    if (currentInsForPlot != null)
                                    {
                                        if (dic.Count > 0)
                                        {
                                            // For StudyKeys 39389, 39412 and 39433, the dictionary
                                            // is stored under the StudyKey. Otherwise it is stored
                                            // under the type name. In both cases an existing entry
                                            // is replaced, and this stored entry is what the
                                            // dicAdvOptions lookup near the top reads on the next
                                            // call.
                                            if (currentInsForPlot.StudyKey == ResourceStrings.Get(39389) || currentInsForPlot.StudyKey == ResourceStrings.Get(39412) || currentInsForPlot.StudyKey == ResourceStrings.Get(39433))
                                            {
                                                if (!this.dicAdvOptions.ContainsKey(currentInsForPlot.StudyKey))
                                                {
                                                    this.dicAdvOptions.Upsert(currentInsForPlot.StudyKey, ModelHelper.AddToConnectPool(dicForFundamental));
                                                }
                                                else
                                                {
                                                    this.dicAdvOptions.Upsert(currentInsForPlot.StudyKey, ModelHelper.AddToConnectPool(dicForFundamental));
                                                }
                                            }
                                            else if (!this.dicAdvOptions.ContainsKey(type.ToString()))
                                            {
                                                this.dicAdvOptions.Upsert(type.ToString(), ModelHelper.AddToConnectPool(dicForFundamental));
                                            }
                                            else
                                            {
                                                this.dicAdvOptions.Upsert(type.ToString(), ModelHelper.AddToConnectPool(dicForFundamental));
                                            }
                                        }
                                        // The series itself is filled on a thread-pool thread by
                                        // ReloadTableFundamentalDatesToGraphData. This work can
                                        // finish after the redraw at the end of this method, and
                                        // it is queued once per matching instance even when dic
                                        // was empty.
                                        ThreadPool.QueueUserWorkItem(ReloadTableFundamentalDatesToGraphData);

                                    }
                                }
                            }
                            break;
                        }
                    case StudyType.Bonus:
                        {
                            // This guard reads SelectedCandleStickInfo.CandleData directly. It
                            // returns before any recalculation or redraw when there are no candles
                            // or the scrip code contains resource string 34163.
                            if (this.SelectedCandleStickInfo.CandleData.CandleItems.Count == 0 || this.SelectedCandleStickInfo.ScripCode.Contains(ResourceStrings.Get(34163)))
                            {
                                return;
                            }
                            foreach (KeyValuePair<string, GraphDesigner> quickInstance in this.graphInstContainer)
                            {
                                // Handles each study whose InstanceName equals resource string
                                // 37214.
                                if (quickInstance.Value.InstanceName == ResourceStrings.Get(37214))
                                {
                                    IStudy dividendInstance = this.graphInstContainer[quickInstance.Key].Instance as IStudy;
                                    if (dividendInstance != null)
                                    {
                                        if (dividendInstance.GetOutput() != null)
                                        {
                                            // Rebuilds the result column as one zero-valued
                                            // ResultData per candle, indexed from 0. For example,
                                            // three candles give indexes 0, 1 and 2, all with
                                            // value 0. Calling ToList runs the Select, so
                                            // resultIndex is advanced once per candle at this
                                            // point.
                                            dividendInstance.SetCandleData(this.SelectedCandleStickInfo.CandleData.CandleItems);
                                            int resultIndex = 0;
                                            dividendInstance.GetOutput()[dividendInstance.ResultColumnName] = dividendInstance.GetCandleData().ToList().Select(item => new ResultData(resultIndex++, dividendInstance.ResultColumnName, 0f, false, 0f)).ToList();
                                        }
                                        // The new dictionary is stored only when no entry exists
                                        // or the existing one is empty. A non-empty earlier entry
                                        // is kept and plotted instead of dicForFundamental.
                                        if (!this.dicAdvOptions.ContainsKey(ResourceStrings.Get(37214)))
                                        {
                                            this.dicAdvOptions.Upsert(ResourceStrings.Get(37214), ModelHelper.AddToConnectPool(dicForFundamental));
                                        }
                                        else if (this.dicAdvOptions[ResourceStrings.Get(37214)].Count == 0)
                                        {
                                            this.dicAdvOptions.Upsert(ResourceStrings.Get(37214), ModelHelper.AddToConnectPool(dicForFundamental));
                                        }

                                        // The manual enumerator is disposed in the finally block,
                                        // so it is released even if an exception escapes the loop.
                                        IEnumerator<string> attributes = this.dicAdvOptions[ResourceStrings.Get(37214)].Keys.GetEnumerator();
                                        try
                                        {
                                            while (attributes.MoveNext())
                                            {
                                                string key = attributes.Current;
                                                try
                                                {
                                                    // Maps the key's time to a candle index. Negative
                                                    // indexes and indexes at or beyond the column length
                                                    // are skipped. For example, with three candles,
                                                    // index 2 is written and index 3 is ignored.
                                                    int iLastRequiredIndex = GetIndexByTime(HelperFunctions.JTo(key), string.Empty);
                                                    if (iLastRequiredIndex >= 0)
                                                    {
                                                        {
                                                            if (dividendInstance.GetOutput()[dividendInstance.ResultColumnName].Count > iLastRequiredIndex)
                                                            {
                                                                dividendInstance.GetOutput()[dividendInstance.ResultColumnName][iLastRequiredIndex].Value = JCS.ToDouble(this.dicAdvOptions[ResourceStrings.Get(37214)][key]);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A bad key is logged and the loop moves on, so one
                                                    // unparsable entry does not stop the remaining
                                                    // values from being plotted.
                                                    GeneralEvents.FireLog(GeneralEvents.Reference, this, ResourceStrings.Get(123599) + ex.Message + ResourceStrings.Get(1008) + ex.StackTrace);
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            if (attributes != null) attributes.Dispose();
                                        }

                                        // Completion flags are reset after the values are written,
                                        // so the study is treated as needing fresh processing in
                                        // the recalculation below.
                                        dividendInstance.ResetCompletionFlags();
                                    }
                                }
                            }
                            break;
                        }
                    case StudyType.PCR:
                        {
                            // Same guard as Bonus: without candles, or for scrip codes containing
                            // resource string 34163, the method returns without redrawing.
                            if (this.SelectedCandleStickInfo.CandleData.CandleItems.Count == 0 || this.SelectedCandleStickInfo.ScripCode.Contains(ResourceStrings.Get(34163)))
                            {
                                return;
                            }
                            foreach (KeyValuePair<string, GraphDesigner> quickInstance in graphInstContainer)
                            {
                                // Handles each study whose InstanceName equals resource string
                                // 37256. The rebuild, keep-existing-entry rule and per-key index
                                // mapping follow the Bonus branch.
                                if (quickInstance.Value.InstanceName == ResourceStrings.Get(37256))
                                {
                                    IStudy pcrDataInstance = this.graphInstContainer[quickInstance.Key].Instance as IStudy;
                                    if (pcrDataInstance != null)
                                    {
                                        if (pcrDataInstance.GetOutput() != null)
                                        {
                                            pcrDataInstance.SetCandleData(this.SelectedCandleStickInfo.CandleData.CandleItems);
                                            int resultIndex = 0;
                                            pcrDataInstance.GetOutput()[pcrDataInstance.ResultColumnName] = pcrDataInstance.GetCandleData().ToList().Select(item => new ResultData(resultIndex++, pcrDataInstance.ResultColumnName, 0f, false, 0f)).ToList();
                                        }
                                        if (!this.dicAdvOptions.ContainsKey(ResourceStrings.Get(37256)))
                                        {
                                            this.dicAdvOptions.Upsert(ResourceStrings.Get(37256), ModelHelper.AddToConnectPool(dicForFundamental));
                                        }
                                        else if (this.dicAdvOptions[ResourceStrings.Get(37256)].Count == 0)
                                        {
                                            this.dicAdvOptions.Upsert(ResourceStrings.Get(37256), ModelHelper.AddToConnectPool(dicForFundamental));
                                        }

                                        IEnumerator<string> attributes = this.dicAdvOptions[ResourceStrings.Get(37256)].Keys.GetEnumerator();
                                        try
                                        {
                                            while (attributes.MoveNext())
                                            {
                                                string key = attributes.Current;
                                                try
                                                {
                                                    int iLastRequiredIndex = GetIndexByTime(HelperFunctions.JTo(key), string.Empty);
                                                    if (iLastRequiredIndex >= 0)
                                                    {
                                                        if (pcrDataInstance.GetOutput()[pcrDataInstance.ResultColumnName].Count > iLastRequiredIndex)
                                                        {
                                                            pcrDataInstance.GetOutput()[pcrDataInstance.ResultColumnName][iLastRequiredIndex].Value = JCS.ToDouble(this.dicAdvOptions[ResourceStrings.Get(37256)][key]);
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    GeneralEvents.FireLog(GeneralEvents.Reference, this, ResourceStrings.Get(123618) + ex.Message + ResourceStrings.Get(1008) + ex.StackTrace);
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            if (attributes != null) attributes.Dispose();
                                        }

                                        // After the history values, the last candle's value is
                                        // overwritten with the entry in
                                        // Constants.dicPcrUpdateData. That entry is keyed by the
                                        // underlyingScripInfo stock and exchange ids joined with a
                                        // hyphen, not by ScripInfo, so the newest candle shows
                                        // that value instead of the history one.
                                        if (Constants.dicPcrUpdateData.ContainsKey(StringHelper.ConcatStringWithHypen(this.underlyingScripInfo.StockId, this.underlyingScripInfo.ExchangeId)))
                                        {
                                            pcrDataInstance.GetOutput()[pcrDataInstance.ResultColumnName][this.SelectedCandleStickInfo.CandleData.CandleItems.Count - 1].Value = Convert.ToDouble(Constants.dicPcrUpdateData[StringHelper.ConcatStringWithHypen(this.underlyingScripInfo.StockId, this.underlyingScripInfo.ExchangeId)].Value);
                                        }
                                        pcrDataInstance.ResetCompletionFlags();
                                    }
                                }
                            }
                            break;
                        }
                    case StudyType.OIPCR:
                        {
                            // Same candle and scrip-code guard as the branches above.
                            if (this.SelectedCandleStickInfo.CandleData.CandleItems.Count == 0 || this.SelectedCandleStickInfo.ScripCode.Contains(ResourceStrings.Get(34163)))
                            {
                                return;
                            }
                            // Every IStudy in the container is visited. Only those whose
                            // InstanceName equals resource string 5469 may have their column
                            // rebuilt, but all of them get ResetCompletionFlags at the end of the
                            // loop.
                            foreach (KeyValuePair<string, GraphDesigner> quickInstance in graphInstContainer)
                            {
                                IStudy opDataInstance = this.graphInstContainer[quickInstance.Key].Instance as IStudy;
                                if (opDataInstance != null)
                                {
                                    if (quickInstance.Value.InstanceName == ResourceStrings.Get(5469))
                                    {
                                        if (opDataInstance.GetOutput() != null)
                                        {
                                            // The rebuild happens only when the first output
                                            // column is empty. Indexes start at 1 here, so three
                                            // candles give indexes 1, 2 and 3. No values from
                                            // dicForFundamental are written in this branch.
                                            if (opDataInstance.GetOutput()[opDataInstance.GetOutput().Keys.First()].Count < 1)
                                            {
                                                opDataInstance.SetCandleData(this.SelectedCandleStickInfo.CandleData.CandleItems);
                                                int resultIndex = 1;
                                                opDataInstance.GetOutput()[opDataInstance.ResultColumnName] = opDataInstance.GetCandleData().ToList().Select(item => new ResultData(resultIndex++, opDataInstance.ResultColumnName, 0f, false, 0f)).ToList();
                                            }
                                        }
                                    }
                                    opDataInstance.ResetCompletionFlags();
                                }
                            }
                            break;
                        }
                    case StudyType.Dividend:
                        {
                            // This guard also covers a null SelectedCandleStickInfo. It returns
                            // before the redraw, just as the other guards do.
                            if (this.SelectedCandleStickInfo == null || this.SelectedCandleStickInfo.CandleData.CandleItems.Count == 0 || this.SelectedCandleStickInfo.ScripCode.Contains(ResourceStrings.Get(34163)))
                            {
                                return;
                            }
                            // The Dividend dictionary always replaces any existing entry under
                            // resource key 1696. When an entry exists, the replacement is made
                            // while holding a lock on the old entry object.
                            if (this.dicAdvOptions.ContainsKey(ResourceStrings.Get(1696)))
                            {
                                lock (this.dicAdvOptions[ResourceStrings.Get(1696)])
                                {
                                    this.dicAdvOptions.Upsert(ResourceStrings.Get(1696), ModelHelper.AddToConnectPool(dicForFundamental));
                                }
                            }
                            else
                            {
                                this.dicAdvOptions.Upsert(ResourceStrings.Get(1696), ModelHelper.AddToConnectPool(dicForFundamental));
                            }
                            foreach (KeyValuePair<string, GraphDesigner> quickInstance in this.graphInstContainer)
                            {
                                if (quickInstance.Value.InstanceName == ResourceStrings.Get(1696))
                                {
                                    IStudy dividendInstance = this.graphInstContainer[quickInstance.Key].Instance as IStudy;
                                    if (dividendInstance != null)
                                    {
                                        if (dividendInstance.GetOutput() != null)
                                        {
                                            // Rebuilds the column with one zero entry per candle,
                                            // then appends one more. For three candles the list
                                            // holds indexes 0 to 3, and resultIndex ends at 4.
                                            dividendInstance.SetCandleData(this.SelectedCandleStickInfo.CandleData.CandleItems);
                                            int resultIndex = 0;
                                            dividendInstance.GetOutput()[dividendInstance.ResultColumnName] = dividendInstance.GetCandleData().ToList().Select(item => new ResultData(resultIndex++, dividendInstance.ResultColumnName, 0f, false, 0f)).ToList();
                                            List<ResultData> dividendResults = dividendInstance.GetOutput()[dividendInstance.ResultColumnName];
                                            dividendResults.Add(new ResultData(resultIndex++, dividendInstance.ResultColumnName, 0f, false, 0f));
                                            // IndexedOutput is refilled from the list by each
                                            // result's Index, then given one extra entry at
                                            // resultIndex. For three candles its keys are 0 to 4,
                                            // and the entry at 4 is a new object that is not in
                                            // the list.
                                            dividendInstance.IndexedOutput[ResourceStrings.Get(1696)].Clear();
                                            foreach (ResultData result in dividendInstance.GetOutput()[dividendInstance.ResultColumnName])
                                            {
                                                dividendInstance.IndexedOutput[ResourceStrings.Get(1696)][result.Index] = result;
                                            }
                                            dividendInstance.IndexedOutput[ResourceStrings.Get(1696)][resultIndex] = new ResultData(resultIndex, dividendInstance.ResultColumnName, 0f, false, 0f);
                                        }
                                        IEnumerator<string> attributes = this.dicAdvOptions[ResourceStrings.Get(1696)].Keys.GetEnumerator();
                                        try
                                        {
                                            while (attributes.MoveNext())
                                            {
                                                string key = attributes.Current;
                                                try
                                                {
                                                    // A value is written only when the mapped index is
                                                    // non-negative and inside the list. Because of the
                                                    // appended entry, an index equal to the candle count
                                                    // is also accepted. The matching IndexedOutput entry
                                                    // is updated when it exists.
                                                    int iLastRequiredIndex = GetIndexByTime(HelperFunctions.JTo(key), string.Empty);
                                                    if (iLastRequiredIndex >= 0 && dividendInstance.GetOutput()[dividendInstance.ResultColumnName].Count > iLastRequiredIndex)
                                                    {
                                                        dividendInstance.GetOutput()[dividendInstance.ResultColumnName][iLastRequiredIndex].Value = JCS.ToDouble(this.dicAdvOptions[ResourceStrings.Get(1696)][key]);
                                                        if (dividendInstance.IndexedOutput[ResourceStrings.Get(1696)].ContainsKey(iLastRequiredIndex))
                                                        {
                                                            dividendInstance.IndexedOutput[ResourceStrings.Get(1696)][iLastRequiredIndex].Value = JCS.ToDouble(this.dicAdvOptions[ResourceStrings.Get(1696)][key]);
                                                        }
                                                    }
                                                    else if (iLastRequiredIndex == this.SelectedCandleStickInfo.CandleData.CandleItems.Count - 1)
                                                    {
                                                        dividendInstance.GetOutput()[dividendInstance.ResultColumnName][this.SelectedCandleStickInfo.CandleData.CandleItems.Count - 1].Value = JCS.ToDouble(this.dicAdvOptions[ResourceStrings.Get(1696)][key]);
                                                        dividendInstance.IndexedOutput[ResourceStrings.Get(1696)][iLastRequiredIndex].Value = JCS.ToDouble(this.dicAdvOptions[ResourceStrings.Get(1696)][key]);
                                                    }
                                                }
                                                catch (ArgumentNullException ex)
                                                {
                                                    // The specific exception types are logged with
                                                    // separate message ids. Every catch lets the loop
                                                    // continue with the next key.
                                                    GeneralEvents.FireLog(GeneralEvents.Reference, this, ResourceStrings.Get(123637) + ex.Message + ResourceStrings.Get(1008) + ex.StackTrace);
                                                }
                                                catch (ArgumentException ex)
                                                {
                                                    GeneralEvents.FireLog(GeneralEvents.Reference, this, ResourceStrings.Get(123660) + ex.Message + ResourceStrings.Get(1008) + ex.StackTrace);
                                                }
                                                catch (FormatException ex)
                                                {
                                                    GeneralEvents.FireLog(GeneralEvents.Reference, this, ResourceStrings.Get(123681) + ex.Message + ResourceStrings.Get(1008) + ex.StackTrace);
                                                }
                                                catch (OverflowException ex)
                                                {
                                                    GeneralEvents.FireLog(GeneralEvents.Reference, this, ResourceStrings.Get(123702) + ex.Message + ResourceStrings.Get(1008) + ex.StackTrace);
                                                }
                                                catch (Exception ex)
                                                {
                                                    GeneralEvents.FireLog(GeneralEvents.Reference, this, ResourceStrings.Get(123725) + ex.Message + ResourceStrings.Get(1008) + ex.StackTrace);
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            if (attributes != null) attributes.Dispose();
                                        }
                                        dividendInstance.ResetCompletionFlags();
                                    }
                                }
                            }
                            // Called once after all matching Dividend studies are updated, for the
                            // current stock and exchange, with true as the first argument.
                            CommonFunctions.ResetRefresh(true, this.ScripInfo.StockId, this.ScripInfo.ExchangeId);
                            break;
                        }
                    // Types without a case are saved above but not pushed into any study, and the
                    // common refresh still runs.
                    default:

                        break;
                }
                // The common refresh runs in this order: rename studies, recalculate them, notify
                // listeners with -1, redraw the graph, then Invalidate the control so it repaints.
                // Any branch that returns early, or any exception, skips all of these steps.
                ResetStudyName();
                RecalculateStudies();
                GraphNotifierEvents.FireIndicatorResetToGraph(this, -1f);
                RedrawGraph(0f, false, false);
                Invalidate();
            }
            catch (Exception ex)
            {
                // Any exception not handled inside the per-key loops is logged with its message
                // and stack trace and then swallowed. Steps after the failing one, including the
                // redraw, are not run.
                GeneralEvents.FireLog(GeneralEvents.Reference, this, ResourceStrings.Get(123744) + ex.Message + ResourceStrings.Get(1008) + ex.StackTrace);
            }
        }

        #endregion FundamentalData


    }

}
