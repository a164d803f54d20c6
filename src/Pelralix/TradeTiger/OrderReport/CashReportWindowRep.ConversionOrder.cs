/*
 * Turns one row of the report grid into a market conversion order, or returns null when the row
 * cannot be converted. The single method reads cells by column index and fills an OrderInfo along
 * one of two paths, chosen by hk.SelectedIndex. It then checks the quantity and the completion
 * time; if either check fails, it shows an information message box and returns null. Only an order
 * that passes both checks is marked as a market order with the converted status, passed to fw and
 * returned. Any exception is written to the error log and also yields null.
 */
using Microsoft.Win32;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;

namespace Pelralix.TradeTiger.OrderReport {
    public partial class CashReportWindowRep : UserControl, IComponentConnector {
        /// <summary>
        /// Callers must treat null as "no order". It comes back for a negative row handle, a failed
        /// check, or an exception in either try block.
        /// </summary>
        private OrderInfo CreateConversionOrder(int rowHandle) {
            OrderInfo result;
            try {
                // DevExpress grids give negative handles to group and other special rows, which
                // hold no order data, so those rows are rejected before any cell is read.
                if (rowHandle < 0) {
                    result = null;
                }
                else {
                    OrderInfo orderInfo = new OrderInfo();
                    try {
                        orderInfo.ExchangeInstrumentID = Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[1]));
                        // This sets a default message key from cxq(); the second branch below
                        // overwrites it with the value of column 37.
                        orderInfo.MessageKey = this.cxq();
                        if (this.hk.SelectedIndex == 1) {
                            orderInfo.ScripDetails = Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[1027]));
                            orderInfo.FillPrice = Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[18]));
                            // Direction depends on the CNC cell and the sign of the quantity cell.
                            // With CNC, a quantity of 2 gives Sell, and 0 or -2 gives Buy; without
                            // CNC, the same values give MarginSell and MarginBuy.
                            if (Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[38613])).Equals("CNC")) {
                                if (Global.Decimalconvert(Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[6746]))) > 0) {
                                    orderInfo.OrderTradeDirection = Constants.OrderTradeType.Sell;
                                }
                                else {
                                    orderInfo.OrderTradeDirection = Constants.OrderTradeType.Buy;
                                }
                            }
                            else if (Global.Decimalconvert(Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[6746]))) > 0) {
                                orderInfo.OrderTradeDirection = Constants.OrderTradeType.MarginSell;
                            }
                            else {
                                orderInfo.OrderTradeDirection = Constants.OrderTradeType.MarginBuy;
                            }
                            orderInfo.FillQuantity = Global.Convert(Global.Decimalconvert(Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[6746]))));
                            // The completion time is copied only when the cell fails
                            // CheckIsDateTime; otherwise it is left unset here.
                            if (!Global.CheckIsDateTime(Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[6252])))) {
                                orderInfo.RequestCompletionTime = Global.Decimalconvert(Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[6252])));
                            }
                        }
                        else {
                            orderInfo.ScripDetails = Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[18]));
                            // FillPrice is the last '#'-separated segment of the scrip text. For
                            // example, "X#Y#125.5" gives "125.5", and text without '#' is taken
                            // whole.
                            orderInfo.FillPrice = orderInfo.ScripDetails.Split(new char[]
							{
								'#'
							})[orderInfo.ScripDetails.Split(new char[]
							{
								'#'
							}).Length - 1];
                            // On this path the direction is always Sell, and the message key and
                            // quantity come from columns 37 and 69.
                            orderInfo.OrderTradeDirection = Constants.OrderTradeType.Sell;
                            orderInfo.MessageKey = Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[37]));
                            orderInfo.FillQuantity = Global.Decimalconvert(Convert.ToString(this.gridControl.GetCellValue(rowHandle, this.gridControl.Columns[69])));
                        }
                        // The checks run in order, so a row with a non-positive quantity shows
                        // only the quantity message and never reaches the completion-time check.
                        if (orderInfo.FillQuantity <= 0) {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = Global.MessageBox(Global.GetLiteral(STLiterals.LITERAL_NOTVALIDQTYFORCNC), Global.GetLiteral(STLiterals.LITERAL_INFORMATION), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Asterisk);
                            result = null;
                        }
                        else if (Global.CheckIsDateTime(orderInfo.RequestCompletionTime)) {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = Global.MessageBox(Global.GetLiteral(STLiterals.LITERAL_CNCCOMPLETEDTIME), Global.GetLiteral(STLiterals.LITERAL_INFORMATION), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Asterisk);
                            result = null;
                        }
                        else {
                            // These fields are set only after both checks pass, so a rejected row
                            // is never marked as converted.
                            orderInfo.OrderType = Constants.OrderType.Market;
                            orderInfo.OrderTradeType = Constants.OrderTradeType.Market;
                            orderInfo.OrderStatus = Constants.NewOrderStatus.ConvertedInNewOrder;
                            // fw is called once per accepted order, just before the order is
                            // returned.
                            this.fw(orderInfo, true);
                            result = orderInfo;
                        }
                    }
                    catch (Exception innerEx) {
                        // The inner catch logs the message and stack trace separately; the outer
                        // catch logs the whole exception text for failures outside this block.
                        ExceptionLog.WriteErrorLog(this, Global.GetLiteral(STLiterals.LITERAL_ERRORCNC) + innerEx.Message + "\r\n" + innerEx.StackTrace);
                        result = null;
                    }
                }
            }
            catch (Exception ex) {
                ExceptionLog.WriteErrorLog(this, Global.GetLiteral(STLiterals.LITERAL_ERRORCNC) + Convert.ToString(ex));
                result = null;
            }
            return result;
        }
    }
}
