/*
 * Computes a Parabolic SAR trailing-stop series over a list of price bars and stores one value per
 * bar under the key "XPR". Bars arrive in one of three ways: all at once through AddData(List)
 * followed by Calculate, one at a time through AddData(GraphDataItem) or Calculate(true), or as
 * revisions of the newest bar through UpdateData. The counter index holds the one-based position
 * of the bar being processed. The first four bars produce nothing, the fifth seeds the state in
 * GetDefault, and each later bar derives its SAR from the state the previous bar left behind.
 * Revisions rewind to snapshots taken before the newest bar, so repeated updates do not compound,
 * and results are exposed as dictionary copies that share the underlying lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Indicators
{
    [Serializable]
    public class ParabolicSAR : IStudy
    {
        #region Variables
        private string input;
        /// <summary>
        /// AF is both the starting acceleration factor and the step added on each new extreme; MAF
        /// is the ceiling it is clamped to.
        /// </summary>
        private double af;
        private double maf;

        /// <summary>
        /// The bar list and the three result stores are excluded from serialization; ResultData and
        /// LastResultData fall back to an empty dictionary when their field is null.
        /// </summary>
        [NonSerialized]
        private List<GraphDataItem> graphData;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> results;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResults;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResults;

        /// <summary>
        /// Trend direction history, 1 for up and -1 for down. The last entry belongs to the newest
        /// bar and the entry at Count - 2 to the bar before it. GetSar and UpdateSingleData read
        /// Count - 2, so two entries are needed; GetDefault adds the second one to the seed of 1.
        /// </summary>
        private MyList<int> tempPrevDR;
        /// <summary>
        /// SAR of the latest processed bar; GetSar adds tempPrevAFDiff to it to project the next
        /// bar's SAR.
        /// </summary>
        private float tempPrevSAR;
        /// <summary>
        /// Extreme point so far, the highest high in an up trend and the lowest low in a down
        /// trend; on a reversal GetSar returns it as the new SAR.
        /// </summary>
        private float tempPrevXPR;
        private float tempPrevEPSAR;
        private double tempPrevAF;
        /// <summary>
        /// Distance the SAR moves on the next bar: the acceleration factor times (extreme - SAR),
        /// rounded to two decimals.
        /// </summary>
        private double tempPrevAFDiff;
        /// <summary>
        /// Copies of tempPrevXPR and tempPrevAF taken before the newest bar, so a revision of that
        /// bar restarts from the same values.
        /// </summary>
        private float tempPrevXPRLast;
        private double tempPrevAFLast;
        /// <summary>
        /// One-based position of the bar the next CalculateSingleData call handles; callers
        /// increment it after each call and ClearResultData resets it to 1.
        /// </summary>
        private int index = 1;

        #endregion


        #region Constructor
        /// <summary>
        /// Creates empty "XPR" stores and seeds the direction history with 1. GetDirection then has
        /// a last entry to read when GetDefault runs.
        /// </summary>
        public ParabolicSAR()
        {
            this.Study = Constants.StudyType.ParabolicSAR;
            this.DisplayName = "ParabolicSAR";
            this.ProcessKey = "XPR";
            this.Parameter = new Parameters();
            graphData = new List<GraphDataItem>();

            results = new Dictionary<string, List<ResultData>>();
            results.Add("XPR", new List<ResultData>());
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add("XPR", new Dictionary<int, ResultData>());
            tempPrevDR = new MyList<int>(2);
            tempPrevDR.Add(1);
        }

        #endregion

        #region IStudy Members

        [Browsable(false)]
        public string StudyKey { get; private set; }
        [Browsable(false)]
        public Parameters Parameter { get; set; }
        [Browsable(false)]
        public List<GraphDataItem> Data
        {
            get { return this.graphData; }
        }

        /// <summary>
        /// Replaces all bars and resets the running state under the bar lock; nothing is computed
        /// until Calculate is called.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            lock (graphData)
            {
                graphData.Clear();
                graphData.AddRange(dataItems);

                ClearResultData();
            }
        }

        [Browsable(false)]
        public string Input
        {
            get { return input; }
            set { input = value; Parameter.SetValue("input", value); }
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return dicResults; }
            set { dicResults = value; }
        }

        /// <summary>
        /// Returns a new dictionary that holds the same List objects. Adding keys to the copy
        /// leaves results untouched, but clearing or adding to a list changes the real one, which
        /// ClearResultData and GetDefault rely on.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get
            {
                var copy = new Dictionary<string, List<ResultData>>();
                if (results != null)
                    copy = new Dictionary<string, List<ResultData>>(results);
                return copy;
            }
        }
        /// <summary>
        /// lastResults is itself such a copy taken after each calculation, so its lists are the
        /// live result lists.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                var copy = new Dictionary<string, List<ResultData>>();
                if (lastResults != null)
                    copy = new Dictionary<string, List<ResultData>>(lastResults);
                return copy;
            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }
        /// <summary>
        /// Builds a name from both parameters, e.g. AF 0.02 and MAF 0.2 give
        /// "ParabolicSAR_0.02_0.2", with the numbers formatted in the current culture.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                var input = new System.Text.StringBuilder();
                input = input.Append("ParabolicSAR").Append("_").Append(this.AF).Append("_").Append(this.MAF);
                return input.ToString();
            }
        }
        [Browsable(false)]
        public string DisplayName { get; private set; }

        [Category("Parameters")]
        [Description("Acceleration Factor")]
        public double AF
        {
            get { return af; }
            set { af = value; Parameter.SetValue("input", value); }
        }

        [Category("Parameters")]
        [Description("Max.Acceleration Factor ")]
        public double MAF
        {
            get { return maf; }
            set { maf = value; Parameter.SetValue("input", value); }
        }

        /// <summary>
        /// Callers keep index equal to data's one-based position in Data. The SAR stored for this
        /// bar comes only from the two preceding bars and the previous call's state; data itself
        /// only feeds the extreme point, direction and acceleration factor carried to the next bar.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                // Bars 1 to 4 are only collected; at bar 5 GetDefault seeds the state from the
                // first five bars.
                if (index < 5)
                    return;

                if (index == 5)
                {
                    GetDefault();
                    return;
                }

                // Snapshot the pre-bar state so UpdateSingleData can recompute this bar from the
                // same starting point when it is revised.
                tempPrevAFLast = tempPrevAF;
                tempPrevXPRLast = tempPrevXPR;

                // With index 6, these are Data positions 3 and 4, the two bars just before data at
                // position 5.
                GraphDataItem graph = Data.ElementAt(index - 3);
                GraphDataItem graph1 = Data.ElementAt(index - 2);

                float MaxH = Math.Max(graph.HPrice, graph1.HPrice);
                float MinL = Math.Min(graph.LPrice, graph1.LPrice);
                int tempPrevDRLas2 = tempPrevDR.Last();
                // GetSar receives the previous bar's high and then its low. Without a reversal, an
                // up-trend SAR is capped at that bar's low and a down-trend SAR is kept at or
                // above its high; on a reversal it is the previous extreme.
                float tmpPrevSAR = (GetSar(tempPrevDRLas2, graph1.HPrice, graph1.LPrice));

                // A SAR strictly inside the combined range of the two prior bars is pushed to the
                // range edge. For example, in an up trend with bars 98–102 and 99–104, a SAR of
                // 100 becomes 98.
                if (tmpPrevSAR < MaxH && tmpPrevSAR > MinL)
                {
                    if (tempPrevDRLas2 == 1)
                        tmpPrevSAR = MinL;
                    else
                        tmpPrevSAR = MaxH;
                }
                float TR;

                // Both stores receive the same value. Dictionary.Add throws for an index already
                // present; the catch logs it, the list entry stays, and the state updates below
                // are skipped.
                lock (results["XPR"])
                {
                    results["XPR"].Add(new ResultData(index, data.Date.ToString()
                    + "/" + data.Time, tmpPrevSAR, false, 0));
                }
                lock (dicResultData["XPR"])
                {
                    dicResultData["XPR"].Add(index, new ResultData(index, data.Date.ToString() + "/" + data.Time, tmpPrevSAR, false, 0));
                }

                // Up: the larger of the bar's high and the previous extreme. Down: the smaller of
                // its low and the previous extreme.
                TR = GetExtremePoint(tempPrevDRLas2, data.HPrice, data.LPrice);
                float TRDiff = (float)Math.Round(TR - tmpPrevSAR, 2);
                // The new direction is appended before the factor is computed, because
                // GetAccelerationFactor detects a reversal by comparing tempPrevDRLas2 with this
                // new last entry.
                tempPrevDR.Add(GetDirection(data.HPrice, data.LPrice, tmpPrevSAR));
                float AF = GetAccelerationFactor(tempPrevDRLas2, TR);

                // E.g. extreme 105 and SAR 100 give TRDiff 5; with AF 0.04 that is 0.2, so the
                // next bar's SAR starts from 100.2.
                float AFDiff = (float)Math.Round(AF * TRDiff, 2);
                // State is written only now, because GetAccelerationFactor compares TR against the
                // previous tempPrevXPR.
                tempPrevSAR = tmpPrevSAR;
                tempPrevAF = AF;
                tempPrevAFDiff = AFDiff;
                tempPrevXPR = TR;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "CalculateSingleData" + ex.ToString());
            }
        }

        /// <summary>
        /// Revises the newest bar after its prices change. Its SAR is kept, since it depends only
        /// on earlier bars; only its key is re-stamped. The extreme, direction and factor are
        /// recomputed from the pre-bar snapshots, so any number of updates give the same result as
        /// a single one.
        /// </summary>
        public void UpdateSingleData(GraphDataItem data)
        {
            try
            {
                if (index < 5)
                    return;

                if (index == 5)
                {
                    GetDefault();
                    return;
                }
                float t = 0;
                ResultData resultData;
                // ResultData is a fresh dictionary, but the list it returns is the same object
                // CalculateSingleData locks.
                lock (ResultData["XPR"])
                {
                    resultData = ResultData["XPR"].Last();
                }
                if (resultData != null)
                {
                    resultData.Key = data.Date.ToString() + "/" + data.Time;
                    t = resultData.Result;
                }
                ResultData tempresultData;
                lock (dicResultData["XPR"])
                {
                    // When both stores hold an entry, the dictionary's value wins for t.
                    tempresultData = dicResultData["XPR"].Last().Value;
                    if (tempresultData != null)
                    {
                        tempresultData.Key = data.Date.ToString() + "/" + data.Time;
                        t = tempresultData.Result;
                    }
                }

                // A SAR of 0 or less, including the case where nothing was read, skips the
                // recomputation.
                if (t > 0)
                {
                    // This is the direction in effect before the newest bar, the value
                    // CalculateSingleData used as tempPrevDRLas2.
                    int tempPrevDRLast2 = tempPrevDR.ElementAt(tempPrevDR.Count - 2);
                    float xpr = GetLastExtremePoint(tempPrevDRLast2, data.HPrice, data.LPrice);
                    float TRDiff = (float)Math.Round(xpr - t, 2);
                    // GetDirection reads tempPrevDR.Last(), which here is the newest bar's entry;
                    // the result overwrites that entry below instead of being appended.
                    tempPrevDRLast2 = GetDirection(data.HPrice, data.LPrice, t);
                    float AF = GetLastAccelerationFactor(tempPrevDRLast2, xpr);
                    float AFDiff = (float)Math.Round(AF * TRDiff, 2);

                    tempPrevSAR = t;

                    tempPrevAF = AF;
                    tempPrevAFDiff = AFDiff;
                    tempPrevXPR = xpr;

                    // Replacing rather than appending keeps one history entry per processed bar.
                    tempPrevDR[tempPrevDR.Count - 1] = tempPrevDRLast2;
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "UpdateSingleData" + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "UpdateSingleData" + ex.ToString());
            }
        }
        /// <summary>
        /// Returns the previous extreme when AFDate differs from the entry at Count - 2 (a
        /// reversal). Otherwise it projects tempPrevSAR + tempPrevAFDiff. Example up trend: 100 +
        /// 0.2 with the third argument 99.5 gives 99.5. Returns 0 on error.
        /// </summary>
        private float GetSar(int AFDate, float low, float high)
        {
            try
            {
                int tempPrevDRLast2 = tempPrevDR.ElementAt(tempPrevDR.Count - 2);
                if (AFDate == tempPrevDRLast2)
                {
                    return AFDate == 1
                                      ? Math.Min((float)(tempPrevSAR + tempPrevAFDiff), high)
                                      : Math.Max((float)(tempPrevSAR + tempPrevAFDiff), low);
                }
                return tempPrevXPR;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "A(int AFDate, float low, float high)" + ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// Direction 1 takes the larger of the second argument and tempPrevXPR, any other value the
        /// smaller of the third argument and tempPrevXPR. E.g. up with high 106 and extreme 105
        /// gives 106.
        /// </summary>
        private float GetExtremePoint(int AFDT, float HiLoMax, float prevSar)
        {
            try
            {
                if (AFDT == 1) // if Upward
                    return Math.Max(HiLoMax, tempPrevXPR);
                else
                    return Math.Min(prevSar, tempPrevXPR);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "A(int AFDT, float HiLoMax, float prevSar)" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// When AFDate equals the newly appended last direction, the trend continues: a new extreme
        /// beyond tempPrevXPR raises the factor by AF (0.04 + 0.02 = 0.06), otherwise it is kept.
        /// On a reversal it resets to AF. The result is capped at MAF, and 0 is returned on error.
        /// </summary>
        private float GetAccelerationFactor(int AFDate, float ClosePrice)
        {
            try
            {
                float AF;
                if (AFDate == tempPrevDR.Last())
                {
                    if (AFDate == 1)
                    {
                        if (ClosePrice > tempPrevXPR)
                        {
                            if (tempPrevXPR == MAF)
                            {
                                AF = (float)tempPrevXPR;
                            }
                            else
                            {
                                AF = (float)(this.AF + tempPrevAF);
                            }

                        }
                        else { AF = (float)tempPrevAF; }
                    }
                    else
                    {

                        if (ClosePrice < tempPrevXPR)
                        {
                            if (tempPrevXPR == MAF)
                            {
                                AF = (float)tempPrevXPR;
                            }
                            else
                            {
                                AF = (float)(this.AF + tempPrevAF);
                            }

                        }
                        else
                        {
                            AF = (float)tempPrevAF;
                        }
                    }
                }
                else
                {
                    AF = (float)this.AF;
                }
                if (AF > MAF) { AF = (float)MAF; }
                return AF;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "A(int AFDate, float ClosePrice, float AF)" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Only the current last direction picks the test. Callers pass high, low and SAR. An up
        /// trend holds while the low stays strictly above the SAR, so a low equal to it gives -1; a
        /// down trend holds while the high stays below the SAR. Returns 0 on error.
        /// </summary>
        private int GetDirection(float ClosePrice, float HiLoMax, float prevSar)
        {
            try
            {
                if (tempPrevDR.Last() == 1)
                {
                    if (HiLoMax > prevSar)
                        return 1;
                    else
                        return -1;
                }
                else
                {
                    if (ClosePrice < prevSar)
                        return -1;
                    else
                        return 1;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "A(float ClosePrice, float HiLoMax, float prevSar)" + ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// Same rule as GetExtremePoint, measured against the extreme saved before the newest bar,
        /// so a revision never builds on its own earlier result.
        /// </summary>
        private float GetLastExtremePoint(int AFDate, float MinL, float MaxH)
        {
            if (AFDate == 1)
                return Math.Max(MinL, tempPrevXPRLast);
            else
                return Math.Min(MaxH, tempPrevXPRLast);
        }
        /// <summary>
        /// Mirrors GetAccelerationFactor using the pre-bar snapshots. A reversal is a difference
        /// between AFDate and the entry at Count - 2.
        /// </summary>
        private float GetLastAccelerationFactor(int AFDate, float ClosePrice)
        {
            float AF;
            if (AFDate == tempPrevDR.ElementAt(tempPrevDR.Count - 2))
            {
                if (AFDate == 1)
                {
                    if (ClosePrice > tempPrevXPRLast)
                    {
                        if (tempPrevXPRLast == MAF)
                        {
                            AF = (float)tempPrevXPRLast;
                        }
                        else
                        {
                            AF = (float)(this.AF + tempPrevAFLast);
                        }

                    }
                    else { AF = (float)tempPrevAFLast; }
                }
                else
                {

                    if (ClosePrice < tempPrevXPRLast)
                    {
                        if (tempPrevXPRLast == MAF)
                        {
                            AF = (float)tempPrevXPRLast;
                        }
                        else
                        {
                            AF = (float)(this.AF + tempPrevAFLast);
                        }

                    }
                    else
                    {
                        AF = (float)tempPrevAFLast;
                    }
                }
            }
            else
            {
                AF = (float)this.AF;
            }
            if (AF > MAF) { AF = (float)MAF; }
            return AF;
        }

        /// <summary>
        /// Example: lows 10, 9, 11, 12, 13 and highest high 15 give SAR 9 and extreme 15. The fifth
        /// bar's low 13 exceeds 9, so the direction is 1, and with AF 0.02 the step is 0.02 × 6 =
        /// 0.12. Fewer than five bars throws inside the try and is logged.
        /// </summary>
        public void GetDefault()
        {
            try
            {
                // Both values come from the first five bars of Data, not the five before the
                // current one, so this seeding is right only when index is 5.
                tempPrevSAR = Data.Take(5).Min(graphVal => graphVal.LPrice);
                tempPrevXPR = Data.Take(5).Max(graphVal => graphVal.HPrice);
                tempPrevEPSAR = tempPrevXPR - tempPrevSAR;
                GraphDataItem graph = Data.ElementAt(4);
                tempPrevDR.Add(GetDirection(graph.HPrice, graph.LPrice, tempPrevSAR));
                tempPrevAF = this.AF;
                tempPrevAFDiff = tempPrevAF * tempPrevEPSAR;

                ResultData["XPR"].Add(new ResultData(index, graph.Date.ToString() + "/" + graph.Time, tempPrevSAR, false, 0));
                dicResultData["XPR"].Add(index, new ResultData(index, graph.Date.ToString() + "/" + graph.Time, tempPrevSAR, false, 0));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "GetDefault" + ex.ToString());
            }
        }

        #endregion
        #region IPelraLixDataPlotter Members

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OnChart; }
        }
        [Browsable(false)]
        public Constants.StudyType Study { get; set; }

        /// <summary>
        /// Returns 0 for an empty list; a missing key throws and is caught, also giving 0.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (ResultData[key].Count > 0)
                    return ResultData[key][ResultData[key].Count - 1].Result;
                else
                    return 0.0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "LastValue" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// These getters have no catch: an empty list or a missing ProcessKey key throws to the
        /// caller.
        /// </summary>
        [Browsable(false)]
        public float MinValue
        {
            get { return ResultData[ProcessKey].Min(y => y.Result); }
        }
        [Browsable(false)]
        public float MaxValue
        {
            get { return ResultData[ProcessKey].Max(y => y.Result); }
        }

        public float GetValueAt(string dateTime)
        {
            return 0;
        }
        /// <summary>
        /// Set true after a full calculation or an update and false after a clear or failure;
        /// GetMinMaxValue returns early while it is false.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        #endregion

        #region IStudy Members


        /// <summary>
        /// Reads "AF" and "MAF" from Parameter through their string form. A missing value or
        /// non-numeric text is logged and gives false, and the AF setter runs before MAF is parsed.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                AF = Convert.ToDouble(Parameter.GetValue("AF").ToString());
                MAF = Convert.ToDouble(Parameter.GetValue("MAF").ToString());
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "ValidateParamter" + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Substring test, so for example "X" or "PR" also match "XPR".
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return ProcessKey.Contains(key);
        }
        /// <summary>
        /// A value of 0 returns the latest entry and n returns the entry n places back. If there
        /// are n entries or fewer, 0 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                // Count > value keeps Count - (value + 1) at 0 or above; e.g. 3 entries with value
                // 2 read position 0.
                if (ResultData[key].Count > value)
                    return (ResultData[key].ElementAt(ResultData[key].Count - (value + 1))).Result;

                return 0.0f;


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "NthPrevious" + ex.ToString());
                return 0;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Full recalculation: clears results and state, then feeds every bar in order while
        /// incrementing index after each one, so index matches each bar's position.
        /// </summary>
        public void Calculate()
        {
            ClearResultData();

            lock (graphData)
            {
                try
                {
                    if (graphData.Count > 0)
                    {
                        foreach (var graph in graphData)
                        {
                            CalculateSingleData(graph);
                            Interlocked.Increment(ref index);
                        }
                        HasResultData = true;

                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.GeneralErrorLog(this, "Calculate" + ex.ToString());
                    ErrorLog = ex.Message + "/" + ex.StackTrace;
                    HasResultData = false;
                }
            }

            // Snapshot taken under the results lock; its lists are the live ones.
            lock (results)
            {
                lastResults = ResultData;
            }
        }


        /// <summary>
        /// With lastData set, only the newest bar is processed, which gives a correct value only if
        /// index already equals that bar's position, i.e. all earlier bars were processed.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    if (this.Data.Count > 0)
                    {
                        GraphDataItem last = null;

                        lock (graphData)
                        {
                            last = this.graphData.Last();
                        }

                        CalculateSingleData(last);
                        Interlocked.Increment(ref index);
                    }
                }
                else
                {
                    Calculate();
                }

                lock (results)
                {
                    lastResults = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "Calculate" + ex.ToString());
            }
        }


        public void Plot()
        {
        }

        /// <summary>
        /// Appends one bar and processes it at once; index must equal the new Count for
        /// CalculateSingleData to read the right neighbours.
        /// </summary>
        public void AddData(GraphDataItem data)
        {
            try
            {
                lock (data)
                {
                    Data.Add(data);
                }

                CalculateSingleData(data);

                Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "AddData" + ex.ToString());
            }
        }

        /// <summary>
        /// Clearing goes through ResultData's copies, which share the real lists. The direction
        /// history is reseeded with a single 1 as in the constructor, so GetDefault can append the
        /// second entry.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                this.index = 1;
                if (ResultData != null)
                {
                    foreach (var list in ResultData.Values)
                        list.Clear();

                    foreach (var list in dicResultData.Values)
                        list.Clear();
                }
                tempPrevSAR = 0.0f;
                tempPrevXPR = 0.0f;
                tempPrevEPSAR = 0.0f;
                tempPrevDR = new MyList<int>(2);
                tempPrevDR.Add(1);
                tempPrevAFDiff = 0.0;
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "ClearResultData" + ex.ToString());
            }
        }
        /// <summary>
        /// Both outputs stay -9999 when no results exist or none fall in range. Otherwise they are
        /// the lowest and highest SAR across all keys in the range.
        /// </summary>
        [Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;

            List<float> ylist = new List<float>();

            var resultData = new Dictionary<string, List<ResultData>>();
            if (!HasResultData) return;

            lock (results)
            {
                resultData = new Dictionary<string, List<ResultData>>(results);
            }

            foreach (KeyValuePair<string, List<ResultData>> pair in resultData)
            {
                try
                {
                    if (pair.Value.Count > 0)
                    {
                        lock (pair.Value)
                        {
                            // Indices from startIndex through endIndex + 1 are included, e.g. 10
                            // and 20 cover 10 to 21. ToList copies the list before filtering.
                            var xdat = pair.Value.ToList().Where(yaxis => yaxis.Index >= startIndex
                                && yaxis.Index <= (endIndex + 1)).ToList();

                            if (xdat != null)
                            {
                                if (xdat.Count() > 0)
                                {
                                    ylist.Add(xdat.Min(yaxis => yaxis.Result));
                                    ylist.Add(xdat.Max(yaxis => yaxis.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.GeneralErrorLog(this, "GetMinMaxValue" + ex.ToString());
                }
            }
            if (ylist.Count > 0)
            {
                minVal = ylist.Min();
                maxVal = ylist.Max();
            }
        }
        /// <summary>
        /// Replaces the newest bar in place and revises its values; with no bars, nothing changes
        /// except the lastResults snapshot.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (graphData)
                {
                    try
                    {
                        if (this.graphData.Count > 0)
                        {
                            this.graphData[this.graphData.Count - 1] = graphDataItem;
                            UpdateSingleData(graphDataItem);
                            HasResultData = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.GeneralErrorLog(this, "UpdateData" + ex.ToString());
                        HasResultData = false;
                    }
                }
                lock (results)
                {
                    lastResults = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrorLog(this, "Update" + ex.ToString());
                HasResultData = false;
            }
        }

        #endregion



    }
}
