using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {
        /// <summary>The big trade rates of the order window's scrip, as the client last passed them.</summary>
        public Tick BigTradeTick { get; private set; }

        /// <summary>
        /// Takes the big trade rates of the order window's scrip that the client passes back when the window asks
        /// for them (TradeTigerClient.OrderWindowNew_OnBigTradeReqForOrder).
        /// </summary>
        public void ThinOrderData(Tick tick)
        {
            BigTradeTick = tick;
        }
    }
}
