/*
 * Static helpers that translate exchange names, order-type codes and text fields into the enum
 * values, labels and numbers the rest of the application uses, plus a few WPF helpers that act on
 * a control from any thread. Both CheckMarketStatusForOrder overloads map their input to an
 * exchange code and pass it to GetMarketStatusForOrder. That method, like GetMarketStatus, reads
 * the shared MarketData.MarketStatus map. Most methods log failures through
 * GlobalEvents.AddTraceEvent and then return a neutral default, such as false, None, Unknown, 0 or
 * an empty string, so callers must treat those defaults as "not recognised" as well as a real
 * value. MFFlexiSipDateFormat builds its result in the static list ut and returns that same list
 * on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO.Ports;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Globalization;
    using System.Management;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows.Ink;

    /// <summary>
    /// This class contains all the common use functions.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// To check the status of the MktStatus
        /// </summary>
        /// <param name="Segment"></param>
        /// <param name="longExchangeName"></param>
        /// <returns>if the order is allowed, true else false</returns>
        public static bool CheckMarketStatusForOrder(string Segment, string longExchangeName)
        {
            // Maps each long exchange name to its exchange code and leaves the decision to
            // GetMarketStatusForOrder. MCXSX resolves to the MCX currency code. Any other name,
            // including null, reaches the default and refuses the order.
            switch (longExchangeName)
            {
                case GlobalResources.BSEEquity:
                    return GetMarketStatusForOrder(Constants.ExCode.BseCash);
                case GlobalResources.NSEEquity:
                    return GetMarketStatusForOrder(Constants.ExCode.NseCash);
                case GlobalResources.BSEDerivatives:
                    return GetMarketStatusForOrder(Constants.ExCode.BseFNO);
                case GlobalResources.NSEDerivatives:
                    return GetMarketStatusForOrder(Constants.ExCode.NseFNO);
                case GlobalResources.MCX:
                    return GetMarketStatusForOrder(Constants.ExCode.MCX);
                case GlobalResources.NCDEX:
                    return GetMarketStatusForOrder(Constants.ExCode.NCDEX);
                case GlobalResources.NSECurrency:
                    return GetMarketStatusForOrder(Constants.ExCode.NSECURR);
                case GlobalResources.MCXSX:
                    return GetMarketStatusForOrder(Constants.ExCode.MCXCURR);
                // An exchange name that has no case here can never be allowed, whatever status
                // MarketData holds for it.
                default:
                    return false;
            }
        }

        /// <summary>
        /// To check the status of the MktStatus
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns>if the order is allowed, true else false</returns>
        public static bool CheckMarketStatusForOrder(Exchange exchange)
        {
            // Same mapping as the string overload, keyed by the Exchange enum instead. The two
            // switches must list the same exchanges so that both entry points allow orders under
            // the same conditions.
            switch (exchange)
            {
                case Exchange.NSE:
                    return GetMarketStatusForOrder(Constants.ExCode.NseCash);
                case Exchange.BSE:
                    return GetMarketStatusForOrder(Constants.ExCode.BseCash);
                case Exchange.NSEFO:
                    return GetMarketStatusForOrder(Constants.ExCode.NseFNO);
                case Exchange.BSEFO:
                    return GetMarketStatusForOrder(Constants.ExCode.BseFNO);
                case Exchange.MCX:
                    return GetMarketStatusForOrder(Constants.ExCode.MCX);
                case Exchange.NCDEX:
                    return GetMarketStatusForOrder(Constants.ExCode.NCDEX);
                case Exchange.NSECURR:
                    return GetMarketStatusForOrder(Constants.ExCode.NSECURR);
                case Exchange.MCXCURR:
                    return GetMarketStatusForOrder(Constants.ExCode.MCXCURR);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets the market sttaus for order.
        /// </summary>
        /// <param name="exchange">The exchange.</param>
        /// <returns>Current market status</returns>
        public static bool GetMarketStatusForOrder(Constants.ExCode exchange)
        {
            try
            {
                // A code with no entry in MarketData.MarketStatus counts as closed, so orders are
                // refused while no status is recorded for that exchange.
                if (MarketData.MarketStatus.ContainsKey(exchange))
                {
                    // Open allows every code. AHOpen allows only the NSE and BSE cash and F&O
                    // codes. PreOpen allows only the two cash codes. Any other status refuses the
                    // order. Example: MCX in AHOpen gives false, and NseFNO in PreOpen gives
                    // false.
                    switch (MarketData.MarketStatus[exchange])
                    {
                        case Constants.Status.AHOpen:
                            switch (exchange)
                            {
                                case Constants.ExCode.NseCash:
                                case Constants.ExCode.BseCash:
                                case Constants.ExCode.NseFNO:
                                case Constants.ExCode.BseFNO:
                                    return true;
                                default:
                                    return false;
                            }

                        case Constants.Status.Open:
                            return true;

                        // The derivative codes have no case in this inner switch, so in PreOpen
                        // they drop out of it to the return false below.
                        case Constants.Status.PreOpen:
                            switch (exchange)
                            {
                                case Constants.ExCode.NseCash:
                                case Constants.ExCode.BseCash:
                                    return true;
                            }

                            return false;

                        default:
                            return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (ArgumentNullException ane)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ane.ToString());
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return false;
        }

        /// <summary>
        /// To get the exchange status
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns>exchange Status</returns>
        public static Constants.Status GetMarketStatus(Constants.ExCode exchange)
        {
            try
            {
                // Unlike GetMarketStatusForOrder, this returns the stored status unchanged. A
                // missing code or a failed lookup gives Unknown.
                if (MarketData.MarketStatus.ContainsKey(exchange))
                {
                    return MarketData.MarketStatus[exchange];
                }
            }
            catch (ArgumentNullException ane)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ane.ToString());
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return Constants.Status.Unknown;
        }

        /// <summary>
        /// To get the Base Interval.
        /// </summary>
        /// <param name="graphKey">The graph key.</param>
        /// <returns>returns Day and Week</returns>
        public static string GetBaseInterval(GraphKey graphKey)
        {
            // Only the Daily data type gets its own interval string. Every other data type,
            // including any not listed, receives "1". A null graphKey throws here, since there is
            // no catch.
            switch (graphKey.DataType)
            {
                case Constants.GraphDataType.Graph:
                    return "1";

                case Constants.GraphDataType.Daily:
                    return "DWMYP";

                case Constants.GraphDataType.IntraDay:
                    return "1";

                case Constants.GraphDataType.OpenInterest:
                    return "1";

                case Constants.GraphDataType.Average:
                    return "1";

                default:
                    return "1";
            }
        }

        /// <summary>
        /// To Convert the given string to a DateTime format
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>converted Date</returns>
        public static DateTime ConvertToTime(string date)
        {
            try
            {
                // Starting from AssignMinDate keeps the result defined even if the parse throws;
                // the inner catch logs the error and the method still returns this value.
                DateTime dateTime = Constants.AssignMinDate;
                try
                {
                    // TryParseExact accepts only the patterns in Constants.DateFormats. With a
                    // null provider, the current culture supplies month names and separators. On
                    // failure it writes DateTime.MinValue to the out variable, which is why
                    // AssignMinDate is assigned again.
                    if (!DateTime.TryParseExact(date, Constants.DateFormats, null, DateTimeStyles.None, out dateTime))
                    {
                        dateTime = Constants.AssignMinDate;
                    }
                }
                catch (Exception e)
                {
                    GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, e.ToString());
                }

                return dateTime;
            }
            catch (ArgumentException ae)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ae.ToString());
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return Constants.AssignMinDate;
        }

        /// <summary>
        /// Gets the type of the order trade.
        /// </summary>
        /// <param name="orderTradeType">Type of the order trade.</param>
        /// <returns>Constants.OrderTradeType value</returns>
        public static Constants.OrderTradeType GetOrderTradeType(string orderTradeType)
        {
            // Matching uses the lowered text, so "BUY", "Buy" and "b" all give B. Unrecognised
            // text leaves None. ToLower is called before any check, so the argument must not be
            // null.
            Constants.OrderTradeType type = Constants.OrderTradeType.None;

            switch (orderTradeType.ToLower())
            {
                case "buy":
                case "b":
                    type = Constants.OrderTradeType.B;
                    break;

                case "sell":
                case "s":
                    type = Constants.OrderTradeType.S;
                    break;

                case "short sell":
                case "ss":
                    type = Constants.OrderTradeType.SS;
                    break;

                case "bm":
                    type = Constants.OrderTradeType.BM;
                    break;

                case "sm":
                    type = Constants.OrderTradeType.SM;
                    break;
            }

            return type;
        }

        /// <summary>
        /// To check whether the orderTradeType is SAM.
        /// </summary>
        /// <param name="orderTradeType">Type of the order trade.</param>
        /// <returns>true if it is SAM else false</returns>
        public static bool IsSAM(string orderTradeType)
        {
            // Either short-sell spelling, or the literal "sam", counts as SAM in any letter case.
            // Only the short-sell forms are known to GetOrderTradeType; "sam" has no case there.
            switch (orderTradeType.ToLower())
            {
                case "short sell":
                case "ss":
                case "sam":
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the type of the order trade.
        /// </summary>
        /// <param name="orderTradeType">Type of the order trade.</param>
        /// <returns>Original order trade type value assigned to orderTradeType</returns>
        public static string GetOrderTradeType(Constants.OrderTradeType orderTradeType)
        {
            // Inverse of the string overload: each of the five trade types maps to text that the
            // string overload reads back to the same value. Example: SS gives "Short Sell", which
            // lowers to "short sell" and parses back to SS. None and any other value give an empty
            // string.
            string type = string.Empty;
            switch (orderTradeType)
            {
                case Constants.OrderTradeType.B:
                    type = "B";
                    break;

                case Constants.OrderTradeType.S:
                    type = "S";
                    break;

                case Constants.OrderTradeType.SS:
                    type = "Short Sell";
                    break;

                case Constants.OrderTradeType.BM:
                    type = "BM";
                    break;

                case Constants.OrderTradeType.SM:
                    type = "SM";
                    break;
            }

            return type;
        }

        /// <summary>
        /// Gets the type of the adv order.
        /// </summary>
        /// <param name="advOrderType">Type of the adv order.</param>
        /// <returns>Constants.OrderTradeType Value</returns>
        public static Constants.OrderTradeType GetAdvOrderTradeType(string advOrderType)
        {
            // The comparison is exact and case-sensitive, so "tsl" or "BKT" give None.
            switch (advOrderType)
            {
                case "TSL":
                    return Constants.OrderTradeType.TSL;

                case "Bkt":
                    return Constants.OrderTradeType.BKT;

                default:
                    return Constants.OrderTradeType.None;
            }
        }

        /// <summary>
        /// Gets the type of the adv order.
        /// </summary>
        /// <param name="advOrderType">Type of the adv order.</param>
        /// <returns>Constants.NewOrderStatus value</returns>
        public static Constants.NewOrderStatus GetNewOrderStatus(string advOrderType)
        {
            // Uses the same two codes as GetAdvOrderTradeType. Anything else, including null, is
            // treated as a normal order.
            switch (advOrderType)
            {
                case "Bkt":
                    return Constants.NewOrderStatus.Bracket;

                case "TSL":
                    return Constants.NewOrderStatus.TSL;

                default:
                    return Constants.NewOrderStatus.Normal;
            }
        }

        /// <summary>
        /// Determines whether [is bool] [the specified data].
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>bool value</returns>
        public static bool IsBool(string data)
        {
            // TryParse accepts only "true" or "false" in any letter case, with surrounding
            // whitespace allowed. It leaves val false on failure, so "1", "yes", null and empty
            // text all read as false.
            bool val;
            bool.TryParse(data, out val);
            return val;
        }

        /// <summary>
        /// senid the BrowsableAttribute to the component and property
        /// </summary>
        /// <param name="component"></param>
        /// <param name="propertyName"></param>
        /// <param name="status"></param>
        public static void SetBrowsableAttribute(object component, string propertyName, bool status)
        {
            try
            {
                // Looks up the property by name among the component's property descriptors. An
                // unknown name gives null, and the method then does nothing.
                var descriptor = TypeDescriptor.GetProperties(component)[propertyName];
                if (descriptor != null)
                {
                    // BrowsableAttribute has no public setter, so its private field is written
                    // through reflection. This changes the attribute instance the descriptor
                    // returned. If the field or attribute cannot be found, the exception is logged
                    // and ignored.
                    var attribute = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
                    FieldInfo fieldInfo = attribute.GetType().GetField("browsable", BindingFlags.NonPublic | BindingFlags.Instance);
                    // The value is boxed, so Equals compares the stored flag with status by value,
                    // and the write happens only when they differ.
                    if (!fieldInfo.GetValue(attribute).Equals(status))
                        fieldInfo.SetValue(attribute, status);
                }
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }
        }

        /// <summary>
        /// senid the Focus to the control from send a delagate to the disptcher of the control.
        /// </summary>
        /// <param name="control"></param>
        public static void SetFocusForControl(Control control)
        {
            try
            {
                // A WPF control may only be touched on the thread that owns its dispatcher. From
                // another thread, the focus call is queued with BeginInvoke and runs later, so
                // this method returns before focus moves. An exception inside the queued call is
                // not caught by this try block.
                if (control.Dispatcher.Thread != Thread.CurrentThread)
                {
                    control.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        control.Focus();
                    }));
                }
                else
                {
                    // Already on the owning thread, so focus moves at once, before the method
                    // returns.
                    control.Focus();
                }
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, control.Name, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// To get the TT Current Time.
        /// </summary>
        /// <param name="currentDateTime">The current date time.</param>
        /// <returns>TT Time</returns>
        public static long GetAPITicks(DateTime currentDateTime)
        {
            // Counts milliseconds from a start moment fixed in the method to the given time. A
            // time earlier than that start yields a negative count.
            DateTime startDateTime = new DateTime();

            try
            {
                startDateTime = new DateTime(2016, 01, 01, 0, 00, 00);

                // Subtraction compares the raw tick values and ignores DateTime.Kind, so local and
                // UTC inputs are not converted to a common zone first.
                TimeSpan diff = currentDateTime - startDateTime;
                // Convert.ToInt64 rounds the fractional milliseconds to the nearest whole number,
                // with ties going to the even number.
                return Convert.ToInt64(diff.TotalMilliseconds);
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as 0, which looks the same as a time exactly
                // at the start moment.
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, currentDateTime, ex.Message + ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Sets the select all.
        /// </summary>
        /// <param name="textBox">The text box.</param>
        public static void SetSelectAll(TextBox textBox)
        {
            try
            {
                // Same dispatcher check as SetFocusForControl. From a foreign thread, SelectAll is
                // queued and happens after this call returns.
                if (textBox.Dispatcher.Thread != Thread.CurrentThread)
                {
                    textBox.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        textBox.SelectAll();
                    }));
                }
                else
                {
                    textBox.SelectAll();
                }
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, textBox.Name, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// To set the visiblity for control
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="status"></param>
        public static void SetVisibilityForControl(Control ctrl, bool status)
        {
            try
            {
                // The same visibility choice appears twice: once inside the queued delegate for
                // calls from other threads, and once inline for the owning thread. Both branches
                // must stay identical.
                if (ctrl.Dispatcher.Thread != Thread.CurrentThread)
                {
                    ctrl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        if (status)
                        {
                            ctrl.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            // Collapsed, rather than Hidden, also gives up the control's layout
                            // space, so neighbouring elements move into it.
                            ctrl.Visibility = Visibility.Collapsed;
                        }
                    }));
                }
                else
                {
                    if (status)
                    {
                        ctrl.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ctrl.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                // The control's name goes into the trace entry so the failing control can be
                // identified in the log.
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, ctrl.Name, ex.Message + ex.StackTrace);
            }
        }

        #region Extra Functions

        /// <summary>
        /// To convert the given int value to single
        /// </summary>
        /// <param name="param"></param>
        /// <returns>single format of param</returns>
        public static float ConvertToSingle(int param)
        {
            // Convert.ToSingle widens the int directly. A float holds integers exactly only up to
            // 16,777,216 in magnitude, so 16,777,217, for example, comes back as 16,777,216. The
            // catch blocks retry through text parsing and leave 0 if that also fails.
            float data = 0;
            try
            {
                data = Convert.ToSingle(param);
            }
            catch (InvalidCastException)
            {
                Single.TryParse(param.ToString(), out data);
            }
            catch (Exception)
            {
                Single.TryParse(param.ToString(), out data);
            }

            return data;
        }

        /// <summary>
        /// To convert the given string value to single
        /// </summary>
        /// <param name="param"></param>
        /// <returns>single format of param</returns>
        public static float ConvertToSingle(string param)
        {
            float data = 0;
            try
            {
                // Convert.ToSingle parses with the current culture, so the decimal separator
                // depends on machine settings, and a null string gives 0. Text that is not a
                // number throws FormatException. The general catch handles it, and TryParse then
                // fails too and leaves 0.
                data = Convert.ToSingle(param);
            }
            catch (InvalidCastException)
            {
                Single.TryParse(param.ToString(), out data);
            }
            catch (Exception)
            {
                Single.TryParse(param, out data);
            }

            return data;
        }

        /// <summary>
        /// Gets the rgb.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>single RGB</returns>
        public static byte GetRGB(string data)
        {
            // Parses hex text into one byte. Example: "FF" gives 255 and "1A" gives 26. A "#" or
            // "0x" prefix, a value above FF, or a null string throws, and nothing here catches it.
            return byte.Parse(data, System.Globalization.NumberStyles.AllowHexSpecifier);
        }

        /// <summary>
        /// Gets the correct FNO script name.
        /// </summary>
        /// <param name="scripname">The scripname.</param>
        /// <returns>corrected fno script name</returns>
        public static string GetCorrectFNOScripName(string scripname)
        {
            try
            {
                // Takes the second space-separated token as a date, read by Convert.ToDateTime
                // with the current culture. It then formats that date as a two-digit year followed
                // by the abbreviated month name.
                DateTime optionDate = Convert.ToDateTime(scripname.Split(' ')[1]);
                string optionDateString = optionDate.ToString("yyMMM");
                // Replace swaps every occurrence of that token in the name, not only the second
                // word. A name with fewer than two tokens, or a second token that is not a date,
                // reaches the catch and yields an empty string.
                return scripname.Replace(scripname.Split(' ')[1], optionDateString);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Set the price proper datatype
        /// </summary>
        /// <param name="price">The price.</param>
        /// <param name="digits">The digits.</param>
        /// <returns>convert string valu to int</returns>
        public static int SetPriceToInt(string price, int digits)
        {
            try
            {
                // The multiplier is built as text: "10" padded with zeros to digits+1 characters.
                // Digits 2 gives "100" and digits 4 gives "10000". For digits 0 or -1, PadRight
                // leaves "10", so the multiplier is 10.
                string padex = "10";
                digits = digits + 1;
                string padexValue = padex.PadRight(digits, '0');
                // decimal.Parse uses the current culture for the separator. Decimal arithmetic
                // keeps the scaled price exact before the cast.
                decimal convertedValue = decimal.Parse(price);
                int doubleVal = int.Parse(padexValue);
                convertedValue = convertedValue * doubleVal;
                // The cast truncates toward zero. Example: price "123.456" with digits 2 scales to
                // 12345.6 and becomes 12345, and "-1.239" becomes -123.
                return (int)convertedValue;
            }
            catch (Exception)
            {
                // Unparsable prices, digit counts whose multiplier exceeds int range, and products
                // beyond int range all return 0. A caller cannot tell these apart from a real zero
                // price.
                return 0;
            }
        }

        /// <summary>
        /// To get the IntrumentType.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Original iinstrument type</returns>
        public static string GetInstType(string type)
        {
            try
            {
                // Enum.Parse ignores case, so "eq" and "EQ" both give EQ. It also accepts numeric
                // text, which may hold a value with no member. Text that names no member throws,
                // is logged, and yields an empty string.
                Constants.InstrumentType instrumentType = (Constants.InstrumentType)Enum.Parse(typeof(Constants.InstrumentType), type, true);

                string instType = string.Empty;
                // CM reads as Futures, CC as Option and MM as Currency. A parsed member or numeric
                // value without a case here gives an empty string.
                switch (instrumentType)
                {
                    case Constants.InstrumentType.EQ:
                        instType = "Equity";
                        break;

                    case Constants.InstrumentType.CM:
                        instType = "Futures";
                        break;

                    case Constants.InstrumentType.CC:
                        instType = "Option";
                        break;

                    case Constants.InstrumentType.MM:
                        instType = "Currency";
                        break;

                    default:
                        instType = string.Empty;
                        break;
                }

                return instType;
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// To get the CallValidity.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Constants.Calivalidity value assigned to type and converted to string</returns>
        public static string GetCallValidity(string type)
        {
            try
            {
                // The text is read as an integer and cast to CallValidity without a range check.
                // ToString then gives the member name, or just the digits when no member has that
                // value. Null text converts to 0, and non-numeric text is logged and yields an
                // empty string.
                Constants.CallValidity callValidity = (Constants.CallValidity)Convert.ToInt32(type);
                return callValidity.ToString();
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// To get the OrderTypeDesc.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Constants.Order TradeType Desc value assigned to type</returns>
        public static string GetOrderTypeDesc(string type)
        {
            try
            {
                // Parses the short code case-insensitively and returns its label. These labels are
                // the ones GetOrderTradeTypeFromDesc reads back, so code and label round-trip for
                // B, S, SS, BM and SM.
                Constants.OrderTradeType orderTradeType = (Constants.OrderTradeType)Enum.Parse(typeof(Constants.OrderTradeType), type, true);

                string orderTypeDesc = string.Empty;
                switch (orderTradeType)
                {
                    case Constants.OrderTradeType.B:
                        orderTypeDesc = "Buy";
                        break;

                    case Constants.OrderTradeType.S:
                        orderTypeDesc = "Sell";
                        break;

                    case Constants.OrderTradeType.SS:
                        orderTypeDesc = "Short Sell";
                        break;

                    case Constants.OrderTradeType.BM:
                        orderTypeDesc = "Buy M";
                        break;

                    case Constants.OrderTradeType.SM:
                        orderTypeDesc = "Sell M";
                        break;

                    default:
                        orderTypeDesc = string.Empty;
                        break;
                }

                return orderTypeDesc;
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// To get the OrderTypeDesc.
        /// </summary>
        /// <param name="orderInfo">The order info.</param>
        /// <returns>Constants.Order TradeType string value assigned to type</returns>
        public static string GetOrderTypeDesc(OrderInfo orderInfo)
        {
            try
            {
                // The trade type is turned into text and parsed case-insensitively. Text that
                // names no member is logged and gives an empty string.
                Constants.OrderTradeType orderTradeType = (Constants.OrderTradeType)Enum.Parse(typeof(Constants.OrderTradeType), orderInfo.OrderTradeType.ToString(), true);

                string orderTypeDesc = string.Empty;
                switch (orderTradeType)
                {
                    case Constants.OrderTradeType.B:
                        // ProductType is compared as text with the EMF name, and the comparison is
                        // case-sensitive. Only plain buy and sell get the cost-reduction wording;
                        // SS, BM and SM read the same for every product.
                        if (orderInfo.ProductType == ProductType.EMF.ToString())
                        {
                            orderTypeDesc = "Buy for Cost Reduction";
                        }
                        else
                        {
                            orderTypeDesc = "Buy";
                        }

                        break;

                    case Constants.OrderTradeType.S:
                        if (orderInfo.ProductType == ProductType.EMF.ToString())
                        {
                            orderTypeDesc = "Sell for Cost Reduction";
                        }
                        else
                        {
                            orderTypeDesc = "Sell";
                        }

                        break;

                    case Constants.OrderTradeType.SS:
                        orderTypeDesc = "Short Sell";
                        break;

                    case Constants.OrderTradeType.BM:
                        orderTypeDesc = "Buy M";
                        break;

                    case Constants.OrderTradeType.SM:
                        orderTypeDesc = "Sell M";
                        break;

                    default:
                        orderTypeDesc = string.Empty;
                        break;
                }

                return orderTypeDesc;
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// To get the OrderTypeDescNew.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>OrderTradeTypeNew string value assigned to type</returns>
        public static string GetOrderTypeDescNew(OrderTradeTypeNew type)
        {
            try
            {
                string orderTypeDesc = string.Empty;
                // Works on the combined enum, where the cost-reduction variants are their own
                // members rather than a product check. BMP and SMP, which GetBuySellType produces
                // for BigTradePlus, have no case here and come back empty.
                switch (type)
                {
                    case OrderTradeTypeNew.B:
                        orderTypeDesc = "Buy";
                        break;

                    case OrderTradeTypeNew.S:
                        orderTypeDesc = "Sell";
                        break;

                    case OrderTradeTypeNew.SS:
                        orderTypeDesc = "Short Sell";
                        break;

                    case OrderTradeTypeNew.BM:
                        orderTypeDesc = "Buy M";
                        break;

                    case OrderTradeTypeNew.SM:
                        orderTypeDesc = "Sell M";
                        break;

                    case OrderTradeTypeNew.EMFB:
                        orderTypeDesc = "Buy for Cost Reduction";
                        break;

                    case OrderTradeTypeNew.EMFS:
                        orderTypeDesc = "Sell for Cost Reduction";
                        break;

                    default:
                        orderTypeDesc = string.Empty;
                        break;
                }

                return orderTypeDesc;
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// To get the OrderTradeTypeNew.
        /// </summary>
        /// <param name="buySell">The buy sell.</param>
        /// <param name="productType">The product type.</param>
        /// <returns>OrderTradeTypeNew value</returns>
        public static OrderTradeTypeNew GetBuySellType(BuySellType buySell, ProductType productType)
        {
            // Starts from B, so a product type outside the four cases yields a plain buy whatever
            // buySell says.
            OrderTradeTypeNew orderTradeTypeNew = OrderTradeTypeNew.B;

            // Within each product, any buySell other than B counts as a sell. Example: EMF with S
            // gives EMFS, and BigTrade with S gives SM.
            switch (productType)
            {
                case ProductType.Investment:
                    if (buySell == BuySellType.B)
                    {
                        orderTradeTypeNew = OrderTradeTypeNew.B;
                    }
                    else
                    {
                        orderTradeTypeNew = OrderTradeTypeNew.S;
                    }

                    break;
                case ProductType.BigTrade:
                    if (buySell == BuySellType.B)
                    {
                        orderTradeTypeNew = OrderTradeTypeNew.BM;
                    }
                    else
                    {
                        orderTradeTypeNew = OrderTradeTypeNew.SM;
                    }

                    break;

                case ProductType.BigTradePlus:
                    if (buySell == BuySellType.B)
                    {
                        orderTradeTypeNew = OrderTradeTypeNew.BMP;
                    }
                    else
                    {
                        orderTradeTypeNew = OrderTradeTypeNew.SMP;
                    }

                    break;

                case ProductType.EMF:
                    if (buySell == BuySellType.B)
                    {
                        orderTradeTypeNew = OrderTradeTypeNew.EMFB;
                    }
                    else
                    {
                        orderTradeTypeNew = OrderTradeTypeNew.EMFS;
                    }

                    break;
            }

            return orderTradeTypeNew;
        }

        /// <summary>
        /// To get the CloseCallType.
        /// </summary>
        /// <param name="closeCallType">Type of the close call.</param>
        /// <returns>Constants.CloseCallType value</returns>
        public static string GetCloseCallType(string closeCallType)
        {
            try
            {
                // Zero means there is no close call and gives an empty string. Any other integer
                // is cast and named, or shown as digits when no member has that value. Null
                // converts to 0; unparsable text also gives an empty string, with no trace entry.
                if (Convert.ToInt32(closeCallType) != 0)
                {
                    return ((Constants.CloseCallType)Convert.ToInt32(closeCallType)).ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the type of the order trade from desc.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Constants.Order TradeType value assigned to type</returns>
        public static Constants.OrderTradeType GetOrderTradeTypeFromDesc(string type)
        {
            try
            {
                Constants.OrderTradeType orderTradeType;
                // Matching is exact and case-sensitive against the labels produced by
                // GetOrderTypeDesc, so "buy" or a cost-reduction label gives None. A null string
                // goes to the default rather than throwing.
                switch (type)
                {
                    case "Buy":
                        orderTradeType = Constants.OrderTradeType.B;
                        break;

                    case "Sell":
                        orderTradeType = Constants.OrderTradeType.S;
                        break;

                    case "Short Sell":
                        orderTradeType = Constants.OrderTradeType.SS;
                        break;

                    case "Buy M":
                        orderTradeType = Constants.OrderTradeType.BM;
                        break;

                    case "Sell M":
                        orderTradeType = Constants.OrderTradeType.SM;
                        break;

                    default:
                        orderTradeType = Constants.OrderTradeType.None;
                        break;
                }

                return orderTradeType;
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
            }

            return Constants.OrderTradeType.None;
        }

        /// <summary>
        /// Gets the rec type from user type.
        /// </summary>
        /// <param name="userType">Type of the user.</param>
        /// <returns>Constants.userType Values</returns>
        public static Constants.ReceiverTypes GetRecTypeFromUserType(Constants.UserType userType)
        {
            // Unknown and any user type not listed both yield All.
            switch (userType)
            {
                case Constants.UserType.Unknown:
                    return Constants.ReceiverTypes.All;

                case Constants.UserType.Normal:
                    return Constants.ReceiverTypes.Normal;

                case Constants.UserType.PowerBroker:
                    return Constants.ReceiverTypes.PB;

                case Constants.UserType.DNTExecutive:
                    return Constants.ReceiverTypes.DNT;

                default:
                    return Constants.ReceiverTypes.All;
            }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>converted order message</returns>
        public static string GetMessage(Constants.TradeRequestTranCode code)
        {
            string message = string.Empty;

            // Only the four messenger buy/sell and square-off codes have text; every other code
            // returns an empty string.
            switch (code)
            {
                case Constants.TradeRequestTranCode.MessengerBuySellMsgCallReceived:
                    message = "Trade Call Received";
                    break;

                case Constants.TradeRequestTranCode.MessengerBuySellMsgCallSent:
                    message = "Trade Call Sent";
                    break;

                case Constants.TradeRequestTranCode.MessengerSqOffMsgReceived:
                    message = "Close Call Received";
                    break;

                case Constants.TradeRequestTranCode.MessengerSqOffMsgSent:
                    message = "Close Call Sent";
                    break;
            }

            return message;
        }

        /// <summary>
        /// To get the MF FlexiSIP Dates.
        /// </summary>
        /// <returns>The flexible SIP.</returns>
        private static List<string> ut = new List<string>();

        /// <summary>
        /// Builds a list of "day-month-year" strings from the start date in mffsMonth. It first
        /// adds the days after the start day up to day 27 in the start month. It then adds days 1
        /// up to the start day, capped at 27, in the following month, taking month names in the
        /// order of sMonth.
        /// </summary>
        public static List<string> MFFlexiSipDateFormat()
        {
            try
            {
                ArrayList monthArray = new ArrayList();
                monthArray.AddRange(sMonth);
                // mffsMonth must hold day, month and year separated by hyphens, with the month
                // spelled exactly as in sMonth. A missing part or a non-numeric day throws before
                // the Clear. The catch then returns ut still holding the previous call's dates.
                string[] aryDate = mffsMonth.Split('-');
                string month = aryDate[1];
                int count = Convert.ToInt32(aryDate[0]);
                int monthCount = count;
                string currentmonth = aryDate[1];
                string year = aryDate[2];
                string monthNext = string.Empty;
                // ut is a static list shared by every call. It is cleared and refilled here and
                // the same instance is returned, so a list a caller kept from an earlier call
                // changes as well.
                ut.Clear();
                for (int i = 0; i <= 30; i++)
                {
                    // Example with start day 25 in month M of year Y: the first two passes add
                    // 26-M-Y and 27-M-Y. Count then equals 27, so the third pass moves on to the
                    // next month.
                    if (count <= 26)
                    {
                        count = count + 1;
                        // Contains keeps each date string at most once in the list.
                        if (!ut.Contains(count.ToString() + "-" + month + "-" + year.ToString()))
                            ut.Add(count.ToString() + "-" + month + "-" + year.ToString());
                    }
                    else
                    {
                        // Wrapping from the last entry of sMonth to the first takes the following
                        // year from Constants.ExchangeTime plus one, not from the parsed year.
                        if (monthArray.IndexOf(month) == monthArray.Count - 1)
                        {
                            month = monthArray[0].ToString();
                            monthNext = (Constants.ExchangeTime.Year + 1).ToString();
                        }
                        else
                        {
                            // IndexOf compares month names exactly, so a month not found in sMonth
                            // gives -1 and the next month becomes the first entry of sMonth.
                            month = monthArray[monthArray.IndexOf(month) + 1].ToString();
                        }

                        // Continuing the example, this adds 1-N-Y through 25-N-Y, where N is the
                        // next month. A start day above 26 skips the first phase and adds days 1
                        // to 27 of the next month.
                        for (int j = 1; j <= monthCount; j++)
                        {
                            if (j <= 27)
                            {
                                // The year for these dates follows the start month. If that month
                                // is the last entry in sMonth, they use the exchange year plus
                                // one; otherwise they use the year parsed from mffsMonth.
                                if (monthArray.IndexOf(currentmonth) == monthArray.Count - 1)
                                {
                                    monthNext = (Constants.ExchangeTime.Year + 1).ToString();
                                    if (!ut.Contains(j.ToString() + "-" + month + "-" + monthNext.ToString()))
                                        ut.Add(j.ToString() + "-" + month + "-" + monthNext.ToString());
                                }
                                else
                                {
                                    if (!ut.Contains(j.ToString() + "-" + month + "-" + year.ToString()))
                                        ut.Add(j.ToString() + "-" + month + "-" + year.ToString());
                                }
                            }
                        }

                        // Breaking here ends the outer loop as soon as the next month's dates are
                        // written.
                        break;
                    }
                }

                return ut;
            }
            catch (Exception ex)
            {
                GlobalEvents.AddTraceEvent(GeneralEvents.Reference, null, ex.ToString());
                return ut;
            }
        }

        #endregion
    }
}
