/*
 * Validates an order in the entry control before it is sent, and blocks it if a check fails.
 * IsValid is the main gate. It checks, in order, the session, the terminal lock, market hours, an
 * MTF dealer scrip lookup, the subscription and alert symbol, a chain of price and quantity
 * checks, confirmation, a comparison with the last traded price, and the reference. Each gate that
 * fails shows a CustomMessageBox alert and returns false. Exceptions are logged through
 * MessageLogger and count as a failure. Some checks also reset shared fields such as OrderStatus,
 * an and OrderQuantity. IsEMFConsentOn separately asks a remote endpoint for a consent status,
 * using encrypted JSON.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Grid.LookUp;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.OrderReport;
using System.ComponentModel;
#endregion
namespace Pelralix.TradeTiger.Order
{
    using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

    /// <summary>
    ///     Interaction logic for OrderControlNew.xaml
    /// </summary>
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Writes all the messages.
        /// </summary>
        private void WriteAllMessages()
        {
            // Shows one fixed warning with a single OK button; the returned result is not used.
            var x = CustomMessageBox.CustomMessageBox.Show("Order status cannot be obtained. Please restart order terminal.", "Alert", CustomMessageBox.MessageBoxButton.OK,
                CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
        }

        /// <summary>
        /// Determines whether [is subscribed issue].
        /// </summary>
        /// <returns></returns>
        private bool IsSubscribedIssue()
        {
            try
            {
                // An empty or null scrip name can never be found in the association, so it returns
                // false without doing the lookup.
                if (string.IsNullOrEmpty(ScripName))
                    return false;
                // The lookup key is the pair of the current exchange segment and the scrip name,
                // so the same symbol can be present on one segment and absent on another.
                return CashIndexMaster.Association.ContainsKey(ExchangeSegment, ScripName);
            }
            catch (Exception ex)
            {
                // A failed lookup is logged and treated as not subscribed, so the caller will show
                // its alert instead of stopping on an exception.
                MessageLogger.LogMyMessage(GeneralEvents.Reference, "Order - IsSubscribedIssue", ex.Message + " " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is terminal locked].
        /// </summary>
        /// <returns></returns>
        private bool IsTerminalLocked()
        {
            try
            {
                // A session ID of zero means there is no login, so this is checked before the lock
                // and market checks; the user sees the login alert first.
                if (Constants.SessionID == 0)
                {
                    var msg = CustomMessageBox.CustomMessageBox.Show("No trading session available. Please login to HTS for Placing order", 
                        "Message", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                    // Clears the order status and the alert symbol field, so a stale status or
                    // symbol is not kept after the refusal.
                    OrderStatus = string.Empty;
                    an = string.Empty;
                    return false;
                }
                // When the terminal is locked, the lock callback is raised instead of showing a
                // message box.
                if (Constants.IsTerminalLocked)
                {
                    Lockwindow();
                    return false;
                }
                // When the market is closed, NCM and BCM get the day-hours message; every other
                // segment falls through to the night-hours message. Both paths return false.
                if (!ExchangeSegment.IsMarketOpen())
                {
                    CustomMessageBox.MessageBoxResult messageBoxResult;
                    if (ExchangeSegment == Exchange.NCM || ExchangeSegment == Exchange.BCM)
                    {
                        messageBoxResult = CustomMessageBox.CustomMessageBox.Show(
                           ExchangeSegment + " Orders beyond 9.15 AM to 3:30 PM are not Permitted", "Alert", CustomMessageBox.MessageBoxButton.OK,
                                CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                        return false;
                    }
                  
                    // Reached only for segments other than NCM and BCM.
                    messageBoxResult = CustomMessageBox.CustomMessageBox.Show(
                          ExchangeSegment + " Orders beyond 9.00 PM to 2.45 AM are not Permitted", "Alert", CustomMessageBox.MessageBoxButton.OK,
                                CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);

                    return false;


                }
            }
            catch (Exception ex)
            {
                MessageLogger.LogMyMessage(GeneralEvents.Reference, "Order - IsTerminalLocked", ex.Message + " " + ex.StackTrace);
                return false;
            }

            // Returns true only when a session exists, the terminal is unlocked and the segment's
            // market is open.
            return true;
        }

        /// <summary>
        /// Lockwindows this instance.
        /// </summary>
        private void Lockwindow()
        {
            // The callback is optional; with no subscriber, locking does nothing here.
            if (w != null)
            {
                w("Lock");
            }
        }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        private bool IsValid()
        {
            try
            {
                // Same session gate as IsTerminalLocked, repeated so that IsValid does not depend
                // on that method being called first.
                if (Constants.SessionID == 0)
                {
                    var msg = CustomMessageBox.CustomMessageBox.Show("No trading session available. Please login to HTS for Placing order", 
                        "Message", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                    OrderStatus = string.Empty;
                    an = string.Empty;
                    return false;
                }

                // A locked terminal stops validation before any market or price check runs.
                if (Constants.IsTerminalLocked)
                {
                    Lockwindow();
                    return false;
                }
                // Unlike IsTerminalLocked, the closed-market refusal applies only when bq is zero,
                // so a nonzero bq lets a closed-market order continue. NDM also joins the
                // day-hours group here.
                if (!ExchangeSegment.IsMarketOpen() && bq == 0)
                {
                    CustomMessageBox.MessageBoxResult messageBoxResult;
                    // NCM, BCM and NDM get the day-hours message; all other segments get the
                    // night-hours message.
                    if (ExchangeSegment == Exchange.NCM || ExchangeSegment == Exchange.BCM || ExchangeSegment == Exchange.NDM)
                    {
                        messageBoxResult = CustomMessageBox.CustomMessageBox.Show(
                             ExchangeSegment + " Orders beyond 9.15 AM to 3:30 PM are not Permitted", "Alert", CustomMessageBox.MessageBoxButton.OK,
                                CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                        return false;
                    }

                    messageBoxResult = CustomMessageBox.CustomMessageBox.Show(
                          ExchangeSegment + " Orders beyond 9.00 PM to 2.45 AM are not Permitted", "Alert", CustomMessageBox.MessageBoxButton.OK,
                                CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);

                    return false;


                }
                // The MTF lookup applies only to dealer users. For other users, and when the key
                // is missing or maps to null, validation continues.
                if (ProductType == ProductType.MTF)
                {
                    if (Constants.CurrentUser == Constants.User.Dealer)
                    {
                        // The lookup key combines family code, exchange segment and trading
                        // symbol, so bk is matched on all three values together.
                        var scripValueEntity = new CashMarginScrip();
                        scripValueEntity.Family = GetFamilyCode();
                        scripValueEntity.ExcSegEnum = ExchangeSegment;
                        scripValueEntity.TradingSymbol = ScripName;
                        var key = scripValueEntity;
                        if (bk.ContainsKey(key))
                        {
                            var value = bk[key];
                            if (value != null)
                            {
                                if (!value.IsRestrictedScripForBtoB)
                                {
                                    CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("This scrip is restricted for Back To Back Trade!",
                                        "Alert", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                                    return false;
                                }
                            }
                        }
                    }
                }
                // The symbol entry has failed when the issue is not subscribed, or when an holds a
                // symbol that differs from ScripName, ignoring case. For example, an = "ABC" with
                // ScripName = "abc" passes.
                var symbolForAlertMessage = ScripName;
                if (!IsSubscribedIssue() || (!string.IsNullOrEmpty(an) &&
                    string.Compare(an, symbolForAlertMessage, StringComparison.OrdinalIgnoreCase) != 0))
                {
                    OrderStatus = string.Empty;
                    // The alert names an when it is set and falls back to the scrip name
                    // otherwise.
                    var messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Please read the “" + (string.IsNullOrEmpty(an) ? symbolForAlertMessage : an) + "” for Additional Information on Circuit Limits & Indicative Premium",
                        "Message", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                    // For cover and bracket orders, the child tab is rebuilt from a blank
                    // OrderEntity. The buy/sell selection is then toggled by passing the inverse
                    // of IsBuySelected.
                    if (SelectedAdvancedOrderType == AdvOrderType.CoverOrder || SelectedAdvancedOrderType == AdvOrderType.BracketOrder)
                    {
                        GenerateChildTab(ExchangeSegment, SelectedAdvancedOrderType, new OrderEntity(), SelectedStopLossMode, false, false, null);
                        SelectBuySell(!IsBuySelected);

                    }

                   
                    // Target and stop-loss editing is locked before an is cleared. On the next
                    // call an is empty, so only the subscription result decides this gate.
                    EditTargetStpLossLocked();
                    an = string.Empty;
                    return false;
                }
                // Each check returns a tuple of success, message and the element to focus. The
                // nested calls stop at the first failure, which leaves that failing tuple in
                // message. Quantity is checked only after every price check has passed.
                var message = OrderPriceChecks();
                if (message.Item1)
                {
                    message = IsValidTradingPrice();
                    if (message.Item1)
                    {
                        message = IsValidBlockedStopLossTargetPrice();
                        if (message.Item1)
                        {
                            message = IsValidBracketPrice();
                            if (message.Item1)
                            {
                                message = InValidPriceForAmo();
                                if (message.Item1)
                                {
                                    message = OrderQtyCheck();
                                }
                            }
                        }
                    }
                }
                // A failure with a null message still returns false, but no alert is shown.
                if (!message.Item1)
                {
                    if (message.Item2 != null)
                    {
                        // av is true only while the alert is open, and is reset once the box
                        // closes and focus has moved.
                        av = true;
                        CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show(message.Item2, "Alert", CustomMessageBox.MessageBoxButton.OK,
                            CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                        // Focus goes to the control named by the failing check, so the user lands
                        // on the field to correct.
                        if (message.Item3 != null)
                        {
                            message.Item3.Focus();
                        }
                        av = false;
                    }
                    return false;
                }
                // Confirmation is requested only after every automatic check has passed, so the
                // user is not asked to confirm an order that would be rejected.
                if (!IsOrderConfirmed())
                    return false;
                // A zero order price skips the comparison with the last traded price entirely.
                if (OrderPrice != 0)
                {
                    switch (SelectedBuySellType)
                    {
                        case BuySellType.Buy:
                            // A buy priced above the last traded price, for example a buy at 105
                            // against a last price of 100, asks for a Yes/No answer. Any answer
                            // except Yes returns focus to ch and aborts.
                            if (OrderPrice > ar.LastTradedPrice)
                            {
                                var reponse = CustomMessageBox.CustomMessageBox.Show(
                                    "You might have not completed on " + "your tick by tick position. Would you like to proceed?", "Alert",
                                    CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                                if (reponse != CustomMessageBox.MessageBoxResult.Yes)
                                {
                                    var tt = ch.Focus();
                                    return false;
                                }
                            }
                            break;

                        case BuySellType.Sell:
                            // Mirror case for a sell priced below the last traded price, for
                            // example a sell at 95 against a last price of 100.
                            if (OrderPrice < ar.LastTradedPrice)
                            {
                                var reponse = CustomMessageBox.CustomMessageBox.Show(
                                    "You might have not completed on " + "your tick by tick position. Would you like to proceed?", "Alert",
                                    CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                                if (reponse != CustomMessageBox.MessageBoxResult.Yes)
                                {
                                    var tt = ch.Focus();
                                    return false;

                                }
                            }
                            break;
                    }
                }
                // The reference check is the last gate, so it runs after confirmation and the
                // price prompts.
                if (string.IsNullOrEmpty(Reference))
                {
                    CustomMessageBox.MessageBoxResult messageBoxResult = 
                        CustomMessageBox.CustomMessageBox.Show("Reference can not be empty.", "Alert", CustomMessageBox.MessageBoxButton.OK,
                            CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the gates, including one from the called checks, is logged and
                // the order is treated as invalid.
                MessageLogger.LogMyMessage(GeneralEvents.Reference, "Order - IsValid", ex.Message + " " + ex.StackTrace);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Determines whether [is emf consent on] [the specified data request].
        /// </summary>
        /// <returns></returns>
        private bool IsEMFConsentOn()
        {
            try
            {
                // The same trans code is used for the search-parameter request and, as a string,
                // in the request body.
                var transCode = Constants.EMFConstentTransCode;
                var request = ApiManager.GetSearchParameterRequest(transCode);
                ApiManager.GetEt(request);
                var dataRequest = transCode.ToString();
                // The user ID is encrypted, and the resulting bytes are Base64-encoded so they can
                // travel inside the JSON payload.
                var userReqData =
                    Convert.ToBase64String(
                        ApiAgent.EncryptText(Constants.UserId, true, true, true));
                // The request ID concatenates the process name, an application Base64 value, the
                // machine name and a date-time value, with no separators.
                var reqId = string.Concat(
                    ProcessAgent.ProcessName, ApplicationHelper.ToBase64(),
                    Environment.MachineName, AccountAgent.GetDateTimeAsId);

                var data = new AppRequest
                {
                    transCode = dataRequest,
                    apiKey = "YOUR_API_KEY",
                    reqData = userReqData,
                    reqID = reqId
                };
                // The inner AppRequest is serialised first, then encrypted with the DftAES key
                // into skReq. The outer wrapper is serialised again for posting.
                var strdata = JsonParser.ConverToString(data);

                var requestStr = new DFTRequestParent
                {
                    DFTRequest =
                        new DFTRequest
                        {
                            skReq = ApiManager.Encrypt(WebServiceRequest.DftAES, strdata)
                        }
                };
                var reqStr = JsonParser.ConverToString(requestStr);

                // Posts the wrapped request to the consent URL. A null response string means no
                // usable reply, so consent is reported as off.
                var transcodeResponseStr = InteractiveSocketClient.PostRequest(new Common(),
                    Constants.EMFConstentUrl, HttpMethod.POST, "transcode", reqStr);
                if (transcodeResponseStr == null)
                    return false;
                var transcodeResponse = JsonParser.ConverToObject<DFTResponse>(transcodeResponseStr);

                // The response's Data field carries the encrypted payload; without it there is
                // nothing to decrypt.
                if (transcodeResponse.Data == null)
                    return false;
                // Decrypts with the same DftAES key used for the request, then parses the result
                // as the web response.
                var webResponse = JsonParser.ConverToObject<DFTWebResponse>(ApiManager.Decrypt(WebServiceRequest.DftAES, transcodeResponse.Data));
                if (webResponse.ResData == null)
                    return false;
                // Conversion starts at offset zero and advances the offset by reference as it
                // reads.
                var offset = 0;
                var result =
                    BSConverter.ConvertToStruct<DFTEMFConsentResponse[]>(webResponse.ResData,
                        ref offset);
                // Consent is on only when the first entry's Status is exactly 1. An empty array
                // throws here, and the catch turns that into false.
                return result[0].Status == 1;
            }
            catch (Exception ex)
            {
                // Failures are logged, and execution falls through to the false return below.
                MessageLogger.LogMyMessage(GeneralEvents.Reference, "Order - IsEMFConsentOn",
                    ex.Message + " " + ex.StackTrace);
            }
            return false;
        }
 
        /// <summary>
        /// Gets the invalid message.
        /// </summary>
        /// <returns></returns>
        private Tuple<bool, string, UIElement> OrderPriceChecks()
        {
            // A format error on the price field is checked before any segment-specific rule.
            if (ce.HasValidationError)
                return Tuple.Create(false, "Invalid Price Format", (UIElement)ce);

            // A zero quantity is rejected for every segment, with focus sent to the same field as
            // the price error.
            if (OrderQuantity == 0)
                return Tuple.Create(false, "Invalid Quantity ", (UIElement)ce);

            switch (ExchangeSegment)
            {
                case Exchange.NCM:
                    // Rejects the scrip if any entry in the NC index master matches HasFNOScrip.
                    if (MarketData.NCIndexMaster.Values.Where(HasFNOScrip).Count() > 0)
                        return Tuple.Create(false, "Invalid Scrip ", (UIElement)cd);
                    break;

                case Exchange.BCM:
                    // Same rule for BCM, using the BC index master and the HasFnOScrip predicate.
                    if (MarketData.BCIndexMaster.Values.Where(HasFnOScrip).Count() > 0)
                        return Tuple.Create(false, "Invalid Scrip ", (UIElement)cd);
                    break;

                case Exchange.NDM:
                case Exchange.BDM:
                    {
                        // The price stays 0 for stop-loss and market orders, which skips the
                        // per-order quantity cap below.
                        var price = 0;
                        if (SelectedOrderType != OrderType.StopLossOrder && SelectedOrderType != OrderType.MarketOrder)
                            price = Convert.ToInt32(GetOptionPrice(ExchangeSegment.ToString(), ScripName));

                        if (StrikePrice == 0)
                        {
                            if (Reference == "REFERENCE")
                            {
                                // IndexOf must be greater than zero, so a token at position 0 of
                                // ScripName does not trigger the rejection.
                                if (ScripName.IndexOf("TOKEN1") > 0 || ScripName.IndexOf("TOKEN2") > 0 ||
                                    ScripName.IndexOf("TOKEN3") > 0 || ScripName.IndexOf("TOKEN4") > 0)
                                    return Tuple.Create(false, "This order is not permitted for the selected scrip.", (UIElement)cd);
                            }
                        }
                        // For zero-strike contracts on an index segment, the same tokens are
                        // rejected only when the scrip name starts with PREFIX.
                        if (StrikePrice == 0)
                        {
                            if (ExchangeSegment.IsIndexSegment())
                            {
                                if (ScripName.StartsWith("PREFIX"))
                                {
                                    if (ScripName.IndexOf("TOKEN1") > 0 || ScripName.IndexOf("TOKEN2") > 0 ||
                                        ScripName.IndexOf("TOKEN3") > 0 || ScripName.IndexOf("TOKEN4") > 0)
                                        return Tuple.Create(false, "This order is not permitted for the selected contract.", (UIElement)cd);
                                }
                            }
                        }
                        // The BTST product type is refused for these tokens when the reference
                        // equals REFERENCE.
                        if (ProductType == ProductType.BTST)
                        {
                            if (Reference == "REFERENCE")
                            {
                                if (ScripName.IndexOf("TOKEN1") > 0 || ScripName.IndexOf("TOKEN2") > 0 ||
                                    ScripName.IndexOf("TOKEN3") > 0 || ScripName.IndexOf("TOKEN4") > 0)
                                    return Tuple.Create(false, "This product type is not permitted for the selected scrip.", (UIElement)cd);
                            }
                        }
                        // The quantity cap applies only when a positive price was obtained.
                        if (price > 0)
                        {
                            if (OrderQuantity > NCMarketInstrumentWatchStorage.MaxQtyPerOrder)
                                return Tuple.Create(false, "Order quantity exceeds the permitted limit of " + NCMarketInstrumentWatchStorage.MaxQtyPerOrder, (UIElement)ce);
                        }
                        // A zero lot size is replaced with 1, which prevents division by zero in
                        // the modulo. Every quantity is then a valid multiple.
                        if (ar.LotSize == 0)
                            ar.LotSize = 1;
                        // For example, with quantity 130 and lot size 50, the remainder is 30.
                        // That gives lower = 100 and upper = 150, and the quantity is reset to
                        // 100.
                        var remainder = OrderQuantity % ar.LotSize;
                        if (remainder == 0)
                            break;
                        var lowerQuantity = OrderQuantity - remainder;
                        var upperQuantity = OrderQuantity + (ar.LotSize - remainder);
                        // With quantity 30 and lot size 50, lower is 0, so the quantity is set to
                        // one full lot of 50.
                        if (lowerQuantity == 0)
                        {
                            OrderQuantity = Convert.ToInt32(ar.LotSize);
                            return Tuple.Create(false, "Quantity should be in multiples of lot size " + ar.LotSize + ".", (UIElement)ce);
                        }
                        // The quantity is rounded down to the lower multiple, but the message
                        // offers both neighbouring multiples.
                        OrderQuantity = Convert.ToInt32(lowerQuantity);
                        return Tuple.Create(false, "Quantity should be in multiples of lot size. Valid quantities are " + lowerQuantity + " or " + upperQuantity + ".", (UIElement)ce);
                    }

                case Exchange.NCD:
                case Exchange.BCD:
                    {
                        // Currency segments use the same lot-size rounding as derivatives, without
                        // the token, strike or price checks.
                        if (ar.LotSize == 0)
                            ar.LotSize = 1;
                        var remainder = OrderQuantity % ar.LotSize;
                        if (remainder == 0)
                            break;
                        var lowerQuantity = OrderQuantity - remainder;
                        var upperQuantity = OrderQuantity + (ar.LotSize - remainder);
                        if (lowerQuantity == 0)
                        {
                            // A quantity below one lot is raised to exactly one lot before the
                            // failure is returned.
                            OrderQuantity = (int)ar.LotSize;
                            return Tuple.Create(false, "Quantity should be in multiples of contract lot size " + ar.LotSize + ".", (UIElement)ce);
                        }
                        OrderQuantity = (int)lowerQuantity;
                        return Tuple.Create(false, "Quantity should be in multiples of lot size. Valid quantities are " + lowerQuantity + " or " + upperQuantity + ".", (UIElement)ce);
                    }

                case Exchange.MCX:
                    {
                        // The scrip master result is cast to CurrencyScripMaster. A null Symbol
                        // means the contract details are unavailable.
                        if (((CurrencyScripMaster)TWSServices.GetCurrencyScripMaster(ExchangeSegment.ToString(), ScripCode)).Symbol == null)
                        {
                            return Tuple.Create(false, "Order details not found", (UIElement)cd);
                        }
                        break;
                    }
            }
            // Segments without a rule, and segments whose checks all passed, return success with
            // no message and no focus target.
            return Tuple.Create(true, (string)null, (UIElement)null);
        }

        #endregion
    }
}
