/*
 * Runs a WPF dialog where the user names a condition and types an expression of parameters,
 * numbers, operators and brackets. On OK the text is split into tokens, checked for structure,
 * converted into a prefixed server format and stored on the owner window's settings. The token
 * list arlstCondit is static and shared: btnOk_Click clears it, ValidateString fills and checks
 * it, then the static ConverttoServerFormat reads and rewrites it, so these steps must run in that
 * order within one click. Validation and conversion both push tokens onto a Stack until a closing
 * bracket arrives, then pop the innermost group, check or translate it, and push back a single
 * token in its place. Where exceptions are caught they are logged, and methods that return a value
 * give false or an empty string.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    #region Developer
    /// <summary>
    /// Interaction logic for ConditionBuilderView.xaml
    /// </summary>
    #endregion
    public partial class ConditionBuilderView : Window
    {

        #region Developer
        /// <summary>
        /// Constructor for initializing the condition builder window
        /// </summary>
        #endregion
        public ConditionBuilderView()
        {
            InitializeComponent();
            // The view model starts with an empty condition collection. It also supplies the
            // ParameterList and OperatorList that every token-classification method below reads by
            // casting DataContext, so those methods depend on this assignment having been made.
            this.DataContext = new ConditionBuilderViewModel(new ObservableCollection<ConditionName>());
            // Handling the Paste command on the name box suppresses pasting there. Together with
            // txtCName_PreviewTextInput, this limits the name to typed characters that match
            // sConditionNamePattern.
            txtCName.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, DisablePaste));
        }
        /// <summary>
        /// Conditions created on the new path are appended here; this class only adds to the
        /// collection and never removes from it.
        /// </summary>
        ObservableCollection<ConditionName> cList = new ObservableCollection<ConditionName>();
        public ObservableCollection<ConditionName> CList
        {
            get { return cList; }
            set { cList = value; }
        }
        /// <summary>
        /// Static token list shared by every instance and by the static conversion methods.
        /// btnOk_Click clears it, ValidateString appends to it and ChangeStringFormat rewrites
        /// entries in place, so its content is only meaningful within one OK click.
        /// </summary>
        static List<string> arlstCondit = new List<string>();
        /// <summary>
        /// Order matters: IfCloseBracket and CheckAndOrWithinStatementApply take the first entry
        /// that is present, so Divide is reduced before Multiply, Multiply before Dash and Dash
        /// before Plus.
        /// </summary>
        static string[] arrArithmeticOperators = new string[] { GlobalConstants.Divide, GlobalConstants.Multiply, GlobalConstants.Dash, GlobalConstants.Plus };
        /// <summary>
        /// The six comparison tokens. IsReservedPart looks for any of them as a substring of the
        /// converted text, and CheckAndOrWithinStatement counts them per group.
        /// </summary>
        static string[] arrComparisonOperators = new string[] { GlobalConstants.Greater, GlobalConstants.GreaterEqual, GlobalConstants.Less, GlobalConstants.LessEqual, GlobalConstants.NotEqual, GlobalConstants.Equal };
        string strSource = string.Empty;

        public string Source
        {
            get { return strSource; }
            set { strSource = value; }
        }


        #region Developer
        /// <summary>
        /// Method for prohibit user to paste in condition name box
        /// </summary>
        #endregion
        private void DisablePaste(object sender, ExecutedRoutedEventArgs e)
        {
            // Marking the command handled stops the TextBox from running its own paste handling.
            e.Handled = true;
        }

        #region Developer
        /// <summary>
        /// Method executed when user clicks new condition button
        /// </summary>
        #endregion
        private void btnNewCondition_Click(object sender, RoutedEventArgs e)
        {
            // The button is re-enabled only by btnOk_Click, right before it closes the window.
            btnOk.IsEnabled = false;
            bool result = txtCName.Focus();
        }

        #region Developer
        /// <summary>
        /// Method executed when user clicks ok button
        /// </summary>
        #endregion
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The window must have an owner whose Content is a DOCFView. Otherwise the cast
                // throws, the catch below only logs, and the dialog stays open.
                DOCFView _dcView = (DOCFView)this.Owner.Content;
                // Tokens from an earlier click must be removed first, because ValidateString
                // appends to this static list rather than replacing it.
                arlstCondit.Clear();
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "CB strSelCondit=" + txtExpr.Text.Trim());

                // ValidateString shows its own message on every failure it reports, so this path
                // returns without another one.
                if (!ValidateString(txtExpr.Text.Trim())) //check if syntaxes are valid or not
                {
                    return;
                }
                // ConverttoServerFormat reads the tokens that ValidateString left in arlstCondit.
                // It returns an empty string when it throws, and the length check below turns that
                // into the invalid-syntax message.
                string mGetStrExp = ConverttoServerFormat(txtExpr.Text.Trim());

                // Comparison text that survives in the converted string causes the condition to be
                // rejected, whatever produced it, because GetStringExpression replaces the
                // operator text of each translated group with CommaSep.
                if (IsReservedPart(mGetStrExp)) // converted expression still holds a comparison operator
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sReservedParameterMsg);
                    return;
                }
                if (mGetStrExp.Trim().Length == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sInvalidConditionSyntaxMsg);
                    return;
                }
                // From this clone only CommingCondition is read, for the duplicate-name check.
                // Matching settings are found later by comparing each setting's Exchange with the
                // Exchange of a fresh clone.
                TickQuerySettings tqsNew = ((DOCFSetting)_dcView._cSetting.Clone()).TickQuerySettings;

                // Tag selects the mode. A Tag that matches neither constant skips both branches
                // and the window simply closes. A null Tag throws here and is only logged.
                if ((this.Tag.ToString().Equals(GlobalConstants.sTagValueOnNew))) // condition builder window launched from add new condition
                {
                    if (txtCName.Text.Trim().Length > 0) // condition build name textbox is not empty
                    {
                        // Names are compared after trimming, using the ordinal, case-sensitive
                        // equality of string ==, so "A1" and "a1" count as different names.
                        foreach (ConditionName cLstName in tqsNew.CommingCondition)
                        {
                            if (cLstName.Name == txtCName.Text.Trim())
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show(txtCName.Text + GlobalConstants.sConditionNameExistMsg);
                                return;
                            }
                        }
                        ConditionName conditionName = null;

                        // Title keeps the expression as typed and Value holds the server-format
                        // string; both come from the same trimmed input.
                        ConditionName _commingCondition = new ConditionName();
                        _commingCondition.Name = txtCName.Text.Trim();
                        _commingCondition.Title = txtExpr.Text.Trim();
                        _commingCondition.Value = mGetStrExp;
                        conditionName = _commingCondition;
                        // One ConditionName instance goes into CList and into every matching
                        // setting, so a later change made through any of them is visible through
                        // all of them.
                        CList.Add(conditionName);

                        // Every setting whose Exchange equals the cloned setting's Exchange
                        // receives the condition, so several settings on one exchange all get it.
                        foreach (DOCFSetting _dcs in ((DOCFViewModel)_dcView.DataContext).Settings)
                        {
                            if (_dcs.Exchange == ((DOCFSetting)_dcView._cSetting.Clone()).Exchange)
                            {
                                _dcs.TickQuerySettings.CommingCondition.Add(conditionName);
                            }
                        }
                        // The name box is cleared only after the condition has been added
                        // everywhere.
                        txtCName.Clear();
                    }
                    else // if condition name not available ir empty
                    {
                        // An empty name stops here with focus returned to the name box, before
                        // anything has been added.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result2 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sConditionNameMsg);
                        bool bResult = txtCName.Focus();
                        return;
                    }
                }
                else if ((this.Tag.ToString().Equals(GlobalConstants.sTagValueOnModify))) // condition builder window launched from modify
                {
                    if (txtCName.Text.Trim().Length > 0) // name textbox is not blank
                    {
                        // No name-uniqueness check runs on this path. The name box is known to be
                        // non-empty here.
                        foreach (DOCFSetting _dcs in ((DOCFViewModel)_dcView.DataContext).Settings)
                        {
                            if (_dcs.Exchange == ((DOCFSetting)_dcView._cSetting.Clone()).Exchange) // filter selected condition of tab
                            {
                                // When exactly one condition is selected, it is edited in place.
                                // With none or several selected, a new condition is appended
                                // instead.
                                if (_dcs.TickQuerySettings.CommingCondition.Where(x => x.IsSelected).Count() == 1)
                                {
                                    ConditionName _commingCondition = _dcs.TickQuerySettings.CommingCondition.Where(y => y.IsSelected).FirstOrDefault();
                                    if (txtCName.Text.Trim().Length > 0)
                                    {
                                        _commingCondition.Name = txtCName.Text.Trim();
                                    }
                                    _commingCondition.Title = txtExpr.Text.Trim();
                                    _commingCondition.Value = mGetStrExp;
                                    _commingCondition.Title = txtExpr.Text.Trim();

                                    // The setting's SelectedCondition is updated to follow the
                                    // entry, which may have just been renamed.
                                    _dcs.TickQuerySettings.SelectedCondition = _commingCondition.Name;
                                }
                                else
                                {
                                    ObservableCollection<ConditionName> _commingCondition = _dcs.TickQuerySettings.CommingCondition;
                                    ConditionName _newCondition = new ConditionName();

                                    _newCondition.Name = txtCName.Text.Trim();
                                    _newCondition.Title = txtExpr.Text.Trim();

                                    _newCondition.Value = mGetStrExp;

                                    // The condition added in this branch gets a name, a title and
                                    // a Value, like the one created for a new condition.
                                    _commingCondition.Add(_newCondition);
                                }
                            }
                        }
                        txtCName.Clear();
                    }
                    else // if name textbox is blank
                    {
                        // As on the new path, an empty name returns with focus on the name box
                        // before any setting is changed.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result3 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sConditionNameMsg);
                        bool bResult = txtCName.Focus();
                        return;
                    }
                }
                // Reached after either branch succeeds, and also when Tag matched neither mode.
                btnOk.IsEnabled = true;
                this.Close();
            }
            catch (Exception ex)
            {
                // Any exception is logged only; the dialog stays open and the user sees no
                // message.
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "btnOk_Click ex=" + ex.ToString());
            }
        }

        #region Developer
        /// <summary>
        /// Method for splitting the condition into tokens and validating the syntax of new or modify condition
        /// </summary>
        #endregion
        private bool ValidateString(string strLogic)
        {
            bool flag = true;
            try
            {
                // Every occurrence of sHash is stripped first; ConverttoServerFormat later uses
                // sHash as its separator between elements.
                string strCondit = strLogic.Replace(GlobalConstants.sHash, "");
                // sb collects the characters of a token still being built: a number, a dash that
                // starts a negative number, or a multi-character name not yet matched.
                StringBuilder sb = new StringBuilder();
                // taking operand and operator characters one by one
                for (int i = 0; i < strCondit.Length; i++)
                {
                    char c = strCondit[i];
                    string str = c.ToString();
                    // Whitespace is skipped. A number still ends at a space, because its lookahead
                    // sees the space, but the characters of a name keep accumulating across
                    // spaces.
                    if (!string.IsNullOrEmpty(str.Trim()))
                    {
                        // Example: for "12" the first digit is appended and the loop continues,
                        // because the next character is numeric. The second digit is appended and,
                        // since no numeric character follows, "12" is emitted as one token. Any
                        // text already pending in sb, such as a kept dash, becomes part of that
                        // token.
                        if (IsNumeric(str)) // [operand] - whether element is number or not
                        {
                            sb.Append(strCondit[i]);
                            if (strCondit.Length > i + 1 && IsNumeric(strCondit[i + 1].ToString()))
                            {
                                continue;
                            }
                            arlstCondit.Add(sb.ToString());
                            sb.Clear();
                        }
                        else if (IsParameter(str)) // whether element is parameter or operator
                        {
                            // if operator is not last element
                            if (strCondit.Length > i + 1)
                            {
                                // take next character
                                char sNext = strCondit[i + 1];

                                // operators >= , <= and <>
                                if (((str.Equals(GlobalConstants.Greater) || str.Equals(GlobalConstants.Less)) && sNext == '=') ||
                                    (str.Equals(GlobalConstants.Less) && sNext == '>'))
                                {
                                    // A single character that is itself in ParameterList or
                                    // OperatorList is handled as a complete token. A two-character
                                    // operator must not follow unfinished text, and the pending
                                    // text is shown in the message.
                                    if (sb.ToString().Length > 0)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult result3 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sInvalidSyntaxBefore + sb.ToString());
                                        flag = false;
                                        return flag;
                                    }

                                    // The pair becomes one token, and i++ skips its second
                                    // character.
                                    arlstCondit.Add(str + sNext.ToString());
                                    i++;
                                    continue;
                                }
                            }

                            // Any other single-character token also fails when unmatched text is
                            // pending, for example a partial name directly before a bracket.
                            if (sb.ToString().Length > 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result4 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sInvalidSyntaxBefore + sb.ToString());
                                flag = false;
                                return flag;
                            }

                            // minus sign of a negative number
                            if (str.Equals(GlobalConstants.Dash) && i > 0
                                && ((strCondit.Length > i + 1 && IsNumeric(strCondit[i + 1].ToString()) && IsOperator(strCondit[i - 1].ToString())) || strCondit[i - 1] == '('))
                            {
                                // The dash stays in sb so that the following digits join it into
                                // one negative-number token, which IsNumeric later accepts as an
                                // operand. This happens when a digit follows and the previous
                                // character is an operator, or whenever the previous character is
                                // an opening parenthesis. The previous character is read from the
                                // raw text, so a space before the dash, or a dash at position 0,
                                // makes it an operator token.
                                sb.Append(strCondit[i]);
                                continue;
                            }

                            // Every remaining single-character operator or parameter becomes its
                            // own token.
                            arlstCondit.Add(str);
                        }
                        else // part of a parameter name
                        {
                            // Characters that are neither numeric nor a single-character token
                            // build up until the text matches a parameter or operator name. The
                            // first match is emitted, so when one name is a prefix of another, the
                            // shorter one wins.
                            sb.Append(strCondit[i]);
                            if (IsParameter(sb.ToString().Trim()))
                            {
                                arlstCondit.Add(sb.ToString());
                                sb.Clear();
                            }
                        }
                    }
                }

                // The checks below run in a fixed order and return at the first failure, so this
                // method reports one problem per click. Some checks need a parameter, an opening
                // bracket or a comparison token to be present.
                if (!ContainsParameter(arlstCondit)) // check condition contains a parameter
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result9 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sCorrectIncorrectParanthesesMsg);
                    flag = false;
                    return flag;
                }
                if (!ContainsOpenBracket(arlstCondit)) // check condition contains an opening bracket
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result10 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sCorrectLogicalOperatorMsg);
                    flag = false;
                    return flag;
                }
                // ContainsMathematicalOperator tests for the six comparison tokens, not for
                // arithmetic ones.
                if (!ContainsMathematicalOperator(arlstCondit)) // check condition contains a comparison operator
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result11 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sCorrectMethomaticalOperatorMsg);
                    flag = false;
                    return flag;
                }
                // This first pass covers every token and shows its own message naming the specific
                // bracket error.
                if (!CheckParantheses(arlstCondit, false)) // check opening and closing brackets
                {
                    flag = false;
                    return flag;
                }
                // The second pass is silent and skips the first and last tokens; it passes only
                // when the brackets in between balance on their own. For example, ( ( A ) sAnd ( B
                // ) ) leaves ( A ) sAnd ( B ), which balances, while ( A ) sAnd ( B ) leaves A )
                // sAnd ( B, where a closing bracket comes first, so it fails.
                if (!CheckParantheses(arlstCondit.GetRange(1, arlstCondit.Count - 2), true)) // check brackets inside the outer elements
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result12 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sCorrectwithinStatementMsg);
                    flag = false;
                    return flag;
                }
                // Each flag is raised by one kind of token and lowered by a later one.
                // bConsecutiveOrAnd is raised by sAnd or sOr and lowered by a comparison;
                // bCOpenBrCount is raised by an arithmetic operator and lowered by an operand;
                // bCClosedBrCount is raised by a comparison and lowered by an operand. A flag
                // still raised after the last token means the last such token had nothing of the
                // required kind anywhere to its right.
                bool bCOpenBrCount = false;
                bool bCClosedBrCount = false;
                bool bConsecutiveOrAnd = false;

                for (int i = 0; i < arlstCondit.Count; i++)
                {
                    if (IsLogicalOperator(arlstCondit[i]))
                        bConsecutiveOrAnd = true;
                    if (bConsecutiveOrAnd)
                    {
                        if (IsMathematicalOperator(arlstCondit[i]))
                            bConsecutiveOrAnd = false;
                    }
                    if (IsArithmeticOperator(arlstCondit[i]))
                        bCOpenBrCount = true;
                    if (bCOpenBrCount)
                    {
                        if (IsOperand(arlstCondit[i], false))
                            bCOpenBrCount = false;
                    }
                    if (IsMathematicalOperator(arlstCondit[i]))
                        bCClosedBrCount = true;
                    if (bCClosedBrCount)
                    {
                        if (IsOperand(arlstCondit[i], false))
                            bCClosedBrCount = false;
                    }
                }
                // The flags are reported in this order, so a missing comparison after a logical
                // operator is shown before the arithmetic or comparison gaps.
                if (bConsecutiveOrAnd)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result13 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sCorrectMFilterMsg);
                    flag = false;
                    return flag;
                }
                if (bCOpenBrCount)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result14 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sCorrectPrecedingBracketsMsg);
                    flag = false;
                    return flag;
                }
                if (bCClosedBrCount)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result15 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sCorrectSucceedingBracketsMsg);
                    flag = false;
                    return flag;
                }
                // This is the structural check group by group; it and the methods it calls show
                // their own messages.
                if (!CheckMFilterConditWithinStatement())
                {
                    flag = false;
                    return flag;
                }
                // Leftover text in sb never matched any token. It is reported only here, after all
                // other checks have passed on the tokens that were recognised.
                if (sb.ToString().Trim() == string.Empty)
                {
                    flag = true;
                    return flag;
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result17 = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sConditionLogicMsg + sb.ToString());
                    flag = false;
                    return flag;
                }
            }
            catch (Exception ex)
            {
                // An exception during validation is logged and treated as invalid, without a
                // message box.
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, GlobalConstants.strLog10 + ex.ToString());
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Returns true as soon as any token is in the view model's ParameterList; an empty token
        /// list yields false.
        /// </summary>
        private bool ContainsParameter(List<string> strEqtn)
        {
            bool bFound = false;
            for (int count = 0; count < strEqtn.Count; count++)
            {
                if (((ConditionBuilderViewModel)this.DataContext).ParameterList.Contains(strEqtn[count]))
                {
                    bFound = true;
                    break;
                }
            }
            return bFound;
        }

        /// <summary>
        /// Returns true if any token equals sOpenBracket. The scan runs to the end, which does not
        /// change the result.
        /// </summary>
        private bool ContainsOpenBracket(List<string> strEqtn)
        {
            bool bFound = false;
            for (int count = 0; count < strEqtn.Count; count++)
            {
                if (strEqtn[count] == GlobalConstants.sOpenBracket)
                {
                    bFound = true;
                }
            }
            return bFound;
        }

        /// <summary>
        /// Returns true if any token is one of the six comparison operators.
        /// </summary>
        private bool ContainsMathematicalOperator(List<string> strEqtn)
        {
            bool bFound = false;
            for (int count = 0; count < strEqtn.Count; count++)
            {
                if (IsMathematicalOperator(strEqtn[count]))
                {
                    bFound = true;
                }
            }
            return bFound;
        }

        #region Developper
        /// <summary>
        /// Method to check opening and closing brackets
        /// </summary>
        #endregion
        private bool CheckParantheses(List<string> strEqtn, bool bSilent = false)
        {
            try
            {
                // countOpenBrackets is the current nesting depth. It is decremented only after
                // checking that it is above zero, so it never goes negative.
                int countOpenBrackets = 0;
                for (int count = 0; count < strEqtn.Count; count++)
                {
                    // An opening bracket fails when it is the last token, or when the next token
                    // is an operator other than Plus or Dash. IsOperator is false for brackets, so
                    // "( (" passes here and "( )" is left to the next check.
                    if (strEqtn[count] == GlobalConstants.sOpenBracket)
                    {
                        // an opening bracket may only be followed by an operand, + or -
                        if (strEqtn.Count <= count + 1 || countOpenBrackets < 0
                            || (strEqtn[count + 1] != GlobalConstants.Plus && strEqtn[count + 1] != GlobalConstants.Dash && IsOperator(strEqtn[count + 1])))
                        {
                            if (!bSilent)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sOperatorAfterOpenBracketMsg);
                            }
                            return false;
                        }
                        // Index count + 1 exists here, because the test above already returned
                        // when the bracket was the last token.
                        if (strEqtn[count + 1] == GlobalConstants.sClosedBracket)
                        {
                            if (!bSilent)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sEmptyBracketsMsg);
                            }
                            return false;
                        }
                        countOpenBrackets++;
                    }
                    else if (strEqtn[count] == GlobalConstants.sClosedBracket)
                    {
                        // A closing bracket with no open bracket before it, as in ") P (", fails
                        // at once.
                        if (countOpenBrackets == 0)
                        {
                            if (!bSilent)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sUnbalancedBracketsMsg);
                            }
                            return false;
                        }

                        countOpenBrackets = countOpenBrackets - 1;
                    }
                }

                // A bracket still open at the end also fails. bSilent only suppresses the message;
                // the result is the same either way.
                if (countOpenBrackets > 0)
                {
                    if (!bSilent)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sUnbalancedBracketsMsg);
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "CheckParantheses ex=" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Matches the four arithmetic tokens; null gives false.
        /// </summary>
        private bool IsArithmeticOperator(string strText)
        {
            try
            {
                if (strText != null)
                {
                    if (strText == GlobalConstants.Plus || strText == GlobalConstants.Dash || strText == GlobalConstants.Multiply || strText == GlobalConstants.Divide)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "IsArithmeticOperator ex=" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Matches the six comparison tokens; null gives false.
        /// </summary>
        private bool IsMathematicalOperator(string strText)
        {
            try
            {
                if (strText != null)
                {
                    if (strText == GlobalConstants.Greater || strText == GlobalConstants.GreaterEqual || strText == GlobalConstants.Less
                        || strText == GlobalConstants.LessEqual || strText == GlobalConstants.Equal || strText == GlobalConstants.NotEqual)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "IsMathematicalOperator ex=" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Matches only sAnd and sOr; null gives false.
        /// </summary>
        private bool IsLogicalOperator(string strText)
        {
            try
            {
                if (strText != null)
                {
                    if (strText == GlobalConstants.sAnd || strText == GlobalConstants.sOr)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "IsLogicalOperator ex=" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Unlike IsOperand, numbers do not count here: only sConditionResult and names in
        /// ParameterList do. This is used where a comparison needs a parameter or a reduced result
        /// on its side. sDecimalPoint is rejected before the list lookup.
        /// </summary>
        private bool IsConditionOperand(string strText)
        {
            try
            {
                if (strText == GlobalConstants.sConditionResult)
                {
                    return true;
                }
                if (strText == GlobalConstants.sDecimalPoint)
                {
                    return false;
                }
                if (((ConditionBuilderViewModel)this.DataContext).ParameterList.Contains(strText))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "IsOperand ex=" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// An operand is sConditionResult (unless bExcludeResult is true), a ParameterList name, or
        /// anything decimal.TryParse accepts, such as 12 or -3. A lone sDecimalPoint is rejected
        /// even if it is also in ParameterList.
        /// </summary>
        private bool IsOperand(string strText, bool bExcludeResult = false)
        {
            try
            {
                bool bOperand = false;
                if (!bExcludeResult)
                {
                    if (strText == GlobalConstants.sConditionResult)
                    {
                        return true;
                    }
                }
                if (((ConditionBuilderViewModel)this.DataContext).ParameterList.Contains(strText))
                {
                    bOperand = true;
                }
                if (IsNumeric(strText))
                {
                    if (strText != GlobalConstants.sDecimalPoint)
                    {
                        bOperand = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return bOperand;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "IsOperand ex=" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Brackets never count as operators, even if OperatorList holds them. Any other token
        /// counts exactly when it is in OperatorList.
        /// </summary>
        private bool IsOperator(string strText)
        {
            try
            {
                if (strText == GlobalConstants.sOpenBracket || strText == GlobalConstants.sClosedBracket)
                {
                    return false;
                }
                if (((ConditionBuilderViewModel)this.DataContext).OperatorList.Contains(strText))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "IsOperand ex=" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// sDecimalPoint alone counts as numeric, so the tokenizer keeps a decimal point inside a
        /// number token. Otherwise decimal.TryParse with the current culture decides, so "-5" is
        /// numeric and a parameter name is not.
        /// </summary>
        private bool IsNumeric(string strText)
        {
            decimal dValue = default(decimal);
            try
            {
                if (strText == GlobalConstants.sDecimalPoint)
                {
                    return true;
                }
                if (decimal.TryParse(strText, out dValue))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "IsNumeric ex=" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Used by the tokenizer to recognise complete tokens, so operator names count here as well
        /// as parameter names.
        /// </summary>
        private bool IsParameter(string strText)
        {
            try
            {
                if (((ConditionBuilderViewModel)this.DataContext).ParameterList.Contains(strText))
                {
                    return true;
                }
                if (((ConditionBuilderViewModel)this.DataContext).OperatorList.Contains(strText))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "IsParameter ex=" + ex.ToString());
                return false;
            }
        }

        #region Developer
        /// <summary>
        /// Method to convert the condition tokens into server format
        /// </summary>
        #endregion
        public static string ConverttoServerFormat(string exp)
        {
            try
            {
                // The tokens come from the shared arlstCondit, so ValidateString must have filled
                // it during the same click.
                string mGetStrChange = string.Empty;
                Stack stk = new Stack();
                // ChangeStringFormat rewrites some tokens of the shared list in place before the
                // list is copied.
                ChangeStringFormat();
                List<string> arrlst = new List<string>(arlstCondit);
                // When any arithmetic token is present, ReplaceConditMFilterOperator first folds
                // groups of the exact shape "( a op b )" into server format.
                if (CheckMFilterOprWithinStatement(arlstCondit))
                {
                    Stack _tempStack = new Stack();
                    for (int i = 0; i < arrlst.Count; i++)
                    {
                        _tempStack.Push(arrlst[i]);
                    }
                    ReplaceConditMFilterOperator(ref _tempStack);
                    // An empty stack means the fold scan popped every token without finding a
                    // group, so arrlst keeps the unfolded tokens.
                    if (_tempStack.Count > 0)
                    {
                        // ToArray lists a Stack from top to bottom, so reversing the array
                        // restores the typed order.
                        List<object> lstStack = _tempStack.ToArray().ToList();
                        lstStack.Reverse();
                        arrlst.Clear();
                        for (int i = 0; i < lstStack.Count(); i++)
                        {
                            arrlst.Add(lstStack[i].ToString());
                        }
                    }
                }
                // Main pass: each closing bracket triggers translation of the innermost group,
                // which is then replaced on the stack by a single string.
                for (int i = 0; i < arrlst.Count; i++)
                {
                    if (arrlst[i] != GlobalConstants.sClosedBracket)
                    {
                        stk.Push(arrlst[i]);
                    }
                    else
                    {
                        stk.Push(arrlst[i]);
                        // The test looks at the whole stack, not only the current group.
                        if (CheckLogOprWithinStatement(stk))
                        {
                            IfCloseBracket(ref stk); // convert arithmetic operations inside the brackets
                        }
                        // GetStringExpression pops up to and including the nearest opening bracket
                        // and returns that run as one string.
                        mGetStrChange = GetStringExpression(ref stk); // expression of the closed brackets in server format
                        stk.Push(mGetStrChange);
                    }
                }
                StringBuilder sbUpper = new StringBuilder();
                List<string> lststkElement = new List<string>();
                // j fixes the count before the loop, because Pop shrinks the stack on every
                // iteration.
                for (int i = 0, j = stk.Count; i < j; i++)
                {
                    lststkElement.Add(stk.Pop().ToString());
                }
                lststkElement.Reverse();
                for (int i = 0; i < lststkElement.Count; i++)
                {
                    // Each element, whether a translated group or a plain token, is followed by
                    // sHash, so the result ends with sHash; the Trim below removes only spaces.
                    sbUpper.Append(lststkElement[i] + GlobalConstants.sHash);
                }
                return sbUpper.ToString().Trim(new char[] { ' ' });
            }
            catch (Exception ex)
            {
                // On any exception the caller gets an empty string, which btnOk_Click reports as
                // invalid syntax.
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, "ConverttoServerFormat ex=" + ex.ToString());
                return string.Empty;
            }
        }

        #region Developer
        /// <summary>
        /// Method to check whether the expression still holds a comparison operator
        /// </summary>
        #endregion
        private static bool IsReservedPart(string sStrValue)
        {
            // This is a substring test, so a comparison token embedded anywhere in the text
            // counts.
            return Array.Exists(arrComparisonOperators, x => sStrValue.Contains(x));
        }

        private static bool CheckMFilterOprWithinStatement(List<string> list)
        {
            // Returns true when any arithmetic token is an element of the list.
            return Array.Exists(arrArithmeticOperators, x => list.Contains(x));
        }

        private static bool CheckLogOprWithinStatement(Stack strStack)
        {
            // Element equality over the whole stack: a translated group string that merely
            // contains an arithmetic token does not count.
            return Array.Exists(arrArithmeticOperators, x => strStack.Contains(x));
        }

        private static void ReplaceConditMFilterOperator(ref Stack strStack)
        {
            if (!CheckLogOprWithinStatement(strStack))
            {
                return;
            }
            List<string> strEqtn = new List<string>();
            try
            {
                int count = strStack.Count;
                // Without a closing bracket on the stack, nothing is folded and the stack is left
                // untouched.
                if (strStack.Contains(GlobalConstants.sClosedBracket))
                {
                    // Tokens are popped from the top, so strEqtn holds them right to left. When an
                    // opening bracket is popped, the last five entries read backwards are "( a op
                    // b )" in typed order: entry Count-3 is the operator and Count-5 the closing
                    // bracket. For "P Plus ( Q Dash 2 )" the pops are ), 2, Dash, Q, (, and that
                    // group is translated.
                    for (int i = 0; i < count; i++)
                    {
                        if (strStack.Peek().ToString() != GlobalConstants.sOpenBracket)
                        {
                            strEqtn.Add(strStack.Pop().ToString());
                        }
                        else
                        {
                            strEqtn.Add(strStack.Pop().ToString());
                            if (arrArithmeticOperators.Contains(strEqtn[strEqtn.Count - 3]))
                            {
                                if (strEqtn[strEqtn.Count - 5] == GlobalConstants.sClosedBracket)
                                {
                                    // Pushing from Count-1 down to Count-5 puts the group in typed
                                    // order with the closing bracket on top, which is what
                                    // GetStringExpression pops first.
                                    Stack stkBracket = new Stack();
                                    for (int j = 1; j <= 5; j++)
                                    {
                                        stkBracket.Push(strEqtn[strEqtn.Count - j]);
                                    }
                                    string strBtwDownDoller = GetStringExpression(ref stkBracket);
                                    // The first Count-5 entries are the tokens to the right of the
                                    // group, still right to left. Appending the translated group
                                    // and reversing gives the group, then the rest, in typed
                                    // order, which is pushed back onto the tokens left of the
                                    // group.
                                    strEqtn = strEqtn.GetRange(0, strEqtn.Count - 5);
                                    strEqtn.Add(strBtwDownDoller);
                                    strEqtn.Reverse();
                                    for (int j = 0; j < strEqtn.Count; j++)
                                    {
                                        strStack.Push(strEqtn[j]);
                                    }
                                    // Recursion repeats the scan until no arithmetic token
                                    // remains, or until a full scan finds no five-token group.
                                    ReplaceConditMFilterOperator(ref strStack);
                                    return;
                                }
                            }
                        }
                    }
                    // Reached after every token was popped without a match, so the stack is empty
                    // and ConverttoServerFormat keeps its own copy.
                    return;
                }
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, GlobalConstants.sExceptionRplaceConditMFilter + ex.ToString());
            }
        }

        #region Developer
        /// <summary>
        /// Method to replace the arithmetic operations of the stack by their server format expression
        /// </summary>
        #endregion
        private static void IfCloseBracket(ref Stack strStack)
        {
            List<string> arrstrEqn = new List<string>();
            try
            {
                string strOperator = string.Empty;
                bool bFound = false;
                // The first operator in arrArithmeticOperators order that appears anywhere on the
                // stack is chosen: Divide, then Multiply, then Dash, then Plus.
                for (int i = 0; i < arrArithmeticOperators.Length; i++)
                {
                    if (strStack.Contains(arrArithmeticOperators[i]))
                    {
                        strOperator = arrArithmeticOperators[i];
                        bFound = true;
                        break;
                    }
                }
                if (bFound)
                {
                    int intcount = strStack.Count;
                    // Popping from the top stops at the rightmost occurrence of that operator and
                    // takes one more token. The list then ends with the right operand, the
                    // operator and the left operand.
                    for (int count = 0; count < intcount; count++)
                    {
                        if (strOperator != strStack.Peek().ToString())
                        {
                            arrstrEqn.Add(strStack.Pop().ToString());
                        }
                        else
                        {
                            arrstrEqn.Add(strStack.Pop().ToString());
                            arrstrEqn.Add(strStack.Pop().ToString());
                            break;
                        }
                    }
                    if (arrstrEqn.Count > 0)
                    {
                        // drop the brackets around a single operand
                        if (arrstrEqn.Count > 3 && arrstrEqn[0] == GlobalConstants.sClosedBracket && arrstrEqn[2] == GlobalConstants.sOpenBracket
                            && !arrArithmeticOperators.Contains(arrstrEqn[1]) && !arrComparisonOperators.Contains(arrstrEqn[1]))
                        {
                            // When the popped run starts with ") x (" and x is not an operator,
                            // the brackets around x are dropped. RemoveAt(0) removes the closing
                            // bracket, after which the opening bracket has moved to index 1.
                            arrstrEqn.RemoveAt(0);
                            arrstrEqn.RemoveAt(1);
                        }
                        // The new stack is pushed as "( left op right )", so GetStringExpression
                        // pops it back in typed order and translates it.
                        Stack stkOperation = new Stack();
                        stkOperation.Push(GlobalConstants.sOpenBracket);
                        stkOperation.Push(arrstrEqn[arrstrEqn.Count - 1]);
                        stkOperation.Push(arrstrEqn[arrstrEqn.Count - 2]);
                        stkOperation.Push(arrstrEqn[arrstrEqn.Count - 3]);
                        stkOperation.Push(GlobalConstants.sClosedBracket);
                        string strSubs = GetStringExpression(ref stkOperation);
                        // Everything popped before the right operand is put back after the
                        // translated group, restoring typed order. Example: for "( a Plus b
                        // Multiply c )", "b Multiply c" is folded first into X, leaving "( a Plus
                        // X )". The recursive call folds "a Plus X" into Y, leaving "( Y )", which
                        // GetStringExpression later joins with its brackets and no prefix.
                        arrstrEqn = arrstrEqn.GetRange(0, arrstrEqn.Count - 3);
                        arrstrEqn.Add(strSubs);
                        arrstrEqn.Reverse();
                        for (int i = 0; i < arrstrEqn.Count; i++)
                        {
                            strStack.Push(arrstrEqn[i]);
                        }
                        // Recursion continues while any arithmetic token is still an element of
                        // the stack.
                        if (CheckLogOprWithinStatement(strStack))
                        {
                            IfCloseBracket(ref strStack);
                        }
                    }
                }
            }
            catch (StackOverflowException SOEx1)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, "IfCloseBracket so=" + SOEx1.ToString());
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, "IfCloseBracket ex=" + ex.ToString());
            }
        }

        #region Developer
        /// <summary>
        /// Method to  change back the string in non server format
        /// </summary>
        #endregion
        public static void ChangeStringFormat()
        {
            try
            {
                // Each token equal to one of the eight listed constants is replaced by its paired
                // constant; other tokens stay as they are. The work is done in place on the shared
                // arlstCondit, so after ConverttoServerFormat has run, the list no longer matches
                // what ValidateString produced.
                for (int cnt = 0; cnt < arlstCondit.Count; cnt++)
                {
                    switch (arlstCondit[cnt])
                    {
                        case GlobalConstants._ABS:
                            arlstCondit[cnt] = arlstCondit[cnt].Replace(GlobalConstants._ABS, GlobalConstants.BAS);
                            break;
                        case GlobalConstants._CLOSE:
                            arlstCondit[cnt] = arlstCondit[cnt].Replace(GlobalConstants._CLOSE, GlobalConstants.EEV);
                            break;
                        case GlobalConstants._PER:
                            arlstCondit[cnt] = arlstCondit[cnt].Replace(GlobalConstants._PER, GlobalConstants.ESR);
                            break;
                        case GlobalConstants._VOL:
                            arlstCondit[cnt] = arlstCondit[cnt].Replace(GlobalConstants._VOL, GlobalConstants.LOV);
                            break;
                        case GlobalConstants._ABSViceVersa:
                            arlstCondit[cnt] = arlstCondit[cnt].Replace(GlobalConstants._ABSViceVersa, GlobalConstants.BASReverse);
                            break;
                        case GlobalConstants._CLOSEViceVersa:
                            arlstCondit[cnt] = arlstCondit[cnt].Replace(GlobalConstants._CLOSEViceVersa, GlobalConstants.EEVReverse);
                            break;
                        case GlobalConstants._PERViceVersa:
                            arlstCondit[cnt] = arlstCondit[cnt].Replace(GlobalConstants._PERViceVersa, GlobalConstants.ESRReverse);
                            break;
                        case GlobalConstants._VOLViceVersa:
                            arlstCondit[cnt] = arlstCondit[cnt].Replace(GlobalConstants._VOLViceVersa, GlobalConstants.LOVReverse);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, GlobalConstants.strLog12 + ex.ToString());
            }
        }

        #region SubDeveloper
        /// <summary>
        /// Method pops the elements up to the opening bracket and gives them as one server format expression
        /// </summary>
        #endregion
        public static string GetStringExpression(ref Stack stk)
        {
            try
            {
                List<string> chkIParams = new List<string>();
                // The count is taken first because Pop shrinks the stack. Without an opening
                // bracket, the whole stack is consumed.
                int _itmStakCount = stk.Count;
                for (int count = 0; count < _itmStakCount; count++)
                {
                    if (stk.Peek().ToString() != GlobalConstants.sOpenBracket)
                    {
                        chkIParams.Add(stk.Pop().ToString());
                    }
                    else
                    {
                        chkIParams.Add(stk.Pop().ToString());
                        break;
                    }
                }
                StringBuilder sbJoinExpr = new StringBuilder();
                // Reversing restores typed order, from the opening bracket to the closing one.
                chkIParams.Reverse();
                string newsbUpperflag = string.Empty;
                string newsbStringstatus = string.Empty;
                // Every token is appended with no separator. Only the last recognised operator in
                // the group sets the prefix and the text to replace.
                foreach (string item in chkIParams)
                {
                    switch (item)
                    {
                        case GlobalConstants.Greater:
                            newsbUpperflag = GlobalConstants.ServerGreater;
                            newsbStringstatus = GlobalConstants.Greater;
                            break;
                        case GlobalConstants.GreaterEqual:
                            newsbUpperflag = GlobalConstants.ServerGreaterEqual;
                            newsbStringstatus = GlobalConstants.GreaterEqual;
                            break;
                        case GlobalConstants.Equal:
                            newsbUpperflag = GlobalConstants.ServerEqual;
                            newsbStringstatus = GlobalConstants.Equal;
                            break;
                        case GlobalConstants.Less:
                            newsbUpperflag = GlobalConstants.ServerLess;
                            newsbStringstatus = GlobalConstants.Less;
                            break;
                        case GlobalConstants.LessEqual:
                            newsbUpperflag = GlobalConstants.ServerLessEqual;
                            newsbStringstatus = GlobalConstants.LessEqual;
                            break;
                        case GlobalConstants.NotEqual:
                            newsbUpperflag = GlobalConstants.ServerNotEqual;
                            newsbStringstatus = GlobalConstants.NotEqual;
                            break;
                        case GlobalConstants.Plus:
                            newsbUpperflag = GlobalConstants.ServerPlus;
                            newsbStringstatus = GlobalConstants.Plus;
                            break;
                        case GlobalConstants.Dash:
                            newsbUpperflag = GlobalConstants.ServerDash;
                            newsbStringstatus = GlobalConstants.Dash;
                            break;
                        case GlobalConstants.Multiply:
                            newsbUpperflag = GlobalConstants.ServerMultiply;
                            newsbStringstatus = GlobalConstants.Multiply;
                            break;
                        case GlobalConstants.Divide:
                            newsbUpperflag = GlobalConstants.ServerDivide;
                            newsbStringstatus = GlobalConstants.Divide;
                            break;
                    }
                    sbJoinExpr.Append(item);
                }
                // Example: tokens "( P Greater 5 )" are joined into one string. ServerGreater is
                // placed in front, each occurrence of the Greater text is replaced by CommaSep,
                // and one more bracket pair wraps the result.
                sbJoinExpr.Insert(0, newsbUpperflag);
                // With no recognised operator, the joined tokens come back as they are, brackets
                // included, as for a group around one string that was already translated.
                if (string.IsNullOrEmpty(newsbUpperflag))
                {
                    return sbJoinExpr.ToString();
                }
                sbJoinExpr.Replace(newsbStringstatus, GlobalConstants.CommaSep);
                sbJoinExpr.Insert(0, GlobalConstants.sOpenBracket);
                sbJoinExpr.Append(GlobalConstants.sClosedBracket);
                return sbJoinExpr.ToString();
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, "GetStringExpression ex=" + ex.ToString());
                // An exception yields an empty string.
                return string.Empty;
            }
        }

        #region Developer
        /// <summary>
        /// Method to check the order and structure of operands and operators of the innermost statement of the stack
        /// </summary>
        #endregion
        private string CheckAndOrWithinStatement(ref Stack strStack)
        {
            try
            {
                List<string> arlstEquat = new List<string>();
                int count = strStack.Count;
                // Pops the innermost group when a closing bracket is on the stack, and otherwise
                // the whole stack. arlstEquat is in reverse typed order, so a grouped run starts
                // with the closing bracket at index 0.
                if (strStack.Contains(GlobalConstants.sClosedBracket))
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (strStack.Peek().ToString() != GlobalConstants.sOpenBracket)
                        {
                            arlstEquat.Add(strStack.Pop().ToString());
                        }
                        else
                        {
                            arlstEquat.Add(strStack.Pop().ToString());
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        arlstEquat.Add(strStack.Pop().ToString());
                    }
                }
                // sConditionResult is the placeholder that replaces a group that passed the
                // checks.
                string sPreBrackets = GlobalConstants.sConditionResult;
                int iMiddle = arlstEquat.Count / 2;

                // Simple form: "( a op b )" or a bare "a op b". iMiddle is 2 or 1 and indexes the
                // operator; because the list is reversed, iMiddle + 1 is the left operand in typed
                // order.
                if ((arlstEquat.Count == 5 && arlstEquat.Contains(GlobalConstants.sOpenBracket)) || (arlstEquat.Count == 3 && !arlstEquat.Contains(GlobalConstants.sOpenBracket)))
                {
                    if (IsOperand(arlstEquat[iMiddle - 1], false) && IsOperand(arlstEquat[iMiddle + 1], false) && IsOperator(arlstEquat[iMiddle]))
                    {
                        if (IsArithmeticOperator(arlstEquat[iMiddle]))
                        {
                            // With nothing left on the stack, this group is the whole remaining
                            // expression, and an arithmetic group is allowed there only between
                            // two numbers.
                            if (strStack.Count == 0)
                            {
                                if (!(IsNumeric(arlstEquat[iMiddle + 1]) && IsNumeric(arlstEquat[iMiddle - 1])))
                                {
                                    ShowMessageConditionFormat(arlstEquat, GlobalConstants.sArithmeticOperandRule, GlobalConstants.sArithmeticOperandMsg);
                                    return string.Empty;
                                }
                            }
                            else
                            {
                                // iNext is the group size, plus four when the group already holds
                                // sConditionResult. Added to the stack depth, it indexes
                                // arlstCondit, and an sAnd or sOr token at that position requires
                                // a comparison in this arithmetic group.
                                int iNext = arlstEquat.Contains(GlobalConstants.sConditionResult) ? arlstEquat.Count + 4 : arlstEquat.Count;
                                if (strStack.Count + iNext < arlstCondit.Count && IsLogicalOperator(arlstCondit[strStack.Count + iNext]))
                                {
                                    if (!ContainsMathematicalOperator(arlstEquat))
                                    {
                                        ShowMessageConditionFormat(arlstEquat, GlobalConstants.sArithmeticLogicalRule, GlobalConstants.sArithmeticLogicalMsg);
                                        return string.Empty;
                                    }
                                }
                                else if (IsLogicalOperator(strStack.ToArray()[0].ToString()))
                                {
                                    // Otherwise, a logical token directly left of the group also
                                    // rejects the arithmetic. ToArray()[0] is the stack top, which
                                    // is the token just before the group.
                                    ShowMessageConditionFormat(arlstEquat, GlobalConstants.sLogicalArithmeticRule, GlobalConstants.sLogicalArithmeticMsg);
                                    return string.Empty;
                                }
                            }
                        }
                        // A number as the left operand of a comparison is rejected.
                        if (IsNumeric(arlstEquat[iMiddle + 1]) && ContainsMathematicalOperator(arlstEquat))
                        {
                            ShowMessageConditionFormat(arlstEquat, GlobalConstants.sNumericComparisonRule, GlobalConstants.sNumericComparisonMsg);
                            return string.Empty;
                        }
                        // sAnd or sOr may only join two reduced results.
                        if (IsLogicalOperator(arlstEquat[iMiddle])
                            && !(arlstEquat[iMiddle - 1] == GlobalConstants.sConditionResult && arlstEquat[iMiddle + 1] == GlobalConstants.sConditionResult))
                        {
                            ShowMessageConditionFormat(arlstEquat, GlobalConstants.sLogicalOperandRule, GlobalConstants.sLogicalOperandMsg);
                            return string.Empty;
                        }
                        // The group passed and is replaced by sConditionResult.
                        return sPreBrackets;
                    }
                    // A three- or five-token group that is not an operand, an operator and an
                    // operand returns empty without any message of its own.
                    return string.Empty;
                }

                // A bare run of five or more tokens with more than one logical operator fails
                // without a message; with at most one, it goes on to the reduction below.
                if (arlstEquat.Count >= 5 && !arlstEquat.Contains(GlobalConstants.sOpenBracket))
                {
                    int countLogical = 0;
                    for (int i = 0; i < arlstEquat.Count; i++)
                    {
                        if (IsLogicalOperator(arlstEquat[i]))
                        {
                            countLogical++;
                        }
                    }
                    if (countLogical > 1)
                    {
                        return string.Empty;
                    }
                }
                else if (arlstEquat.Count == 3)
                {
                    // Three tokens with brackets, a single operand such as "( P )". It passes when
                    // an operator is directly before it on the stack or at the arlstCondit
                    // position after it, or when it is a lone result with nothing left on the
                    // stack.
                    if (arlstEquat[0] == GlobalConstants.sClosedBracket && arlstEquat[2] == GlobalConstants.sOpenBracket && IsOperand(arlstEquat[1], false))
                    {
                        if ((strStack.Count > 0 ? IsOperator(strStack.Peek().ToString()) : false) || IsOperator(arlstCondit[strStack.Count + arlstEquat.Count]))
                        {
                            return sPreBrackets;
                        }
                        if (strStack.Count == 0 && arlstEquat[0] == GlobalConstants.sClosedBracket && arlstEquat[2] == GlobalConstants.sOpenBracket
                            && arlstEquat[1] == GlobalConstants.sConditionResult)
                        {
                            return sPreBrackets;
                        }
                        // Any other single bracketed operand fails without a message.
                        return string.Empty;
                    }
                }
                else if (IsOperand(arlstEquat[iMiddle - 1], false) && IsOperand(arlstEquat[iMiddle + 1], false) && IsOperator(arlstEquat[iMiddle]))
                {
                    // For a longer group whose middle token is an operator between operands, a
                    // logical middle with no comparison in the group must join two results.
                    if (IsLogicalOperator(arlstEquat[iMiddle]) && !ContainsMathematicalOperator(arlstEquat)
                        && !(arlstEquat[iMiddle - 1] == GlobalConstants.sConditionResult && arlstEquat[iMiddle + 1] == GlobalConstants.sConditionResult))
                    {
                        ShowMessageConditionFormat(arlstEquat, GlobalConstants.sLogicalOperandStatementRule, GlobalConstants.sLogicalOperandMsg);
                        return string.Empty;
                    }
                }
                else
                {
                    // For the remaining shapes, more than one comparison in one group is rejected.
                    List<string> lstOpr = arlstEquat.FindAll(x => arrComparisonOperators.Contains(x));
                    if (lstOpr.Count > 1)
                    {
                        ShowMessageConditionFormat(arlstEquat, GlobalConstants.sMultipleComparisonRule, GlobalConstants.sMFilterConparisionMsg);
                        return string.Empty;
                    }
                    // For a bracketed group with a comparison, the tokens after its index in this
                    // reversed list are the ones to its left in the text. They must include a
                    // parameter or a result and may otherwise hold only brackets and arithmetic
                    // operators; a number there is rejected.
                    if (arlstEquat[arlstEquat.Count - 1] == GlobalConstants.sOpenBracket && arlstEquat[0] == GlobalConstants.sClosedBracket
                        && ContainsMathematicalOperator(arlstEquat) && lstOpr.Count > 0)
                    {
                        int iOpr = arlstEquat.IndexOf(lstOpr[0]);
                        bool bOperand = false;
                        for (int i = iOpr + 1; i < arlstEquat.Count - 1; i++)
                        {
                            if (arlstEquat.Count - 1 > iOpr + 1)
                            {
                                if (IsConditionOperand(arlstEquat[i]))
                                {
                                    bOperand = true;
                                }
                                else if (arlstEquat[i] != GlobalConstants.sOpenBracket && arlstEquat[i] != GlobalConstants.sClosedBracket && !IsArithmeticOperator(arlstEquat[i]))
                                {
                                    ShowMessageConditionFormat(arlstEquat, GlobalConstants.sComparisonOperandRule, GlobalConstants.sComparisonOperandMsg);
                                    return string.Empty;
                                }
                            }
                        }
                        if (!bOperand)
                        {
                            ShowMessageConditionFormat(arlstEquat, GlobalConstants.sComparisonParameterRule, GlobalConstants.sMFilterParameterMsg);
                            return string.Empty;
                        }
                    }
                }

                // Pushing the reversed list puts the opening bracket on top, so the pops and
                // ToArray in CheckAndOrWithinStatementApply see the tokens in typed order.
                Stack stkEquat = new Stack();
                for (int i = 0; i < arlstEquat.Count; i++)
                {
                    stkEquat.Push(arlstEquat[i]);
                }
                // CheckAndOrWithinStatementApply may already have shown a more specific message,
                // in which case this general one follows it.
                if (!CheckAndOrWithinStatementApply(ref stkEquat))
                {
                    ShowMessageConditionFormat(arlstEquat, GlobalConstants.sStatementRule, GlobalConstants.sStatementMsg);
                    return string.Empty;
                }
                // More than one token left means the group was only partly reduced. The rest is
                // reversed and its end brackets swapped, so a closing bracket is on top and an
                // opening one at the bottom, and the method recurses on that stack alone without
                // touching the caller's strStack.
                if (stkEquat.Count > 1)
                {
                    List<string> lstRemaining = new List<string>();
                    int iCount = stkEquat.Count;
                    for (int i = 0; i < iCount; i++)
                    {
                        lstRemaining.Add(stkEquat.Pop().ToString());
                    }
                    lstRemaining.Reverse();
                    if (lstRemaining[0] == GlobalConstants.sClosedBracket)
                    {
                        lstRemaining[0] = lstRemaining[0].Replace(')', '(');
                    }
                    if (lstRemaining[lstRemaining.Count - 1] == GlobalConstants.sOpenBracket)
                    {
                        lstRemaining[lstRemaining.Count - 1] = lstRemaining[lstRemaining.Count - 1].Replace('(', ')');
                    }
                    for (int i = 0; i < lstRemaining.Count; i++)
                    {
                        stkEquat.Push(lstRemaining[i]);
                    }
                    sPreBrackets = CheckAndOrWithinStatement(ref stkEquat);
                }
                return sPreBrackets;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, "GetStringExpression ex=" + ex.ToString());
                // Any exception is reported with a general message and counts as a failure.
                ShowMessageConditionFormat(null, GlobalConstants.sExpressionError, GlobalConstants.strCommanWarning);
                return string.Empty;
            }
        }

        #region Developer
        /// <summary>
        /// Method displays message in case of invalid order of parameters, operators and brackets
        /// </summary>
        #endregion
        private void ShowMessageConditionFormat(List<string> EquationgivenList, string AppendedString, string commanWarningValue)
        {
            try
            {
                // The user sees only commanWarningValue; the token list and AppendedString go only
                // to the log.
                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(commanWarningValue, "Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                StringBuilder sbnew = new StringBuilder();
                if (EquationgivenList != null)
                {
                    // Reverses the passed list in place, which also changes it for the caller.
                    EquationgivenList.Reverse();
                    for (int i = 0; i < EquationgivenList.Count; i++)
                    {
                        // Tokens are joined with sHash, the same separator ConverttoServerFormat
                        // appends after each element.
                        sbnew.Append(EquationgivenList[i]).Append(GlobalConstants.sHash);
                    }
                }
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, GlobalConstants.strSyntaxMsg + sbnew.ToString() + GlobalConstants.strCommanDot + AppendedString + commanWarningValue);
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, GlobalConstants.strLog13 + ex.ToString());
            }
        }

        #region Developer
        /// <summary>
        /// Method to reduce a statement of the stack to a single result on checking its operators and operands
        /// </summary>
        #endregion
        private bool CheckAndOrWithinStatementApply(ref Stack strStack)
        {
            try
            {
                List<string> lstPopped = new List<string>();
                List<string> lstOperator = new List<string>();
                bool bOperatorFound = false;
                // All arithmetic tokens present are collected in arrArithmeticOperators order, so
                // lstOperator[0] is the one reduced first.
                for (int i = 0; i < arrArithmeticOperators.Length; i++)
                {
                    if (strStack.Contains(arrArithmeticOperators[i]))
                    {
                        lstOperator.Add(arrArithmeticOperators[i]);
                        bOperatorFound = true;
                    }
                }
                // Without arithmetic, the first comparison in typed order becomes the operator,
                // since ToArray starts at the top, which holds the leftmost token.
                if (!bOperatorFound)
                {
                    for (int i = 0; i < strStack.ToArray().Count(); i++)
                    {
                        if (IsMathematicalOperator(strStack.ToArray()[i].ToString()))
                        {
                            // Index 1 is the token right after the opening bracket; when the group
                            // holds a comparison, a number there is rejected.
                            if (IsNumeric(strStack.ToArray()[1].ToString()))
                            {
                                List<string> lstEquat = new List<string>();
                                for (int j = 0; j < strStack.ToArray().Count(); j++)
                                {
                                    lstEquat.Add(strStack.ToArray()[j].ToString());
                                }
                                ShowMessageConditionFormat(lstEquat, GlobalConstants.sNumericComparisonStartRule, GlobalConstants.sNumericComparisonStartMsg);
                                return false;
                            }
                            lstOperator.Add(strStack.ToArray()[i].ToString());
                            bOperatorFound = true;
                            break;
                        }
                    }
                }
                if (bOperatorFound)
                {
                    int count = strStack.Count;
                    // Pops from the leftmost token up to the chosen operator and one token more.
                    // The list then ends with the left operand, the operator and the right operand
                    // in typed order.
                    for (int i = 0; i < count; i++)
                    {
                        if (lstOperator[0] != strStack.Peek().ToString())
                        {
                            lstPopped.Add(strStack.Pop().ToString());
                        }
                        else
                        {
                            lstPopped.Add(strStack.Pop().ToString());
                            lstPopped.Add(strStack.Pop().ToString());
                            break;
                        }
                    }
                    bool bValid = true;
                    // The group is valid when at least one side is an operand, the middle is an
                    // operator and neither side is an operator. For example, "( P Greater 5 )"
                    // pops (, P, Greater, 5.
                    if (!IsOperand(lstPopped[lstPopped.Count - 1], false))
                    {
                        if (!IsOperand(lstPopped[lstPopped.Count - 3], false))
                        {
                            bValid = false;
                        }
                    }
                    if (!IsOperator(lstPopped[lstPopped.Count - 2]))
                    {
                        bValid = false;
                    }
                    if (IsOperator(lstPopped[lstPopped.Count - 3]) || IsOperator(lstPopped[lstPopped.Count - 1]))
                    {
                        bValid = false;
                    }
                    if (bValid)
                    {
                        // Three popped tokens mean the left operand was the first token. The
                        // triple is replaced by one result on top of what remains.
                        if (lstPopped.Count == 3)
                        {
                            strStack.Push(GlobalConstants.sConditionResult);
                            return true;
                        }
                        // Otherwise the triple becomes sConditionResult, the tokens popped before
                        // it are pushed back above it with the leftmost on top, and the reduction
                        // repeats. Example: "( P Plus 1 Greater 5 )" becomes "( R Greater 5 )",
                        // then "( R )", which the bracket rule below collapses to R, where R
                        // stands for sConditionResult.
                        lstPopped.Reverse();
                        strStack.Push(GlobalConstants.sConditionResult);
                        for (int i = 3; i < lstPopped.Count; i++)
                        {
                            strStack.Push(lstPopped[i]);
                        }
                        if (CheckAndOrWithinStatementApply(ref strStack))
                        {
                            return true;
                        }
                        return false;
                    }
                    // bValid is false here; the caller then shows the general statement message.
                    return bValid;
                }
                // No operator is left. A leading "( R )" collapses, and the whole stack is
                // cleared, not only those three tokens.
                if (strStack.ToArray()[0].ToString() == GlobalConstants.sOpenBracket
                    && strStack.ToArray()[1].ToString() == GlobalConstants.sConditionResult
                    && strStack.ToArray()[2].ToString() == GlobalConstants.sClosedBracket)
                {
                    int count = strStack.Count;
                    for (int i = 0; i < count; i++)
                    {
                        strStack.Pop();
                    }
                    strStack.Push(GlobalConstants.sConditionResult);
                    return true;
                }
                // Mixing sAnd and sOr in one group is rejected, so each group uses only one kind
                // of logical operator.
                if (strStack.Contains(GlobalConstants.sAnd) && strStack.Contains(GlobalConstants.sOr))
                {
                    List<string> lstEquat = new List<string>();
                    for (int i = 0; i < strStack.ToArray().Count(); i++)
                    {
                        lstEquat.Add(strStack.ToArray()[i].ToString());
                    }
                    ShowMessageConditionFormat(lstEquat, GlobalConstants.sAndOrRule, GlobalConstants.sAndOprMsg);
                    return false;
                }
                // Any parameter or number still present outside a reduced comparison or arithmetic
                // is rejected; sConditionResult is excluded from this test.
                for (int i = 0; i < strStack.ToArray().Count(); i++)
                {
                    if (IsOperand(strStack.ToArray()[i].ToString(), true))
                    {
                        List<string> lstEquat = new List<string>();
                        for (int j = 0; j < strStack.ToArray().Count(); j++)
                        {
                            lstEquat.Add(strStack.ToArray()[j].ToString());
                        }
                        ShowMessageConditionFormat(lstEquat, GlobalConstants.sOperandOutsideRule, GlobalConstants.sOperandOutsideMsg);
                        return false;
                    }
                }
                // What remains is results joined by one kind of logical operator, plus brackets,
                // and the whole group collapses into one result. For example, "( R sAnd R )"
                // becomes R.
                int iCount = strStack.Count;
                for (int i = 0; i < iCount; i++)
                {
                    strStack.Pop();
                }
                strStack.Push(GlobalConstants.sConditionResult);
                return true;
            }
            catch (StackOverflowException SOEx1)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, "CheckAndOrWithinStatementApply so=" + SOEx1.ToString());
                ShowMessageConditionFormat(null, GlobalConstants.sStackOverflowError, GlobalConstants.strCommanWarning);
                return false;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, "CheckAndOrWithinStatementApply ex=" + ex.ToString());
                ShowMessageConditionFormat(null, GlobalConstants.sValidationError, GlobalConstants.strCommanWarning);
                return false;
            }
        }

        #region Developer
        /// <summary>
        /// Method to evaluate the whole condition statement by statement
        /// </summary>
        #endregion
        private bool CheckMFilterConditWithinStatement()
        {
            try
            {
                string strExpression = string.Empty;
                Stack stkCondit = new Stack();
                // This is the same stack walk as ConverttoServerFormat: tokens are pushed until a
                // closing bracket, then the innermost group is checked and replaced by the
                // returned sConditionResult.
                for (int i = 0; i < arlstCondit.Count; i++)
                {
                    if (arlstCondit[i] != GlobalConstants.sClosedBracket)
                    {
                        stkCondit.Push(arlstCondit[i]);
                    }
                    else
                    {
                        stkCondit.Push(arlstCondit[i]);
                        if (CheckMathematicalOperatorWithoutOperand(stkCondit))
                        {
                            return false;
                        }
                        // An empty return means failure. The callee has shown the message when it
                        // had one, so none is shown here.
                        strExpression = CheckAndOrWithinStatement(ref stkCondit);
                        if (strExpression == string.Empty)
                        {
                            return false;
                        }
                        stkCondit.Push(strExpression);
                    }
                }
                // A single entry means every group reduced to one result.
                if (stkCondit.Count == 1)
                {
                    return true;
                }
                // Otherwise, the top-level tokens outside any bracket are checked once more as one
                // run.
                strExpression = CheckAndOrWithinStatement(ref stkCondit);
                if (strExpression == string.Empty)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, null, "ConverttoServerFormat ex=" + ex.ToString());
                ShowMessageConditionFormat(null, GlobalConstants.sValidationError, GlobalConstants.strCommanWarning);
                return false;
            }
        }

        private bool CheckMathematicalOperatorWithoutOperand(Stack strStack)
        {
            bool bResult = true;
            // The stack depth is used as an index into arlstCondit. It equals the index of the
            // token after the closing bracket just pushed only while no group has been collapsed
            // yet.
            if (strStack.Count < arlstCondit.Count - 1)
            {
                // If that token is a comparison, the stack must hold a parameter or
                // sConditionResult; otherwise a message is shown.
                if (IsMathematicalOperator(arlstCondit[strStack.Count]))
                {
                    List<string> lstEquat = new List<string>();
                    for (int i = 0; i < strStack.ToArray().Count(); i++)
                    {
                        lstEquat.Add(strStack.ToArray()[i].ToString());
                    }
                    for (int i = 0; i < strStack.ToArray().Count(); i++)
                    {
                        if (IsConditionOperand(strStack.ToArray()[i].ToString()))
                        {
                            return false;
                        }
                    }
                    lstEquat.Reverse();
                    ShowMessageConditionFormat(lstEquat, GlobalConstants.sComparisonStartRule, GlobalConstants.sNumericComparisonMsg);
                    // bResult is true here, and true means the check failed and the caller stops.
                    return bResult;
                }
            }
            return false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without changing any setting.
            this.Close();
        }

        private void btnOperator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's Content text is the token that gets inserted.
                string strOperator = ((Button)sender).Content.ToString();
                // With a selection, the selected text is replaced directly on the TextBox, and the
                // caret is placed right after the insertion.
                if (txtExpr.SelectedText.Length > 0)
                {
                    int iStart = txtExpr.SelectionStart;
                    txtExpr.Text = txtExpr.Text.Remove(txtExpr.SelectionStart, txtExpr.SelectionLength);
                    txtExpr.Text = txtExpr.Text.Insert(iStart, strOperator);
                    txtExpr.CaretIndex = iStart + strOperator.Length;
                }
                else
                {
                    // Without a selection, the text is trimmed and the token is inserted at the
                    // caret, or appended when the caret is at or past the trimmed end. The result
                    // is written through the view model's ConditionExpression instead of the
                    // TextBox.
                    StringBuilder sbExpr = new StringBuilder();
                    sbExpr.Append(txtExpr.Text.Trim());
                    int iCaret = txtExpr.CaretIndex + strOperator.Trim().Length;
                    if (txtExpr.Text.Trim().Length > txtExpr.CaretIndex)
                    {
                        sbExpr.Insert(txtExpr.CaretIndex, strOperator);
                    }
                    else
                    {
                        sbExpr.Append(strOperator);
                    }
                    ((ConditionBuilderViewModel)this.DataContext).ConditionExpression = sbExpr.ToString();
                    bool bResult = txtExpr.Focus();
                    // The caret is moved after focus, to its old position plus the trimmed token
                    // length.
                    txtExpr.CaretIndex = iCaret;
                }
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, "btnOperator_Click ex=" + ex.ToString());
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // PreviewKeyDown tunnels from the window before child controls see it, so Escape
                // closes the dialog even while a child control has focus.
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                ConstantParameters.LogFile.Log(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus starts in the name box.
            bool bResult = txtCName.Focus();
        }

        private void txtCName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text that does not match sConditionNamePattern is dropped; pasting is blocked
            // separately in the constructor.
            if (!Regex.IsMatch(e.Text, GlobalConstants.sConditionNamePattern))
            {
                e.Handled = true;
            }
        }

        private void Note_Click(object sender, RoutedEventArgs e)
        {
            // Shows the fixed condition note with a warning icon and an OK button.
            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(GlobalConstants.sConditionNoteMsg, GlobalConstants.sConditionNoteTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
        }
    }
}
