// TradeServer: the stand-in's span calculator answer. It computes no exchange SPAN file: the margins are a plain
// computation from the request's contracts and quantities. The span calculator's request (SpanCalculatorControl's
// btnCalculate_Click fields, each closed by "_??", sent by TradeTigerClient.SpanCalculatorWindow_OnReqForSpanCalc under an
// OrderReportHeader with TransactionCode SpanCalc) names a position a row n: security 1290n, expiry 1323n, option type
// 1399n (0 for a future), strike 1425n and rate 1487n (both times 100), side 1453n (B or S) and quantity 1470n. A
// contract (security, expiry, option type, strike) nets its rows' signed quantities and values: the scan risk is 10% of
// the contracts' net values, the spread 1% of the value that offsets between the contracts of one security, the short
// option margin 5% of the strike value of the options held short, the exposure 3% of the net values, the total their
// sum. The reply goes on the NSE F&O trade link (ExCode NFT, TranCode SpanCalc: NFTExchange hands it to the
// calculator's SetData): nine header pairs, then scan risk, spread, short option margin, net position value, total and
// exposure, then EOT.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private static bool IsSpanRequest(Dictionary<string, string> request)
        {
            return Field(request, "TransactionCode") == Code(TradeRequestTranCode.SpanCalc);
        }

        /// <summary>The margins of the request's positions, in the order NFTExchange hands them to SetData.</summary>
        private static string Span(string request, Dictionary<string, string> header)
        {
            Dictionary<string, string> tags = request.Split(new[] { "_??" }, StringSplitOptions.RemoveEmptyEntries).Select(tag => tag.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2).GroupBy(pair => pair[0]).ToDictionary(pairs => pairs.Key, pairs => pairs.First()[1]);
            Func<string, int, decimal> number = (tag, row) =>
            {
                decimal value;
                return decimal.TryParse(Field(tags, tag + row), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0m;
            };
            var rows = Enumerable.Range(1, int.MaxValue - 1).TakeWhile(row => tags.ContainsKey("1290" + row)).Select(row => new
            {
                Security = Field(tags, "1290" + row),
                Contract = string.Join(" ", Field(tags, "1290" + row), Field(tags, "1323" + row), Field(tags, "1399" + row), Field(tags, "1425" + row)),
                IsOption = Field(tags, "1399" + row) != "0" && Field(tags, "1399" + row).Length > 0,
                Strike = number("1425", row) / 100m,
                Quantity = (Field(tags, "1453" + row).StartsWith("S", StringComparison.OrdinalIgnoreCase) ? -1 : 1) * number("1470", row),
                Price = number("1487", row) / 100m,
            }).ToList();
            var contracts = rows.GroupBy(row => row.Contract).Select(contract => new
            {
                contract.First().Security,
                contract.First().IsOption,
                contract.First().Strike,
                Quantity = contract.Sum(row => row.Quantity),
                Value = contract.Sum(row => row.Quantity * row.Price),
            }).ToList();
            decimal scanRisk = 0.10m * contracts.Sum(contract => Math.Abs(contract.Value));
            decimal spread = 0.01m * contracts.GroupBy(contract => contract.Security)
                .Sum(security => security.Sum(contract => Math.Abs(contract.Value)) - Math.Abs(security.Sum(contract => contract.Value)));
            decimal shortOption = 0.05m * contracts.Where(contract => contract.IsOption && contract.Quantity < 0).Sum(contract => -contract.Quantity * contract.Strike);
            decimal exposure = 0.03m * contracts.Sum(contract => Math.Abs(contract.Value));
            string code = Code(TradeRequestTranCode.SpanCalc), id = Field(header, "RequestID");
            string[] reply =
            {
                "ExCode=NFT", "ReplyCode=" + code, "TranCode=" + code, "RequestID=" + id, "RequestNumber=" + id, "TotalRecord=1", "RecordCount=1",
                "StatusCode=0", "SessionId=" + Field(header, "SessionID"),
            };
            Func<decimal, string> amount = value => value.ToString("0.00", CultureInfo.InvariantCulture);
            return string.Join("|", reply.Concat(new[] { scanRisk, spread, shortOption, contracts.Sum(contract => contract.Value), scanRisk + spread + shortOption + exposure, exposure }
                .Select(amount))) + "EOT";
        }
    }
}
