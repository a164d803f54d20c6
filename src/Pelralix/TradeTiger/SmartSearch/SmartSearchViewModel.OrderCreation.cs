/*
 * Builds IOrder objects for the smart search view from a selected order book or net position
 * entry. The first CreateOrderAfterValidate looks up the DataRow behind the selection and stops
 * early when the terminal is locked or nothing usable is selected. When modifying, it also checks
 * the order's current status. It then asks OrderFactory for an exchange-specific order and fills
 * it from the row's columns, either as a new offsetting order or as a copy of the existing order
 * for modification. The second overload builds an order straight from a net position model with no
 * row lookup, choosing the side from the sign of the net quantity. Both signal failure by
 * returning null; some paths show a message box first, and exceptions raised while filling an
 * order are written to the trace log instead of propagating.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using Microsoft.Expression.Interactivity.Core;
using DataModel = Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        #region Private Methods
        /// <summary>
        /// Returns a filled order, or null when the request is refused or fails. The
        /// locked-terminal check runs before anything else, so a locked terminal always shows its
        /// error box and returns null, even for null data. The data argument must match
        /// reportsName: an SS_OrderBookModel for OrderBook or an SS_NetPositionModel for
        /// NetPosition. Any other pairing leaves currentRow null. isConfirmed suppresses most of
        /// the informational boxes, but not the locked-terminal or F&amp;O all-client warnings.
        /// </summary>
        private IOrder CreateOrderAfterValidate(ReportsName reportsName, object data, OrderType orderType, OrderInvoke orderInvoke = OrderInvoke.Modify, bool isConfirmed = false)
        {
            DataRow currentRow = null;
            IOrder order = null;
            if (Constants.IsTerminalLocked)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(Resources.SmartSearch_TerminalIsLockedMessage, Resources.SmartSearch_TerminalIsLockedTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                return null;
            }
            if (data == null)
            {
                return null;
            }
            // These defaults only survive if the row lookup succeeds. advOrderType is overwritten
            // from the row at the next step, and orderCurrentStatus is only read on the Modify
            // path.
            OrderCurrentStatus orderCurrentStatus = OrderCurrentStatus.Pending;
            AdvOrderType advOrderType = AdvOrderType.Regular;
            Exchange exchange;
            switch (reportsName)
            {
                case ReportsName.OrderBook:
                    SS_OrderBookModel selectedItemOfOrderBook = data as SS_OrderBookModel;
                    if (selectedItemOfOrderBook != null)
                    {
                        // An order book entry with no client code ends the switch with currentRow
                        // still null, so the method returns null at the row check without showing
                        // a message.
                        if (string.IsNullOrEmpty(selectedItemOfOrderBook.ClientCode))
                        {
                            break;
                        }
                        // The order book row is located by the order number and client code of the
                        // selected item.
                        currentRow = SSUtility.OnGetReportRow(ReportsName.OrderBook, selectedItemOfOrderBook.OrderNoB, (string.IsNullOrEmpty(selectedItemOfOrderBook.ClientCode) ? string.Empty : selectedItemOfOrderBook.ClientCode));
                    }
                    break;
                case ReportsName.NetPosition:
                    SS_NetPositionModel selectedItemOfNetPosition = data as SS_NetPositionModel;
                    if (selectedItemOfNetPosition != null)
                    {
                        Exchange e = ConvertHelper.ToExchange(selectedItemOfNetPosition.ExchSeg);
                        // Squaring off NSE futures or options for the aggregated all-clients entry
                        // is refused with an error box. The position must belong to a specific
                        // client before a row is looked up.
                        if ((e == Exchange.Nsefut || e == Exchange.Nseopt) && selectedItemOfNetPosition.ClientCode == Constants.ALLCLIENT)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(Resources.OD_NetPosition_F_and_O_Sqoff_Warn, Resources.OD_NetPosition_F_and_O_Sqoff_Title, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return null;
                        }
                        // Net position rows are keyed by exchange segment, instrument and client
                        // code, with null instrument or client code passed as empty strings.
                        currentRow = SSUtility.OnGetReportRow(ReportsName.NetPosition, selectedItemOfNetPosition.ExchSeg, (string.IsNullOrEmpty(selectedItemOfNetPosition.Instrument) ? string.Empty : selectedItemOfNetPosition.Instrument), (string.IsNullOrEmpty(selectedItemOfNetPosition.ClientCode) ? string.Empty : selectedItemOfNetPosition.ClientCode));
                    }
                    break;
            }
            // This covers an unmatched model type, an empty client code, and a lookup that finds
            // no row.
            if (currentRow == null)
            {
                return null;
            }
            // Exchange and advanced order type come from the row itself, not from the model, so
            // the factory call below follows what the stored record says.
            exchange = ConvertHelper.ToExchange(ParseHelper.ParseString(currentRow[Constants.EXCH]));
            advOrderType = BizHelper.GetAdvOrderType(currentRow, false);

            if (orderInvoke == OrderInvoke.Modify)
            {
                // The stored status may carry a delete or block flag, and the helper strips it so
                // the status can be compared with the plain OrderCurrentStatus values.
                orderCurrentStatus = BizHelper.RemoveDelBlockFlag(ParseHelper.ParseString(currentRow[Constants.STATUS]));
                string marketControlMsg = string.Empty;
                // Picks the title used for the subscription messages below according to which
                // application build is running. Builds other than AL and ATT share the default
                // text.
                switch(Constants.AppID)
                {
                    case Constants.AppIDs.AL:
                        marketControlMsg = Resources.Common_AlMarketControlMesg;
                        break;
                    case Constants.AppIDs.ATT:
                        marketControlMsg = Resources.Common_AttMarketControlMesg;
                        break;
                    default:
                        marketControlMsg = Resources.Common_RIAMarketControlMesg;
                        break;
                }
                // Only Pending, PartialExecuted, Cancelled and Rejected orders continue to the
                // normal filling code. Every other status enters this block, which always ends in
                // return null, whatever happens inside it.
                if(orderCurrentStatus != OrderCurrentStatus.Pending 
                   && orderCurrentStatus != OrderCurrentStatus.PartialExecuted
                   && orderCurrentStatus != OrderCurrentStatus.Cancelled
                   && orderCurrentStatus != OrderCurrentStatus.Rejected)
                {
                    switch (orderType)
                    {
                        case OrderType.Modification:
                            // For a status outside the allowed set, a modification is only
                            // attempted on NSE futures, options and the Nsecds segment, and only
                            // when the row's EXPAZOKA flag equals FLAG_YES. Otherwise the
                            // not-subscribed message is shown unless isConfirmed is set.
                            if (exchange == Exchange.Nsefut || exchange == Exchange.Nseopt || exchange == Exchange.Nsecds)
                            {
                                if (ParseHelper.ParseString(currentRow[Constants.EXPAZOKA]).Trim() == Constants.FLAG_YES)
                                {
                                    // This is the other overload, which takes the order type, a
                                    // flag and the row. When it yields an order and a popup
                                    // handler is attached, the order is handed to the popup as a
                                    // modification and this window is closed.
                                    IOrder newOrder = CreateOrderAfterValidate(OrderType.Modification, false, currentRow, isConfirmed); 
                                    if(newOrder != null && newOrder != null && SSUtility.OnPopupOrder != null)
                                    {
                                        SSUtility.OnPopupOrder(newOrder, OrderInvoke.Modify);
                                        OnCloseWindow(this, false);
                                    }
                                }
                                else 
                                {
                                    if(!isConfirmed)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult cmbr = CustomMessageBox.CustomMessageBox.Show(Resources.SmartSearch_NotSubscribed_Message, marketControlMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    }                                   
                                }
                            }
                            else 
                            {
                                if(!isConfirmed )
                                {
                                   CustomMessageBox.CustomMessageBox.MessageBoxResult cmbr = CustomMessageBox.CustomMessageBox.Show(Resources.SmartSearch_NotSubscribed_Message, marketControlMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }                               
                            }                           
                            break;
                        case OrderType.Cancellation: 
                            // Cancellation follows the same flag test but covers only NSE futures
                            // and options, so an Nsecds order in this state goes straight to the
                            // cancel-not-subscribed message.
                            if(exchange == Exchange.Nsefut || exchange == Exchange.Nseopt)
                            {
                                if (ParseHelper.ParseString(currentRow[Constants.EXPAZOKA]).Trim() == Constants.FLAG_YES)
                                {
                                    // A non-null result from the row-based overload only triggers
                                    // the subscribed message here. The created order itself is
                                    // discarded and this method still returns null.
                                    if (CreateOrderAfterValidate(OrderType.Modification, false, currentRow, isConfirmed) != null)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult cmbr = CustomMessageBox.CustomMessageBox.Show(Resources.SmartSearch_SubscribedMessage, marketControlMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    }
                                }
                                else
                                {
                                    if(!isConfirmed)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult cmbr = CustomMessageBox.CustomMessageBox.Show(Resources.SmartSearch_CancelNotSubscribed_Message, marketControlMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    }                                
                                }
                            }
                            else
                            {
                                if (!isConfirmed)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult cmbr = CustomMessageBox.CustomMessageBox.Show(Resources.SmartSearch_CancelNotSubscribed_Message, marketControlMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }
                            }
                            break;
                    }
                    return null;
                }
            }
            // Only Nsecds bracket orders are created through the overload that takes the advanced
            // order type. For every other exchange the factory alone decides the concrete order
            // type, which the AdvLevel check further down relies on.
            if(exchange == Exchange.Nsecds && advOrderType == AdvOrderType.Bracket)
            {
                order = OrderFactory.Create(exchange, advOrderType);
            }
            else
            {
                order = OrderFactory.Create(exchange);
            }

            // Any exception while reading columns, casting scrip masters or parsing dates is
            // logged by the catch, and the method returns null.
            try
            {
                order.UserOrderID = ParseHelper.ParseString(currentRow[Constants.UNIOR]);
                // AlertDays is only assigned when the row has a non-empty value, so otherwise the
                // factory's default stays in place.
                if (!string.IsNullOrEmpty(ParseHelper.ParseString(currentRow[Constants.ALMANDAY])))
                {
                    order.AlertDays = ParseHelper.ParseString(currentRow[Constants.ALMANDAY]);
                }
                Global.ScripMaster scripMaster;
                switch (orderInvoke)
                {
                    case OrderInvoke.New:
                        // The signed net quantity drives both size and side. For example, a total
                        // of -50 gives Quantity 50 and, further down, a Buy that offsets the short
                        // position, while +50 gives a Sell.
                        int totalQuantity = ParseHelper.ParseInt(ParseHelper.ParseString(currentRow[Constants.TOTALQUALTITY]));
                        order.Quantity = Math.Abs(totalQuantity);
                        order.OrderType = orderType;
                        // The scrip is looked up by the row's script token under the order's
                        // exchange name. If the lookup yields null or a different type, the cast
                        // or the next call throws and the catch returns null.
                        scripMaster = (Global.ScripMaster)ScripMastersBL.GetScripMaster((order.Exchange).ToString(), ParseHelper.ParseString(currentRow[Constants.SCRIPTOKEN]));
                        order.InstrumentName = scripMaster.GetInstrumentName();
                        // The contract description is the second space-separated word of the
                        // instrument name. A name with no space throws IndexOutOfRangeException,
                        // which is caught.
                        order.ContractDescription = scripMaster.GetInstrumentName().Split(' ')[1];
                        order.Expiry = BizHelper.GetExpiryDate(scripMaster);
                        // The derivative, currency and commodity segments each need their own
                        // scrip master subtype for the expiry and option-type helpers. A failed
                        // cast for NSE or currency throws, whereas a commodity mismatch is skipped
                        // through the as-cast.
                        if (order.Exchange == Exchange.Nsefut || order.Exchange == Exchange.Nseopt)
                        {
                            order.ExpiryDate = BizHelper.GetExpiryDate((DerScripMaster)scripMaster);
                            order.OptionType = BizHelper.CalculateOptionType((DerScripMaster)scripMaster);
                        }
                        else if (order.Exchange == Exchange.Cusfut || order.Exchange == Exchange.Cusopt)
                        {
                            order.ExpiryDate = BizHelper.GetExpiryDate((CurrencyScripMaster)scripMaster);
                            order.OptionType = BizHelper.CalculateOptionType((CurrencyScripMaster)scripMaster);
                        }
                        else if (order.Exchange == Exchange.Nsecds || order.Exchange == Exchange.Bsecds)
                        {
                            CommScripMaster commScripMaster = scripMaster as CommScripMaster;
                            if (commScripMaster != null)
                            {
                                order.ExpiryDate = BizHelper.GetContractExpiryDate(commScripMaster);
                                order.OptionType = BizHelper.GetOptionType(commScripMaster);
                                order.StrikePrice = BizHelper.GetStrikePrice(commScripMaster);
                            }
                        }
                        // New orders are always day orders, with the fixed validity-date constant
                        // and a trade password copied from the row's CLIENTNAME column.
                        order.ValidityDate = Constants.SPEECIALE1INDATE;
                        order.TradePassword = ParseHelper.ParseString(currentRow[Constants.CLIENTNAME]);
                        order.ValidityType = OrderValidity.Day;
                        // A zero AfterMarketOrderFlag on the new order shows the after-market
                        // error unless isConfirmed is set. The break then skips the side and
                        // product assignments, and the method falls through to return null.
                        if (order.AfterMarketOrderFlag == 0)
                        {
                            if(!isConfirmed)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult cmbr = CustomMessageBox.CustomMessageBox.Show(Resources.Common_AfterMarketOrder, Resources.SmartSearch_InvaildOrderMessageTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);   
                            }
                            break;
                        }
                        if (totalQuantity > 0)
                        {
                            order.BuySell = BuySellType.Sell;
                        }
                        else
                        {
                            order.BuySell = BuySellType.Buy;
                        }
                        // Only a SHORTNAME equal to the Intraday resource string produces an
                        // intraday order; any other value is treated as Normal.
                        if (ParseHelper.ParseString(currentRow[Constants.SHORTNAME]) == Constants.Resources_TradeTiger_Intraday)
                        {
                            order.ProductType = ProductType.Intraday;
                        }
                        else
                        {
                            order.ProductType = ProductType.Normal;
                        }
                        return order;
                    case OrderInvoke.Modify:
                        // Side and product type both come from the row's ORDERTYPE text. The
                        // bracket flag lets GetProductType tell bracket orders apart.
                        order.BuySell = BizHelper.ToBuySellType(ParseHelper.ParseString(currentRow[Constants.ORDERTYPE]));
                        order.ProductType = BizHelper.GetProductType(ParseHelper.ParseString(currentRow[Constants.ORDERTYPE]), order.Exchange, (advOrderType == AdvOrderType.Bracket));
                        // Modify looks up the scrip by the TOKEN column, whereas New uses
                        // SCRIPTOKEN.
                        scripMaster = (Global.ScripMaster)ScripMastersBL.GetScripMaster((order.Exchange).ToString(), ParseHelper.ParseString(currentRow[Constants.TOKEN]));
                        order.InstrumentName = scripMaster.GetInstrumentName();
                        order.Expiry = BizHelper.GetExpiryDate(scripMaster);
                        // Exchanges not listed here, such as cash segments, get only the
                        // instrument name and expiry from the scrip master and keep the factory
                        // defaults for option type, strike and contract description.
                        switch(order.Exchange)
                        {
                            case Exchange.Nsefut:
                            case Exchange.Nseopt:
                                order.OptionType = BizHelper.CalculateOptionType((DerScripMaster)scripMaster);
                                order.StrikePrice = BizHelper.GetStrikePrice((DerScripMaster)scripMaster);
                                order.ContractDescription = BizHelper.GetContractDescription((DerScripMaster)scripMaster);
                                break;
                            case Exchange.Nsecds:
                            case Exchange.Bsecds:
                                CommScripMaster commScripMaster = scripMaster as CommScripMaster;
                                if (commScripMaster != null)
                                {
                                    order.ContractDescription = BizHelper.GetContractDescription(commScripMaster);
                                    order.ExpiryDate = BizHelper.GetContractExpiryDate(commScripMaster);
                                    order.OptionType = BizHelper.GetOptionType(commScripMaster);
                                    order.StrikePrice = BizHelper.GetStrikePrice(commScripMaster);
                                }
                                break;
                            case Exchange.Cusfut:
                            case Exchange.Cusopt:
                                order.OptionType = BizHelper.CalculateOptionType((CurrencyScripMaster)scripMaster);
                                order.StrikePrice = BizHelper.GetStrikePrice((CurrencyScripMaster)scripMaster);
                                order.ContractDescription = BizHelper.GetContractDescription((CurrencyScripMaster)scripMaster);
                                break;
                        }

                        order.Limit = BizHelper.ParsePriceString(ParseHelper.ParseString(currentRow[Constants.PRICE]));
                        order.OrderType = orderType;
                        order.DisclosedQty = ParseHelper.ParseString(currentRow[Constants.DISCLOSEDQUANTITY]);
                        order.RemainingQTY = ParseHelper.ParseString(currentRow[Constants.LEAVESQUALTITY]);
                        order.MarketPrice = BizHelper.ParsePriceString(ParseHelper.ParseString(currentRow[Constants.MARKETRATE]));
                        order.ModifyTime = ParseHelper.ParseString(currentRow[Constants.MODIFYTIME]);
                        // The trigger price is taken from the AVGPRICE column.
                        order.TriggerPrice = ParseHelper.ParseString(currentRow[Constants.AVGPRICE]);
                        order.ValidityType = BizHelper.GetOrderValidity(ParseHelper.ParseString(currentRow[Constants.VALIDITY]));
                        // A missing, empty or special-constant expiry clears the validity date,
                        // whatever the validity type.
                        if (currentRow[Constants.EXPIRYDATE] == null || string.IsNullOrEmpty(ParseHelper.ParseString(currentRow[Constants.EXPIRYDATE])) || ParseHelper.ParseString(currentRow[Constants.EXPIRYDATE]) == Constants.SPEECIALE1INDATE)
                        {
                            order.ValidityDate = string.Empty;
                        }
                        else if (order.Exchange == Exchange.Bsecds)
                        {
                            if (order.ValidityType == OrderValidity.GoodTillDate)
                            {
                                // For Bsecds good-till-date orders, the date part before the first
                                // space is split on '-' and its three pieces are reversed. For
                                // example, "A-B-C" becomes C, B, A joined with
                                // OrderValidityDateSplit. Fewer than three pieces throws, and the
                                // exception is caught.
                                string[] dateTime = ParseHelper.ParseString(currentRow[Constants.EXPIRYDATE]).Split(Constants.SPACE.ToCharArray())[0].Split('-');
                                order.ValidityDate = string.Concat(dateTime[2], Constants.OrderValidityDateSplit, dateTime[1], Constants.OrderValidityDateSplit, dateTime[0]);
                            }
                            else
                            {
                                order.ValidityDate = string.Empty;
                            }
                        }
                        else if (order.ValidityType == OrderValidity.GoodTillDate)
                        {
                            // Other good-till-date expiries must match ExpiryDateTimeFormat
                            // exactly. A mismatch throws FormatException, so no order is returned.
                            // The result is formatted with the current culture's short date
                            // pattern.
                            order.ValidityDate = DateTime.ParseExact(ParseHelper.ParseString(currentRow[Constants.EXPIRYDATE]), Constants.ExpiryDateTimeFormat, CultureInfo.InvariantCulture).ToShortDateString();
                        }
                        else
                        {
                            order.ValidityDate = string.Empty;
                        }
                        order.OrderNo =  BizHelper.ToOrderNo(ParseHelper.ParseString(currentRow[Constants.ORDERNUMBER]));
                        // The quantity offered for modification is the original quantity minus the
                        // remaining quantity. For example, QUANTITY 100 with LEAVESQUALTITY 40
                        // gives 60.
                        order.Quantity = ParseHelper.ParseInt(ParseHelper.ParseString(currentRow[Constants.QUANTITY])) - ParseHelper.ParseInt(ParseHelper.ParseString(currentRow[Constants.LEAVESQUALTITY]));
                        // Only the concrete order's AdvLevel decides whether bracket fields are
                        // filled, and only if the order also implements IBracketOrder.
                        if (order.AdvLevel == AdvOrderType.Bracket)
                        {
                            IBracketOrder cover = order as IBracketOrder;
                            if (cover != null)
                            {
                                // A buy bracket takes the primary trigger column and a sell takes
                                // the secondary one. Each stored price, and the range taken from
                                // the VOLDISCLOSEDQUALTITY column, is divided by 100 before it is
                                // assigned.
                                if (order.BuySell == BuySellType.Buy)
                                {
                                    cover.TriggerPriceValue = BizHelper.ParsePriceString(ParseHelper.ParseString(currentRow[Constants.TRIGGERPRICE])) / 100;
                                }
                                else
                                {
                                    cover.TriggerPriceValue2 = BizHelper.ParsePriceString(ParseHelper.ParseString(currentRow[Constants.SECONDARYTRIGGERPRICE])) / 100;
                                }
                                cover.Range = (BizHelper.ParsePriceString(ParseHelper.ParseString(currentRow[Constants.VOLDISCLOSEDQUALTITY]))) / 100;
                            }
                        }
                        return order;
                }
                // Reached for any OrderInvoke other than New or Modify, and for a New order
                // stopped by the after-market check.
                return null;
            }
            catch (Exception ex)
            {
                // The log entry joins the resource prefix, the exception message, the separator
                // and the stack trace. The caller only sees null.
                RNTraceLogger.WriteLog(this, Resources.SmartSearch_CreateOrderAfterValidate_Exception + ex.Message + Resources.Common_Separator + ex.StackTrace, LogType.Exception);                
            }
            return null;
        }
        /// <summary>
        /// Builds the order from the net position model alone, without looking up a report row or
        /// checking the terminal lock. A null selectedItem throws on the first property access, and
        /// the catch returns null.
        /// </summary>
        private IOrder CreateOrderAfterValidate(SS_ActionType actionType, SS_NetPositionModel selectedItem)
        {
            try
            {
                IOrder modifyOrder = null;
                modifyOrder = OrderFactory.Create(ConvertHelper.ToExchange(selectedItem.ExchSeg));
                modifyOrder.InstrumentName = selectedItem.Instrument;
                modifyOrder.Expiry = selectedItem.Expiry;
                modifyOrder.UserOrderID = Constants.UserOrderID;
                modifyOrder.AlertDays = Constants.AlertDays;
                modifyOrder.OrderType = OrderType.Normal;
                // The size is always the absolute net quantity, so a position of -25 yields
                // Quantity 25. A flat position yields 0.
                modifyOrder.Quantity = Math.Abs(selectedItem.NetQty);
                // The product type is mapped from the model's own ProductType text, and bracket
                // handling is never requested here.
                modifyOrder.ProductType = BizHelper.GetProductType(selectedItem.ProductType, modifyOrder.Exchange, false);
                modifyOrder.ValidityDate = Constants.SPACE;
                modifyOrder.ValidityType = OrderValidity.Day;
                if (!string.IsNullOrEmpty(selectedItem.DealPrice))
                {
                    // The average price is set only when the position carries a deal price string;
                    // otherwise the factory's value stays.
                    modifyOrder.AvgPrice = ParseHelper.ParseInt(selectedItem.DealPrice);
                }
                // PriceValue and ConvRate are copied from the global constants only for dealer
                // logins.
                if(Constants.LoginUser == Constants.User.Dealer)
                {
                    modifyOrder.PriceValue = Constants.PriceValue;
                    modifyOrder.ConvRate = Constants.ConvRate;
                }
                // Square-off goes against the position: a positive NetQty sells, and zero or
                // negative buys. Any other action goes with it: zero or positive buys, and
                // negative sells. For example, NetQty -25 gives Buy 25 on square-off and Sell 25
                // otherwise.
                if(actionType == SS_ActionType.SquareOff)
                {
                    if(selectedItem.NetQty > 0)
                    {
                        modifyOrder.BuySell = BuySellType.Sell;
                    }
                    else
                    {
                        modifyOrder.BuySell = BuySellType.Buy;
                    }
                }
                else
                {
                    if(selectedItem.NetQty >= 0)
                    {
                        modifyOrder.BuySell = BuySellType.Buy;
                    }
                    else 
                    {
                        modifyOrder.BuySell = BuySellType.Sell;
                    }
                }
                return modifyOrder;
            }
            catch (Exception ex)
            {
                // Failures are logged under the square-off exception prefix, and null is returned
                // to the caller.
                RNTraceLogger.WriteLog(this, Resources.SmartSearch_CreateSquareOffOrder_Exception + ex.Message + Resources.Common_Separator + ex.StackTrace, LogType.Exception);
                return null;
            }
        }
        #endregion Private Methods
    }
}
