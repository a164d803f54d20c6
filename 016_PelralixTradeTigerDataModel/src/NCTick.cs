using System;

using Pelralix.TradeTiger.Global;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// NCDEX futures quote parsed from either a text field array or a binary packet.
    /// </summary>
    public partial class NCTick : Tick
    {
        public NCTick() : base() { }

        /// <summary>
        /// Unlike MCX, feed types other than ping, index or scrip leave IsParsed false.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            IsParsed = false;

            try
            {
                string feedType;
                feedType = Ideal.ConvertLongCodeToShortCode(data[7]);
                if (feedType == EnFeedType.PING_RESPONSE.GetDescription() || feedType == EnFeedType.FULL_MARKET_INDEX.GetDescription() || feedType == EnFeedType.FULL_MARKET_SCRIP.GetDescription())
                {
                    LUTime = Helper.GetDateTime(data[6]).ToString("yyyy MMM dd HH:mm:ss"); 
                    Exchange = Constants.ExCode.NCDEXFO;
                    ExchCode = Constants.ExCode.NCDEXFO.GetDescription();
                    FeedType = EnFeedType.FULL_MARKET_BY_SCRIP.GetDescription();
                    ScripName = data[8];
                    TotalBuyQty = data[9].ToInt32();
                    TotalSellQty = data[10].ToInt32();
                    BidPrice1 = data[11].ToLong();
                    BidQty1 = data[12].ToLong();
                    strReasonCode = data[13];
                    OfferQty1 = data[14].ToLong();
                    OfferPrice1 = data[15].ToLong();
                    PrevDayClose = data[17].ToLong();
                    Open = data[18].ToLong();
                    PrevDayOpen = data[19].ToLong();
                    High = data[20].ToLong();
                    PrevDayHigh = data[21].ToLong();
                    Bid1 = data[22].ToLong();
                    Bid2 = data[23].ToLong();
                    Bid3 = data[24].ToLong();
                    Bid4 = data[25].ToLong();
                    Offer1 = data[26].ToLong();
                    Offer2 = data[27].ToLong();
                    _ltpChgPer = data[28].ToLong();
                    _ltpChgValue = data[29].ToLong();
                    // The trade time is parsed only when field 16 passes the string check;
                    // otherwise the previous LTDate is kept.
                    if (!string.IsNullOrEmpty(data[16]))
                    {
                        LTDate = Helper.GetDateTime(data[16]);
                    }

                    LTTime = LTDate.ToString("yyyy MMM dd HH:mm:ss");
                    LTQty = (long)(BidPrice1 * PrevDayClose / 100000);
                    Bid1Orders = "";
                    Bid2Orders = "";
                    Bid3Orders = "";
                    Bid4Orders = "";
                    if (data.Length > 33)
                    {
                        PriceChange = data[32].ToLong();
                        PerChange = data[33].ToLong();
                    }
                    // Percent is derived only for records over 34 fields; Bid1 of zero then throws
                    // to the outer catch.
                    if (data.Length > 34)
                    {
                        _ltpChgPercent = (Bid1 - _ltpChgValue) * 100 / Bid1;
                    }
                    TurnOver = 0;    /// So That it can not behave as a Inv Bind
                    TotalTradedQty = 0;  /// So That it can not behave as a Inv Bind
                    AvgTrdPrice = 0F;       
                    _yearlyHighTime = "";  
                    // LTP is always zero for this exchange in both parse paths.
                    LastTradePrice = 0.00F;
                    YearlyHigh = 0.00F;   
                    YearlyLow = 0.00F;    
                    if (data.Length > 37)
                    {
                        OpenInterest = data[37].ToLong();
                        PrevOI = data[36].ToLong();
                    }
                    // Records of 31 fields or fewer fall back to the trade-time and offer-price
                    // fields for the bid and offer times.
                    if (data.Length > 31)
                    {
                        BestBidTime = data[30];
                        BestOfferTime = data[31].ToLong();
                    }
                    else
                    {
                        BestBidTime = data[16];
                        BestOfferTime = data[15].ToLong();
                    }
                    if (data.Length > 35)
                    {
                        _yearlyLowQty = data[35].ToLong();
                    }

                    // NCDEX ticks are keyed by ScripName; ScripCode is always blanked.
                    ScripCode = "";

                    IsParsed = true;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "NCDEX Parsing Error :: " + Exchange + " :: " + ex);
            }
            catch (InvalidCastException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "NCDEX Parsing Error :: " + Exchange + " :: " + ex);
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "NCDEX Parsing Error :: " + Exchange + " :: " + ex);
            }
        }

        /// <summary>
        /// Unpacks a binary NC7208 packet; the targets are filled from flip helpers whose names
        /// differ from the properties set, so the mapping must match the packet layout.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                NC7208 ncStruct = new NC7208();
                FeedStructures.FeedStructureHandler.UnPackNC(ncStruct, bdata);

                // Cleared only after unpacking, so an unpack failure leaves the earlier IsParsed
                // value.
                IsParsed = false;

                Exchange = Constants.ExCode.NCDEXFO;
                ExchCode = Constants.ExCode.NCDEXFO.GetDescription();
                FeedType = EnFeedType.FULL_MARKET_BY_SCRIP.GetDescription();
                ScripName = ((int)ncStruct.ScripCode).ToString();
                TotalBuyQty = (int)FeedStructures.FeedStructureHandler.FlipScripName(ncStruct);
                TotalSellQty = (int)FeedStructures.FeedStructureHandler.FlipExpiry(ncStruct);
                BidPrice1 = FeedStructures.FeedStructureHandler.FlipPrevClose(ncStruct);
                BidQty1 = FeedStructures.FeedStructureHandler.FlipOpen(ncStruct) / 100;
                strReasonCode = FeedStructures.FeedStructureHandler.FlipPrevOpen(ncStruct);
                OfferQty1 = FeedStructures.FeedStructureHandler.FlipHigh(ncStruct) / 100;
                OfferPrice1 = FeedStructures.FeedStructureHandler.FlipPrevHigh(ncStruct);
                PrevDayClose = FeedStructures.FeedStructureHandler.FlipLow(ncStruct) / 100;
                Bid1 = FeedStructures.FeedStructureHandler.FlipBid1(ncStruct) / 100;
                Bid2 = FeedStructures.FeedStructureHandler.FlipBid2(ncStruct) / 100;
                Bid3 = FeedStructures.FeedStructureHandler.FlipBid3(ncStruct) / 100;
                Bid4 = FeedStructures.FeedStructureHandler.FlipBid4(ncStruct) / 100;

                LTDate = Constants.dtPingTime.AddSeconds(FeedStructures.FeedStructureHandler.FlipLTP_Time(ncStruct));
                LTTime = LTDate.TimeOfDay.ToString();
                LTQty = (long)(BidPrice1 * PrevDayClose / 100000);
                // Integer division before the multiply, so changes smaller than Bid1 give zero;
                // Bid1 of zero throws to the catch.
                OpenInterest = (BidQty1 - Bid1) / Bid1 * 100;

                Bid1Orders = "";
                Bid2Orders = "";
                Bid3Orders = "";
                Bid4Orders = "";
                PriceChange = (long)FeedStructures.FeedStructureHandler.FlipValueChange(ncStruct);
                PerChange = (long)FeedStructures.FeedStructureHandler.FlipPerChange(ncStruct);
                TurnOver = 0;    /// So That it can not behave as a Inv Bind
                TotalTradedQty = 0;  /// So That it can not behave as a Inv Bind
                AvgTrdPrice = 0F;
                _yearlyHighTime = "";
                LastTradePrice = 0.00F;
                YearlyHigh = 0.00F;
                YearlyLow = 0.00F;
                // Stores the raw difference that the open interest line above scales.
                PrevOI = BidQty1 - Bid1;
                BestBidTime = Constants.dtPingTime.AddSeconds(FeedStructures.FeedStructureHandler.FlipBid_QTime(ncStruct)).TimeOfDay.ToString();
                BestOfferTime = FeedStructures.FeedStructureHandler.FlipOffer_QTime(ncStruct);
                ScripCode = "";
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
