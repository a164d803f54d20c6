/*
 * Computes a TRIX oscillator and its signal line over a list of price bars and keeps both series
 * for a chart. Each bar goes through three chained exponential moving averages of length Period.
 * The bar-to-bar change of the third average is expressed in percent and multiplied by a further
 * 100. That value feeds a fourth average that uses AvgPeriod and AvgType. ValidateParamter must
 * run before any data is processed, because it builds the four averages. The shared counter
 * `index` tags each output with its bar position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using PredefineMinuteConverter = Pelralix.TradeTiger.WpfChart.Tools.ToolConstants.PredefineMinuteConverter;

namespace Pelralix.TradeTiger.Indicators
{
	[Serializable()]
	public class TRIX : IStudy
	{
	   
		/// <summary>
		/// Backing fields for the public parameter properties; each setter also writes its value
		/// into Parameter, so both stay in step.
		/// </summary>
		private string input;
		private int period;
		private int avgperiod;
		private AverageType avgtype;
		 /// <summary>
		 /// Result keys for the oscillator line and its average line; TrixLine also becomes
		 /// StudyKey.
		 /// </summary>
		 string TrixLine = "TRIX";
		string TrixAvgLine = "TrixAvg";
		/// <summary>
		/// Both result keys are created up front in both stores, so later lookups by key find an
		/// empty collection instead of throwing.
		/// </summary>
		public TRIX()
		{        
			Study = StudyType.TRIX;
			StudyKey = TrixLine;
            Parameter = new Parameters();
            this._data = new List<GraphDataItem>();
			resultData = new Dictionary<string, List<ResultData>>();
			resultData.Add(StudyKey, new List<ResultData>());
			resultData.Add(TrixAvgLine, new List<ResultData>());

            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
              dicResultData.Add(StudyKey, new Dictionary<int, ResultData>());
               dicResultData.Add(TrixAvgLine, new Dictionary<int, ResultData>());
			}
        [Browsable(false)]
		public string StudyKey { get; private set; }
		[Browsable(false)]
		public Parameters Parameter { get; set; }
		[Browsable(false)]
        public List<GraphDataItem> Data
        {
            get
            {
                return _data;
            }
        }
		/// <summary>
		/// Replaces the whole bar list and empties all results without recalculating; Calculate has
		/// to run afterwards to fill them again.
		/// </summary>
		public void AddData(List<GraphDataItem> dataItems)
		{
			try
			{
				lock (Data)
				{
					Data.Clear();
					Data.AddRange(dataItems);
					// Clearing also rebuilds the moving-average chain when it already exists, so
					// no state from the earlier bars carries over.
					ClearResultData();
				}
			}
			catch (Exception ex)
			{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString("Error in AddData:") + ex.ToString()); }
		}
		[NonSerialized]
		private Dictionary<string, List<ResultData>> resultData;
		[Browsable(false)]
		public Dictionary<string, List<ResultData>> ResultData
		{
			get
			{
				Dictionary<string, List<ResultData>> ret = new Dictionary<string, List<ResultData>>();
				if (resultData != null)
				{
					//It may cause issue on graph calculation if there is two result data object so keep clone of that before send to graph
					ret = StudyHelper.CloneResults(resultData);
				}
				return ret;
			}
		}
		[NonSerialized]
		private Dictionary<string, List<ResultData>> lastResultData;
		[Browsable(false)]
		public Dictionary<string, List<ResultData>> LastResultData
		{
			get
			{
				Dictionary<string, List<ResultData>> ret = new Dictionary<string, List<ResultData>>();
				if (lastResultData != null)
				{
					//It may cause issue on graph calculation if there is two result data object so keep clone of that before send to graph
					ret = StudyHelper.CloneResults(lastResultData);
				}
				return ret;
			}
		}
        /// <summary>
        /// Mirrors resultData but keyed by bar index, which lets UpdateSingleData find the last
        /// entry directly.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> dicdataResult;
        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
        {
            get
            {
                return dicdataResult;
            }
            set
            {
                dicdataResult = value;
            }
        }
		[Browsable(false)]
		public string StudyName
		{
			get
			{
				StringBuilder strBuilder = new StringBuilder();
				// Average type by its first letter, then AvgPeriod, then Period; with Exponential,
				// 9 and 15 this gives TRIX(E,9,15,<input>).
				strBuilder.Append("TRIX").Append("(").Append(AvgType.ToString().Substring(0, 1)).Append(",").Append(AvgPeriod).Append(",").Append(Period).Append(",").Append(Input).Append(")");
				return Convert.ToString(strBuilder);
			}
		}
		[Browsable(false)]
		public string DisplayName
		{
			get
			{

				return "TRIX";
			}
		}
		[Browsable(false)]
		public string ProcessKey
		{
			get;
			set;
		}
		[Category("Parameters")]
		[TypeConverter(typeof(PredefineMinuteConverter))]
		[Description("Input")]
		public string Input
		{
			get
			{
				return input;
			}

			set
			{
				input = value;
				Parameter.SetValue("Input", value);
			}
		}
		[Category("Parameters")]
		[Description("Period")]
		public int Period
		{
			get
			{
				return period;
			}

			set
			{
				period = value;
				Parameter.SetValue("Period", value);
			}
		}
		[Description("Average period")]
		[Category("Parameters")]
		public int AvgPeriod
		{
			get
			{
				return avgperiod;
			}

			set
			{
				avgperiod = value;
				// The key "AVGperiod" has to match the one ValidateParamter reads back.
				Parameter.SetValue("AVGperiod", value);
			}
		}
		[Category("Parameters")]
		[Description("Average type")]
		public AverageType AvgType
		{
			get
			{
				return avgtype;
			}

			set
			{
				avgtype = value;
				Parameter.SetValue("AverageType", value);
			}
		}
		public bool IsProcessKey(string key)
		{
			return ProcessKey == key;
		}
		/// <summary>
		/// Counts back from the newest entry: value 0 gives the last result and 1 the one before
		/// it. An unknown key throws inside the try and yields 0.
		/// </summary>
		public float NthPrevious(string key, int value)
		{
			try
			{
				// When the list holds no more than `value` items, 0 is returned.
				if (resultData[key].Count > value)
				{
					return resultData[key].ElementAt((resultData[key].Count - 1) - value).Result;
				}
				else
				{
					return 0;
				}
			}
			catch (Exception ex)
			{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString("Error in NthPrevious: ") + ex.ToString()); return 0; }
		}
		[Browsable(false)]
		public DisplayType DisplayType
		{
			get
			{
				return DisplayType.OffChart;
			}


		}
		[Browsable(false)]
		public StudyType Study
		{
			get;
			set;
		}
		/// <summary>
		/// An unknown key is caught and logged, and 0 is returned.
		/// </summary>
		public float LastValue(string key)
		{
			try
			{
				if (resultData[key].Count > 0)
				{
					return resultData[key][resultData[key].Count - 1].Result;
				}
				else
				{
					return 0;
				}
			}
			catch (Exception ex)
			{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString(ex) ?? ""); return 0; }
		}
		[Browsable(false)]
		public float MinValue
		{
			get
			{
			   // Covers only the oscillator line; on an empty list Enumerable.Min throws
			   // InvalidOperationException.
			   return resultData[StudyKey].Min(x => x.Result);
			}
		}
		[Browsable(false)]
		public float MaxValue
		{
			get
			{
			  return resultData[StudyKey].Max(x => x.Result);
			}
		}
		/// <summary>
		/// Always 0, whatever the argument.
		/// </summary>
		public float GetValueAt(string dateTime)
		{
			return 0;
		}
		[Browsable(false)]
		public bool HasResultData { get; private set; }
		[Browsable(false)]
		public string ErrorLog
		{
			get;
			set;
		}
		/// <summary>
		/// Full rebuild: resets the counter, empties the results, then feeds every bar through the
		/// chain in order so indexes run 1, 2, 3 and so on.
		/// </summary>
		public void Calculate()
		{
			lock (Data)
			{
				index = 1;  
				ClearResultData();
				Data.ForEach(x => { CalculateSingleData(x); index++; });
				HasResultData = true;
			}
			lock (resultData)
			{
				// Stores a cloned snapshot through the ResultData getter, so readers of
				// LastResultData never share lists with the live results.
				lastResultData = ResultData;
			}
		}


        /// <summary>
        /// With lastData true, only the newest bar goes through the chain again, and index is not
        /// advanced.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    lock (Data)
                    {
                        // On an empty list Last throws; the outer catch logs the error and skips
                        // the snapshot.
                        GraphDataItem data = Data.Last();
                        CalculateSingleData(data);
                    }
                }
                else
                {
                    // Plot has no body, so this branch only refreshes the snapshot.
                    Plot();
                }
                lock (resultData)
                {
                    lastResultData = ResultData;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error in Calculate: " + ex);
            }
        }


        /// <summary>
        /// Reads the four parameters back from Parameter, then builds the four moving averages. Any
        /// cast or lookup failure is logged and returns false.
        /// </summary>
        public  bool ValidateParamter()
        {                                    
            try
                {
                Input = (string)Parameter.GetValue("Input");
                Period = (int)Parameter.GetValue("Period");
                AvgPeriod = (int)Parameter.GetValue("AVGperiod");
                AvgType = (AverageType)Parameter.GetValue("AverageType");
                // The three smoothing stages always use Period and Exponential; AvgType does not
                // affect them.
                singleMvgAvg = new MovingAverage();
                bool x1 = singleMvgAvg.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType(Input, typeof(string))));
                bool x2 = singleMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), Convert.ChangeType(Period, typeof(int))));
                bool x3 = singleMvgAvg.Parameter.Add("AvgType", new Param(typeof(AverageType), Convert.ChangeType(AverageType.Exponential, typeof(AverageType))));
                bool x4 = singleMvgAvg.ValidateParamter();
                doubleMvgAvg = new MovingAverage();
                // The second and third stages receive items that carry only Result, so they are
                // configured with an input name different from the raw Input.
                bool x5 = doubleMvgAvg.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType("STUDY_RESULT_DATA", typeof(string))));
                bool x6 = doubleMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), Convert.ChangeType(Period, typeof(int))));
                bool x7 = doubleMvgAvg.Parameter.Add("AvgType", new Param(typeof(AverageType), Convert.ChangeType(AverageType.Exponential, typeof(AverageType))));
                bool x8 = doubleMvgAvg.ValidateParamter();

                tripleMvgAvg = new MovingAverage();
                bool x9 = tripleMvgAvg.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType("STUDY_RESULT_DATA", typeof(string))));
                bool x10 = tripleMvgAvg.Parameter.Add("AvgPeriod", new Param(typeof(int), Convert.ChangeType(Period, typeof(int))));
                bool x11 = tripleMvgAvg.Parameter.Add("AvgType", new Param(typeof(AverageType), Convert.ChangeType(AverageType.Exponential, typeof(AverageType))));
                bool x12 = tripleMvgAvg.ValidateParamter();

                // Only the signal line uses AvgPeriod and AvgType.
                AvgTRIX = new MovingAverage();
                bool x13 = AvgTRIX.Parameter.Add("Input", new Param(typeof(string), Convert.ChangeType("STUDY_RESULT_DATA", typeof(string))));
                bool x14 = AvgTRIX.Parameter.Add("AvgPeriod", new Param(typeof(int), Convert.ChangeType(AvgPeriod, typeof(int))));
                bool x15 = AvgTRIX.Parameter.Add("AvgType", new Param(typeof(AverageType), Convert.ChangeType(AvgType, typeof(AverageType))));
                bool x16 = AvgTRIX.ValidateParamter();
                // The flags x1 through x16 are not inspected; true is returned whenever no
                // exception occurs.
                return true;
            }
            catch (Exception ex)
             {
                GeneralEvents.Reference.RaiseOnLogger(this, "Error occurred while validating parameter for MACD" + ex);
                return false;
             }
        }
        
     /// <summary>
     /// 1-based position of the next bar to be added. Calculate resets it, while
     /// AddData(GraphDataItem) and Calculate advance it after each bar.
     /// </summary>
     int index = 1;
     [NonSerialized]
     List<GraphDataItem>  _data = new List<GraphDataItem>();
		/// <summary>
		/// Appends one bar and computes its results at once.
		/// </summary>
		public void AddData(GraphDataItem data)
		{
			try
			{	lock(Data)
				{
				   Data.Add(data);
				   CalculateSingleData(data);
                   // Incremented after the calculation, so the new results carry the old value;
                   // after three bars the entries hold 1..3 and index is 4.
                   index++;             
				}
			}
			catch (Exception ex)
			{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString("Error in AddData:") + ex.ToString()); }
		}
		/// <summary>
		/// Replaces the newest bar in place, for example a still-forming candle, and recomputes its
		/// results without adding new entries. On an empty list nothing changes and the snapshot is
		/// not refreshed.
		/// </summary>
		public void UpdateData(GraphDataItem data)
		{
			try
			{
				lock (Data)
				{
					if (Data.Count > 0)
					{
						Data[Data.Count - 1] = data;
						UpdateSingleData(data);
						HasResultData = true;
					}
				}
				// On an exception HasResultData becomes false, which also makes GetMinMaxValue
				// return its defaults until the next successful update.
				if (HasResultData)
				{
					lock (resultData)
					{
						lastResultData = ResultData;
					}
				}

				}
			catch (Exception ex)
			{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString("Error in UpdateData:")  + ex.ToString()); HasResultData =false; }
		}
		public void Plot()
		{
		}
		IStudy singleMvgAvg;
		IStudy doubleMvgAvg;
		IStudy tripleMvgAvg;
		IStudy AvgTRIX;
		decimal triMvgAvgRes;
		private decimal TrixVal;
		private decimal prevTripleRes;

		/// <summary>
		/// Passes one bar through the three averages in sequence. Each stage receives the newest
		/// result of the stage before it, and a stage is only fed once that earlier stage has
		/// produced output. Any exception is logged and the bar yields no output.
		/// </summary>
		public void CalculateSingleData(GraphDataItem data)
		{
			try
			{ 
				
				singleMvgAvg.AddData(data);
				
				if (singleMvgAvg.ResultData[singleMvgAvg.StudyKey].Count > 0)
				{
					GraphDataItem x = new GraphDataItem();
					x.Result = singleMvgAvg.ResultData[singleMvgAvg.StudyKey][singleMvgAvg.ResultData[singleMvgAvg.StudyKey].Count - 1].Result;
					doubleMvgAvg.AddData(x);
					if (doubleMvgAvg.ResultData[doubleMvgAvg.StudyKey].Count > 0)
					{
						GraphDataItem y = new GraphDataItem();
						y.Result = doubleMvgAvg.ResultData[doubleMvgAvg.StudyKey][doubleMvgAvg.ResultData[doubleMvgAvg.StudyKey].Count - 1].Result;
						tripleMvgAvg.AddData(y);
						// At least two third-stage results are needed, because the oscillator
						// compares the newest one with the one before it.
						if (tripleMvgAvg.ResultData[tripleMvgAvg.StudyKey].Count > 1)
						{
							triMvgAvgRes = Convert.ToDecimal(tripleMvgAvg.ResultData[tripleMvgAvg.StudyKey][tripleMvgAvg.ResultData[tripleMvgAvg.StudyKey].Count - 1].Result);
							prevTripleRes = Convert.ToDecimal(tripleMvgAvg.NthPrevious(tripleMvgAvg.StudyKey, 1));
							 // Example: newest 101 and previous 100 give (1/100)*100*100 = 100. A
							 // previous value of 0 makes the decimal division throw, which the
							 // catch logs.
							 TrixVal = (((((triMvgAvgRes - prevTripleRes) / prevTripleRes) * 100)) * 100);
							lock (resultData[StudyKey])
							{
								// The same value is written to the list store and to the
								// index-keyed store under the same index.
								resultData[StudyKey].Add(new ResultData(index, data.Date + " " + data.Time, Convert.ToSingle(TrixVal),false, 0));
							}
							lock (dicResultData[StudyKey])
							{
								dicResultData[StudyKey].Add(index, new ResultData(index, data.Date + " " + data.Time, Convert.ToSingle(TrixVal),false, 0));
							}
							GraphDataItem z = new GraphDataItem();
							z.Result = Convert.ToSingle(TrixVal);

							// The signal line only gets a point once its own average has produced
							// output, so it can start later than the oscillator.
							AvgTRIX.AddData(z);
							
							if (AvgTRIX.ResultData[AvgTRIX.StudyKey] .Count > 0)
							{
								lock (resultData[TrixAvgLine])
								{
									resultData[TrixAvgLine].Add(new ResultData(index, data.Date + " " + data.Time, AvgTRIX.ResultData[AvgTRIX.StudyKey][AvgTRIX.ResultData[AvgTRIX.StudyKey].Count - 1].Result, false, 0));
								}
								lock (dicResultData[TrixAvgLine])
								{
									dicResultData[TrixAvgLine].Add(index, new ResultData(index, data.Date + " " + data.Time, AvgTRIX.ResultData[AvgTRIX.StudyKey][AvgTRIX.ResultData[AvgTRIX.StudyKey].Count - 1].Result, false, 0));
								}
							}
							
						}
					}
				}
			   
			}
			catch (Exception ex)
			{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString("Error in CalculateSingleData:") + ex.ToString()); }

		}
		/// <summary>
		/// Counterpart of CalculateSingleData for a replaced bar. Each stage gets UpdateData
		/// instead of AddData, and the existing entries are overwritten instead of appended.
		/// </summary>
		public void UpdateSingleData(GraphDataItem data)
		{
			try
			{
				singleMvgAvg.UpdateData(data);
				if (singleMvgAvg.ResultData[singleMvgAvg.StudyKey].Count > 0)
				{
					GraphDataItem x = new GraphDataItem();
					x.Result = singleMvgAvg.ResultData[singleMvgAvg.StudyKey][singleMvgAvg.ResultData[singleMvgAvg.StudyKey].Count - 1].Result;
					doubleMvgAvg.UpdateData(x);    
					if (doubleMvgAvg.ResultData[doubleMvgAvg.StudyKey].Count > 0)
					{
						GraphDataItem y = new GraphDataItem();
						y.Result = doubleMvgAvg.ResultData[doubleMvgAvg.StudyKey][doubleMvgAvg.ResultData[doubleMvgAvg.StudyKey].Count - 1].Result;
						tripleMvgAvg.UpdateData(y);
						if (tripleMvgAvg.ResultData[tripleMvgAvg.StudyKey].Count > 1)
						{
							triMvgAvgRes = Convert.ToDecimal(tripleMvgAvg.ResultData[tripleMvgAvg.StudyKey][tripleMvgAvg.ResultData[tripleMvgAvg.StudyKey].Count - 1].Result);
							prevTripleRes = Convert.ToDecimal(tripleMvgAvg.NthPrevious(tripleMvgAvg.StudyKey, 1));
							TrixVal = (((((triMvgAvgRes - prevTripleRes) / prevTripleRes) * 100)) * 100);
							ResultData rd;
							lock (resultData[StudyKey])
							{
								// The newest entry holds index - 1, because index was advanced
								// after it was added; with index 4 the entry at 3 is changed.
								rd = resultData[StudyKey].FirstOrDefault(xr => xr.Index == index - 1);
							}
							if (rd != null)
							{
								rd.Key = data.Date + " " + data.Time;
								rd.Result =  Convert.ToSingle(TrixVal);
							}
							// Updated separately from the list store; in both stores a missing
							// entry is skipped without error.
							if (dicResultData[StudyKey].ContainsKey(index - 1))
							{
							rd=dicResultData[StudyKey][index - 1];
							rd.Key = data.Date + " " + data.Time;
							rd.Result = Convert.ToSingle(TrixVal);
							}

							GraphDataItem z = new GraphDataItem();
							z.Result = Convert.ToSingle(TrixVal);

							// The signal average is revised in the same way, so its newest point
							// follows the revised oscillator value.
							AvgTRIX.UpdateData(z);
							if (AvgTRIX.ResultData[AvgTRIX.StudyKey].Count > 0)
							{   
								lock (resultData[TrixAvgLine])
								{
									rd = resultData[TrixAvgLine].FirstOrDefault(xr => xr.Index == index - 1);
								}
								if (rd != null)
								{
									rd.Key = data.Date + " " + data.Time;
									rd.Result = AvgTRIX.ResultData[AvgTRIX.StudyKey][AvgTRIX.ResultData[AvgTRIX.StudyKey].Count - 1].Result;
								}
								if (dicResultData[TrixAvgLine].ContainsKey(index - 1))
								{
									rd = dicResultData[TrixAvgLine][index - 1];
									rd.Key = data.Date + " " + data.Time;
									rd.Result = AvgTRIX.ResultData[AvgTRIX.StudyKey][AvgTRIX.ResultData[AvgTRIX.StudyKey].Count - 1].Result;
								}
							}                           
						}
					}
				}
			}
			catch (Exception ex)
			{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString("Error in UpdateSingleData:") + ex.ToString()); }
		}
		/// <summary>
		/// Empties both result stores and marks the study as having no results. If the chain was
		/// built, the first three averages are cleared and dropped, then ValidateParamter builds a
		/// fresh chain, AvgTRIX included.
		/// </summary>
		public void ClearResultData()
		{
			try
			{
				if (resultData != null)
				{
					foreach (var x in resultData.Values)
					{
						x.Clear();
					}
				}
				foreach (var item in dicResultData.Values)
				{
					item.Clear();
				}
				HasResultData = false;
				// Captured before the fields are nulled; if ValidateParamter never ran, the chain
				// stays unbuilt.
				bool rebuild = singleMvgAvg != null;
				if (singleMvgAvg != null)
				{
					singleMvgAvg.ClearResultData();
					singleMvgAvg = null;
				}
				if (doubleMvgAvg != null)
				{
					doubleMvgAvg.ClearResultData();
					doubleMvgAvg = null;
				}
				if (tripleMvgAvg != null)
				{
					tripleMvgAvg.ClearResultData();
					tripleMvgAvg = null;
				}
				if (rebuild)
				{
					ValidateParamter();
				}
			}
			catch (Exception ex)
			{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString("Error in ClearResultData:") + ex.ToString()); }
		}
		/// <summary>
		/// Finds the joint range of both lines over a window of bar indexes, for example for
		/// scaling the chart axis.
		/// </summary>
		[Browsable(false)]
		public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
		{
			// -9999 is returned for both outputs when there are no results or nothing falls in the
			// window.
			minVal = -9999;
			maxVal = -9999;
			List<float> lstAllValue = new List<float>();
			Dictionary<string, List<ResultData>> temp = new Dictionary<string, List<ResultData>>();
			if (!HasResultData)
			{
				return;
			}
			lock (resultData)
			{
				temp = ResultData;
			}
			foreach (KeyValuePair<string, List<ResultData>> kv in temp)
			{
				try
				{
					if (kv.Value.Count > 0)
					{
						lock (kv.Value)
						{
							// The window is inclusive and runs one past endIndex: with 10 and 20,
							// indexes 10 through 21 are used.
							List<ResultData> lstValues = kv.Value.ToList().Where(x => x.Index >= startIndex && x.Index <= endIndex + 1).ToList();
							if (lstValues != null)
							{
								if (lstValues.Count() > 0)
								{
									lstAllValue.Add(lstValues.Min(x => x.Result));
									lstAllValue.Add(lstValues.Max(x => x.Result));
								}
							}
						}
					}
				}
				catch (Exception ex)
				{ GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString(ex) ?? ""); }
			}
			// The overall range comes from the per-line minimum and maximum of every non-empty
			// line.
			if (lstAllValue.Count > 0)
			{
				minVal = lstAllValue.Min();
				maxVal = lstAllValue.Max();
			}
		}


	}
}
