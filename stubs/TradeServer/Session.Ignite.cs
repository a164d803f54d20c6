// TradeServer: the stand-in's answers to the Ignite requests of the trading link: the XLT option core data and calls
// (XltOptBusinessObjects.RequestforXltOption, its code in MessageID), an updated XLT option call (the call watch's
// update item, the call's record after the request's header) and the TradeHunter call watch
// (TradeHunterBusinessObjects.RequestforTradeHunter, its code in TransactionCode). No analyst stands behind it: the
// calls are made from the scrips of its file, one a scrip, a buy at the base price with targets 2% and 4% above it and
// a stop loss 1% below. The reply has the layout GETExchange.IgniteReply reads: nine header pairs (no ExCode, so the
// general trade link takes it; TranCode the request's), then one record a call, its fields joined by '|', each closed
// by the record delimiter "#!", then EOT. An updated call comes back as a call reply carrying that call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The XLT option core data: its version, then Id|Name|Type|Active records (XltOptBusinessObjects.AddXltOptCoreData).</summary>
        private const string XltCore = "1|EOM|1|Momentum|Strategy|1|EOR|1|Open|Status|1|EOR|1|Entry|Remarks|1|EOR";

        /// <summary>
        /// The Ignite request of a text request, answered; false when it is none. The code is the request's MessageID
        /// (XLT option requests) or TransactionCode (TradeHunter requests).
        /// </summary>
        private bool AnswerIgnite(string request, Dictionary<string, string> fields)
        {
            // The messenger header's pairs follow the last header pair with no '|' between them, so the code is the
            // digits that open the value.
            string code = new string((Field(fields, "MessageID") + Field(fields, "TransactionCode")).TakeWhile(char.IsDigit).ToArray());
            if (code == Code(TradeRequestTranCode.XltOptionCoreRequest))
            {
                Send(IgniteReply(code, new[] { XltCore }));
            }
            else if (code == Code(TradeRequestTranCode.XltOptionCallRequest))
            {
                Send(IgniteReply(code, server.Scrips.Select((scrip, i) => XltCall(i + 1, scrip)).Select(call => call + "#!")));
            }
            else if (code == Code(TradeRequestTranCode.IgniteLiveUpdated))
            {
                // The messenger header's pairs end with ';', the call's record follows them and a closing '|'.
                string call = request.Substring(request.LastIndexOf(';') + 1).TrimEnd('|');
                Send(IgniteReply(Code(TradeRequestTranCode.XltOptionCallRequest), new[] { call + "#!" }));
            }
            else if (code == Code(TradeRequestTranCode.TradeHunterCallWatch))
            {
                Send(IgniteReply(code, server.Scrips.Select((scrip, i) => TradeHunterCall(i + 1, scrip)).Select(call => call + "#!")));
            }
            else
            {
                return false;
            }
            return true;
        }

        private static byte[] IgniteReply(string code, IEnumerable<string> body)
        {
            List<string> records = body.ToList();
            string[] header =
            {
                "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + code, "TotalRecord=" + records.Count, "RecordCount=" + records.Count,
                "StatusCode=0", "MessageCount=" + records.Count.ToString("X"), "TotalSegments=1", "Message=",
            };
            return Encoding.Default.GetBytes(string.Join("|", header) + "|" + string.Concat(records) + "EOT");
        }

        private static string Rupees(decimal paise)
        {
            return (paise / 100m).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An XLT option call on the scrip in the 38 fields XltOptCall's constructor reads: id, exchange 1, scrip, its
        /// name, strategy/status/outlook/trends 1, time frame, volume zone, start (epoch seconds), entry time, price,
        /// targets, stop losses, quantity, entry and exit type, P&amp;L, update time, by whom, remarks, description, dates,
        /// target and stop-loss times, version, exit price, chart type, name, log text and module.
        /// </summary>
        private static string XltCall(int id, Scrip scrip)
        {
            DateTime now = DateTime.Now;
            string time = now.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture), date = now.ToString("yyyyMMdd");
            long epoch = (long)(now.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
            return string.Join("|", id, 1, scrip.Code, scrip.Name, 1, 1, 1, 1, 1, 1, "1", "", epoch, time, Rupees(scrip.Price),
                Rupees(scrip.Price * 1.02m), Rupees(scrip.Price * 1.04m), Rupees(scrip.Price * 0.99m), "0", 1, "BUY", "", "0", time,
                "TradeServer", "TradeServer", "", "Buy " + scrip.Name, date, date, time, time, 1, "0", "", scrip.Name, "", 0);
        }

        /// <summary>
        /// A TradeHunter call on the scrip, its fields in THCallDetails' declared order: call number, id, reference, status
        /// (Open_Ideas 2), type, live, trade type, zone, symbol, description, exchange, scrip code, contract token, token,
        /// option type, recommendation, trend, client, company, contract, market/reference/target/stop-loss prices, targets,
        /// start, update and subscription times, remarks.
        /// </summary>
        private static string TradeHunterCall(int id, Scrip scrip)
        {
            string time = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
            return string.Join("|", id, id, id, 2, "BUY", "True", 1, id, scrip.Name, "Buy " + scrip.Name, scrip.Exchange, scrip.Code, scrip.Code, scrip.Code,
                "", 1, "Up", "", "", scrip.Code, Rupees(scrip.Price), Rupees(scrip.Price), Rupees(scrip.Price * 1.02m), Rupees(scrip.Price * 0.99m),
                Rupees(scrip.Price * 0.99m), Rupees(scrip.Price * 1.02m), Rupees(scrip.Price * 1.04m), time, time, time, "");
        }
    }
}
