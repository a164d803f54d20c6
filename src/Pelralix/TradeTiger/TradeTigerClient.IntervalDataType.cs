/*
 * Maps a graph key's data type, and for live data its interval code, to a chart interval label,
 * returning an empty string when no case matches.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		public static string GetIntervalDataType(GraphKey key)
		{
			string result = string.Empty;
			switch (key.DataType)
			{
			case Constants.GraphDataType.LiveData:
				// Only the listed codes get a label; any other code, such as "2m", or a null
				// interval leaves the result empty.
				switch (key.Interval)
				{
				case "1m":
					result = "1 Min";
					break;
				case "1d":
					result = "Day";
					break;
				case "3m":
					result = "3 Min";
					break;
				case "5m":
					result = "5 Min";
					break;
				case "10m":
					result = "10 Min";
					break;
				case "15m":
					result = "15 Min";
					break;
				case "30m":
					result = "30 Min";
					break;
				case "60m":
					result = "60 Min";
					break;
				}
				break;
			case Constants.GraphDataType.HistoricalData:
			// Both types are always labelled "Day", whatever the key's interval.
			case Constants.GraphDataType.FutureChart:
				result = "Day";
				break;
			}
			return result;
		}

	}
}
