using Pelralix.TradeTiger.Global;
using System;


namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    ///  This is BSE Capital Market tick class
    /// </summary>
    public class BCTick : Tick
    {
        public BCTick() : base() { }
        /// <summary>
        /// Parses the ASCII feed.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void ParseFeed(string[] data)
        {
            try
            {
                // Cleared first so that a throw anywhere below leaves the tick flagged as
                // incomplete.
                IsParsed = false;                

                switch (data[7].Trim())
                {
                    case FeedType.TICKS_AT_EVERY_TRADE:
                    case FeedType.TICK_WITH_RESEND_ALL_DATA:
                    case FeedType.TICK_WITH_RESEND_RESEND_SELECTED_DATA:
                        {
                            Exchange = Constants.ExCode.BCM;
                            ExchangeShort =Constants.EX;
                            _strScheme = Constants.FT;
                            // Formatted with "hh", a 12-hour clock, so 14:05:09 is shown as
                            // 02:05:09.
                            LastTradeTime = Helper.GetDateTime(data[6]).ToString("hh:mm:ss"); 
                            Token = data[8];
                            BidPrice1 = data[9].ToSingle();
                            ClosePrice = data[10].ToSingle();
                            OfferPrice1 = data[11].ToSingle();
                            Open = data[12].ToSingle();
                            NetChangeIndicator = data[13].ToInt32();
                            TotalTradedQty = data[14].ToInt32();
                            // TurnOver is overwritten further down from quantity and average
                            // price, so this feed value never survives.
                            TurnOver = data[15].ToDecimal();
                            NetChange = data[16].ToInt32();
                            LastTradePrice = data[17].ToSingle();
                            TotalBuyQty = data[18].ToInt32();
                            TotalSellQty = data[19].ToInt32();
                            Precision = data[20];
                            AboveUpSwingRange = data[21];
                            BelowLowSwingRange = data[22];
                            HighPriceRange = data[23];
                            UpperCkt = data[24].ToSingle();
                            LowerCkt = data[25].ToSingle();
                            AvgTrdPrice = data[26].ToSingle();
                            Low = data[27].ToSingle();
                            YearlyHigh = data[28].ToInt32();
                            YearlyLow = data[29].ToSingle();
                            LTQty = data[30].ToInt32();
                            High = data[32].ToSingle();
                            OpenInterest = data[33].ToSingle();                                

                            // An empty update-time field keeps whatever LTDate the tick already
                            // held, and LTTime below is then taken from that earlier value.
                            if (!data[31].IsNullOrEmpty())
                                LTDate = Helper.GetDateTime(data[31]); // Set to last update time from server if it comes in the feed
                            
                            LTTime = LTDate.ToString("hh:mm:ss");
                            // Turnover is put in lakhs: 2,000 shares at an average of 500 give
                            // 1,000,000 / 100000 = 10. The arithmetic is done in float before
                            // converting to decimal.
                            TurnOver = Convert.ToDecimal(TotalTradedQty * AvgTrdPrice / 100000f);

                            TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                            Threshold = 1;
                            StrValue = "";

                            // This uses the upper circuit limit, not the last price; a close of
                            // 100 and an upper limit of 120 give -20. A close of zero gives a
                            // float infinity or NaN, not an exception.
                            CktPercentage = (ClosePrice - UpperCkt) * 100f / ClosePrice;

                            BasePriceIndex = 0;
                            BasePrice = 0;
                            VIX = 0;
                            S2LTP = "";

                            //============ price in exchange format ===========
                            LTPExFormat = new decimal(0, 0, 0, false, 2);
                            BFormat = new decimal(0, 0, 0, false, 2);
                            SFormat = new decimal(0, 0, 0, false, 2);


                            // The change fields sit at 37 and 38, so they are read only when index
                            // 38 exists; otherwise PriceChange and PerChange keep their earlier values.
                            if (data.Length > 38)  //update ptice change and change percentage
                            {
                                PerChange = data[38].ToSingle();
                                PriceChange = data[37].ToSingle();
                            }

                            ScripName = "";
                            // With 36 or more fields, LUT and OI change come from their own slots;
                            // with fewer, they fall back to the update time and the net-change
                            // field.
                            if (data.Length > 35) //green flag
                            {
                                LUTime = data[34];
                                OIDifference = data[35].ToInt32();
                            }
                            else
                            {
                                LUTime = data[31];
                                OIDifference = data[16].ToInt32();
                            }

                            // OIChgPer is not reset on short messages, so a value from an earlier
                            // tick carries over.
                            if (data.Length > 36)
                            {
                                OIDiffPercentage = data[36].ToSingle();
                            }

                            IsParsed = true;

                        }
                        break;
                    // Feed types other than the three tick types are accepted as parsed without
                    // touching any field.
                    default:
                        IsParsed = true;
                        break;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "BCTick Index Exception at Token " + this.Exchange.ToString() + ". " + ex.ToString());
            }
            catch (InvalidCastException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "BCTick InvalidCast Exception at Token " + this.Exchange.ToString() + ". " + ex.ToString());
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "Exception in BCTick Parse Feed ::  Token :: " + this.Exchange.ToString() + ". " + ex.ToString());
            }
        }

        /// <summary>
        /// Binary prices arrive as integers in hundredths, so a BSELTP of 12345 becomes 123.45.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                FeedStructures.BC7208 bc = new FeedStructures.BC7208();
                // IsParsed is cleared only after the structure is built, so an exception
                // thrown by that conversion leaves the previous flag value in place until the
                // catch sets it false.
                bc.ByteToStruct(bdata);
                IsParsed = false;

                Exchange = Constants.ExCode.BCM;
                ExchangeShort = Constants.EX;
                _strScheme = Constants.FT;
                Token = bc.ScripCode.ToString();
                BidPrice1 = bc.BestBuyRate/100f;
                ClosePrice = bc.ClosePrice/100f;
                OfferPrice1 = bc.BestSellRate1/100f;
                Open = bc.OpenPrice/100f;
                NetChange = bc.BSEPriceChange;
                LastTradePrice = bc.LastTradePrice/100f;
                TotalBuyQty = (long)bc.TotalBuyQuantity;
                TotalSellQty = (long)bc.TotalSellQuantity;
                Precision = bc.Precision;
                AboveUpSwingRange = bc.AboveUpSwingRange;
                BelowLowSwingRange = bc.BelowLowSwingRange;
                HighPriceRange = bc.HighPriceRange;
                UpperCkt = bc.UpperCktLimit/100f;
                LowerCkt = bc.LowerCktLimit/100f;
                High = bc.HighPrice/100f;
                OpenInterest = bc.OpenInterest/100f;

                // bc.LastTradedTime is taken as a count of seconds added to the base time
                // Constants.dtPingTime.
                LTDate = Constants.dtPingTime.AddSeconds(bc.LastTradedTime);
                
                LTTime = LTDate.TimeOfDay.ToString();
                // TotalTradedQty and AvgTrdPrice are not set from the binary message, so this
                // turnover uses whatever values the tick already held.
                TurnOver = Convert.ToDecimal(TotalTradedQty * AvgTrdPrice / 100000f);
                // A zero closing price gives infinity or NaN here, not an exception.
                PerChange = (LastTradePrice - ClosePrice) / ClosePrice * 100f;

                TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                Threshold = 1;
                StrValue = "";

                CktPercentage = (ClosePrice - UpperCkt) * 100f / ClosePrice;

                BasePriceIndex = 0;
                BasePrice = 0;
                VIX = 0;
                S2LTP = "";

                //============ price in exchange format ===========
                LTPExFormat = new decimal(0, 0, 0, false, 2);
                BFormat = new decimal(0, 0, 0, false, 2);
                SFormat = new decimal(0, 0, 0, false, 2);

                PriceChange = LastTradePrice - ClosePrice;

                ScripName = "";
                
                LUTime = Constants.dtPingTime.AddSeconds(bc.LUT).TimeOfDay.ToString();
                // OIChg is filled from the price-change field of the binary record, not from an
                // open-interest field.
                OIDifference = bc.BSEPriceChange;

                IsParsed = true;
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, this.Exchange.ToString() + ". " + ex.ToString());
            }
        }

    }
}
