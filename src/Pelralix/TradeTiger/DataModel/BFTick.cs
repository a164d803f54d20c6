/*
 * Fills the inherited Tick fields for the BFO exchange code from one of two inputs: a split text
 * record read by ParseFeed, or a binary message that ParseFeedByte first converts through
 * FeedStructures.BC7208. Each method clears IsParsed, assigns fields in sequence and sets IsParsed
 * true only at the end. Any exception is logged through GeneralEvents.MsgGenFunc and leaves
 * IsParsed false, while fields already assigned keep their new values. Fields a path does not
 * assign keep whatever the same instance held before, so one tick reused across calls can mix
 * values from different messages.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.DataModel
{
    public class BFTick : Tick
    {
        public BFTick() : base() { }
        /// <summary>
        /// Parses every record as a tick without checking the feed-type field at index 7. Indices 6
        /// and 8 through 33 are read unconditionally, so a record needs at least 34 elements. A
        /// shorter one raises IndexOutOfRangeException, which the first catch logs.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            IsParsed = false;

            try
            {
                {
                    Exchange = Constants.ExCode.BFO;
                    ExchangeShort = Constants.EX;
                    _strScheme = Constants.BF;
                    // The hh specifier gives a 12-hour clock with no AM/PM marker, so a time of
                    // 13:05:00 is stored as 01:05:00. LTTime below is formatted the same way.
                    LastTradeTime = Helper.GetDateTime(data[6]).ToString("hh:mm:ss");
                    Token = data[8];
                    BidPrice1 = data[9].ToSingle();
                    ClosePrice = data[10].ToSingle();
                    OfferPrice1 = data[11].ToSingle();
                    Open = data[12].ToSingle();
                    NetChangeIndicator = data[13].ToInt32();
                    TotalTradedQty = data[14].ToInt32();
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
                    // LTDate always comes from the text at index 31 with no empty-value check, so
                    // the result depends on what Helper.GetDateTime does with that text.
                    LTDate = Helper.GetDateTime(data[31]);

                    LTTime = LTDate.ToString("hh:mm:ss");
                    // Turnover is put in lakhs, as in the binary path.
                    TurnOver = Convert.ToDecimal(TotalTradedQty * AvgTrdPrice / 100000f);

                    TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                    Threshold = 1;
                    StrValue = "";

                    // The circuit percentage is fixed at zero in both parse paths of this class,
                    // even though the circuit limits are read.
                    CktPercentage = 0;

                    // The base price fields sit at 40 and 41, so both are read only when index 41
                    // exists. A 40-element record (indices 0 to 39) gets VIX from index 39 but
                    // zero base prices.
                    if (data.Length > 41)
                    {
                        BasePriceIndex = data[40].ToSingle();
                        BasePrice = data[41].ToSingle();
                    }else
                    {
                        BasePriceIndex = 0;
                        BasePrice = 0;
                    }

                    VIX = data.Length > 39 ? data[39].ToSingle() : 0;

                    // The exchange-format block spans indices 42 to 48 and is read only when all
                    // of it is present. Otherwise the three formats become 0.00 (decimal zero with
                    // scale 2), while FeedSeqNo, InstrumentSeqNo and Executable keep their earlier
                    // values.
                    if (data.Length > 48)
                    {
                        S2LTP = data[42];
                        LTPExFormat = data[43].ToDecimal();
                        BFormat = data[44].ToDecimal();
                        SFormat = data[45].ToDecimal();
                        FeedSeqNo = data[46].ToInt32();
                        InstrumentSeqNo = data[47].ToInt32();
                        Executable = data[48].ToSingle();
                    }else
                    {
                        S2LTP = "";
                        //============ price in exchange format ===========
                        LTPExFormat = new decimal(0, 0, 0, false, 2);
                        BFormat = new decimal(0, 0, 0, false, 2);
                        SFormat = new decimal(0, 0, 0, false, 2);
                    }

                    // Without indices 37 and 38, PerChange and PriceChange keep their previous
                    // values instead of being reset.
                    if (data.Length > 38) //update ptice change and change percentage
                    {
                        PerChange = data[38].ToSingle();
                        PriceChange = data[37].ToSingle();
                    }

                    ScripName = "";
                    // If index 35 exists, so does 34. Otherwise the update-time text at 31 and the
                    // net change at 16 are reused for LUTime and OIDifference.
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

                    if (data.Length > 36)
                    {
                        OIDiffPercentage = data[36].ToSingle();
                    }
                    
                    // Reached only if every read above succeeded. A failure jumps to a catch with
                    // IsParsed still false from the start of the method.
                    IsParsed = true;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "BFTick Index Exception at Token " + this.Exchange.ToString() + ". " + ex.ToString());
            }
            catch (InvalidCastException ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "BFTick InvalidCast Exception at Token " + this.Exchange.ToString() + ". " + ex.ToString());
            }
            catch (Exception ex)
            {
                IsParsed = false;
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, "Exception in BFTick Parse Feed ::  Token :: " + this.Exchange.ToString() + ". " + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the tick from a binary message and divides raw prices by 100, so a stored 12345
        /// becomes 123.45. Low, YearlyHigh, YearlyLow, LTQty, NetChangeIndicator and LastTradeTime
        /// are not assigned here and keep their earlier values.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                FeedStructures.BC7208 bc = new FeedStructures.BC7208();
                // If the conversion throws, IsParsed has not yet been cleared, and the catch sets
                // it false.
                bc.ByteToStruct(bdata);
                IsParsed = false;

                Exchange = Constants.ExCode.BFO;
                ExchangeShort = Constants.EX;
                _strScheme = Constants.BF;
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

                // LastTradedTime is a seconds offset from Constants.dtPingTime. A base of 09:15:00
                // plus 90 seconds gives 09:16:30, which TimeOfDay formats on a 24-hour clock,
                // unlike the hh text path.
                LTDate = Constants.dtPingTime.AddSeconds(bc.LastTradedTime);
                
                LTTime = LTDate.TimeOfDay.ToString();
                // TotalTradedQty and AvgTrdPrice are not read from the binary record, so this
                // uses stale or default values.
                TurnOver = Convert.ToDecimal(TotalTradedQty * AvgTrdPrice / 100000f);
                // Percent change from the close: an LTP of 102 against a close of 100 gives 2.
                // With a zero close the float division yields infinity or NaN instead of throwing.
                PerChange = (LastTradePrice - ClosePrice) / ClosePrice * 100f;

                TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                Threshold = 1;
                StrValue = "";

                CktPercentage = 0;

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
                // OIDifference comes from bc.OIChange, while NetChange above comes from
                // bc.BSEPriceChange.
                OIDifference = bc.OIChange;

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
