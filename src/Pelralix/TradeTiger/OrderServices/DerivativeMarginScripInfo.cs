/*
 * Holds the margin, limit and price figures of a derivative contract as strings, plus three
 * permission flags. It does no computing: values are stored and read back as given. Each setter
 * compares the incoming value with the stored one. Only on a real change does it store the value
 * and raise PropertyChanged with the property's exact name, so bound views refresh once per
 * change.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.OrderServices
{
	/// <summary>
	/// Order objects hold this through IScripInfo. The order's Exchange setter resets margin
	/// figures only when such an instance is attached.
	/// </summary>
	public class DerivativeMarginScripInfo : IScripInfo, INotifyPropertyChanged
	{
		/// <summary>
		/// Each figure is kept as text, so its format and numeric meaning belong to whoever sets
		/// and reads it; every string field starts out null.
		/// </summary>
		private string marginReq;

		private string tradingLimit;

		private string apprQty;

		private string dayPriceRange;

		private string ltp;

		private string expiryDate;

		private string bigTradeMarginPerc;

		private string riskTrigMarginPerc;

		private string riskMarginBM;

		private string riskMarginSM;

		private string orderValue;

		private bool isTradable;

		private bool isSAMAllowed;

		private bool isBigTradeAllowed;

		private string tradableMargin;

		private string samMargin;

		public string MarginReq
		{
			get
			{
				return this.marginReq;
			}
			set
			{
				// The double negation returns when the strings are equal. String != compares
				// contents, so null to null or "abc" to "abc" raises nothing, while null to ""
				// counts as a change; every string property below follows this rule.
				if (!(this.marginReq != value))
				{
					return;
				}
				this.marginReq = value;
				this.OnPropertyChanged("MarginReq");
			}
		}

		public string TradingLimit
		{
			get
			{
				return this.tradingLimit;
			}
			set
			{
				if (!(this.tradingLimit != value))
				{
					return;
				}
				this.tradingLimit = value;
				this.OnPropertyChanged("TradingLimit");
			}
		}

		public string ApprQty
		{
			get
			{
				return this.apprQty;
			}
			set
			{
				if (!(this.apprQty != value))
				{
					return;
				}
				this.apprQty = value;
				this.OnPropertyChanged("ApprQty");
			}
		}

		public string DayPriceRange
		{
			get
			{
				return this.dayPriceRange;
			}
			set
			{
				if (!(this.dayPriceRange != value))
				{
					return;
				}
				this.dayPriceRange = value;
				this.OnPropertyChanged("DayPriceRange");
			}
		}

		public string LTP
		{
			get
			{
				return this.ltp;
			}
			set
			{
				if (!(this.ltp != value))
				{
					return;
				}
				this.ltp = value;
				this.OnPropertyChanged("LTP");
			}
		}

		public string ExpiryDate
		{
			get
			{
				return this.expiryDate;
			}
			set
			{
				if (!(this.expiryDate != value))
				{
					return;
				}
				this.expiryDate = value;
				this.OnPropertyChanged("ExpiryDate");
			}
		}

		public string BigTradeMarginPerc
		{
			get
			{
				return this.bigTradeMarginPerc;
			}
			set
			{
				if (!(this.bigTradeMarginPerc != value))
				{
					return;
				}
				this.bigTradeMarginPerc = value;
				this.OnPropertyChanged("BigTradeMarginPerc");
			}
		}

		public string RiskTrigMarginPerc
		{
			get
			{
				return this.riskTrigMarginPerc;
			}
			set
			{
				if (!(this.riskTrigMarginPerc != value))
				{
					return;
				}
				this.riskTrigMarginPerc = value;
				this.OnPropertyChanged("RiskTrigMarginPerc");
			}
		}

		public string RiskMarginBM
		{
			get
			{
				return this.riskMarginBM;
			}
			set
			{
				if (!(this.riskMarginBM != value))
				{
					return;
				}
				this.riskMarginBM = value;
				this.OnPropertyChanged("RiskMarginBM");
			}
		}

		public string RiskMarginSM
		{
			get
			{
				return this.riskMarginSM;
			}
			set
			{
				if (!(this.riskMarginSM != value))
				{
					return;
				}
				this.riskMarginSM = value;
				this.OnPropertyChanged("RiskMarginSM");
			}
		}

		public string OrderValue
		{
			get
			{
				return this.orderValue;
			}
			set
			{
				if (!(this.orderValue != value))
				{
					return;
				}
				this.orderValue = value;
				this.OnPropertyChanged("OrderValue");
			}
		}

		public bool IsTradable
		{
			get
			{
				return this.isTradable;
			}
			set
			{
				// Booleans compare directly, so assigning false on a new instance, whose field
				// starts false, raises no event.
				if (this.isTradable == value)
				{
					return;
				}
				this.isTradable = value;
				this.OnPropertyChanged("IsTradable");
			}
		}

		public bool IsSAMAllowed
		{
			get
			{
				return this.isSAMAllowed;
			}
			set
			{
				if (this.isSAMAllowed == value)
				{
					return;
				}
				this.isSAMAllowed = value;
				this.OnPropertyChanged("IsSAMAllowed");
			}
		}

		public bool IsBigTradeAllowed
		{
			get
			{
				return this.isBigTradeAllowed;
			}
			set
			{
				if (this.isBigTradeAllowed == value)
				{
					return;
				}
				this.isBigTradeAllowed = value;
				this.OnPropertyChanged("IsBigTradeAllowed");
			}
		}

		public string TradableMargin
		{
			get
			{
				return this.tradableMargin;
			}
			set
			{
				if (!(this.tradableMargin != value))
				{
					return;
				}
				this.tradableMargin = value;
				this.OnPropertyChanged("TradableMargin");
			}
		}

		public string SAMMargin
		{
			get
			{
				return this.samMargin;
			}
			set
			{
				if (!(this.samMargin != value))
				{
					return;
				}
				this.samMargin = value;
				this.OnPropertyChanged("SAMMargin");
			}
		}

		/// <summary>
		/// Keeps subscriber delegates out of the event field's binary serialization, so a
		/// serialized copy carries only the figures and flags.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The event has no initial handler and stays null until something subscribes, hence the
		/// check; the name passed must match the property name for bindings to pick it up.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
