namespace Pelralix.TradeTiger.TraderLibrary
{
    using FeedStructures;
    using System;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;

    public abstract partial class FeedExchange
    {
        /// <summary>
        /// A market depth record of the feed link (FeedDataProcessor.IntegrateData: code MarketDepth, 7210, in field 7),
        /// read as Runner's depth case reads one, over the text record that the feed's NC7210 reads, Depth's levels and
        /// the exchange's depth holder AddedMarketDepth: the scrip's depth,
        /// one a scrip, takes the five buy and five sell levels (price, quantity, orders), its scrip and the exchange's
        /// code, and is handed to the exchange's depth listeners (OnMarketDepth). A record that NC7210 cannot read is
        /// reported as a warning.
        /// </summary>
        public void ReadMarketDepth(string requestMessage)
        {
            try
            {
                MarketDepthVO depthVO;
                string _tokenNumber;
                lock (AddedMarketDepth)
                {
                    NC7210 packet = new NC7210();
                    packet.SetValue(requestMessage);
                    _tokenNumber = packet.SecurityCode.ToString();

                    // Each token gets one depth record, created on first
                    // sight and then overwritten field by field on later
                    // packets.
                    if (!AddedMarketDepth.ContainsKey(_tokenNumber))
                    {
                        depthVO = new DepthVO();
                        ((DepthVO)depthVO).depth = new Depth();
                        AddedMarketDepth.Add(_tokenNumber, depthVO);
                    }
                    else
                    {
                        depthVO = AddedMarketDepth[_tokenNumber];
                    }

                    Depth depth = ((DepthVO)depthVO).depth;
                    depthVO.TokenNumber = packet.SecurityCode.ToString();
                    // The depth's listeners find its windows by the exchange (FeedServerExchanges.DepthPrmAndOldScrip).
                    depthVO.Exchange = ExchangeCode;
                    depth.BuyQty[0] = packet.Buyquantity1;
                    depth.BuyQty[1] = packet.Buyquantity2;
                    depth.BuyQty[2] = packet.Buyquantity3;
                    depth.BuyQty[3] = packet.Buyquantity4;
                    depth.BuyQty[4] = packet.Buyquantity5;
                    // A raw price of 250050 becomes 2500.50 (divided as a double, the type of Depth's prices).
                    depth.BuyPrice[0] = packet.BuyPrice1 / 100D;
                    depth.BuyPrice[1] = packet.BuyPrice2 / 100D;
                    depth.BuyPrice[2] = packet.BuyPrice3 / 100D;
                    depth.BuyPrice[3] = packet.BuyPrice4 / 100D;
                    depth.BuyPrice[4] = packet.BuyPrice5 / 100D;
                    depth.BuyOrders[0] = packet.BuyNoofOrders1;
                    depth.BuyOrders[1] = packet.BuyNoofOrders2;
                    depth.BuyOrders[2] = packet.BuyNoofOrders3;
                    depth.BuyOrders[3] = packet.BuyNoofOrders4;
                    depth.BuyOrders[4] = packet.BuyNoofOrders5;
                    depth.SellQty[0] = packet.Sellquantity1;
                    depth.SellQty[1] = packet.Sellquantity2;
                    depth.SellQty[2] = packet.Sellquantity3;
                    depth.SellQty[3] = packet.Sellquantity4;
                    depth.SellQty[4] = packet.Sellquantity5;
                    depth.SellPrice[0] = packet.SellPrice1 / 100D;
                    depth.SellPrice[1] = packet.SellPrice2 / 100D;
                    depth.SellPrice[2] = packet.SellPrice3 / 100D;
                    depth.SellPrice[3] = packet.SellPrice4 / 100D;
                    depth.SellPrice[4] = packet.SellPrice5 / 100D;
                    depth.SellOrders[0] = packet.SellNoofOrders1;
                    depth.SellOrders[1] = packet.SellNoofOrders2;
                    depth.SellOrders[2] = packet.SellNoofOrders3;
                    depth.SellOrders[3] = packet.SellNoofOrders4;
                    depth.SellOrders[4] = packet.SellNoofOrders5;
                }

                // Depth listeners are notified for every 7210 packet, whether
                // or not the token is on the watch list.
                RaiseOnMarketDepth(depthVO);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.OnWarning(this, exp.ToString());
            }
        }
    }
}
