/*
 * Partial class that adds a settable IsRM flag, false by default.
 */
using System.Web;

namespace Pelralix.TradeTiger.ReportServices
{
	public partial class NotifyRM
	{
		public bool IsRM
		{
			get;
			set;
		}
	}
}
