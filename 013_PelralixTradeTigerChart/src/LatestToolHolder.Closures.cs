using Pelralix.TradeTiger.Global;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Chart
{
	public partial class LatestToolHolder : List<ITool>
	{
		/// <summary>
		/// VXF matches AlertList entries by alert ID, which it reads from data[3]. All six variants
		/// are identical.
		/// </summary>
		sealed class VXF
		{
			public string[] data;

			internal bool MatchesFirst(AlertList alertList)
			{
				return alertList.alertID == this.data[3];
			}

			internal bool MatchesSecond(AlertList alertList)
			{
				return alertList.alertID == this.data[3];
			}

			internal bool MatchesThird(AlertList alertList)
			{
				return alertList.alertID == this.data[3];
			}

			internal bool MatchesFourth(AlertList alertList)
			{
				return alertList.alertID == this.data[3];
			}

			internal bool MatchesFifth(AlertList alertList)
			{
				return alertList.alertID == this.data[3];
			}

			internal bool MatchesSixth(AlertList alertList)
			{
				return alertList.alertID == this.data[3];
			}
		}

		sealed class XXF
		{
			public GraphContainer graphContainer;
		}
	}
}
