/*
 * Builds an off-chart line by multiplying the last value of a momentum study by the last value of
 * an RSI study on volume and dividing by 10, then smoothing that line with a 9-period simple
 * moving average that serves as the signal line. ValidateParamter must run first, because it
 * creates the three sub-studies. AddData(item) or Calculate() then feeds each bar through them in
 * order: momentum and RSI first, then the average, with the bar's CPrice replaced by the combined
 * value. Each bar gets a 1-based number from index, which tags the result lists and keys the
 * result dictionaries. Crossings of the line and its average are stored as BUY and SELL marks and
 * as a signal code from 0 to 4 that depends on PrevSignal. UpdateData reworks only the newest bar,
 * and ResultData, LastResultData and GetMinMaxValue read cloned copies.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Threading;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// This class contains the code for calculation for the RohitLongMomentum indicator.
    /// </summary>
    [Serializable()]
    public class RohitLongMomentum : IStudy
    {
        #region Declaration

        /// <summary>
        /// Number for the next bar, starting at 1. It rises after every bar even when no result is
        /// produced, so a result's Index is the bar's position in graphData plus one, not its
        /// position in a result list.
        /// </summary>
        private int index = 1;
        private string key;
        private string displayname;
        private Parameters param;
        /// <summary>
        /// Created with a capacity of period in ValidateParamter and only cleared after that.
        /// </summary>
        private List<float> temp = null;
        private uint period;
        private string input;
        private int speed;
        private int signal;
        /// <summary>
        /// Last crossing state. Calculate(item) reads it to choose between the first code and the
        /// repeat code for a crossing, then overwrites it. ClearResultData does not reset it.
        /// </summary>
        Constants.RohitBuySellSignals prevSignal ;
        /// <summary>
        /// The sub-studies are created in ValidateParamter and stay null until then.
        /// Calculate(item) returns early with no results while the momentum study is null.
        /// </summary>
        private IStudy RohitMomentum;
        private IStudy rsi;
        private IStudy mavgRohit;

        /// <summary>
        /// Binary deserialization does not run the constructor, so these NonSerialized stores come
        /// back null.
        /// </summary>
        [NonSerialized()]
        private Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// Per-key maps from bar number to result for the main line, SIGNALLINE and SIGNALS.
        /// UpdateData finds the newest bar here by number instead of by list position.
        /// </summary>
        [NonSerialized()]
        private Dictionary<string, Dictionary<int, ResultData>> dictResultData;

        /// <summary>
        /// Cloned snapshot taken at the end of Calculate() and Calculate(bool). Later AddData(item)
        /// calls do not change it.
        /// </summary>
        [NonSerialized()]
        private Dictionary<string, List<ResultData>> lastResultData;

        [NonSerialized()]
        private List<GraphDataItem> graphData;

        public RohitLongMomentum()
        {
            this.param = new Parameters();
            this.StudyKey = "RLMOM";
            this.Study = Constants.StudyType.RohitLongMomentum;
            this.DisplayName = "RLMomentum";
            this.graphData = new List<GraphDataItem>();

            // All five lists are created up front because Calculate(item) and the readers index
            // resultData by these keys without checking. The main line is stored under StudyKey,
            // which is RLMOM here.
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.resultData.Add(this.StudyKey, new List<ResultData>());
            this.resultData.Add("SIGNALLINE", new List<ResultData>());
            this.resultData.Add("BUY", new List<ResultData>());
            this.resultData.Add("SELL", new List<ResultData>());
            this.resultData.Add("SIGNALS", new List<ResultData>());

            // Only three keys get a dictionary. BUY and SELL live in lists alone and are found by
            // scanning for Index.
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add(this.StudyKey, new Dictionary<int, ResultData>());
            this.dicResultData.Add("SIGNALLINE", new Dictionary<int, ResultData>());
            this.dicResultData.Add("SIGNALS", new Dictionary<int, ResultData>());
        }

        #region Custom Parameters

        public int Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
                // Copies the value into Parameter so that saved templates and ValidateParamter,
                // which reads it back, see the same number.
                this.Parameter.SetValue("speed", value);
            }
        }

        public bool IsMktOpen { get; set; }

        public int Signal
        {
            get
            {
                return signal;
            }
            set
            {
                signal = value;
                this.Parameter.SetValue("signal", value);
            }
        }

        public Constants.RohitBuySellSignals PrevSignal
        {
            get
            {
                return prevSignal;
            }
            set
            {
                prevSignal = value;
            }
        }

		#endregion
        #region IStudy Members

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dictResultData; }
            set { dictResultData = value; }
        }

        [Browsable(false)]
        public string StudyKey
        {
            get { return this.key; }
            set { this.key = value; }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get { return this.displayname; }
            set { this.displayname = value; }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get { return this.param; }
            set { this.param = value; }
        }

        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.graphData; }
        }

        [Browsable(false)]
        public float MinValue
        {
            // Enumerable.Min and Max throw InvalidOperationException on an empty sequence, so
            // these two need at least one main-line result.
            get { return this.resultData[key].Min(o => o.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return this.resultData[key].Max(o => o.Result); }
        }

        [TypeConverter(typeof(PredefineMinuteConverter))]
        [Category("Parameters")]
        public string Input
        {
            get
            {
                return this.input;
            }
            set
            {
                this.input = value;
                Parameter.SetValue("input", value); //required for save template
            }
        }

        /// <summary>
        ///  value of this will be same as displayname excepts in case of PCF
        /// </summary>
        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                // Each read runs StudyHelper.CloneResults over every list, so code that reads this
                // property several times copies the data several times. When resultData is null,
                // as after binary deserialization, an empty dictionary is returned.
                Dictionary<string, List<ResultData>> llstResultData = new Dictionary<string, List<ResultData>>();
                if (this.resultData != null)
                {
                    llstResultData = StudyHelper.CloneResults(this.resultData);
                }
                return llstResultData;
            }

        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> llstResultData = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                {
                    llstResultData = StudyHelper.CloneResults(this.lastResultData);
                }
                return llstResultData;
            }
        }
        
		[Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OffChart; }
        }

        /// <summary>
        /// Only Calculate() sets this, and only when bars exist; ClearResultData clears it.
        /// AddData(item) does not set it, so GetMinMaxValue returns its -9999 defaults for data
        /// that was added bar by bar only.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                // The bar is stored before Calculate(item) runs. index is raised only afterwards,
                // because Calculate(item) tags its results with the current number.
                lock (this.graphData)
                {
                    this.graphData.Add(graphDataItem);
                }

                this.Calculate(graphDataItem);
                Interlocked.Increment(ref index);
            }
            catch (Exception Ex)
            {

                GeneralEvents.Reference.OnClientMessage(this, "Error in AddData : " + Ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the newest bar instead of appending one, for a bar that is still forming, so
        /// the bar numbering stays the same.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                // Replacing and recomputing under the graphData lock keeps another thread's
                // AddData from inserting a bar in between. With no bars stored, the recompute
                // still runs against the sub-studies.
                lock (this.graphData)
                {
                    if (this.graphData.Count > 0)
                    {
                        this.graphData[this.graphData.Count - 1] = graphDataItem;
                    }
                    Recalculate(graphDataItem);
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "IndexOutOfRangeException in UpdateData : " + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in UpdateData : " + ex.ToString());
            }

        }

        /// <summary>
        /// Reworks the newest bar, number index - 1, after a live update. The sub-studies take the
        /// changed bar through UpdateData rather than AddData, then the combined value, the signal
        /// line and the BUY and SELL marks are rewritten in place. The SIGNALS code and PrevSignal
        /// set when the bar was added stay unchanged.
        /// </summary>
        private void Recalculate(GraphDataItem graphDataItem)
        {
            try
            {
                // mainvalue feeds the BUY list and Mainvalue feeds the SELL list. A value of 0
                // means no crossing on this bar.
                float mainvalue = 0;
                float Mainvalue = 0;

                RohitMomentum.UpdateData(graphDataItem);
                rsi.UpdateData(graphDataItem);

                if (this.RohitMomentum.ResultData[this.RohitMomentum.StudyKey].Count > 0)
                {
                    if (this.rsi.ResultData["result"].Count > 0)
                    {
                        float Momvalue = this.RohitMomentum.LastValue(this.RohitMomentum.StudyKey) * this.rsi.LastValue("result") / 10;

                        ResultData result;
                        lock (this.resultData[key])
                        {
                            // The dictionary indexer throws KeyNotFoundException when the newest
                            // bar got no main-line entry when it was added. The catch below
                            // reports this and the rest of the rework is skipped.
                            result = this.dictResultData[key][this.index - 1];
                        }
                        if (result != null)
                        {
                            result.Time = graphDataItem.Date.ToString();
                            result.Result = Momvalue;
                        }

                        float mavgMomvalue = Momvalue;
                        // Sends the combined value to the average through CPrice, the same way
                        // Calculate(item) does, so the average rebuilds its newest point from the
                        // new value.
                        graphDataItem.CPrice = mavgMomvalue;
                        this.mavgRohit.UpdateData(graphDataItem);

                        if (this.mavgRohit.ResultData[this.mavgRohit.StudyKey].Count > 0)
                        {
                            lock (this.resultData["SIGNALLINE"])
                            {
                                result = this.dictResultData["SIGNALLINE"][this.index - 1];
                            }
                            if (result != null)
                            {
                                result.Time = graphDataItem.Date.ToString();
                                result.Result = this.mavgRohit.LastValue("result");
                            }



                        }

                        // Both lists already hold the newest bar, so Count - 2 is the previous bar
                        // in each. The rule matches Calculate(item): a previous main value below
                        // the previous signal, with the new value above the average, sets
                        // mainvalue. The opposite case sets Mainvalue, and equal previous values
                        // set neither.
                        if (this.resultData["SIGNALLINE"].Count > 1)
                        {
                            float MavgMH = mavgRohit.LastValue(mavgRohit.StudyKey);
                            float curval = this.resultData[key].ElementAt(this.resultData[key].Count - 2).Result; //Unigraph
                            float curvalSt = this.resultData["SIGNALLINE"].ElementAt(this.resultData["SIGNALLINE"].Count - 2).Result; //sigline
                            if (curval < curvalSt)
                            {
                                if (mavgMomvalue > MavgMH)
                                    mainvalue = MavgMH;
                            }
                            else if (curval > curvalSt && mavgMomvalue < MavgMH)
                                Mainvalue = MavgMH;
                        }

                        lock (this.resultData["BUY"])
                        {
                            // When no BUY entry carries this bar number, nothing is changed.
                            result = this.resultData["BUY"].FirstOrDefault(o => o.Index == this.index - 1);
                            if (result != null)
                            {
                                result.Time = graphDataItem.Date.ToString();
                                result.Result = mainvalue;
                            }
                        }

                        lock (this.resultData["SELL"])
                        {
                            result = this.resultData["SELL"].FirstOrDefault(o => o.Index == this.index - 1);
                            if (result != null)
                            {
                                result.Time = graphDataItem.Date.ToString();
                                result.Result = Mainvalue;
                            }
                        }

                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in Recalculate : " + Ex.ToString());
            }
        }

        /// <summary>
        /// Walks back over up to four earlier bars, with i from 1 to 4. For each, it rebuilds the
        /// combined value from the momentum and RSI histories at offset i from the end and rewrites
        /// the BUY and SELL marks of bar number index - i.
        /// </summary>
        private void Recalculate()
        {
            try
            {
                int loop = 5;
                for (int i = 1; i < loop; i++)
                {
                    float mainvalue = 0;
                    float Mainvalue = 0;

                    List<ResultData> momentumData = this.RohitMomentum.ResultData[this.RohitMomentum.StudyKey];
                    List<ResultData> rsiData = this.rsi.ResultData["result"];
                    // If either history is shorter than the offset, ElementAt throws
                    // ArgumentOutOfRangeException, and the catch below ends the whole pass.
                    float Momvalue = momentumData.ElementAt(momentumData.Count - (i + 1)).Result * rsiData.ElementAt(rsiData.Count - (i + 1)).Result / 10;

                    // This guard also keeps the Count - (i + 2) reads below inside the lists. For
                    // example, with three SIGNALLINE entries only i = 1 runs, because i = 2 meets
                    // 3 <= 3 and returns.
                    if (!this.resultData.ContainsKey("SIGNALLINE") || this.resultData["SIGNALLINE"].Count <= i + 1)
                    {
                        return;
                    }

                    if (this.resultData["SIGNALLINE"].Count > i)
                    {
                        List<ResultData> mavgData = this.mavgRohit.ResultData[this.mavgRohit.StudyKey];
                        float mavgMomvalue = mavgData.ElementAt(mavgData.Count - (i + 1)).Result;

                        float curval = this.resultData[key].ElementAt(this.resultData[key].Count - (i + 2)).Result;
                        float curvalSt = this.resultData["SIGNALLINE"].ElementAt(this.resultData["SIGNALLINE"].Count - (i + 2)
                            ).Result;
                        if (curval < curvalSt)
                        {
                            if (Momvalue > mavgMomvalue)
                                mainvalue = mavgMomvalue;
                        }
                        else if (curval > curvalSt && Momvalue < mavgMomvalue)
                            Mainvalue = mavgMomvalue;
                    }


                    //Buy points SIGNALLINE
                    lock (this.resultData["BUY"])
                    {
                        // Only Result is rewritten here; Time keeps the value it was given when
                        // the bar was added.
                        ResultData result1 = this.resultData["BUY"].FirstOrDefault(o => o.Index == this.index - i);
                        if (result1 != null)
                        {
                            result1.Result = mainvalue;
                        }
                    }
                    //Sell points SIGNALLINE
                    lock (this.resultData["SELL"])
                    {
                        ResultData result2 = this.resultData["SELL"].FirstOrDefault(o => o.Index == this.index - i);
                        if (result2 != null)
                        {
                            result2.Result = Mainvalue;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in Recalculate : " + Ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the whole bar set and clears every result, including the sub-studies, but
        /// computes nothing, so Calculate() has to follow to rebuild the results.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                // A null list leaves an empty bar set and keeps the existing results.
                if (dataItems != null)
                {
                    lock (this.graphData)
                    {
                        this.graphData.Clear();
                        this.graphData.AddRange(dataItems);
                        this.ClearResultData();
                    }
                }
                else
                    this.graphData = new List<GraphDataItem>();
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in AddData : " + Ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Builds new sub-studies from the current parameters, so it has to run before any data is
        /// added and again after parameters change; the new sub-studies start with no history. A
        /// speed or signal that does not convert to an integer throws, which makes it return false.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.input = (string)this.Parameter.GetValue("input");
                this.Speed = Convert.ToInt32(this.Parameter.GetValue("speed").ToString());
                this.Signal = Convert.ToInt32(this.Parameter.GetValue("signal").ToString());

                // The RSI reads the Volume input with period 14 and exponential averaging,
                // whatever this study's own input is. Its values are read back under the "result"
                // key.
                this.rsi = new RelativeStrengthIndex();
                rsi.Parameter.SetValue("input", "Volume");
                rsi.Parameter.SetValue("Period", (uint)14);
                rsi.Parameter.SetValue("Previous", (uint)9);
                rsi.Parameter.SetValue("MoveType", Constants.AverageType.Exponential);
                rsi.Parameter.SetValue("HLine", (float)0);
                rsi.Parameter.SetValue("LLine", (float)0);
                rsi.ValidateParamter();


                // Calculate(item) casts this instance to its concrete momentum type and does
                // nothing when the cast fails.
                this.RohitMomentum = Studies.GetInstance(Constants.StudyType.RohitMomentum);
                this.RohitMomentum.Parameter.SetValue("input", input);

                // Speed and Signal are cast to uint unchecked, so a negative value wraps; -1
                // becomes 4294967295.
                this.RohitMomentum.Parameter.SetValue("speed", (uint)Speed);
                this.RohitMomentum.Parameter.SetValue("signal", (uint)Signal);

                this.RohitMomentum.ValidateParamter();

                temp = new List<float>((int)this.period);

                // The signal line is a 9-period simple average, and each bar's CPrice carries the
                // combined value into it.
                this.mavgRohit = new MovingAverage();
                this.mavgRohit.Parameter.Add("AvgPeriod", new Param(typeof(object), (uint)9));
                this.mavgRohit.Parameter.Add("AvgType", new Param(typeof(object), (Constants.AverageType)Constants.AverageType.Simple));
                this.mavgRohit.Parameter.Add("Input", new Param(typeof(object), "ResultData"));
                this.mavgRohit.ValidateParamter();


                return true;
            }
            catch (Exception Ex)
            {

                GeneralEvents.Reference.OnClientMessage(this, "Error in validateParamter : " + Ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Full rebuild from graphData. It clears this study and its sub-studies, restarts
        /// numbering at 1 and feeds every bar in order, so the bar at position k gets number k + 1.
        /// HasResultData stays false when there are no bars.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (this.graphData)
                {
                    this.ClearResultData();
                    this.index = 1;
                    this.resultData[key] = new List<ResultData>();

                    if (this.graphData.Count > 0)
                    {
                        this.graphData.ForEach(o =>
                        {
                            this.Calculate(o);
                            Interlocked.Increment(ref index);
                        });
                        this.HasResultData = true;
                    }
                }

                // The snapshot is cloned only after every bar has been processed.
                lock (this.resultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in Calculate : " + ex.ToString());
            }
        }

        /// <summary>
        /// Adds one bar. Momentum and RSI take it first, and the bar gets a main-line entry only
        /// when both have at least one value. The signal-line, BUY, SELL and SIGNALS entries follow
        /// only once the average also has a value, so early bars can have a main value with no
        /// signal-line entry.
        /// </summary>
        private void Calculate(GraphDataItem graphDataItem)
        {
            try
            {
                float mainvalue = 0;
                float Mainvalue = 0;
                int value = 0;
                // A null or differently typed momentum study, as before ValidateParamter, ends the
                // call with no results and leaves the RSI untouched.
                var MH = this.RohitMomentum as RohitMomentum;
                if (MH == null) return;
                MH.AddData(graphDataItem);
                rsi.AddData(graphDataItem);

                if (this.RohitMomentum.ResultData[this.RohitMomentum.StudyKey].Count > 0)
                {
                    if (this.rsi.ResultData["result"].Count > 0)
                    {
                        // Example: a momentum last value of 2.5 and an RSI last value of 60 give
                        // 2.5 * 60 / 10 = 15.
                        float Momvalue = this.RohitMomentum.LastValue(this.RohitMomentum.StudyKey) * this.rsi.LastValue("result") / 10;
                        lock (this.resultData[key])
                        {
                            // The list and the dictionary each get their own ResultData object for
                            // the same bar number.
                            this.resultData[key].Add(new ResultData(this.index, graphDataItem.Date.ToString(), Momvalue, false, 0));
                        }
                        lock (this.dictResultData[key])
                        {
                            this.dictResultData[key].Add(this.index, new ResultData(this.index, graphDataItem.Date.ToString(), Momvalue, false, 0));
                        }

                        // Overwriting CPrice is how the combined value reaches the average. From
                        // here on, the item no longer carries its original CPrice.
                        graphDataItem.CPrice = Momvalue;//passed to mavgRohit
                        this.mavgRohit.AddData(graphDataItem);
                        if (this.mavgRohit.ResultData[this.mavgRohit.StudyKey].Count > 0)
                        {

                            // The signal line does not hold this bar yet, so Count - 1 is the
                            // previous signal value; the main list already does, so Count - 2 is
                            // the previous main value. Example: previous main 4 below previous
                            // signal 5, then a new value of 7 above an average of 6, sets
                            // mainvalue to 6. Previous main 6 above signal 5, then a new value of
                            // 3 below an average of 4, sets Mainvalue to 4.
                            if (this.resultData["SIGNALLINE"].Count > 1)
                            {
                                float curval = this.resultData["SIGNALLINE"].ElementAt(this.resultData["SIGNALLINE"].Count - 1).Result;
                                float curvalAct = this.resultData[key].ElementAt(this.resultData[key].Count - 2).Result;
                                float MavgMH = mavgRohit.LastValue(mavgRohit.StudyKey);
                                if (curvalAct < curval)
                                {
                                    if (Momvalue > MavgMH)
                                        mainvalue = MavgMH;
                                }
                                else if (curvalAct > curval && Momvalue < MavgMH)
                                    Mainvalue = MavgMH;
                            }

                            lock (this.resultData["SIGNALLINE"])
                            {
                                this.resultData["SIGNALLINE"].Add(new ResultData(this.index, graphDataItem.Date.ToString(), this.mavgRohit.LastValue(this.mavgRohit.StudyKey), false, 0));
                            }
                            lock (this.dictResultData["SIGNALLINE"])
                            {
                                this.dictResultData["SIGNALLINE"].Add(this.index, new ResultData(this.index, graphDataItem.Date.ToString(), mavgRohit.LastValue(mavgRohit.StudyKey), false, 0));
                            }

                            //Buy points SIGNALLINE
                            lock (this.resultData["BUY"])
                            {
                                this.resultData["BUY"].Add(new ResultData(this.index, graphDataItem.Date.ToString(), mainvalue, false, 0));
                            }
                            //Sell points SIGNALLINE
                            lock (this.resultData["SELL"])
                            {
                                this.resultData["SELL"].Add(new ResultData(this.index, graphDataItem.Date.ToString(), Mainvalue, false, 0));
                            }

                            // A nonzero mainvalue gives code 1 and sets PrevSignal to NewSell
                            // unless PrevSignal is already NewSell or Sell; in that case it gives
                            // 2 and sets Sell. Mainvalue gives 3 or 4 the same way with NewBuy and
                            // Buy. Only one branch can fire, because the crossing tests exclude
                            // each other, and a bar with no crossing gets 0. A crossing whose
                            // average is exactly 0 stores 0 and counts as no crossing. Example:
                            // two mainvalue crossings in a row give 1, then 2.
                            if (mainvalue != 0f)
                            {
                                if (PrevSignal != Constants.RohitBuySellSignals.Sell && PrevSignal != Constants.RohitBuySellSignals.NewSell)
                                {
                                    value = 1;
                                    PrevSignal = Constants.RohitBuySellSignals.NewSell;
                                }
                                else
                                {
                                    value = 2;
                                    PrevSignal = Constants.RohitBuySellSignals.Sell;
                                }
                            }
                            if (Mainvalue != 0f)
                            {
                                if (PrevSignal != Constants.RohitBuySellSignals.Buy && PrevSignal != Constants.RohitBuySellSignals.NewBuy)
                                {
                                    value = 3;
                                    PrevSignal = Constants.RohitBuySellSignals.NewBuy;
                                }
                                else
                                {
                                    value = 4;
                                    PrevSignal = Constants.RohitBuySellSignals.Buy;
                                }
                            }

                            //Signal Values
                            lock (this.dictResultData["SIGNALS"])
                            {
                                // Dictionary.Add throws ArgumentException on a repeated bar
                                // number. The catch reports it, and the list entries already added
                                // for that bar remain.
                                this.dictResultData["SIGNALS"].Add(this.index, new ResultData(this.index, graphDataItem.Date.ToString(), value, false, 0));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in Calculate : " + ex.ToString());
            }
        }

        #region Backtesting Methods

        /// <summary>
        /// Calculates complete StudyData
        /// </summary>
        /// <param name="lastData">added to be used as flag for forced stop  - was creating issue with multiple calls to Recalculate(gdi)</param>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    if (this.graphData.Count > 0)
                    {
                        GraphDataItem graphDataItem = this.graphData.Last();
                    }
                }
                else
                {
                    this.Calculate();
                }

                lock (this.resultData)
                {
                    this.lastResultData = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in Calculate : " + ex.ToString());
            }
        }

        /// <summary>
        /// Reads the live list for the key without cloning. An empty list gives 0, and an unknown
        /// key throws KeyNotFoundException, which the catch reports before returning 0, so a
        /// returned 0 can also mean no data.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.resultData[key].Count > 0)
                {

                    return this.resultData[key].ElementAt(this.resultData[key].Count - 1).Result;

                }

                return 0;
            }
            catch (System.InvalidOperationException ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in LastValue : " + ex.ToString());
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in LastValue : " + ex.ToString());
                return 0;
            }
        }

        public void Plot()
        {
            //dummy method in c# studies
        }

        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // Example: Speed 12 and Signal 9 give the fixed prefix, then "12", the SPACE
                // constant, then "9". There is no separator between the prefix and Speed.
                StringBuilder studyName = new StringBuilder();
                try
                {
                    studyName.Append("RohitLongMomentum")
                        .Append(this.Speed)
                        .Append(Constants.StringConstants.SPACE)
                        .Append(this.Signal);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnClientMessage(this, ex.ToString());
                }
                return studyName.ToString();
            }
        }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Empties every result list and dictionary in place, keeping the same objects and keys. It
        /// restarts numbering at 1 and clears the sub-studies, so a following Calculate() feeds
        /// them from scratch. graphData and PrevSignal are left as they are, and with resultData
        /// null only HasResultData is reset.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.resultData != null)
                {
                    this.index = 1;

                    foreach (List<ResultData> list in this.resultData.Values)
                    {
                        list.Clear();
                    }

                    foreach (Dictionary<int, ResultData> dic in this.dictResultData.Values)
                    {
                        dic.Clear();
                    }

                    if (temp != null)
                    {
                        temp.Clear();
                    }
                    if (rsi != null)
                    {
                        rsi.ClearResultData();
                    }
                    if (mavgRohit != null)
                    {
                        mavgRohit.ClearResultData();
                    }
                    if (RohitMomentum != null)
                    {
                        RohitMomentum.ClearResultData();
                    }
                }
                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in ClearResultData : " + ex.ToString());
            }
        }

        public float NthPrevious(string key, int value)
        {
            // Each ResultData read clones every list, and this method reads it up to three times.
            // An unknown key ends in the catch and returns 0.
            try
            {
                // value 0 returns the last element. A list no longer than value returns 0.
                if (this.ResultData[key].Count() > value)
                {

                    return this.ResultData[key].ElementAt(this.ResultData[key].Count() - (value + 1)).Result;

                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnClientMessage(this, "Error in NthPrevious : " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Throws NullReferenceException while ProcessKey is unset, since Equals is called on it.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey.Equals(key);
        }

        /// <summary>
        /// Scans every result list, BUY and SELL included, and returns the lowest and highest
        /// Result across them. A value of -9999 in both outputs means there were no results or no
        /// entries in the range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> tempList = new List<float>();
            Dictionary<string, List<ResultData>> loResData = new Dictionary<string, List<ResultData>>();

            if (!this.HasResultData) return;

            lock (this.resultData)
            {
                // Scans a clone, so the lock on resultData is held only while the copy is made.
                loResData = this.ResultData;
            }

            foreach (KeyValuePair<string, List<ResultData>> kvp in loResData)
            {
                try
                {
                    if (kvp.Value.Count > 0)
                    {
                        lock (kvp.Value)
                        {
                            // The range is inclusive and reaches one past endIndex; startIndex 10
                            // and endIndex 20 take entries numbered 10 to 21. BUY and SELL hold 0
                            // on bars without a crossing, so a range that covers such a bar puts 0
                            // inside the returned span.
                            var listdata = kvp.Value.ToList().Where(o => o.Index >= startIndex && o.Index <= endIndex + 1).ToList();


                            if (listdata != null)
                            {
                                if (listdata.Count() > 0)
                                {
                                    tempList.Add(listdata.Min(o => o.Result));
                                    tempList.Add(listdata.Max(o => o.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnClientMessage(this, "Error in GetMinMaxValue : " + ex.ToString());
                }
            }
            if (tempList.Count() > 0)
            {
                minVal = tempList.Min();
                maxVal = tempList.Max();
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
