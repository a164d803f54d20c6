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
                IsParsingComplete = false;                

                switch (data[7].Trim())
                {
                    case FeedType.TICKS_AT_EVERY_TRADE:
                    case FeedType.TICK_WITH_RESEND_ALL_DATA:
                    case FeedType.TICK_WITH_RESEND_RESEND_SELECTED_DATA:
                        {
                            ExchangeCode = Constants.ExCode.BCM;
                            ExchangeType =Constants.EX;
                            _strScheme = Constants.FT;
                            // Formatted with "hh", a 12-hour clock, so 14:05:09 is shown as
                            // 02:05:09.
                            LastTradeTime = CTP.DateFunctions.FromBCEx(data[6]).ToString("hh:mm:ss"); 
                            TokenNo = data[8];
                            BidPrice = data[9].ToSingle();
                            ClosePrice = data[10].ToSingle();
                            OfferPrice = data[11].ToSingle();
                            Open = data[12].ToSingle();
                            NetChangeIndicator = data[13].ToInteger();
                            TotalQtyTraded = data[14].ToInteger();
                            // TotalAmount is overwritten further down from quantity and average
                            // price, so this feed value never survives.
                            TotalAmount = data[15].ToFloat();
                            NetChange = data[16].ToInteger();
                            LastTradePrice = data[17].ToSingle();
                            TotalBuyQty = data[18].ToInteger();
                            TotalSellQty = data[19].ToInteger();
                            Precision = data[20];
                            AboveUpSwingRange = data[21];
                            BelowLowSwingRange = data[22];
                            HighPriceRange = data[23];
                            UpperCktLimit = data[24].ToSingle();
                            LowerCktLimit = data[25].ToSingle();
                            AvgTradePrice = data[26].ToSingle();
                            Low = data[27].ToSingle();
                            Week52High = data[28].ToInteger();
                            Week52Low = data[29].ToSingle();
                            LTQ = data[30].ToInteger();
                            High = data[32].ToSingle();
                            OpenInterest = data[33].ToSingle();                                

                            // An empty update-time field keeps whatever PingTime the tick already
                            // held, and LTT below is then taken from that earlier value.
                            if (!data[31].IsEmpty())
                                PingTime = CTP.DateFunctions.FromBCEx(data[31]); // Set to last update time from server if it comes in the feed
                            
                            LTT = PingTime.ToString("hh:mm:ss");
                            // Turnover is put in lakhs: 2,000 shares at an average of 500 give
                            // 1,000,000 / 100000 = 10. The arithmetic is done in float before
                            // converting to decimal.
                            TotalAmount = Convert.ToDecimal(TotalQtyTraded * AvgTradePrice / 100000f);

                            TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                            Threshold = 1;
                            StrValue = "";

                            // This uses the upper circuit limit, not the last price; a close of
                            // 100 and an upper limit of 120 give -20. A close of zero gives a
                            // float infinity or NaN, not an exception.
                            ChangePercentage = (ClosePrice - UpperCktLimit) * 100f / ClosePrice;

                            BasePriceIndex = 0;
                            BasePrice = 0;
                            VIX = 0;
                            S2LTP = "";

                            //============ price in exchange format ===========
                            LTPExFormat = new decimal(0, 0, 0, false, 2);
                            BFormat = new decimal(0, 0, 0, false, 2);
                            SFormat = new decimal(0, 0, 0, false, 2);


                            // The change fields sit at 37 and 38, so they are read only when index
                            // 38 exists; otherwise LTPChg and LTPChgP keep their earlier values.
                            if (data.Length > 38)  //update ptice change and change percentage
                            {
                                LTPChgP = data[38].ToSingle();
                                LTPChg = data[37].ToSingle();
                            }

                            SymbolName = "";
                            // With 36 or more fields, LUT and OI change come from their own slots;
                            // with fewer, they fall back to the update time and the net-change
                            // field.
                            if (data.Length > 35) //green flag
                            {
                                LUT = data[34];
                                OIChg = data[35].ToInteger();
                            }
                            else
                            {
                                LUT = data[31];
                                OIChg = data[16].ToInteger();
                            }

                            // OIChgPer is not reset on short messages, so a value from an earlier
                            // tick carries over.
                            if (data.Length > 36)
                            {
                                OIChgPer = data[36].ToSingle();
                            }

                            IsParsingComplete = true;

                        }
                        break;
                    // Feed types other than the three tick types are accepted as parsed without
                    // touching any field.
                    default:
                        IsParsingComplete = true;
                        break;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "BCTick Index Exception at Token " + this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
            catch (InvalidCastException ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "BCTick InvalidCast Exception at Token " + this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
            catch (Exception ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "Exception in BCTick Parse Feed ::  Token :: " + this.ExchangeCode.ToString() + ". " + ex.ToString());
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
                // IsParsingComplete is cleared only after the structure is built, so an exception
                // thrown by that conversion leaves the previous flag value in place until the
                // catch sets it false.
                bc.ConvertByteToStructure(bdata);
                IsParsingComplete = false;

                ExchangeCode = Constants.ExCode.BCM;
                ExchangeType = Constants.EX;
                _strScheme = Constants.FT;
                TokenNo = bc.TokenNo.ToString();
                BidPrice = bc.BSEBestBuyRate/100f;
                ClosePrice = bc.BSEClosingPrice/100f;
                OfferPrice = bc.BSEBestSellRate/100f;
                Open = bc.BSEOpenPrice/100f;
                NetChange = bc.BSEPriceChange;
                LastTradePrice = bc.BSELTP/100f;
                TotalBuyQty = (long)bc.BSETotBuyQty;
                TotalSellQty = (long)bc.BSETotSellQty;
                Precision = bc.Precision;
                AboveUpSwingRange = bc.AboveUpSwingRange;
                BelowLowSwingRange = bc.BelowLowSwingRange;
                HighPriceRange = bc.HighPriceRange;
                UpperCktLimit = bc.UpperCktLimit/100f;
                LowerCktLimit = bc.LowerCktLimit/100f;
                High = bc.BSEHighPrice/100f;
                OpenInterest = bc.OpenInterest/100f;

                // bc.LTT is taken as a count of seconds added to the base time
                // Constants.dtPingTime.
                PingTime = Constants.dtPingTime.AddSeconds(bc.LTT);
                
                LTT = PingTime.TimeOfDay.ToString();
                // TotalQtyTraded and AvgTradePrice are not set from the binary message, so this
                // turnover uses whatever values the tick already held.
                TotalAmount = Convert.ToDecimal(TotalQtyTraded * AvgTradePrice / 100000f);
                // A zero closing price gives infinity or NaN here, not an exception.
                LTPChgP = (LastTradePrice - ClosePrice) / ClosePrice * 100f;

                TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                Threshold = 1;
                StrValue = "";

                ChangePercentage = (ClosePrice - UpperCktLimit) * 100f / ClosePrice;

                BasePriceIndex = 0;
                BasePrice = 0;
                VIX = 0;
                S2LTP = "";

                //============ price in exchange format ===========
                LTPExFormat = new decimal(0, 0, 0, false, 2);
                BFormat = new decimal(0, 0, 0, false, 2);
                SFormat = new decimal(0, 0, 0, false, 2);

                LTPChg = LastTradePrice - ClosePrice;

                SymbolName = "";
                
                LUT = Constants.dtPingTime.AddSeconds(bc.LUT).TimeOfDay.ToString();
                // OIChg is filled from the price-change field of the binary record, not from an
                // open-interest field.
                OIChg = bc.BSEPriceChange;

                IsParsingComplete = true;
            }
            catch (Exception ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
        }

    }
}
