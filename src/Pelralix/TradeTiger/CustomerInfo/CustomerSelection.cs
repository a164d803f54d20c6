using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.CustomerInfo
{
    /// <summary>
    /// The customer-information report request (CustomerInfoControl.RequestCustomerInfoReport): its header, the
    /// sending system's id and the customer; it goes out as the header followed by the customer pair, as the
    /// program's other report requests do.
    /// </summary>
    public class CustomerSelection
    {
        public OrderReportHeader ReqHeader { get; set; }
        public SystemUniqueID SystemUniqueID { get; set; }
        public string custID { get; set; }

        public string GetDetailsString()
        {
            return ReqHeader + "custID=" + custID + "&";
        }
    }

    /// <summary>The sending system's id that a customer request carries (its callers only create it).</summary>
    public class SystemUniqueID
    {
    }

    /// <summary>The function and request codes of the customer-information report; each holds its own name.</summary>
    public static class GeneralConstants
    {
        public const string TN_CUSTOMER_CODE_R = "TN_CUSTOMER_CODE_R", TN_ORREP_CUSINFO = "TN_ORREP_CUSINFO";
        public const string TN_REPORT = "TN_REPORT", TN_SUB_O = "TN_SUB_O";
    }

    /// <summary>A failure's details for the control's log lines: its type, message and stack.</summary>
    internal static class ExceptionDetails
    {
        internal static string GetDetailsString(this Exception ex) { return ex.ToString(); }
    }
}
