/*
 * Keeps chart tool collections in step when a tool is edited, deleted, or falls outside the loaded
 * price range. UpdateAlertTools and DeleteAlertTools work on the static liTool collection: they
 * first narrow it to entries sharing the old tool's Key, then compare geometry by tool type, with
 * Y values rounded to two decimals and compared as strings. UpdateTools swaps a tool in a
 * GraphContainer's lstTools directly. RemoveToolsOutOfDateRange prunes lstTools against the first
 * and last entries of lstPriceDataFut. Every method catches exceptions and reports them through
 * GeneralEvents instead of rethrowing.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder : List<ITool>
    {
		/// <summary>
		/// Replaces at most one alert tool in liTool with newTool. The match needs the same Key and
		/// the same geometry as oldTool. If nothing matches, liTool is left unchanged and newTool
		/// is not added.
		/// </summary>
		public static void UpdateAlertTools(ITradeAlertNew oldTool, ITradeAlertNew newTool)
		{
			try
			{
				// ToList makes a separate snapshot, so removing from and adding to liTool inside
				// the loops below does not disturb the enumeration.
				List<ITradeAlertNew> list = (from ar in liTool
				where ar.Key == oldTool.Key
				select ar).ToList();
				// The branch is chosen from oldTool's type, and every same-key candidate is then
				// cast to that class. A same-key entry of another class throws
				// InvalidCastException, which the catch below reports.
				switch (oldTool.GetToolType())
				{
				case Constants.ToolType.TrendLineNew:
				case Constants.ToolType.RayLineNew:
				{
					foreach (ITradeAlertNew item in list)
					{
						TTTrendLineNew oTTTrendLineNew = (TTTrendLineNew)item;
						// X values must be exactly equal, while Y values only need to agree to two
						// decimals. For example, Y1 = 101.231 and 101.229 both become "101.23" and
						// match, but 101.231 against 101.241 does not.
						if (oTTTrendLineNew.X1 == ((TTTrendLineNew)oldTool).X1 && oTTTrendLineNew.X2 == ((TTTrendLineNew)oldTool).X2 && Math.Round(oTTTrendLineNew.Y1, 2).ToString() == Math.Round(((TTTrendLineNew)oldTool).Y1, 2).ToString() && Math.Round(oTTTrendLineNew.Y2, 2).ToString() == Math.Round(((TTTrendLineNew)oldTool).Y2, 2).ToString())
						{
							liTool.Remove(oTTTrendLineNew);
							// The replacement is appended at the end of liTool rather than put at
							// the removed entry's position, so list order changes on every update.
							liTool.Add(newTool);
							break;
						}
					}
					break;
				}
				// Retracement tools are read through the FibonacciFan class here. The same
				// four-coordinate rule as for trend lines applies.
				case Constants.ToolType.FibonacciRetracementNew:
				{
					foreach (ITradeAlertNew item2 in list)
					{
						FibonacciFan oFibonacciFan = (FibonacciFan)item2;
						if (oFibonacciFan.X1 == ((FibonacciFan)oldTool).X1 && oFibonacciFan.X2 == ((FibonacciFan)oldTool).X2 && Math.Round(oFibonacciFan.Y1, 2).ToString() == Math.Round(((FibonacciFan)oldTool).Y1, 2).ToString() && Math.Round(oFibonacciFan.Y2, 2).ToString() == Math.Round(((FibonacciFan)oldTool).Y2, 2).ToString())
						{
							liTool.Remove(oFibonacciFan);
							liTool.Add(newTool);
							break;
						}
					}
					break;
				}
				case Constants.ToolType.FibonacciExtensionLineNew:
				{
					foreach (ITradeAlertNew item3 in list)
					{
						FibonacciExtensionLineNew oFibonacciExtensionLineNew = (FibonacciExtensionLineNew)item3;
						if (oFibonacciExtensionLineNew.X1 == ((FibonacciExtensionLineNew)oldTool).X1 && oFibonacciExtensionLineNew.X2 == ((FibonacciExtensionLineNew)oldTool).X2 && Math.Round(oFibonacciExtensionLineNew.Y1, 2).ToString() == Math.Round(((FibonacciExtensionLineNew)oldTool).Y1, 2).ToString() && Math.Round(oFibonacciExtensionLineNew.Y2, 2).ToString() == Math.Round(((FibonacciExtensionLineNew)oldTool).Y2, 2).ToString())
						{
							liTool.Remove(oFibonacciExtensionLineNew);
							liTool.Add(newTool);
							break;
						}
					}
					break;
				}
				case Constants.ToolType.HorizontalLineNew:
				{
					foreach (ITradeAlertNew item4 in list)
					{
						HorizontalLineNew oHorizontalLineNew = (HorizontalLineNew)item4;
						// If oldTool is not a HorizontalLineNew, every candidate is skipped.
						// Otherwise only the price, rounded to two decimals, is compared; X values
						// play no part.
						if (!(oldTool is HorizontalLineNew oOldHorizontalLineNew) || !(Math.Round(oHorizontalLineNew.HorizontalLinePrice, 2).ToString() == Math.Round(oOldHorizontalLineNew.HorizontalLinePrice, 2).ToString()))
						{
							continue;
						}
						liTool.Remove(oHorizontalLineNew);
						liTool.Add(newTool);
						break;
					}
					break;
				}
				case Constants.ToolType.ZoneRectangleNew:
				case Constants.ToolType.ZoneTriangleNew:
				{
					foreach (ITradeAlertNew item5 in list)
					{
						ZoneRectangleNew oZoneRectangleNew = (ZoneRectangleNew)item5;
						// Zones also require equal LabelText, so two zones with identical
						// coordinates but different labels are not confused. Triangles are handled
						// through the ZoneRectangleNew class.
						if (!(oZoneRectangleNew.X1 == ((ZoneRectangleNew)oldTool).X1) || !(oZoneRectangleNew.X2 == ((ZoneRectangleNew)oldTool).X2) || !(Math.Round(oZoneRectangleNew.Y1, 2).ToString() == Math.Round(((ZoneRectangleNew)oldTool).Y1, 2).ToString()) || !(Math.Round(oZoneRectangleNew.Y2, 2).ToString() == Math.Round(((ZoneRectangleNew)oldTool).Y2, 2).ToString()) || !(oZoneRectangleNew.LabelText == ((ZoneRectangleNew)oldTool).LabelText))
						{
							continue;
						}
						liTool.Remove(oZoneRectangleNew);
						liTool.Add(newTool);
						break;
					}
					break;
				}
				}
			}
			catch (Exception oEx)
			{
				GeneralEvents.Reference.RaiseOnTimeErrorEvent(null, "UpdateAlertTools : Error " + oEx.Message);
			}
		}
		/// <summary>
		/// Replaces oldTool in the container's lstTools. The lookup uses List.Contains and Remove,
		/// which rely on the tool's Equals. If oldTool is absent, newTool is not added.
		/// </summary>
		public static void UpdateTools(ITool oldTool, ITool newTool, GraphContainer ographContainer)
		{
			try
			{
				if (ographContainer.lstTools.Contains(oldTool))
				{
					ographContainer.lstTools.Remove(oldTool);
					// As in UpdateAlertTools, the new tool goes to the end of the list.
					ographContainer.lstTools.Add(newTool);
				}
			}
			catch (Exception oEx)
			{
				GeneralEvents.Reference.RaiseOnTimeErrorEvent(null, "UpdateAlertTools : Error " + oEx.Message);
			}
		}
		/// <summary>
		/// Uses the same Key filter and per-type matching as UpdateAlertTools, but only removes. At
		/// most the first matching entry is removed, even if several same-key entries share the
		/// geometry.
		/// </summary>
		public static void DeleteAlertTools(ITradeAlertNew oldTool)
		{
			try
			{
				List<ITradeAlertNew> list = (from ar in liTool
				where ar.Key == oldTool.Key
				select ar).ToList();
				switch (oldTool.GetToolType())
				{
				case Constants.ToolType.TrendLineNew:
				case Constants.ToolType.RayLineNew:
				{
					foreach (ITradeAlertNew item in list)
					{
						TTTrendLineNew oTTTrendLineNew = (TTTrendLineNew)item;
						if (oTTTrendLineNew.X1 == ((TTTrendLineNew)oldTool).X1 && oTTTrendLineNew.X2 == ((TTTrendLineNew)oldTool).X2 && Math.Round(oTTTrendLineNew.Y1, 2).ToString() == Math.Round(((TTTrendLineNew)oldTool).Y1, 2).ToString() && Math.Round(oTTTrendLineNew.Y2, 2).ToString() == Math.Round(((TTTrendLineNew)oldTool).Y2, 2).ToString())
						{
							liTool.Remove(oTTTrendLineNew);
							break;
						}
					}
					break;
				}
				case Constants.ToolType.FibonacciRetracementNew:
				{
					foreach (ITradeAlertNew item2 in list)
					{
						FibonacciFan oFibonacciFan = (FibonacciFan)item2;
						if (oFibonacciFan.X1 == ((FibonacciFan)oldTool).X1 && oFibonacciFan.X2 == ((FibonacciFan)oldTool).X2 && Math.Round(oFibonacciFan.Y1, 2).ToString() == Math.Round(((FibonacciFan)oldTool).Y1, 2).ToString() && Math.Round(oFibonacciFan.Y2, 2).ToString() == Math.Round(((FibonacciFan)oldTool).Y2, 2).ToString())
						{
							liTool.Remove(oFibonacciFan);
							break;
						}
					}
					break;
				}
				case Constants.ToolType.FibonacciExtensionLineNew:
				{
					foreach (ITradeAlertNew item3 in list)
					{
						FibonacciExtensionLineNew oFibonacciExtensionLineNew = (FibonacciExtensionLineNew)item3;
						if (oFibonacciExtensionLineNew.X1 == ((FibonacciExtensionLineNew)oldTool).X1 && oFibonacciExtensionLineNew.X2 == ((FibonacciExtensionLineNew)oldTool).X2 && Math.Round(oFibonacciExtensionLineNew.Y1, 2).ToString() == Math.Round(((FibonacciExtensionLineNew)oldTool).Y1, 2).ToString() && Math.Round(oFibonacciExtensionLineNew.Y2, 2).ToString() == Math.Round(((FibonacciExtensionLineNew)oldTool).Y2, 2).ToString())
						{
							liTool.Remove(oFibonacciExtensionLineNew);
							break;
						}
					}
					break;
				}
				case Constants.ToolType.HorizontalLineNew:
				{
					foreach (ITradeAlertNew item4 in list)
					{
						HorizontalLineNew oHorizontalLineNew = (HorizontalLineNew)item4;
						if (!(oldTool is HorizontalLineNew oOldHorizontalLineNew) || !(Math.Round(oHorizontalLineNew.HorizontalLinePrice, 2).ToString() == Math.Round(oOldHorizontalLineNew.HorizontalLinePrice, 2).ToString()))
						{
							continue;
						}
						liTool.Remove(oHorizontalLineNew);
						break;
					}
					break;
				}
				case Constants.ToolType.ZoneRectangleNew:
				case Constants.ToolType.ZoneTriangleNew:
				{
					foreach (ITradeAlertNew item5 in list)
					{
						ZoneRectangleNew oZoneRectangleNew = (ZoneRectangleNew)item5;
						if (!(oZoneRectangleNew.X1 == ((ZoneRectangleNew)oldTool).X1) || !(oZoneRectangleNew.X2 == ((ZoneRectangleNew)oldTool).X2) || !(Math.Round(oZoneRectangleNew.Y1, 2).ToString() == Math.Round(((ZoneRectangleNew)oldTool).Y1, 2).ToString()) || !(Math.Round(oZoneRectangleNew.Y2, 2).ToString() == Math.Round(((ZoneRectangleNew)oldTool).Y2, 2).ToString()) || !(oZoneRectangleNew.LabelText == ((ZoneRectangleNew)oldTool).LabelText))
						{
							continue;
						}
						liTool.Remove(oZoneRectangleNew);
						break;
					}
					break;
				}
				}
			}
			catch (Exception oEx)
			{
				GeneralEvents.Reference.RaiseOnTimeErrorEvent(null, "UpdateAlertTools : Error " + oEx.Message);
			}
		}
		public static void RemoveToolsOutOfDateRange(GraphContainer oGraphcontainer)
		{
			try
			{
				// Pruning runs only in MyAnalysis mode, with history present and at least one
				// price bar, so the [0] and [Count - 1] lookups below have data.
				if (oGraphcontainer.ChartMode != WinFormChartConstant.Mode.MyAnalysis || oGraphcontainer.TIADataHistory == null || oGraphcontainer.lstPriceDataFut.Count <= 0)
				{
					return;
				}
				// Iterating a ToList copy lets tools be removed from lstTools during the loop.
				foreach (ITool item in oGraphcontainer.lstTools.ToList())
				{
					switch (item.GetToolType())
					{
					case Constants.ToolType.FibonacciExtensionLineNew:
					{
						FibonacciExtensionLineNew oFibonacciExtensionLineNew = (FibonacciExtensionLineNew)item;
						// Working the condition through, a tool is removed when Math.Truncate(X1)
						// is before the first bar's value. It is also removed when
						// Math.Truncate(X1) equals that value and both XStart <= XAxisNextData and
						// XEnd <= XAxisLastData. For example, with a first bar of 20, X1 = 19.7
						// truncates to 19 and is removed. X1 = 21.3 is kept by the final clause.
						if (((oGraphcontainer.TIADataHistory == null || (Convert.ToDouble(oGraphcontainer.lstPriceDataFut[0].DateandTime) <= Math.Truncate(oFibonacciExtensionLineNew.X1) && Convert.ToDouble(oGraphcontainer.lstPriceDataFut[oGraphcontainer.lstPriceDataFut.Count - 1].DateandTime) >= Math.Truncate(oFibonacciExtensionLineNew.X1))) && (!(oFibonacciExtensionLineNew.XStart <= Convert.ToDouble(oGraphcontainer.oInputOutput.XAxisNextData())) || !(oFibonacciExtensionLineNew.XEnd <= Convert.ToDouble(oGraphcontainer.oInputOutput.XAxisLastData())))) || Convert.ToDouble(oGraphcontainer.lstPriceDataFut[0].DateandTime) < Math.Truncate(oFibonacciExtensionLineNew.X1))
						{
							continue;
						}
						oGraphcontainer.lstTools.Remove(oFibonacciExtensionLineNew);
						// Inside the foreach, continue and break from this switch both move on to
						// the next tool.
						continue;
					}
					case Constants.ToolType.VerticalLineNew:
					{
						VerticalLineNew oVerticalLineNew = (VerticalLineNew)item;
						// A vertical line is removed if its truncated XValue lies after the last
						// bar and the graph data type is not TimeLine. It is also removed if
						// XValue1 <= XAxisNextData and XValue2 <= XAxisLastData.
						if ((oGraphcontainer.TIADataHistory != null && Math.Truncate(oVerticalLineNew.XValue) > Convert.ToDouble(oGraphcontainer.lstPriceDataFut[oGraphcontainer.lstPriceDataFut.Count - 1].DateandTime) && oGraphcontainer.oInputOutput.GetGraphDataType() != Constants.GraphDataType.TimeLine) || (oVerticalLineNew.XValue1 <= Convert.ToDouble(oGraphcontainer.oInputOutput.XAxisNextData()) && oVerticalLineNew.XValue2 <= Convert.ToDouble(oGraphcontainer.oInputOutput.XAxisLastData())))
						{
							oGraphcontainer.lstTools.Remove(oVerticalLineNew);
						}
						break;
					}
					case Constants.ToolType.ZoneRectangleNew:
					case Constants.ToolType.ZoneTriangleNew:
					{
						ZoneRectangleNew oZoneRectangleNew = (ZoneRectangleNew)item;
						// Completed zones are always kept. An incomplete zone is removed if it
						// starts before the first bar and ends before the last one. It is also
						// removed if XStart <= XAxisNextData and XEnd <= XAxisLastData. For
						// example, with first 20 and last 30, X1 = 18.5 and X2 = 25.9 give 18 and
						// 25, so the zone is removed.
						if (oZoneRectangleNew.Completed || oGraphcontainer.TIADataHistory == null || oGraphcontainer.lstPriceDataFut.Count <= 0 || ((Convert.ToDouble(oGraphcontainer.lstPriceDataFut[0].DateandTime) <= Math.Truncate(oZoneRectangleNew.X1) || Convert.ToDouble(oGraphcontainer.lstPriceDataFut[oGraphcontainer.lstPriceDataFut.Count - 1].DateandTime) <= Math.Truncate(oZoneRectangleNew.X2)) && (!(oZoneRectangleNew.XStart <= Convert.ToDouble(oGraphcontainer.oInputOutput.XAxisNextData())) || !(oZoneRectangleNew.XEnd <= Convert.ToDouble(oGraphcontainer.oInputOutput.XAxisLastData())))))
						{
							continue;
						}
						oGraphcontainer.lstTools.Remove(oZoneRectangleNew);
						continue;
					}
					}
				}
			}
			catch (ArgumentOutOfRangeException oEx)
			{
				// Exceptions are reported by type and swallowed. Tools removed before the failure
				// stay removed.
				GeneralEvents.Reference.RaiseOnTimeErrorEvent(null, "RemoveToolsOutOfDateRange : ArgumentOutOfRangeException " + oEx.Message);
			}
			catch (InvalidOperationException oEx2)
			{
				GeneralEvents.Reference.RaiseOnTimeErrorEvent(null, "RemoveToolsOutOfDateRange : InvalidOperationException " + oEx2.Message);
			}
			catch (Exception oEx3)
			{
				GeneralEvents.Reference.RaiseOnTimeErrorEvent(null, "RemoveToolsOutOfDateRange : Error " + oEx3.Message);
			}
		}
	}
}
