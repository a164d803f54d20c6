/*
 * Records the trigger time and price of a fired alert on a chart tool, and holds the small
 * predicate classes used to match chart tools against alerts and graphs. The update method splits
 * a delimited alert record, parses the tool type from its first '$' segment, looks in liTool for a
 * matching zone rectangle and writes the time and price into that zone's first AlertList entry.
 * The nested classes each carry captured values, such as a graph container, an alert, a tool type
 * or the raw field array, and expose methods that compare a tool against them. They match by ID,
 * by the graph key's master symbol and exchange, or by start/end X text and prices rounded to two
 * decimals, so equal geometry is matched even when stored with different precision.
 */
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;
using ToolType = Pelralix.TradeTiger.Global.Constants.ToolType;

namespace Pelralix.TradeTiger.Chart
{
	public partial class LatestToolHolder : List<ITool>
	{
		/// <summary>
		/// Expects field 14 as an epoch time, field 13 as the triggered price and field 2 as a
		/// '$'-separated string whose first segment is a ToolType name. Any failure inside, such as
		/// a short array, a non-numeric price or an unknown type name, is caught and logged, and
		/// nothing is updated.
		/// </summary>
		public static void UpdateTriggeredAlertInfoForAlertToGraph(string[] data)
		{
			try
			{
                LatestToolHolder.MYF context = new LatestToolHolder.MYF();
                // The UTC setting from DataSourceOrganizer decides how the epoch value is turned
                // into a local DateTime.
                DateTime d = LatestToolHolder.GetDateTimeFromEpoch(data[14], DataSourceOrganizer.UTCInSetting);
                // Convert.ToDecimal parses with the current culture and throws FormatException on
                // text that is not a number, which the outer catch logs.
                decimal? value = new decimal?(Convert.ToDecimal(data[13]));
                context.bvf = data[2].Split(new char[]
				{
					'$'
				});
				// Enum.Parse is case-sensitive here and throws for a name that is not a ToolType
				// member. For example "BuyZone$..." gives bvf[0] = "BuyZone" and so
				// ToolType.BuyZone.
				context.bvg = (ToolType)Enum.Parse(typeof(ToolType), context.bvf[0]);
				ToolType toolType = context.bvg;
				// Only BuyZone and SellZone are handled; every other tool type falls through
				// without logging or changing anything.
				switch (toolType)
				{
                    case ToolType.BuyZone:
                    case ToolType.SellZone:
                        {
                            // OfType drops tools that are not ZoneRectangleNew before the
                            // context.A predicate runs. The query is deferred, so Count and
                            // FirstOrDefault below each enumerate liTool again.
                            IEnumerable<ITradeAlertNew> liselected = LatestToolHolder.liTool.OfType<ZoneRectangleNew>().Where(context.A);
                            if (liselected.Count() > 0)
                            {
                                // When several zones match, only the first one in liTool order is
                                // updated.
                                ITradeAlertNew iTradeAlertNew = liselected.FirstOrDefault() as ZoneRectangleNew;
                                if (iTradeAlertNew != null)
                                {
                                    // First throws if ALToAlertList yields no entries; the outer
                                    // catch then logs it. Only the first AlertList entry receives
                                    // the trigger data.
                                    AlertList alertList = LatestToolHolder.ALToAlertList(iTradeAlertNew).First<AlertList>();
                                    // The AlertList object is changed in place, so anything else
                                    // holding the same entry sees the new time and price.
                                    alertList.triggerTime = new DateTime?(d);
                                    alertList.triggeredPrice = value;
                                    GeneralEvents.Reference.WriteLog(null, "Alert Info: " + alertList.GetInfoText().ToString() + Environment.NewLine + "##### Epoch Time : " + data[11]);
                                }
                            }
                            else
                            {
                                GeneralEvents.Reference.WriteLog(null, "Rectangle Not found.");
                            }
                            break;
                        }
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog("UpdateTriggeredAlertInfoForAlertToGraph", ex);
			}
		}

		/// <summary>
		/// Carries a graph container and an alert, plus four delegate slots. All four Matches
		/// methods are the same test: a tool matches when its ID equals the alert's ID.
		/// </summary>
		sealed class SXF
		{
			public GraphContainer graphContainer;

			public ITradeAlertNew alert;

			public Func<ITool, bool> firstFilter;

			public Func<ITool, bool> secondFilter;

			public Func<ITool, bool> thirdFilter;

			public Func<ITool, bool> fourthFilter;

			internal bool MatchesFirst(ITool tool)
			{
				return tool.ID == this.alert.ID;
			}

			internal bool MatchesSecond(ITool tool)
			{
				return tool.ID == this.alert.ID;
			}

			internal bool MatchesThird(ITool tool)
			{
				return tool.ID == this.alert.ID;
			}

			internal bool MatchesFourth(ITool tool)
			{
				return tool.ID == this.alert.ID;
			}
		}

		/// <summary>
		/// Matches tools against one alert record, using the raw field array and a tool type. The
		/// owner supplies the graph key for the symbol and exchange checks.
		/// </summary>
		sealed class TXF
		{
			public ToolType toolType;

			public string[] data;

			public LatestToolHolder.SXF owner;

			/// <summary>
			/// True only when tool type, master symbol and exchange all equal those of the alert
			/// and the owner's graph key.
			/// </summary>
			internal bool IsSameChartAlert(ITradeAlertNew alert)
			{
				if (alert.ToolType == this.toolType)
				{
					if (alert.symbol == this.owner.graphContainer.GraphKey.MasterSymbol)
					{
						return alert.exchange == this.owner.graphContainer.GraphKey.Exchange;
					}
				}
				return false;
			}

			internal bool MatchesHorizontalLine(HorizontalLineNew line)
			{
				return Math.Round(Convert.ToDouble(line.price.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[3]), 2).ToString() && line.toolType == this.toolType;
			}

			internal bool MatchesRetracement(ReTracementLineNew line)
			{
				// Retracement records put start and end X in fields 5 and 8, compared as exact
				// text with no rounding, and start and end prices in fields 7 and 10, which are
				// rounded.
				if (line.startX.ToString() == this.data[5] && line.endX.ToString() == this.data[8])
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[7]), 2).ToString()
						&& Math.Round(Convert.ToDouble(line.endPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[10]), 2).ToString())
					{
						return line.toolType == this.toolType;
					}
				}
				return false;
			}

			internal bool MatchesTrendLine(TTTrendLineNew line)
			{
				// Trend line records use fields 3 and 6 for X and fields 5 and 8 for prices.
				// MatchesTrendLineSecond below repeats this test exactly.
				if (line.startX.ToString() == this.data[3] && line.endX.ToString() == this.data[6])
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[5]), 2).ToString()
						&& Math.Round(Convert.ToDouble(line.endPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[8]), 2).ToString())
					{
						return line.toolType == this.toolType;
					}
				}
				return false;
			}

			internal bool MatchesTrendLineSecond(TTTrendLineNew line)
			{
				if (line.startX.ToString() == this.data[3] && line.endX.ToString() == this.data[6])
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[5]), 2).ToString()
						&& Math.Round(Convert.ToDouble(line.endPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[8]), 2).ToString())
					{
						return line.toolType == this.toolType;
					}
				}
				return false;
			}

			/// <summary>
			/// Uses the same field layout as trend lines. A zone must also carry the alert name
			/// from field 15 and lie on the owner's graph symbol and exchange.
			/// </summary>
			internal bool MatchesZone(ZoneRectangleNew zone)
			{
				if (zone.startX.ToString() == this.data[3] && zone.endX.ToString() == this.data[6])
				{
					if (Math.Round(Convert.ToDouble(zone.StartPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[5]), 2).ToString()
						&& Math.Round(Convert.ToDouble(zone.EndPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[8]), 2).ToString())
					{
						if (zone.alertName == this.data[15]
							&& zone.symbol == this.owner.graphContainer.GraphKey.MasterSymbol
							&& zone.exchange == this.owner.graphContainer.GraphKey.Exchange)
						{
							return zone.toolType == this.toolType;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Carries a trigger time and an AlertList entry, used to find alerts fired at the same
		/// moment and the comparison trend lines linked to an alert.
		/// </summary>
		sealed class UXF
		{
			public DateTime? triggerTime;

			public AlertList alert;

			internal bool HasSameTriggerTime(AlertList alertList)
			{
				// Both sides are nullable, so two null trigger times count as equal here.
				return alertList.triggerTime == this.triggerTime;
			}

			/// <summary>
			/// A comparison trend line belongs to the alert when its alertId equals the alert's id.
			/// The Sell and BuySell variants below apply the same rule to their own tool types.
			/// </summary>
			internal bool IsBuyCompTrendLineOfAlert(ITool tool)
			{
				if (tool.ToolType == ToolType.BuyCompTrendLine)
				{
					return tool.alertId == this.alert.id;
				}
				return false;
			}

			internal bool IsSellCompTrendLineOfAlert(ITool tool)
			{
				if (tool.ToolType == ToolType.SellCompTrendLine)
				{
					return tool.alertId == this.alert.id;
				}
				return false;
			}

			internal bool IsBuySellCompTrendLineOfAlert(ITool tool)
			{
				if (tool.ToolType == ToolType.BuySellCompTrendLine)
				{
					return tool.alertId == this.alert.id;
				}
				return false;
			}
		}

		/// <summary>
		/// Shares one Instance across callers, and its static delegate fields stay null until
		/// something assigns them. The Removal and Update methods perform the same tool-type tests
		/// and deletion marking as the plain ones.
		/// </summary>
		[Serializable]
		internal sealed class d
		{
			public static Func<ITool, bool> buyCompFilter;

			public static Func<ITool, bool> sellCompFilter;

			public static Func<ITool, bool> buySellCompFilter;

			public static Action<ITool> markDeletedAction;

			public static Func<ITool, bool> buySellCompRemovalFilter;

			public static Func<ITool, bool> sellCompRemovalFilter;

			public static Func<ITool, bool> buyCompRemovalFilter;

			public static Func<ITool, bool> buyCompUpdateFilter;

			public static Action<ITool> markDeletedUpdateAction;

			public static Func<ITool, bool> noSymbolFilter;

			public static Func<ITool, bool> defaultIdFilter;

			public static readonly LatestToolHolder.d Instance = new LatestToolHolder.d();

			internal bool IsBuyCompTrendLine(ITool tool)
			{
				return tool.ToolType == ToolType.BuyCompTrendLine;
			}

			internal bool IsSellCompTrendLine(ITool tool)
			{
				return tool.ToolType == ToolType.SellCompTrendLine;
			}

			internal bool IsBuySellCompTrendLine(ITool tool)
			{
				return tool.ToolType == ToolType.BuySellCompTrendLine;
			}

			internal void MarkDeleted(ITool tool)
			{
				// Sets only the isDeleted flag; the tool stays in its list.
				tool.isDeleted = true;
			}

			internal bool IsBuySellCompTrendLineForRemoval(ITool tool)
			{
				return tool.ToolType == ToolType.BuySellCompTrendLine;
			}

			internal bool IsSellCompTrendLineForRemoval(ITool tool)
			{
				return tool.ToolType == ToolType.SellCompTrendLine;
			}

			internal bool IsBuyCompTrendLineForRemoval(ITool tool)
			{
				return tool.ToolType == ToolType.BuyCompTrendLine;
			}

			internal bool IsBuyCompTrendLineForUpdate(ITool tool)
			{
				return tool.ToolType == ToolType.BuyCompTrendLine;
			}

			internal void MarkDeletedForUpdate(ITool tool)
			{
				tool.isDeleted = true;
			}

			internal bool HasNoSymbol(ITool tool)
			{
				// A null symbol and an empty symbol both count as having no symbol.
				if (tool.symbol != null)
				{
					return tool.symbol == string.Empty;
				}
				return true;
			}

			internal bool HasDefaultId(ITool tool)
			{
				// Only an empty string counts as a default ID; a null ID returns false.
				return tool.ID == string.Empty;
			}
		}

		/// <summary>
		/// Same matching as TXF, without the graph symbol and exchange checks.
		/// </summary>
		sealed class WXF
		{
			public ToolType toolType;

			public string[] data;

			internal bool IsSameToolType(ITradeAlertNew alert)
			{
				return alert.ToolType == this.toolType;
			}

			internal bool MatchesHorizontalLine(HorizontalLineNew line)
			{
				// Truncates to two decimals instead of rounding, so 101.239 becomes 101.23 here,
				// while the rounding used elsewhere gives 101.24.
				return (Math.Truncate(Convert.ToDouble(line.price.ToString()) * 100d) / 100d).ToString() == (Math.Truncate(Convert.ToDouble(this.data[3]) * 100d) / 100d).ToString() && line.toolType == this.toolType;
			}

			internal bool MatchesRetracement(ReTracementLineNew line)
			{
				if (line.startX.ToString() == this.data[5] && line.endX.ToString() == this.data[8])
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[7]), 2).ToString()
						&& Math.Round(Convert.ToDouble(line.endPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[10]), 2).ToString())
					{
						return line.toolType == this.toolType;
					}
				}
				return false;
			}

			internal bool MatchesFibonacciExtension(FibonacciExtensionLineNew line)
			{
				// Fibonacci extension records use fields 4 and 7 for X and fields 6 and 9 for
				// prices. Its prices are rounded directly, without going through text first.
				if (line.startX.ToString() == this.data[4] && line.endX.ToString() == this.data[7])
				{
					if (Math.Round(line.StartPrice, 2).ToString() == Math.Round(Convert.ToDouble(this.data[6]), 2).ToString()
						&& Math.Round(line.endPrice, 2).ToString() == Math.Round(Convert.ToDouble(this.data[9]), 2).ToString())
					{
						return line.toolType == this.toolType;
					}
				}
				return false;
			}

			internal bool MatchesTrendLine(TTTrendLineNew line)
			{
				if (line.startX.ToString() == this.data[3] && line.endX.ToString() == this.data[6])
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[5]), 2).ToString()
						&& Math.Round(Convert.ToDouble(line.endPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[8]), 2).ToString())
					{
						return line.toolType == this.toolType;
					}
				}
				return false;
			}

			internal bool MatchesTrendLineSecond(TTTrendLineNew line)
			{
				if (line.startX.ToString() == this.data[3] && line.endX.ToString() == this.data[6])
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[5]), 2).ToString()
						&& Math.Round(Convert.ToDouble(line.endPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[8]), 2).ToString())
					{
						return line.toolType == this.toolType;
					}
				}
				return false;
			}

			internal bool MatchesZone(ZoneRectangleNew zone)
			{
				// Same field layout as TXF.MatchesZone, but the zone is not checked against any
				// graph's symbol or exchange.
				if (zone.startX.ToString() == this.data[3] && zone.endX.ToString() == this.data[6])
				{
					if (Math.Round(Convert.ToDouble(zone.StartPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[5]), 2).ToString()
						&& Math.Round(Convert.ToDouble(zone.EndPrice.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(this.data[8]), 2).ToString()
						&& zone.toolType == this.toolType)
					{
						return zone.alertName == this.data[15];
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Compares tools with an existing alert's own geometry instead of with a raw record. Each
		/// Matches method casts the alert to its concrete type, so the wrong alert type throws
		/// InvalidCastException.
		/// </summary>
		sealed class YXF
		{
			public ITradeAlertNew alert;

			public LatestToolHolder.XXF owner;

			internal bool IsSameToolType(ITradeAlertNew other)
			{
				return other.ToolType == this.alert.ToolType;
			}

			internal bool MatchesRetracement(ReTracementLineNew line)
			{
				ReTracementLineNew current = (ReTracementLineNew)this.alert;
				// X values are compared as exact text, and only the prices are rounded to two
				// decimals.
				if (line.startX.ToString() == current.startX && line.endX.ToString() == current.endX)
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice), 2).ToString() == Math.Round(Convert.ToDouble(current.StartPrice), 2).ToString())
					{
						return Math.Round(Convert.ToDouble(line.endPrice), 2).ToString() == Math.Round(Convert.ToDouble(current.endPrice), 2).ToString();
					}
				}
				return false;
			}

			internal bool MatchesFibonacciExtension(FibonacciExtensionLineNew line)
			{
				FibonacciExtensionLineNew current = (FibonacciExtensionLineNew)this.alert;
				if (line.startX.ToString() == current.startX && line.endX.ToString() == current.endX)
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice), 2).ToString() == Math.Round(Convert.ToDouble(current.StartPrice), 2).ToString())
					{
						return Math.Round(Convert.ToDouble(line.endPrice), 2).ToString() == Math.Round(Convert.ToDouble(current.endPrice), 2).ToString();
					}
				}
				return false;
			}

			internal bool MatchesTrendLine(TTTrendLineNew line)
			{
				TTTrendLineNew current = (TTTrendLineNew)this.alert;
				if (line.startX.ToString() == current.startX && line.endX.ToString() == current.endX)
				{
					if (Math.Round(Convert.ToDouble(line.StartPrice), 2).ToString() == Math.Round(Convert.ToDouble(current.StartPrice), 2).ToString())
					{
						return Math.Round(Convert.ToDouble(line.endPrice), 2).ToString() == Math.Round(Convert.ToDouble(current.endPrice), 2).ToString();
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Holds a horizontal line and three targets so that copies of them can be found by price.
		/// Targets must also lie on the graph reached through owner.owner.graphContainer.
		/// </summary>
		sealed class ZXF
		{
			public HorizontalLineNew horizontalLine;

			public Target1New firstTarget;

			public Target1New secondTarget;

			public Target1New thirdTarget;

			public LatestToolHolder.YXF owner;

			internal bool MatchesHorizontalLine(HorizontalLineNew line)
			{
				// Only the price is compared, rounded to two decimals; the symbol and exchange are
				// not checked for the line.
				return Math.Round(Convert.ToDouble(line.price), 2).ToString() == Math.Round(Convert.ToDouble(this.horizontalLine.price), 2).ToString();
			}

			internal bool MatchesFirstTarget(Target1New target)
			{
				return this.MatchesTarget(target, this.firstTarget);
			}

			internal bool MatchesSecondTarget(Target1New target)
			{
				return this.MatchesTarget(target, this.secondTarget);
			}

			internal bool MatchesThirdTarget(Target1New target)
			{
				return this.MatchesTarget(target, this.thirdTarget);
			}

			/// <summary>
			/// All three target checks share this test: equal rounded price, then master symbol and
			/// exchange equal to the graph key.
			/// </summary>
			private bool MatchesTarget(Target1New target, Target1New reference)
			{
				if (Math.Round(Convert.ToDouble(target.price), 2).ToString() == Math.Round(Convert.ToDouble(reference.price), 2).ToString()
					&& target.symbol == this.owner.owner.graphContainer.GraphKey.MasterSymbol)
				{
					return target.exchange == this.owner.owner.graphContainer.GraphKey.Exchange;
				}
				return false;
			}
		}

		/// <summary>
		/// Stamps tools with the graph's master symbol and exchange and tests whether a tool
		/// already carries both. SetSymbol and SetExchange are separate, so a tool gets both values
		/// only when both are applied.
		/// </summary>
		sealed class CYF
		{
			public GraphContainer graphContainer;

			internal void SetSymbol(ITool tool)
			{
				tool.symbol = this.graphContainer.GraphKey.MasterSymbol;
			}

			internal void SetExchange(ITool tool)
			{
				tool.exchange = this.graphContainer.GraphKey.Exchange;
			}

			internal bool IsOnGraph(ITool tool)
			{
				if (tool.symbol == this.graphContainer.GraphKey.MasterSymbol)
				{
					return tool.exchange == this.graphContainer.GraphKey.Exchange;
				}
				return false;
			}
		}

		/// <summary>
		/// DYF, EYF, FYF and GYF have the same shape: an alert, a filter slot and a test that is
		/// true when a tool's ID equals the alert's ID.
		/// </summary>
		sealed class DYF
		{
			public ITradeAlertNew alert;

			public Func<ITool, bool> filter;

			internal bool HasSameId(ITool tool)
			{
				return tool.ID == this.alert.ID;
			}
		}

		sealed class EYF
		{
			public ITradeAlertNew alert;

			public Func<ITool, bool> filter;

			internal bool HasSameId(ITool tool)
			{
				return tool.ID == this.alert.ID;
			}
		}

		sealed class FYF
		{
			public ITradeAlertNew alert;

			public Func<ITool, bool> filter;

			internal bool HasSameId(ITool tool)
			{
				return tool.ID == this.alert.ID;
			}
		}

		sealed class GYF
		{
			public ITradeAlertNew alert;

			public Func<ITool, bool> filter;

			internal bool HasSameId(ITool tool)
			{
				return tool.ID == this.alert.ID;
			}
		}

		sealed class HYF
		{
			public GraphContainer graphContainer;

			/// <summary>
			/// A tool counts as linked when its GraphIDs contain this graph's key ID as text and it
			/// is none of the three comparison trend line types. A null GraphIDs returns false.
			/// </summary>
			internal bool IsLinkedTool(ITool tool)
			{
				if (tool.GraphIDs != null && tool.GraphIDs.Contains(this.graphContainer.GraphKey.ID.ToString()))
				{
					if (tool.ToolType != ToolType.BuyCompTrendLine)
					{
						if (tool.ToolType != ToolType.SellCompTrendLine)
						{
							return tool.ToolType != ToolType.BuySellCompTrendLine;
						}
					}
				}
				return false;
			}
		}

		sealed class JYF
		{
			public GraphKey graphKey;

			internal bool IsLinkedTool(ITool tool)
			{
				// Needs both the graph ID link and a matching master symbol and exchange, so a
				// tool moved to another symbol no longer counts as linked even when the ID is
				// still listed.
				if (tool.GraphIDs != null && tool.GraphIDs.Contains(this.graphKey.ID.ToString()))
				{
					if (tool.symbol == this.graphKey.MasterSymbol)
					{
						return tool.exchange == this.graphKey.Exchange;
					}
				}
				return false;
			}
		}
	}
}
