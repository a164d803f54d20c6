/*
 * Handles the chart's context-menu and toolbar commands: switching the bar period, opening the
 * data listing, toggling corporate-action adjustment, launching buy and sell order entry,
 * reloading as intraday and toggling the open-interest study. Nearly every handler catches its own
 * exceptions and reports them through GeneralEvents.Reference.AddException, so a failed command is
 * logged and never reaches the WinForms message loop. The invokefrom field carries the name of the
 * invoking control into the user-activity log entries built in OnDataListingClick and
 * mItmInterval_Click. The pens bez, bey and bfa are shared between OpenInterest_Click, which may
 * restyle bez before fetching the study, and FetchOIStudy, which can replace all three.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region ----------------Public Functions-----------------

        private void OnDayClick(object a, EventArgs e)
        {
            try
            {
                // The period is changed only when it differs from the current one, so clicking the
                // active period does not rebuild the chart; the five handlers below follow the
                // same pattern for their own periods.
                if (this.GetGraphIntervalType() != WinFormChartConstant.GraphIntervalType.DAILY)
                {
                    this.ValueChangeFromGraph(WinFormChartConstant.GraphIntervalType.DAILY, false, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in OnDayClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void OnWeekClick(object a, EventArgs e)
        {
            try
            {
                if (this.GetGraphIntervalType() != WinFormChartConstant.GraphIntervalType.WEEKLY)
                {
                    this.ValueChangeFromGraph(WinFormChartConstant.GraphIntervalType.WEEKLY, false, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in OnWeekClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void OnMonthClick(object a, EventArgs e)
        {
            try
            {
                if (this.GetGraphIntervalType() != WinFormChartConstant.GraphIntervalType.MONTHLY)
                {
                    this.ValueChangeFromGraph(WinFormChartConstant.GraphIntervalType.MONTHLY, false, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in OnMonthClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void OnQuarterlyClick(object a, EventArgs e)
        {
            try
            {
                if (this.GetGraphIntervalType() != WinFormChartConstant.GraphIntervalType.QUARTERLY)
                {
                    this.ValueChangeFromGraph(WinFormChartConstant.GraphIntervalType.QUARTERLY, false, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in OnQuarterlyClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void OnHalfYearlyClick(object a, EventArgs e)
        {
            try
            {
                if (this.GetGraphIntervalType() != WinFormChartConstant.GraphIntervalType.HALFYEARLY)
                {
                    this.ValueChangeFromGraph(WinFormChartConstant.GraphIntervalType.HALFYEARLY, false, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in OnHalfYearlyClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void OnYearlyClick(object a, EventArgs e)
        {
            try
            {
                if (this.GetGraphIntervalType() != WinFormChartConstant.GraphIntervalType.YEARLY)
                {
                    this.ValueChangeFromGraph(WinFormChartConstant.GraphIntervalType.YEARLY, false, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in OnYearlyClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void OnDataListingClick(object a,EventArgs e)
        {
            try
            {
                // The form is created before the logging block so that a logging failure, caught
                // separately below, still lets the dialog open.
                var DLwin = this.CreateDataListingForm();
                #region ---------User Activity Logging---------
                try
                {
                    // A null sender is logged with the no-sender constant, and a sender whose text
                    // matches the full-chart data-display name is logged as a right-click, so the
                    // activity log records where the command came from.
                    if (a == null)
                    {
                        invokefrom = WinFormChartConstant.FeatureActivityLevelConstant.NoSenderFound;
                    }
                    else
                    {
                        invokefrom = Convert.ToString(a);
                        if (invokefrom.EqualsIgnoreCase(WinFormChartConstant.FeatureActivityLevelConstant.DataDisplayForFullChart))
                        {
                            invokefrom = WinFormChartConstant.DisplayText.RightClick;
                        }
                    }
                    var args = new Pelralix.TradeTiger.Global.UserActivity.UATDataListingOpen()
                    {
                        Exchange = this.GraphKey.Exchange,
                        ScripName = this.GetScripCode(this.GraphKey),
                        ChartInvokFrom = invokefrom
                    };
                    Pelralix.TradeTiger.Global.UserActivity.UserActivityLogger.Log.LogUserActivity(args);
                }
                catch (Exception ex)
                {
                    // This inner catch keeps a failure in activity logging from stopping the
                    // dialog from opening.
                    GeneralEvents.Reference.AddException(this, "Error in OnDataListingClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
                }
                #endregion

                // ShowDialog blocks until the listing window closes; the returned value is not
                // used.
                bool? result = DLwin.ShowDialog();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in OnDataListingClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void AdjustCorpActionClick(object a, EventArgs e)
        {
            try
            {
                // AdjustAction runs first, then the data type is recorded and the chart buffer is
                // fetched again, so the buffer reflects the current adjustment state.
                Graph.SelectToolBar.AdjustAction(this, this.GraphKey, false, null);
                this.SetCorpActionDataType(this.GraphKey.GraphDataType);
                this.ChartBuffer = Graph.SelectToolBar.GetChartBuffer(this, this.GraphKey);
                // When the start date was changed earlier, it is reset after the buffer is
                // reloaded so the visible range matches the new data.
                if (this.SubGraphData.IsFStartdateChanged)
                {
                    this.ResetStartDate(this.SubGraphData, false);
                }
                // Only a call with a sender toggles the menu check and syncs the matching
                // checklist item; a call with a null sender refreshes the data but leaves the menu
                // state as it is.
                if (a != null)
                {
                    this.mnuGraph_AdjustCorpAction.Checked = !this.mnuGraph_AdjustCorpAction.Checked;
                    this.SetChkListItemChecked(this, Convert.ToString(a));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(null, "Error in AdjustCorpActionClick: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void ShowTrendLine(object a, EventArgs e)
        {
            this.CallShowTrendLines();
        }

        /// <summary>
        /// Opens a regular intraday buy order for the chart's scrip; it returns without acting when
        /// Check_Scrip_Exchange_IsNull returns false for the current scrip and exchange.
        /// </summary>
        public void BuyScrip()
        {
            try
            {
                if (!this.Check_Scrip_Exchange_IsNull(WinFormChartConstant.DisplayText.NOSCRIPTITLE))
                {
                    return;
                }
                // Constants.IsOrdTypeRb is global state, and every order entry point in this file
                // clears it before calling ScripBuySell.
                Constants.IsOrdTypeRb = false;
                this.ScripBuySell(AdvOrderType.Regular, BuySellType.Buy, ProductType.Intraday, false, false, RecommendedSource.None, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in BuyScrip: " + ex.Message);
            }
        }

        private void ShowRequestForOrder(object a, EventArgs e)
        {
            this.CallShowRequestForOrder();
        }

        /// <summary>
        /// Mirrors BuyScrip with the sell side; the arguments are otherwise the same.
        /// </summary>
        public void SellScrip()
        {
            try
            {
                if (!this.Check_Scrip_Exchange_IsNull(WinFormChartConstant.DisplayText.NOSCRIPTITLE))
                {
                    return;
                }
                Constants.IsOrdTypeRb = false;
                this.ScripBuySell(AdvOrderType.Regular, BuySellType.Sell, ProductType.Intraday, false, false, RecommendedSource.None, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in SellScrip: " + ex.Message);
            }
        }

        /// <summary>
        /// The only difference from SellScrip is the fifth ScripBuySell argument, which is true
        /// here.
        /// </summary>
        private void SBCSellClick(object a, EventArgs e)
        {
            try
            {
                if (!this.Check_Scrip_Exchange_IsNull(WinFormChartConstant.DisplayText.NOSCRIPTITLE))
                {
                    return;
                }

                Constants.IsOrdTypeRb = false;
                this.ScripBuySell(AdvOrderType.Regular, BuySellType.Sell, ProductType.Intraday, false, true, RecommendedSource.None, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in SBCSellClick: " + ex.Message);
            }
        }

        /// <summary>
        /// Like BuyScrip, but with the SHO product type instead of Intraday.
        /// </summary>
        private void SHOBuyClick(object a, EventArgs e)
        {
            try
            {
                if (!this.Check_Scrip_Exchange_IsNull(WinFormChartConstant.DisplayText.NOSCRIPTITLE))
                {
                    return;
                }

                Constants.IsOrdTypeRb = false;
                this.ScripBuySell(AdvOrderType.Regular, BuySellType.Buy, ProductType.SHO, false, false, RecommendedSource.None, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in SHOBuyClick: " + ex.Message);
            }
        }

        /// <summary>
        /// Like SellScrip, but with the SHO product type instead of Intraday.
        /// </summary>
        private void SHOSellClick(object a, EventArgs e)
        {
            try
            {
                if (!this.Check_Scrip_Exchange_IsNull(WinFormChartConstant.DisplayText.NOSCRIPTITLE))
                {
                    return;
                }
                Constants.IsOrdTypeRb = false;
                this.ScripBuySell(AdvOrderType.Regular, BuySellType.Sell, ProductType.SHO, false, false, RecommendedSource.None, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in SHOSellClick: " + ex.Message);
            }
        }

        /// <summary>
        /// Reloads the chart as intraday time-interval data starting at the current exchange date
        /// and records the change in the activity log.
        /// </summary>
        private void mItmInterval_Click(object a, EventArgs e)
        {
            try
            {
                invokefrom = Convert.ToString(a);
                Graph.SelectToolBar.AdjustAction(this, this.GraphKey, false, null);
                // Resets the graph key before the reload: time increment volume to zero, request
                // time, data type, interval, ConditionHigh set to -1 and OHLCPIdx set to 1, all
                // before GetChartBuffer reads the key.
                this.GraphKey.TimeIncrementVolume = 0;
                GraphKey HistoricalKey = this.GraphKey;
                DateTime ExchangeT = Constants.ExchangeTime.Date;
                // The request time is fixed at 09:15:00 on the exchange date and converted to GMT,
                // so a click at any time of day requests data from that same starting time.
                HistoricalKey.ReqTime = MathExtension.ExchangeTimeToGMT(ExchangeT.ToString("yyyy-MM-dd '09:15:00'"));
                this.GraphKey.GraphDataType = Constants.GraphDataType.ByTimeInterval;
                this.SetGraphDataReqInterval(WinFormChartConstant.GraphIntervalType.INTRADAY);
                this.GraphKey.ConditionHigh = -1;
                this.GraphKey.OHLCPIdx = 1;
                // The corporate-action adjustment menu item is forced on for this reload, whatever
                // its earlier state.
                this.mnuGraph_AdjustCorpAction.Checked = true;
                // isLoadLocal is true only for the length of this GetChartBuffer call and is
                // cleared straight afterwards; an exception from the call skips the reset and
                // leaves it true.
                isLoadLocal = true;
                ChartBuffer chartBuffer = Graph.SelectToolBar.GetChartBuffer(this, this.GraphKey);
                isLoadLocal = false;
                #region ---------User Activity Logging---------
                // A sender whose text matches the chart invoke name is logged as a right-click;
                // any other sender text is logged as it stands.
                if (invokefrom.EqualsIgnoreCase(WinFormChartConstant.ActivityInvokeName.chart))
                {
                    invokefrom = WinFormChartConstant.DisplayText.RightClick;
                }
                // Interval and NoOfDays are read after the reload, so the log entry records the
                // values the graph key holds once the buffer is fetched.
                var args = new Pelralix.TradeTiger.Global.UserActivity.UATChangeInterval()
                {
                    Exchange = this.GraphKey.Exchange,
                    ScripName = this.GetScripCode(this.GraphKey),
                    ChartInvokFrom = invokefrom,
                    Interval = this.GraphKey.GraphIntervalType,
                    NoOfDays = this.GraphKey.NoofDays
                };
                Pelralix.TradeTiger.Global.UserActivity.UserActivityLogger.Log.LogUserActivity(args);
                #endregion
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in mItmInterval_Click: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }


        }

        private void OpenInterest_Click(object a, EventArgs e)
        {
            try
            {
                // When the sender is a GraphObject whose text starts with "OI", its colour, alpha
                // and line width are copied into the bez pen before the study is fetched. Any
                // failure in this styling step is ignored so the toggle below still runs.
                try
                {
                    if (Convert.ToString(a).StartsWith("OI"))
                    {
                        GraphObject graphObject = a as GraphObject;
                        if (graphObject != null)
                        {
                            bez.Color = Color.FromArgb(graphObject.Alpha, graphObject.LineColor);
                            // A zero line width is raised to 1 on the graph object itself before
                            // it is copied, so the pen always gets a visible width.
                            if (graphObject.LineWidth == 0f)
                            {
                                graphObject.LineWidth = 1f;
                            }
                            bez.Width = graphObject.LineWidth;
                        }
                    }
                }
                catch (Exception)
                {
                }
                // The menu check decides the direction: unchecked adds the open-interest study and
                // checks the item, checked removes the "OI" study and unchecks it.
                if (!mnuGraph_OI.Checked)
                {
                    string studyName;
                    Constants.GraphDataType dataType = this.GraphKey.GraphDataType;
                    // The study name depends on the data type: ByDate gives "OIHistorical",
                    // ByTimeInterval gives "OIIntraday" or, when Constants.IsLiveOI converts to
                    // true, "OIIntradayLive", and any other type gives the OI enum name.
                    if (dataType == Constants.GraphDataType.ByDate)
                    {
                        studyName = "OIHistorical";
                    }
                    else if (dataType == Constants.GraphDataType.ByTimeInterval)
                    {
                        studyName = !Convert.ToBoolean(Constants.IsLiveOI) ? "OIIntraday" : "OIIntradayLive";
                    }
                    else
                    {
                        studyName = Constants.StudyType.OI.ToString();
                    }
                    // The OI enum name is appended, so ByDate yields "OIHistoricalOI" and the
                    // fallback case yields "OIOI".
                    string oiStudyName = string.Concat(studyName, Constants.StudyType.OI.ToString());
                    // FetchStudy receives the three shared pens, which makes the bez colour set
                    // above part of the study's appearance.
                    string studyFormula = this.FetchStudy(oiStudyName, bez, bey, bfa, true, -1, "", null, null);
                    // LoadOIStudy runs on a thread-pool thread, so the menu is checked right away,
                    // before the data has loaded.
                    bool queued = ThreadPool.QueueUserWorkItem(new WaitCallback(state => this.LoadOIStudy(oiStudyName)));
                    mnuGraph_OI.Checked = true;
                }
                else
                {
                    mnuGraph_OI.Checked = false;
                    this.RemoveStudy("OI");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(null, "Error in OpenInterest_Click: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }


        /// <summary>
        /// Fetch the Open Interest Data in a separate thread of execution
        /// </summary>
        /// <param name="FI">Study Object</param>
        public void FetchOIStudy(IStudy FI, Pen UpColor = null, Pen DownColor = null, Pen StudyColor = null,bool isFromRefreshGraph=false)
        {
            // Any pen passed in replaces the matching shared field, and the fields keep the new
            // pens for later fetches; a null argument leaves the current pen in place.
            try
            {
                if (UpColor != null)
                    bez = UpColor;
                if (DownColor != null)
                    bey = DownColor;
                if (StudyColor != null)
                    bfa = StudyColor;

                string studyname = FI.StudyName;
                // The key joins the study name, exchange and scrip code. A refresh always re-adds
                // the study. Otherwise, an existing key with the same bar count shows a message
                // and returns, while an existing key with a different bar count skips AddOIStudy
                // but still reaches WriteOIValues.
                if (!isFromRefreshGraph && awp.ContainsKey(string.Concat(studyname, this.GraphKey.Exchange, this.GraphKey.ScripCode)))
                {
                    // The bar counts are compared after Convert.ToInt32, so the comparison is
                    // numeric even when the settings hold the count as another type.
                    if (Convert.ToInt32(this.SubGraphData.Settings.NoOfBars) == Convert.ToInt32(FI.NoOfBars))
                    {
                        MessageHandler.AddMessage(GeneralEvents.Reference, this, "Indicator Already Present, Please Select Different Indicator ");
                        return;
                    }
                }
                else
                {
                    this.AddOIStudy(FI, isFromRefreshGraph);
                }
                // WriteOIValues runs after every path that does not return early, including a
                // refresh and the existing-key case with a different bar count.
                WriteOIValues();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(null, "Error in FetchOIStudy: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        #endregion

    }
}
