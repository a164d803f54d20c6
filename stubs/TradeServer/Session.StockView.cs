// TradeServer's answers to the stock view (StockViewCoreData): the details of a scrip that the data holder asks for
// (a trading link request, TranCode StockViewScripDetails, ScripCode the scrip). They come from stockview.txt beside
// the server, one line a scrip in the layout the data holder's reader (AddStockViewScripDetailsData) takes. The reply
// has nine header pairs and no ExCode, so the client's general trade link (GETExchange) takes it; then the scrip's
// record, closed by the record delimiter "#!"; then EOT. A scrip the file does not list gets no record.
// The stock board's scrips (TranCode StockViewScrips, InitializeStockViewData) are the file's scrips that the server's
// scrips file lists, a record each in the layout of the board's reader (AddStockViewScrips): code|ticker|the scrips
// file's exchange|exchange time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The file of the scrips' stock view details, beside the server.</summary>
        private static readonly string StockViewFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stockview.txt");

        private static bool IsStockViewRequest(Dictionary<string, string> request)
        {
            string code = Field(request, "TranCode");
            return code == Code(TradeRequestTranCode.StockViewScripDetails) || code == Code(TradeRequestTranCode.StockViewScrips);
        }

        /// <summary>The reply to a stock view request: the file's record of the scrip asked for, if it lists it, or the board's scrips.</summary>
        private string StockView(Dictionary<string, string> request)
        {
            string code = Field(request, "TranCode"), scripCode = Field(request, "ScripCode");
            List<string> lines = File.ReadAllLines(StockViewFile).Select(line => line.Trim()).Where(line => line.Length > 0 && !line.StartsWith("#")).ToList();
            List<string> records = code == Code(TradeRequestTranCode.StockViewScrips)
                ? lines.Select(line => line.Split('|')).SelectMany(fields => server.Scrips.Where(scrip => scrip.Code == fields[0]).Take(1)
                    .Select(scrip => string.Join("|", fields[0], fields[1], scrip.Exchange, fields[6]))).ToList()
                : lines.Where(line => line.Split('|')[0] == scripCode).ToList();
            string[] header =
            {
                "ReplyCode=" + code, "TranCode=" + code, "RequestNumber=" + Field(request, "RequestNumber"), "TotalRecord=" + records.Count,
                "RecordCount=" + records.Count, "StatusCode=0", "SessionId=" + Field(request, "SessionId"), "ClientCode=" + Field(request, "ClientCode"),
                "ScripCode=" + scripCode,
            };
            return string.Join("|", header) + "|" + string.Concat(records.Select(record => record + "#!")) + "EOT";
        }
    }
}
