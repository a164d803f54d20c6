namespace Pelralix.TradeTiger.OrderServices
{
    public partial interface IOrder
    {
        /// <summary>The scrip's token (the report pop-ups SquareOffAll and AddPosition set it from the position row).</summary>
        uint Token { get; set; }

        /// <summary>The scrip's last traded price when the order is built from a position row.</summary>
        double IID { get; set; }

        /// <summary>The machine's MAC address, set for the TommyClient user.</summary>
        string IMEI { get; set; }

        /// <summary>The client's additional info, set for the TommyClient user.</summary>
        string AdditionalInfo { get; set; }

        /// <summary>The scrip code in upper case (SqOffAtMarket sets it from the order row).</summary>
        string InstrumentIdentifier { get; set; }

        /// <summary>The sent time of the order the row shows.</summary>
        string SntTime { get; set; }

        /// <summary>Who recommended the order (a TradingView channel's text).</summary>
        string RecommendedBy { get; set; }

        /// <summary>Who recorded the order the row shows.</summary>
        string OrderRecordedBy { get; set; }

        /// <summary>The order row's message type (the partner order number for currency-margin rows).</summary>
        string MessageType { get; set; }

        /// <summary>The order row's market type.</summary>
        string MarketType { get; set; }

        /// <summary>The order row's strategy.</summary>
        string Strategy { get; set; }

        /// <summary>The order row's group name.</summary>
        string GroupName { get; set; }
    }
}
