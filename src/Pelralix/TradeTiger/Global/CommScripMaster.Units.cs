namespace Pelralix.TradeTiger.Global
{
    public partial class CommScripMaster
    {
        // Members the commodity feed exchanges (NXExchange, MXExchange) fill from the DFT commodity master.

        /// <summary>The trading unit factor of the contract's expiry (DFTCommodityScripMasterNew/DFTCommExpiryStruct.TradingUnitFactor).</summary>
        public int TradingUnitFactor { get; set; }

        /// <summary>The trading unit (DFTCommodityScripMasterNew.TradingUnit).</summary>
        public string TradingUnit { get; set; }

        /// <summary>The price quote unit factor (DFTCommodityScripMasterNew.PriceQuoteUnitFactor).</summary>
        public int PriceQuoteUnitFactor { get; set; }

        /// <summary>The price quote quantity (DFTCommodityScripMasterNew.PriceQuoteQuantity).</summary>
        public string PriceQuoteQuantity { get; set; }

        /// <summary>The group code of the contract: futures and calls and puts get their own (MXExchange).</summary>
        public string ScripGroup { get; set; }

        /// <summary>The scrip type, copied to GenExcInstType (NXExchange).</summary>
        public string ScripType { get; set; }

        /// <summary>The exchange instrument type, taken from ScripType (NXExchange).</summary>
        public string GenExcInstType { get; set; }

        /// <summary>Text set on the empty-strike entry from its symbol once a master is complete (NXExchange).</summary>
        public string Ignore { get; set; }
    }
}
