/*
 * Fills an NSE tick (Constants.ExCode.NSE, exchange code NFO, instrument type F) from one feed
 * record, either a split text row or a raw byte buffer. Both parse methods clear IsParsed first,
 * assign the inherited Tick fields in a fixed sequence and set IsParsed true only after the last
 * assignment. A failure part way therefore leaves the earlier fields updated but the flag false.
 * Failures are caught and reported through GeneralEvents.MsgGenFunc rather than thrown. The five
 * properties declared here simply wrap backing fields, and of them only IsPhysicalMandate is
 * written by the parse methods, always as an empty string.
 */
using System;

using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;


namespace Pelralix.TradeTiger.DataModel
{
    public partial class NFTick : Tick
    {
        private string MaxTradeAllow_;
        private string MaxMTIAllow_;
        /// <summary>
        /// The explicit 0 matches the decimal default; these two percentages stay 0 until a caller
        /// sets them, because neither parse method writes them.
        /// </summary>
        private decimal MaxBigTradePerc_ = 0;
        private decimal MarketPadingPerc_ = 0;
        private string IsPhysicalMandate_;

        public NFTick()
        {
        }

        public string MaxTradeAllow
        {
            get
            {
                return MaxTradeAllow_;
            }
            set
            {
                MaxTradeAllow_ = value;
            }
        }

        public string MaxMTIAllow
        {
            get
            {
                return MaxMTIAllow_;
            }
            set
            {
                MaxMTIAllow_ = value;
            }
        }

        public decimal MaxBigTradePerc
        {
            get
            {
                return MaxBigTradePerc_;
            }
            set
            {
                MaxBigTradePerc_ = value;
            }
        }

        public decimal MarketPadingPerc
        {
            get
            {
                return MarketPadingPerc_;
            }
            set
            {
                MarketPadingPerc_ = value;
            }
        }

        public string IsPhysicalMandate
        {
            get
            {
                return IsPhysicalMandate_;
            }
            set
            {
                IsPhysicalMandate_ = value;
            }
        }

        /// <summary>
        /// Reads a pre-split text record by fixed position. Fields 6 to 32 are read
        /// unconditionally, so a row shorter than 33 fields ends in the IndexOutOfRangeException
        /// handler, while fields 33 to 42 are read only behind length checks.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            //Mark Feed Parsinhg Starts
            IsParsed = false;

            try
            {
                Exchange = Constants.ExCode.NSE;
                ExchCode = "NFO";
                InstrumentType = "F";

                Token = data[8];
                // LUTime comes from field 6 and LTDate/LTTime from field 16, both parsed by
                // Helper.GetDateTime and rendered with Constants.DateTimeFormat.
                LUTime = Helper.GetDateTime(data[6]).ToString(Constants.DateTimeFormat);
                SpotPrice = data[28].ToSingle();
                BookType = data[9].ToInt32();

                TradeStatus = data[10].ToInt32();
                TotalTradedQty = data[11].ToLong();
                LastTradePrice = data[12].ToSingle();
                NetChangeIndicator = data[13].ToInt32();
                PriceChange = data[14].ToSingle();
                LTQty = data[15].ToLong();
                AvgTrdPrice = data[17].ToSingle();
                BidQty1 = data[18].ToLong();
                BidPrice1 = data[19].ToSingle();
                OfferQty1 = data[20].ToLong();
                OfferPrice1 = data[21].ToSingle();
                ClosePrice = data[22].ToSingle();
                Open = data[23].ToSingle();
                High = data[24].ToSingle();
                Low = data[25].ToSingle();
                CostOfCarry1 = data[26].ToSingle();
                CostOfCarry2 = data[27].ToSingle();
                OITime = data[29];
                OI = Convert.ToDecimal(data[30]);
                OIHigh = Convert.ToDecimal(data[31]);
                OILow = Convert.ToDecimal(data[32]);
                LTDate = Helper.GetDateTime(data[16]);
                LTTime = LTDate.ToString(Constants.DateTimeFormat);
                // Turnover is volume times average price, scaled down by 100000 and rounded to a
                // whole number; for example 250000 units at an average of 400 give 100000000 /
                // 100000 = 1000.
                TurnOver = Math.Round(Convert.ToDecimal(TotalTradedQty * AvgTrdPrice) / 100000.00m, 0);
                FeedOPP = 0;
                FeedTBV = 0;
                FeedLTV = 0;

                // Fields 43 and 44 are read only when MarketB.LicenseNSE() returns true, with no
                // length check, so such a row needs at least 45 fields or the index handler clears
                // IsParsed.
                if (MarketB.LicenseNSE())
                {
                    FeedOImarketLot = data[43].ToDecimal();
                    FeedOIpctChange = data[44].ToDecimal();
                }

                ScripName = string.Empty;
                ExpiryDate = string.Empty;
                FeedNFstrike = string.Empty;
                CallPut = string.Empty;

                // Each guard compares the length with the highest index it reads, so length > 39
                // proves that fields 38 and 39 exist.
                if (data.Length > 39)
                {
                    TotalBuyQty = data[38].ToLong();
                    TotalSellQty = data[39].ToLong();
                }
                if (data.Length > 42)
                {
                    PerChange = data[42].ToSingle();
                    // This overwrites the PriceChange taken from field 14 above, so rows with 43
                    // or more fields report field 41 instead.
                    PriceChange = data[41].ToSingle();
                }
                IsPhysicalMandate = string.Empty;

                // Rows of 35 or more fields carry their own previous-trade time and quantity at 33
                // and 34. Shorter rows reuse the last trade time string (field 16) and the last
                // traded quantity (field 15).
                if (data.Length > 34)
                {
                    PrevTrdTime = data[33];
                    TradedQuantity = data[34].ToLong();
                }
                else
                {
                    PrevTrdTime = data[16];
                    TradedQuantity = data[15].ToLong();
                }
                if (data.Length > 37)
                {
                    PrevOI = data[35].ToLong();
                    OIDifference = data[36].ToLong();
                    OIDiffPercentage = data[37].ToSingle();
                }
                if (data.Length > 40)
                {
                    SettlementPrice = data[40].ToSingle();
                }

                //Mark Feed Parsinhg Ends
                IsParsed = true;
            }
            catch (IndexOutOfRangeException ex)
            {
                // The three handlers differ only in the Core message prefix, and each appends the
                // exchange and the full exception text. The specific handlers must stay above the
                // general one for C# to accept them.
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, string.Concat(Core.ParseIndexOutOfRangeException, Exchange.ToString(), Core.ReferenceParse, ex.ToString()));
            }
            catch (InvalidCastException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, string.Concat(Core.ParseInvalidCastFloatException, Exchange.ToString(), Core.ReferenceParse, ex.ToString()));
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, string.Concat(Core.ParseInvalidCastException, Exchange.ToString(), Core.ReferenceParse, ex.ToString()));
            }
        }

        /// <summary>
        /// Maps the buffer onto an NF7208 structure through ByteToStruct and copies its members.
        /// Prices arrive as integers with two implied decimals, so a raw 245050 becomes 2450.50
        /// after the division by 100f.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            IsParsed = false;

            try
            {
                NF7208 feedData = new NF7208();
                feedData.ByteToStruct(bdata);

                Exchange = Constants.ExCode.NSE;
                ExchCode = "NFO";
                InstrumentType = "F";
                Token = feedData.ScripCode.ToString();
                SpotPrice = feedData.SpotPrice / 100f;
                BookType = feedData.BookType;
                TradeStatus = feedData.TradingStatus;
                TotalTradedQty = feedData.VolumeTradedToday;
                LastTradePrice = feedData.LastTradePrice / 100f;
                ClosePrice = feedData.ClosePrice / 100f;
                Open = feedData.OpenPrice / 100f;
                High = feedData.HighPrice / 100f;
                Low = feedData.LowPrice / 100f;
                CostOfCarry1 = feedData.DPR / 100f;
                CostOfCarry2 = feedData.Lptradeflag / 100f;
                OITime = feedData.OITime.ToString();
                // OI is copied unscaled, while OIHigh and OILow are divided by 100.
                OI = Convert.ToDecimal(feedData.OI);
                OIHigh = Convert.ToDecimal(feedData.OIHigh) / 100;
                OILow = Convert.ToDecimal(feedData.OILow) / 100;
                // Trade times are seconds added to Constants.dtPingTime, so a value of 3600 gives
                // that base plus one hour. The result is converted to local time and rendered with
                // the default ToString format rather than Constants.DateTimeFormat.
                LTDate = Constants.dtPingTime.AddSeconds(feedData.LastTradedTime);
                LTTime = LTDate.ToLocalTime().ToString();
                TurnOver = Math.Round(Convert.ToDecimal(TotalTradedQty * AvgTrdPrice) / 100000.00m, 0);
                // PerChange and PriceChange are derived from the last and close prices instead of
                // read from the feed; with LTP 102 and close 100, both come out as 2. A zero close
                // gives an infinite or NaN float rather than an exception.
                PerChange = (LastTradePrice - ClosePrice) / ClosePrice * 100f;
                FeedOPP = 0;
                FeedTBV = 0;
                FeedLTV = 0;

                ScripName = string.Empty;
                ExpiryDate = string.Empty;
                FeedNFstrike = string.Empty;
                CallPut = string.Empty;

                TotalBuyQty = (long)feedData.TotalBuyQuantity;
                TotalSellQty = (long)feedData.TotalSellQuantity;
                PriceChange = LastTradePrice - ClosePrice;
                IsPhysicalMandate = string.Empty;

                PrevTrdTime = Constants.dtPingTime.AddSeconds(feedData.PreviousLastTradedTime).ToLocalTime().ToString();
                TradedQuantity = feedData.PreviousLastTradeQuantity;
                PrevOI = feedData.PrevOI;
                OIDifference = feedData.OIDiff;
                OIDiffPercentage = feedData.OIDiffPer / 100f;

                IsParsed = true;
            }
            catch (Exception ex)
            {
                // This single handler's message has no Core prefix, unlike the text path.
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, string.Concat(Exchange.ToString(), Core.ReferenceParse, ex.ToString()));
            }
        }
    }
}
