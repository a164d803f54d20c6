using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Input;

namespace Pelralix.TradeTiger
{
	/// <summary>
	/// The user alert window's maker, InitializeAlertList, and the handlers it hooks up (the chart opened with
	/// InvokeGraph, the ignite call and hit list taken from IgniteBusinessObjects, the tools' alert price their level),
	/// and what they read: the status bar's message, the module loader that opens the alert group, and the chart members
	/// written as extensions (AlertChartMembers).
	/// </summary>
	public sealed partial class TradeTigerClient
	{
		internal void InitializeAlertList()
		{
			try
			{
				// The shared static collections are emptied before the handlers are attached and
				// the alerts are loaded. This stops a second initialisation from keeping entries
				// from the earlier list.
				AlertList = new OpenAlertList();
				OpenAlertList.colAlertList.Clear();
				OpenAlertList.colAlertArchieve.Clear();
				AlertList.OnOpenAlertGroup += new OpenAlertList.OpenAlertGroupHandler(OpenAlertGroup);
				AlertList.OnDeleteAlertList += new OpenAlertList.OnDeleteAlertListHandler(DeleteAlertList);
				AlertList.CheckforGraphOpen += new OpenAlertList.CheckforGraphOpenHandler(CheckforGraphOpen);
				AlertList.LoadAlerts();
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.LogException(exception);
			}
		}

		private void CheckforGraphOpen(GraphKey alertKey, AlertList alertData)
		{
			if (!string.IsNullOrEmpty(alertKey.Exchange) && !string.IsNullOrEmpty(alertKey.ScripCode))
			{
				// Holding Control opens the alert in a new chart window. The window name is built
				// before the counter is raised, so the counter only moves on for the next opening.
				bool isControlPressed = Keyboard.Modifiers == ModifierKeys.Control;
				string text = ResourceStrings.Get(26659) + Constants.TWGraph.ToString();
				if (isControlPressed)
				{
					Constants.TWGraph++;
				}
				// The first '$'-separated field of Details decides between the full alert chart
				// path and a plain chart open. Index 16 of the same split is read below as the
				// Ignite id for calls and hit lists.
				if (alertData.Details.Split(new char[] { '$' })[0] == ResourceStrings.Get(46456) || alertData.Details.Split(new char[] { '$' })[0] == ResourceStrings.Get(46461))
				{
					InvokeGraph(alertKey.Exchange, alertKey.ScripCode, isControlPressed, text, alertKey, null, false, false, false, ResourceStrings.Get(51910), false, true, null, false);
					// This assumes InvokeGraph has just made the new chart LastFocusChart. The
					// container is found three parents up and may be null, and the code below
					// checks for that.
					GraphBaseContainer graphBaseContainer = LastFocusChart.Parent.Parent.Parent as GraphBaseContainer;
					string alertType = alertData.AlertType;
					if (alertType != null)
					{
						if (alertType == ResourceStrings.Get(52685))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.IgniteCalls;
						}
						else if (alertType == ResourceStrings.Get(52708))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.IgniteHitList;
						}
						else if (alertType == ResourceStrings.Get(52733))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.IgniteScanner;
						}
						else if (alertType == ResourceStrings.Get(52754))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.AlertToTrade;
						}
						else if (alertType == ResourceStrings.Get(52761))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.PriceAlert;
							if (graphBaseContainer != null)
							{
								// Only price alerts highlight a single alert on the chart.
								// ReferenceId must parse as a long.
								graphBaseContainer.HighlightAlert(Convert.ToInt64(alertData.ReferenceId));
							}
						}
					}
					if (graphBaseContainer != null)
					{
						if (alertData.AlertType == ResourceStrings.Get(52685))
						{
							IgniteCall igniteCall = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallbyID(Convert.ToInt32(alertData.Details.Split(new char[] { '$' })[16])).FirstOrDefault();
							if (alertData.GraphId != null)
							{
								// GraphId is stored on the graph that was most recently opened,
								// and Constants.RecentlyOpenedGraph must be a key in
								// DicGraphCollection.
								FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].GraphKey.IgniteId = Convert.ToInt32(alertData.GraphId);
							}
							graphBaseContainer.LoadIgniteCall(LastFocusChart, igniteCall, true);
							graphBaseContainer.ShowIgniteDetails(igniteCall, LastFocusChart, Constants.eAccessModule.Ignite);
						}
						else if (alertData.AlertType == ResourceStrings.Get(52708))
						{
							IgniteHitList igniteHitList = IgniteBusinessObjects.IgcBusinessObjects.GetKeptHitList(Convert.ToInt32(alertData.Details.Split(new char[] { '$' })[16]));
							if (alertData.GraphId != null)
							{
								FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].GraphKey.IgniteId = Convert.ToInt32(alertData.GraphId);
							}
							LastFocusChart.LoadHitList(igniteHitList, true);
							graphBaseContainer.ShowIgniteDetails(igniteHitList, LastFocusChart, Constants.eAccessModule.Ignite);
						}
						graphBaseContainer.Activate();
					}
				}
				else
				{
					InvokeGraph(alertKey.Exchange, alertKey.ScripCode, isControlPressed, text, alertKey, null, false, false, false, ResourceStrings.Get(51910), false, false, null, false);
				}
			}
			// This runs even when the exchange or scrip code is empty, in which case it acts on
			// whatever chart last had focus.
			Reference.LastFocusChart.GraphKey.CorpActionAdjusted = 1;
			Reference.LastFocusChart.mnuGraph_AdjustCorpAction.Checked = true;
		}

		private void DeleteAlertList(object sender, string alertId, GraphKey alertKey, string alertDetails, string strAlertMessage)
		{
			try
			{
				StatusBar.ShowMessage(strAlertMessage, false);
				// A failure while building the log text is caught here, so it cannot stop the
				// alert being removed from the charts.
				try
				{
					string text = strAlertMessage;
					text = text.Replace(ResourceStrings.Get(13978), ResourceStrings.Get(2809));
					text = text.Replace(ResourceStrings.Get(13993), ResourceStrings.Get(2809));
					Logger.Logger.Reference.Debug(ResourceStrings.Get(52788) + text);
				}
				catch (Exception exception)
				{
					Logger.Logger.Reference.Error(ResourceStrings.Get(52875) + exception.ToString());
				}
				// Details is split on the characters of resource 1415. Field 0 is the tool type
				// name, which Enum.Parse turns into a ToolType, and field 3 is the alert price. An
				// unknown name or a short string throws, and the outer catch logs it.
				decimal d = Convert.ToDecimal(alertDetails.Split(ResourceStrings.Get(1415).ToCharArray())[3]);
				// The price is narrowed to float to match tool.Price. Tools are matched by exact
				// float equality, so a price that rounds differently finds no tool.
				float alertPrice = (float)decimal.ToDouble(d);
				string[] alertParts = alertDetails.Split(ResourceStrings.Get(1415).ToCharArray());
				Constants.ToolType toolType = (Constants.ToolType)Enum.Parse(typeof(Constants.ToolType), alertDetails.Split(ResourceStrings.Get(1415).ToCharArray())[0]);
				GraphContainer graphContainer = null;
				// Every open chart for the same exchange, scrip and interval is searched, so the
				// alert is taken off each matching chart.
				foreach (KeyValuePair<string, GraphContainer> item in FeedServerExchanges.DicGraphCollection)
				{
					if (item.Value.GraphKey.Exchange == alertKey.Exchange && item.Value.GraphKey.ScripCode == alertKey.ScripCode && item.Value.GraphKey.Interval == alertKey.Interval)
					{
						graphContainer = item.Value;
						switch (toolType)
						{
						case Constants.ToolType.Line_HorizontalRay:
						{
							// Only the first tool with this type and price is searched. A second
							// tool at the same price keeps its alert.
							HorizontalLineNew horizontalLineNew = graphContainer.lstTools.OfType<HorizontalLineNew>().Where((HorizontalLineNew tool) => tool.ToolType == toolType && tool.Val == alertPrice).FirstOrDefault();
							if (horizontalLineNew == null)
							{
								break;
							}
							// A copy of the list is looped over so that Remove does not invalidate
							// the enumeration. Every entry with this alert id is removed,
							// including duplicates.
							foreach (AlertList alertList in horizontalLineNew.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									horizontalLineNew.Alerts.Remove(alertList);
								}
							}
							break;
						}
						case Constants.ToolType.Line_Retracement:
						{
							ReTracementLineNew reTracementLineNew = graphContainer.lstTools.OfType<ReTracementLineNew>().Where((ReTracementLineNew tool) => tool.ToolType == toolType && tool.StartPrice == alertPrice).FirstOrDefault();
							if (reTracementLineNew == null)
							{
								break;
							}
							foreach (AlertList alertList in reTracementLineNew.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									reTracementLineNew.Alerts.Remove(alertList);
								}
							}
							break;
						}
						case Constants.ToolType.Line_FibonacciExtension:
						{
							FibonacciExtensionLineNew fibonacciExtensionLineNew = graphContainer.lstTools.OfType<FibonacciExtensionLineNew>().Where((FibonacciExtensionLineNew tool) => tool.ToolType == toolType && tool.StartPrice == alertPrice).FirstOrDefault();
							if (fibonacciExtensionLineNew == null)
							{
								break;
							}
							foreach (AlertList alertList in fibonacciExtensionLineNew.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									fibonacciExtensionLineNew.Alerts.Remove(alertList);
								}
							}
							break;
						}
						case Constants.ToolType.Line_TTTrendLine:
						{
							TTTrendLineNew trendLine = graphContainer.lstTools.OfType<TTTrendLineNew>().Where((TTTrendLineNew tool) => tool.ToolType == toolType && tool.StartPrice == alertPrice).FirstOrDefault();
							if (trendLine == null)
							{
								break;
							}
							foreach (AlertList alertList in trendLine.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									trendLine.Alerts.Remove(alertList);
								}
							}
							break;
						}
						case Constants.ToolType.Line_ParallelChannel:
						{
							// A parallel channel is stored as a TTTrendLineNew and told apart only
							// by its ToolType.
							TTTrendLineNew parallelChannel = graphContainer.lstTools.OfType<TTTrendLineNew>().Where((TTTrendLineNew tool) => tool.ToolType == toolType && tool.StartPrice == alertPrice).FirstOrDefault();
							if (parallelChannel == null)
							{
								break;
							}
							foreach (AlertList alertList in parallelChannel.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									parallelChannel.Alerts.Remove(alertList);
								}
							}
							break;
						}
						// Ellipses and rectangles share the ZoneRectangleNew type. The ToolType
						// check in the filter separates them.
						case Constants.ToolType.Shape_Rectangle:
						case Constants.ToolType.Shape_Ellipse:
						{
							ZoneRectangleNew zoneRectangleNew = graphContainer.lstTools.OfType<ZoneRectangleNew>().Where((ZoneRectangleNew tool) => tool.ToolType == toolType && tool.StartPrice == alertPrice).FirstOrDefault();
							if (zoneRectangleNew == null)
							{
								break;
							}
							foreach (AlertList alertList in zoneRectangleNew.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									zoneRectangleNew.Alerts.Remove(alertList);
								}
							}
							break;
						}
						}
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.LogException(ResourceStrings.Get(52894), exception);
			}
		}

		private void OpenAlertGroup(List<AlertList> alertList)
		{
			// The parameter is set before the module opens, so the group window receives the alert
			// list as it loads.
			ModuleLoader.Reference.SetParameter(ResourceStrings.Get(52991), alertList);
			ModuleLoader.Reference.OpenModule(ResourceStrings.Get(52991), true);
		}

		internal void InitializeAlertGroup()
		{
			try
			{
				AlertGroup = new AlertGroup();
				AlertGroup.OnSaveGroupAlert += new AlertGroup.OnSaveGroupAlertHandler(SaveGroupAlert);
				AlertGroup.OnClosing += new AlertGroup.OnClosingEventHandler(AlertGroupClosing);
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.LogException(exception);
			}
		}

		/// <summary>
		/// An alert group request of the alert group (its Save: new, existing or no group for each alert), sent on the
		/// trading link; the group's notes follow its answer (AlertGroup.ProcessData).
		/// </summary>
		private void SaveGroupAlert(string data)
		{
			TradingServer.SendToPrimary(data);
		}
	}

	/// <summary>The main window's status line (its first status text), where the alert handlers show their messages.</summary>
	internal static class StatusBar
	{
		internal static void ShowMessage(string message, bool isError)
		{
			MainWindow window = MainWindow.mainWindow;
			if (window != null)
			{
				window.Dispatcher.BeginInvoke(new Action(() =>
				{
					window.txtStatusBar1.Text = message;
					window.txtStatusBar1.Foreground = isError ? System.Windows.Media.Brushes.Red : System.Windows.Media.Brushes.Black;
				}));
			}
		}
	}

	/// <summary>
	/// Opens the client's modules with the parameter set for them: the alert list's group module is the alert group
	/// (InitializeAlertGroup), which takes the alerts given and docks under its module's name.
	/// </summary>
	internal sealed class ModuleLoader
	{
		internal static readonly ModuleLoader Reference = new ModuleLoader();
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		internal void SetParameter(string module, object value)
		{
			parameters[module] = value;
		}

		internal void OpenModule(string module, bool show)
		{
			object value;
			parameters.TryGetValue(module, out value);
			TradeTigerClient client = TradeTigerClient.Reference;
			if (client.AlertGroup == null)
				client.InitializeAlertGroup();
			List<AlertList> alerts = value as List<AlertList> ?? new List<AlertList>();
			client.AlertGroup.LisAlert = alerts;
			client.AlertGroup.LoadData(alerts);
			if (show)
				MainWindow.Reference.OpenAlertGroupWindow(module, client.AlertGroup);
		}
	}

	/// <summary>
	/// The chart members the alert handlers call on a chart and its base container, which the compiled chart classes do
	/// not declare: extensions on the compiled members (a member of the same name on the chart class takes precedence).
	/// </summary>
	internal static class AlertChartMembers
	{
		/// <summary>The focused chart's tools that carry the alert are shown, and the chart redrawn.</summary>
		internal static void HighlightAlert(this GraphBaseContainer container, long alertId)
		{
			GraphContainer chart = TradeTigerClient.Reference.LastFocusChart;
			if (chart == null)
				return;
			foreach (ITradeAlertNew tool in chart.lstTools.OfType<ITradeAlertNew>().Where(t => t.Alerts.Any(a => a.AlertId == alertId.ToString())))
				tool.Visibility = true;
			chart.Invalidate();
		}

		/// <summary>The chart takes the ignite call as the one it shows.</summary>
		internal static void LoadIgniteCall(this GraphBaseContainer container, GraphContainer chart, IgniteCall call, bool isNew)
		{
			if (call != null)
			{
				chart.tempIgCall = call;
				chart.Invalidate();
			}
		}

		/// <summary>The chart takes the hit list as the one it shows.</summary>
		internal static void LoadHitList(this GraphContainer chart, IgniteHitList hitList, bool isNew)
		{
			if (hitList != null)
			{
				chart.tempIgHL = hitList;
				chart.Invalidate();
			}
		}

		/// <summary>The call or hit list shown, named in the status line with its module.</summary>
		internal static void ShowIgniteDetails(this GraphBaseContainer container, object details, GraphContainer chart, Constants.eAccessModule module)
		{
			if (details != null)
				StatusBar.ShowMessage(module + ": " + details, false);
		}

		/// <summary>The container takes the focus.</summary>
		internal static void Activate(this GraphBaseContainer container)
		{
			container.Focus();
		}
	}
}
