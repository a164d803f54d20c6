using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The requests of the advance bulk order panel that the client wires in TradeTigerClient.InitializeAdvanceBulkOrder,
    /// typed as the client's handlers take them, and the big trade rates the client passes back.
    /// </summary>
    public partial class UCBulkOrderNew
    {
        /// <summary>Asks the client to show an order of the panel in the order window (the panel's row, the order).</summary>
        public Action<int, IOrder> OnShowOrder;

        /// <summary>Asks the client to open the add scrip window for the panel (the requesting module).</summary>
        public Action<string> OnAddScrip;

        /// <summary>Hands the panel's orders to the client.</summary>
        public Action<List<IOrder>> OnSendOrder;

        /// <summary>Asks the client to subscribe the panel's scrips to the feed (the scrips, the requesting module).</summary>
        public Action<List<MarketWatchItem>, TTModules> OnGraphHeadRequest;

        /// <summary>Asks the client for the big trade rates of a scrip (exchange, scrip code, requesting module).</summary>
        public Action<string, string, TTModules> OnBigTradeReqForOrder;

        /// <summary>The big trade rates of the scrip last asked for, as the client passed them back.</summary>
        public Tick BigTradeTick { get; private set; }

        /// <summary>Takes the big trade rates of a scrip that the client passes back for the panel.</summary>
        public void OnDtsChanged(Tick tick)
        {
            BigTradeTick = tick;
        }
    }
}
