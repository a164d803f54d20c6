/*
 * Holds one price-alert record: exchange and scrip codes, a last-traded price as a float and its
 * date. There is no validation.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
	public class PriceAlertDataItem
	{
		private string exchangeCode;

		private string scripCode;

		private float ltPrice;

		private DateTime ltDate;

		public string ExchangeCode
		{
			get
			{
				return this.exchangeCode;
			}
			set
			{
				this.exchangeCode = value;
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

		public float LTPrice
		{
			get
			{
				return this.ltPrice;
			}
			set
			{
				this.ltPrice = value;
			}
		}

		public DateTime LTDate
		{
			get
			{
				return this.ltDate;
			}
			set
			{
				this.ltDate = value;
			}
		}
	}
}
