/*
 * Builds the header record that goes with an order report. The fields it fills are a session
 * identifier, fixed source and tag letters, an exchange letter, a numeric message id, and a
 * "received by" string. One method picks the values by checking three things in turn: whether the
 * order goes on the exchange route, whether it is a COML advance order, and finally its order
 * type. Several cases also read the current NSE or BSE market status and the logged-in user type.
 * Any exception is written to the log and turns into a null return, so callers must check the
 * result before using it.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.OrderServices
{
    
    
    public static partial class OrderServiceUtility
    {
       
        /// <summary>
        /// Each branch stores the message id as the decimal text of an int; for example, 0x708
        /// becomes "1800". ReportReceivedBy is then usually that id followed by the exchange
        /// letter. The first branch that matches returns, so the order of the checks sets which ids
        /// win. A header can also come back with only the common fields set. This happens for an
        /// exchange not listed in a switch, or an order type other than Regular, Limit or SL. A
        /// null order, or any other exception inside the try, leads to a null return.
        /// </summary>
        private static OrderReportHeader BuildOrderHeader(bool isAdvanceOrder, IOrder order, bool isExchangeRoute)
        {
            OrderReportHeader header;
            // One scratch int is reused for every numeric id before it is turned into text.
            int num;
            try
            {
                // These four common fields are set before any branching, so they are filled even
                // on the paths that set nothing else.
                header = new OrderReportHeader();
                header.TMID = Constants.SessionID.ToString();
                header.UserType = "T";
                header.Src = "W";
                header.Tag = "W";
                // The exchange route takes priority over the advance-order and order-type checks.
                // BSEFAO and BSECD have no case here, so on this route they fall through to the
                // checks below.
                if (isExchangeRoute)
                {
                    switch (order.Exchange)
                    {
                        case Exchange.NSE:
                            header.ExID = "R";
                            // For example, NSE gives ExMsgID "1800" and ReportReceivedBy "1800R".
                            // BSE gives "1802C", MCX "1801M" and NCDEX "1803Q".
                            num = 0x708;
                            header.ExMsgID = num.ToString();
                            header.ReportReceivedBy = header.ExMsgID + header.ExID;
                            return header;

                        case Exchange.BSE:
                            header.ExID = "C";
                            num = 0x70a;
                            header.ExMsgID = num.ToString();
                            header.ReportReceivedBy = header.ExMsgID + header.ExID;
                            return header;

                        case Exchange.MCX:
                            header.ExID = "M";
                            num = 0x709;
                            header.ExMsgID = num.ToString();
                            header.ReportReceivedBy = header.ExMsgID + header.ExID;
                            return header;

                        case Exchange.NCDEX:
                            header.ExID = "Q";
                            num = 0x70b;
                            header.ExMsgID = num.ToString();
                            header.ReportReceivedBy = header.ExMsgID + header.ExID;
                            return header;

                        case Exchange.NSEFAO:
                            header.ExID = "X";
                            num = 0x70c;
                            header.ExMsgID = num.ToString();
                            // Only NSEFAO and NSECD on this route add the user nick. When UserNick
                            // equals "RBISPEED", "1804X" becomes "1804XRBISPEED"; any other nick
                            // leaves "1804X".
                            header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                            return header;

                        case Exchange.NSECD:
                            header.ExID = "D";
                            num = 0x70d;
                            header.ExMsgID = num.ToString();
                            header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                            return header;
                    }
                }
                // Advance orders use this table only when AdvOrderType is COML. Any other advance
                // type drops through to the order-type switch, as if the order were not an advance
                // order.
                if (isAdvanceOrder)
                {
                    if (order.AdvOrderType == AdvOrderType.COML)
                    {
                        // This uses the same ids as the exchange-route table, from 1800 to 1805,
                        // and adds BSEFAO (1806, "E") and BSECD (1807, "G"). Unlike the route
                        // table, every case here applies the "RBISPEED" nick suffix.
                        switch (order.Exchange)
                        {
                            case Exchange.NSE:
                                header.ExID = "R";
                                num = 0x708;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                                return header;

                            case Exchange.BSE:
                                header.ExID = "C";
                                num = 0x70a;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                                return header;

                            case Exchange.MCX:
                                header.ExID = "M";
                                num = 0x709;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                                return header;

                            case Exchange.NCDEX:
                                header.ExID = "Q";
                                num = 0x70b;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                                return header;

                            case Exchange.NSEFAO:
                                header.ExID = "X";
                                num = 0x70c;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                                return header;

                            case Exchange.NSECD:
                                header.ExID = "D";
                                num = 0x70d;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                                return header;

                            case Exchange.BSEFAO:
                                header.ExID = "E";
                                num = 0x70e;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                                return header;

                            case Exchange.BSECD:
                                header.ExID = "G";
                                num = 0x70f;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = (header.ExMsgID + header.ExID) + ((order.UserNick == "RBISPEED") ? ("" + order.UserNick) : string.Empty);
                                return header;

                            // A COML advance order on an unlisted exchange returns at once. It
                            // never reaches the order-type switch, so ExID and ExMsgID stay unset.
                            default:
                                return header;
                        }
                    }
                }
                // Each exchange gets one id per order type, and the ids rise by one from Regular
                // to Limit to SL. For example, MCX gives 1200, 1201 and 1202, and NSEFAO gives
                // 1400, 1401 and 1402.
                OrderType orderType = order.OrderType;
                switch (orderType)
                {
                    case OrderType.Regular:
                        // This ExID is always overwritten by the exchange case below. For an
                        // exchange not listed there, it is the only exchange field left set.
                        header.ExID = "R";
                        switch (order.Exchange)
                        {
                            case Exchange.NSE:
                                header.ExID = "R";
                                // The NSE market status is read from shared market data at call
                                // time. The same order can therefore get different ids depending
                                // on when the header is built.
                                if (MarketData.MarketStatus[Constants.ExCode.NSE] == Constants.Status.Open)
                                {
                                    // When NSE is open, a Regular order gets "1105" and
                                    // ReportReceivedBy "1105R".
                                    num = 0x451;
                                    header.ExMsgID = num.ToString();
                                    num = 0x451;
                                    header.ReportReceivedBy = num.ToString() + "R";
                                    // Only the Trader user type keeps ExID as "R". SL, SB and any
                                    // other user type get "SCLNR". ReportReceivedBy keeps its "R"
                                    // suffix either way.
                                    switch (Utils.GetUserType())
                                    {
                                        case Constants.User.Trader:
                                            header.ExID = "R";
                                            break;

                                        case Constants.User.SL:
                                        case Constants.User.SB:
                                            header.ExID = "SCLNR";
                                            break;

                                        default:
                                            header.ExID = "SCLNR";
                                            break;
                                    }
                                    // This break leaves only the exchange switch. The break after
                                    // the exchange switch then leaves the order-type switch, and
                                    // the header is returned at the end of the try.
                                    break;
                                }
                                // When NSE is not open, a Regular order gets "1100" and
                                // ReportReceivedBy "1100R".
                                num = 0x44c;
                                header.ExMsgID = num.ToString();
                                num = 0x44c;
                                header.ReportReceivedBy = num.ToString() + "R";
                                // ExID is replaced by the market-status string for the exchange.
                                // This happens only in this Regular, NSE, not-open case; the Limit
                                // and SL cases keep "R".
                                header.ExID = Utils.GetMarketStatusString(order.Exchange);
                                break;

                            case Exchange.BSE:
                                header.ExID = "C";
                                // The BSE status sets the id: open gives "1305C", otherwise
                                // "1300C". The ExID stays "C" in both cases.
                                if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Open)
                                {
                                    num = 0x519;
                                    header.ExMsgID = num.ToString();
                                    num = 0x519;
                                    header.ReportReceivedBy = num.ToString() + "C";
                                    return header;
                                }
                                num = 0x514;
                                header.ExMsgID = num.ToString();
                                num = 0x514;
                                header.ReportReceivedBy = num.ToString() + "C";
                                return header;

                            // MCX and NCDEX do not check market status. They always use 1200 with
                            // "M" and 1700 with "Q".
                            case Exchange.MCX:
                                header.ExID = "M";
                                num = 0x4b0;
                                header.ExMsgID = num.ToString();
                                num = 0x4b0;
                                header.ReportReceivedBy = num.ToString() + "M";
                                return header;

                            case Exchange.NCDEX:
                                header.ExID = "Q";
                                num = 0x6a4;
                                header.ExMsgID = num.ToString();
                                num = 0x6a4;
                                header.ReportReceivedBy = num.ToString() + "Q";
                                return header;

                            // For NSEFAO, NSECD, BSEFAO and BSECD, ReportReceivedBy is the literal
                            // "XR" whatever the exchange. Only ExID and ExMsgID tell these four
                            // apart: 1400 "X", 1500 "D", 1251 "E" and 1280 "G".
                            case Exchange.NSEFAO:
                                header.ExID = "X";
                                num = 0x578;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                return header;

                            case Exchange.NSECD:
                                header.ExID = "D";
                                num = 0x5dc;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                return header;

                            case Exchange.BSEFAO:
                                header.ExID = "E";
                                num = 0x4e3;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                return header;

                            case Exchange.BSECD:
                                header.ExID = "G";
                                num = 0x500;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                return header;
                        }
                        // Reached from the NSE case, or when the exchange matches no case. ExID
                        // then stays "R" and ExMsgID stays unset.
                        break;

                    // Limit has the same structure as Regular, with each id one higher. The cases
                    // end with break rather than return, and all of them reach the shared return
                    // at the end of the try.
                    case OrderType.Limit:
                        switch (order.Exchange)
                        {
                            case Exchange.NSE:
                                header.ExID = "R";
                                // NSE open gives "1106R", with the same user-type rule for ExID;
                                // otherwise it gives "1101R". The ExID stays "R" when NSE is not
                                // open.
                                if (MarketData.MarketStatus[Constants.ExCode.NSE] == Constants.Status.Open)
                                {
                                    num = 0x452;
                                    header.ExMsgID = num.ToString();
                                    num = 0x452;
                                    header.ReportReceivedBy = num.ToString() + "R";
                                    switch (Utils.GetUserType())
                                    {
                                        case Constants.User.Trader:
                                            header.ExID = "R";
                                            break;

                                        case Constants.User.SL:
                                        case Constants.User.SB:
                                            header.ExID = "SCLNR";
                                            break;

                                        default:
                                            header.ExID = "SCLNR";
                                            break;
                                    }
                                    // This break leaves the exchange switch early, skipping the
                                    // lines below for the not-open case. It does not reach the
                                    // enclosing switch on order type.
                                    break;
                                }
                                // This case is reached only when NSE is not open, because the open
                                // case has already broken out of the switch.
                                num = 0x44d;
                                header.ExMsgID = num.ToString();
                                num = 0x44d;
                                header.ReportReceivedBy = num.ToString() + "R";
                                break;

                            // BSE uses an if/else instead of an early return: open gives "1306C",
                            // otherwise "1301C".
                            case Exchange.BSE:
                                header.ExID = "C";
                                if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Open)
                                {
                                    num = 0x51a;
                                    header.ExMsgID = num.ToString();
                                    num = 0x51a;
                                    header.ReportReceivedBy = num.ToString() + "C";
                                }
                                else
                                {
                                    num = 0x515;
                                    header.ExMsgID = num.ToString();
                                    num = 0x515;
                                    header.ReportReceivedBy = num.ToString() + "C";
                                }
                                break;

                            // MCX 1201 "M" and NCDEX 1701 "Q" keep the exchange-letter suffix. The
                            // four derivative exchanges below (1401, 1501, 1252, 1281) use "XR".
                            case Exchange.MCX:
                                header.ExID = "M";
                                num = 0x4b1;
                                header.ExMsgID = num.ToString();
                                num = 0x4b1;
                                header.ReportReceivedBy = num.ToString() + "M";
                                break;

                            case Exchange.NCDEX:
                                header.ExID = "Q";
                                num = 0x6a5;
                                header.ExMsgID = num.ToString();
                                num = 0x6a5;
                                header.ReportReceivedBy = num.ToString() + "Q";
                                break;

                            case Exchange.NSEFAO:
                                header.ExID = "X";
                                num = 0x579;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                break;

                            case Exchange.NSECD:
                                header.ExID = "D";
                                num = 0x5dd;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                break;

                            case Exchange.BSEFAO:
                                header.ExID = "E";
                                num = 0x4e4;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                break;

                            case Exchange.BSECD:
                                header.ExID = "G";
                                num = 0x501;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                break;
                        }
                        // For a Limit order on an exchange not listed, ExMsgID, ExID and
                        // ReportReceivedBy stay unset. Regular sets ExID to "R" first, but Limit
                        // does not.
                        break;

                    // SL, in the order-type sense, has the same structure with each id two above
                    // Regular. Most cases return directly.
                    case OrderType.SL:
                        switch (order.Exchange)
                        {
                            case Exchange.NSE:
                                header.ExID = "R";
                                // NSE open gives "1107R" and applies the user-type rule, then
                                // breaks to the final return. Otherwise it gives "1102R" with ExID
                                // "R".
                                if (MarketData.MarketStatus[Constants.ExCode.NSE] == Constants.Status.Open)
                                {
                                    num = 0x453;
                                    header.ExMsgID = num.ToString();
                                    num = 0x453;
                                    header.ReportReceivedBy = num.ToString() + "R";
                                    switch (Utils.GetUserType())
                                    {
                                        case Constants.User.Trader:
                                            header.ExID = "R";
                                            break;

                                        case Constants.User.SL:
                                        case Constants.User.SB:
                                            header.ExID = "SCLNR";
                                            break;

                                        default:
                                            header.ExID = "SCLNR";
                                            break;
                                    }
                                    break;
                                }
                                num = 0x44e;
                                header.ExMsgID = num.ToString();
                                num = 0x44e;
                                header.ReportReceivedBy = num.ToString() + "R";
                                return header;

                            // BSE open gives "1307C", otherwise "1302C".
                            case Exchange.BSE:
                                header.ExID = "C";
                                if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Open)
                                {
                                    num = 0x51b;
                                    header.ExMsgID = num.ToString();
                                    num = 0x51b;
                                    header.ReportReceivedBy = num.ToString() + "C";
                                    return header;
                                }
                                num = 0x516;
                                header.ExMsgID = num.ToString();
                                num = 0x516;
                                header.ReportReceivedBy = num.ToString() + "C";
                                return header;

                            // MCX gives 1202 with "M" and NCDEX gives 1702 with "Q".
                            case Exchange.MCX:
                                header.ExID = "M";
                                num = 0x4b2;
                                header.ExMsgID = num.ToString();
                                num = 0x4b2;
                                header.ReportReceivedBy = num.ToString() + "M";
                                return header;

                            case Exchange.NCDEX:
                                header.ExID = "Q";
                                num = 0x6a6;
                                header.ExMsgID = num.ToString();
                                num = 0x6a6;
                                header.ReportReceivedBy = num.ToString() + "Q";
                                return header;

                            // NSEFAO 1402 "X", NSECD 1502 "D" and BSEFAO 1253 "E" all report as
                            // "XR".
                            case Exchange.NSEFAO:
                                header.ExID = "X";
                                num = 0x57a;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                return header;

                            case Exchange.NSECD:
                                header.ExID = "D";
                                num = 0x5de;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                return header;

                            case Exchange.BSEFAO:
                                header.ExID = "E";
                                num = 0x4e5;
                                header.ExMsgID = num.ToString();
                                header.ReportReceivedBy = "XR";
                                return header;

                            case Exchange.BSECD:
                                header.ExID = "G";
                                // The field order differs from the other cases here, but the
                                // result is the same pattern: ExID "G", ExMsgID "1282",
                                // ReportReceivedBy "XR".
                                header.ReportReceivedBy = "XR";
                                num = 0x502;
                                header.ExMsgID = num.ToString();
                                return header;
                        }
                        break;
                }
                // This is the shared exit for the break paths and for order types with no case.
                // The header always carries the common fields and whatever the branches set.
                return header;
            }
            catch (Exception exception)
            {
                // The log entry holds only the exception message and stack trace, not the order or
                // exchange. The branch that failed therefore has to be worked out from the trace.
                WriteLog(GeneralEvents.Reference, "BuildOrderHeader Error ", exception.Message + " StackTrace :- " + exception.StackTrace);
                // Null is the failure signal. Callers that read header fields without checking
                // will throw at that point.
                return null;
            }
        }
    }
}
