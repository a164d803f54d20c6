using System;
using System.Collections.Generic;
using System.Text;
using A;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Commodity
{
	public class TradeReportResponse
	{
		public bool IsParsed
		{
			get
			{
				return this.isParsed;
			}
			set
			{
				this.isParsed = value;
			}
		}

		public TradeReportResponse()
		{
			this.InitializeFields();
		}

		public TradeReportResponse(string param)
		{
			string[] parts = LHCB.A(param, new char[]{'|'});
			this.InitializeFields();
			QICB.A(this, false);
			foreach (string text in parts)
			{
				try
				{
					if (MHCB.A(text, AHCB.A(1378)))
					{
						string[] pair = LHCB.A(text, new char[]{'='});
						EHCB.A(this.fields, KHCB.A(pair[0]), KHCB.A(pair[1]));
						QICB.A(this, true);
					}
				}
				catch (Exception)
				{
					QICB.A(this, false);
					break;
				}
			}
		}

		public string ExchangeCode
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(1498));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(1498), value);
			}
		}

		public string OrderId
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(1483));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(1483), value);
			}
		}

		public string InstrumentType
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2147));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2147), value);
			}
		}

		public string Symbol
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2195));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2195), value);
			}
		}

		public string ExpiryDate
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2208));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2208), value);
			}
		}

		public string StrikePrice
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2915));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2915), value);
			}
		}

		public string OptionType
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2894));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2894), value);
			}
		}

		public string OrderType
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2279));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2279), value);
			}
		}

		public long TradeAmount
		{
			get
			{
				return OHCB.A(NHCB.A(this.fields, AHCB.A(3226)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3226), PHCB.A(ref value, AHCB.A(47)));
			}
		}

		public long TradeQty
		{
			get
			{
				return OHCB.A(NHCB.A(this.fields, AHCB.A(3249)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3249), PHCB.A(ref value, AHCB.A(47)));
			}
		}

		public float TradePrice
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3266)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3266), RHCB.A(ref value, AHCB.A(47)));
			}
		}

		public string TradeId
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(3287));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3287), value);
			}
		}

		private void InitializeFields()
		{
			this.fields = EICB.A();
			EHCB.A(this.fields, AHCB.A(1498), string.Empty);
			EHCB.A(this.fields, AHCB.A(1483), string.Empty);
			EHCB.A(this.fields, AHCB.A(2147), string.Empty);
			EHCB.A(this.fields, AHCB.A(2195), string.Empty);
			EHCB.A(this.fields, AHCB.A(2208), string.Empty);
			EHCB.A(this.fields, AHCB.A(2915), string.Empty);
			EHCB.A(this.fields, AHCB.A(2894), string.Empty);
			EHCB.A(this.fields, AHCB.A(2279), string.Empty);
			EHCB.A(this.fields, AHCB.A(3226), AHCB.A(47));
			EHCB.A(this.fields, AHCB.A(3249), AHCB.A(47));
			EHCB.A(this.fields, AHCB.A(3266), AHCB.A(47));
			EHCB.A(this.fields, AHCB.A(3287), string.Empty);
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = BICB.A();
			try
			{
				Dictionary<string, string>.Enumerator enumerator = AICB.A(this.fields);
				try
				{
					while (VHCB.A(ref enumerator))
					{
						KeyValuePair<string, string> keyValuePair = ZHCB.A(ref enumerator);
						stringBuilder = WHCB.A(WHCB.A(WHCB.A(WHCB.A(stringBuilder, YHCB.A(ref keyValuePair)), AHCB.A(1378)), XHCB.A(ref keyValuePair)), AHCB.A(1381));
					}
				}
				finally
				{
					enumerator.Dispose();
				}
				string result = SHCB.A(stringBuilder);
				stringBuilder = THCB.A(stringBuilder, 0, UHCB.A(stringBuilder));
				return result;
			}
			catch (Exception exception)
			{
				FHCB.A(GeneralEvents.Reference, this, SHCB.A(exception));
			}
			return string.Empty;
		}

		private bool isParsed;

		private Dictionary<string, string> fields;
	}
}
