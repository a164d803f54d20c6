/*
 * Batch and single-order actions on the cash report grid are handled here. ModifyAllOrders and
 * ProcessAllOrder walk the grid's visible rows, turn each eligible row into an IOrder through
 * AddNormalOrder, and hand the whole list to WindowsHelper.UpdateOrders in one call together with
 * fp. The two ProcessSelectedOrder overloads build a single order from the focused row and pass it
 * to fo. Every action except the OrderType overload first refuses to run while
 * Constants.IsTerminalLocked is set. AssignIgniteRiskMaster fills an order's previous risk limits
 * and derives its stop-loss and run-up figures, and CheckAccessPrivilege decides create and modify
 * rights from the user role and the focused row's segment.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Documents;
using Microsoft.Win32;
using Pelralix.TradeTiger.Tools;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Windows.Interop;

namespace Pelralix.TradeTiger.OrderReport
{
   using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

   /// <summary>
   /// Interaction logic for CashReportWindowRep.xaml
   /// </summary>

   public partial class CashReportWindowRep : UserControl
   {
      #region events declearation

      /// <summary>
      /// Builds modify requests for every visible row that qualifies and submits them as one batch.
      /// A row is used only when its segment and order type match one of the two branches below, so
      /// the batch can be smaller than the visible row count.
      /// </summary>
      private void ModifyAllOrders()
      {
         CustomMessageBox.MessageBoxResult result;
         try
         {
            // An empty grid ends the method before the lock check, so no message box appears in
            // that case.
            if (gridControl.VisibleRowCount <= 0)
               return;

            // While the terminal is locked, the user only sees the kill-switch message and no
            // order is built.
            if (Constants.IsTerminalLocked)
            {
               result = CustomMessageBox.Show(Constants.KillSwitchMsg, MessageDictionary.KillSwitchActive, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation);
               return;
            }

            List<IOrder> orders = new List<IOrder>();


            // The loop counts visible indexes, and each one is mapped to a row handle because
            // grouping and sorting make the two differ.
            for (int i = 0; i < gridControl.VisibleRowCount; i++)
            {
               int rowHandle = gridControl.GetRowHandleByVisibleIndex(i);
               DataRowView dataRow = gridControl.GetRow(rowHandle) as DataRowView;
               // Rows that are not backed by a DataRowView carry no order data and are skipped.
               if (dataRow == null) continue;
               string strSegment = dataRow[ColumnsDictionary.Segment].ToString();
               // Only the order type is upper-cased, so it matches case-insensitively, while the
               // segment below must match its constant exactly.
               string strOrderType = dataRow[ColumnsDictionary.OrderType].ToString().ToUpper();
               IOrder orderData = null;

               // Intraday and TryNBuy rows with an NRML order type are not modified from the grid
               // row itself but from the matching row in dtReportChild.
               if (((strSegment == Constants.Intraday) || (strSegment == Constants.TryNBuy)) && strOrderType == OrderTypeString.NRML.ToUpper())
               {
                  StringBuilder sbQuery = new StringBuilder();
                  // The Guid is appended in quotes, so the filter expression treats it as a string
                  // literal. Note that sbQueryColumn and
                  // sbParentOrderFilter are the same builder as sbQuery, because Append returns
                  // its own instance.
                  StringBuilder sbQueryColumn = sbQuery.Append(ColumnsDictionary.Guid + " = '").Append(gridControl.GetCellValue(rowHandle, ColumnsDictionary.Guid).ToString()).Append("'");
                  StringBuilder sbParentOrderFilter = sbQuery.Append(" AND OrderTypeInt = 100");
                  // The filter yields rows of dtReportChild with this row's Guid and OrderTypeInt
                  // 100, and only the first match is used. If nothing matches, the grid row is
                  // dropped.
                  DataRow[] lstOrders = dtReportChild.Select(sbQuery.ToString());
                  if (!(lstOrders.Length > 0))
                     continue;
                  orderData = AddNormalOrder(lstOrders[0], OrderType.Modify, true);
               }
               else if (strOrderType == Constants.Delivery.ToUpper() || strOrderType == Constants.SurveillanceDelivery.ToUpper() ||
                   strOrderType == Constants.SurveillanceTryNBuy.ToUpper() || strOrderType == Constants.SurveillanceIntraday.ToUpper())
               {
                  // Delivery and surveillance order types are built straight from the grid's own
                  // DataRow with the OrderBook invoke source.
                  orderData = AddNormalOrder(dataRow.Row, OrderType.Modify, OrderInvoke.OrderBook);
               }


               // A row of any other type leaves orderData null, and so does an AddNormalOrder call
               // that returns null, so neither adds an entry.
               if (orderData == null) continue;
               orders.Add(orderData);
            }

            // When fp is null the method ends silently, without submitting and without the error
            // message.
            if (fp != null)
            {
               if (orders.Count > 0)
               {
                  WindowsHelper.UpdateOrders(fp, orders, OrderType.Modify, OrderInvoke.OrderBook);
               }
               else
               {
                  // The user sees this message when rows were visible but none produced an order.
                  result = CustomMessageBox.Show(MessageDictionary.ModifyOrdersErrorDetails, MessageDictionary.ModifyOrderTitle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation);
               }
            }
         }
         catch (ArgumentOutOfRangeException aor)
         {
            // The four handlers log the same prefix. ArgumentOutOfRangeException and
            // ArgumentNullException derive from ArgumentException, so the catches must stay
            // ordered from most to least specific or the compiler rejects them.
            this.LogException(MessageDictionary.ExceptionModifyAllOrders + aor.ToString());
         }
         catch (ArgumentNullException anull)
         {
            this.LogException(MessageDictionary.ExceptionModifyAllOrders + anull.ToString());
         }
         catch (ArgumentException aex)
         {
            this.LogException(MessageDictionary.ExceptionModifyAllOrders + aex.ToString());
         }
         catch (Exception ex)
         {
            this.LogException(MessageDictionary.ExceptionModifyAllOrders + ex.ToString());
         }
      }

      /// <summary>
      /// Builds new orders from every visible non-group row and submits them as one batch with the
      /// ProcessAll invoke source.
      /// </summary>
      private void ProcessAllOrder()
      {
         try
         {
            if (gridControl.VisibleRowCount <= 0)
               return;

            if (Constants.IsTerminalLocked)
            {
               CustomMessageBox.Show(Constants.KillSwitchMsg, MessageDictionary.KillSwitchActive, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation);
               return;
            }

            // Rows of gn whose OrderValidity is GTT trigger a confirmation before the batch is
            // built.
            var OrdersWithGTT = gn.Select(ColumnsDictionary.OrderValidity + "='GTT'");
            CustomMessageBox.MessageBoxResult result;

            if (OrdersWithGTT.Length > 0)
            {
               // The Yes/No prompt is shown only when at least one GTT row exists. Without such
               // rows the batch proceeds with no prompt.
               result = CustomMessageBox.Show(Constants.KillSwitchMsg, MessageDictionary.AllOrders, CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Exclamation);
               // Only No returns; Yes continues with the batch.
               if (result == CustomMessageBox.MessageBoxResult.No)
               { return; }
            }
            List<IOrder> orders = new List<IOrder>();

            for (int rowHandle = 0; rowHandle < gridControl.VisibleRowCount; rowHandle++)
            {
               // The loop index is a visible index and is mapped to its row handle. AddNormalOrder may return null for a row,
               // and that row is simply left out. Group rows carry no order and are skipped.
               if (gridControl.IsGroupRowHandle(gridControl.GetRowHandleByVisibleIndex(rowHandle))) continue;
               // This AddNormalOrder overload takes the row handle rather than a DataRow, and it
               // is called with OrderType.Normal and a trailing true.
               IOrder orderData = AddNormalOrder(gridControl.GetRowHandleByVisibleIndex(rowHandle), OrderType.Normal, OrderInvoke.ProcessAll, true);
               if (orderData != null)
               {
                  orders.Add(orderData);
               }
            }

            // The else branch also covers a null fp, so in that case the user sees the error
            // message even when orders were built.
            if (fp != null && orders.Count > 0)
            {
               WindowsHelper.UpdateOrders(fp, orders, OrderType.Normal, OrderInvoke.ProcessAll);
            }
            else
            {
               result = CustomMessageBox.Show(MessageDictionary.ModifyOrdersErrorDetails, MessageDictionary.ProcessOrderTitle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation);
            }

         }
         catch (ArgumentOutOfRangeException aor)
         {
            this.LogException(MessageDictionary.ExceptionProcessAllOrders + aor.ToString());
         }
         catch (ArgumentNullException anull)
         {
            // ArgumentNullException is the only case that is logged with its own message key.
            this.LogException(MessageDictionary.ExceptionProcessAllOrdersArgumentNull + anull.ToString());
         }
         catch (ArgumentException aex)
         {
            this.LogException(MessageDictionary.ExceptionProcessAllOrders + aex.ToString());
         }
         catch (Exception ex)
         {
            this.LogException(MessageDictionary.ExceptionProcessAllOrders + ex.ToString());
         }
      }

      /// <summary>
      /// Builds one order from the focused row and passes it to fo with the caller's invoke source.
      /// </summary>
      private void ProcessSelectedOrder(OrderInvoke orderInvoke)
      {
         // Negative handles, which DevExpress uses for group rows and for an invalid focus, end
         // the method before the lock check.
         if (gvCash.FocusedRowHandle < 0 || gvCash.FocusedRow == null)
            return;

         if (Constants.IsTerminalLocked)
         {
            CustomMessageBox.Show(Constants.KillSwitchMsg, MessageDictionary.KillSwitchActive, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation);
            return;
         }

         DataRowView dataRow = gridControl.GetFocusedRow() as DataRowView;
         if (dataRow != null)
         {
            // The order is built from the underlying DataRow of the focused DataRowView.
            IOrder currentOrder = AddNormalOrder(dataRow.Row, OrderType.Normal, orderInvoke);

            // fo receives whatever AddNormalOrder returned, with no null check on that result.
            if (fo != null)
            {
               fo(currentOrder, orderInvoke);
            }
         }
      }

      /// <summary>
      /// Looks up the focused row's order in the repository's order report table and passes it to
      /// fo as an OrderBook order of the given type.
      /// </summary>
      private void ProcessSelectedOrder(OrderType orderType)
      {
         // The filter uses the same Guid plus OrderTypeInt 100 form as ModifyAllOrders, but it
         // queries OrderRepository's dtOrderReport instead of dtReportChild.
         DataRow[] dataRows = OrderRepository.OrderList.oNCOrder.dtOrderReport.Select(ColumnsDictionary.Guid + "='" + gridControl.GetCellValue(gvCash.FocusedRowHandle, ColumnsDictionary.Guid).ToString() + "'" + " AND " + ColumnsDictionary.OrderTypeInt + "=" + 100);
         if (dataRows.Length > 0)
         {
            var orderData = AddNormalOrder(dataRows[0], orderType, OrderInvoke.OrderBook);
            // fo is called only when it is set and an order was actually built.
            if (fo != null && orderData != null)
               fo(orderData, OrderInvoke.OrderBook);
         }
      }

      /// <summary>
      /// Fills the IPlan view of an order with its previous risk limits, then derives StopLossValue
      /// and MaximumRunUp from a reference price. Any exception, including a failed cast or a zero
      /// divisor, is logged with only its stack trace, and whatever fields were already set stay
      /// set.
      /// </summary>
      private void AssignIgniteRiskMaster(IOrder currentOrder, bool isProcess, string currentOrderCurrentType)
      {
         IPlan newIgnite;
         RiskData dataRiskMaster;
         try
         {
            // The same object is used through IPlan here and through IBracketOrder below. If
            // either cast fails, the resulting null reference throws on first use and ends in the
            // catch.
            newIgnite = currentOrder as IPlan;

            // Limits stored for this GUID in DicOrderDetails take priority over the master-plan
            // lookup.
            if (Constants.GeneralProperty.DicOrderDetails.ContainsKey(currentOrder.OrderGUID))
            {
               newIgnite.OldRiskLimitPerTrd = Constants.GeneralProperty.DicOrderDetails[currentOrder.OrderGUID].RiskLimitOnTrade;
               newIgnite.OldRiskLimitWeekly = Constants.GeneralProperty.DicOrderDetails[currentOrder.OrderGUID].RiskLimitWeekly;
               newIgnite.OldRiskLimitTotal = Constants.GeneralProperty.DicOrderDetails[currentOrder.OrderGUID].RiskLimitTotal;
            }
            else
            {
               // Without stored details, the first master plan whose Segment equals
               // currentOrderCurrentType is used to find this user's risk row.
               var masterPlan = Constants.GeneralProperty.lstIgniteMasterPlan.FirstOrDefault(x => x.Segment == currentOrderCurrentType);
               if (masterPlan != null)
               {
                  var dataRisk = Constants.GeneralProperty.DicIgniteValues[ColumnsDictionary.DataRiskMaster];

                  dataRiskMaster = dataRisk.FirstOrDefault(x => x.Segment == masterPlan.Segment && x.UserId == Constants.GeneralProperty.UserId);
                  if (dataRiskMaster != null)
                  {

                     newIgnite.OldRiskLimitPerTrd = dataRiskMaster.RiskLimitOnTrade;
                     newIgnite.OldRiskLimitWeekly = dataRiskMaster.RiskLimitWeekly;
                     newIgnite.OldRiskLimitTotal = dataRiskMaster.RiskLimitTotal;

                  }
                  else
                  {
                     // When no risk row matches, OldRiskLimitTotal receives the segment string
                     // itself and the other two limits keep their prior values.
                     newIgnite.OldRiskLimitTotal = currentOrderCurrentType;
                  }
               }
               else
               {
                  newIgnite.OldRiskLimitTotal = currentOrderCurrentType;
               }
            }

            // For process calls, the first IgniteRiskPosition entry overrides whatever limits the
            // steps above assigned, but only when the list is non-empty.
            if (isProcess)
            {
               if (Constants.GeneralProperty.IgniteRiskPosition.Count > 0)
               {
                  newIgnite.OldRiskLimitPerTrd = Constants.GeneralProperty.IgniteRiskPosition[0].RiskLimitOnTrade;
                  newIgnite.OldRiskLimitWeekly = Constants.GeneralProperty.IgniteRiskPosition[0].RiskLimitWeekly;
                  newIgnite.OldRiskLimitTotal = Constants.GeneralProperty.IgniteRiskPosition[0].RiskLimitTotal;
               }
            }

            var orderChild = currentOrder as IBracketOrder;
            decimal currentPnL;
            // The comparison price is BuyPrice for a buy order and SellPrice for any other side.
            if (currentOrder.BuyOrSell == BuySellType.BUY)
            {
               currentPnL = orderChild.BuyPrice;
            }
            else
            {
               currentPnL = orderChild.SellPrice;
            }

            decimal stopLossDifference;
            decimal targetDifference;
            // The reference price is LimitPriceValue whenever it is positive. Otherwise it is
            // StopLossOnPrice when that is positive, and MarketPriceValue when neither is.
            if (currentOrder.StopLossOnPrice <= 0)
            {
               if (currentOrder.LimitPriceValue <= 0)
               {
                  // Each branch takes the stop-loss distance as |reference − StopLossPoint| and
                  // the target distance as |comparison price − reference|.
                  stopLossDifference = Math.Abs(Convert.ToDecimal(currentOrder.MarketPriceValue) - orderChild.StopLossPoint);
                  targetDifference = Math.Abs(currentPnL - Convert.ToDecimal(currentOrder.MarketPriceValue));
                  // StopLossValue is |round(125 / (reference − StopLossPoint))|, and Math.Round
                  // rounds halves to even. With a distance of 10 this gives 125/10 = 12.5, which
                  // rounds to 12, while a distance of 5 gives 25.
                  newIgnite.StopLossValue = Math.Abs(Math.Round(125M / (Convert.ToDecimal(currentOrder.MarketPriceValue) - orderChild.StopLossPoint))).ToString();
               }
               else
               {
                  stopLossDifference = Math.Abs(currentOrder.LimitPriceValue - orderChild.StopLossPoint);
                  targetDifference = Math.Abs(currentPnL - currentOrder.LimitPriceValue);
                  newIgnite.StopLossValue = Math.Abs(Math.Round(125M / (currentOrder.LimitPriceValue - orderChild.StopLossPoint))).ToString();
               }
            }
            else
            {
               if (currentOrder.LimitPriceValue <= 0)
               {
                  stopLossDifference = Math.Abs(currentOrder.StopLossOnPrice - orderChild.StopLossPoint);
                  targetDifference = Math.Abs(currentPnL - currentOrder.StopLossOnPrice);
                  newIgnite.StopLossValue = Math.Abs(Math.Round(125M / (currentOrder.StopLossOnPrice - orderChild.StopLossPoint))).ToString();
               }
               else
               {
                  stopLossDifference = Math.Abs(currentOrder.LimitPriceValue - orderChild.StopLossPoint);
                  targetDifference = Math.Abs(currentPnL - currentOrder.LimitPriceValue);
                  newIgnite.StopLossValue = Math.Abs(Math.Round(125M / (currentOrder.LimitPriceValue - orderChild.StopLossPoint))).ToString();
               }
            }
            // With a reference of 200, a StopLossPoint of 195 and a comparison price of 215, the
            // distances are 5 and 15 and the run-up is 15/5 = 3. A zero stop-loss distance throws
            // DivideByZeroException, both here and in the 125 division above.
            newIgnite.MaximumRunUp = Math.Round(targetDifference / stopLossDifference, 2).ToString();
         }
         catch (Exception ex)
         {
            this.LogException(MessageDictionary.ExceptionAssignIgniteRiskMaster + ex.StackTrace);
         }
      }

      /// <summary>
      /// Performs the same limit and ratio calculation as the IPlan overload, but on an OrderInfo.
      /// It first recalculates span margin, and it reads every price through Convert.ToDecimal, so
      /// a non-numeric value throws and is logged.
      /// </summary>
      private void AssignIgniteRiskMaster(OrderInfo currentOrder, bool isProcess, string currentOrderCurrentType)
      {
         RiskData dataRiskMaster;
         try
         {
            // Span margin is recalculated with the user's NSEFO flag before any risk field is
            // touched.
            currentOrder.CalculateSpanMargin(OrderRepository.OrderList.GetCpSurveFlagByUserID(Constants.SegmentType.NSEFO));

            if (Constants.GeneralProperty.DicOrderDetails.ContainsKey(currentOrder.OrderGUID))
            {
               // RiskLimitOnTrade is stored as text here, while the weekly and total limits are
               // assigned as they stand.
               currentOrder.OldRiskLimitPerTrd = Convert.ToString(Constants.GeneralProperty.DicOrderDetails[currentOrder.OrderGUID].RiskLimitOnTrade);
               currentOrder.OldRiskLimitWeekly = Constants.GeneralProperty.DicOrderDetails[currentOrder.OrderGUID].RiskLimitWeekly;
               currentOrder.OldRiskLimitTotal = Constants.GeneralProperty.DicOrderDetails[currentOrder.OrderGUID].RiskLimitTotal;
            }
            else
            {
               var masterPlan = Constants.GeneralProperty.lstIgniteMasterPlan.FirstOrDefault(x => x.Segment == currentOrderCurrentType);
               if (masterPlan != null)
               {
                  var dataRisk = Constants.GeneralProperty.DicIgniteValues[ColumnsDictionary.DataRiskMaster];
                  dataRiskMaster = dataRisk.FirstOrDefault(x => x.Segment == masterPlan.Segment && x.UserId == Constants.GeneralProperty.UserId);
                  if (dataRiskMaster != null)
                  {
                     currentOrder.OldRiskLimitPerTrd = Convert.ToString(dataRiskMaster.RiskLimitOnTrade);
                     currentOrder.OldRiskLimitWeekly = dataRiskMaster.RiskLimitWeekly;
                     currentOrder.OldRiskLimitTotal = dataRiskMaster.RiskLimitTotal;
                  }
                  else
                  {
                     currentOrder.OldRiskLimitTotal = currentOrderCurrentType;
                  }
               }
               else
               {
                  currentOrder.OldRiskLimitTotal = currentOrderCurrentType;
               }
            }

            if (isProcess)
            {
               if (Constants.GeneralProperty.IgniteRiskPosition.Count > 0)
               {
                  currentOrder.OldRiskLimitPerTrd = Convert.ToString(Constants.GeneralProperty.IgniteRiskPosition[0].RiskLimitOnTrade);
                  currentOrder.OldRiskLimitWeekly = Constants.GeneralProperty.IgniteRiskPosition[0].RiskLimitWeekly;
                  currentOrder.OldRiskLimitTotal = Constants.GeneralProperty.IgniteRiskPosition[0].RiskLimitTotal;
               }
            }

            // Unlike the IPlan overload, the comparison price is always TargetPrice, whichever
            // side the order is on.
            decimal currentPnL = Convert.ToDecimal(currentOrder.TargetPrice);
            decimal stopLossDifference;
            decimal targetDifference;

            // The choice of reference price follows the same order as the IPlan overload: a
            // positive limit price, then a positive stop-loss-on price, then the market price.
            if (Convert.ToDecimal(currentOrder.StopLossOnPrice) <= 0)
            {
               if (Convert.ToDecimal(currentOrder.LimitPriceValue) <= 0)
               {
                  stopLossDifference = Math.Abs(Convert.ToDecimal(currentOrder.MarketPriceValue) - Convert.ToDecimal(currentOrder.StopLossPoint));
                  targetDifference = Math.Abs(currentPnL - Convert.ToDecimal(currentOrder.MarketPriceValue));
                  currentOrder.StopLossValue = Math.Abs(Math.Round(125M / (Convert.ToDecimal(currentOrder.MarketPriceValue) - Convert.ToDecimal(currentOrder.StopLossPoint)))).ToString();
               }
               else
               {
                  stopLossDifference = Math.Abs(Convert.ToDecimal(currentOrder.LimitPriceValue) - Convert.ToDecimal(currentOrder.StopLossPoint));
                  targetDifference = Math.Abs(currentPnL - Convert.ToDecimal(currentOrder.LimitPriceValue));
                  currentOrder.StopLossValue = Math.Abs(Math.Round(125M / (Convert.ToDecimal(currentOrder.LimitPriceValue) - Convert.ToDecimal(currentOrder.StopLossPoint)))).ToString();
               }
            }
            else
            {
               if (Convert.ToDecimal(currentOrder.LimitPriceValue) <= 0)
               {
                  stopLossDifference = Math.Abs(Convert.ToDecimal(currentOrder.StopLossOnPrice) - Convert.ToDecimal(currentOrder.StopLossPoint));
                  targetDifference = Math.Abs(currentPnL - Convert.ToDecimal(currentOrder.StopLossOnPrice));
                  currentOrder.StopLossValue = Math.Abs(Math.Round(125M / (Convert.ToDecimal(currentOrder.StopLossOnPrice) - Convert.ToDecimal(currentOrder.StopLossPoint)))).ToString();
               }
               else
               {
                  stopLossDifference = Math.Abs(Convert.ToDecimal(currentOrder.LimitPriceValue) - Convert.ToDecimal(currentOrder.StopLossPoint));
                  targetDifference = Math.Abs(currentPnL - Convert.ToDecimal(currentOrder.LimitPriceValue));
                  currentOrder.StopLossValue = Math.Abs(Math.Round(125M / (Convert.ToDecimal(currentOrder.LimitPriceValue) - Convert.ToDecimal(currentOrder.StopLossPoint)))).ToString();
               }
            }

            // The run-up is the target distance divided by the stop-loss distance, rounded to two
            // decimals. The 200, 195 and 215 example gives 3 here too.
            currentOrder.MaximumRunUp = Math.Round(targetDifference / stopLossDifference, 2).ToString();
         }
         catch (Exception e)
         {
            this.LogException(MessageDictionary.ExceptionAssignIgniteRiskMaster + e.StackTrace);
         }
      }


      /// <summary>
      /// Maps a function name to the Description attribute of the matching OrderCurrentType member,
      /// or to the member name when no attribute exists. Any failure returns string.Empty.
      /// </summary>
      private static string GetDescription(string functionName)
      {
         try
         {
            // The separator is removed before parsing, so a name containing it matches the member
            // spelled without it. Enum.Parse is case-sensitive and throws on an unknown name.
            Constants.OrderCurrentType currentOrderType = (Constants.OrderCurrentType)Enum.Parse(typeof(Constants.OrderCurrentType), functionName.Replace(Constants.OrderCurrentTypeSeparator, ""));
            // A numeric string parses to an undefined value, GetField then returns null, and the
            // next line throws, which the catch turns into string.Empty.
            FieldInfo field = currentOrderType.GetType().GetField(currentOrderType.ToString());

            var descriptionAttributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Only the first Description attribute is used.
            return (descriptionAttributes.Length > 0) ? descriptionAttributes[0].Description : currentOrderType.ToString();
         }
         catch (Exception exception)
         {
            GeneralEvents.Reference.LogException(MessageDictionary.ExceptionGetDescription, exception);
            return string.Empty;
         }
      }

      /// <summary>
      /// Decides whether the focused row may be created or modified, by access level, user role and
      /// the segment in the focused row. Access levels other than Create and Modify, users other
      /// than the three listed roles, and segments other than CashFuture and CashOption all fall
      /// through to true.
      /// </summary>
      private bool CheckAccessPrivilege(string accessLevel)
      {
         try
         {
            switch (accessLevel)
            {
               case Constants.AccessLevel_Create:
                  {
                     // With AccessPrivilege off, Create is refused for every user.
                     if (Constants.GeneralProperty.AccessPrivilege)
                     {
                        switch (Constants.GeneralProperty.User)
                        {
                           case Constants.User.BranchTrader:
                              {
                                 // For CashFuture, the Create flag of the role's own privilege set
                                 // decides. CashOption is always allowed.
                                 switch (gridControl.GetCellValue(gvCash.FocusedRowHandle, ColumnsDictionary.Segment).ToString())
                                 {
                                    case Constants.CashFuture:
                                       return Constants.GeneralProperty.RolePrivilegeNm.StockFuturePrivilege.Create;
                                    case Constants.CashOption:
                                       return true;
                                 }
                                 break;
                              }
                           case Constants.User.BackOfficeOnly:
                              {
                                 switch (gridControl.GetCellValue(gvCash.FocusedRowHandle, ColumnsDictionary.Segment).ToString())
                                 {
                                    case Constants.CashFuture:
                                       return Constants.GeneralProperty.RolePrivilegeBackOffice.StockFuturePrivilege.Create;
                                    case Constants.CashOption:
                                       return true;
                                 }
                                 break;
                              }
                           case Constants.User.Admin:
                              {
                                 switch (gridControl.GetCellValue(gvCash.FocusedRowHandle, ColumnsDictionary.Segment).ToString())
                                 {
                                    case Constants.CashFuture:
                                       return Constants.GeneralProperty.RolePrivilegeAdmin.StockFuturePrivilege.Create;
                                    case Constants.CashOption:
                                       return true;
                                 }
                                 break;
                              }
                        }
                     }
                     else
                     {
                        return false;
                     }
                     break;
                  }
               case Constants.AccessLevel_Modify:
                  {
                     // The Modify branch mirrors Create but reads each role's Modify flag.
                     if (Constants.GeneralProperty.AccessPrivilege)
                     {
                        switch (Constants.GeneralProperty.User)
                        {
                           case Constants.User.BranchTrader:
                              {
                                 switch (gridControl.GetCellValue(gvCash.FocusedRowHandle, ColumnsDictionary.Segment).ToString())
                                 {
                                    case Constants.CashFuture:
                                       return Constants.GeneralProperty.RolePrivilegeNm.StockFuturePrivilege.Modify;
                                    case Constants.CashOption:
                                       return true;
                                 }
                                 break;
                              }
                           case Constants.User.BackOfficeOnly:
                              {
                                 switch (gridControl.GetCellValue(gvCash.FocusedRowHandle, ColumnsDictionary.Segment).ToString())
                                 {
                                    case Constants.CashFuture:
                                       return Constants.GeneralProperty.RolePrivilegeBackOffice.StockFuturePrivilege.Modify;
                                    case Constants.CashOption:
                                       return true;
                                 }
                                 break;
                              }
                           case Constants.User.Admin:
                              {
                                 switch (gridControl.GetCellValue(gvCash.FocusedRowHandle, ColumnsDictionary.Segment).ToString())
                                 {
                                    case Constants.CashFuture:
                                       return Constants.GeneralProperty.RolePrivilegeAdmin.StockFuturePrivilege.Modify;
                                    case Constants.CashOption:
                                       return true;
                                 }
                                 break;
                              }
                        }
                     }
                     else
                     {
                        return false;
                     }
                     break;
                  }
            }
            // Every case that breaks out of the switches lands here and is granted.
            return true;
         }
         catch (Exception exception)
         {
            this.LogException(MessageDictionary.ExceptionAccessLevelException + exception.ToString());
            // An exception, such as reading the segment of a missing focused row, refuses access
            // and logs the error.
            return false;
         }
      }

      #endregion

   }
}
