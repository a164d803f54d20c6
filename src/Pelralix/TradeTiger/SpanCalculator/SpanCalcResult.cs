/*
 * Carries the figures of one span margin calculation as strings, each behind a plain get/set
 * property with no validation or change notification; every field stays null until assigned.
 */
namespace Pelralix.TradeTiger.SpanCalculator
{
	public class SpanCalcResult
	{
		private string scanRisk;
		private string spread;
		private string avgNetPositionValue;
		private string shortOptionMargin;
		private string total;
		private string geMargin;

		public string ScanRisk
		{
			get
			{
				return this.scanRisk;
			}
			set
			{
				this.scanRisk = value;
			}
		}

		public string Spread
		{
			get
			{
				return this.spread;
			}
			set
			{
				this.spread = value;
			}
		}

		public string AvgNetPositionValue
		{
			get
			{
				return this.avgNetPositionValue;
			}
			set
			{
				this.avgNetPositionValue = value;
			}
		}

		public string ShortOptionMargin
		{
			get
			{
				return this.shortOptionMargin;
			}
			set
			{
				this.shortOptionMargin = value;
			}
		}

		/// <summary>
		/// Total is stored as given rather than computed from the other figures, so nothing here
		/// ties it to them.
		/// </summary>
		public string Total
		{
			get
			{
				return this.total;
			}
			set
			{
				this.total = value;
			}
		}

		public string GEMargin
		{
			get
			{
				return this.geMargin;
			}
			set
			{
				this.geMargin = value;
			}
		}
	}
}
