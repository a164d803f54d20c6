using System;
using System.Collections.Generic;
using System.Text;
using A;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Commodity
{
	public class ULWiseMarginReport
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

		public OrderReportHeader Header
		{
			get
			{
				return this.header;
			}
			set
			{
				this.header = value;
			}
		}

		public string ScripCode
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2176));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2176), value);
			}
		}

		public string CustomerId
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2873));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2873), value);
			}
		}

		public float SpanMargin
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3302)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3302), RHCB.A(ref value, AHCB.A(47)));
			}
		}

		public float GEMargin
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3323)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3323), RHCB.A(ref value, AHCB.A(47)));
			}
		}

		public float DirectMargin
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3340)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3340), RHCB.A(ref value, AHCB.A(47)));
			}
		}

		public float SpecialMargin
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3365)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3365), RHCB.A(ref value, AHCB.A(47)));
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

		public ULWiseMarginReport()
		{
			this.InitializeFields();
		}

		public ULWiseMarginReport(string param)
		{
			string[] parts = LHCB.A(param, new char[]{'|'});
			this.InitializeFields();
			RICB.A(this, false);
			foreach (string text in parts)
			{
				try
				{
					if (MHCB.A(text, AHCB.A(1378)))
					{
						string[] pair = LHCB.A(text, new char[]{'='});
						EHCB.A(this.fields, KHCB.A(pair[0]), KHCB.A(pair[1]));
						RICB.A(this, true);
					}
				}
				catch (Exception)
				{
					RICB.A(this, false);
					break;
				}
			}
		}

		private void InitializeFields()
		{
			this.fields = EICB.A();
			EHCB.A(this.fields, AHCB.A(2176), string.Empty);
			EHCB.A(this.fields, AHCB.A(3302), AHCB.A(47));
			EHCB.A(this.fields, AHCB.A(3323), AHCB.A(47));
			EHCB.A(this.fields, AHCB.A(3340), AHCB.A(47));
			EHCB.A(this.fields, AHCB.A(3365), AHCB.A(47));
			EHCB.A(this.fields, AHCB.A(1498), string.Empty);
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = BICB.A();
			try
			{
				WHCB.A(stringBuilder, SHCB.A(SICB.A(this)));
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
				stringBuilder = WHCB.A(stringBuilder, AHCB.A(1696));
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

		private OrderReportHeader header;

		private Dictionary<string, string> fields;
	}
}
