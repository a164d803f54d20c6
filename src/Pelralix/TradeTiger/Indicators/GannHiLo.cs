/*
 * Computes an indicator line over a series of price bars: after a warm-up of period bars, the line
 * sits at the previous window's average low while the close last broke above the window's average
 * high, and at the previous window's average high after the close last broke below the average
 * low. Bars arrive one at a time through AddData, or are replayed from _data by Calculate, while
 * UpdateData revises the newest bar in place as ticks arrive. Each result is stored both in a list
 * and in an index-keyed dictionary under one key, and gl points at the same results for
 * LastResultData. The counter index ties each bar to its result entry, and the windows must exist
 * (ValidateParamter or ClearResultData) before a single bar is added.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Binary serialization skips _data, gl and gm, so after deserialization Data and dicResultData
    /// start out null until reassigned; LastResultData already copes with a null gl.
    /// </summary>
    [Serializable]
    public class GannHiLo : IStudy
    {
        /// <summary>
        /// Average low and high of the window before the newest bar was shifted in; the line value
        /// is always taken from one of these two.
        /// </summary>
        private decimal prevAvgLow = 0.0M;
        private decimal prevAvgHigh = 0.0M;
        /// <summary>
        /// Latest line value, copied into each stored result.
        /// </summary>
        private decimal gannHiLo = 0.0M;
        /// <summary>
        /// Average low and high of the window including the newest bar; closes are compared against
        /// them.
        /// </summary>
        private decimal avgLow = 0.0M;
        private decimal avgHigh = 0.0M;
        /// <summary>
        /// Set once CalculateUpdate has revised a computed bar; from then on GetCalculation
        /// re-evaluates the previous bar before shifting the windows. Cleared only by
        /// ClearResultData.
        /// </summary>
        private bool isUpdateStart;
        private GraphDataItem gdiUpdate = new GraphDataItem();
        private GraphDataItem gdi = new GraphDataItem();
        [NonSerialized]
        private List<GraphDataItem> _data;
        private uint period;
        /// <summary>
        /// Both windows receive the same bars in the same order; oldData is averaged before the
        /// shift to give the prevAvg values, currentData after it to give avgLow and avgHigh.
        /// </summary>
        private List<GraphDataItem> oldData;
        private List<GraphDataItem> currentData;
        /// <summary>
        /// Count of bars processed; a bar's result is stored under the value index had before its
        /// increment, so the newest result has Index index - 1.
        /// </summary>
        private int index;
        /// <summary>
        /// Hld is a bar's direction: 1 when the close is above avgHigh, -1 below avgLow, 0 between.
        /// Hlv latches the last nonzero Hld and picks the line side; uHld and uHlv are the same
        /// pair used for intrabar revision in CalculateUpdate.
        /// </summary>
        private int Hlv;
        private int uHlv;
        private int Hld;
        private int uHld;
        private string key;
        private string displayname;
        private Parameters param;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> gl;
        private Dictionary<string, List<ResultData>> resultData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> gm;

        /// <summary>
        /// The windows are not created here; ValidateParamter or ClearResultData must run before a
        /// single bar is added, or the null windows raise an exception that is reported as a study
        /// error.
        /// </summary>
        public GannHiLo()
            : base()
        {
            this.Study = Constants.StudyType.GannHilo;
            // key and displayname are fixed text; every result lookup below uses the same literal
            // as key.
            this.key = "›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼";
            this.displayname = "›\uf6bc嗗ట汢娨䀪౱౬姰沲娨袺";
            this.param = new Parameters();
            this._data = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.resultData.Add(this.key, new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add(this.key, new Dictionary<int, ResultData>());
        }

        public List<GraphDataItem> Data
        {
            get
            {
                return this._data;
            }
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return this.gm;
            }
            set
            {
                this.gm = value;
            }
        }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                return this.resultData;
            }
        }

        /// <summary>
        /// Processes one new bar. While index is below period it only fills both windows; from then
        /// on it averages, classifies and appends a result. Example with period 3, highs 10, 11, 12
        /// and lows 8, 9, 10, then a bar with high 13, low 11, close 12.5: prevAvgHigh is 11,
        /// prevAvgLow 9, the new window averages are 12 and 10, the close above 12 gives Hld 1, so
        /// the line is 9.
        /// </summary>
        private void GetCalculation(GraphDataItem gdiItem)
        {
            try
            {
                // index and period - 1U are compared as long, so this holds once index reaches
                // period; with period 0, as when ValidateParamter never ran, the right side is
                // uint.MaxValue and the branch is never taken.
                if (this.index > this.period - 1U)
                {
                    // Before shifting, the previous bar, still last in currentData and possibly
                    // widened by updates, is classified again against the averages the last update
                    // left; this commits its final direction to Hlv and rewrites its stored
                    // result.
                    if (this.index > this.period && this.isUpdateStart)
                    {
                        this.gdi = this.currentData.Last<GraphDataItem>();
                        if (Convert.ToDecimal(this.gdi.CPrice) > this.avgHigh)
                        {
                            this.Hld = 1;
                        }
                        else if (Convert.ToDecimal(this.gdi.CPrice) < this.avgLow)
                        {
                            this.Hld = -1;
                        }
                        else
                        {
                            this.Hld = 0;
                        }
                        if (this.Hld != 0)
                        {
                            this.Hlv = this.Hld;
                        }
                        if (this.Hlv == -1)
                        {
                            this.gannHiLo = this.prevAvgHigh;
                        }
                        else
                        {
                            this.gannHiLo = this.prevAvgLow;
                        }
                        lock (this.resultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"])
                        {
                            // The predicate overload matches Index == index - 1, the previous
                            // bar's entry, since index has not yet been incremented for gdiItem.
                            ResultData oResultData1 = this.resultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"].FirstOrDefault<ResultData>(new Func<ResultData, bool>(this.GetCalculation));
                            if (oResultData1 != null)
                            {
                                ResultData obj2 = oResultData1;
                                obj2.Time = gdiItem.ITime.ToString() + ";" + gdiItem.Date;
                                oResultData1.Result = (float)Convert.ToDouble(this.gannHiLo);
                            }
                        }
                    }
                    // Averages taken before the shift cover the period bars preceding gdiItem.
                    this.prevAvgLow = Convert.ToDecimal(this.oldData.Average<GraphDataItem>(item => item.LPrice));
                    this.prevAvgHigh = Convert.ToDecimal(this.oldData.Average<GraphDataItem>(item => item.HPrice));
                    // Both windows drop their oldest bar and take gdiItem, keeping their length at
                    // period.
                    this.oldData.RemoveAt(0);
                    this.oldData.Add(gdiItem);
                    this.currentData.Add(gdiItem);
                    this.currentData.RemoveAt(0);
                    this.avgLow = Convert.ToDecimal(this.currentData.Average<GraphDataItem>(item => item.LPrice));
                    this.avgHigh = Convert.ToDecimal(this.currentData.Average<GraphDataItem>(item => item.HPrice));
                    if (Convert.ToDecimal(gdiItem.CPrice) > this.avgHigh)
                    {
                        this.Hld = 1;
                    }
                    else if (Convert.ToDecimal(gdiItem.CPrice) < this.avgLow)
                    {
                        this.Hld = -1;
                    }
                    else
                    {
                        this.Hld = 0;
                    }
                    // On the first computed bar there is no earlier direction, so a close between
                    // the averages counts as below, which starts the line on prevAvgHigh.
                    if (this.index == this.period && this.Hld == 0)
                    {
                        this.Hld = -1;
                    }
                    if (this.Hld != 0)
                    {
                        this.Hlv = this.Hld;
                        // The update state starts from the committed direction, and uHld takes
                        // this bar's raw direction.
                        this.uHlv = this.Hlv;
                    }
                    this.uHld = this.Hld;
                    // Hlv -1 (last break below avgLow) puts the line at the previous high average;
                    // Hlv 1 puts it at the previous low average.
                    if (this.Hlv == -1)
                    {
                        this.gannHiLo = this.prevAvgHigh;
                    }
                    else
                    {
                        this.gannHiLo = this.prevAvgLow;
                    }
                    // The result is stored twice, appended to the list and added to the dictionary
                    // under index; a repeated index makes Dictionary.Add throw, which is caught
                    // and reported below.
                    lock (this.resultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"])
                    {
                        int time = gdiItem.ITime;
                        this.resultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"].Add(new ResultData(this.index, time.ToString() + ";" + gdiItem.Date, (float)Convert.ToDouble(this.gannHiLo), false, 0.0f));
                    }
                    lock (this.dicResultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"])
                    {
                        int time = gdiItem.ITime;
                        this.dicResultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"].Add(this.index, new ResultData(this.index, time.ToString() + ";" + gdiItem.Date, (float)Convert.ToDouble(this.gannHiLo), false, 0.0f));
                    }
                }
                else
                {
                    // Warm-up: bars are only collected, so no result exists for the first period
                    // bars.
                    this.currentData.Add(gdiItem);
                    this.oldData.Add(gdiItem);
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as one from null windows, is reported through the study
                // error event and not rethrown.
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨吪㴫笭是汱䠳帵种帻缶爸マ繽爿ヿ縁䐃啅⸇䄉快È" + ex.ToString());
            }
        }

        /// <summary>
        /// Revises the newest bar with a fresh tick. When that bar already has a result, its high
        /// and low are widened to include the tick's, its close is replaced, the averages are
        /// recomputed and its list entry is rewritten using uHld and uHlv; prevAvgLow and
        /// prevAvgHigh stay as set when the bar was added. Example: stored high 12 and tick high
        /// 12.4 give 12.4, while stored low 10 and tick low 10.2 keep 10.
        /// </summary>
        private void CalculateUpdate(GraphDataItem gdiItem)
        {
            try
            {
                // index has already been incremented for the newest bar, so index - 1 is that
                // bar's position; the test holds when that position is at least period, that is,
                // when the bar has a result.
                if (this.index - 1 > this.period - 1U)
                {
                    this.isUpdateStart = true;
                    // The bar is read and written back by position, so the widened bar replaces
                    // the last entry in both windows.
                    this.gdiUpdate = this.currentData[this.currentData.Count - 1];
                    if (this.gdiUpdate.HPrice < gdiItem.HPrice)
                    {
                        this.gdiUpdate.HPrice = gdiItem.HPrice;
                    }
                    if (this.gdiUpdate.LPrice > gdiItem.LPrice)
                    {
                        this.gdiUpdate.LPrice = gdiItem.LPrice;
                    }
                    this.gdiUpdate.CPrice = gdiItem.CPrice;
                    this.currentData[this.currentData.Count - 1] = this.gdiUpdate;
                    this.oldData[this.oldData.Count - 1] = this.gdiUpdate;
                    this.avgLow = Convert.ToDecimal(this.currentData.Average<GraphDataItem>(item => item.LPrice));
                    this.avgHigh = Convert.ToDecimal(this.currentData.Average<GraphDataItem>(item => item.HPrice));
                    if (Convert.ToDecimal(gdiItem.CPrice) > this.avgHigh)
                    {
                        this.uHld = 1;
                    }
                    else if (Convert.ToDecimal(gdiItem.CPrice) < this.avgLow)
                    {
                        this.uHld = -1;
                    }
                    else
                    {
                        this.uHld = 0;
                    }
                    // Same first-bar rule as in GetCalculation: on the first computed bar a
                    // neutral close counts as below.
                    if (this.index - 1 == this.period && this.uHld == 0)
                    {
                        this.uHld = -1;
                    }
                    if (this.uHld != 0)
                    {
                        this.uHlv = this.uHld;
                    }
                    if (this.uHlv == -1)
                    {
                        this.gannHiLo = this.prevAvgHigh;
                    }
                    else
                    {
                        this.gannHiLo = this.prevAvgLow;
                    }
                    lock (this.resultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"])
                    {
                        // Matches the entry with Index index - 1, the bar being revised.
                        ResultData oResultData2 = this.resultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"].FirstOrDefault<ResultData>(new Func<ResultData, bool>(this.CalculateUpdate));
                        if (oResultData2 != null)
                        {
                            ResultData obj = oResultData2;
                            obj.Time = gdiItem.ITime.ToString() + ";" + gdiItem.Date;
                            oResultData2.Result = (float)Convert.ToDouble(this.gannHiLo);
                        }
                    }
                }
                else
                {
                    // Warm-up bar: the tick replaces the last collected item in currentData.
                    this.currentData[this.currentData.Count - 1] = gdiItem;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨吪㴫笭是汱䠳帵种帻缶爸マ繽爿ヿ縁崇䰉⸷圅䐍猏䔑椓䈕生" + ex.ToString());
            }
        }

        /// <summary>
        /// Linear search by Index; returns 0 for an index without a result (warm-up bars or past
        /// the end) and after a reported error.
        /// </summary>
        public float ResultByIndex(int idx)
        {
            try
            {
                float num = 0.0f;
                ResultData obj = null;
                obj = this.resultData["›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼"].Where<ResultData>(item => item.Index == idx).FirstOrDefault<ResultData>();
                if (obj != null)
                {
                    num = obj.Result;
                }
                return num;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨吪㴫笭是汱伳朵植席挻缶爸マ總爿ヿめ噃䐅歇䰉愋倍䄏唑尓伕䌗略候䘛帝" + ex.ToString());
                return 0.0f;
            }
        }

        [Browsable(false)]
        public string StudyKey
        {
            get
            {
                return this.key;
            }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return this.displayname;
            }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get
            {
                return this.param;
            }
            set
            {
                this.param = value;
            }
        }

        [Browsable(false)]
        public float MinValue
        {
            get
            {
                // Enumerable.Min and Max throw on an empty list, so these need at least one
                // result; the exception is not caught here.
                return this.resultData[this.key].Min<ResultData>(item => item.Result);
            }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get
            {
                return this.resultData[this.key].Max<ResultData>(item => item.Result);
            }
        }

        [DisplayName("Period")]
        [Category("Parameters")]
        [Description("Value should be Min 1 to Max 100000")]
        public uint Period
        {
            get
            {
                return this.period;
            }
            set
            {
                // Values below 10 are stored as 10. ValidateParamter assigns period directly from
                // the parameters and does not pass through this setter.
                this.period = Math.Max(10U, value);
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            // Returns a new dictionary holding the same lists as gl, or an empty one before any
            // calculation; the lists themselves are shared, not copied.
            get
            {
                Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
                if (this.gl != null)
                {
                    dictionary = new Dictionary<string, List<ResultData>>(this.gl);
                }
                return dictionary;
            }
        }

        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Appends one bar and computes it incrementally; the increment must follow GetCalculation
        /// because the new result is stored under the pre-increment index.
        /// </summary>
        [Browsable(false)]
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (this._data)
                {
                    this._data.Add(data);
                    this.GetCalculation(data);
                    int num = Interlocked.Increment(ref this.index);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨吪㴫笭是汱伳朵植席挻缶爸マ總爿ヿ佁噃圅戇堉嘋倍䄏堑従云䌕夗候䘛ɝ" + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the newest bar in _data and revises its result; with an empty _data the index
        /// -1 throws and is reported.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        {
            try
            {
                lock (this._data)
                {
                    this._data[this._data.Count - 1] = data;
                    this._data[this._data.Count - 1] = data;
                    this.CalculateUpdate(data);
                }
                // Publishes resultData to gl under the results lock.
                Dictionary<string, List<ResultData>> resultData = this.resultData;
                lock (resultData)
                {
                    this.gl = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨吪㴫笭是汱伳朵植席挻缶爸マ總爿ヿ币噃圅喇堉嘋倍䄏嘑呓丕列偙䘛昝䠟倡" + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the whole series without computing anything; Calculate must run afterwards to
        /// build the results and reset index.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this._data)
                {
                    this._data.Clear();
                    this._data.AddRange(dataItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨吪㴫笭是汱伳朵植席挻缶爸マ總爿ヿ佁噃圅戇堉嘋倍䄏堑従云䌕夗候䘛ɝ" + ex.ToString());
            }
        }

        /// <summary>
        /// Always 0; values are not looked up by time.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0.0f;
        }

        /// <summary>
        /// Reads the period from the parameter set, turns 0 into 1 and creates empty windows with
        /// that capacity; returns false and reports the error when reading or converting the value
        /// throws.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.period = Convert.ToUInt32(this.Parameter.GetValue(",").ToString());
                this.period = this.period == 0U ? 1U : this.period;
                this.oldData = new List<GraphDataItem>((int)this.period);
                this.currentData = new List<GraphDataItem>((int)this.period);
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨吪㴫笭是汱伳朵植席挻缶爸マ總帿ヿ禁［氃体丅䌇変䰋嬍ɝ" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Full recompute: under the _data lock it clears all results and state, then feeds every
        /// bar through OnCalculate, which rebuilds index from 0 exactly as repeated AddData calls
        /// would. HasResultData becomes true only when at least one bar existed and the loop
        /// finished without throwing.
        /// </summary>
        public void Calculate()
        {
            lock (this._data)
            {
                try
                {
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    GeneralEvents.Reference.RaiseStudyMessage(this, "›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳䠵帷䰹人伽䘿缁ッ");
                    this.ClearResultData();
                    if (this._data.Count > 0)
                    {
                        this._data.ForEach(new Action<GraphDataItem>(this.OnCalculate));
                        this.HasResultData = true;
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨愪＋缭启限伱倳䐵倷伹渻䜽伿缁［ゃｅ䠇吉伋任帑屓噕䄗叙䘛儝土" + ex.ToString());
                    this.HasResultData = false;
                }
            }
            // gl is set after the lock on _data is released.
            Dictionary<string, List<ResultData>> resultData = this.resultData;
            lock (resultData)
            {
                this.gl = this.ResultData;
            }
        }

        /// <summary>
        /// With lastData true, only the last bar in _data is computed and index advances by one,
        /// which assumes every earlier bar has already been computed; otherwise everything is
        /// rebuilt.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (this._data)
                    {
                        this.GetCalculation(this._data.Last<GraphDataItem>());
                        int num = Interlocked.Increment(ref this.index);
                    }
                }
                else
                {
                    this.Calculate();
                }
                Dictionary<string, List<ResultData>> resultData = this.resultData;
                lock (resultData)
                {
                    this.gl = this.ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨愪＋缭启限伱倳䐵倷伹渻䜽伿缁［ゃｅ䠇吝缱伳倵䘷倹伻合服喝帟刡吣䰥产䐩䤫ɝ" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the newest result for key, or 0 when the list is empty; an unknown key throws
        /// KeyNotFoundException, which is reported and also gives 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.resultData[key].Count > 0)
                {
                    return this.resultData[key][this.resultData[key].Count - 1].Result;
                }
                return 0.0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨愪＋缭启限伱倳䐵倷伹渻䜽伿缁［ゃｅ䠇寉手帍呏淑䐓偕䤗帙愛倝ɝ" + ex.ToString());
                return 0.0f;
            }
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public void Plot()
        {
            throw new NotSupportedException();
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get
            {
                return Constants.DisplayType.OnChart;
            }
        }

        /// <summary>
        /// Append returns the same builder, so the returned text is the fixed label, the period and
        /// the closing text; after an error whatever was appended so far is returned.
        /// </summary>
        public string StudyName
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                try
                {
                    StringBuilder builder = stringBuilder.Append("›\uf6bc嗗ట汢娨ᘪ縮㸫キᄯ縱䄳伵渷俹任䘽䐿䤁猃缅䬇䀉䔋渍䔏").Append(this.Period).Append("ȍ");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨愪＋缭启限伱倳䐵倷伹渻䜽伿缁［ゃｅ䠇嘉ｋ䴍嘏くݑ䰓嘕よ䰗呙䀛ᄍ䴟䜡嘣吥圧" + ex.ToString());
                }
                return stringBuilder.ToString();
            }
        }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Resets state for a full recompute and replaces the result dictionaries with new empty
        /// ones, so references obtained earlier keep the old results. The windows are recreated
        /// empty, and period is kept.
        /// </summary>
        public void ClearResultData()
        {
            this.Hlv = 0;
            this.Hld = 0;
            this.prevAvgLow = 0.0M;
            this.prevAvgHigh = 0.0M;
            this.gannHiLo = 0.0M;
            this.avgLow = 0.0M;
            this.avgHigh = 0.0M;
            this.HasResultData = false;
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.resultData.Add("›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼", new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add("›\uf6bc嗗ట汢娨䀪౱౬姰沲娨缶缶爸空丼", new Dictionary<int, ResultData>());
            this.oldData = new List<GraphDataItem>();
            this.currentData = new List<GraphDataItem>();
            this.index = 0;
            this.isUpdateStart = false;
        }

        /// <summary>
        /// An unknown key throws, is reported and gives 0.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // value 0 gives the latest entry and 1 the one before it. When Count is value or
                // less, 0 is returned.
                if (this.resultData[key].Count > value)
                {
                    return this.resultData[key].ElementAt<ResultData>(this.resultData[key].Count - (value + 1)).Result;
                }
                return 0.0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨愪＋缭启限伱倳䐵倷伹渻䜽伿缁［ゃｅ䠇呉簋帍儏崑䀓儕倗圙呛帝刟眡嬣倥≧䠩戫ᐭ" + ex.ToString());
                return 0.0f;
            }
        }

        /// <summary>
        /// Ordinal string equality; a null ProcessKey matches only a null key.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey == key;
        }

        /// <summary>
        /// Both outputs stay -9999 when no calculation has completed or no result falls in the
        /// range. Each key's list is filtered to Index from startIndex to endIndex + 1 inclusive,
        /// so 5 and 8 take indices 5 through 9, and the minimum and maximum over all keys are
        /// returned.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999f;
            maxVal = -9999f;
            List<float> list = new List<float>();
            Dictionary<string, List<ResultData>> dictionary = new Dictionary<string, List<ResultData>>();
            if (!this.HasResultData)
            {
                return;
            }
            Dictionary<string, List<ResultData>> resultData = this.resultData;
            lock (resultData)
            {
                // The dictionary is copied under the results lock so the loop does not see keys
                // change, and each list is locked while it is filtered.
                dictionary = new Dictionary<string, List<ResultData>>(this.resultData);
            }
            foreach (KeyValuePair<string, List<ResultData>> keyValuePair in dictionary)
            {
                try
                {
                    if (keyValuePair.Value.Count > 0)
                    {
                        List<ResultData> list2 = keyValuePair.Value;
                        lock (list2)
                        {
                            List<ResultData> list3 = keyValuePair.Value.ToList<ResultData>().Where<ResultData>(item => item.Index >= startIndex && item.Index <= endIndex + 1).ToList<ResultData>();
                            if (list3 != null && list3.Count<ResultData>() > 0)
                            {
                                list.Add(list3.Min<ResultData>(item => item.Result));
                                list.Add(list3.Max<ResultData>(item => item.Result));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseStudyError(this, "›\uf6bc嗗ట汢娨愪＋缭启限伱倳䐵倷伹渻䜽伿缁［ゃｅ䠇坉尋名增嘏崑我倓崕儗嘙䰛圝弟他ɡ" + ex.ToString());
                }
            }
            if (list.Count > 0)
            {
                minVal = list.Min();
                maxVal = list.Max();
            }
        }

        public string Input { get; set; }

        /// <summary>
        /// FirstOrDefault predicate selecting the entry of the newest processed bar;
        /// CalculateUpdate(ResultData) below is identical.
        /// </summary>
        private bool GetCalculation(ResultData resultData)
        {
            return resultData.Index == this.index - 1;
        }

        private bool CalculateUpdate(ResultData resultData)
        {
            return resultData.Index == this.index - 1;
        }

        /// <summary>
        /// ForEach callback used by Calculate; it mirrors AddData without appending to _data.
        /// </summary>
        private void OnCalculate(GraphDataItem gdiItem)
        {
            this.GetCalculation(gdiItem);
            int num = Interlocked.Increment(ref this.index);
        }
    }
}
