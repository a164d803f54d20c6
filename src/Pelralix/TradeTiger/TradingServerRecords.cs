namespace Pelralix.TradeTiger
{
    /// <summary>
    /// A performance row of the general trading server (indices, industry and profile performance replies), with the
    /// fields GETExchange.ParseData fills.
    /// </summary>
    public class IndicesPerformance
    {
        public string PerformanceDate { get; set; }
        public decimal BendLoss { get; set; }
        public string GrossProfit { get; set; }
        public decimal LossPerTrade { get; set; }
        public string IndividualWinLoss { get; set; }
        public decimal IndividualProfitLoss { get; set; }
        public decimal ProfitPerTrade { get; set; }
        public int NoOfProfitTrades { get; set; }
        public int NoOfLossTrades { get; set; }
        public string GrossLoss { get; set; }
        public string NetProfit { get; set; }
        public string ReferenceNumber { get; set; }
        public int SegNo { get; set; }
        public int UniqueKeyID { get; set; }
    }

    /// <summary>
    /// The field indexes of an indices performance record, in the order ParseData reads them.
    /// </summary>
    public enum IndicesPerformanceResponse
    {
        PerformanceDate,
        BendLoss,
        GrossProfit,
        LossPerTrade,
        IndividualWinLoss,
        IndividualProfitLoss,
        ProfitPerTrade,
        NoOfProfitTrades,
        NoOfLossTrades,
        GrossLoss,
        NetProfit
    }

    /// <summary>
    /// The field indexes of a TradeHunter zone record, in the order ParseData reads them.
    /// </summary>
    public enum eTHZonesResponse
    {
        ZoneID,
        ZoneName,
        UpArrowType,
        DownArrowType,
        MayaraType,
        TargetType,
        IHLevels,
        ISLevels
    }

    /// <summary>
    /// One row of an option chain reply.
    /// </summary>
    public class AdvanceOptionResponse
    {
    }

    /// <summary>
    /// One scan or signal-monitoring alert of the Sheru trader.
    /// </summary>
    public class SherutraderRed
    {
    }

    /// <summary>
    /// The profit row of an order simulation (planning) reply; IsParsed tells that the record held one.
    /// </summary>
    public class OrderPlanningResponse
    {
        public bool IsParsed;
    }

    /// <summary>
    /// The risk row of an order simulation (planning) reply; IsParsed tells that the record held one.
    /// </summary>
    public class OrderRiskDetail
    {
        public bool IsParsed;
    }

    /// <summary>
    /// An order row of the order reports and interactive-control replies, as the report grids take it.
    /// </summary>
    public interface IOrderReportFieldsForReport
    {
        Pelralix.TradeTiger.TradeServerData.OrderData Order { get; }
    }

    /// <summary>
    /// The report row made from one parsed order.
    /// </summary>
    public class OrderReportFieldsForReport : IOrderReportFieldsForReport
    {
        public OrderReportFieldsForReport(Pelralix.TradeTiger.TradeServerData.OrderData order)
        {
            Order = order;
        }

        public Pelralix.TradeTiger.TradeServerData.OrderData Order { get; private set; }
    }

    /// <summary>
    /// The span and margin figures of one scrip, from the PMS span-hold reply.
    /// </summary>
    public class SpanData
    {
        public int NetSpanN { get; set; }
        public int ExposureMarginN { get; set; }
        public int TotalMarginN { get; set; }
        public int TradedMarginN { get; set; }
        public int ShortOptionN { get; set; }
        public int ScripCode { get; set; }
        public int ClientId { get; set; }
        public int EffectiveExposureMarginN { get; set; }
        public int EffectiveTotalMarginN { get; set; }
        public int BasketValueN { get; set; }
        public int CrossMarginN { get; set; }
        public int CoverOptionN { get; set; }
        public int BuyValueN { get; set; }
        public int SellValueN { get; set; }
        public int ExchangeSegment { get; set; }
        public int CashScripCode { get; set; }
        public int TradedPricingSpanN { get; set; }
        public int AddlSpanVar1N { get; set; }
        public int AddlSpanVarN { get; set; }
        public int AddlSpanRateN { get; set; }
        public int EligibilityN { get; set; }
        public int EffectiveMarginN { get; set; }
        public int EffecctiveExposureMargin1N { get; set; }
        public int TotalMarginOS { get; set; }
        public int TotalMarginOP { get; set; }
        public int TotalMarginIS { get; set; }
        public int TotalMarginIP { get; set; }
        public int AuctionSpanN { get; set; }
        public int VariablePremiumReqMarginOS { get; set; }
        public int VariablePremiumReqMarginOP { get; set; }
        public int VariablePremiumReqMarginIS { get; set; }
        public int VariablePremiumReqMarginIP { get; set; }
        public int AuctionTendorMargin { get; set; }
        public string FilePathSpan { get; set; }
        public string SigninDate { get; set; }
        public int ISNetShortQty { get; set; }
        public int OPNetShortQty { get; set; }
        public int NetShortQty { get; set; }
        public int OSLongQty { get; set; }
    }

    /// <summary>
    /// One span-hold document of the PMS (XPM) JSON reply, as the server names its fields.
    /// </summary>
    public class PMSXPMSpanHold
    {
        public string NetSpanN { get; set; }
        public string ExposureMarginN { get; set; }
        public string TotalMarginN { get; set; }
        public string TradedMarginN { get; set; }
        public string ShortOptionN { get; set; }
        public string ScripCode { get; set; }
        public string ClientID { get; set; }
        public string EffectiveExposureMarginN { get; set; }
        public string EffectiveTotalMarginN { get; set; }
        public string BasketValueN { get; set; }
        public string CrossMarginN { get; set; }
        public string CoverOptionN { get; set; }
        public string BuyValueN { get; set; }
        public string SellValueN { get; set; }
        public string ExchangeSegment { get; set; }
        public string CashScripCode { get; set; }
        public string TradedPricingSpanN { get; set; }
        public string AddlSpanVar1N { get; set; }
        public string AddlSpanVarN { get; set; }
        public string AddlSpanRateN { get; set; }
        public string EligibilityN { get; set; }
        public string EffectiveMarginN { get; set; }
        public string EffecctiveExposureMargin1N { get; set; }
        public string TotalMarginOS { get; set; }
        public string TotalMarginOP { get; set; }
        public string TotalMarginIS { get; set; }
        public string TotalMarginIP { get; set; }
        public string AuctionSpanN { get; set; }
        public string VariablePremiumReqMarginOS { get; set; }
        public string VariablePremiumReqMarginOP { get; set; }
        public string VariablePremiumReqMarginIS { get; set; }
        public string VariablePremiumReqMarginIP { get; set; }
        public string AuctionTendorMargin { get; set; }
        public string ISNetShortQty { get; set; }
        public string OPNetShortQty { get; set; }
        public string NetShortQty { get; set; }
        public string OSLongQty { get; set; }
    }

    /// <summary>
    /// One risk-position document of the PMS (XPM) JSON reply, as the server names its fields.
    /// </summary>
    public class PMSRiskPosition
    {
        public string ScriptCode { get; set; }
        public string PnLValue { get; set; }
        public string TradeQty { get; set; }
        public string AvgPrice { get; set; }
        public string BuyQty { get; set; }
        public string BuyAvgPrice { get; set; }
        public string BuyValueQty { get; set; }
        public string BuyValue { get; set; }
        public string SellValue { get; set; }
        public string SellQty { get; set; }
        public string SellAvgPrice { get; set; }
        public string SellValueQty { get; set; }
        public string Profit { get; set; }
        public string Loss { get; set; }
        public string ProfitValue { get; set; }
        public string LossValue { get; set; }
        public string ClientId { get; set; }
        public string OpenPosition { get; set; }
        public string OpenPosValue { get; set; }
        public string Exchange { get; set; }
        public string UnQSellQty { get; set; }
        public string UnQBuyQty { get; set; }
        public string UnQSellValue { get; set; }
        public string UnQBuyValue { get; set; }
        public string UnQSellAvgPrice { get; set; }
        public string UnQBuyAvgPrice { get; set; }
        public string ExchangeSegment { get; set; }
        public string UpdateType { get; set; }
    }

    /// <summary>
    /// The position (dyna order header) report of the trading server: the request id and the count of position rows
    /// that follow.
    /// </summary>
    public static class TradeTigerServer
    {
        /// <summary>
        /// The last position report header; ParseData copies the request id and row count into it.
        /// </summary>
        public static Pelralix.TradeTiger.Global.DynaOrderHeaderReport OrderHeaderReport { get; set; }
    }
}

namespace Pelralix.TradeTiger.TradeServerData
{
    /// <summary>
    /// One position row of the trading server's position and risk replies. Its own namespace keeps it apart from
    /// OrderServices.RiskData, the risk plan.
    /// </summary>
    public class RiskData
    {
        public int ScripCode { get; set; }
        public double PnLValue { get; set; }
        public int TradeQty { get; set; }
        public double AvgPrice { get; set; }
        public int BuyQty { get; set; }
        public double BuyAvgPrice { get; set; }
        public double BuyValueQty { get; set; }
        public double BuyValue { get; set; }
        public double SellValue { get; set; }
        public int SellQty { get; set; }
        public double SellAvgPrice { get; set; }
        public double SellValueQty { get; set; }
        public double Profit { get; set; }
        public double Loss { get; set; }
        public double ProfitValue { get; set; }
        public double LossValue { get; set; }
        public int ClientID { get; set; }
        public int OpenPosition { get; set; }
        public double OpenPosValue { get; set; }
        public int Exchange { get; set; }
        public int UnQSellQty { get; set; }
        public int UnQBuyQty { get; set; }
        public double UnQSellValue { get; set; }
        public double UnQBuyValue { get; set; }
        public double UnQSellAvgPrice { get; set; }
        public double UnQBuyAvgPrice { get; set; }
        public int ExchangeSeg { get; set; }
        public int UpdateType { get; set; }
    }

    /// <summary>
    /// One order of the trading server's order replies. Its own namespace keeps it apart from Ignite.Model.OrderData.
    /// </summary>
    public class OrderData
    {
        public string TradeStatusMask { get; set; }
        public string ClientID { get; set; }
        public string Exchange { get; set; }
    }

    /// <summary>
    /// One record of an order simulation reply: its profit row and its risk row. Its own namespace keeps it apart
    /// from the order replies of the exchanges (TradeTigerLayer.OrderResponse).
    /// </summary>
    public class OrderResponse
    {
        public OrderPlanningResponse ProfitTable { get; set; } = new OrderPlanningResponse();
        public OrderRiskDetail RiskRatio { get; set; } = new OrderRiskDetail();
    }
}
