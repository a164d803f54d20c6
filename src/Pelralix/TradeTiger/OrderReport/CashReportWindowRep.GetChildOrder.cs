/*
 * Builds a new cash order from one row of the order report grid so that the row can be copied and
 * placed again. The method reads the row's cells by column name, creates an order through
 * OrderFactory, and fills in the token, symbol, client group, quantity, side and validity from
 * those cells and from the current selection. It returns null instead of an order when the
 * terminal is locked, the row handle is negative, the invoke kind is not CopyOrder, the lot size
 * is zero, or any step throws. Errors are logged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.StrategyRepository;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using services = Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        /// <summary>
        /// Passing IsValid as true makes the zero-lot-size check return null without a message box,
        /// so a caller can test a row without prompting the user.
        /// </summary>
        private services::IOrder GetChildOrder(
            int intchildRowHandle,
            OrderType OrdType,
            OrderInvoke IntInvoke = OrderInvoke.None,
            bool IsValid = false)
        {
            try
            {
                // The lock is checked before any grid cell is read, so a locked terminal never
                // gets an order built.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.Show(
                        OrderReportStrings.TerminalIsLockedForPlacingOrdersMessage,
                        OrderReportStrings.OrderReport_Caption,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return null;
                }

                // DevExpress gives group rows and invalid rows negative handles, so those skip
                // straight to the final null.
                if (intchildRowHandle >= 0)
                {
                    services::IOrder order = null;

                    try
                    {
                        // Only CopyOrder builds an order; any other value leaves order null and
                        // falls through to the final return null.
                        switch (IntInvoke)
                        {
                            case OrderInvoke.CopyOrder:
                                // The exchange comes from the row's ExchangeType text, while the
                                // product is always cash.
                                order = OrderFactory.New(
                                        ReportConversions.ToExchangeType(
                                            Convert.ToString(gridControl.GetCellValue(intchildRowHandle, "ExchangeType"))),
                                        AdvOrderType.Cash,
                                        null);

                                order.Token = Convert.ToString(gridControl.GetCellValue(intchildRowHandle, "Token"));
                                order.TradingSymbol = Convert.ToString(gridControl.GetCellValue(intchildRowHandle, "TradingSymbol"));
                                order.ClientGroup = GetSelectedClietGroup();
                                order.ClientGroupCode = GetSelectedClietGroupCode();
                                order.OrderType = OrderType.Automatic;

                                // An empty Quantity cell becomes an empty string and makes ToInt32
                                // throw, which the inner catch logs before returning null.
                                int qty = Convert.ToInt32(Convert.ToString(gridControl.GetCellValue(intchildRowHandle, "Quantity")));
                                if (IntInvoke == OrderInvoke.CopyOrder)
                                {
                                    // The sign is dropped here and kept only in the side, so -50
                                    // becomes quantity 50 with SELL.
                                    order.Quantity = Math.Abs(qty);
                                    if (order.LotSize == 0)
                                    {
                                        if (IsValid)
                                        {
                                            return null;
                                        }

                                        CustomMessageBox.CustomMessageBox.Show(
                                            OrderReportStrings.LotSizeCannotBeZero,
                                            OrderReportStrings.OrderReport_Caption,
                                            CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                            CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                        return null;
                                    }

                                    // A quantity of zero is not positive, so it is copied as SELL.
                                    if (qty > 0)
                                    {
                                        order.TransactionType = BuySellType.BUY;
                                    }
                                    else
                                    {
                                        order.TransactionType = BuySellType.SELL;
                                    }
                                }

                                order.OrderDuration = ReportConversions.ToInt(
                                    Convert.ToString(gridControl.GetCellValue(intchildRowHandle, "OpenPrice")),
                                    order.Exchange,
                                    false);
                                order.Extensibility = OrderReportStrings.CopyOrderExtensibility;
                                order.OrderValidity = OrderValidity.DAY;
                                // IOCOrder is copied only when the cell has text; otherwise the
                                // factory's value stays.
                                if (!string.IsNullOrEmpty(Convert.ToString(gridControl.GetCellValue(intchildRowHandle, "IOCOrder"))))
                                {
                                    order.IOCOrder = Convert.ToInt32(Convert.ToString(gridControl.GetCellValue(intchildRowHandle, "IOCOrder")));
                                }

                                // The exchange, token and square-off flag are passed as strings to
                                // look up a strategy square-off; a match marks the order as
                                // recommended from RA state.
                                StrategySquareOff ssq = StrategyLink
                                    .New()
                                    .StrategySquareOff(
                                        Convert.ToString((object)order.Exchange),
                                        order.Token,
                                        Convert.ToString((object)order.SquaredOff));
                                if (ssq != null)
                                {
                                    order.RecommendedSource = RecommendedSource.RAState;
                                }

                                // Only RWealth users get the selected algo sequence and algo set
                                // name attached.
                                if (Constants.CurrentUser == Constants.User.RWealth)
                                {
                                    order.AlgoList = StrategyList.GetSelectedStrategyAlgoSeqLink();
                                    order.AlgoSetName = StrategyList.GetCurrentAlgoSetName();
                                }

                                return order;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while building the order is logged with its message and stack
                        // trace, and the method then returns null.
                        Logging.Log(
                            this,
                            OrderReportStrings.ErrorInCopyOrder + ex.Message + OrderReportStrings.StackTraceOfTheException + ex.StackTrace);
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // The outer catch covers the lock check and the message boxes, and it logs the
                // whole exception text.
                Logging.Log(
                    this,
                    OrderReportStrings.ErrorInGetChildOrder + Convert.ToString(ex));
                return null;
            }
        }
    }
}
