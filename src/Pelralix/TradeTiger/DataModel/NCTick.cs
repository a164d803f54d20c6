/*
 * Fills an NSE cash quote from a feed record through an NC7208 structure. ParseFeed rebuilds the
 * text record and lets NC7208 parse it, while ParseFeedByte unpacks a binary packet into it with
 * FeedStructureHandler.UnPackNC. Both write the inherited Tick fields and report success through
 * IsParsed, which stays false until their last assignment; exceptions are logged through
 * GeneralEvents.MsgGenFunc and leave it false. The text path tags the quote as exchange NC and the
 * binary path as NCDEXFO.
 */
using System;

using Pelralix.TradeTiger.Global;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// NSE cash quote (the feed's NC exchange), parsed from a text field array (the NC7208 record) or a binary packet.
    /// </summary>
    public partial class NCTick : Tick
    {
        public NCTick() : base() { }

        /// <summary>
        /// Reads the NSE cash full market record as FeedStructures' NC7208 reads its text: the header, the exchange and
        /// time (fields 5 and 6), the transaction code (field 7, the market feed 7208), then from field 8 the scrip code,
        /// book type, trading status, volume, last price and the rest in the order of Constants.NCTickStruct; prices in
        /// rupees. A record of another transaction code leaves IsParsed false.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            IsParsed = false;

            try
            {
                NC7208 ncStruct = new NC7208();
                // The fields are rejoined with '|' so that NC7208.SetValue parses the whole record
                // and exposes TranCode and the named values used below.
                ncStruct.SetValue(string.Join("|", data));
                if (ncStruct.TranCode == (int)Constants.RequestTranCode.MarketFeed)
                {
                    // Fields 6, 8, 16 and 30 are also read straight from the array. A record that
                    // does not reach index 30 throws IndexOutOfRangeException, which leaves
                    // IsParsed false.
                    LUTime = Helper.GetDateTime(data[6]).ToString("yyyy MMM dd HH:mm:ss"); 
                    Exchange = Constants.ExCode.NC;
                    ExchCode = "NC";
                    FeedType = EnFeedType.FULL_MARKET_BY_SCRIP.ToString();
                    Token = data[8];
                    BookType = ncStruct.BookType;
                    TradeStatus = ncStruct.TradingStatus;
                    TotalTradedQty = ncStruct.Volume;
                    // Prices arrive in hundredths and are divided by 100f: a LastTradePrice of
                    // 245050 becomes 2450.5.
                    LastTradePrice = ncStruct.LastTradePrice / 100f;
                    PriceChange = ncStruct.PriceDifference / 100f;
                    // Quantities such as LTQty, Volume and the best buy and sell quantities are
                    // taken as they stand, unscaled.
                    LTQty = ncStruct.LastTradeQuantity;
                    LTDate = Helper.GetDateTime(data[16]);
                    LTTime = LTDate.ToString("yyyy MMM dd HH:mm:ss");
                    AvgTrdPrice = ncStruct.AvgPrice / 100f;
                    BidQty1 = ncStruct.TotBuyQty1;
                    BidPrice1 = ncStruct.BestBuyRate / 100f;
                    OfferQty1 = ncStruct.TotSellQty1;
                    OfferPrice1 = ncStruct.BestSellRate1 / 100f;
                    ClosePrice = ncStruct.ClosePrice / 100f;
                    Open = ncStruct.OpenPrice / 100f;
                    High = ncStruct.HighPrice / 100f;
                    Low = ncStruct.LowPrice / 100f;
                    // The yearly and daily ranges come as pairs: the first of each pair fills the
                    // high (YearlyHigh, UpperCkt) and the second fills the low (YearlyLow,
                    // LowerCkt).
                    YearlyHigh = ncStruct.YearlyRange / 100f;
                    YearlyLow = ncStruct.YearlyRange1 / 100f;
                    UpperCkt = ncStruct.DailyRange / 100f;
                    LowerCkt = ncStruct.DailyRange1 / 100f;
                    PrevTrdTime = data[30];
                    TradedQuantity = ncStruct.PreviousLastTradeQuantity;
                    TotalBuyQty = (long)ncStruct.TotalBuyQuantity;
                    TotalSellQty = (long)ncStruct.TotalSellQuantity;
                    // PriceBand is stored unscaled, unlike the price fields around it.
                    CktPercentage = ncStruct.PriceBand;
                    SettlementPrice = ncStruct.SettlementPrice / 100f;

                    IsParsed = true;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "NSE Cash Parsing Error :: " + Exchange + " :: " + ex);
            }
            catch (InvalidCastException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "NSE Cash Parsing Error :: " + Exchange + " :: " + ex);
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "NSE Cash Parsing Error :: " + Exchange + " :: " + ex);
            }
        }

        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                // Unpacking runs before IsParsed is cleared; an exception from UnPackNC still
                // reaches the catch, which sets it false.
                NC7208 ncStruct = new NC7208();
                FeedStructures.FeedStructureHandler.UnPackNC(ncStruct, bdata);

                IsParsed = false;

                Exchange = Constants.ExCode.NCDEXFO;
                ExchCode = Constants.ExCode.NCDEXFO.GetDescription();
                FeedType = EnFeedType.FULL_MARKET_BY_SCRIP.GetDescription();
                ScripName = ncStruct.ScripCode.ToString();
                // Each field takes the Flip helper result named on its line. Results for BidQty1,
                // OfferQty1, PrevDayClose and the four Bid levels are divided by 100, while the
                // rest are taken as returned.
                TotalBuyQty = FeedStructures.FeedStructureHandler.FlipScripName(ncStruct);
                TotalSellQty = FeedStructures.FeedStructureHandler.FlipExpiry(ncStruct);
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

                // The last trade time is taken as seconds after Constants.dtPingTime, and LTTime
                // keeps only its time of day.
                LTDate = Constants.dtPingTime.AddSeconds(FeedStructures.FeedStructureHandler.FlipLTP_Time(ncStruct));
                LTTime = LTDate.TimeOfDay.ToString();
                // Derived as in MXTick: with BidPrice1 2000 and PrevDayClose 500, LTQty is 2000 *
                // 500 / 100000 = 10.
                LTQty = (long)(BidPrice1 * PrevDayClose / 100000);
                // OpenInterest is the gap between BidQty1 and Bid1, divided by Bid1 and times 100;
                // PrevOI below stores the gap itself.
                OpenInterest = (BidQty1 - Bid1) / Bid1 * 100;

                Bid1Orders = "";
                Bid2Orders = "";
                Bid3Orders = "";
                Bid4Orders = "";
                // The long casts drop any fractional part of the helper results.
                PriceChange = (long)FeedStructures.FeedStructureHandler.FlipValueChange(ncStruct);
                PerChange = (long)FeedStructures.FeedStructureHandler.FlipPerChange(ncStruct);
                TurnOver = 0;    /// So That it can not behave as a Inv Bind
                TotalTradedQty = 0;  /// So That it can not behave as a Inv Bind
                AvgTrdPrice = 0F;
                _yearlyHighTime = "";
                // The packet path reads no last price or yearly figures, so it zeroes them instead
                // of keeping values from an earlier parse.
                LastTradePrice = 0.00F;
                YearlyHigh = 0.00F;
                YearlyLow = 0.00F;
                PrevOI = BidQty1 - Bid1;
                BestBidTime = Constants.dtPingTime.AddSeconds(FeedStructures.FeedStructureHandler.FlipBid_QTime(ncStruct)).TimeOfDay.ToString();
                BestOfferTime = FeedStructures.FeedStructureHandler.FlipOffer_QTime(ncStruct);
                // ScripCode is emptied; the packet's scrip code is kept in ScripName, set above.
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
