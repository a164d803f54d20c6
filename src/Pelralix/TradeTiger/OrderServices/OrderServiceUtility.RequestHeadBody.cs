/*
 * Builds the two delimited text parts of an order request, a head and a body, from one IOrder.
 * Each method appends fixed Constants segments and order field values to a StringBuilder in a
 * fixed order, with segments closed by SEGMENT1_DELIMITER. Money values are sent as whole
 * hundredths with any fraction dropped. Both methods read Global.Constants.LoginID, and the head
 * also reads Global.Constants.ExchangeTime to count days to expiry. Any exception inside either
 * method is logged through GeneralEvents.Reference.LogException and turned into a null return, so
 * callers must check for null before joining the parts.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public static partial class OrderServiceUtility
    {
        /// <summary>
        /// Used To Create Head Part For Order Creation.
        /// </summary>
        /// <param name="infoOrder"></param>
        /// <returns></returns>
        private static string CreateOrderRequestHead(IOrder infoOrder)
        {
            #region |  Type Declaration  |

            DateTime dtWithoutTime = default(DateTime);

            #endregion

            try
            {
                #region |  Assigning Request Type  |

                StringBuilder sbRequestString = new StringBuilder();
                sbRequestString.Append(Constants.FUNCTION_CODE).Append(infoOrder.ClientCode).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.FUNCTION_CODE_LOCKED);
                // Split() with no arguments splits on whitespace and keeps empty entries, so "A B"
                // gives ["A", "B"] but "A  B" gives ["A", "", "B"]. Token 0 goes into the
                // transaction segment here and token 1 into the scrip name below. A symbol with
                // fewer than two tokens throws IndexOutOfRangeException, which the catch turns
                // into a null result.
                string[] arylst = infoOrder.TradingSymbol.Split();
                sbRequestString.Append(Constants.FUNCTION_CODE_TRANSACTION).Append(arylst[0]).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.FUNCTION_CODE_REQUESTSET);

                // Stays 0 for DAY orders on any exchange other than MCX or NCDEX, because only
                // those two cases assign it.
                int daysToExpiry = 0;

                #region |  Checking Exchange Value is >- MCX , NCDEX , Other  |

                // Exchanges other than MCX and NCDEX append no function code here, so that part of
                // the segment is left empty.
                switch (infoOrder.Exchange)
                {
                    case Exchange.MCX:
                        sbRequestString.Append(Constants.FUNCTION_CODE_MCX);
                        break;
                    case Exchange.NCDEX:
                        sbRequestString.Append(Constants.FUNCTION_CODE_NCDEX);
                        break;
                }
                #endregion

                sbRequestString.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.FUNCTION_CODE_REQUEST).Append(Constants.FUNCTION_CODE_ACK).Append(string.Concat(arylst[1], Constants.DOT_REPLACE)).Append(Constants.SEGMENT1_DELIMITER);  //Scrip Name 
                sbRequestString.Append(Constants.SEGMENT2_DELIMITER).Append(Constants.SEGMENT3_DELIMITER);

                #region |   Conditioning For Day Order  |

                // Only DAY orders carry a days-to-expiry count. Every other validity sends a
                // literal "0" in the same position, so the segment layout stays the same.
                if (infoOrder.OrderValidity == OrderValidity.DAY)
                {
                    TimeSpan diff;
                    switch (infoOrder.Exchange)
                    {
                        case Exchange.MCX:
                            #region Assign For MCX Exchange

                            // MCX expiry is parsed with the current culture and may carry a time
                            // of day. TimeSpan.Days truncates toward zero, so an expiry 3 days and
                            // 10 hours after the exchange date gives 3. A past expiry gives a
                            // negative count.
                            DateTime dtExpiry = Convert.ToDateTime(infoOrder.Expiry);
                            diff = dtExpiry.Subtract(Global.Constants.ExchangeTime.Date);
                            daysToExpiry = diff.Days;
                            break;

                        #endregion

                        case Exchange.NCDEX:
                            #region Assign For NCDEX Exchange

                            // NCDEX expiry is read as day/month/year separated by '/'. Parts [2],
                            // [1] and [0] become year, month and day. A value with fewer than
                            // three parts, or a non-numeric part, throws, and the catch returns
                            // null.
                            string[] arylstString = infoOrder.Expiry.Split('/');
                            dtWithoutTime = new DateTime(Convert.ToInt32(arylstString[2]), Convert.ToInt32(arylstString[1]), Convert.ToInt32(arylstString[0]));
                            // dtWithoutTime has no time component, so the difference from
                            // ExchangeTime.Date is an exact whole number of days.
                            diff = dtWithoutTime.Subtract(Global.Constants.ExchangeTime.Date);
                            daysToExpiry = diff.Days;
                            break;

                            #endregion
                    }
                    sbRequestString.Append(daysToExpiry);
                }
                else
                {
                    sbRequestString.Append("0");
                }

                #endregion

                #region | All Services Appened For OrderRequestString |

                // Enum ToString writes the validity's member name, not its numeric value.
                sbRequestString.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT4_DELIMITER).Append(infoOrder.OrderValidity.ToString()).Append(Constants.SEGMENT1_DELIMITER);
                // Casting Direction to object makes Append(object) call ToString, so the enum name
                // is written rather than its number.
                sbRequestString.Append(Constants.SEGMENT5_DELIMITER).Append((object)infoOrder.Direction).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT6_DELIMITER).Append(infoOrder.Quantity).Append(Constants.SEGMENT1_DELIMITER); //Quantity
                sbRequestString.Append(Constants.SEGMENT7_DELIMITER).Append(infoOrder.DisclosedQuantity).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT8_DELIMITER);  //Disc_QTY
                // The price is scaled to hundredths and cut at the decimal point with the
                // invariant culture. For example, 123.456 becomes 12345.600 and is sent as
                // "12345", and -1.239 is sent as "-123". The trigger price on the next line
                // follows the same rule.
                sbRequestString.Append(infoOrder.Price == decimal.Zero ? "0" : Convert.ToString(infoOrder.Price * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER);
                sbRequestString.Append(Constants.SEGMENT9_DELIMITER).Append(infoOrder.TriggerPrice == decimal.Zero ? "0" : Convert.ToString(infoOrder.TriggerPrice * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER);
                sbRequestString.Append(Constants.SEGMENT10_DELIMITER);
                // The head writes the exchange through ToModString, while the body writes the enum
                // value itself, so the two parts may spell the exchange differently.
                sbRequestString.Append(infoOrder.Exchange.ToModString());
                sbRequestString.Append(Constants.SEGMENT11_DELIMITER).Append(Constants.SEGMENT12_DELIMITER).Append(Constants.SEGMENT13_DELIMITER).Append(Constants.SEGMENT1_DELIMITER);
                sbRequestString.Append(Constants.SEGMENT14_DELIMITER).Append(Global.Constants.LoginID).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT15_DELIMITER);
                // The order source text comes from GetOrderSourceInfo and is placed between the
                // login segment and the closing segment.
                sbRequestString.Append(GetOrderSourceInfo(infoOrder)).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT16_DELIMITER);

                #endregion

                #endregion

                // Reached only if every append succeeded. A partly built string is never returned.
                return sbRequestString.ToString();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace together, then returns null instead of
                // rethrowing.
                GeneralEvents.Reference.LogException("Failed to create OrderRequestHead With Exception:", string.Concat(ex.Message, Environment.NewLine, ex.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Used To Create Body Part For Order Creation.
        /// </summary>
        /// <param name="infoOrder"></param>
        /// <param name="suggestion"></param>
        /// <param name="invoke"></param>
        /// <returns></returns>
        private static string CreateOrderRequestBody(IOrder infoOrder, string suggestion, OrderInvoke invoke)
        {
            try
            {
                #region |  Assigning Order Request Type  |

                StringBuilder sbOrderRequestBody = new StringBuilder();
                // The user order ID goes through GetUserOrderIdWithoutPrefix first, and its result
                // opens the body.
                sbOrderRequestBody.Append(Constants.SEGMENT17_DELIMITER).Append(GetUserOrderIdWithoutPrefix(infoOrder.UserOrderID));
                sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT18_DELIMITER).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT19_DELIMITER).Append(infoOrder.ClientCode).Append(Constants.SEGMENT1_DELIMITER);   //_clientCode
                // Exchange is cast to object, so its enum name is appended.
                sbOrderRequestBody.Append(Constants.SEGMENT20_DELIMITER).Append(infoOrder.ScripCode).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT21_DELIMITER).Append((object)infoOrder.Exchange).Append(Constants.SEGMENT1_DELIMITER);
                sbOrderRequestBody.Append(Constants.SEGMENT6_DELIMITER).Append(infoOrder.Quantity).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT22_DELIMITER).Append(infoOrder.DisclosedQuantity).Append(Constants.SEGMENT1_DELIMITER);
                sbOrderRequestBody.Append(Constants.SEGMENT23_DELIMITER).Append(infoOrder.ServiceCode).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT8_DELIMITER);

                // With no price, "0" is sent and the trigger follows for any exchange. With a
                // price, the price and trigger are appended here for every exchange.
                if (infoOrder.Price == decimal.Zero)
                {
                    sbOrderRequestBody.Append("0").Append(Constants.SEGMENT1_DELIMITER);
                    // The trigger has no zero check. Zero times 100 is still written as "0", so a
                    // zero trigger sends "0" either way.
                    sbOrderRequestBody.Append(Constants.SEGMENT24_DELIMITER).Append(Convert.ToString(infoOrder.TriggerPrice * 100, CultureInfo.InvariantCulture).Split('.')[0]);
                }
                else
                {
                    switch (infoOrder.Exchange)
                    {
                        case Exchange.NSE:
                        case Exchange.BSE:
                        default:
                            sbOrderRequestBody.Append(Convert.ToString(infoOrder.Price * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER);
                            sbOrderRequestBody.Append(Constants.SEGMENT24_DELIMITER).Append(Convert.ToString(infoOrder.TriggerPrice * 100, CultureInfo.InvariantCulture).Split('.')[0]);
                            break;
                    }
                }

                // Both values default to zero, so a bracket leg with no value set sends "0".
                decimal targetPoints = decimal.Zero;
                decimal stopLossPoints = decimal.Zero;

                // Only NSE and BSE orders carry advanced-order fields. Every other exchange
                // appends the same plain segment as a CS order.
                switch (infoOrder.Exchange)
                {
                    case Exchange.NSE:
                    case Exchange.BSE:
                        switch (infoOrder.AdvOrderType)
                        {
                            case AdvOrderType.CS:
                                sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT25_DELIMITER);
                                break;
                            case AdvOrderType.BO:
                                // If the order does not implement IBracketOrder, placeholder
                                // segments 30, 31 and 32 are sent instead of target, stop-loss and
                                // back-step values. A null TSLPT or TSLPSL becomes zero.
                                IBracketOrder bracketOrder = infoOrder as IBracketOrder;
                                if (bracketOrder != null)
                                {
                                    targetPoints = bracketOrder.TSLPT.HasValue ? bracketOrder.TSLPT.Value : decimal.Zero;
                                    stopLossPoints = bracketOrder.TSLPSL.HasValue ? bracketOrder.TSLPSL.Value : decimal.Zero;
                                    sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT26_DELIMITER);
                                    sbOrderRequestBody.Append(Convert.ToString(targetPoints * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER);
                                    sbOrderRequestBody.Append(Constants.SEGMENT27_DELIMITER).Append(Convert.ToString(stopLossPoints * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER);
                                    // Back step size is scaled to hundredths and truncated like
                                    // the prices, for example 0.055 is sent as "5".
                                    sbOrderRequestBody.Append(Constants.SEGMENT28_DELIMITER).Append(Convert.ToString(bracketOrder.BackStepSize * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT29_DELIMITER);
                                }
                                else
                                {
                                    sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT30_DELIMITER).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT31_DELIMITER).Append(Constants.SEGMENT32_DELIMITER);
                                }
                                break;
                            case AdvOrderType.TSL:
                                // A TSL order that does not implement ITSLOrder gets the same
                                // placeholder segments as an unmatched bracket order.
                                ITSLOrder itslOrder = infoOrder as ITSLOrder;
                                if (itslOrder == null)
                                {
                                    sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT30_DELIMITER).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT31_DELIMITER).Append(Constants.SEGMENT32_DELIMITER);
                                }
                                else
                                {
                                    // Stop-loss price and step size are both sent in truncated
                                    // hundredths. This branch ends with SEGMENT32_DELIMITER and no
                                    // SEGMENT1_DELIMITER after it.
                                    sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT33_DELIMITER).Append(Convert.ToString(itslOrder.SLPrice * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT34_DELIMITER).Append(Convert.ToString(itslOrder.StepSize * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT32_DELIMITER);
                                }
                                break;
                            case AdvOrderType.BOTSL:
                                // Unlike BO, the target and stop-loss segments are always written
                                // for BOTSL. They carry zero when the cast fails or a value is
                                // null.
                                IBracketTSLOrder iBOTSLOrder = infoOrder as IBracketTSLOrder;
                                targetPoints = (iBOTSLOrder != null && iBOTSLOrder.TSLPT.HasValue) ? iBOTSLOrder.TSLPT.Value : decimal.Zero;
                                stopLossPoints = (iBOTSLOrder != null && iBOTSLOrder.TSLPSL.HasValue) ? iBOTSLOrder.TSLPSL.Value : decimal.Zero;
                                sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT26_DELIMITER);
                                sbOrderRequestBody.Append(Convert.ToString(targetPoints * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER);
                                sbOrderRequestBody.Append(Constants.SEGMENT27_DELIMITER).Append(Convert.ToString(stopLossPoints * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER);
                                // Without an IBracketTSLOrder, segments 35 and 36 stand in for the
                                // back step and stop-loss price values.
                                if (iBOTSLOrder == null)
                                {
                                    sbOrderRequestBody.Append(Constants.SEGMENT35_DELIMITER).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT36_DELIMITER).Append(Constants.SEGMENT1_DELIMITER);
                                }
                                else
                                {
                                    sbOrderRequestBody.Append(Constants.SEGMENT28_DELIMITER).Append(Convert.ToString(iBOTSLOrder.BackStepSize * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT37_DELIMITER).Append(Convert.ToString(iBOTSLOrder.SLPrice * 100, CultureInfo.InvariantCulture).Split('.')[0]).Append(Constants.SEGMENT1_DELIMITER);
                                }
                                break;

                            // CS and any advanced type not listed fall back to the plain-order
                            // segment.
                            default:
                                sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT25_DELIMITER);
                                break;
                        }
                        break;

                    default:
                        sbOrderRequestBody.Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT25_DELIMITER);
                        break;
                }

                #region |  Appending Addtional Information  |

                // ProductType is appended through its ToString.
                sbOrderRequestBody.Append(Constants.SEGMENT10_DELIMITER).Append(infoOrder.ProductType).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT12_DELIMITER);
                sbOrderRequestBody.Append(CreateOrderRequestType(infoOrder)).Append(Constants.SEGMENT1_DELIMITER);
                sbOrderRequestBody.Append(Constants.SEGMENT14_DELIMITER).Append(Global.Constants.LoginID).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT4_DELIMITER).Append((object)infoOrder.OrderValidity).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT38_DELIMITER);
                // The validity date is built from the validity and the raw Expiry string by
                // GetValidityDateString. The suggestion and invoke arguments are used only here,
                // through CreateOrderRemarks.
                sbOrderRequestBody.Append(GetValidityDateString(infoOrder.OrderValidity, infoOrder.Expiry)).Append(Constants.SEGMENT39_DELIMITER).Append(CreateOrderRemarks(infoOrder, suggestion, invoke)).Append(Constants.SEGMENT1_DELIMITER).Append(Constants.SEGMENT16_DELIMITER);

                #endregion

                #endregion

                return sbOrderRequestBody.ToString();
            }
            catch (Exception ex)
            {
                // As in the head, a failure is logged and reported only as a null return.
                GeneralEvents.Reference.LogException("Failed to create OrderRequestBody With Exception:", string.Concat(ex.Message, Environment.NewLine, ex.StackTrace));
                return null;
            }
        }
    }
}
