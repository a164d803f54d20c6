/*
 * Turns raw order-report string arrays into derived values and labels, and runs the worker threads
 * that consume those records. Each array is read by fixed index: a notation field picks the
 * instrument family, a scrip lookup through StockBoardDataRegistrar supplies contract details, and
 * prices arrive as scaled integers divided by 100 or 10000. Small static mappers turn an
 * order-type field into one label paired with a bid or offer brush. InitializeThreads must run
 * before StartThreads, and StartThreads before StopThreads. Most methods log failures and return a
 * fallback value instead of throwing.
 */
using Pelralix.TradeTiger.Global;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Media;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class TradeExchange
    {
        /// <summary>
        /// Entry point for an acknowledgement record; it hands the fields unchanged to
        /// ProcessOrderAcknowledgement.
        /// </summary>
        protected void ProcessExchangeOrderAcknowledgement(String[] inData)
        {
            // Any exception from the acknowledgement handler is traced here and not passed on, so
            // one bad record cannot break the caller's receive path.
            try
            {
                ProcessOrderAcknowledgement(inData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(this, "Error in ProcessExchangeOrderAcknowledgement, Exception : " + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns the notional amount and a validity flag for one order-report record. Field 34
        /// selects the notation and field 25 holds a scaled price. Field 24 is parsed as an integer
        /// multiplier, and field 33 may carry a notional that was already computed. An unrecognised
        /// notation counts as valid with a notional of 0. A currency record whose scrip cannot be
        /// found counts as invalid.
        /// </summary>
        static Tuple<float, bool> CalculateNotional(String[] c)
        {
            // These start at zero and false, so a failure before any case assigns them yields (0,
            // false).
            float notionalAmount = 0;
            float lotSize = 0;
            bool isValid = false;
            try
            {
                // The equity-derivative and equity groups below run the same steps; the currency
                // groups differ only in the extra cm.LotSize factor.
                switch (c[34])
                {
                    case Constants.NOTATION_DERIVATIVES:
                    case Constants.NOTATION_EQUITY_DERIVATIVES:
                        {
                            isValid = true;
                            // Equity and derivative prices are carried as integers scaled by 100.
                            // For example, "12550" becomes 125.5.
                            lotSize = float.Parse(c[25]);
                            lotSize /= 100;
                            notionalAmount = 0;
                            
                            // An empty or "0" field 33 means no notional was supplied, so it is
                            // built as price times field 24. For example, 125.5 × 10 gives 1255.
                            // Otherwise field 33 is used directly after dividing by 100, so
                            // "250000" gives 2500.
                            if (c[33] == ("") || c[33] == ("0"))
                            {
                                notionalAmount = lotSize * int.Parse(c[24]);
                            }
                            else
                            {
                                notionalAmount = float.Parse(c[33]) / 100;
                            }
                            break;
                        }
                    case Constants.NOTATION_EQUITY:
                    case Constants.NOTATION_EQUITY_CASH:
                        {
                            isValid = true;
                            lotSize = float.Parse(c[25]);
                            lotSize /= 100;
                            notionalAmount = 0;
                            if (c[33] == ("") || c[33] == ("0"))
                            {
                                notionalAmount = lotSize * int.Parse(c[24]);
                            }
                            else
                            {
                                
                                notionalAmount = float.Parse(c[33]) / 100;
                                
                            }
                            break;
                        }
                    case Constants.NOTATION_CURRENCY:
                        {
                            // The scrip is looked up by the exchange code derived from the
                            // notation and the token in field 27. The cast throws if the registrar
                            // returns a different ScripMaster type, and that exception lands in
                            // the catch below.
                            CurrencyScripMaster cm = (CurrencyScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(c[34].GetExchangeCode(), c[27]);
                            lotSize = float.Parse(c[25]);
                            // Currency prices are scaled by 10000, so "745000" becomes 74.5.
                            lotSize /= 10000;
                            notionalAmount = 0;
                            // Without scrip data there is no ContractSize, so the record is
                            // reported invalid with a notional of 0.
                            if (null == cm)
                            {
                                isValid = false;
                                break;
                            }
                            // The notional is price × contract size × quantity. For example, 74.5
                            // × 1000 × 2 gives 149000.
                            notionalAmount = (lotSize * cm.ContractSize * int.Parse(c[24]));
                            isValid = true;
                            break;
                        }
                    case Constants.NOTATION_CURRENCY_DERIVATIVES:
                        {
                            CurrencyScripMaster cm = (CurrencyScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(c[34].GetExchangeCode(), c[27]);
                            lotSize = float.Parse(c[25]);
                            lotSize /= 10000;
                            notionalAmount = 0;
                            if (null == cm)
                            {
                                isValid = false;
                                break;
                            }
                            // Currency derivatives also multiply by the scrip's LotSize. For
                            // example, 74.5 × 1 × 1000 × 2 gives 149000.
                            notionalAmount = (lotSize * cm.LotSize * cm.ContractSize * int.Parse(c[24]));
                            isValid = true;
                            break;
                        }
                    // For other notations there is nothing to compute, so the record is accepted
                    // with a notional of 0.
                    default:
                        {
                            isValid = true;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // The error is only traced, and the method still returns whatever notionalAmount
                // and isValid held when the exception occurred.
                GeneralEvents.Reference.Trace(null, "Error in CalculateNotional,Exception : " + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }
            return Tuple.Create(notionalAmount, isValid);
        }
        /// <summary>
        /// Builds a text block for one record's instrument plus its open and high prices. Here
        /// field 30 selects the notation, field 19 is the scrip token, and fields 27 and 28 are the
        /// scaled open and high prices. An unrecognised notation yields an empty builder.
        /// </summary>
        StringBuilder Prepareohlcdata(String[] inData)
        {
            try
            {
                StringBuilder str = new StringBuilder();
                // The inner handler traces the error and still returns the builder with whatever
                // had been appended before the failure.
                try
                {
                    ScripMaster scripData = null;
                    switch (inData[30])
                    {
                        case Constants.NOTATION_DERIVATIVES:
                            {
                                // For this notation the scrip is looked up under the fixed XRT
                                // code rather than one derived from field 30.
                                scripData = (DerScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.XRT, inData[19]);
                                if (scripData != null)
                                {
                                    // The scrip detail is emitted only when the lookup succeeds. A
                                    // missing scrip means the price parts start the text.
                                    str.Append(scripData.ScripOnlyDetail()).Append(Constants.SEMICOLON);
                                }
                                // An open of exactly 0 is shown as a hyphen followed by a
                                // semicolon instead of "O:". The check uses int.Parse, so a field
                                // with a decimal point throws and lands in the inner catch.
                                if (int.Parse(inData[27]) == 0)
                                {
                                    str.Append(Constants.HYPHEN).Append(Constants.SEMICOLON);
                                }
                                else
                                {
                                    float openPrice = float.Parse(inData[27]);
                                    openPrice /= 100;
                                    // For example, "12550" is written as "O:125.5" followed by a
                                    // newline. Because float-to-string uses the thread culture,
                                    // the decimal separator depends on it.
                                    str.Append("O:" + openPrice + Constants.NEWLINE);
                                }
                                // A high of zero or below is left out entirely, so the text may
                                // end after the open part.
                                if (int.Parse(inData[28]) <= 0)
                                {
                                    break;
                                }
                                float highPrice = float.Parse(inData[28]);
                                highPrice /= 100;
                                str.Append("H:" + highPrice + Constants.NEWLINE);
                                break;
                            }
                        case Constants.NOTATION_EQUITY_DERIVATIVES:
                            {
                                // Equity derivatives derive the exchange code from the notation in
                                // field 30, and the lookup result is cast to DerScripMaster.
                                scripData = (DerScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(inData[30].GetExchangeCode(), inData[19]);
                                if (scripData != null)
                                {
                                    str.Append(scripData.ScripOnlyDetail()).Append(Constants.SEMICOLON);
                                }
                                if (int.Parse(inData[27]) == 0)
                                {
                                    str.Append(Constants.HYPHEN).Append(Constants.SEMICOLON);
                                }
                                else
                                {
                                    float openPrice = float.Parse(inData[27]);
                                    openPrice /= 100;
                                    str.Append("O:" + openPrice + Constants.NEWLINE);
                                }
                                if (int.Parse(inData[28]) <= 0)
                                {
                                    break;
                                }
                                float highPrice = float.Parse(inData[28]);
                                highPrice /= 100;
                                str.Append("H:" + highPrice + Constants.NEWLINE);
                                break;
                            }
                        case Constants.NOTATION_EQUITY:
                        case Constants.NOTATION_EQUITY_CASH:
                            {
                                // Both equity notations share this branch and cast to
                                // CommScripMaster. A scrip of another type throws
                                // InvalidCastException, which the inner catch handles.
                                scripData = (CommScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(inData[30].GetExchangeCode(), inData[19]);
                                if (scripData != null)
                                {
                                    str.Append(scripData.ScripOnlyDetail()).Append(Constants.SEMICOLON);
                                }
                                if (int.Parse(inData[27]) == 0)
                                {
                                    str.Append(Constants.HYPHEN).Append(Constants.SEMICOLON);
                                }
                                else
                                {
                                    float openPrice = float.Parse(inData[27]);
                                    openPrice /= 100;
                                    str.Append("O:" + openPrice + Constants.NEWLINE);
                                }
                                if (int.Parse(inData[28]) <= 0)
                                {
                                    break;
                                }
                                float highPrice = float.Parse(inData[28]);
                                highPrice /= 100;
                                str.Append("H:" + highPrice + Constants.NEWLINE);
                                break;
                            }
                        case Constants.NOTATION_CURRENCY:
                            {
                                // Currency records are looked up under the fixed CU code.
                                scripData = (CurrencyScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.CU, inData[19]);
                                if (scripData != null)
                                {
                                    str.Append(scripData.ScripOnlyDetail()).Append(Constants.SEMICOLON);
                                }
                                if (int.Parse(inData[27]) == 0)
                                {
                                    str.Append(Constants.HYPHEN).Append(Constants.SEMICOLON);
                                }
                                else
                                {
                                    // The open is parsed as a decimal, scaled by 10000 and rounded
                                    // to four places. For example, "12345678" becomes 1234.5678
                                    // and is written as "O:1,234.5678". The format always shows
                                    // four decimals, so "745000" prints as "74.5000".
                                    decimal openPrice = decimal.Parse(inData[27]);
                                    openPrice = (openPrice / 10000).RoundNum(4);
                                    str.Append("O:" + openPrice.ToString("###,##0.0000") + Constants.NEWLINE);
                                }
                                if (int.Parse(inData[28]) <= 0)
                                {
                                    break;
                                }
                                // The high takes the float path with no fixed format, so the same
                                // scaled value can print with fewer decimals than the open does.
                                float highPrice = float.Parse(inData[28]);
                                highPrice /= 10000;
                                str.Append("H:" + highPrice + Constants.NEWLINE);
                                break;
                            }
                        case Constants.NOTATION_CURRENCY_DERIVATIVES:
                            {
                                // Currency derivatives are looked up under the fixed FC code.
                                // Apart from that lookup, this branch produces the same output as
                                // the currency branch.
                                scripData = (CurrencyScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.FC, inData[19]);
                                if (scripData != null)
                                {
                                    str.Append(scripData.ScripOnlyDetail()).Append(Constants.SEMICOLON);
                                }
                                if (int.Parse(inData[27]) == 0)
                                {
                                    str.Append(Constants.HYPHEN).Append(Constants.SEMICOLON);
                                }
                                else
                                {
                                    decimal openPrice = decimal.Parse(inData[27]);
                                    openPrice = (openPrice / 10000).RoundNum(4);
                                    str.Append("O:" + openPrice.ToString("###,##0.0000") + Constants.NEWLINE);
                                }
                                // The condition is written positively here, but the result matches
                                // the other branches: only a positive high is appended.
                                if (int.Parse(inData[28]) > 0)
                                {
                                    float highPrice = float.Parse(inData[28]);
                                    highPrice /= 10000;
                                    str.Append("H:" + highPrice + Constants.NEWLINE);
                                }
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Trace(null, "Error in Prepareohlcdata, Exception : " + ex.Message + Constants.NEWLINE + ex.StackTrace);
                }
                return str;
            }
            catch (Exception ex)
            {
                // This outer handler returns null instead of a builder, so callers must allow for
                // both an empty builder and null.
                ExceptionTracer.OnOrderReport(this, ex.Message + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Returns the scrip detail text for the record's notation (field 34) and token (field 27).
        /// When isTail is set, a semicolon is appended so the name can be joined with more fields.
        /// An unrecognised notation or a failed lookup gives an empty name, or just ";" when isTail
        /// is set.
        /// </summary>
        String GetScripName(String[] inData, bool isTail)
        {
            StringBuilder str;
            try
            {
                str=new StringBuilder();
                ScripMaster scripData = null;
                switch (inData[34])
                {
                    // Unlike CalculateNotional, each notation here maps to a fixed exchange
                    // constant: XRT, XQN, NC, EQD, CU or FC.
                    case Constants.NOTATION_DERIVATIVES:
                        {
                            scripData = (DerScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.XRT, inData[27]);
                            if (null != scripData)
                            {
                                str.Append(scripData.ScripOnlyDetail());
                            }
                        }
                        break;
                    case Constants.NOTATION_EQUITY_DERIVATIVES:
                        {
                            scripData = (DerScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.XQN, inData[27]);
                            if (null != scripData)
                            {
                                str.Append(scripData.ScripOnlyDetail());
                            }
                        }
                        break;
                    case Constants.NOTATION_EQUITY:
                        {
                            // Equity and equity-cash use separate exchange codes here (NC and
                            // EQD), even though CalculateNotional handles them in one shared
                            // branch.
                            scripData = (CommScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.NC, inData[27]);
                            if (null != scripData)
                            {
                                str.Append(scripData.ScripOnlyDetail());
                            }
                            break;
                        }
                    case Constants.NOTATION_EQUITY_CASH:
                        {
                            scripData = (CommScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.EQD, inData[27]);
                            if (null != scripData)
                            {
                                str.Append(scripData.ScripOnlyDetail());
                            }
                            break;
                        }
                    case Constants.NOTATION_CURRENCY:
                        {
                            scripData = (CurrencyScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.CU, inData[27]);
                            if (null != scripData)
                            {
                                str.Append(scripData.ScripOnlyDetail());
                            }
                            break;
                        }
                    case Constants.NOTATION_CURRENCY_DERIVATIVES:
                        {
                            scripData = (CurrencyScripMaster)StockBoardDataRegistrar.CheckAndGetScripData(Constants.FC, inData[27]);
                            if (null != scripData)
                            {
                                str.Append(scripData.ScripOnlyDetail());
                            }
                            break;
                        }
                    default:
                        {
                            str.Append("");
                            break;
                        }
                }
                // The semicolon is added even when no scrip text was appended.
                if (isTail)
                {
                    str.Append(Constants.SEMICOLON);
                }
                return str.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Trace(null, "Exception : " + ex.Message + Constants.NEWLINE + ex.StackTrace);
                return string.Empty;
            }
        }
        /// <summary>
        /// Maps the order-type code in field 19 to a one-entry dictionary of label and brush.
        /// Callers read the single key as the label and its value as the colour. The brush comes
        /// from ExchangeMarketByPrice: bid for PUT_OR_HIT_ON_BID, MATCH_ONLY_ON_OFFER and
        /// TAKE_ONLY_ON_OFFER, and offer for every other code, including unknown ones.
        /// </summary>
        static Dictionary<String, Brush> GetBuySellNBrush(String[] c)
        {
            Brush br;
            StringBuilder key = new StringBuilder();
            Dictionary<String, Brush> retData = new Dictionary<String, Brush>();
            // The label side collapses the codes to BUY, SELL or SPREAD, apart from the two TAKE
            // codes, which keep a specific label plus a newline.
            switch (c[19])
            {
                case Constants.PUT_OR_HIT_ON_BID:
                    {
                        key.Append(Constants.BUY);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.HIT_OR_LIFT_THE_BID:
                    {
                        key.Append(Constants.SELL);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.VAR_MKT:
                case Constants.VAR_MKT_WITH_CUST_REF:
                    {
                        key.Append(Constants.SPREAD);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.MATCH_ONLY_ON_OFFER:
                    {
                        key.Append(Constants.BUY);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.MATCH_ONLY_ON_BID:
                    {
                        key.Append(Constants.SELL);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.TAKE_ONLY_ON_OFFER:
                    {
                        key.Append(Constants.TAKE_ON_BID).Append(Constants.NEWLINE);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.TAKE_OPTION_OR_BH:
                    {
                        key.Append(Constants.TAKE_ON_OFFER).Append(Constants.NEWLINE);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                // Unknown order types get the literal label "NEW NST" with the offer brush.
                default:
                    {
                        key.Append("NEW NST");
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
            }
            // A new dictionary is built on every call, so this Add never meets a duplicate key.
            retData.Add(key.ToString(), br);
            return retData;
        }
        /// <summary>
        /// Uses the same field 19 codes and the same brush choice as GetBuySellNBrush, but every
        /// code gets its own specific label. The MATCH and TAKE labels end with a newline, while
        /// the NEW_ON_BID, NEW_ON_OFFER and NEW_INT labels do not.
        /// </summary>
        static Dictionary<String, Brush> GetTransType(String[] c)
        {
            Brush br;
            StringBuilder key = new StringBuilder();
            Dictionary<String, Brush> retData = new Dictionary<String, Brush>();
            switch (c[19])
            {
                case Constants.PUT_OR_HIT_ON_BID:
                    {
                        key.Append(Constants.NEW_ON_BID);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.HIT_OR_LIFT_THE_BID:
                    {
                        key.Append(Constants.NEW_ON_OFFER);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.VAR_MKT:
                case Constants.VAR_MKT_WITH_CUST_REF:
                    {
                        key.Append(Constants.NEW_INT);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.MATCH_ONLY_ON_OFFER:
                    {
                        // The label and the brush pair across sides: MATCH_ONLY_ON_OFFER is
                        // labelled MATCH_ON_BID and coloured with the bid brush.
                        key.Append(Constants.MATCH_ON_BID).Append(Constants.NEWLINE);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.MATCH_ONLY_ON_BID:
                    {
                        key.Append(Constants.MATCH_ON_OFFER).Append(Constants.NEWLINE);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.TAKE_ONLY_ON_OFFER:
                    {
                        key.Append(Constants.TAKE_ON_BID).Append(Constants.NEWLINE);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.TAKE_OPTION_OR_BH:
                    {
                        key.Append(Constants.TAKE_ON_OFFER).Append(Constants.NEWLINE);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                default:
                    {
                        key.Append("NEW NST");
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
            }
            retData.Add(key.ToString(), br);
            return retData;
        }
        /// <summary>
        /// Follows the GetBuySellNBrush labels for the plain buy and sell codes. It uses the _SPACE
        /// variants of the constants for the variable-market and TAKE codes, so none of its labels
        /// contain a newline.
        /// </summary>
        static Dictionary<String, Brush> GetTransTypeWithoutBoldTag(String[] c)
        {
            Brush br;
            StringBuilder key = new StringBuilder();
            Dictionary<String, Brush> retData = new Dictionary<String, Brush>();
            switch (c[19])
            {
                case Constants.PUT_OR_HIT_ON_BID:
                    {
                        key.Append(Constants.BUY);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.HIT_OR_LIFT_THE_BID:
                    {
                        key.Append(Constants.SELL);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.VAR_MKT:
                case Constants.VAR_MKT_WITH_CUST_REF:
                    {
                        key.Append(Constants.NEW_INT_SPACE);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.MATCH_ONLY_ON_OFFER:
                    {
                        key.Append(Constants.BUY);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.MATCH_ONLY_ON_BID:
                    {
                        key.Append(Constants.SELL);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                case Constants.TAKE_ONLY_ON_OFFER:
                    {
                        key.Append(Constants.TAKE_ON_BID_SPACE);
                        br = ExchangeMarketByPrice.GetBidBrush();
                        break;
                    }
                case Constants.TAKE_OPTION_OR_BH:
                    {
                        key.Append(Constants.TAKE_ON_OFFER_SPACE);
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
                default:
                    {
                        key.Append("NEW NST");
                        br = ExchangeMarketByPrice.GetOfferBrush();
                        break;
                    }
            }
            retData.Add(key.ToString(), br);
            return retData;
        }
        /// <summary>
        /// Replaces the caller's list with a new one holding inCnt threads that have not been
        /// started. The ref parameter means the caller's variable points to the new list as soon as
        /// this method begins.
        /// </summary>
        void InitializeThreads(ref List<Thread> inThreads, string inType, int inCnt)
        {
            inThreads = new List<Thread>();
            List<Thread> iLocker = inThreads;
            // The lock is taken on the new list, so any other code that locks the same list waits
            // until the whole batch has been added.
            lock (iLocker)
            {
                Thread thr = null;
                for (int i = 0; i < inCnt; i++)
                {
                    try
                    {
                        // Only "MON" and "PROC" choose a thread body. thr is declared outside the
                        // loop, so each pass either assigns a new thread or keeps the previous
                        // value.
                        switch (inType)
                        {
                            case "MON":
                                {
                                    thr = new Thread(StartMonitorThread);
                                    break;
                                }
                            case "PROC":
                                {
                                    thr = new Thread(ProcessOrderReportData);
                                    break;
                                }
                        }
                        if (thr != null)
                        {
                            // Setting the culture on the worker matters because the parsing above,
                            // such as float.Parse and decimal.Parse, follows the thread's current
                            // culture.
                            thr.CurrentCulture = Constants.AppCulterInfo;
                            // Each name joins the runtime type's full name, inType and the index,
                            // so the third worker of a "PROC" batch ends in "PROC2".
                            thr.Name = this.GetType().ToString() + inType + i.ToString();
                            // Background threads do not keep the process alive at shutdown.
                            thr.IsBackground = true;
                        }
                        try
                        {
                            inThreads.Add(thr);
                        }
                        catch (Exception e)
                        {
                            ExceptionTracer.OnOrderReport(this, e.Message + e.StackTrace);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionTracer.OnOrderReport(this, ex.Message + ex.StackTrace);
                    }
                }
            }
        }
        /// <summary>
        /// Starts every thread in a list built by InitializeThreads while holding that list's lock.
        /// A failure on one thread is traced, and the loop carries on with the rest.
        /// </summary>
        void StartThreads(List<Thread> inThreads)
        {
            List<Thread> iLocker = inThreads;
            lock (iLocker)
            {
                inThreads.ForEach(iThread =>
                {
                    try
                    {
                        iThread.Start();
                    }
                    catch (ThreadStateException e)
                    {
                        GeneralEvents.Reference.Trace(this, e.Message + Environment.NewLine + e.StackTrace);
                    }
                    catch (ThreadAbortException)
                    {
                        GeneralEvents.Reference.Trace(null, "Thread to monitor MIS watch aborted in start.");
                    }
                    catch (Exception e)
                    {
                        GeneralEvents.Reference.Trace(this, e.Message + Environment.NewLine + e.StackTrace);
                    }
                }
                );
            }
        }
        /// <summary>
        /// Calls the Stop extension on every thread in the list while holding its lock, then calls
        /// fm.Join() when fm is set. The Join part runs even when inThreads is null.
        /// </summary>
        void StopThreads(List<Thread> inThreads)
        {
            if (inThreads != null)
            {
                List<Thread> iLocker = inThreads;
                lock (iLocker)
                {
                    inThreads.ForEach(iThread =>
                    {
                        iThread.Stop();
                    }
                    );

                }
            }
            try
            {
                // Join can block the calling thread, and any exception it raises is logged instead
                // of propagated.
                if (null != fm)
                {
                    fm.Join();
                }
            }
            catch (SecurityException e)
            {
                ExceptionTracer.OnOrderReport(this, e.Message + e.StackTrace);
            }
            catch (ThreadStateException e)
            {
                ExceptionTracer.OnOrderReport(this, e.Message + e.StackTrace);
            }
            catch (ThreadAbortException)
            {
                GeneralEvents.Reference.Trace(null, "Thread to monitor MIS watch aborted in stop.");
            }
            catch (Exception e)
            {
                ExceptionTracer.OnOrderReport(this, e.Message + e.StackTrace);
            }
        }
        /// <summary>
        /// Worker body for "PROC" threads. Each pass takes one record from fl, builds an
        /// OrderReportHeader from it with CreateOrderReportHeader, and passes both to
        /// UpdateOrderReport.
        /// </summary>
        private void ProcessOrderReportData()
        {
            Boolean x = true;
            String[] tempString = null;
            // x starts true, and nothing in this method sets it to false.
            while (x)
            {
                try
                {
                    tempString = fl.Dequeue();
                    OrderReportHeader orderHeader = tempString.CreateOrderReportHeader();
                    this.UpdateOrderReport(orderHeader, tempString);
                }
                catch (ThreadAbortException)
                {
                    GeneralEvents.Reference.Trace(null, "Thread for order report aborted in Process order data thread.");
                }
                catch (Exception ex)
                {
                    ExceptionTracer.OnOrderReport(this, ("Exception processing order data Error : " + ex.Message + ex.StackTrace));
                }
            }
        }
    }
}
