namespace Pelralix.TradeTiger.OrderServices
{
    public partial class TSLOrder
    {
        /// <summary>IOrder.Token: the scrip's token.</summary>
        public uint Token { get; set; }

        /// <summary>IOrder.IID: the scrip's last traded price when the order is built from a position row.</summary>
        public double IID { get; set; }

        /// <summary>IOrder.IMEI: the machine's MAC address (TommyClient user).</summary>
        public string IMEI { get; set; }

        /// <summary>IOrder.AdditionalInfo: the client's additional info (TommyClient user).</summary>
        public string AdditionalInfo { get; set; }

        /// <summary>IOrder.InstrumentIdentifier: the scrip code in upper case.</summary>
        public string InstrumentIdentifier { get; set; }

        /// <summary>IOrder.SntTime: the sent time.</summary>
        public string SntTime { get; set; }

        /// <summary>IOrder.RecommendedBy: who recommended the order.</summary>
        public string RecommendedBy { get; set; }

        /// <summary>IOrder.OrderRecordedBy: who recorded the order.</summary>
        public string OrderRecordedBy { get; set; }

        /// <summary>IOrder.MessageType: the order's message type.</summary>
        public string MessageType { get; set; }

        /// <summary>IOrder.MarketType: the order's market type.</summary>
        public string MarketType { get; set; }

        /// <summary>IOrder.Strategy: the order's strategy.</summary>
        public string Strategy { get; set; }

        /// <summary>IOrder.GroupName: the order's group name.</summary>
        public string GroupName { get; set; }
    }
}
