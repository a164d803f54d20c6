/*
 * Adds queue-size diagnostics and tool-launch handlers to the main window. A monitoring loop wakes
 * every minute, reads the shared queue registries for five element types and writes one log line
 * per queue that currently has a data list, so backlog growth can be followed over time in the
 * log. The click handlers each pass work to another component: opening the log folder, opening the
 * pattern finder link through the shared browser helper, and opening the research screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Text;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

using ActiproSoftware.Windows.Controls.Docking;
using System.Windows.Input;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Microsoft.Win32.SafeHandles;
using System.Windows.Threading;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Order;
using System.Net.NetworkInformation;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Data;
using System.Linq.Expressions;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        #region ///Monitor Data in Log File
        /// <summary>
        /// This loop never returns while it runs cleanly, so the caller must run it on a thread
        /// other than the UI thread. The single try sits outside the loop, so the first exception
        /// is logged and ends all further queue logging.
        /// </summary>
        private void MonitorDataLog()
        {
            try
            {
                while (true)
                {
                    // The projection to name, type name and count is materialised with ToList, so
                    // the counts are a snapshot taken at this moment while other threads may still
                    // be filling the queues. Queues whose DataList is null are skipped rather than
                    // logged as zero.
                    var BroadcastList = CQueue<string[]>.CQue.Where(x => x.DataList != null).Select(x => new { QName = x.QName, QType = typeof(string[]).Name, Count = x.DataList.Count }).ToList();

                    if (BroadcastList != null && BroadcastList.Count() > 0)
                    {
                        for (int i = 0; i < BroadcastList.Count(); i++)
                        {
                            // For example, a string-array queue holding 42 items produces the line
                            // QCount,<QName>,String[],Count,42, because typeof(string[]).Name is
                            // String[].
                            Logger.Logger.LogData(this, "QCount" + "," + BroadcastList[i].QName + "," + BroadcastList[i].QType + "," + "Count" + "," + BroadcastList[i].Count);
                        }
                    }

                    // The same snapshot-and-log step repeats for the string, MarketWatchVO, Tick
                    // and NCTick queues. CQue is read separately from each closed CQueue type, so
                    // a queue of a new element type is not logged until a matching block is added.
                    var ContList_S = CQueue<string>.CQue.Where(x => x.DataList != null).Select(x => new { QName = x.QName, QType = typeof(string).Name, Count = x.DataList.Count }).ToList();

                    if (ContList_S != null && ContList_S.Count() > 0)
                    {
                        for (int i = 0; i < ContList_S.Count(); i++)
                        {
                            Logger.Logger.LogData(this, "QCount" + "," + ContList_S[i].QName + "," + ContList_S[i].QType + "," + "Count" + "," + ContList_S[i].Count);
                        }
                    }

                    var quoteList = CQueue<MarketWatchVO>.CQue.Where(x => x.DataList != null).Select(x => new { QName = x.QName, QType = typeof(MarketWatchVO).Name, Count = x.DataList.Count }).ToList();

                    if (quoteList != null && quoteList.Count() > 0)
                    {
                        for (int i = 0; i < quoteList.Count(); i++)
                        {
                            Logger.Logger.LogData(this, "QCount" + "," + quoteList[i].QName + "," + quoteList[i].QType + "," + "Count" + "," + quoteList[i].Count);
                        }
                    }

                    var ContList_T = CQueue<Tick>.CQue.Where(x => x.DataList != null).Select(x => new { QName = x.QName, QType = typeof(Tick).Name, Count = x.DataList.Count }).ToList();

                    if (ContList_T != null && ContList_T.Count() > 0)
                    {
                        for (int i = 0; i < ContList_T.Count(); i++)
                        {
                            Logger.Logger.LogData(this, "QCount" + "," + ContList_T[i].QName + "," + ContList_T[i].QType + "," + "Count" + "," + ContList_T[i].Count);
                        }
                    }

                    var ContList = CQueue<NCTick>.CQue.Where(x => x.DataList != null).Select(x => new { QName = x.QName, QType = typeof(NCTick).Name, Count = x.DataList.Count }).ToList();

                    if (ContList != null && ContList.Count() > 0)
                    {
                        for (int i = 0; i < ContList.Count(); i++)
                        {
                            Logger.Logger.LogData(this, "QCount" + "," + ContList[i].QName + "," + ContList[i].QType + "," + "Count" + "," + ContList[i].Count);
                        }
                    }
                    // Snapshots are taken sixty seconds apart. A shorter interval adds log volume,
                    // because each pass writes one line per queue with a non-null list.
                    Thread.Sleep(60000);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(this, "Error : " + ex.ToString());
            }
        }
        #endregion

        #region Datalog
        private void DataLogBtn_Click(object sender, RoutedEventArgs e)
        {
            // Passes the log directory path to Process.Start, which opens the folder through the
            // shell. No log file is read here.
            System.Diagnostics.Process.Start(ClientInformation.LogDirectory);
        }
        #endregion

        #region PQNSE
        private void ToolsPatternFinder_Click(object sender, RoutedEventArgs e)
        {
            // The single pattern finder link is wrapped in a list because the browser helper takes
            // a list of links. PQ NSE is the title passed along with it, together with the
            // OpenSecure setting.
            CommonWebBrowser.InitiateOpenToolReport(this, new List<string>(new string[] { WebLinks.LinkPatternFinder }), "PQ NSE", WebLinks.OpenSecure);
        }
        #endregion

        #region RsrchWatch
        private void ToolsRsrchWatch_Click(object sender, RoutedEventArgs e)
        {
            // Opening the screen is left entirely to WebTerminalActivity, which is given this
            // window and the WebTerminal research type.
            WebTerminalActivity.OpenResearchScreen(this, Constants.ResearchType.WebTerminal);
        }
        #endregion

    }
}
