using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.DataModel
{
    public class RMTick : Tick
    {
        public RMTick() : base() { }
        /// <summary>
        /// The text message puts the symbol at 8 and the token at 9, so every later index is
        /// shifted relative to BFTick.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            IsParsingComplete = false;

            try
            {
                switch (data[7].Trim())
                {
                    case FeedType.TICKS_AT_EVERY_TRADE:
                    case FeedType.TICK_WITH_RESEND_ALL_DATA:
                    case FeedType.TICK_WITH_RESEND_RESEND_SELECTED_DATA:
                        ExchangeCode = Constants.ExCode.RM; // RM
                        ExchangeType = Constants.EX;
                        _strScheme = Constants.FT;
                        LastTradeTime = CTP.DateFunctions.FromBCEx(data[6]).ToString("hh:mm:ss");
                        SymbolName = data[8];
                        TokenNo = data[9];
                        TotalQtyTraded = data[20].ToInteger();
                        LastTradePrice = data[12].ToSingle();
                        ValueInLakhs = data[22].ToSingle();
                        NetChange = data[13].ToInteger();
                        AvgTradePrice = data[21].ToSingle();
                        Week52High = data[29].ToInteger();
                        Low = data[28].ToSingle();
                        LTQ = data[31].ToInteger();
                        Week52Low = data[30].ToSingle();
                        ClosePrice = data[16].ToSingle();
                        BidPrice = data[17].ToSingle();
                        OfferPrice = data[18].ToSingle();
                        Open = data[19].ToSingle();
                        High = data[25].ToSingle();
                        OpenInterest = data[26].ToSingle();
                        LTPExFormat = data[23].ToFloat();

                        // The circuit field holds "upper|lower" with an optional third part for
                        // the percentage. A missing part zeroes all three values and reports the
                        // error without failing the tick.
                        try
                        {
                            string[] id = data[24].Split(CTP.CommonStrings.VBarArray);
                            // The lower limit is read first, so a field with no bar throws before
                            // UpperCktLimit is assigned.
                            LowerCktLimit = id[1].ToSingle();
                            UpperCktLimit = id[0].ToSingle();
                            if (id.Length >= 3)
                                ChangePercentage = id[2].ToSingle();
                            else
                                ChangePercentage = (ClosePrice - UpperCktLimit) * 100f / ClosePrice;                                
                        }
                        catch(Exception ex)
                        {
                            LowerCktLimit=0;
                            UpperCktLimit = 0;
                            ChangePercentage = 0;
                            GeneralEvents.Reference.RaiseError(this, ex.ToString());
                        }

                        // Both LTT and the fallback LUT come from field 11, the update time.
                        PingTime = CTP.DateFunctions.FromBCEx(data[11]);
                        LTT = PingTime.ToString("hh:mm:ss");

                        TotalAmount = Convert.ToDecimal(TotalQtyTraded * AvgTradePrice / 100000f);
                        if (data.Length > 33) //green flag
                        {
                            LUT = data[32];
                            OIChg = data[33].ToInteger();

                        }
                        else
                        {
                            LUT = data[11];
                            OIChg = data[13].ToInteger();

                        }

                        TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                        Threshold = 1;
                        StrValue = "";

                        Precision = "";
                        AboveUpSwingRange = "";
                        BelowLowSwingRange = "";
                        HighPriceRange = "";

                        // Buy and sell totals are read only when index 15 exists; otherwise the
                        // earlier values stay.
                        if (data.Length > 15)
                        {
                            TotalBuyQty = data[14].ToInteger();
                            TotalSellQty = data[15].ToInteger();
                        }

                        if (data.Length > 40)
                        {
                            OIChgPer = data[40].ToSingle();
                        }

                        BasePriceIndex = 0;
                        BasePrice = 0;
                        VIX = 0;
                        S2LTP = "";

                        BFormat = new decimal(0, 0, 0, false, 2);
                        SFormat = new decimal(0, 0, 0, false, 2);

                        // The change values sit at 41 and 42 in this layout, not at 37 and 38 as
                        // in the other segments.
                        if (data.Length > 42)
                        {
                            LTPChgP = data[42].ToSingle();
                            LTPChg = data[41].ToSingle();
                        }

                        IsParsingComplete = true;
                        break;
                    // An end-of-data marker is treated as a successfully parsed tick, with no
                    // fields updated.
                    case FeedType.END_OF_DATA:
                        IsParsingComplete = true;
                        break;
                    default:
                        IsParsingComplete = true;
                        break;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "RMTick Index Exception at Token " + this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
            catch (InvalidCastException ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "RMTick InvalidCast Exception at Token " + this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
            catch (Exception ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "Exception in RMTick Parse Feed ::  Token :: " + this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
        }

        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                FeedStructures.RM7208 rm = new FeedStructures.RM7208();
                rm.ConvertByteToStructure(bdata);
                IsParsingComplete = false;

                ExchangeCode = Constants.ExCode.RM; // RM
                ExchangeType = Constants.EX;
                _strScheme = Constants.FT;

                SymbolName = rm.SymbolName.ToString();
                TokenNo = rm.TokenNo.ToString();

                TotalQtyTraded = rm.Volume;
                // Binary prices for this segment are in ten-thousandths, so 1234500 becomes
                // 123.45.
                LastTradePrice = rm.LastTradePrice / 10000f;
                ValueInLakhs = rm.VolMEQ / 10000f;
                NetChange = rm.NetChange;
                AvgTradePrice = rm.ATP / 10000f;
                ClosePrice = rm.ClosePrice / 10000f;
                BidPrice = rm.BestBuyRate / 10000f;
                OfferPrice = rm.BestSellRate / 10000f;
                Open = rm.Open / 10000f;
                High = rm.HighPrice / 10000f;
                OpenInterest = rm.OpenInterest / 10000f;
                // The raw integer LTP is kept unscaled as the exchange-format price.
                LTPExFormat = Convert.ToDecimal(rm.LTP);

                // Division by float cannot throw, so this handler does not catch a zero or
                // out-of-range value.
                try
                {
                    LowerCktLimit = rm.LowerCktLimit / 10000f;
                    UpperCktLimit = rm.UpperCktLimit / 10000f;
                    ChangePercentage = (ClosePrice - UpperCktLimit) * 100f / ClosePrice;
                }
                catch (Exception ex)
                {
                    LowerCktLimit = 0;
                    UpperCktLimit = 0;
                    ChangePercentage = 0;
                    GeneralEvents.Reference.RaiseError(this, ex.ToString());
                }

                // PingTime is not set from the binary message, so LTT shows the time left from an
                // earlier tick.
                LTT = PingTime.TimeOfDay.ToString();
                TotalAmount = Convert.ToDecimal(TotalQtyTraded * AvgTradePrice / 100000f);
                LTPChgP = (LastTradePrice - ClosePrice) / ClosePrice * 100f;

                LUT = Constants.dtPingTime.AddSeconds(rm.PingTime).TimeOfDay.ToString();
                OIChg = rm.OIChange;

                TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                Threshold = 1;
                StrValue = "";

                Precision = "";
                AboveUpSwingRange = "";
                BelowLowSwingRange = "";
                HighPriceRange = "";

                // Best bid and offer quantities fill the total buy and sell fields in this format.
                TotalBuyQty = (long)rm.BestBuyQty;
                TotalSellQty = (long)rm.BestSellQty;

                BasePriceIndex = 0;
                BasePrice = 0;
                VIX = 0;
                S2LTP = "";

                BFormat = new decimal(0, 0, 0, false, 2);
                SFormat = new decimal(0, 0, 0, false, 2);

                LTPChg = LastTradePrice - ClosePrice;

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
