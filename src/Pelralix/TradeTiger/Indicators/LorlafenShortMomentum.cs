/*
 * Derives a short-momentum series from three embedded studies: a momentum study, a 14-period RSI
 * and a 9-period exponential moving average, all built in ValidateParamter, which has to run
 * before bars arrive. Each new bar goes from AddData through CalculateIndicatorData. That method
 * feeds the momentum and RSI studies, combines their latest values, passes the result to the
 * average through the bar's Lorlafen field, and derives stop-loss levels from crossings of
 * momentum and average. UpdateData then revises the newest bar's entries on every tick through
 * UpdateLastResult. The shared index counter holds the tick of the next bar, so index - 1 is the
 * bar most recently added. Calculate clears all results, replays the stored bars, then snapshots
 * the results into LastResultData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Global;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;


namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class LorlafenShortMomentum : IStudy
    {
        #region Private member variables
        #region Strat Variables

        private string key;

        private string displayname;

        private Parameters param;

        private List<float> temp;

        private uint period = new uint();

        private string input;

        private int speed;

        private int signal;
        /// <summary>
        /// Last buy/sell signal written by CalculateIndicatorData; it carries over from bar to bar
        /// and ClearResultData does not reset it.
        /// </summary>
        private Constants.RohitBuySellSignals prevSignal;
        /// <summary>
        /// Embedded studies created in ValidateParamter. Until then they are null, so AddData
        /// produces no results and UpdateData ends in a logged exception from UpdateLastResult.
        /// </summary>
        IStudy LorlafenMomentum = null;
        IStudy rsi = null;
        IStudy mavgLorlafen = null;

        #endregion

        /// <summary>
        /// Per-key result lists in bar order, with one entry for each bar that produced a value;
        /// the constructor adds StudyKey and four ResultKeys.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// Per-key lookup of results by tick, used to overwrite the newest bar on each tick. Its
        /// entries are separate objects from those in resultData, so changing one leaves the other
        /// unchanged.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResult;

        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;

        /// <summary>
        /// Input bars; the list also serves as the lock object around appending, replaying and
        /// updating.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> graphData;

        /// <summary>
        /// Tick number for the next bar. It starts at 1, advances after every bar in AddData and
        /// Update, and is reset to 1 by Calculate and ClearResultData.
        /// </summary>
        private int index = 1;
        #endregion

        #region Constructor

       // Constructor for defining study parameters
        public LorlafenShortMomentum()
        {
            // Only three keys get a tick dictionary, so the buy and sell stop-loss series exist
            // only as lists; UpdateLastResult changes them in place by searching each list for the
            // tick.
            try
            {
                param = new Parameters();
                StudyKey = "Lorlafen.ShortMomentum";
                Study = Constants.StudyType.RohitShortMomentum;
                DisplayName = "LorlafenShortMomentum";
                graphData = new List<GraphDataItem>();
                resultData = new Dictionary<string, List<ResultData>>();
                #region Result keys
                resultData.Add(StudyKey, new List<ResultData>());
                resultData.Add(ResultKeys.LorlafenSStopLoss, new List<ResultData>());
                resultData.Add(ResultKeys.LorlafenSBuyStopLoss, new List<ResultData>());
                resultData.Add(ResultKeys.LorlafenSSellStopLoss, new List<ResultData>());
                resultData.Add(ResultKeys.LorlafenSTick, new List<ResultData>());
                   #endregion

                                dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                                //Add Result Keys

                      dicResultData[StudyKey] = new Dictionary<int, ResultData>();
                      dicResultData[ResultKeys.LorlafenSStopLoss] = new Dictionary<int, ResultData>();
                      dicResultData[ResultKeys.LorlafenSTick] = new Dictionary<int, ResultData>();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Properties
        public int Speed
        {
            get { return speed; }
            set
            {
                speed = value;
                // Every assignment also writes the value into Parameter under Study_Speed, and
                // this includes the read-back done in ValidateParamter.
                Parameter.Add(ParameterKeys.Study_Speed, Speed);
            }
        }

        public bool IsMktOpen { get; set; }

        public int Signal
        {
            get { return signal; }
            set
            {
                signal = value;
                Parameter.Add(ParameterKeys.Study_Signal, Signal);
            }
        }

        public Constants.RohitBuySellSignals PrevSignal
        {
            get { return prevSignal; }
            set { prevSignal = value; }
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicResult; }
            set { dicResult = value; }
        }

        [Browsable(false)]
        public string StudyKey
        {
            get { return key; }
            set { key = value; }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get { return displayname; }
            set { displayname = value; }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get { return param; }
            set { param = value; }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return graphData; }
        }

        [Browsable(false)]
        public float MinValue
        {
            // Enumerable.Min and Max throw InvalidOperationException on an empty series, so these
            // two properties need at least one result.
            get { return ResultData[StudyKey].Min(data => data.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return ResultData[StudyKey].Max(data => data.Result); }
        }

        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Category("Parameters")]
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                Parameter.Add(ParameterKeys.Study_Input, value);
            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            // A new dictionary is returned on each call, but it holds the same list objects as
            // resultData. Callers therefore see later changes to any list, so the result is not a
            // snapshot of the values.
            get
            {
                var data = new Dictionary<string, List<ResultData>>();
                if (resultData != null)
                {
                    data = new Dictionary<string, List<ResultData>>(resultData);
                }

                return data;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Same shallow copy as ResultData, taken from the snapshot made by Calculate.
                var lastData = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                {
                    lastData = new Dictionary<string, List<ResultData>>(lastResultData);
                }

                return lastData;
            }
        }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OffChart; } }

        /// <summary>
        /// Set by Calculate when at least one bar was replayed and cleared by ClearResultData;
        /// single-bar AddData never sets it. GetMinMaxValue returns its defaults while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        #endregion

        #region Public Methods

        //Add GraphData on UI Thread(Streaming)
        public void AddData(GraphDataItem graphDataItem)
        {
            // Index advances after the calculation, so every result written for this bar uses the
            // current index as its tick. It advances even when the bar produced no result.
            try
            {
                lock (graphData)
                {
                    graphData.Add(graphDataItem);
                }
                CalculateIndicatorData(graphDataItem);
                index = Interlocked.Increment(ref index);//here increment index
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenShortMomentum: LorlafenShortMomentum: " + ex.ToString());
            }

        }

        //Update the last data on every Tick(Streaming)
        public void UpdateData(GraphDataItem graphDataItem)
        {
            // Replaces the newest bar instead of appending and recomputes its results under the
            // same lock. With no bars stored, UpdateLastResult still runs.
            try
            {
                lock (graphData)
                {
                    if (graphData.Count > 0)
                    {
                        graphData[graphData.Count - 1] = graphDataItem;
                    }
                    UpdateLastResult(graphDataItem);
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,
                    " LorlafenMomentum: UpdateData: " + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenMomentum: UpdateData: " + ex.ToString());
            }
        }

        /// <summary>
        /// Calculate value on every tick and add value to ResultData
        /// </summary>
        /// <param name="graphDataItem"></param>
        private void UpdateLastResult(GraphDataItem graphDataItem)
        {
            // Overwrites the entries for tick index - 1, the bar most recently added. If that tick
            // has no dictionary entry, the indexer throws KeyNotFoundException; the catch logs it
            // and the rest of the update is skipped.
            try
            {
               
                float stopLoss = 0,buystopLoss=0;
                // The embedded studies revise their own newest values first, so the LastValue
                // calls below read this tick's values.
                LorlafenMomentum.UpdateData(graphDataItem);
                rsi.UpdateData(graphDataItem);
              

                if (LorlafenMomentum.ResultData[LorlafenMomentum.StudyKey].Count > 0)//momemtum lorlafen 
                {
                    if (rsi.ResultData[Constants.IndicatorValueType.RSI].Count > 0)
                    {
                        // Momentum scaled by the negated distance of RSI from 100, then divided by
                        // 10. For example, momentum 2 and RSI 70 give 2 * (30 * -1) / 10 = -6.
                        var val = LorlafenMomentum.LastValue(LorlafenMomentum.StudyKey) * ((100 - rsi.LastValue(Constants.IndicatorValueType.RSI)) * -1) / 10;
                        ResultData lorlafenVal;
                        lock (resultData[StudyKey])
                        {
                            lorlafenVal = dicResultData[StudyKey][index - 1];
                        }
                        if (lorlafenVal != null)
                        {
                            lorlafenVal.TickData1 = graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time;
                            lorlafenVal.Result = val;
                        }
                        // The average's input is configured as "LorlafenMomentum", so this value
                        // must be on the item before mavgLorlafen is updated.
                        graphDataItem.Lorlafen = val;

                        mavgLorlafen.UpdateData(graphDataItem);


                        if (mavgLorlafen.ResultData[mavgLorlafen.StudyKey].Count > 0)
                        {
                            ResultData mavgrohitval;
                            lock (resultData[ResultKeys.LorlafenSStopLoss])
                            {
                                mavgrohitval = dicResultData[ResultKeys.LorlafenSStopLoss][index - 1];
                            }
                            if (mavgrohitval != null)
                            {
                                mavgrohitval.TickData1 = graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time;
                                mavgrohitval.Result = mavgLorlafen.LastValue(ResultKeys.MovingAverage);
                            }
                        }
                        // Here the newest stop-loss entry already belongs to this bar, so Count -
                        // 2 is the previous bar in both series. At least two stored averages are
                        // required.
                        if (resultData[ResultKeys.LorlafenSStopLoss].Count > 1)
                        {
                            var rohitrsi = mavgLorlafen.LastValue(mavgLorlafen.StudyKey);
                            var beforemomemtumvalue = resultData[StudyKey].ElementAt(resultData[StudyKey].Count - 2).Result;
                            var beforerunningrsi = resultData[ResultKeys.LorlafenSStopLoss].ElementAt(resultData[ResultKeys.LorlafenSStopLoss].Count - 2).Value;
                            // A crossing is judged against the previous bar only. If momentum was
                            // below the average and is now above it, stopLoss is set to the
                            // average. If it was above and is now below, buystopLoss is set. Equal
                            // previous values set neither.
                            if (beforemomemtumvalue < beforerunningrsi)
                            {
                                if (val > rohitrsi)
                                {
                                    stopLoss = rohitrsi;
                                }
                            }
                            else if (beforemomemtumvalue > beforerunningrsi)
                            {
                                if (val < rohitrsi)
                                {
                                    buystopLoss = rohitrsi;
                                }
                            }
                        }

                        // The bar's entry is found by its tick. stopLoss goes into the BuyStopLoss
                        // series and buystopLoss into the SellStopLoss series, as in
                        // CalculateIndicatorData. A tick without a crossing writes 0, replacing
                        // any level an earlier tick had set.
                        lock (resultData[ResultKeys.LorlafenSBuyStopLoss])
                        {
                            var resultdata22 = resultData[ResultKeys.LorlafenSBuyStopLoss].FirstOrDefault(filterData1);
                            if (resultdata22 != null)
                            {
                                resultdata22.TickData1 = graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time;
                                resultdata22.Result = stopLoss;
                            }
                        }

                        lock (resultData[ResultKeys.LorlafenSSellStopLoss])
                        {
                            var resultdata2 = resultData[ResultKeys.LorlafenSSellStopLoss].FirstOrDefault(filterData2);//SellStopLoss
                            if (resultdata2 != null)
                            {
                                resultdata2.TickData1 = graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time;
                                resultdata2.Result = buystopLoss;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenShortMomentum: UpdateLastResult: " + ex.ToString());
            }
        }

        //Add bulk data at once(Historical)
        public void AddData(List<GraphDataItem> dataItems)
        {
            // Replaces the bars and clears every result without calculating, so Calculate has to
            // follow to rebuild the series. A null list only swaps in a new empty list and leaves
            // existing results in place.
            try
            {
                if (dataItems != null)
                {
                    lock (graphData)
                    {
                        graphData.Clear();
                        graphData.AddRange(dataItems);
                        ClearResultData();
                    }
                }
                else
                {
                    graphData = new List<GraphDataItem>();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenShortMomentum: LorlafenShortMomentum: " + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Reads input, Speed and Signal from Parameter, then rebuilds all three embedded studies,
        /// dropping anything they held. It returns true whenever no exception is raised, because
        /// the embedded validation results are only stored in locals. A null value, or a speed or
        /// signal that Convert.ToInt32 cannot parse, lands in the catch, which logs and returns
        /// false.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                input = (string)Parameter[ParameterKeys.Study_Input];
                Speed = Convert.ToInt32(Parameter[ParameterKeys.Study_Speed].ToString());
                Signal = Convert.ToInt32(Parameter[ParameterKeys.Study_Signal].ToString());

                #region RSI parameters for strategy

                // The RSI is fixed to tick input, 14 periods, a 9-period exponential average and
                // zero ranges, whatever this study's own parameters are.
                rsi = new RelativeStrengthIndex();
                rsi.Parameter.SetValue(ParameterKeys.Study_Input, Parameters.ConvertValue(typeof(string), Constants.InputKeys.MSTickData));
                rsi.Parameter.SetValue(ParameterKeys.Study_Period, Parameters.ConvertValue(typeof(uint), 14));
                rsi.Parameter.SetValue(ParameterKeys.Study_MAPeriod, Parameters.ConvertValue(typeof(uint), 9));
                rsi.Parameter.SetValue(ParameterKeys.Study_MAStudy, Parameters.ConvertValue(typeof(Constants.AverageType), Constants.AverageType.Exponential));
                rsi.Parameter.SetValue(ParameterKeys.Study_HigherRange, Parameters.ConvertValue(typeof(float), 0));
                rsi.Parameter.SetValue(ParameterKeys.Study_LowRange, Parameters.ConvertValue(typeof(float), 0));
                var RSIValidated = rsi.ValidateParamter();

                #endregion

                // The momentum study takes this study's input, speed and signal.
                // CalculateIndicatorData uses it only when the returned object is the concrete
                // LorlafenMomentum type.
                LorlafenMomentum = N.CreateStudy(Constants.StudyType.RohitMomentum);
                LorlafenMomentum.Parameter.SetValue(ParameterKeys.Study_Input, Parameters.ConvertValue(typeof(string), input));
                LorlafenMomentum.Parameter.SetValue(ParameterKeys.Study_Speed, Parameters.ConvertValue(typeof(uint), this.Speed));
                LorlafenMomentum.Parameter.SetValue(ParameterKeys.Study_Signal, Parameters.ConvertValue(typeof(uint), this.Signal));
                var SIndicator = LorlafenMomentum.ValidateParamter();


                temp = new List<float>((int)period);



                #region MAVG parameters for strategy

                // The average is set up with Parameter.Add and plain key strings: 9 periods,
                // exponential, with the combined value as input.
                mavgLorlafen = new MovingAverage();
                mavgLorlafen.Parameter.Add("AvgPeriod", new Param(typeof(object), Parameters.ConvertValue(typeof(uint), 9)));
                mavgLorlafen.Parameter.Add("AvgType", new Param(typeof(object), Parameters.ConvertValue(typeof(Constants.AverageType), Constants.AverageType.Exponential)));
                mavgLorlafen.Parameter.Add("Input", new Param(typeof(object), Parameters.ConvertValue(typeof(string), "LorlafenMomentum")));
                var MAVGValidated = mavgLorlafen.ValidateParamter();

                #endregion


                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenMomentum: ValidateParamter: " + ex.ToString());
                return false;
            }

        }

        //Calculate on complete historical data(Historical & On Refresh)
        public void Calculate()
        {
            // Replays every stored bar through Update after ClearResultData, so the embedded
            // studies rebuild from the first bar and ticks are renumbered from 1.
            try
            {
                lock (graphData)
                {
                    ClearResultData();
                    Interlocked.Exchange(ref index,1);
                    // The main series list is replaced, so anyone still holding the old list from
                    // ResultData keeps that old list, which ClearResultData has just emptied.
                    resultData[StudyKey] = new List<ResultData>();
                    if (graphData.Count > 0)
                    {
                       
                      this.graphData.ForEach(graphDataItem =>
                            {
                                Update(graphDataItem);
                            });
                      
                       
                        // Stays false when there are no bars, and GetMinMaxValue then returns its
                        // defaults.
                        HasResultData = true;
                    }
                }
                //Copy ResultData for saving last result on setting modification for restoring old values in case of invalid parameter.
                lock (resultData)
                {
                    lastResultData = this.CopyResultData();
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this,  ex.ToString());
            }

        }

        /// <summary>
        /// Calculate value on every
        /// </summary>
        /// <param name="graphDataItem"></param>
        private void CalculateIndicatorData(GraphDataItem graphDataItem)
        {
            // Feeds the bar to the momentum and RSI studies, then writes results for tick index
            // only when both already have values. A bar before that point gets no entry in any
            // series. Each main and stop-loss value is stored twice: once in the list and once as
            // a separate object in the tick dictionary.
            try
            {
                // Only the concrete LorlafenMomentum type is supported. Otherwise the bar gets no
                // results, although callers still advance index.
                var lorlafen = LorlafenMomentum as LorlafenMomentum;

                if (lorlafen == null)
                    return;
               
                lorlafen.AddData(graphDataItem);
               
                  rsi.AddData(graphDataItem);

                float stopLoss = 0,buystopLoss=0;
                // Signal code stored in the tick series; it stays 0 when neither stop level is set
                // for this bar.
                int val2 = default(int);
                if (LorlafenMomentum.ResultData[LorlafenMomentum.StudyKey].Count > 0)//momemtum lorlafen 
                {
                    if (rsi.ResultData[Constants.IndicatorValueType.RSI].Count > 0)
                    {
                        var val = LorlafenMomentum.LastValue(LorlafenMomentum.StudyKey) * ((100 - rsi.LastValue(Constants.IndicatorValueType.RSI)) * -1) / 10;
                        lock (resultData[StudyKey])
                        {
                            resultData[StudyKey].Add(new ResultData(
                                index, graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time,
                                val, false, 0));
                        }

                        lock (dicResultData[StudyKey])
                        {
                            Dictionary<int, ResultData> dicmomentum = dicResultData[StudyKey];
                            dicmomentum[index] = new ResultData(index, graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time,
                                val, false, 0);
                        }

                        graphDataItem.Lorlafen = val;

                        // Main stop Loss Calculation
                        mavgLorlafen.AddData(graphDataItem);


                        if (mavgLorlafen.ResultData[mavgLorlafen.StudyKey].Count > 0)
                        {
                            // This bar's average has not been appended yet, so the last stop-loss
                            // entry (Count - 1) is the previous bar. The momentum list already
                            // holds this bar, so Count - 2 is its previous one. Because two stored
                            // averages are required, the first two bars that have an average
                            // produce no crossing.
                            if (resultData[ResultKeys.LorlafenSStopLoss].Count > 1)
                            {
                                var rohitrsi = mavgLorlafen.LastValue(mavgLorlafen.StudyKey);
                                var beforerunningrsi = resultData[ResultKeys.LorlafenSStopLoss].ElementAt(resultData[ResultKeys.LorlafenSStopLoss].Count - 1).Value;
                                var beforemomemtumvalue = resultData[StudyKey].ElementAt(resultData[StudyKey].Count - 2).Result;
                                // For example, a previous momentum of -3 below a previous average
                                // of -2, followed by val -1 above the current average -1.5, sets
                                // stopLoss to -1.5.
                                if (beforemomemtumvalue < beforerunningrsi)
                                {
                                    if (val > rohitrsi)
                                    {
                                        stopLoss = rohitrsi;
                                    }
                                }
                                else if (beforemomemtumvalue > beforerunningrsi)
                                {
                                    if (val < rohitrsi)
                                    {
                                        buystopLoss = rohitrsi;
                                    }
                                }
                            }

                            // The stop-loss series holds the average itself for every bar that has
                            // one.
                            lock (resultData[ResultKeys.LorlafenSStopLoss])
                            {
                                resultData[ResultKeys.LorlafenSStopLoss].Add(new ResultData(
                                    index, graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time,
                                    mavgLorlafen.LastValue(mavgLorlafen.StudyKey), false, 0));
                            }

                            lock (dicResultData[ResultKeys.LorlafenSStopLoss])
                            {
                                Dictionary<int, ResultData> dicStopLoss = dicResultData[ResultKeys.LorlafenSStopLoss];
                                dicStopLoss[index] = new ResultData(index, graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time,
                                    mavgLorlafen.LastValue(mavgLorlafen.StudyKey), false, 0);
                            }
                        }

                        // Buy and sell stop-loss entries are added for every bar that has momentum
                        // and RSI values, with 0 when there was no crossing. Their ticks therefore
                        // match the main series even before the average starts.
                        lock (resultData[ResultKeys.LorlafenSBuyStopLoss])
                        {
                            resultData[ResultKeys.LorlafenSBuyStopLoss].Add(new ResultData(
                                index, graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time,
                                stopLoss, false, 0));
                        }

                        lock (resultData[ResultKeys.LorlafenSSellStopLoss])
                        {
                            resultData[ResultKeys.LorlafenSSellStopLoss].Add(new ResultData(
                                index, graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time,
                                buystopLoss, false, 0));
                        }

                        if (stopLoss != 0)
                        {
                            if (prevSignal != Constants.RohitBuySellSignals.NewBuy || prevSignal != Constants.RohitBuySellSignals.Buy)
                            {
                                val2 = 1;
                                prevSignal = Constants.RohitBuySellSignals.NewBuy;
                            }
                            else
                            {
                                val2 = 2;
                                prevSignal = Constants.RohitBuySellSignals.Buy;
                            }
                        }
                        if (buystopLoss != 0)
                        {
                            if (prevSignal != Constants.RohitBuySellSignals.NewSell || prevSignal != Constants.RohitBuySellSignals.Sell)
                            {
                                val2 = 3;
                                prevSignal = Constants.RohitBuySellSignals.NewSell;
                            }
                            else
                            {
                                val2 = 4;
                                prevSignal = Constants.RohitBuySellSignals.Sell;
                            }
                        }

                        // The signal code is kept only in the tick dictionary, keyed by this bar's
                        // index.
                        lock (dicResultData[ResultKeys.LorlafenSTick])
                        {
                            Dictionary<int, ResultData> dic3 = dicResultData[ResultKeys.LorlafenSTick];
                            dic3[this.index] = new ResultData(index, graphDataItem.Date.ToString() + Constants.TickDataSeparator + graphDataItem.Time,
                                val2, false, 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenMomentum: CalculateIndicatorData: " + ex.ToString());
            }
        }

        /// <summary>
        /// Calculate value on last tick
        /// </summary>
        /// <param name="lastData">False: if prevous data is to be calculated, True: if last data is to be calculated</param>
        public void Calculate(bool lastData)
        {
            // With false, a full Calculate runs first. In both cases the results are then
            // snapshotted into lastResultData, so with true only the snapshot is refreshed.
            try
            {
                if (!lastData)
                {
                    Calculate();
                }
                // Copy ResultData
                lock (resultData)
                {
                    lastResultData = this.CopyResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenMomentum: Calculate(bool lastData): " + ex.ToString());
            }

        }
        #region TI42 Macros
        /// <summary>
        /// return the last value
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float LastValue(string key)
        {
            // Returns the Result of the newest entry, or 0 when the series is empty. An unknown
            // key raises KeyNotFoundException, which the general catch logs before 0 is returned.
            try
            {
                if (ResultData[key].Count > 0)
                {
                    return ResultData[key].ElementAt(ResultData[key].Count - 1).Result;
                }
            }
            catch (System.InvalidOperationException ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenMomentum: LastValue(string key): " + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenMomentum: LastValue(string key): " + ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// To plot graph
        /// </summary>
        public void Plot()
        {

        }

        #endregion
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                var name = new StringBuilder();
                try
                {

                    // Produces for example "LorlafenMomentum_5,3)" for speed 5 and signal 3.
                    name.Append("LorlafenMomentum_").Append(speed).Append(",").Append(signal).Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
                }
                return name.ToString();
            }
        }
        [Browsable(false)]
        public string ErrorLog { get; set; }

        public void ClearResultData()
        {
            // Resets index, empties every list and tick dictionary, then clears the embedded
            // studies' results; only the momentum study also loses its input bars. prevSignal
            // keeps its value. When resultData is null nothing is cleared, but HasResultData is
            // still set to false.
            try
            {
                if (resultData != null)
                {
                    Interlocked.Exchange(ref index, 1);
                    foreach (var list in resultData.Values)
                    {
                        list.Clear();
                    }
                    // For dynamic updation of ResultData
                    this.dicResultData.ToList().ForEach(d => d.Value.Clear());

                    if (temp != null)
                    {
                        temp.Clear();
                    }

                    // Clear result data of embeddedIndicator
                    if (rsi != null)
                        rsi.ClearResultData();

                    if(mavgLorlafen != null)
                    {
                        mavgLorlafen.ClearResultData();
                    }

					if (this.LorlafenMomentum != null)
					{
						// Clear result data of embeddedIndicator
						this.LorlafenMomentum.ClearResultData();
						this.LorlafenMomentum.Data.Clear();
					}
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenMomentum: ClearResultData: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return nth previous value of last value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value">index</param>
        /// <returns></returns>
        public float NthPrevious(string key, int value)
        {
            // A value of 0 returns the newest entry and 1 the one before it. It returns the
            // entry's Value rather than Result, and 0 when the series has no more than value
            // entries. For example, with 5 entries and value 2 it reads position 5 - 3 = 2.
            try
            {
                if (this.CopyResultData()[key].Count > value)
                {
                    return this.CopyResultData()[key].ElementAt(this.CopyResultData()[key].Count - (value + 1)).Value;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, " LorlafenMomentum: NthPrevious: " + ex.ToString());
                return 0;
            }
        }

        public bool IsProcessKey(string key)
        {
            // Throws NullReferenceException when ProcessKey has not been set.
            return ProcessKey.Equals(key);
        }
        #endregion
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // Both outputs stay -9999 when HasResultData is false or when no series has an entry
            // in the range.
            minVal = -9999;
            maxVal = -9999;

            var myList = new List<float>();
            var tempResultData = new Dictionary<string, List<ResultData>>();
            if (!HasResultData)
                return;
            lock (resultData)
            {
                tempResultData = new Dictionary<string, List<ResultData>>(resultData);
            }
            // Every series takes part, including the stop-loss series with their 0 entries, so the
            // overall minimum and maximum are taken across all of them together.
            foreach (var item in tempResultData)
            {
                try
                {
                    if (item.Value.Count > 0)
                    {
                        List<ResultData> list;
                        // The range is inclusive and reaches one tick past endIndex. For example,
                        // startIndex 10 and endIndex 20 take ticks 10 to 21. The list is copied
                        // with ToList while its lock is held.
                        lock (item.Value)
                        {
                            //   Fetches required result data
                            list =
                                item.Value.ToList().Where(
                                    result => result.Tick >= startIndex && result.Tick <= endIndex + 1).ToList();
                            if (list != null)
                            {
                                if (list.Count() > 0)
                                {
                                    myList.Add(list.Min(l => l.Result));
                                    myList.Add(list.Max(l => l.Result));
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this,
                        " Indicator: GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal): " + ex.ToString());
                }
            }
            if (myList.Count > 0)
            {
                //myList now contains result
                minVal = myList.Min();
                maxVal = myList.Max();
            }
        }

        #region Private methods
        /// <summary>
        /// Both filters select the entry of the most recently added bar, tick index - 1.
        /// </summary>
        private bool filterData1(ResultData data)
        {
            return data.Tick == index - 1;
        }
        private bool filterData2(ResultData data)
        {
            return data.Tick == index - 1;
        }
        /// <summary>
        /// Replay step for Calculate: computes the bar without adding it to graphData, then
        /// advances index as AddData does.
        /// </summary>
        private void Update(GraphDataItem data)
        {
            CalculateIndicatorData(data);
            int ind = Interlocked.Increment(ref index);
        }
        #endregion
    }
}
