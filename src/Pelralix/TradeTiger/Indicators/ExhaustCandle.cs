/*
 * Computes a band study over chart bars. An inner MovingAverage study gives the middle line. The
 * upper and lower lines sit at that average plus or minus Deviation times a standard deviation of
 * the last AvgPeriod input values, and an "Arrow" series holds 1 or 0 flags. The parameter
 * properties mirror each value into the Parameter bag; ValidateParamter reads them back and builds
 * the inner average, which is created nowhere else, so it must run before any calculation. Bars
 * come in through AddData and Calculate (full replay or last bar only) and UpdateData (revise the
 * latest bar), and every result is tagged with the running index. After each calculation the
 * output of StudyHelper.CloneResults is kept as lastResultData.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.Global;
using System.Drawing;

using System.ComponentModel;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
	/// <summary>
	/// The result stores and the bar list are NonSerialized, so they are null after
	/// deserialization; the ResultData getter and ClearResultData check for null before using
	/// resultData.
	/// </summary>
	[Serializable]
public  class ExhaustCandle:IStudy
{
#region Constructors.
	public ExhaustCandle()
	{
	try
        {
            // The lower band is stored under this study's key ("ExhaustCandle") rather than under
            // a band name, so the four series are UpperBand, the key, Middle and Arrow. Any
            // exception is logged and not rethrown.
            this.Study = Constants.StudyType.ExhaustionCandle;
	this.key = "ExhaustCandle";
	this.displayname = "Exhaust Candle";

		this.param = new Parameters();

	this.data = new List<GraphDataItem>();

    this.resultData = new Dictionary<string, List<ResultData>>();
    this.resultData.Add("UpperBand", new List<ResultData>());
        this.resultData.Add(key, new List<ResultData>());
        this.resultData.Add("Middle", new List<ResultData>());
        this.resultData.Add("Arrow", new List<ResultData>());

	    // Index-keyed stores for the same four series; CustomAppendCalculate looks entries up here
	    // by index and adds Arrow entries by index.
	    this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
        this.dicResultData.Add("UpperBand", new Dictionary<int, ResultData>());
        this.dicResultData.Add("Middle", new Dictionary<int, ResultData>());
        this.dicResultData.Add("Arrow", new Dictionary<int, ResultData>());
        this.dicResultData.Add(key, new Dictionary<int, ResultData>());
}

	catch(System.Exception exp)
        {
            GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.ExhaustCandle()"+"Exception=>"+exp.ToString());
        }
	}
#endregion



	#region Properties
	[Browsable(false)]
	public  Dictionary<string, Dictionary<int, ResultData>> dicResultData
	{
	get
	{
	return this.dicResultDataInstance;
	}
	set
	{
	this.dicResultDataInstance = value;
	}

	}

        public Color ToolColor
        {
            get { return this.col; }
            set
            {
                this.col = value;
            }
        }

        public float UpBandPercentage
        {
            get { return this.upBandPercentage; }
            set
            {
                // Out-of-range input is not rejected but replaced. For example, setting 150 stores
                // 15 and also writes 15 into the Parameter bag.
                if (value < 0 || value > 100)
                {
                    value = 15;
                }
                this.upBandPercentage = value;
                this.Parameter.SetValue("UpBandPercentage", value);
            }
        }

        public float LowerBandPercentage
        {
            get { return this.lowerBandPercentage; }
            set
            {
                // Same rule as UpBandPercentage: any value outside 0..100 becomes 15.
                if (value < 0 || value > 100)
                {
                    value = 15;
                }
                this.lowerBandPercentage = value;
                this.Parameter.SetValue("LowerBandPercentage", value);
            }
        }

        public bool IsBolingerBandVisible
        {
            get { return this._IsBolingerBandVisible; }
            set
            {
                this._IsBolingerBandVisible = value;
                this.Parameter.SetValue("IsBolingerBandVisible", value);
            }
        }

	[Browsable(false)]
public  string StudyKey
{
get
{
	return this.key;
}

}

[Browsable(false)]
public  string DisplayName
{
get
{
	return this.displayname;
}

}

[Browsable(false)]
public  Parameters Parameter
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
	public  List<GraphDataItem> Data
	{
		get
		{
			return this.data;
		}
	}

	public void AddData(List<GraphDataItem> dataItem)
	{
	try
	{
      // Replaces the whole bar list and resets all results (the index goes back to 1) but computes
      // nothing; Calculate() must be called to rebuild the series.
      lock(this.data)
      {

		  this.data.Clear();
		this.data.AddRange(dataItem);
		this.ClearResultData();
	}
	}
      catch(System.Exception exp)
	{
	 GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.AddData()"+"Exception=>"+exp.ToString());
	}
	}

	[Browsable(false)]
	public  Dictionary<string, List<ResultData>> ResultData
	{
	get
	{
		// Returns what StudyHelper.CloneResults builds from the live results, or an empty
		// dictionary when resultData is null (after deserialization).
		Dictionary<string, List<ResultData>> retData = new  Dictionary<string, List<ResultData>>();
		if(this.resultData !=null)
		{
		retData= StudyHelper.CloneResults(this.resultData);
		}
		return retData;
	}
	}

        [Browsable(false)]
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> retData = new Dictionary<string, List<ResultData>>();
                if (this.lastResultData != null)
                {
                    retData = StudyHelper.CloneResults(this.lastResultData);
                }
                return retData;
            }
        }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        [Browsable(false)]
        public Constants.StudyType Study { get; set; }


        [Browsable(false)]
        public bool HasResultData { get; private set; }
	#endregion

	#region Implementation.

	[Category("Parameters")]
	[DisplayName("Avg Type")]
	public  Constants.AverageType AvgType
	{

	get
	{
	return this.studyType ;
	}
	set
	{

        this.studyType = value  ;
        this.Parameter.SetValue("AvgType", value);
	}

	}

	[Category("Parameters")]
	[DisplayName("Avg Period")]
	[Description("Value should be Min 2 to Max 1000")]
	public  uint AvgPeriod
	{
	get
	{
	return this.period;
	}
	set
	{
        // Out-of-range input keeps the previous period. For example, with period 20, setting 1 or
        // 1001 leaves 20.
        if (value < 2 || value > 1000)
        {
            value = this.period;
        }

	this.period = value  ;
	this.Parameter.SetValue("AvgPeriod", value);

	}
	}

        [Category("Parameters")]
        [Description("Value should be Min 0.1 to Max 100")]
        public float Deviation
	{
		get
		{
		return this.deviation;
		}
		set
		{

            // Values outside 0.1..100 keep the previous deviation instead of being clamped.
            if (value < 0.1 || value > 100)
            {
                value = this.deviation;
            }

		this.deviation = value ;
		this.Parameter.SetValue("Deviation", value);
		}
	}


	[Category("Parameters")]
	[TypeConverter(typeof(PredefineMinuteConverter))]
	public  string Input
	{

	get
	{
	return this.input ;
	}
	set
	{
	this.input = value  ;
	this.Parameter.SetValue("Input", value);
	}


	}

	[Browsable(false)]
	public  string ProcessKey
	{
	get;set;
	}

[Browsable(false)]
         public Constants.DisplayType DisplayType
        {
        get
        {
        return Constants.DisplayType.OnChart;
        }

        }

	public bool IsProcessKey(string key)
	{
	// Checks the last stored output; before any calculation LastResultData is empty, so this
	// returns false.
	return this.LastResultData.ContainsKey(key);
	}

	public float NthPrevious(string key, int value)
	{
	try
        {

        // value counts back from the newest entry: 0 gives the last entry, and 1 gives the one
        // before it. For example, with 5 entries and value 1, element 3 is returned. An unknown
        // key throws inside the try and yields 0.
        if(this.resultData[key].Count > value)
        {
        return this.resultData[key].ElementAt<ResultData>(this.resultData[key].Count-(value+1)).Result;
        }
        return 0;

        }
        catch(System.Exception exp)
        {
        GeneralEvents.Reference.RaiseOnLogger(this, exp.ToString() ?? "");

        return 0;
        }

	}

	[Browsable(false)]
	public  string StudyName
 	{
	get
	{
	System.Text.StringBuilder strStudyName = new System.Text.StringBuilder();

	try
        {

		strStudyName.Append(" Exhaust Candle");

	}
	catch(System.Exception exp)
        {
        GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.StudyName" + exp.ToString());

        }
	return strStudyName.ToString();
	}
	}

	public float LastValue(string key)
	{
	try
	{
	// Returns 0 both for an empty series and for an unknown key (logged).
	if(this.resultData[key].Count > 0)
	{
	return this.resultData[key][this.resultData[key].Count -1].Result;
	}
	return 0;

	}
	catch(System.Exception exp)
        {
                GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.LastValue()" + exp.ToString());
        return 0;
        }
	}


	[Browsable(false)]
	public float MinValue
	{
	get
	{
	// Covers the lower band only. Enumerable.Min throws on an empty series, and nothing here
	// catches it.
	return this.resultData[this.key].Min(rData => rData.Result);

	}
	}

	[Browsable(false)]
	public float MaxValue
	{
	get
	{
	return this.resultData[this.key].Max(rData => rData.Result);

	}
	}

        public void AddData(GraphDataItem graphDataItem)
        {
        try
        {
                // Only the append is under the lock; the calculation and the index step run
                // outside it.
                lock(this.data)
                {

		this.data.Add(graphDataItem);
                }

			// AppendCalculate tags the new results with the current index, and only then is the
			// index advanced, so the first bar after a reset carries index 1.
			this.AppendCalculate(graphDataItem);
                Interlocked.Increment(ref this.index);
        }
        catch(System.Exception exp)
        {
                GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.AddData()"+"Exception=>"+exp.ToString());
        }
        }

        public float GetValueAt(string dateTime)
        {
            // Always returns 0 whatever the argument.
            return 0;
        }

public bool ValidateParamter()
{
try
{
// These windows are sized with the period held before it is read back from Parameter below.
this.temp = new List<float>((int)this.period);
this.tempAverage = new List<float>((int)this.period);
this.input = (string)Parameter.GetValue("Input");
this.period = Convert.ToUInt32(Parameter.GetValue("AvgPeriod").ToString());
this.studyType = (Constants.AverageType )Parameter.GetValue("AvgType");
this.deviation = Convert.ToSingle(Parameter.GetValue("Deviation").ToString());
// UpBandPercentage is read back only when its stored value is a non-empty string;
// LowerBandPercentage and IsBolingerBandVisible are not read back here.
if (!string.IsNullOrEmpty(Parameter.GetValue("UpBandPercentage").ToString()))
{
this.upBandPercentage =
Convert.ToSingle(Parameter.GetValue("UpBandPercentage").ToString());
}
// A fresh inner average is built each time with the same period, type and input, so any averaging
// state it held before is dropped.
this.MvgAvg=new MovingAverage();
this.MvgAvg.Parameter.SetValue("AvgPeriod",this.period);
this.MvgAvg.Parameter.SetValue("AvgType",this.studyType);
this.MvgAvg.Parameter.SetValue("Input",this.input);
this.MvgAvg.ValidateParamter();

}
catch(System.Exception exp)
{
	GeneralEvents.Reference.RaiseOnLogger(this,"ExhaustCandle.ValidateParameter"+"Exception=>"+exp.ToString());

}
// Returns true even when reading a parameter failed; the failure only appears in the log.
return true;
}

public void Calculate()
{
  try
  {
    lock( data)
    {
        // ClearResultData resets the index to 1, and AppendData then replays every bar in order.
        // This gives the same series as feeding the bars one at a time after a reset.
        this.ClearResultData();
    if(this.data.Count > 0)
    {
      this.data.ForEach(AppendData);
       // Set only when at least one bar exists; with an empty list HasResultData stays false from
       // the clear.
       this.HasResultData= true;
    }

	}

    lock (this.resultData)
    {
        this.lastResultData = this.ResultData;
    }

  }
  catch(System.Exception exp)
  {
        GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.Calculate()"+"Exception=>"+exp.ToString());
        // HasResultData is cleared here, so GetMinMaxValue returns its sentinels after a failed
        // run.
        this.HasResultData=false;
  }
}

        private void AppendCalculate(GraphDataItem gItem)
        {
            try
            {
                // The bar is always fed to the inner average and to the input window, even when no
                // average exists yet. Bars before the first average get no entry in any of the
                // four series.
                this.MvgAvg.AddData(gItem);
                this.temp.Add(gItem.GetValueByName(this.input));
                // temp is a sliding window of at most period input values; the oldest value is
                // dropped first.
                if (this.temp.Count > this.period)
                    this.temp.RemoveAt(0);
                if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                {
                    float average = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                    // tempAverage gains one entry per bar that has an average and is never
                    // trimmed.
                    this.tempAverage.Add(average);
                    int localPeriod = (int)period;
                    // GetRange needs at least period values in temp; with fewer it throws, the
                    // catch logs it, and that bar gets no band entries. Example with period 3,
                    // inputs 10, 11, 12 and average 11: sd = sqrt((1+0+1)/3) ≈ 0.8165, so with
                    // deviation 2 the bands are about 12.633 and 9.367.
                    float sd = CalculateStdDev(this.tempAverage.Last(), this.temp.GetRange(this.temp.Count - localPeriod, localPeriod));
                    float lowerBandValue = average - sd * this.deviation;
                    float upperBandValue = average + sd * this.deviation;

                    lock (this.resultData["UpperBand"])
                    {
                        this.resultData["UpperBand"].Add(new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, upperBandValue, false, 0.0f));
                    }
                    lock (this.resultData[this.key])
                    {
                        this.resultData[this.key].Add(new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, lowerBandValue, false, 0.0f));
                    }
                    lock (this.resultData["Middle"])
                    {
                        this.resultData["Middle"].Add(new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, average, false, 0.0f));
                    }

                    // Read back from the series just written, so this equals upperBandValue.
                    float highestValue = 0.0f;
                    lock (this.resultData["UpperBand"])
                    {
                        highestValue = this.resultData["UpperBand"].Last().Result;
                    }

                    // The flag is set when the close is above the upper band by more than
                    // UpBandPercentage percent of the band. For example, with upper 100, close 120
                    // and 15 percent: 20 > 15, so the arrow is 1.
                    if ((gItem.CPrice - highestValue) / highestValue * 100 > this.UpBandPercentage)
                    {
                        lock (this.resultData["Arrow"])
                        {
                            this.resultData["Arrow"].Add(new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, 1, false, 0.0f));
                        }
                    }
                    else
                    {
                        lock (this.resultData["Arrow"])
                        {
                            this.resultData["Arrow"].Add(new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, 0.0f, false, 0.0f));
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.AppendCalculate()" + "Exception=>" + ex.StackTrace + "++++>" + ex.Message);
            }
        }


        private void CustomAppendCalculate( GraphDataItem gItem)
        {
            try
            {
                // Revises the newest bar instead of appending one: the inner average is updated,
                // and the last window slot and the last average are overwritten. temp and
                // tempAverage keep their lengths.
                this.MvgAvg.UpdateData(gItem);
                this.temp[(int)this.period-1] = gItem.GetValueByName(this.input);
                if (this.MvgAvg.ResultData[this.MvgAvg.StudyKey].Count > 0)
                {
                    float average = this.MvgAvg.LastValue(this.MvgAvg.StudyKey);
                    this.tempAverage[this.tempAverage.Count - 1] = average;
                    int localPeriod = (int)period;
                    float sd = CalculateStdDev(this.tempAverage.Last(), this.temp.GetRange(this.temp.Count - localPeriod, localPeriod));
                    float lowerBandValue = average - sd * this.deviation;
                    float upperBandValue = average + sd * this.deviation;
                    ResultData exVal;

                    // upperband
                    lock (this.resultData["UpperBand"])
                    {
                        // The Check*BandDateTime filters match Index == index - 1. Because the
                        // index is advanced after each append, that is the most recently appended
                        // bar.
                        exVal = this.resultData["UpperBand"].FirstOrDefault(this.CheckUpBandDateTime);
                    }
                    if (exVal != null)
                    {
                        exVal.Time = gItem.Date.ToString() + "++++>" + gItem.Time;
                        exVal.Result = upperBandValue;
                    }

                    // The Dictionary indexer throws KeyNotFoundException when no entry has index -
                    // 1. The catch below logs this and ends the update there.
                    exVal = this.dicResultData["UpperBand"][this.index - 1];
                    if (exVal != null)
                    {
                        exVal.Time = gItem.Date.ToString() + "++++>" + gItem.Time;
                        exVal.Result = upperBandValue;
                    }

                    // lowerband
                    lock (this.resultData[key])
                    {
                        exVal = this.resultData[key].FirstOrDefault(this.CheckDownBandDateTime);
                    }
                    if (exVal != null)
                    {
                        exVal.Time = gItem.Date.ToString() + "++++>" + gItem.Time;
                        exVal.Result = lowerBandValue;
                    }

                    exVal = this.dicResultData[key][this.index - 1];
                    if (exVal != null)
                    {
                        exVal.Time = gItem.Date.ToString() + "++++>" + gItem.Time;
                        exVal.Result = lowerBandValue;
                    }

                    // Middle Band
                    lock (this.resultData["Middle"])
                    {
                        exVal = this.resultData["Middle"].FirstOrDefault(this.CheckMiddleBandDateTime);
                    }
                    if (exVal != null)
                    {
                        exVal.Time = gItem.Date.ToString() + "++++>" + gItem.Time;
                        exVal.Result = average;
                    }

                    exVal = this.dicResultData["Middle"][this.index - 1];
                    if (exVal != null)
                    {
                        exVal.Time = gItem.Date.ToString() + "++++>" + gItem.Time;
                        exVal.Result = average;
                    }

                    // arrow Value


                    float aboveBand = 0.0f;
                    float belowBand = 0.0f;
                    // Calculate above and below BandPercentage
                    aboveBand = (gItem.CPrice - upperBandValue) / gItem.CPrice * 100;
                    belowBand = (gItem.CPrice - lowerBandValue) / gItem.CPrice * 100;
                    // Also flags a close below the lower band by more than LowerBandPercentage
                    // percent of the close. For example, with close 80 and lower 100, belowBand is
                    // -25, which is under -15.
                    if ((aboveBand > this.UpBandPercentage) || (belowBand < this.LowerBandPercentage * -1))
                    {
                        lock (this.resultData["Arrow"])
                        {
                            // Unlike the bands, the arrow is added rather than replaced, and it is
                            // tagged with the current index, one past the revised bar.
                            this.resultData["Arrow"].Add(new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, 1, false, 0.0f));
                        }
                        lock (this.dicResultData["Arrow"])
                        {
                            // Dictionary.Add throws ArgumentException if this index already has an
                            // arrow, for example when UpdateData runs twice without a new bar in
                            // between.
                            this.dicResultData["Arrow"].Add(this.index, new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, 1, false, 0.0f));
                        }
                    }
                    else
                    {
                        lock (this.resultData["Arrow"])
                        {
                            this.resultData["Arrow"].Add(new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, 0.0f, false, 0.0f));
                        }
                        lock (this.dicResultData["Arrow"])
                        {
                            this.dicResultData["Arrow"].Add(this.index, new ResultData(this.index, gItem.Date.ToString() + "++++>" + gItem.Time, 0.0f, false, 0.0f));
                        }
                    }


                }

            }
            catch (System.Exception exp)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.CustomAppendCalculate()" + "Exception=>" + exp.ToString());
            }
        }

        /// <summary>
        /// using standred dev
        /// </summary>
        private float CalculateStdDev(float average, List<float> values)
        {
            try
            {
                // Squared distances are taken from the supplied moving average, not from the mean
                // of values, and the sum is divided by period (population form).
                double ret = 0;
                values.ForEach(val => ret += (val - average) * (val - average));
                ret = ret / period;
                ret = Math.Sqrt(ret);

                // The double is narrowed to float through its string form; any failure returns 0.
                return Convert.ToSingle(ret.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.CalculateStdDev()" + "Exception=>" + ex.ToString());
                return 0;
            }
        }

public void Plot()
{

}

public void Calculate(bool lastData)
{
try
{

	// The last-bar path assumes the newest bar is already in data. It computes only that bar and
	// advances the index, but leaves HasResultData unchanged.
	if(lastData==true)
	{
	if(this.data.Count >0)
	{
        GraphDataItem gItem=null;

        lock (this.data)
        {
            gItem = this.data.Last<GraphDataItem>();
        }
	this.AppendCalculate(gItem);
        Interlocked.Increment(ref this.index);
	}
        }

	else
	{
	this.Calculate();
	}

// The full path in Calculate() already stores this; it is stored again here for both branches.
lock (this.resultData)
{
this.lastResultData = this.ResultData;
}

}
catch(System.Exception exp)
{
GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.Calculate()"+"Exception=>"+exp.ToString());
}

}

public List<ResultData> MinValueData()
{
try
{
	// Returns every lower-band entry equal to the series minimum (ties included). The minimum is
	// recomputed for each entry tested. Returns null on error, including an empty series.
	return this.resultData[this.key].Where(this.CheckMinDateTime).ToList();
}
catch(System.Exception exp)
{
	GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.MinValueData()" + exp.ToString());
	return null;
}
}

public List<ResultData> MaxValueData()
{
try
{
	// Same as MinValueData but for the maximum; null on error.
	return this.resultData[this.key].Where(this.CheckMaxDateTime).ToList();
}
catch(System.Exception exp)
{
	GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.MinValueData()" + exp.ToString());
	return null;
}
}

public void ClearResultData()
{
try
{
	if(this.resultData != null)
	{
	// The existing lists are emptied before being replaced, so any reference still held to an old
	// list sees it empty. Arrow is emptied but keeps its list object.
	foreach(List<ResultData> rData in this.resultData.Values)
	rData.Clear();
	this.index=1;



	// The dictionaries for the three bands are replaced, but the Arrow dictionary is not, so its
	// index-keyed entries survive a clear.
	this.resultData["UpperBand"] = new List<ResultData>();
	this.resultData[key] = new List<ResultData>();
	this.resultData["Middle"] = new List<ResultData>();

	this.dicResultData["UpperBand"] = new Dictionary<int, ResultData>();
	this.dicResultData[key] = new Dictionary<int, ResultData>();
	this.dicResultData["Middle"] = new Dictionary<int, ResultData>();

	if (this.MvgAvg != null)
	{
	// Hands the inner average an empty list so its bars and results restart with this study's.
	this.MvgAvg.AddData(new List<GraphDataItem>());
	}
	this.temp = new List<float>();
	this.tempAverage = new List<float>();

        // A period of 0 (the field default before any setter runs) becomes 1, so CalculateStdDev
        // never divides by zero and GetRange always gets a positive count.
        period = period == 0 ? 1 : period;


	}
	this.HasResultData=false;
}
catch(System.Exception exp)
{
GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.ClearResultData()" + exp.ToString());
}
}


	[Browsable(false)]
	public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
	{
		// -9999 in both outputs means there are no results, or no Arrow entries in range.
		minVal = -9999;
		maxVal = -9999;
        List<float> minMaxBands = new List<float>();
        Dictionary<string, List<ResultData>> lData = new Dictionary<string, List<ResultData>>();
        if (!this.HasResultData)
			return;
        lock (this.resultData)
        {
            // Works on the output of CloneResults taken under the lock, so the loop below does not
            // enumerate the live dictionary.
            lData = StudyHelper.CloneResults(this.resultData);
        }
        foreach (KeyValuePair<string, List<ResultData>> resultData in lData)
		{
			try
			{
				if (resultData.Value.Count <= 0) continue;
                // Only the Arrow series feeds the range, so the results lie within the flag values
                // 0 and 1.
                if (resultData.Key == "Arrow")
                {
                    lock (resultData.Value)
                    {
                        // The index range is inclusive and extends one past endIndex. For example,
                        // start 5 and end 10 take indexes 5 through 11.
                        List<ResultData> rData = (from data in resultData.Value.ToList()
                                                  where data.Index >= startIndex && data.Index <= (endIndex + 1)
                                                  select data).ToList<ResultData>();
                        if (rData != null)
                        {
                            if (rData.Count() > 0)
                            {
                                minMaxBands.Add(rData.Min(obj => obj.Result));
                                minMaxBands.Add(rData.Max(obj => obj.Result));
                            }
                        }
                    }
                }
				
			}
			catch (System.Exception exp)
			{
				// A failure in one series is logged and the loop goes on to the next.
				GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.GetMinMaxValue()" + exp.ToString());
			}

		}
        if (minMaxBands.Count > 0)
        {
            minVal = minMaxBands.Min();
            maxVal = minMaxBands.Max();

        }

	}

public void UpdateData(GraphDataItem graphDataItem)
{
try
{

         lock(this.data)
         {
		// Neither data nor the index changes here; only the latest results are revised through
		// CustomAppendCalculate.
		this.CustomAppendCalculate(graphDataItem);
		this.HasResultData= true;
		}

        lock (this.resultData)
        {
            this.lastResultData = this.ResultData;
        }
}
catch(System.Exception exp)
{
	GeneralEvents.Reference.RaiseOnLogger(this, "ExhaustCandle.UpdateData()"+"Exception=>"+exp.ToString());
	this.HasResultData= false;
}

}

        #endregion
        private void AppendData(GraphDataItem gItem)
        {
            // Used by Calculate() through ForEach: the same calculate-then-advance order as
            // AddData, without adding to data.
            this.AppendCalculate(gItem);
            Interlocked.Increment(ref this.index);
        }

        private bool CheckUpBandDateTime(ResultData rData)
        {
            return (rData.Index == this.index -1);
        }

        private bool CheckDownBandDateTime(ResultData rData)
        {
            return (rData.Index == this.index -1);
        }

        private bool CheckMiddleBandDateTime(ResultData rData)
        {
            return (rData.Index == this.index - 1);
        }

        private bool CheckMinDateTime(ResultData rData)
        {
           // The minimum of the whole lower-band series is recomputed for every entry tested.
           float min =  this.resultData[this.key].Min(obj => obj.Result);
           return rData.Result == min;
        }

        private bool CheckMaxDateTime(ResultData rData)
        {
            float max = this.resultData[this.key].Max(obj => obj.Result);
            return rData.Result == max;
        }

        #region Private Variables.
        /// <summary>
        /// key names the study and its lower-band series; displayname is the label that DisplayName
        /// returns.
        /// </summary>
        private string key, displayname;
        private Parameters param;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> resultData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicResultDataInstance;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;
        /// <summary>
        /// The inner moving average that supplies the middle line; it exists only after
        /// ValidateParamter.
        /// </summary>
        private IStudy MvgAvg;

        private string input;
	/// <summary>
	/// temp holds at most period recent input values; tempAverage holds every average produced so
	/// far.
	/// </summary>
	private List<float> temp;
        private List<float> tempAverage;

	private Constants.AverageType studyType;
	private uint period;
	private float deviation;

        private Color col;

        private float upBandPercentage;
        private float lowerBandPercentage;
        private bool _IsBolingerBandVisible;
	[NonSerialized]
	private List<GraphDataItem> data = new List<GraphDataItem>();
        /// <summary>
        /// Running bar counter: it starts at 1, returns to 1 on every ClearResultData and goes up
        /// by one after each appended bar.
        /// </summary>
        private int index = 1;
        #endregion

}

}
