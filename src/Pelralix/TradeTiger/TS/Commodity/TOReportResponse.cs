using System;
using System.Collections.Generic;
using System.Text;
using A;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Commodity
{
	public class TOReportResponse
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

		public TOReportResponse()
		{
			this.InitializeFields();
		}

		public TOReportResponse(string param)
		{
			string[] parts = LHCB.A(param, new char[]{'|'});
			this.InitializeFields();
			PICB.A(this, false);
			foreach (string text in parts)
			{
				try
				{
					if (MHCB.A(text, AHCB.A(1378)))
					{
						string[] pair = LHCB.A(text, new char[]{'='});
						EHCB.A(this.fields, KHCB.A(pair[0]), KHCB.A(pair[1]));
						PICB.A(this, true);
					}
				}
				catch (Exception)
				{
					PICB.A(this, false);
					break;
				}
			}
		}

		public string StatementDate
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(2846));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2846), value);
			}
		}

		public string CustomerID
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

		public long StrikePrice
		{
			get
			{
				return OHCB.A(NHCB.A(this.fields, AHCB.A(2915)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2915), PHCB.A(ref value, AHCB.A(47)));
			}
		}

		public long OpeningQty
		{
			get
			{
				return OHCB.A(NHCB.A(this.fields, AHCB.A(2938)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2938), PHCB.A(ref value, AHCB.A(47)));
			}
		}

		public float OpeningRate
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(2959)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2959), RHCB.A(ref value, AHCB.A(73)));
			}
		}

		public long BuyQty
		{
			get
			{
				return OHCB.A(NHCB.A(this.fields, AHCB.A(2982)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2982), PHCB.A(ref value, AHCB.A(47)));
			}
		}

		public float BuyRate
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(2995)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(2995), RHCB.A(ref value, AHCB.A(73)));
			}
		}

		public long SaleQty
		{
			get
			{
				return OHCB.A(NHCB.A(this.fields, AHCB.A(3010)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3010), PHCB.A(ref value, AHCB.A(47)));
			}
		}

		public float SaleRate
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3025)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3025), RHCB.A(ref value, AHCB.A(73)));
			}
		}

		public long NetQty
		{
			get
			{
				return OHCB.A(NHCB.A(this.fields, AHCB.A(3042)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3042), PHCB.A(ref value, AHCB.A(47)));
			}
		}

		public float NetRate
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3055)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3055), RHCB.A(ref value, AHCB.A(73)));
			}
		}

		public float SqOffSettledMTMPL
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3070)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3070), RHCB.A(ref value, AHCB.A(73)));
			}
		}

		public float OpenSettledMTMPL
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3105)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3105), RHCB.A(ref value, AHCB.A(73)));
			}
		}

		public float OpenIntraDayMTMPL
		{
			get
			{
				return QHCB.A(NHCB.A(this.fields, AHCB.A(3138)));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3138), RHCB.A(ref value, AHCB.A(73)));
			}
		}

		public string UpdateDate
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(3173));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3173), value);
			}
		}

		public string UpdateUser
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(3194));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3194), value);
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

		public string Token
		{
			get
			{
				return NHCB.A(this.fields, AHCB.A(3215));
			}
			set
			{
				EHCB.A(this.fields, AHCB.A(3215), value);
			}
		}

		private void InitializeFields()
		{
			this.fields = EICB.A();
			EHCB.A(this.fields, AHCB.A(2846), string.Empty);
			EHCB.A(this.fields, AHCB.A(2873), string.Empty);
			EHCB.A(this.fields, AHCB.A(2147), string.Empty);
			EHCB.A(this.fields, AHCB.A(2195), string.Empty);
			EHCB.A(this.fields, AHCB.A(2208), string.Empty);
			EHCB.A(this.fields, AHCB.A(2894), string.Empty);
			EHCB.A(this.fields, AHCB.A(2915), string.Empty);
			EHCB.A(this.fields, AHCB.A(2938), string.Empty);
			EHCB.A(this.fields, AHCB.A(2959), string.Empty);
			EHCB.A(this.fields, AHCB.A(2982), string.Empty);
			EHCB.A(this.fields, AHCB.A(2995), string.Empty);
			EHCB.A(this.fields, AHCB.A(3010), string.Empty);
			EHCB.A(this.fields, AHCB.A(3025), string.Empty);
			EHCB.A(this.fields, AHCB.A(3042), string.Empty);
			EHCB.A(this.fields, AHCB.A(3055), string.Empty);
			EHCB.A(this.fields, AHCB.A(3070), string.Empty);
			EHCB.A(this.fields, AHCB.A(3105), string.Empty);
			EHCB.A(this.fields, AHCB.A(3138), string.Empty);
			EHCB.A(this.fields, AHCB.A(3173), string.Empty);
			EHCB.A(this.fields, AHCB.A(3194), string.Empty);
			EHCB.A(this.fields, AHCB.A(1498), string.Empty);
			EHCB.A(this.fields, AHCB.A(3215), string.Empty);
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
