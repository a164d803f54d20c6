using System;

using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The equity futures and options tick as the client's option chain (Utility.InitializeTick) and quote look-up
    /// (TradeTigerClient.GraphHeadRequest) make and read it: its constructor, and its two feed readers in the NF book
    /// layout this program keeps (Constants.NFTickStruct, FeedStructures.NF7208), in the form of its sibling ticks.
    /// </summary>
    public partial class NFTick : Tick
    {
        public NFTick()
        {
        }

        /// <summary>
        /// Reads a split NF record by the NF book's field positions (Constants.NFTickStruct); a short or bad record is
        /// logged and leaves the tick marked not parsed.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            IsParsed = false;

            try
            {
                Exchange = Constants.ExCode.NFO;
                Token = data[(int)Constants.NFTickStruct.Token];
                TotalTradedQty = data[(int)Constants.NFTickStruct.VolTradedQty].ToInt32();
                LastTradePrice = data[(int)Constants.NFTickStruct.LastTradedPrice].ToSingle();
                LTQty = data[(int)Constants.NFTickStruct.LastTradeQuantity].ToInt32();
                AvgTrdPrice = data[(int)Constants.NFTickStruct.AvgTradePrice].ToSingle();
                BidQty1 = data[(int)Constants.NFTickStruct.Quantity1].ToLong();
                BidPrice1 = data[(int)Constants.NFTickStruct.Price1].ToSingle();
                OfferQty1 = data[(int)Constants.NFTickStruct.Quantity2].ToLong();
                OfferPrice1 = data[(int)Constants.NFTickStruct.Price2].ToSingle();
                ClosePrice = data[(int)Constants.NFTickStruct.ClosingPrice].ToSingle();
                Open = data[(int)Constants.NFTickStruct.OpenPrice].ToSingle();
                High = data[(int)Constants.NFTickStruct.HighPrice].ToSingle();
                Low = data[(int)Constants.NFTickStruct.LowPrice].ToSingle();
                OpenInterest = data[(int)Constants.NFTickStruct.OI].ToSingle();
                TotalBuyQty = data[(int)Constants.NFTickStruct.TotalBuyQty].ToInt32();
                TotalSellQty = data[(int)Constants.NFTickStruct.TotalSellQty].ToInt32();
                IsParsed = true;
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "NF Parsing Error :: " + Exchange + " :: " + ex);
            }
        }

        /// <summary>
        /// Unpacks a binary NF7208 packet; prices arrive as scaled integers (divided by 100). A bad packet is logged and
        /// leaves the tick marked not parsed.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            IsParsed = false;

            try
            {
                NF7208 nfStruct = new NF7208();
                nfStruct.ByteToStruct(bdata);

                Exchange = Constants.ExCode.NFO;
                Token = nfStruct.ScripCode.ToString();
                TotalTradedQty = nfStruct.VolumeTradedToday;
                LastTradePrice = nfStruct.LastTradePrice / 100f;
                LTQty = nfStruct.LastTradeQuantity;
                AvgTrdPrice = nfStruct.AverageTradePrice / 100f;
                BidQty1 = nfStruct.TotBuyQty1;
                BidPrice1 = nfStruct.BestBuyRate / 100f;
                OfferQty1 = nfStruct.TotSellQty1;
                OfferPrice1 = nfStruct.BestSellRate1 / 100f;
                ClosePrice = nfStruct.ClosePrice / 100f;
                Open = nfStruct.OpenPrice / 100f;
                High = nfStruct.HighPrice / 100f;
                Low = nfStruct.LowPrice / 100f;
                OpenInterest = nfStruct.OI;
                TotalBuyQty = (long)nfStruct.TotalBuyQuantity;
                TotalSellQty = (long)nfStruct.TotalSellQuantity;
                IsParsed = true;
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
        }
    }
}
