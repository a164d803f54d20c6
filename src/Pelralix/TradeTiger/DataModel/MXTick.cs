/*
 * Fills an MCX futures-and-options quote from one feed record. The record arrives either as a text
 * record already split into fields (ParseFeed) or as a binary packet unpacked into an MX7208
 * structure (ParseFeedByte). Both paths write the inherited Tick fields and derive the last-price
 * change figures into _ltpChgPer, _ltpChgValue and _ltpChgPercent. They also set fixed filler
 * values on the fields they do not read from the record. IsParsed is false while a parse runs and
 * becomes true on success. Any exception is logged through GeneralEvents.MsgGenFunc and leaves it
 * false.
 */
using System;

using Pelralix.TradeTiger.Global;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.DataModel
{
    public partial class MXTick : Tick
    {
        public MXTick() : base() { }

        public override void ParseFeed(string[] data)
        {
            // Cleared first so that an exception anywhere below, including an index past the
            // array's end, leaves the tick marked unparsed.
            IsParsed = false;
            try
            {
                string feedType;
                // Field 7 is converted by Ideal.ConvertLongCodeToShortCode and then matched
                // against three EnFeedType descriptions. A ping response, full market index or
                // full market scrip record is mapped, and each is stored with FeedType
                // FULL_MARKET_BY_SCRIP.
                feedType = Ideal.ConvertLongCodeToShortCode(data[7]);
                if (feedType == EnFeedType.PING_RESPONSE.GetDescription() || feedType == EnFeedType.FULL_MARKET_INDEX.GetDescription() || feedType == EnFeedType.FULL_MARKET_SCRIP.GetDescription())
                {
                    Exchange = Constants.ExCode.MCXFO;
                    ExchCode = Constants.ExCode.MCXFO.GetDescription();
                    FeedType = EnFeedType.FULL_MARKET_BY_SCRIP.GetDescription();
                    LUTime = Helper.GetDateTime(data[6]).ToString("yyyy MMM dd HH:mm:ss"); 
                    // Fields 8 through 31 are read without a length check, so a record with fewer
                    // than 32 fields throws IndexOutOfRangeException and the outer catch leaves
                    // IsParsed false.
                    ScripCode = data[8];
                    ScripName = data[9];
                    BidPrice1 = data[20].ToLong();
                    BidQty1 = data[12].ToLong();
                    OfferQty1 = data[22].ToLong();
                    OfferPrice1 = data[13].ToLong();
                    PrevDayClose = data[21].ToLong();
                    Open = data[29].ToLong();
                    PrevDayOpen = data[28].ToLong();
                    High = data[31].ToLong();
                    PrevDayHigh = data[30].ToLong();
                    Bid1 = data[16].ToLong();
                    Bid2 = data[17].ToLong();
                    Bid3 = data[18].ToLong();
                    Bid4 = data[19].ToLong();
                    Offer1 = data[25].ToLong();
                    Offer2 = data[26].ToLong();
                    LastTradePrice = data[23].ToSingle();
                    try
                    {
                        // Field 24 packs the change figures as colon-separated parts: "150:2:3"
                        // gives _ltpChgValue 150, _ltpChgPer 2 and _ltpChgPercent 3.
                        string[] arrLTPChg = data[24].Split(':');
                        if (arrLTPChg.Length > 1)
                        {
                            // With a single part, _ltpChgPer is not assigned and keeps whatever an
                            // earlier parse left in it.
                            _ltpChgPer = arrLTPChg[1].ToLong();
                        }
                        _ltpChgValue = arrLTPChg[0].ToLong();
                        if (arrLTPChg.Length >= 3)
                        {
                            _ltpChgPercent = arrLTPChg[2].ToLong();
                        }
                        else
                        {
                            // Without a third part, the percent is derived from Bid1: with Bid1
                            // 1000 and a value of 150, (1000 - 150) * 100 / 1000 = 85.
                            _ltpChgPercent = (Bid1 - _ltpChgValue) * 100 / Bid1;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception in this block, such as a part that fails to convert,
                        // zeroes all three change fields and is logged without stopping the rest
                        // of the parse.
                        _ltpChgPer = 0;
                        _ltpChgValue = 0;
                        _ltpChgPercent = 0;
                        GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
                    }
                    LTDate = Helper.GetDateTime(data[11]);
                    LTTime = LTDate.ToString("yyyy MMM dd HH:mm:ss");
                    // Derived rather than read: with BidPrice1 2000 and PrevDayClose 500, 2000 *
                    // 500 / 100000 gives LTQty 10.
                    LTQty = (long)(BidPrice1 * PrevDayClose / 100000);
                    /// Check For Bid Price And Qty and Offer Price and Qty
                    if (data.Length > 33)
                    {
                        // Records of at least 34 fields carry their own best bid and best offer
                        // times in fields 32 and 33.
                        BestBidTime = data[32];
                        BestOfferTime = data[33].ToLong();
                    }
                    else
                    {
                        // Shorter records reuse field 11, which is also the last trade time, and
                        // field 13, the same value read into OfferPrice1.
                        BestBidTime = data[11];
                        BestOfferTime = data[13].ToLong();
                    }
                    if (data.Length > 40)
                    {
                        // Fields 34 to 40 are read only when field 40 exists; otherwise the yearly
                        // figures keep their values from an earlier parse.
                        YearlyHigh = data[35].ToSingle();
                        YearlyLow = data[36].ToSingle();
                        _yearlyHighTime = data[34];
                        _yearlyHighDate = data[38].ToLong();
                        _yearlyHighQty = data[39].ToLong();
                        _yearlyLowDate = data[37].ToLong();
                        _yearlyLowQty = data[40].ToLong();
                    }
                    TotalBuyQty = 0;   /// So That it will not behave a invalid var for binding
                    TotalSellQty = 1;   /// If Zero Then Not DIsplay          /// So That it will not behave a invalid var for binding
                    strReasonCode = "";
                    Bid1Orders = "";
                    Bid2Orders = "";
                    Bid3Orders = "";
                    Bid4Orders = "";
                    if (data.Length > 15)
                    {
                        PriceChange = data[14].ToLong();
                        PerChange = data[15].ToLong();
                    }
                    TurnOver = 0;              /// So That it can not behave as a Inv Bind
                    TotalTradedQty = 0;            /// So That it can not behave as a Inv Bind
                    AvgTrdPrice = 0F;          /// So That it can not behave as a Inv Bind
                    if (data.Length > 42)
                    {
                        // Open interest needs field 42; shorter records leave OpenInterest and
                        // PrevOI unchanged.
                        OpenInterest = data[42].ToLong();
                        PrevOI = data[41].ToLong();
                    }

                    IsParsed = true;
                }
                else
                {
                    // Any other feed type is marked parsed without touching a field, so the tick
                    // keeps its previous values.
                    IsParsed = true;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // The three catches log the same message; each leaves IsParsed false so the partly
                // written fields are not treated as a quote.
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
            catch (InvalidCastException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
        }

        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                MX7208 mxStruct = new MX7208();
                // The packet is unpacked into mxStruct before IsParsed is cleared, but a failing
                // unpack still reaches the catch, which sets it false.
                FeedStructures.FeedStructureHandler.UnPackMX(mxStruct, bdata);

                IsParsed = false;

                Exchange = Constants.ExCode.MCXFO;
                ExchCode = Constants.ExCode.MCXFO.GetDescription();
                FeedType = EnFeedType.FULL_MARKET_BY_SCRIP.GetDescription();
                ScripCode = mxStruct.ScripCode.ToString();
                ScripName = mxStruct.ScripCode.ToString();
                // BidPrice1, OfferPrice1, LastTradePrice, PriceChange, PerChange and BestOfferTime
                // take the helper results as returned. The quantities and prices below are divided
                // by 100, so a returned 245000 becomes 2450.
                BidPrice1 = FeedStructures.FeedStructureHandler.FlipBid(mxStruct);
                BidQty1 = FeedStructures.FeedStructureHandler.FlipBidQty(mxStruct) / 100;
                OfferPrice1 = FeedStructures.FeedStructureHandler.FlipOffer(mxStruct);
                PrevDayClose = FeedStructures.FeedStructureHandler.FlipPrevClose(mxStruct) / 100;

                Bid1 = FeedStructures.FeedStructureHandler.FlipBid1(mxStruct) / 100;
                Bid2 = FeedStructures.FeedStructureHandler.FlipBid2(mxStruct) / 100;
                Bid3 = FeedStructures.FeedStructureHandler.FlipBid3(mxStruct) / 100;
                Bid4 = FeedStructures.FeedStructureHandler.FlipBid4(mxStruct) / 100;
                Offer1 = FeedStructures.FeedStructureHandler.FlipOffer1(mxStruct) / 100;
                Offer2 = FeedStructures.FeedStructureHandler.FlipOffer2(mxStruct) / 100;

                LastTradePrice = FeedStructures.FeedStructureHandler.FlipLTP(mxStruct);
                try
                {
                    _ltpChgPer = FeedStructures.FeedStructureHandler.FlipLTP_PerChange(mxStruct) / 100;
                    _ltpChgValue = FeedStructures.FeedStructureHandler.FlipLTP_Change(mxStruct) / 100;
                    // Same derivation as the text path's fallback: (Bid1 - value) * 100 / Bid1.
                    // Any exception zeroes all three change fields.
                    _ltpChgPercent = (Bid1 - _ltpChgValue) * 100 / Bid1;
                }
                catch (Exception ex)
                {
                    _ltpChgPer = 0;
                    _ltpChgValue = 0;
                    _ltpChgPercent = 0;
                    GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
                }

                // LastTradedTime is taken as seconds after Constants.dtPingTime. LTTime keeps only
                // the time of day, unlike the full date-and-time format of the text path.
                LTDate = Constants.dtPingTime.AddSeconds(mxStruct.LastTradedTime);
                LTTime = LTDate.TimeOfDay.ToString();
                LTQty = (long)(BidPrice1 * PrevDayClose / 100000);
                // OpenInterest and PrevOI are derived from the gap between BidQty1 and Bid1:
                // PrevOI is that gap, and OpenInterest is the gap divided by Bid1, times 100.
                OpenInterest = (BidQty1 - Bid1) / Bid1 * 100;

                BestBidTime = Constants.dtPingTime.AddSeconds(FeedStructures.FeedStructureHandler.FlipBid_QTime(mxStruct)).TimeOfDay.ToString();
                BestOfferTime = FeedStructures.FeedStructureHandler.FlipOffer_QTime(mxStruct);
                TotalBuyQty = 0;   /// So That it will not behave a invalid var for binding
                TotalSellQty = 1;   /// If Zero Then Not DIsplay          /// So That it will not behave a invalid var for binding
                strReasonCode = "";
                Bid1Orders = "";
                Bid2Orders = "";
                Bid3Orders = "";
                Bid4Orders = "";
                PriceChange = FeedStructures.FeedStructureHandler.FlipValueChange(mxStruct);
                PerChange = FeedStructures.FeedStructureHandler.FlipPerChange(mxStruct);
                TurnOver = 0;              /// So That it can not behave as a Inv Bind
                TotalTradedQty = 0;            /// So That it can not behave as a Inv Bind
                AvgTrdPrice = 0F;
                // The packet path reads no yearly figures, so it resets them rather than keeping
                // values from an earlier parse.
                _yearlyHighTime = "";
                YearlyHigh = 0.00F;
                YearlyLow = 0.00F;
                PrevOI = BidQty1 - Bid1;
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
