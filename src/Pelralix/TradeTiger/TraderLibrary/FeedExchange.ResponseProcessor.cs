/*
 * Drains a queue of split response messages and routes each one, by the integer transaction code
 * in field 7, to a handler that parses its fields and calls the matching Send method. Most codes
 * are handled from a single message. OHLC download, relative strength and some alert responses
 * arrive in chunks, and their progress is kept in fields (bp, bq, ba, sbRelativeStrengthData, ey,
 * sbAlertData) across loop passes until the declared total is reached. Market status is also
 * written to the MarketData.MarketStatus table under a lock. The loop ends on a negative code, and
 * ordinary failures are logged per message before the next message is taken.
 */
#region Using Directives

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;

#endregion Using Directives

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        #region Methods

        /// <summary>
        /// Messages are taken one at a time from aa.Dequeue(), so handlers in this loop never
        /// overlap one another, and the chunk state carried between passes depends on that
        /// one-at-a-time order. The while loop is left only through the break on a negative code.
        /// </summary>
        private void ResponseProcessor()
        {
            string[] strRes;
            int transCode = 0;
            while (true)
            {
                try
                {
                    // Each item is one response already split into fields. The values up to field
                    // 7 act as a header (fields 3, 5, 6 and the code in 7 are read below), and the
                    // payload starts at field 8.
                    strRes = this.aa.Dequeue();

                    // A message whose field 7 is not an integer is skipped without logging. A
                    // message with fewer than eight fields throws here and is logged by the outer
                    // catch.
                    if (!Int32.TryParse(strRes[7].Trim(), out transCode))
                    {
                        continue;
                    }
                    // A negative code is a stop signal that ends the method, so anything queued
                    // after it is never processed by this loop.
                    if (transCode < 0)
                    {
                        break;
                    }

                    // The cast does not check the value, so a number with no matching enum member
                    // reaches the default case and is ignored.
                    Constants.RequestTranCode tranCode = (Constants.RequestTranCode)transCode;

                    switch (tranCode)
                    {
                        case Constants.RequestTranCode.MarketStatus:
                            //[8]Market Status Flag(R=Regular status; O=Close Status,etc.)
                            string marketStatusFlag = strRes[8].Trim();
                            Constants.Status marketStatus;

                            switch (marketStatusFlag)
                            {
                                case "R":
                                    marketStatus = Constants.Status.Regular;
                                    break;

                                case "O":
                                    marketStatus = Constants.Status.Closed;
                                    break;

                                case "I":
                                    marketStatus = Constants.Status.PreOpen;
                                    break;

                                case "E":
                                    marketStatus = Constants.Status.HalfDayOpen;
                                    break;

                                default:
                                    marketStatus = Constants.Status.Undefined;
                                    break;
                            }

                            // The status is stored on this instance and also in
                            // MarketData.MarketStatus keyed by this.aq. That second write locks
                            // the table object itself, so other code touching the table should
                            // lock the same object.
                            this.MarketStatus = marketStatus;

                            lock (MarketData.MarketStatus)
                            {
                                MarketData.MarketStatus[this.aq] = marketStatus;
                            }

                            //Event
                            this.SendMarketStatusResponse(this, this.aq, marketStatusFlag);

                            // The response and the log carry the raw flag letter rather than the
                            // mapped status, so listeners receive codes such as O, not Closed.
                            Event.WriteLog(GeneralEvents.Reference, this, "Status for " + this.aq.ToString() + " market is " + marketStatusFlag);

                            break;

                        case Constants.RequestTranCode.BestFive:
                            // BestFive, LTP and BestFiveSnap each catch and log their own failures
                            // with the stack trace. TickerData and IndexData rely on the outer
                            // catch instead, which also drops only that one message.
                            try
                            {
                                this.SendBestFiveResponse(this, strRes);
                            }
                            catch (Exception exBestFive)
                            {
                                this.OnWriteLog(this, exBestFive.Message + exBestFive.StackTrace);
                            }
                            break;

                        case Constants.RequestTranCode.LTP:
                            try
                            {
                                this.SendLTPResponse(this, strRes);
                            }
                            catch (Exception exLTP)
                            {
                                this.OnWriteLog(this, exLTP.Message + exLTP.StackTrace);
                            }
                            break;

                        case Constants.RequestTranCode.BestFiveSnap:
                            try
                            {
                                this.SendBestFiveSnapResponse(this, strRes);
                            }
                            catch (Exception exBestFiveSnap)
                            {
                                this.OnWriteLog(this, exBestFiveSnap.Message + exBestFiveSnap.StackTrace);
                            }
                            break;

                        case Constants.RequestTranCode.TickerData://RT_BSE_TickerData
                            this.SendTickerResponse(this, strRes);
                            break;

                        case Constants.RequestTranCode.IndexData:
                            this.SendIndexDataResponse(this, strRes);
                            break;

                        case (Constants.RequestTranCode.OhlcDownload_OrderProcessorHistorical):
                            // Field 9 is the number of tokens in this chunk and field 8 is the
                            // total expected. Tokens start at field 10, so a chunk with 3 tokens
                            // is read from fields 10, 11 and 12.
                            int totalRecord0 = Convert.ToInt32(strRes[9].Trim());
                            int currentReceivedRecords = Convert.ToInt32(strRes[8].Trim());
                            int numOfLB = 10;

                            for (int i = numOfLB; i < numOfLB + totalRecord0; i++)
                            {
                                try
                                {
                                    int token = 0;
                                    // A positive token is added to bp, and a zero, negative or
                                    // unparsable field is counted in bq instead. Every field read
                                    // therefore raises the progress count by exactly one.
                                    token = Convert.ToInt32(strRes[i].Trim());
                                    if (token > 0)
                                    {
                                        bp.Add(token);
                                    }
                                    else
                                    {
                                        bq++;
                                    }
                                }
                                catch (Exception)
                                {
                                    bq++;
                                }
                            }

                            // Progress uses integer division over all tokens seen so far. With 40
                            // added and 10 rejected out of 100 expected, (50 * 100) / 100 = 50.
                            // Only an exact 100 finishes the download, and any other value,
                            // including one above 100, is reported as progress. An expected count
                            // of 0 throws DivideByZeroException, which the outer catch logs.
                            int percentage = ((bp.Count + bq) * 100) / currentReceivedRecords;
                            if (percentage == 100)
                            {
                                try
                                {
                                    // The pending-list lock is taken before the bp lock. Any other
                                    // code that holds both must take them in this same order to
                                    // avoid deadlock.
                                    lock (this.PendingOhlcDownloadList())
                                    {
                                        lock (bp)
                                        {
                                            this.GetScripMasterTokensForOhlcDownload(bp.ToArray());
                                        }
                                    }
                                }
                                catch (Exception exOHLC)
                                {
                                    this.OnWriteLog(this, exOHLC.Message + exOHLC.StackTrace);
                                }
                                finally
                                {
                                    // The clear runs in finally, so it happens even when the token
                                    // lookup throws. The completion notice below is still sent
                                    // afterwards, carrying the rejected count from bq.
                                    this.ClearAllPendingSpecificOhlcDownload();
                                }

                                this.SendSpecificLineBreakForHistoricalDownload(this, bq.ToString());
                            }
                            else
                            {
                                this.SendOhlcDownloadViaOrderResponse(this, percentage.ToString());
                            }

                            break;

                        case Constants.RequestTranCode.ScripDetails://StockData_BSE
                            {
                                ActionWatchItem actionScrip = new ActionWatchItem();

                                //[5]Exchange
                                //[6]Instrument
                                //[7]TranCode
                                actionScrip.Exchange = strRes[5];
                                actionScrip.InstrumentName = strRes[6];

                                // The raw exchange code chooses which master type the lookup
                                // result is cast to, using the token text in field 8 as the key. B
                                // and E cast to CashScripMaster, MCD and MCX to CommScripMaster, C
                                // and N to DerScripMaster, and M to CurrencyScripMaster. An
                                // unknown code or a null lookup leaves Payload unset, but the
                                // response is still sent.
                                switch (actionScrip.Exchange)
                                {
                                    case "B":
                                    case "E":
                                        CashScripMaster cashScrip = (CashScripMaster)CommonFunction.GetScripMaster(actionScrip.Exchange, strRes[8]);
                                        if (cashScrip != null)
                                        {
                                            actionScrip.Payload = NCFEDeserializer.ToBytes(cashScrip);
                                        }
                                        break;

                                    case "MCD":
                                    case "MCX":
                                        CommScripMaster commScrip = (CommScripMaster)CommonFunction.GetScripMaster(actionScrip.Exchange, strRes[8]);
                                        if (commScrip != null)
                                        {
                                            actionScrip.Payload = NCFEDeserializer.ToBytes(commScrip);
                                        }
                                        break;

                                    case "C":
                                        DerScripMaster derScripC = (DerScripMaster)CommonFunction.GetScripMaster(actionScrip.Exchange, strRes[8]);
                                        if (derScripC != null)
                                        {
                                            actionScrip.Payload = NCFEDeserializer.ToBytes(derScripC);
                                        }
                                        break;

                                    case "N":
                                        DerScripMaster derScripN = (DerScripMaster)CommonFunction.GetScripMaster(actionScrip.Exchange, strRes[8]);
                                        if (derScripN != null)
                                        {
                                            actionScrip.Payload = NCFEDeserializer.ToBytes(derScripN);
                                        }
                                        break;

                                    case "M":
                                        CurrencyScripMaster currencyScrip = (CurrencyScripMaster)CommonFunction.GetScripMaster(actionScrip.Exchange, strRes[8]);
                                        if (currencyScrip != null)
                                        {
                                            actionScrip.Payload = NCFEDeserializer.ToBytes(currencyScrip);
                                        }
                                        break;
                                }

                                // This translation must stay after the switch, because the switch
                                // and the lookups need the raw code. Moving it earlier would feed
                                // them the translated value instead.
                                actionScrip.Exchange = CommonFunction.FindInstTypeFromExchange(actionScrip.Exchange);

                                //[9]Token
                                actionScrip.ScripCode = Convert.ToInt32(strRes[9]);
                                // ScripCode and Token both get the number from field 9. A
                                // non-numeric field throws here, and no stock data response is
                                // sent for this message.
                                actionScrip.Token = actionScrip.ScripCode;

                                //[10]SecurityStatus
                                actionScrip.SecurityStatus = strRes[10];

                                this.SendStockDataResponse(this, actionScrip);
                            }
                            break;

                        case Constants.RequestTranCode.ScripDetailsFeasy://RT_FEASY_RequestScripDetails
                            TickQueryData tickData = new TickQueryData();

                            //[5]Exchange
                            //[6]Instrument
                            tickData.Exchange = strRes[5];
                            tickData.InstrumentName = strRes[6];
                            // Field 8 is kept as text in Token and serves as the lookup key in
                            // each branch below.
                            tickData.Token = strRes[8];

                            if (tickData.Exchange == "B" || tickData.Exchange == "E")
                            {
                                CashScripMaster cashScr = (CashScripMaster)CommonFunction.GetScripMaster(tickData.Exchange, tickData.Token);
                                // In this case a null lookup breaks out of the case entirely, so
                                // no ticker response is sent. The ScripDetails case, by contrast,
                                // still sends its response without a payload.
                                if (cashScr == null)
                                {
                                    break;
                                }
                                tickData.Payload = NCFEDeserializer.ToBytes(cashScr);
                            }
                            else if (tickData.Exchange == "C" || tickData.Exchange == "N")
                            {
                                DerScripMaster derSrc = (DerScripMaster)CommonFunction.GetScripMaster(tickData.Exchange, tickData.Token);
                                if (derSrc == null)
                                {
                                    break;
                                }
                                tickData.Payload = NCFEDeserializer.ToBytes(derSrc);
                                // Derivative and currency scrips get a multiplier of 1, while
                                // commodity scrips take Multiplier from their master. LotSize
                                // comes from the master in all three branches.
                                tickData.Multiplier = 1f;
                                tickData.LotSize = derSrc.LotSize;
                            }
                            else if (tickData.Exchange == "MCD" || tickData.Exchange == "MCX")
                            {
                                CommScripMaster commScr = (CommScripMaster)CommonFunction.GetScripMaster(tickData.Exchange, tickData.Token);
                                if (commScr == null)
                                {
                                    break;
                                }
                                tickData.Payload = NCFEDeserializer.ToBytes(commScr);
                                tickData.Multiplier = commScr.Multiplier;
                                tickData.LotSize = commScr.LotSize;
                            }
                            else if (tickData.Exchange == "M")
                            {
                                CurrencyScripMaster cmTky = (CurrencyScripMaster)CommonFunction.GetScripMaster(tickData.Exchange, tickData.Token);
                                if (cmTky == null)
                                {
                                    break;
                                }
                                tickData.Payload = NCFEDeserializer.ToBytes(cmTky);
                                tickData.Multiplier = 1f;
                                tickData.LotSize = cmTky.LotSize;
                            }

                            // An exchange outside the four branches skips any lookup and still
                            // reaches this point. Its response then has no payload and keeps
                            // whatever multiplier and lot size the new object started with.
                            tickData.Volume = Convert.ToInt32(strRes[9]);
                            tickData.MarketDepthTotalBuyQuantity = Convert.ToInt32(strRes[10]);
                            tickData.MarketDepthTotalSellQuantity = Convert.ToInt32(strRes[11]);
                            tickData.SecurityStatus = strRes[12];

                            this.SendTickerResponseFeasy(this, tickData);

                            break;

                        //Relative strength data receive
                        case Constants.RequestTranCode.GetRelativeStrengthData:
                            // Field 8 is the total record count and field 9 is the count carried
                            // by this chunk. A message with either count at zero or below is
                            // ignored and leaves the buffer untouched.
                            int TotalRecord = Convert.ToInt32(strRes[8].Trim());
                            int currentRecord = Convert.ToInt32(strRes[9].Trim());
                            string scripCode = strRes[3].Trim();
                            if (TotalRecord > 0 && currentRecord > 0)
                            {
                                // The first chunk drops 10 leading fields and later chunks drop
                                // 11, so each later chunk must carry one more field before its
                                // records.
                                if (ba == 0)
                                {
                                    strRes = strRes.Skip(10).ToArray();
                                }
                                else
                                {
                                    strRes = strRes.Skip(11).ToArray();
                                }

                                // Each chunk is joined by newlines and appended to
                                // sbRelativeStrengthData. For a total of 250 sent as 100, 100 and
                                // 50, ba goes 100, 200, 250, and only the third chunk reaches the
                                // send below.
                                ba += currentRecord;
                                StringBuilder _excelData = sbRelativeStrengthData.Append(string.Join("\n", strRes));
                                if (TotalRecord != ba)
                                {
                                    // A count past the total (a lost or repeated chunk) drops the
                                    // buffer, so the next request starts clean.
                                    if (ba > TotalRecord)
                                    {
                                        sbRelativeStrengthData.Remove(0, sbRelativeStrengthData.Length);
                                        ba = 0;
                                    }
                                    break;
                                }

                                try
                                {
                                    // Empty lines are removed first. The first remaining line must
                                    // be an integer; it is passed as the length argument alongside
                                    // the whole array, which still includes that first line.
                                    string[] relDataRes = sbRelativeStrengthData.ToString().Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    int relStrLength = Convert.ToInt32(relDataRes[0]);
                                    this.SendRelativeStrengthResponse(this, scripCode, relDataRes, relStrLength);
                                }
                                finally
                                {
                                    // The reset sits in finally, so a failed parse or a throwing
                                    // handler still clears the buffer and the count for the next
                                    // request.
                                    sbRelativeStrengthData.Remove(0, sbRelativeStrengthData.Length);
                                    ba = 0;
                                }
                            }
                            break;

                        case Constants.RequestTranCode.ExcelConvertedDataDownload:
                            // The data is passed with a fixed file name under the export folder.
                            // The em callback runs afterwards only when it is set and only if the
                            // call above returned normally.
                            SendGetExcelConvertedData(strRes, Convert.ToString(FoldersPath.Reference.ExportPath) + "FilterOptions.xls");
                            if (this.em != null)
                            {
                                this.em();
                            }
                            break;
                        case Constants.RequestTranCode.Alert:
                            // Field 3 is forwarded as the first flag, and field 8, trimmed, as the
                            // second.
                            string strAlertFlag = strRes[3].Trim();
                            string alertFlag = strRes[8].Trim();
                            string alertFlag1 = strRes[8];
                            // Flags 9, 11, 12 and 13 arrive in chunks and are matched against the
                            // untrimmed field. Any padding around these values sends the message
                            // down the single-message path instead.
                            if (alertFlag1 == "9" || alertFlag1 == "11" || alertFlag1 == "12" || alertFlag1 == "13")
                            {
                                // ey adds each chunk's count from field 10 and is compared with
                                // the total in field 9, and only the fields from 12 on are
                                // buffered. For a total of 30 sent as 20 and 10, ey reaches 20 and
                                // breaks, then reaches 30, and the buffer is split and sent.
                                this.ey = ey + Convert.ToInt32(strRes[10].Trim());
                                int TotalRecords = Convert.ToInt32(strRes[9].Trim());
                                if (this.ey > 0)
                                {
                                    IEnumerable<string> arr = strRes.Skip(12);
                                    StringBuilder _alertData = sbAlertData.Append(string.Join("\n", arr));
                                }
                                if (TotalRecords != ey)
                                {
                                    break;
                                }
                                this.ey = 0;
                                // Records are separated by '~' in the buffered text, and the
                                // newlines added by the join stay inside the split pieces.
                                string[] responseArr = sbAlertData.ToString().Split("~".ToCharArray());
                                this.SendGetAlertData(this, strAlertFlag, responseArr, alertFlag);
                                sbAlertData.Remove(0, sbAlertData.Length);
                            }
                            else
                            {
                                // Every other alert flag forwards the whole field array, header
                                // fields included.
                                this.SendGetAlertData(this, strAlertFlag, strRes, alertFlag);
                            }
                            break;
                        default:
                            break;
                    }
                }
                catch (ThreadAbortException)
                {
                    // Thread aborts are logged with a null sender and no exception details.
                    Event.MyLog(GeneralEvents.Reference, null, "Thread is abort");
                }
                catch (Exception ex)
                {
                    // Any other failure, such as a short field array or a non-numeric count, is
                    // logged with its stack trace, and only the current message is lost.
                    OnWriteLog(this, ex.Message + ",StackTrace=" + ex.StackTrace);
                }
            }
        }

        #endregion Methods
    }
}
