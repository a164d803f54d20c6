/*
 * Holds the details of a mutual-fund order confirmation and turns them into one comma-separated
 * message through ToString, which also sets the Brushes colour. ToString chooses one of three
 * layouts from OrderID and Error. A non-"0" OrderID gives a placed-order text, OrderID "0" gives
 * an "Order failed for" text, and an Error equal to "Validation Successfull" gives a "failed as
 * per" text. Each layout appends a label for OrderTradeType and then the customer, fund and scheme
 * details. The scheme name is shown in full only to DNTExecutive and PowerBroker users. Brushes is
 * only assigned inside ToString, so read it after calling ToString.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A mutable holder with a parameterless constructor. Callers fill the properties directly, and
    /// nothing checks values on assignment; ToString does all interpretation.
    /// </summary>
    public class MFOrderConfirmationMessage
    {
        #region Field Declaration

        private string orderID;
        private string schemeName;
        private string orderDateTime;
        private Constants.MFOrderType orderType;
        private Constants.MFOrderTradeType orderTradeType;
        private string orderPrice;
        private string remarks;
        private string fundName;
        private string status;
        private string errorNo;
        private string error;
        private string errorMsg;
        private string units;
        private string customerID;
        private string s2kID;
        private string customerName;
        /// <summary>
        /// Backs Brushes. It stays null until ToString reaches a matching switch case or the third
        /// layout, and it keeps the last colour across later calls.
        /// </summary>
        private Brush brush;

        #endregion

        public MFOrderConfirmationMessage()
        { 
        }

        #region Properties

        /// <summary>
        /// ToString treats only the exact string "0" as a failed order. Any other value, null
        /// included, takes the placed-order layout unless Error says validation succeeded.
        /// </summary>
        public string OrderID
        {
            get { return orderID; }
            set { orderID = value; }
        }

        public string SchemeName
        {
            get { return schemeName; }
            set { schemeName = value; }
        }

        public string OrderDateTime
        {
            get { return orderDateTime; }
            set { orderDateTime = value; }
        }

        public Constants.MFOrderType OrderType
        {
            get { return orderType; }
            set { orderType = value; }
        }

        public Constants.MFOrderTradeType OrderTradeType
        {
            get { return orderTradeType; }
            set { orderTradeType = value; }
        }

        public string OrderPrice
        {
            get { return orderPrice; }
            set { orderPrice = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string FundName
        {
            get { return fundName; }
            set { fundName = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string ErrorNo
        {
            get { return errorNo; }
            set { errorNo = value; }
        }

        /// <summary>
        /// ToString compares this by ordinal equality with "Validation Successfull", so only that
        /// exact spelling and case selects the third layout.
        /// </summary>
        public string Error
        {
            get { return error; }
            set { error = value; }
        }

        public string ErrorMsg
        {
            get { return errorMsg; }
            set { errorMsg = value; }
        }

        public string Units
        {
            get { return units; }
            set { units = value; }
        }

        public string CustomerID
        {
            get { return customerID; }
            set { customerID = value; }
        }

        public string S2KID
        {
            get { return s2kID; }
            set { s2kID = value; }
        }

        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; }
        }

        /// <summary>
        /// The setter is private, so the colour is chosen only by ToString and reflects the most
        /// recent call.
        /// </summary>
        public Brush Brushes
        {
            get { return brush; }
            private set { brush = value; }
        }

        #endregion

        /// <summary>
        /// Builds the text in a single StringBuilder. If any step throws, for example ToUpper on a
        /// null CustomerID, CustomerName or SchemeName, the error is logged and an empty string is
        /// returned. Brushes may already have been changed by then.
        /// </summary>
        public override string ToString()
        {
            try
            {
                StringBuilder ret = new StringBuilder();

                // Example: OrderID "123", Error "Rejected" and OrderTradeType RM give text
                // starting "<CompanyName> - <CompanyName> - : 123,,Redeem Order,Customer ID: "
                // with a LightYellow brush.
                if (OrderID != "0" && Error != "Validation Successfull")
                {
                    // CompanyName is appended twice, first with " - " and then with " - : ",
                    // before the order id and its trailing comma.
                    ret.Append(Constants.CompanyName + " - ");
                    ret.Append(Constants.CompanyName + " - " + ": ");
                    ret.Append(OrderID + ",");

                    // Each label is wrapped in leading and trailing commas, so it follows the id's
                    // comma directly. RM picks LightYellow and the other ten listed types pick
                    // White. A value outside these eleven cases appends no label and leaves
                    // Brushes unchanged.
                    switch (OrderTradeType)
                    {
                        case Constants.MFOrderTradeType.CN:
                            ret.Append("," + "New Oredr Placed" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.NB:
                            ret.Append("," + "New Order Placed" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.SIP:
                            ret.Append("," + "SIP Srring Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.FSIP:
                            ret.Append("," + "Fresh SIP (Strike Rate) Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.RM:
                            ret.Append("," + "Redeem Order" + ",");
                            Brushes = System.Windows.Media.Brushes.LightYellow;
                            break;
                        case Constants.MFOrderTradeType.SW:
                            ret.Append("," + "Switch Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.PC:
                            ret.Append("," + "Mkt Pl. Cancel Trxn. Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.MSIP:
                            ret.Append("," + "Modify SIP Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.MSOP:
                            ret.Append("," + "Modification of Submitted Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.CSIP:
                            ret.Append("," + "Cancellation of SIP(or SWP)" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.CSOP:
                            ret.Append("," + "Cancellation of submitted Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                    }
                    // CustomerID, S2KID and CustomerName are concatenated as given here, so a null
                    // value prints as empty text rather than throwing.
                    ret.Append("Customer ID: " + CustomerID + ",");
                    ret.Append(" S2KID: " + S2KID + ",");
                    ret.Append("Order Placed" + ",");
                    ret.Append(" ,");
                    ret.Append("Customer Name: " + CustomerName + " ");
                    ret.Append("Fund Name: " + FundName + " ");

                    // DNTExecutive and PowerBroker users see the full scheme name uppercased.
                    // Everyone else gets whatever HideClientData returns for the raw name, the
                    // AlgoPrintout client setting and the "XXXXXXX" mask string, with AlgoData
                    // set.
                    if (UserInfo.UserType == Constants.UserType.DNTExecutive || UserInfo.UserType == Constants.UserType.PowerBroker)
                    {
                        // SchemeName must be non-null on this path, because ToUpper is called on
                        // it.
                        ret.Append("Scheme Name: " + SchemeName.ToUpper() + ",");
                    }
                    else
                    {
                        ret.Append(" " + "Scheme Name: " + SharedData.GetInstance().HideClientData(ClientSettings.AlgoPrintout, SchemeName, "XXXXXXX", AlgoData: true) + ",");
                    }

                    // The placed layout ends with the price or units followed by a fixed trailing
                    // literal.
                    ret.Append("Price/Units: " + OrderPrice + ", Speace Holder");
                }
                else if (OrderID == "0" && Error != "Validation Successfull")
                {
                    ret.Append("Order failed for ");
                    // The labels and colours match the first layout's switch case for case.
                    switch (OrderTradeType)
                    {
                        case Constants.MFOrderTradeType.CN:
                            ret.Append("," + "New Order Placed" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.NB:
                            ret.Append("," + "New Order Placed" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.SIP:
                            ret.Append("," + "SIP Srring Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.FSIP:
                            ret.Append("," + "Fresh SIP (Strike Rate) Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.RM:
                            ret.Append("," + "Redeem Order" + ",");
                            Brushes = System.Windows.Media.Brushes.LightYellow;
                            break;
                        case Constants.MFOrderTradeType.SW:
                            ret.Append("," + "Switch Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.PC:
                            ret.Append("," + "Mkt Pl. Cancel Trxn. Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.MSIP:
                            ret.Append("," + "Modify SIP Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.MSOP:
                            ret.Append("," + "Modification of Submitted Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.CSIP:
                            ret.Append("," + "Cancellation of SIP(or SWP)" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.CSOP:
                            ret.Append("," + "Cancellation of submitted Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                    }
                    // This layout uppercases CustomerID and CustomerName, so both must be non-null
                    // here; the other two layouts append them unchanged.
                    ret.Append("Customer ID: " + CustomerID.ToUpper() + ",");
                    ret.Append(" S2KID: " + S2KID + ",");
                    // The customer is labelled "Client Name" here, and the field is followed by a
                    // comma rather than a space.
                    ret.Append("Client Name: " + CustomerName.ToUpper() + ",");
                    ret.Append("Fund Name: " + FundName + " ");

                    if (UserInfo.UserType == Constants.UserType.DNTExecutive || UserInfo.UserType == Constants.UserType.PowerBroker)
                    {
                        ret.Append("Scheme Name: " + SchemeName.ToUpper() + ",");
                    }
                    else
                    {
                        ret.Append(" " + "Scheme Name: " + SharedData.GetInstance().HideClientData(ClientSettings.AlgoPrintout, SchemeName, "XXXXXXX", AlgoData: true) + ",");
                    }
                }
                else
                {
                    // This prefix also prints CompanyName twice, followed by OrderID and a comma.
                    // For example, OrderID "0" gives "<CompanyName> -  Order failed as per
                    // <CompanyName> - : 0,".
                    ret.Append(Constants.CompanyName + " - " + " Order failed as per ");
                    ret.Append(Constants.CompanyName + " - " + ": ");
                    ret.Append(OrderID + ",");
                    // The label text is chosen here as in the first layout, but the colour it sets
                    // is replaced right after the switch.
                    switch (OrderTradeType)
                    {
                        case Constants.MFOrderTradeType.CN:
                            ret.Append("," + "New Oredr Placed" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.NB:
                            ret.Append("," + "New Order Placed" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.SIP:
                            ret.Append("," + "SIP Srring Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.FSIP:
                            ret.Append("," + "Fresh SIP (Strike Rate) Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.RM:
                            ret.Append("," + "Redeem Order" + ",");
                            Brushes = System.Windows.Media.Brushes.LightYellow;
                            break;
                        case Constants.MFOrderTradeType.SW:
                            ret.Append("," + "Switch Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.PC:
                            ret.Append("," + "Mkt Pl. Cancel Trxn. Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.MSIP:
                            ret.Append("," + "Modify SIP Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.MSOP:
                            ret.Append("," + "Modification of Submitted Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.CSIP:
                            ret.Append("," + "Cancellation of SIP(or SWP)" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                        case Constants.MFOrderTradeType.CSOP:
                            ret.Append("," + "Cancellation of submitted Order" + ",");
                            Brushes = System.Windows.Media.Brushes.White;
                            break;
                    }
                    // Overrides whatever the switch picked, so this layout is always LightYellow,
                    // even for a trade type with no matching case.
                    Brushes = System.Windows.Media.Brushes.LightYellow;
                    ret.Append("Customer ID: " + CustomerID + ",");
                    ret.Append(" S2KID: " + S2KID + ",");
                    ret.Append(" ,");
                    // Unlike the placed layout, the customer and fund names end with ", " instead
                    // of a single space.
                    ret.Append("Customer Name: " + CustomerName + ", ");
                    ret.Append("Fund Name: " + FundName + ", ");

                    if (UserInfo.UserType == Constants.UserType.DNTExecutive || UserInfo.UserType == Constants.UserType.PowerBroker)
                    {
                        // As in the other layouts, only DNTExecutive and PowerBroker users see the
                        // unmasked uppercase scheme name.
                        ret.Append("Scheme Name: " + SchemeName.ToUpper() + ",");
                    }
                    else
                    {
                        ret.Append(" " + "Scheme Name: " + SharedData.GetInstance().HideClientData(ClientSettings.AlgoPrintout, SchemeName, "XXXXXXX", AlgoData: true) + ",");
                    }

                    // Ends with the same price-or-units tail as the placed layout.
                    ret.Append("Price/Units: " + OrderPrice + ", Speace Holder");
                }
                return ret.ToString();
            }
            catch (Exception ex)
            {
                // Logged with this instance as the source object before the method falls through
                // to the empty-string return.
                Logger.Logger.LogError(GeneralEvents.Reference, this, ex.ToString());
            }
            return string.Empty;
        }
    }
}
