/*
 * Builds Renko bricks from a series of price items and keeps them as four parallel result series
 * keyed "R-Open", "R-High", "R-Low" and "R-Close", plus one GraphDataItem per brick in
 * lstRenkoGDI. Calculate rebuilds everything from data: every item except the last forms fixed
 * bricks, and the last item is then replayed in update mode, which may add a partial brick
 * reaching the current price. UpdateData and the single-item AddData first strip the bricks added
 * after the last fixed one (BackupLastData), restore the trend saved in preTrend, and form bricks
 * again from the last remaining close. The counters index and fixedIndex, runningBase and the
 * trend flags are shared by all these paths, so their values between calls matter. AddData,
 * UpdateData and both Calculate overloads take lockObj before changing any of this state.
 */
namespace Pelralix.TradeTiger.Indicators
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using System.Collections.Concurrent;
    using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

    /// <summary>
    /// It is used to calculate RenkoChart Indicators Value.
    /// </summary>
    [Serializable]
    public class RenkoChart : IStudy
    {
        #region Private Variable
        /// <summary>
        /// These four strings are the keys of every brick dictionary in the class; each place that
        /// adds a brick adds one entry to all four lists together, so position i in each list
        /// describes the same brick.
        /// </summary>
        private string ROPEN = "R-Open";
        private string RHIGH = "R-High";
        private string RLOW = "R-Low";
        private string RCLOSE = "R-Close";
        /// <summary>
        /// Holds only the newest item: AddData and UpdateRenkoCandle clear it and add the single
        /// item before passing it to FormRenkoCandle.
        /// </summary>
        private List<GraphDataItem> lstLastData = new List<GraphDataItem>();
        /// <summary>
        /// This is used to get Uptrend or DownTrend.
        /// </summary>
        private bool? isUptrend = null;
        /// <summary>
        /// Trend as it stood after the last fixed brick. Calculate and the single-item AddData save
        /// isUptrend here after forming fixed bricks, and AddData and UpdateRenkoCandle copy it
        /// back into isUptrend before replaying an item, so one replay's trend change is not
        /// carried into the next replay. Null means no brick has set a direction yet.
        /// </summary>
        private bool? preTrend = null;

        /// <summary>
        /// Displayname of Indicator.
        /// </summary>
        private string displayname;

        /// <summary>
        /// Index is used to store runningIndex.
        /// </summary>
        private int index;

        /// <summary>
        /// Index is used to store fixedIndex.
        /// </summary>
        private int fixedIndex;

        /// <summary>
        /// param is used to store parameters. 
        /// </summary>
        private Parameters param;

        #region Parameters

        /// <summary>
        /// This is used to store internal period.
        /// </summary>
        private uint period;

        /// <summary>
        /// This is used to store input.
        /// </summary>
        private string input;

        /// <summary>
        /// Set through the Percentage property and stored in Parameter under "Atr";
        /// ValidateParamter does not read that key back.
        /// </summary>
        private Single percentage;

        /// <summary>
        /// This is used to store type.
        /// </summary>
        private string type;

        /// <summary>
        /// Price level the next brick starts from. FormRenkoCandle sets it from its beginning
        /// argument and moves it by renkoSize per whole brick; Calculate passes its value from the
        /// fixed pass straight into the update pass.
        /// </summary>
        private Single runningBase;
        /// <summary>
        /// Height of each brick in price units, loaded from the "RenkoSize" parameter. Every brick
        /// count divides a price distance by it, so it has to be greater than zero for the counts
        /// to mean anything.
        /// </summary>
        private Single renkoSize;
        /// <summary>
        /// Level the current brick opens at; it is copied from runningBase just before runningBase
        /// moves.
        /// </summary>
        private Single prevClose;
        /// <summary>
        /// Whole bricks between runningBase and the current price, truncated toward zero: base 100,
        /// size 10, price 127 gives 2.
        /// </summary>
        private int noOfcandle;

        /// <summary>
        /// Values of the brick being built. A rising brick has open and low at prevClose and high
        /// and close at the new base; a falling brick has open and high at prevClose and low and
        /// close at the new base.
        /// </summary>
        private Single rOpen;
        private Single rHigh;
        private Single rLow;
        private Single rClose;

        #endregion

        /// <summary>
        /// Static, so one dictionary is shared by every RenkoChart: each constructor replaces it,
        /// Calculate replaces it with the fixed bricks it forms, and ClearResultData empties its
        /// lists.
        /// </summary>
        public static Dictionary<string, List<ResultData>> fixedResultData;
       
        /// <summary>
        /// Bricks returned by the latest update pass or single-item pass; they are appended onto
        /// resultData after being formed.
        /// </summary>
        private Dictionary<string, List<ResultData>> updatingResultData;

        /// <summary>
        /// The attribute applies to the data field below, so the raw price items are left out of
        /// serialization.
        /// </summary>
        [NonSerialized]
        /// <summary>
        /// data is stored Graphical information of Data for generating output.
        /// </summary>
        private List<GraphDataItem> data;

        /// <summary>
        /// This is the Result Data.
        /// </summary>
        private Dictionary<string, List<ResultData>> resultData;

        /// <summary>
        /// Same bricks as resultData but keyed by brick Index, exposed through dicResultData.
        /// Dictionary.Add rejects a repeated key, so the indices written here must not repeat;
        /// ClearResultData empties it when index is reset.
        /// </summary>
        [NonSerialized]
        /// <summary>
        /// Used to store ResultData for serialize / deserialize purpose.
        /// </summary>
        private Dictionary<string, Dictionary<int, ResultData>> indexedResultData;

        /// <summary>
        /// After each calculation this refers to the same dictionary object as resultData;
        /// LastResultData passes it through StudyHelper.CloneResults before handing it out.
        /// </summary>
        [NonSerialized]
        /// <summary>
        /// This is used to store the Last computed Result data. 
        /// </summary>
        private Dictionary<string, List<ResultData>> lastResultData;
        /// <summary>
        /// Guards data, the counters and the brick state. A C# lock is reentrant on the same
        /// thread, so BackupLastData can take it again while AddData or UpdateData already holds
        /// it.
        /// </summary>
        object lockObj = new Object();
        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the RenkoChart class.
        /// </summary>
        public RenkoChart()
        {
            // Creates an empty list for each of the four keys in resultData, dicResultData,
            // fixedResultData and updatingResultData, so later code can index these dictionaries
            // by key without checking. index and fixedIndex stay 0 here; ClearResultData is what
            // sets both to 1.
            this.Study = StudyType.RenkoChart;
            this.displayname = "RenkoChart";
            this.param = new Parameters();
            this.data = new List<GraphDataItem>();
            this.resultData = new Dictionary<string, List<ResultData>>();
            this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();

            // fixedResultData is static, so building a second instance replaces the dictionary an
            // earlier instance was using.
            fixedResultData = new Dictionary<string, List<ResultData>>();
            updatingResultData = new Dictionary<string, List<ResultData>>();

            this.resultData.Add(ROPEN, new List<ResultData>());
            this.dicResultData.Add(ROPEN, new Dictionary<int, ResultData>());
            fixedResultData.Add(ROPEN, new List<ResultData>());
            updatingResultData.Add(ROPEN, new List<ResultData>());

            this.resultData.Add(RHIGH, new List<ResultData>());
            this.dicResultData.Add(RHIGH, new Dictionary<int, ResultData>());
            fixedResultData.Add(RHIGH, new List<ResultData>());
            updatingResultData.Add(RHIGH, new List<ResultData>());

            this.resultData.Add(RLOW, new List<ResultData>());
            this.dicResultData.Add(RLOW, new Dictionary<int, ResultData>());
            fixedResultData.Add(RLOW, new List<ResultData>());
            updatingResultData.Add(RLOW, new List<ResultData>());

            this.resultData.Add(RCLOSE, new List<ResultData>());
            this.dicResultData.Add(RCLOSE, new Dictionary<int, ResultData>());
            fixedResultData.Add(RCLOSE, new List<ResultData>());
            updatingResultData.Add(RCLOSE, new List<ResultData>());
        }
      #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Period.
        /// </summary>
        [Category("Parameters")]
        [DisplayName("Period")]
        public uint Period 
        { get 
            { 
                return this.period; 
             }
            set 
            { 
                this.period = value;
                // Each parameter setter writes both the field and Parameter; ValidateParamter
                // reads the values back from Parameter, so Parameter is what the calculation ends
                // up using.
                this.Parameter.SetValue("Period", value);
            }
        }

        [Category("Parameters")]
        [DisplayName("RenkoSize")]
        public float Rsize
        {
            get
            {
                return this.renkoSize;
            }
            set
            {
                this.renkoSize = value;
                // Stored under "RenkoSize", the key ValidateParamter reads, so the size set here
                // survives a later ValidateParamter call.
                this.Parameter.SetValue("RenkoSize", value);
            }
        }
      

        [Category("Parameters")]
        [DisplayName("PerCentage Of ATR")]
        public float Percentage 
        {
            get
            {
                return this.percentage;
            }
            set 
            {
                this.percentage = value;
                // Kept under "Atr", which is a different key from the "RenkoSize" used for the
                // brick height.
                this.Parameter.SetValue("Atr", value);
            }
        }

        /// <summary>
        /// Static and settable from outside; the code in this class neither reads nor writes it.
        /// </summary>
        [Browsable(false)]
        public static float AtrValue { get; set; }

        /// <summary>
        /// Gets StudyKey
        /// </summary>
        [Browsable(false)]
        public string StudyKey
        {
            // The study is identified by the key of its R-Open series.
            get { return this.ROPEN; }
        }

        /// <summary>
        /// Gets Indicator Name
        /// </summary>
        [Browsable(false)]
        public string DisplayName
        {
            get { return this.displayname; }
        }

        /// <summary>
        /// Gets or sets the Parameters.
        /// </summary>
        [Browsable(false)]
        public Parameters Parameter
        {
            get { return this.param; }
            // Replacing Parameter swaps the store that the setters write to and ValidateParamter
            // reads from.
            set { this.param = value; }

        }

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        [Category("Parameters")]
        [TypeConverter(typeof(PredefineMinuteConverter))]
        public string Input
        {
            get { return this.input; }
            set 
            { 
                this.input = value;
                // Input names the GraphDataItem value read through GetValueByName for every price,
                // both for the starting level and for each item.
                this.Parameter.SetValue("Input", value);
            }
        }

        [DisplayName("Avg Type")]
        [Category("Parameters")]
        public string Type
        {
            get { return this.type; }
            set 
            { 
                this.type = value;
                this.Parameter.SetValue("Type", value);
            }
        }

        /// <summary>
        /// Gets or sets Study.
        /// </summary>
        [Browsable(false)]
        public StudyType Study { get; set; }

        /// <summary>
        /// Gets Display Type.
        /// </summary>
        [Browsable(false)]
        public DisplayType DisplayType
        {
            get { return DisplayType.OffChart; }
        }

        /// <summary>
        /// Gets StudyName.
        /// </summary>
        [Browsable(false)]
        public string StudyName
        {
            get
            {
                // Returns the display name; if building it throws, the error is logged and
                // whatever was appended, possibly nothing, is returned.
                StringBuilder strBuilder = new StringBuilder();

                try
                {
                    strBuilder.Append(this.displayname);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = Public property Study Name:" + ex.ToString());
                }

                return strBuilder.ToString();
            }
        }

        /// <summary>
        /// Gets or sets ErrorLog
        /// </summary>
        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// Gets or sets the process key or command for calculation.
        /// </summary>
        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Gets min value.
        /// </summary>
        [Browsable(false)]
        public Single MinValue
        {
            // Only the R-Open series is scanned. Enumerable.Min throws InvalidOperationException
            // when that list is empty, for example before the first Calculate.
            get { return this.resultData[this.ROPEN].Min(resultData => resultData.Result); }
        }

        /// <summary>
        /// Gets max value.
        /// </summary>
        [Browsable(false)]
        public Single MaxValue
        {
            // Same scan as MinValue, over R-Open only, with the same exception on an empty list.
            get { return this.resultData[this.ROPEN].Max(resultData => resultData.Result); }
        }

        /// <summary>
        /// Gets or sets value which indicates its having or not having Result Data Byte.
        /// </summary>
        [Browsable(false)]
        public bool HasResultData { get; private set; }

        /// <summary>
        /// Gets or sets value which indicates added to chart or not for adding static data.
        /// </summary>
        [Browsable(false)]
        public bool AddResultData { get; private set; }

        /// <summary>
        /// Gets Data.
        /// </summary>
        [Browsable(false)]
        public List<GraphDataItem> Data 
        {
            // Returns the live list itself, so callers see later AddData changes.
            get { return this.data; }
        }

        /// <summary>
        /// Gets ResultData.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ResultData>> ResultData 
        {
            get { return this.resultData; }
        }

        /// <summary>
        /// Gets or sets ResultData.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            // Wraps indexedResultData, which carries NonSerialized.
            get { return this.indexedResultData; }
            set { this.indexedResultData = value; }
        }

        /// <summary>
        /// Gets LastResultData.
        /// </summary>
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> lastResultData = new Dictionary<string, List<ResultData>>();

                // Before any calculation an empty dictionary is returned instead of null.
                if (this.lastResultData != null)
                {
                    lastResultData = StudyHelper.CloneResults(this.lastResultData);
                }

                return lastResultData;
            }
        }

        #endregion
        /// <summary>
        /// Reloads Type, Input, Period and RenkoSize from Parameter into the fields the calculation
        /// reads, and always returns true. The numbers pass through Convert.ToString and then
        /// Convert, so a value that does not parse as a number throws from Convert instead of
        /// making the method return false.
        /// </summary>
        public bool ValidateParamter()
        {

            this.type = (string)this.Parameter.GetValue("Type");
            this.input = (string)this.Parameter.GetValue("Input");

            this.period = Convert.ToUInt32(Convert.ToString(this.Parameter.GetValue("Period")));
            // A Period of 0 is raised to 1, so Period is never zero after validation.
            this.period = (this.period == 0) ? 1 : this.period;
            // renkoSize is taken as given here; no range check is made before it is used as a
            // divisor.
            this.renkoSize = Convert.ToSingle(Convert.ToString(this.Parameter.GetValue("RenkoSize")));
           
            return true;
        }

        #region IStudy Members

       
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (lockObj)
                {                   
                    // Replaces the whole price series and drops the per-brick GraphDataItems.
                    // resultData is not cleared here; it changes only when Calculate rebuilds it.
                    this.data.Clear();
                    this.lstRenkoGDI.Clear();
                    this.data.AddRange(dataItems);
                }

            }
            catch(Exception ex)
            {
                // Errors are logged and swallowed, so callers of the public methods get no
                // exception from the brick code.
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }

        }

        /// <summary>
        /// This is used to add GraphDataItem in Data and call UpdateData method or Calculate at end.
        /// </summary>
        /// <param name="graphDataItem">GraphDataItem which used to store graphical information of data.</param>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (lockObj)
                {
                    // The item is kept in data, so a later full Calculate includes it.
                    this.data.Add(graphDataItem);

                    // Removes the provisional bricks left by the last update pass, so only fixed
                    // bricks remain and the new item is formed from the last fixed close.
                    this.BackupLastData();
                
                    lstLastData.Clear();
                    lstLastData.Add(graphDataItem);
                    // Restores the trend as of the last fixed brick, undoing any change made by
                    // the provisional pass that was just removed.
                    isUptrend = preTrend;
                    // Nothing is formed until Calculate has produced at least one brick, because
                    // the last close is the starting level. By this point the item has already
                    // been appended and the provisional bricks removed.
                    if (this.resultData[RCLOSE].Count == 0)
                    {
                        return;
                    }

                    // With isupdated false only whole bricks are formed, fixedIndex advances with
                    // each one, and no partial brick is added. Example: last close 120, size 10,
                    // rising trend, price 137 gives one brick 120-130; the remaining 7 is not
                    // shown until a later item.
                    this.updatingResultData = this.FormRenkoCandle(this.resultData[RCLOSE].Last().Result,lstLastData, false);
                    // The trend after these fixed bricks becomes the new restore point for later
                    // update passes.
                    preTrend = isUptrend;
                   

                    lock (this.resultData)
                    {
                        foreach (string key in this.updatingResultData.Keys)
                        {
                             
                            this.resultData[key].AddRange(this.updatingResultData[key]);
                        }
                        // lastResultData now refers to the resultData dictionary itself, not a
                        // snapshot of it.
                        this.lastResultData = this.resultData;
                        // Appends one GraphDataItem per new brick to lstRenkoGDI, keeping it in
                        // the same order as resultData.
                        List<GraphDataItem> lstRenko = this.AddRenkoGDI(this.updatingResultData);
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }
        }

        /// <summary>
        /// This is used to update GraphDataItem in Data and call calculate at end.
        /// </summary>
        /// <param name="gd">Graphical data calculating and updating on the basis ofit.</param>
        public void UpdateData(GraphDataItem gd)
        {
            try
            {
                lock (lockObj)
                {
                    // With no price items there is nothing to rebuild; otherwise the provisional
                    // tail of bricks is replaced with bricks for gd.
                    if (this.data.Count > 0)
                    {
                        this.UpdateRenkoCandle(gd);

                        this.HasResultData = true;
                    }

                    //Lock on resultData
                    lock (this.resultData)
                    {
                        this.lastResultData = this.resultData;
                    }
                }         
               
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }
        }

        /// <summary>
        /// With lastData true, only the newest item in data is applied through BuildRenkoCandle;
        /// with lastData false, the whole series is rebuilt. In both cases lastResultData ends up
        /// referring to resultData.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                lock (lockObj)
                {
               

                    if (lastData)
                    {
                        // Enumerable.Last throws InvalidOperationException when data is empty; the
                        // catch below logs it.
                        GraphDataItem gd = this.data.Last();
                        this.BuildRenkoCandle(gd);
                    }
                    else
                    {
                        this.Calculate();
                    }
                    //Lock on resultData
                    lock (this.resultData)
                    {
                        this.lastResultData = this.resultData;
                    }
                }            
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }
        }

        /// <summary>
        /// This is used to calculate the indicataor value.
        /// </summary>
        public void Calculate()
        {
            try
            {
                lock (lockObj)
                {
               
                    lock (this.resultData)
                    {
                        // Counters go back to 1, trends to null and every brick list is emptied,
                        // so the rebuild starts from nothing.
                        this.ClearResultData();

                        if (this.data.Count > 0)
                        {
                                // The first item's own price is the starting level, so that item
                                // forms no brick; every item except the last is formed as fixed
                                // bricks. Example: prices 100, 112, 131 with size 10: 100 forms
                                // nothing, 112 forms brick 100-110 and sets the uptrend, and 131
                                // is left for the update pass. With a single item, Take returns
                                // nothing and no fixed brick is formed.
                                fixedResultData = this.FormRenkoCandle(this.data.First().GetValueByName(this.input), this.data.Take(this.data.Count - 1).ToList(), false);
                                foreach (string key in fixedResultData.Keys)
                                {
                                    this.resultData[key].AddRange(fixedResultData[key]);
                                    lock (this.dicResultData[key])
                                    {
                                        foreach (ResultData resultDt in fixedResultData[key])
                                        {
                                            // Each brick is also stored under its Index as a new
                                            // ResultData built from Index, Time and Result.
                                            this.dicResultData[key].Add(resultDt.Index, new ResultData(resultDt.Index, resultDt.Time, resultDt.Result));
                                        }
                                    }
                                }

                                // The trend at the end of the fixed bricks becomes the restore
                                // point used by later update passes.
                                this.preTrend = isUptrend;
                                // Continues from the base the fixed pass ended on, using only the
                                // last item with isupdated true. These bricks advance index but
                                // not fixedIndex, so BackupLastData can remove them later.
                                // Continuing the example: base 110, price 131 gives 110-120,
                                // 120-130 and a partial brick 130-131.
                                this.updatingResultData = this.FormRenkoCandle(this.runningBase, this.data.Skip(this.data.Count - 1).ToList(), true);
                                foreach (string key in this.updatingResultData.Keys)
                                {
                                    this.resultData[key].AddRange(this.updatingResultData[key]);
                                    lock (this.dicResultData[key])
                                    {
                                        foreach (ResultData resultDt in this.updatingResultData[key])
                                        {
                                            this.dicResultData[key].Add(resultDt.Index, new ResultData(resultDt.Index, resultDt.Time, resultDt.Result));
                                        }
                                    }
                                }
                            this.HasResultData = true;
                        }

                        this.lastResultData = this.resultData;
                        // Builds a GraphDataItem for every brick, because ClearResultData emptied
                        // lstRenkoGDI.
                        List<GraphDataItem> lstRenko = this.AddRenkoGDI(this.resultData);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }
        }

        /// <summary>
        /// Applies one price item directly to resultData and dicResultData, without using
        /// FormRenkoCandle. If the last R-Open entry has Tempdata set, the last entry of every
        /// series and every indexed dictionary is removed first. Whole bricks are then added from
        /// runningBase; index advances for each one but fixedIndex does not, and no partial brick
        /// is ever added here.
        /// </summary>
        private void BuildRenkoCandle(GraphDataItem gd)
        {
            try
            {
                // All four lists must have entries before their last item is read; they grow and
                // shrink together.
                if (this.resultData[ROPEN].Count > 0)
                {
                    if (this.resultData[RHIGH].Count > 0)
                    {
                        if (this.resultData[RLOW].Count > 0)
                        {
                            if (this.resultData[RCLOSE].Count > 0)
                            {
                                if (this.resultData[ROPEN][this.resultData[ROPEN].Count - 1].Tempdata)
                                {
                                    lock (this.resultData[ROPEN])
                                    {
                                        this.resultData[ROPEN].Remove(this.resultData[ROPEN][this.resultData[ROPEN].Count - 1]);
                                    }
                                    lock (this.dicResultData[ROPEN])
                                    {
                                        var lastDicData = this.dicResultData[ROPEN].Last();
                                        this.dicResultData[ROPEN].Remove(lastDicData.Key);
                                    }

                                    lock (this.resultData[RHIGH])
                                    {
                                        this.resultData[RHIGH].Remove(this.resultData[RHIGH][this.resultData[RHIGH].Count - 1]);
                                    }
                                    lock (this.dicResultData[RHIGH])
                                    {
                                        var lastDicData = this.dicResultData[RHIGH].Last();
                                        this.dicResultData[RHIGH].Remove(lastDicData.Key);
                                    }

                                    lock (this.resultData[RLOW])
                                    {
                                        this.resultData[RLOW].Remove(this.resultData[RLOW][this.resultData[RLOW].Count - 1]);
                                    }
                                    lock (this.dicResultData[RLOW])
                                    {
                                        var lastDicData = this.dicResultData[RLOW].Last();
                                        this.dicResultData[RLOW].Remove(lastDicData.Key);
                                    }

                                    lock (this.resultData[RCLOSE])
                                    {
                                        this.resultData[RCLOSE].Remove(this.resultData[RCLOSE][this.resultData[RCLOSE].Count - 1]);
                                    }
                                    lock (this.dicResultData[RCLOSE])
                                    {
                                        var lastDicData = this.dicResultData[RCLOSE].Last();
                                        this.dicResultData[RCLOSE].Remove(lastDicData.Key);                                      
                                    }
                                }
                            }
                        }
                    }
                }

                // The price must be at least one full brick above runningBase; a smaller rise adds
                // nothing on this path.
                if (gd.GetValueByName(this.input) >= (this.runningBase + this.renkoSize))
                {
                    // Example: base 100, size 10, price 127 gives 2 bricks, 100-110 and 110-120,
                    // and the base ends at 120.
                    noOfcandle = (int)((gd.GetValueByName(this.input) - runningBase) / renkoSize);
                    // With no trend yet, the first brick-sized move decides the direction.
                    if (this.isUptrend == null && noOfcandle > 0)
                    {
                        this.isUptrend = true;
                    }
                    if (this.isUptrend == true && (Boolean)this.isUptrend && noOfcandle > 0)
                    {                  
                        for (int i = 1; i <= noOfcandle; i++)
                        {
                            this.prevClose = this.runningBase;
                            this.runningBase += this.renkoSize;
                            this.rOpen = rLow = this.prevClose;
                            this.rClose = this.rHigh = this.runningBase;

                            lock (this.resultData[ROPEN])
                            {
                                this.resultData[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen));
                            }
                            lock (this.dicResultData[ROPEN])
                            {
                                dicResultData[ROPEN].Add(this.index, new ResultData(this.index, gd.Time, rOpen));
                            }

                            lock (this.resultData[RHIGH])
                            {
                                this.resultData[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh));
                            }
                            lock (this.dicResultData[RHIGH])
                            {
                                dicResultData[RHIGH].Add(this.index, new ResultData(this.index, gd.Time, rHigh));
                            }

                            lock (this.resultData[RLOW])
                            {
                                this.resultData[RLOW].Add(new ResultData(this.index, gd.Time, rLow));
                            }
                            lock (this.dicResultData[RLOW])
                            {
                                dicResultData[RLOW].Add(this.index, new ResultData(this.index, gd.Time, rLow));
                            }

                            lock (this.resultData[RCLOSE])
                            {
                                this.resultData[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose));
                            }
                            lock (this.dicResultData[RCLOSE])
                            {
                                dicResultData[RCLOSE].Add(this.index, new ResultData(this.index, gd.Time, rClose));
                            }


                            this.index++;
                        }
                    }
                    else if (noOfcandle > 1)
                    {
                        // A reversal from a downtrend needs at least two bricks of rise. The first
                        // step only moves runningBase and adds no brick. Example: base 100, size
                        // 10, price 125: the base moves to 110, brick 110-120 is added, and the
                        // trend turns up.
                        if (this.isUptrend == false)
                        {                    
                            for (int i = 1; i <= noOfcandle; i++)
                            {
                                this.prevClose = this.runningBase;
                                this.runningBase += this.renkoSize;
                                this.rOpen = rLow = this.prevClose;
                                this.rClose = this.rHigh = this.runningBase;
                                // i >= 2 skips the first step, which only moved the base.
                                if (i >= 2)
                                {
                                    lock (this.resultData[ROPEN])
                                    {
                                        this.resultData[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen));
                                    }
                                    lock (this.dicResultData[ROPEN])
                                    {
                                        dicResultData[ROPEN].Add(this.index, new ResultData(this.index, gd.Time, rOpen));
                                    }

                                    lock (this.resultData[RHIGH])
                                    {
                                        this.resultData[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh));
                                    }
                                    lock (this.dicResultData[RHIGH])
                                    {
                                        dicResultData[RHIGH].Add(this.index, new ResultData(this.index, gd.Time, rHigh));
                                    }

                                    lock (this.resultData[RLOW])
                                    {
                                        this.resultData[RLOW].Add(new ResultData(this.index, gd.Time, rLow));
                                    }
                                    lock (this.dicResultData[RLOW])
                                    {
                                        dicResultData[RLOW].Add(this.index, new ResultData(this.index, gd.Time, rLow));
                                    }

                                    lock (this.resultData[RCLOSE])
                                    {
                                        this.resultData[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose));
                                    }
                                    lock (this.dicResultData[RCLOSE])
                                    {
                                        dicResultData[RCLOSE].Add(this.index, new ResultData(this.index, gd.Time, rClose));
                                    }
                                    this.index++;
                                }
                            }
                            // The trend flips only after at least one brick has been added,
                            // because this branch is entered only when noOfcandle > 1.
                            this.isUptrend = true;
                        }
                    }                   
                }
                else if (gd.GetValueByName(this.input) <= this.runningBase - this.renkoSize)
                {
                    // Mirror of the rising case: base 100, size 10, price 78 gives 2 falling
                    // bricks, 100-90 and 90-80.
                    noOfcandle = (int)((this.runningBase - gd.GetValueByName(this.input)) / this.renkoSize);
                    if (this.isUptrend == null && noOfcandle > 0)
                    {
                        this.isUptrend = false;
                    }
                    if (this.isUptrend == false && noOfcandle > 0)
                    {                   
                        for (int i = 1; i <= noOfcandle; i++)
                        {
                            this.prevClose = this.runningBase;
                            this.runningBase -= this.renkoSize;
                            // In a falling brick, open and high sit at the old base and close and
                            // low at the new, lower base.
                            this.rOpen = rHigh = this.prevClose;
                            this.rClose = this.rLow = this.runningBase;
                        
                            lock (this.resultData[ROPEN])
                            {
                                this.resultData[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen));
                            }
                            lock (this.dicResultData[ROPEN])
                            {
                                dicResultData[ROPEN].Add(this.index, new ResultData(this.index, gd.Time, rOpen));
                            }

                            lock (this.resultData[RHIGH])
                            {
                                this.resultData[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh));
                            }
                            lock (this.dicResultData[RHIGH])
                            {
                                dicResultData[RHIGH].Add(this.index, new ResultData(this.index, gd.Time, rHigh));
                            }

                            lock (this.resultData[RLOW])
                            {
                                this.resultData[RLOW].Add(new ResultData(this.index, gd.Time, rLow));
                            }
                            lock (this.dicResultData[RLOW])
                            {
                                dicResultData[RLOW].Add(this.index, new ResultData(this.index, gd.Time, rLow));
                            }

                            lock (this.resultData[RCLOSE])
                            {
                                this.resultData[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose));
                            }
                            lock (this.dicResultData[RCLOSE])
                            {
                                dicResultData[RCLOSE].Add(this.index, new ResultData(this.index, gd.Time, rClose));
                            }
                            this.index++;
                        }
                    }
                    else if (noOfcandle > 1)
                    {
                        // A reversal from an uptrend follows the same two-brick rule: base 100,
                        // size 10, price 75 moves the base to 90 and adds 90-80.
                        if (this.isUptrend == true && (Boolean)this.isUptrend)
                        {
                            for (int i = 1; i <= noOfcandle; i++)
                            {
                                this.prevClose = this.runningBase;
                                this.runningBase -= this.renkoSize;
                                this.rOpen = rHigh = this.prevClose;
                                this.rClose = this.rLow = this.runningBase;
                                if (i >= 2)
                                {
                                    lock (this.resultData[ROPEN])
                                    {
                                        this.resultData[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen));
                                    }
                                    lock (this.dicResultData[ROPEN])
                                    {
                                        dicResultData[ROPEN].Add(this.index, new ResultData(this.index, gd.Time, rOpen));
                                    }

                                    lock (this.resultData[RHIGH])
                                    {
                                        this.resultData[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh));
                                    }
                                    lock (this.dicResultData[RHIGH])
                                    {
                                        dicResultData[RHIGH].Add(this.index, new ResultData(this.index, gd.Time, rHigh));
                                    }

                                    lock (this.resultData[RLOW])
                                    {
                                        this.resultData[RLOW].Add(new ResultData(this.index, gd.Time, rLow));
                                    }
                                    lock (this.dicResultData[RLOW])
                                    {
                                        dicResultData[RLOW].Add(this.index, new ResultData(this.index, gd.Time, rLow));
                                    }

                                    lock (this.resultData[RCLOSE])
                                    {
                                        this.resultData[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose));
                                    }
                                    lock (this.dicResultData[RCLOSE])
                                    {
                                        dicResultData[RCLOSE].Add(this.index, new ResultData(this.index, gd.Time, rClose));
                                    }
                                    this.index++;
                                }
                            }
                            this.isUptrend = false;
                        }
                    }                  
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }

        }
        #region updateData
        /// <summary>
        /// This is used to update indicator data based on real time data received.
        /// </summary>
        /// <param name="gd">Graphical data calculating and updating on the basis ofit.</param>
        private void UpdateRenkoCandle(GraphDataItem gd)
        {
            try
            {
                #region Backup/Clear last Data
                // Restores the trend of the last fixed brick before gd is replayed.
                this.isUptrend = preTrend;
                // Drops the previous provisional bricks, so each tick replaces them instead of
                // stacking new ones on top.
                BackupLastData();
                this.lstLastData.Clear();
                this.lstLastData.Add(gd);
                // Starts from the close of the last remaining brick; Enumerable.Last throws if
                // R-Close is empty, and the catch logs it. With isupdated true the bricks stay
                // provisional, and a partial brick may be added. Example: last close 120, rising,
                // size 10, price 126 gives no whole brick and one partial brick 120-126.
                this.updatingResultData = this.FormRenkoCandle(this.resultData[RCLOSE].Last().Result,lstLastData, true);

                foreach (string key in this.updatingResultData.Keys)
                {

                    // Each series is locked on its own list while the new bricks are appended to
                    // it.
                    lock (this.resultData[key])
                    {
                        this.resultData[key].AddRange(this.updatingResultData[key]);
                    }
                }
                List<GraphDataItem> lstRenko= this.AddRenkoGDI(this.updatingResultData);
                #endregion

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }
        }
        #endregion
        #region Core Renko Calculation
        /// <summary>
        /// Walks gdt in order, starting from the beginning level, and returns new bricks in four
        /// parallel lists without touching resultData. Each brick takes the current index, which
        /// then increments; fixedIndex also increments for whole bricks when isupdated is false.
        /// With isupdated true, a partial brick from the base to the price may be added; it
        /// advances index only and leaves runningBase at the whole-brick level. isUptrend and the
        /// brick fields are changed in place for callers to read afterwards. Exceptions are logged,
        /// and the bricks built so far are returned.
        /// </summary>
        private Dictionary<string, List<ResultData>> FormRenkoCandle(Single beginning, List<GraphDataItem> gdt, bool isupdated)
        {
            // Brick values are zeroed and the base is set to beginning. isUptrend is left alone,
            // so callers set it before calling.
            this.runningBase = this.prevClose = this.rOpen = this.rHigh = this.rLow = this.rClose = 0;
            this.runningBase = beginning;

           
            Dictionary<string, List<ResultData>> retValue = new Dictionary<string, List<ResultData>>();
            retValue.Add(ROPEN, new List<ResultData>());
            retValue.Add(RHIGH, new List<ResultData>());
            retValue.Add(RLOW, new List<ResultData>());
            retValue.Add(RCLOSE, new List<ResultData>());
            try
            {
                for (int i = 0; i < gdt.Count; i++)
                {
                    GraphDataItem gd = gdt[i];
                    Single inputPx = gd.GetValueByName(this.input);
                    // A price equal to the base counts as rising, so the falling branch below only
                    // ever sees prices strictly below the base.
                    if (inputPx >= this.runningBase)
                    {
                        // Truncated count: base 100, size 10, price 125 gives 2.
                        this.noOfcandle = (int)((inputPx - this.runningBase) / this.renkoSize);
                        if (this.isUptrend == null && noOfcandle > 0)
                        {
                            this.isUptrend = true;
                        }
                        if (this.isUptrend == true && (Boolean)this.isUptrend && noOfcandle > 0)
                        {
                            #region Simple Uptrend renko
                            for (int j = 1; j <= noOfcandle; j++)
                            {
                                this.prevClose = this.runningBase;
                                this.runningBase += this.renkoSize;
                                this.rOpen = rLow = this.prevClose;
                                this.rClose = this.rHigh = this.runningBase;

                                retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                                retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                                retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                                retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                                this.index++;

                                // Whole bricks count as fixed only outside update mode.
                                if (!isupdated)
                                    this.fixedIndex++;

                                //if the last is incomplete data then putting that as a last renko
                                if (isupdated && j == noOfcandle && inputPx > this.runningBase)
                                {
                                    //start of new renko candle
                                    this.prevClose = this.runningBase;
                                    // Partial brick from the last whole brick up to the price.
                                    // runningBase is not moved, so the next replay starts from the
                                    // whole-brick level. Example: base 100, size 10, price 125 in
                                    // update mode gives 100-110, 110-120 and partial 120-125.
                                    this.rOpen = rLow = this.prevClose;
                                    this.rClose = this.rHigh = inputPx;

                                    retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                                    retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                                    retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                                    retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                                    this.index++;

                                }
                            }
                            #endregion
                        }
                        else if (this.isUptrend == false && noOfcandle > 0)
                        {
                            #region Uptrend reversal
                            // Reversal up from a downtrend: the base first moves one brick up
                            // without adding a brick, so a reversal needs two bricks of rise.
                            // Example: base 100, size 10, price 125, isupdated false: the base
                            // goes to 110, the loop adds 110-120 and sets the uptrend, and the
                            // second pass adds nothing because 125 < 130.
                            this.prevClose = this.runningBase;
                            this.runningBase += this.renkoSize;
                            this.rOpen = rLow = this.prevClose;
                            this.rClose = this.rHigh = this.runningBase;

                            // The loop runs noOfcandle times but, with the base already one brick
                            // ahead, it can add at most noOfcandle minus one whole bricks, plus,
                            // in update mode, one partial brick on the last pass: price 125 gives
                            // 110-120 and then partial 120-125.
                            for (int j = 1; j <= noOfcandle; j++)
                            {

                                //if the last is incomplete data then putting that as a last renko
                                if (isupdated && j == noOfcandle && inputPx > this.runningBase)
                                {
                                    //start of new renko candle
                                    this.prevClose = this.runningBase;
                                    this.rOpen = rLow = this.prevClose;
                                    this.rClose = this.rHigh = inputPx;

                                    retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                                    retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                                    retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                                    retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                                    this.index++;

                                }
                                else if (inputPx >= this.runningBase + this.renkoSize)
                                {
                                    this.prevClose = this.runningBase;
                                    this.runningBase += this.renkoSize;
                                    this.rOpen = rLow = this.prevClose;
                                    this.rClose = this.rHigh = this.runningBase;

                                    retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                                    retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                                    retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                                    retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                                    this.index++;

                                    if (!isupdated)
                                        this.fixedIndex++;

                                    // The trend flips only once a whole brick has been added.
                                    this.isUptrend = true;
                                }
                            }

                            // When no whole brick formed, the trend stays down and the base moves
                            // back to where it started. Example: base 100, size 10, price 115: n
                            // is 1, the base goes to 110, update mode adds partial 110-115, then
                            // the base returns to 100.
                            if (this.isUptrend == false)
                            {
                                //to reset renko base brick becuase of reversal
                                this.prevClose = this.runningBase;
                                this.runningBase -= this.renkoSize;
                                this.rOpen = rLow = this.prevClose;
                                this.rClose = this.rHigh = this.runningBase;
                            }
                            #endregion
                        }
                        else if (this.isUptrend == true && (Boolean)this.isUptrend && noOfcandle == 0 && isupdated)
                        {
                            #region updated-Uptrend Renko when there is no trend change
                            //start of new renko candle
                            this.prevClose = this.runningBase;
                            // Update mode in an uptrend with less than one brick of rise gives a
                            // partial brick from the base to the price, for example base 120,
                            // price 126 gives 120-126; a price equal to the base gives a
                            // zero-height brick. A move of less than one brick against the current
                            // trend adds no brick at all.
                            this.rOpen = this.rLow = this.prevClose;
                            this.rClose = this.rHigh = inputPx;

                            retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                            retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                            retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                            retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                            this.index++;

                            #endregion
                        }
                    }
                    else if (inputPx <= this.runningBase)
                    {
                        // Falling count: base 100, size 10, price 78 gives 2.
                        this.noOfcandle = (int)((this.runningBase - inputPx) / this.renkoSize);
                        if (this.isUptrend == null && noOfcandle > 0)
                        {
                            this.isUptrend = false;
                        }
                        if (this.isUptrend == false && noOfcandle > 0)
                        {
                            #region downtrend liveprice
                            for (int j = 1; j <= noOfcandle; j++)
                            {
                                this.prevClose = this.runningBase;
                                this.runningBase -= this.renkoSize;
                                this.rOpen = rHigh = this.prevClose;
                                this.rClose = this.rLow = this.runningBase;

                                retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                                retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                                retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                                retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                                this.index++;

                                if (!isupdated)
                                    this.fixedIndex++;

                                //if the last is incomplete data then putting that as a last renko
                                if (isupdated && j == noOfcandle && inputPx < this.runningBase)
                                {
                                    //start of new renko candle
                                    this.prevClose = this.runningBase;
                                    // Partial falling brick from the last whole brick down to the
                                    // price: base 100, price 78 in update mode gives 100-90, 90-80
                                    // and partial 80-78.
                                    this.rOpen = rHigh = this.prevClose;
                                    this.rClose = this.rLow = inputPx;

                                    retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                                    retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                                    retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                                    retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                                    this.index++;

                                }
                            }
                            #endregion
                        }
                        else if (this.isUptrend == true && (Boolean)this.isUptrend && noOfcandle > 0)
                        {
                            #region Downtrend Reversal
                            // Reversal down from an uptrend, mirroring the rising case. Example:
                            // base 100, size 10, price 75: the base goes to 90, the loop adds
                            // 90-80 and sets the downtrend, and update mode adds partial 80-75 on
                            // the last pass.
                            this.prevClose = this.runningBase;
                            this.runningBase -= this.renkoSize;
                            this.rOpen = rHigh = this.prevClose;
                            this.rClose = this.rLow = this.runningBase;

                            for (int j = 1; j <= noOfcandle; j++)
                            {

                                //if the last is incomplete data then putting that as a last renko
                                if (isupdated && j == noOfcandle && inputPx < this.runningBase)
                                {
                                    //start of new renko candle
                                    this.prevClose = this.runningBase;
                                    this.rOpen = rHigh = this.prevClose;
                                    this.rClose = this.rLow = inputPx;

                                    retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                                    retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                                    retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                                    retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                                    this.index++;

                                }
                                else if (inputPx <= this.runningBase - this.renkoSize)
                                {
                                    this.prevClose = this.runningBase;
                                    this.runningBase -= this.renkoSize;
                                    this.rOpen = rHigh = this.prevClose;
                                    this.rClose = this.rLow = this.runningBase;


                                    retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                                    retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                                    retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                                    retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                                    this.index++;

                                    if (!isupdated)
                                        this.fixedIndex++;

                                    this.isUptrend = false;
                                }
                            }

                            // No whole brick was added, so the trend stays up and the base moves
                            // back by one brick to its starting level.
                            if (this.isUptrend == true && (Boolean)this.isUptrend)
                            {
                                //to reset renko base brick becuase of reversal
                                this.prevClose = this.runningBase;
                                this.runningBase += this.renkoSize;
                                this.rOpen = rHigh = this.prevClose;
                                this.rClose = this.rLow = this.runningBase;
                            }
                            #endregion
                        }
                        else if (this.isUptrend == false && noOfcandle == 0 && isupdated)
                        {
                            #region updated-downtrend live price
                            //start of new renko candle
                            this.prevClose = this.runningBase;
                            // Update mode in a downtrend with less than one brick of fall gives a
                            // partial brick from the base down to the price, for example base 80,
                            // price 76 gives 80-76.
                            this.rOpen = rHigh = this.prevClose;
                            this.rClose = this.rLow = inputPx;

                            retValue[ROPEN].Add(new ResultData(this.index, gd.Time, rOpen, isupdated));
                            retValue[RHIGH].Add(new ResultData(this.index, gd.Time, rHigh, isupdated));
                            retValue[RLOW].Add(new ResultData(this.index, gd.Time, rLow, isupdated));
                            retValue[RCLOSE].Add(new ResultData(this.index, gd.Time, rClose, isupdated));
                            this.index++;

                            #endregion
                        }
                    }
                }
             }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }

            return retValue;
        }
        #endregion

        #region Backup and Clear Last result data
        /// <summary>
        /// This is used to backup and clear last data in result data at before processing of UpdateData.
        /// </summary>
        private void BackupLastData()
        {
            lock (lockObj)
            {
                lock (this.resultData)
                {
                    // Counts the bricks after the last fixed one. index and fixedIndex both start
                    // at 1 and advance together for fixed bricks, so index - fixedIndex counts the
                    // provisional bricks and fixedIndex - 1 is the list position of the first one.
                    // Example: 3 fixed and 2 provisional bricks give fixedIndex 4 and index 6, so
                    // positions 3 and 4 are removed.
                    int lastAddedCandle = this.index - this.fixedIndex;

                    foreach (string key in this.resultData.Keys)
                    {
                        // Needs fixedIndex to be at least 1, as ClearResultData sets it;
                        // List.RemoveRange throws on a negative start or a range past the end, and
                        // the caller's catch logs it.
                        this.resultData[key].RemoveRange(this.fixedIndex - 1, lastAddedCandle);
                    }

                    for (int i = 0; i < lastAddedCandle; i++)
                    {
                        // Brings index back down to fixedIndex, so the next brick reuses the first
                        // removed index.
                        var lastCandle = this.index--;
                    }
                  
                  // This removes the matching items only while lstRenkoGDI lines up position for
                  // position with resultData.
                  this.lstRenkoGDI.RemoveRange(this.fixedIndex - 1, lastAddedCandle);

                }
            }
        }
        #endregion
        #region Create GDI for Renko Data

        /// <summary>
        /// One GraphDataItem per brick, in resultData order; it is filled by AddRenkoGDI, trimmed
        /// by BackupLastData and emptied by AddData(list) and ClearResultData.
        /// </summary>
        public List<GraphDataItem> lstRenkoGDI = new List<GraphDataItem>();

        /// <summary>
        /// Turns each brick of the given four series into a GraphDataItem, appends it to
        /// lstRenkoGDI, and returns the whole lstRenkoGDI rather than only the new items. Open,
        /// high, low and close come from position i of each series, so the series must be the same
        /// length. A shorter series raises ArgumentOutOfRangeException, which is an
        /// ArgumentException, so it is logged for that item and the loop goes on. Any other failure
        /// is logged and null is returned.
        /// </summary>
        private List<GraphDataItem> AddRenkoGDI(Dictionary<string, List<ResultData>> updatingResultData)
        {
            try
            {
                Dictionary<string, List<ResultData>> resultData1 = StudyHelper.CloneResults(updatingResultData);

                for (int i = 0; i < resultData1[ROPEN].Count; i++)
                {
                    try
                    {
                        GraphDataItem gdi = new GraphDataItem();
                        gdi.OPrice =  resultData1[ROPEN][i].Result;
                        gdi.HPrice = resultData1[RHIGH][i].Result;
                        gdi.LPrice = resultData1[RLOW][i].Result;
                        gdi.CPrice = resultData1[RCLOSE][i].Result;
                        // Quantity and Time both carry the brick's Index; Time holds it as an
                        // 18-digit zero-padded string, so 42 becomes 000000000000000042 and
                        // ordinal string order matches index order.
                        gdi.Quantity = resultData1[RCLOSE][i].Index;  //Time is passed for unique identification in backtesting   
                        //RenkoTime is set as a same Open time initially for identification
                        gdi.Time = resultData1[RCLOSE][i].Index.ToString("000000000000000000");

                        this.lstRenkoGDI.Add(gdi);
                    }
                    catch (ArgumentException ex)
                    {
                       GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
                    }
                }


                return this.lstRenkoGDI;
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
                return null;
            }
        }
        #endregion

        /// <summary>
        /// This is used to get Value at time.
        /// </summary>
        /// <param name="dateTime">date And Time used to get the value.</param>
        /// <returns>this method returns indicator value.</returns>
        public Single GetValueAt(string dateTime)
        {
            // Always returns 0; no lookup by time is made.
            return 0;
        }

        /// <summary>
        /// This is used to get last previous indicator value from nth position.
        /// </summary>
        /// <param name="key">Study key is used as reference to this method</param>
        /// <param name="value">value indicates index.</param>
        /// <returns>this method returns indicator value from last position.</returns>
        public Single NthPrevious(string key, int value)
        {
            try
            {
                // value counts back from the last entry: 0 gives the last one, and with 5 entries
                // value 2 gives position 2. A negative value makes ElementAt run past the end;
                // that error and an unknown key are both logged and give 0.
                if (this.resultData[key].Count > value)
                {
                    return this.resultData[key].ElementAt(this.resultData[key].Count - (value + 1)).Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        ///  This is used to get the Min and Max value from a range of data.
        /// </summary>
        /// <param name="startIndex">Start Time.</param>
        /// <param name="endIndex">End Time.</param>
        /// <param name="minVal">Min value return.</param>
        /// <param name="maxVal">Max value return.</param>
        public void GetMinMaxValue(int startIndex, int endIndex, out Single minVal, out Single maxVal)
        {
            // Both outputs stay -9999 when there is no result data or when no entry falls in the
            // range.
            minVal = -9999;
            maxVal = -9999;
            List<float> maxminList = new List<float>();
            Dictionary<string, List<ResultData>> resultData = new Dictionary<string, List<ResultData>>();

            if (!this.HasResultData)
            {
                return;
            }

            lock (this.resultData)
            {
                resultData = StudyHelper.CloneResults(this.resultData);
            }

         
            foreach (KeyValuePair<string, List<ResultData>> keyValue in resultData)
            {
                try
                {
                    if (keyValue.Value.Count > 0)
                    {
                        lock (keyValue.Value)
                        {
                            // The upper bound is endIndex + 1, so startIndex 3 and endIndex 5 take
                            // the entries with Index 3 through 6.
                            List<ResultData> lstResultData = keyValue.Value
                                                                     .ToList() // Create shallow copy
                                                                     .Where(rd => rd.Index >= startIndex && rd.Index <= endIndex + 1).ToList();

                            if (lstResultData != null)
                            {
                                if (lstResultData.Count() > 0)
                                {
                                    // Each series contributes its own minimum and maximum; the
                                    // final values are taken across all four series, so the range
                                    // covers both lows and highs.
                                    maxminList.Add(lstResultData.Min(rd => rd.Result));
                                    maxminList.Add(lstResultData.Max(rd => rd.Result));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
                }
            }

            if (maxminList.Count > 0)
            {
                minVal = maxminList.Min();
                maxVal = maxminList.Max();
            }
        }

        /// <summary>
        /// This is used to implement Drawing.
        /// </summary>
        public void Plot()
        {

        }

        /// <summary>
        /// Gets the last value of last ResultData.
        /// </summary>
        /// <param name="key">Study key is used as reference to this method</param>
        /// <returns> this method returns the last value of last ResultData.</returns>
        public Single LastValue(string key)
        {
            try
            {
                // Returns the last entry of the key's series, or 0 when that series is empty; an
                // unknown key is logged and also gives 0.
                if (this.resultData[key].Count > 0)
                {
                    return this.resultData[key].ElementAt(this.resultData[key].Count - 1).Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// This is used to check whether the respective indicator contain the process Key.
        /// </summary>
        /// <param name="key">Study key is used as reference to this method.</param>
        /// <returns>This method returns value if the indicator contain the process Key.</returns>
        public bool IsProcessKey(string key)
        {
            // string.Contains is a substring test, so any key that appears inside ProcessKey
            // matches; a null ProcessKey throws NullReferenceException, which is not caught here.
            return this.ProcessKey.Contains(key);
        }

        /// <summary>
        /// This is used to get last previous indicator value from nth position.
        /// </summary>
        /// <param name="key">Study key is used as reference to this method</param>
        /// <param name="value">value indicates last previous index..</param>
        /// <returns>this method returns indicator value from last previous position.</returns>
        public Single NthPrevious(string key, uint value)
        {
            try
            {
                // The int Count and the uint value are compared as long. Below int.MaxValue the
                // position is Count - (value + 1), as in the int overload: with 4 entries, value 1
                // gives position 2.
                if (this.resultData[key].Count > value)
                {
                    return this.resultData[key].ElementAt(this.resultData[key].Count - ((value < int.MaxValue) ? (int)(value + 1) : (int)value)).Result;
                }

                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// This is used to clear Result Data.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                lock (this.resultData)
                {
                    if (this.resultData != null)
                    {
                        // The counters restart at 1, not 0: BackupLastData uses fixedIndex - 1 as
                        // a list position, and brick indices count from 1.
                        this.index = this.fixedIndex = 1;
                        foreach (var result in this.resultData.Values)
                        {
                            result.Clear();
                        }

                        foreach (var result in this.dicResultData.Values)
                        {
                            result.Clear();
                        }

                        // fixedResultData is static, so its lists are emptied for every instance
                        // that uses it.
                        foreach (var result in fixedResultData.Values)
                        {
                            result.Clear();
                        }

                        foreach (var result in this.updatingResultData.Values)
                        {
                            result.Clear();
                        }
                    }
                }

                runningBase = 0;
                rOpen = 0;
                rClose = 0;
                rHigh = 0;
                rLow = 0;
                noOfcandle = 0;
                prevClose = 0;
                this.runningBase = this.prevClose = this.rOpen = this.rHigh = this.rLow = this.rClose = 0;
                // Both trends go back to null, so the first brick-sized move of the next rebuild
                // sets the direction.
                this.preTrend = this.isUptrend = null;
                this.HasResultData = false;
                // lstRenkoGDI is emptied together with resultData so the two stay aligned by
                // position.
                this.lstRenkoGDI.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Indicator Failed, error_msg = " + ex.ToString());
            }
        }
       #endregion
    }
}
