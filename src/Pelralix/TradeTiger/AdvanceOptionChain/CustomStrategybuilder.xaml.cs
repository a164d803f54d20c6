/*
 * Builds a named custom option strategy from legs the user adds or subtracts in a WPF window. It
 * saves the result to a shared dictionary on a CCOmmon object and to a binary file. A leg from Add
 * or Subtract appends a text to sbLong and a mirrored text to sbshort, pushes matching undo texts
 * onto two stacks, and pushes a COperand onto OperandStack. Undo pops those three stacks together
 * and cuts the popped texts out of the builders. Opening the window with the name of a stored
 * strategy rebuilds this state from its operands and marks it as editing, which lets save
 * overwrite that name.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors;
namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Interaction logic for CustomStrategybuilder.xaml
    /// </summary>
    public partial class CustomStrategybuilder : Window
    {
        #region "Declare Variables"
        /// <summary>
        /// Supplied by the caller. Its KcustomstgyidVCustomstgyholder dictionary, keyed by strategy
        /// name, is read in loadData and written in btnsave_Click, so this field must be set before
        /// loadData runs.
        /// </summary>
        CCOmmon objCommon;
        /// <summary>
        /// Long-side expression text shown in txtExpression. Undo removes text by searching for it,
        /// so each piece appended here must equal the matching Undostack entry.
        /// </summary>
        public StringBuilder sbLong = new StringBuilder();
        /// <summary>
        /// Mirror of sbLong shown in txtExpression1, built in step with it and cut back by entries
        /// from UndoShortstack.
        /// </summary>
        public StringBuilder sbshort = new StringBuilder();
        /// <summary>
        /// Holds one operand per leg. On save the holder stores this stack instance itself, and
        /// Undo pops it once per undone leg.
        /// </summary>
        public Stack<CCOmmon.COperand> OperandStack;//Stack to store operands of expression
        /// <summary>
        /// Long-side undo texts, kept at the same depth as UndoShortstack because Undo pops one
        /// entry from each on every call.
        /// </summary>
        public Stack<string> Undostack = new Stack<string>();
        /// <summary>
        /// Scratch stacks used only by loadData to reverse the saved operand order before the texts
        /// are appended.
        /// </summary>
        public Stack<string> tempLongStack = new Stack<string>();
        public Stack<string> tempShortStack = new Stack<string>();

        /// <summary>
        /// Short-side undo texts, popped together with Undostack.
        /// </summary>
        public Stack<string> UndoShortstack = new Stack<string>();
        /// <summary>
        /// Filled by Undo with the popped long-side text and drained by Redo.
        /// </summary>
        public Stack<string> Redostack = new Stack<string>();
        /// <summary>
        /// Set to the chosen file path only after the holder has been serialised.
        /// </summary>
        public string filepath = "";
        /// <summary>
        /// Strategy name taken from the chosen file name during save.
        /// </summary>
        public string ColumnName = "";
        /// <summary>
        /// Becomes true only after the holder is stored and serialised, just before the window
        /// closes.
        /// </summary>
        public bool IsSaved;
        /// <summary>
        /// True once an existing strategy has been loaded; save then skips the duplicate-name check
        /// and overwrites the entry.
        /// </summary>
        public bool IsEdit;
        /// <summary>
        /// Grid columns keyed by name; save refuses a name found here unless the window is editing.
        /// </summary>
        Dictionary<string, GridColumn> kNameVGridColumn;
        #endregion
        public CustomStrategybuilder(CCOmmon objcc, Dictionary<string, GridColumn> _kNameVGridColumn, string StrategyName)
        {
            InitializeComponent();
            cmbSelect.Items.Refresh();
            cmbIdentifier.Items.Refresh();
            cmbPrice.Items.Refresh();
            // A zero decimal prints as "0", so a leg added without typing a strike gets "PLUS" as
            // its strike text.
            txtstrPrice2.Value = decimal.Zero;
            // Must come before loadData, which reads this object's strategy dictionary.
            objCommon = objcc;
            loadData(StrategyName);
            // Only btnsave_Click reads this dictionary, so assigning it after loadData is enough.
            kNameVGridColumn = _kNameVGridColumn;
        }
        public void loadData(string StrategyName)
        {
            try
            {
                int _intCallStrategy = cmbSelect.Items.IndexOf(StrategyConstants.CALLSTRATEGY);
                int _intPlusStrategy = cmbSelect.Items.IndexOf(StrategyConstants.PLUSSTRATEGY);
                int _intPutStrategy = cmbSelect.Items.IndexOf(StrategyConstants.PUTSTRATEGY);
                int _intIdentifierCE = cmbIdentifier.Items.IndexOf(IdentifiersText.CE);
                int _intIdentifierPE = cmbIdentifier.Items.IndexOf(IdentifiersText.PE);
                int _intStrategyBuy = cmbPrice.Items.IndexOf(ConstantBuySell.BUY);
                int _intStrategySell = cmbPrice.Items.IndexOf(ConstantBuySell.SELL);
                OperandStack = new Stack<CCOmmon.COperand>();
                // An empty name, or a name absent from the dictionary, leaves every stack and
                // builder empty and IsEdit false, so the window starts a new strategy.
                if (StrategyName != string.Empty)
                {
                    if (objCommon.KcustomstgyidVCustomstgyholder.ContainsKey(StrategyName))
                    {
                        CCOmmon.CustomStgyHolder _customStgyObj = objCommon.KcustomstgyidVCustomstgyholder[StrategyName];
                        foreach (var item in _customStgyObj.operStack)
                        {
                            // Rebuilds one leg's long text from the saved operand as operator,
                            // strType, "|", strikeId, ".|", buy1sell2, "|", qtyratio.
                            string _strPlusminus = item.Operator + item.strType + "|" + item.strikeId + ".|" + item.buy1sell2 + "|" + item.qtyratio;
                            tempLongStack.Push(_strPlusminus);
                            // The short text flips the operator and the side: PlusText with
                            // ConstantBuySell.BUY becomes MinusText with ConstantBuySell.SELL, any
                            // operator other than PlusText becomes PlusText, and any side other
                            // than BUY becomes BUY.
                            string _strshort = (item.Operator == ConstantsPlusMinus.PlusText ? ConstantsPlusMinus.MinusText : ConstantsPlusMinus.PlusText) + item.strType + "|" + item.strikeId + ".|" + (item.buy1sell2 == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + item.qtyratio;
                            tempShortStack.Push(_strshort);
                            OperandStack.Push(item);
                        }
                        // Rebuilding from OperandStack restores the saved top-first order.
                        OperandStack = new Stack<CCOmmon.COperand>(OperandStack);
                        // Enumerating a stack yields entries from last pushed to first, so sbLong
                        // and Undostack receive the legs in the reverse of operStack's enumeration
                        // order. For a Stack, which lists its top first, this puts the newest leg
                        // last in the text and on top of Undostack, where Undo expects it.
                        foreach (var item in tempLongStack)
                        {
                            Undostack.Push(item);
                            sbLong.Append(item);
                        }
                        txtExpression.Text = sbLong.ToString();

                        // Same reversal for the short side, so UndoShortstack stays paired entry
                        // for entry with Undostack.
                        foreach (var item in tempShortStack)
                        {
                            UndoShortstack.Push(item);
                            sbshort.Append(item);
                        }
                        txtExpression1.Text = sbshort.ToString();
                        txtcustomstryName.Text = _customStgyObj.CustomstgyName;
                        // Marks the window as editing so that save may reuse this name.
                        IsEdit = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                // A failure while loading is only logged; whatever state was built before it stays
                // in place.
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), Ex);
            }
        }
        private void cmbSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Guards against a cleared selection, where SelectedItem would be null.
                if (this.cmbSelect.SelectedIndex > -1)
                {
                    // Enables only the inputs each type uses. The plus type uses buy/sell only,
                    // the put type the strike only, and the CALLSTRATEGYTEXT item buy/sell only.
                    // Any other item enables identifier, strike and buy/sell.
                    switch (cmbSelect.SelectedItem.ToString())
                    {
                        case StrategyConstants.PLUSSTRATEGY: this.cmbIdentifier.IsEnabled = false;
                            this.txtstrPrice2.IsEnabled = false;
                            this.cmbPrice.IsEnabled = true; break;
                        case StrategyConstants.PUTSTRATEGY: this.cmbIdentifier.IsEnabled = false;
                            this.cmbPrice.IsEnabled = false; this.txtstrPrice2.IsEnabled = true; break;
                        case StrategyConstants.CALLSTRATEGYTEXT: this.cmbIdentifier.IsEnabled = false;
                            this.txtstrPrice2.IsEnabled = false; this.cmbPrice.IsEnabled = true; break;
                        default:
                            this.cmbIdentifier.IsEnabled = true;
                            this.txtstrPrice2.IsEnabled = true;
                            this.cmbPrice.IsEnabled = true; break;
                    }
                }
            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), Ex);
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The "+" is appended to sbLong only when a buy or sell is chosen.
                var _StrBuilder = cmbPrice.SelectedIndex != -1 ? sbLong.Append("+") : sbLong;
                string undoop = string.Empty;
                CCOmmon.COperand operandObj = new CCOmmon.COperand();
                operandObj.Operator = ConstantsPlusMinus.PlusText;
                // Buy or sell must be chosen first. Otherwise only the message is shown, but the
                // display refresh below still runs.
                if (cmbPrice.SelectedIndex != -1)
                {
                    // Picks the leg format from the selected strategy item.
                    switch (cmbSelect.SelectedItem.ToString())
                    {
                        case StrategyConstants.PLUSSTRATEGY:
                            {
                                #region "Pelralix Plus stratgey"
                                // Example: with ConstantBuySell.BUY chosen and quantity 2, sbLong
                                // gains "BUY|" + that item + "|2" after the "+". sbshort gains
                                // "SELL|" + ConstantBuySell.SELL + "|2" with no leading sign.
                                sbLong.Append("BUY|" + cmbPrice.SelectedItem.ToString() + "|" + txtQty2.Text);
                                sbshort.Append("SELL|" + (cmbPrice.SelectedItem.ToString() == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + txtQty2.Text);
                                // The undo text must match what was appended so that Undo can find
                                // it.
                                undoop = "+BUY|" + cmbPrice.SelectedItem.ToString() + "|" + txtQty2.Text;
                                Undostack.Push(undoop);
                                // Equals the text just appended to sbshort, so Undo can locate it
                                // there.
                                UndoShortstack.Push("SELL|" + (cmbPrice.SelectedItem.ToString() == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + txtQty2.Text);
                                operandObj.strType = StrategyConstants.PLUSSTRATEGY;
                                operandObj.buy1sell2 = cmbPrice.SelectedItem.ToString();
                                operandObj.qtyratio = txtQty2.Text;
                                // A plus leg has no strike, so "PLUS" is stored as its strike id.
                                operandObj.strikeId = "PLUS";
                                #endregion
                                break;
                            }
                        case StrategyConstants.PUTSTRATEGY:
                            {
                                #region"Pelralix PUT Stratgey"
                                // A nonzero strike is wrapped in STRIKEPREFIX and STRIKESUFFIX
                                // with an explicit sign, and a value printing as "0" gives "PLUS".
                                // For 100 the middle is "+100"; for -50 it is "-50", because a
                                // leading minus is kept and no plus is added.
                                decimal _decStrike = txtstrPrice2.Value;
                                string result = _decStrike.ToString() != "0"
                                    ? StrategyConstants.STRIKEPREFIX + (_decStrike.ToString().StartsWith(ConstantsPlusMinus.MinusText) ? _decStrike.ToString() : ConstantsPlusMinus.PlusText + _decStrike.ToString()) + StrategyConstants.STRIKESUFFIX
                                    : "PLUS";
                                sbLong.Append(result);
                                // A put leg has no buy/sell side. The long text is signed only by
                                // the "+" already appended, and the short text gets MinusText in
                                // front.
                                sbshort.Append(ConstantsPlusMinus.MinusText + result);
                                undoop = "+" + result;
                                Undostack.Push(undoop);
                                UndoShortstack.Push("-" + result);
                                operandObj.strType = StrategyConstants.PUTSTRATEGY;
                                // Empty because this leg has no buy/sell side.
                                operandObj.buy1sell2 = "";
                                operandObj.qtyratio = txtQty2.Text;
                                operandObj.strikeId = result;
                                #endregion
                                break;
                            }
                        case StrategyConstants.CALLSTRATEGY:
                            {
                                #region "Pelralix CALL StartegyS"
                                // Same strike rule as the put case: for 25 the strike id is
                                // STRIKEPREFIX + "+25" + STRIKESUFFIX.
                                decimal _decStrike = txtstrPrice2.Value;
                                string _strPrice = _decStrike.ToString() != "0"
                                    ? StrategyConstants.STRIKEPREFIX + (_decStrike.ToString().StartsWith(ConstantsPlusMinus.MinusText) ? _decStrike.ToString() : ConstantsPlusMinus.PlusText + _decStrike.ToString()) + StrategyConstants.STRIKESUFFIX
                                    : "PLUS";
                                // A call leg is laid out as identifier, "|", strike, ".|",
                                // buy/sell, "|", quantity; the short text puts MinusText first and
                                // swaps buy and sell.
                                sbLong.Append(cmbIdentifier.SelectedItem.ToString() + "|" + _strPrice + ".|" + cmbPrice.SelectedItem.ToString() + "|" + txtQty2.Text);
                                sbshort.Append(ConstantsPlusMinus.MinusText + cmbIdentifier.SelectedItem.ToString() + "|" + _strPrice + ".|" + (cmbPrice.SelectedItem.ToString() == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + txtQty2.Text);
                                undoop = "+" + cmbIdentifier.SelectedItem.ToString() + "|" + _strPrice + ".|" + cmbPrice.SelectedItem.ToString() + "|" + txtQty2.Text;
                                Undostack.Push(undoop);
                                UndoShortstack.Push("-" + cmbIdentifier.SelectedItem.ToString() + "|" + _strPrice + ".|" + (cmbPrice.SelectedItem.ToString() == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + txtQty2.Text);
                                // The selected identifier item, not a strategy constant, becomes
                                // the operand type.
                                operandObj.strType = cmbIdentifier.SelectedItem.ToString();
                                operandObj.buy1sell2 = cmbPrice.SelectedItem.ToString();
                                operandObj.qtyratio = txtQty2.Text;
                                operandObj.strikeId = _strPrice;
                                #endregion
                                break;
                            }
                    }
                }
                else
                {
                    // The returned result is not read; the dialog only informs.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult assemblyinfoview = CustomMessageBox.CustomMessageBox.Show(StrategyConstants.SELECTPRICE, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
                txtExpression.Text = sbLong.ToString();
                txtExpression1.Text = sbshort.ToString();
                // The operand is pushed only when a price was chosen. If no switch case matched,
                // it carries only its operator, and it still counts toward the save check and is
                // still written to file.
                if (cmbPrice.SelectedIndex != -1)
                {
                    OperandStack.Push(operandObj);
                }
            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), Ex);
            }
        }
        private void btnSubtract_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Subtract prefixes "+" to each leg it appends to sbshort rather than sbLong, so
                // the short expression begins each subtracted leg with "+".
                var _StrBuilder = sbshort;
                string undoop = string.Empty;
                string _strPrice = string.Empty;
                CCOmmon.COperand operandObj = new CCOmmon.COperand();
                operandObj.Operator = ConstantsPlusMinus.MinusText;
                // Unlike Add, Subtract does not check for a chosen price here;
                // cmbPrice_SelectionChanged enables this button once a price is selected.
                switch (cmbSelect.SelectedItem.ToString())
                {
                    case StrategyConstants.PLUSSTRATEGY:
                        {
                            #region "Pelralix Plus stratgey-"
                            // The long text gets "SELL|" with no leading MinusText, and the short
                            // text gets "+BUY|" with the chosen side swapped. With BUY chosen and
                            // quantity 1, these are "SELL|" + BUY + "|1" and "+BUY|" + SELL +
                            // "|1".
                            sbLong.Append("SELL|" + cmbPrice.SelectedItem.ToString() + "|" + txtQty2.Text);
                            sbshort.Append("+BUY|" + (cmbPrice.SelectedItem.ToString() == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + txtQty2.Text);
                            // For a subtracted plus leg, the long undo text has no leading
                            // operator and the short undo text has the "+BUY|" form. Each
                            // must match the appended text exactly for Undo to remove it.
                            undoop = "SELL|" + cmbPrice.SelectedItem.ToString() + "|" + txtQty2.Text;
                            Undostack.Push(undoop);
                            UndoShortstack.Push("+BUY|" + (cmbPrice.SelectedItem.ToString() == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + txtQty2.Text);
                            operandObj.strType = StrategyConstants.PLUSSTRATEGY;
                            operandObj.buy1sell2 = cmbPrice.SelectedItem.ToString();
                            operandObj.qtyratio = txtQty2.Text;
                            operandObj.strikeId = "PLUS";
                            #endregion
                            break;
                        }
                    case StrategyConstants.PUTSTRATEGY:
                        {
                            #region"Pelralix PUT Stratgey-"
                            decimal _decStrike = txtstrPrice2.Value;
                            string result = _decStrike.ToString() != "0"
                                ? StrategyConstants.STRIKEPREFIX + (_decStrike.ToString().StartsWith(ConstantsPlusMinus.MinusText) ? _decStrike.ToString() : ConstantsPlusMinus.PlusText + _decStrike.ToString()) + StrategyConstants.STRIKESUFFIX
                                : "PLUS";
                            // For a subtracted put, the long text takes MinusText before the
                            // strike text and the short text takes "+"; with a zero strike these
                            // are MinusText + "PLUS" and "+PLUS".
                            sbLong.Append(ConstantsPlusMinus.MinusText + result);
                            sbshort.Append("+" + result);
                            undoop = ConstantsPlusMinus.MinusText + result;
                            Undostack.Push(undoop);
                            UndoShortstack.Push(ConstantsPlusMinus.PlusText + result);
                            operandObj.strType = StrategyConstants.PUTSTRATEGY;
                            operandObj.buy1sell2 = "";
                            operandObj.qtyratio = txtQty2.Text;
                            operandObj.strikeId = result;
                            #endregion
                            break;
                        }
                    case StrategyConstants.CALLSTRATEGY:
                        {
                            #region "Pelralix CALL StartegyS-"
                            decimal _decStrike = txtstrPrice2.Value;
                            _strPrice = _decStrike.ToString() != "0"
                                ? StrategyConstants.STRIKEPREFIX + (_decStrike.ToString().StartsWith(ConstantsPlusMinus.MinusText) ? _decStrike.ToString() : ConstantsPlusMinus.PlusText + _decStrike.ToString()) + StrategyConstants.STRIKESUFFIX
                                : "PLUS";
                            // For a subtracted call, MinusText leads the long text with the chosen
                            // side, and "+" leads the short text with the side swapped.
                            sbLong.Append(ConstantsPlusMinus.MinusText + cmbIdentifier.SelectedItem.ToString() + "|" + _strPrice + ".|" + cmbPrice.SelectedItem.ToString() + "|" + txtQty2.Text);
                            sbshort.Append("+" + cmbIdentifier.SelectedItem.ToString() + "|" + _strPrice + ".|" + (cmbPrice.SelectedItem.ToString() == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + txtQty2.Text);
                            undoop = ConstantsPlusMinus.MinusText + cmbIdentifier.SelectedItem.ToString() + "|" + _strPrice + ".|" + cmbPrice.SelectedItem.ToString() + "|" + txtQty2.Text;
                            Undostack.Push(undoop);
                            UndoShortstack.Push(ConstantsPlusMinus.PlusText + cmbIdentifier.SelectedItem.ToString() + "|" + _strPrice + ".|" + (cmbPrice.SelectedItem.ToString() == ConstantBuySell.BUY ? ConstantBuySell.SELL : ConstantBuySell.BUY) + "|" + txtQty2.Text);
                            operandObj.strType = cmbIdentifier.SelectedItem.ToString();
                            operandObj.buy1sell2 = cmbPrice.SelectedItem.ToString();
                            operandObj.qtyratio = txtQty2.Text;
                            operandObj.strikeId = _strPrice;
                            #endregion
                            break;
                        }
                }
                txtExpression.Text = sbLong.ToString();
                txtExpression1.Text = sbshort.ToString();
                // Pushed on every subtract, whichever case ran.
                OperandStack.Push(operandObj);
            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), Ex);
            }
        }
        private void btnUndo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Undo has no try block of its own, so this handler's catch logs anything it
                // throws.
                this.Undo();
            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), Ex);
            }
        }
        private void btnsave_Click(object sender, RoutedEventArgs e)
        {
            // Saving needs a name and at least one operand on OperandStack.
            if (txtcustomstryName.Text == "")
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult assemblyinfoview = CustomMessageBox.CustomMessageBox.Show(StrategyConstants.ENTER_STRATGEYNAME, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                return;

            }
            else if (OperandStack.Count == 0)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult assemblyinfoview = CustomMessageBox.CustomMessageBox.Show(StrategyConstants.INCOMPLETE_STRATEGY, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                return;
            }
            System.Windows.Forms.SaveFileDialog obj = new System.Windows.Forms.SaveFileDialog();
            try
            {
                // The Strategies folder under the option chain path is created when it is missing,
                // so the dialog can open there.
                DirectoryInfo createfolder = new DirectoryInfo(FoldersPath.Reference.AdvanceOptionChainPath + @"Strategies\");
                if (createfolder.Exists == false)
                {
                    createfolder.Create();
                }
                obj.Title = StrategyConstants.SAVETITLE;
                obj.InitialDirectory = FoldersPath.Reference.AdvanceOptionChainPath + @"Strategies\";
                obj.DefaultExt = StrategyConstants.EXT;
                obj.FileName = txtcustomstryName.Text;
                // Cancelling the dialog returns with nothing changed.
                System.Windows.Forms.DialogResult dialogResult = obj.ShowDialog();
                if (dialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                CCOmmon.CustomStgyHolder customStgyHolder = new CCOmmon.CustomStgyHolder();
                // The name is the last path segment up to its first dot, so a file named
                // "Iron.fly.ext" gives "Iron". The name is then written back to the text box.
                string[] sArr = obj.FileName.Split('\\');
                ColumnName = sArr[Enumerable.Count(sArr) - 1].Split('.')[0];
                txtcustomstryName.Text = ColumnName;

                // && binds tighter than ||, so a new name must be absent from both the grid
                // columns and the stored strategies, while editing skips both checks.
                if (!kNameVGridColumn.ContainsKey(ColumnName) && !objCommon.KcustomstgyidVCustomstgyholder.ContainsKey(ColumnName) || IsEdit)
                {
                    customStgyHolder.CustomstgyName = ColumnName;
                    // The holder keeps a reference to OperandStack itself rather than a copy.
                    customStgyHolder.operStack = OperandStack;
                    customStgyHolder.isactive = false;
                    // The indexer adds or replaces the entry before the file is written. If
                    // Serialise throws, the lines after it are skipped, and the window stays open
                    // with IsSaved unchanged.
                    objCommon.KcustomstgyidVCustomstgyholder[ColumnName] = customStgyHolder;
                    CustomStrategybuilder.Serialise(obj.FileName, customStgyHolder);
                    filepath = obj.FileName;
                    IsSaved = true;
                    this.Close();
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult assemblyinfoview = CustomMessageBox.CustomMessageBox.Show(ColumnName + StrategyConstants.STRATEGY_ALREADY_EXIST, Constants.AppName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                }

            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), Ex);
            }
        }
        /// <summary>
        /// Creates or truncates the file, then writes the holder with BinaryFormatter; a null
        /// holder leaves an empty file. Only SerializationException is caught here, so other errors
        /// such as IOException reach the caller. The finally block closes the stream whenever it
        /// was opened.
        /// </summary>
        public static void Serialise(string FileName, CCOmmon.CustomStgyHolder customStgyHolder)
        {
            string filename = FileName;
            FileStream objStream = null;
            BinaryFormatter objBinaryFormatter = new BinaryFormatter();
            try
            {
                objStream = new FileStream(filename, FileMode.Create);
                if (customStgyHolder != null)
                {
                    objBinaryFormatter.Serialize(objStream, customStgyHolder);
                }
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), ex);
            }
            finally
            {
                if (objStream != null)
                {
                    objStream.Close();
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies the shared theme once the window has loaded.
            ApplyTheme(Constants.ThemeData);
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // Clearing first keeps a single theme dictionary merged, so repeated calls do not
                // stack themes.
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), ex);
            }
        }
        /// <summary>
        /// Each call undoes one leg by popping the top long and short undo texts and one operand
        /// together. It relies on UndoShortstack and OperandStack holding an entry whenever
        /// Undostack does, and it does nothing when Undostack is empty.
        /// </summary>
        public void Undo()
        {

            if (Undostack.Count > 0)
            {
                string undotemp = Undostack.Pop();
                string undotemp1 = UndoShortstack.Pop();
                // IndexOf finds the first occurrence, and that is the piece removed. Example:
                // sbLong "+A+B" with undo text "+B" gives index 2 and length 2, leaving "+A".
                int indexOf = sbLong.ToString().IndexOf(undotemp);
                int indexOf1 = undotemp.Length;
                int indexOfshort = sbshort.ToString().IndexOf(undotemp1);
                int indexOfshort1 = undotemp1.Length;
                // A text that is not found yields -1 and leaves the builder as it is, though the
                // stacks are still popped.
                if (indexOf >= 0)
                {
                    var _sbLa = sbLong.Remove(indexOf, indexOf1);
                }
                if (indexOfshort >= 0)
                {
                    var _sbLa = sbshort.Remove(indexOfshort, indexOfshort1);
                }
                // Only the long-side text is kept for Redo.
                Redostack.Push(undotemp);
                // The popped operand is discarded; the pop keeps OperandStack in step with the
                // undo texts.
                CCOmmon.COperand _scmpLog3 = OperandStack.Pop();
                txtExpression.Text = sbLong.ToString();
                txtExpression1.Text = sbshort.ToString();
            }
        }
        /// <summary>
        /// Re-appends the last undone long text to sbLong and returns it to Undostack; sbshort,
        /// UndoShortstack and OperandStack are left unchanged here.
        /// </summary>
        public void Redo()
        {
            try
            {
                if (Redostack.Count > 0)
                {
                    string templ = Redostack.Pop();
                    var _StrbLOg = sbLong.Append(templ);
                    Undostack.Push(templ);
                    txtExpression.Text = sbLong.ToString();
                }
            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), Ex);
            }
        }
        private void cmbPrice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Both buttons are only ever enabled here, once any price is selected; clearing
                // the selection later leaves them enabled.
                if (cmbPrice.SelectedIndex != -1)
                {
                    btnAdd.IsEnabled = true;
                    btnSubtract.IsEnabled = true;
                }
            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Logger.Logger.GetCurrentMethod(), new StackTrace().ToString(), Ex);
            }
        }
    }
}
