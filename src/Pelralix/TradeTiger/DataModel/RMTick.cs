/*
 * Fills the inherited Tick fields for the RM exchange code, either from a split text record in
 * ParseFeed or from a binary message that ParseFeedByte converts through FeedStructures.RM7208.
 * The text path acts only on the three tick feed types named at index 7. Any other type, including
 * END_OF_DATA, sets IsParsed true and leaves every field untouched. Both paths clear IsParsed,
 * assign fields, derive turnover, percent change and circuit percentage from the values just read,
 * and set IsParsed true last. An exception is logged and leaves IsParsed false with fields partly
 * updated. The circuit-limit step has its own catch, so a failure there zeroes the limits and
 * parsing continues.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.DataModel
{
    public class RMTick : Tick
    {
        public RMTick() : base() { }
        public override void ParseFeed(string[] data)
        {
            IsParsed = false;

            try
            {
                // Trim lets padded type codes match the case labels. A null array or null element
                // at index 7 throws, and the general catch logs it.
                switch (data[7].Trim())
                {
                    case FeedType.TICKS_AT_EVERY_TRADE:
                    case FeedType.TICK_WITH_RESEND_ALL_DATA:
                    case FeedType.TICK_WITH_RESEND_RESEND_SELECTED_DATA:
                        Exchange = Constants.ExCode.RM; // RM
                        ExchangeShort = Constants.EX;
                        _strScheme = Constants.FT;
                        LastTradeTime = Helper.GetDateTime(data[6]).ToString("hh:mm:ss");
                        // This record carries the scrip name at 8 and the token at 9. Indices 6,
                        // 11 to 13 and 16 to 31 are read unconditionally, so at least 32 elements
                        // are needed.
                        ScripName = data[8];
                        Token = data[9];
                        TotalTradedQty = data[20].ToInt32();
                        LastTradePrice = data[12].ToSingle();
                        ValueInLakhs = data[22].ToSingle();
                        NetChange = data[13].ToInt32();
                        AvgTrdPrice = data[21].ToSingle();
                        YearlyHigh = data[29].ToInt32();
                        Low = data[28].ToSingle();
                        LTQty = data[31].ToInt32();
                        YearlyLow = data[30].ToSingle();
                        ClosePrice = data[16].ToSingle();
                        BidPrice1 = data[17].ToSingle();
                        OfferPrice1 = data[18].ToSingle();
                        Open = data[19].ToSingle();
                        High = data[25].ToSingle();
                        OpenInterest = data[26].ToSingle();
                        LTPExFormat = data[23].ToDecimal();

                        try
                        {
                            // Index 24 holds pipe-separated circuit values in the order upper,
                            // lower and an optional percentage: "120|100|10" gives UpperCkt 120,
                            // LowerCkt 100 and CktPercentage 10.
                            string[] id = data[24].Split(FeedStructures.Constants.PipeSymbol);
                            LowerCkt = id[1].ToSingle();
                            UpperCkt = id[0].ToSingle();
                            // With only two parts the percentage is derived from the close: a
                            // close of 110 and an upper limit of 120 give (110 - 120) * 100 / 110,
                            // about -9.09.
                            if (id.Length >= 3)
                                CktPercentage = id[2].ToSingle();
                            else
                                CktPercentage = (ClosePrice - UpperCkt) * 100f / ClosePrice;                                
                        }
                        catch(Exception ex)
                        {
                            // Reached when fewer than two parts exist (id[1] is out of range) or a
                            // conversion throws. The limits are zeroed and logged, but IsParsed is
                            // not touched and parsing continues.
                            LowerCkt=0;
                            UpperCkt = 0;
                            CktPercentage = 0;
                            GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
                        }

                        // The hh format gives a 12-hour time with no AM/PM marker, as for
                        // LastTradeTime.
                        LTDate = Helper.GetDateTime(data[11]);
                        LTTime = LTDate.ToString("hh:mm:ss");

                        // Turnover is traded quantity times average price divided by 100000, so
                        // 1000 at 250 gives 2.5. Convert.ToDecimal on a float keeps about seven
                        // significant digits.
                        TurnOver = Convert.ToDecimal(TotalTradedQty * AvgTrdPrice / 100000f);
                        // Indices 32 and 33 are read only when 33 exists. Otherwise the update
                        // time at 11 and the net change at 13 are reused.
                        if (data.Length > 33) //green flag
                        {
                            LUTime = data[32];
                            OIDifference = data[33].ToInt32();

                        }
                        else
                        {
                            LUTime = data[11];
                            OIDifference = data[13].ToInt32();

                        }

                        TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                        Threshold = 1;
                        StrValue = "";

                        // These four strings are emptied on every parsed tick in both paths, so
                        // this class never gives them a value.
                        Precision = "";
                        AboveUpSwingRange = "";
                        BelowLowSwingRange = "";
                        HighPriceRange = "";

                        if (data.Length > 15)
                        {
                            TotalBuyQty = data[14].ToInt32();
                            TotalSellQty = data[15].ToInt32();
                        }

                        // Indices 34 to 39 are not read. OIDiffPercentage at 40 and the change
                        // fields at 41 and 42 are updated only when present and otherwise keep
                        // their earlier values.
                        if (data.Length > 40)
                        {
                            OIDiffPercentage = data[40].ToSingle();
                        }

                        BasePriceIndex = 0;
                        BasePrice = 0;
                        VIX = 0;
                        S2LTP = "";

                        BFormat = new decimal(0, 0, 0, false, 2);
                        SFormat = new decimal(0, 0, 0, false, 2);

                        if (data.Length > 42)
                        {
                            PerChange = data[42].ToSingle();
                            PriceChange = data[41].ToSingle();
                        }

                        IsParsed = true;
                        break;
                    // END_OF_DATA and unknown types count as parsed but change no field, so the
                    // tick keeps the data of the last real tick.
                    case FeedType.END_OF_DATA:
                        IsParsed = true;
                        break;
                    default:
                        IsParsed = true;
                        break;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "RMTick Index Exception at Token " + this.Exchange.ToString() + ". " + ex.ToString());
            }
            catch (InvalidCastException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "RMTick InvalidCast Exception at Token " + this.Exchange.ToString() + ". " + ex.ToString());
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "Exception in RMTick Parse Feed ::  Token :: " + this.Exchange.ToString() + ". " + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the tick from a binary message and divides raw prices by 10000, so a stored
        /// 1234500 becomes 123.45. Low, YearlyHigh, YearlyLow and LTQty are not assigned here and
        /// keep their earlier values.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                FeedStructures.RM7208 rm = new FeedStructures.RM7208();
                // If the conversion throws, the catch clears IsParsed, which had not yet been
                // cleared.
                rm.ConvertByteToStructure(bdata);
                IsParsed = false;

                Exchange = Constants.ExCode.RM; // RM
                ExchangeShort = Constants.EX;
                _strScheme = Constants.FT;

                ScripName = rm.SymbolName.ToString();
                Token = rm.TokenNo.ToString();

                TotalTradedQty = rm.Volume;
                LastTradePrice = rm.LastTradePrice / 10000f;
                ValueInLakhs = rm.VolMEQ / 10000f;
                NetChange = rm.NetChange;
                AvgTrdPrice = rm.ATP / 10000f;
                ClosePrice = rm.ClosePrice / 10000f;
                BidPrice1 = rm.BestBuyRate / 10000f;
                OfferPrice1 = rm.BestSellRate / 10000f;
                Open = rm.Open / 10000f;
                High = rm.HighPrice / 10000f;
                OpenInterest = rm.OpenInterest / 10000f;
                // LTPExFormat takes rm.LTP without the 10000 scaling applied to the other prices.
                LTPExFormat = Convert.ToDecimal(rm.LTP);

                try
                {
                    LowerCkt = rm.LowerCktLimit / 10000f;
                    UpperCkt = rm.UpperCktLimit / 10000f;
                    // CktPercentage is always derived here: a close of 100 and an upper limit of
                    // 110 give -10. A zero close yields infinity or NaN through float division,
                    // which does not throw.
                    CktPercentage = (ClosePrice - UpperCkt) * 100f / ClosePrice;
                }
                catch (Exception ex)
                {
                    LowerCkt = 0;
                    UpperCkt = 0;
                    CktPercentage = 0;
                    GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
                }

                // LTDate is not set from the binary message, so LTTime shows the time left from an
                // earlier tick.
                LTTime = LTDate.TimeOfDay.ToString();
                TurnOver = Convert.ToDecimal(TotalTradedQty * AvgTrdPrice / 100000f);
                PerChange = (LastTradePrice - ClosePrice) / ClosePrice * 100f;

                // LUTime is rm.PingTime seconds added to Constants.dtPingTime, shown as a 24-hour
                // TimeOfDay string. For example, 90 seconds after 09:15:00 gives 09:16:30.
                LUTime = Constants.dtPingTime.AddSeconds(rm.PingTime).TimeOfDay.ToString();
                OIDifference = rm.OIChange;

                TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                Threshold = 1;
                StrValue = "";

                Precision = "";
                AboveUpSwingRange = "";
                BelowLowSwingRange = "";
                HighPriceRange = "";

                // The buy and sell totals come from rm.BestBuyQty and rm.BestSellQty, cast to
                // long.
                TotalBuyQty = (long)rm.BestBuyQty;
                TotalSellQty = (long)rm.BestSellQty;

                BasePriceIndex = 0;
                BasePrice = 0;
                VIX = 0;
                S2LTP = "";

                BFormat = new decimal(0, 0, 0, false, 2);
                SFormat = new decimal(0, 0, 0, false, 2);

                // PriceChange uses the same LTP and close as PerChange above, so 102 against 100
                // gives 2.
                PriceChange = LastTradePrice - ClosePrice;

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
