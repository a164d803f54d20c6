/*
 * Keeps the chart-book auto-navigation timer in line with client settings and passes the change on
 * to an ancestor container. It also fills an indicator's result list with one placeholder entry
 * per chart bar and reads a record count from the last chart record. The two static builders
 * produce request strings from the same field sequence for a given exchange. Every method catches
 * its own exceptions and logs them, so callers never see a throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Threading;
using System.IO;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {






        public void ApplyChartBookChanges()
        {
            try
            {
                // The ancestor three parents up is optional: if it is not a GraphBaseContainer,
                // the cast yields null and the forwarding step at the end is skipped.
                GraphBaseContainer obg = this.Parent.Parent.Parent as GraphBaseContainer;

                if (ClientSettings.GetInstance().AutoNavigate)
                {
                    if (aTimer == null)
                    {
                        // The setting is in seconds and the timer expects milliseconds, so a
                        // setting of 5 gives 5000.
                        aTimer = new System.Timers.Timer((int)ClientSettings.GetInstance().AutoChartBookNavigationSeconds * 1000);
                    }

                    if (aTimer != null)
                    {
                        // The interval is reassigned on every call, not only on creation, so a
                        // changed setting also reaches a timer that already exists.
                        aTimer.Interval = (int)ClientSettings.GetInstance().AutoChartBookNavigationSeconds * 1000;
                        // A paused timer gets the new interval but stays in its current state
                        // until it is resumed elsewhere.
                        if (!IsPaused)
                        {
                            aTimer.Enabled = true;
                        }
                    }
                }
                else
                {
                    if (aTimer != null)
                    {
                        // With auto-navigation turned off, an existing timer is handed to
                        // WindowManager to pause rather than being disposed here.
                        WindowManager.PauseChartNavigationTimer(this, false);
                    }
                }

                if (obg != null)
                {
                    // The ancestor is told only after the local timer has been updated.
                    obg.ApplyChartBookChanges();
                }
            }
            catch (Exception obh)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, null, Constants.constGraphContainerApplyChartChangesError + obh.Message + " " + obh.StackTrace);
            }
        }

         private void FunctionCaller(object st_a)
         {
             try
             {
                 // A state object that is not an IStudy throws here; the catch logs the exception
                 // and no result is written.
                 IStudy objInd = (IStudy)st_a;

                 objInd.BaseData = DataHandler.ChartData.GraphData;
                 //barcount starts from 1
                 int int_barCount = 1;

                 lock (objInd)
                 {
                    // Each base record becomes one ResultData carrying its time and a running bar
                    // number, so three bars give numbers 1, 2 and 3. The list stored under the
                    // study's module reference name is replaced as a whole. Holding the lock on
                    // the study serializes this write with any other code that locks the same
                    // study.
                    objInd.Result[objInd.HelperProp_ModuleReferenceName] = (from st_obj in objInd.BaseData.ToList() select new ResultData(st_obj.Timefield, int_barCount++, objInd.IndctrName)).ToList();
                 }
             }
             catch (Exception st_o)
             {
                 ApplicationLogger.LogError(GeneralEvents.Reference, this, Constants.constGraphContainerFunctionCallerError + st_o.ToString());
             }
         }


        /// <summary>
        /// If the data received is from the initial request, the date will be level with the data fed till now hence returns the no:of data received
        /// else return the previous no:of data
        /// </summary>
        /// <returns>no:of records</returns>
        public int GetGraphData()
        {
            int numOfRecords = 0;
            try
            {
                // An empty ChartBaseData leaves the count at 0.
                GraphDataItem ls_LastRecord = ChartBaseData.LastOrDefault<GraphDataItem>();
                bool isForThisChart = true;
                if (ls_LastRecord != null)
                {
                    try
                    {
                        // A missing "NSE" key or an unparsable value lands in the catch and marks
                        // the record as not belonging to this chart.
                        isForThisChart = (ls_LastRecord.Timefield == Int32.Parse(Constants.ExchangeTime["NSE"]));
                    }
                    catch (Exception)
                    {
                        isForThisChart = false;
                    }
                    // The Time of the last record is returned only when its Timefield equals the
                    // exchange time; otherwise the result stays 0.
                    if (isForThisChart)
                        numOfRecords = ls_LastRecord.Time;
                }
            }
            catch (Exception e_GE)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, Constants.constGraphContainerGetGraphDataError + e_GE.ToString());
            }
            return numOfRecords;
        }
        /// <summary>
        /// For deleteing stored graph data in the server
        /// </summary>
        /// <param name="exchangeName">exchange the request is built for</param>
        /// <returns>request string</returns>
        public static string BuiltRequestStringForDeleteAll(string exchangeName)
        {
            StringBuilder strGraphData = new StringBuilder();

            try
            {

                // Fields are joined by RequestSplit and the string is closed by RequestEnd after
                // the exchange name. The order is version, session id, code 3031, the suffixed
                // code, then the STR_U marker.
                strGraphData.Append(Constants.STR_V).Append(Constants.RequestSplit);
                strGraphData.Append(Constants.SessionID).Append(Constants.RequestSplit);
                strGraphData.Append(3031.ToString()).Append(Constants.RequestSplit);
                strGraphData.Append(3031.ToString() + Constants.GraphRequestCodeSuffix).Append(Constants.RequestSplit);

                strGraphData.Append(Constants.STR_U).Append(Constants.RequestSplit);
                strGraphData.Append(exchangeName).Append(Constants.RequestEnd);
            }
            catch (Exception err)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, Constants.GraphReqDeleteAll, err);
            }

            // If an append throws, the partly built string is still returned after the error is
            // logged.
            return strGraphData.ToString();
        }

        /// <summary>
        /// Indicator Request for EOD and intraday data
        /// </summary>
        /// <param name="exchangeName">exchange the request is built for</param>
        /// <returns>request string</returns>
        public static string BuiltRequestHeader(string exchangeName)
        {
            StringBuilder strGraphData = new StringBuilder();
            try
            {
                // The fields and their order are the same as in BuiltRequestStringForDeleteAll;
                // only the logged error text differs.
                strGraphData.Append(Constants.STR_V).Append(Constants.RequestSplit);
                strGraphData.Append(Constants.SessionID).Append(Constants.RequestSplit);
                strGraphData.Append(3031.ToString()).Append(Constants.RequestSplit);
                strGraphData.Append(3031.ToString() + Constants.GraphRequestCodeSuffix).Append(Constants.RequestSplit);

                strGraphData.Append(Constants.STR_U).Append(Constants.RequestSplit);
                strGraphData.Append(exchangeName).Append(Constants.RequestEnd);
            }
            catch (Exception err)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, Constants.ERR_GRAPH + "BuiltRequestHeader()", err);
            }
            return strGraphData.ToString();
        }

    }

}
