/*
 * Turns a backslash-separated path into a change to igMain.ConditionSets. Segment 11 picks the
 * set, segment 10 picks the condition collection, and segment 13 chooses the action. With "NEW"
 * and no matching collection, a collection is built from the other segments, and its rule text in
 * segment 6 is parsed into Condition objects. That collection then joins the matching set or a new
 * one. With "EXISTING" and a match, the collection is removed. Either change raises
 * ScannerConstant.IsScannertoSerialize. Any exception, such as a path with fewer than 14 segments
 * or a malformed rule, is logged and ends the save where it stood.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MB = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd
    {
        #region Private Methods

        /// <summary>
        /// The method returns nothing and catches every exception, so callers get no sign of
        /// whether anything changed.
        /// </summary>
        private void SaveCondition(string sPatheAndFile)
        {
            ConditionSet set = null;
            try
            {
                Condition cond = null;
                ConditionCollection conditions = null;
                string[] split = null;
                // RemoveEmptyEntries drops empty segments, so a leading or doubled backslash does
                // not shift the fixed indexes read below.
                var fe = sPatheAndFile.Split(@"\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (igMain.ConditionSets == null) return;

                // Matching trims and lowercases both sides, and the first match wins when names
                // repeat.
                set =
                    igMain.ConditionSets.Where(igGroup => igGroup.Name.Trim().ToLower() == fe[11].Trim().ToLower())
                        .FirstOrDefault();

                if (set != null)
                {
                    conditions =
                       set.ConditionCollection.Where(
                            condition => condition.Name.Trim().ToLower() == fe[10].Trim().ToLower())
                            .FirstOrDefault();
                }


                // A new collection is built only when no collection matched and fe[13] is "NEW". A
                // match with "NEW", or no match with "EXISTING", changes nothing and leaves the
                // serialize flag as it was.
                if (conditions == null)
                {
                    if (fe[13] == "NEW")
                    {
                        conditions = new ConditionCollection();
                        conditions.ConditionName = fe[10];
                        // The notes take fe[11], the same segment that names the set.
                        conditions.ConditionNotes = fe[11];
                        conditions.ParentGroup = fe[3];
                        conditions.TimeFrame = fe[5];
                        conditions.DataSeries = this.GetDataSeries(fe[8]);
                        // LivePlay reads the segment that also holds the rule text, so any "False"
                        // inside it turns live play off.
                        if (fe[6].Contains("False"))
                        {
                            conditions.LivePlay = false;
                        }
                        else
                        {
                            conditions.LivePlay = true;
                        }
                        // Groups whose name contains "RunTime" keep their own day limit, and other
                        // groups use the general one. Either limit only grows: with fe[12] "30"
                        // and a limit of 20 the limit becomes 30, while "10" leaves it at 20. A
                        // non-numeric fe[12] throws here.
                        if (fe[3].Contains("RunTime") || fe[3].Contains("RunTimeNifty500Stocks"))
                        {
                            if (Convert.ToInt32(fe[12]) > ConstantMethods.GetRunTimeMaxDays(igMain))
                            {
                                ConstantMethods.SetRunTimeMaxDays(igMain, Convert.ToInt32(fe[12]));
                            }
                        }
                        else
                        {
                            if (Convert.ToInt32(fe[12]) > ConstantMethods.GetMaxDays(igMain))
                            {
                                ConstantMethods.SetMaxDays(igMain, Convert.ToInt32(fe[12]));
                            }
                        }
                       


                        // Invest Scanner rules are joined by "&&" and have uppercase "START"
                        // replaced by the exchange time. Trader Scanner rules are joined by
                        // "__:__" and have "9:15" replaced. A path naming neither leaves split
                        // null, so the else branch parses fe[6] as one rule.
                        string[] splitting = { "&&" };
                        string[] splittingof2days = { "__:__" };
                        if (sPatheAndFile.Contains("Invest Scanner"))
                        {
                            split = fe[6].Trim()
                                .Replace("Start".ToUpper(), Constants.ExchangeTime.ToString())
                                .Split(splitting, StringSplitOptions.RemoveEmptyEntries);
                        }
                        else if (sPatheAndFile.Contains("Trader Scanner"))
                        {
                            split = fe[6].Trim().Replace("9:15", Constants.ExchangeTime.ToString())
                                                            .Split(splittingof2days, StringSplitOptions.RemoveEmptyEntries);
                        }

                        if (split != null)
                        {
                            foreach (string part in split)
                            {
                                if (!string.IsNullOrEmpty(part))
                                {
                                    cond = new Condition();
                                    // Each rule is expected to be wrapped in one outer character
                                    // on each side and to read like "X(Y) Z". For "[A(B) C]" this
                                    // gives firstKey "A", middleKey "B"
                                    // and lastKey "C". A rule with no '(' or ')'
                                    // throws and ends the whole save.
                                    string text = part.Remove(0, 1);
                                    // For "[A(B) C]", text is "A(B) C", with ')' at index 3 and a
                                    // length of 6. middleKey is Substring(2, 3-1-1 = 1). lastKey
                                    // is Substring(3+2, 6-3-2 = 1), where the +2 skips the ')' and
                                    // the one character after it.
                                    text = text.Remove(text.Length - 1, 1);
                                    string firstKey = text.Substring(0, text.IndexOf('('));
                                    string middleKey = text.Substring(firstKey.Length + 1, text.IndexOf(')') - firstKey.Length - 1);
                                    string lastKey = text.Substring(text.IndexOf(')') + 2, text.Length - text.IndexOf(')') - 2);
                                    // The value that StudyMap maps firstKey to becomes the
                                    // parameter directly. The mapped values for lastKey and
                                    // middleKey are instead matched by name in the general and
                                    // condition study lists.
                                    cond.Parameter = ScannerConstant.StudyMap
                                        .FirstOrDefault(pair => pair.Key.Trim() == firstKey.Trim()).Value;
                                    cond.Study = ConditionManager.GeneralList
                                        .Where(s => s.Name == ScannerConstant.StudyMap
                                                                 .FirstOrDefault(pair => pair.Key.Trim() == lastKey.Trim()).Value)
                                        .FirstOrDefault();
                                    // When lastKey resolves to no listed study, a new Study named
                                    // with the raw lastKey keeps the rule. StudyName is set only
                                    // in this case.
                                    if (cond.Study == null)
                                    {
                                        Study study = new Study();
                                        study.Name = lastKey;
                                        cond.Study = study;
                                        cond.StudyName = lastKey;
                                    }
                                    // ConditionStudy stays null when middleKey resolves to no
                                    // listed condition.
                                    cond.ConditionStudy = ConditionManager.ConditionList
                                        .Where(s => s.Name == ScannerConstant.StudyMap
                                                                 .FirstOrDefault(pair => pair.Key.Trim() == middleKey.Trim()).Value)
                                        .FirstOrDefault();
                                    conditions.Conditions.Add(cond);
                                }
                            }
                        }
                        else
                        {
                            // This applies the same parsing as the loop body to the whole trimmed
                            // fe[6] as one rule.
                            cond = new Condition();
                            string text = fe[6].Trim().Remove(0, 1);
                            text = text.Remove(text.Length - 1, 1);
                            string firstKey = text.Substring(0, text.IndexOf('('));
                            string middleKey = text.Substring(firstKey.Length + 1, text.IndexOf(')') - firstKey.Length - 1);
                            string lastKey = text.Substring(text.IndexOf(')') + 2, text.Length - text.IndexOf(')') - 2);
                            cond.Parameter = ScannerConstant.StudyMap
                                .FirstOrDefault(pair => pair.Key.Trim() == firstKey.Trim()).Value;
                            cond.Study = ConditionManager.GeneralList
                                .Where(s => s.Name == ScannerConstant.StudyMap
                                                         .FirstOrDefault(pair => pair.Key.Trim() == lastKey.Trim()).Value)
                                .FirstOrDefault();
                            if (cond.Study == null)
                            {
                                Study study = new Study();
                                study.Name = lastKey;
                                cond.Study = study;
                                cond.StudyName = lastKey;
                            }
                            cond.ConditionStudy = ConditionManager.ConditionList
                                .Where(s => s.Name == ScannerConstant.StudyMap
                                                         .FirstOrDefault(pair => pair.Key.Trim() == middleKey.Trim()).Value)
                                .FirstOrDefault();
                            conditions.Conditions.Add(cond);
                        }

                        if (set != null)
                        {
                            // A set found by name takes the new collection directly.
                            set.ConditionCollection.Add(conditions);
                        }
                        else
                        {
                            // A set is created only when none matched fe[11]. That new set is
                            // named fe[11] and takes the parent group.
                            set = new ConditionSet();
                            set.Name = fe[11];
                            set.ParentGroup = conditions.ParentGroup;
                            set.ConditionCollection.Add(conditions);
                            igMain.ConditionSets.Add(set);
                        }
                        // The flag is raised only after the collection is attached. A failure
                        // earlier leaves it unset, even though a day limit may already have been
                        // raised.
                        ScannerConstant.IsScannertoSerialize = true;
                    }
                }
                else
                {
                    if (fe[13] == "EXISTING")
                    {
                        // This removes the exact instance found above, so other collections
                        // sharing its name stay in the set.
                        set.ConditionCollection.Remove(conditions);
                        ScannerConstant.IsScannertoSerialize = true;

                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry carries the stack trace and message. Changes made before the
                // failure, such as a raised day limit, are kept.
                ConstantMethods.LT(GeneralEvents.Reference, this, "Exception Occured @Save Condition" + Environment.NewLine + ex.StackTrace + Environment.NewLine + ex.Message);
            }
        }

        #endregion
    }
}
