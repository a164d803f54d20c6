/*
 * Activity record for a chart being opened, tagged with the chart-open transaction code, carrying
 * the exchange, the scrip and where the chart was opened from.
 */
using Pelralix.TradeTiger.Global.UAT;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global.UserActivity
{
	#region UATChartOpen
	/// <summary>
	/// UATChartOpen
	/// </summary>
	public class UATChartOpen : UAT.UATHeader
	{
		public string Exchange;
		public string ScripName;
		public string ChartInvokFrom;
		public bool IsShortCutUse;


		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATChartOpen()
		{
			this.TranCode = (int)TTUserTracking.Log_ChartOpen;
		}
		public override string ToString()
		{
			StringBuilder ChildData = new StringBuilder();

			// IsShortCutUse is left out of the text, and each field is followed by a comma, so the
			// values X, Y and Z give "X,Y,Z,".
			ChildData.Append(Exchange + ',' + ScripName + ',' + ChartInvokFrom + ',');

			return ChildData.ToString();
		}
		#endregion ctor
	}
	#endregion



}
