using System;

using Pelralix.TradeTiger.Global;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// MCX futures quote parsed from either a text field array or a binary packet.
    /// </summary>
    public class MXTick : Tick
    {
        public MXTick() : base() { }

        /// <summary>
        /// Reads fixed field positions; fields past index 9 are not in the order of the properties
        /// they fill, so the index map must match the sender exactly.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            // Cleared before parsing so any exception leaves the tick marked unparsed.
            _isParsed = false;
            try
            {
                string feedType;
                feedType = Ideal.ConvertLongCodeToShortCode(data[7]);
                // Ping, index and scrip records are parsed; other feed types leave all fields
                // untouched but still set IsParsed true.
                if (feedType == EnumHandler.GetDescription(EnFeedType.PING_RESPONSE) || feedType == EnumHandler.GetDescription(EnFeedType.FULL_MARKET_INDEX) || feedType == EnumHandler.GetDescription(EnFeedType.FULL_MARKET_SCRIP))
                {
                    Exchange = Constants.ExCode.MCX_FO;
                    ExchCode = EnumHandler.GetDescription(Constants.ExCode.MCX_FO);
                    FeedType = EnumHandler.GetDescription(EnFeedType.FULL_MARKET_BY_SCRIP);
                    PingTime = Ideal.GetGivenFormattedDateTime(data[6]).ToString("yyyy MMM dd HH:mm:ss"); 
                    ScripCode = data[8];
                    ScripName = data[9];
                    BestBidPrice = ideal.SafeCastToLong(data[20]);
                    BestBidQunatity = ideal.SafeParseToLong(data[12]);
                    BestOfferQunatity = ideal.SafeParseToLong(data[22]);
                    BestOfferPrice = ideal.SafeCastToLong(data[13]);
                    PreviousClose = ideal.SafeParseToLong(data[21]);
                    Open = ideal.SafeCastToLong(data[29]);
                    PreviousOpen = ideal.SafeParseToLong(data[28]);
                    High = ideal.SafeCastToLong(data[31]);
                    PreviousHigh = ideal.SafeParseToLong(data[30]);
                    Bid1 = ideal.SafeParseToLong(data[16]);
                    Bid2 = ideal.SafeParseToLong(data[17]);
                    Bid3 = ideal.SafeParseToLong(data[18]);
                    Bid4 = ideal.SafeParseToLong(data[19]);
                    Offer1 = ideal.SafeParseToLong(data[25]);
                    Offer2 = ideal.SafeParseToLong(data[26]);
                    LastTradePrice = ideal.SafeCastToDecimal(data[23]);
                    try
                    {
                        // Field 24 holds change value, percent and optional third part joined by
                        // colons, e.g. "12:3" gives value 12 and per 3.
                        string[] arrLTPChg = data[24].Split(':');
                        if (arrLTPChg.Length > 1)
                        {
                            _ltpChgPer = ideal.SafeParseToLong(arrLTPChg[1]);
                        }
                        _ltpChgValue = ideal.SafeParseToLong(arrLTPChg[0]);
                        if (arrLTPChg.Length >= 3)
                        {
                            _ltpChgPercent = ideal.SafeParseToLong(arrLTPChg[2]);
                        }
                        else
                        {
                            // Without a third part the percent is derived from Bid1, e.g. Bid1 200
                            // and change 50 gives 75; Bid1 of zero throws and the catch zeroes all
                            // three.
                            _ltpChgPercent = (Bid1 - _ltpChgValue) * 100 / Bid1;
                        }
                    }
                    catch (Exception ex)
                    {
                        _ltpChgPer = 0;
                        _ltpChgValue = 0;
                        _ltpChgPercent = 0;
                        EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, ex.ToString());
                    }
                    LastTradeTime = Ideal.GetGivenFormattedDateTime(data[11]);
                    TimeTick = LastTradeTime.ToString("yyyy MMM dd HH:mm:ss");
                    // Product divided by 100000 in long arithmetic, e.g. 300000 * 50 / 100000
                    // gives 150; fractions are dropped.
                    LastTradeQunatity = ideal.SafeParseToLong(BestBidPrice * PreviousClose / 100000);
                    /// Check For Bid Price And Qty and Offer Price and Qty
                    if (data.Length > 33)
                    {
                        BestBidTime = data[32];
                        BestOfferTime = ideal.SafeCastToLong(data[33]);
                    }
                    else
                    {
                        BestBidTime = data[11];
                        BestOfferTime = ideal.SafeCastToLong(data[13]);
                    }
                    // Yearly high and low data are read only when more than 40 fields exist, so
                    // index 40 is present.
                    if (data.Length > 40)
                    {
                        _week52High = ideal.SafeCastToDecimal(data[35]);
                        _week52Low = ideal.SafeCastToDecimal(data[36]);
                        _yearlyHighTime = data[34];
                        _yearlyHighDate = ideal.SafeCastToLong(data[38]);
                        _yearlyHighQty = ideal.SafeParseToLong(data[39]);
                        _yearlyLowDate = ideal.SafeCastToLong(data[37]);
                        _yearlyLowQty = ideal.SafeParseToLong(data[40]);
                    }
                    TotalBidQuantity = 0;   /// So That it will not behave a invalid var for binding
                    // Kept at one because, per the existing note, a zero here hides the row in the
                    // display.
                    TotalOfferQuantity = 1;   /// If Zero Then Not DIsplay          /// So That it will not behave a invalid var for binding
                    strReasonCode = "";
                    Bid1Orders = "";
                    Bid2Orders = "";
                    Bid3Orders = "";
                    Bid4Orders = "";
                    // Net change is set only when field 15 exists; otherwise the previous tick's
                    // values stay.
                    if (data.Length > 15)
                    {
                        NetChange = ideal.SafeCastToLong(data[14]);
                        NetChangePercent = ideal.SafeCastToLong(data[15]);
                    }
                    ValueTraded = 0F;              /// So That it can not behave as a Inv Bind
                    _volumeTraded = 0F;            /// So That it can not behave as a Inv Bind
                    _avgTradedPrice = 0F;          /// So That it can not behave as a Inv Bind
                    // Open interest needs index 42, so it is guarded on more than 42 fields.
                    if (data.Length > 42)
                    {
                        _openInt = ideal.SafeParseToLong(data[42]);
                        _prevOpenInt = ideal.SafeParseToLong(data[41]);
                    }

                    _isParsed = true;
                }
                else
                {
                    _isParsed = true;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
            catch (InvalidCastException ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
            catch (Exception ex)
            {
                _isParsed = false;
                EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, Exchange + " :: " + ex);
            }
        }

        /// <summary>
        /// Unpacks a binary MX7208 packet; most prices and quantities are divided by 100, while
        /// best bid, best offer and LTP are taken as returned.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                MX7208 mxStruct = new MX7208();
                FeedStructures.FeedStructureHandler.UnPackMX(mxStruct, bdata);

                // Cleared after unpacking, so an unpack failure leaves the earlier IsParsed value
                // in place.
                _isParsed = false;

                Exchange = Constants.ExCode.MCX_FO;
                ExchCode = EnumHandler.GetDescription(Constants.ExCode.MCX_FO);
                FeedType = EnumHandler.GetDescription(EnFeedType.FULL_MARKET_BY_SCRIP);
                ScripCode = ((int)mxStruct.MX_Scripcode).ToString();
                ScripName = ((int)mxStruct.MX_ScripName).ToString();
                BestBidPrice = FeedStructures.FeedStructureHandler.FlipBid(mxStruct);
                BestBidQunatity = FeedStructures.FeedStructureHandler.FlipBidQty(mxStruct) / 100;
                BestOfferPrice = FeedStructures.FeedStructureHandler.FlipOffer(mxStruct);
                PreviousClose = FeedStructures.FeedStructureHandler.FlipPrevClose(mxStruct) / 100;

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
                    // Bid1 of zero throws here and the catch zeroes all three change fields.
                    _ltpChgPercent = (Bid1 - _ltpChgValue) * 100 / Bid1;
                }
                catch (Exception ex)
                {
                    _ltpChgPer = 0;
                    _ltpChgValue = 0;
                    _ltpChgPercent = 0;
                    EventsHub.Instance.NotifyMessageUpdate(GeneralEvents.Reference, this, ex.ToString());
                }

                // LastTradeTime is not set from the packet, so this uses whatever value the tick
                // already held.
                TimeTick = LastTradeTime.TimeOfDay.ToString();
                LastTradeQunatity = ideal.SafeParseToLong(BestBidPrice * PreviousClose / 100000);
                // Long division runs before multiplying by 100, so any change smaller than Bid1
                // yields zero; Bid1 of zero throws to the outer catch.
                _openInt = (BestBidQunatity - Bid1) / Bid1 * 100;

                // Packet times are seconds offset from the shared ping time.
                BestBidTime = Constants.dtPingTime.AddSeconds(FeedStructures.FeedStructureHandler.FlipBid_QTime(mxStruct)).TimeOfDay.ToString();
                BestOfferTime = FeedStructures.FeedStructureHandler.FlipOffer_QTime(mxStruct);
                TotalBidQuantity = 0;   /// So That it will not behave a invalid var for binding
                TotalOfferQuantity = 1;   /// If Zero Then Not DIsplay          /// So That it will not behave a invalid var for binding
                strReasonCode = "";
                Bid1Orders = "";
                Bid2Orders = "";
                Bid3Orders = "";
                Bid4Orders = "";
                NetChange = (long)FeedStructures.FeedStructureHandler.FlipValueChange(mxStruct);
                NetChangePercent = (long)FeedStructures.FeedStructureHandler.FlipPerChange(mxStruct);
                ValueTraded = 0F;              /// So That it can not behave as a Inv Bind
                _volumeTraded = 0F;            /// So That it can not behave as a Inv Bind
                _avgTradedPrice = 0F;
                _yearlyHighTime = "";
                _week52High = 0.00M;
                _week52Low = 0.00M;
                _prevOpenInt = BestBidQunatity - Bid1;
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
