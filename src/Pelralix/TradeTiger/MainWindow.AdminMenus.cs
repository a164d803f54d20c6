using Microsoft.Windows.Controls.Ribbon;
using Newtonsoft.Json;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.MFOrderReport;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Policy;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Automation.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using System.Security;
#if BANKNIFTY
using System.Web.UI.WebControls;
using System.Windows.Ink;
#endif

namespace Pelralix.TradeTiger
{
	public partial class MainWindow
	{
        public static void LinkGraphByExchange(MarketDepthEventArgs e)
        {
            try
            {
                if (string.Equals(Utility.GetChartSettings().ChartProvider, Constants.ExternalChartProvider))
                {
                    return;
                }
                string alertMessage = string.Empty;
                var scripmaster = (ScripMaster)Utility.GetScripMaster(e.ScripName, e.Token);

                int initialCount = Global.Constants.ApplicationDetails.DicGraphCollection.Count();
                int graphcount = Global.Constants.ApplicationDetails.DicGraphCollection.Count();
                var temp = graphcount;
                bool isFreshView = false;
                string nearMonthName = string.Empty;
                List<string> scripNameList = null;
                List<DerScripMaster> scripMasterMonthList = null;
                List<DerScripMaster> scripMasterDateList = null;
                #region GraphTitleHeader

                string nearOptionToken = string.Empty;
                string nearFutureToken = string.Empty;
                string exchange;
                string nTwSeries;
                GraphKey currentGraphKey = new GraphKey();
                if (Global.Constants.LastFocusedToolWindow == Utility.GetResourceString("STR_Market_Watch"))
                {
                    exchange = Utility.GetMarketWatchName(Global.Constants.ApplicationDetails.DicMarketWatchCollection[Global.Constants.LastFocusedMarketWatch]);
                }
                else
                {
                    GraphKey graphKeyclient = Global.Constants.ApplicationDetails.DicGraphCollection[Global.Constants.RecentlyOpenedGraph].GraphKey;
                    exchange = MainWindow.Reference.GetExchange(graphKeyclient.ScripName, graphKeyclient.Token);
                }
                #endregion

                if (e.ScripName != Constants.Exchange.NSE.ToString())
                {
                    if (e.ScripName != Constants.IndexSegment.IDX.ToString())
                    {
                        if (e.ScripName != Global.Constants.IndexInstrumentName.EQIDX.ToString())
                        {
                            if (e.ScripName != Global.Constants.IndexInstrumentName.COMIDX.ToString())
                            {
                                nTwSeries = string.Empty;
                                if (Global.Constants.ApplicationDetails.DicGraphCollection.Count == 0)
                                {
                                    currentGraphKey.ScripName = e.ScripName;
                                    currentGraphKey.Token = e.Token;
                                    currentGraphKey.DataType = Global.Constants.GraphDataType.Cash;
                                    currentGraphKey.Exchange = Constants.MSEexchangesegment;
                                }
                                else
                                {
                                	currentGraphKey = Global.Constants.ApplicationDetails.DicGraphCollection[Global.Constants.RecentlyOpenedGraph].GraphKey;

                                }
                                if (e.ScripName == Constants.NCSegment || e.ScripName == Constants.BCSegment)
                                {
                                    var tempscrip = (CashScripMaster)Utility.GetScripMaster(e.ScripName, e.Token);
                                    nTwSeries = tempscrip.ScripName;
                                }
                                else if (e.ScripName == Constants.NFSegment)
                                {
                                    var desriptor = (DerScripMaster)Utility.GetScripMaster(e.ScripName, e.Token);
                                    nTwSeries = desriptor.Name;
                                }

                                if (Global.Constants.ApplicationDetails.NCExchange.ReverseScripMaster.ContainsKey(nTwSeries))
                                {
                                    var tgraphKey = new GraphKey();
                                    tgraphKey.DataType = currentGraphKey.DataType;
                                    tgraphKey.Exchange = currentGraphKey.Exchange;
                                    tgraphKey.Interval = currentGraphKey.Interval;
                                    tgraphKey.NPeriods = currentGraphKey.NPeriods;
                                    tgraphKey.NChartperiodicity = currentGraphKey.NChartperiodicity;
                                    tgraphKey.TChartPeriodicity = currentGraphKey.TChartPeriodicity;
                                    var nfScripToken = Global.Constants.ApplicationDetails.NCExchange.ReverseScripMaster[nTwSeries];
                                    tgraphKey.Token = nfScripToken;
                                    tgraphKey.ScripName = Constants.NCSegment;
                                    isFreshView = graphcount <= 0;
                                    if (!isFreshView)
                                    {
                                        var newGraph = Global.Constants.ApplicationDetails.DicGraphCollection.ElementAt(initialCount - temp);
                                        Global.Constants.RecentlyOpenedGraph = newGraph.Key;
                                        try
                                        {
                                            TradeTigerClient.Reference.LastFocusChart =
                                                Global.Constants.ApplicationDetails.DicGraphCollection[
                                                    Global.Constants.RecentlyOpenedGraph];
                                        }
                                        catch (Exception exception)
                                        {
                                            Logger.Logger.LogError("LinkMarketWatchToChart:Graph Focus->" + exception);
                                        }

                                        temp = temp - 1;

                                        if (!string.Equals(Utility.GetChartSettings().ChartProvider, Constants.ExternalChartProvider))
                                        {
                                            if (TradeTigerClient.Reference.LastFocusChart.ChartMode == Chart.WinFormChartConstant.Mode.Default)
                                            {
                                                Utility.AddGraph(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token,
                                                    isFreshView, Global.Constants.RecentlyOpenedGraph, tgraphKey, null, false, false, false, "4#1", false, false, null, false);
                                            }
                                            else
                                            {
                                                Utility.AddGraph(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token,
                                                    isFreshView, Global.Constants.RecentlyOpenedGraph, tgraphKey, null, false, false, false, null, false, false, null, false);
                                            }
                                        }
                                        
                                    }
                                    else
                                    {
                                        isFreshView = true;
                                        var graphKeys = new GraphKey();
                                        graphKeys.ScripName = Constants.NCSegment;
                                        graphKeys.Token = nfScripToken;
                                        graphKeys.Exchange = Constants.MSEexchangesegment;
                                        if (!string.IsNullOrEmpty(graphKeys.ScripName))
                                        {
                                            if (!string.IsNullOrEmpty(graphKeys.Token))
                                            {
                                                Utility.FreshView(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token, isFreshView, false, false, false, null, null);
                                            }
                                        }
                                    }
                                    graphcount -= 1;
                                }
                                else
                                {
                                    alertMessage = Utility.GetResourceString("MSG_CURR_NOT_EXIST_IN_CHART");
                                }
                                if (Global.Constants.ApplicationDetails.BCExchange.ReverseScripMaster.ContainsKey(nTwSeries))
                                {
                                   GraphKey tgraphKey = new GraphKey();
                                    tgraphKey.DataType = currentGraphKey.DataType;
                                    tgraphKey.Exchange = currentGraphKey.Exchange;
                                    tgraphKey.Interval = currentGraphKey.Interval;
                                    tgraphKey.NPeriods = currentGraphKey.NPeriods;
                                    tgraphKey.NChartperiodicity = currentGraphKey.NChartperiodicity;
                                    tgraphKey.TChartPeriodicity = currentGraphKey.TChartPeriodicity;
                                    var bsescripToken = Global.Constants.ApplicationDetails.BCExchange.ReverseScripMaster[nTwSeries];

                                    tgraphKey.Token = bsescripToken;
                                    tgraphKey.ScripName = Constants.BCSegment;
                                    isFreshView = graphcount <= 0;
                                    if (!isFreshView)
                                    {
                                        var newGraph = Global.Constants.ApplicationDetails.DicGraphCollection.ElementAt(initialCount - temp);
                                        Global.Constants.RecentlyOpenedGraph = newGraph.Key;
                                        try
                                        {
                                            TradeTigerClient.Reference.LastFocusChart =
                                                Global.Constants.ApplicationDetails.DicGraphCollection[
                                                    Global.Constants.RecentlyOpenedGraph];
                                        }
                                        catch (Exception exception)
                                        {
                                            Logger.Logger.LogError("LinkMarketWatchToChart:Graph Focus->" + exception);
                                        }

                                        temp = temp - 1;
                                        if (TradeTigerClient.Reference.LastFocusChart.ChartMode == Chart.WinFormChartConstant.Mode.Default)
                                        {
                                            Utility.AddGraph(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token,
                                                isFreshView, Global.Constants.RecentlyOpenedGraph, tgraphKey, null, false, false, false, "4#1", false, false, null, false);
                                        }
                                        else
                                        {
                                            Utility.AddGraph(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token,
                                                isFreshView, Global.Constants.RecentlyOpenedGraph, tgraphKey, null, false, false, false, null, false, false, null, false);
                                        }
                                    }
                                    else
                                    {
                                        isFreshView = true;
                                        var graphKeys = new GraphKey();
                                        graphKeys.ScripName = Constants.BCSegment;
                                        graphKeys.Token = bsescripToken;
                                        graphKeys.Exchange = Constants.MSEexchangesegment;
                                        if (!string.IsNullOrEmpty(graphKeys.ScripName))
                                        {
                                            if (!string.IsNullOrEmpty(graphKeys.Token))
                                            {
                                                Utility.FreshView(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token, isFreshView, false, false, false, null, null);
                                            }
                                        }
                                    }
                                    graphcount -= 1;
                                }
                                else
                                {
                                    alertMessage = alertMessage + Utility.GetResourceString("MSG_CURR_NOT_LIST_BSE");
                                }
                                if (nTwSeries == Constants.SeriesRequiringSuffix)
                                {
                                    nTwSeries = nTwSeries + Constants.SeriesSuffix;
                                }
                                scripNameList = TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster.Values.Where(a => a.InstrumentName == Global.Constants.InstrumentName.FUTCUR.ToString()
                                                && a.Name == nTwSeries + Global.Constants.FuturesMonth.FUT_NEAR_MONTH).Select(x => x.Name).ToList();
                                if (scripNameList != null && scripNameList.Count > 0)
                                {
                                    var firstOrDefault = scripNameList.First();
                                    if (firstOrDefault != null)
                                    {
                                        nearMonthName = firstOrDefault;
                                    }
                                }
                                if (!string.IsNullOrEmpty(nearMonthName))
                                {
                                    GraphKey tgraphKey = new GraphKey();
                                    tgraphKey.DataType = currentGraphKey.DataType;
                                    tgraphKey.Exchange = currentGraphKey.Exchange;
                                    tgraphKey.Interval = currentGraphKey.Interval;
                                    tgraphKey.NPeriods = currentGraphKey.NPeriods;
                                    tgraphKey.NChartperiodicity = currentGraphKey.NChartperiodicity;
                                    tgraphKey.TChartPeriodicity = currentGraphKey.TChartPeriodicity;
                                    var fnodescripToken = Global.Constants.ApplicationDetails.NFExchange.ReverseScripMaster[nearMonthName];

                                    tgraphKey.Token = fnodescripToken;
                                    tgraphKey.ScripName = Constants.NFSegment;
                                    isFreshView = graphcount <= 0;
                                    if (!isFreshView)
                                    {
                                        var newGraph = Global.Constants.ApplicationDetails.DicGraphCollection.ElementAt(initialCount - temp);
                                        Global.Constants.RecentlyOpenedGraph = newGraph.Key;
                                        try
                                        {
                                            TradeTigerClient.Reference.LastFocusChart = Global.Constants.ApplicationDetails.DicGraphCollection[Global.Constants.RecentlyOpenedGraph];
                                        }
                                        catch (Exception exception)
                                        {
                                            Logger.Logger.LogError("LinkMarketWatchToChart:Graph Focus->" + exception);
                                        }
                                        temp -= 1;
                                        if (TradeTigerClient.Reference.LastFocusChart.ChartMode == Chart.WinFormChartConstant.Mode.Default)
                                        {
                                            Utility.AddGraph(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token,
                                                isFreshView, Global.Constants.RecentlyOpenedGraph, currentGraphKey, null, false, false, false, "4#1", false, false, null, false);
                                        }
                                        else
                                        {
                                            Utility.AddGraph(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token,
                                                isFreshView, Global.Constants.RecentlyOpenedGraph, currentGraphKey, null, false, false, false, null, false, false, null, false);
                                        }
                                    }
                                    else
                                    {
                                        isFreshView = true;
                                        var graphKeys = new GraphKey();
                                        graphKeys.ScripName = Constants.NFSegment;
                                        graphKeys.Token = fnodescripToken;
                                        graphKeys.Exchange = Constants.MSEexchangesegment;
                                        if (!string.IsNullOrEmpty(graphKeys.ScripName))
                                        {
                                            if (!string.IsNullOrEmpty(graphKeys.Token))
                                            {
                                                Utility.FreshView(MainWindow.Reference, tgraphKey.ScripName, tgraphKey.Token, isFreshView,false, false, false, null, null);
                                            }
                                        }
                                    }
                                    graphcount -= 1;
                                }
                                else
                                {
                                    alertMessage = alertMessage + Utility.GetResourceString("MSG_CURR_FNO_NOT_LIST");
                                    var newGraph = Global.Constants.ApplicationDetails.DicGraphCollection.ElementAt(initialCount - temp);
                                    Global.Constants.RecentlyOpenedGraph = newGraph.Key;
                                    try
                                    {
                                        TradeTigerClient.Reference.LastFocusChart = Global.Constants.ApplicationDetails.DicGraphCollection[Global.Constants.RecentlyOpenedGraph];
                                    }
                                    catch (Exception exception)
                                    {
                                        Logger.Logger.LogError("LinkMarketWatchToChart:Graph Focus->" + exception);
                                    }
                                    temp -= 1;
                                    graphcount -= 1;
                                }

                                if (Global.Constants.isGraphicalViewby360)
                                {
                                    double distanceOfnearMonthScripNameWithAtm = 00;
                                    scripMasterDateList = TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster.Values.Where(a => a.InstrumentName == Global.Constants.InstrumentName.FUTIDX.ToString()
                                                && a.Name.ToLower().Contains(nTwSeries.ToLower() + Global.Constants.FuturesMonth.FUT_CURSYMBOLSEPERATOR.ToString()) && a.Name.Length == (nTwSeries.Length + 12)).ToList();
                                    if (scripMasterDateList.Count > 0)
                                    {
                                        distanceOfnearMonthScripNameWithAtm = scripMasterDateList[0].DistanceWithAtm;
                                        scripMasterDateList.ForEach(graph =>
                                        {
                                            if (string.IsNullOrEmpty(nearFutureToken) && graph.DistanceWithAtm == distanceOfnearMonthScripNameWithAtm)
                                            {
                                                nearFutureToken = graph.Token;
                                            }
                                        });
                                        if (!string.IsNullOrEmpty(nearFutureToken))
                                        {
                                            isFreshView = graphcount <= 0;
                                            if (!isFreshView)
                                            {
                                                var newGraph = Global.Constants.ApplicationDetails.DicGraphCollection.ElementAt(initialCount - temp);
                                                Global.Constants.RecentlyOpenedGraph = newGraph.Key;
                                                try
                                                {
                                                    TradeTigerClient.Reference.LastFocusChart = Global.Constants.ApplicationDetails.DicGraphCollection[Global.Constants.RecentlyOpenedGraph];
                                                }
                                                catch (Exception exception)
                                                {
                                                    Logger.Logger.LogError("LinkMarketWatchToChart:Graph Focus->" + exception);
                                                }
                                                temp -= 1;
                                            }
                                            else
                                            {
                                                isFreshView = true;
                                            }
                                            var tempgraphkeys = new GraphKey();
                                            tempgraphkeys.ScripName = Constants.NFSegment;
                                            tempgraphkeys.Token = nearFutureToken;
                                            tempgraphkeys.Exchange = Constants.MSEexchangesegment;
                                            if (!string.IsNullOrEmpty(tempgraphkeys.ScripName))
                                            {
                                                if (!string.IsNullOrEmpty(tempgraphkeys.Token))
                                                {
                                                    Utility.FreshView(MainWindow.Reference, currentGraphKey.ScripName, currentGraphKey.Token, isFreshView, false, false, false, null, null);
                                                }
                                            }
                                            graphcount -= 1;
                                        }
                                        else
                                        {
                                            alertMessage = alertMessage + Utility.GetResourceString("MSG_SCRIP_NOT_EXIST_IN_FO");
                                        }
                                    }
                                    else
                                    {
                                        alertMessage = alertMessage + Utility.GetResourceString("MSG_SCRIP_NOT_EXIST_IN_FO");
                                    }
                                    
                                    scripMasterMonthList = TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster.Values.Where(a => a.InstrumentName == Global.Constants.InstrumentName.OPTIDX.ToString()
                                                    && a.Name.ToLower().Contains(nTwSeries.ToLower() + Global.Constants.FuturesMonth.FUT_CURSYMBOLSEPERATOR.ToString()) && (a.Name.Length == (nTwSeries.Length + 15))).ToList();
                                    if (scripMasterMonthList.Count > 0)
                                    {
                                        distanceOfnearMonthScripNameWithAtm = scripMasterMonthList[0].DistanceWithAtm;
                                        scripMasterMonthList.ForEach(graph =>
                                        {
                                            if (string.IsNullOrEmpty(nearOptionToken) && graph.DistanceWithAtm == distanceOfnearMonthScripNameWithAtm)
                                            {
                                                nearOptionToken = graph.Token;
                                            }
                                        });
                                        if (!string.IsNullOrEmpty(nearOptionToken))
                                        {
                                            isFreshView = graphcount <= 0;
                                            if (!isFreshView)
                                            {
                                                var newGraph = Global.Constants.ApplicationDetails.DicGraphCollection.ElementAt(initialCount - temp);
                                                Global.Constants.RecentlyOpenedGraph = newGraph.Key;
                                                try
                                                {
                                                    TradeTigerClient.Reference.LastFocusChart = Global.Constants.ApplicationDetails.DicGraphCollection[Global.Constants.RecentlyOpenedGraph];
                                                }
                                                catch (Exception exception)
                                                {
                                                    Logger.Logger.LogError("LinkMarketWatchToChart:Graph Focus->" + exception);
                                                }
                                                temp -= 1;
                                            }
                                            else
                                            {
                                                isFreshView = true;
                                            }
                                            var tempgraphkeys = new GraphKey();
                                            tempgraphkeys.ScripName = Constants.NFSegment;
                                            tempgraphkeys.Token = nearOptionToken;
                                            tempgraphkeys.Exchange = Constants.MSEexchangesegment;
                                            if (!string.IsNullOrEmpty(tempgraphkeys.ScripName))
                                            {
                                                if (!string.IsNullOrEmpty(tempgraphkeys.Token))
                                                {
                                                    Utility.FreshView(MainWindow.Reference, currentGraphKey.ScripName, currentGraphKey.Token, isFreshView, false, false, false, null, null);
                                                }
                                            }
                                            graphcount -= 1;
                                        }
                                        else
                                        {
                                            alertMessage = alertMessage + Utility.GetResourceString("MSG_OPTIONS_NOT_EXIST");
                                        }
                                    }
                                    else
                                    {
                                        alertMessage = alertMessage + Utility.GetResourceString("MSG_OPTIONS_NOT_EXIST");
                                    }
                                }

                                if (!string.IsNullOrEmpty(alertMessage))
                                {
                                    var resultPopup = Utility.ShowMessagePopup(Utility.GetResourceString("PopupMessageHeader") + alertMessage, scripmaster.ScripName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                }
                            }
                        }
                    }
                }
                MinimizeDownloaderWindow();
            }
            catch (Exception exception)
            {
                Logger.Logger.LogError(exception);
            }
        }
        private static void MinimizeDownloaderWindow()
        {
            try
			{
                foreach (KeyValuePair<string, GraphContainer> graph in Global.Constants.ApplicationDetails.DicGraphCollection)
				{
					ThreadStart resizeWindow = delegate()
						{
							graph.Value.Minimise();
						};
					MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, resizeWindow);
				}
			}
			catch (Exception exception)
			{
				Logger.Logger.LogError(exception);
			}
        }
        public void EnableAdminMenus()
		{
			try
			{
				if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
				{
					ThreadStart refreshMediator = delegate { EnableAdminMenusUI(); };
					MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, refreshMediator);
				}
				else
				{
					this.EnableAdminMenusUI();
				}
			}
			catch (Exception excepition)
			{
				Logger.Logger.LogError(excepition.ToString());
			}
		}
		private void EnableAdminMenusUI()
		{
			vx.Visibility = Visibility.Collapsed;
			vz.Visibility = Visibility.Collapsed;
			vy.Visibility = Visibility.Collapsed;
			wy.Visibility = Visibility.Collapsed;
			
			switch (Constants.LoggedInUser)
			{
				case Global.Constants.User.Pelralix:
					break;
				case Global.Constants.User.Landedor:
					if (UserLoginManager.IsAdmin())
					wy.Visibility = Visibility.Visible;
					break;
				case Global.Constants.User.Valtavo:
					if (Utility.HaveMenuAccess())
					{
						vy.Visibility = Visibility.Visible;
						vx.Visibility = Visibility.Visible;
					}

					if (UserLoginManager.IsAdmin())
					{
						wy.Visibility = Visibility.Visible;
						if (Utility.GetLoginDetails().IsAdvanceOrderEnabled)
							MainWindow.Reference.SetAdvanceOrderRestriction(false);
						else
							MainWindow.Reference.SetAdvanceOrderRestriction(true);
					}
					else
					{
						MainWindow.Reference.SetAdvanceOrderRestriction(true);
					}
					break;
				case Global.Constants.User.ValleNo:
					if ((Constants.LoggedInUserType == Global.Constants.UserType.Management) && Utility.HaveAdvisorMenuAccess())
                    {
						vz.Visibility = Visibility.Visible;
						vx.Visibility = Visibility.Visible;
					}
					break;
			}
			AddInFunctionality8.Add(this);
		}
	}
}
