/*
 * Holds the condition-handling part of DOCFView. It maps numeric condition codes to display names,
 * places incoming ResultSet rows into ResultSets, checks the condition flags and values held in
 * each DOCFSetting, and builds the predefined index list. AddDataToFilter either puts a row into
 * ResultSets directly or, when both the LTP and AIO flags are set, sends its scrip through
 * AddScripForFilter with FIlterSource.UpdateSummary. ValidateTextBoxNotBlank and
 * ValidateComBoBoxNotBlank walk DOCFViewModel.Settings, stop at the first failing setting, store
 * it in gu.SelectedItem and return a message; an empty string means the check passed. Every method
 * catches any exception and logs it through GeneralEvents.Reference.LogException instead of
 * letting it propagate.
 */
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using DevExpress.Xpf.Editors;
    using Pelralix.TradeTiger.CustomMessageBox;

    /// <summary>
    /// Advanced/Detailed Market Overview Control
    /// </summary>
    public partial class DOCFView : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the name of the condition.
        /// </summary>
        /// <param name="ConditionId">The condition identifier.</param>
        /// <returns>ConditionName.</returns>
        public string GetConditionName(int ConditionId)
        {
            // Starts empty, so any code without a case, such as 3 through 7 or anything above 24,
            // leaves the caller with string.Empty rather than null.
            string strConditionName = string.Empty;
            try
            {
                switch (ConditionId)
                {
                    case 12:
                        strConditionName = "Close 0.1% Bet. UC & -ve";
                        break;
                    case 13:
                        strConditionName = "Close 0.1% Bet. LC & +ve";
                        break;
                    case 1:
                        strConditionName = "Most Active";
                        break;
                    case 20:
                        strConditionName = "Long Coverings";
                        break;
                    case 21:
                        strConditionName = "Short Coverings";
                        break;
                    case 17:
                        strConditionName = "Close below Pivot";
                        break;
                    case 2:
                        strConditionName = "2-20%";
                        break;
                    case 10:
                        strConditionName = "Near 52 Week High";
                        break;
                    case 11:
                        strConditionName = "Near 52 Week Low";
                        break;
                    case 19:
                        strConditionName = "Short Buildup";
                        break;
                    case 18:
                        strConditionName = "Long Buildup";
                        break;
                    case 8:
                        strConditionName = "+ve Double Aggressive Condition";
                        break;
                    case 9:
                        strConditionName = "-ve Double Aggressive Condition";
                        break;
                    case 22:
                        strConditionName = "Close below Pivot S1";
                        break;
                    case 16:
                        strConditionName = "Close above Pivot";
                        break;
                    case 14:
                        strConditionName = "Close at Upper Circuit";
                        break;
                    case 15:
                        strConditionName = "Close at Lower Circuit";
                        break;
                    case 24:
                        strConditionName = "Near 8000 Scrip Level";
                        break;
                    case 23:
                        strConditionName = "Close above Pivot R1";
                        break;
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
            return strConditionName;
        }

        /// <summary>
        /// Places one incoming ResultSet according to three flags. Unless isNewOrUpdate is set, the
        /// row is simply appended to ResultSets. When isLTP and isFilterAIO are both true, the row
        /// is handed to AddScripForFilter instead of being appended. With isNewOrUpdate, condition
        /// codes are grouped (22; 1 and 2; 8, 9 and 18 to 21; 3 to 6; 7; everything else), and the
        /// first existing row from the same group decides where the new row goes. Any exception,
        /// including one from a null Scrip, is logged with the method name prefixed.
        /// </summary>
        public void AddDataToFilter(ResultSet rs, bool isNewOrUpdate = false, bool isLTP = false, bool isFilterAIO = false)
        {
            try
            {
                if (isNewOrUpdate)
                {
                    // Each group looks up the first row in ResultSets whose code falls in the same
                    // group, not necessarily the same code; for example an incoming code 9 finds
                    // an existing code 20 row as its match.
                    switch (rs.ConditionCode)
                    {
                        case 22:

                            ResultSet matchedUCRs = this.ResultSets.FirstOrDefault(x => (x.ConditionCode == 22));

                            if (matchedUCRs != null)
                            {
                                // The & evaluates both flags without short-circuiting, and the
                                // branch is taken only when both are true. On this path the
                                // existing group row is removed and re-sent through
                                // AddScripForFilter, and the incoming rs is not added to
                                // ResultSets.
                                if (isLTP & isFilterAIO)
                                {
                                    this.ResultSets.Remove(matchedUCRs);

                                    var lstScrips = new List<string>();
                                    // AddScripForFilter takes a list, so a single-entry list is
                                    // built from the part of Scrip before the first space; for a
                                    // Scrip of "ABC EQ" the entry is "ABC", and a Scrip with no
                                    // space is passed whole.
                                    lstScrips.Add(matchedUCRs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, matchedUCRs);
                                }
                                else
                                {
                                    // Inserting at the matched row's index puts rs directly in
                                    // front of it while the older row stays; if the match sits at
                                    // index 3, the new row takes index 3 and the old one moves to
                                    // 4.
                                    int index = this.ResultSets.IndexOf(matchedUCRs);
                                    this.ResultSets.Insert(index, rs);
                                }
                            }
                            else
                            {
                                // No row of this group exists yet, so the new row is either routed
                                // through AddScripForFilter or appended at the end.
                                if (isLTP & isFilterAIO)
                                {
                                    var lstScrips = new List<string>();
                                    lstScrips.Add(rs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, rs);
                                }
                                else
                                {
                                    this.ResultSets.Add(rs);
                                }
                            }

                            break;
                        case 1:
                        case 2:
                            // Codes 1 and 2 are treated as one group, so an existing row with
                            // either code is the anchor for an incoming row with either code.
                            ResultSet matchedUCAndGO20Rs = this.ResultSets.FirstOrDefault(x => (x.ConditionCode == 1 || x.ConditionCode == 2));

                            if (matchedUCAndGO20Rs != null)
                            {
                                if (isLTP & isFilterAIO)
                                {
                                    this.ResultSets.Remove(matchedUCAndGO20Rs);

                                    var lstScrips = new List<string>();
                                    lstScrips.Add(matchedUCAndGO20Rs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, matchedUCAndGO20Rs);
                                }
                                else
                                {
                                    int index = this.ResultSets.IndexOf(matchedUCAndGO20Rs);
                                    this.ResultSets.Insert(index, rs);
                                }
                            }
                            else
                            {
                                if (isLTP & isFilterAIO)
                                {
                                    var lstScrips = new List<string>();
                                    lstScrips.Add(rs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, rs);
                                }
                                else
                                {
                                    this.ResultSets.Add(rs);
                                }
                            }
                            break;

                        case 8:
                        case 9:
                        case 18:
                        case 19:
                        case 20:
                        case 21:

                            // This group spans six codes; the lookup must list the same codes as
                            // the case labels above, or rows would be grouped differently from how
                            // they are dispatched.
                            ResultSet matchedNegativeDArs = this.ResultSets.FirstOrDefault(x => (x.ConditionCode == 8 || x.ConditionCode == 9 || x.ConditionCode == 18 || x.ConditionCode == 19 || x.ConditionCode == 20 || x.ConditionCode == 21));

                            if (matchedNegativeDArs != null)
                            {
                                if (isLTP & isFilterAIO)
                                {
                                    this.ResultSets.Remove(matchedNegativeDArs);

                                    var lstScrips = new List<string>();
                                    lstScrips.Add(matchedNegativeDArs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, matchedNegativeDArs);
                                }
                                else
                                {
                                    int index = this.ResultSets.IndexOf(matchedNegativeDArs);
                                    this.ResultSets.Insert(index, rs);
                                }
                            }
                            else
                            {
                                if (isLTP & isFilterAIO)
                                {
                                    var lstScrips = new List<string>();
                                    lstScrips.Add(rs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, rs);
                                }
                                else
                                {
                                    this.ResultSets.Add(rs);
                                }
                            }
                            break;

                        case 3:
                        case 4:
                        case 5:
                        case 6:
                            // The range test 3 to 6 matches the four case labels exactly; widening
                            // one without the other changes which rows count as the same group.
                            ResultSet matchedLessThan20Rs = this.ResultSets.FirstOrDefault(x => (x.ConditionCode >= 3 && x.ConditionCode <= 6));

                            if (matchedLessThan20Rs != null)
                            {
                                if (isLTP & isFilterAIO)
                                {
                                    this.ResultSets.Remove(matchedLessThan20Rs);

                                    var lstScrips = new List<string>();
                                    lstScrips.Add(matchedLessThan20Rs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, matchedLessThan20Rs);
                                }
                                else
                                {
                                    int index = this.ResultSets.IndexOf(matchedLessThan20Rs);
                                    this.ResultSets.Insert(index, rs);
                                }
                            }
                            else
                            {
                                if (isLTP & isFilterAIO)
                                {
                                    var lstScrips = new List<string>();
                                    lstScrips.Add(rs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, rs);
                                }
                                else
                                {
                                    this.ResultSets.Add(rs);
                                }
                            }
                            break;

                        case 7:
                            // Code 7 forms a group of its own, so only an existing code 7 row can
                            // be its anchor.
                            ResultSet matchedBridgeRs = this.ResultSets.FirstOrDefault(x => (x.ConditionCode == 7));

                            if (matchedBridgeRs != null)
                            {
                                if (isLTP & isFilterAIO)
                                {
                                    this.ResultSets.Remove(matchedBridgeRs);

                                    var lstScrips = new List<string>();
                                    lstScrips.Add(rs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, rs);
                                }
                                else
                                {
                                    int index = this.ResultSets.IndexOf(matchedBridgeRs);
                                    this.ResultSets.Insert(index, rs);
                                }
                            }
                            else
                            {
                                if (isLTP & isFilterAIO)
                                {
                                    var lstScrips = new List<string>();
                                    lstScrips.Add(rs.Scrip.Split(' ')[0]);

                                    AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, rs);
                                }
                                else
                                {
                                    this.ResultSets.Add(rs);
                                }
                            }
                            break;

                        // Codes outside the grouped sets have no anchor, so they are always
                        // appended or routed exactly as if no match existed.
                        default:

                            if (isLTP & isFilterAIO)
                            {
                                var lstScrips = new List<string>();
                                lstScrips.Add(rs.Scrip.Split(' ')[0]);

                                AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, rs);
                            }
                            else
                            {
                                this.ResultSets.Add(rs);
                            }
                            break;
                    }
                }
                else
                {
                    // Without isNewOrUpdate no grouping is done, and rows are appended in arrival
                    // order regardless of condition code.
                    if (isLTP & isFilterAIO)
                    {
                        var lstScrips = new List<string>();
                        lstScrips.Add(rs.Scrip.Split(' ')[0]);

                        AddScripForFilter(lstScrips, FIlterSource.UpdateSummary, rs);
                    }
                    else
                    {
                        this.ResultSets.Add(rs);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is concatenated into a string, so its ToString text, including the
                // stack trace, is logged after the method name.
                GeneralEvents.Reference.LogException(this, "AddDataToFilter=" + ex);
            }
        }

        /// <summary>
        /// Counts the 23 condition flags spread across ucCondition, upperCtrlCondition and
        /// lowerCtrlCondition of one setting. The result is true only when none of them is checked.
        /// It is false when at least one is checked or when reading a flag throws.
        /// </summary>
        public bool ValidateAtleastOneSelected(DOCFSetting stng)
        {
            bool value = false;
            try
            {
                // count is only compared with zero at the end; it ends equal to what
                // GetExchangeWiseSelectedConditionCount returns for the same setting, since both
                // read the same flags.
                int count = 0;
                // Flags from ucCondition and upperCtrlCondition are read first, then the 17 from
                // lowerCtrlCondition; a null sub-object throws at its first read and the catch
                // leaves value false.
                if (stng.ucCondition.ChkClose0_1PerBetUC_01PerBetUCPer)
                {
                    count++;
                }
                if (stng.ucCondition.ChkClose0_1PerBetUC_1Per)
                {
                    count++;
                }
                if (stng.upperCtrlCondition.ChkClose0_1To2Perby156)
                {
                    count++;
                }
                if (stng.upperCtrlCondition.ChkClose0_1to2Perby9age156)
                {
                    count++;
                }
                if (stng.upperCtrlCondition.ChkCloseAtorAssociateUC)
                {
                    count++;
                }
                if (stng.upperCtrlCondition.ChkClose_MinusveDaClosePer)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkDoneTradeAtUC)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkHitUCFirstTimeInMonth)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkClose_MinusveDaClosePerf)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkPlusveDaClosePer)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkHitUCLast5Days)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkTradeInUC)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkRemainUCMoreThan60Min)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkPlusveDaClosePerf)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkClose0_01PerBetUCPer)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkClose0_05PerBetUCPer)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkClose0_1PerBetUCPer)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkUCLast5MinIntraday)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkHitLCFirstTimeInMonth)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkHitLCLast5Days)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkDoneTradeAtLC)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkTradeInLC)
                {
                    count++;
                }
                if (stng.lowerCtrlCondition.ChkLCLast5MinIntraday)
                {
                    count++;
                }
                // Example: with only ChkTradeInLC checked count is 1 and the method returns false;
                // with every flag clear count is 0 and it returns true.
                if (count == 0)
                {
                    value = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
            return value;
        }

        /// <summary>
        /// Checks the whole view model. It returns the error text when no setting in dvm.Settings
        /// has any of the condition flags checked, and string.Empty otherwise. An empty Settings
        /// collection leaves count at zero and therefore yields the message.
        /// </summary>
        public string ValidateAtleastOneSelected(DOCFViewModel dvm)
        {
            string errorMsg = string.Empty;
            try
            {
                int count = 0;
                foreach (DOCFSetting stng in dvm.Settings)
                {
                    if (stng.ucCondition.ChkClose0_1PerBetUC_01PerBetUCPer)
                    {
                        count++;
                        // This break leaves the foreach, not just the if, so once a checked flag
                        // is found the remaining settings are not visited; afterward only whether
                        // count is still zero matters.
                        break;
                    }
                    if (stng.ucCondition.ChkClose0_1PerBetUC_1Per)
                    {
                        count++;
                        break;
                    }
                    if (stng.upperCtrlCondition.ChkClose0_1To2Perby156)
                    {
                        count++;
                        break;
                    }
                    if (stng.upperCtrlCondition.ChkClose0_1to2Perby9age156)
                    {
                        count++;
                        break;
                    }
                    if (stng.upperCtrlCondition.ChkCloseAtorAssociateUC)
                    {
                        count++;
                        break;
                    }
                    if (stng.upperCtrlCondition.ChkClose_MinusveDaClosePer)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkDoneTradeAtUC)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkHitUCFirstTimeInMonth)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkClose_MinusveDaClosePerf)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkPlusveDaClosePer)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkHitUCLast5Days)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkTradeInUC)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkRemainUCMoreThan60Min)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkPlusveDaClosePerf)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkClose0_01PerBetUCPer)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkClose0_05PerBetUCPer)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkClose0_1PerBetUCPer)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkUCLast5MinIntraday)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkHitLCFirstTimeInMonth)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkHitLCLast5Days)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkDoneTradeAtLC)
                    {
                        count++;
                        break;
                    }
                    if (stng.lowerCtrlCondition.ChkTradeInLC)
                    {
                        count++;
                    }
                    if (stng.lowerCtrlCondition.ChkLCLast5MinIntraday)
                    {
                        count++;
                    }
                }
                // If an exception occurs, errorMsg is still empty, so the caller receives the same
                // result as for a passing check.
                if (count == 0)
                {
                    errorMsg = "Please select atleast one Filter from any Exchange.";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
            return errorMsg;
        }

        /// <summary>
        /// Returns how many of the same 23 flags are checked on one setting, from 0 to 23. Every
        /// flag is tested, so two checked boxes give 2. If a read throws, the count reached so far
        /// is returned after logging.
        /// </summary>
        public int GetExchangeWiseSelectedConditionCount(DOCFSetting stng)
        {
            int value = 0;
            try
            {
                if (stng.ucCondition.ChkClose0_1PerBetUC_01PerBetUCPer)
                {
                    value++;
                }
                if (stng.ucCondition.ChkClose0_1PerBetUC_1Per)
                {
                    value++;
                }
                if (stng.upperCtrlCondition.ChkClose0_1To2Perby156)
                {
                    value++;
                }
                if (stng.upperCtrlCondition.ChkClose0_1to2Perby9age156)
                {
                    value++;
                }
                if (stng.upperCtrlCondition.ChkCloseAtorAssociateUC)
                {
                    value++;
                }
                if (stng.upperCtrlCondition.ChkClose_MinusveDaClosePer)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkDoneTradeAtUC)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkHitUCFirstTimeInMonth)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkClose_MinusveDaClosePerf)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkPlusveDaClosePer)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkHitUCLast5Days)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkTradeInUC)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkRemainUCMoreThan60Min)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkPlusveDaClosePerf)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkClose0_01PerBetUCPer)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkClose0_05PerBetUCPer)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkClose0_1PerBetUCPer)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkUCLast5MinIntraday)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkHitLCFirstTimeInMonth)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkHitLCLast5Days)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkDoneTradeAtLC)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkTradeInLC)
                {
                    value++;
                }
                if (stng.lowerCtrlCondition.ChkLCLast5MinIntraday)
                {
                    value++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
            return value;
        }

        /// <summary>
        /// Checks that each checked condition needing a numeric companion has a non-zero value.
        /// Eight flag and value pairs are tested: ChkCloseAtorAssociateUC with Scrip, and seven
        /// others with float fields compared against 0f.
        /// </summary>
        public string ValidateTextBoxNotBlank(DOCFViewModel dvm)
        {
            string errorMsg = string.Empty;
            try
            {
                int count = 0;
                string exchangeName = string.Empty;

                // Each break exits the foreach, so only the first failing setting is stored in
                // gu.SelectedItem and named in the message, even if later settings also fail.
                foreach (DOCFSetting stng in dvm.Settings)
                {
                    if (stng.upperCtrlCondition.ChkCloseAtorAssociateUC)
                    {
                        if (stng.upperCtrlCondition.Scrip == 0)
                        {
                            count++;
                            exchangeName = stng.Exchange;
                            gu.SelectedItem = stng;
                            gu.SelectedItem = stng;
                            break;
                        }
                    }
                    if (stng.upperCtrlCondition.ChkClose_MinusveDaClosePer)
                    {
                        // The exact comparison with 0f means any non-zero value, including a
                        // negative one, passes this check.
                        if (stng.upperCtrlCondition.XYvalue == 0f)
                        {
                            count++;
                            exchangeName = stng.Exchange;
                            gu.SelectedItem = stng;
                            break;
                        }

                    }
                    if (stng.lowerCtrlCondition.ChkClose_MinusveDaClosePerf)
                    {
                        if (stng.lowerCtrlCondition.Z_value == 0f)
                        {
                            count++;
                            exchangeName = stng.Exchange;
                            gu.SelectedItem = stng;
                            break;
                        }

                    }
                    if (stng.lowerCtrlCondition.ChkPlusveDaClosePer)
                    {
                        if (stng.lowerCtrlCondition.Value2Per == 0f)
                        {
                            count++;
                            exchangeName = stng.Exchange;
                            gu.SelectedItem = stng;
                            break;
                        }

                    }
                    if (stng.lowerCtrlCondition.ChkPlusveDaClosePerf)
                    {
                        if (stng.lowerCtrlCondition.Value20Per == 0f)
                        {
                            count++;
                            exchangeName = stng.Exchange;
                            gu.SelectedItem = stng;
                            break;
                        }

                    }
                    if (stng.lowerCtrlCondition.ChkClose0_01PerBetUCPer)
                    {
                        if (stng.lowerCtrlCondition.Value0_0025PerBetUCPer == 0f)
                        {
                            count++;
                            exchangeName = stng.Exchange;
                            gu.SelectedItem = stng;
                            break;
                        }

                    }
                    if (stng.lowerCtrlCondition.ChkClose0_05PerBetUCPer)
                    {
                        if (stng.lowerCtrlCondition.Value0_05PerBetUCPer == 0f)
                        {
                            count++;
                            exchangeName = stng.Exchange;
                            gu.SelectedItem = stng;
                            break;
                        }

                    }
                    if (stng.lowerCtrlCondition.ChkClose0_1PerBetUCPer)
                    {
                        if (stng.lowerCtrlCondition.Value0_1PerBetUCPer == 0f)
                        {
                            count++;
                            exchangeName = stng.Exchange;
                            gu.SelectedItem = stng;
                            break;
                        }
                    }
                }
                if (count > 0)
                {
                    // Example: if the BSE setting has ChkPlusveDaClosePer checked and Value2Per at
                    // 0, the message reads "Please select atleast one Filter on BSE Exchange."
                    errorMsg = "Please select " + "atleast one " + "Filter on" + " " + exchangeName + " " + "Exchange.";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
            return errorMsg;
        }

        /// <summary>
        /// Only settings with ChkClose0_1to2Perby9age156 checked are tested. Such a setting fails
        /// when it has no selected entry in upperCtrlCondition.LstConditions and
        /// cmbMarketSegments.SelectedItem is null. The first failing setting is stored in
        /// gu.SelectedItem and named in the message.
        /// </summary>
        public string ValidateComBoBoxNotBlank(DOCFViewModel dvm)
        {
            string errorMsg = string.Empty;
            try
            {
                int count = 0;
                string exchangeName = string.Empty;
                foreach (DOCFSetting stng in dvm.Settings)
                {
                    ObservableCollection<ConditionName> lstConditionName = stng.upperCtrlCondition.LstConditions;
                    // A null LstConditions makes Where throw an ArgumentNullException; it is
                    // logged and the empty message is returned.
                    List<ConditionName> cond = lstConditionName.Where(cond1 => cond1.IsSelected == true).ToList();
                    if (stng.upperCtrlCondition.ChkClose0_1to2Perby9age156)
                    {
                        // Both tests are true when the list is empty, so in effect a setting fails
                        // only when no condition is selected and the combo box also has no
                        // SelectedItem.
                        if (stng.upperCtrlCondition.LstConditions.Count == 0 || cond.Count == 0)
                        {
                            if (stng.upperCtrlCondition.cmbMarketSegments.SelectedItem == null)
                            {
                                count++;
                                exchangeName = stng.Exchange;
                                gu.SelectedItem = stng;
                                gu.SelectedItem = stng;
                                break;
                            }
                        }
                    }
                }
                if (count > 0)
                {
                    errorMsg = "Please select " + "atleast one " + "Market Segment on" + " " + exchangeName + " " + "Exchange.";
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
            return errorMsg;
        }
        /// <summary>
        /// Runs when the market segment editor's popup closes. If nothing is left selected, it
        /// shows a warning, then clears both the selected items and the EditValue, resetting that
        /// property to its default.
        /// </summary>
        private void chkCmbMarketSegment_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            try
            {
                // The as cast gives null for any other sender type, and the null check turns that
                // case into a no-op.
                ComboBoxEdit d = sender as ComboBoxEdit;
                if (d != null)
                {
                    if (d.SelectedItems.Count == 0)
                    {
                        CustomMessageBox.MessageBoxResult io = CustomMessageBox.Show("Select atleast 1 Market Segment.");
                        d.DeselectAll();
                        d.ClearValue(ComboBoxEdit.EditValueProperty);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
        }

        /// <summary>
        /// Builds the predefined list for the given comma-separated exchange names, then sets
        /// SelectedIndex on id from fi.SelectedSetting.NSEIndices. Each entry is an exchange name,
        /// an underscore and a scrip or key, with "Symbol" first. For "NSE,MCDEX" the result is
        /// "Symbol", then NSE_ plus each NCIndexMaster scrip, then MCDEX_ plus each
        /// DicMCDEXPredefinedScrips key.
        /// </summary>
        public ObservableCollection<string> GetPredefinedList(string lstExchanges)
        {
            try
            {
                // The saved value is read before fh is cleared and refilled, so the matching entry
                // can be reselected afterwards.
                string IndicesValue = fi.SelectedSetting.NSEIndices;
                fh.Clear();
                // Split does not trim, so "NSE, BSE" yields " BSE", which matches no exchange
                // below and adds nothing. An empty string gives one empty entry with the same
                // effect. A null argument throws after fh has already been cleared.
                List<string> lstExchangeName = lstExchanges.Split(',').ToList();
                // Adds "Symbol" up front when the selected exchanges hold more than one entry
                // keyed BSE or NSE, for example one of each; string.Compare here is
                // case-sensitive.
                if (fi.SelectedSetting.lstSelectedExchanges.Where(exch => string.Compare(exch.Key, "BSE") == 0).ToList().Count + fi.SelectedSetting.lstSelectedExchanges.Where(exch => string.Compare(exch.Key, "NSE") == 0).ToList().Count > 1)
                {
                    fh.Add("Symbol");
                }
                
                foreach (string exchangeName in lstExchangeName)
                {
                    // string.Equals is ordinal and case-sensitive, so "nse" does not match
                    // Exchange.NSE.ToString(); exchange names with no branch add nothing.
                    if (string.Equals(exchangeName, Exchange.NSE.ToString()))
                    {
                        foreach (CashIndexMaster nseCInd in MarketData.NCIndexMaster.Values)
                        {
                            fh.Add(exchangeName + "_" + nseCInd.Scrip);
                        }
                    }
                    else if (string.Equals(exchangeName, Exchange.BSE.ToString()))
                    {
                        foreach (CashIndexMaster bseCInd in MarketData.BCIndexMaster.Values)
                        {
                            fh.Add(exchangeName + "_" + bseCInd.Scrip);
                        }
                    }
                    else if (string.Equals(exchangeName, Exchange.MCDEX.ToString()))
                    {
                        foreach (string s in Constants.DicMCDEXPredefinedScrips.Keys)
                        {
                            fh.Add(exchangeName + "_" + s);
                        }
                    }
                    else if (string.Equals(exchangeName, Exchange.NCDEX.ToString()))
                    {
                        foreach (string s in Constants.lstNCDEXPreDefined)
                        {
                            fh.Add(exchangeName + "_" + s);
                        }
                    }
                }
                // Because fh was cleared first, "Symbol" either already sits at index 0 from the
                // earlier step or is inserted there now, so the fallback index 0 below selects it.
                if (!fh.Contains("Symbol"))
                {
                    fh.Insert(0, "Symbol");
                }
                
                // cmbIndices_SelectionChanged is detached while SelectedIndex is set and
                // reattached afterwards, so restoring the saved choice does not run that handler.
                id.SelectionChanged -= cmbIndices_SelectionChanged;
                if (!string.IsNullOrEmpty(IndicesValue))
                {
                    // When the saved value is not in the rebuilt list, for example because its
                    // exchange is absent from lstExchanges, selection falls back to index 0, the
                    // Symbol entry.
                    if (fh.Contains(IndicesValue))
                    {
                        id.SelectedIndex = fh.IndexOf(IndicesValue);
                    }
                    else
                    {
                        id.SelectedIndex = 0;
                    }
                }
                else
                {
                    id.SelectedIndex = 0;
                }
                id.SelectionChanged += cmbIndices_SelectionChanged;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex);
            }
            // The same fh instance is returned on success and on failure, so after an exception
            // the caller receives whatever entries were added before it.
            return fh;
        }
    }
}
