/*
 * Turns a batch of alerts set on one chart tool into group alert records and saves each one
 * through SaveGroupAlert. Each alert is mapped onto a GroupAlertEntity; when the sender is a
 * GraphContainer, the tool type picks a branch that builds a separator-joined descriptor and a
 * trigger value. Errors and successful sub-item strings are gathered per alert. Afterwards the
 * tool replaces or joins its match in LatestToolHolder.liTool, every passed alert is added to
 * SerializedAlerts, errors are shown together, failed alerts leave the caller's list, and
 * successes are refreshed in MultiChart and logged. One outer try covers all of it, so a throw
 * skips every later step.
 */
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Constants = Pelralix.TradeTiger.Global.Constants;
namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// sender should be the GraphContainer the tool was drawn on. alerts is the caller's list
        /// and is edited in place, because failed entries are removed near the end. indicators is
        /// the one drawn tool shared by every alert in the batch, and currentSegment is written as
        /// the graph key on both the entity and the alert. Nothing is returned: the outcome shows
        /// up in the message box, the logs and the changed collections.
        /// </summary>
        private void SaveAlertToXML(object sender, List<AlertList> alerts, object indicators, GraphKey currentSegment)
        {
            // Apart from the small guard around logging, this try is the only one in the method. A
            // throw from parsing a date, a cast or a division abandons the remaining alerts and
            // all of the work after the loop.
            try
            {
                // These locals are reused across iterations and branches. Definite assignment
                // makes each branch set what it reads, so no value carries from one alert to the
                // next except through variablesAKW2017.
                string AlertExchangeCodeAKW2017;
                string SubItemListStringAKW2017;
                StringBuilder SryAKW2017;
                GroupAlertEntity AlertTriggerAKW2017;
                decimal stTargetStpLossValuesAKW2017;
                int intResAKW2017;
                DateTime dExpireTimeAKW2017;
                string sScripCodeAKW2017;
                decimal dltargetAKW2017;
                int iaveintAKW2017;
                string sStrategyTypeAKW2017;
                TTTrendLineNew drTRoAKW2017;
                decimal dSlopeAKW2017;
                decimal dBaseAKW2017;
                decimal dBarsAKW2017;
                decimal dMoveAKW2017;
                string sBreakValueAKW2017;
                string sBreakcanAKW2017;
                string sBreakCondAKW2017;
                GraphContainer objAKW2017;
                string sBreakValuesAKW2017;
                ZoneRectangleNew zrBreakPointsAKW2017;
                Target1New TradeTimetargetAKW2017;
                Target1New TradeTimestoplossAKW2017;
                Target1New TradeTimeTrailAKW2017;
                string sChartIdAKW2017;
                int iChartIntervalAKW2017;
                float fPointAKW2017;
                Constants.ToolType _selectedToolTypeAKW2017;
                // Carries the tool recorded in the loop (drTradinglines). It also supplies the
                // IsSameAlert predicate used after the loop to find that tool's existing entry in
                // LatestToolHolder.liTool.
                AlertToolScope variablesAKW2017 = new AlertToolScope();
                // This is null when the sender is not a GraphContainer. The tool switch is then
                // skipped, and the alert is saved with a trigger value of zero and with Tools
                // still holding the trade side.
                GraphContainer drAKW2017 = sender as GraphContainer;
                // A failed login check shows a prompt and returns before any alert, entity or
                // collection is touched.
                if (!ValidateLogin())
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult resultAKW2017 = CustomMessageBox.CustomMessageBox.Show("Please Logged.");
                    return;
                }
                AlertList _alertXmlAKW2017 = null;
                string MessageAKW2017 = string.Empty;
                string ErrorAKW2017 = string.Empty;
                // Holds alerts whose SaveGroupAlert call returned error text; they are removed
                // from the caller's list after the message box.
                List<AlertList> _failedAlert = new List<AlertList>();
                // Holds the sub-item strings of successful saves; they are refreshed in MultiChart
                // and logged at the end.
                List<string> _convertedAlert = new List<string>();
                // Cleared so that the tool holder update after the loop runs only if some alert in
                // this call went through a tool branch.
                variablesAKW2017.drTradinglines = null;
                // The indicator's toolType is read again on every pass. The trend line branch may
                // rewrite it, but only between TREND_LINE and TTLINE, which share one case, so
                // later alerts still take the same branch.
                foreach (AlertList alertAKW in alerts)
                {
                    // The descriptor builder and the error text are reset per alert, so one
                    // alert's descriptor or error never leaks into the next.
                    SryAKW2017 = new StringBuilder();
                    ErrorAKW2017 = string.Empty;
                    // The exchange code fetched here is stamped onto the alert and becomes the
                    // entity's MktType. It then decides both the buy/sell override and whether the
                    // ExchangeNameNSECurrency percentage formulas apply.
                    AlertExchangeCodeAKW2017 = GetAlertExchangeCode();
                    SubItemListStringAKW2017 = string.Empty;
                    // The sub-item string starts from GetSubItemListString for this exchange and
                    // the segment's alert type. The entity's text is appended to it after the tool
                    // branch.
                    SubItemListStringAKW2017 = GetSubItemListString(AlertExchangeCodeAKW2017, AlertTypeInt(currentSegment));
                    alertAKW.Exchange = AlertExchangeCodeAKW2017;
                    _alertXmlAKW2017 = alertAKW;
                    if (_alertXmlAKW2017 != null)
                    {
                        // Entity fields are filled from alert fields with different names. Qty
                        // receives AlertBehaviour, Rate receives Price, SecStatus receives
                        // ScripName, MktType receives the exchange code and PriceCondition
                        // receives the condition. ActivityFlag is fixed at 1 and ExchangeType at
                        // the ValueZero constant.
                        AlertTriggerAKW2017 = new GroupAlertEntity();
                        AlertTriggerAKW2017.TradeType = Constants.TRADETYPE;
                        intResAKW2017 = 1;
                        AlertTriggerAKW2017.ActivityFlag = intResAKW2017.ToString();
                        AlertTriggerAKW2017.CRCD = Constants.CRCD;
                        // The exchange time here and the alert's expiry below are both parsed with
                        // Convert.ToDateTime and then reformatted. Text that does not parse throws
                        // and ends the whole call through the outer catch.
                        dExpireTimeAKW2017 = Convert.ToDateTime(Constants.ExchangeTime);
                        AlertTriggerAKW2017.ExchangeDateTime = dExpireTimeAKW2017.ToString(Constants.EXCHANGETIMEFORMATE_ALERT);
                        AlertTriggerAKW2017.ExchangeType = Constants.ConstNIRIni.ValueZero;
                        AlertTriggerAKW2017.GraphKey = currentSegment.ToString();
                        intResAKW2017 = _alertXmlAKW2017.TradeSide;
                        // Tools and BuySell both start as the trade side number. BuySell may be
                        // replaced by the market-type check below. Tools keeps the trade side
                        // unless a tool branch overwrites it with a descriptor.
                        AlertTriggerAKW2017.Tools = AlertTriggerAKW2017.BuySell = intResAKW2017.ToString();
                        intResAKW2017 = _alertXmlAKW2017.AlertBehaviour;
                        AlertTriggerAKW2017.Qty = intResAKW2017.ToString();
                        dltargetAKW2017 = _alertXmlAKW2017.Price;
                        AlertTriggerAKW2017.Rate = dltargetAKW2017.ToString();
                        AlertTriggerAKW2017.ActionStatus = "";
                        AlertTriggerAKW2017.ActionStatusDateTime = "";
                        AlertTriggerAKW2017.SecStatus = _alertXmlAKW2017.ScripName;
                        AlertTriggerAKW2017.CurrentPrice = Constants.PRICETYPE;
                        AlertTriggerAKW2017.Product = "";
                        AlertTriggerAKW2017.MktType = _alertXmlAKW2017.Exchange;
                        AlertTriggerAKW2017.PriceCondition = _alertXmlAKW2017.Condition;
                        // AlertExpireDate is parsed and written as ValidatyDate in the
                        // AlertExpiryFormat layout.
                        dExpireTimeAKW2017 = Convert.ToDateTime(_alertXmlAKW2017.AlertExpireDate);
                        AlertTriggerAKW2017.ValidatyDate = dExpireTimeAKW2017.ToString(Constants.ConstNIRIni.AlertExpiryFormat);
                        _alertXmlAKW2017.Exchange = AlertExchangeCodeAKW2017;
                        _alertXmlAKW2017.ChartKey = currentSegment.ToString();
                        // MktType was copied from the alert's Exchange, so this null check and the
                        // group comparisons test the exchange code fetched at the top of the
                        // iteration.
                        sScripCodeAKW2017 = AlertTriggerAKW2017.MktType;
                        if (sScripCodeAKW2017 != null)
                        {
                            // Codes in the first group of three set BuySell to ValueOne, and codes
                            // in the second group set it to BuySellGroupTwo. Any other code keeps
                            // the trade side written above.
                            if (sScripCodeAKW2017 == Constants.ConstNIRIni.MarketTypeGroupOneA || sScripCodeAKW2017 == Constants.ConstNIRIni.MarketTypeGroupOneB || sScripCodeAKW2017 == Constants.ConstNIRIni.MarketTypeGroupOneC)
                            {
                                AlertTriggerAKW2017.BuySell = Constants.ConstNIRIni.ValueOne;
                            }
                            else if (sScripCodeAKW2017 == Constants.ConstNIRIni.MarketTypeGroupTwoA || sScripCodeAKW2017 == Constants.ConstNIRIni.MarketTypeGroupTwoB || sScripCodeAKW2017 == Constants.ConstNIRIni.MarketTypeGroupTwoC)
                            {
                                AlertTriggerAKW2017.BuySell = Constants.ConstNIRIni.BuySellGroupTwo;
                            }
                        }
                        // Reset so that an alert with no graph sender, or with a tool type that
                        // has no case, is saved with a trigger value of zero.
                        stTargetStpLossValuesAKW2017 = default(decimal);
                        if (drAKW2017 != null)
                        {
                            // DateToInt and TimeFrameInString are read once per alert. They feed
                            // the third field of every descriptor and the closing field of all
                            // descriptors except the pattern one.
                            iaveintAKW2017 = DateToInt(drAKW2017);
                            sStrategyTypeAKW2017 = TimeFrameInString();
                            // indicators must be an Indicator for this cast. Each case casts it
                            // again to the concrete class for its tool type, and an object of
                            // another class throws and ends the call.
                            _selectedToolTypeAKW2017 = ((Indicator)indicators).toolType;
                            #region Switch Cases
                            switch (_selectedToolTypeAKW2017)
                            {
                                // Both trend line types project the drawn line forward to the
                                // latest loaded bar to get the trigger value. The descriptor's
                                // leading code then comes from the ray flag, not from which of the
                                // two types was selected.
                                case Constants.ToolType.TREND_LINE:
                                case Constants.ToolType.TTLINE:
                                    drTRoAKW2017 = (TTTrendLineNew)indicators;
                                    // Slope is the price change per bar over the drawn span. Equal
                                    // start and end indexes divide by zero, which throws and ends
                                    // the call. Example: start price 100 at index 10 and end price
                                    // 110 at index 20 give a slope of 10 / 10 = 1.
                                    dSlopeAKW2017 = ((decimal)drTRoAKW2017.EndPrice - (decimal)drTRoAKW2017.StartPrice) / Math.Abs((decimal)drTRoAKW2017.Endindex - (decimal)drTRoAKW2017.Startindex);
                                    // The base sits one bar past the end point: with the example,
                                    // 110 + 1 = 111.
                                    dBaseAKW2017 = (decimal)drTRoAKW2017.EndPrice + dSlopeAKW2017;
                                    // Counts bars from the end point to the last loaded bar. With
                                    // 25 bars loaded and an end index of 20 this is 5, so the move
                                    // is 5 × 1 = 5.
                                    dBarsAKW2017 = (decimal)(drAKW2017.ChartBaseData.Count - drTRoAKW2017.Endindex);
                                    dMoveAKW2017 = dSlopeAKW2017 * dBarsAKW2017;
                                    // With the example, the projected trigger value is 5 + 111 =
                                    // 116.
                                    stTargetStpLossValuesAKW2017 = dMoveAKW2017 + dBaseAKW2017;
                                    // On the ExchangeNameNSECurrency exchange, the alert's Price
                                    // acts as a percentage of the projected value: 116 with Price
                                    // 2 gives 116 + 2 / 100 × 116 = 118.32. On other exchanges
                                    // this branch adds no Price offset.
                                    if (_alertXmlAKW2017.Exchange == Constants.ConstNIRIni.ExchangeNameNSECurrency)
                                    {
                                        stTargetStpLossValuesAKW2017 = Math.Round(dMoveAKW2017 + dBaseAKW2017, 2) + _alertXmlAKW2017.Price / 100m * Math.Round(dMoveAKW2017 + dBaseAKW2017, 2);
                                    }
                                    // The zigzag category is written as the break value field. The
                                    // two point-active flags below become ValueOne or ValueZero
                                    // fields further along.
                                    sBreakValueAKW2017 = drTRoAKW2017.ZigzegCategoryJNew.ToString();
                                    sBreakcanAKW2017 = Constants.ConstNIRIni.ValueZero;
                                    sBreakCondAKW2017 = Constants.ConstNIRIni.ValueZero;
                                    if (drTRoAKW2017.IsPointAActiveJNew)
                                    {
                                        sBreakcanAKW2017 = Constants.ConstNIRIni.ValueOne;
                                    }
                                    if (drTRoAKW2017.IsPointBActiveJNew)
                                    {
                                        sBreakCondAKW2017 = Constants.ConstNIRIni.ValueOne;
                                    }
                                    // The ray flag rewrites the tool's own toolType and also picks
                                    // the leading code: 1 with TREND_LINE, 17 with TTLINE. A tool
                                    // saved here can therefore change type.
                                    if (drTRoAKW2017.IsRayLineReTracementJNew)
                                    {
                                        ((Indicator)drTRoAKW2017).toolType = Constants.ToolType.TREND_LINE;
                                        SryAKW2017.Append(1);
                                    }
                                    else
                                    {
                                        ((Indicator)drTRoAKW2017).toolType = Constants.ToolType.TTLINE;
                                        SryAKW2017.Append(17);
                                    }
                                    // StringBuilder.Replace works on everything appended so far.
                                    // Each Replace in this chain therefore strips the date
                                    // separator from all earlier fields too, not only from the
                                    // date just appended. The retracement and Fibonacci branches
                                    // instead replace on the date string alone.
                                    SryAKW2017.Append(Constants.ConstNIRIni.CommaSeparated).Append(sBreakValueAKW2017).Append(Constants.ConstNIRIni.CommaSeparated).Append(sStrategyTypeAKW2017)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(drTRoAKW2017.StartTime)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(drTRoAKW2017.StartDate).Replace(Constants.ConstNIRIni.DateSeparator, "")
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(drTRoAKW2017.StartPrice)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(drTRoAKW2017.EndTime)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(drTRoAKW2017.EndDate).Replace(Constants.ConstNIRIni.DateSeparator, "")
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(drTRoAKW2017.EndPrice)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(sBreakcanAKW2017)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(sBreakCondAKW2017)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(iaveintAKW2017);
                                    // The descriptor becomes both the entity's Tools and the
                                    // alert's NotifyPrice, as in every branch, so the alert keeps
                                    // the same encoded tool text as the saved entity.
                                    AlertTriggerAKW2017.Tools = SryAKW2017.ToString();
                                    _alertXmlAKW2017.NotifyPrice = AlertTriggerAKW2017.Tools;
                                    // Recorded for the holder update after the loop. Because
                                    // indicators is one object for the whole call, every alert
                                    // that reaches a branch records the same tool.
                                    variablesAKW2017.drTradinglines = drTRoAKW2017;
                                    break;
                                case Constants.ToolType.HORIZONTAL_LINE:
                                    // AlertBehaviour 4 adds an offset from the alert's Price to
                                    // the line value. The offset is a percentage on the
                                    // ExchangeNameNSECurrency exchange and an absolute amount
                                    // otherwise. Any other behaviour triggers at the line value
                                    // itself, rounded to two places.
                                    if (_alertXmlAKW2017.AlertBehaviour == 4)
                                    {
                                        if (_alertXmlAKW2017.Exchange == Constants.ConstNIRIni.ExchangeNameNSECurrency)
                                        {
                                            stTargetStpLossValuesAKW2017 = Math.Round((decimal)((HorizontalLineNew)indicators).Val, 2) + _alertXmlAKW2017.Price / 100m * Math.Round((decimal)((HorizontalLineNew)indicators).Val, 2);
                                        }
                                        else
                                        {
                                            // Example: a line at 250.456 rounds to 250.46, and
                                            // Price 5 gives 255.46. On the currency exchange,
                                            // Price 1 gives 250.46 + 2.5046 = 252.9646, which the
                                            // rounding at the save call cuts to 252.96.
                                            stTargetStpLossValuesAKW2017 = Math.Round((decimal)((HorizontalLineNew)indicators).Val, 2) + Convert.ToDecimal(_alertXmlAKW2017.Price);
                                        }
                                    }
                                    else
                                    {
                                        stTargetStpLossValuesAKW2017 = Math.Round((decimal)((HorizontalLineNew)indicators).Val, 2);
                                    }
                                    // The horizontal descriptor carries no dates, so nothing is
                                    // stripped. Its fields are code 6, group name, strategy type,
                                    // the line value as a double and the date integer.
                                    AlertTriggerAKW2017.Tools = SryAKW2017.Append(6).Append(Constants.ConstNIRIni.CommaSeparated).Append(((HorizontalLineNew)indicators).sGroupNameNew)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(sStrategyTypeAKW2017)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append((double)((HorizontalLineNew)indicators).Val)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(iaveintAKW2017).ToString();
                                    _alertXmlAKW2017.NotifyPrice = AlertTriggerAKW2017.Tools;
                                    variablesAKW2017.drTradinglines = (HorizontalLineNew)indicators;
                                    break;
                                case Constants.ToolType.RETRACEMENT_LINE:
                                    // ShowPrice is written as the break value. The trigger value
                                    // comes from the alert's LinePrice rather than the tool's own
                                    // prices, with the same behaviour 4 offset rules as the
                                    // horizontal line.
                                    sBreakValueAKW2017 = ((ReTracementLineNew)indicators).ShowPrice.ToString();
                                    if (_alertXmlAKW2017.AlertBehaviour == 4)
                                    {
                                        if (_alertXmlAKW2017.Exchange == Constants.ConstNIRIni.ExchangeNameNSECurrency)
                                        {
                                            stTargetStpLossValuesAKW2017 = Math.Round(Convert.ToDecimal(_alertXmlAKW2017.LinePrice), 2) + _alertXmlAKW2017.Price / 100m * Math.Round(Convert.ToDecimal(_alertXmlAKW2017.LinePrice), 2);
                                        }
                                        else
                                        {
                                            stTargetStpLossValuesAKW2017 = Math.Round(Convert.ToDecimal(_alertXmlAKW2017.LinePrice), 2) + Convert.ToDecimal(_alertXmlAKW2017.Price);
                                        }
                                    }
                                    else
                                    {
                                        stTargetStpLossValuesAKW2017 = Math.Round(Convert.ToDecimal(_alertXmlAKW2017.LinePrice), 2);
                                    }
                                    // Retracement descriptor order: code 2, show-price value,
                                    // strategy, line price and line percent. Then come start time,
                                    // start date, start price, end time, end date and end price,
                                    // closing with the date integer.
                                    SryAKW2017.Append(2).Append(Constants.ConstNIRIni.CommaSeparated).Append(sBreakValueAKW2017)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(sStrategyTypeAKW2017)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(_alertXmlAKW2017.LinePrice)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(_alertXmlAKW2017.LinePercent)
                                        .Append(Constants.ConstNIRIni.CommaSeparated);
                                    // Times are converted to int before writing. Each date has the
                                    // separator removed from its own string, so only the date
                                    // field is altered.
                                    intResAKW2017 = Convert.ToInt32(((ReTracementLineNew)indicators).StartTime);
                                    SryAKW2017.Append(intResAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((ReTracementLineNew)indicators).StartDate.ToString().Replace(Constants.ConstNIRIni.DateSeparator, "")).Append(Constants.ConstNIRIni.CommaSeparated);
                                    fPointAKW2017 = ((ReTracementLineNew)indicators).StartPrice;
                                    SryAKW2017.Append(fPointAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated);
                                    intResAKW2017 = Convert.ToInt32(((ReTracementLineNew)indicators).EndTime);
                                    SryAKW2017.Append(intResAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((ReTracementLineNew)indicators).EndDate.ToString().Replace(Constants.ConstNIRIni.DateSeparator, "")).Append(Constants.ConstNIRIni.CommaSeparated);
                                    fPointAKW2017 = ((ReTracementLineNew)indicators).EndPrice;
                                    AlertTriggerAKW2017.Tools = SryAKW2017.Append(fPointAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated).Append(iaveintAKW2017).ToString();
                                    _alertXmlAKW2017.NotifyPrice = AlertTriggerAKW2017.Tools;
                                    variablesAKW2017.drTradinglines = (ReTracementLineNew)indicators;
                                    break;
                                case Constants.ToolType.FIB_EXTENSION:
                                    // The Fibonacci extension uses the retracement rules for the
                                    // trigger value. Its descriptor uses code 10, drops the line
                                    // percent, and adds the retracement time and date before the
                                    // closing date integer.
                                    sBreakValueAKW2017 = ((FibonacciExtensionLineNew)indicators).ShowPrice.ToString();
                                    if (_alertXmlAKW2017.AlertBehaviour == 4)
                                    {
                                        if (_alertXmlAKW2017.Exchange == Constants.ConstNIRIni.ExchangeNameNSECurrency)
                                        {
                                            stTargetStpLossValuesAKW2017 = Math.Round(Convert.ToDecimal(_alertXmlAKW2017.LinePrice), 2) + _alertXmlAKW2017.Price / 100m * Math.Round(Convert.ToDecimal(_alertXmlAKW2017.LinePrice), 2);
                                        }
                                        else
                                        {
                                            stTargetStpLossValuesAKW2017 = Math.Round(Convert.ToDecimal(_alertXmlAKW2017.LinePrice), 2) + Convert.ToDecimal(_alertXmlAKW2017.Price);
                                        }
                                    }
                                    else
                                    {
                                        stTargetStpLossValuesAKW2017 = Math.Round(Convert.ToDecimal(_alertXmlAKW2017.LinePrice), 2);
                                    }
                                    SryAKW2017.Append(10).Append(Constants.ConstNIRIni.CommaSeparated).Append(sBreakValueAKW2017)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(sStrategyTypeAKW2017)
                                        .Append(Constants.ConstNIRIni.CommaSeparated).Append(_alertXmlAKW2017.LinePrice)
                                        .Append(Constants.ConstNIRIni.CommaSeparated);
                                    // Start and end points follow the same time, date and price
                                    // layout as the retracement branch.
                                    intResAKW2017 = Convert.ToInt32(((FibonacciExtensionLineNew)indicators).StartTime);
                                    SryAKW2017.Append(intResAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((FibonacciExtensionLineNew)indicators).StartDate.ToString().Replace(Constants.ConstNIRIni.DateSeparator, "")).Append(Constants.ConstNIRIni.CommaSeparated);
                                    fPointAKW2017 = ((FibonacciExtensionLineNew)indicators).StartPrice;
                                    SryAKW2017.Append(fPointAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated);
                                    intResAKW2017 = Convert.ToInt32(((FibonacciExtensionLineNew)indicators).EndTime);
                                    SryAKW2017.Append(intResAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((FibonacciExtensionLineNew)indicators).EndDate.ToString().Replace(Constants.ConstNIRIni.DateSeparator, "")).Append(Constants.ConstNIRIni.CommaSeparated);
                                    fPointAKW2017 = ((FibonacciExtensionLineNew)indicators).EndPrice;
                                    // RetDate is used directly with Replace, so a null RetDate
                                    // throws here. The pattern branch's text fields, by contrast,
                                    // are defaulted to empty first.
                                    AlertTriggerAKW2017.Tools = SryAKW2017.Append(fPointAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((FibonacciExtensionLineNew)indicators).RetTime).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((FibonacciExtensionLineNew)indicators).RetDate.Replace(Constants.ConstNIRIni.DateSeparator, "")).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(iaveintAKW2017).ToString();
                                    _alertXmlAKW2017.NotifyPrice = AlertTriggerAKW2017.Tools;
                                    variablesAKW2017.drTradinglines = (FibonacciExtensionLineNew)indicators;
                                    break;
                                case Constants.ToolType.TARGET1_PATTERN:
                                case Constants.ToolType.TARGET2_PATTERN:
                                    // Besides the zone tool, this branch reads the chart itself:
                                    // its tool holder, sub-graph name, data type, chart mode and
                                    // bar count.
                                    objAKW2017 = (GraphContainer)sender;
                                    sBreakValuesAKW2017 = string.Empty;
                                    // A missing arrow side falls back to the ValueLeft3824
                                    // constant. Otherwise the flag is written as its text.
                                    if (((ZoneRectangleNew)indicators).boolArrowShowLeftRight != null)
                                    {
                                        sBreakValuesAKW2017 = ((ZoneRectangleNew)indicators).boolArrowShowLeftRight.ToString();
                                    }
                                    else
                                    {
                                        sBreakValuesAKW2017 = Constants.ConstNIRIni.ValueLeft3824;
                                    }
                                    zrBreakPointsAKW2017 = (ZoneRectangleNew)indicators;
                                    iaveintAKW2017 = DateToInt(drAKW2017);
                                    // Alert computes a first trigger value from the zone's top and
                                    // bottom, and that value stands unless AlertBehaviour is 6.
                                    // Behaviour 6 replaces it with the zone top for
                                    // TARGET1_PATTERN or the zone bottom for TARGET2_PATTERN, plus
                                    // the Price offset.
                                    stTargetStpLossValuesAKW2017 = Alert(stTargetStpLossValuesAKW2017, zrBreakPointsAKW2017, zrBreakPointsAKW2017.ZoneTopRefIdJNew, zrBreakPointsAKW2017.ZoneBottumRefIdJNew, _alertXmlAKW2017);
                                    if (_alertXmlAKW2017.AlertBehaviour == 6)
                                    {
                                        if (_alertXmlAKW2017.Exchange == Constants.ConstNIRIni.ExchangeNameNSECurrency)
                                        {
                                            if (zrBreakPointsAKW2017.ToolType == Constants.ToolType.TARGET1_PATTERN)
                                            {
                                                stTargetStpLossValuesAKW2017 = Math.Round((decimal)zrBreakPointsAKW2017.ZoneTopRefIdJNew, 2) + _alertXmlAKW2017.Price / 100m * Math.Round((decimal)zrBreakPointsAKW2017.ZoneTopRefIdJNew, 2);
                                            }
                                            else if (zrBreakPointsAKW2017.ToolType == Constants.ToolType.TARGET2_PATTERN)
                                            {
                                                stTargetStpLossValuesAKW2017 = Math.Round((decimal)zrBreakPointsAKW2017.ZoneBottumRefIdJNew, 2) + _alertXmlAKW2017.Price / 100m * Math.Round((decimal)zrBreakPointsAKW2017.ZoneBottumRefIdJNew, 2);
                                            }
                                        }
                                        else if (zrBreakPointsAKW2017.ToolType == Constants.ToolType.TARGET1_PATTERN)
                                        {
                                            // Example: a zone top of 500 with Price 2 gives 502
                                            // here. On the currency exchange above, the same
                                            // inputs give 500 + 2 / 100 × 500 = 510.
                                            stTargetStpLossValuesAKW2017 = Math.Round((decimal)zrBreakPointsAKW2017.ZoneTopRefIdJNew, 2) + Convert.ToDecimal(_alertXmlAKW2017.Price);
                                        }
                                        else if (zrBreakPointsAKW2017.ToolType == Constants.ToolType.TARGET2_PATTERN)
                                        {
                                            stTargetStpLossValuesAKW2017 = Math.Round((decimal)zrBreakPointsAKW2017.ZoneBottumRefIdJNew, 2) + Convert.ToDecimal(_alertXmlAKW2017.Price);
                                        }
                                    }
                                    // Direction and broken date-time are defaulted to empty text
                                    // because their ToString and Replace calls below would throw
                                    // on null. The defaults are stored on the tool itself.
                                    if (((ZoneRectangleNew)indicators).DirectionJNew == null)
                                    {
                                        ((ZoneRectangleNew)indicators).DirectionJNew = "";
                                    }
                                    if (((ZoneRectangleNew)indicators).BrokenDateTimeJNew == null)
                                    {
                                        ((ZoneRectangleNew)indicators).BrokenDateTimeJNew = "";
                                    }
                                    // The leading code is 18 for TARGET1_PATTERN and 19 otherwise,
                                    // read from the Indicator toolType field. The trigger and
                                    // target-price choices instead read the ZoneRectangleNew
                                    // ToolType property.
                                    if (((Indicator)indicators).toolType == Constants.ToolType.TARGET1_PATTERN)
                                    {
                                        SryAKW2017.Append(18).Append(Constants.ConstNIRIni.CommaSeparated);
                                    }
                                    else
                                    {
                                        SryAKW2017.Append(19).Append(Constants.ConstNIRIni.CommaSeparated);
                                    }
                                    // Pattern descriptor order: code, arrow side, strategy, start
                                    // index, broken date-time, zone top, end index, direction,
                                    // zone bottom, upper and lower break flags and date integer.
                                    // Then come the target, stop-loss and trail values, chart
                                    // mode, interval and the NONE line type.
                                    SryAKW2017.Append(sBreakValuesAKW2017).Append(Constants.ConstNIRIni.CommaSeparated).Append(sStrategyTypeAKW2017).Append(Constants.ConstNIRIni.CommaSeparated);
                                    intResAKW2017 = Convert.ToInt32(((ZoneRectangleNew)indicators).Startindex);
                                    SryAKW2017.Append(intResAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((ZoneRectangleNew)indicators).BrokenDateTimeJNew.ToString().Replace(Constants.ConstNIRIni.DateSeparator, "")).Append(Constants.ConstNIRIni.CommaSeparated);
                                    fPointAKW2017 = ((ZoneRectangleNew)indicators).ZoneTopRefIdJNew;
                                    SryAKW2017.Append(fPointAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated);
                                    intResAKW2017 = Convert.ToInt32(((ZoneRectangleNew)indicators).Endindex);
                                    SryAKW2017.Append(intResAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((ZoneRectangleNew)indicators).DirectionJNew.ToString().Replace(Constants.ConstNIRIni.DateSeparator, "")).Append(Constants.ConstNIRIni.CommaSeparated);
                                    fPointAKW2017 = ((ZoneRectangleNew)indicators).ZoneBottumRefIdJNew;
                                    SryAKW2017.Append(fPointAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((ZoneRectangleNew)indicators).IsUpperBreakJNew ? Constants.ConstNIRIni.ValueOne : Constants.ConstNIRIni.ValueZero).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(((ZoneRectangleNew)indicators).IsLowerBreakJNew ? Constants.ConstNIRIni.ValueOne : Constants.ConstNIRIni.ValueZero).Append(Constants.ConstNIRIni.CommaSeparated)
                                        .Append(iaveintAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated);
                                    // Fresh instances are used whenever the chart has no matching
                                    // target, stop-loss or trail tool, so the Val reads below
                                    // never meet null. Their Val is whatever the Target1New
                                    // constructor sets.
                                    TradeTimetargetAKW2017 = new Target1New();
                                    TradeTimestoplossAKW2017 = new Target1New();
                                    TradeTimeTrailAKW2017 = new Target1New();
                                    // SubGraphName decides which of the chart's target, stop-loss
                                    // and trail tools belong to this pattern.
                                    sChartIdAKW2017 = objAKW2017.SubGraphName;
                                    iChartIntervalAKW2017 = 0;
                                    // Interval stays 0 for end-of-day charts and when the
                                    // container or its updater is absent. Intraday charts read it
                                    // from IgcUpdateCall, historical charts from igcUpdateHL.
                                    if (objAKW2017.GraphKey.GraphDataType != Constants.GraphDataType.EndOfDay)
                                    {
                                        // The base container is taken three Parent levels up. The
                                        // as cast gives null if that ancestor is another type, but
                                        // a null Parent on the way throws.
                                        GraphBaseContainer baseContainerAKW2017 = objAKW2017.Parent.Parent.Parent as GraphBaseContainer;
                                        if (baseContainerAKW2017 != null)
                                        {
                                            if (objAKW2017.GraphKey.GraphDataType == Constants.GraphDataType.Intraday && baseContainerAKW2017.IgcUpdateCall != null)
                                            {
                                                // TryParse writes 0 when the text is not an integer,
                                                // so a bad interval is recorded as 0 instead of
                                                // failing the save.
                                                int.TryParse(baseContainerAKW2017.IgcUpdateCall.Interval, out iChartIntervalAKW2017);
                                            }
                                            if (objAKW2017.GraphKey.GraphDataType == Constants.GraphDataType.Historical && baseContainerAKW2017.igcUpdateHL != null)
                                            {
                                                int.TryParse(baseContainerAKW2017.igcUpdateHL.Interval, out iChartIntervalAKW2017);
                                            }
                                        }
                                    }
                                    // Every Target1New on the chart is scanned, and one whose
                                    // GraphName equals this sub-graph is taken for each role whose
                                    // tool name it contains. A later match replaces an earlier
                                    // one. A single tool can fill several roles if its name
                                    // contains several of the names.
                                    foreach (Target1New targetToolAKW2017 in objAKW2017.oToolHolder.OfType<Target1New>())
                                    {
                                        if (targetToolAKW2017.Name.Contains(Constants.ConstNIRIni.TargetToolName))
                                        {
                                            if (targetToolAKW2017.GraphName == sChartIdAKW2017)
                                            {
                                                TradeTimetargetAKW2017 = targetToolAKW2017;
                                            }
                                        }
                                        if (targetToolAKW2017.Name.Contains(Constants.ConstNIRIni.StoplossToolName))
                                        {
                                            if (targetToolAKW2017.GraphName == sChartIdAKW2017)
                                            {
                                                TradeTimestoplossAKW2017 = targetToolAKW2017;
                                            }
                                        }
                                        if (targetToolAKW2017.Name.Contains(Constants.ConstNIRIni.TrailToolName))
                                        {
                                            if (targetToolAKW2017.GraphName == sChartIdAKW2017)
                                            {
                                                TradeTimeTrailAKW2017 = targetToolAKW2017;
                                            }
                                        }
                                    }
                                    // Each value is written only when its flag is non-null and not
                                    // ValueZero; otherwise 0 is written. Either way the field
                                    // count of the descriptor stays fixed.
                                    if (_alertXmlAKW2017.TargetFlag != null && _alertXmlAKW2017.TargetFlag != Constants.ConstNIRIni.ValueZero)
                                    {
                                        SryAKW2017.Append(TradeTimetargetAKW2017.Val).Append(Constants.ConstNIRIni.CommaSeparated);
                                    }
                                    else
                                    {
                                        SryAKW2017.Append(0).Append(Constants.ConstNIRIni.CommaSeparated);
                                    }
                                    if (_alertXmlAKW2017.StoplossFlag != null && _alertXmlAKW2017.StoplossFlag != Constants.ConstNIRIni.ValueZero)
                                    {
                                        SryAKW2017.Append(TradeTimestoplossAKW2017.Val).Append(Constants.ConstNIRIni.CommaSeparated);
                                    }
                                    else
                                    {
                                        SryAKW2017.Append(0).Append(Constants.ConstNIRIni.CommaSeparated);
                                    }
                                    if (_alertXmlAKW2017.TrailFlag != null && _alertXmlAKW2017.TrailFlag != Constants.ConstNIRIni.ValueZero)
                                    {
                                        SryAKW2017.Append(TradeTimeTrailAKW2017.Val).Append(Constants.ConstNIRIni.CommaSeparated);
                                    }
                                    else
                                    {
                                        SryAKW2017.Append(0).Append(Constants.ConstNIRIni.CommaSeparated);
                                    }
                                    // Chart mode, interval and the NONE line type close the
                                    // pattern descriptor.
                                    SryAKW2017.Append(objAKW2017.ChartMode).Append(Constants.ConstNIRIni.CommaSeparated).Append(iChartIntervalAKW2017.ToString()).Append(Constants.ConstNIRIni.CommaSeparated).Append(Constants.AlertLineType.NONE);
                                    AlertTriggerAKW2017.Tools = SryAKW2017.ToString();
                                    _alertXmlAKW2017.NotifyPrice = AlertTriggerAKW2017.Tools;
                                    // The zone's target, stop-loss and trail break-point data,
                                    // cancel criteria and break flags are copied onto the alert,
                                    // so it carries them apart from the descriptor. The break
                                    // flags are stored as text.
                                    _alertXmlAKW2017.TargetBreakPoint = ((ZoneRectangleNew)indicators).TargetBreakPoint;
                                    _alertXmlAKW2017.TargetBreakPointType = ((ZoneRectangleNew)indicators).TargetBreakPointType;
                                    _alertXmlAKW2017.TargetBreakPointCandle = ((ZoneRectangleNew)indicators).TargetBreakPointCandle;
                                    _alertXmlAKW2017.TargetBreakPointCandleTime = ((ZoneRectangleNew)indicators).TargetBreakPointCandleTime;
                                    _alertXmlAKW2017.StoplossBreakPoint = ((ZoneRectangleNew)indicators).StoplossBreakPoint;
                                    _alertXmlAKW2017.StoplossBreakPointType = ((ZoneRectangleNew)indicators).StoplossBreakPointType;
                                    _alertXmlAKW2017.StoplossBreakPointCandle = ((ZoneRectangleNew)indicators).StoplossBreakPointCandle;
                                    _alertXmlAKW2017.boolArrowShowLeftRight = ((ZoneRectangleNew)indicators).boolArrowShowLeftRight;
                                    _alertXmlAKW2017.StoplossBreakPointCandleTime = ((ZoneRectangleNew)indicators).StoplossBreakPointCandleTime;
                                    _alertXmlAKW2017.TrailBreakPoint = ((ZoneRectangleNew)indicators).TrailBreakPoint;
                                    _alertXmlAKW2017.TrailBreakPointType = ((ZoneRectangleNew)indicators).TrailBreakPointType;
                                    _alertXmlAKW2017.TrailBreakPointCandle = ((ZoneRectangleNew)indicators).TrailBreakPointCandle;
                                    _alertXmlAKW2017.TrailBreakPointCandleTime = ((ZoneRectangleNew)indicators).TrailBreakPointCandleTime;
                                    _alertXmlAKW2017.CancelCriteriaJNew = ((ZoneRectangleNew)indicators).CancelCriteriaJNew;
                                    _alertXmlAKW2017.IsUpperBreakJNew = ((ZoneRectangleNew)indicators).IsUpperBreakJNew.ToString();
                                    _alertXmlAKW2017.IsLowerBreakJNew = ((ZoneRectangleNew)indicators).IsLowerBreakJNew.ToString();
                                    _alertXmlAKW2017.StoplossBreakPointCandle = ((ZoneRectangleNew)indicators).StoplossBreakPointCandle;
                                    // TradableBarCount records how many bars were loaded when the
                                    // alert was saved.
                                    intResAKW2017 = objAKW2017.ChartBaseData.Count;
                                    _alertXmlAKW2017.TradableBarCount = intResAKW2017.ToString();
                                    // TARGET1_PATTERN takes Target1PriceJNew as the alert's target
                                    // price, and any other zone type takes Target2PriceJNew.
                                    if (((ZoneRectangleNew)indicators).ToolType == Constants.ToolType.TARGET1_PATTERN)
                                    {
                                        _alertXmlAKW2017.TargetPrice = ((ZoneRectangleNew)indicators).Target1PriceJNew;
                                    }
                                    else
                                    {
                                        _alertXmlAKW2017.TargetPrice = ((ZoneRectangleNew)indicators).Target2PriceJNew;
                                    }
                                    // The Contains check keeps the zone from holding the same
                                    // alert twice when it is saved again.
                                    if (!zrBreakPointsAKW2017.Alerts.Contains(_alertXmlAKW2017))
                                    {
                                        zrBreakPointsAKW2017.AddAlert(_alertXmlAKW2017);
                                    }
                                    // The zone is recorded for the holder update after the loop,
                                    // as in the other branches.
                                    variablesAKW2017.drTradinglines = zrBreakPointsAKW2017;
                                    break;
                            }
                            #endregion
                        }
                        // The entity's ToString output is appended to the prefix computed earlier.
                        // This full string is what MultiChart refreshes after a successful save.
                        SubItemListStringAKW2017 = SubItemListStringAKW2017 + AlertTriggerAKW2017.ToString();
                        // The trigger value is rounded to two places here, so the extra digits
                        // from percentage offsets never reach SaveGroupAlert. The flag and the
                        // graph container are passed through unchanged.
                        ErrorAKW2017 = SaveGroupAlert(_alertXmlAKW2017, indicators, currentSegment, AlertTriggerAKW2017, Math.Round(stTargetStpLossValuesAKW2017, 2), true, drAKW2017);
                        // Any non-empty text from SaveGroupAlert counts as failure: the error is
                        // joined onto the message one per line and the alert is queued for
                        // removal. A success queues its sub-item string instead.
                        if (ErrorAKW2017 != string.Empty)
                        {
                            MessageAKW2017 = string.Concat(MessageAKW2017, ErrorAKW2017, Environment.NewLine);
                            _failedAlert.Add(_alertXmlAKW2017);
                        }
                        else
                        {
                            _convertedAlert.Add(SubItemListStringAKW2017);
                        }
                    }
                }

                // Runs once, after all alerts, with the tool recorded by the last alert that
                // reached a branch. Nothing happens if no alert did.
                if (variablesAKW2017.drTradinglines != null)
                {
                    // The holder is filtered by IsSameAlert lazily. Each case turns the result
                    // into a list before changing liTool, so liTool is never modified while it is
                    // being enumerated.
                    IEnumerable<ITradeAlertNew> newToolHolder = ((IEnumerable<ITradeAlertNew>)LatestToolHolder.liTool).Where(variablesAKW2017.IsSameAlert);
                    _selectedToolTypeAKW2017 = variablesAKW2017.drTradinglines.ToolType;
                    #region Switch Type
                    // In each case, the first matching holder entry is removed and the current
                    // tool appended; if nothing matches, the tool is simply appended.
                    // FIB_EXTENSION has no case, so a Fibonacci tool leaves the holder as it was.
                    switch (_selectedToolTypeAKW2017)
                    {
                        case Constants.ToolType.HORIZONTAL_LINE:
                            // Cast throws if an entry that passed the filter is not of this case's
                            // class. The second Where applies the same IsSameAlert predicate
                            // again.
                            List<HorizontalLineNew> horizontalTool = newToolHolder.Cast<HorizontalLineNew>().Where(variablesAKW2017.IsSameAlert).ToList();
                            if (horizontalTool.Count == 0)
                            {
                                LatestToolHolder.liTool.Add(variablesAKW2017.drTradinglines);
                            }
                            else if (horizontalTool != null)
                            {
                                // Example: if two horizontal lines in the holder match, the first
                                // is removed and the current tool added at the end. The second
                                // stays in place.
                                LatestToolHolder.liTool.Remove(horizontalTool.FirstOrDefault());
                                LatestToolHolder.liTool.Add(variablesAKW2017.drTradinglines);
                            }
                            break;
                        case Constants.ToolType.RETRACEMENT_LINE:
                            List<ReTracementLineNew> retracementTool = newToolHolder.Cast<ReTracementLineNew>().Where(variablesAKW2017.IsSameAlert).ToList();
                            if (retracementTool.Count() == 0)
                            {
                                LatestToolHolder.liTool.Add(variablesAKW2017.drTradinglines);
                            }
                            else if (retracementTool != null)
                            {
                                LatestToolHolder.liTool.Remove(retracementTool.FirstOrDefault());
                                LatestToolHolder.liTool.Add(variablesAKW2017.drTradinglines);
                            }
                            break;
                        case Constants.ToolType.TTLINE:
                        case Constants.ToolType.TREND_LINE:
                            List<TTTrendLineNew> trendlineTool = newToolHolder.Cast<TTTrendLineNew>().Where(variablesAKW2017.IsSameAlert).ToList();
                            if (trendlineTool.Count() == 0)
                            {
                                LatestToolHolder.liTool.Add(variablesAKW2017.drTradinglines);
                            }
                            else if (trendlineTool != null)
                            {
                                LatestToolHolder.liTool.Remove(trendlineTool.FirstOrDefault());
                                LatestToolHolder.liTool.Add(variablesAKW2017.drTradinglines);
                            }
                            break;
                        case Constants.ToolType.TARGET1_PATTERN:
                        case Constants.ToolType.TARGET2_PATTERN:
                            // The pattern case covers both zone types with the same
                            // remove-then-append rule.
                            List<ZoneRectangleNew> patternTool = newToolHolder.Cast<ZoneRectangleNew>().Where(variablesAKW2017.IsSameAlert).ToList();
                            if (patternTool.Count() == 0)
                            {
                                LatestToolHolder.liTool.Add(variablesAKW2017.drTradinglines);
                            }
                            else if (patternTool != null)
                            {
                                LatestToolHolder.liTool.Remove(patternTool.FirstOrDefault());
                                LatestToolHolder.liTool.Add(variablesAKW2017.drTradinglines);
                            }
                            break;
                    }
                    #endregion
                }

                // Every alert passed in is added to SerializedAlerts, failed ones included, since
                // failures leave the list only afterwards.
                foreach (AlertList _alert in alerts)
                {
                    Global.AlertList.SerializedAlerts.Add(_alert);
                }

                if (MessageAKW2017 != string.Empty)
                {
                    // All errors are shown in one box. TrimEnd removes the newline characters left
                    // after the last joined message.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult resultAKW2017 = CustomMessageBox.CustomMessageBox.Show(MessageAKW2017.TrimEnd(Environment.NewLine.ToArray()));
                }
                // The caller's list is edited in place so it ends up holding only the alerts that
                // saved. Remove drops the first equal entry for each failure.
                foreach (AlertList _alert in _failedAlert)
                {
                    bool response = alerts.Remove(_alert);
                }

                #region Remove So that in LTBD again we can create alerts
                int iAKW2017 = 0;
                iAKW2017 = 0;
                // Each successful sub-item is refreshed in MultiChart and then logged, with the
                // Item3980 and Item3981 tokens replaced by the ValueEmpty constant.
                while (iAKW2017 < _convertedAlert.Count)
                {
                    // RefreshAlertItem runs outside the inner try, so an exception there goes to
                    // the outer catch and skips the remaining sub-items. Only the token
                    // replacement and the logging are guarded.
                    MultiChart.RefreshAlertItem(_convertedAlert[iAKW2017], false);
                    string _subItem = _convertedAlert[iAKW2017];
                    try
                    {
                        _subItem = _subItem.Replace(Constants.ConstNIRIni.Item3980, Constants.ConstNIRIni.ValueEmpty);
                        _subItem = _subItem.Replace(Constants.ConstNIRIni.Item3981, Constants.ConstNIRIni.ValueEmpty);
                        // The same stripped text is written to both the info log and the debug
                        // log.
                        Logger.Logger.GetInstance.WriteInfoLog(string.Concat(Constants.ConstNIRIni.SubItemLogText, _subItem));
                        Logger.Logger.GetInstance.WriteDebugLog(string.Concat(Constants.ConstNIRIni.SubItemDebugLogText, _subItem));
                    }
                    catch (Exception ex)
                    {
                        // A logging failure records the full exception text, and the loop moves on
                        // to the next sub-item.
                        string strLogLineAKW2017 = new StringBuilder(137).Append(Constants.ConstNIRIni.Stringtx3982).Append(ex.ToString()).ToString();
                        Logger.Logger.GetInstance.WriteErrorLogLine(strLogLineAKW2017);
                    }
                    iAKW2017++;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The outer catch logs only the exception message, prefixed with the InvalidData
                // constant and without a stack trace. It shows nothing to the user, and every step
                // after the throw is skipped.
                string strLogLineAKW2017 = new StringBuilder(92).Append(Constants.ConstNIRIni.InvalidData).Append(ex.Message).ToString();
                Logger.Logger.GetInstance.WriteErrorLogLine(strLogLineAKW2017);
            }
        }
    }
}
