using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.XltOption;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace Pelralix.TradeTiger
{
    public partial class GETExchange
    {
        /// <summary>
        /// The reply to an XLT option or TradeHunter request (XltOptBusinessObjects.RequestforXltOption,
        /// TradeHunterBusinessObjects.RequestforTradeHunter) or to a generated hit list (HitListReply), under the code of the request: nine header pairs, then the
        /// body, which the link split on '|' and which is joined back here as NCTExchange joins a report's. The XLT
        /// core data goes whole to the XLT business objects (AddXltOptCoreData, which then asks for the calls), the XLT
        /// and TradeHunter calls, one record each, to their business objects' call lists (AddXltOptCalls,
        /// AddTradeHunterCalls), which the call screens load from.
        /// </summary>
        private static void IgniteReply(TradeRequestTranCode tranCode, string[] data)
        {
            string body = data.Length > 9 ? string.Join("|", data, 9, data.Length - 9) : string.Empty;
            switch (tranCode)
            {
                case TradeRequestTranCode.XltOptionCoreRequest:
                    XltOptBusinessObjects.Reference.AddXltOptCoreData(body, true);
                    break;
                case TradeRequestTranCode.XltOptionCallRequest:
                    List<XltOptCall> calls = IgniteReplyParsers.XltCalls(body);
                    if (calls.Count > 0)
                        XltOptBusinessObjects.Reference.AddXltOptCalls(calls);
                    break;
                case TradeRequestTranCode.TradeHunterCallWatch:
                    List<THCallDetails> thCalls = IgniteReplyParsers.TradeHunterCalls(body);
                    if (thCalls.Count > 0)
                        TradeHunterBusinessObjects.Reference.AddTradeHunterCalls(thCalls);
                    break;
                case TradeRequestTranCode.TTIgniteHitListNew:
                case TradeRequestTranCode.TTIgniteHitListUpdate:
                    HitListReply(body);
                    break;
            }
        }

        /// <summary>
        /// The reply to a hit list the generator sent (IgniteHitListGenerate: TTIgniteHitListNew, TTIgniteHitListUpdate),
        /// read as the hit list replies are (OptGetHitlist): the hit list's record, the dollar separator, then its detail
        /// rows closed by the record delimiter; the hit list and its rows go to the hit list stores
        /// (SetIgniteHitListData, IgniteHitListDetailData), the rows after their hit list.
        /// </summary>
        private static void HitListReply(string body)
        {
            List<IgniteHitListDetail> details;
            IgniteHitList hitList = IgniteReplyParsers.HitList(body, out details);
            if (hitList != null)
                MainWindow.TradingManager.ExchangeDataResourceManager.SetIgniteHitListData(new List<IgniteHitList> { hitList }, false);
            if (details.Count > 0)
                MainWindow.TradingManager.ExchangeDataResourceManager.IgniteHitListDetailData(details);
        }
    }

    /// <summary>
    /// The records of the XLT option, TradeHunter call and hit list replies (GETExchange.IgniteReply): records closed by
    /// the record delimiter "#!" (Constants.RecordDelimiter), their fields split on '|'.
    /// </summary>
    public static class IgniteReplyParsers
    {
        private static IEnumerable<string[]> Records(string body)
        {
            return (body ?? string.Empty).Split(new[] { "#!" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(record => record.Trim().Length > 0).Select(record => record.Split('|'));
        }

        /// <summary>The XLT option calls of a call reply, each record read by XltOptCall's own constructor (38 fields).</summary>
        public static List<XltOptCall> XltCalls(string body)
        {
            return Records(body).Select(fields => new XltOptCall(fields, false)).ToList();
        }

        /// <summary>
        /// A hit list reply (GETExchange.HitListReply): the hit list's record, its fields in IgniteHitList's declared
        /// order (none when the record is empty: a reply with rows alone), the dollar separator, then its detail rows, each
        /// read by IgniteHitListDetail's own constructor.
        /// </summary>
        public static IgniteHitList HitList(string body, out List<IgniteHitListDetail> details)
        {
            string[] parts = (body ?? string.Empty).Split(new[] { '$' }, 2);
            details = Records(parts.Length > 1 ? parts[1] : string.Empty).Select(fields => new IgniteHitListDetail(fields)).ToList();
            return parts[0].Length == 0 ? null : RecordFields.Fill(new IgniteHitList(), parts[0].Split('|'));
        }

        /// <summary>The TradeHunter calls of a call watch reply, each record's fields in THCallDetails' declared order.</summary>
        public static List<THCallDetails> TradeHunterCalls(string body)
        {
            return Records(body).Select(fields => RecordFields.Fill(new THCallDetails(), fields, "ListInstantCallObject", "header")).ToList();
        }
    }
}
