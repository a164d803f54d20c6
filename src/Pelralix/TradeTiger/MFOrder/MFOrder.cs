/*
 * Turns a mutual-fund order request into a serialized order packet. The order is checked against
 * the current customer and saved through ApplicationHelper. PopulateNormalOrder first fills one
 * shared report header with table ID 1600 and its reference number. It then calls GetCustomerId to
 * put the customer code and name onto the request. Next it chooses one of three packet types:
 * NewOrder, SIPOrder or CancelSIP. The SIPOrder and CancelSIP paths rewrite the header's table ID
 * to 1601 or 1602 first. Each path fills the packet's fields, passes the table ID and the updated
 * request to SaveMFPackets, and returns the packet's ToString text.
 */
using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.MFOrder
{
    /// <summary>
    /// Builds mutual-fund order packets behind IMFOrder. It keeps no fields, so every call works
    /// only from its argument and from static application state such as Constants and Common.
    /// </summary>
    public class MFOrder : IMFOrder
    {
        #region IMFOrder Members

        /// <summary>
        /// Returns the packet text for orderInfo, or an empty string when the order type matches no
        /// case. The method also changes orderInfo in place: it sets CustomerCode and CustomerName,
        /// and most paths also set VendorCode. The caller's object therefore carries these values
        /// after the call. SaveMFPackets is called only on paths that build a packet.
        /// </summary>
        public string PopulateNormalOrder(MFOrderInfo orderInfo)
        {
            // Stays empty if GetMFOrderType returns a value that no case handles. In that case
            // nothing is saved.
            string strMFOrder = string.Empty;
            string strCustomerCode = string.Empty;

            #region TSS Header

            OrderReportHeader objReportHeader;

            // A single header instance is shared by whichever packet is built. Cases that need
            // another table ID change this object before assigning it to the packet. They do not
            // create a new header. Because SaveMFPackets reads objReportHeader.TableID afterwards,
            // the saved table ID always matches the header the packet carries.
            objReportHeader = new OrderReportHeader();

            objReportHeader.SessionID = Constants.SessionID.ToString();
            objReportHeader.ResultCode = "0";
            objReportHeader.RequestType = EnumUtility.GetValue(RequestType.I);
            objReportHeader.NoOfRecords = EnumUtility.GetValue(RequestType.I);
            objReportHeader.ExchangeSegment = ApplicationGlobal.BUSINESS_MARKET_MF_ORDER;

            // 1600 is the default table ID, and it is kept by the NewOrder, PurchaseOrder,
            // AdditionalPurchaseOrder, RedeemOrder and SwitchBetweenOrder paths. The reference
            // number is the table ID text followed by the REFERENCE_SUFFIX value. For example,
            // table 1600 gives "1600" plus that suffix.
            int intTableId = 1600;
            objReportHeader.TableID = intTableId.ToString();
            intTableId = 1600;
            objReportHeader.ReferenceNo = intTableId.ToString() + EnumUtility.GetValue(enumMFConstants.REFERENCE_SUFFIX);
            objReportHeader.ExchangeSegment = ApplicationGlobal.BUSINESS_MARKET_MF_ORDER;

            #endregion TSS Header

            #region Packet Structure

            // GetCustomerId must return text that contains the CustomerID separator characters.
            // The first piece becomes the code and the second the name. If it returns an empty
            // string, which happens when no customer rows are found or the user type matches no
            // case, Split yields one element and reading index 1 throws IndexOutOfRangeException.
            string[] arrCustomerName = GetCustomerId().Split(EnumUtility.GetValue(EnumPropertyID.CustomerID).ToCharArray());
            orderInfo.CustomerCode = arrCustomerName[0];
            orderInfo.CustomerName = arrCustomerName[1];

            // The order type is worked out from the whole request. That one value decides which
            // packet class is used, which table ID it gets (1600, 1601 or 1602), and which request
            // fields are copied across.
            switch (ApplicationHelper.GetMFOrderType(orderInfo))
            {
                case Constants.MFOrderType.NewOrder:
                    {
                        #region New Order

                        NewOrder objMutualFundOrder;
                        objMutualFundOrder = new NewOrder();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        // This path always sends zero here, while the other NewOrder-based paths
                        // copy orderInfo.OrderNumber.
                        objMutualFundOrder.NoOfRecords = 0;
                        objMutualFundOrder.UniqueIdentifier = EnumUtility.GetValue(enumMFConstants.UID);
                        objMutualFundOrder.TransactionStatus = Constants.LoginID;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);
                        // The generated vendor code is stored only on orderInfo, which
                        // SaveMFPackets receives later. On this path the packet's own vendor ID is
                        // set to an empty string.
                        orderInfo.VendorCode = ApplicationHelper.GenerateVendorCode();
                        objMutualFundOrder.BstVendorID = string.Empty;
                        objMutualFundOrder.BSEFolioNumber = string.Empty;
                        objMutualFundOrder.BSEKYCFlag = EnumUtility.GetValue(enumMFConstants.KYC_STATUS);
                        objMutualFundOrder.BSEClientCode = string.Empty;
                        // Only this path computes the purchase amount from the request through
                        // OrderAmount. The purchase, redemption and switch paths send the
                        // PURCHASE_AMOUNT_DEFAULT value instead.
                        objMutualFundOrder.BSEPurchaseAmount = ApplicationHelper.OrderAmount(orderInfo);
                        objMutualFundOrder.BSEBuySellType = EnumUtility.GetValue(enumMFConstants.BUY_SELL_TYPE);
                        objMutualFundOrder.BSEDPTransactionMode = EnumUtility.GetValue(EnumDefault.N);
                        objMutualFundOrder.BSESubOrderNoformap = EnumUtility.GetValue(enumMFConstants.SUB_ORDER_DEFAULT);
                        objMutualFundOrder.BSETotalHolding = "2";
                        objMutualFundOrder.BSEMutualFundCode = string.Empty;

                        // The transaction description chooses the buy/sell value and the dividend
                        // method. Only the redemption branch also copies client code, scheme
                        // variant and folio from the request. The other branches leave those
                        // fields as the empty strings set above.
                        string strTransactionType = ApplicationHelper.GetTransactionType(orderInfo.TransactionType);
                        if (strTransactionType == EnumUtility.GetValue(EnumTransactionDescription.NEW_PURCHASE))
                        {
                            objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(enumMFConstants.BUY_SELL_DEFAULT);
                            objMutualFundOrder.BSEDividendMethod = EnumUtility.GetValue(enumMFConstants.DIVIDEND_DEFAULT);
                        }
                        else if (strTransactionType == EnumUtility.GetValue(EnumTransactionDescription.ADDITIONAL_PURCHASE)
                            || strTransactionType == EnumUtility.GetValue(EnumTransactionDescription.SWITCH)
                            || strTransactionType == EnumUtility.GetValue(EnumTransactionDescription.STP))
                        {
                            // Additional purchase, switch and STP all send the ADDITIONAL_PURCHASE
                            // description value as the buy/sell field, together with the default
                            // dividend method.
                            objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(EnumTransactionDescription.ADDITIONAL_PURCHASE);
                            objMutualFundOrder.BSEDividendMethod = EnumUtility.GetValue(enumMFConstants.DIVIDEND_DEFAULT);
                        }
                        else if (strTransactionType == EnumUtility.GetValue(EnumTransactionDescription.REDEMPTION))
                        {
                            // Redemption is the only branch that fills client, scheme and folio.
                            // It also replaces the N default for DP transaction mode, set above,
                            // with the demat mode value.
                            objMutualFundOrder.BSEClientCode = orderInfo.ClientCode;
                            objMutualFundOrder.BSEMutualFundCode = orderInfo.Variant;
                            objMutualFundOrder.BSEFolioNumber = orderInfo.FolioNumber;
                            objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(enumMFConstants.BUY_SELL_DEFAULT);
                            objMutualFundOrder.BSEDividendMethod = EnumUtility.GetValue(enumMFConstants.DIVIDEND_REDEMPTION);
                            objMutualFundOrder.BSEDPTransactionMode = EnumUtility.GetValue(enumMFConstants.DP_MODE_DEMAT);
                        }
                        else
                        {
                            objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(enumMFConstants.BUY_SELL_DEFAULT);
                            objMutualFundOrder.BSEDividendMethod = EnumUtility.GetValue(enumMFConstants.DIVIDEND_DEFAULT);
                        }

                        objMutualFundOrder.BSETargetMutualFundCode = string.Empty;
                        objMutualFundOrder.BSERedemptionQuantity = 0;
                        objMutualFundOrder.BSETrxnRemarks = EnumUtility.GetValue(EnumDefault.N);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        // At this point orderInfo already holds the customer code, customer name
                        // and vendor code. These are the values SaveMFPackets receives with table
                        // ID 1600.
                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);
                        strMFOrder = objMutualFundOrder.ToString();

                        break;
                        #endregion New Order
                    }
                case Constants.MFOrderType.CancelSIP:
                    {
                        #region Cancel SIP
                        // SIP cancellation uses table 1602, and the reference number is rebuilt so
                        // that it matches the new table ID.
                        intTableId = 1602;
                        objReportHeader.TableID = intTableId.ToString();
                        intTableId = 1602;
                        objReportHeader.ReferenceNo = intTableId.ToString() + EnumUtility.GetValue(enumMFConstants.REFERENCE_SUFFIX);
                        objReportHeader.ExchangeSegment = ApplicationGlobal.BUSINESS_MARKET_MF_ORDER;

                        CancelSIP objMutualFundOrder;
                        objMutualFundOrder = new CancelSIP();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);
                        objMutualFundOrder.BSERegistrationNumber = orderInfo.RegistrationNumber;
                        // The request's order number goes into the packet's NoOfRecords field.
                        objMutualFundOrder.NoOfRecords = orderInfo.OrderNumber;
                        // SIP and SWP cancellations send the DEFAULT_TARGET_SCHEME value as the
                        // target, while STP cancellation sends the request's SwitchToVariant.
                        objMutualFundOrder.BSETargetMutualFundCode = EnumUtility.GetValue(enumMFConstants.DEFAULT_TARGET_SCHEME);
                        objMutualFundOrder.BSEMandateCode = EnumUtility.GetValue(EnumPropertyID.Blank);
                        objMutualFundOrder.BSEOrderDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSEFrequencyType = ApplicationHelper.GetFrequencyCode(orderInfo);
                        objMutualFundOrder.BSEStartDate = orderInfo.StartDate;
                        // Tenure is converted to text for the frequency-allowed field.
                        objMutualFundOrder.BSEFrequencyAllowed = orderInfo.Tenure.ToString();
                        objMutualFundOrder.BSETransactionDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSEInstallmentQuantity = orderInfo.Amount;
                        objMutualFundOrder.BSEInstallmentAmount = orderInfo.Amount;
                        // The same transaction code fills both BSETransactionType and
                        // BSEOrderTransactionCode.
                        objMutualFundOrder.BSEOrderTransactionCode = ApplicationHelper.GetTransactionCode(orderInfo);
                        objMutualFundOrder.BSETrxnRemarks = EnumUtility.GetValue(enumMFConstants.SIP_REMARK);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        // This path and the other CancelSIP and SIPOrder paths serialize before
                        // saving. The redemption, switch and NewOrder paths save first.
                        strMFOrder = objMutualFundOrder.ToString();
                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);
                        break;
                        #endregion Cancel SIP
                    }
                // SWP cancellation uses the same CancelSIP packet and table 1602 as SIP
                // cancellation. It differs only in two fields: installment quantity comes from
                // InstallmentUnits, and the remark is SYSTEMATIC_REMARK.
                case Constants.MFOrderType.CancelSWP:
                    {
                        #region Cancel SWP

                        intTableId = 1602;
                        objReportHeader.TableID = intTableId.ToString();
                        intTableId = 1602;
                        objReportHeader.ReferenceNo = intTableId.ToString() + EnumUtility.GetValue(enumMFConstants.REFERENCE_SUFFIX);
                        objReportHeader.ExchangeSegment = ApplicationGlobal.BUSINESS_MARKET_MF_ORDER;

                        CancelSIP objMutualFundOrder;
                        objMutualFundOrder = new CancelSIP();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);
                        objMutualFundOrder.BSERegistrationNumber = orderInfo.RegistrationNumber;
                        objMutualFundOrder.NoOfRecords = orderInfo.OrderNumber;
                        objMutualFundOrder.BSETargetMutualFundCode = EnumUtility.GetValue(enumMFConstants.DEFAULT_TARGET_SCHEME);
                        objMutualFundOrder.BSEMandateCode = EnumUtility.GetValue(EnumPropertyID.Blank);
                        objMutualFundOrder.BSEOrderDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSEFrequencyType = ApplicationHelper.GetFrequencyCode(orderInfo);
                        objMutualFundOrder.BSEStartDate = orderInfo.StartDate;
                        objMutualFundOrder.BSEFrequencyAllowed = orderInfo.Tenure.ToString();
                        objMutualFundOrder.BSETransactionDate = orderInfo.OrderDate;
                        // Here the quantity is taken from InstallmentUnits, while the SIP
                        // cancellation path above puts Amount into this field.
                        objMutualFundOrder.BSEInstallmentQuantity = orderInfo.InstallmentUnits;
                        objMutualFundOrder.BSEInstallmentAmount = orderInfo.Amount;
                        objMutualFundOrder.BSEOrderTransactionCode = ApplicationHelper.GetTransactionCode(orderInfo);
                        objMutualFundOrder.BSETrxnRemarks = EnumUtility.GetValue(enumMFConstants.SYSTEMATIC_REMARK);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        strMFOrder = objMutualFundOrder.ToString();
                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);
                        break;
                        #endregion Cancel SWP
                    }
                // New SIP orders are built as SIPOrder packets under table 1601. The SWP path
                // further down reuses the same packet type and table.
                case Constants.MFOrderType.SIPOrder:
                    {
                        #region New SIP

                        intTableId = 1601;
                        objReportHeader.TableID = intTableId.ToString();
                        intTableId = 1601;
                        objReportHeader.ReferenceNo = intTableId.ToString() + EnumUtility.GetValue(enumMFConstants.REFERENCE_SUFFIX);
                        objReportHeader.ExchangeSegment = ApplicationGlobal.BUSINESS_MARKET_MF_ORDER;

                        SIPOrder objMutualFundOrder;
                        objMutualFundOrder = new SIPOrder();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);

                        // The vendor code is generated before the packet is filled, so BstVendorID
                        // below and the orderInfo passed to SaveMFPackets hold the same value.
                        orderInfo.VendorCode = ApplicationHelper.GenerateVendorCode();

                        objMutualFundOrder.BSEClientCode = orderInfo.ClientCode;
                        objMutualFundOrder.BSEMutualFundCode = orderInfo.Variant;
                        objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(enumMFConstants.BUY_SELL_DEFAULT);
                        objMutualFundOrder.BSEFolioNumber = string.Empty;
                        objMutualFundOrder.BSEDividendOption = EnumUtility.GetValue(enumMFConstants.DIVIDEND_DEFAULT);
                        objMutualFundOrder.BSEInstallmentAmount = orderInfo.Amount;
                        objMutualFundOrder.BSEKYCFlag = EnumUtility.GetValue(enumMFConstants.KYC_STATUS);
                        objMutualFundOrder.BSEGoalCode = EnumUtility.GetValue(EnumPropertyID.Null);
                        objMutualFundOrder.BSESIPType = EnumUtility.GetValue(enumMFConstants.SIP_TYPE);
                        objMutualFundOrder.BstVendorID = orderInfo.VendorCode;
                        objMutualFundOrder.BSEOrderDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSEFrequencyType = ApplicationHelper.GetFrequencyCode(orderInfo);
                        // Only this SIPOrder path sends the request's MandateID. The SWP path puts
                        // the SIP_REMARK value into this field.
                        objMutualFundOrder.BSEMandateCode = orderInfo.MandateID;
                        objMutualFundOrder.BSEStartDate = orderInfo.StartDate;
                        objMutualFundOrder.BSEFrequencyAllowed = orderInfo.Tenure.ToString();
                        objMutualFundOrder.BSEFirstOrderDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSETransactionDate = orderInfo.OrderDate;
                        // Installment units and value are sent as text produced by ToString, while
                        // BSEInstallmentAmount is assigned orderInfo.Amount directly.
                        objMutualFundOrder.BSEInstallmentUnits = orderInfo.InstallmentUnits.ToString();
                        objMutualFundOrder.BSEInstallmentValue = orderInfo.Amount.ToString();
                        objMutualFundOrder.UniqueIdentifier = EnumUtility.GetValue(enumMFConstants.UID);
                        // The member code is fetched from Common on every call, not read from the
                        // request.
                        objMutualFundOrder.BSEMemberCode = Common.GetMemberCode();
                        objMutualFundOrder.BSEOrderTransactionCode = ApplicationHelper.GetTransactionCode(orderInfo);
                        objMutualFundOrder.BStrxnRemarks = EnumUtility.GetValue(enumMFConstants.SIP_ORDER_REMARK);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        strMFOrder = objMutualFundOrder.ToString();
                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);

                        break;
                        #endregion New SIP
                    }
                // STP cancellation matches SWP cancellation (table 1602, InstallmentUnits
                // quantity, SYSTEMATIC_REMARK), except that the target scheme comes from
                // orderInfo.SwitchToVariant.
                case Constants.MFOrderType.CancelSTP:
                    {
                        #region Cancel STP

                        intTableId = 1602;
                        objReportHeader.TableID = intTableId.ToString();
                        intTableId = 1602;
                        objReportHeader.ReferenceNo = intTableId.ToString() + EnumUtility.GetValue(enumMFConstants.REFERENCE_SUFFIX);
                        objReportHeader.ExchangeSegment = ApplicationGlobal.BUSINESS_MARKET_MF_ORDER;

                        CancelSIP objMutualFundOrder;
                        objMutualFundOrder = new CancelSIP();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);
                        objMutualFundOrder.BSERegistrationNumber = orderInfo.RegistrationNumber;
                        objMutualFundOrder.NoOfRecords = orderInfo.OrderNumber;
                        objMutualFundOrder.BSETargetMutualFundCode = orderInfo.SwitchToVariant;
                        objMutualFundOrder.BSEMandateCode = EnumUtility.GetValue(EnumPropertyID.Blank);
                        objMutualFundOrder.BSEOrderDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSEFrequencyType = ApplicationHelper.GetFrequencyCode(orderInfo);
                        objMutualFundOrder.BSEStartDate = orderInfo.StartDate;
                        objMutualFundOrder.BSEFrequencyAllowed = orderInfo.Tenure.ToString();
                        objMutualFundOrder.BSETransactionDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSEInstallmentQuantity = orderInfo.InstallmentUnits;
                        objMutualFundOrder.BSEInstallmentAmount = orderInfo.Amount;
                        objMutualFundOrder.BSEOrderTransactionCode = ApplicationHelper.GetTransactionCode(orderInfo);
                        objMutualFundOrder.BSETrxnRemarks = EnumUtility.GetValue(enumMFConstants.SYSTEMATIC_REMARK);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        strMFOrder = objMutualFundOrder.ToString();
                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);
                        break;
                        #endregion Cancel STP
                    }
                // Purchase and additional purchase share one NewOrder layout under table 1600.
                // Client code and scheme variant come from the request, the folio stays empty, and
                // the purchase amount is the PURCHASE_AMOUNT_DEFAULT value.
                case Constants.MFOrderType.PurchaseOrder:
                case Constants.MFOrderType.AdditionalPurchaseOrder:
                    {
                        #region New Purchase

                        NewOrder objMutualFundOrder;
                        objMutualFundOrder = new NewOrder();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        // These paths send orderInfo.OrderNumber in NoOfRecords, while the
                        // NewOrder path sends zero.
                        objMutualFundOrder.NoOfRecords = orderInfo.OrderNumber;
                        objMutualFundOrder.UniqueIdentifier = EnumUtility.GetValue(enumMFConstants.UID);
                        objMutualFundOrder.TransactionStatus = Constants.LoginID;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);
                        orderInfo.VendorCode = ApplicationHelper.GenerateVendorCode();
                        objMutualFundOrder.BstVendorID = orderInfo.VendorCode;
                        objMutualFundOrder.BSEFolioNumber = string.Empty;
                        objMutualFundOrder.BSEKYCFlag = EnumUtility.GetValue(enumMFConstants.KYC_STATUS);
                        objMutualFundOrder.BSEClientCode = orderInfo.ClientCode;
                        // The purchase amount is sent as a fixed default here and is not taken
                        // from orderInfo.Amount.
                        objMutualFundOrder.BSEPurchaseAmount = EnumUtility.GetValue(enumMFConstants.PURCHASE_AMOUNT_DEFAULT);
                        objMutualFundOrder.BSEBuySellType = EnumUtility.GetValue(enumMFConstants.BUY_SELL_TYPE);
                        objMutualFundOrder.BSEDPTransactionMode = EnumUtility.GetValue(EnumDefault.N);
                        objMutualFundOrder.BSESubOrderNoformap = EnumUtility.GetValue(enumMFConstants.SUB_ORDER_DEFAULT);
                        objMutualFundOrder.BSETotalHolding = EnumUtility.GetValue(EnumPropertyID.Null);
                        objMutualFundOrder.BSEMutualFundCode = orderInfo.Variant;
                        objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(enumMFConstants.BUY_SELL_DEFAULT);
                        objMutualFundOrder.BSETargetMutualFundCode = string.Empty;
                        objMutualFundOrder.BSEDividendMethod = EnumUtility.GetValue(enumMFConstants.DIVIDEND_DEFAULT);
                        objMutualFundOrder.BSERedemptionQuantity = 0;
                        objMutualFundOrder.BSETrxnRemarks = EnumUtility.GetValue(EnumDefault.N);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        strMFOrder = objMutualFundOrder.ToString();
                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);
                        break;

                        #endregion New Purchase
                    }
                // Redemption uses a NewOrder packet under table 1600. It carries the request's
                // folio, DP transaction mode and quantity, and uses the redemption dividend
                // method.
                case Constants.MFOrderType.RedeemOrder:
                    {
                        #region New Redemption

                        NewOrder objMutualFundOrder;
                        objMutualFundOrder = new NewOrder();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        objMutualFundOrder.NoOfRecords = orderInfo.OrderNumber;
                        objMutualFundOrder.UniqueIdentifier = EnumUtility.GetValue(enumMFConstants.UID);
                        objMutualFundOrder.TransactionStatus = Constants.LoginID;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);
                        orderInfo.VendorCode = ApplicationHelper.GenerateVendorCode();
                        objMutualFundOrder.BstVendorID = EnumUtility.GetValue(EnumPropertyID.Blank);
                        objMutualFundOrder.BSEFolioNumber = orderInfo.FolioNumber;
                        objMutualFundOrder.BSEKYCFlag = EnumUtility.GetValue(enumMFConstants.KYC_STATUS);
                        objMutualFundOrder.BSEClientCode = orderInfo.ClientCode;
                        objMutualFundOrder.BSEPurchaseAmount = EnumUtility.GetValue(enumMFConstants.PURCHASE_AMOUNT_DEFAULT);
                        objMutualFundOrder.BSEBuySellType = EnumUtility.GetValue(enumMFConstants.BUY_SELL_TYPE);
                        // The DP transaction mode comes from the request, while the NewOrder and
                        // purchase paths send the N default.
                        objMutualFundOrder.BSEDPTransactionMode = orderInfo.DPTransactionMode;
                        objMutualFundOrder.BSESubOrderNoformap = EnumUtility.GetValue(enumMFConstants.SUB_ORDER_DEFAULT);
                        objMutualFundOrder.BSETotalHolding = EnumUtility.GetValue(EnumPropertyID.Null);
                        objMutualFundOrder.BSEMutualFundCode = orderInfo.Variant;
                        objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(enumMFConstants.BUY_SELL_DEFAULT);
                        objMutualFundOrder.BSETargetMutualFundCode = string.Empty;
                        objMutualFundOrder.BSEDividendMethod = EnumUtility.GetValue(enumMFConstants.DIVIDEND_REDEMPTION);
                        // The number of units to redeem is taken as it stands from
                        // orderInfo.Quantity.
                        objMutualFundOrder.BSERedemptionQuantity = orderInfo.Quantity;
                        objMutualFundOrder.BSETrxnRemarks = EnumUtility.GetValue(EnumDefault.N);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);
                        strMFOrder = objMutualFundOrder.ToString();
                        break;
                        #endregion New Redemption
                    }
                // SWP orders reuse the SIPOrder packet and table 1601. They differ from new SIP
                // orders in the mandate code, the installment units source and the remark.
                case Constants.MFOrderType.RedeemSWPOrder:
                    {
                        #region New SWP

                        intTableId = 1601;
                        objReportHeader.TableID = intTableId.ToString();
                        intTableId = 1601;
                        objReportHeader.ReferenceNo = intTableId.ToString() + EnumUtility.GetValue(enumMFConstants.REFERENCE_SUFFIX);
                        objReportHeader.ExchangeSegment = ApplicationGlobal.BUSINESS_MARKET_MF_ORDER;

                        SIPOrder objMutualFundOrder;
                        objMutualFundOrder = new SIPOrder();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);
                        orderInfo.VendorCode = ApplicationHelper.GenerateVendorCode();
                        objMutualFundOrder.BSEClientCode = orderInfo.ClientCode;
                        objMutualFundOrder.BSEMutualFundCode = orderInfo.Variant;
                        objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(enumMFConstants.BUY_SELL_DEFAULT);
                        objMutualFundOrder.BSEFolioNumber = string.Empty;
                        objMutualFundOrder.BSEDividendOption = EnumUtility.GetValue(enumMFConstants.DIVIDEND_DEFAULT);
                        objMutualFundOrder.BSEInstallmentAmount = orderInfo.Amount;
                        objMutualFundOrder.BSEKYCFlag = EnumUtility.GetValue(enumMFConstants.KYC_STATUS);
                        objMutualFundOrder.BSEGoalCode = EnumUtility.GetValue(EnumPropertyID.Null);
                        objMutualFundOrder.BSESIPType = EnumUtility.GetValue(enumMFConstants.SIP_TYPE);
                        objMutualFundOrder.BstVendorID = orderInfo.VendorCode;
                        objMutualFundOrder.BSEOrderDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSEFrequencyType = ApplicationHelper.GetFrequencyCode(orderInfo);
                        objMutualFundOrder.BSEMandateCode = EnumUtility.GetValue(enumMFConstants.SIP_REMARK);
                        objMutualFundOrder.BSEStartDate = orderInfo.StartDate;
                        objMutualFundOrder.BSEFrequencyAllowed = orderInfo.Tenure.ToString();
                        objMutualFundOrder.BSEFirstOrderDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSETransactionDate = orderInfo.OrderDate;
                        objMutualFundOrder.BSEInstallmentUnits = orderInfo.Amount.ToString();
                        objMutualFundOrder.BSEInstallmentValue = orderInfo.Amount.ToString();
                        objMutualFundOrder.UniqueIdentifier = EnumUtility.GetValue(enumMFConstants.UID);
                        objMutualFundOrder.BSEMemberCode = Common.GetMemberCode();
                        objMutualFundOrder.BSEOrderTransactionCode = ApplicationHelper.GetTransactionCode(orderInfo);
                        // SWP_ORDER_REMARK here is the main difference from the SIP remark value.
                        objMutualFundOrder.BStrxnRemarks = EnumUtility.GetValue(enumMFConstants.SWP_ORDER_REMARK);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        strMFOrder = objMutualFundOrder.ToString();
                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);

                        break;
                        #endregion New SWP
                    }
                // A switch is sent as a NewOrder packet under table 1600. The source scheme is
                // SwitchFromVariant, the target scheme is Variant, the quantity to move is
                // Quantity, and the buy/sell field is set to the ADDITIONAL_PURCHASE description.
                case Constants.MFOrderType.SwitchBetweenOrder:
                    {
                        #region New Switch

                        NewOrder objMutualFundOrder;
                        objMutualFundOrder = new NewOrder();
                        objMutualFundOrder.TSSOutputStructureHeader = objReportHeader;
                        objMutualFundOrder.NoOfRecords = orderInfo.OrderNumber;
                        objMutualFundOrder.UniqueIdentifier = EnumUtility.GetValue(enumMFConstants.UID);
                        objMutualFundOrder.TransactionStatus = Constants.LoginID;
                        objMutualFundOrder.BSETransactionType = ApplicationHelper.GetTransactionCode(orderInfo);
                        orderInfo.VendorCode = ApplicationHelper.GenerateVendorCode();
                        objMutualFundOrder.BstVendorID = EnumUtility.GetValue(EnumPropertyID.Blank);
                        objMutualFundOrder.BSEFolioNumber = orderInfo.FolioNumber;
                        objMutualFundOrder.BSEKYCFlag = EnumUtility.GetValue(enumMFConstants.KYC_STATUS);
                        objMutualFundOrder.BSEClientCode = orderInfo.ClientCode;
                        objMutualFundOrder.BSEPurchaseAmount = EnumUtility.GetValue(enumMFConstants.PURCHASE_AMOUNT_DEFAULT);
                        objMutualFundOrder.BSEBuySellType = EnumUtility.GetValue(enumMFConstants.BUY_SELL_TYPE);
                        objMutualFundOrder.BSEDPTransactionMode = orderInfo.DPTransactionMode;
                        objMutualFundOrder.BSESubOrderNoformap = EnumUtility.GetValue(enumMFConstants.SUB_ORDER_DEFAULT);
                        objMutualFundOrder.BSETotalHolding = EnumUtility.GetValue(EnumPropertyID.Null);
                        objMutualFundOrder.BSEMutualFundCode = orderInfo.SwitchFromVariant;
                        // This path sends the ADDITIONAL_PURCHASE description as the buy/sell
                        // value, the same choice the NewOrder path makes for switch and STP
                        // descriptions.
                        objMutualFundOrder.BSEBuySell = EnumUtility.GetValue(EnumTransactionDescription.ADDITIONAL_PURCHASE);
                        objMutualFundOrder.BSETargetMutualFundCode = orderInfo.Variant;
                        objMutualFundOrder.BSEDividendMethod = EnumUtility.GetValue(enumMFConstants.DIVIDEND_DEFAULT);
                        objMutualFundOrder.BSERedemptionQuantity = orderInfo.Quantity;
                        objMutualFundOrder.BSETrxnRemarks = EnumUtility.GetValue(EnumDefault.N);
                        objMutualFundOrder.BSEUserRemarkFld = EnumUtility.GetValue(enumMFConstants.USER_REMARK_DEFAULT);

                        ApplicationHelper.SaveMFPackets(objReportHeader.TableID, orderInfo);
                        strMFOrder = objMutualFundOrder.ToString();
                        break;
                        #endregion New Switch
                    }
            }
            #endregion Packet Structure

            // Returns the ToString text of whichever packet was built, or the empty string set at
            // the start if no case matched.
            return strMFOrder;
        }

        /// <summary>
        /// Builds the pipe-delimited customer text that PopulateNormalOrder splits into code and
        /// name. Admin and sub-broker users read the selected customer with the MutualFund setting,
        /// while general users read the logged-in customer with the Equity setting. Any other user
        /// type, or a missing or empty customer table, returns an empty string.
        /// </summary>
        public string GetCustomerId()
        {
            string customerId = string.Empty;
            switch (Constants.CurrentUserType)
            {
                case Constants.UserType.Admin:
                    {
                        // GetSelectedCustomer is called again for each check and for the read, so
                        // all three calls must return the same table for the row check to cover
                        // the data that is read.
                        if (Common.GetSelectedCustomer() != null && Common.GetSelectedCustomer().Rows.Count > 0)
                        {
                            customerId = Common.GetTSSPipeString(Common.GetSelectedCustomer(), EnumUtility.GetValue(EnumPropertyID.CustomerID), Settings.Default.MutualFund);
                        }
                        break;
                    }
                case Constants.UserType.General:
                    {
                        if (Common.GetLoggedInCustomer() != null && Common.GetLoggedInCustomer().Rows.Count > 0)
                        {
                            // General users read the logged-in customer and pass the Equity
                            // setting, not the MutualFund setting the other two cases use.
                            customerId = Common.GetTSSPipeString(Common.GetLoggedInCustomer(), EnumUtility.GetValue(EnumPropertyID.CustomerID), Settings.Default.Equity);
                        }
                        break;
                    }
                case Constants.UserType.SubBroker:
                    {
                        // When IsAdvanceOrderEnabled is true, the selected customer is read even
                        // if it is null or has no rows. What comes back then depends on how
                        // GetTSSPipeString handles that table.
                        if ((Common.GetSelectedCustomer() != null && Common.GetSelectedCustomer().Rows.Count > 0)
                            || Constants.Settings.IsAdvanceOrderEnabled)
                        {
                            customerId = Common.GetTSSPipeString(Common.GetSelectedCustomer(), EnumUtility.GetValue(EnumPropertyID.CustomerID), Settings.Default.MutualFund);

                        }
                        break;
                    }
            }
            // Callers must cope with an empty string here, since PopulateNormalOrder splits the
            // result and reads two elements.
            return customerId;
        }
        #endregion IMFOrder Members
    }
}
