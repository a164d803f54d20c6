namespace Pelralix.TradeTiger.Indicators
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Pelralix.TradeTiger.Global;
    using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

    /// <summary>
    /// Provides KeltnerChannel Technical Indicator (KeltnerChannel)
    /// </summary>
    [Serializable]
    public class KeltnerChannel : IStudy
    {
        /// <summary>
        /// Period value for Technical Indicator
        /// </summary>
        private int period;

        // ATR parameters
        private int atrPeriod;
        private int atrMultiple;

        // Band values
        private decimal upperVal;
        private decimal middleVal;
        private decimal lowerVal;

        /// <summary>
        /// Key of the study (middle line)
        /// </summary>
        private string key;
        
        /// <summary>
        /// Input of the study
        /// </summary>
        private string input;

        // Study parameters
        private int index = 1;
        private string middleLine = "Mid-Line";
        private string upperLine = "Upper-Line";
        private string lowerLine = "Lower-Line";
        private string studyMode = "TRADITIONAL";
        private Constants.AverageType avgType = Constants.AverageType.Exponential;
        private IStudy mvgAvgStudy1;
        private IStudy mvgAvgStudy2;
        private IStudy atrStudy;

        /// <summary>
        /// List of graph data items used for calculation
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> graphDataItems;

        /// <summary>
        /// List of resultData object , which maintains the result
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> dicResult;

        /// <summary>
        /// List of resultData object , which maintains the last result
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastDicResult;

        /// <summary>
        /// ResultData objects by index, which maintains the result
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> resultDataByIndex;

        /// <summary>
        /// Initializes a new instance of the KeltnerChannel class.
        /// </summary>
        public KeltnerChannel()
        {
            this.Study = Constants.StudyType.KeltnerChannel;
            // The study key is the middle line. MinValue, MaxValue and the Min/Max data lookups
            // all read from it.
            this.key = this.middleLine;

            this.Parameter = new Parameters();
            
            // Result to be set
            this.graphDataItems = new List<GraphDataItem>();

            // Final output
            this.dicResult = new Dictionary<string, List<ResultData>>();
            // The three lines are keyed by their display names. The LastValue and NthPrevious keys
            // must use the same strings.
            this.dicResult.Add(this.upperLine, new List<ResultData>());
            this.dicResult.Add(this.middleLine, new List<ResultData>());
            this.dicResult.Add(this.lowerLine, new List<ResultData>());
           
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add(this.upperLine, new Dictionary<int, ResultData>());
            this.dicResultData.Add(this.middleLine, new Dictionary<int, ResultData>());
            this.dicResultData.Add(this.lowerLine, new Dictionary<int, ResultData>());
        }

        // -----------------------
        // User defined
        // -----------------------        
        [Category("Parameters")]
        [DisplayName("Study Mode")]
        public string StudyMode
        {
            get
            {
                return this.studyMode;
            }

            set
            {
                this.studyMode = value;
                this.Parameter.SetValue("StudyMode", value);
            }
        }

        /// <summary>
        /// Gets or sets the period to be used for calculation of simple Moving Average
        /// </summary>
        [DisplayName("Period")]
        [Category("Parameters")]
        public int Period
        {
            get
            {
                return this.period;
            }

            set
            {
                // Values outside 2 to 100000 are replaced with 2 rather than rejected.
                if (value < 2 || value > 100000)
                {
                    value = 2;
                }

                this.period = value;
                this.Parameter.SetValue("Period", value);
            }
        }

        /// <summary>
        /// Gets or sets the Period 
        /// </summary>
        [Category("Parameters")]
        [DisplayName("ATR Period")]
        public int ATRPeriod
        {
            get
            {
                return this.atrPeriod;
            }

            set
            {
                this.atrPeriod = value;
                this.Parameter.SetValue("ATRPeriod", value);
            }
        }

        /// <summary>
        /// Gets or sets the Multiple
        /// </summary>
        [DisplayName("Multiplier")]
        [Category("Parameters")]
        public int ATRMultiple
        {
            get
            {
                return this.atrMultiple;
            }

            set
            {
                this.atrMultiple = value;
                this.Parameter.SetValue("ATRMultiple", value);
            }
        }
        
        /// <summary>
        /// Gets or sets the input of the study
        /// </summary>
        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get
            {
                return this.input;
            }

            set
            {
                this.input = value;
                this.Parameter.SetValue("Input", value);
            }
        }

        // -----------------------
        // Study specific
        // -----------------------        

        [DisplayName("Study Type")]
        [Browsable(false)]
        [Category("Parameters")]
        public Constants.AverageType AvgType
        {
            get
            {
                return this.avgType;
            }

            set
            {
                this.avgType = value;
                this.Parameter.SetValue("AvgType", value);
            }
        }

        // -----------------------
        // Basic Properties
        // -----------------------        

        /// <summary>
        /// Gets Key of study
        /// </summary>
        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return this.key;
            }
        }
        
        /// <summary>
        /// Gets name of study
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                string studyName = string.Empty; ;
                studyName = "KeltnerChannel" + this.period.ToString() + "(";
                // Any mode other than exactly "TRADITIONAL", including null, is named and
                // calculated as the ATR-based mode.
                if (this.StudyMode == "TRADITIONAL")
                {
                    studyName += "Traditional";
                }
                else
                {
                    studyName += "Pro Charts";
                }

                studyName += ")";
                return studyName;
            }
        }

        /// <summary>
        /// Gets display name of study
        /// </summary>
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return this.StudyName;
            }
        }

        /// <summary>
        /// Gets or sets the parameters of study
        /// </summary>
        [Browsable(false)]
        public Parameters Parameter { get; set; }

        // -----------------------
        // For Development
        // -----------------------

        /// <summary>
        /// Gets or sets the study enumerator for specific study
        /// </summary>
        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Gets the DisplayType enumerator for specific study
        /// </summary>
        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OnChart;
            }
        }

        /// <summary>
        /// Gets or sets process key
        /// </summary>
        [Browsable(false)]
        public string ProcessKey { get; set; }

        // -----------------------
        // Basic Key
        // -----------------------

        /// <summary>
        /// Gets or sets the error log
        /// </summary>
        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Gets a value indicating whether HasResultData is present or not
        /// </summary>
        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets minimum value from result calculated
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Only the middle line is considered. Min throws on an empty list, so this needs
                // at least one result.
                return this.ResultData[this.StudyKey].Min(valueOb => valueOb.Result);
            }
        }

        /// <summary>
        /// Gets maximum value from result calculated
        /// </summary>
        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                // Like MinValue, this covers only the middle line and needs a non-empty result.
                return this.ResultData[this.StudyKey].Max(valueOb => valueOb.Result);
            }
        }

        /// <summary>
        /// Gets data items
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data 
        {
            get
            {
                return this.graphDataItems;
            }
        }

        /// <summary>
        /// Gets result data calculated
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (this.dicResult != null)
                {
                    result = StudyHelper.CloneResults(this.dicResult);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets last result data calculated
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> result = new Dictionary<string, List<ResultData>>();
                if (this.lastDicResult != null)
                {
                    result = StudyHelper.CloneResults(this.lastDicResult);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets or sets dicResultData
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return this.resultDataByIndex;
            }

            set
            {
                this.resultDataByIndex = value;
            }
        }

        // -----------------------
        // Basic functions
        // -----------------------

        /// <summary>
        /// Validates all parameters for the object
        /// </summary>
        /// <returns>Whether all parameters are valid or not</returns>
        public bool ValidateParamter()
        {
            try
            {
                // User defined
                this.StudyMode = (string)this.Parameter.GetValue("StudyMode");
                this.input = (string)this.Parameter.GetValue("Input");
                this.period = Convert.ToInt32(this.Parameter.GetValue("Period").ToString());
                // A period of 0, which can come from an unparsable value, is raised to 1 before it
                // reaches the averages.
                this.period = (this.period == 0) ? 1 : this.period;
                this.atrPeriod = Convert.ToInt32(this.Parameter.GetValue("ATRPeriod").ToString());
                this.atrMultiple = Convert.ToInt32(this.Parameter.GetValue("ATRMultiple").ToString());
                this.avgType = (Constants.AverageType)this.Parameter.GetValue("AvgType");
                // The child studies are rebuilt on every validation, so their earlier state and
                // results are discarded.
                this.mvgAvgStudy1 = new MovingAverage();

                bool result1 = this.mvgAvgStudy1.Parameter.Add("Input", new Param(typeof(string), this.input));
                bool result2 = this.mvgAvgStudy1.Parameter.Add("AvgPeriod", new Param(typeof(int), this.period));
                bool result3 = this.mvgAvgStudy1.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), this.avgType));
                bool result4 = this.mvgAvgStudy1.ValidateParamter();

                this.mvgAvgStudy2 = new MovingAverage();
                // The range average takes its input from the synthetic items built in
                // TraditionalCalculation, not from the chart input.
                bool result5 = this.mvgAvgStudy2.Parameter.Add("Input", new Param(typeof(string), "IndicatorInput"));
                bool result6 = this.mvgAvgStudy2.Parameter.Add("AvgPeriod", new Param(typeof(int), this.period));
                bool result7 = this.mvgAvgStudy2.Parameter.Add("AvgType", new Param(typeof(Constants.AverageType), this.avgType));
                bool result8 = this.mvgAvgStudy2.ValidateParamter();

                this.atrStudy = new AverageTrueRange();
                bool result9 = this.atrStudy.Parameter.Add("Period", new Param(typeof(int), this.atrPeriod));
                bool result10 = this.atrStudy.Parameter.Add("Input", new Param(typeof(string), this.input));
                bool result11 = this.atrStudy.ValidateParamter();

                // Returns true regardless of the child studies' own results. Only an exception
                // gives false.
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ Validate_Parameter" + ex.ToString());
                return false;
            }
        }
       
        
        /// <summary>
        /// Adds new data item to existing calculation
        /// </summary>
        /// <param name="graphDataItem">Adds new <see cref="GraphDataItem"/></param>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                // Bar addition, recalculation and the index increment happen under one lock, so
                // Ids stay in order with the bars.
                lock (this.graphDataItems)
                {
                    this.graphDataItems.Add(graphDataItem);
                    // The mode is checked on each bar, so changing it mid-series mixes the two
                    // methods until Calculate replays.
                    if (this.StudyMode == "TRADITIONAL")
                    {
                        this.TraditionalCalculation(graphDataItem);
                    }
                    else
                    {
                        this.ProfessionalCalculation(graphDataItem);
                    }

                    // The point just written carries the index from before this increment. The
                    // next bar gets the following Id.
                    var tempIndex = this.index++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ AddData(graphDataItem)" + ex.ToString());
            }
        }

        /// <summary>
        /// Adds new data item to existing calculation
        /// </summary>
        /// <param name="dataItems">Adds new <see cref="GraphDataItem"/>. Adds to the last element in the existing data item list.
        /// when dataItem is null</param>
        public void AddData(List<GraphDataItem> dataItems = null)
        {
            try
            {
                if (dataItems != null)
                {
                    lock (this.graphDataItems)
                    {
                        // A whole new series replaces the old one. Results are then reset to match
                        // it rather than being extended.
                        this.graphDataItems.Clear();
                        this.graphDataItems.AddRange(dataItems);
                        this.ClearResultData();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ AddData(graphDataItem)" + ex.ToString());
            }
        }

        /// <summary>
        /// Update last data item to existing calculation
        /// </summary>
        /// <param name="graphDataItem">Updates last <see cref="GraphDataItem"/></param>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                // Updating needs at least one bar to replace. With none, only the snapshot is
                // refreshed.
                if (this.graphDataItems.Count > 0)
                {
                    lock (this.graphDataItems)
                    {
                        this.graphDataItems[this.graphDataItems.Count - 1] = graphDataItem;
                        if (this.StudyMode == "TRADITIONAL")
                        {
                            this.TraditionalReCalculation(graphDataItem);
                        }
                        else
                        {
                            this.ProfessionalReCalculation(graphDataItem);
                        }
                    }

                    this.HasResultData = true;
                }

                lock (this.dicResult)
                {
                    // Keeps a cloned snapshot, so readers of LastResultData are not affected by
                    // later edits to the live lists.
                    this.lastDicResult = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ Update_Data(graphDataItem)" + ex.ToString());
            }
        }
        
        /// <summary>
        /// Calculate the valuse for study
        /// </summary>
        public void Calculate()
        {
            try
            {
                if (this.graphDataItems.Count > 0)
                {
                    lock (this.graphDataItems)
                    {
                        this.ClearResultData();
                        // Ids restart at 1 so a full replay numbers points in step with
                        // graphDataItems.
                        this.index = 1;
                        if (this.StudyMode == "TRADITIONAL")
                        {
                            // The WithIndex variants advance the index after each bar, so a replay
                            // assigns the same Ids as adding bars one by one.
                            this.graphDataItems.ForEach(this.TraditionalCalculationWithIndex);
                        }
                        else
                        {
                            this.graphDataItems.ForEach(this.ProfessionalCalculationWithIndex);
                        }
                    }

                    this.HasResultData = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ Calculate()" + ex.ToString());
            }

            // Runs even when the calculation above failed or found no bars, so the snapshot always
            // reflects the current lists.
            lock (this.dicResult)
            {
                this.lastDicResult = this.ResultData;
            }
        }

        /// <summary>
        /// Re-Calculate the valuse for study
        /// </summary>
        /// <param name="lastData">Value to calculate only last value</param>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    // Recomputes only the newest bar. Last throws on an empty list, and that
                    // exception is caught and logged below.
                    var item = this.graphDataItems.Last();
                    if (this.StudyMode == "TRADITIONAL")
                    {
                        this.TraditionalCalculation(item);
                    }
                    else
                    {
                        this.ProfessionalCalculation(item);
                    }

                    // Advances the index the same way AddData does, so later updates find this
                    // point at index - 1.
                    var tempIndex = this.index++;
                }
                else
                {
                    this.Calculate();
                }

                lock (this.dicResult)
                {
                    this.lastDicResult = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ Calculate(lastData)" + ex.ToString());
            }
        }

        /// <summary>
        /// Calculation done for traditional method
        /// </summary>
        /// <param name="af">use for graphDataItem calculation </param>
        private void TraditionalCalculation(GraphDataItem af)
        {
            try
            {
                this.mvgAvgStudy1.AddData(af);
                GraphDataItem std = new GraphDataItem();
                // The band half-width in this mode is the bar range, High minus Low, wrapped in a
                // new item as its Close so the second average can smooth it like a price series.
                std.CPrice = af.HPrice - af.LPrice;
                GraphDataItem di = std;
                // The second average reads the "IndicatorInput" series set in ValidateParamter, so
                // it averages the range held in Close rather than a field of the real bar.
                this.mvgAvgStudy2.AddData(di);

                // No points are written until the middle average has produced a value, so early
                // bars leave gaps. The index still advances for them, which keeps each Id equal to
                // its bar's position.
                if (this.mvgAvgStudy1.ResultData[this.mvgAvgStudy1.StudyKey].Count > 0)
                {
                    // A middle of 100 and an average range of 4 give an upper band of 104 and a
                    // lower band of 96.
                    this.middleVal = (decimal)this.mvgAvgStudy1.LastValue(this.mvgAvgStudy1.StudyKey);
                    this.upperVal = this.middleVal + (decimal)this.mvgAvgStudy2.LastValue(this.mvgAvgStudy2.StudyKey);
                    this.lowerVal = this.middleVal - (decimal)this.mvgAvgStudy2.LastValue(this.mvgAvgStudy2.StudyKey);

                    // Middle Band
                    lock (this.dicResult[this.middleLine])
                    {
                        // Each line is stored twice, once as an ordered list for scaling and
                        // lookups and once keyed by index for direct access. Both copies must
                        // receive the same point.
                        this.dicResult[this.middleLine].Add(new ResultData(this.index, af.Date + "-" + af.Time, (float)this.middleVal));
                    }

                    lock (this.dicResultData[this.middleLine])
                    {
                        this.dicResultData[this.middleLine].Add(this.index, new ResultData(this.index, af.Date + "-" + af.Time, (float)this.middleVal));
                    }

                    // Upper Band
                    lock (this.dicResult[this.upperLine])
                    {
                        this.dicResult[this.upperLine].Add(new ResultData(this.index, af.Date + "-" + af.Time, (float)this.upperVal));
                    }

                    lock (this.dicResultData[this.upperLine])
                    {
                        this.dicResultData[this.upperLine].Add(this.index, new ResultData(this.index, af.Date + "-" + af.Time, (float)this.upperVal));
                    }

                    // Lower Band
                    lock (this.dicResult[this.lowerLine])
                    {
                        this.dicResult[this.lowerLine].Add(new ResultData(this.index, af.Date + "-" + af.Time, (float)this.lowerVal));
                    }

                    lock (this.dicResultData[this.lowerLine])
                    {
                        this.dicResultData[this.lowerLine].Add(this.index, new ResultData(this.index, af.Date + "-" + af.Time, (float)this.lowerVal));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ TraditionalCalculation" + ex.ToString());
            }
        }

        /// <summary>
        /// Calculation done for professional method
        /// </summary>
        /// <param name="af">use for graphDataItem calculation </param>
        private void ProfessionalCalculation(GraphDataItem af)
        {
            try
            {
                this.mvgAvgStudy1.AddData(af);
                this.atrStudy.AddData(af);

                if (this.mvgAvgStudy1.ResultData[this.mvgAvgStudy1.StudyKey].Count > 0)
                {
                    this.middleVal = (decimal)this.mvgAvgStudy1.LastValue(this.mvgAvgStudy1.StudyKey);
                    // The band half-width is ATRMultiple times the last ATR. A middle of 100, an
                    // ATR of 1.5 and a multiple of 2 give 103 and 97. A multiple of 0 collapses
                    // all three lines onto the middle.
                    this.upperVal = this.middleVal + (this.ATRMultiple * (decimal)this.atrStudy.LastValue(this.atrStudy.StudyKey));
                    this.lowerVal = this.middleVal - (this.ATRMultiple * (decimal)this.atrStudy.LastValue(this.atrStudy.StudyKey));

                    // Middle Band
                    lock (this.dicResult[this.middleLine])
                    {
                        this.dicResult[this.middleLine].Add(new ResultData(this.index, af.Date + "-" + af.Time, (float)this.middleVal));
                    }

                    lock (this.dicResultData[this.middleLine])
                    {
                        this.dicResultData[this.middleLine].Add(this.index, new ResultData(this.index, af.Date + "-" + af.Time, (float)this.middleVal));
                    }

                    // Upper Band
                    lock (this.dicResult[this.upperLine])
                    {
                        this.dicResult[this.upperLine].Add(new ResultData(this.index, af.Date + "-" + af.Time, (float)this.upperVal));
                    }

                    lock (this.dicResultData[this.upperLine])
                    {
                        this.dicResultData[this.upperLine].Add(this.index, new ResultData(this.index, af.Date + "-" + af.Time, (float)this.upperVal));
                    }

                    // Lower Band
                    lock (this.dicResult[this.lowerLine])
                    {
                        this.dicResult[this.lowerLine].Add(new ResultData(this.index, af.Date + "-" + af.Time, (float)this.lowerVal));
                    }

                    lock (this.dicResultData[this.lowerLine])
                    {
                        this.dicResultData[this.lowerLine].Add(this.index, new ResultData(this.index, af.Date + "-" + af.Time, (float)this.lowerVal));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ TraditionalCalculation" + ex.ToString());
            }
        }


        /// <summary>
        /// Re-calculation done for traditional method
        /// </summary>
        /// <param name="af">use for graphDataItem re-calculation </param>
        private void TraditionalReCalculation(GraphDataItem af)
        {
            try
            {
                // An update replaces the last bar, so both averages are updated in place rather
                // than given a new point, which would shift them by one bar.
                this.mvgAvgStudy1.UpdateData(af);
                GraphDataItem std = new GraphDataItem();
                std.CPrice = af.HPrice - af.LPrice;
                GraphDataItem di = std;
                this.mvgAvgStudy2.UpdateData(di);

                if (this.mvgAvgStudy1.ResultData[this.mvgAvgStudy1.StudyKey].Count > 0)
                {
                    this.middleVal = (decimal)this.mvgAvgStudy1.LastValue(this.mvgAvgStudy1.StudyKey);
                    this.upperVal = this.middleVal + (decimal)this.mvgAvgStudy2.LastValue(this.mvgAvgStudy2.StudyKey);
                    this.lowerVal = this.middleVal - (decimal)this.mvgAvgStudy2.LastValue(this.mvgAvgStudy2.StudyKey);

                    //// Middle Band
                    ResultData middleBand;
                    lock (this.dicResult[this.middleLine])
                    {
                        // The index has already moved past the last written point, so the point to
                        // rewrite carries Id index - 1.
                        middleBand = this.dicResult[this.middleLine].FirstOrDefault(this.MiddleTraditionalTrue);
                    }

                    if (middleBand != null)
                    {
                        middleBand.Result = (float)this.middleVal;
                        middleBand.Time = af.Date + "-" + af.Time;
                    }

                    // The same index - 1 key reaches the indexed copy. If the last bar produced no
                    // point yet, nothing is found and nothing changes.
                    this.dicResultData[this.middleLine].TryGetValue(this.index - 1, out middleBand);
                    if (middleBand != null)
                    {
                        middleBand.Result = (float)this.middleVal;
                        middleBand.Time = af.Date + "-" + af.Time;
                    }

                    //// Upper Band
                    ResultData upperBand;
                    lock (this.dicResult[this.upperLine])
                    {
                        upperBand = this.dicResult[this.upperLine].FirstOrDefault(this.UpperTraditionalTrue);
                    }

                    if (upperBand != null)
                    {
                        upperBand.Result = (float)this.upperVal;
                        upperBand.Time = af.Date + "-" + af.Time;
                    }

                    this.dicResultData[this.upperLine].TryGetValue(this.index - 1, out upperBand);
                    if (upperBand != null)
                    {
                        upperBand.Result = (float)this.upperVal;
                        upperBand.Time = af.Date + "-" + af.Time;
                    }

                    //// Lower Band
                    ResultData lowerBand;
                    lock (this.dicResult[this.lowerLine])
                    {
                        lowerBand = this.dicResult[this.lowerLine].FirstOrDefault(this.LowerTraditionalTrue);
                    }

                    if (lowerBand != null)
                    {
                        lowerBand.Result = (float)this.lowerVal;
                        lowerBand.Time = af.Date + "-" + af.Time;
                    }

                    this.dicResultData[this.lowerLine].TryGetValue(this.index - 1, out lowerBand);
                    if (lowerBand != null)
                    {
                        lowerBand.Result = (float)this.lowerVal;
                        lowerBand.Time = af.Date + "-" + af.Time;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ UpdateData(EMA - Traditional)" + ex.ToString());
            }
        }

        /// <summary>
        /// Re-calculation done for professional method
        /// </summary>
        /// <param name="af">use for graphDataItem re-calculation </param>
        private void ProfessionalReCalculation(GraphDataItem af)
        {
            try
            {
                this.mvgAvgStudy1.UpdateData(af);
                this.atrStudy.UpdateData(af);

                if (this.mvgAvgStudy1.ResultData[this.mvgAvgStudy1.StudyKey].Count > 0)
                {
                    this.middleVal = (decimal)this.mvgAvgStudy1.LastValue(this.mvgAvgStudy1.StudyKey);
                    this.upperVal = this.middleVal + (this.ATRMultiple * (decimal)this.atrStudy.LastValue(this.atrStudy.StudyKey));
                    this.lowerVal = this.middleVal - (this.ATRMultiple * (decimal)this.atrStudy.LastValue(this.atrStudy.StudyKey));

                    //// Middle Band
                    ResultData middleBand;
                    lock (this.dicResult[this.middleLine])
                    {
                        middleBand = this.dicResult[this.middleLine].FirstOrDefault(this.MiddleProfessionalTrue);
                    }

                    if (middleBand != null)
                    {
                        middleBand.Result = (float)this.middleVal;
                        middleBand.Time = af.Date + "-" + af.Time;
                    }

                    this.dicResultData[this.middleLine].TryGetValue(this.index - 1, out middleBand);
                    if (middleBand != null)
                    {
                        middleBand.Result = (float)this.middleVal;
                        middleBand.Time = af.Date + "-" + af.Time;
                    }

                    //// Upper Band
                    ResultData upperBand;
                    lock (this.dicResult[this.upperLine])
                    {
                        upperBand = this.dicResult[this.upperLine].FirstOrDefault(this.UpperProfessionalTrue);
                    }

                    if (upperBand != null)
                    {
                        upperBand.Result = (float)this.upperVal;
                        upperBand.Time = af.Date + "-" + af.Time;
                    }

                    this.dicResultData[this.upperLine].TryGetValue(this.index - 1, out upperBand);
                    if (upperBand != null)
                    {
                        upperBand.Result = (float)this.upperVal;
                        upperBand.Time = af.Date + "-" + af.Time;
                    }

                    //// Lower Band
                    ResultData lowerBand;
                    lock (this.dicResult[this.lowerLine])
                    {
                        lowerBand = this.dicResult[this.lowerLine].FirstOrDefault(this.LowerProfessionalTrue);
                    }

                    if (lowerBand != null)
                    {
                        lowerBand.Result = (float)this.lowerVal;
                        lowerBand.Time = af.Date + "-" + af.Time;
                    }

                    this.dicResultData[this.lowerLine].TryGetValue(this.index - 1, out lowerBand);
                    if (lowerBand != null)
                    {
                        lowerBand.Result = (float)this.lowerVal;
                        lowerBand.Time = af.Date + "-" + af.Time;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ UpdateData(EMA - Traditional)" + ex.ToString());
            }
        }

        /// <summary>
        /// Gets Near by value at specified Date/time
        /// </summary>
        /// <param name="dateTime">Date to be checked</param>
        /// <returns>Near by value</returns>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }

        /// <summary>
        /// Gets the Last value for the <see cref="char"/>
        /// </summary>
        /// <param name="key">indicator of which need to find the value</param>
        /// <returns>Last result value</returns>
        public float LastValue(string key)
        {
            try
            {
                if (this.dicResult[key].Count > 0)
                {
                    // The key must be one of the three line names. Any other key throws inside the
                    // try, which is logged, and the method returns 0.
                    return this.dicResult[key][this.dicResult[key].Count - 1].Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ LastValue: Key - " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Plots on Graph
        /// </summary>
        public void Plot()
        {
        }

        /// <summary>
        /// Gets previous ith value for the <see cref="char"/>
        /// </summary>
        /// <param name="key">Indicator of which need to find the value</param>
        /// <param name="value">i th value required</param>
        /// <returns>i.e. value</returns>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (this.ResultData[key].Count > value)
                {
                    // A value of 0 gives the last point and 1 the one before it. Any out-of-range
                    // access is caught and returns 0.
                    return this.ResultData[key].ElementAt(this.ResultData[key].Count - (value + 1)).Result;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Previous_Value" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Gets whether the given key is process key or not
        /// </summary>
        /// <param name="key">different param for <see cref="char"/></param>
        /// <returns>Is process key returns true else returns false</returns>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey == key;
        }

        /// <summary>
        /// Get the min and max values required for scaling. 
        /// <param name="startIndex">Starting point.</param>
        /// <param name="endIndex">End Point.</param>
        /// <param name="minVal">minimum value for scaling</param>
        /// <param name="maxVal">maximum value for scaling</param>
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            // -9999 for both values signals that no data fell in the range or that nothing has
            // been calculated yet.
            minVal = -9999;
            maxVal = -9999;
            var maxMinVals = new List<float>();

            Dictionary<string, List<ResultData>> allIndi = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
            {
                return;
            }
            
            lock (this.dicResult)
            {
                allIndi = StudyHelper.CloneResults(this.dicResult);
            }

            foreach (KeyValuePair<string, List<ResultData>> col in allIndi)
            {
                try
                {
                    if (col.Value.Count > 0)
                    {
                        lock (col.Value)
                        {
                            // Ids from startIndex through endIndex + 1 are taken, so one point
                            // past the end is included. All three lines are scanned, so the range
                            // covers both bands.
                            var values = col.Value.ToList().Where(rd => rd.Index >= startIndex && rd.Index <= endIndex + 1).ToList();
                            if (values != null)
                            {
                                if (values.Count() > 0)
                                {
                                    maxMinVals.Add(values.Min(e => e.Result));
                                    maxMinVals.Add(values.Max(e => e.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Log(this, "@ GetMinMaxValue " + ex.ToString());
                }
            }

            if (maxMinVals.Count > 0)
            {
                // Minimum and maximum are taken over the per-line extremes, so the band lines set
                // the scale.
                minVal = maxMinVals.Min();
                maxVal = maxMinVals.Max();
            }
        }

        /// <summary>
        /// Gets the minimum value for the resultData
        /// </summary>
        /// <returns>Returns all min ResultData</returns>
        public List<ResultData> MinValueData()
        {
            try
            {
                // Every point equal to the middle-line minimum is returned, so ties give more than
                // one item.
                return this.dicResult[this.key].Where(this.MinTrue).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ MinValueData" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Gets the maximum value for the resultData
        /// </summary>
        /// <returns>Returns the all max ResultData</returns>
        public List<ResultData> MaxValueData()
        {
            try
            {
                return this.dicResult[this.key].Where(this.MaxTrue).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ MinValueData" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Reset the value whrn change in from setting
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.dicResult != null)
                {
                    // The index is reset here only when results exist, so Ids restart at 1 after a
                    // clear.
                    this.index = 1;
                    foreach (List<ResultData> lineData in this.dicResult.Values)
                    {
                        lineData.Clear();
                    }
                }

                this.HasResultData = false;

                foreach (Dictionary<int, ResultData> dic in this.dicResultData.Values)
                {
                    dic.Clear();
                }

                if (this.mvgAvgStudy1 != null)
                {
                    this.mvgAvgStudy1.ClearResultData();
                    // Parameters are dropped along with results. The child studies are used again
                    // only after ValidateParamter recreates them.
                    this.mvgAvgStudy1.Parameter = null;
                }

                if (this.mvgAvgStudy2 != null)
                {
                    this.mvgAvgStudy2.ClearResultData();
                    this.mvgAvgStudy2.Parameter = null;
                }

                if (this.atrStudy != null)
                {
                    this.atrStudy.ClearResultData();
                    this.atrStudy.Parameter = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "@ TraditionalCalculation" + ex.ToString());
            }
        }

        // -----------------------
        // Backend Actions
        // -----------------------

        /// <summary>
        /// Calculation done for traditional method, moving to the next index
        /// </summary>
        /// <param name="af">use for graphDataItem calculation </param>
        private void TraditionalCalculationWithIndex(GraphDataItem af)
        {
            this.TraditionalCalculation(af);
            var tempIndex = this.index++;
        }

        /// <summary>
        /// Calculation done for professional method, moving to the next index
        /// </summary>
        /// <param name="af">use for graphDataItem calculation </param>
        private void ProfessionalCalculationWithIndex(GraphDataItem af)
        {
            this.ProfessionalCalculation(af);
            var tempIndex = this.index++;
        }

        // -----------------------
        // LINQ Functions
        // -----------------------

        /// <summary>
        /// Returns flag whether it is the last traditional middle line item
        /// </summary>
        /// <param name="af">To verify ResultDataItem </param>
        /// <returns>true if it is the last item else return false</returns>
        private bool MiddleTraditionalTrue(ResultData af)
        {
            // Matches the most recently written point. This relies on the index having been
            // advanced once after that point was added.
            return af.Index == this.index - 1;
        }

        /// <summary>
        /// Returns flag whether it is the last traditional upper line item
        /// </summary>
        /// <param name="af">To verify ResultDataItem </param>
        /// <returns>true if it is the last item else return false</returns>
        private bool UpperTraditionalTrue(ResultData af)
        {
            return af.Index == this.index - 1;
        }

        /// <summary>
        /// Returns flag whether it is the last traditional lower line item
        /// </summary>
        /// <param name="af">To verify ResultDataItem </param>
        /// <returns>true if it is the last item else return false</returns>
        private bool LowerTraditionalTrue(ResultData af)
        {
            return af.Index == this.index - 1;
        }

        /// <summary>
        /// Returns flag whether it is the last professional middle line item
        /// </summary>
        /// <param name="af">To verify ResultDataItem </param>
        /// <returns>true if it is the last item else return false</returns>
        private bool MiddleProfessionalTrue(ResultData af)
        {
            return af.Index == this.index - 1;
        }

        /// <summary>
        /// Returns flag whether it is the last professional upper line item
        /// </summary>
        /// <param name="af">To verify ResultDataItem </param>
        /// <returns>true if it is the last item else return false</returns>
        private bool UpperProfessionalTrue(ResultData af)
        {
            return af.Index == this.index - 1;
        }

        /// <summary>
        /// Returns flag whether it is the last professional lower line item
        /// </summary>
        /// <param name="af">To verify ResultDataItem </param>
        /// <returns>true if it is the last item else return false</returns>
        private bool LowerProfessionalTrue(ResultData af)
        {
            return af.Index == this.index - 1;
        }

        private bool MinTrue(ResultData af)
        {
            // The minimum is recomputed for each element tested, so the cost grows with the square
            // of the list length.
            return af.Result == this.dicResult[this.key].Min(e => e.Result);
        }

        private bool MaxTrue(ResultData af)
        {
            return af.Result == this.dicResult[this.key].Max(e => e.Result);
        }
    }
}
