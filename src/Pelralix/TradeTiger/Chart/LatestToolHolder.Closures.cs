using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using ToolType = Pelralix.TradeTiger.Global.Constants.ToolType;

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

		sealed class AYF
		{
			public ITradeAlertNew alert;

			internal bool IsSameToolType(ITradeAlertNew other)
			{
				return other.ToolType == this.alert.ToolType;
			}
		}

		sealed class BYF
		{
			public ITradeAlertNew alert;

			internal bool IsSameToolType(ITradeAlertNew other)
			{
				return other.ToolType == this.alert.ToolType;
			}
		}

		sealed class IYF
		{
			public Target1New target;

			internal bool IsSameToolType(ITool tool)
			{
				return tool.ToolType == this.target.toolType;
			}
		}

		sealed partial class KYF
		{
			public string[] data;

			public ToolType toolType;

			public string alertName;

			internal bool MatchesHorizontalLine(HorizontalLineNew line)
			{
				return Math.Round(Convert.ToDouble(line.Val.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[3]), 2).ToString() && line.toolType == this.toolType;
			}
		}
	}
}
