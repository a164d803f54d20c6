/*
 * Turns the alert entries a user attached to one chart drawing tool into alert commands, places
 * them, and records the tool and the outcome. For each entry, SaveAlert builds a GroupAlertEntity,
 * works out a numeric trigger level from the tool's geometry and the entry's trigger settings, and
 * packs the tool's coordinates into a delimited parameter string. It then passes the entry to
 * CheckAlertValidity: a rejected entry adds an error message, and an accepted one queues a command
 * string. After the loop, the tool replaces any matching tool in LatestToolHolder.liTool, errors
 * are shown in one message box, surviving entries go to Global.AlertList.SerializedAlerts, queued
 * commands go to AlertHandler.PlaceAlert, and a UATSetAlert activity is reported. Several checks
 * return early, which skips all of that post-loop work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.GraphSettings;

namespace Pelralix.TradeTiger
{
    #region Using Directives

    /// <summary>
    /// Client Application Ui Class
    /// </summary>

    #endregion Using Directives
    public sealed partial class TradeTigerClient
    {
        #region SaveAlert

        /// <summary>
        /// Save Alert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="alertItems"></param>
        /// <param name="tool"></param>
        /// <param name="strSave"></param>
        /// <param name="chartContainer"></param>
        /// <returns></returns>
        private bool SaveAlert(object sender, List<AlertList> alertItems, object tool, object strSave, GraphContainer chartContainer)
        {
            // Becomes true once any entry fails CheckAlertValidity, and is returned at the end or
            // after a caught exception. Early returns bypass it: the failed connection check
            // returns true, while the geometry, validity and missing-tool rejections return false.
            bool flag = false;
            // The whole body sits in one try. An exception from any step, such as a bad cast of
            // tool, an unparsable expiry date or a trend line with equal indices, is logged by the
            // catch below, and the method returns the current flag without running the remaining
            // steps.
            try
            {
                // Carries the tool out of the entry loop into the tool-list update and the
                // activity record. Its IsSameToolType and IsSameTool members serve as predicates
                // against LatestToolHolder.liTool.
                AlertToolMatcher toolMatcher = new AlertToolMatcher();

                // The connection check comes first, so nothing is built, validated or placed when
                // it fails. After the re-login message the method returns true, the same value a
                // validity failure produces.
                if (!this.UATLogCheck())
                {
                    CustomMessageBox.CustomMessageBox.Show("Connection failed, please Re-login.");
                    return true;
                }
                // Set to the current entry for each processed item. The code works on this
                // reference, so Symbol, AlertKey, AlertParam and the styling fields are written
                // into the caller's own list items.
                AlertList alertItem = null;

                // Gathers one line for each entry that CheckAlertValidity rejects; all lines are
                // shown together in a single message box after the loop.
                string errorMessage = string.Empty;
                // Receives CheckAlertValidity's result for each entry; an empty string means the
                // entry passed.
                string saveAlerts = string.Empty;
                // Entries rejected by CheckAlertValidity. They are removed from alertItems after
                // the loop, so they are not added to the serialized alerts.
                List<AlertList> alertList = new List<AlertList>();
                // Command strings for accepted entries, each the pipe-format symbol followed by
                // the entity's string form. They are placed and logged only after every entry has
                // been handled.
                List<string> remove_alerts_list = new List<string>();
                // Tool starts null and is assigned only in the switch cases for handled tool
                // types, so a null after the loop means no entry reached those cases.
                toolMatcher.Tool = null;
                // Parsed from the same key string the alert keys come from. Only its GraphDataType
                // and Oscillator are read, in the oscillator range checks of the drawing cases.
                GraphKey chartKey = new GraphKey(strSave.ToString());

                // Every entry is matched against the single tool object passed in, so all accepted
                // entries share that tool's geometry. An early return inside the loop abandons the
                // remaining entries and all post-loop work.
                foreach (AlertList item in alertItems)
                {
                    // A fresh builder is made for each entry, so parameter text from an earlier
                    // entry never carries into the next one.
                    StringBuilder saveAlert = new StringBuilder();
                    string alertString = item.ToString();
                    int alertStringIter = 0;
                    // Only entries whose string form equals "0", the text of the integer 0, are
                    // processed. Any other entry is skipped here but, since it never lands in
                    // alertList, it is still added to the serialized alerts after the loop.
                    if (alertString == alertStringIter.ToString())
                    {
                        // Cleared for each processed entry, so a previous entry's validity result
                        // cannot be read as this one's.
                        saveAlerts = string.Empty;
                        string symbol = SymbolTagResolver();
                        string finalSymbol = string.Empty;
                        // The command prefix joins the resolved symbol with the first
                        // '$'-separated segment of the key; for a key "A$B$C$D$E" the segment
                        // passed is "A".
                        finalSymbol = ConvertToPipeFormat(symbol, strSave.ToString().Split(new char[] { '$' }).First());

                        alertItem = item;
                        if (alertItem != null)
                        {
                            // The entity is the record CheckAlertValidity receives and whose
                            // ToString forms the tail of the placed command. A new one with a new
                            // Guid is made for each entry.
                            GroupAlertEntity groupAlertEntity = new GroupAlertEntity();
                            groupAlertEntity.AlertId = Guid.NewGuid();
                            groupAlertEntity.AlertCount = 1.ToString();
                            groupAlertEntity.AlertCreatedOn = DateTime.Now;
                            // AlertDate is the exchange-clock time in the UAT format, while
                            // AlertCreatedOn above is the local machine time.
                            groupAlertEntity.AlertDate = CommonFunction.GetExchangeDateTime(Constants.ExchangeTime).ToString(ConstantStrings.UATDateTimeFormat);
                            groupAlertEntity.AlertDestination = Constants.Zero;

                            // The key needs at least five '$'-separated parts, or the index throws
                            // into the outer catch. When the fifth part equals Constants.Zero,
                            // each '0' character in it becomes '1' and the parts are rejoined with
                            // ConstantStrings.AtTheRate; otherwise the key is stored as given.
                            if (strSave.ToString().Split(new char[] { '$' })[4].Equals(Constants.Zero))
                            {
                                // Worked case: "S$E$T$K$0" splits into five parts, the last
                                // becomes "1", and the five parts are joined with the AtTheRate
                                // separator.
                                string[] separatedOnPipe = strSave.ToString().Split(new char[] { '$' });
                                separatedOnPipe[4] = separatedOnPipe[4].Replace('0', '1');
                                groupAlertEntity.AlertKey = string.Join(ConstantStrings.AtTheRate, separatedOnPipe);
                            }
                            else
                            {
                                groupAlertEntity.AlertKey = strSave.ToString();
                            }
                            // Both fields start as the frequency text. The switch below remaps
                            // AlertFrequency, and each drawing case overwrites AlertParam, so the
                            // frequency text stays in AlertParam only for a tool type with no
                            // case.
                            groupAlertEntity.AlertParam = groupAlertEntity.AlertFrequency = alertItem.AlertFrequency.ToString();
                            groupAlertEntity.AlertConditionItem = alertItem.AlertConditionItemValue.ToString();

                            // A frequency that matches no case keeps its original text.
                            switch (groupAlertEntity.AlertFrequency)
                            {
                                // Day, week and month frames collapse to Constants.One.
                                case ConstantStrings.dayFrame:
                                case ConstantStrings.weekFrame:
                                case ConstantStrings.monthFrame:
                                    {
                                        groupAlertEntity.AlertFrequency = Constants.One;
                                        break;
                                    }
                                // Hour, year and minute frames collapse to the single-SMS
                                // notification constant.
                                case ConstantStrings.hourFrame:
                                case ConstantStrings.yearFrame:
                                case ConstantStrings.minuteFrame:
                                    {
                                        groupAlertEntity.AlertFrequency = ConstantStrings.UATNotificationSingleSms;
                                        break;
                                    }
                            }

                            groupAlertEntity.AlertTriggerValue = alertItem.AlertTriggerValue.ToString();
                            groupAlertEntity.ErrorMessage = string.Empty;
                            groupAlertEntity.ErrorString = string.Empty;
                            groupAlertEntity.AlertLabel = alertItem.Label;
                            groupAlertEntity.AlertRemark = ConstantStrings.UATUserRequestedAlert;
                            groupAlertEntity.TimeParameters = string.Empty;
                            groupAlertEntity.AlertVariableName = alertItem.AlertVariable;
                            groupAlertEntity.AlertVariableCondition = alertItem.Conditions;
                            // Convert.ToDateTime parses the entry's expiry with the current
                            // culture. Text it cannot parse throws, and the outer catch stops the
                            // whole save.
                            groupAlertEntity.AlertExpiryDateTime = Convert.ToDateTime(alertItem.AlertExpiryDate).ToString(ConstantStrings.AlertExpiryDateFormat);

                            // The entry gets the same symbol and the same rewritten key as the
                            // entity, so the serialized entry and the placed command carry
                            // matching keys.
                            alertItem.Symbol = symbol;
                            if (strSave.ToString().Split(new char[] { '$' })[4].Equals(Constants.Zero))
                            {
                                string[] keyParts = strSave.ToString().Split(new char[] { '$' });
                                keyParts[4] = keyParts[4].Replace('0', '1');
                                alertItem.AlertKey = string.Join(ConstantStrings.AtTheRate, keyParts);
                            }
                            else
                            {
                                alertItem.AlertKey = strSave.ToString();
                            }

                            // One invalid entry returns false at once. Entries after it are not
                            // processed, and no command from earlier entries is placed.
                            if (alertItem.IsValidAlert)
                            {
                                // Stays 0 only for a tool type with no case below; each handled
                                // case assigns it before the validity check.
                                decimal alertValue = 0;
                                // Read once here, read again in the zone case, and written near
                                // the end of every parameter string.
                                int timeFrame = chartContainer.TimeFrame;
                                // One timestamp goes into this entry's parameter string, whichever
                                // case builds it.
                                string timeStamp = CommonFunction.GetAlertTimeStamp();

                                // The tool is cast to Indicator to read its type and then to its
                                // concrete drawing class. A tool of another class throws an
                                // InvalidCastException into the outer catch.
                                switch (((Indicator)tool).toolType)
                                {
                                    case Constants.ToolType.TrendLine:
                                    case Constants.ToolType.RayLine:
                                        {
                                            // Trend and ray lines share one class, the same
                                            // geometry checks and the same parameter layout.
                                            TTTrendLineNew trendLine = (TTTrendLineNew)tool;
                                            // An endpoint right of the last bar's XIndex is
                                            // refused: the user is told, the entry is removed from
                                            // the line's own Alerts list, and the method returns
                                            // false before any post-loop work. ChartBaseData must
                                            // hold at least one bar, since Last() throws on an
                                            // empty sequence.
                                            if (Convert.ToDouble(trendLine.X1) > chartContainer.ChartBaseData.Last().XIndex ||
                                                Convert.ToDouble(trendLine.X2) > chartContainer.ChartBaseData.Last().XIndex)
                                            {
                                                CustomMessageBox.CustomMessageBox.Show("Alert cannot be placed beyond the last candle.");
                                                trendLine.Alerts.Remove(alertItem);
                                                return false;
                                            }
                                            // The entry is also refused when X1 lies left of the
                                            // value ConversionUtility.Min returns for the first
                                            // two characters of AlertVariableValue and the chart
                                            // key is an oscillator with a positive Oscillator
                                            // value. AlertVariableValue needs at least two
                                            // characters, or Substring throws into the outer
                                            // catch.
                                            if (Convert.ToDouble(trendLine.X1) < ConversionUtility.Min(groupAlertEntity.AlertVariableValue.Substring(0, 2), 30, false))
                                            {
                                                if (chartKey.GraphDataType == Constants.GraphDataType.Oscillator)
                                                {
                                                    if (chartKey.Oscillator > 0)
                                                    {
                                                        CustomMessageBox.CustomMessageBox.Show("You are placing this alert value out of the visible Industry range. Embedded alerts may not work!");
                                                        trendLine.Alerts.Remove(alertItem);
                                                        return false;
                                                    }
                                                }
                                            }

                                            // Slope is the price change per bar between the two
                                            // anchors, using the absolute index gap; equal indices
                                            // make the divisor zero and throw a
                                            // DivideByZeroException. Example: StartPrice 100,
                                            // EndPrice 110, Startindex 10 and Endindex 20 give a
                                            // slope of 1.
                                            decimal slope = (Convert.ToDecimal(trendLine.EndPrice) - Convert.ToDecimal(trendLine.StartPrice)) /
                                                            Math.Abs(Convert.ToDecimal(trendLine.Endindex) - Convert.ToDecimal(trendLine.Startindex));
                                            // Price one bar past the end anchor: 110 + 1 = 111 in
                                            // the example.
                                            decimal nextValue = Convert.ToDecimal(trendLine.EndPrice) + slope;
                                            // Bars between the end anchor and the chart's bar
                                            // count; with 25 bars and Endindex 20 this is 5.
                                            decimal barsAhead = Convert.ToDecimal(chartContainer.ChartBaseData.Count - trendLine.Endindex);
                                            // Extra rise over those bars: 1 × 5 = 5, so the
                                            // projected level is 5 + 111 = 116.
                                            decimal projection = slope * barsAhead;
                                            // Only this two-decimal slope goes into the parameter
                                            // string; the level uses the unrounded slope.
                                            decimal roundedSlope = Math.Round(slope, 2);
                                            // Absolute variant: the trigger value is added to the
                                            // projected level, so a trigger of 2 gives 116 + 2 =
                                            // 118.
                                            alertValue = Math.Round(projection + nextValue, 2) + alertItem.AlertTriggerValue;
                                            // The percentage variant replaces the value above,
                                            // treating the trigger as a percent of the projected
                                            // level: 116 + 2/100 × 116 = 118.32.
                                            if (alertItem.AlertVariable == ConstantStrings.Percentage)
                                            {
                                                alertValue = Math.Round(projection + nextValue, 2) +
                                                             (alertItem.AlertTriggerValue / 100m) * Math.Round(projection + nextValue, 2);
                                            }

                                            // Extension flags are written as the Constants.One or
                                            // Constants.Zero text.
                                            string toolId = trendLine.ToolId.ToString();
                                            string extendLeft = Constants.Zero;
                                            string extendRight = Constants.Zero;
                                            if (trendLine.LeftExtension)
                                            {
                                                extendLeft = Constants.One;
                                            }
                                            if (trendLine.RightExtension)
                                            {
                                                extendRight = Constants.One;
                                            }

                                            // Field order: tool type number, tool id, timestamp,
                                            // X1, start date, start price, X2, end date, end
                                            // price, left flag, right flag, alert level, rounded
                                            // slope and time frame. Each StringBuilder.Replace
                                            // call acts on all text appended so far, not only the
                                            // date just before it.
                                            groupAlertEntity.AlertParam = saveAlert.Append((int)((Indicator)trendLine).toolType)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(toolId)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(timeStamp)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(trendLine.X1)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(trendLine.StartDate)
                                                                                   .Replace(Constants.DateSeperator, "")
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(trendLine.StartPrice)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(trendLine.X2)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(trendLine.EndDate)
                                                                                   .Replace(Constants.DateSeperator, "")
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(trendLine.EndPrice)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(extendLeft)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(extendRight)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(alertValue)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(roundedSlope.ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(timeFrame)
                                                                                   .ToString();
                                            // The entry keeps the same parameter string as the
                                            // entity. The lines below copy the line's look, id,
                                            // sound, lock and visibility onto the entry.
                                            alertItem.AlertParam = groupAlertEntity.AlertParam;
                                            alertItem.LineColor = ((TTTrendLineNew)tool).LineColor;
                                            alertItem.LineThickness = ((TTTrendLineNew)tool).LineThickness;
                                            alertItem.LineStyle = ((TTTrendLineNew)tool).LineStyle;
                                            alertItem.LineOpacity = ((TTTrendLineNew)tool).LineOpacity;
                                            alertItem.ShowText = ((TTTrendLineNew)tool).ShowText;
                                            alertItem.TextColor = ((TTTrendLineNew)tool).TextColor;
                                            alertItem.TextFont = ((TTTrendLineNew)tool).TextFont;
                                            alertItem.ToolId = ((TTTrendLineNew)tool).ToolId;
                                            alertItem.AlertSound = ((TTTrendLineNew)tool).AlertSound;
                                            alertItem.IsLocked = ((TTTrendLineNew)tool).IsLocked;
                                            alertItem.IsVisible = ((TTTrendLineNew)tool).IsVisible;
                                            // Recording the tool here makes it the candidate for
                                            // the LatestToolHolder update after the loop.
                                            toolMatcher.Tool = trendLine;
                                            break;
                                        }
                                    case Constants.ToolType.HorizontalLine:
                                        {
                                            // Horizontal lines get no candle-range or oscillator
                                            // check; only the line value feeds the level.
                                            HorizontalLineNew horizontalLine = (HorizontalLineNew)tool;
                                            // A condition value of 4 applies the trigger as an
                                            // offset, and any other condition uses the rounded
                                            // line value itself. With a percentage variable the
                                            // trigger is added as a percent; otherwise it is
                                            // subtracted through decimal.Negate.
                                            if (alertItem.AlertConditionItemValue == 4)
                                            {
                                                if (alertItem.AlertVariable == ConstantStrings.Percentage)
                                                {
                                                    // Example: Val 50.456 rounds to 50.46, and a 10
                                                    // percent trigger gives 50.46 + 5.046 = 55.506,
                                                    // which the validity call later rounds to 55.51.
                                                    alertValue = Math.Round(Convert.ToDecimal(horizontalLine.Val), 2) +
                                                                 (alertItem.AlertTriggerValue / 100m) * Math.Round(Convert.ToDecimal(horizontalLine.Val), 2);
                                                }
                                                else
                                                {
                                                    // Example: Val 50.456 with a trigger of 2 gives
                                                    // 50.46 − 2 = 48.46.
                                                    alertValue = Math.Round(Convert.ToDecimal(horizontalLine.Val), 2) + decimal.Negate(alertItem.AlertTriggerValue);
                                                }
                                            }
                                            else
                                            {
                                                alertValue = Math.Round(Convert.ToDecimal(horizontalLine.Val), 2);
                                            }

                                            // Layout: tool type number, tool id, timestamp, raw
                                            // line value and time frame. The computed alert level
                                            // is not part of this string; it reaches
                                            // CheckAlertValidity as a separate argument.
                                            groupAlertEntity.AlertParam = saveAlert.Append((int)Constants.ToolType.HorizontalLine)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(horizontalLine.ToolId)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(timeStamp)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(horizontalLine.Val)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(timeFrame)
                                                                                   .ToString();
                                            alertItem.AlertParam = groupAlertEntity.AlertParam;
                                            alertItem.LineColor = horizontalLine.LineColor;
                                            alertItem.LineThickness = horizontalLine.LineThickness;
                                            alertItem.LineStyle = horizontalLine.LineStyle;
                                            alertItem.LineOpacity = horizontalLine.LineOpacity;
                                            alertItem.ShowText = horizontalLine.ShowText;
                                            alertItem.TextColor = horizontalLine.TextColor;
                                            alertItem.TextFont = horizontalLine.TextFont;
                                            // Of the handled cases, only the horizontal one
                                            // records LinePrice on the entry.
                                            alertItem.LinePrice = horizontalLine.Val;
                                            alertItem.ToolId = horizontalLine.ToolId;
                                            alertItem.AlertSound = horizontalLine.AlertSound;
                                            alertItem.IsLocked = horizontalLine.IsLocked;
                                            alertItem.IsVisible = horizontalLine.IsVisible;
                                            toolMatcher.Tool = horizontalLine;
                                            break;
                                        }
                                    // Retracement levels take their price from the entry's
                                    // LevelValue. The line's endpoints only feed the range checks
                                    // and the parameter string.
                                    case Constants.ToolType.Retracement:
                                        {
                                            string retracementId = ((ReTracementLineNew)tool).ToolId.ToString();
                                            ReTracementLineNew retracementLine = (ReTracementLineNew)tool;
                                            // The same last-candle and oscillator rejections as
                                            // for trend lines apply, removing the entry from this
                                            // retracement's Alerts list.
                                            if (Convert.ToDouble(retracementLine.X1) > chartContainer.ChartBaseData.Last().XIndex ||
                                                Convert.ToDouble(retracementLine.X2) > chartContainer.ChartBaseData.Last().XIndex)
                                            {
                                                CustomMessageBox.CustomMessageBox.Show("Alert cannot be placed beyond the last candle.");
                                                retracementLine.Alerts.Remove(alertItem);
                                                return false;
                                            }
                                            if (Convert.ToDouble(retracementLine.X1) < ConversionUtility.Min(groupAlertEntity.AlertVariableValue.Substring(0, 2), 30, false))
                                            {
                                                if (chartKey.GraphDataType == Constants.GraphDataType.Oscillator)
                                                {
                                                    if (chartKey.Oscillator > 0)
                                                    {
                                                        CustomMessageBox.CustomMessageBox.Show("You are placing this alert value out of the visible Industry range. Embedded alerts may not work!");
                                                        retracementLine.Alerts.Remove(alertItem);
                                                        return false;
                                                    }
                                                }
                                            }
                                            // Same offset rule as for horizontal lines, with
                                            // LevelValue in place of the line value. Condition 4
                                            // adds a percent or subtracts the absolute trigger;
                                            // otherwise the rounded level is used, so a LevelValue
                                            // of 75.125 becomes 75.12 under Math.Round's default
                                            // ties-to-even rule.
                                            if (alertItem.AlertConditionItemValue == 4)
                                            {
                                                if (alertItem.AlertVariable == ConstantStrings.Percentage)
                                                {
                                                    alertValue = Math.Round(Convert.ToDecimal(alertItem.LevelValue), 2) +
                                                                 (alertItem.AlertTriggerValue / 100m) * Math.Round(Convert.ToDecimal(alertItem.LevelValue), 2);
                                                }
                                                else
                                                {
                                                    alertValue = Math.Round(Convert.ToDecimal(alertItem.LevelValue), 2) + decimal.Negate(alertItem.AlertTriggerValue);
                                                }
                                            }
                                            else
                                            {
                                                alertValue = Math.Round(Convert.ToDecimal(alertItem.LevelValue), 2);
                                            }

                                            // Layout: type number, id, timestamp, level value,
                                            // retracement level, X1 as an integer, start date,
                                            // start price, X2 as an integer, end date, end price
                                            // and time frame. Here each date has separators
                                            // stripped from its own text before it is appended.
                                            groupAlertEntity.AlertParam = saveAlert.Append((int)Constants.ToolType.Retracement)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(retracementId)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(timeStamp)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(alertItem.LevelValue)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(alertItem.RetracementLevel)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(Convert.ToInt32(retracementLine.X1).ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(retracementLine.StartDate.ToString().Replace(Constants.DateSeperator, ""))
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(retracementLine.StartPrice.ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(Convert.ToInt32(retracementLine.X2).ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(retracementLine.EndDate.ToString().Replace(Constants.DateSeperator, ""))
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(retracementLine.EndPrice.ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(timeFrame)
                                                                                   .ToString();
                                            alertItem.AlertParam = groupAlertEntity.AlertParam;
                                            alertItem.LineColor = retracementLine.LineColor;
                                            alertItem.LineThickness = retracementLine.LineThickness;
                                            alertItem.LineStyle = retracementLine.LineStyle;
                                            alertItem.LineOpacity = retracementLine.LineOpacity;
                                            alertItem.ShowText = retracementLine.ShowText;
                                            alertItem.TextColor = retracementLine.TextColor;
                                            alertItem.TextFont = retracementLine.TextFont;
                                            alertItem.ToolId = retracementLine.ToolId;
                                            alertItem.AlertSound = retracementLine.AlertSound;
                                            alertItem.IsLocked = retracementLine.IsLocked;
                                            alertItem.IsVisible = retracementLine.IsVisible;
                                            toolMatcher.Tool = retracementLine;
                                            break;
                                        }
                                    // Fibonacci extensions get only the oscillator check, with no
                                    // last-candle check. Only AlertParam is copied onto the entry,
                                    // so none of the tool's styling is carried over.
                                    case Constants.ToolType.FibonacciExtension:
                                        {
                                            FibonacciExtensionLineNew fibLine = (FibonacciExtensionLineNew)tool;
                                            if (Convert.ToDouble(fibLine.X1) < ConversionUtility.Min(groupAlertEntity.AlertVariableValue.Substring(0, 2), 30, false))
                                            {
                                                if (chartKey.GraphDataType == Constants.GraphDataType.Oscillator)
                                                {
                                                    if (chartKey.Oscillator > 0)
                                                    {
                                                        CustomMessageBox.CustomMessageBox.Show("You are placing this alert value out of the visible Industry range. Embedded alerts may not work!");
                                                        fibLine.Alerts.Remove(alertItem);
                                                        return false;
                                                    }
                                                }
                                            }
                                            string fibId = fibLine.ToolId.ToString();
                                            // Same condition-4 offset rule on LevelValue as in the
                                            // retracement case.
                                            if (alertItem.AlertConditionItemValue == 4)
                                            {
                                                if (alertItem.AlertVariable == ConstantStrings.Percentage)
                                                {
                                                    alertValue = Math.Round(Convert.ToDecimal(alertItem.LevelValue), 2) +
                                                                 (alertItem.AlertTriggerValue / 100m) * Math.Round(Convert.ToDecimal(alertItem.LevelValue), 2);
                                                }
                                                else
                                                {
                                                    alertValue = Math.Round(Convert.ToDecimal(alertItem.LevelValue), 2) + decimal.Negate(alertItem.AlertTriggerValue);
                                                }
                                            }
                                            else
                                            {
                                                alertValue = Math.Round(Convert.ToDecimal(alertItem.LevelValue), 2);
                                            }

                                            // Layout: type number, id, timestamp, level value, X1,
                                            // start date, start price, X2, end date, end price,
                                            // X3, ret date and time frame. RetDate must not be
                                            // null, since Replace is called on it directly.
                                            groupAlertEntity.AlertParam = saveAlert.Append((int)Constants.ToolType.FibonacciExtension)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(fibId)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(timeStamp)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(alertItem.LevelValue)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(Convert.ToInt32(fibLine.X1).ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(fibLine.StartDate.ToString().Replace(Constants.DateSeperator, ""))
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(fibLine.StartPrice.ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(Convert.ToInt32(fibLine.X2).ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(fibLine.EndDate.ToString().Replace(Constants.DateSeperator, ""))
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(fibLine.EndPrice.ToString())
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(fibLine.X3)
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(fibLine.RetDate.Replace(Constants.DateSeperator, ""))
                                                                                   .Append(Constants.ChrAtTheRate)
                                                                                   .Append(timeFrame)
                                                                                   .ToString();
                                            alertItem.AlertParam = groupAlertEntity.AlertParam;
                                            // The tool-list update after the loop has no Fibonacci
                                            // case, so this tool is not added to
                                            // LatestToolHolder.liTool. It still sets the
                                            // activity's tool type.
                                            toolMatcher.Tool = fibLine;
                                            break;
                                        }
                                    // Support and resistance zones share one class. ZoneType
                                    // decides which edge the level is built from and which edge
                                    // value the entry stores.
                                    case Constants.ToolType.SupportZone:
                                    case Constants.ToolType.ResistanceZone:
                                        {
                                            string zoneId = string.Empty;
                                            // A null ToolId falls back to
                                            // ConstantStrings.DefaultZoneId, so the id field is
                                            // filled even when the zone has no id.
                                            if (((ZoneRectangleNew)tool).ToolId != null)
                                            {
                                                zoneId = ((ZoneRectangleNew)tool).ToolId.ToString();
                                            }
                                            else
                                            {
                                                zoneId = ConstantStrings.DefaultZoneId;
                                            }
                                            ZoneRectangleNew zone = (ZoneRectangleNew)tool;
                                            // GetZoneAlertValue gives the base level; for
                                            // condition value 6 it is replaced below using a zone
                                            // edge.
                                            alertValue = CommonFunction.GetZoneAlertValue(alertValue, zone, zone.Y1, zone.Y2, alertItem);
                                            timeFrame = chartContainer.TimeFrame;
                                            // Condition value 6: a support zone uses Y1 and a
                                            // resistance zone uses Y2. A percentage trigger is
                                            // added as a percent of the rounded edge; otherwise
                                            // the trigger is subtracted. Example: resistance Y2
                                            // 200 with 5 percent gives 210; with an absolute 5 it
                                            // gives 195.
                                            if (alertItem.AlertConditionItemValue == 6)
                                            {
                                                if (alertItem.AlertVariable == ConstantStrings.Percentage)
                                                {
                                                    if (zone.ZoneType == Constants.ToolType.SupportZone)
                                                    {
                                                        alertValue = Math.Round(Convert.ToDecimal(zone.Y1), 2) +
                                                                     (alertItem.AlertTriggerValue / 100m) * Math.Round(Convert.ToDecimal(zone.Y1), 2);
                                                    }
                                                    else if (zone.ZoneType == Constants.ToolType.ResistanceZone)
                                                    {
                                                        alertValue = Math.Round(Convert.ToDecimal(zone.Y2), 2) +
                                                                     (alertItem.AlertTriggerValue / 100m) * Math.Round(Convert.ToDecimal(zone.Y2), 2);
                                                    }
                                                }
                                                else if (zone.ZoneType == Constants.ToolType.SupportZone)
                                                {
                                                    alertValue = Math.Round(Convert.ToDecimal(zone.Y1), 2) + decimal.Negate(alertItem.AlertTriggerValue);
                                                }
                                                else if (zone.ZoneType == Constants.ToolType.ResistanceZone)
                                                {
                                                    alertValue = Math.Round(Convert.ToDecimal(zone.Y2), 2) + decimal.Negate(alertItem.AlertTriggerValue);
                                                }
                                            }
                                            // Null dates are replaced with empty text on the zone
                                            // itself, so the ToString and Replace calls below do
                                            // not throw.
                                            if (zone.Date2 == null)
                                            {
                                                zone.Date2 = "";
                                            }
                                            if (zone.Date1 == null)
                                            {
                                                zone.Date1 = "";
                                            }

                                            // The type number written first follows the tool's
                                            // toolType.
                                            if (((Indicator)tool).toolType == Constants.ToolType.SupportZone)
                                            {
                                                saveAlert.Append((int)Constants.ToolType.SupportZone).Append(Constants.ChrAtTheRate);
                                            }
                                            else
                                            {
                                                saveAlert.Append((int)Constants.ToolType.ResistanceZone).Append(Constants.ChrAtTheRate);
                                            }
                                            // Fields after the type: id, timestamp, X1 as an
                                            // integer, date 1, Y1, X2 as an integer, date 2, Y2,
                                            // the left and right extension flags and the time
                                            // frame. The three target values, chart mode, option
                                            // delta and fixed line-type marker follow further
                                            // down.
                                            saveAlert.Append(zoneId)
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(timeStamp)
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(Convert.ToInt32(zone.X1).ToString())
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(zone.Date1.ToString().Replace(Constants.DateSeperator, ""))
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(zone.Y1.ToString())
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(Convert.ToInt32(zone.X2).ToString())
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(zone.Date2.ToString().Replace(Constants.DateSeperator, ""))
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(zone.Y2.ToString())
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(zone.ZoneLeftExtn ? Constants.One : Constants.Zero)
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(zone.ZoneRightExtn ? Constants.One : Constants.Zero)
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(timeFrame.ToString())
                                                     .Append(Constants.ChrAtTheRate);

                                            // Defaults used when no matching target tool is found;
                                            // their Val is then whatever a new Target1New holds.
                                            Target1New target = new Target1New();
                                            Target1New target1 = new Target1New();
                                            Target1New target2 = new Target1New();
                                            // Target tools are matched on this value: a tool
                                            // counts only if its SelectedStrikeTime equals it and
                                            // its name contains the right label.
                                            string hash = CommonFunction.GetTime(chartContainer);
                                            int optionDelta = 0;

                                            // Historical and multi-stock charts keep their tools
                                            // in oToolHolder. Other modes use lstTools and may
                                            // also supply an option delta.
                                            if (chartContainer.CurrentMode == WinFormChartConstant.Mode.HistoricalChart || chartContainer.CurrentMode == WinFormChartConstant.Mode.MultiStockChart)
                                            {
                                                // When several tools match one label, the last one
                                                // enumerated wins, since each match overwrites the
                                                // variable. A tool whose name contains more than one
                                                // label fills more than one slot.
                                                foreach (Target1New target4 in chartContainer.oToolHolder.OfType<Target1New>())
                                                {
                                                    if (target4.Name != null)
                                                    {
                                                        if (target4.Name.Contains("TARGET1"))
                                                        {
                                                            if (target4.SelectedStrikeTime == hash)
                                                            {
                                                                target = target4;
                                                            }
                                                        }
                                                    }
                                                    if (target4.Name != null)
                                                    {
                                                        if (target4.Name.Contains("TARGET2"))
                                                        {
                                                            if (target4.SelectedStrikeTime == hash)
                                                            {
                                                                target1 = target4;
                                                            }
                                                        }
                                                    }
                                                    if (target4.Name != null)
                                                    {
                                                        if (target4.Name.Contains("TARGET3"))
                                                        {
                                                            if (target4.SelectedStrikeTime == hash)
                                                            {
                                                                target2 = target4;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The option delta comes from the third ancestor
                                                // control when it is a GraphBaseContainer. For any
                                                // other ancestor, or for modes other than line and
                                                // HLC bar charts, it stays 0.
                                                GraphBaseContainer igc = chartContainer.Parent.Parent.Parent as GraphBaseContainer;
                                                if (igc != null)
                                                {
                                                    if (chartContainer.CurrentMode == WinFormChartConstant.Mode.LineChart && igc.IgcUpdateCall != null)
                                                    {
                                                        // Line charts take OptionDelta, and HLC bar charts
                                                        // take SpotDelta below.
                                                        optionDelta = igc.IgcUpdateCall.OptionDelta;
                                                    }
                                                    if (chartContainer.CurrentMode == WinFormChartConstant.Mode.HLCBarChart && igc.igcUpdateHL != null)
                                                    {
                                                        optionDelta = igc.igcUpdateHL.SpotDelta;
                                                    }
                                                }
                                                // Same label and strike-time matching as in the
                                                // branch above, over lstTools.
                                                foreach (Target1New target3 in chartContainer.lstTools.OfType<Target1New>())
                                                {
                                                    if (target3.Name != null)
                                                    {
                                                        if (target3.Name.Contains("TARGET1"))
                                                        {
                                                            if (target3.SelectedStrikeTime == hash)
                                                            {
                                                                target = target3;
                                                            }
                                                        }
                                                    }
                                                    if (target3.Name != null)
                                                    {
                                                        if (target3.Name.Contains("TARGET2"))
                                                        {
                                                            if (target3.SelectedStrikeTime == hash)
                                                            {
                                                                target1 = target3;
                                                            }
                                                        }
                                                    }
                                                    if (target3.Name != null)
                                                    {
                                                        if (target3.Name.Contains("TARGET3"))
                                                        {
                                                            if (target3.SelectedStrikeTime == hash)
                                                            {
                                                                target2 = target3;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // A target's value is written only when the entry's
                                            // own target setting is non-null and not
                                            // Constants.Zero. Otherwise 0 fills the slot, so the
                                            // three target fields are present in both cases.
                                            if (alertItem.Target1 != null && alertItem.Target1 != Constants.Zero)
                                            {
                                                saveAlert.Append(target.Val).Append(Constants.ChrAtTheRate);
                                            }
                                            else
                                            {
                                                saveAlert.Append(0).Append(Constants.ChrAtTheRate);
                                            }

                                            if (alertItem.Target2 != null && alertItem.Target2 != Constants.Zero)
                                            {
                                                saveAlert.Append(target1.Val).Append(Constants.ChrAtTheRate);
                                            }
                                            else
                                            {
                                                saveAlert.Append(0).Append(Constants.ChrAtTheRate);
                                            }

                                            if (alertItem.Target3 != null && alertItem.Target3 != Constants.Zero)
                                            {
                                                saveAlert.Append(target2.Val).Append(Constants.ChrAtTheRate);
                                            }
                                            else
                                            {
                                                saveAlert.Append(0).Append(Constants.ChrAtTheRate);
                                            }

                                            // The chart mode is appended through its default text
                                            // form, followed by the delta and the fixed line-type
                                            // marker that ends the zone parameter.
                                            saveAlert.Append(chartContainer.CurrentMode)
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(optionDelta.ToString())
                                                     .Append(Constants.ChrAtTheRate)
                                                     .Append(Constants.AlertLineType.Fixed);

                                            groupAlertEntity.AlertParam = saveAlert.ToString();
                                            alertItem.AlertParam = groupAlertEntity.AlertParam;
                                            // Besides the common styling, zones copy their fill,
                                            // border and extension settings onto the entry.
                                            alertItem.FillColor = zone.FillColor;
                                            alertItem.LineColor = zone.LineColor;
                                            alertItem.LineThickness = zone.LineThickness;
                                            alertItem.LineStyle = zone.LineStyle;
                                            alertItem.LineOpacity = zone.LineOpacity;
                                            alertItem.ShowText = zone.ShowText;
                                            alertItem.TextColor = zone.TextColor;
                                            alertItem.TextFont = zone.TextFont;
                                            alertItem.ToolId = zone.ToolId;
                                            alertItem.AlertSound = zone.AlertSound;
                                            alertItem.IsLocked = zone.IsLocked;
                                            alertItem.IsVisible = zone.IsVisible;
                                            alertItem.FillOpacity = zone.FillOpacity;
                                            alertItem.BorderColor = zone.BorderColor;
                                            alertItem.BorderStyle = zone.BorderStyle;
                                            alertItem.ExtendLeft = zone.ZoneLeftExtn;
                                            alertItem.ExtendRight = zone.ZoneRightExtn;
                                            alertItem.TextFont = zone.TextFont;
                                            // A support zone stores its TopValue as the entry's
                                            // zone alert value, and any other zone type stores
                                            // BottomValue.
                                            if (zone.ZoneType == Constants.ToolType.SupportZone)
                                            {
                                                alertItem.ZoneAlertValue = zone.TopValue;
                                            }
                                            else
                                            {
                                                alertItem.ZoneAlertValue = zone.BottomValue;
                                            }
                                            toolMatcher.Tool = zone;
                                            break;
                                        }
                                }

                                // The placed command is the pipe-format symbol followed directly
                                // by the entity's string form, so every entity field must be set
                                // before this line.
                                finalSymbol = finalSymbol + groupAlertEntity.ToString();
                                // The level is rounded to two places here, so 55.506 becomes
                                // 55.51. A non-empty result is an error text: the entry is marked
                                // failed and flag becomes true. An empty result queues the
                                // command.
                                saveAlerts = this.CheckAlertValidity(alertItem, tool, strSave, groupAlertEntity, Math.Round(alertValue, 2), true, chartContainer);
                                if (saveAlerts != string.Empty)
                                {
                                    errorMessage = string.Concat(errorMessage, saveAlerts, Environment.NewLine);
                                    flag = true;
                                    // Failed entries are removed from alertItems after the loop
                                    // and never reach the serialized alerts.
                                    alertList.Add(alertItem);
                                }
                                else
                                {
                                    // Passing entries are only queued here; nothing is sent until
                                    // every entry has been handled.
                                    remove_alerts_list.Add(finalSymbol);
                                }
                            }
                            else
                            {
                                // An invalid entry ends the call with false, dropping the commands
                                // and errors queued for earlier entries.
                                return false;
                            }
                        }
                    }
                }

                // The tool-list update runs only when entries were given. With an empty list it is
                // skipped, and the activity below reports ToolType None.
                if (alertItems.Count > 0)
                {
                    // Entries were given but none reached a drawing case, for instance when none
                    // had the string form "0". The method then returns false without serializing,
                    // placing or reporting anything.
                    if (toolMatcher.Tool == null)
                    {
                        return false;
                    }
                    // Narrows the shared tool list to tools IsSameToolType accepts; each case then
                    // casts them to its concrete class and filters with IsSameTool.
                    IEnumerable<ITradeAlertNew> sameTools = LatestToolHolder.liTool.Where(toolMatcher.IsSameToolType);

                    // For each handled type, the first matching tool is removed and the current
                    // one appended, or the current one is simply appended when nothing matches.
                    // Fibonacci extensions and unlisted types leave the list untouched.
                    switch (toolMatcher.Tool.ToolType)
                    {
                        case Constants.ToolType.HorizontalLine:
                            {
                                List<HorizontalLineNew> horizontalLines = sameTools.Cast<HorizontalLineNew>().Where(toolMatcher.IsSameTool).ToList();
                                if (horizontalLines.Count == 0)
                                {
                                    LatestToolHolder.liTool.Add(toolMatcher.Tool);
                                }
                                else if (horizontalLines != null)
                                {
                                    LatestToolHolder.liTool.Remove(horizontalLines.FirstOrDefault());
                                    LatestToolHolder.liTool.Add(toolMatcher.Tool);
                                }
                                break;
                            }
                        case Constants.ToolType.Retracement:
                            {
                                List<ReTracementLineNew> retracementLines = sameTools.Cast<ReTracementLineNew>().Where(toolMatcher.IsSameTool).ToList();
                                if (retracementLines.Count() == 0)
                                {
                                    LatestToolHolder.liTool.Add(toolMatcher.Tool);
                                }
                                else if (retracementLines != null)
                                {
                                    LatestToolHolder.liTool.Remove(retracementLines.FirstOrDefault());
                                    LatestToolHolder.liTool.Add(toolMatcher.Tool);
                                }
                                break;
                            }
                        case Constants.ToolType.TrendLine:
                        case Constants.ToolType.RayLine:
                            {
                                List<TTTrendLineNew> trendLines = sameTools.Cast<TTTrendLineNew>().Where(toolMatcher.IsSameTool).ToList();
                                if (trendLines.Count() == 0)
                                {
                                    LatestToolHolder.liTool.Add(toolMatcher.Tool);
                                }
                                else if (trendLines != null)
                                {
                                    LatestToolHolder.liTool.Remove(trendLines.FirstOrDefault());
                                    LatestToolHolder.liTool.Add(toolMatcher.Tool);
                                }
                                break;
                            }
                        case Constants.ToolType.SupportZone:
                        case Constants.ToolType.ResistanceZone:
                            {
                                List<ZoneRectangleNew> zones = sameTools.Cast<ZoneRectangleNew>().Where(toolMatcher.IsSameTool).ToList();
                                if (zones.Count() == 0)
                                {
                                    LatestToolHolder.liTool.Add(toolMatcher.Tool);
                                }
                                else if (zones != null)
                                {
                                    LatestToolHolder.liTool.Remove(zones.FirstOrDefault());
                                    LatestToolHolder.liTool.Add(toolMatcher.Tool);
                                }
                                break;
                            }
                    }
                }

                // Errors from all rejected entries are shown once, with trailing newline
                // characters trimmed off the end of the text.
                if (errorMessage != string.Empty)
                {
                    CustomMessageBox.CustomMessageBox.Show(errorMessage.TrimEnd(Environment.NewLine.ToArray()));
                }

                // Removal happens before serialization so rejected entries are left out. This
                // works on the caller's list, which is therefore changed by the call.
                foreach (AlertList item in alertList)
                {
                    alertItems.Remove(item);
                }

                // Each entry still in the list is serialized, including entries skipped by the "0"
                // string check.
                foreach (AlertList item in alertItems)
                {
                    Global.AlertList.SerializedAlerts.Add(item);
                }

                // Commands are placed in the order their entries were processed.
                for (int index = 0; index < remove_alerts_list.Count; index++)
                {
                    // PlaceAlert sits outside the inner try, so an exception from it reaches the
                    // outer catch and stops the remaining placements and the activity report.
                    this.AlertHandler.PlaceAlert(remove_alerts_list[index], false);
                    // Logging failures are caught for each command separately, so they do not stop
                    // later placements.
                    try
                    {
                        string alertCommand = remove_alerts_list[index];
                        // Both command tokens are replaced with the log mask before the command
                        // text goes to the info and debug logs.
                        alertCommand = alertCommand.Replace(ConstantStrings.AlertCommandToken, ConstantStrings.LogMask);
                        alertCommand = alertCommand.Replace(ConstantStrings.AlertCommandSubToken, ConstantStrings.LogMask);
                        Logger.Logger.Instance.Info(ConstantStrings.AlertCommandSaved + alertCommand);
                        Logger.Logger.Instance.Debug(ConstantStrings.AlertCommandSavedDebug + alertCommand);
                    }
                    catch (Exception logException)
                    {
                        Logger.Logger.Instance.Error(ConstantStrings.ExcSaveAlertCommand + logException.ToString());
                    }
                }

                // The activity is reported even when some entries failed. Its tool type is None
                // only when alertItems was empty, since the missing-tool check returns earlier
                // otherwise.
                UATSetAlert activity = ActivityFactory.CreateUATSetAlert();

                // Exchange() is called twice: once for the exchange type and once for the scrip
                // name lookup.
                activity.Exchange = chartContainer.Exchange().GetExchangeType();
                activity.ScripName = chartContainer.GetScripName(chartContainer.Exchange());
                activity.ToolType = toolMatcher.Tool == null ? Constants.ToolType.None : toolMatcher.Tool.ToolType;

                // Listeners are notified first, then the same activity is written to the info log.
                NotifyRegisterUserActivity(activity);
                Logger.Logger.Instance.Info(activity.ToString());
            }
            catch (Exception ex)
            {
                // The full exception detail from StringUtils.GetDetailInfo is logged, and the
                // method falls through to return the flag as it stood when the exception occurred.
                Logger.Logger.Instance.Error(ConstantStrings.ExcSaveAlertFunctionInTradeTigerClient + StringUtils.GetDetailInfo(ex));
            }

            // Reached after a full run or a caught exception: true when at least one entry failed
            // CheckAlertValidity, false when all passed or none was given.
            return flag;
        }

        #endregion SaveAlert
    }
}
