/*
 * Holds one research-call performance record as string fields in a dictionary, filled either
 * through the property setters or by parsing a pipe-delimited key=value message in the second
 * constructor. Property getters read that dictionary, and ProfitLoss, Returns and Days derive
 * figures from the stored prices, quantity, multiplier, call status and dates. For calls that are
 * not closed, these use the live CMP. Setting CMP raises PropertyChanged for the price and for the
 * profit/loss so bound views refresh. ToString writes the dictionary back out in the same
 * key=value, pipe-separated form the constructor reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class RsrchPerformanceResponse : INotifyPropertyChanged
    {
        /// <summary>
        /// Becomes true once the parsing constructor stores at least one key=value piece, and is
        /// reset to false if any piece throws; the default constructor leaves it false.
        /// </summary>
        public bool IsParsed = false;
        /// <summary>
        /// Backing store for every string property, keyed by the Constants field names; the default
        /// constructor seeds fifteen keys with empty strings so their getters find a value before
        /// anything is set.
        /// </summary>
        private Dictionary<string, string> responseData;

        public RsrchPerformanceResponse()
        {
            responseData = new Dictionary<string, string>();
            responseData.Add(Constants.CALL_STATUS, string.Empty);
            responseData.Add(Constants.EXC, string.Empty);
            responseData.Add(Constants.INST, string.Empty);
            responseData.Add(Constants.PNAME, string.Empty);
            responseData.Add(Constants.RECO, string.Empty);
            responseData.Add(Constants.STR_SCPNAME, string.Empty);
            responseData.Add(Constants.INITIAL_DATE, string.Empty);
            responseData.Add(Constants.INIT_PRICE, string.Empty);
            responseData.Add(Constants.UPDATE_DATE, string.Empty);
            responseData.Add(Constants.EXIT_PRICE, string.Empty);
            responseData.Add(Constants.QTY, string.Empty);
            responseData.Add(Constants.SRC_NAME, string.Empty);
            responseData.Add(Constants.PARENTID, string.Empty);
            responseData.Add(Constants.SCP_CODE, string.Empty);
            responseData.Add(Constants.REMARKS, string.Empty);
        }

        /// <summary>
        /// Chains to the default constructor first so the seeded keys exist, then overwrites them
        /// from the message. Keys outside the seeded set are added rather than rejected, and they
        /// later appear in ToString output too.
        /// </summary>
        public RsrchPerformanceResponse(string param) : this()
        {
            // Splits the whole message on '|', so a value that itself contains a pipe is cut in
            // two.
            string[] strParameters = param.Split(Convert.ToChar("|"));

            IsParsed = false;
            foreach (string strParameter in strParameters)
            {
                try
                {
                    // Pieces without Constants.EQUAL_TO, such as an empty piece after a trailing
                    // pipe, are skipped and leave IsParsed unchanged.
                    if (strParameter.Contains(Constants.EQUAL_TO))
                    {
                        // Only values[0] and values[1] are used, so for a piece like k=a=b only
                        // "a" is stored. Keys are trimmed before lookup, and so are values, except
                        // date values, which go through ConvertDateTimeFormat instead.
                        string[] values = strParameter.Split(Convert.ToChar("="));
                        // Both date fields arrive as digit strings (year, month, day) and are
                        // normalised to Constants.DateFormat, the same path the IniDate and UpDate
                        // setters use.
                        if (values[0].Trim() == Constants.INITIAL_DATE || values[0].Trim() == Constants.UPDATE_DATE)
                            responseData[values[0].Trim()] = Convert.ToDateTime(ConvertDateTimeFormat(values[1])).ToString(Constants.DateFormat);
                        else
                            responseData[values[0].Trim()] = values[1].Trim();
                        IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    // A failing piece, for example a malformed date, stops the loop; pairs stored
                    // before it stay in the dictionary, but IsParsed reports the message as not
                    // parsed.
                    this.IsParsed = false;
                    break;
                }
            }
        }
        public string CallStatus
        {
            get
            {
                return responseData[Constants.CALL_STATUS];
            }
            set
            {
                responseData[Constants.CALL_STATUS] = value;
            }
        }
        public string Exc
        {
            get
            {
                return responseData[Constants.EXC];
            }
            set
            {
                responseData[Constants.EXC] = value;
            }
        }

        /// <summary>
        /// Maps the stored exchange code, upper-cased, to the label shown on screen; an empty or
        /// unrecognised code falls through to the NSE label, just like an NSE code.
        /// </summary>
        public string ExchForDisplay
        {
            get
            {
                switch (responseData[Constants.EXC].ToUpper())
                {
                    case string c when c == Constants.STR_NFO:
                        return Constants.FO;
                    case string c when c == Constants.CDS:
                        return Constants.Currency;
                    case string c when c == Constants.BSE:
                        return Constants.BSE_TT;
                    case string c when c == Constants.NSE:
                        return Constants.NSE_TT;
                    case string c when c == Constants.MCX:
                        return Constants.MCX_TT;
                    case string c when c == Constants.ICWDM:
                        return Constants.WDM;
                    case string c when c == Constants.PRECIOUS:
                        return Constants.Precious;
                    case string c when c == Constants.EUROPE:
                        return Constants.Commodity_OTR;
                    default:
                        return Constants.NSE_TT;
                }
            }
        }

        public string Inst
        {
            get
            {
                return responseData[Constants.INST];
            }
            set
            {
                responseData[Constants.INST] = value;
            }
        }
        public string PName
        {
            get
            {
                return responseData[Constants.PNAME];
            }
            set
            {
                responseData[Constants.PNAME] = value;
            }
        }
        public string Reco
        {
            get
            {
                return responseData[Constants.RECO];
            }
            set
            {
                responseData[Constants.RECO] = value;
            }
        }
        public string ScpName
        {
            get
            {
                return responseData[Constants.STR_SCPNAME];
            }
            set
            {
                responseData[Constants.STR_SCPNAME] = value;
            }
        }
        public string IniDate
        {
            get
            {
                return responseData[Constants.INITIAL_DATE];
            }
            set
            {
                // Normalises the incoming digit-string date before storing it, so the getter
                // returns DateFormat text rather than the value that was assigned.
                responseData[Constants.INITIAL_DATE] = Convert.ToDateTime(ConvertDateTimeFormat(value)).ToString(Constants.DateFormat);
            }
        }
        public string InitPrice
        {
            get
            {
                return responseData[Constants.INIT_PRICE];
            }
            set
            {
                responseData[Constants.INIT_PRICE] = value;
            }
        }
        public string UpDate
        {
            get
            {
                return responseData[Constants.UPDATE_DATE];
            }
            set
            {
                // Same normalisation as IniDate, so DisplayUpDate and Days can parse the stored
                // text back into a DateTime.
                responseData[Constants.UPDATE_DATE] = Convert.ToDateTime(ConvertDateTimeFormat(value)).ToString(Constants.DateFormat);
            }
        }
        /// <summary>
        /// Parses the stored update-date text back into a DateTime; Days uses it as the end point
        /// for calls that are not open.
        /// </summary>
        public DateTime DisplayUpDate
        {
            get
            {
                return Convert.ToDateTime(responseData[Constants.UPDATE_DATE]);
            }
        }
        public string ExitPrice
        {
            get
            {
                return responseData[Constants.EXIT_PRICE];
            }
            set
            {
                responseData[Constants.EXIT_PRICE] = value;
            }
        }
        public string Qty
        {
            get
            {
                return responseData[Constants.QTY];
            }
            set
            {
                responseData[Constants.QTY] = value;
            }
        }
        public string SrcName
        {
            get
            {
                return responseData[Constants.SRC_NAME];
            }
            set
            {
                responseData[Constants.SRC_NAME] = value;
            }
        }
        public string ScpCode
        {
            get
            {
                return responseData[Constants.SCP_CODE];
            }
            set
            {
                responseData[Constants.SCP_CODE] = value;
            }
        }
        public string Remarks
        {
            get
            {
                return responseData[Constants.REMARKS];
            }
            set
            {
                responseData[Constants.REMARKS] = value;
            }
        }
        public string ParentId
        {
            get
            {
                return responseData[Constants.PARENTID];
            }
            set
            {
                responseData[Constants.PARENTID] = value;
            }
        }
        /// <summary>
        /// All inputs are parsed from the stored strings, and a field that does not parse as a
        /// number counts as zero; any exception inside the getter yields 0 instead of propagating.
        /// </summary>
        public decimal ProfitLoss
        {
            get
            {
                try
                {
                    decimal exitPrice;
                    decimal inintPrice;
                    int qty;
                    decimal multiplier;

                    #region Validating values to calculate P&L
                    bool isParsed = decimal.TryParse(responseData[Constants.EXIT_PRICE], out exitPrice);
                    bool isParseInitPrice = decimal.TryParse(responseData[Constants.INIT_PRICE], out inintPrice);

                    bool isParsedQty = int.TryParse(responseData[Constants.QTY], out qty);
                    bool isParseMulti = decimal.TryParse(responseData[Constants.MULTIPLIER], out multiplier);

                    // A zero or unparsable quantity is treated as one unit, so the result becomes
                    // the per-unit move times the multiplier.
                    if (qty == 0)
                    {
                        qty = 1;
                    }
                    #endregion
                    // The recommendation text is lower-cased before matching; anything other than
                    // the sell or buy constant yields 0.
                    switch (responseData[Constants.RECO].ToLower())
                    {
                        case string c when c == Constants.string_SELL:
                            // SELL is valued as entry minus exit. Example: entry 100, exit 110,
                            // qty 5, multiplier 1 gives -50.
                            if (responseData[Constants.CALL_STATUS].ToLower() == Constants.StrClosed.ToLower())
                            {
                                return ((inintPrice - exitPrice) * qty) * multiplier;
                            }
                            else
                            {
                                // Open SELL calls use the live CMP in place of the exit price.
                                // Example: entry 100, CMP 96, qty 2, multiplier 1 gives 8.
                                return ((inintPrice - (decimal)CMP) * qty) * multiplier;
                            }
                        case string c when c == Constants.string_BUY:
                            if (responseData[Constants.CALL_STATUS].ToLower() == Constants.StrClosed.ToLower())
                            {
                                // BUY is valued as exit minus entry. Example: entry 100, exit 110,
                                // qty 5, multiplier 1 gives 50.
                                return ((exitPrice - inintPrice) * qty) * multiplier;
                            }
                            else
                            {
                                // Open BUY calls use the live CMP in place of the exit price.
                                // Example: entry 100, CMP 104, qty 2, multiplier 1 gives 8.
                                return (((decimal)CMP - inintPrice) * qty) * multiplier;
                            }
                        default:
                            return 0;
                    }
                }
                catch (DivideByZeroException dbze)
                {
                    return 0;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }
        public string Multiplier
        {
            get
            {
                return responseData[Constants.MULTIPLIER];
            }
            set
            {
                responseData[Constants.MULTIPLIER] = value;
            }
        }
        /// <summary>
        /// Whole days elapsed since the initial date, measured to now for an open call and to the
        /// update date otherwise; TimeSpan.Days drops any partial day.
        /// </summary>
        public int Days
        {
            get
            {
                // Status is compared case-insensitively with StrOpen; any other status measures to
                // the update date.
                if (responseData[Constants.CALL_STATUS].ToLower() == Constants.StrOpen.ToLower())
                    return (DateTime.Now - Convert.ToDateTime(responseData[Constants.INITIAL_DATE])).Days;
                else
                    return (DisplayUpDate - Convert.ToDateTime(responseData[Constants.INITIAL_DATE])).Days;
            }
        }

        /// <summary>
        /// Return as a fraction of the capital put in: ProfitLoss divided by entry price times
        /// quantity times multiplier. Example: P&amp;L 50, entry 100, qty 5, multiplier 1 gives 50
        /// / 500 = 0.1. A non-positive entry price, a zero divisor or any other exception gives 0.
        /// </summary>
        public decimal Returns
        {
            get
            {
                try
                {
                    decimal inintPrice;
                    int qty;
                    decimal multiplier;

                    #region Validating values to calculate P&L
                    bool isParseInitPrice = decimal.TryParse(responseData[Constants.INIT_PRICE], out inintPrice);

                    bool isParsedQty = int.TryParse(responseData[Constants.QTY], out qty);
                    bool isParseMulti = decimal.TryParse(responseData[Constants.MULTIPLIER], out multiplier);

                    // Uses the same one-unit substitution as ProfitLoss, so the numerator and the
                    // denominator are based on the same quantity.
                    if (qty == 0)
                    { qty = 1; }
                    #endregion

                    if (inintPrice > 0)
                    {
                        return this.ProfitLoss / ((inintPrice * qty) * multiplier);
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (DivideByZeroException dbze)
                {
                    return 0;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Setting the live price notifies both CMP and ProfitLoss, since ProfitLoss reads CMP for
        /// calls that are not closed; Returns and Days get no notification here.
        /// </summary>
        public float CMP
        {
            get
            {
                return cmp;
            }

            set
            {
                cmp = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(Constants.STR_CMP));
                }

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(Constants.Str_ProfitLoss));
                }
            }
        }
        /// <summary>
        /// Stored without any change notification, and no calculation in this class reads it.
        /// </summary>
        public float PreviousCMP
        {
            get
            {
                return cmpPrevious;
            }

            set
            {
                cmpPrevious = value;
            }
        }

        /// <summary>
        /// Reads the first eight characters after trimming as year (4), month (2) and day (2) and
        /// reformats them with Constants.DateFormat; characters past the eighth are ignored. A
        /// shorter input returns null, and a parse or range failure is logged and also returns
        /// null.
        /// </summary>
        private static string ConvertDateTimeFormat(string strDateTime)
        {
            string updatedDateTime = null;
            try
            {
                if (strDateTime.Trim().Length < 8)
                {
                    return null;
                }

                int year = Convert.ToInt32(strDateTime.Trim().Substring(0, 4));
                int month = Convert.ToInt32(strDateTime.Trim().Substring(4, 2));
                int day = Convert.ToInt32(strDateTime.Trim().Substring(6, 2));

                DateTime datetime = new DateTime(year, month, day);
                updatedDateTime = datetime.ToString(Constants.DateFormat);
            }
            catch (Exception ex)
            {
                QLogger.Instance.Fatal(LoggingConstants.LOG_EXCEPTION, "RsrchPerformanceResponse => ConvertDateTimeFormat()", ex.ToString());
            }

            return updatedDateTime;
        }

        /// <summary>
        /// Writes each dictionary entry as key, STR_EQUALS, value, STR_PIPE in the dictionary's
        /// enumeration order, then appends STR_ENDPIPE, which matches the layout the parsing
        /// constructor splits.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            string retString = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> pair in responseData)
                {
                    stringBuilder.Append(pair.Key).Append(Constants.STR_EQUALS).Append(pair.Value).Append(Constants.STR_PIPE);
                }
                stringBuilder.Append(Constants.STR_ENDPIPE);

                retString = stringBuilder.ToString();
                stringBuilder.Remove(0, stringBuilder.Length);
                return retString;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Backing field for CMP; because it is kept outside the dictionary, the live price never
        /// appears in ToString output.
        /// </summary>
        private float cmp;
        private float cmpPrevious;
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
