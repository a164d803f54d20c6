/*
 * Holds one order line for a span margin calculation, mostly as strings, filled through the
 * constructor and readable or replaceable through plain properties. It derives from Notifier, but
 * only LotSize reports changes through it. ToString joins a few identifying fields into a
 * pipe-delimited key.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SpanCalculator
{
	public class SpanCalcProp : Notifier
	{
		private const string Separator = "|";

		private string exchange;
		private string name;
		private string segment;
		private string security;
		private string scripCode;
		private string orderType;
		private string quantity;
		private string rate;
		private string expiryDate;
		private float strikePrice;
		private long lotSize;
		private string futOption;

		/// <summary>
		/// Each argument goes through its property setter, so lotSize is stored by the Notifier
		/// helper just like any later assignment; the parameter named type becomes OrderType.
		/// </summary>
		public SpanCalcProp(string exchange, string name, string segment, string security, string scripCode, string type, string quantity, string rate, string expiryDate, float strikePrice, long lotSize, string futOption)
		{
			this.Exchange = exchange;
			this.Name = name;
			this.Segment = segment;
			this.Security = security;
			this.ScripCode = scripCode;
			this.OrderType = type;
			this.Quantity = quantity;
			this.Rate = rate;
			this.ExpiryDate = expiryDate;
			this.StrikePrice = strikePrice;
			this.LotSize = lotSize;
			this.FutOption = futOption;
		}

		public string Exchange
		{
			get
			{
				return this.exchange;
			}
			set
			{
				this.exchange = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public string Segment
		{
			get
			{
				return this.segment;
			}
			set
			{
				this.segment = value;
			}
		}

		public string Security
		{
			get
			{
				return this.security;
			}
			set
			{
				this.security = value;
			}
		}

		public string ScripCode
		{
			get
			{
				return this.scripCode;
			}
			set
			{
				this.scripCode = value;
			}
		}

		public string OrderType
		{
			get
			{
				return this.orderType;
			}
			set
			{
				this.orderType = value;
			}
		}

		public string Quantity
		{
			get
			{
				return this.quantity;
			}
			set
			{
				this.quantity = value;
			}
		}

		public string Rate
		{
			get
			{
				return this.rate;
			}
			set
			{
				this.rate = value;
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
				this.expiryDate = value;
			}
		}

		public float StrikePrice
		{
			get
			{
				return this.strikePrice;
			}
			set
			{
				this.strikePrice = value;
			}
		}

		public long LotSize
		{
			get
			{
				return this.lotSize;
			}
			// The field is passed by reference so the base helper stores the new value itself;
			// every other setter assigns its field directly and notifies nothing.
			set
			{
				base.NotifyPropertyChanged<long>(nameof(LotSize), ref this.lotSize, value);
			}
		}

		public string FutOption
		{
			get
			{
				return this.futOption;
			}
			set
			{
				this.futOption = value;
			}
		}

		public override string ToString()
		{
			// Output order is Exchange, Segment, ScripCode, Security, OrderType, each followed by
			// the separator, so NSE, FO, 123, ABC, B gives NSE|FO|123|ABC|B| with a trailing pipe;
			// string.Concat writes null fields as empty, leaving adjacent pipes. Name, quantity,
			// rate, expiry, strike, lot size and FutOption are left out.
			string[] originalArray = new string[]
			{
				this.Exchange,
				Separator,
				this.Segment,
				Separator,
				this.ScripCode,
				Separator,
				this.Security,
				Separator,
				this.OrderType,
				Separator
			};
			return string.Concat(originalArray);
		}
	}
}
