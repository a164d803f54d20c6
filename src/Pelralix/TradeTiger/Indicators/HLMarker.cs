/*
 * Marks swing highs and swing lows in a bar series and turns each marked bar into a supply or
 * demand zone with a strength grade. Calculate rebuilds everything: it wraps each bar in a
 * SupDemDataItem, runs FillHighLowBuffers to put swing-low prices in FP_BuferUp and swing-high
 * prices in FP_BuferDn keyed by bar index, and then has CalculateSingle read those buffers to set
 * each bar's zone type, edges and strength. When IsSupDemEnabled is set, the positive buffer
 * entries are copied into resultData and dicResultData under the IMP_UP and IMP_DOWN keys. After
 * each calculation a cloned snapshot goes into lastResultData for readers. The shared field index
 * bounds the buffer passes, so Calculate sets it to the bar count before calling CalculateSingle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// All calculation state lives in these instance fields, and Calculate rebuilds it from the bar
    /// list and the parameters.
    /// </summary>
    [Serializable]
    public class HLMarker : IStudy
    {
        private string key;
        private string displayname;
        /// <summary>
        /// Upper bar index that the passes in FillHighLowBuffers run to. Calculate sets it to
        /// data.Count, and the incremental paths raise it by one per call.
        /// </summary>
        private int index;
        [NonSerialized]
        public List<SupDemDataItem> supdemDatas;
        [NonSerialized]
        private List<GraphDataItem> data;
        private Parameters param;
        private bool isSupDemEnabled;
        private string input = string.Empty;
        /// <summary>
        /// The swing window is this many bars long.
        /// </summary>
        private uint period = 3;
        /// <summary>
        /// Multiplied by TickSize to give the price distance that FillHighLowBuffers tests against.
        /// </summary>
        private int deviation = 2;
        /// <summary>
        /// Number of earlier buffer slots that a new swing mark may clear.
        /// </summary>
        private int step = 2;
        [NonSerialized]
        private Dictionary<string, List<ResultData>> lastResultData;
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultData>> m_dicResultDataHashTable;
        private Dictionary<string, List<ResultData>> resultData;
        public double tickSize;
        /// <summary>
        /// Maps bar index to swing-low price, with 0 meaning no mark. It is filled through the
        /// _HighBuf parameter of FillHighLowBuffers and read as demand zones.
        /// </summary>
        private Dictionary<int, double> FP_BuferUp;
        /// <summary>
        /// Maps bar index to swing-high price, with 0 meaning no mark. It is filled through the
        /// _LowBuf parameter and read as supply zones.
        /// </summary>
        private Dictionary<int, double> FP_BuferDn;

        /// <summary>
        /// Both result keys exist from the start, so lookups by IMP_UP or IMP_DOWN work before any
        /// calculation. The swing buffers stay null until ClearData runs.
        /// </summary>
        public HLMarker()
        {
            Study = Constants.StudyType.HLMarker;
            param = new Parameters();
            data = new List<GraphDataItem>();
            resultData = new Dictionary<string, List<ResultData>>();
            lastResultData = new Dictionary<string, List<ResultData>>();
            key = "HLMarker";
            displayname = "HLMarker";
            resultData.Add(Constants.IMP_UP, new List<ResultData>());
            resultData.Add(Constants.IMP_DOWN, new List<ResultData>());
            dicResultData = new Dictionary<string, Dictionary<int, ResultData>>();
            dicResultData.Add(Constants.IMP_UP, new Dictionary<int, ResultData>());
            dicResultData.Add(Constants.IMP_DOWN, new Dictionary<int, ResultData>());
        }

        [Browsable(false)]
        public Dictionary<string, Dictionary<int, ResultData>> dicResultData
		{
		  get { return m_dicResultDataHashTable;}
		    set { m_dicResultDataHashTable = value; }
		}

        public List<GraphDataItem> Data
        {
            get { return data; }
        }

        public Dictionary<string, List<ResultData>> ResultData
        {
            get { return resultData; }
        }

        [Description("Value should be Min 0.001 to Max 100")]
        [DisplayName("TickSize")]
        [Category("Parameters")]
        public double TickSize
        {
            get { return tickSize; }
            // Clamped to at least 0.001 so that the threshold Deviation × TickSize stays above
            // zero.
            set { tickSize = Math.Max(0.001f, value); }
        }

        [Category("Parameters")]
        [Description("Value should be Min 2 to Max 999999")]
        [DisplayName("Period")]
        public uint Period
        {
            get { return period; }
            // The window needs at least two bars; setting 1 or 0 stores 2.
            set { period = Math.Max(2, value); }
        }

        [Category("Parameters")]
        [DisplayName("Deviation")]
        [Description("Value should be Min 1 to Max 999999")]
        public int Deviation
        {
            get { return deviation; }
            // Clamped to at least 1, as Steps is below.
            set { deviation = Math.Max(1, value); }
        }
        [DisplayName("Steps")]
        [Category("Parameters")]
        [Description("Value should be Min 1 to Max 999999")]
        public int Steps
        {
            get { return step; }
            set { step = Math.Max(1, value); }
        }
        public string Input
        {
            get { return input; }
            set
            {
                input = value;
                // Mirrored into the parameter store, where ValidateParamter reads it back.
                this.param.SetValue("Input", value);
            }
        }

        [Browsable(false)]
        public bool IsSupDemEnabled
        {
            get
            {
                return isSupDemEnabled;
            }
            set
            {
                isSupDemEnabled = value;
                // This flag decides whether Calculate copies the buffers into the result
                // collections and whether GetMinMaxValue reports anything.
                this.param.SetValue("IsSupDemEnabled", value);
            }
        }

        /// <summary>
        /// Creates fresh buffer dictionaries so that InitVariables inserts keys 0, 1, 2… in order.
        /// The re-keying step in FillHighLowBuffers walks them in enumeration order.
        /// </summary>
        private void ClearData()
        {
            FP_BuferUp = new Dictionary<int, double>();
            FP_BuferDn = new Dictionary<int, double>();

            resultData = new Dictionary<string, List<ResultData>>();
            lastResultData = new Dictionary<string, List<ResultData>>();

            resultData.Add(Constants.IMP_DOWN, new List<ResultData>());
            resultData.Add(Constants.IMP_UP, new List<ResultData>());
        }

        /// <summary>
        /// Empties the existing lists and dictionaries in place, so references already handed out
        /// also see them empty. Errors are logged rather than thrown.
        /// </summary>
        public void ClearResultData()
        {
            try
            {
                if (resultData != null)
                {
                    foreach (var containsKeyItem in resultData.Values) { containsKeyItem.Clear(); }
                    foreach (var itemValue in dicResultData.Values)
                    {
                        itemValue.Clear();
                    }
                }
                HasResultData = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "Unable to clear result data" + ex.ToString());
            }
        }

		/// <summary>
		/// Zero-fills both buffers for every index from 0 to data.Count + period − 1; for example,
		/// 100 bars with period 3 give keys 0..102. Later reads by index therefore find a key. It
		/// also empties dicResultData before FillBuffers adds to it.
		/// </summary>
		private void InitVariables()
		{
			try
			{
				ClearResultData();
				int index = 0;
				while (index < data.Count + period)
				{
					FP_BuferDn[index] = 0.0;
					FP_BuferUp[index] = 0.0;
					index++;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(this, "Initvariables" + ex.ToString());
			}
		}

        /// <summary>
        /// Copies each positive buffer entry into the list and the index dictionary under
        /// _Buffername, labelled with that bar's Date:Time. Zero entries mean no mark and are
        /// skipped. The buffer key is used as a position in data.
        /// </summary>
        private void FillBuffers(ref Dictionary<int, double> _BuferUp, string _Buffername)
        {
			try
			{
				List<KeyValuePair<int, double>> blist = (from k in _BuferUp where k.Value > 0.0 select k).ToList();
				foreach (KeyValuePair<int, double> bufidx in blist)
				{
					GraphDataItem curbar = data.ElementAt(bufidx.Key);
					List<ResultData> rs = resultData[_Buffername];
					lock (rs)
					{
						resultData[_Buffername].Add(new ResultData(bufidx.Key, curbar.Date + ":" + curbar.Time, (float)bufidx.Value, false, 0f));
					}

					Dictionary<int, ResultData> nr = dicResultData[_Buffername];
					lock (nr)
					{
						dicResultData[_Buffername].Add(bufidx.Key, new ResultData(bufidx.Key, curbar.Date + ":" + curbar.Time, (float)bufidx.Value, false, 0f));
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(this, "Fillbuffers" + ex.ToString());
			}
        }

        private void Plot_Buffers()
        {
            try
            {
                // Swing highs go under IMP_DOWN and swing lows under IMP_UP.
                FillBuffers(ref FP_BuferDn, Constants.IMP_DOWN);
                FillBuffers(ref FP_BuferUp, Constants.IMP_UP);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "PlotBuffers" + ex.ToString());
            }
        }

        /// <summary>
        /// Full rebuild. ClearData must run first because it creates the buffers. InitVariables
        /// then zero-fills them and clears the index dictionary, and only after that are the bar
        /// wrappers built and CalculateSingle run. With no bars, HasResultData stays false.
        /// </summary>
        public void Calculate()
        {
            this.supdemDatas = new List<SupDemDataItem>();
            HasResultData = false;
            resultData = new Dictionary<string, List<ResultData>>();
            lastResultData = new Dictionary<string, List<ResultData>>();
            ClearData();
            InitVariables();
            SupDemDataItem prevSupDemItem = null;
            index = 0;
            lock (data)
            {
                try
                {
                    if (data.Count > 0)
                    {
                        for (int i = 0; i < data.Count; i++)
                        {
                            // Each item is built from its bar and the item before it, so this loop
                            // must run in bar order.
                            SupDemDataItem calSupDemItem = new SupDemDataItem(data[i], prevSupDemItem, 50);

                            if (calSupDemItem != null)
                                this.supdemDatas.Add(calSupDemItem);

                            prevSupDemItem = calSupDemItem;
                        }

                        // Must be set before CalculateSingle, because FillHighLowBuffers loops up
                        // to this value.
                        index = data.Count;

                        CalculateSingle();
                        HasResultData = true;
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Error(this, "Calculate-All" + ex.ToString());
                    HasResultData = false;
                }

                // Sits outside the try, so buffers filled before a failure are still plotted.
                if(isSupDemEnabled)
                {
                    Plot_Buffers();
                }
            }

            lock (resultData)
            {
                lastResultData = StudyHelper.CloneResults(this.resultData);
            }
        }

        /// <summary>
        /// Fills the swing buffers, then grades every bar except the last, since zone edges read
        /// the next bar (curbar + 1). For each zone, the distal edge is the swing price. The
        /// proximal edge starts at the bar's body edge nearest that price and is pushed toward it
        /// by the neighbouring bars. Only bars from curbar + 2 onward are tested against the zone.
        /// </summary>
        protected void CalculateSingle()
        {
            FillHighLowBuffers(ref FP_BuferUp, ref FP_BuferDn, period, deviation, step);
            try
            {
                for (int iBar = 0; iBar < data.Count - 1; iBar++)
                {
                    float highimpvalue = 0;
                    float lowimpvalue = 0;
                    List<SupDemDataItem> m_Weakdemand = new List<SupDemDataItem>();
                    // Cleared first so a bar without a mark ends as None.
                    supdemDatas[iBar].DemandSupply = DSPattern.None;
                    var curbar = iBar;

                    ////////Calculate Supply zone and breach logic////////

                    double supplyZone = FP_BuferDn[curbar];
                    // Example: swing high 105 on a bar with open 102 and close 101 gives a body
                    // bottom of 101. Neighbour lows of 100 and 103 raise it to 103, and a next-bar
                    // body bottom of 104 raises it to 104, so the zone is 104–105.
                    if (supplyZone > 0)
                    {
                        highimpvalue = (float)FP_BuferDn[curbar];
                        lowimpvalue = Math.Min(supdemDatas[curbar].Open, supdemDatas[curbar].Close);
                        if (curbar > 0)
                        {
                            lowimpvalue = Math.Max(lowimpvalue, Math.Max(supdemDatas[curbar - 1].Low, supdemDatas[curbar + 1].Low));
                            lowimpvalue = Math.Max(lowimpvalue, Math.Min(supdemDatas[curbar - 1].Close, supdemDatas[curbar - 1].Open));
                        }
                        lowimpvalue = Math.Max(lowimpvalue, Math.Min(supdemDatas[curbar + 1].Close, supdemDatas[curbar + 1].Open));

                        supdemDatas[curbar].DemandSupply = DSPattern.Supply;
                        m_Weakdemand = new List<SupDemDataItem>();
                        m_Weakdemand = supdemDatas.Skip(curbar + 2).ToList();
                        // With fewer than two bars after this one, the continue also skips the
                        // demand check and PxlDate.
                        if (m_Weakdemand.Count == 0)
                            continue;

                        // Any later high above the zone top marks it Breached.
                        if (highimpvalue < m_Weakdemand.Max(x => x.High))
                        {
                            supdemDatas[curbar].ZoneStrength = ZonePower.Breached;
                            supdemDatas[curbar].Proximal = lowimpvalue;
                            supdemDatas[curbar].Distal = highimpvalue;
                        }
                        else
                        {
                            // If a later high reached the proximal edge, more than five later bars
                            // lying fully inside the zone make it Weak and fewer make it Retouch.
                            // A zone no later bar reached is Strong.
                            if (lowimpvalue <= m_Weakdemand.Max(x => x.High) || highimpvalue == m_Weakdemand.Max(x => x.High))
                            {
                                if (supdemDatas.Where(xy => xy.Index > curbar + 1 && xy.High <= highimpvalue && xy.Low >= lowimpvalue).Count() > 5)
                                {
                                    supdemDatas[curbar].ZoneStrength = ZonePower.Weak;
                                }
                                else
                                {
                                    supdemDatas[curbar].ZoneStrength = ZonePower.Retouch;
                                }
                            }
                            else
                            {
                                supdemDatas[curbar].ZoneStrength = ZonePower.Strong;
                            }
                            supdemDatas[curbar].Proximal = lowimpvalue;
                            supdemDatas[curbar].Distal = highimpvalue;
                        }
                    }

                    ////////Calculate Demand zone and breach logic////////

                    var demandZone = FP_BuferUp[curbar];
                    // Mirror of the supply case for swing lows: the proximal edge is taken from
                    // body tops and neighbour highs and pushed down toward the swing low.
                    if (demandZone > 0)
                    {
                        highimpvalue = (float)FP_BuferUp[curbar];
                        lowimpvalue = Math.Max(supdemDatas[curbar].Open, supdemDatas[curbar].Close);
                        if (curbar > 0)
                        {
                            lowimpvalue = Math.Min(lowimpvalue, Math.Min(supdemDatas[curbar - 1].High, supdemDatas[curbar + 1].High));
                            lowimpvalue = Math.Min(lowimpvalue, Math.Max(supdemDatas[curbar - 1].Close, supdemDatas[curbar - 1].Open));
                        }
                        lowimpvalue = Math.Min(lowimpvalue, Math.Max(supdemDatas[curbar + 1].Close, supdemDatas[curbar + 1].Open));

                        // A bar that is both a swing high and a swing low gets no zone at all.
                        if (supdemDatas[curbar].DemandSupply == DSPattern.Supply)
                        {
                            supdemDatas[curbar].DemandSupply = DSPattern.None;
                            supdemDatas[curbar].ZoneStrength = ZonePower.None;
                        }
                        else
                        {
                            supdemDatas[curbar].DemandSupply = DSPattern.Demand;
                            m_Weakdemand = new List<SupDemDataItem>();
                            m_Weakdemand = supdemDatas.Skip(curbar + 2).ToList();

                            if (m_Weakdemand.Count == 0)
                                continue;

                            // Any later low under the swing low marks it Breached; the Weak and
                            // Retouch test mirrors the supply side.
                            if (highimpvalue > m_Weakdemand.Min(x => x.Low))
                            {
                                supdemDatas[curbar].ZoneStrength = ZonePower.Breached;
                                supdemDatas[curbar].Proximal = lowimpvalue;
                                supdemDatas[curbar].Distal = highimpvalue;
                            }
                            else
                            {
                                if (lowimpvalue >= m_Weakdemand.Min(x => x.Low) || highimpvalue == m_Weakdemand.Min(x => x.Low))
                                {
                                    if (supdemDatas.Where(xy => xy.Index > curbar + 1 && xy.Low >= highimpvalue && xy.High <= lowimpvalue).Count() > 5)
                                    {
                                        supdemDatas[curbar].ZoneStrength = ZonePower.Weak;
                                    }
                                    else
                                        supdemDatas[curbar].ZoneStrength = ZonePower.Retouch;
                                }
                                else
                                {
                                    supdemDatas[curbar].ZoneStrength = ZonePower.Strong;
                                }

                                supdemDatas[curbar].Proximal = lowimpvalue;
                                supdemDatas[curbar].Distal = highimpvalue;
                            }
                        }
                    }
                    // PxlDate is stamped only on bars left with a zone.
                    if(supdemDatas[curbar].DemandSupply != DSPattern.None)
                    {
                        supdemDatas[curbar].PxlDate = data[curbar].Date;
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.Error(this, "SingleCalculation" + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "Single" + ex.ToString());
            }

        }

		/// <summary>
		/// Scans period-bar windows and marks the lowest low into _HighBuf and the highest high
		/// into _LowBuf, keyed by window end. It then shifts every mark back by one index and thins
		/// runs of same-kind marks, leaving the single extreme one. Example with period 3 and i =
		/// 3: the window covers bars 0..2.
		/// </summary>
		private void FillHighLowBuffers(ref Dictionary<int, double> _HighBuf, ref Dictionary<int, double> _LowBuf, uint _Price, int _Devation, int _BackStep)
		{
			try
			{
				// For example, Deviation 2 × TickSize 0.5 gives a threshold of 1.0.
				float _Deviation = (float)_Devation * (float)TickSize;
				int StartPos = (int)_Price;
				int m_PrevCalculated = 0;
				int i;
				int j;
				double val = 0.0;
				double lastLow = 0.0;
				double lastHigh = 0.0;
				double curValue = 0.0;
				i = (int)_Price;
				while ((i <= this.index))
				{
					double min = double.MaxValue;
					double max = double.MinValue;
					List<GraphDataItem> localhghlow = new List<GraphDataItem>();
					int start = i - StartPos;
					for (j = 0; j < StartPos; j++)
					{
						localhghlow.Add(this.data[start]);
						if (min > this.data[start].LPrice)
						{
							min = this.data[start].LPrice;
						}
						if (max < this.data[start].HPrice)
						{
							max = this.data[start].HPrice;
						}
						start = start + 1;
					}
					val = min;
					// A low equal to the previous window's low is not marked again. lastLow is
					// updated before the deviation test, so even a rejected low suppresses an
					// identical later one.
					if (val == lastLow)
					{
						val = 0.0;
					}
					else
					{
						lastLow = val;
						double _jvalue = this.data[i - 1].LPrice - val;
						// Example with threshold 1.0: window lows 10, 9, 11 give 11 − 9 = 2 > 1,
						// so there is no mark. Lows 10, 9, 9.5 give 0.5, so 9 is marked.
						if (_jvalue > _Deviation)
						{
							val = 0.0;
						}
						else
						{
							// A newly accepted low clears the earlier marks within BackStep slots
							// that are higher than it.
							for (j = 1; j <= _BackStep; j++)
							{
								if ((i - j) > -1)
								{
									curValue = _HighBuf[i - j];
									if ((curValue != 0.0) && (curValue > val))
									{
										_HighBuf[i - j] = 0.0;
									}
								}
							}
						}
					}
					_HighBuf[i] = val;
					// Same steps for the window high, stored in _LowBuf, where a new high clears
					// nearby lower marks.
					val = max;
					if (val == lastHigh)
					{
						val = 0.0;
					}
					else
					{
						lastHigh = val;
						double _jvalue = val - this.data[i - 1].HPrice;
						if (_jvalue > _Deviation)
						{
							val = 0.0;
						}
						else
						{
							for (j = 1; j <= _BackStep; j++)
							{
								if ((i - j) > -1)
								{
									curValue = _LowBuf[i - j];
									if ((curValue != 0.0) && (curValue < val))
									{
										_LowBuf[i - j] = 0.0;
									}
								}
							}
						}
					}
					_LowBuf[i] = val;
					i++;
				}
				// When keys enumerate in the order InitVariables inserted them, key k receives the
				// value at key k + 1 and the last key is dropped. A mark computed at window end i
				// thus moves to i − 1, the window's last bar.
				Dictionary<int, double> l1 = new Dictionary<int, double>(_HighBuf);
				Dictionary<int, double> l2 = new Dictionary<int, double>(_LowBuf);
				_HighBuf = new Dictionary<int, double>();
				_LowBuf = new Dictionary<int, double>();
				m_PrevCalculated = 0;
				foreach (KeyValuePair<int, double> item in l1)
				{
					m_PrevCalculated++;
					if (m_PrevCalculated == l1.Count)
					{
						break;
					}
					_HighBuf.Add(item.Key, l1[m_PrevCalculated]);
				}
				m_PrevCalculated = 0;
				foreach (KeyValuePair<int, double> item in l2)
				{
					m_PrevCalculated++;
					if (m_PrevCalculated == l2.Count)
					{
						break;
					}
					_LowBuf.Add(item.Key, l2[m_PrevCalculated]);
				}
				// Between opposite marks, only the highest high and the lowest low of each run
				// survive. If a slot has no key, lowValue and highValue keep their previous
				// values.
				double LastMax = -1;
				int LastMaxid = -1;
				double LastMin = -1;
				int LastMinid = -1;
				double lowValue = 0.0;
				double highValue = 0.0;
				i = (int)_Price;
				for (; i <= this.index; i++)
				{
					if (_HighBuf.ContainsKey(i))
					{
						lowValue = _HighBuf[i];
					}
					if (_LowBuf.ContainsKey(i))
					{
						highValue = _LowBuf[i];
					}
					if ((lowValue != 0.0) || (highValue != 0.0))
					{
						// Highs are handled first. The smaller of the pending and current highs is
						// zeroed, and a pending low run is reset.
						if (highValue != 0.0)
						{
							if (LastMax > 0)
							{
								if (LastMax < highValue)
								{
									_LowBuf[LastMaxid] = 0.0;
								}
								else
								{
									_LowBuf[i] = 0.0;
								}
							}
							if ((LastMax < highValue) || (LastMax < 0))
							{
								LastMax = highValue;
								LastMaxid = i;
							}
							LastMin = -1;
						}
						// For lows, the larger of the pending and current lows is zeroed, and a
						// pending high run is reset.
						if (lowValue != 0.0)
						{
							if (LastMin > 0)
							{
								if (LastMin > lowValue)
								{
									_HighBuf[LastMinid] = 0.0;
								}
								else
								{
									_HighBuf[i] = 0.0;
								}
							}
							if ((lowValue < LastMin) || (LastMin < 0))
							{
								LastMin = lowValue;
								LastMinid = i;
							}
							LastMax = -1;
						}
					}
				}
				// Lows at indexes 1 through StartPos − 1 are cleared.
				i = 1;
				for (; i <= this.index; i++)
				{
					if (i < StartPos)
					{
						_HighBuf[i] = 0.0;
					}
					else
					{
						curValue = _LowBuf[i];
						if (curValue != 0.0)
						{
							_LowBuf[i] = curValue;
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(this, "LookforHighLows" + ex.ToString());
			}
		}

        #region IStudy Implementations

		/// <summary>
		/// A dataIndex of 1 reads the swing-high buffer, and any other value reads the swing-low
		/// buffer. A missing key gives 0.
		/// </summary>
		public float ResultByIndex(int idx, int dataIndex)
		{
			try
			{
				float value = 0f;
				if (dataIndex == 1)
				{
					if (FP_BuferDn.ContainsKey(idx))
					{
						value = (float)FP_BuferDn[idx];
					}
				}
				else if (FP_BuferUp.ContainsKey(idx))
				{
					value = (float)FP_BuferUp[idx];
				}
				return value;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(this, "Resultbyindex" + ex.ToString());
                return 0;
			}
		}


        [Browsable(false)]
        public string StudyKey
        {
            get { return this.key; }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get { return this.displayname; }
        }

        [Browsable(false)]
        public Parameters Parameter
        {
            get { return param; }
            set { param = value; }
        }

        [Browsable(false)]
        public float MinValue
        {
            get { return this.resultData[this.key].Min(x => x.Result); }
        }

        [Browsable(false)]
        public float MaxValue
        {
            get { return this.resultData[this.key].Max(x => x.Result); }
        }

        public string ProcessKey { get; set; }

        /// <summary>
        /// Returns a fresh clone on each call, or an empty dictionary before any snapshot exists.
        /// </summary>
        public Dictionary<string, List<ResultData>> LastResultData
        {
            get
            {
                Dictionary<string, List<ResultData>> list = new Dictionary<string, List<ResultData>>();
                if (lastResultData != null)
                {
                    list = StudyHelper.CloneResults(this.lastResultData);
                }
                return list;
            }
        }

        public Constants.StudyType Study
        {
            get;
            set;
        }

        [Browsable(false)]
        public Constants.DisplayType DisplayType
        {
            get { return Constants.DisplayType.OnChart; }
        }

        [Browsable(false)]
        public bool HasResultData
        {
            get;
            private set;
        }

        /// <summary>
        /// Appends one bar, re-runs CalculateSingle on the whole list and then advances index by
        /// one.
        /// </summary>
        public void AddData(GraphDataItem graphDataItem)
        {
            try
            {
                lock (data)
                {
                    data.Add(graphDataItem);
                }
                CalculateSingle();
                Interlocked.Increment(ref index);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "AddData-Graphdata" + ex.ToString());
            }
        }

        /// <summary>
        /// Does not recalculate. It only sets HasResultData when bars exist and refreshes the
        /// snapshot.
        /// </summary>
        public void UpdateData(GraphDataItem graphDataItem)
        {
            try
            {
                period = (period == 0) ? 1 : period;

                lock (data)
                {
                    if (this.data.Count > 0)
                    {
                        HasResultData = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "AddData-Update" + ex.ToString());
            }
            lock (resultData)
            {
                lastResultData = StudyHelper.CloneResults(this.resultData);
            }
        }

        /// <summary>
        /// Sorts the bars already held by GraphDataItem's default ordering, then appends the batch
        /// after them in the given order without recalculating.
        /// </summary>
        public void AddData(List<GraphDataItem> dataItems)
        {
            try
            {
                lock (data)
                {
                    this.data.Sort();
                    this.data.AddRange(dataItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "AddData-Graphdata" + ex.ToString());
            }
        }

        public float GetValueAt(string dateTime)
        {
            return 0.0F;
        }

        /// <summary>
        /// Reads the parameter store straight into the fields, not through the clamping setters. On
        /// a failed conversion it returns false, and fields assigned before the failure keep their
        /// new values.
        /// </summary>
        public bool ValidateParamter()
        {
            try
            {
                this.tickSize = Convert.ToDouble(this.param.GetValue("TickSize").ToString());
                this.period = Convert.ToUInt32(this.param.GetValue("Period").ToString());
                this.deviation = Convert.ToInt32(this.param.GetValue("Deviation").ToString());
                this.step = Convert.ToInt32(this.param.GetValue("Steps").ToString());
                this.input = (string)param.GetValue("Input");
                return true;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.Error(this, "Validateparameter" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// With lastData true, this is the incremental path and index goes up by one; otherwise it
        /// does a full rebuild. Either way the snapshot is refreshed.
        /// </summary>
        public void Calculate(bool lastData)
        {
            try
            {
                if (lastData)
                {
                    CalculateSingle();
                    Interlocked.Increment(ref index);
                }
                else
                {
                    Calculate();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "Calculate" + ex.ToString());
            }

            lock (resultData)
            {
                lastResultData = StudyHelper.CloneResults(this.resultData);
            }
        }

        /// <summary>
        /// Returns 0 for an empty list, and also when the key is missing, after logging the
        /// exception.
        /// </summary>
        public float LastValue(string key)
        {
            try
            {
                if (this.resultData[key].Count > 0)
                    return (float)this.resultData[key].Last().Result;
                else
                    return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "LastValue" + ex.ToString());
                return 0;
            }
        }

        public void Plot()
        {
        }

        /// <summary>
        /// Joins the parameters with underscores inside parentheses. With TickSize 0.25 and the
        /// other values at their defaults, the bracketed part is 0.25_3_2_2_, where the trailing
        /// underscore comes from the empty Input.
        /// </summary>
        public string StudyName
        {
            get
            {
                var sb = new StringBuilder();
                try
                {
                    sb.Append(Study.ToString() + "(")
                     .Append(TickSize)
                     .Append("_" + Convert.ToString(Period))
                     .Append("_" + Convert.ToString(Deviation))
                     .Append("_" + Convert.ToString(Steps))
                     .Append("_" + input)
                     .Append(")");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Error(this, "StudyName-Error" + ex.ToString());

                }
                return sb.ToString();
            }
        }

        public string ErrorLog { get; set; }

        /// <summary>
        /// Counts back from the newest entry of a cloned copy: 0 gives the last entry and 1 the one
        /// before. It returns 0 when the list has no more than value entries.
        /// </summary>
        public float NthPrevious(string key, int value)
		{
			try
			{
				if (StudyHelper.CloneResults(this.resultData)[key].Count > value)
				{
					return (float)StudyHelper.CloneResults(this.resultData)[key].ElementAt(StudyHelper.CloneResults(this.resultData)[key].Count - (value + 1)).Result;
				}
				return 0f;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(this, "NthPrevious" + ex.ToString());
			}
            return 0;
		}

        /// <summary>
        /// True only for keys present in resultData, that is IMP_UP and IMP_DOWN as built here.
        /// </summary>
        public bool IsProcessKey(string key)
        {
            return this.ResultData.ContainsKey(key);
        }

		/// <summary>
		/// Reports the lowest and highest result among entries whose Index lies between startIndex
		/// and endIndex + 1; for example, 10 and 20 take indexes 10..21. Both outputs stay −9999
		/// when the feature is off or nothing falls in range.
		/// </summary>
		public void GetMinMaxValue(int startIndex, int endIndex, out float minVal, out float maxVal)
		{
			minVal = -9999f;
			maxVal = -9999f;
			List<float> result = new List<float>();
			Dictionary<string, List<ResultData>> tempResultData = new Dictionary<string, List<ResultData>>();
			if (!IsSupDemEnabled)
			{
				return;
			}
			lock (this.resultData)
			{
				tempResultData = StudyHelper.CloneResults(this.resultData);
			}
			foreach (KeyValuePair<string, List<ResultData>> item in tempResultData)
			{
				try
				{
					if (item.Value.Count > 0)
					{
						List<ResultData> lstResultData = item.Value;
						lock (lstResultData)
						{
							List<ResultData> filteredData = item.Value.ToList().Where(res => res.Index >= startIndex && res.Index <= endIndex + 1).ToList();
							if ((filteredData != null) && (filteredData.Count<ResultData>() > 0))
							{
								result.Add(filteredData.Min(x => x.Result));
								result.Add(filteredData.Max(x => x.Result));
							}
						}
					}
				}
				catch (Exception ex)
				{
					GeneralEvents.Reference.Error(this, "Min-MaxDisplay" + ex.ToString());
				}
			}
			if (result.Count > 0)
			{
				minVal = result.Min();
				maxVal = result.Max();
			}
		}
    }
}
#endregion
