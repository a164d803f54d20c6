/*
 * Holds one research call as a serializable, change-notifying record whose values are all strings,
 * and adds read-only properties computed from those strings. Each setter stores its field and
 * raises PropertyChanged for itself and for every computed property that reads that field; for
 * example, setting CMP also signals Returns and ToDateReturn. The computed values (OpenQuantity,
 * Returns, ToDateReturn, ProfitLossAvg, Remarks, StatusForGrid) re-parse the fields on every read,
 * so they are never cached. ProfitLossAvg and StatusForGrid can throw on text they cannot parse.
 * Clone gives a shallow copy, and the event subscribers are left out of serialization.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Research
{
	[Serializable]
	public partial class ResearchCallBaseData : IResearchCallBaseData, INotifyPropertyChanged, ICloneable
	{
		public string ResearchUniqueID
		{
			get
			{
				return this._ResearchUniqueID;
			}
			set
			{
				this._ResearchUniqueID = value;
				this.NotifyPropertyChanged("ResearchUniqueID");
			}
		}

		public string Instrument
		{
			get
			{
				return this._Instrument;
			}
			set
			{
				this._Instrument = value;
				this.NotifyPropertyChanged("Instrument");
			}
		}

		public string Exchange
		{
			get
			{
				return this._Exchange;
			}
			set
			{
				this._Exchange = value;
				this.NotifyPropertyChanged("Exchange");
			}
		}

		public string ScripCode
		{
			get
			{
				return this._ScripCode;
			}
			set
			{
				this._ScripCode = value;
				this.NotifyPropertyChanged("ScripCode");
			}
		}

		public string ScripName
		{
			get
			{
				return this._ScripName;
			}
			set
			{
				this._ScripName = value;
				this.NotifyPropertyChanged("ScripName");
			}
		}

		public string OrderTradeType
		{
			get
			{
				return this._OrderTradeType;
			}
			set
			{
				this._OrderTradeType = value;
				this.NotifyPropertyChanged("OrderTradeType");
			}
		}

		public string CMP
		{
			get
			{
				return this._CMP;
			}
			set
			{
				this._CMP = value;
				this.NotifyPropertyChanged("CMP");
				// Returns and ToDateReturn both parse _CMP, so a bound view must be told to
				// re-read them here. ProfitLoss is a stored value, yet it is signalled as well.
				this.NotifyPropertyChanged("Returns");
				this.NotifyPropertyChanged("ToDateReturn");
				this.NotifyPropertyChanged("ProfitLoss");
			}
		}

		public string BuySellRange
		{
			get
			{
				return this._BuySellRange;
			}
			set
			{
				this._BuySellRange = value;
				this.NotifyPropertyChanged("BuySellRange");
			}
		}

		public string BuySellRate1
		{
			get
			{
				return this._BuySellRate1;
			}
			set
			{
				this._BuySellRate1 = value;
				this.NotifyPropertyChanged("BuySellRate1");
			}
		}

		public string BuySellRate2
		{
			get
			{
				return this._BuySellRate2;
			}
			set
			{
				this._BuySellRate2 = value;
				this.NotifyPropertyChanged("BuySellRate2");
			}
		}

		public string Sector
		{
			get
			{
				return this._Sector;
			}
			set
			{
				this._Sector = value;
				this.NotifyPropertyChanged("Sector");
			}
		}

		public string Quantity
		{
			get
			{
				return this._Quantity;
			}
			set
			{
				this._Quantity = value;
				this.NotifyPropertyChanged("Quantity");
				// OpenQuantity subtracts BPPQty from this value, so it is re-announced whenever
				// Quantity changes.
				this.NotifyPropertyChanged("OpenQuantity");
			}
		}

		public string OpenQuantity
		{
			get
			{
				// A failed int.TryParse leaves its number at 0, so text that is null or not
				// numeric counts as zero. For example, Quantity "100" with BPPQty "40" and status
				// "OP" gives "60". With BPPQty "abc", the result is "100".
				int num = 0;
				bool flag = int.TryParse(this._Quantity, out num);
				int num2 = 0;
				bool flag2 = int.TryParse(this._BPPQty, out num2);
				string obj = Convert.ToString(this._CallStatus);
				// Only the "OP" status shows a number, and the match is case-sensitive. Null or
				// any other status shows " - ".
				if (obj == "OP")
				{
					// The subtraction is plain int arithmetic and can go negative when BPPQty
					// exceeds Quantity.
					int openQuantity = num - num2;
					return openQuantity.ToString();
				}
				return " - ";
			}
		}

		public string Corpus
		{
			get
			{
				return this._Corpus;
			}
			set
			{
				this._Corpus = value;
				this.NotifyPropertyChanged("Corpus");
			}
		}

		public string Value
		{
			get
			{
				return this._Value;
			}
			set
			{
				this._Value = value;
				this.NotifyPropertyChanged("Value");
			}
		}

		public string Weights
		{
			get
			{
				return this._Weights;
			}
			set
			{
				this._Weights = value;
				this.NotifyPropertyChanged("Weights");
			}
		}

		public string Target1
		{
			get
			{
				return this._Target1;
			}
			set
			{
				this._Target1 = value;
				this.NotifyPropertyChanged("Target1");
			}
		}

		public string Target2
		{
			get
			{
				return this._Target2;
			}
			set
			{
				this._Target2 = value;
				this.NotifyPropertyChanged("Target2");
			}
		}

		public string StopLoss1
		{
			get
			{
				return this._StopLoss1;
			}
			set
			{
				this._StopLoss1 = value;
				this.NotifyPropertyChanged("StopLoss1");
			}
		}

		public string StopLoss2
		{
			get
			{
				return this._StopLoss2;
			}
			set
			{
				this._StopLoss2 = value;
				this.NotifyPropertyChanged("StopLoss2");
			}
		}

		public string Resistance1
		{
			get
			{
				return this._Resistance1;
			}
			set
			{
				this._Resistance1 = value;
				this.NotifyPropertyChanged("Resistance1");
			}
		}

		public string Resistance2
		{
			get
			{
				return this._Resistance2;
			}
			set
			{
				this._Resistance2 = value;
				this.NotifyPropertyChanged("Resistance2");
			}
		}

		public string Support1
		{
			get
			{
				return this._Support1;
			}
			set
			{
				this._Support1 = value;
				this.NotifyPropertyChanged("Support1");
			}
		}

		public string Support2
		{
			get
			{
				return this._Support2;
			}
			set
			{
				this._Support2 = value;
				this.NotifyPropertyChanged("Support2");
			}
		}

		public string TimeFrame
		{
			get
			{
				return this._TimeFrame;
			}
			set
			{
				this._TimeFrame = value;
				this.NotifyPropertyChanged("TimeFrame");
			}
		}

		public string CloseCallType
		{
			get
			{
				return this._CloseCallType;
			}
			set
			{
				this._CloseCallType = value;
				this.NotifyPropertyChanged("CloseCallType");
				this.NotifyPropertyChanged("Remarks");
				// Remarks and StatusForGrid are both derived from _CloseCallType, so a bound grid
				// must refresh them too.
				this.NotifyPropertyChanged("StatusForGrid");
			}
		}

		public string PreviousCMP
		{
			get
			{
				return this._PreviousCMP;
			}
			set
			{
				this._PreviousCMP = value;
				this.NotifyPropertyChanged("PreviousCMP");
			}
		}

		public string CallStatus
		{
			get
			{
				return this._CallStatus;
			}
			set
			{
				this._CallStatus = value;
				this.NotifyPropertyChanged("CallStatus");
				// OpenQuantity, Returns and ToDateReturn all branch on _CallStatus, so each of
				// them can change here.
				this.NotifyPropertyChanged("OpenQuantity");
				this.NotifyPropertyChanged("Returns");
				this.NotifyPropertyChanged("ToDateReturn");
			}
		}

		public string RiskReward
		{
			get
			{
				return this._RiskReward;
			}
			set
			{
				this._RiskReward = value;
				this.NotifyPropertyChanged("RiskReward");
			}
		}

		/// <summary>
		/// Gives the percentage move from CMP to the target. A nonzero Target2 takes precedence
		/// over Target1. For example, BUY with CMP 200, Target1 220 and Target2 0 gives
		/// (220-200)*100/200 = "10". The number is unrounded and has no "%" sign, unlike
		/// ToDateReturn.
		/// </summary>
		public string Returns
		{
			get
			{
				string result;
				try
				{
					decimal d = 0m;
					decimal d2 = 0m;
					decimal d3 = 0m;
					bool flag = decimal.TryParse(this._Target1, out d);
					bool flag2 = decimal.TryParse(this._Target2, out d2);
					bool flag3 = decimal.TryParse(this._CMP, out d3);
					// A CMP that is zero or unparsable returns empty before any division, so this
					// path never divides by zero.
					if (d3 != 0m)
					{
						string text = Convert.ToString(this._CallStatus);
						// Statuses "OP" and "PC" produce a figure, "CL" produces " - ", and
						// anything else produces empty.
						if (text == "OP" || text == "PC")
						{
							string text2 = Convert.ToString(this._OrderTradeType);
							if (text2 == "BUY")
							{
								if (d == 0m && d2 == 0m)
								{
									return string.Empty;
								}
								if (d2 != 0m)
								{
									return ((d2 - d3) * 100m / d3).ToString();
								}
								return ((d - d3) * 100m / d3).ToString();
							}
							if (text2 == "SELL")
							{
								if (d == 0m && d2 == 0m)
								{
									return string.Empty;
								}
								if (d2 != 0m)
								{
									// SELL negates the result, so a falling target reads as a
									// gain. For example, CMP 200 with Target1 180 gives
									// -((180-200)*100/200) = "10".
									return (-((d2 - d3) * 100m / d3)).ToString();
								}
								return (-((d - d3) * 100m / d3)).ToString();
							}
							return string.Empty;
						}
						if (text == "CL")
						{
							return " - ";
						}
						return string.Empty;
					}
					result = string.Empty;
				}
				catch (DivideByZeroException)
				{
					result = string.Empty;
				}
				catch (Exception)
				{
					result = string.Empty;
				}
				return result;
			}
		}

		/// <summary>
		/// Gives the return from the entry rate BuySellRate1. Open statuses ("OP", "PC") measure it
		/// against CMP, and "CL" measures it against ExitPrice. The result is rounded to 2 places
		/// and gets a "%" suffix. For example, BUY at 150 with CMP 160 gives 10*100/150 = "6.67%",
		/// and SELL at 150 with exit 140 gives "6.67%".
		/// </summary>
		public string ToDateReturn
		{
			get
			{
				string result;
				try
				{
					decimal d = 0m;
					decimal d2 = 0m;
					decimal d3 = 0m;
					bool flag = decimal.TryParse(this._BuySellRate1, out d);
					bool flag2 = decimal.TryParse(this._CMP, out d2);
					bool flag3 = decimal.TryParse(this._ExitPrice, out d3);
					string text = Convert.ToString(this._CallStatus);
					if (text == "OP" || text == "PC")
					{
						if (d2 != 0m)
						{
							string text2 = Convert.ToString(this._OrderTradeType);
							if (text2 == "BUY")
							{
								// An entry rate that is zero or unparsable returns empty here,
								// which keeps the divisor nonzero.
								if (d == 0m)
								{
									return string.Empty;
								}
								return Math.Round((d2 - d) * 100m / d, 2).ToString() + "%";
							}
							if (text2 == "SELL")
							{
								if (d == 0m)
								{
									return string.Empty;
								}
								return Math.Round((d - d2) * 100m / d, 2).ToString() + "%";
							}
							return string.Empty;
						}
						return string.Empty;
					}
					if (text == "CL")
					{
						// A closed call needs a nonzero ExitPrice. Otherwise no return is shown.
						if (d3 != 0m)
						{
							string text3 = Convert.ToString(this._OrderTradeType);
							if (text3 == "BUY")
							{
								if (d == 0m)
								{
									return string.Empty;
								}
								return Math.Round((d3 - d) * 100m / d, 2).ToString() + "%";
							}
							if (text3 == "SELL")
							{
								if (d == 0m)
								{
									return string.Empty;
								}
								return Math.Round((d - d3) * 100m / d, 2).ToString() + "%";
							}
							return string.Empty;
						}
						return string.Empty;
					}
					result = string.Empty;
				}
				catch (DivideByZeroException)
				{
					result = string.Empty;
				}
				catch (Exception)
				{
					result = string.Empty;
				}
				return result;
			}
		}

		public string ProfitLoss
		{
			get
			{
				return this._ProfitLoss;
			}
			set
			{
				this._ProfitLoss = value;
				this.NotifyPropertyChanged("ProfitLoss");
				// ProfitLossAvg formats this value, so it is re-announced alongside it.
				this.NotifyPropertyChanged("ProfitLossAvg");
			}
		}

		/// <summary>
		/// Rounds ProfitLoss to 2 decimals and appends "%"; for example, "3.456" becomes "3.46%".
		/// Convert.ToDecimal uses the current culture and throws on text that is not numeric. That
		/// exception is not caught here, whereas null or empty returns empty.
		/// </summary>
		public string ProfitLossAvg
		{
			get
			{
				if (!string.IsNullOrEmpty(this.ProfitLoss))
				{
					decimal average = Math.Round(Convert.ToDecimal(this.ProfitLoss), 2);
					return average.ToString() + "%";
				}
				return string.Empty;
			}
		}

		public string UpdatedBy
		{
			get
			{
				return this._UpdatedBy;
			}
			set
			{
				this._UpdatedBy = value;
				this.NotifyPropertyChanged("UpdatedBy");
			}
		}

		public string UpdDate
		{
			get
			{
				return this._UpdDate;
			}
			set
			{
				this._UpdDate = value;
				this.NotifyPropertyChanged("UpdDate");
			}
		}

		public string ExitPrice
		{
			get
			{
				return this._ExitPrice;
			}
			set
			{
				this._ExitPrice = value;
				this.NotifyPropertyChanged("ExitPrice");
				// ToDateReturn reads _ExitPrice for closed calls.
				this.NotifyPropertyChanged("ToDateReturn");
			}
		}

		public string BPPQty
		{
			get
			{
				return this._BPPQty;
			}
			set
			{
				this._BPPQty = value;
				this.NotifyPropertyChanged("BPPQty");
				// OpenQuantity subtracts this quantity, so it changes with it.
				this.NotifyPropertyChanged("OpenQuantity");
			}
		}

		public string TSLFlag
		{
			get
			{
				return this._TSLFlag;
			}
			set
			{
				this._TSLFlag = value;
				this.NotifyPropertyChanged("TSLFlag");
			}
		}

		public string BPPPrice
		{
			get
			{
				return this._BPPPrice;
			}
			set
			{
				this._BPPPrice = value;
				this.NotifyPropertyChanged("BPPPrice");
			}
		}

		public string IsUpdated
		{
			get
			{
				return this._IsUpdated;
			}
			set
			{
				this._IsUpdated = value;
				this.NotifyPropertyChanged("IsUpdated");
			}
		}

		/// <summary>
		/// Maps a close-call code to display text with a case-sensitive match. A null or unlisted
		/// code yields an empty string.
		/// </summary>
		public string Remarks
		{
			get
			{
				string text = this._CloseCallType;
				if (text != null)
				{
					switch (text)
					{
					case "OB":
						return "Options buy limit expired";
					case "T1":
						return "Target 2 Achieved";
					case "UNKNOWN_CODE_1":
						return "Call Closed";
					case "UNKNOWN_CODE_2":
						return "Call Closed";
					case "SL1":
						return "Stop Loss 1 / Booked Profit";
					case "OP":
						return "Open";
					case "TA":
						return "Target 1 Achieved";
					case "OPT":
						return "Options stop loss";
					case "SL":
						return "Stop Loss";
					}
				}
				return "";
			}
		}

		/// <summary>
		/// Collapses the close-call code into the status codes "OP", "PC" and "CL", which are the
		/// same ones Returns and ToDateReturn test. Enum.Parse is case-sensitive; it throws
		/// ArgumentNullException on a null code and ArgumentException on a name the enum lacks.
		/// Enum members not listed here fall to the default and show "OP".
		/// </summary>
		public string StatusForGrid
		{
			get
			{
				ResearchUtility.CloseCallStatus closeCallStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), this._CloseCallType);
				switch (closeCallStatus)
				{
				case ResearchUtility.CloseCallStatus.T1:
				case ResearchUtility.CloseCallStatus.OP:
				case ResearchUtility.CloseCallStatus.HD:
					return "OP";
				case ResearchUtility.CloseCallStatus.TA:
				case ResearchUtility.CloseCallStatus.SL1:
				case ResearchUtility.CloseCallStatus.SL:
				case ResearchUtility.CloseCallStatus.EX:
				case ResearchUtility.CloseCallStatus.BP:
				case ResearchUtility.CloseCallStatus.BL:
				case ResearchUtility.CloseCallStatus.ES:
					return "CL";
				case ResearchUtility.CloseCallStatus.PP:
				case ResearchUtility.CloseCallStatus.PE:
					return "PC";
				default:
					return "OP";
				}
			}
		}

		/// <summary>
		/// MemberwiseClone copies every field, including the PropertyChanged delegate. The copy
		/// therefore starts with the same subscribers as the source.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Subscribers are excluded from serialization, so a deserialized instance starts with no
		/// handlers attached.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string propertyName)
		{
			// With no subscribers the event is null, and this check avoids invoking a null
			// delegate.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Every backing field stays null until its setter runs. Computed properties treat such a
		/// null as zero, as empty or as an unmatched code.
		/// </summary>
		private string _ResearchUniqueID;

		private string _Instrument;

		private string _Exchange;

		private string _ScripCode;

		private string _ScripName;

		private string _OrderTradeType;

		/// <summary>
		/// Returns and ToDateReturn parse this field as a decimal, and a value of zero suppresses
		/// their open-call results.
		/// </summary>
		private string _CMP;

		private string _BuySellRange;

		private string _BuySellRate1;

		private string _BuySellRate2;

		private string _Sector;

		private string _Quantity;

		private string _Corpus;

		private string _Value;

		private string _Weights;

		private string _Target1;

		private string _Target2;

		private string _StopLoss1;

		private string _StopLoss2;

		private string _Resistance1;

		private string _Resistance2;

		private string _Support1;

		private string _Support2;

		private string _TimeFrame;

		/// <summary>
		/// These are the codes that Remarks and StatusForGrid decode. StatusForGrid requires the
		/// code to be a name of ResearchUtility.CloseCallStatus.
		/// </summary>
		private string _CloseCallType;

		private string _PreviousCMP;

		/// <summary>
		/// OpenQuantity, Returns and ToDateReturn test this field against "OP", "PC" and "CL".
		/// </summary>
		private string _CallStatus;

		private string _RiskReward;

		private string _ProfitLoss;

		private string _UpdatedBy;

		private string _UpdDate;

		private string _ExitPrice;

		private string _BPPQty;

		private string _TSLFlag;

		private string _BPPPrice;

		private string _IsUpdated;
	}
}
