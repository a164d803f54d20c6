using System;

using Pelralix.TradeTiger.Global;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// NCDEX futures quote parsed from either a text field array or a binary packet.
    /// </summary>
    public class NCTick : Tick
    {
        public NCTick() : base() { }

        /// <summary>
        /// Unlike MCX, feed types other than ping, index or scrip leave IsParsed false.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            _isParsed = false;

            try
            {
                string feedType;
                feedType = Ideal.ConvertLongCodeToShortCode(data[7]);
                if (feedType == EnumHandler.GetDescription(EnFeedType.PING_RESPONSE) || feedType == EnumHandler.GetDescription(EnFeedType.FULL_MARKET_INDEX) || feedType == EnumHandler.GetDescription(EnFeedType.FULL_MARKET_SCRIP))
                {
                    PingTime = Ideal.GetGivenFormattedDateTime(data[6]).ToString("yyyy MMM dd HH:mm:ss"); 
                    Exchange = Constants.ExCode.NCDEX_FO;
                    ExchCode = EnumHandler.GetDescription(Constants.ExCode.NCDEX_FO);
                    FeedType = EnumHandler.GetDescription(EnFeedType.FULL_MARKET_BY_SCRIP);
                    ScripName = data[8];
                    TotalBidQuantity = ideal.SafeCastToInt32(data[9]);
                    TotalOfferQuantity = ideal.SafeCastToInt32(data[10]);
                    BestBidPrice = ideal.SafeCastToLong(data[11]);
                    BestBidQunatity = ideal.SafeParseToLong(data[12]);
                    strReasonCode = data[13];
                    BestOfferQunatity = ideal.SafeParseToLong(data[14]);
                    BestOfferPrice = ideal.SafeCastToLong(data[15]);
                    PreviousClose = ideal.SafeParseToLong(data[17]);
                    Open = ideal.SafeCastToLong(data[18]);
                    PreviousOpen = ideal.SafeParseToLong(data[19]);
                    High = ideal.SafeCastToLong(data[20]);
                    PreviousHigh = ideal.SafeParseToLong(data[21]);
                    Bid1 = ideal.SafeParseToLong(data[22]);
                    Bid2 = ideal.SafeParseToLong(data[23]);
                    Bid3 = ideal.SafeParseToLong(data[24]);
                    Bid4 = ideal.SafeParseToLong(data[25]);
                    Offer1 = ideal.SafeParseToLong(data[26]);
                    Offer2 = ideal.SafeParseToLong(data[27]);
                    _ltpChgPer = ideal.SafeParseToLong(data[28]);
                    _ltpChgValue = ideal.SafeParseToLong(data[29]);
                    // The trade time is parsed only when field 16 passes the string check;
                    // otherwise the previous LastTradeTime is kept.
                    if (!ideal.SafeStringChecking(data[16]))
                    {
                        LastTradeTime = Ideal.GetGivenFormattedDateTime(data[16]);
                    }

                    TimeTick = LastTradeTime.ToString("yyyy MMM dd HH:mm:ss");
                    LastTradeQunatity = ideal.SafeParseToLong(BestBidPrice * PreviousClose / 100000);
                    Bid1Orders = "";
                    Bid2Orders = "";
                    Bid3Orders = "";
                    Bid4Orders = "";
                    if (data.Length > 33)
                    {
                        NetChange = ideal.SafeCastToLong(data[32]);
                        NetChangePercent = ideal.SafeCastToLong(data[33]);
                    }
                    // Percent is derived only for records over 34 fields; Bid1 of zero then throws
                    // to the outer catch.
                    if (data.Length > 34)
                    {
                        _ltpChgPercent = (Bid1 - _ltpChgValue) * 100 / Bid1;
                    }
                    ValueTraded = 0F;    /// So That it can not behave as a Inv Bind
                    _volumeTraded = 0F;  /// So That it can not behave as a Inv Bind
                    _avgTradedPrice = 0F;       
                    _yearlyHighTime = "";  
                    // LTP is always zero for this exchange in both parse paths.
                    LastTradePrice = 0.00M;
                    _week52High = 0.00M;   
                    _week52Low = 0.00M;    
                    if (data.Length > 37)
                    {
                        _openInt = ideal.SafeParseToLong(data[37]);
                        _prevOpenInt = ideal.SafeParseToLong(data[36]);
                    }
                    // Records of 31 fields or fewer fall back to the trade-time and offer-price
                    // fields for the bid and offer times.
                    if (data.Length > 31)
                    {
                        BestBidTime = data[30];
                        BestOfferTime = ideal.SafeCastToLong(data[31]);
                    }
                    else
                    {
                        BestBidTime = data[16];
                        BestOfferTime = ideal.SafeCastToLong(data[15]);
                    }
                    if (data.Length > 35)
                    {
                        _yearlyLowQty = ideal.SafeParseToLong(data[35]);
                    }

                    // NCDEX ticks are keyed by ScripName; ScripCode is always blanked.
                    ScripCode = "";

                    _isParsed = true;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, "NCDEX Parsing Error :: " + Exchange + " :: " + ex);
            }
            catch (InvalidCastException ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, "NCDEX Parsing Error :: " + Exchange + " :: " + ex);
            }
            catch (Exception ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, "NCDEX Parsing Error :: " + Exchange + " :: " + ex);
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
                _isParsed = false;

                Exchange = Constants.ExCode.NCDEX_FO;
                ExchCode = EnumHandler.GetDescription(Constants.ExCode.NCDEX_FO);
                FeedType = EnumHandler.GetDescription(EnFeedType.FULL_MARKET_BY_SCRIP);
                ScripName = ((int)ncStruct.NC_Scripcode).ToString();
                TotalBidQuantity = (int)FeedStructures.FeedStructureHandler.FlipScripName(ncStruct);
                TotalOfferQuantity = (int)FeedStructures.FeedStructureHandler.FlipExpiry(ncStruct);
                BestBidPrice = FeedStructures.FeedStructureHandler.FlipPrevClose(ncStruct);
                BestBidQunatity = FeedStructures.FeedStructureHandler.FlipOpen(ncStruct) / 100;
                strReasonCode = FeedStructures.FeedStructureHandler.FlipPrevOpen(ncStruct);
                BestOfferQunatity = FeedStructures.FeedStructureHandler.FlipHigh(ncStruct) / 100;
                BestOfferPrice = FeedStructures.FeedStructureHandler.FlipPrevHigh(ncStruct);
                PreviousClose = FeedStructures.FeedStructureHandler.FlipLow(ncStruct) / 100;
                Bid1 = FeedStructures.FeedStructureHandler.FlipBid1(ncStruct) / 100;
                Bid2 = FeedStructures.FeedStructureHandler.FlipBid2(ncStruct) / 100;
                Bid3 = FeedStructures.FeedStructureHandler.FlipBid3(ncStruct) / 100;
                Bid4 = FeedStructures.FeedStructureHandler.FlipBid4(ncStruct) / 100;

                LastTradeTime = Constants.dtPingTime.AddSeconds(FeedStructures.FeedStructureHandler.FlipLTP_Time(ncStruct));
                TimeTick = LastTradeTime.TimeOfDay.ToString();
                LastTradeQunatity = ideal.SafeParseToLong(BestBidPrice * PreviousClose / 100000);
                // Integer division before the multiply, so changes smaller than Bid1 give zero;
                // Bid1 of zero throws to the catch.
                _openInt = (BestBidQunatity - Bid1) / Bid1 * 100;

                Bid1Orders = "";
                Bid2Orders = "";
                Bid3Orders = "";
                Bid4Orders = "";
                NetChange = (long)FeedStructures.FeedStructureHandler.FlipValueChange(ncStruct);
                NetChangePercent = (long)FeedStructures.FeedStructureHandler.FlipPerChange(ncStruct);
                ValueTraded = 0F;    /// So That it can not behave as a Inv Bind
                _volumeTraded = 0F;  /// So That it can not behave as a Inv Bind
                _avgTradedPrice = 0F;
                _yearlyHighTime = "";
                LastTradePrice = 0.00M;
                _week52High = 0.00M;
                _week52Low = 0.00M;
                // Stores the raw difference that the open interest line above scales.
                _prevOpenInt = BestBidQunatity - Bid1;
                BestBidTime = Constants.dtPingTime.AddSeconds(FeedStructures.FeedStructureHandler.FlipBid_QTime(ncStruct)).TimeOfDay.ToString();
                BestOfferTime = FeedStructures.FeedStructureHandler.FlipOffer_QTime(ncStruct);
                ScripCode = "";
                _isParsed = true;
            }
            catch (Exception ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
        }
    }
}
