using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// A message of the feed link from the scan server, handed to the NSE cash feed exchange, whose scanner events
        /// InitializeExchanges wires: a scan's result (RequestTranCode.SCANNERRESULTRESPONSE) to its scanner result reader
        /// (FeedExchange.ScannerResultResponse), the answer to a scan's registration or deletion (the scanner's request
        /// codes ScannerRegRequest and ScannerNormalReq) to its registration handlers. The code is field 7, or field 2 when
        /// field 7 holds none, as the feed's message loop reads it. False for any other message.
        /// </summary>
        internal bool IntegrateScannerReply(string[] fields)
        {
            int code;
            if (fields.Length <= 10 || NCExchange == null || !((int.TryParse(fields[7], out code) && code != 0) || int.TryParse(fields[2], out code)))
            {
                return false;
            }
            switch ((Constants.RequestTranCode)code)
            {
                case Constants.RequestTranCode.SCANNERRESULTRESPONSE:
                    NCExchange.ScannerResultResponse(fields);
                    return true;
                case Constants.RequestTranCode.ScannerRegRequest:
                case Constants.RequestTranCode.ScannerNormalReq:
                    NCExchange.IgniteScannerRegResponse(fields);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>A scrip of a scan's result (its code in the NSE cash scrip master) as the scanner window's results show it.</summary>
        private MarketWatchItem ScannedScrip(string scripCode)
        {
            ScripMaster scrip = MarketData.FetchScrip(NCExchange.ExchangeCode, scripCode) as ScripMaster;
            string name = scrip != null ? scrip.ScripName : scripCode;
            return new MarketWatchItem { Exchange = NCExchange.ExchangeCode, ScripCode = scripCode, Token = scripCode, ScripName = name, Symbol = name };
        }
    }
}
