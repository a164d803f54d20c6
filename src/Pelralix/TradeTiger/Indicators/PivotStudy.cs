/*
 * Computes chart pivot levels from one price bar, in one of four modes chosen by the
 * CalculationMethod string, and keeps every computed level for later reading. A bar arrives either
 * as a list through AddData(List), where Calculate(true) uses the last item, or singly through
 * AddData(GraphDataItem) for Calculate(). CalculateSingleData runs the chosen formulas and passes
 * each level to SetPivotValue. SetPivotValue overwrites the latest value per key in pivotdic and
 * appends it to that key's list in dicResultdata, tagged with a shared index, and the same value
 * is mirrored onto a StudyLine field. ClearResultData empties the lists and restarts the index,
 * while readers such as LastValue, NthPrevious and GetMinMaxValue work on ResultData.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// CalculationMethod, TimePeriod and the level multipliers can be set directly or read from
    /// Parameter by ValidateParamter. CalculateSingleData stores nothing while CalculationMethod
    /// matches none of its four case strings, including when it is null.
    /// </summary>
    [Serializable]
    public class PivotStudy : IStudy
    {
        /// <summary>
        /// Seeds pivotdic with an empty ResultData for StudyKey and for every level key any
        /// calculation branch writes. SetPivotValue looks each key up in pivotdic before assigning,
        /// so a key not seeded here would throw. dicResultdata starts empty, and SetPivotValue
        /// creates its lists on first use.
        /// </summary>
        public PivotStudy()
        {
            Study=StudyType.Pivot;
            StudyKey = "StudyKey";
            DisplayName = "Pivot";
            Parameter=new Parameters();
            this.dataitems = new List<GraphDataItem>();
            pivotdic = new Dictionary<string, ResultData>();
            pivotdic.Add(this.StudyKey, new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("PP", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("R1", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("S1", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("R2", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("S2", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("R3", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("S3", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("CP", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("H1", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("L1", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("H2", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("L2", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("H3", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("L3", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("H4", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("L4", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("H5", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("L5", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("H6", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("L6", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FR1", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FR2", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FR3", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FR4", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FPP", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FS1", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FS2", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FS3", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("FS4", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("CPR", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("TC", new Pelralix.TradeTiger.Global.ResultData());
            pivotdic.Add("BC", new Pelralix.TradeTiger.Global.ResultData());
            this.dicResultdata = new Dictionary<string, List<ResultData>>();

            
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            this.dicResultData.Add(this.StudyKey, new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("PP", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("R1", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("S1", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("R2", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("S2", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("R3", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("S3", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("CP", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("H1", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("L1", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("H2", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("L2", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("H3", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("L3", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("H4", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("L4", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("H5", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("L5", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("H6", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("L6", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("FR1", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("FR2", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("FR3", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("FPP", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("FS1", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("FS2", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());
            this.dicResultData.Add("FS3", new Dictionary<int, Pelralix.TradeTiger.Global.ResultData>());

        }
        /// <summary>
        /// Reset to 0 by CalculateSingleData and ClearResultData; nothing else in this class
        /// changes it except the PivotDrawIndex setter.
        /// </summary>
        private  int pivotDrawIndex;
        /// <summary>
        /// Index stamped on each stored ResultData. It starts at 1 and is incremented once after a
        /// calculation branch stores all its levels, so every level from the same bar shares one
        /// index. ClearResultData sets it back to 1, and GetMinMaxValue filters on it.
        /// </summary>
        private int index = 1;
         public int PivotDrawIndex
                {
                    get { return pivotDrawIndex; }
                    set { pivotDrawIndex = value; }
                }
        [System.ComponentModel.Browsable(false)]
        public string StudyKey { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public Parameters Parameter { get; set; }

        /// <summary>
        /// Marked NonSerialized and given a field initializer. Binary deserialization runs neither
        /// the initializer nor the constructor, so this field is null afterwards. AddData(List) and
        /// Calculate(true) lock it and need it set.
        /// </summary>
        [System.NonSerialized]
        private List<GraphDataItem> dataitems = new List<GraphDataItem>();

        [System.ComponentModel.Browsable(false)]
        public List<GraphDataItem> Data { get { return dataitems; } }

        /// <summary>
        /// Replaces the held bars with dataItems and clears stored results while holding the lock
        /// on the bar list, so Calculate(true), which takes the same lock, never reads a
        /// half-filled list. Results are cleared because they came from the previous data, and the
        /// index restarts at 1. Errors, such as a null dataItems in AddRange, are logged through
        /// GeneralEvents and not rethrown.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (this.dataitems)
                {
                    this.dataitems.Clear();
                    this.dataitems.AddRange(dataItems);
                    this.ClearResultData();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "PivotStudy->AddData->" + ex.ToString());
            }
        }

        string input;
        [System.ComponentModel.Browsable(false)]
        public string Input
        {
            get { return input; }
            // Also writes the value into Parameter under "Input", so the two stay in step.
            // Parameter must be non-null here; the constructor assigns it.
            set
            {
                input = value;
                
                this.Parameter.SetValue("Input", value);
            }
        }

        /// <summary>
        /// For each level key, every ResultData that SetPivotValue has appended, in calculation
        /// order. A key appears on its first write and stays through ClearResultData, which only
        /// empties its list. The dictionary also serves as the lock for appends and for snapshot
        /// reads.
        /// </summary>
        [System.NonSerialized]
        private Dictionary<string, List<ResultData>> dicResultdata;

        [System.NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> resultDataByIndex;
         [System.ComponentModel.Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get { return resultDataByIndex; }
            set { resultDataByIndex = value; }
        }

        /// <summary>
        /// Returns what StudyHelper.CloneResults builds from dicResultdata, or a new empty
        /// dictionary when that field is null, as after deserialization. Each access builds a fresh
        /// result, so callers that read it several times, such as LastValue and NthPrevious,
        /// trigger one build per read.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData
        {
            get 
            {
                Dictionary<string, List<ResultData>> dic = new Dictionary<string, List<ResultData>>();
                if (dicResultdata != null)
                {
                   dic = StudyHelper.CloneResults(dicResultdata);
                }
                return dic;
            }
        }
        /// <summary>
        /// Latest value per level key. SetPivotValue replaces the entry on each write, and
        /// ClearResultData leaves it untouched, so it still holds the last bar's values after a
        /// clear.
        /// </summary>
        [System.NonSerialized]
         private Dictionary<string, ResultData> pivotdic;
       
        public Dictionary<string, ResultData> PivotResultData
        {
            get 
            {
                Dictionary<string, ResultData> pivotdic = new Dictionary<string, ResultData>();
                if (this.pivotdic != null)
                {
                    // A new dictionary over the same entries; adding or removing keys in it does
                    // not change pivotdic.
                    pivotdic = new Dictionary<string, ResultData>(this.pivotdic);
                }
                return pivotdic;
            }
        }
        /// <summary>
        /// Snapshot of ResultData taken at the end of Calculate(bool). LastResultData passes it
        /// through StudyHelper.CloneResults, or returns an empty dictionary before the first
        /// snapshot.
        /// </summary>
        [System.NonSerialized]
        private Dictionary<string, List<ResultData>> lastsessionResultdata;
        [System.ComponentModel.Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get 
            {
                Dictionary<string, List<ResultData>> dic = new Dictionary<string, List<ResultData>>();
                if (lastsessionResultdata != null)
                {
                    dic = StudyHelper.CloneResults(lastsessionResultdata);
                }
                return dic;
            }
        }
        /// <summary>
        /// Builds "Pivot-&lt;method&gt;-(&lt;period&gt;)". Every branch appends the
        /// CalculationMethod text unchanged, so CalculationMethod "CPR Method" with TimePeriod P
        /// gives "Pivot-CPR Method-(P)". A null method gives "Pivot--(P)", because concatenating
        /// null adds nothing.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string StudyName
        {
            get
            {
                string name=string.Empty;
                name="Pivot";
                if(this.CalculationMethod=="Floor Method")
                {
                name=name+"-"+"Floor Method";
                }
                else if(this.CalculationMethod=="Camrilla Method")
                {
                name=name+"-"+"Camrilla Method";
                }
                else if(this.CalculationMethod=="CPR Method")
                {
                name=name+"-"+"CPR Method";
                }
                else{
                name=name+"-"+this.CalculationMethod;}

                name=name+"-("+this.TimePeriod+")";
                return name;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string DisplayName { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public DisplayType DisplayType
        {
            get { return DisplayType.OnChart; }
        }
        [System.ComponentModel.Browsable(false)]
        public StudyType Study { get; set; } 
        
         /// <summary>
         /// Returns the Result of the newest entry under key, or 0 when that list is empty. A key
         /// never written raises KeyNotFoundException inside the try, which is logged before 0 is
         /// returned. A returned 0 therefore does not tell an empty key from a missing one.
         /// </summary>
         public float LastValue(string key)
         {
             try
             {
                 return this.ResultData[key].Count <= 0 ? 0 : this.ResultData[key].ElementAt(this.ResultData[key].Count - 1).Result;
             }
             catch (Exception ex)
             {
                 GeneralEvents.Reference.OnError(this, "PivotStudy->LastValue->" + ex.ToString());
                 return 0;
             }
         }

        /// <summary>
        /// Smallest Result under StudyKey. Only the "Camarilla Method" branch writes StudyKey, and
        /// it stores the bar range HPrice minus LPrice there. The key lookup throws while nothing
        /// has been written under StudyKey, and Enumerable.Min throws on an emptied list; neither
        /// is caught here.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float MinValue
        {
            get 
            {
                List<ResultData> tempList = this.ResultData[this.StudyKey];
                return tempList.Min(a => a.Result);
            }
        }  

        /// <summary>
        /// Largest Result under StudyKey, with the same preconditions as MinValue.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public float MaxValue
        {
            get 
            {
                List<ResultData> tempList = this.ResultData[this.StudyKey];
                return tempList.Max(a => a.Result);
            }
        } 

        /// <summary>
        /// Always returns 0; dateTime is not read.
        /// </summary>
        public float GetValueAt(string dateTime)
        {
            return 0;
        }
        [System.ComponentModel.Browsable(false)]
        public bool HasResultData { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public string ErrorLog { get; set; }

        [System.ComponentModel.Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// True only when key equals ProcessKey by ordinal string comparison; two nulls also match.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ProcessKey == key;
        }

        /// <summary>
        /// Compared as an exact string in CalculateSingleData and StudyName. The values acted on
        /// are "Floor Method", "Camarilla Method", "Camrilla Method" and "CPR Method", and each
        /// selects a different set of level keys.
        /// </summary>
        string calculationMethod;
        [System.ComponentModel.DisplayName("Calculation Method")]
        [System.ComponentModel.Description("Type Of Calculation Method")]
        [System.ComponentModel.Category("Parameters")]
        public string CalculationMethod
        {
            get { return calculationMethod; }
            set { this.calculationMethod = value;}
        }

        /// <summary>
        /// Within this class it is only read by StudyName; none of the formulas use it.
        /// </summary>
        string timePeriod;
        [System.ComponentModel.DisplayName("Time Period")]
        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.Description("Time Period for the calculation of the Pivot Study")]
        public string TimePeriod
        {
            get { return timePeriod; }
            set {
                this.timePeriod = value;
            }
        }

       
        /// <summary>
        /// These multipliers are used only by the "Camrilla Method" branch, where level n is the
        /// typical price plus or minus this value times the bar range. ValidateParamter overwrites
        /// all four from Parameter only when CalculationMethod is "Camrilla Method"; otherwise
        /// these defaults or earlier values stay.
        /// </summary>
        decimal firstLevel = 0.23m;
        [System.ComponentModel.DisplayName("FirstLevel")]
        [System.ComponentModel.Description("FirstLevel")]
        [System.ComponentModel.Category("Parameters")]
        public decimal FirstLevel
        {
            get { return firstLevel; }
            set { firstLevel = value;}
        }

        decimal secondLevel = 0.382m;
        [System.ComponentModel.DisplayName("SecondLevel")]
        [System.ComponentModel.Description("SecondLevel")]
        [System.ComponentModel.Category("Parameters")]
        public decimal SecondLevel
        {
            get { return secondLevel; }
            set { secondLevel = value;}
        }

        decimal thirdLevel = 0.618m;
        [System.ComponentModel.Description("ThirdLevel")]
        [System.ComponentModel.DisplayName("ThirdLevel")]
        [System.ComponentModel.Category("Parameters")]
        public decimal ThirdLevel
        {
            get { return thirdLevel; }
            set { thirdLevel = value; }
        }
       
         decimal fourthLevel = 1.000m;
        [System.ComponentModel.DisplayName("FourthLevel")]
        [System.ComponentModel.Description("FourthLevel")]
        [System.ComponentModel.Category("Parameters")]
        public decimal FourthLevel
        {
            get { return fourthLevel; }
            set { fourthLevel = value; }
        }



        /// <summary>
        /// Returns the Result that lies value positions back from the newest entry under key, so 0
        /// means the newest and 1 the one before it. With 5 entries and value 1, ElementAt(5 - 2)
        /// returns the fourth entry. Returns 0 when the list has value entries or fewer; a missing
        /// key throws, since nothing here catches it.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            if(this.ResultData[key].Count > value)
            return ResultData[key].ElementAt(ResultData[key].Count - (value+1)).Result;
            else
                return 0;
        }
        /// <summary>
        /// Copies CalculationMethod and TimePeriod from Parameter. It copies the four level
        /// multipliers only for "Camrilla Method", the one branch that reads them. Returns true
        /// whenever the reads succeed; a value that Convert.ToDecimal cannot parse throws out of
        /// this method.
        /// </summary>
        public bool ValidateParamter()
        {
            this.CalculationMethod = this.Parameter.GetValue("CalculationMethod").ToString();
            this.TimePeriod = this.Parameter.GetValue("TimePeriod").ToString();
            if(this.CalculationMethod=="Camrilla Method")
            {
            this.firstLevel = Convert.ToDecimal(this.Parameter.GetValue("FirstLevel").ToString());
            this.secondLevel=Convert.ToDecimal(this.Parameter.GetValue("SecondLevel").ToString());
            this.thirdLevel=Convert.ToDecimal( this.Parameter.GetValue("ThirdLevel").ToString());
            this.fourthLevel=Convert.ToDecimal(this.Parameter.GetValue("FourthLevel").ToString());
            }
            return true;
        }

        /// <summary>
        /// Per-level display lines. CalculateSingleData sets PivValue on the Floor, "Camrilla
        /// Method" and CPR lines and CamValue on the Camarilla H/L/CP lines; the CPR branch's BC
        /// and TC values go to LB and UB. MapStudyLineValues assigns all of these from another
        /// study.
        /// </summary>
        public StudyLine R1 = new StudyLine();
        public StudyLine R2 = new StudyLine();
        public StudyLine R3 = new StudyLine();
        public StudyLine PP = new StudyLine();
        public StudyLine S1 = new StudyLine();
        public StudyLine S2 = new StudyLine();
        public StudyLine S3 = new StudyLine();
        
        public StudyLine CP = new StudyLine();
        public StudyLine H1 = new StudyLine();
        public StudyLine L1 = new StudyLine();
        public StudyLine H2 = new StudyLine();
        public StudyLine L2 = new StudyLine();
        public StudyLine H3 = new StudyLine();
        public StudyLine L3 = new StudyLine();
        public StudyLine H4 = new StudyLine();
        public StudyLine L4 = new StudyLine();
        public StudyLine H5 = new StudyLine();
        public StudyLine L5 = new StudyLine();
        public StudyLine H6 = new StudyLine();
        public StudyLine L6 = new StudyLine();
        public StudyLine FR1 = new StudyLine();
        public StudyLine FR2 = new StudyLine();
        public StudyLine FR3 = new StudyLine();
        public StudyLine FR4 = new StudyLine();
        public StudyLine FPP = new StudyLine();
        public StudyLine FS1 = new StudyLine();
        public StudyLine FS2 = new StudyLine();
        public StudyLine FS3 = new StudyLine();
        public StudyLine FS4 = new StudyLine();
        public StudyLine CPR = new StudyLine();
        public StudyLine UB = new StudyLine();
        public StudyLine LB = new StudyLine();



        /// <summary>
        /// Bar used by the parameterless Calculate(); AddData(GraphDataItem) replaces it.
        /// </summary>
        GraphDataItem gdiObj = new GraphDataItem();

        /// <summary>
        /// Stores dataItem for Calculate() without touching the bar list or the stored results;
        /// nothing is computed until Calculate() runs.
        /// </summary>
        public void AddData(GraphDataItem dataItem)
        {
            try
            {
                gdiObj = dataItem;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "PivotStudy->AddData->" + ex.ToString());
            }
        }
        /// <summary>
        /// With lastData true, computes levels from the newest bar in the bar list and appends them
        /// to existing results; with false, clears all results instead. Both paths end by storing a
        /// ResultData snapshot in lastsessionResultdata under the dicResultdata lock, so
        /// LastResultData reflects the state after this call. An empty bar list makes Last throw;
        /// that is logged, and the snapshot is skipped.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (this.dataitems)
                    {
                        var lastbar = this.dataitems.Last();
                        this.CalculateSingleData(lastbar);
                    }
                }
                else
                    this.ClearResultData();
                
                lock (this.dicResultdata)
                {
                    lastsessionResultdata = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "PivotStudy->Calculate->" + ex.ToString());
            }
        }
        /// <summary>
        /// Computes levels from the bar last given to AddData(GraphDataItem), or from the default
        /// GraphDataItem created at construction if none was given. Unlike Calculate(bool), it
        /// takes no snapshot for LastResultData.
        /// </summary>
        public void Calculate()
        {
            try
            {
                this.CalculateSingleData(this.gdiObj);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "Calculate->" + ex.ToString());
            }
        }
        public void Plot()
        { }
        /// <summary>
        /// Runs the formulas for CalculationMethod on one bar. Each level goes to SetPivotValue,
        /// which records it under the current index, and to its StudyLine. The index advances only
        /// after the last level, so all levels of one bar share an index. An exception inside a
        /// case is logged and skips the rest of that case, leaving the earlier levels stored and
        /// the index unchanged.
        /// </summary>
        public void CalculateSingleData(GraphDataItem data)
        {
            try
            {
                this.PivotDrawIndex = 0;
                

                switch (this.CalculationMethod)
                {
                    case "Floor Method":
                        try
                        {
                            // Floor levels built from the typical price. For H 110, L 90, C 100:
                            // PP 100, R1 110, S1 90, R2 100 + 20 = 120, S2 80, R3 110 + 2 * 10 =
                            // 130, S3 90 - 2 * 10 = 70.
                            float pr=(data.HPrice + data.LPrice + data.CPrice) / 3;
                            this.SetPivotValue("PP", pr, data);
                            PP.PivValue = pr;

                            float r1 =  2 * pr - data.LPrice;
                            this.SetPivotValue("R1", r1, data);
                            R1.PivValue = r1;
                            float s1 = 2 * pr - data.HPrice;
                            this.SetPivotValue("S1", s1, data);
                            S1.PivValue = s1;
                            float r2 = pr + (r1 - s1);
                            this.SetPivotValue("R2", r2, data);
                            R2.PivValue = r2;
                            float s2 = pr - (r1 - s1);
                            this.SetPivotValue("S2", s2, data);
                            S2.PivValue = s2;
                            float r3 = data.HPrice + 2 * (pr - data.LPrice);
                            this.SetPivotValue("R3", r3, data);
                            R3.PivValue = r3;
                            float s3 = data.LPrice - 2 * (data.HPrice - pr);
                            this.SetPivotValue("S3", s3, data);
                            S3.PivValue = s3;
                            Interlocked.Increment(ref this.index);
                        }
                        catch (Exception ex)
                        { 
                            GeneralEvents.Reference.OnError(this, "PivotStudy->CalculateSingleData-Floor Method->" + ex.ToString());
                        }
                        break;
                    case "Camarilla Method":
                        try
                        {
                            float pr = (data.HPrice + data.LPrice + data.CPrice) / 3;
                            this.SetPivotValue("CP", pr, data);
                            this.CP.CamValue = pr;
                            // The range is also stored under StudyKey, which MinValue and MaxValue
                            // read and which GetMinMaxValue scans along with the price levels.
                            float range = data.HPrice - data.LPrice;
                            this.SetPivotValue(this.StudyKey, range, data);

                            // Levels offset from the close by fixed fractions of the range. For C
                            // 100, H 110, L 90 (range 20): H1 about 101.83, H3 105.5, H4 111, L3
                            // 94.5, L4 89.
                            float h1 = data.CPrice + range * 0.09166667f;
                            this.SetPivotValue("H1", h1, data);
                            this.H1.CamValue = h1;
                            float l1 = data.CPrice - range * 0.09166667f;
                            this.SetPivotValue("L1", l1, data);
                            this.L1.CamValue = l1;
                            float h2 = data.CPrice + range * 0.18333334f;
                            this.SetPivotValue("H2", h2, data);
                            this.H2.CamValue = h2;
                            float l2 = data.CPrice - range * 0.18333334f;
                            this.SetPivotValue("L2", l2, data);
                            this.L2.CamValue = l2;
                            float h3 = data.CPrice + range * 0.275f;
                            this.SetPivotValue("H3", h3, data);
                            this.H3.CamValue = h3;
                            float l3 = data.CPrice - range * 0.275f;
                            this.SetPivotValue("L3", l3, data);
                            this.L3.CamValue = l3;
                            float h4 = data.CPrice + range * 0.55f;
                            this.SetPivotValue("H4", h4, data);
                            this.H4.CamValue = h4;
                            float l4 = data.CPrice - range * 0.55f;
                            this.SetPivotValue("L4", l4, data);
                            this.L4.CamValue = l4;
                            // H5 and L5 extend beyond H4 and L4 by 1.168 times the H4-H3 and L3-L4
                            // gaps. With H4 111 and H3 105.5, H5 = 111 + 1.168 * 5.5, about
                            // 117.42, and L5 = 89 - 1.168 * 5.5, about 82.58.
                            float h5 = h4 + 1.168f * (h4 - h3);
                            this.SetPivotValue("H5", h5, data);
                            this.H5.CamValue = h5;
                            float l5 = l4 - 1.168f * (l3 - l4);
                            this.SetPivotValue("L5", l5, data);
                            this.L5.CamValue = l5;
                            // H6 scales the close by the high/low ratio, and L6 mirrors it below
                            // the close: 110 / 90 * 100 is about 122.22, so L6 is about 77.78.
                            // With LPrice 0, the float division yields infinity or NaN, which is
                            // stored as is.
                            float h6 = data.HPrice / data.LPrice * data.CPrice;
                            this.SetPivotValue("H6", h6, data);
                            this.H6.CamValue = h6;
                            float l6 = data.CPrice - (h6 - data.CPrice);
                            this.SetPivotValue("L6", l6, data);
                            this.L6.CamValue = l6;
                            Interlocked.Increment(ref this.index);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnError(this, "PivotStudy->CalculateSingleData-Camarilla Method->" + ex.ToString());
                        }
                        break;
                    // Levels at the configured multipliers around the typical price, computed in
                    // decimal and cast back to float for storage. With H 110, L 90, C 100 and
                    // FirstLevel 0.23: FPP 100, FR1 100 + 0.23 * 20 = 104.6 and FS1 95.4.
                    // FourthLevel 1.0 gives FR4 120 and FS4 80.
                    case "Camrilla Method":
                        try
                        {
                            // Convert.ToDecimal on a float throws OverflowException for NaN,
                            // infinity or values outside decimal's range; the catch below logs it.
                            decimal pr1 = Convert.ToDecimal(data.HPrice + data.LPrice + data.CPrice) / 3;
                            this.SetPivotValue("FPP", (float)Convert.ToDouble(pr1), data);
                            this.FPP.PivValue = (float)Convert.ToDouble(pr1);
                            decimal r1 = pr1 + this.FirstLevel * Convert.ToDecimal(data.HPrice - data.LPrice);
                            decimal s1 = pr1 - this.FirstLevel * Convert.ToDecimal(data.HPrice - data.LPrice);
                            this.SetPivotValue("FR1", (float)Convert.ToDouble(r1), data);
                            this.SetPivotValue("FS1", (float)Convert.ToDouble(s1), data);
                            this.FR1.PivValue = (float)Convert.ToDouble(r1);
                            this.FS1.PivValue = (float)Convert.ToDouble(s1);
                            decimal r2 = pr1 + this.SecondLevel * Convert.ToDecimal(data.HPrice - data.LPrice);
                            decimal s2 = pr1 - this.SecondLevel * Convert.ToDecimal(data.HPrice - data.LPrice);
                            this.SetPivotValue("FR2", (float)Convert.ToDouble(r2), data);
                            this.SetPivotValue("FS2", (float)Convert.ToDouble(s2), data);
                            this.FR2.PivValue = (float)Convert.ToDouble(r2); this.FS2.PivValue = (float)Convert.ToDouble(s2);
                            decimal r3 = pr1 + this.ThirdLevel * Convert.ToDecimal(data.HPrice - data.LPrice);
                            decimal s3 = pr1 - this.ThirdLevel * Convert.ToDecimal(data.HPrice - data.LPrice);
                            this.SetPivotValue("FR3", (float)Convert.ToDouble(r3), data);
                            this.SetPivotValue("FS3", (float)Convert.ToDouble(s3), data);
                            this.FR3.PivValue = (float)Convert.ToDouble(r3); this.FS3.PivValue = (float)Convert.ToDouble(s3);
                            decimal r4 = pr1 + this.FourthLevel * Convert.ToDecimal(data.HPrice - data.LPrice);
                            decimal s4 = pr1 - this.FourthLevel * Convert.ToDecimal(data.HPrice - data.LPrice);
                            this.SetPivotValue("FR4", (float)Convert.ToDouble(r4), data);
                            this.SetPivotValue("FS4", (float)Convert.ToDouble(s4), data);
                            this.FR4.PivValue = (float)Convert.ToDouble(r4); this.FS4.PivValue = (float)Convert.ToDouble(s4);
                            Interlocked.Increment(ref this.index);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnError(this, "PivotStudy->CalculateSingleData-Camrilla Method->" + ex.ToString());
                        }
                        break;
                    // Central range levels: the pivot goes under CPR, the midpoint of high and low
                    // under BC (line LB), and TC, the pivot reflected across that midpoint (2 * pr
                    // - bc), under line UB. For H 110, L 90, C 106: pr 102, bc 100, tc 104. When
                    // the close is below the midpoint, tc falls below bc.
                    case "CPR Method":
                        try
                        {
                            float pr = (data.HPrice + data.LPrice + data.CPrice) / 3;
                            this.SetPivotValue("CPR", pr, data);
                            this.CPR.PivValue = pr;
                            float bc = (data.HPrice + data.LPrice) / 2;

                            this.SetPivotValue("BC", bc, data);
                            this.LB.PivValue = bc;
                            
                            float tc = pr - bc + pr;
                            this.SetPivotValue("TC", tc, data);
                            this.UB.PivValue = tc;
                            Interlocked.Increment(ref this.index);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnError(this, "PivotStudy->CalculateSingleData-CPR Method->" + ex.ToString());
                        }
                        break;
                }

               
 
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "PivotStudy->CalculateSingleData-> " + ex.ToString());
            }
        }

        /// <summary>
        /// Records one level. It replaces the latest entry for key in pivotdic with a new
        /// ResultData carrying the current index, the bar's date and time joined by a space, and
        /// value. It then appends that same entry to key's list in dicResultdata, creating the list
        /// on first use. key must be one the constructor seeded into pivotdic, or the lookup for
        /// the lock throws KeyNotFoundException.
        /// </summary>
        private void SetPivotValue(string key, float value, GraphDataItem data)
        {
            lock (this.pivotdic[key])
            {
                this.pivotdic[key] = new ResultData(this.index, data.Date.ToString() + " " + data.Time, value, false, 0f);
            }
            lock (this.dicResultdata)
            {
                if (!this.dicResultdata.ContainsKey(key))
                    this.dicResultdata.Add(key, new List<ResultData>());
                this.dicResultdata[key].Add(this.pivotdic[key]);
            }
            // GetMinMaxValue returns its -9999 defaults without scanning until this flag is set.
            this.HasResultData = true;
        }

        /// <summary>
        /// Empties the stored result lists and restarts the index.
        /// Also resets the draw index and HasResultData.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (this.dicResultdata != null)
                {
                    lock (this.dicResultdata)
                    {
                        // Each list is emptied but keeps its key, so after a clear ResultData
                        // still lists every key written before, each with an empty list. pivotdic
                        // is not touched and keeps its last values.
                        foreach (var data in this.dicResultdata.Values)
                        {
                            data.Clear();
                        }
                    }
                }
                // Restarting at 1 makes the next bar's levels reuse the cleared indices, so index
                // windows passed to GetMinMaxValue count from 1 again.
                this.index = 1;
                this.pivotDrawIndex = 0;
                this.HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "PivotStudy->ClearResultData->" + ex.ToString());
            }
        }

        /// <summary>
        /// Assigns every StudyLine field from the same-named field of pvStudy, so this study
        /// exposes pvStudy's last computed lines. A null pvStudy throws on the first read, which is
        /// logged, and no field changes.
        /// </summary>
        public void MapStudyLineValues(PivotStudy pvStudy)
        { 
            try
            {
                this.R3 = pvStudy.R3;
                this.R2 = pvStudy.R2;
                this.R1 = pvStudy.R1;
                this.PP = pvStudy.PP;
                this.S1 = pvStudy.S1;
                this.S2 = pvStudy.S2;
                this.S3 = pvStudy.S3;

                this.H6 = pvStudy.H6;
                this.H5 = pvStudy.H5;
                this.H4 = pvStudy.H4;
                this.H3 = pvStudy.H3;
                this.H2 = pvStudy.H2;
                this.H1 = pvStudy.H1;
                this.CP = pvStudy.CP;
                this.L1 = pvStudy.L1;
                this.L2 = pvStudy.L2;
                this.L3 = pvStudy.L3;
                this.L4 = pvStudy.L4;
                this.L5 = pvStudy.L5;
                this.L6 = pvStudy.L6;

                this.FR4 = pvStudy.FR4;
                this.FR3 = pvStudy.FR3;
                this.FR2 = pvStudy.FR2;
                this.FR1 = pvStudy.FR1;
                this.FPP = pvStudy.FPP;
                this.FS1 = pvStudy.FS1;
                this.FS2 = pvStudy.FS2;
                this.FS3 = pvStudy.FS3;
                this.FS4 = pvStudy.FS4;
                this.CPR = pvStudy.CPR;
                this.LB = pvStudy.LB;
                this.UB = pvStudy.UB;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, ex.ToString());
            }
        }

        /// <summary>
        /// Finds the lowest and highest Result across all keys for entries whose Index lies from
        /// startIndex to endIndex + 1 inclusive; for 3 and 5, indices 3 to 6 count. Each key with
        /// entries in the window contributes its own min and max, and the extremes of those are
        /// returned. Both outputs stay -9999 when HasResultData is false or no entry falls in the
        /// window. A failure on one key is logged, and the remaining keys are still scanned.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> vals = new List<float>();
            Dictionary<string, List<ResultData>> dicResultdata1 = new Dictionary<string, List<ResultData>>();
            if (this.HasResultData)
            {
                lock (this.dicResultdata)
                {
                    // Takes a ResultData snapshot under the dicResultdata lock, so the scan below
                    // runs without holding that lock while other calls append.
                    dicResultdata1 = ResultData;
                }
                foreach (var val in dicResultdata1)
                {
                    try
                    {
                        if (val.Value.Count > 0)
                        {
                            lock (val.Value)
                            {
                                var data = val.Value.ToList().Where(a => a.Index >= startIndex && a.Index <= (endIndex+1)).ToList();
                                
                                if (data != null)
                                {
                                    if (data.Count() > 0)
                                    {
                                        vals.Add(data.Min(a => a.Result));
                                        vals.Add(data.Max(a => a.Result));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnError(this, "PivotStudy->GetMinMaxValue->" + ex.ToString());
                    }
                }
            }
            if (vals.Count >0)
            {
                minVal = vals.Min();
                maxVal = vals.Max();
            }
        }
        /// <summary>
        /// Empty: a bar passed here changes nothing. Within this class, bars enter only through the
        /// AddData overloads.
        /// </summary>
        public void UpdateData(GraphDataItem data)
        { }
    }
}
