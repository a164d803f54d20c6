using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		private void ActivateNotesStudy(GraphContainer graphContainer)
		{
			try
			{
				// With no chart open the user is told instead of the study window being opened.
				if (this.GraphManager.DicGraphCollection.Count > 0)
				{
					if (this.ChartSettings != null)
					{
						// Any open settings panel is closed first so it does not stay bound to
						// another chart while the study window opens.
						this.ChartSettings.CloseAndClear();
					}
					if (graphContainer == null)
					{
						// A null container falls back to the last focused chart.
						graphContainer = this.LastFocusChart;
					}
					// Preselects the notes study before the study window is shown.
					graphContainer.ofrmStudy.cmbStudy.SelectedItem = "Notes";
					graphContainer.ShowStudyWindow(graphContainer, null);
				}
				else
				{
					CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("ChartNotLoadedMessage", TradeTigerClient.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				}
			}
			catch (Exception ex)
			{
				ErrorLog.WriteLog(string.Concat("ATCActivateStudyChartExceptionMessage", ex.Message, ex.StackTrace));
			}
		}

		private void HandleHorizontalLineMouseOver(System.Drawing.Point point, ref StringBuilder toolTip, int index, float value, ref bool isHit, HorizontalLineNew firstLine, HorizontalLineNew secondLine, GraphContainer graphContainer)
		{
			// A null container falls back to the last focused chart, which then handles the hit
			// test and tooltip.
			if (graphContainer == null)
			{
				graphContainer = this.LastFocusChart;
			}
			graphContainer.HandleHorizontalLineMouseOver(point, ref toolTip, index, value, ref isHit, firstLine, secondLine);
		}

		private void OnDataRequest(int exchangeCode, DateTime tradingDay, string token)
		{
			TradeTigerClient.SearchRequestState searchRequestState = new TradeTigerClient.SearchRequestState();
			searchRequestState.exchangeCode = exchangeCode;
			searchRequestState.token = token;
			searchRequestState.tradingDay = tradingDay;
			try
			{
				// Iterates over a copy so charts opened or closed while requests are queued cannot
				// invalidate the enumeration; each chart gets its own dispatcher call sharing one
				// request state.
				Dictionary<string, GraphContainer> dicGraphCollection = new Dictionary<string, GraphContainer>(this.GraphManager.DicGraphCollection);
				// Stop-loss alerts are backed up once per request and shared by every chart's
				// search.
				searchRequestState.serialisedAlerts = Pelralix.TradeTiger.Global.AlertList.StopLossBackupAlerts(Pelralix.TradeTiger.Global.AlertList.SerializedAlerts);
				if (dicGraphCollection.Count > 0)
				{
					foreach (KeyValuePair<string, GraphContainer> keyValuePair in dicGraphCollection)
					{
						TradeTigerClient.GraphSearchRequest graphSearchRequest = new TradeTigerClient.GraphSearchRequest();
						graphSearchRequest.state = searchRequestState;
						graphSearchRequest.graphEntry = keyValuePair;
						// Searches run on the UI dispatcher because they touch chart windows;
						// BeginInvoke queues them and returns without waiting.
						Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(graphSearchRequest.Search));
					}
				}
			}
			catch (IndexOutOfRangeException ex)
			{
				ErrorLog.WriteLog(string.Concat("TickReceivedExceptionMessages", ex.ToString()));
			}
			catch (InvalidOperationException ex)
			{
				ErrorLog.WriteLog(string.Concat("TickReceivedExceptionMessages", ex.ToString()));
			}
			catch (InvalidCastException ex)
			{
				GlobalLogger.LogException(ex);
			}
			catch (Exception ex)
			{
				GlobalLogger.LogException(ex);
			}
		}

		private void OnDataIntervalRequest(int exchangeCode, DateTime tradingDay, string token)
		{
			TradeTigerClient.SearchRequestWithoutBO searchRequestWithoutBo = new TradeTigerClient.SearchRequestWithoutBO();
			searchRequestWithoutBo.exchangeCode = exchangeCode;
			searchRequestWithoutBo.tradingDay = tradingDay;
			searchRequestWithoutBo.token = token;
			try
			{
				// The whole snapshot goes into one request, so a single dispatcher call handles
				// every open chart, unlike the per-chart calls made for plain data requests.
				searchRequestWithoutBo.dicGraph = new Dictionary<string, GraphContainer>(this.GraphManager.DicGraphCollection);
				searchRequestWithoutBo.serialisedAlerts = Pelralix.TradeTiger.Global.AlertList.StopLossBackupAlerts(Pelralix.TradeTiger.Global.AlertList.SerializedAlerts);
				if (searchRequestWithoutBo.dicGraph.Count > 0)
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(searchRequestWithoutBo.Search));
			}
			catch (InvalidOperationException ex)
			{
				ErrorLog.WriteLog(string.Concat("TickReceivedExceptionMessages", ex.ToString()));
			}
			catch (InvalidCastException ex)
			{
				GlobalLogger.LogException(ex);
			}
			catch (Exception ex)
			{
				GlobalLogger.LogException(ex);
			}
		}

		internal void SubscribeDataEvents()
		{
			try
			{
				// Wires data-store and fundamental-data requests to this client; calling this more
				// than once adds duplicate handlers, so each request would be handled repeatedly.
				Pelralix.TradeTiger.Data.DataStore.Reference.DataRequest += new Pelralix.TradeTiger.Data.DataStore.OnDataRequestHandler(this.OnDataRequest);
				Pelralix.TradeTiger.Data.DataStore.Reference.DataIntervalRequest += new Pelralix.TradeTiger.Data.DataStore.OnDataIntervalRequestHandler(this.OnDataIntervalRequest);
				Pelralix.TradeTiger.Data.FundamentalData.OnDataRequest += new Pelralix.TradeTiger.Data.FundamentalData.OnDataRequestHandler(this.OnFundamentalDataRequest);
				Pelralix.TradeTiger.Data.FundamentalData.OnDataComplete += new Pelralix.TradeTiger.Data.FundamentalData.OnDataCompleteHandler(this.OnFundamentalDataComplete);
				Pelralix.TradeTiger.Data.FundamentalData.OnIVSubDataRequest += new Pelralix.TradeTiger.Data.FundamentalData.OnIVSubDataRequestHandler(this.OnIVSubscribeRequest);
				Pelralix.TradeTiger.Data.FundamentalData.OnIVUnSubDataRequest += new Pelralix.TradeTiger.Data.FundamentalData.OnIVUnSubDataRequestHandler(this.OnIVUnsubscribeRequest);
			}
			catch (Exception ex)
			{
				GlobalLogger.LogException(ex);
			}
		}

		private void ResubscribeCashGraphs()
		{
			try
			{
				List<string> stringList = new List<string>();
				foreach (GraphContainer graphContainer in this.GraphManager.DicGraphCollection.Values)
				{
					// Counts every chart on the same scrip, including this one, so a count above
					// one means the scrip is shared.
					List<GraphContainer> list = this.GraphManager.DicGraphCollection.Values.Where<GraphContainer>((Func<GraphContainer, bool>)(item => item.ScripKey == graphContainer.ScripKey)).ToList<GraphContainer>();
					// Only cash-market charts are resubscribed; charts on other exchanges are left
					// untouched.
					if (graphContainer.ScripKey.ExchangeCode.Equals(Pelralix.TradeTiger.Global.Constants.CM))
					{
						if (list.Count > 1)
						{
							// For a shared scrip the subscriber is added and stock-detail
							// subscription dropped only for the first chart seen; later charts
							// only refresh the scrip subscription.
							if (!stringList.Contains(graphContainer.ScripKey.ToString()))
							{
								stringList.Add(graphContainer.ScripKey.ToString());
								// Registers the chart with the price manager before the
								// stock-detail subscription is dropped and the scrip refreshed.
								Pelralix.TradeTiger.Data.PriceManager.Reference.AddSubscriber(graphContainer, graphContainer.ScripKey, true, null);
								Pelralix.TradeTiger.Global.StockDetails.Reference.UnSubscribeStock(graphContainer.ScripKey);
								this.RefreshScripSubscription(graphContainer.ScripKey);
								ChartBuffer latestInstance = Pelralix.TradeTiger.Data.PriceManager.Reference.GetLatestInstance(graphContainer, graphContainer.ScripKey);
							}
							else
							{
								this.RefreshScripSubscription(graphContainer.ScripKey);
								ChartBuffer latestInstance = Pelralix.TradeTiger.Data.PriceManager.Reference.GetLatestInstance(graphContainer, graphContainer.ScripKey);
							}
						}
						else
						{
							Pelralix.TradeTiger.Data.PriceManager.Reference.AddSubscriber(graphContainer, graphContainer.ScripKey, true, null);
							Pelralix.TradeTiger.Global.StockDetails.Reference.UnSubscribeStock(graphContainer.ScripKey);
							this.RefreshScripSubscription(graphContainer.ScripKey);
							ChartBuffer latestInstance = Pelralix.TradeTiger.Data.PriceManager.Reference.GetLatestInstance(graphContainer, graphContainer.ScripKey);
						}
					}
				}
			}
			catch (Exception ex)
			{
				GlobalLogger.LogException(ex);
			}
		}

		public bool SerializeLast4TimeFrames()
		{
			try
			{
				// A negative session id means no session, so nothing is written and false is
				// returned.
				if (Pelralix.TradeTiger.Global.Constants.SessionID < 0)
				{
					return false;
				}
				if (TradeTigerClient.CurrentChartSettings == null)
				{
					return false;
				}
				// FileMode.Create truncates any existing file, so a failed serialize can leave it
				// empty or partial.
				using (Stream ostream = new FileStream(FoldersPath.Reference.SettingsFolder + "DefaultGraphPath", FileMode.Create))
				{
					new SerialiationDeserialization().Serialize(ostream, TradeTigerClient.CurrentChartSettings.ocLastViewed4TimeFrames);
					ostream.Close();
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorLog.WriteLog(string.Concat("SerializeLast4TimeFramesException", ex.Message, "Class232_0_440", ex.StackTrace));
				return false;
			}
		}
    }
}
