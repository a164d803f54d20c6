/*
 * Validates the rows a user has selected in the bulk-order grid before they are uploaded, and
 * returns true only when no blocking check fails. IsAllValidated first refreshes the selection
 * through UpdateModelList, requires at least one selected row and enforces the UploadLimitHelper
 * cap. It then walks the visible grid rows and reads each cell by column name. Selected rows must
 * share one buy/sell side and one exchange, held in the class fields transactionType and exchange;
 * this method fills those from the first selected row but never clears them. Each row then goes
 * through generic price, quantity and list checks, exchange-specific rules, currency tick-size
 * checks and a disclosed-quantity check, and most failures show a message box and return false at
 * once.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CUCommon;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global.UAT;


namespace Pelralix.TradeTiger.BulkOrder
{
    public partial class BulkOrderComposer : UserControl
    {
        /// <summary>
        /// Stops at the first failing check after showing a message. An unexpected exception inside
        /// a row is reported with that row's 1-based number, and an exception outside the loop is
        /// logged and returns false. A COBPOA user's unauthorized rows do not stop the loop: they
        /// are skipped, and one warning is shown after it.
        /// </summary>
        private bool IsAllValidated()
        {
            // Set on the first qualifying BTPlus row, so the activation prompt is offered at most
            // once per call, however many BTPlus rows are selected.
            bool isBTPlusPromptShown;
            // Only the COBPOA branch clears this, and it is read once after the loop.
            bool isAllAuthorized;
            try
            {
                isBTPlusPromptShown = false;
                // Called before the count checks so that they see selectedOrderList as
                // UpdateModelList leaves it.
                UpdateModelList();
                if (selectedOrderList.Count < 1)
                {
                    CustomMessageBox.CustomMessageBox.Show("Please Select atleast one symbol for upload order", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                // An empty selection is rejected above. Here a selection larger than
                // SelectedOrderUploadLimit() is rejected; for example, 51 rows against a limit of
                // 50 fails.
                if (selectedOrderList.Count > UploadLimitHelper.SelectedOrderUploadLimit())
                {
                    CustomMessageBox.CustomMessageBox.Show("Selected orders exceed the allowed upload limit.", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                isAllAuthorized = true;
                // Walks grid row handles 0 to VisibleRowCount - 1, so only rows currently visible
                // in the grid are examined. Selection is tested by comparing each row's underlying
                // DataRow with the entries of selectedOrderList.
                for (int i = 0; i < BulkOrderList.VisibleRowCount; i++)
                {
                    try
                    {
                        if (selectedOrderList.Contains(((DataRowView)BulkOrderList.GetRow(i)).Row))
                        {
                            // A selected row whose chkUpload cell is false stops validation. A
                            // null cell makes the bool cast throw, and the per-row catch reports
                            // it.
                            if (!(bool)BulkOrderList.GetCellValue(i, "chkUpload"))
                            {
                                CustomMessageBox.CustomMessageBox.Show("You have to select atleast one record for Upload file.", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                            // transactionType is a class field that this method does not reset.
                            // When it is empty, the first selected row sets it, and every later
                            // selected row must map to the same text.
                            if (transactionType.Length == 0)
                            {
                                transactionType = (Equals(BulkOrderList.GetCellValue(i, "IsBuy"), true) ? "BUY" : "SELL");
                            }
                            else
                            {
                                // Example: a first row with IsBuy true stores "BUY"; a later row
                                // with IsBuy false maps to "SELL", fails this comparison and the
                                // method returns false.
                                if ((Equals(BulkOrderList.GetCellValue(i, "IsBuy"), true) ? "BUY" : "SELL") != transactionType.ToUpper())
                                {
                                    CustomMessageBox.CustomMessageBox.Show("You can not upload different transaction type order at same time", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                // Inside this branch, the FUTURE check runs only for rows after
                                // the first. The check placed just before the quantity test covers
                                // every selected row, including the first.
                                if (Convert.ToString(BulkOrderList.GetCellValue(i, "Segment")) == "FUTURE")
                                {
                                    if (transactionType.ToUpper() != "SELL")
                                    {
                                        CustomMessageBox.CustomMessageBox.Show("Transaction type for F&O order should be 'SELL'", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return false;
                                    }
                                }
                            }
                            // Follows the same first-row-sets, later-rows-match rule as
                            // transactionType, using the upper-cased value from RowExchange.
                            // Because all selected rows must agree, the exchange switch below can
                            // use this field for the current row.
                            if (exchange.Length == 0)
                            {
                                exchange = RowExchange(i).ToUpper();
                            }
                            else if (RowExchange(i).ToUpper() != exchange)
                            {
                                CustomMessageBox.CustomMessageBox.Show("You can not upload multiple exchange Segment", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                            // Both spellings, with and without the space, count as the BTPlus
                            // product.
                            string selectedProduct = Convert.ToString(BulkOrderList.GetCellValue(i, "Product")).ToUpper();
                            if (selectedProduct == "BTPLUS" || selectedProduct == "BT PLUS")
                            {
                                // Only Retail users whose BTPlus service flag is off go further
                                // into this block.
                                if (UserInfo.UserId == User.Retail)
                                {
                                    // The first such row shows one prompt. Later BTPlus rows in
                                    // the same call take the else-if branch below and are dropped
                                    // from the selection without a message while the flag still
                                    // reports off.
                                    if (!UserInfo.IsBTPlusServiceEnabled && !isBTPlusPromptShown)
                                    {
                                        isBTPlusPromptShown = true;
                                        // When EMF consent is recorded, no activation is offered.
                                        // The row is dropped from the selection after an
                                        // information message, and the event is logged through
                                        // UATLogger with an empty layout name.
                                        if (Utility.IsEMFConsentGiven)
                                        {
                                            CustomMessageBox.CustomMessageBox.Show(MessageInfo.StopEMFActivateMsg, MessageInfo.StopEMFActivateTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            selectedOrderList.Remove(((DataRowView)BulkOrderList.GetRow(i)).Row);
                                            UATModuleOpenTracker moduleOpenTracker = new UATModuleOpenTracker(TTUserTracking.BulkOrderStopEMF);
                                            moduleOpenTracker.LayoutName = "";
                                            UATLogger.Log(moduleOpenTracker);
                                        }
                                        else
                                        {
                                            // Without consent, a modal terms dialog owned by the
                                            // WPF parent window is shown, with OnBTPlusActivated
                                            // attached as its accept action.
                                            BTPlusTnC btPlusTnC = new BTPlusTnC(Global.ProductType.BTPlus);
                                            btPlusTnC.Owner = Utility.WPFParent;
                                            btPlusTnC.AcceptAction = new Action(OnBTPlusActivated);
                                            bool? tncResult = btPlusTnC.ShowDialog();
                                            // If the dialog is accepted and ActivateBTPlus
                                            // succeeds, user options are refreshed and the row
                                            // stays selected. An activation failure or a false
                                            // dialog result removes the row, and a null result
                                            // leaves the selection unchanged.
                                            if (tncResult.HasValue)
                                            {
                                                if (tncResult.Value)
                                                {
                                                    if (ActivateBTPlus())
                                                    {
                                                        Common.RefreshUserOptions();
                                                        CustomMessageBox.CustomMessageBox.Show("BTPlus product activated successfully.", "BTPlus Activation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                    }
                                                    else
                                                    {
                                                        selectedOrderList.Remove(((DataRowView)BulkOrderList.GetRow(i)).Row);
                                                    }
                                                }
                                                else
                                                {
                                                    selectedOrderList.Remove(((DataRowView)BulkOrderList.GetRow(i)).Row);
                                                }
                                            }
                                        }
                                    }
                                    else if (!UserInfo.IsBTPlusServiceEnabled)
                                    {
                                        selectedOrderList.Remove(((DataRowView)BulkOrderList.GetRow(i)).Row);
                                    }
                                }
                            }
                        }
                        else if (!selectedOrderList.Contains(((DataRowView)BulkOrderList.GetRow(i)).Row))
                        {
                            continue;
                        }

                        // If Quantity does not parse as an int, qty stays 0 and the qty <= 0 check
                        // rejects the row. A null cell makes ToString throw, and the per-row catch
                        // reports it.
                        int qty = 0;
                        int.TryParse(BulkOrderList.GetCellValue(i, "Quantity").ToString(), out qty);
                        long lotSize = 0;
                        decimal remainder;
                        decimal lowerQty;
                        // lowerQty and upperQty become the nearest lot multiples below and above
                        // qty, and they are used only in the error message.
                        decimal upperQty = 0;
                        string symbol = BulkOrderList.GetCellValue(i, "Instrument").ToString();
                        string productType = Convert.ToString(BulkOrderList.GetCellValue(i, "Product")).ToUpper();
                        string transactionTypeValue = (Equals(BulkOrderList.GetCellValue(i, "IsBuy"), true) ? "BUY" : "SELL");
                        // A market row must carry a price of exactly zero; any other row must have
                        // a non-zero price. An unparsable Price1 reads as 0, so it passes for a
                        // market order and fails for any other order.
                        if (BulkOrderList.GetCellValue(i, "PriceCondition").ToString().ToUpper() == "MARKET")
                        {
                            double marketPrice = 0;
                            double.TryParse(BulkOrderList.GetCellValue(i, "Price1").ToString(), out marketPrice);
                            if (marketPrice != 0)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Price should be zero for market order.", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                        }
                        else
                        {
                            double limitPrice = 0;
                            double.TryParse(BulkOrderList.GetCellValue(i, "Price1").ToString(), out limitPrice);
                            if (limitPrice == 0)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Price should be greater than zero.", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                        }
                        // Recomputed from this row. After the matching check above it equals the
                        // stored side, and the FUTURE rule that follows therefore applies to every
                        // selected row, the first included.
                        transactionType = (Equals(BulkOrderList.GetCellValue(i, "IsBuy"), true) ? "BUY" : "SELL");
                        if (Convert.ToString(BulkOrderList.GetCellValue(i, "Segment")) == "FUTURE")
                        {
                            if (transactionType.ToUpper() != "SELL")
                            {
                                CustomMessageBox.CustomMessageBox.Show("Transaction type for F&O order should be 'SELL'", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                        }
                        if (qty <= 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Quantity should be greater than zero.", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        // The upper-cased product and the BUY/SELL text must both appear in the
                        // lists held by the class.
                        if (!productTypeList.Contains(productType))
                        {
                            CustomMessageBox.CustomMessageBox.Show("BulkOrderComposer_IsAllValidated_InValidExchangeName", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        if (!transactionTypeList.Contains(transactionTypeValue))
                        {
                            CustomMessageBox.CustomMessageBox.Show("BulkOrderComposer_IsAllValidated_InvalidExchange", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        // A Retail user may upload only for their own client code as typed in
                        // cmbAccountID. For a COBPOA user, an unauthorized account sets
                        // isAllAuthorized to false, and the continue, which targets the enclosing
                        // for loop rather than the switch, skips the rest of this row.
                        switch (UserInfo.UserId)
                        {
                            case User.Retail:
                                if (UserInfo.ClientCode != Convert.ToString(cmbAccountID.Text))
                                {
                                    CustomMessageBox.CustomMessageBox.Show("err_InvalidSeg", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                break;
                            case User.COBPOA:
                                if (!Common.IsExchangeSegmentAuthorized(Convert.ToString(cmbAccountID.Text)))
                                {
                                    isAllAuthorized = false;
                                    continue;
                                }
                                break;
                        }

                        string validity;
                        string instrumentType;
                        // Applies rules per exchange group: an MTF test where one is present, AMO
                        // gating behind a user option and a time check, lot multiples,
                        // market-order limits by instrument type and GTD dates. Codes not listed
                        // fall to the default with lot size 1.
                        switch (exchange)
                        {
                            case "MX":
                            case "NX":
                            case "MS":
                            case "IC":
                                // MTF is rejected in this group and in the NF, RN, BF and RB
                                // groups; the BC and NC groups do not test for it.
                                if (productType.ToUpper() == "MTF")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("MTF product is not allowed for commodity exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                // The AMO timing check runs only when Common.ContainsIC finds the
                                // option key in UserInfo.dicUserOption and the product text
                                // contains AMO.
                                if (Common.ContainsIC(UserInfo.dicUserOption, "AMO_COMMODITY"))
                                {
                                    if (productType.Contains("AMO"))
                                    {
                                        if (!Common.IsCommodityAMOAllowed())
                                        {
                                            CustomMessageBox.CustomMessageBox.Show("AMO orders are not allowed at this time for commodity exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return false;
                                        }
                                    }
                                }
                                // GTDActive is compared with "True" ignoring case, so validity is
                                // always either GTD or DAY.
                                validity = (bool.TrueString.Equals(Convert.ToString(BulkOrderList.GetCellValue(i, "GTDActive")), StringComparison.OrdinalIgnoreCase) ? "GTD" : "DAY").ToUpper();
                                // Market orders are allowed in this group only for FUTCOM
                                // instruments. A null instrument type would throw on Equals, and
                                // the per-row catch would report it.
                                if (!GetInstrumentType(exchange, symbol).Equals("FUTCOM"))
                                {
                                    if (BulkOrderList.GetCellValue(i, "PriceCondition").ToString().ToUpper() == "MARKET")
                                    {
                                        CustomMessageBox.CustomMessageBox.Show("Market order is not allowed for this instrument.", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return false;
                                    }
                                }
                                // A lot size of 0 from GetLotSize is treated as 1, which keeps the
                                // modulo below from dividing by zero.
                                lotSize = GetLotSize(exchange, symbol);
                                if (lotSize == 0)
                                {
                                    lotSize = 1;
                                }
                                // Example: qty 130 with lot size 50 gives remainder 30, lowerQty
                                // 100 and upperQty 150, and the message offers both values. qty 30
                                // with lot size 50 gives lowerQty 0, so only the lot size is
                                // reported.
                                remainder = qty % lotSize;
                                if (remainder != decimal.Zero)
                                {
                                    lowerQty = qty - remainder;
                                    upperQty = qty + (lotSize - remainder);
                                    if (lowerQty == decimal.Zero)
                                    {
                                        CustomMessageBox.CustomMessageBox.Show("Quantity must be multiple of Lot Size - '" + lotSize.ToString() + "' for " + symbol + ".", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return false;
                                    }
                                    CustomMessageBox.CustomMessageBox.Show("Quantity must be multiple of lot size. Enter either " + lowerQty.ToString() + " or " + upperQty.ToString() + "' for " + symbol + ".", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                // Because validity is GTD or DAY here, this membership check
                                // against validityTypeList always runs.
                                if (validity.Length > 0)
                                {
                                    if (!validityTypeList.Contains(validity))
                                    {
                                        CustomMessageBox.CustomMessageBox.Show("Invalid validity type.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return false;
                                    }
                                }
                                // A DTEnd value that Convert.ToDateTime cannot parse, or a null
                                // cell, is caught here, logged and reported as an invalid GTD date
                                // for the symbol, without reaching the per-row catch.
                                try
                                {
                                    if (validity != null)
                                    {
                                        if (validity == "GTD")
                                        {
                                            DateTime gtdDate = Convert.ToDateTime(BulkOrderList.GetCellValue(i, "DTEnd").ToString());
                                            // The holiday lookup receives the GTD date formatted
                                            // as dd-MMM-yyyy.
                                            if (Common.IsExchangeHoliday(exchange, gtdDate.ToString("dd-MMM-yyyy").Trim()))
                                            {
                                                CustomMessageBox.CustomMessageBox.Show("BulkOrderComposer_IsAllValidated_CannotPlaceOrderOnNonTradingHoliday", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                return false;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.WriteLog("Exception in GTD date validation", ex.ToString());
                                    CustomMessageBox.CustomMessageBox.Show("Invalid GTD date for " + symbol + ".", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                break;
                            // Applies the same MTF, AMO and lot-multiple rules as the group above,
                            // with no market-order or GTD checks. A zero remainder breaks out of
                            // the switch, and any other remainder rejects the row.
                            case "NF":
                            case "NFO":
                                if (productType.ToUpper() == "MTF")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("MTF product is not allowed for derivative exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                if (Common.ContainsIC(UserInfo.dicUserOption, "AMO_NSE_DERIVATIVE"))
                                {
                                    if (productType.Contains("AMO"))
                                    {
                                        if (!Common.IsNSEDerivativeAMOAllowed())
                                        {
                                            CustomMessageBox.CustomMessageBox.Show("AMO orders are not allowed at this time for derivative exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return false;
                                        }
                                    }
                                }
                                lotSize = GetLotSize(exchange, symbol);
                                if (lotSize == 0)
                                {
                                    lotSize = 1;
                                }
                                remainder = qty % lotSize;
                                if (remainder == decimal.Zero)
                                {
                                    break;
                                }
                                lowerQty = qty - remainder;
                                upperQty = qty + (lotSize - remainder);
                                if (lowerQty == decimal.Zero)
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Quantity must be multiple of Lot Size - '" + lotSize.ToString() + "' for " + symbol + ".", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                CustomMessageBox.CustomMessageBox.Show("Quantity must be multiple of lot size. Enter either " + lowerQty.ToString() + " or " + upperQty.ToString() + "' for " + symbol + ".", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            // The market-order check by instrument type is skipped when
                            // GetInstrumentType returns null.
                            case "RN":
                            case "CD":
                                if (productType.ToUpper() == "MTF")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("MTF product is not allowed for currency exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                instrumentType = GetInstrumentType(exchange, symbol);
                                if (instrumentType != null)
                                {
                                    if (!instrumentType.Equals("FUTCUR"))
                                    {
                                        if (BulkOrderList.GetCellValue(i, "PriceCondition").ToString().ToUpper() == "MARKET")
                                        {
                                            CustomMessageBox.CustomMessageBox.Show("Market order is not allowed for this instrument.", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return false;
                                        }
                                    }
                                }
                                // The scrip is looked up in the CD master whether the code is RN
                                // or CD. A null lookup result makes the ScripCode access throw
                                // into the per-row catch. A null ScripCode rejects the row and
                                // moves focus to the upload button.
                                if (((CurrencyScripMaster)Common.GetScripMaster("CD", Common.GetScripKey(Common.GetExchangeCode(exchange), symbol))).ScripCode != null)
                                {
                                    break;
                                }
                                CustomMessageBox.CustomMessageBox.Show("No such script exists in the seleted exchange", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                btnUploadOrder.Focus();
                                return false;
                            // Has the same structure as the NF group but uses the BSE derivative
                            // AMO option and its timing check.
                            case "BF":
                            case "BFO":
                                if (productType.ToUpper() == "MTF")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("MTF product is not allowed for this exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                if (Common.ContainsIC(UserInfo.dicUserOption, "AMO_BSE_DERIVATIVE"))
                                {
                                    if (productType.Contains("AMO"))
                                    {
                                        if (!Common.IsBSEDerivativeAMOAllowed())
                                        {
                                            CustomMessageBox.CustomMessageBox.Show("AMO orders are not allowed at this time for this exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return false;
                                        }
                                    }
                                }
                                lotSize = GetLotSize(exchange, symbol);
                                if (lotSize == 0)
                                {
                                    lotSize = 1;
                                }
                                remainder = qty % lotSize;
                                if (remainder == decimal.Zero)
                                {
                                    break;
                                }
                                lowerQty = qty - remainder;
                                upperQty = qty + (lotSize - remainder);
                                if (lowerQty == decimal.Zero)
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Quantity must be multiple of Lot Size - '" + lotSize.ToString() + "' for " + symbol + ".", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                CustomMessageBox.CustomMessageBox.Show("Quantity must be multiple of lot size. Enter either " + lowerQty.ToString() + " or " + upperQty.ToString() + "' for " + symbol + ".", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            // The BC and BSE codes have no MTF test, and lotSize is fixed at 1 for
                            // the disclosed-quantity check.
                            case "BC":
                            case "BSE":
                                if (Common.ContainsIC(UserInfo.dicUserOption, "AMO_BSE_CASH"))
                                {
                                    if (productType.Contains("AMO"))
                                    {
                                        if (!Common.IsBSECashAMOAllowed())
                                        {
                                            CustomMessageBox.CustomMessageBox.Show("AMO orders are not allowed at this time for cash exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return false;
                                        }
                                    }
                                }
                                lotSize = 1;
                                // A symbol that equals the IndexCode of any BCIndexMaster entry is
                                // treated as an index and cannot be ordered.
                                if (MarketData.BCIndexMaster.Values.Where(index => index.IndexCode == symbol).Count() > 0)
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Order cannot be placed on BSE index symbol.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                // Only GTD rows go on to the date-range check; DAY rows break out
                                // of the switch here.
                                if ((bool.TrueString.Equals(Convert.ToString(BulkOrderList.GetCellValue(i, "GTDActive")), StringComparison.OrdinalIgnoreCase) ? "GTD" : "DAY").ToUpper() != "gtd".ToUpperInvariant())
                                {
                                    break;
                                }
                                // GetValidExpiryDates is called once for each bound. A bound with
                                // no value makes .Value throw into the per-row catch.
                                // ValidateGtdDate returns a success flag together with the text to
                                // show when it fails.
                                DateTime bseFromDate = GetValidExpiryDates().Item1.Value;
                                DateTime bseToDate = GetValidExpiryDates().Item2.Value;
                                string bseGtdDate = BulkOrderList.GetCellValue(i, "DTEnd").ToString();
                                Tuple<bool, string> bseGtdResult = ValidateGtdDate(bseGtdDate, "BC", bseFromDate, bseToDate);
                                if (bseGtdResult.Item1)
                                {
                                    break;
                                }
                                CustomMessageBox.CustomMessageBox.Show(bseGtdResult.Item2, "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            // Mirrors the BC group, using NCIndexMaster and "NC" for the GTD
                            // check, but leaves lotSize at 0.
                            case "NC":
                            case "NSE":
                                if (Common.ContainsIC(UserInfo.dicUserOption, "AMO_NSE_CASH"))
                                {
                                    if (productType.Contains("AMO"))
                                    {
                                        if (!Common.IsNSECashAMOAllowed())
                                        {
                                            CustomMessageBox.CustomMessageBox.Show("AMO orders are not allowed at this time for cash exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return false;
                                        }
                                    }
                                }
                                if (MarketData.NCIndexMaster.Values.Where(index => index.IndexCode == symbol).Count() > 0)
                                {
                                    CustomMessageBox.CustomMessageBox.Show("Order cannot be placed on NSE index symbol.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                if ((bool.TrueString.Equals(Convert.ToString(BulkOrderList.GetCellValue(i, "GTDActive")), StringComparison.OrdinalIgnoreCase) ? "GTD" : "DAY").ToUpper() != "gtd".ToUpperInvariant())
                                {
                                    break;
                                }
                                DateTime nseFromDate = GetValidExpiryDates().Item1.Value;
                                DateTime nseToDate = GetValidExpiryDates().Item2.Value;
                                string nseGtdDate = BulkOrderList.GetCellValue(i, "DTEnd").ToString();
                                Tuple<bool, string> nseGtdResult = ValidateGtdDate(nseGtdDate, "NC", nseFromDate, nseToDate);
                                if (nseGtdResult.Item1)
                                {
                                    break;
                                }
                                CustomMessageBox.CustomMessageBox.Show(nseGtdResult.Item2, "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            // Rejects only a market order on an instrument whose type is known and
                            // is not FUTCUR; a null type lets the row through.
                            case "RB":
                            case "BCD":
                                if (productType.ToUpper() == "MTF")
                                {
                                    CustomMessageBox.CustomMessageBox.Show("MTF product is not allowed for BSE currency exchange.", "Bulk Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return false;
                                }
                                instrumentType = GetInstrumentType(exchange, symbol);
                                if (instrumentType == null || instrumentType.Equals("FUTCUR") || BulkOrderList.GetCellValue(i, "PriceCondition").ToString().ToUpper() != "MARKET")
                                {
                                    break;
                                }
                                CustomMessageBox.CustomMessageBox.Show("Market order is not allowed for this instrument.", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            // Exchange codes not listed above get no exchange-specific checks, and
                            // lot size 1 is passed on to the disclosed-quantity check.
                            default:
                                lotSize = 1;
                                break;
                        }

                        // Tick checks run only for the exact codes RN and RB, not for CD or BCD.
                        // TickSize is parsed and divided by 10000: a TickSize of "25" gives
                        // 0.0025, so 83.2525 passes and 83.2510 leaves a remainder and fails. A
                        // Price1 that decimal.Parse rejects throws into the per-row catch.
                        if (exchange == "RN")
                        {
                            // scripObject and currencyScripMaster are class fields, and they are
                            // overwritten here for each RN or RB row.
                            scripObject = Common.GetScripMaster("CD", Common.GetScripKey("CD", symbol));
                            currencyScripMaster = (CurrencyScripMaster)scripObject;
                            if (decimal.Parse(BulkOrderList.GetCellValue(i, "Price1").ToString()) % (decimal.Parse(currencyScripMaster.TickSize) / new decimal(10000)) != decimal.Zero)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Price should be multiple of tick size.", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                        }
                        else if (exchange == "RB")
                        {
                            scripObject = Common.GetScripMaster("BCD", Common.GetScripKey("BCD", symbol));
                            currencyScripMaster = (CurrencyScripMaster)scripObject;
                            if (decimal.Parse(BulkOrderList.GetCellValue(i, "Price1").ToString()) % (decimal.Parse(currencyScripMaster.TickSize) / new decimal(10000)) != decimal.Zero)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Price should be multiple of tick size.", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                        }

                        // Applies the same tick rule to Trigger1 and repeats the scrip lookup.
                        if (exchange == "RN")
                        {
                            scripObject = Common.GetScripMaster("CD", Common.GetScripKey("CD", symbol));
                            currencyScripMaster = (CurrencyScripMaster)scripObject;
                            if (decimal.Parse(BulkOrderList.GetCellValue(i, "Trigger1").ToString()) % (decimal.Parse(currencyScripMaster.TickSize) / new decimal(10000)) != decimal.Zero)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Trigger price should be multiple of tick size.", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                        }
                        else if (exchange == "RB")
                        {
                            scripObject = Common.GetScripMaster("BCD", Common.GetScripKey("BCD", symbol));
                            currencyScripMaster = (CurrencyScripMaster)scripObject;
                            if (decimal.Parse(BulkOrderList.GetCellValue(i, "Trigger1").ToString()) % (decimal.Parse(currencyScripMaster.TickSize) / new decimal(10000)) != decimal.Zero)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Trigger price should be multiple of tick size.", "Order Validation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return false;
                            }
                        }

                        // A positive trigger combined with a positive disclosed quantity is
                        // rejected for the row's symbol. Values read through NumberCell that
                        // Convert.ToInt64 or float.Parse cannot handle throw into the per-row
                        // catch.
                        long disclosedQty = Convert.ToInt64(NumberCell(i, "Diclose"));
                        if (float.Parse(NumberCell(i, "Trigger1")) > 0f && disclosedQty > 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show("Disclosed quantity is not allowed for stop loss order of " + symbol, Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }
                        // The lotSize passed here is whatever the switch left: the looked-up size
                        // with 0 turned into 1, 1 for BC and default, and 0 for the NC, RN and RB
                        // groups, which never set it.
                        if (disclosedQty > 0)
                        {
                            if (!ValidateDisclosedQty(disclosedQty, (long)qty, lotSize, exchange))
                            {
                                return false;
                            }
                        }
                    }
                    catch (Exception exception1)
                    {
                        // Builds a comma-separated dump of the row's values, writing Null for null
                        // entries, so that the log shows the failing data. A failure while
                        // building the dump is logged separately, and the partial dump is still
                        // written.
                        StringBuilder stringBuilder = new StringBuilder();
                        try
                        {
                            foreach (object listVal in ((DataRowView)BulkOrderList.GetRow(i)).Row.ItemArray)
                            {
                                if (listVal == null)
                                {
                                    stringBuilder.Append("Null").Append(", ");
                                }
                                else
                                {
                                    stringBuilder.Append(listVal.ToString()).Append(", ");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.WriteErrorLog("msg_NotConvertToString" + ex);
                        }
                        GeneralEvents.Reference.WriteErrorLog("msg_NotConvertToString" + stringBuilder);
                        GeneralEvents.Reference.WriteErrorLog("msg_ExceptionOccured" + exception1);
                        // The row number shown to the user is 1-based (i + 1).
                        CustomMessageBox.CustomMessageBox.Show("Invalid order details in row " + (i + 1) + ".", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return false;
                    }
                }
                // Shown once after the loop if any COBPOA rows were skipped; execution then
                // continues to return true.
                if (!isAllAuthorized)
                {
                    CustomMessageBox.CustomMessageBox.Show("You are not authorized for some of the selected orders.", Constants.ProductName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception exc)
            {
                // Only the exception message is logged here, whereas the per-row catch logs the
                // whole exception and the row data.
                GeneralEvents.Reference.WriteErrorLog("Common_IsAllValidated_ExceptionErrorMsg" + exc.Message);
                return false;
            }
            // Reached when the loop finishes without an early return, including the case where
            // some COBPOA rows were skipped as unauthorized.
            return true;
        }
    }
}
