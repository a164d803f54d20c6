/*
 * Keeps a fixed table of margin objects, each keyed by an exchange and a product type, and hands
 * them out to callers. It also builds the pipe-delimited text request used for span margin on
 * derivative orders. The static constructor fills the table once, with four cash entries under
 * NSECM and two derivative entries under NSEFO, each carrying its configured command names.
 * GetMarginObject returns the stored entries themselves, so values that callers set on them
 * persist until ClearCashMarginObject or ClearMarginValues resets them. GetSpanCalcRequest looks
 * up the contract details for an order and hands them to GetPCodeString, which assembles the
 * string. Each method reports exceptions through GeneralEvents with its own code instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Class to decide span or exposure object based on the Exchange and ProductType.
    /// </summary>
    public static class Margin
    {
        #region "Private Members"
        /// <summary>
        /// Shared by all methods and filled only by the static constructor. No two entries share
        /// the same exchange and product type pair, which is what lets GetMarginObject take the
        /// first match.
        /// </summary>
        private static List<IMargin> ms;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Constructor to intialise Span objects.
        /// </summary>
        static Margin()
        {
            // An exception here is raised as OSE-5000 and swallowed. The table keeps whatever
            // entries were added before the failure, and later lookups for the rest return null.
            try
            {
                ms = new List<IMargin>();

                //Cash All objects.
                CashRiskMargin cashAllMobj = new CashRiskMargin();
                // The local is reassigned to a new object before each Add, so every entry is a
                // separate instance. The MTF, CO and BOE entries below follow the same shape as
                // this one.
                cashAllMobj.Exchange = Exchange.NSECM;
                cashAllMobj.ProductType = ProductType.NRML;
                cashAllMobj.ExposureCommand = "TT_SIMULATION_CASH_EXPOSURE";
                cashAllMobj.InitialMarginCommand = "TT_SIMULATION_CASH_SBY_CIRCUIT_FILTER_BAND_MULTIPLIER";
                cashAllMobj.OffLineInitialMarginCommand = "TT_SIMULATION_CASH_OFFLINE_MULTIPLIER";
                cashAllMobj.BoInitialMarginCommand = "TT_SIMULATION_CASH_BO_MULTIPLIER";
                ms.Add(cashAllMobj);

                //MTF All objects.
                cashAllMobj = new CashRiskMargin();
                cashAllMobj.Exchange = Exchange.NSECM;
                cashAllMobj.ProductType = ProductType.MTF;
                cashAllMobj.ExposureCommand = "TT_SIMULATION_MTF_EXPOSURE";
                cashAllMobj.InitialMarginCommand = "TT_SIMULATION_MTF_SBY_CIRCUIT_FILTER_BAND_MULTIPLIER";
                cashAllMobj.OffLineInitialMarginCommand = "TT_SIMULATION_MTF_OFFLINE_MULTIPLIER";
                cashAllMobj.BoInitialMarginCommand = "TT_SIMULATION_MTF_BO_MULTIPLIER";
                ms.Add(cashAllMobj);

                //RMS All objects.
                cashAllMobj = new CashRiskMargin();
                cashAllMobj.Exchange = Exchange.NSECM;
                cashAllMobj.ProductType = ProductType.CO;
                cashAllMobj.ExposureCommand = "TT_SIMULATION_CO_EXPOSURE";
                cashAllMobj.InitialMarginCommand = "TT_SIMULATION_CO_SBY_CIRCUIT_FILTER_BAND_MULTIPLIER";
                cashAllMobj.OffLineInitialMarginCommand = "TT_SIMULATION_CO_OFFLINE_MULTIPLIER";
                cashAllMobj.BoInitialMarginCommand = "TT_SIMULATION_CO_BO_MULTIPLIER";
                ms.Add(cashAllMobj);

                //Bo All objects.
                cashAllMobj = new CashRiskMargin();
                cashAllMobj.Exchange = Exchange.NSECM;
                cashAllMobj.ProductType = ProductType.BOE;
                // The BOE entry reuses the cash exposure and initial-margin command names. It sets
                // no BoInitialMarginCommand, so that property keeps whatever default
                // CashRiskMargin gives it.
                cashAllMobj.ExposureCommand = "TT_SIMULATION_CASH_EXPOSURE";
                cashAllMobj.InitialMarginCommand = "TT_SIMULATION_CASH_SBY_CIRCUIT_FILTER_BAND_MULTIPLIER";
                cashAllMobj.OffLineInitialMarginCommand = "TT_SIMULATION_BO_SBY_CIRCUIT_FILTER_BAND_MULTIPLIER";
                ms.Add(cashAllMobj);

                // Margin Calc
                DerivativeRiskMargin derAllMobj = new DerivativeRiskMargin();
                // Derivative entries carry span command names for three channels in place of the
                // cash multiplier commands. NRML and CO are the only product types registered for
                // NSEFO, so any other product on that exchange gets null from GetMarginObject.
                derAllMobj.Exchange = Exchange.NSEFO;
                derAllMobj.ProductType = ProductType.NRML;
                derAllMobj.SpanMarginCommand =
                    "TT_SIMULATION_REQ_SBY_CIRCUIT_SPAN_RESPONSE";
                derAllMobj.SpanMarginOfflineCommand =
                    "TT_SIMULATION_OFFLINE_REQ_SBY_CIRCUIT_SPAN_RESPONSE";
                derAllMobj.SpanMarginWebCommand =
                    "TT_SIMULATION_WEB_REQ_SBY_CIRCUIT_SPAN_RESPONSE";
                ms.Add(derAllMobj);

                derAllMobj = new DerivativeRiskMargin();
                derAllMobj.Exchange = Exchange.NSEFO;
                derAllMobj.ProductType = ProductType.CO;
                derAllMobj.SpanMarginCommand = "TT_SIMULATION_MTF_SBY_CIRCUIT_FILTER_BAND_MULTIPLIER";
                derAllMobj.SpanMarginOfflineCommand = "TT_SIMULATION_OFFLINE_REQ_SBY_CIRCUIT_SPAN_RESPONSE";
                derAllMobj.SpanMarginWebCommand = "TT_SIMULATION_WEB_REQ_SBY_CIRCUIT_SPAN_RESPONSE";
                ms.Add(derAllMobj);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise("OSE-5000",
                    exp.StackTrace + TTUILabelConstants.OSE_LBL_SPACE + exp.Message);
            }
        }
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Method to return the Span/Exposure implementation class object based on Exchange and ProductType.
        /// </summary>
        /// <param name="exchange">Exchange to find the span object.</param>
        /// <param name="productType">Product Type to find the span object.</param>
        /// <returns>Span/Exposure object based on Exchange and Product Type</returns>
        public static IMargin GetMarginObject(Exchange exchange, ProductType productType)
        {
            // The table holds only NSECM and NSEFO keys, so BSECM and BSEFO are remapped before
            // the search and share the NSE entries. For example, BSEFO with CO finds the NSEFO CO
            // derivative entry, while BSEFO with MTF finds nothing and returns null.
            if (exchange == Exchange.BSECM)
            {
                exchange = Exchange.NSECM;
            }
            if (exchange == Exchange.BSEFO)
            {
                exchange = Exchange.NSEFO;
            }
            try
            {
                // Returns the entry held in the list itself. Margin fields a caller sets on it are
                // therefore seen by every later caller until one of the clear methods runs.
                return ms.FirstOrDefault(pm => pm.Exchange == exchange && pm.ProductType == productType);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise("OSE-3780",
                    exp.StackTrace + TTUILabelConstants.OSE_LBL_SPACE + exp.Message);
                // Null here is the same result as no match, so callers can tell a failed search
                // from an unregistered pair only by the raised OSE-3780 event.
                return null;
            }
        }

        /// <summary>
        /// Method to clear InitialMargin and exposure margin in cash object.
        /// </summary>
        public static void ClearCashMarginObject()
        {
            // Resets only the four NSECM cash entries. Unlike ClearMarginValues, it leaves
            // RequiredMargin and every NSEFO entry untouched.
            try
            {
                foreach (IMargin m in ms.Where(m => m.Exchange == Exchange.NSECM))
                {
                    m.DisplayMargin = 0;
                    m.InitialMargin = 0;
                    // Offsets and multipliers are reached through ICashMarginCalc, so an NSECM
                    // entry that does not implement it gets only DisplayMargin and InitialMargin
                    // zeroed.
                    if (m as ICashMarginCalc != null)
                    {
                        (m as ICashMarginCalc).InitialMarginOffset = 0;
                        (m as ICashMarginCalc).InitialMarginMultiplier = 0;
                        (m as ICashMarginCalc).OffLine_InitialMarginOffset = 0;
                        (m as ICashMarginCalc).OffLine_InitialMarginMultiplier = 0;
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise("OSE-3813", exp.StackTrace +
                    TTUILabelConstants.OSE_LBL_SPACE + exp.Message);
            }
        }

        /// <summary>
        /// Method to clear margin values for the objects in the list.
        /// </summary>
        public static void ClearMarginValues()
        {
            try
            {
                // Walks every entry of both kinds and resets DisplayMargin and RequiredMargin on
                // all of them. The type checks below then clear the fields that only one class
                // has.
                foreach (IMargin m in ms)
                {
                    m.DisplayMargin = 0;
                    // The cast to decimal? is needed so both branches of the conditional share a
                    // nullable type. Online users get 0, while any other user type gets null.
                    m.RequiredMargin =
                        Connection.UserType == Constants.User.ON_LINE ? (decimal?)0 : null;
                    // An entry matches at most one of these branches; an IMargin that is neither
                    // class keeps its other fields.
                    if (m is CashRiskMargin)
                    {
                        (m as CashRiskMargin).InitialMargin = 0;
                        (m as CashRiskMargin).InitialMarginOffset = 0;
                        (m as CashRiskMargin).InitialMarginMultiplier = 0;
                        (m as CashRiskMargin).OffLine_InitialMarginOffset = 0;
                        (m as CashRiskMargin).OffLine_InitialMarginMultiplier = 0;
                    }
                    else if (m is DerivativeRiskMargin)
                    {
                        (m as DerivativeRiskMargin).span_SynInvFrac = 0;
                        (m as DerivativeRiskMargin).spanPeakBufferValue = 0;
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise("OSE-3858", exp.StackTrace +
                    TTUILabelConstants.OSE_LBL_SPACE + exp.Message);
            }
        }

        /// <summary>
        /// Method to create Span request string based on OrderType.
        /// </summary>
        /// <param name="reqId">Request ID to be used to parse the response.</param>
        /// <param name="order">Order object for which span requeest to be created.</param>
        /// <returns>Span request string based on OrderType.</returns>
        public static string GetSpanCalcRequest(string reqId, IOrder order)
        {
            // Stays empty on every failure path. An empty return means no request was built,
            // whether the contract was missing, the exchange type was blank or an exception was
            // raised.
            string spanCalcReq = string.Empty;
            try
            {
                // The scrip master is looked up by the order's product type and by a key built
                // from the product type and instrument. The result is cast to DerScripMaster, so a
                // lookup that returns another type throws and ends in the OSE-3972 handler.
                DerScripMaster derObj = (DerScripMaster)PreferenceManager.GetOrSearchScripMaster(order.ProductType.ToString(),
                    PreferenceManager.GetKeySeparator(order.ProductType.ToString(), order.Instrument));
                // Both the contract and the exchange type are required. The exchange type is
                // passed on as the CLIENT value in one of the request's client branches.
                if (derObj != null && !string.IsNullOrEmpty(order.ExchangeType))
                {
                    // The SpanCalc built from the contract and the order is turned into text by
                    // GetPCodeString, together with the exchange type and the request id, which is
                    // echoed in the REQID field.
                    spanCalcReq = GetPCodeString(new SpanCalc(order.ProductType.ToString(), derObj.InstrumentName,
                        derObj.Symbol, order.Instrument, derObj.strExpDt, order.Expiry.ToString(),
                        derObj.MarketLot.ToString(), order.Quantity.ToString(),
                        derObj.StrikePrice, derObj.OptionType, derObj.MarketLot, derObj.ApplicableMargin, order.AONInColumn22), order.ExchangeType, reqId);
                }
                else
                {
                    // Unlike the other handlers, this one leaves the event id empty. It puts the
                    // code at the front of the message text, followed by the rejected exchange
                    // type.
                    GeneralEvents.Reference.Raise(string.Empty,
                        "OSE-3879" + TTUILabelConstants.OSE_LBL_COLON + TTUILabelConstants.OSE_EXCHANGE_NOT_VALID_FOR_SPAN +
                        order.ExchangeType);
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise("OSE-3972", exp.StackTrace + TTUILabelConstants.OSE_LBL_SPACE + exp.Message);
            }
            return spanCalcReq;
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Builds the request as a run of pipe-separated fields. In order, these are a fixed header
        /// with the session id, a PC code chosen by instrument, the request id and fixed flags,
        /// category and instrument, a client block chosen by user type, and one contract leg whose
        /// field names end in 1. Returns an empty string if any step throws.
        /// </summary>
        private static string GetPCodeString(SpanCalc spanCalc, string exchangeType, string reqId)
        {
            StringBuilder header = new StringBuilder();
            string category = string.Empty;
            string instrument = string.Empty;
            try
            {
                header.Append("IGW150073");
                header.Append("|");
                header.Append("1.5");
                header.Append(Constants.SessionID);
                header.Append("|");

                // Each instrument maps to a PC number, a normalised instrument name and a category
                // group. Paired alternate names share one case: OPTIONS_ALT2 becomes OPTIONS_ALT1
                // and OPTIONS_ALT3 becomes OPTIONS_ALT4. There is no default, so an unlisted
                // instrument gets no PC field and empty PCATEGORY and PINST values.
                switch (spanCalc.Instrument)
                {
                    case "OPTSTK":
                        header.Append("PC");
                        header.Append(1228);
                        header.Append("|");
                        instrument = "OPTSTK";
                        category = "GROUP_A";
                        break;

                    case "FUTSTK":
                    case "FUTURES_ALT1":
                        header.Append("PC");
                        header.Append(1430);
                        header.Append("|");
                        instrument = "FUTSTK";
                        category = "GROUP_B";
                        break;

                    case "FUTIDX":
                    case "FUTURES_ALT2":
                        header.Append("PC");
                        header.Append(1530);
                        header.Append("|");
                        instrument = "FUTIDX";
                        category = "GROUP_C";
                        break;

                    case "OPTIDX":
                        header.Append("PC");
                        header.Append(1728);
                        header.Append("|");
                        instrument = "OPTIDX";
                        category = "GROUP_D";
                        break;

                    case "OPTIONS_ALT1":
                    case "OPTIONS_ALT2":
                        header.Append("PC");
                        header.Append(1270);
                        header.Append("|");
                        instrument = "OPTIONS_ALT1";
                        category = "GROUP_E";
                        break;

                    case "OPTIONS_ALT3":
                    case "OPTIONS_ALT4":
                        header.Append("PC");
                        header.Append(1284);
                        header.Append("|");
                        instrument = "OPTIONS_ALT4";
                        category = "GROUP_F";
                        break;
                }

                header.Append("REQID=");
                header.Append(reqId);
                header.Append("|");
                header.Append("HLOADIND");
                header.Append("|");
                header.Append("SIGNIFICANCE");
                header.Append("|");
                header.Append("SELECTION");
                header.Append("|");
                header.Append("COVERAGE");
                header.Append("|");
                header.Append("PCATEGORY=");
                header.Append(category);
                header.Append("|");
                header.Append("PINST=");
                header.Append(instrument);
                header.Append("|");

                // The client block depends on the user type. An expert user with advance orders
                // enabled sends the exchange type as CLIENT with two fixed tags. Other non-dealer
                // users send their own login, PAN and DPID from LoginManager, and dealers send the
                // same fields from UserManager.
                if (SpanRiskEngine.spanInstance.IsAdvanceOrderEnabled && UserManager.UserType == Constants.UserType.EXPERT)
                {
                    header.Append("CLIENT=");
                    header.Append(exchangeType);
                    header.Append("|");
                    header.Append("NDPRequestID");
                    header.Append("|");
                    header.Append("DRA_OSE_Coverage");
                    header.Append("|");
                }
                else if (UserManager.UserType != Constants.UserType.DEALER)
                {
                    header.Append("CLIENT=");
                    header.Append(LoginManager.LoginId);
                    header.Append("|");
                    header.Append("PAN=");
                    header.Append(LoginManager.PanCode);
                    header.Append("|");
                    header.Append("DPID=");
                    header.Append(LoginManager.DPID);
                    header.Append("|");
                }
                else
                {
                    header.Append("CLIENT=");
                    header.Append(UserManager.LoginId);
                    header.Append("|");
                    header.Append("PAN=");
                    header.Append(UserManager.PanCode);
                    header.Append("|");
                    header.Append("DPID=");
                    header.Append(UserManager.DPID);
                    header.Append("|");
                }

                // The leg index is fixed at 0, so every leg field carries the suffix 1, for
                // example PSYMBOL1 and PQTY1.
                int index = 0;
                header.Append("PINSTNAME" + (index + 1).ToString() + "=");
                // Keeps only the text before the first space, so "OPTIDX X" gives "OPTIDX". For a
                // name with no space, IndexOf returns -1 and Substring throws, so the whole
                // request comes back empty.
                header.Append(spanCalc.InstrumentName.Substring(0, spanCalc.InstrumentName.IndexOf(' ')));
                header.Append("|");
                header.Append("PSYMBOL" + (index + 1).ToString() + "=");
                header.Append(spanCalc.Symbol);
                header.Append("|");
                header.Append("PEXPDT" + (index + 1).ToString() + "=");
                header.Append(spanCalc.ExpiryDate + "-EXP");
                header.Append("|");
                header.Append("POPTTYPE" + (index + 1).ToString() + "=");

                // The test uses the normalised instrument from the switch, so the alternate option
                // names reach this branch too.
                if (instrument == "OPTSTK" || instrument == "OPTIDX" || instrument == "OPTIONS_ALT4" || instrument == "OPTIONS_ALT1")
                {
                    // An option type of NA is sent as XX, and no strike field follows it.
                    if (spanCalc.OptionType == "NA")
                    {
                        header.Append("XX");
                        header.Append("|");
                    }
                    else if (spanCalc.OptionType == "XX" || spanCalc.OptionType == "YY" || spanCalc.OptionType == "NA")
                    {
                        // XX and YY are sent as given with a fixed strike of 100; any other option
                        // type sends the contract's own strike.
                        header.Append(spanCalc.OptionType);
                        header.Append("|");
                        header.Append("PSTRPR" + (index + 1).ToString() + "=");
                        header.Append("100");
                        header.Append("|");
                    }
                    else
                    {
                        header.Append(spanCalc.OptionType);
                        header.Append("|");
                        header.Append("PSTRPR" + (index + 1).ToString() + "=");
                        header.Append(spanCalc.StrikePrice);
                        header.Append("|");
                    }

                    // XX and YY get a zero premium; every other option type, NA included, sends
                    // the premium scaled by 100.
                    if (spanCalc.OptionType == "XX" || spanCalc.OptionType == "YY")
                    {
                        header.Append("PPREMIUM" + (index + 1).ToString() + "=");
                        header.Append("0");
                        header.Append("|");
                    }
                    else
                    {
                        header.Append("PPREMIUM" + (index + 1).ToString() + "=");
                        // A premium of 2.5 is sent as 250.
                        header.Append(spanCalc.Premium * 100f);
                        header.Append("|");
                    }
                }
                else
                {
                    // Non-option instruments always send placeholder option fields: type XX,
                    // strike 100 and premium 0.
                    header.Append("XX");
                    header.Append("|");
                    header.Append("PSTRPR" + (index + 1).ToString() + "=");
                    header.Append("100");
                    header.Append("|");
                    header.Append("PPREMIUM" + (index + 1).ToString() + "=");
                    header.Append("0");
                    header.Append("|");
                }

                header.Append("PCTAG" + (index + 1).ToString() + "=");
                // Only the first character of the contract tag is sent. An empty tag makes
                // Substring throw, and the request comes back empty.
                header.Append(spanCalc.ContractTag.Substring(0, 1));
                header.Append("|");
                header.Append("PQTY" + (index + 1).ToString() + "=");
                header.Append(spanCalc.Quantity);
                header.Append("|");
                header.Append("PMARGIN" + (index + 1).ToString() + "=");
                // The applicable margin is converted to double and scaled by 100, so 0.25 is sent
                // as 25.
                header.Append(Convert.ToDouble(spanCalc.ApplicableMargin) * 100d);
                header.Append("|");
                // The fixed value 3000 ends the string, with no pipe after it.
                header.Append("3000");
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise("OSE-4218",
                    exp.StackTrace + TTUILabelConstants.OSE_LBL_SPACE + exp.Message);
                // Clears what was built so far, so a partly built request is never returned. The
                // caller gets an empty string, the same as when the contract is missing.
                header = header.Remove(0, header.ToString().Length);
            }
            return header.ToString();
        }

        #endregion
    }
}
