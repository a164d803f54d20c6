using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Input;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		private void OpenAlertGraphProperties(string exchange, string token, string alertKey, XYChartDataInfo alertData, GraphContainer ocElement, bool isNew, string Toolbar = "")
		{
			try
			{
				ocElement.ChartName = ResourceStrings.Get(52533);
				if (ChartSettings.Reference.ocLastViewed4TimeFrames != null)
				{
					if (ChartSettings.Reference.ocLastViewed4TimeFrames.Count > 0)
					{
						if (isNew)
						{
							int days = 0;
							int daystoKeepIntraday = 0;
							string text = ModuleManager.Reference.GetModuleValue(ModuleID.Chart, ModuleManager.Chart.ChartDays);
							if (text != null)
							{
								// With no ChartDays module value, daystoKeepIntraday stays 0. That
								// counts as under 90, so the intraday-history check in the cap
								// always applies.
								daystoKeepIntraday = Convert.ToInt32(text);
							}
							if (Toolbar == ResourceStrings.Get(26598) && int.TryParse(ocElement.GraphKey.Interval, out days))
							{
								// FirstOrDefault returns null when no saved time frame has this
								// many days with Units equal to 1. The next line then throws, and
								// the outer catch only logs it, so the chart never loads.
								ChartTimeFrames chartTimeFrames = ChartSettings.Reference.ocLastViewed4TimeFrames.FirstOrDefault((ChartTimeFrames lvTimeframe) => lvTimeframe.Days == days && lvTimeframe.Units == 1);
								ocElement.ChartDataInfo.StartDate = chartTimeFrames.FromDate;
								ocElement.ChartDataInfo.EndDate = chartTimeFrames.ToDate;
								ocElement.GraphKey.NoofDays = chartTimeFrames.Days;
								ocElement.GraphKey.Units = chartTimeFrames.Units;
							}
							else if (ResourceStrings.Get(51910).Equals(Toolbar))
							{
								ocElement.ChartDataInfo.StartDate = ChartSettings.Reference.ocLastViewed4TimeFrames[0].FromDate;
								ocElement.ChartDataInfo.EndDate = ChartSettings.Reference.ocLastViewed4TimeFrames[0].ToDate;
								ocElement.GraphKey.NoofDays = ChartSettings.Reference.ocLastViewed4TimeFrames[0].Days;
								ocElement.GraphKey.Period = ChartSettings.Reference.ocLastViewed4TimeFrames[0].Period;
								ocElement.GraphKey.Units = ChartSettings.Reference.ocLastViewed4TimeFrames[0].Units;
							}
							// Ranges over 30 days drop back to 30 in two cases. One is a user who
							// is neither premium nor holds AdvancedChart. The other is when
							// intraday retention is under 90 days and IntradayChartHistory is not
							// held. For example, a 60-day key becomes 30 days, with FromDate 30
							// days back on that exchange.
							if (ocElement.GraphKey.NoofDays > 30 && ((!UserInfo.IsPremiumUser && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvancedChart)) || (daystoKeepIntraday < 90 && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IntradayChartHistory))))
							{
								GraphKey graphKey = ocElement.GraphKey;
								long value;
								// The same tick value goes to both the chart data and the graph
								// key, so the two start dates agree.
								ocElement.ChartDataInfo.StartDate = value = Constants.GetDateTicks(ocElement.GraphKey.Exchange, 30, false);
								graphKey.StartDate = value;
								ocElement.GraphKey.NoofDays = 30;
							}
						}
					}
				}
				// Only a newly opened chart is forced to adjusted prices. A chart being reused
				// keeps its current adjustment setting.
				if (isNew)
				{
					ocElement.GraphKey.AdjustType = 1;
					ocElement.AdjustCorpAction = true;
					ocElement.mnuGraph_AdjustCorpAction.Checked = true;
				}
				if (ocElement.GraphKey.DataType == Constants.GraphDataType.Historical)
				{
					// Historical charts always end one day back on this exchange. Days equal to -1
					// means no lower bound, so FromDate is 0.
					ocElement.ChartDataInfo.EndDate = Constants.GetDateTicks(exchange, 1, false);
					if (ocElement.GraphKey.NoofDays == -1)
					{
						ocElement.ChartDataInfo.StartDate = 0L;
					}
					else
					{
						ocElement.ChartDataInfo.StartDate = Constants.GetDateTicks(exchange, ocElement.GraphKey.NoofDays, false);
					}
					// The key is registered only after it carries the final dates, so GetChartData
					// is asked for exactly this range.
					ocElement.GraphKey.StartDate = ocElement.ChartDataInfo.StartDate;
					ocElement.GraphKey.EndDate = ocElement.ChartDataInfo.EndDate;
					ocElement.GraphKey.NoofDays = ocElement.GraphKey.NoofDays;
					RegisterGraphKey(ocElement.GraphKey);
					ocElement.ChartData = ChartDataManager.Reference.GetChartData(ocElement, ocElement.GraphKey);
				}
				else
				{
					// Non-historical data clears the date range and days on the key before it is
					// registered.
					ocElement.GraphKey.StartDate = 0L;
					ocElement.GraphKey.EndDate = 0L;
					ocElement.GraphKey.NoofDays = 0;
					RegisterGraphKey(ocElement.GraphKey);
					ocElement.ChartData = ChartDataManager.Reference.GetChartData(ocElement, ocElement.GraphKey);
				}
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.Error(ResourceStrings.Get(52560) + (exception == null ? null : exception.ToString()));
			}
		}





	}
}
