/*
 * Computes the five Ichimoku cloud series from a list of price bars. The series are the conversion
 * line, the base line, Span A, Span B and the lagging close, and they are plotted on the chart.
 * AddInternal pushes each bar through three rolling high/low windows and writes every point twice:
 * into an ordered list per series (_dataResult) and into an index-keyed dictionary
 * (_dicResultData). UpdateInternal rewrites the newest point of each series in place when the last
 * bar changes. Points shifted past the last real bar get future timestamps from a date/time cursor
 * kept in shared fields by _intradayDataTransformation, dataTransformation and resetDate.
 * GetDummyData then turns those future Span A points into zero-price placeholder bars.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;

    using Pelralix.TradeTiger.Global;
    using System.ComponentModel;

    /// <summary>
    /// This class represents the Model for Ichimoku Cloud Incidator.
    /// Class should be serializable. 
    /// </summary>
    [Serializable]
    public class Ichimoku : IStudy
    {
        #region Declaration
        /// <summary>
        /// Stores the Graph Data
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> _dataItem = new List<GraphDataItem>();

        /// <summary>
        /// Calculates Index
        /// </summary>
        private int _index = 1;

        /// <summary>
        /// Denotes Conversion Line
        /// </summary>
        public StudyLine Tenk = new StudyLine();

        /// <summary>
        /// Denotes Base Line
        /// </summary>
        public StudyLine Kijun = new StudyLine();

        /// <summary>
        /// Denotes SpanA Line
        /// </summary>
        public StudyLine SpanA = new StudyLine();

        /// <summary>
        /// Denotes SpanB Line
        /// </summary>
        public StudyLine SpanB = new StudyLine();

        /// <summary>
        /// Denotes Chiko Line
        /// </summary>
        public StudyLine Chiko = new StudyLine();

        /// <summary>
        /// Denotes Cloud Area
        /// </summary>
        public StudyLine CloudArea = new StudyLine();

        /// <summary>
        /// Denotes Cloud Pagoda
        /// </summary>
        public StudyLine Cloud0 = new StudyLine();

        /// <summary>
        /// Denotes Cloud Pagoda
        /// </summary>
        public StudyLine Cloud1 = new StudyLine();

        /// <summary>
        /// Holds Conversion line values
        /// </summary>
        private List<GraphDataItem> _tempConLine;

        /// <summary>
        /// Holds Base line values
        /// </summary>
        private List<GraphDataItem> _tempBaseLine;

        /// <summary>
        /// Holds span B line values
        /// </summary>
        private List<GraphDataItem> _tempSpanBLine;

        /// <summary>
        /// Stores the StudyKey
        /// </summary>
        private string _key;

        /// <summary>
        /// Stores Display Name
        /// </summary>
        private string _displayname;

        /// <summary>
        /// Stores Parameter
        /// </summary>
        private Parameters _param;

        /// <summary>
        /// Stores Conperiod Value 
        /// </summary>
        private uint _conperiod;

        /// <summary>
        /// Stores Base Period Value
        /// </summary>
        private uint _baseperiod;

        /// <summary>
        /// Stores SpanB Period Value
        /// </summary>
        private uint _spanBperiod;

        /// <summary>
        /// Stores Displacement Value.
        /// </summary>
        private uint _displacement;
    
        /// <summary>
        /// Data Result
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> _dataResult;

        /// <summary>
        /// Dict
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;

        /// <summary>
        /// Stores Input
        /// </summary>
        private string _input;

        /// <summary>
        /// Sets the Period
        /// </summary>
        private uint _period;

        /// <summary>
        /// Result Data Dictionary
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> _resultData;

        /// <summary>
        /// Storing Values.
        /// </summary>
        private float _resSpanA = 0;

        /// <summary>
        /// Set when Span A is above Span B at the moment a Span B point is made. It is stored as
        /// the flag on that Span B point, so the renderer can tell which line sits on top of the
        /// cloud.
        /// </summary>
        private bool _isPositive;

        /// <summary>
        /// Set by CalculateIchimoku. Until it is set, AddInternal and GetDummyData return at once,
        /// so results only appear when the key is assigned before data is added or calculated.
        /// </summary>
        private GraphKey _graphKey;

        /// <summary>
        /// Scratch DateTime, overwritten by each date-stepping helper before use.
        /// </summary>
        private DateTime _dt;

        /// <summary>
        /// The latest future timestamp built by dataTransformation or moved to a new day by
        /// resetDate. dataTransformation returns it, also from its catch block.
        /// </summary>
        private DateTime _newDate;

        /// <summary>
        /// The date produced by the last _intradayDataTransformation call; GetNextDate returns it.
        /// </summary>
        private int _nextDate;

        /// <summary>
        /// The date part of the future-time cursor. Calculate seeds it from the last bar, and each
        /// step of the helpers moves it forward, so consecutive displaced points get consecutive
        /// future dates.
        /// </summary>
        private int _drawingDate;

        /// <summary>
        /// The time part of the same cursor, as an "hh:mm:ss" string. dataTransformation splits it
        /// on ':' and expects three numeric parts.
        /// </summary>
        private string _drawingTime = string.Empty;

        private string _nextTime = string.Empty;

        /// <summary>
        /// The future date and time chosen for the displaced point being written. The Span A branch
        /// fills them and the Span B branch reuses them for the same bar.
        /// </summary>
        private int _date;

        private string _time = string.Empty;

        /// <summary>
        /// The latest conversion, base and Span B values. UpdateInternal reuses the conversion and
        /// base values to recompute Span A without re-reading the result lists.
        /// </summary>
        private float _resConv;

        private float _resBase;

        private float _resSpanB;

        /// <summary>
        /// Placeholder bars for the future Span A points, rebuilt by GetDummyData and read through
        /// GetDummyDataList and GetDummyDataCount.
        /// </summary>
        private List<GraphDataItem> _lstDummyData = new List<GraphDataItem>();

        /// <summary>
        /// Guards _dataItem while bars are appended, replaced or read by the calculation paths.
        /// </summary>
        private object objLocker = new object();

        #endregion Declaration

        #region Constructor

        /// <summary>
        /// Ichimoku Class Default Constructor
        /// </summary>
        public Ichimoku()
        {
            // Sets up the five result series under KEY_LINE1..KEY_LINE5, each with an empty list
            // and an empty index dictionary, so the indexers used by AddInternal and
            // UpdateInternal find every key from the start.
            this.Study = Constants.StudyType.Ichimoku;
            this._param = new Parameters();
            this._dataItem = new List<GraphDataItem>();
            this._dataResult = new Dictionary<string, List<ResultData>>();
            this._key = Constants.KEY_LINE1;
            this._displayname = Constants.KEY_TITLE_ICHIMOKU;
            // The five keys hold, in order, the conversion line (under _key), the base line, Span
            // A, Span B and the lagging close, as written by AddInternal.
            this._dataResult.Add(this._key, new List<ResultData>());
            this._dataResult.Add(Constants.KEY_LINE2, new List<ResultData>());
            this._dataResult.Add(Constants.KEY_LINE3, new List<ResultData>());
            this._dataResult.Add(Constants.KEY_LINE4, new List<ResultData>());
            this._dataResult.Add(Constants.KEY_LINE5, new List<ResultData>());
            // The same five series keyed by point index. They hold separate ResultData instances
            // from the lists, which is why UpdateInternal edits both copies.
            this._dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this._dicResultData.Add(this._key, new Dictionary<int, ResultData>());
            this._dicResultData.Add(Constants.KEY_LINE2, new Dictionary<int, ResultData>());
            this._dicResultData.Add(Constants.KEY_LINE3, new Dictionary<int, ResultData>());
            this._dicResultData.Add(Constants.KEY_LINE4, new Dictionary<int, ResultData>());
            this._dicResultData.Add(Constants.KEY_LINE5, new Dictionary<int, ResultData>());
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or Sets Dictionary Result Data
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            // Returns the live dictionary and not a copy, so a caller that changes it changes the
            // study's own results.
            get { return (this._dicResultData); }
            set { (this._dicResultData) = value; }
        }

        /// <summary>
        /// Gets the Period
        /// </summary>
        [Browsable(false)]
        public uint Period { get { return this._period; } set { if (value < 2 || value > 100000) { value = 2; } this._period = value; this.Parameter.SetValue(Constants.PARAM_PERIOD, value); } }
        #endregion Properties        

        #region IStudy Members

        /// <summary>
        /// Gets the Key for the Study
        /// </summary>
        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return this._key;
            }
        }

        /// <summary>
        /// Gets the Display Name for the Study
        /// </summary>
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return this._displayname;
            }
        }

        /// <summary>
        /// Gets or Sets Parameter for the Study
        /// </summary>
        [Browsable(false)]
        public Parameters Parameter { get { return this._param; } set { this._param = value; } }

        /// <summary>
        /// Gets or Sets Conperiod
        /// </summary>
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max 765")]
        [DisplayName("Tenken-sen")]
        public uint Conperiod { get { return this._conperiod; } set { if (value < 2 || value > 765) { value = this._conperiod; } this._conperiod = value; this.Parameter.SetValue(Constants.PARAM_CONVERSION, value); } }

        /// <summary>
        /// Gets or Sets Baseperiod
        /// </summary>
        [Description("Value should be Min 2 to Max 765")]
        [Category("Parameters")]
        [DisplayName("Kijun-sen")]
        public uint Baseperiod { get { return this._baseperiod; } set { if (value < 2 || value > 765) { value = this._baseperiod; } this._baseperiod = value; this.Parameter.SetValue(Constants.PARAM_BASE, value); } }

        /// <summary>
        /// Gets or Sets SpanB Period
        /// </summary>
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max is value set in base line")]
        [DisplayName("Span-B")]
        public uint SpanBperiod { get { return this._spanBperiod; } set { if (value < 2 || value > this._baseperiod) { value = this._spanBperiod; } this._spanBperiod = value; this.Parameter.SetValue(Constants.PARAM_SPANB, value); } }

        /// <summary>
        /// Gets or Sets Displacement
        /// </summary>
        [Category("Parameters")]
        [Description("Value should be Min 2 to Max is value set in base line")]
        [DisplayName("Displacement")]
        public uint Displacement { get { return this._displacement; } set { if (value < 2 || value > this._baseperiod) { value = this._displacement; } this._displacement = value; this.Parameter.SetValue(Constants.PARAM_DISPLACEMENT, value); } }

        /// <summary>
        /// Gets the GraphDataItem
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return this._dataItem;
            }
        }

        /// <summary>
        /// Gets the Minimum Data Value in ResultData
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Looks only at the conversion-line series. Enumerable.Min throws
                // InvalidOperationException while that list is still empty.
                return this._dataResult[this._key].Min(x => x.Result);
            }
        }

        /// <summary>
        /// Gets the Maximum Data Value in Result Data.
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                // Like MinValue, this uses only the conversion line and throws on an empty list.
                // GetMinMaxValue covers all five series.
                return this._dataResult[this._key].Max(x => x.Result);
            }
        }

        /// <summary>
        /// Gets or Sets Input
        /// </summary>
        public string Input { get { return this._input; } set { this._input = value; this.Parameter.SetValue(Constants.PARAM_INPUT, value); } }

        /// <summary>
        /// Gets or Sets Process Key
        /// </summary>
        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Gets the Result Data
        /// </summary>
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                return this._dataResult;
            }
        }

        /// <summary>
        /// Gets the Last Result Data
        /// </summary>
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                // Copies the dictionary but not the lists: the new dictionary shares the same List
                // instances. A caller therefore sees later appends, and sees ClearResultData empty
                // those lists before it swaps in new ones. When no calculation has run, it returns
                // an empty dictionary.
                Dictionary<string, List<ResultData>> tempDict = new Dictionary<string, List<ResultData>>();
                if (this._resultData != null)
                {
                    tempDict = new Dictionary<string, List<ResultData>>(this._resultData);
                }
                return tempDict;
            }
        }

        /// <summary>
        /// Gets or Sets the Study Type
        /// </summary>
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Gets or Sets Display Type
        /// </summary>
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                // Drawn on the price chart itself, not in a separate panel.
                return Constants.DisplayType.OnChart;
            }
        }

        /// <summary>
        /// Gets whether the Result Data has been calculated
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        #endregion IStudy Members

        #region Methods

        /// <summary>
        /// Adding the values to the study.
        /// </summary>
        /// <param name="graphDataItem">Takes GraphDataItem</param>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                // The bar is appended before AddInternal runs. Span A and Span B look up real bars
                // in _dataItem by displaced index, and they need the new bar to be counted.
                lock (this.objLocker)
                {
                    this._dataItem.Add(graphDataItem);
                }
                this.AddInternal(graphDataItem);
                // The increment comes after AddInternal. On a fresh study the nth bar is therefore
                // processed with _index equal to n, and UpdateInternal later finds that bar's
                // points at _index - 1.
                Interlocked.Increment(ref this._index);

                // Rebuilds the placeholder bars for future Span A points after each new bar. The
                // returned list is not used here.
                List<GraphDataItem> data = this.GetDummyData(this._dataResult);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData" + ex.ToString());
            }
        }

        /// <summary>
        /// Updating the Values to the Study.
        /// </summary>
        /// <param name="graphDataItem">Takes GraphDataItem</param>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (this.objLocker)
                {
                    // Does nothing when no bar exists yet. Otherwise it overwrites the newest bar
                    // instead of appending, so the bar count and _index stay the same.
                    if (this._dataItem.Count > 0)
                    {
                        this._dataItem[this._dataItem.Count - 1] = (graphDataItem);
                        this.UpdateInternal(graphDataItem);
                        this.HasResultData = true;
                    }
                }
                lock (this._dataResult)
                {
                    // Publishes the live result dictionary as the snapshot that LastResultData
                    // copies.
                    this._resultData = this._dataResult;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "UpdateData" + ex.ToString());
            }
        }

        /// <summary>
        /// Method to bulk load the graph data
        /// </summary>
        /// <param name="dataItem">Takes Intraday Data</param>
        public void AddData(List<GraphDataItem> dataItem)
        {
            try
            {
                lock (objLocker)
                {
                    // Replaces the stored bars without computing anything. Calculate or
                    // Calculate(false) must run afterwards to build the series.
                    this._dataItem.Clear();
                    this._dataItem.AddRange(dataItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData" + ex.ToString());
            }
        }
        /// <summary>
        /// Gets the Last Value of the Array
        /// </summary>
        /// <param name="dateTime">Takes DateTime</param>
        /// <returns>Returns float value</returns>
        public float GetValueAt(string dateTime)
        {
            return 0.0f;
        }

        /// <summary>
        /// To Validate the Graph Parameter Values for Plotting
        /// </summary>
        /// <returns>returns Boolean</returns>
        public bool ValidateParamter()
        {
            try
            {
                // Empties the three rolling windows so that a full recalculation starts with no
                // leftover bars.
                this._tempConLine = new List<GraphDataItem>();
                this._tempBaseLine = new List<GraphDataItem>();
                this._tempSpanBLine = new List<GraphDataItem>();
                // Reads the periods back from Parameters, where the property setters also store
                // them. The setters keep a value in range by refusing bad input: Conperiod and
                // Baseperiod accept 2 to 765 and otherwise keep the old value, so setting 800
                // leaves the period as it was. SpanBperiod and Displacement must lie between 2 and
                // the current base period, so the base period has to be set first. A value that is
                // missing or not numeric makes Convert throw; that is logged and false is
                // returned.
                this._conperiod = Convert.ToUInt32(this.Parameter.GetValue(Constants.PARAM_CONVERSION).ToString());
                this._baseperiod = Convert.ToUInt32(this.Parameter.GetValue(Constants.PARAM_BASE).ToString());
                this._spanBperiod = Convert.ToUInt32(this.Parameter.GetValue(Constants.PARAM_SPANB).ToString());
                this._displacement = Convert.ToUInt32(this.Parameter.GetValue(Constants.PARAM_DISPLACEMENT).ToString());               
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParameter" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// To Calculate the Graph
        /// </summary>
        public void Calculate()
        {
            try
            {
                // The return value is ignored. If the parameters fail to convert, the old periods
                // and the freshly emptied windows are used.
                this.ValidateParamter();
                // Only the conversion-line list is replaced here. The other series and the index
                // dictionaries keep their points, and Dictionary.Add throws on an index that
                // already exists, so a full recalculation expects ClearResultData to have run
                // first; that also resets _index to 1.
                this._dataResult[this._key] = new List<ResultData>();
                lock (objLocker)
                {
                    if (this._dataItem.Count > 0)
                    {
                        // Seeds the future-time cursor with the last real bar's date and time, so
                        // dataTransformation can spot its first call by comparing against that
                        // bar.
                        this._drawingDate = Convert.ToInt32(this._dataItem.Last().Date);
                        this._drawingTime = (this._dataItem.Last().Time);
                        // Each bar is processed with the current _index, which is then
                        // incremented. With N bars, the calculation starts at _index 1 and ends
                        // with _index at N + 1.
                        this._dataItem.ForEach(e => { this.AddInternal(e); Interlocked.Increment(ref this._index); });
                        this.HasResultData = true;
                    }
                }
                lock (this._dataResult)
                {
                    this._resultData = this._dataResult;
                }
                List<GraphDataItem> data = this.GetDummyData(this._resultData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate" + ex.ToString());
            }
        }

        /// <summary>
        /// Add Internal
        /// </summary>
        /// <param name="graphDataItem">Takes Data</param>
        private void AddInternal(GraphDataItem graphDataItem)
        {
            try
            {
                if (this._index > 0)
                {
                    // No graph key, or a frequency of "D", skips the whole calculation. The bar is
                    // still counted by the caller's increment of _index.
                    if (this._graphKey == null || this._graphKey.Frequency.Equals("D"))
                    {
                        return;
                    }
                    // A bar with all four prices zero, the same shape GetDummyData gives its
                    // placeholders, adds nothing to any series.
                    if (graphDataItem.CPrice == 0 && graphDataItem.HPrice == 0 && graphDataItem.LPrice == 0 && graphDataItem.OPrice == 0)
                    {
                        return;
                    }
                    // The conversion window keeps only the last _conperiod bars: add the new bar,
                    // drop the oldest once there are too many.
                    this._tempConLine.Add(graphDataItem);
                    if (this._tempConLine.Count > this._conperiod)
                    {
                        this._tempConLine.RemoveAt(0);
                    }
                    if (this._tempConLine.Count == this._conperiod)
                    {
                        // The midpoint of the window's highest high and lowest low. For example,
                        // if over 9 bars the highest high is 110 and the lowest low is 90, the
                        // point is (110 + 90) / 2 = 100. It is written at the current _index, with
                        // a time made from the bar's date, Constants.T and the bar's time.
                        this._resConv = (this._tempConLine.Max(x => x.HPrice) + this._tempConLine.Min(x => x.LPrice)) / 2;
                        lock (this._dataResult[this._key])
                        {
                            this._dataResult[this._key].Add(new ResultData(this._index, Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time, this._resConv, false, 0));
                        }
                        lock (this._dicResultData[this._key])
                        {
                            this._dicResultData[this._key].Add(this._index, new ResultData(this._index, Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time, this._resConv, false, 0));
                        }
                    }
                    // The base line uses the same midpoint method over a window of _baseperiod
                    // bars. It produces its first point once that many non-zero bars have been
                    // seen.
                    this._tempBaseLine.Add(graphDataItem);
                    if (this._tempBaseLine.Count > this._baseperiod)
                    {
                        this._tempBaseLine.RemoveAt(0);
                    }
                    if (this._tempBaseLine.Count == this._baseperiod)
                    {
                        this._resBase = (this._tempBaseLine.Max(x => x.HPrice) + this._tempBaseLine.Min(x => x.LPrice)) / 2;
                        lock (this._dataResult[Constants.KEY_LINE2])
                        {
                            this._dataResult[Constants.KEY_LINE2].Add(new ResultData(this._index, Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time, this._resBase, false, 0));
                        }
                        lock (this._dicResultData[Constants.KEY_LINE2])
                        {
                            this._dicResultData[Constants.KEY_LINE2].Add(this._index, new ResultData(this._index, Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time, this._resBase, false, 0));
                        }
                    }
                    if (this._tempBaseLine.Count == this._baseperiod)
                    {
                        if (this._dataResult[this._key].Count > 0 && this._dataResult[Constants.KEY_LINE2].Count > 0)
                        {
                            // Span A is the average of the newest conversion and base values.
                            // Example: a conversion of 100 and a base of 96 give 98.
                            this._resSpanA = (this._dataResult[this._key].ElementAt(this._dataResult[this._key].Count - 1).Result + this._dataResult[Constants.KEY_LINE2].ElementAt(this._dataResult[Constants.KEY_LINE2].Count - 1).Result) / 2;                            
                            // Span A is plotted _displacement positions ahead. Example: _index 50,
                            // displacement 26 and 100 bars give 76 ≤ 100, so the point takes the
                            // time of _dataItem[75], the bar at position 76. With _index 80 the
                            // target 106 lies past the data, so a future time is made instead.
                            // During live AddData, _index equals the bar count, so the future path
                            // is taken.
                            if (this._index + (int)this._displacement <= this._dataItem.Count)
                            {
                                lock (this._dataResult[Constants.KEY_LINE3])
                                {
                                    this._dataResult[Constants.KEY_LINE3].Add(new ResultData(this._index + (int)this._displacement, Convert.ToInt32(this._dataItem[this._index + ((int)this._displacement - 1)].Date) + Constants.T + this._dataItem[this._index + ((int)this._displacement - 1)].Time, this._resSpanA, false, 0));
                                }
                                lock (this._dicResultData[Constants.KEY_LINE3])
                                {
                                    this._dicResultData[Constants.KEY_LINE3].Add(this._index + (int)this._displacement, new ResultData(this._index + (int)this._displacement, Convert.ToInt32(this._dataItem[this._index + ((int)this._displacement - 1)].Date) + Constants.T + this._dataItem[this._index + ((int)this._displacement - 1)].Time, this._resSpanA, false, 0));
                                }
                            }
                            else
                            {
                                // Picks how the future time is made. IntraDay steps only the date
                                // through _intradayDataTransformation and leaves the time null.
                                // BarChart and CandleStick step date and time through
                                // dataTransformation. Any other type keeps the _date and _time
                                // from the previous call.
                                switch (this._graphKey.SubTypeValue)
                                {
                                    case Constants.GraphDataType.IntraDay:

                                        this._time = null;
                                        this._date = this._intradayDataTransformation();
                                        break;

                                    case Constants.GraphDataType.BarChart:

                                    case Constants.GraphDataType.CandleStick:

                                        // Splits the stepped DateTime into an integer date, in
                                        // Constants.DATE_FORMAT, and a time-of-day string for the
                                        // point's Time.
                                        DateTime spanADate = this.dataTransformation();
                                        this._date = Convert.ToInt32(spanADate.Date.ToString(Constants.DATE_FORMAT));
                                        this._time = spanADate.TimeOfDay.ToString();
                                        break;
                                }
                                lock (this._dataResult[Constants.KEY_LINE3])
                                {
                                    this._dataResult[Constants.KEY_LINE3].Add(new ResultData(this._index + (int)this._displacement, Convert.ToInt32(this._date) + Constants.T + this._time, this._resSpanA, false, 0));
                                }
                                lock (this._dicResultData[Constants.KEY_LINE3])
                                {
                                    this._dicResultData[Constants.KEY_LINE3].Add(this._index + (int)this._displacement, new ResultData(this._index + (int)this._displacement, Convert.ToInt32(this._date) + Constants.T + this._time, this._resSpanA, false, 0));
                                }
                            }
                        }
                    }
                    // The Span B window works like the other two but over _spanBperiod bars.
                    // Because that period is at most the base period, it can start producing
                    // points before Span A does.
                    this._tempSpanBLine.Add(graphDataItem);
                    if (this._tempSpanBLine.Count > this._spanBperiod)
                    {
                        this._tempSpanBLine.RemoveAt(0);
                    }
                    if (this._tempSpanBLine.Count == this._spanBperiod)
                    {
                        this._resSpanB = (this._tempSpanBLine.Max(x => x.HPrice) + this._tempSpanBLine.Min(x => x.LPrice)) / 2;
                       
                        // Compares with the most recently computed Span A. If no Span A exists
                        // yet, this is still its starting value of 0.
                        if (this._resSpanA > this._resSpanB)
                        {
                            this._isPositive = true;

                        }
                        else
                        {
                            this._isPositive = false;
                        }
                        // Same displacement rule as Span A. Span B and its above/below flag go at
                        // _index + _displacement, using a real bar's time while that bar exists.
                        if (this._index + (int)this._displacement <= this._dataItem.Count)
                        {
                            lock (this._dataResult[Constants.KEY_LINE4])
                            {
                                this._dataResult[Constants.KEY_LINE4].Add(new ResultData(this._index + (int)this._displacement, Convert.ToInt32(this._dataItem[this._index + ((int)this._displacement - 1)].Date) + Constants.T + this._dataItem[this._index + ((int)this._displacement - 1)].Time, this._resSpanB, this._isPositive, 0));
                            }
                            lock (this._dicResultData[Constants.KEY_LINE4])
                            {
                                this._dicResultData[Constants.KEY_LINE4].Add(this._index + (int)this._displacement, new ResultData(this._index + (int)this._displacement, Convert.ToInt32(this._dataItem[this._index + ((int)this._displacement - 1)].Date) + Constants.T + this._dataItem[this._index + ((int)this._displacement - 1)].Time, this._resSpanB, this._isPositive, 0));
                            }
                        }
                        else
                        {
                            // A future date is made here only while _date is still zero and _time
                            // is empty. After the Span A branch has filled them for this bar, Span
                            // B reuses that date instead of moving the cursor a second time, so
                            // both spans share one future time for the same index.
                            if (this._date == 0)
                            {

                                if (string.IsNullOrEmpty(this._time))
                                {
                                    switch (this._graphKey.SubTypeValue)
                                    {
                                        case Constants.GraphDataType.IntraDay:

                                            this._time = null;
                                            this._date = this._intradayDataTransformation();
                                            break;

                                        case Constants.GraphDataType.BarChart:

                                        case Constants.GraphDataType.CandleStick:

                                            DateTime spanBDate = this.dataTransformation();
                                            this._date = Convert.ToInt32(spanBDate.Date.ToString(Constants.DATE_FORMAT));
                                            this._time = spanBDate.TimeOfDay.ToString();
                                            break;
                                    }
                                }
                            }
                            lock (this._dataResult[Constants.KEY_LINE4])
                            {
                                this._dataResult[Constants.KEY_LINE4].Add(new ResultData(this._index + (int)this._displacement, Convert.ToInt32(this._date) + Constants.T + this._time, this._resSpanB, this._isPositive, 0));
                            }
                            lock (this._dicResultData[Constants.KEY_LINE4])
                            {
                                this._dicResultData[Constants.KEY_LINE4].Add(this._index + (int)this._displacement, new ResultData(this._index + (int)this._displacement, Convert.ToInt32(this._date) + Constants.T + this._time, this._resSpanB, this._isPositive, 0));
                            }
                        }
                    }
                    if (this._tempBaseLine.Count == this._baseperiod)
                    {
                        lock (this._dataResult[Constants.KEY_LINE5])
                        {
                            // The lagging line plots this bar's close at _index - _displacement.
                            // Example: _index 60 with displacement 26 stores the close at index
                            // 34. Once enough bars exist, the index can be zero or negative. It is
                            // only written once the base window is full.
                            this._dataResult[Constants.KEY_LINE5].Add(new ResultData(this._index - (int)this._displacement, Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time, graphDataItem.CPrice, false, 0));
                        }
                        lock (this._dicResultData[Constants.KEY_LINE5])
                        {
                            this._dicResultData[Constants.KEY_LINE5].Add(this._index - (int)this._displacement, new ResultData(this._index - (int)this._displacement, Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time, graphDataItem.CPrice, false, 0));
                        }
                    } 
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddInternal" + ex.ToString());
            }
        }

        /// <summary>
        /// Add Internal Update
        /// </summary>
        /// <param name="graphDataItem">Takes Data</param>
        private void UpdateInternal(GraphDataItem graphDataItem)
        {
            try
            {
                if (this._index > 0)
                {
                    // Unlike AddInternal, this does not check for a null graph key first. A null
                    // key throws here, and the catch below logs it.
                    if (this._graphKey.Frequency.Equals("D"))
                    {
                        return;
                    }
                    if (graphDataItem.CPrice == 0 && graphDataItem.HPrice == 0 && graphDataItem.LPrice == 0 && graphDataItem.OPrice == 0)
                    {
                        return;
                    }

                    // Uses the windows as AddInternal left them. The new bar replaces the newest
                    // window entry instead of being appended, because it is an updated version of
                    // the last bar.
                    if (this._tempConLine.Count > this._conperiod)
                    {
                        this._tempConLine.RemoveAt(0);
                    }
                    if (this._tempConLine.Count == this._conperiod)
                    {
                        // The index works out to Count - 1, the newest slot. For a window of 9, 9
                        // - (9 - 8) = 8.
                        this._tempConLine[this._tempConLine.Count - (this._tempConLine.Count - (this._tempConLine.Count - 1))] = graphDataItem;
                        this._resConv = (this._tempConLine.Max(x => x.HPrice) + this._tempConLine.Min(x => x.LPrice)) / 2;
                        ResultData userPlot;
                        lock (this._dataResult[this._key])
                        {
                            // The newest point was written with the _index value from before the
                            // increment, which is _index - 1. A missing list entry is skipped. The
                            // dictionary indexer below throws KeyNotFoundException instead, which
                            // ends the update through the catch.
                            userPlot = this._dataResult[this._key].FirstOrDefault(x => x.Index == this._index - 1);
                        }
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = this._resConv;
                        }
                        // The dictionary holds its own copy of the point, so it is updated
                        // separately from the list entry.
                        userPlot = this._dicResultData[this._key][this._index - 1];
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = this._resConv;
                        }
                    }
                    
                    if (this._tempBaseLine.Count > this._baseperiod)
                    {
                        this._tempBaseLine.RemoveAt(0);
                    }
                    if (this._tempBaseLine.Count == this._baseperiod)
                    {
                        this._tempBaseLine[this._tempBaseLine.Count - (this._tempBaseLine.Count - (this._tempBaseLine.Count - 1))] = graphDataItem;
                        this._resBase = (this._tempBaseLine.Max(x => x.HPrice) + this._tempBaseLine.Min(x => x.LPrice)) / 2;
                        ResultData userPlot;
                        lock (this._dataResult[Constants.KEY_LINE2])
                        {
                            userPlot = this._dataResult[Constants.KEY_LINE2].FirstOrDefault(x => x.Index == this._index - 1);
                        }
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = this._resBase;
                        }
                        userPlot = this._dicResultData[Constants.KEY_LINE2][this._index - 1];
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = this._resBase;
                        }
                    }
                    if(this._tempBaseLine.Count == this._baseperiod)
                    {
                        // Recomputed from the conversion and base values just refreshed above, and
                        // stored at the displaced index _index - 1 + _displacement.
                        this._resSpanA = (this._resConv + this._resBase) / 2;
                        ResultData userPlot;
                        lock (this._dataResult[Constants.KEY_LINE3])
                        {
                            userPlot = this._dataResult[Constants.KEY_LINE3].FirstOrDefault(x => x.Index == this._index - 1 + (int)this._displacement);
                        }
                        if (userPlot != null)
                        {
                            // The Time of the displaced span points is replaced with the updated
                            // bar's own date and time, not the displaced bar's time.
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = this._resSpanA;
                        }
                        userPlot = this._dicResultData[Constants.KEY_LINE3][this._index - 1 + (int)this._displacement];
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = this._resSpanA;
                        }
                    }
                    if (this._tempSpanBLine.Count > this._spanBperiod)
                    {
                        this._tempSpanBLine.RemoveAt(0);
                    }
                    if(this._tempSpanBLine.Count == this._spanBperiod)
                    {
                        // Same newest-slot replacement as the conversion window, then the Span B
                        // midpoint is recomputed. The above/below flag is left unchanged.
                        this._tempSpanBLine[this._tempSpanBLine.Count - (this._tempSpanBLine.Count - (this._tempSpanBLine.Count - 1))] = graphDataItem;
                        this._resSpanB = (this._tempSpanBLine.Max(x => x.HPrice) + this._tempSpanBLine.Min(x => x.LPrice)) / 2;
                        ResultData userPlot;
                        lock (this._dataResult[Constants.KEY_LINE4])
                        {
                            userPlot = this._dataResult[Constants.KEY_LINE4].FirstOrDefault(x => x.Index == this._index - 1 + (int)this._displacement);
                        }
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = this._resSpanB;
                        }
                        userPlot = this._dicResultData[Constants.KEY_LINE4][this._index - 1 + (int)this._displacement];
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = this._resSpanB;
                        }
                    }
                    if(this._tempBaseLine.Count == this._baseperiod)
                    {
                        ResultData userPlot;
                        lock (this._dataResult[Constants.KEY_LINE5])
                        {
                            // The lagging-close point for the updated bar lives at _index - 1 -
                            // _displacement. Its value becomes the new close price.
                            userPlot = this._dataResult[Constants.KEY_LINE5].FirstOrDefault(x => x.Index == this._index - 1 - (int)this._displacement);
                        }
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = graphDataItem.CPrice;
                        }
                        userPlot = this._dicResultData[Constants.KEY_LINE5][this._index - 1 - (int)this._displacement];
                        if (userPlot != null)
                        {
                            userPlot.Time = Convert.ToInt32(graphDataItem.Date) + Constants.T + graphDataItem.Time;
                            userPlot.Result = graphDataItem.CPrice;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "UpdateInternal" + ex.ToString());
            }
        }

        /// <summary>
        /// Method to Calculate the Equalizer Graph.
        /// </summary>
        /// <param name="lastData">takes last data</param>
        public void Calculate(bool lastData)
        {
            try
            {
                // True feeds only the newest stored bar through AddInternal, as one new point. The
                // bar must already be in _dataItem, for example from the bulk AddData. False runs
                // the full Calculate.
                if (lastData)
                {
                    GraphDataItem graph = null;
                    lock (objLocker)
                    {
                        // Enumerable.Last throws InvalidOperationException when no bars exist;
                        // that is logged and nothing is published.
                        graph = this._dataItem.Last();
                        this.AddInternal(graph);
                    }
                    Interlocked.Increment(ref this._index);
                }
                else
                {
                    this.Calculate();
                }
                lock (this._dataResult)
                {
                    // Publishes the live result dictionary for LastResultData in both cases.
                    this._resultData = this._dataResult;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Calculate" + ex.ToString());
            }
        }

        /// <summary>
        /// To return the Last Value of the Study based on the Key
        /// </summary>
        /// <param name="key">Takes Study Key</param>
        /// <returns>returns float</returns>
        public float LastValue(string key)
        {
            try
            {
                // Returns the newest point of the given series, or 0 when it has none. An unknown
                // key throws KeyNotFoundException, which is logged before 0 is returned.
                if (this._dataResult[key].Count > 0)
                {
                    return this._dataResult[key].ElementAt(this._dataResult[key].Count - 1).Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "LastValues" + ex.ToString());
                return 0.0f;
            }
        }

        /// <summary>
        /// Plotting is not done by this study.
        /// </summary>
        public void Plot()
        {
        }

        /// <summary>
        /// Gets the name of the Study
        /// </summary>
        public string StudyName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    // Builds the display name followed by the four periods: conversion, base, Span
                    // B, displacement. They are joined with Constants.COMMA between OPEN_BRACE and
                    // CLOSE_BRACE. With periods 9, 26, 20 and 26 the numbers appear in that order.
                    sb.Append(this._displayname + Constants.OPEN_BRACE);
                    sb.Append(this._conperiod);
                    sb.Append(Constants.COMMA);
                    sb.Append(this._baseperiod);
                    sb.Append(Constants.COMMA);
                    sb.Append(this._spanBperiod);
                    sb.Append(Constants.COMMA);
                    sb.Append(this._displacement);
                    sb.Append(Constants.CLOSE_BRACE);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "StudyName" + ex.ToString());
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets or Sets Error Log
        /// </summary>
        public string ErrorLog { get; set; }

        /// <summary>
        /// Clearing the Resultdata data for Bulkinsert and Re-Calculate
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                // Fresh, empty rolling windows, so the next calculation starts from the first bar.
                this._tempConLine = new List<GraphDataItem>();
                this._tempBaseLine = new List<GraphDataItem>();
                this._tempSpanBLine = new List<GraphDataItem>();
                if (this._dataResult != null)
                {
                    // The old lists are emptied before new ones are made. Any holder of those List
                    // references, such as _resultData or a LastResultData copy, then sees them
                    // empty and not stale.
                    foreach (List<ResultData> data in this._dataResult.Values)
                    {
                        data.Clear();
                    }
                }
                this._dataResult = new Dictionary<string, List<ResultData>>();
                this._dataResult.Add(this._key, new List<ResultData>());
                this._dataResult.Add(Constants.KEY_LINE2, new List<ResultData>());
                this._dataResult.Add(Constants.KEY_LINE3, new List<ResultData>());
                this._dataResult.Add(Constants.KEY_LINE4, new List<ResultData>());
                this._dataResult.Add(Constants.KEY_LINE5, new List<ResultData>());
                this._dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
                this._dicResultData.Add(this._key, new Dictionary<int, ResultData>());
                this._dicResultData.Add(Constants.KEY_LINE2, new Dictionary<int, ResultData>());
                this._dicResultData.Add(Constants.KEY_LINE3, new Dictionary<int, ResultData>());
                this._dicResultData.Add(Constants.KEY_LINE4, new Dictionary<int, ResultData>());
                this._dicResultData.Add(Constants.KEY_LINE5, new Dictionary<int, ResultData>());
                // Resets the point counter to its starting value of 1, so a following Calculate
                // numbers the bars from 1 again.
                this._index = 1;
                this.HasResultData = false;
                // Drops the placeholder bars, which were based on the old Span A series.
                this.ClearDummyData();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData" + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the Custom Last Nth Previous Value
        /// </summary>
        /// <param name="key">Takes Dictionary Key</param>
        /// <param name="value">Takes Position</param>
        /// <returns>Returns Last Previous Value</returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // value counts back from the newest point: 0 gives the newest and 1 the one before
                // it. When value is not below Count, 0 is returned.
                if (this.ResultData[key].Count > value)
                {
                    return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "NthPrevious" + ex.ToString());
                return 0.0f;
            }
        }

        /// <summary>
        /// Gets value to validate Process Key
        /// </summary>
        /// <param name="key">Takes Process key</param>
        /// <returns>Returns bool</returns>
        public bool IsProcessKey(string key)
        {
            // Ordinal string comparison. Two null keys count as equal.
            return string.Equals(this.ProcessKey, key);
        }

        #endregion Methods

        #region Helpers

        /// <summary>
        /// Gets the Minimum and Maximum Value in a Dictionary
        /// </summary>
        /// <param name="startIndex">Takes Start Of Index</param>
        /// <param name="endIndex">Takes End of Index</param>
        /// <param name="minVal">Takes Min Value</param>
        /// <param name="maxVal">Takes Max Value</param>
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 is returned for both values when nothing has been calculated or no series has
            // points in the range.
            minVal = -9999;
            maxVal = -9999;
            List<float> list = new List<float>();
            Dictionary<string, List<ResultData>> tempDict = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData == false)
            {
                return;
            }
            lock (this._dataResult)
            {
                // Copies the key-to-list map under the dictionary lock. Each list is then locked
                // on its own while it is read.
                tempDict = new Dictionary<string, List<ResultData>>(this._dataResult);
            }
            foreach (KeyValuePair<string, List<ResultData>> results in tempDict)
            {
                try
                {
                    if (results.Value.Count > 0)
                    {
                        lock(results.Value)
                        {
                            // The range is inclusive and reaches one index past endIndex. Example:
                            // startIndex 10 and endIndex 20 take points with Index 10 to 21,
                            // across all five series, so displaced span and lagging points count
                            // as well.
                            List<ResultData> filteredData = results.Value.ToList().Where(x => x.Index >= startIndex && x.Index <= endIndex + 1).ToList();
                            if (filteredData != null)
                            {
                                if (filteredData.Count() > 0)
                                {
                                    list.Add(filteredData.Min(x => x.Result));
                                    list.Add(filteredData.Max(x => x.Result));
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "GetMinMaxValue" + ex.ToString());
                    // A failure in one series is logged and skipped. The other series still take
                    // part in the result.
                    continue;
                }
            }
            if (list.Count > 0)
            {
                // The overall minimum and maximum of the per-series minima and maxima collected
                // above.
                minVal = list.Min();
                maxVal = list.Max();
            }
        }

        /// <summary>
        /// To Map the Study Values after Back fill.
        /// </summary>
        /// <param name="ichStudy">Takes Current Ichimoku.</param>
        public void MapStudyLineValues(Ichimoku ichStudy)
        {
            try
            {
                // Copies the references to the eight line settings from the given study, so both
                // instances then share the same StudyLine objects.
                this.Tenk = ichStudy.Tenk;
                this.Kijun = ichStudy.Kijun;
                this.SpanA = ichStudy.SpanA;
                this.SpanB = ichStudy.SpanB;
                this.Chiko = ichStudy.Chiko;
                this.CloudArea = ichStudy.CloudArea;
                this.Cloud0 = ichStudy.Cloud0;
                this.Cloud1 = ichStudy.Cloud1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// List changes are serialized by locking the list itself, matching ClearDummyData and
        /// GetDummyDataCount.
        /// </summary>
        private void AddDummyData(GraphDataItem item)
        {
            lock (this._lstDummyData)
            {
                this._lstDummyData.Add(item);
            }
        }

        private void ClearDummyData()
        {
            lock (this._lstDummyData)
            {
                this._lstDummyData.Clear();
            }
        }

        /// <summary>
        /// ToArray returns a new array, so callers can iterate it while GetDummyData rebuilds the
        /// list.
        /// </summary>
        public GraphDataItem[] GetDummyDataList()
        {
            return this._lstDummyData.ToArray();
        }

        /// <summary>
        /// Returns 0 while the list is null.
        /// </summary>
        public int GetDummyDataCount()
        {
            if (this._lstDummyData != null)
            {
                lock (this._lstDummyData)
                {
                    return this._lstDummyData.Count;
                }
            }
            return 0;
        }

        /// <summary>
        /// Calculates Ichimoku Graph Key
        /// </summary>
        /// <param name="gk">Takes GraphKey</param>
        public void CalculateIchimoku(GraphKey gk)
        {
            // Stores the key that decides whether AddInternal runs at all, which future-date
            // helper is used, and which time cutoff applies. It must be set before Calculate or
            // AddData for any series to be produced.
            this._graphKey = gk;
        }

        public int GetNextDate()
        {
            try
            {
                // IntraDay advances the date cursor one step and returns the new date. BarChart
                // advances the date/time cursor through dataTransformation and returns _nextDate
                // as the intraday path last set it. CandleStick returns the stored _nextDate
                // without advancing. Other types return 0.
                switch (this._graphKey.SubTypeValue)
                {
                    case Constants.GraphDataType.IntraDay:
                        this._intradayDataTransformation();
                        return this._nextDate;

                    case Constants.GraphDataType.BarChart:
                        this.dataTransformation();
                        return this._nextDate;

                    case Constants.GraphDataType.CandleStick:
                        return this._nextDate;

                    default:
                        break;
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "GetNextDate" + ex.ToString());
                return 0;
            }
        }

        private int _intradayDataTransformation()
        {
            try
            {
                // Each call moves the stored _drawingDate forward by a fixed calendar step chosen
                // by the frequency constant. The steps are 1 day, 7 days, 1, 3, 6 or 12 months.
                // The result is then passed through Utility.IncrementDateByBarInterval for the
                // key's exchange. Unknown frequencies return 0 and leave the cursor alone.
                switch (this._graphKey.Frequency)
                {
                    case Constants.FREQUENCY_SECONDS:
                        {
                            // Both branches compute the same thing, starting from the current
                            // _drawingDate whether or not it still equals the last bar's date.
                            if (this._drawingDate == Convert.ToInt32(this._dataItem.Last().Date))
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddDays(1);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            else
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddDays(1);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            // Storing the result back into the cursor means the next call starts
                            // from this date, so repeated calls walk further into the future.
                            this._drawingDate = this._nextDate;
                            return this._nextDate;
                        }
                    case Constants.FREQUENCY_IMMEDIATE:
                        {
                            if (this._drawingDate == Convert.ToInt32(this._dataItem.Last().Date))
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddDays(7);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            else
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddDays(7);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            this._drawingDate = this._nextDate;
                            return this._nextDate;
                        }
                    case Constants.FREQUENCY_MINUTES:
                        {
                            if (this._drawingDate == Convert.ToInt32(this._dataItem.Last().Date))
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddMonths(1);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            else
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddMonths(1);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            this._drawingDate = this._nextDate;
                            return this._nextDate;
                        }
                    
                    case Constants.FREQUENCY_HOURS:
                        {
                            if (this._drawingDate == Convert.ToInt32(this._dataItem.Last().Date))
                            {

                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddMonths(3);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            else
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddMonths(3);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            this._drawingDate = this._nextDate;
                            return this._nextDate;
                        }
                    case Constants.FREQUENCY_DAY:
                        {
                            if (this._drawingDate == Convert.ToInt32(this._dataItem.Last().Date))
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddMonths(6);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            else
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddMonths(6);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            this._drawingDate = this._nextDate;
                            return this._nextDate;
                        }
                    case Constants.FREQUENCY_WEEK:
                        {
                            if (this._drawingDate == Convert.ToInt32(this._dataItem.Last().Date))
                            {

                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddMonths(12);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            else
                            {
                                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddMonths(12);
                                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                                this._nextDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                            }
                            this._drawingDate = this._nextDate;
                            return this._nextDate;
                        }
                    default:
                        {
                            break;
                        }
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "get_NextDate" + ex.ToString());
                return 0;
            }
        }

        private DateTime dataTransformation()
        {
            DateTime time;
            try
            {
                // The frequency is read as a number of minutes per bar. A non-numeric frequency
                // throws here, and the catch returns the previous _newDate.
                double im = Convert.ToDouble(this._graphKey.Frequency);
                // The cursor still matching the last bar's date and time means this is the first
                // future step since Calculate seeded it.
                if (this._drawingDate == Convert.ToInt32(this._dataItem.Last().Date))
                {
                    if (this._drawingTime == Convert.ToString(this._dataItem.Last().Time))
                    {
                        this._dt = DateTime.ParseExact(this._drawingDate.ToString(), Constants.DATE_FORMAT, CultureInfo.InvariantCulture);
                        // On that first step the walk restarts from the second-to-last bar and
                        // adds two bar intervals. Example: 5-minute bars at 10:05:00 and 10:10:00
                        // give 10:05:00 + 10 minutes = 10:15:00, one interval after the last bar.
                        // Moving _drawingTime off the last bar's time also sends later calls down
                        // the one-interval path below. At least two bars are needed, or the
                        // indexer throws.
                        this._drawingTime = Convert.ToString(this._dataItem[this._dataItem.Count - 2].Time);
                        string[] time1 = this._drawingTime.Split(':');
                        this._newDate = new DateTime(this._dt.Year, this._dt.Month, this._dt.Day, Convert.ToInt32(time1[0]), Convert.ToInt32(time1[1]), Convert.ToInt32(time1[2]));
                        this._newDate = this._newDate.AddMinutes(im * 2);
                        this._nextTime = this._newDate.TimeOfDay.ToString();
                        this._drawingTime = this._nextTime;
                        // When the new time, formatted with Constants.DATE_TIME and read as an
                        // integer, passes the limit set for the key's data type and exchange,
                        // resetDate moves the cursor to the next date. Data types not listed here
                        // have no limit.
                        if (this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.IntraDay) || this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.LiveStreaming))
                        {
                            if (this._graphKey.Exchange.Equals(Constants.EXCHANGE_LSE) || this._graphKey.Exchange.Equals(Constants.EXCHANGE_MCX))
                            {
                                if (Convert.ToInt32(this._newDate.TimeOfDay.ToString(Constants.DATE_TIME)) > 155959)
                                {
                                    resetDate();
                                }

                            }
                            else
                            {
                                if (Convert.ToInt32(this._newDate.TimeOfDay.ToString(Constants.DATE_TIME)) > 152959)
                                {
                                    resetDate();
                                }
                            }
                        }
                        else if (this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.ETrade) || this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.ETrade1))
                        {
                            if (Convert.ToInt32(this._newDate.TimeOfDay.ToString(Constants.DATE_TIME)) > 235459)
                            {
                                resetDate();
                            }
                        }
                        else if (this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.NSECurrent) || this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.NSECurrent1))
                        {
                            if (Convert.ToInt32(this._newDate.TimeOfDay.ToString(Constants.DATE_TIME)) > 175959)
                            {
                                resetDate();
                            }
                        }
                        return this._newDate;
                    }
                }
                // Every later step adds one bar interval, im minutes, to the current cursor time
                // on the current cursor date. The same cutoff checks then apply.
                this._dt = DateTime.ParseExact(this._drawingDate.ToString(), Constants.DATE_FORMAT, CultureInfo.InvariantCulture);
                string[] timevalues = this._drawingTime.Split(':');
                this._newDate = new DateTime(this._dt.Year, this._dt.Month, this._dt.Day, Convert.ToInt32(timevalues[0]), Convert.ToInt32(timevalues[1]), Convert.ToInt32(timevalues[2]));
                this._newDate = this._newDate.AddMinutes(im);
                this._nextTime = this._newDate.TimeOfDay.ToString();
                this._drawingTime = this._nextTime;
                if (this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.IntraDay) || this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.LiveStreaming))
                {
                    if (this._graphKey.Exchange.Equals(Constants.EXCHANGE_LSE) || this._graphKey.Exchange.Equals(Constants.EXCHANGE_MCX))
                    {
                        if (Convert.ToInt32(this._newDate.TimeOfDay.ToString(Constants.DATE_TIME)) > 155959)
                        {
                            resetDate();
                        }

                    }
                    else
                    {
                        if (Convert.ToInt32(this._newDate.TimeOfDay.ToString(Constants.DATE_TIME)) > 152959)
                        {
                            resetDate();
                        }
                    }
                }
                else if (this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.ETrade) || this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.ETrade1))
                {
                    if (Convert.ToInt32(this._newDate.TimeOfDay.ToString(Constants.DATE_TIME)) > 235459)
                    {
                        resetDate();
                    }
                }
                else if (this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.NSECurrent) || this._graphKey.SubTypeValue.Equals(Constants.GraphDataType.NSECurrent1))
                {
                    if (Convert.ToInt32(this._newDate.TimeOfDay.ToString(Constants.DATE_TIME)) > 175959)
                    {
                        resetDate();
                    }
                }
                // Returns _newDate after any reset, so a point that crosses the cutoff gets the
                // moved date and time.
                time = this._newDate;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "dataTransformation" + ex.ToString());
                time = this._newDate;
            }
            return time;
        }

        private void resetDate()
        {
            try
            {
                GraphDataItem graphData = null;
                lock (objLocker)
                {
                    // Finds the first stored bar that shares the last bar's date. Its time becomes
                    // the starting time on the new day, so the future series restarts at that
                    // day's first bar time and not at midnight.
                    graphData = this._dataItem.FirstOrDefault(x => Convert.ToInt32(x.Date) == Convert.ToInt32(this._dataItem.Last().Date));
                }
                // The next date is one day after the cursor date, then adjusted through
                // Utility.IncrementDateByBarInterval for the exchange.
                this._dt = Convert.ToDateTime(this._drawingDate.ToString()).AddDays(1);
                int initialDate = Convert.ToInt32(this._dt.ToString(Constants.DATE_FORMAT));
                this._drawingDate = Convert.ToInt32(Utility.IncrementDateByBarInterval(this._graphKey.Exchange, initialDate).ToString(Constants.DATE_FORMAT));
                // With no bars, graphData is null. This line then throws, and the catch below logs
                // it, leaving the cursor date moved but the time unchanged.
                this._drawingTime = graphData.Time;
                this._dt = DateTime.ParseExact(this._drawingDate.ToString(), Constants.DATE_FORMAT, CultureInfo.InvariantCulture);
                string[] timevalues = this._drawingTime.Split(':');
                this._newDate = new DateTime(this._dt.Year, this._dt.Month, this._dt.Day, Convert.ToInt32(timevalues[0]), Convert.ToInt32(timevalues[1]), Convert.ToInt32(timevalues[2]));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "resetDate" + ex.ToString());
            }
        }

        public List<GraphDataItem> GetDummyData(Dictionary<string, List<ResultData>> dictionary)
        {
            string[] str = null;
            int num;
            try
            {
                this.ClearDummyData();
                // Clears the old placeholders first, so with no graph key or a frequency of "D"
                // the list is left empty and null is returned.
                if (this._graphKey == null || this._graphKey.Frequency.Equals("D"))
                {
                    return null;
                }
                
                // The displacement is how many future Span A points are expected, and so how many
                // placeholders there should be.
                int date = Convert.ToInt32(this.Displacement.ToString());
                num = 0;
                lock (this._dataItem)
                {
                    // One past the bar count, which is the first point index with no real bar
                    // behind it.
                    num = this._dataItem.Count + 1;
                }
                List<ResultData> latestResultData = null;
                try
                {
                    lock (dictionary[Constants.KEY_LINE3])
                    {
                        // Copies the Span A list under its lock. Building placeholders from the
                        // copy keeps concurrent AddInternal appends from disturbing the loop.
                        latestResultData = dictionary[Constants.KEY_LINE3].ToList();
                    }
                }
                catch (InvalidOperationException ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
                }

                // Finds where the future part of Span A starts. If no point has index num,
                // FirstOrDefault gives null, IndexOf returns -1, and no placeholders are built.
                int indexResult = latestResultData.IndexOf(latestResultData.FirstOrDefault(x => x.Index == num));

                if (indexResult >= 0)
                {
                    for (int index1 = indexResult; index1 < latestResultData.Count; index1++)
                    {
                        GraphDataItem dummyItem = new GraphDataItem();
                        dummyItem.CPrice = 0;
                        dummyItem.HPrice = 0;
                        dummyItem.LPrice = 0;
                        dummyItem.OPrice = 0;
                        // Only points whose Time contains '$' are used. The text before the first
                        // '$' becomes the integer date and the text after it the time, and the
                        // Span A value is carried in Result. All four prices are zero, so these
                        // bars are passed over by the all-zero check in AddInternal and
                        // UpdateInternal.
                        if (latestResultData[index1].Time.Contains('$'))
                        {
                            str = latestResultData[index1].Time.Split(new char[] { '$' });
                            dummyItem.Date = Convert.ToInt32(str[0]);
                            dummyItem.Time = str[1];
                            dummyItem.IsDummy = true;
                            dummyItem.Result = latestResultData[index1].Result;
                            AddDummyData(dummyItem);
                        }
                    }
                }
                // The list is returned only when the placeholder count equals the displacement.
                // Example: displacement 26, 100 bars and Span A points 101 to 126 give 26
                // placeholders and the list is returned; any other count returns null, while the
                // placeholders stay in _lstDummyData.
                if (date == this.GetDummyDataCount())
                {
                    return this._lstDummyData;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "GetDummyData" + ex.ToString());
                return null;
            }
        }
        #endregion Helpers
    }
}
