/*
 * Data holder for one scrip line: name, numeric code, quantity, exchange and a settlement date
 * kept as text, with no validation.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
	public class EDISScripDetail
	{
		public string ScripName
		{
			get;
			set;
		}

		public int ScripCode
		{
			get;
			set;
		}

		public long Qty
		{
			get;
			set;
		}

		public Exchange ExchangeCode
		{
			get;
			set;
		}

		public string SettlementDate
		{
			get;
			set;
		}
	}
}
