/*
 * Copies one feed value, given as a column number and a string, into the matching field of a
 * market watch entry's FeedData, and routes split server messages to per-exchange handlers.
 * UpdateMWFieldorSortFeedRequest parses the string to the field's type. For a few columns it
 * accepts a comma-separated pair and stores a value computed from the two numbers. PutInQ picks a
 * handler by the exchange code in element 5 and drops codes the running application ID does not
 * allow. For "ge" or empty codes, quote-style acknowledgements also go to the market watch or
 * search watch adders. Both methods catch every exception and report it through
 * GeneralEvents.Reference rather than rethrowing.
 */
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// All the messages received by tradetiger between exchanges are Managed in this class
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Update marketwatch field or sortfeed with the value from feed request
        /// </summary>
        /// <param name="colNumber">column number in the marketwatch object to be updated</param>
        /// <param name="mktVo">MarketWatchVO for which feed is to be updated on marketwatch</param>
        /// <param name="newVal">new value to which column is to be updated</param>
        public void UpdateMWFieldorSortFeedRequest(string colNumber, MarketWatchVO mktVo, string newVal)
        {
            // A bad number (FormatException), an out-of-range one (OverflowException) or a null
            // newVal reaching Contains or Split is caught below. Each case assigns only one field,
            // so on failure the entry keeps its previous value.
            try
            {
                // Column numbers are compared as exact strings, so " 4" or "04" match nothing. An
                // unknown column leaves the entry unchanged without any error.
                switch (colNumber)
                {
                    case "0":
                        mktVo.FeedData.Token = Convert.ToInt32(newVal);
                        break;
                    case "1":
                        mktVo.FeedData.Exchange = newVal;
                        break;
                    case "2":
                        mktVo.FeedData.ScripCode = newVal;
                        break;
                    case "3":
                        mktVo.FeedData.ScripName = newVal;
                        break;
                    case "4":
                        // A comma means the pair "current,reference", and Change becomes the
                        // percentage move between them. A plain number is stored as the change
                        // directly.
                        if (newVal.Contains(','))
                        {
                            // Only the first two comma-separated parts are read; any further parts
                            // are ignored. For example, "105,100" gives NEtvalue 105 and
                            // LastChange 100.
                            float NEtvalue = Convert.ToSingle(newVal.Split(',')[0]), LastChange = Convert.ToSingle(newVal.Split(',')[1]);
                            // A zero reference skips the assignment, so Change keeps its old value
                            // instead of becoming infinite. For "105,100" the result is (105 -
                            // 100) / 100 * 100 = 5.
                            if (LastChange != 0.0)
                                mktVo.FeedData.Change = ((NEtvalue - LastChange) / LastChange) * 100.0f;
                        }
                        else
                            mktVo.FeedData.Change = Convert.ToSingle(newVal);
                        break;
                    case "5":
                        if (newVal.Contains(','))
                        {
                            // With a comma, the field named High receives the first number minus
                            // the second rather than the first number itself.
                            float High = Convert.ToSingle(newVal.Split(',')[0]), Close = Convert.ToSingle(newVal.Split(',')[1]);
                            // For example, "120,110" stores 10 in High.
                            mktVo.FeedData.High = High - Close;
                        }
                        else
                            mktVo.FeedData.High = Convert.ToSingle(newVal);
                        break;
                    case "6":
                        mktVo.FeedData.LTP = Convert.ToSingle(newVal);
                        break;
                    case "7":
                        mktVo.FeedData.LTT = newVal;
                        break;
                    case "8":
                        mktVo.FeedData.LTQ = Convert.ToInt64(newVal);
                        break;
                    case "9":
                        mktVo.FeedData.ATP = Convert.ToSingle(newVal);
                        break;
                    case "10":
                        mktVo.FeedData.TotTradedQty = Convert.ToInt64(newVal);
                        break;
                    case "11":
                        mktVo.FeedData.Open = Convert.ToSingle(newVal);
                        break;
                    case "12":
                        mktVo.FeedData.Low = Convert.ToSingle(newVal);
                        break;
                    case "13":
                        mktVo.FeedData.OI = Convert.ToInt64(newVal);
                        break;
                    case "14":
                        mktVo.FeedData.Close = Convert.ToSingle(newVal);
                        break;
                    case "15":
                        mktVo.FeedData.BidRate = Convert.ToSingle(newVal);
                        break;
                    case "16":
                        mktVo.FeedData.AskRate = Convert.ToSingle(newVal);
                        break;
                    case "17":
                        mktVo.FeedData.UL = Convert.ToSingle(newVal);
                        break;
                    case "18":
                        mktVo.FeedData.LL = Convert.ToSingle(newVal);
                        break;
                    case "19":
                        mktVo.FeedData.AvgTradePrice = Convert.ToSingle(newVal);
                        break;
                    case "20":
                        // With a space, only the second space-separated token is kept, so "A B"
                        // stores "B" and anything after a further space is dropped. Without a
                        // space, the whole string is stored.
                        if (newVal.Contains(" "))
                            mktVo.FeedData.LastUpdateTime = newVal.Split(' ')[1];
                        else
                            mktVo.FeedData.LastUpdateTime = newVal;
                        break;
                    case "21":
                        if (newVal.Contains(" "))
                            mktVo.FeedData.LastTradeTime = newVal.Split(' ')[1];
                        else
                            mktVo.FeedData.LastTradeTime = newVal;
                        break;
                    case "22":
                        mktVo.FeedData.SecurityCircuit = Convert.ToInt16(newVal);
                        break;
                    case "23":
                        mktVo.FeedData.BidQty = Convert.ToInt64(newVal);
                        break;
                    case "24":
                        mktVo.FeedData.AskQty = Convert.ToInt64(newVal);
                        break;
                    case "25":
                        mktVo.FeedData.BQty = Convert.ToInt64(newVal);
                        break;
                    case "26":
                        mktVo.FeedData.OIChange = Convert.ToInt64(newVal);
                        break;
                    case "27":
                        mktVo.FeedData.Range = Convert.ToSingle(newVal);
                        break;
                    case "28":
                        mktVo.FeedData.QuoteBrowse = newVal;
                        break;
                    case "29":
                        mktVo.FeedData.StrikePrice = Convert.ToSingle(newVal);
                        break;
                    case "30":
                        mktVo.FeedData.YearHigh = Convert.ToSingle(newVal);
                        break;
                    case "31":
                        mktVo.FeedData.YearLow = Convert.ToSingle(newVal);
                        break;
                    case "32":
                        mktVo.FeedData.PrevClose = Convert.ToSingle(newVal);
                        break;
                    case "33":
                        mktVo.FeedData.Volume = Convert.ToInt64(newVal);
                        break;
                    case "34":
                        // The pair's product is divided by 100000 and converted to UInt32, which
                        // rounds to the nearest integer with ties going to even. For example,
                        // "250,4000" gives 1000000 / 100000 = 10, and "3,50000" gives 1.5, which
                        // rounds to 2. A negative product throws OverflowException and is caught.
                        if (newVal.Contains(','))
                            mktVo.FeedData.HighRangeLimit = Convert.ToUInt32((Convert.ToSingle(newVal.Split(',')[0]) * Convert.ToSingle(newVal.Split(',')[1])) / 100000f);
                        else
                            mktVo.FeedData.HighRangeLimit = Convert.ToUInt32(newVal);
                        break;
                    case "35":
                        mktVo.FeedData.ExpiryDate = newVal;
                        break;
                    case "36":
                        mktVo.FeedData.UpperCircuit = Convert.ToSingle(newVal);
                        break;
                    case "37":
                        mktVo.FeedData.LowerCircuit = Convert.ToSingle(newVal);
                        break;
                    case "38":
                        mktVo.FeedData.Pricerangetotal = Convert.ToSingle(newVal);
                        break;
                    case "39":
                        mktVo.FeedData.LowRangeLimit = Convert.ToUInt32(newVal);
                        break;
                    case "40":
                        mktVo.FeedData.OptionType = newVal;
                        break;
                    case "41":
                        mktVo.FeedData.InstrumentType = newVal;
                        break;
                    case "42":
                        mktVo.FeedData.GoodTillDate = newVal;
                        break;
                    case "43":
                        mktVo.FeedData.OIPerChange = Convert.ToSingle(newVal);
                        break;
                    case "44":
                        mktVo.FeedData.VolumePerChange = Convert.ToSingle(newVal);
                        break;
                    case "45":
                        mktVo.FeedData.Remarks = newVal;
                        break;
                    case "46":
                    case "47":
                    case "48":
                    case "49":
                    case "50":
                    case "51":
                    case "52":
                        // All seven columns make the same UpdateGreeks call with the same four
                        // numbers, because the column number is not passed on. A value without a
                        // comma is ignored. A value with fewer than four parts throws
                        // IndexOutOfRangeException, which is caught, so nothing is updated.
                        if (newVal.Contains(','))
                        {
                            float first = Convert.ToSingle(newVal.Split(',')[0]);
                            float second = Convert.ToSingle(newVal.Split(',')[1]);
                            float third = Convert.ToSingle(newVal.Split(',')[2]);
                            float fourth = Convert.ToSingle(newVal.Split(',')[3]);
                            mktVo.FeedData.UpdateGreeks(first, second, third, fourth);
                        }
                        break;
                    case "53":
                        mktVo.FeedData.TheoreticalPrice = Convert.ToSingle(newVal);
                        break;
                    case "54":
                        mktVo.FeedData.Premium = Convert.ToSingle(newVal);
                        break;
                }

            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is reported as fatal. The
                // method then returns normally, so the caller cannot tell that the update failed.
                GeneralEvents.Reference.FatalError(ex.ToString());
            }
        }

        /// <summary>
        /// It passes the current message to the exchange it belongs to
        /// </summary>
        /// <param name="data">message received between TT and server</param>
        public void PutInQ(string[] sdata, string data)
        {
            // The method reads sdata[2] as the message type, sdata[3] as a segment letter and
            // sdata[5] as the exchange code. An array with fewer than six elements throws and ends
            // up at the catch below.
            try
            {
                // The exchange code is lowercased, so it matches regardless of case. The type and
                // segment comparisons further down are case-sensitive, however.
                switch (sdata[5].ToLower())
                {
                    case "ge":
                    // An empty exchange code is handled exactly like "ge".
                    case "":
                        GEExchange.Add(sdata);
                        // Every "ge" message has already been added before this point. The code
                        // below only adds extra handling for "ack_qs" and "su" messages.
                        if (sdata[2].Equals("ack_qs") || sdata[2].Equals("su"))
                        {
                            // When the dictionary check succeeds, the break below leaves the
                            // switch whatever the segment is. In that case the search watch
                            // dispatch further down never runs.
                            if (HelperClass.IsDictionaryContains((DicMarketWatchCollection), Constants.LastFocusedMarketWatch))
                            {
                                // Only segment "n" is passed to MarketFirstSu; other segments are
                                // dropped here after the GEExchange add.
                                if (sdata[3].Equals("n"))
                                    MarketFirstSu(sdata);
                                break;
                            }
                        }
                        // This block is reached only when the message is "ack_qs" or "su" and the
                        // dictionary check above failed.
                        if (sdata[2].Equals("ack_qs") || sdata[2].Equals("su"))
                        {
                            // Segment letters decide the adder. "p" or "c" go to the equity adder,
                            // "i" or "j" to the index adder, and "n" or "o" to the commodity
                            // adder. Any other letter gets no further handling.
                            if (sdata[3].Equals("p") || sdata[3].Equals("c"))
                            {
                                // Each call passes the return value of a CentreMarketRightPanel
                                // method together with the whole message array.
                                SearchWatch.AddMarketWatchData(CentreMarketRightPanel.AddEquityScript(), sdata);
                            }
                            else if (sdata[3].Equals("i") || sdata[3].Equals("j"))
                            {
                                SearchWatch.AddMarketWatchIndexData(CentreMarketRightPanel.AddScript(), sdata);
                            }
                            else if (sdata[3].Equals("n") || sdata[3].Equals("o"))
                             SearchWatch.AddCommMarketWatchData(CentreMarketRightPanel.AddCommScript(), sdata);
                        }
                        break;
                    case "nc":
                        // "nc", "bc", "nf", "rn", "bf", "rm" and "mf" are accepted only when AppID
                        // is IT or MultiTerminal. Otherwise the message is dropped without any
                        // log.
                        if (Constants.AppID == Constants.AppIDs.IT || Constants.AppID == Constants.AppIDs.MultiTerminal)
                            NCExchange.Add(sdata);
                        break;
                    case "bc":
                        if (Constants.AppID == Constants.AppIDs.IT || Constants.AppID == Constants.AppIDs.MultiTerminal)
                            BCExchange.Add(sdata);
                        break;
                    case "nf":
                        if (Constants.AppID == Constants.AppIDs.IT || Constants.AppID == Constants.AppIDs.MultiTerminal)
                            NFExchange.Add(sdata);
                        break;
                    case "rn":
                        if (Constants.AppID == Constants.AppIDs.IT || Constants.AppID == Constants.AppIDs.MultiTerminal)
                            RNExchange.Add(sdata);
                        break;
                    case "bf":
                        if (Constants.AppID == Constants.AppIDs.IT || Constants.AppID == Constants.AppIDs.MultiTerminal)
                            BFExchange.Add(sdata);
                        break;
                    case "mx":
                        // "mx" and "nx" use a different gate: only MultiTerminal or MCXTerminal
                        // accept them.
                        if (Constants.AppID == Constants.AppIDs.MultiTerminal || Constants.AppID == Constants.AppIDs.MCXTerminal)
                            MXExchange.Add(sdata);
                        break;
                    case "rm":
                        if (Constants.AppID == Constants.AppIDs.IT || Constants.AppID == Constants.AppIDs.MultiTerminal)
                            RMExchange.Add(sdata);
                        break;
                    case "nx":
                        if (Constants.AppID == Constants.AppIDs.MCXTerminal || Constants.AppID == Constants.AppIDs.MultiTerminal)
                            NXExchange.Add(sdata);
                        break;
                    case "mf":
                        if (Constants.AppID == Constants.AppIDs.IT || Constants.AppID == Constants.AppIDs.MultiTerminal)
                            MFExchange.Add(sdata);
                        break;
                    default:
                        // The code is appended directly after the text with no separator.
                        GeneralEvents.Reference.Debug("Error Queue" + sdata[5]);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Unlike the update method, this report adds the method name as a prefix before
                // the exception text.
                GeneralEvents.Reference.FatalError("PutInQ function " + (ex)?.ToString());
            }
        }
    }
}
