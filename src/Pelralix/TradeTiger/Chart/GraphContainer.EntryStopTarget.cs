/*
 * Three menu handlers that ask the chart to place an entry, stop-loss or target line for the
 * current contract code. Each handler first writes shared static state (CurrentScript.i_TB_Gr,
 * TimeBased.SelectedToolType, TimeBased.TargetsOptEntryLine and TargetTool.TargetMode). It then
 * picks a tool collection from AllowTradeLines and the chart mode: oToolHolder in MyAnalysis or
 * StockInvestor charts, lstTools otherwise. It scans that collection for Target1New tools on the
 * same contract. A stop-loss or target line is requested only when an entry line for the contract
 * exists and no line of the same kind does. An entry line is requested only when none exists yet.
 * The request goes to ExtraGraphicFeature with the matching IndicatorType, and exceptions are
 * caught and written to the event log instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows.Interop;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Chart;
using static Pelralix.TradeTiger.Chart.WinFormChartConstant;
using System.Security.Cryptography;
using DevExpress.Xpf.Grid;
using System.Data.OleDb;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using static Pelralix.TradeTiger.Global.Constants;
using UserControl = System.Windows.Forms.UserControl;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Chart.Properties;
using DevExpress.Xpf.Bars;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {


        #region ELM Stoploss
        /// <summary>
        /// Starts placing a stop-loss line on this chart after checking that an entry line exists
        /// and that no stop-loss line is already on the same contract.
        /// </summary>
        public void mnuSL_Click()
        {
            string strContractCode = this.ContractCode;
            // These four shared values are written before any check and outside the try, so they
            // stay changed even when a guard below shows a message and returns without adding a
            // line.
            CurrentScript.i_TB_Gr = 0;
            TimeBased.SelectedToolType = ToolType.TrailingStopLoss;
            TimeBased.TargetsOptEntryLine = this.oTempToolPoint;
            TargetTool.TargetMode = MyTools.AccesFunctions.Added;
            try
            {
                // The first half reads ChartMode and the second reads the mode field, so a
                // StockInvestor value in mode alone is enough to use oToolHolder here.
                if (this.AllowTradeLines && (this.ChartMode == WinFormChartConstant.Mode.MyAnalysis || mode == WinFormChartConstant.Mode.StockInvestor))
                {
                    // Counts Target1New entry lines whose window shows this contract. For example,
                    // a holder whose only entry line belongs to another contract gives 0, so the
                    // user is told to add one and nothing is placed.
                    if (oToolHolder.Count(i => i is Target1New && i.ToolType == ToolType.EntryLine && ((Target1New)i).oWindow.oViewModelChart.ContractCode == strContractCode) == 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mgs = CustomMessageBox.CustomMessageBox.Show("Please add any Entry Line to proceed");
                        return;
                    }
                    // The trade-line paths compare Integer against the strings "101" (entry),
                    // "102" (target) and "103" (stop-loss), while the guard above checks
                    // ToolType.EntryLine; a tool whose Integer and ToolType disagree passes one
                    // check and fails the other.
                    foreach (Target1New te in oToolHolder.OfType<Target1New>())
                    {
                        // The outer loop finds the entry line for this contract. The inner loop
                        // then looks for a stop-loss line on the same contract, and any match ends
                        // the whole method, not just the loop.
                        if (te.Integer == "101")
                        {
                            if (te.oWindow.oViewModelChart.ContractCode == strContractCode)
                            {
                                foreach (Target1New sl in oToolHolder.OfType<Target1New>())
                                {
                                    if (sl.Integer == "103")
                                    {
                                        if (sl.oWindow.oViewModelChart.ContractCode == strContractCode)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult E = CustomMessageBox.CustomMessageBox.Show("Already SL Line is added in this chart. now You add Another SL");
                                            return;
                                        }
                                    }
                                }
                                // TargetMode is set to Added again just before the call, in case
                                // something since the method start changed it.
                                TargetTool.TargetMode = MyTools.AccesFunctions.Added;
                                // This call sits inside the entry-line loop, so it runs once for
                                // every matching entry line found. With the single entry line per
                                // contract that mnuEntryLine_Click keeps, it runs once.
                                ExtraGraphicFeature(this.oComponenetContainer.ControlParent, IndicatorType.Stoploss, this.ContractCode);
                            }
                        }
                    }

                }
                else if (this.AllowTradeLines)
                {

                    // This branch works on lstTools. Unlike the branch above, it shows no message
                    // when the contract has no entry line: the loops simply find nothing and no
                    // stop-loss is requested.
                    if (this.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                    {
                        foreach (Target1New obj6 in lstTools.OfType<Target1New>())
                        {
                            if (obj6.Integer == "101")
                            {
                                if (obj6.oWindow.oViewModelChart.ContractCode == strContractCode)
                                {
                                    // The sequence holds only Target1New items, so the as-cast in
                                    // the check below never yields null even though the loop
                                    // variable is typed ITool.
                                    foreach (ITool obj5 in this.lstTools.OfType<Target1New>())
                                    {
                                        if (obj5.Integer == "103")
                                        {
                                            if ((obj5 as Target1New).oWindow.oViewModelChart.ContractCode == strContractCode)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult E = CustomMessageBox.CustomMessageBox.Show("Already SL Line is added in this chart. now You add Another SL");
                                                return;
                                            }
                                        }
                                    }
                                    TargetTool.TargetMode = MyTools.AccesFunctions.Added;
                                    ExtraGraphicFeature(this.oComponenetContainer.ControlParent, IndicatorType.Stoploss, this.ContractCode);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The method name tag in the log text identifies which handler failed. The
                // exception is not rethrown, so the caller sees a normal return.
                GeneralEvents.Reference.EventLog(this, "Error:" + "[GraphContainer > mnuSL_Click ()]" + "\nLog Message:" + exception.Message + "\nStack Trace:" + exception.StackTrace);
            }
        }
        #endregion ELM Stoploss

        #region ELM 
        /// <summary>
        /// Starts placing an entry line, allowing at most one entry line per contract code in the
        /// chosen tool collection.
        /// </summary>
        public void mnuEntryLine_Click()
        {
            string strContractCode = this.ContractCode;
            CurrentScript.i_TB_Gr = 0;
            TimeBased.SelectedToolType = ToolType.EntryLine;
            TimeBased.TargetsOptEntryLine = this.oTempToolPoint;
            TargetTool.TargetMode = MyTools.AccesFunctions.Added;
            
            try
            {
                // StockInvestor charts may add an entry line even when AllowTradeLines is false.
                // Other modes need AllowTradeLines.
                if ((this.AllowTradeLines) || (this.ChartMode == WinFormChartConstant.Mode.StockInvestor))
                {
                    // As in the stop-loss handler, MyAnalysis or StockInvestor charts check
                    // oToolHolder and every other mode checks lstTools.
                    if (this.ChartMode == WinFormChartConstant.Mode.MyAnalysis || mode==WinFormChartConstant.Mode.StockInvestor)
                    {
                        foreach (Target1New obj1 in oToolHolder.OfType<Target1New>())
                        {
                            // Existing entry lines are found by ToolType here, while the stop-loss
                            // and target handlers find them by the Integer code "101".
                            if (obj1.ToolType == ToolType.EntryLine)
                            {
                                if (obj1.oWindow.oViewModelChart.ContractCode == strContractCode)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult E = CustomMessageBox.CustomMessageBox.Show("Already Entry Line is added in this chart. Only One Entry Line can be added at a time");
                                    return;
                                }
                            }

                        }
                    }
                    else
                    {
                        foreach (Target1New obj1 in this.lstTools.OfType<Target1New>())
                        {
                            if (obj1.ToolType == ToolType.EntryLine)
                            {
                                if (obj1.oWindow.oViewModelChart.ContractCode == strContractCode)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult E = CustomMessageBox.CustomMessageBox.Show("Already Entry Line is added in this chart. Only One Entry Line can be added at a time");
                                    return;
                                }
                            }
                        }
                    }
                    // Reached only when no entry line exists for this contract in the chosen
                    // collection. An entry line has no prerequisite line.
                    TargetTool.TargetMode = MyTools.AccesFunctions.Added;
                    ExtraGraphicFeature(this.oComponenetContainer.ControlParent, IndicatorType.Entry, this.ContractCode);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.EventLog(this, "Error:" + "[GraphContainer > mnuEntryLine_Click ()]" + "\nLog Message:" + exception.Message + "\nStack Trace:" + exception.StackTrace);
            }
        }
        #endregion ELM

        #region ELM 
        /// <summary>
        /// Starts placing a target line after the same two checks the stop-loss handler makes: an
        /// entry line must exist and no target line may already be on the contract.
        /// </summary>
        public void mnuTargetLine_Click()
        {
           
            string strContractCode = this.ContractCode;
            CurrentScript.i_TB_Gr = 0;
            TimeBased.SelectedToolType = ToolType.Target_Line;
            TimeBased.TargetsOptEntryLine = this.oTempToolPoint;
            TargetTool.TargetMode = MyTools.AccesFunctions.Added;
            try
            {
                // Because && binds tighter than ||, this reads (AllowTradeLines && MyAnalysis) ||
                // StockInvestor, so a StockInvestor chart uses oToolHolder even when
                // AllowTradeLines is false.
                if ((this.AllowTradeLines && this.ChartMode == WinFormChartConstant.Mode.MyAnalysis) || this.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                {
                    // Same prerequisite as for stop-loss: with no entry line on this contract, the
                    // user is told to add one first.
                    if (oToolHolder.Count(i => i is Target1New && i.ToolType == ToolType.EntryLine && ((Target1New)i).oWindow.oViewModelChart.ContractCode == strContractCode) == 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mgs = CustomMessageBox.CustomMessageBox.Show("Please add any Entry Line to proceed");
                        return;
                    }
                    foreach (Target1New obj1 in oToolHolder.OfType<Target1New>())
                    {
                        if (obj1.Integer == "101")
                        {
                            if (obj1.oWindow.oViewModelChart.ContractCode == strContractCode)
                            {
                                // Any existing target line ("102") on this contract ends the
                                // method, so a second target line is never requested from this
                                // branch.
                                foreach (Target1New obj2 in oToolHolder.OfType<Target1New>())
                                {
                                    if (obj2.Integer == "102")
                                    {
                                        if (obj2.oWindow.oViewModelChart.ContractCode == strContractCode)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult E = CustomMessageBox.CustomMessageBox.Show("Already Target Line is added in this chart. Only One Target Line can be added at a time");
                                            return;
                                        }
                                    }
                                }
                                TargetTool.TargetMode = MyTools.AccesFunctions.Added;
                                // SelectedToolType is set again right before the call, in case it
                                // was changed after being set at the start of the method.
                                TimeBased.SelectedToolType = ToolType.Target_Line;
                                ExtraGraphicFeature(this.oComponenetContainer.ControlParent, IndicatorType.Target1, this.ContractCode);
                            }
                        }
                    }
                }
                else if (this.AllowTradeLines && this.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                {
                    foreach (Target1New obj1 in this.lstTools.OfType<Target1New>())
                    {
                        if (obj1.Integer == "101")
                        {
                            if (obj1.oWindow.oViewModelChart.ContractCode == strContractCode)
                            {
                                // Unlike the stop-loss branch, this inner loop walks every tool in
                                // lstTools, not only Target1New items. The as-cast below returns
                                // null for a tool of any other type.
                                foreach (ITool obj2 in this.lstTools)
                                {
                                    if (obj2.Integer == "102")
                                    {
                                        if ((obj2 as Target1New).oWindow.oViewModelChart.ContractCode == strContractCode)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult E = CustomMessageBox.CustomMessageBox.Show("Already Target Line is added in this chart. Only One Target Line can be added at a time");
                                            return;
                                        }
                                    }
                                }
                                TargetTool.TargetMode = MyTools.AccesFunctions.Added;
                                TimeBased.SelectedToolType = ToolType.Target_Line;
                                ExtraGraphicFeature(this.oComponenetContainer.ControlParent, IndicatorType.Target1, this.ContractCode);
                            }

                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged with this handler's tag and swallowed, so a failed target
                // placement leaves the shared state set at the top of the method.
                GeneralEvents.Reference.EventLog(this, "Error:" + "[GraphContainer > mnuTargetLine_Click ()]" + "\nLog Message:" + exception.Message + "\nStack Trace:" + exception.StackTrace);
            }
        }
        #endregion ELM 
    }
}
