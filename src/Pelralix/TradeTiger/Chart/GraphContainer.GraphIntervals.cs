/*
 * Switches a chart between single-day intraday, multi-day intraday, date-anchored intraday and
 * daily, weekly or monthly views. Each switcher rewrites the shared GraphKey (data type, interval
 * IntIn, NoofDays, ChartBase_Bottom/Top, ZoomCount) and the static ChartDataInfo base dates. The
 * usual order is: subscription and filter gates, SetGraphMode, key updates, corporate-action
 * tooltip and horizontal-line refresh, offset or scroll reset, a user-activity record, then an
 * optional period link to other windows. The field atm keeps the last chosen intraday interval so
 * a later switch back to intraday can restore it. Each method catches its own exceptions and only
 * logs them.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Switches to intraday for a number of days: 0 gives a single-day intraday view, a
        /// positive count gives a multi-day view, and -1 stops right after the toolbar buttons are
        /// reset, leaving the key unchanged.
        /// </summary>
        public void SetIntraday(int day, bool isIgniteCall = false, string invokfrm = null)
        {
            try
            {
                // The ChartDays setting of the Chart module caps the day count. Without the
                // ChartBasicHistoryDays subscription, a larger request shows the subscription
                // popup and returns, unless the user has AF access or is a sales user. With that
                // subscription, day is clamped instead, so a cap of 20 turns a request for 30 into
                // 20.
                if (SubscriptionManager.Reference.IsModuleSubscribed(ModuleID.Chart))
                {
                    var chartDays = ModuleManager.Reference.GetModuleCategorySettings(ModuleID.Chart,
                        ModuleManager.Chart.ChartDays);

                    if (!SubscriptionManager.Reference.IsModuleSubscribed(ModuleID.ChartBasicHistoryDays))
                    {
                        // A non-numeric setting makes Convert.ToInt32 throw, and the outer catch
                        // only logs it, so no switch happens.
                        if (chartDays != null && day > Convert.ToInt32(chartDays))
                            if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AF))
                                if (Constants.IsSalesUser == false)
                                {
                                    objSubscription = SubscriptionPopUp.ShowPopup(
                                        SubscriptionMessage.chartdays,
                                        SubscriptionMessage.SubscribeContent,
                                        (int) ModuleID.ChartBasicHistoryDays, false);
                                    // axp, when attached, gets the popup's result before the
                                    // method returns without touching the chart.
                                    if (axp != null)
                                        axp(objSubscription);
                                    return;
                                }
                    }
                    else
                    {
                        if (chartDays != null)
                            if (day > Convert.ToInt32(chartDays))
                                day = Convert.ToInt32(chartDays);
                    }

                    // Runs only when the Chart module is subscribed, and gets the clamped day when
                    // clamping applied.
                    this.SetDaysToDownload(day);
                }

                // A filter type of 0 stops here, after the download days were already set but
                // before any mode or key change.
                if (FilterTimer.GraphFilterType_ATC == 0)
                    return;

                // Ignite calls and charts already in ATC mode keep their buttons as they are.
                if (!isIgniteCall)
                    if (this.GetMode() != WinFormChartConstant.Mode.ATC)
                        this.ResetButtons();

                if ((day == -1))
                    return;

                // A multi-day request needs IsMultiDayIntradayAllowed; a request for 0 days always
                // passes this gate.
                if (day != 0 && !IsMultiDayIntradayAllowed())
                    return;

                // The mode is set before the key is changed, so SetGraphMode still sees the old
                // key values.
                GraphContainer.instance.SetGraphMode(this, this.GraphKey, false, null);
                this.GraphKey.NoofDays = day;
                // Records the data type before the steps below overwrite it.
                this.SetPreviousGraphDataType(this.GraphKey.GraphDataType);
                this.SetGraphIntervalType(WinFormChartConstant.GraphIntervalType.INTRADAY);

                // A daily key's IntIn holds the value written by SetDailyGraph, so the last
                // intraday interval kept in atm is put back.
                if (this.GraphKey.GraphDataType == Constants.GraphDataType.DAILY)
                {
                    this.GraphKey.GraphDataType = Constants.GraphDataType.INTRADAY;
                    this.GraphKey.IntIn = this.atm;
                }

                // A single-day view has no date window: both chart bases and NoofDays are zeroed.
                if (day == 0)
                {
                    if (this.GraphKey.GraphDataType == Constants.GraphDataType.DAILY)
                    {
                        this.GraphKey.GraphDataType = Constants.GraphDataType.INTRADAY;
                        this.GraphKey.IntIn = this.atm;
                    }

                    this.GraphKey.GraphDataType = Constants.GraphDataType.INTRADAY;
                    this.GraphKey.ChartBase_Bottom = 0;
                    this.GraphKey.ChartBase_Top = 0;
                    this.GraphKey.NoofDays = 0;
                }
                else
                {
                    if (this.GraphKey.GraphDataType == Constants.GraphDataType.DAILY)
                    {
                        this.GraphKey.GraphDataType = Constants.GraphDataType.MULTIDAY_INTRADAY;
                        this.GraphKey.IntIn = this.atm;
                    }

                    // For multi-day, the top of the window is the date from GetLastTradingDate and
                    // the bottom is GetBaseDate counted back from it by day. Both are stored in
                    // ChartDataInfo and copied into the key bounds.
                    this.GraphKey.GraphDataType = Constants.GraphDataType.MULTIDAY_INTRADAY;
                    ChartDataInfo.ValueOfNextBaseDate =
                        WinFormChartConstant.GetLastTradingDate(this.GraphKey.Exchange, 1, false);
                    ChartDataInfo.ValueOfBaseDate = WinFormChartConstant.GetBaseDate(this.GraphKey.Exchange,
                        ChartDataInfo.ValueOfNextBaseDate, day);
                    long baseDate = ChartDataInfo.ValueOfBaseDate;
                    // Logs the new base date with the exchange and scrip code.
                    GeneralEvents.Reference.OnMsgLogEvent(this, string.Concat(
                        StringConstants.Log_DateChange, baseDate.ToString(),
                        StringConstants.Log_Exchange, this.GraphKey.Exchange, this.GraphKey.ScripCode));
                    this.GraphKey.ChartBase_Bottom = ChartDataInfo.ValueOfBaseDate;
                    this.GraphKey.ChartBase_Top = ChartDataInfo.ValueOfNextBaseDate;
                }

                // Each interval switch starts unzoomed.
                this.GraphKey.ZoomCount = 1;

                // Corporate-action adjustment is turned on, and the menu check is kept in step so
                // SetCorpAction later reads the same state.
                this.SetAdjustCorpAction(true);
                this.mnuGraph_AdjustCorpAction.Checked = true;
                this.SetCorpActionToolTip(GraphContainer.instance.GetCorporateActionDataTooltip(this, this.GraphKey));

                // An existing horizontal line is redrawn against the new data.
                if (this.CurrentGraph.IsHorizontalLineSet)
                {
                    this.HorizontelTrendLine(this.CurrentGraph, false);
                }

                this.SetScrollPosition(-1f);

                // IntIn is a string, so a non-numeric value throws here and the rest of the switch
                // is skipped.
                this.GetOffset(Convert.ToSingle(this.GraphKey.IntIn), false, false);

                // Looks for the first graph key that IsRenkoGraphKey accepts. When any study name
                // contains "pe band" (case-insensitive), row 0 of the study table is renamed,
                // whichever row matched. The daily branch uses Parabolic SAR and the other branch
                // uses LinkedLine.
                var symName = graphInstContainer.Keys.FirstOrDefault(IsRenkoGraphKey);
                if (!string.IsNullOrEmpty(symName))
                {
                    if (this.GraphKey.GraphDataType == Constants.GraphDataType.DAILY)
                    {
                        if (ofrmStudy.dt.AsEnumerable().FirstOrDefault(row =>
                                row.Field<string>("Study").ToLower().Contains("pe Band".ToLower())) != null)
                        {
                            ofrmStudy.dt.Rows[0][0] = "Parabolic SAR";
                            ofrmStudy.dt.Rows[0][1] = "Parabolic SAR";
                            ofrmStudy.label23.Text = "Parabolic SAR";
                        }
                       
                        // The cast throws if ChartType is not a RenkoChart. The label becomes
                        // Candle only when its ToString gives "Renko".
                        if (((RenkoChart) graphInstContainer[symName].ChartType).ToString() == "Renko")
                        {
                            ofrmStudy.label23.Text = "Candle";
                        }
                    }
                    else
                    {
                        if (ofrmStudy.dt.AsEnumerable().FirstOrDefault(row =>
                                row.Field<string>("Study").ToLower().Contains("pe Band".ToLower())) != null)
                        {
                            ofrmStudy.dt.Rows[0][0] = "LinkedLine";
                            ofrmStudy.dt.Rows[0][1] = "LinkedLine";
                            ofrmStudy.label23.Text = "LinkedLine";
                        }

                        if (((RenkoChart) graphInstContainer[symName].ChartType).ToString() == "Renko")
                        {
                            ofrmStudy.label23.Text = "Candle";
                        }
                    }

                    // The watermark is added whenever a Renko key was found.
                    this.AddWaterMark();
                }

                // Records the change with exchange, scrip name, caller, final interval and day
                // count after all key updates, so the record reflects the resulting state.
                var obj = UserActivity.RepositoryManager.UATChangeInterval;
                obj.Exchange = this.GraphKey.Exchange;
                obj.ScripName = GetScripName(this.GraphKey);
                obj.ChartInvokFrom = invokfrm;
                obj.Interval = this.GraphKey.IntIn;
                obj.NoOfDays = this.GraphKey.NoofDays;
                UserActivity.RepositoryManager.AddChangeInterval(obj);

                // The period is pushed to linked windows when either the global flag is on or the
                // user setting is "Y". The parent window must be a ToolWindow, and its Title is
                // passed as the source.
                if (Constants.isEnabledGraphLinkByPeriod || "Y".Equals(UserInfo.GraphPeroidLink))
                    this.ApplyGraphPeroidLink(((ToolWindow) this.GetParentWindow()).Title, this.GraphKey, true);

                this.EnableDisableZoom(true);
            }
            catch (Exception ex)
            {
                // All failures end here with message and stack trace logged; any state already
                // changed stays changed.
                GeneralEvents.Reference.OnMsgLogEvent(null,
                    string.Concat(StringConstants.Log_Intraday, ex.Message, StringConstants.Log_StackTrace,
                        ex.StackTrace));
            }
        }
        
        /// <summary>
        /// Changes the bar interval. interval is stored as its ToString text, so 5f becomes "5",
        /// and a request equal to the current IntIn returns without any work.
        /// </summary>
        public void SetIntradayInterval(float interval, bool isIgniteCall = false, string invokfrm = null)
        {
            try
            {
                if ((FilterTimer.GraphFilterType_ATC == 0))               
                    return;               

                if (this.GraphKey.IntIn == interval.ToString())
                    return;

                if (!isIgniteCall)
                    this.ResetButtons();

                GraphContainer.instance.SetGraphMode(this, this.GraphKey, false, null);
                this.GraphKey.IntIn = interval.ToString();
                // atm remembers this interval for later calls to SetIntraday and SetXYGraph.
                this.atm = this.GraphKey.IntIn;

                // Leaving a daily view, ZoomMinutes chooses the target. A value of 0 gives
                // single-day intraday. Any other value becomes NoofDays, and the date window is
                // built from it the same way SetIntraday builds it from day.
                if (this.GraphKey.GraphDataType == Constants.GraphDataType.DAILY)
                {
                    if (this.ZoomMinutes() == 0)
                        this.GraphKey.GraphDataType = Constants.GraphDataType.INTRADAY;
                    else
                    {
                        this.GraphKey.GraphDataType = Constants.GraphDataType.MULTIDAY_INTRADAY;
                        this.GraphKey.NoofDays = this.ZoomMinutes();
                        ChartDataInfo.ValueOfNextBaseDate =
                            WinFormChartConstant.GetLastTradingDate(this.GraphKey.Exchange, 1, false);
                        ChartDataInfo.ValueOfBaseDate = WinFormChartConstant.GetBaseDate(this.GraphKey.Exchange,
                            ChartDataInfo.ValueOfNextBaseDate, this.ZoomMinutes());
                        this.GraphKey.ChartBase_Bottom = ChartDataInfo.ValueOfBaseDate;
                        this.GraphKey.ChartBase_Top = ChartDataInfo.ValueOfNextBaseDate;
                    }
                }

                this.SetCorpActionToolTip(GraphContainer.instance.GetCorporateActionDataTooltip(this, this.GraphKey));
                // Data for the updated key is loaded from cache before the horizontal line is
                // redrawn on it.
                this.GetXYGraphDataFromCache(this.GraphKey);
                if (this.CurrentGraph.IsHorizontalLineSet)
                    this.HorizontelTrendLine(this.CurrentGraph, false);

                this.GraphKey.IntIn = interval.ToString();
                // A day count of -1 swaps the base data for GetMaintenancedDataOnHistory and tells
                // graphData to update with false.
                if (this.GraphKey.NoofDays == -1)
                {
                    this.ChartBaseData = this.GetMaintenancedDataOnHistory();
                    this.graphData.OnUpDateChartBaseData(false);
                }

                // Same parse rule as in SetIntraday: IntIn must hold a number.
                this.GetOffset(Convert.ToSingle(this.GraphKey.IntIn), false, false);

                // Unlike SetIntraday, the interval type here is set only after data is loaded.
                this.SetGraphIntervalType(WinFormChartConstant.GraphIntervalType.INTRADAY);

                var obj = UserActivity.RepositoryManager.UATChangeInterval;
                obj.Exchange = this.GraphKey.Exchange;
                obj.ScripName = GetScripName(this.GraphKey);
                obj.ChartInvokFrom = invokfrm;
                obj.Interval = this.GraphKey.IntIn;
                obj.NoOfDays = this.GraphKey.NoofDays;
                UserActivity.RepositoryManager.AddChangeInterval(obj);

                if (Constants.isEnabledGraphLinkByPeriod ||
                    "Y".Equals(UserInfo.GraphPeroidLink))
                    this.ApplyGraphPeroidLink(((ToolWindow) this.GetParentWindow()).Title, this.GraphKey, true);

                this.EnableDisableZoom(true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnMsgLogEvent(null,
                    string.Concat(StringConstants.Log_IntradayInterval, ex.Message, StringConstants.Log_StackTrace,
                        ex.StackTrace));
            }
        }
        
        /// <summary>
        /// Shows multi-day intraday data from the given date up to the last trading date. diffDates
        /// counts both ends, so a difference of 4 from CalcualteDifferenceInDays means 5 days.
        /// </summary>
        public void SetXYGraph(DateTime date, bool isIgniteCall = false, string invokfrm = null)
        {
            try
            {
                ChartDataInfo.ValueOfNextBaseDate =
                    WinFormChartConstant.GetLastTradingDate(this.GraphKey.Exchange, 1, false);
                ChartDataInfo.ValueOfBaseDate = Convert.ToInt64(date.ToString(StringConstants.ChartDateTimeFormat));

                var diffDates =
                    WinFormChartConstant.CalcualteDifferenceInDays(ChartDataInfo.ValueOfBaseDate,
                        ChartDataInfo.ValueOfNextBaseDate, this.GraphKey.Exchange) +
                    1;
                // The day cap is checked only for Chart subscribers, with "20" used when no
                // setting exists. Over the cap and without ChartBasicHistoryDays, AF access or
                // sales status, the popup is shown and the method returns. Errors in this check
                // are logged by the inner catch, and the switch still goes on.
                if (SubscriptionManager.Reference.IsModuleSubscribed(ModuleID.Chart))
                {
                    try
                    {
                    var xydays = ModuleManager.Reference.GetModuleCategorySettings(ModuleID.Chart,
                        ModuleManager.Chart.ChartDays);
                    if (xydays == null)
                        xydays = "20";
                    if (diffDates > Convert.ToInt32(xydays))
                        if (!SubscriptionManager.Reference.IsModuleSubscribed(ModuleID.ChartBasicHistoryDays))
                            if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AF))
                                if (Constants.IsSalesUser == false)
                                {
                                    objSubscription = SubscriptionPopUp.ShowPopup(
                                        SubscriptionMessage.chartdays,
                                        SubscriptionMessage.SubscribeContent,
                                        (int) ModuleID.ChartBasicHistoryDays, false);
                                    if (axp != null)
                                        axp(objSubscription);
                                    return;
                                }
                        
            }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnMsgLogEvent(this, string.Concat(StringConstants.Log_XYGraph, ex.ToString()));

                    }
                }

                // The mode is set only after the cap check has passed or failed quietly.
                GraphContainer.instance.SetGraphMode(this, this.GraphKey, false, null);

                if (!isIgniteCall)
                    this.ResetButtons();
                this.GraphKey.GraphDataType = Constants.GraphDataType.MULTIDAY_INTRADAY;
                this.SetGraphIntervalType(WinFormChartConstant.GraphIntervalType.INTRADAY);

                // The interval comes from atm, the last intraday interval chosen in
                // SetIntradayInterval.
                this.GraphKey.IntIn = this.atm;
                this.GraphKey.ZoomCount = 1;

                this.mnuGraph_AdjustCorpAction.Checked = true;

                // The base dates are computed again, the same way as at the start, before being
                // copied into the key bounds.
                ChartDataInfo.ValueOfNextBaseDate =
                    WinFormChartConstant.GetLastTradingDate(this.GraphKey.Exchange, 1, false);
                ChartDataInfo.ValueOfBaseDate = Convert.ToInt64(date.ToString(StringConstants.ChartDateTimeFormat));

                if (this.GraphKey.GraphDataType == Constants.GraphDataType.MULTIDAY_INTRADAY)
                    this.CurrentGraph.SetSelectedDate(date.ToString(StringConstants.ChartDateTimeFormat));

                this.GraphKey.ChartBase_Bottom = ChartDataInfo.ValueOfBaseDate;
                this.GraphKey.ChartBase_Top = ChartDataInfo.ValueOfNextBaseDate;
                // NoofDays uses the same inclusive count as diffDates, and that count then drives
                // SetDaysToDownload.
                this.GraphKey.NoofDays =
                    WinFormChartConstant.CalcualteDifferenceInDays(ChartDataInfo.ValueOfBaseDate,
                        ChartDataInfo.ValueOfNextBaseDate, this.GraphKey.Exchange) + 1;

                this.SetDaysToDownload(this.GraphKey.NoofDays);
                this.SetCorpActionToolTip(GraphContainer.instance.GetCorporateActionDataTooltip(this, this.GraphKey));
                if (this.CurrentGraph.IsHorizontalLineSet)
                    this.HorizontelTrendLine(this.CurrentGraph, false);

                this.CurrentGraph.SetSelectedDate(date.ToString(StringConstants.ChartDateTimeFormat));
                // atm is parsed as a float here, so it must hold a numeric interval or the catch
                // below takes over.
                this.SetScrollPosition(float.Parse(this.atm));
                this.SetSetFnX(true);

                // Same activity record as the other switchers, taken after the key bounds and days
                // are final.
                var obj = UserActivity.RepositoryManager.UATChangeInterval;
                obj.Exchange = this.GraphKey.Exchange;
                obj.ScripName = GetScripName(this.GraphKey);
                obj.ChartInvokFrom = invokfrm;
                obj.Interval = this.GraphKey.IntIn;
                obj.NoOfDays = this.GraphKey.NoofDays;
                
                UserActivity.RepositoryManager.AddChangeInterval(obj);

                if (Constants.isEnabledGraphLinkByPeriod ||
                    "Y".Equals(UserInfo.GraphPeroidLink))
                    this.ApplyGraphPeroidLink(((ToolWindow) this.GetParentWindow()).Title, this.GraphKey, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnMsgLogEvent(null,
                    string.Concat(StringConstants.Log_XYGraph, ex.Message, StringConstants.Log_StackTrace,
                        ex.StackTrace));
            }
        }
        
        /// <summary>
        /// Switches to a daily, weekly or monthly view chosen by graphInterval_type. Defaults are
        /// initialised and the start is logged before the filter and subscription gates, so both
        /// happen even when a gate returns. Buttons are reset unless this is an ignite call or the
        /// chart is in StockInvestor mode.
        /// </summary>
        public void SetDailyGraph(WinFormChartConstant.GraphIntervalType graphInterval_type, bool isIgniteCall = false, string invokfrom = null)
        {
            try
            {
                this.InitializeDefaultsForGraph();
                GeneralEvents.Reference.OnMsgLogEvent(this, StringConstants.Log_DailyGraphStarted + graphInterval_type.ToString());
                if (!isIgniteCall)
                    if (this.GetMode() != WinFormChartConstant.Mode.StockInvestor) { this.ResetButtons(); }

                if ((FilterTimer.GraphFilterType_ATC == 0))
                    return;

                if (!IsSubscribedDailyWeeklyMonthly())
                    return;

                // The mode is set before the key is rewritten for the daily view.
                GraphContainer.instance.SetGraphMode(this, this.GraphKey, false, null);
                this.GraphKey.GraphDataType = Constants.GraphDataType.DAILY;
                this.SetGraphIntervalType(graphInterval_type);
                // IntIn takes the name produced for the interval type, not a number. Intraday
                // switches later restore the number from atm.
                this.GraphKey.IntIn = WinFormChartConstant.GetExchangeStringName(graphInterval_type.ToString(), 0, 1);
                this.GraphKey.ZoomCount = 1;
                this.SetAdjustCorpAction(true);
                // A daily view has no date window: the base date and key bounds are 0. Only the
                // next base date is set, to the last trading date.
                ChartDataInfo.ValueOfBaseDate = 0;
                ChartDataInfo.ValueOfNextBaseDate =
                    WinFormChartConstant.GetLastTradingDate(this.GraphKey.Exchange, 1, false);
                this.mnuGraph_AdjustCorpAction.Checked = true;
                this.GraphKey.ChartBase_Bottom = 0;
                this.GraphKey.ChartBase_Top = 0;
                this.GraphKey.NoofDays = 0;
                // The status reads no-data until the cache load below fills the chart.
                this.SetChartStatus(StringConstants.StrChartStatusNoData);

                this.SetCorpActionToolTip(GraphContainer.instance.GetCorporateActionDataTooltip(this, this.GraphKey));
                this.GetXYGraphDataFromCache(this.GraphKey);
                // Outside the exchange's trading range, the current time of day in seconds is
                // compared with the close time. For example, 15:45:10 gives 15*3600 + 45*60 + 10 =
                // 56710. When it is later and aua is attached, aua gets the key.
                if (!WinFormChartConstant.IsExchangeTimeinTheRange(this.GraphKey.Exchange,
                        long.Parse(Constants.ExchangeTime.ToString(StringConstants.ChartDateTimeFormat))))
                {
                    if (Constants.ExchangeTime.Hour * 3600 + Constants.ExchangeTime.Minute * 60 +
                        Constants.ExchangeTime.Second >
                        WinFormChartConstant.GetExchangeCloseTime(this.GraphKey.Exchange,
                            Constants.ExchangeTime.ToString(StringConstants.ChartDateTimeFormat), true) &&
                        aua != null)
                        aua(this.GraphKey);
                }

                if (this.CurrentGraph.IsHorizontalLineSet)
                    this.HorizontelTrendLine(this.CurrentGraph, false);

                this.SetScrollPosition(-1f);
                // Daily views use an offset of 0 rather than an interval.
                this.GetOffset(0f, false, false);

                // Same Renko study renaming as in SetIntraday. Here the key is tested only for
                // null, not for an empty string.
                var symName = graphInstContainer.Keys.FirstOrDefault(IsRenkoGraphKey);
                if (symName != null)
                {
                    if (this.GraphKey.GraphDataType == Constants.GraphDataType.DAILY)
                    {
                        if (ofrmStudy.dt.AsEnumerable().FirstOrDefault(row =>
                                row.Field<string>("Study").ToLower().Contains("pe Band".ToLower())) != null)
                        {
                            ofrmStudy.dt.Rows[0][0] = "Parabolic SAR";
                            ofrmStudy.dt.Rows[0][1] = "Parabolic SAR";
                            ofrmStudy.label23.Text = "Parabolic SAR";
                        }

                        if (((RenkoChart) graphInstContainer[symName].ChartType).ToString() == "Renko")
                        {
                            ofrmStudy.label23.Text = "Candle";
                        }
                    }
                    else
                    {
                        if (ofrmStudy.dt.AsEnumerable().FirstOrDefault(row =>
                                row.Field<string>("Study").ToLower().Contains("pe Band".ToLower())) != null)
                        {
                            ofrmStudy.dt.Rows[0][0] = "LinkedLine";
                            ofrmStudy.dt.Rows[0][1] = "LinkedLine";
                            ofrmStudy.label23.Text = "LinkedLine";
                        }

                        if (((RenkoChart) graphInstContainer[symName].ChartType).ToString() == "Renko")
                        {
                            ofrmStudy.label23.Text = "Candle";
                        }
                    }
                }

                // The watermark additionally needs a non-null "renkoOverLayed" entry in
                // graphInstContainer.
                if (symName != null)
                    if (graphInstContainer["renkoOverLayed"] != null)
                        this.AddWaterMark();

                // For daily only, the PE band list is filled from the current graph items, and
                // only while it is empty, so later calls keep the first snapshot.
                if (graphInterval_type == WinFormChartConstant.GraphIntervalType.DAILY)
                    if (lstDailyDataForPEBand.Count == 0)
                        foreach (var item in this.CurrentGraph.GraphData.Items)
                            lstDailyDataForPEBand.Add(item.ConvertTo());
                var obj = UserActivity.RepositoryManager.UATChangeInterval;
                obj.Exchange = this.GraphKey.Exchange;
                obj.ScripName = GetScripName(this.GraphKey);
                obj.ChartInvokFrom = invokfrom;
                obj.Interval = this.GraphKey.IntIn;
                obj.NoOfDays = this.GraphKey.NoofDays;
                UserActivity.RepositoryManager.AddChangeInterval(obj);

                if (Constants.isEnabledGraphLinkByPeriod ||
                    "Y".Equals(UserInfo.GraphPeroidLink))
                    this.ApplyGraphPeroidLink(((ToolWindow) this.GetParentWindow()).Title, this.GraphKey, true);

                this.EnableDisableZoom(true);
                // The completion log is reached only when no gate returned and nothing threw.
                GeneralEvents.Reference.OnMsgLogEvent(this,
                    StringConstants.Log_DailyGraphCompleted + graphInterval_type.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnMsgLogEvent(null,
                    string.Concat(StringConstants.Log_IntradayDaily, ex.Message, StringConstants.Log_StackTrace,
                        ex.StackTrace));
            }
        }
        
        /// <summary>
        /// When the chart has fewer than 3 points, the exceed panel is hidden and the hosting
        /// GraphBaseContainer is refreshed. Off the UI thread this waits on Invoke of
        /// RefreshParentContainer.
        /// </summary>
        public void ResolveBlankChartForStockInvestor()
        {
            try
            {
                if (this.CurrentGraph.GraphData.Items.Count < 3)
                {
                    this.SetPnlExceedHowmuch(false);
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(RefreshParentContainer));
                    }
                    else
                    {
                        // The container is looked up three parents up. A different type gives null
                        // and is skipped, and a missing parent throws into the catch.
                        var baseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                        if (baseContainer != null) baseContainer.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnMsgLogEvent(this,
                    string.Concat(StringConstants.Log_resolveBlankchartSomething, ex.ToString()));
            }
        }
        
        /// <summary>
        /// Resets the toolbar through the GraphBaseContainer three parents up. Off the UI thread it
        /// queues ResetGraphButtons with BeginInvoke and returns without waiting, so callers go on
        /// before the reset runs.
        /// </summary>
        private void ResetButtons()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(ResetGraphButtons));
                }
                else
                {
                    var baseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                    if (baseContainer != null)
                        baseContainer.ResetBtnGraph_GB(null, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnMsgLogEvent(this, string.Concat(StringConstants.Log_ResetButtons, ex.ToString()));
            }
        }
        
        /// <summary>
        /// Outside intraday, the adjustment follows the menu check and the chart is redrawn. The
        /// menu text then offers the opposite choice: checked shows MenuOrgGraph, unchecked shows
        /// MenuAdjCorpAction. Intraday just turns adjustment off, with no redraw or text change.
        /// </summary>
        public void SetCorpAction(Constants.GraphDataType graphtype)
        {
            try
            {
               if (graphtype != Constants.GraphDataType.INTRADAY)
                {
                    if (!this.mnuGraph_AdjustCorpAction.Checked)
                    {
                        this.SetAdjustCorpAction(false);
                        this.RefreshChart();
                        this.mnuGraph_AdjustCorpAction.Text = StringConstants.MenuAdjCorpAction;
                    }
                    else
                    {
                        this.SetAdjustCorpAction(true);
                        this.RefreshChart();
                        this.mnuGraph_AdjustCorpAction.Text = StringConstants.MenuOrgGraph;
                    }
                }
                else
                {
                    this.SetAdjustCorpAction(false);
                }

                // The portfolio tick update runs for every graph type unless an earlier step
                // threw.
                this.UpdateTickDataInPortFolio(this, "CorpAction");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnMsgLogEvent(null, string.Concat(StringConstants.Log_SetCorpAction, ex.Message, StringConstants.Log_StackTrace, ex.StackTrace));
            }
        }
    }
}
