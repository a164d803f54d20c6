// TradeServer's answers to the research requests of the trading link (ResearchMaster.GetResearchRequest: the trading
// header's Name=Value pairs, TranCode ResearchSubscribe or ResearchCall, then each record after the record delimiter
// "#!"). Each server keeps research calls, one research message (ResearchResponse's Name=Value pairs) a leg: first the
// legs of research.txt beside the program, then the calls published to it. A published call (ResearchCall) gets the
// next call id (MasterResearchID), its legs the ids <call id>-1, -2 ..., the status Open and the time it came as its
// created and updated time; the answer is that call. ResearchSubscribe is answered with every call kept. The answer has
// the layout the general trade link reads a research list (GETExchange, ResearchIdeaListResp): nine header pairs
// (ExCode GEN, its MessageCount in hex), then one leg a record, each closed by "#!", then EOT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The research legs each server keeps, in the order they came.</summary>
        private static readonly ConditionalWeakTable<Server, List<Dictionary<string, string>>> ResearchCalls = new ConditionalWeakTable<Server, List<Dictionary<string, string>>>();

        /// <summary>Whether a text request is a research request: its header (the part before the first record) names one.</summary>
        private static bool IsResearchRequest(string request)
        {
            string code = Field(Message(request.Split(new[] { "#!" }, StringSplitOptions.None)[0]), "TranCode");
            return code == Code(TradeRequestTranCode.ResearchSubscribe) || code == Code(TradeRequestTranCode.ResearchCall);
        }

        /// <summary>
        /// The legs of research.txt beside the program: one research message a line, '#' opening a comment; a leg
        /// without its created or updated time gets the time the file is read.
        /// </summary>
        private static List<Dictionary<string, string>> LoadResearch(Server server)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "research.txt");
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return !File.Exists(file) ? new List<Dictionary<string, string>>() : File.ReadAllLines(file).Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#")).Select(line =>
                {
                    Dictionary<string, string> leg = Message(line);
                    foreach (string time in new[] { "CreatedDateTime", "UpdatedDateTime" })
                        if (Field(leg, time).Length == 0) leg[time] = now;
                    return leg;
                }).ToList();
        }

        /// <summary>A research message's Name=Value pairs; a piece without '=' (the closing "000" it is written with) is skipped.</summary>
        private static Dictionary<string, string> Message(string record)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string[] pair in record.Split('|').Select(piece => piece.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2))
                fields[pair[0].Trim()] = pair[1].Trim();
            return fields;
        }

        /// <summary>The answer to a research request: the published call, or every call for ResearchSubscribe.</summary>
        private string Research(string request)
        {
            string[] parts = request.Split(new[] { "#!" }, StringSplitOptions.None);
            Dictionary<string, string> header = Message(parts[0]);
            List<Dictionary<string, string>> calls = ResearchCalls.GetValue(server, LoadResearch), answer;
            lock (calls)
            {
                if (Field(header, "TranCode") == Code(TradeRequestTranCode.ResearchCall))
                {
                    int id = calls.Select(leg => { int number; return int.TryParse(Field(leg, "MasterResearchID"), out number) ? number : 0; }).DefaultIfEmpty(0).Max() + 1;
                    string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    answer = parts.Skip(1).Select(Message).Select((leg, index) =>
                    {
                        leg["MasterResearchID"] = id.ToString();
                        leg["ResearchUniqueID"] = id + "-" + (index + 1);
                        leg["Status"] = "Open";
                        leg["CreatedDateTime"] = leg["UpdatedDateTime"] = now;
                        return leg;
                    }).ToList();
                    calls.AddRange(answer);
                }
                else
                {
                    answer = calls.ToList();
                }
            }
            string code = Code(TradeRequestTranCode.ResearchIdeaListResp);
            string[] reply =
            {
                "ExCode=GEN", "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + Field(header, "TranCode"), "MessageCount=" + answer.Count.ToString("X"),
                "TotalSegments=1", "StatusCode=0", "SessionId=" + Field(header, "SessionId"), "ClientCode=" + Field(header, "ClientCode"),
            };
            return string.Join("|", reply) + "|" + string.Concat(answer.Select(leg => string.Join("|", leg.Select(field => field.Key + "=" + field.Value)) + "#!")) + "EOT";
        }
    }
}
