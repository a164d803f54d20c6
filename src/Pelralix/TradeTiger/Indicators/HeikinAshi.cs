/*
 * Computes four price series from bars of open, high, low and close prices and rebuilds a list of
 * candles from them. Bars arrive through AddData: a single bar is appended, computed and turned
 * into candles at once, while a whole list replaces the stored bars and waits for Calculate() to
 * recompute every series from the start. Each bar's values go into both a list and an index-keyed
 * dictionary for each series key, and the shared counter index gives the position being written
 * and the previous one being read. UpdateData rewrites position index - 1 in place for a changed
 * bar, and every pass publishes the result dictionary to gn, which LastResultData copies for
 * readers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;

using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using ComponentModel = System.ComponentModel;

namespace Pelralix.TradeTiger.Indicators
{
	[Serializable]
	public class HeikinAshi : IStudy
	{
		private string key;
		private string displayname;
		/// <summary>
		/// Starts at 1, and ClearResultData also sets 1, but Calculate() sets 0 before a full pass;
		/// after n bars are computed it equals n, so index - 1 is the last written position.
		/// </summary>
		private int index = 1;
		private Parameters param;
		private Dictionary<string, List<ResultData>> resultData;
		[NonSerialized]
		private Dictionary<string, List<ResultData>> gn;
		[NonSerialized]
		private Dictionary<string, Dictionary<int, ResultData>> _dicResultData;
		[NonSerialized]
		private List<GraphDataItem> go;
		/// <summary>
		/// Refilled from the four series by CalculateHeikinAshi, cleared by ClearResultData and
		/// AddData(List), and its last candle is patched by CalculateUpdate.
		/// </summary>
		public List<GraphDataItem> lstHeiknGDI = new List<GraphDataItem>();
		public HeikinAshi()
		{
			this.Study = Constants.StudyType.HeikinAshi;
			key = "gMboHnQHmWxhRnFQK5AjcrggeKfmWLUHQuoKkOzFc4I=";
			displayname = "w2KU70KVybcYi44oqLpGcAA53WCszAZojM64PRhbP7M=";
			param = new Parameters();
			go = new List<GraphDataItem>();
			this.dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
			resultData = new Dictionary<string, List<ResultData>>();
			// Every series key gets both a list and a dictionary, and both are filled by position,
			// so all four must stay the same length for the position-based reads to line up.
			resultData[key] = new List<ResultData>();
			(this.dicResultData)[key] = new Dictionary<int, ResultData>();
			resultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="] = new List<ResultData>();
			(this.dicResultData)["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="] = new Dictionary<int, ResultData>();
			resultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"] = new List<ResultData>();
			(this.dicResultData)["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"] = new Dictionary<int, ResultData>();
			resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="] = new List<ResultData>();
			(this.dicResultData)["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="] = new Dictionary<int, ResultData>();
		}
		#region IStudy Members

		[ComponentModel::Browsable(false)]
		public Dictionary<string, Dictionary<int, ResultData>> dicResultData
		{
			get
			{
				return (this._dicResultData);
			}
			
			set
			{
				this._dicResultData = value;
			}
		}

		/// <summary>
		///  This key is used to store the results of this Indicator
		/// </summary>
		[ComponentModel::Browsable(false)]
		public string StudyKey
		{
			get
			{
				return key;
			}
		}

		[ComponentModel::Browsable(false)]
		public string DisplayName
		{
			get
			{
				return displayname;
			}
		}

		[ComponentModel::Browsable(false)]
		public Parameters Parameter
		{
			get
			{
				return param;
			}
			set
			{
				param = value;
			}
		}

		[ComponentModel::Browsable(false)]
		public List<GraphDataItem> Data
		{
			get { return go; }
		}

		[ComponentModel::Browsable(false)]
		public Dictionary<string, List<ResultData>> ResultData
		{
			get { return resultData; }
		}

		[ComponentModel::Browsable(false)]
		public Constants.StudyType Study { get; set; }

		[ComponentModel::Browsable(false)]
		public Constants.DisplayType DisplayType
		{
			get { return Constants.DisplayType.OnChart; }
			}

		[ComponentModel.Browsable(false)]
		public string StudyName
		{
			get
			{
				StringBuilder study = new StringBuilder();
				try
				{
					study.Append(this.displayname);
				}
				catch (Exception ex)
				{
					GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.StudyName : " + ex.ToString());
				}
				return study.ToString();
			}
		}
		[ComponentModel.Browsable(false)]
		public string ErrorLog
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the newest Result of the named series, or 0 when the series is empty; an unknown
		/// key throws inside the try, is logged, and also yields 0.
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
					return 0.0f;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.LastValue : " + ex.ToString());
				return 0.0f;
			}

		}

		[ComponentModel::Browsable(false)]
		public string Input { get; set; }

		[ComponentModel::Browsable(false)]
		public string ProcessKey
		{
			get;
			set;
		}

		/// <summary>
		/// Checks the copy from LastResultData, so it is false for every key until a calculation
		/// has published gn.
		/// </summary>
		public bool IsProcessKey(string key)
		{
			return LastResultData.ContainsKey(key);
		}

		/// <summary>
		/// Returns the value from the result set, just before 'value' count of values
		/// from the last for the requested parameter.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public float NthPrevious(string key, uint value)
		{
			try
			{
				// A value of 0 returns the last entry and 1 the one before it. With 5 entries and
				// value 2, element 5 - 3 = 2 is returned. When value is the count or more, 0 is
				// returned.
				if (ResultData[key].Count > value)
				{
					// The guard Count > value keeps value below int.MaxValue, so the first branch
					// of the conditional is the one taken and value + 1 is subtracted.
					return ResultData[key].ElementAt(ResultData[key].Count - (value < int.MaxValue ? (int)value + 1 : (int)value)).Result;
				}
				else
				{
					return 0.0f;
				}
			}

			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.NthPrevious : " + ex.ToString());
				return 0.0f;

			}

		}

		/// <summary>
		/// To find the Minimum of the resultset
		/// </summary>
		[ComponentModel::Browsable(false)]
		public float MinValue
		{
			get
			{
				// Only the first series is scanned; with no results Enumerable.Min throws, and
				// nothing in this getter catches it.
				return resultData[key].Min(x => x.Result);
			}
		}
		/// <summary>
		/// To find the maximum of the resultset
		/// </summary>
		[ComponentModel::Browsable(false)]
		public float MaxValue
		{
			get
			{
				return resultData[key].Max(x => x.Result);
			}
		}

		[ComponentModel::Browsable(false)]
		public bool HasResultData
		{
			get;
			private set;
		}

		/// <summary>
		/// With lastData set, only the newest stored bar is computed at the current index and the
		/// counter advances; otherwise every series is rebuilt from the start. An empty bar list
		/// makes Last() throw, which is logged.
		/// </summary>
		public void Calculate(bool lastData)
		{

			try
			{
				if (lastData)
				{
					GraphDataItem gd = go.Last();
					this.Calculate(gd);
					int tmpIndex = Interlocked.Increment(ref this.index);
				}
				else
				{
					this.Calculate();
				}

				lock (resultData)
				{
					gn = ResultData;

				}
			}

			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.Calculate(bool) : " + ex.ToString());
			}
		}


		/// <summary>
		/// Appends the bar, computes it at the current position, advances index, publishes gn and
		/// rebuilds lstHeiknGDI from all series, so candles are current after each single bar.
		/// </summary>
		public void AddData(GraphDataItem graphDataItem)
		{
			try
			{

				lock (go)
				{
					go.Add(graphDataItem);

				}

				this.Calculate(graphDataItem);
				int tmpIndex = Interlocked.Increment(ref this.index);
				lock (resultData)
				{
					gn = ResultData;


				}
				List<GraphDataItem> itemsHeikinAshi = this.CalculateHeikinAshi(gn);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.AddData : " + ex.ToString());
			}
		}


		public float GetValueAt(string dateTime)
		{

			return 0.0f;

		}

		public bool ValidateParamter()
		{
			return true;
		}

		/// <summary>
		/// Full recompute: series are emptied and replaced with new lists, index restarts at 0 so
		/// the first bar seeds from its own open, and each bar is computed in order. With three
		/// bars index goes 0, 1, 2 and ends at 3.
		/// </summary>
		public void Calculate()
		{
			try
			{

				this.ClearResultData();
				// Overrides the 1 that ClearResultData just set, so the first bar takes the index
				// == 0 branch in Calculate(GraphDataItem).
				index = 0;

				resultData[key] = new List<ResultData>();
				resultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="] = new List<ResultData>();
				resultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"] = new List<ResultData>();
				resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="] = new List<ResultData>();
				if (go.Count > 0)
				{

					lock (go)
					{
						go.ForEach(gd =>
							{
								this.Calculate(gd);
								int tmpIndex = Interlocked.Increment(ref this.index);
							});
						this.HasResultData = true;



					}
				}
				lock (resultData)
				{

					gn = ResultData;
				}
				var itemsHeikinAshi = this.CalculateHeikinAshi(gn);
			}

			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.Calculate : " + ex.ToString());
			}

		}

		public void Plot()
		{
		}

		/// <summary>
		/// Appends one bar's four values at position index. For O=10, H=14, L=8, C=12: ClStHo = 44
		/// / 4 = 11; at index 0 HeStHo = 10; C = max(14, 11, 10) = 14 and O = min(8, 11, 10) = 8.
		/// The next bar reads position 0 and gets HeStHo = (10 + 11) / 2 = 10.5.
		/// </summary>
		private void Calculate(GraphDataItem gd)
		{
			try
			{
				float ClStHo = (gd.OPrice + gd.HPrice + gd.LPrice + gd.CPrice) / 4;
				float HeStHo = 0.0f;
				float C = 0.0f;
				float O = 0.0f;
				if (index == 0)
				{
					HeStHo = gd.OPrice;
				}
				else
				{
					// Reads the previous position of the first and fourth series, so index must
					// equal the number of entries already written; otherwise a wrong or missing
					// entry is read.
					HeStHo =
						(resultData[key][index - 1].Result +
						  resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="][index - 1].Result) / 2;
				}
				C = Math.Max(gd.HPrice, Math.Max(ClStHo, HeStHo));
                O = Math.Min(gd.LPrice, Math.Min(ClStHo, HeStHo));
				// Each value is stored as two separate ResultData objects, one in the list and one
				// in the dictionary, so any later change must touch both. A repeated index makes
				// Dictionary.Add throw, which skips the remaining adds and is logged.
				lock (resultData[key])
				{
					resultData[key].Add(new ResultData(index, gd.Date.ToString() + " " + gd.Time, HeStHo, false, 0f));
				}
				lock (this.dicResultData[key])
				{
					this.dicResultData[key].Add(index, new ResultData(index, gd.Date.ToString() + " " + gd.Time, HeStHo, false, 0f));
				}
				lock (resultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="])
				{
					resultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="].Add(new ResultData(index, gd.Date.ToString() + " " + gd.Time, C, false, 0f));
				}
				lock (this.dicResultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="])
				{
					this.dicResultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="].Add(index, new ResultData(index, gd.Date.ToString() + " " + gd.Time, C, false, 0f));
				}
				lock (resultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"])
				{
					resultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"].Add(new ResultData(index, gd.Date.ToString() + " " + gd.Time, O, false, 0f));
				}
				lock (this.dicResultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"])
				{
					this.dicResultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"].Add(index, new ResultData(index, gd.Date.ToString() + " " + gd.Time, O, false, 0f));
				}
				lock (resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="])
				{
					resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="].Add(new ResultData(index, gd.Date.ToString() + " " + gd.Time, ClStHo, false, 0f));
				}
				lock (this.dicResultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="])
				{
					this.dicResultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="].Add(index, new ResultData(index, gd.Date.ToString() + " " + gd.Time, ClStHo, false, 0f));
				}
			}

			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.Calculate(GraphDataItem) : " + ex.ToString());
			}
		}


		/// <summary>
		/// Empties the lists and dictionaries in place, so anyone holding those same collections
		/// sees them empty, then resets index to 1, HasResultData and the candle list.
		/// </summary>
		public void ClearResultData()
		{
			try
			{

				if (resultData != null)
				{

					index = 1;
					foreach (List<ResultData> res in resultData.Values)
					{
						res.Clear();
					}

					foreach (Dictionary<int, ResultData> res in this.dicResultData.Values)
					{
						res.Clear();
					}

				}
				HasResultData = false;
				lstHeiknGDI.Clear();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.ClearResultData : " + ex.ToString());
			}

		}

		/// <summary>
		/// Builds the Heikin Ashi candles, with their colour and candle pattern,
		/// from the given result set.
		/// </summary>
		/// <param name="dicResultSet"></param>
		/// <returns></returns>
		private List<GraphDataItem> CalculateHeikinAshi(Dictionary<string, List<ResultData>> dicResultSet)

		{
			try
			{
				lstHeiknGDI.Clear();

				for (int i = 0; i < dicResultSet[key].Count; i++)
				{
					GraphDataItem heknGraphDataItem = new GraphDataItem();

					heknGraphDataItem.OPrice = dicResultSet[key][i].Result;
					heknGraphDataItem.HPrice = dicResultSet["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="][i].Result;
					heknGraphDataItem.LPrice = dicResultSet["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"][i].Result;
					heknGraphDataItem.CPrice = dicResultSet["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="][i].Result;
					heknGraphDataItem.Date = go[i].Date;
					lstHeiknGDI.Add(heknGraphDataItem);

				}
				return lstHeiknGDI;

			}
			catch (Exception ex)
			{
				return lstHeiknGDI;
			}
		}

		/// <summary>
		/// Copies the dictionary but not the lists inside it, so the copy's keys are its own while
		/// each list is shared with resultData; before any calculation it is empty.
		/// </summary>
		public Dictionary<string, List<ResultData>> LastResultData
		{
			get
			{
				Dictionary<string, List<ResultData>> rData = new Dictionary<string, List<ResultData>>();

				if ((gn != null))
				{
					rData = new Dictionary<string, List<ResultData>>(gn);
				}
				return rData;
			}
		}

		/// <summary>
		/// Recomputes only while bars exist, holding the bar list locked; the stored bar list
		/// itself is not changed, only the series and the last candle.
		/// </summary>
		public void UpdateData(GraphDataItem gd)
		{
			try
			{
				lock (go)
				{
					if (go.Count > 0)
					{
						this.CalculateUpdate(gd);
						HasResultData = true;
					}
				}

				lock (resultData)
				{
					gn = ResultData;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.UpdateData : " + ex.ToString());
			}
		}

		/// <summary>
		/// Rewrites the values at position index - 1, the newest computed bar, in both the list and
		/// the dictionary of each series. HeStHo comes from position index - 2, the bar before it:
		/// with index 3, position 2 is rewritten from the values at position 1.
		/// </summary>
		private void CalculateUpdate(GraphDataItem gd)
		{
			try
			{
				float ClStHo = (gd.OPrice + gd.HPrice + gd.LPrice + gd.CPrice) / 4;
				float HeStHo = 0.0f;
				float C = 0.0f;
				float O = 0.0f;
				if (index == 0)
				{
					HeStHo = gd.OPrice;
				}
				else
				{
						HeStHo = (resultData[key][index - 2].Result +
											resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="][index - 2].Result) / 2.0f;

				}
                C = Math.Max(gd.HPrice, Math.Max(ClStHo, HeStHo));
                O = Math.Min(gd.LPrice, Math.Min(ClStHo, HeStHo));
				ResultData tempHeStHoResultData = null;
				lock (resultData[key])
				{
					// The list entry is looked up by its Index field while the dictionary entry is
					// looked up by key; both must be updated since they are distinct objects.
					tempHeStHoResultData = resultData[key].FirstOrDefault(x => (x.Index == (index - 1)));
					if (tempHeStHoResultData != null)
					{
						tempHeStHoResultData.Time = gd.Date.ToString() + " " + gd.Time;
						tempHeStHoResultData.Result = HeStHo;
					}
					tempHeStHoResultData = this.dicResultData[key][index - 1];
					if (tempHeStHoResultData != null)
					{
						tempHeStHoResultData.Time = gd.Date.ToString() + " " + gd.Time;
						tempHeStHoResultData.Result = HeStHo;
					}
				}
				lock (resultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="])
				{
					tempHeStHoResultData = resultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="].FirstOrDefault(x => (x.Index == (index - 1)));
					if (tempHeStHoResultData != null)
					{
						tempHeStHoResultData.Time = gd.Date.ToString() + " " + gd.Time;
						tempHeStHoResultData.Result = C;
					}
					tempHeStHoResultData = this.dicResultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="][index - 1];
					if (tempHeStHoResultData != null)
					{
						tempHeStHoResultData.Time = gd.Date.ToString() + " " + gd.Time;
						tempHeStHoResultData.Result = C;
					}
				}
				lock (resultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"])
				{
					tempHeStHoResultData = resultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"].FirstOrDefault(x => (x.Index == (index - 1)));
					if (tempHeStHoResultData != null)
					{
						tempHeStHoResultData.Time = gd.Date.ToString() + " " + gd.Time;
						tempHeStHoResultData.Result = O;
					}
					tempHeStHoResultData = this.dicResultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"][index - 1];
					if (tempHeStHoResultData != null)
					{
						tempHeStHoResultData.Time = gd.Date.ToString() + " " + gd.Time;
						tempHeStHoResultData.Result = O;
					}
				}
				lock (resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="])
				{
					tempHeStHoResultData = resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="].FirstOrDefault(x => (x.Index == (index - 1)));
					if (tempHeStHoResultData != null)
					{
						tempHeStHoResultData.Time = gd.Date.ToString() + " " + gd.Time;
						tempHeStHoResultData.Result = ClStHo;
					}
					tempHeStHoResultData = this.dicResultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="][index - 1];
					if (tempHeStHoResultData != null)
					{
						tempHeStHoResultData.Time = gd.Date.ToString() + " " + gd.Time;
						tempHeStHoResultData.Result = ClStHo;
					}
				}
				// Copies the rewritten values into the newest candle so lstHeiknGDI matches the
				// series without a full rebuild; an empty candle list makes Last() throw, which is
				// logged.
				lock (lstHeiknGDI)
				{
					GraphDataItem lastHeiknGDI = lstHeiknGDI.Last();
					if (lastHeiknGDI != null)
					{
						lastHeiknGDI.OPrice = resultData[key][index - 1].Result;
						lastHeiknGDI.HPrice = resultData["gMboHnQHmWxhRnFQK5AjclBMtaY2Sf3Cu8zvYunUuA0BHLbKkoy81n1cXSK6a1HqldI="][index - 1].Result;
						lastHeiknGDI.LPrice = resultData["gMboHnQHmWxhRnFQK5AjcrdXEEruIiMzPCFK6qljVZr1"][index - 1].Result;
						lastHeiknGDI.CPrice = resultData["gMboHnQHmWxhRnFQK5AjcqlYg7gQs9fiZoBcsf0ozK1Q="][index - 1].Result;
					}
				}

			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.CalculateUpdate : " + ex.ToString());
			}
		}
		/// <summary>
		/// Replaces the stored bars and clears the candles; the series and index stay as they were
		/// until Calculate() recomputes them. A null list just leaves the bars empty.
		/// </summary>
		public void AddData(List<GraphDataItem> dataItems)
		{
			try
			{
				lock (go)
				{
					go.Clear();
					lstHeiknGDI.Clear();
					if (dataItems != null)
					{
						go.AddRange(dataItems);

					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.AddData : " + ex.ToString());
			}

		}


		/// <summary>
		/// Returns the value from the result set, just before 'value' count of values
		/// from the last for the requested parameter.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public float NthPrevious(string key, int value)
		{
			try
			{
				// A negative value passes the guard; for -1 the position equals Count, ElementAt
				// throws, and the logged exception returns 0.
				if (ResultData[key].Count > value)
				{
					return ResultData[key].ElementAt(ResultData[key].Count - (value + 1)).Result;
				}
				else
				{
					return 0.0f;
				}
			}

			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.NthPrevious : " + ex.ToString());
				return 0.0f;

			}

		}

		/// <summary>
		/// Collects per series the min and max Result over Index from startIndex to endIndex + 1
		/// inclusive, so 2 and 4 select Index 2 through 5, then reports the overall min and max.
		/// Both outputs stay -9999 when there are no results or nothing was collected.
		/// </summary>
		public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
		{
			minVal = -9999;
			maxVal = -9999;
			List<float> limits = new List<float>();

			Dictionary<string, List<ResultData>> PlotData = new Dictionary<string, List<ResultData>>();
			if (!this.HasResultData)
			{
				return;
			}
			lock (resultData)
			{
				// Copies the key-to-list map under lock so the loop does not walk resultData
				// itself; each list is then locked and copied before filtering.
				PlotData = new Dictionary<string, List<ResultData>>(resultData);


			}
			foreach (KeyValuePair<string, List<ResultData>> items in PlotData)
			{
				try
				{
					if (items.Value.Count > 0)
					{

						lock (items.Value)
						{
							List<ResultData> firstFilteredResultSet = items.Value.ToList();
							List<ResultData> finalFilteredResultSet = firstFilteredResultSet.Where(x => (x.Index >= startIndex) &&
								(x.Index <= (endIndex + 1))).ToList();
							if (finalFilteredResultSet != null)
							{
								if ((finalFilteredResultSet.Count()) > 0)
								{
									limits.Add((float)finalFilteredResultSet.Min(x => x.Result));
									limits.Add((float)finalFilteredResultSet.Max(x => x.Result));
								}
								else if (items.Value.Count > 0)
								{
									limits.Add((float)(items.Value.Last().Result));
								}
							}
						}
					}
				}

				catch (Exception ex)
				{
					GeneralEvents.Reference.RaiseOnLogger(this, "HeikinAshi.GetMinMaxValue : " + ex.ToString());
				}

			}
			if (limits.Count > 0)
			{
				minVal = limits.Min();
				maxVal = limits.Max();
			}
		}
		#endregion
	}
}
