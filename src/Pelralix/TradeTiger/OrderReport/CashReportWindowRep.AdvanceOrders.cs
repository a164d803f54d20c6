/*
 * Turns rows of the cash order report into IOrder objects and, in some paths, passes them on
 * through fo. GetAdvanceOrder rebuilds TSL, Bracket or BracketTSL orders, and GetOrder rebuilds
 * normal orders. For a Cancelled row, GetOrder first finds the first row in
 * Info.DoStratPAL.oNCOrder.dtOrderReport with the same exchange order number and copies most
 * fields from it. PopUpOrder wraps GetOrder, and CreateMTFOrder builds a redeem order from the
 * grid's current item. Every method creates the order through Info.OrderFactory before setting
 * fields, reports failures in a popup and returns null instead of throwing.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using Pelralix.TradeTiger.TS.Equity;

    public partial class CashReportWindowRep : UserControl
    {
        /// <summary>
        /// Builds an advance order from a report row, or returns null after telling the user why.
        /// The factory is called with advanceType first, because the later casts to ITSLOrder,
        /// IBracketOrder and IBracketTSLOrder depend on the concrete type it returns for that
        /// advance type.
        /// </summary>
        private IOrder GetAdvanceOrder(DataRow row, OrderType ot, AdvOrderType advanceType)
        {
            // The outer try covers the lock check and the status parse. The inner try covers
            // building the order, so its errors are reported with the message and stack trace.
            try
            {
                // When the terminal is locked, the user is told and no order is built, even if the
                // row is valid.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.Show(Strings.Others.TradingDissabled, Constants.ApplicationTitle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return null;
                }
                // A null row returns null without any message.
                if (row == null)
                {
                    return null;
                }
                // Parsed before any branch so that Bracket and BracketTSL orders can copy it into
                // TrailStatus further down.
                OrderCurrentStatus currentStatus = Strings.Order.GetCurrentStatus(Strings.CommonMethod.ConvertToString(row["CurrentStatus"]));
                IOrder order = null;
                try
                {
                    IPlan plan = null;
                    // A plan is looked up only for non-normal orders that are not AMO, and only
                    // for rows whose channel user matches PelralixTrading. In every other case the
                    // factory receives a null plan.
                    if (advanceType != AdvOrderType.Normal && ot != OrderType.AMO)
                    {
                        if (Strings.CommonMethod.ConvertToString(row[Strings.Others.ChannelUserCol]) == Strings.Others.PelralixTrading)
                        {
                            if (Constants.AppType.Type == Constants.UserType.RemoteTrading)
                            {
                                plan = Others.PopupSce.UserTable.GetUserTableRowByTradingId(row);
                            }
                            else
                            {
                                if (Strings.CommonMethod.ConvertToString(row[Strings.Others.ProdCol]) == Strings.Others.Mtf)
                                {
                                    CustomMessageBox.Show(Strings.Others.CannotBeReloadMTFOrder + ot + Strings.Others.CannotBeReloadMTFOrderEnd, Strings.Others.InformationCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                    return null;
                                }
                                plan = Others.PopupSce.UserTable.GetUserTableRowByTradingId(row);
                            }
                        }
                    }
                    // The exchange is parsed here for the factory and parsed again below for
                    // order.Exchange, so both come from the same column.
                    order = Info.OrderFactory.CreateOrder(Strings.Order.GetExchange(Strings.CommonMethod.ConvertToString(row[Strings.Others.ExchangeCol])), advanceType, plan);
                    // The order type is applied right after creation, before any row field is
                    // copied.
                    order.SetOrderType(ot);
                    order.ChannelUser = Strings.CommonMethod.ConvertToString(row[Strings.Others.ChannelUserCol]);
                    order.Exchange = Strings.Order.GetExchange(Strings.CommonMethod.ConvertToString(row[Strings.Others.ExchangeCol]));
                    order.ApprovalNo = Strings.CommonMethod.ConvertToString(row[Strings.Others.ApprovalNoCol]);
                    order.CodeID = Strings.CommonMethod.ConvertToString(row[Strings.Others.CDSLCol]);
                    order.ClientID = Strings.CommonMethod.ConvertToString(row[Strings.Others.ClientIdCol]);
                    order.BuySellType = Strings.Order.GetBuySellType(Strings.CommonMethod.ConvertToString(row[Strings.Others.BuySellCol]));
                    order.OrderSide = Strings.Order.GetOrderSide(Strings.CommonMethod.ConvertToString(row[Strings.Others.BuySellCol]));
                    order.ScripCode = Strings.CommonMethod.ConvertToString(row[Strings.Others.ScripCodeCol]);
                    // Convert.ToDecimal on a string uses the current culture, so the text must
                    // match that culture's decimal separator or a FormatException reaches the
                    // inner catch.
                    order.Price = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.PriceCol]));
                    // This is a direct unbox, so the column must hold a boxed int. DBNull or any
                    // other stored type throws InvalidCastException, which the inner catch
                    // reports.
                    order.DisclosedQuantity = (int)row[Strings.Others.DisclosedQtyCol];
                    order.UserRemark = Strings.CommonMethod.ConvertToString(row[Strings.Others.UserRemarkCol]);
                    order.PendingQuantity = Strings.CommonMethod.ConvertToString(row[Strings.Others.PendingQtyCol]);
                    order.TriggerPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.TriggerPriceCol]));
                    order.OrderMode = Strings.CommonMethod.ConvertToString(row[Strings.Others.OrderModeCol]);
                    order.SmsCode = Strings.CommonMethod.ConvertToString(row[Strings.Others.ReservedFieldShortCol]);
                    order.Validity = Strings.Order.GetValidity(Strings.CommonMethod.ConvertToString(row[Strings.Others.ValidityCol]));
                    order.ValidityDate = Strings.CommonMethod.ConvertToString(row[Strings.Others.ValidityDateCol]);
                    // Only one of the two blocks below runs. A TSL order gets its trigger quantity
                    // and trail, and every other advance type may get bracket prices and the OCOS
                    // routing.
                    if (order.AdvanceType == AdvOrderType.TSL)
                    {
                        // The 'as' cast gives a usable object only if the factory returns an
                        // ITSLOrder for AdvOrderType.TSL.
                        ITSLOrder tSLOrder = order as ITSLOrder;
                        tSLOrder.QuantityTriggered = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.QtyTriggeredCol]));
                        tSLOrder.Trail = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.TrailCol]));
                    }
                    else
                    {
                        // BracketTSL passes this test too, so it receives the three bracket prices
                        // and then its extra TSL stop-loss price.
                        if (order.AdvanceType == AdvOrderType.Bracket || order.AdvanceType == AdvOrderType.BracketTSL)
                        {
                            IBracketOrder bracketOrder = order as IBracketOrder;
                            bracketOrder.TargetPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.TargetPriceCol]));
                            bracketOrder.StopLossPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.StopLossPriceCol]));
                            bracketOrder.TrailingStopLossPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.TrailingStopLossPriceCol]));
                            // For bracket orders, TrailStatus is the status of the row the user
                            // clicked.
                            order.TrailStatus = currentStatus;
                            if (order.AdvanceType == AdvOrderType.BracketTSL)
                            {
                                IBracketTSLOrder bracketTSLOrder = order as IBracketTSLOrder;
                                bracketTSLOrder.TslStopLossPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.TslStopLossPriceCol]));
                            }
                        }
                        // This check runs for any non-TSL order, including Bracket types. Rows
                        // whose channel user is NoncosRms are marked as OCOS orders.
                        if (Strings.CommonMethod.ConvertToString(row[Strings.Others.ChannelUserCol]) == Strings.Others.NoncosRms)
                        {
                            order.RecommendedLogin = RecommendedSource.OCOSOrder;
                            // The broker name is packed as identifier|channel user|NA|OCOS type,
                            // so the channel user is always the second field. GetOrder reads it
                            // back from index 1.
                            order.RecommendedBrokerName = order.OrderUniqueIdentifier.ToString() + '|' + Strings.CommonMethod.ConvertToString(row[Strings.Others.ChannelUserCol]) + '|' + Strings.Others.NA + '|' + Strings.Others.OCOSRmsType;
                        }
                    }
                    // The quantity is the MktQty column minus the PendingQty column. For example,
                    // 100 and 40 give 60. It is set after the type-specific fields and before the
                    // combination check.
                    order.Quantity = Convert.ToInt32(Strings.CommonMethod.ConvertToString(row[Strings.Others.MktQtyCol])) - Convert.ToInt32(Strings.CommonMethod.ConvertToString(row[Strings.Others.PendingQtyCol]));
                    // When the advance and book type combination is refused, the user is told,
                    // focus goes back to gvCash and null is returned.
                    if (CheckBOTSLCreateConditions(order.AdvanceType, order.BookType))
                    {
                        return order;
                    }
                    CustomMessageBox.Show(Strings.Others.CannotBeCreatedOrReloadOrderCombination, Strings.Others.InformationCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    gvCash.Focus();
                    return null;
                }
                catch (Exception ex)
                {
                    // Any error while building the order ends up here. The method then falls
                    // through to the return null below.
                    Others.PopupSce.ShowError(this, Strings.Error.ErrorOccurred + ex.Message + Strings.String.Dot + ex.StackTrace);
                }
                // Reached only after the inner catch has shown its error.
                return null;
            }
            catch (Exception ex2)
            {
                // Catches errors from the lock check and the CurrentStatus parse, which run
                // outside the inner try.
                Others.PopupSce.ShowError(this, Strings.Others.CreateAdvanceOrderError + Strings.CommonMethod.ConvertToString(ex2));
                return null;
            }
        }

        /// <summary>
        /// Rebuilds an order from a report row for editing or reloading. Cancelled rows are rebuilt
        /// from the matching row in dtOrderReport, with the advance type taken from that row. All
        /// other accepted rows become Normal orders built from the row itself. When isReload is
        /// true, a refused status returns null without a message box.
        /// </summary>
        private IOrder GetOrder(DataRow row, OrderType ot, bool isReload = false)
        {
            try
            {
                // Unlike GetAdvanceOrder, this method does not check the terminal lock or test row
                // for null before reading it.
                OrderCurrentStatus currentStatus = Strings.Order.GetCurrentStatus(Strings.CommonMethod.ConvertToString(row["CurrentStatus"]));

                // Only New, PartialComplete, Completed, Rejected and Cancelled rows are rebuilt.
                // Any other status returns null.
                if (currentStatus != OrderCurrentStatus.New && currentStatus != OrderCurrentStatus.PartialComplete && currentStatus != OrderCurrentStatus.Completed && currentStatus != OrderCurrentStatus.Rejected && currentStatus != OrderCurrentStatus.Cancelled)
                {
                    // The refusal text depends on ot. For AMO and MTF a specific message is
                    // chosen, and for any other type the text stays empty.
                    if (!isReload)
                    {
                        string text = string.Empty;
                        switch (ot)
                        {
                            case OrderType.AMO:
                                text = Strings.Others.CannotBeCreatedOrReloadAMO;
                                break;
                            case OrderType.MTF:
                                text = Strings.Others.CannotBeCreatedOrReloadMTF;
                                break;
                            case OrderType.BO:
                                break;
                        }
                        // Outside reload mode, the message box and the focus change run for every
                        // refused status, whatever text was chosen.
                        CustomMessageBox.Show(text, Strings.Others.InformationCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                        gvCash.Focus();
                    }
                    return null;
                }
                IOrder order = null;
                // A cancelled row is rebuilt from its entry in the order report table, not from
                // the grid row.
                if (currentStatus == OrderCurrentStatus.Cancelled)
                {
                    // The filter is built as column = value, with the exchange order number
                    // inserted as it stands. Only rows that DataTable.Select matches on that
                    // expression are found.
                    DataRow[] array = Info.DoStratPAL.oNCOrder.dtOrderReport.Select(Strings.Others.ExchangeOrderNoCol + " = " + Strings.CommonMethod.ConvertToString(row[Strings.Others.ExchangeOrderNoCol]));
                    // If no report row matches, null is returned with no message.
                    if (array.Count() == 0)
                    {
                        return null;
                    }
                    // Only the first match is used, even when several rows share the number.
                    DataRow dataRow = array[0];
                    IPlan plan = null;
                    // The advance type comes from the report row, so a cancelled TSL or Bracket
                    // order is rebuilt as that same type.
                    AdvOrderType advanceType = Strings.Order.GetEnumValue(dataRow, true);
                    // Set only on the remote-trading path. It later marks the order's
                    // RecommendedLogin as RemoteTrading.
                    bool flag = false;
                    if (Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ChannelUserCol]) == Strings.Others.PelralixTrading)
                    {
                        if (Constants.AppType.Type == Constants.UserType.RemoteTrading)
                        {
                            plan = Others.PopupSce.UserTable.GetUserTableRowByTradingId(dataRow);
                            flag = true;
                        }
                        else
                        {
                            // In a non-remote session, only an MTF reload of a row whose product
                            // is Mtf is refused. Every other PelralixTrading row gets a plan.
                            if (ot == OrderType.MTF)
                            {
                                if (Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ProdCol]) == Strings.Others.Mtf)
                                {
                                    CustomMessageBox.Show(Strings.Others.CannotBeReloadMTFOrder + ot + Strings.Others.CannotBeReloadMTFOrderEnd, Strings.Others.InformationCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                    return null;
                                }
                            }
                            plan = Others.PopupSce.UserTable.GetUserTableRowByTradingId(dataRow);
                        }
                    }
                    // Created with the report row's exchange and the plan found above. The plan is
                    // null when the channel user is not PelralixTrading.
                    order = Info.OrderFactory.CreateOrder(Strings.Order.GetExchange(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ExchangeCol])), advanceType, plan);
                    order.SmsCode = Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ReservedFieldShortCol]);
                    // A remote-trading order keeps RecommendedLogin as RemoteTrading, so the
                    // channel user step at the end of the method leaves ChannelUser unset for it.
                    if (flag)
                    {
                        order.RecommendedLogin = RecommendedSource.RemoteTrading;
                    }
                    // currentStatus now holds the report row's status. This value decides the
                    // quantity below and is written into TrailStatus afterwards.
                    currentStatus = Strings.Order.GetCurrentStatus(Strings.CommonMethod.ConvertToString(dataRow["CurrentStatus"]));
                    // A partly filled original is reloaded with MktQty minus PendingQty, for
                    // example 100 and 30 give 70. Any other status reloads the full MktQty, for
                    // example 100.
                    if (currentStatus == OrderCurrentStatus.PartialComplete)
                    {
                        order.Quantity = Convert.ToInt32(Strings.CommonMethod.ConvertToString(array[0][Strings.Others.MktQtyCol])) - Convert.ToInt32(Strings.CommonMethod.ConvertToString(array[0][Strings.Others.PendingQtyCol]));
                    }
                    else
                    {
                        order.Quantity = Convert.ToInt32(Strings.CommonMethod.ConvertToString(array[0][Strings.Others.MktQtyCol]));
                    }
                    // array[0] and dataRow are the same row, so these fields and the ones below
                    // all come from the report table.
                    order.DisclosedQuantity = Convert.ToInt32(Strings.CommonMethod.ConvertToString(array[0][Strings.Others.DisclosedQtyCol]));
                    order.BuySellType = Strings.Order.GetBuySellType(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.BuySellCol]));
                    // The transaction type is derived from the buy/sell text together with the
                    // BookType the factory assigned.
                    order.TransactionType = Strings.Order.GetTransactionType(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.BuySellCol]), order.BookType, false);
                    order.OrderSide = Strings.Order.GetOrderSide(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.BuySellCol]));
                    order.TriggerPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.TriggerPriceCol]));
                    // A TSL order gets the same value for QuantityTriggered and
                    // InitialQuantityTriggered.
                    if (order.AdvanceType == AdvOrderType.TSL)
                    {
                        ITSLOrder tSLOrder = order as ITSLOrder;
                        decimal quantityTriggered = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.QtyTriggeredCol]));
                        tSLOrder.QuantityTriggered = quantityTriggered;
                        tSLOrder.InitialQuantityTriggered = quantityTriggered;
                        tSLOrder.Trail = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.TrailCol]));
                        // A positive trail selects the Trailing strategy, for example 0.5. A trail
                        // of 0 or less selects Fixed.
                        if (tSLOrder.Trail > 0m)
                        {
                            tSLOrder.Strategy = TSLStatergy.Trailing;
                        }
                        else
                        {
                            tSLOrder.Strategy = TSLStatergy.Fixed;
                        }
                    }
                    else
                    {
                        // Bracket types use the same rule as the trail above. A positive TSL
                        // stop-loss trail means Trailing, and 0 or less means Fixed.
                        if (order.AdvanceType == AdvOrderType.Bracket || order.AdvanceType == AdvOrderType.BracketTSL)
                        {
                            IBracketOrder bracketOrder = order as IBracketOrder;
                            bracketOrder.TargetPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.TargetPriceCol]));
                            bracketOrder.StopLossPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.StopLossPriceCol]));
                            bracketOrder.TrailingStopLossPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.TrailingStopLossPriceCol]));
                            order.TrailStatus = currentStatus;
                            if (order.AdvanceType == AdvOrderType.BracketTSL)
                            {
                                IBracketTSLOrder bracketTSLOrder = order as IBracketTSLOrder;
                                // Here the TslStopLossPriceCol value goes into TslStopLossTrail.
                                // GetAdvanceOrder puts the same column into TslStopLossPrice
                                // instead.
                                bracketTSLOrder.TslStopLossTrail = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.TslStopLossPriceCol]));
                                if (bracketTSLOrder.TslStopLossTrail > 0m)
                                {
                                    bracketTSLOrder.TslStrategy = TSLStatergy.Trailing;
                                }
                                else
                                {
                                    bracketTSLOrder.TslStrategy = TSLStatergy.Fixed;
                                }
                            }
                        }
                        // Uses the same identifier|channel user|NA|type packing as
                        // GetAdvanceOrder, so the split at the end of the method recovers the
                        // channel user.
                        if (Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ChannelUserCol]) == Strings.Others.NoncosRms)
                        {
                            order.RecommendedLogin = RecommendedSource.OCOSOrder;
                            order.RecommendedBrokerName = order.OrderUniqueIdentifier.ToString() + '|' + Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ChannelUserCol]) + '|' + Strings.Others.NA + '|' + Strings.Others.OCOSRmsType;
                        }
                    }
                    // A null, empty or NA validity date is stored as NA.
                    if (dataRow[Strings.Others.ValidityDateCol] == null || Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ValidityDateCol]) == "" || Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ValidityDateCol]) == Strings.Others.NA)
                    {
                        order.ValidityDate = Strings.Others.NA;
                    }
                    else
                    {
                        // The date is parsed exactly with ValidityDateFormat under the invariant
                        // culture, then stored with DateTime.ToString(), which uses the current
                        // culture. A date that does not match the format throws FormatException,
                        // and the outer catch turns that into a null result.
                        order.ValidityDate = DateTime.ParseExact(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ValidityDateCol]), Strings.Others.ValidityDateFormat, CultureInfo.InvariantCulture).ToString();
                    }
                    order.Validity = Strings.Order.GetValidity(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.ValidityCol]));
                    order.Price = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.PriceCol]));
                    order.OrderMode = Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.OrderModeCol]);
                    order.PendingQuantity = Strings.CommonMethod.ConvertToString(dataRow[Strings.Others.PendingQtyCol]);
                }
                else
                {
                    // Non-cancelled rows always become Normal orders with no plan, whatever
                    // advance type the row had.
                    order = Info.OrderFactory.CreateOrder(Strings.Order.GetExchange(Strings.CommonMethod.ConvertToString(row[Strings.Others.ExchangeCol])), AdvOrderType.Normal, null);
                    // Same validity date rule as the cancelled branch, applied to the grid row.
                    if (Strings.CommonMethod.ConvertToString(row[Strings.Others.ValidityDateCol]) == null || Strings.CommonMethod.ConvertToString(row[Strings.Others.ValidityDateCol]) == "" || Strings.CommonMethod.ConvertToString(row[Strings.Others.ValidityDateCol]) == Strings.Others.NA)
                    {
                        order.ValidityDate = Strings.Others.NA;
                    }
                    else
                    {
                        order.ValidityDate = DateTime.ParseExact(Strings.CommonMethod.ConvertToString(row[Strings.Others.ValidityDateCol]), Strings.Others.ValidityDateFormat, CultureInfo.InvariantCulture).ToString();
                    }
                    order.Validity = Strings.Order.GetValidity(Strings.CommonMethod.ConvertToString(row[Strings.Others.ValidityCol]));
                    order.BuySellType = Strings.Order.GetBuySellType(Strings.CommonMethod.ConvertToString(row[Strings.Others.BuySellCol]));
                    order.TransactionType = Strings.Order.GetTransactionType(Strings.CommonMethod.ConvertToString(row[Strings.Others.BuySellCol]), order.BookType, false);
                    order.OrderMode = Strings.CommonMethod.ConvertToString(row[Strings.Others.OrderModeCol]);
                    order.Price = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.PriceCol]));
                    order.DisclosedQuantity = Convert.ToInt32(Strings.CommonMethod.ConvertToString(row[Strings.Others.DisclosedQtyCol]));
                    order.UserRemark = Strings.CommonMethod.ConvertToString(row[Strings.Others.UserRemarkCol]);
                    order.PendingQuantity = Strings.CommonMethod.ConvertToString(row[Strings.Others.PendingQtyCol]);
                    order.TriggerPrice = Convert.ToDecimal(Strings.CommonMethod.ConvertToString(row[Strings.Others.TriggerPriceCol]));
                    order.SmsCode = Strings.CommonMethod.ConvertToString(row[Strings.Others.ReservedFieldShortCol]);
                    // Same remaining-quantity rule as GetAdvanceOrder. For example, MktQty 50 and
                    // PendingQty 20 give 20 less than 50, which is 30.
                    order.Quantity = Convert.ToInt32(Strings.CommonMethod.ConvertToString(row[Strings.Others.MktQtyCol])) - Convert.ToInt32(Strings.CommonMethod.ConvertToString(row[Strings.Others.PendingQtyCol]));
                }
                // Runs for both branches. In the cancelled branch it overwrites TrailStatus with
                // the report row's status.
                order.TrailStatus = currentStatus;
                // These identifiers and the scrip code always come from the grid row, even when
                // the other fields came from the report row.
                order.ApprovalNo = Strings.CommonMethod.ConvertToString(row[Strings.Others.ApprovalNoCol]);
                order.CodeID = Strings.CommonMethod.ConvertToString(row[Strings.Others.CDSLCol]);
                order.ClientID = Strings.CommonMethod.ConvertToString(row[Strings.Others.ClientIdCol]);
                order.SetOrderType(ot);
                order.ScripCode = Strings.CommonMethod.ConvertToString(row[Strings.Others.ScripCodeCol]);
                // Remote-trading orders keep whatever ChannelUser they already have. Every other
                // order gets one of the two values below.
                if (order.RecommendedLogin != RecommendedSource.RemoteTrading)
                {
                    if (order.RecommendedLogin == RecommendedSource.OCOSOrder)
                    {
                        // Takes the second '|' field of RecommendedBrokerName, which is the
                        // channel user packed in earlier. For example, id|X|NA|T gives X.
                        order.ChannelUser = order.RecommendedBrokerName.Split(new char[] { '|' })[1];
                    }
                    else
                    {
                        // Orders not marked as OCOS fall back to the default channel user.
                        order.ChannelUser = Strings.Others.DefaultChannelUser;
                    }
                }
                // Note that ot is applied after the fields are copied here, while GetAdvanceOrder
                // applies it before them.
                return order;
            }
            catch (Exception ex2)
            {
                // Covers parse errors, a missing column and the cancelled-row lookup. Each shows
                // the error and yields null.
                Others.PopupSce.ShowError(this, Strings.Others.GetOrderError + Strings.CommonMethod.ConvertToString(ex2));
                return null;
            }
        }

        /// <summary>
        /// GetOrder is called with isReload false, so any refusal message is shown. fo is called
        /// only when it is set and an order was built.
        /// </summary>
        private void PopUpOrder(DataRow row, OrderType ot)
        {
            try
            {
                // GetOrder already reports its own errors and returns null on failure, so nothing
                // more is shown here when it fails.
                IOrder order = GetOrder(row, ot);
                // When either value is null, nothing more happens and the user sees nothing else.
                if (fo != null && order != null)
                {
                    fo(order, OrderInvoke.PALForm);
                }
            }
            catch (Exception ex)
            {
                Others.PopupSce.ShowError(this, Strings.Others.UnExpectedError + Strings.CommonMethod.ConvertToString(ex));
            }
        }

        /// <summary>
        /// Builds an MTF redeem order from the grid's current item, hands it to fo when fo is set,
        /// and returns it. It returns null when the terminal is locked, no row is selected, the
        /// quantity is not positive, CodeID is blank or any step throws.
        /// </summary>
        private IOrder CreateMTFOrder()
        {
            try
            {
                // Same lock check as GetAdvanceOrder, shown before any row is read.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.Show(Strings.Others.TradingDissabled, Constants.ApplicationTitle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                    return null;
                }
                // If the current item is not a DataRowView, for example when nothing is selected,
                // null is returned silently.
                DataRowView dataRowView = gridControl.CurrentItem as DataRowView;
                if (dataRowView == null)
                {
                    return null;
                }
                DataRow row = dataRowView.Row;
                IOrder order = null;
                try
                {
                    // The redeem order is always created as AdvOrderType.TSL with no plan, so
                    // BookType and the other defaults come from the factory for that type.
                    order = Info.OrderFactory.CreateOrder(Strings.Order.GetExchange(Strings.CommonMethod.ConvertToString(row[Strings.Others.ExchangeCol])), AdvOrderType.TSL, null);
                    // When hk.SelectedIndex is 1, fields come from the Converted columns plus
                    // GetClientPAN and GeClinetID. Any other index uses the approval number, CDSL,
                    // client and MTF quantity columns.
                    int selectedIndex = hk.SelectedIndex;
                    if (selectedIndex == 1)
                    {
                        order.CodeID = GetClientPAN();
                        order.ClientID = GeClinetID();
                        order.ExchangeOrderNo = Strings.CommonMethod.ConvertToString(row[Strings.Others.ConvertedApprovalNoCol]);
                        order.TransactionType = Strings.Order.GetTransactionType(Strings.CommonMethod.ConvertToString(row[Strings.Others.ConvertedBuySellCol]), order.BookType, false);
                        // The sign of the open quantity sets the side, and its absolute value
                        // becomes the quantity. For example, -25 gives Sell 25 and 40 gives Buy
                        // 40. A value of 0 gives Sell 0, which the quantity check below rejects.
                        int dest = Convert.ToInt32(Strings.CommonMethod.ConvertToString(row[Strings.Others.ConvertedOpenQtyCol]));
                        order.Quantity = Math.Abs(dest);
                        if (dest > 0)
                        {
                            order.BuySellType = BuySellType.Buy;
                        }
                        else
                        {
                            order.BuySellType = BuySellType.Sell;
                        }
                        // DpCharges is set only when the column is not blank. Otherwise it keeps
                        // the factory default.
                        if (!Strings.CommonMethod.IsEmptyOrWhiteSpace(Strings.CommonMethod.ConvertToString(row[Strings.Others.ConvertedDPChargesCol])))
                        {
                            order.DpCharges = Convert.ToInt32(Strings.CommonMethod.ConvertToString(row[Strings.Others.ConvertedDPChargesCol]));
                        }
                    }
                    else
                    {
                        // On this path the order is always a Buy, and its quantity comes from the
                        // MTF quantity column.
                        order.ExchangeOrderNo = Strings.CommonMethod.ConvertToString(row[Strings.Others.ApprovalNoCol]);
                        order.BuySellType = BuySellType.Buy;
                        order.CodeID = Strings.CommonMethod.ConvertToString(row[Strings.Others.CDSLCol]);
                        order.ClientID = Strings.CommonMethod.ConvertToString(row[Strings.Others.ClientIdCol]);
                        // Note that the transaction type is set only on the index-1 path. On this
                        // path it is left to the factory.
                        order.Quantity = Convert.ToInt32(Strings.CommonMethod.ConvertToString(row[Strings.Others.MTFQuantityCol]));
                    }
                    // A zero or negative quantity on either path is refused here, before the
                    // CodeID check.
                    if (order.Quantity <= 0)
                    {
                        CustomMessageBox.Show(Strings.Others.NoPendingQuantityForMTFRedeem, Strings.Others.InformationCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                        return null;
                    }
                    // CodeID must not be blank. On the index-1 path it comes from GetClientPAN,
                    // and otherwise from the CDSL column.
                    if (Strings.CommonMethod.IsEmptyOrWhiteSpace(order.CodeID))
                    {
                        CustomMessageBox.Show(Strings.Others.ClientDPIDNotFoundForMTFRedeem, Strings.Others.InformationCaption, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                        return null;
                    }
                    // Unlike the other methods, this one both passes the order to fo and returns
                    // it.
                    if (fo != null)
                    {
                        fo(order, OrderInvoke.PALForm);
                    }
                    // The caller gets the same order object that was handed to fo.
                    return order;
                }
                catch (Exception ex)
                {
                    // Errors from reading or converting the row end here, and null is returned.
                    Others.PopupSce.ShowError(this, Strings.Error.ErrorOccurred + ex.Message + Strings.String.Dot + ex.StackTrace);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Catches errors from the lock check or from reading the grid's current item.
                Others.PopupSce.ShowError(this, Strings.Others.CreateMTFOrderError + Strings.CommonMethod.ConvertToString(ex));
                return null;
            }
        }
    }
}
