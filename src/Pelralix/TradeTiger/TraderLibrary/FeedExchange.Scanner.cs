using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TraderLibrary
{
    // The feed's scanner result reply (RequestTranCode.SCANNERRESULTRESPONSE), which another version's message loop
    // (StartCallBackEvents) also calls: the feed link's messages reach it through
    // FeedServerExchanges.IntegrateScannerReply. Its raiser (IgniterScannerResultResponse, OnIgniteScannerRunResponse)
    // and the chunk accumulator it reads are declared beside it; its log lines go to the general events (GeneralEvents.Reference.OnError).
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// A scanner result message: field 8 PARAM_MAXREC, 9 the scan's total records, 10 this chunk's count, 12 the
        /// scan's id, 13 the chunk (its items joined by colons), 6 the time; the chunks are joined until the count adds
        /// up to the total, then the items go out with the scan's id. Any other field 8 is a status: fields 9 and 10 go
        /// out as the scan's id and its message, with no items.
        /// </summary>
        internal void ScannerResultResponse(string[] Value)
        {
            if (Value[8] == Constants.PARAM_MAXREC)
            {
                int totalRecord = int.Parse(Value[9]);
                int currentRec = int.Parse(Value[10]);
                // Scanner chunks are joined in sbScannerResult with a colon after
                // each chunk. The trailing colon is cut off before splitting once
                // the summed count reaches the total in field 9.
                totalRecords = totalRecords + currentRec;
                StringBuilder scanSB = sbScannerResult.Append(Value[13]);
                StringBuilder scanTest = sbScannerResult.Append(STR_COLON);
                if (totalRecord == totalRecords)
                {
                    GeneralEvents.Reference.OnError(this, "===>  SCANNERRESULTRESP Received Record:" + totalRecord.ToString());
                    string[] scannerData = sbScannerResult.ToString().Remove(sbScannerResult.ToString().Length - 1, 1).Split(STR_COLON.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    this.IgniterScannerResultResponse(Value[8], DateTime.Parse(Value[6]), Value[12], string.Empty, scannerData);          // alertId
                    StringBuilder sbB = sbScannerResult.Remove(0, sbScannerResult.Length);
                    totalRecords = 0;
                }
            }
            else
            {
                // When field 8 is not PARAM_MAXREC, fields 9 and 10 are passed on
                // as-is with no result rows and DateTime.MinValue as the time.
                this.IgniterScannerResultResponse(Value[8], DateTime.MinValue, Value[9], Value[10], null);
                GeneralEvents.Reference.OnError(this, "SCANNERRESULTRESP NonMaxRecord Received:" + Value[9] + "-,-" + Value[10] + "-,-");
            }
        }

        /// <summary>The colon the scanner result's chunks are joined and split by.</summary>
        private const string STR_COLON = ":";

        /// <summary>The records of the scanner result received so far (the chunks' counts added up).</summary>
        private int totalRecords;

        /// <summary>A scan's result or status, raised to the exchange's scanner run handlers (OnIgniteScannerRunResponse).</summary>
        private void IgniterScannerResultResponse(string status, DateTime updateTime, string scanID, string message, string[] items)
        {
            eg?.Invoke(status, updateTime, scanID, message, items);
        }

        /// <summary>
        /// The scan server's answer to a scan's registration or deletion (a message of the scanner's request codes):
        /// raised to the exchange's registration handlers (OnIgniteScannerRegResponse) with the message's fields.
        /// </summary>
        internal void IgniteScannerRegResponse(string[] data)
        {
            ef?.Invoke(data);
        }
    }
}
