using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The key of a stock board chart (ChartContainer): its graph's name, term and time frame, and since when it trades.</summary>
    public partial class GraphKey
    {
        public string GraphName { get; set; }
        public int GraphTermType { get; set; }
        public int TimeFrame { get; set; }
        public DateTime TranStartTime { get; set; }
    }

    /// <summary>The value and rate of a chart value, as the stock board charts read them: its close.</summary>
    public partial class GraphDataItem
    {
        public float Value { get { return CPrice; } }
        public float Rate { get { return CPrice; } }
    }

    /// <summary>The side and price of an order as the stock board's trade button sets them, and its placing.</summary>
    public partial class PriceDetails
    {
        public BuySellType BSType { get { return BuySell; } set { BuySell = value; } }
        public decimal Price { get { return MarketPrice; } set { MarketPrice = value; } }

        /// <summary>The screen the order comes from (the stock board writes its code).</summary>
        public string OrderSource { get; set; }

        /// <summary>The field of the stock board row the details are read for (its list's DocNoteValidity).</summary>
        public string FieldName { get; set; }

        /// <summary>The key of the details' scrip as the stock board names its rows and charts: exchange and scrip code.</summary>
        public string BuildPriceDetailsKey()
        {
            return Exchange + "_" + ScripCode;
        }

        /// <summary>
        /// Asks for a normal order of the scrip on the side given, through the program's order event
        /// (GeneralEvents.RaiseOnOrder); the order type and the short-sell flag are the caller's.
        /// </summary>
        public void PlaceOrder(BuySellType side, Constants.IgOrderType orderType, bool isSam)
        {
            MarketWatchItem item = new MarketWatchItem { ScripCode = ScripCode, ScripName = ScripName, Exchange = Exchange };
            GeneralEvents.Reference.RaiseOnOrder(side == BuySellType.Sell ? Constants.OrderTradeType.S : Constants.OrderTradeType.B, Constants.NewOrderStatus.Normal, item);
        }
    }
}
