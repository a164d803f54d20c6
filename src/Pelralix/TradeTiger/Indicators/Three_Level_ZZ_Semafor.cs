/*
 * Computes a three-level zigzag "semafor" study that marks swing highs and lows on price bars for
 * three window lengths at once. Calculate resets state, zero-fills six buffers and runs
 * ExtMapBuffer once per level. ExtMapBuffer finds window extremes, filters them by deviation and
 * backstep, shifts them one bar earlier and keeps one extreme per swing. PlotData then copies each
 * nonzero mark into the resultData lists and the per-index dicResultData maps. The data list,
 * index and the buffers are shared by the full Calculate path and the incremental AddData and
 * Calculate(true) path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Indicators
{
	[Serializable]
	public class Three_Level_ZZ_Semafor : IStudy
	{
		private string key;
		private string displayname;
		/// <summary>
		/// Parameter model that the Input setter writes into and that ValidateParamter reads input
		/// and tick size from.
		/// </summary>
		private Parameters param;
        private string input;

		/// <summary>
		/// Six lists keyed by buffer name, filled by Plot with one entry per marked bar.
		/// [NonSerialized] fields are not restored by serialization, and the constructor does not
		/// run then, so they are null after deserialization.
		/// </summary>
		[NonSerialized]
		private Dictionary<string, List<ResultData>> resultData;

		/// <summary>
		/// Price bars in chart order; a bar's position in this list is the index used as the key in
		/// every buffer.
		/// </summary>
		[NonSerialized]
		private List<GraphDataItem> data;

		/// <summary>
		/// Holds the same reference as resultData after each Calculate or AddData(list);
		/// LastResultData hands out a copy instead.
		/// </summary>
		[NonSerialized]
		private Dictionary<string, List<ResultData>> LastResultDataItem;

		/// <summary>
		/// Per-name maps from bar index to result, written through Plot; neither ClearResultData
		/// nor Calculate resets them.
		/// </summary>
		[NonSerialized]
		private Dictionary<string, Dictionary<int, ResultData>> dicProcessResultData;

		// MaxBars
		private int index;

		// Buffers
		Dictionary<int, double> FP_BuferUp;
		/// <summary>
		/// Each buffer maps bar index to a marked price, with 0 meaning no mark; Dn holds swing
		/// lows and Up holds swing highs, and the FP, NP and HP pairs go with F_Period, N_Period
		/// and H_Period.
		/// </summary>
		Dictionary<int, double> FP_BuferDn;
		Dictionary<int, double> NP_BuferUp;
		Dictionary<int, double> NP_BuferDn;
		Dictionary<int, double> HP_BuferUp;
		Dictionary<int, double> HP_BuferDn;

		// Inpputs
		private int F_Period;        //5  
		private int N_Period;        //13
		private int H_Period;        //34
		/// <summary>
		/// Each DevN is a deviation in ticks and each StpN a backstep in bars, both parsed by
		/// SetParameters from the matching Dev_Step string.
		/// </summary>
		private int Dev1;
		private int Stp1;
		private int Dev2;
		private int Stp2;
		private int Dev3;
		private int Stp3;

		/// <summary>
		/// SetParameters truncates these to int for the calculation, while InitializeBuffers uses
		/// the double value as the zero-fill margin.
		/// </summary>
		private double period1 = 5;
		private double period2 = 13;
		private double period3 = 34;
		/// <summary>
		/// Text in "deviation,backstep" form; "100,5" means a 100-tick deviation and a 5-bar
		/// backstep.
		/// </summary>
		private string Dev_Step_1 = "100,5";
		private string Dev_Step_2 = "500,5";
		private string Dev_Step_3 = "1000,5";
		/// <summary>
		/// Price of one tick; ExtMapBuffer multiplies the deviation in ticks by it, so 100 ticks at
		/// 0.05 gives 5.0 price units.
		/// </summary>
		private double tickSize = 0.05f;

		/// <summary>
		/// Applies the study-type defaults and creates the six named result lists and the six index
		/// maps.
		/// </summary>
		public Three_Level_ZZ_Semafor()
		{
            Common.SetParamDefaultValues(this, Constants.StudyType.ThreeLevelZZSemafor);

			key = "Three_Level_ZZ_Semafor";
            displayname = "Three Level Zigzag Semafor";
			 param =new Parameters();
			
            data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            resultData.Add("FP_BuferDn", new List<ResultData>());
            resultData.Add("FP_BuferUp", new List<ResultData>());
            resultData.Add("NP_BuferDn", new List<ResultData>());
            resultData.Add("NP_BuferUp", new List<ResultData>());
            resultData.Add("HP_BuferDn", new List<ResultData>());
            resultData.Add("HP_BuferUp", new List<ResultData>());

			dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
			dicResultData["FP_BuferDn"] = new Dictionary<int, ResultData>();
			dicResultData["FP_BuferUp"] = new Dictionary<int, ResultData>();
			dicResultData["NP_BuferDn"] = new Dictionary<int, ResultData>();
			dicResultData["NP_BuferUp"] = new Dictionary<int, ResultData>();
			dicResultData["HP_BuferDn"] = new Dictionary<int, ResultData>();
			dicResultData["HP_BuferUp"] = new Dictionary<int, ResultData>();
		}

		[Browsable(false)]
		public string StudyKey { get { return key; } }

		[Browsable(false)]
		public string DisplayName { get { return displayname; } }

		[Browsable(false)]
		public Parameters Parameter { get { return param; } set { param = value; } }

		[Browsable(false)]
		public float MinValue { get { return resultData[key].Min(a => a.Result); } }

		[Browsable(false)]
		public float MaxValue { get { return resultData[key].Max(a => a.Result); } }

        /// <summary>
        /// Setting Input also stores the value in the parameter model under RESULTKEY.INPUT, so
        /// both stay equal.
        /// </summary>
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                param.ModifyParamModelValue(RESULTKEY.INPUT, value);
            }
        }

        [Browsable(false)]
        public string ProcessKey { get; set; }

        /// <summary>
        /// Returns a fresh empty dictionary until a calculation has run, then a copy made by
        /// Common.CopyDictionaryObjects.
        /// </summary>
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> lastData = Common.GetNewResultDataDictionary();
                if (this.LastResultDataItem != null)
                    lastData = Common.CopyDictionaryObjects(this.LastResultDataItem);
                return lastData;
            }
        }

		[Browsable(false)]
		public Constants.StudyType Study { get; set; }

		[Browsable(false)]
		public Constants.DisplayType DisplayType { get { return Constants.DisplayType.OnChart; } }

		[Browsable(false)]
		public bool HasResultData { get; private set; }

		[Browsable(false)]
		public List<GraphDataItem> Data { get { return data; } }

		[Browsable(false)]
		public Dictionary<string, Dictionary<int, ResultData>> dicResultData { get { return dicProcessResultData; } set { dicProcessResultData = value; } }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return resultData; }
        }

        /// <summary>
        /// SetParameters truncates this to int, so 5.9 behaves as 5.
        /// </summary>
        [Description("Value should be Min 1")]
        [DefaultValue(5)]
        [Category("Parameters")]
        [DisplayName("Period 1")]
        public double Period1
        {
            get { return period1; }
            set { period1 = Common.Max(5, value); }
        }

        [DefaultValue(13)]
        [Category("Parameters")]
        [DisplayName("Period 2")]
        [Description("Value should be Min 1")]
        public double Period2
        {
            get { return period2; }
            set { period2 = Common.Max(13, value); }
        }

        [Description("Value should be Min 1")]
        [DefaultValue(34)]
        [Category("Parameters")]
        [DisplayName("Period 3")]
        public double Period3
        {
            get { return period3; }
            set { period3 = Common.Max(34, value); }
        }


        [Description("Value should be Min 0.001")]
        [DefaultValue(0.05)]
        [Category("Parameters")]
        [DisplayName("TickSize")]
        public double TickSize
        {
            get { return tickSize; }
            set { tickSize = (double)Common.Max(0.05F, value); }
        }

		/// <summary>
		/// Prepares one run: truncates the periods, replaces all six buffers with empty
		/// dictionaries, parses the deviation and backstep pairs and rebuilds the six empty result
		/// lists.
		/// </summary>
		private void SetParameters()
		{
			try
			{
				F_Period = (int)period1;
				N_Period = (int)period2;
				H_Period = (int)period3;

				FP_BuferUp = Utils.GetNewDictionary();
				FP_BuferDn = Utils.GetNewDictionary();
				NP_BuferUp = Utils.GetNewDictionary();
				NP_BuferDn = Utils.GetNewDictionary();
				HP_BuferUp = Utils.GetNewDictionary();
				HP_BuferDn = Utils.GetNewDictionary();

				// Split on the comma gives the deviation at index 0 and the backstep at index 1.
				string[] arrDevStep1 = Dev_Step_1.Split(new char[] { ',' });
				Dev1 = Common.ParseInt(arrDevStep1[0]);
				Stp1 = Common.ParseInt(arrDevStep1[1]);
				string[] arrDevStep2 = Dev_Step_2.Split(new char[] { ',' });
				Dev2 = Common.ParseInt(arrDevStep2[0]);
				Stp2 = Common.ParseInt(arrDevStep2[1]);
				string[] arrDevStep3 = Dev_Step_3.Split(new char[] { ',' });
				Dev3 = Common.ParseInt(arrDevStep3[0]);
				Stp3 = Common.ParseInt(arrDevStep3[1]);

				// The result dictionary is rebuilt here, so any lists handed out earlier are no
				// longer the ones Plot fills.
				resultData = Common.GetNewResultDataDictionary();
				resultData.Add("FP_BuferDn", Common.GetNewResultDataList());
				resultData.Add("FP_BuferUp", Common.GetNewResultDataList());
				resultData.Add("NP_BuferDn", Common.GetNewResultDataList());
				resultData.Add("NP_BuferUp", Common.GetNewResultDataList());
				resultData.Add("HP_BuferDn", Common.GetNewResultDataList());
				resultData.Add("HP_BuferUp", Common.GetNewResultDataList());
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "SetParameters :" + ex.ToString());
			}
		}

		/// <summary>
		/// Empties each result list but keeps its key, and clears HasResultData; the buffers and
		/// dicResultData are untouched.
		/// </summary>
		public void ClearResultData()
		{
			try
			{
				if (resultData != null)
					foreach (var o in resultData.Values)
						o.Clear();

				HasResultData = false;
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "ClearResultData :" + ex.ToString());
			}
		}

		/// <summary>
		/// Zero-fills keys 0 up to the bar count plus the period minus one, so the later shift and
		/// the index walks find every key they read.
		/// </summary>
		private void InitializeBuffers()
		{
			try
			{
				ClearResultData();
				
				// With 100 bars and period1 of 5 this writes keys 0 through 104.
				for (int i = 0; i < Utils.Count(data) + period1; i++)
				{
					Utils.AddOrUpdate(FP_BuferDn, i, 0);
					Utils.AddOrUpdate(FP_BuferUp, i, 0);
				}
				for (int i = 0; i < Utils.Count(data) + period2; i++)
				{
					Utils.AddOrUpdate(NP_BuferDn, i, 0);
					Utils.AddOrUpdate(NP_BuferUp, i, 0);
				}
				for (int i = 0; i < Utils.Count(data) + period3; i++)
				{
					Utils.AddOrUpdate(HP_BuferDn, i, 0);
					Utils.AddOrUpdate(HP_BuferUp, i, 0);
				}
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "InitBuffers :" + ex.ToString());
			}
		}

		/// <summary>
		/// Walks the entries with a positive value, looks up the bar at that key and adds a result
		/// with the index, a "date time" label and the price to both the named list and the named
		/// index map.
		/// </summary>
		private void Plot(ref Dictionary<int, double> bufferK, string strDataBufferKey)
		{
			try
			{
				// Zero means no mark; every price the walk passes on is positive.
				var tmpK = bufferK.Where(a => a.Value > 0).GetEnumerator();

				while (tmpK.MoveNext())
				{
					var utmp = tmpK.Current;

					// The buffer key is taken as a position in data, so a marked key must refer to
					// an existing bar.
					GraphDataItem data_GraphDataItem = Utils.ElementAt(data, utmp.Key);

					List<ResultData> rd = Utils.Get(resultData, strDataBufferKey);
					int graphDate = data_GraphDataItem.Date;
					rd.Add(Utils.AddResultData(
						utmp.Key,
						graphDate.ToString() + " " + data_GraphDataItem.Time,
						(float)utmp.Value,
						false, 0));


					var rd1 = Utils.GetValue(dicResultData, strDataBufferKey);
					graphDate = data_GraphDataItem.Date;
					Utils.ForceAdd(rd1, utmp.Key, Utils.AddResultData(utmp.Key, graphDate.ToString() + " " + data_GraphDataItem.Time, (float)utmp.Value, false, 0));
				}
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "PlotData :" + ex.ToString());
			}
		}

		/// <summary>
		/// Writes the six buffers into their result lists in a fixed order, lows before highs for
		/// each level.
		/// </summary>
		private void PlotData()
		{
			Plot(ref FP_BuferDn, "FP_BuferDn");
			Plot(ref FP_BuferUp, "FP_BuferUp");
			Plot(ref NP_BuferDn, "NP_BuferDn");
			Plot(ref NP_BuferUp, "NP_BuferUp");
			Plot(ref HP_BuferDn, "HP_BuferDn");
			Plot(ref HP_BuferUp, "HP_BuferUp");
		}

		/// <summary>
		/// Full recalculation over all bars: resets results, sets parameters, zero-fills buffers,
		/// computes all three levels under the data lock and plots only when that step did not
		/// fail.
		/// </summary>
		public void Calculate()
		{
			try
			{
				HasResultData = false;
				resultData = new Dictionary<string, List<ResultData>>();
				SetParameters();

				InitializeBuffers();

				index = 0;
				lock (data)
				{
					try
					{
						if (data.Count > 0)
						{
							// index is set to the bar count, and ExtMapBuffer walks i up to and
							// including it.
							index = data.Count;
							CalculateSingleData();
							HasResultData = true;
						}
					}
					catch (System.Exception ex)
					{
						GeneralEvents.Reference.RaiseOnLogger(this, "PlotData :" + ex.ToString());
						HasResultData = false;
					}

					if (HasResultData)
						PlotData();
				}

				lock (resultData)
				{
					// Publishes the current result dictionary by reference for LastResultData to
					// copy.
					LastResultDataItem = ResultData;
				}
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "PlotData :" + ex.ToString());
			}
		}

		/// <summary>
		/// Runs the three levels one after another over the current index; each buffer pair is
		/// rebuilt by reference, and the counts that come back are not used.
		/// </summary>
		protected void CalculateSingleData()
		{
			try
			{
				int FPCounted = ExtMapBuffer(ref FP_BuferDn, ref FP_BuferUp, F_Period, Dev1, Stp1);

				int NPCounted = ExtMapBuffer(ref NP_BuferDn, ref NP_BuferUp, N_Period, Dev2, Stp2);

				int HPCounted = ExtMapBuffer(ref HP_BuferDn, ref HP_BuferUp, H_Period, Dev3, Stp3);
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "CalculateSingleData :" + ex.ToString());
			}
		}

		/// <summary>
		/// Builds one level in three passes over the bars from period to index: raw window
		/// extremes, a one-bar shift, then a pass that keeps one extreme per swing. The buffers are
		/// passed by ref because the method replaces them with new dictionaries, and the fields
		/// must point to those.
		/// </summary>
		private int ExtMapBuffer(ref Dictionary<int, double> buferDn, ref Dictionary<int, double> buferUp, int period, int devPnt, int backstep)
		{

			try
			{
				// Deviation in price units, worked as ticks times tickSize.
				double dev = devPnt * tickSize;

				double extUp = 0, extDn = 0, extMax = 0, extMin = 0;
				int extUpPos = 0, extDnPos = 0;

				// The window for bar i holds bars i - period through i - 1, so the bar at i itself
				// is not read.
				for (int i = period; i <= index; i++)
				{
					List<GraphDataItem> smallData = new List<GraphDataItem>();
					int pos = i - period;
					double low = Double.MaxValue;
					double high = double.MinValue;

					for (int u = 0; u < period; u++)
					{
						smallData.Add(Utils.ElementAt(data, pos));
						if (low > Utils.GetLow(Utils.ElementAt(data, pos)))
							low = Utils.GetLow(Utils.ElementAt(data, pos));
						if (high < Utils.GetHigh(Utils.ElementAt(data, pos)))
							high = Utils.GetHigh(Utils.ElementAt(data, pos));
						pos++;
					}
					double val = low;

					// A low equal to the previous window low gives no new mark, so a low that
					// stays in the window is marked only once.
					if (val == extMin)
						val = 0.0;
					else
					{
						extMin = val;
						// If the last bar of the window sits more than dev above the window low,
						// no mark is made; with dev 5, a low of 95 and a last low of 102, 102 - 95
						// = 7 exceeds 5.
						if ((Utils.GetLow(Utils.ElementAt(data, i - 1)) - val) > dev)
							val = 0.0;
						else
						{
							// Within the backstep, earlier nonzero lows higher than the new low
							// are set to zero so only the lower one stays.
							for (int back = 1; back <= backstep; back++)
							{
								if (i - back > -1)
								{
									double res = Utils.Get(buferDn, i - back);
									if ((res != 0) && (res > val))
										buferDn[i - back] = (0.0);
								}
							}
						}
					}
					Utils.AddOrUpdate(buferDn, i, val);

					val = high;

					// Same steps for highs: a repeated high gives no mark, and so does a last bar
					// more than dev below it; otherwise earlier highs within the backstep that are
					// lower are set to zero.
					if (val == extMax)
						val = 0.0;
					else
					{
						extMax = val;
						if ((val - Utils.GetHigh(Utils.ElementAt(data, i - 1))) > dev)
							val = 0.0;
						else
						{
							for (int back = 1; back <= backstep; back++)
							{
								if (i - back > -1)
								{
									double res = Utils.Get(buferUp, i - back);
									if ((res != 0) && (res < val))
										buferUp[i - back] = (0.0);
								}
							}
						}
					}
					Utils.AddOrUpdate(buferUp, i, val);
				}

				// Shift pass: entries are walked in enumeration order, and each visited key
				// receives the value stored at the key equal to the visit count. With keys
				// inserted 0, 1, 2 and so on, key j gets the old value at j + 1 and the last key
				// is dropped. This places a mark on the last bar of its window.
				Dictionary<int, double> _buferDn = new Dictionary<int, double>(buferDn);
				Dictionary<int, double> _buferUp = new Dictionary<int, double>(buferUp);
				buferDn = Utils.GetNewDictionary();
				buferUp = Utils.GetNewDictionary();
				int k = 0;

				var enumerator = _buferDn.GetEnumerator();
				if (enumerator.MoveNext())
				{
					do
					{
						var f = enumerator.Current;
						k++;
						if (k == _buferDn.Count)
							break;

						buferDn.Add(f.Key, _buferDn[k]);
					}
					while (enumerator.MoveNext());
				}

				k = 0;

				enumerator = _buferUp.GetEnumerator();
				if (enumerator.MoveNext())
				{
					do
					{
						var f = enumerator.Current;
						k++;
						if (k == _buferUp.Count)
							break;

						buferUp.Add(f.Key, _buferUp[k]);
					}
					while (enumerator.MoveNext());
				}

				// Negative values mean that no extreme is pending in the direction tracked.
				extMax = -1;
				extUpPos = -1;
				extMin = -1;
				extDnPos = -1;

				for (int i = period; i <= index; i++)
				{
					// extDn and extUp keep the value from the previous bar when a key is missing,
					// since they are not reset inside the loop.
					if (Utils.ContainsKey(buferDn, i))
						extDn = Utils.Get(buferDn, i);
					if (Utils.ContainsKey(buferUp, i))
						extUp = Utils.Get(buferUp, i);

					if ((extDn == 0.0) && (extUp == 0.0))
						continue;

					else
					{
						// If two highs follow each other with no low between them, the lower one
						// is set to zero; for highs of 110 at bar 20 and 115 at bar 25, bar 20 is
						// cleared and 115 becomes the pending high. On a tie the later one is
						// cleared. A high also resets the pending low.
						if ((extUp != 0.0))
						{
							if (extMax > 0.0)
							{
								if (extMax < extUp)
									buferUp[extUpPos] = (0.0);
								else
									buferUp[i] = (0.0);
							}

							if ((extMax < extUp) || (extMax < 0.0))
							{
								extMax = extUp;
								extUpPos = i;
							}
							extMin = -1.0;
						}

						// Same rule for lows, keeping the lower of two lows in a row. Because lows
						// are handled after highs, a bar with both marks ends with the low
						// pending.
						if (extDn != 0.0)
						{
							if (extMin > 0.0)
							{
								if (extMin > extDn)
									buferDn[extDnPos] = (0.0);
								else
									buferDn[i] = (0.0);
							}
							if ((extDn < extMin) || (extMin < 0.0))
							{
								extMin = extDn;
								extDnPos = i;
							}
							extMax = -1.0;
						}
					}
				}

				// Only keys 1 to period - 1 of the down buffer change here: they are set to zero.
				// The up branch stores back the value it read.
				for (int i = 1; i <= index; i++)
				{
					if (i >= period)
					{
						double res = Utils.Get(buferUp, i);
						if (res != 0)
						{
							buferUp[i] = (res);
						}
					}
					else
					{
						buferDn[i] = (0.0);
					}
				}
				return 0;
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "InitBuffers :" + ex.ToString());
			}
			return 0;
		}

        /// <summary>
        /// Maps dataIndex 1 to 6 onto FP low, FP high, NP low, NP high, HP low and HP high; any
        /// other number reads the HP low buffer, and a missing key gives 0.
        /// </summary>
        public float ResultByIndex(int idx, int dataIndex)
        {
            try
            {
                float fResult = 0.0f;
                switch (dataIndex)
                {
                    case 1:
                        if (FP_BuferDn.ContainsKey(idx))
                            fResult = (float)FP_BuferDn[idx];
                        break;

                    case 2:
                        if (FP_BuferUp.ContainsKey(idx))
                            fResult = (float)FP_BuferUp[idx];
                        break;

                    case 3:
                        if (NP_BuferDn.ContainsKey(idx))
                            fResult = (float)NP_BuferDn[idx];
                        break;

                    case 4:
                        if (NP_BuferUp.ContainsKey(idx))
                            fResult = (float)NP_BuferUp[idx];
                        break;

                    case 5:
                        if (HP_BuferDn.ContainsKey(idx))
                            fResult = (float)HP_BuferDn[idx];
                        break;

                    case 6:
                        if (HP_BuferUp.ContainsKey(idx))
                            fResult = (float)HP_BuferUp[idx];
                        break;

                    default:
                        if (HP_BuferDn.ContainsKey(idx))
                            fResult = (float)HP_BuferDn[idx];
                        break;
                }

                return fResult;
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "ResultByIndex :" + ex.ToString());
                return 0.0f;
            }
        }

        /// <summary>
        /// Adds one bar, then runs the three levels with the index from before the add and
        /// increments it afterwards, so the new bar is first read on the next call. PlotData is not
        /// called, so the result lists keep the previous plot.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
			try
			{
				lock (data)
				{
					data.Add(graphDataItem);
				}
				CalculateSingleData();
				Interlocked.Increment(ref index);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "AddData :" + ex.ToString());
            }
        }

        public void UpdateData(GraphDataItem data)
        {
        }

        /// <summary>
        /// Replaces all bars and empties the result lists without recalculating; with null only the
        /// last-data reference is refreshed.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems = null)
        {
            try
            {
                if (dataItems != null)
                {
					lock (data)
					{
						Utils.Clear(data);
						Utils.AddRange(data, dataItems);
						ClearResultData();
					}
				}

				lock (resultData)
				{
					LastResultDataItem = ResultData;
				}
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "AddData :" + ex.ToString());
			}
		}


		public float GetValueAt(string dateTime)
		{
			return 0.0f;
		}

		/// <summary>
		/// Reloads input and tick size from the parameter model and returns false if either read
		/// fails. The cast unboxes, so a tick size stored as another numeric type throws and is
		/// logged.
		/// </summary>
		public bool ValidateParamter()
		{
			try
			{
				input = (string)param.GetParamModelValue(RESULTKEY.INPUT);
				tickSize = (double)param.GetParamModelValue(RESULTKEY.TICK_SIZE);
				return true;
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "ValidateParameter :" + ex.ToString());
			}
			return false;
		}

		/// <summary>
		/// true takes the incremental path used by AddData and does not plot; false runs the full
		/// Calculate.
		/// </summary>
		public void Calculate(bool lastData)
		{
			try
			{
				if (lastData)
				{
					CalculateSingleData();
					Interlocked.Increment(ref index);
				}
				else
				{
					Calculate();
				}

				lock (resultData)
				{
					LastResultDataItem = ResultData;
				}
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "Calculate :" + ex.ToString());
			}
		}

		/// <summary>
		/// Returns the Value of the newest entry in the named list, or 0 when the list is empty.
		/// </summary>
		public float LastValue(string key)
		{
			try
			{
				if (Utils.Count(Utils.Get(resultData, key)) > 0)
					return Utils.Get(Utils.Get(resultData, key), Utils.Count(Utils.Get(resultData, key)) - 1).Value;
				else return 0f;
			}
			catch (System.Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "LastValue :" + ex.ToString());
			}
			return 0f;
		}

		public void Plot()
		{
		}

        /// <summary>
        /// Builds the descriptor text with the tick size in two decimals, so 0.05 appears as
        /// "tickSize=0.05".
        /// </summary>
        [Browsable(false)]
        public string StudyName 
        {
            get 
            {
                StringBuilder str = new StringBuilder();
                try
                {
					str.Append("<StudyKey=Three_Level_ZZ_Semafor,StudyName=Three_Level_ZZ_Semafor,Pane=,errors=,ttplot=true,ranges=,studyoverlays=,studyoverlaysrange=,tickSize=")
						.Append(tickSize.ToString("0.00")).Append(",>");
				}
                catch (System.Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(this, "Study Name :" + ex.ToString());
                }
                return str.ToString();
            }
        }

        [Browsable(false)]
        public string ErrorLog { get; set; }

        /// <summary>
        /// value 0 gives the newest Result and 1 the one before it; the list must hold more than
        /// value entries, otherwise 0 is returned.
        /// </summary>
        public float NthPrevious(string key, int value)
        {
            try
            {
                if (Utils.Count(Utils.Get(ResultData, key)) > value)
                    return ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
                else return 0f;
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Nthepreeious Study Name :" + ex.ToString());
            }
            return 0f;
        }

        /// <summary>
        /// A substring test on StudyName, so any key found anywhere in the descriptor text matches.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return StudyName.Contains(key);
        }

		/// <summary>
		/// Finds the lowest and highest result over all six lists for indexes from startIndex
		/// through endIndex + 1; for 10 and 20 that is indexes 10 to 21.
		/// </summary>
		[Browsable(false)]
		public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
		{
			// -9999 stays in both outputs when there are no results or no entry falls in the
			// range.
			minVal = -9999;
			maxVal = -9999;

			List<float> lstValue = Utils.GetNewFloatList();

			Dictionary<string, List<ResultData>> resutData = Common.GetNewResultDataDictionary();
			if (!HasResultData)
				return;

			// The dictionary is copied under the lock so the walk below does not run on the
			// dictionary itself.
			lock (resultData)
			{
				resutData = Common.CopyDictionaryObjects(resultData);
			}

			foreach (KeyValuePair<string, List<ResultData>> res in resutData)
			{
				try
				{
					if (Utils.Count(res.Value) > 0)
					{
						lock (res.Value)
						{
							var updResult = res.Value.ToList().Where(a => a.Index >= startIndex && a.Index <= (endIndex) + 1).ToList();
							if (updResult != null && updResult.Count() > 0)
							{

								lstValue.Add(updResult.Min(a => a.Result));
								lstValue.Add(updResult.Max(a => a.Result));

							}
						}
					}
				}
				catch (System.Exception ex)
				{
					GeneralEvents.Reference.RaiseOnLogger(this, "GetMinMaxValue :" + ex.ToString());
				}
			}
			// The overall minimum and maximum are taken from the per-list minimums and maximums
			// collected above.
			if (Utils.Count(lstValue) > 0)
			{
				minVal = Utils.Min(lstValue);
				maxVal = Utils.Max(lstValue);
			}
		}
	}
}
