/*
 * Holds the details and outcome of one order in a bulk submission and renders them as one line of
 * text whose fields are joined with the token "_Qty= ". ToString picks one of three layouts: a
 * success layout when the error fields report success, a layout for exchange names containing
 * "Harmonize Order", and a default layout; only the last two print the Error text. Every layout
 * reads the shared trading session id and the active user from GlobalStore, parses the price texts
 * as floats, and briefly overwrites OrderID while writing the order side. Any exception is logged
 * and turns the result into an empty string.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A plain settable record: nothing checks the values when they are assigned, so the format
    /// rules that ToString depends on are only tested when it runs.
    /// </summary>
    public class BulkOrderConformation
    {
        public string OrderID { get; set; }

        /// <summary>
        /// In the success layout only the text after the first '=' is printed; the other two
        /// layouts print the whole value. A null value makes ToString return an empty string.
        /// </summary>
        public string ScripName { get; set; }

        public string OrderDateTime { get; set; }

        /// <summary>
        /// In the success layout only the text after the first '=' is printed, so "A=Cash" shows
        /// "Cash". In the other layouts it is never printed and only decides between them. A null
        /// value makes ToString return an empty string.
        /// </summary>
        public string ExchangeName { get; set; }

        public Constants.OrderType OrderType { get; set; }

        public Constants.OrderTradeType OrderTradeType { get; set; }

        public Constants.OrderPriceType OrderPriceType { get; set; }

        /// <summary>
        /// Parsed with float.Parse using the current culture, and only when OrderPriceType is not
        /// Market. Text that does not parse makes ToString return an empty string.
        /// </summary>
        public string OrderPrice { get; set; }

        public string DiscloseQty { get; set; }

        /// <summary>
        /// Parsed in every layout, even for market orders, so it must always hold a number. It is
        /// printed divided by 100, and only when it is above zero.
        /// </summary>
        public string TriggerPrice { get; set; }

        /// <summary>
        /// Exactly "0" marks the order as successful whatever ErrorMsg holds. A null value compares
        /// as unequal without throwing.
        /// </summary>
        public string ErrorNo { get; set; }

        /// <summary>
        /// Printed only by the two failure layouts, after every other field.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Success is matched against two exact literals, case-sensitively. Any other text,
        /// including the same words in a different case, leads to a failure layout unless ErrorNo
        /// is "0".
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// ToString is called on it in every layout, so a null value makes the whole result an
        /// empty string.
        /// </summary>
        public string Quantity { get; set; }

        public string CustomerID { get; set; }

        public string S2KID { get; set; }

        public string CustomerName { get; set; }

        public Brush Brushes { get; private set; }

        public override string ToString()
        {
            // Saved here because every switch on the trade type assigns a status constant to
            // OrderID. It is written back on both the normal exit and the exception exit.
            string entryOrderId = OrderID;
            try
            {
                StringBuilder sb = new StringBuilder();
                string sessionId = null;

                #region Place Order

                // The success test is checked first. Only when it fails is ExchangeName searched
                // for "Harmonize Order" to choose between the two failure layouts.
                if (ErrorMsg == "Open Order Succesful" || string.Compare(ErrorNo, "0") == 0 || ErrorMsg == "Succesful")
                {
                    #region Trading

                    // Session "5" or "12" adds an extra prefix ahead of the WebTrading prefix, not
                    // in its place. Any other id, or null, adds nothing.
                    sessionId = Constants.TradingInstance.SessionId;
                    if (sessionId != null)
                    {
                        if (sessionId == "5")
                        {
                            sb.Append(Constants.CompanyName + "_Platform_Position /_Qty= ");
                        }
                        else if (sessionId == "12")
                        {
                            sb.Append(Constants.CompanyName + "_EASY_BUZ Gtt Order/_Qty= ");
                        }
                    }
                    sb.Append(Constants.CompanyName + "_WebTrading /_Qty= ");
                    // The substring starts one character after the first '=': "A=B=C" prints
                    // "B=C", and "A=" prints an empty field.
                    if (ExchangeName.Contains('='))
                    {
                        sb.Append(ExchangeName.Substring(ExchangeName.IndexOf('=') + 1));
                    }
                    else
                    {
                        sb.Append(ExchangeName);
                    }
                    sb.Append("_Qty= " + Constants.CompanyName + "_WebTrading /_Qty= ");
                    if (ScripName.Contains('='))
                    {
                        sb.Append(ScripName.Substring(ScripName.IndexOf('=') + 1));
                    }
                    else
                    {
                        sb.Append(ScripName);
                    }
                    // This is appended before the switch changes OrderID, so the printed id is the
                    // caller's own value. A null or empty id leaves the segment out.
                    if (!string.IsNullOrEmpty(OrderID))
                    {
                        sb.Append("_Qty= " +
                                  "OrderId : " + (OrderID.ToString()) + "_Qty= ");
                    }
                    // The joining token appears at both ends of many segments, so neighbouring
                    // fields are often separated by two tokens in a row.
                    sb.Append("_Qty= " +
                              "Quantity : " + (Quantity.ToString()) +
                              "_Qty= ");
                    // Besides writing the side, B/BM set OrderID to the ordered status and S/SS/SM
                    // set it to the pending status. The entry value is put back before the method
                    // returns, so a second ToString call prints the same OrderId. TSL, BKT,
                    // IgControl and None write no side and leave OrderID unchanged.
                    switch (OrderTradeType)
                    {
                        case Constants.OrderTradeType.B:
                            sb.Append("Buy");
                            OrderID = Constants.StatusOrdered;
                            break;
                        case Constants.OrderTradeType.S:
                            sb.Append("Sell");
                            OrderID = Constants.StatusPending;
                            break;
                        case Constants.OrderTradeType.SS:
                            sb.Append("Short Sell");
                            OrderID = Constants.StatusPending;
                            break;
                        case Constants.OrderTradeType.BM:
                            sb.Append("Buy" + "_Qty= ");
                            OrderID = Constants.StatusOrdered;
                            break;
                        case Constants.OrderTradeType.SM:
                            sb.Append("Sell" + "_Qty= ");
                            OrderID = Constants.StatusPending;
                            break;
                        case Constants.OrderTradeType.TSL:
                            break;
                        case Constants.OrderTradeType.BKT:
                            break;
                        case Constants.OrderTradeType.IgControl:
                            break;
                        case Constants.OrderTradeType.None:
                            break;
                    }
                    // Printed as the enum's name through the implicit ToString of the
                    // concatenation.
                    sb.Append(OrderType + "_Qty= ");
                    sb.Append(OrderDateTime + "_Qty= ");
                    if (OrderPriceType == Constants.OrderPriceType.Market)
                    {
                        sb.Append("Market");
                    }
                    else
                    {
                        // The limit price is printed as parsed, with no scaling, unlike the
                        // trigger price below.
                        float o = float.Parse(OrderPrice);
                        sb.Append("_Qty= " +
                                  "Price : " + (o) + "_Qty= ");
                    }
                    // For example, "12550" prints "Trigger Price : 125.5". "0" or a negative value
                    // leaves the segment out, and text that does not parse throws into the catch.
                    if (float.Parse(TriggerPrice) > 0)
                    {
                        float tprice = float.Parse(TriggerPrice) / 100;
                        sb.Append("_Qty= " +
                                  "Trigger Price : " + (tprice.ToString()) + "_Qty= ");
                    }

                    sb.Append("_Qty= " +
                                  "Exchange Code : " +
                                  "_Qty= ");

                    sb.Append("_Qty= " +
                                "Client Code : " + CustomerID +
                                "_Qty= ");

                    sb.Append("_Qty= " +
                                "Login Name : " + S2KID +
                                "_Qty= ");

                    // For DNTExecutive users the logged-in user's name is printed in place of
                    // CustomerName. For other users a null CustomerName leaves the segment out. In
                    // this layout no token follows the name, so the string ends with it.
                    if (GlobalStore.ActiveUserType == Constants.UserType.DNTExecutive)
                    {
                        sb.Append("_Qty= " +
                                 "Client Name : " + (GlobalStore.ActiveUserName));
                    }
                    else if (CustomerName != null)
                    {
                        sb.Append("_Qty= " +
                                 "Client Name : " + (CustomerName));
                    }

                    #endregion
                }
                else
                {
                    #region Trading

                    // This is an ordinal, case-sensitive substring test. A null ExchangeName
                    // throws here, and the catch returns an empty string.
                    if (ExchangeName.Contains("Harmonize Order"))
                    {
                        sessionId = Constants.TradingInstance.SessionId;
                        if (sessionId != null)
                        {
                            if (sessionId == "5")
                            {
                                sb.Append(Constants.CompanyName + "_Platform_Position /_Qty= ");
                            }
                            else if (sessionId == "12")
                            {
                                sb.Append(Constants.CompanyName + "_EASY_BUZ Gtt Order/_Qty= ");
                            }
                        }

                        sb.Append(Constants.CompanyName + "_WebTrading /_Qty= ");
                        // Unlike the success layout, the whole ScripName is printed with no '='
                        // stripping, and ExchangeName is not printed.
                        sb.Append(ScripName + "_Qty= ");
                        if (!string.IsNullOrEmpty(OrderID))
                        {
                            sb.Append("_Qty= " +
                                      "OrderId : " + (OrderID.ToString()) + "_Qty= ");
                        }
                        // This segment starts without a leading token, so it directly follows the
                        // token closing the previous segment.
                        sb.Append("Quantity : " + (Quantity.ToString()) +
                                         "_Qty= ");
                        switch (OrderTradeType)
                        {
                            case Constants.OrderTradeType.B:
                                sb.Append("Buy");
                                OrderID = Constants.StatusOrdered;
                                break;
                            case Constants.OrderTradeType.S:
                                sb.Append("Sell");
                                OrderID = Constants.StatusPending;
                                break;
                            case Constants.OrderTradeType.SS:
                                sb.Append("Short Sell");
                                OrderID = Constants.StatusPending;
                                break;
                            case Constants.OrderTradeType.BM:
                                sb.Append("Buy" + "_Qty= ");
                                OrderID = Constants.StatusOrdered;
                                break;
                            case Constants.OrderTradeType.SM:
                                sb.Append("Sell" + "_Qty= ");
                                OrderID = Constants.StatusPending;
                                break;
                            case Constants.OrderTradeType.TSL:
                                break;
                            case Constants.OrderTradeType.BKT:
                                break;
                            case Constants.OrderTradeType.IgControl:
                                break;
                            case Constants.OrderTradeType.None:
                                break;
                        }
                        sb.Append(OrderType + "_Qty= ");
                        sb.Append(OrderDateTime + "_Qty= ");
                        if (OrderPriceType == Constants.OrderPriceType.Market)
                        {
                            sb.Append("Market");
                        }
                        else
                        {
                            float o = float.Parse(OrderPrice);
                            sb.Append("_Qty= " +
                                      "Price : " + (o) + "_Qty= ");
                        }
                        if (float.Parse(TriggerPrice) > 0)
                        {
                            // Scaled by 100 in the same way as in the success layout: "500" prints
                            // 5.
                            float tprice = float.Parse(TriggerPrice);
                            tprice = tprice / 100;
                            sb.Append("_Qty= " +
                                      "Trigger Price : " + (tprice.ToString()) +
                                      "_Qty= ");
                        }

                        sb.Append("_Qty= " +
                                     "Exchange Code : " +
                                     "_Qty= ");

                        sb.Append("_Qty= " +
                                     "Client Code : " + CustomerID +
                                     "_Qty= ");

                        sb.Append("_Qty= " +
                                    "Login Name : " + S2KID +
                                    "_Qty= ");

                        if (GlobalStore.ActiveUserType == Constants.UserType.DNTExecutive)
                        {
                            sb.Append("_Qty= " +
                                     "Client Name : " + (GlobalStore.ActiveUserName)
                                     + "_Qty= ");
                        }
                        else if (CustomerName != null)
                        {
                            sb.Append("_Qty= " +
                                     "Client Name : " + (CustomerName)
                                     + "_Qty= ");
                        }

                        // Appended last. A null Error joins as empty text, leaving only the label
                        // and the tokens.
                        sb.Append("_Qty= " +
                                         "Error : " + (Error
                                         + "_Qty= "));
                    }
                    else
                    {
                        #endregion

                        #region CurrentOrder

                        // Field for field, this layout matches the Harmonize Order layout, so the
                        // two produce identical text for the same values.
                        sessionId = Constants.TradingInstance.SessionId;
                        if (sessionId != null)
                        {
                            if (sessionId == "5")
                            {
                                sb.Append(Constants.CompanyName + "_Platform_Position /_Qty= ");
                            }
                            else if (sessionId == "12")
                            {
                                sb.Append(Constants.CompanyName + "_EASY_BUZ Gtt Order/_Qty= ");
                            }
                        }

                        sb.Append(Constants.CompanyName + "_WebTrading /_Qty= ");
                        sb.Append(ScripName + "_Qty= ");
                        if (!string.IsNullOrEmpty(OrderID))
                        {
                            sb.Append("_Qty= " +
                                      "OrderId : " + (OrderID.ToString()) + "_Qty= ");
                        }
                        sb.Append("Quantity : " + (Quantity.ToString()) +
                                  "_Qty= ");
                        switch (OrderTradeType)
                        {
                            case Constants.OrderTradeType.B:
                                sb.Append("Buy");
                                OrderID = Constants.StatusOrdered;
                                break;
                            case Constants.OrderTradeType.S:
                                sb.Append("Sell");
                                OrderID = Constants.StatusPending;
                                break;
                            case Constants.OrderTradeType.SS:
                                sb.Append("Short Sell");
                                OrderID = Constants.StatusPending;
                                break;
                            case Constants.OrderTradeType.BM:
                                sb.Append("Buy" + "_Qty= ");
                                OrderID = Constants.StatusOrdered;
                                break;
                            case Constants.OrderTradeType.SM:
                                sb.Append("Sell" + "_Qty= ");
                                OrderID = Constants.StatusPending;
                                break;
                            case Constants.OrderTradeType.TSL:
                                break;
                            case Constants.OrderTradeType.BKT:
                                break;
                            case Constants.OrderTradeType.IgControl:
                                break;
                            case Constants.OrderTradeType.None:
                                break;
                        }
                        sb.Append(OrderType + "_Qty= ");
                        sb.Append(OrderDateTime + "_Qty= ");
                        if (OrderPriceType == Constants.OrderPriceType.Market)
                        {
                            sb.Append("Market");
                        }
                        else
                        {
                            float o = float.Parse(OrderPrice);
                            sb.Append("_Qty= " +
                                      "Price : " + (o) + "_Qty= ");
                        }
                        if (float.Parse(TriggerPrice) > 0)
                        {
                            float tprice = float.Parse(TriggerPrice);
                            tprice = tprice / 100;
                            sb.Append("_Qty= " +
                                      "Trigger Price : " + (tprice.ToString()) +
                                      "_Qty= ");
                        }

                        sb.Append("_Qty= " +
                                      "Exchange Code : " +
                                      "_Qty= ");

                        sb.Append("_Qty= " +
                                      "Client Code : " + CustomerID +
                                      "_Qty= ");

                        sb.Append("_Qty= " +
                                    "Login Name : " + S2KID +
                                    "_Qty= ");

                        if (GlobalStore.ActiveUserType == Constants.UserType.DNTExecutive)
                        {
                            sb.Append("_Qty= " +
                                      "Client Name : " + (GlobalStore.ActiveUserName)
                                      + "_Qty= ");
                        }
                        else if (CustomerName != null)
                        {
                            sb.Append("_Qty= " +
                                      "Client Name : " + (CustomerName)
                                      + "_Qty= ");
                        }

                        sb.Append("_Qty= " +
                                  "Error : " + (Error)
                                  + "_Qty= ");
                    }
                    #endregion
                }
                #endregion

                // Restoring the id here and in the catch means rendering never leaves the object
                // changed, whichever path is taken.
                OrderID = entryOrderId;
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // This catches failures from null fields and from float.Parse. It logs the stack
                // trace followed by the message.
                Logger.Logger.LogError(GeneralEvents.Reference, this,
                    "ToString() : " + ex.StackTrace + ex.Message);

                OrderID = entryOrderId;
                // Callers receive an empty string on any failure, with no partial text.
                return string.Empty;
            }
        }
    }
}
