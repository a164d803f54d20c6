using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Derivatives tick for the BFO exchange code; the text layout follows the BCTick layout, with
    /// optional trailing fields from 39 onward.
    /// </summary>
    public class BFTick : Tick
    {
        public BFTick() : base() { }
        public override void ParseFeed(string[] data)
        {
            // Cleared before parsing so that any failure leaves the tick flagged incomplete.
            // Unlike the cash tick, there is no feed-type switch; every message is parsed as a
            // tick.
            IsParsingComplete = false;

            try
            {
                {
                    ExchangeCode = Constants.ExCode.BFO;
                    ExchangeType = Constants.EX;
                    _strScheme = Constants.BF;
                    LastTradeTime = CTP.DateFunctions.FromBCEx(data[6]).ToString("hh:mm:ss");
                    TokenNo = data[8];
                    BidPrice = data[9].ToSingle();
                    ClosePrice = data[10].ToSingle();
                    OfferPrice = data[11].ToSingle();
                    Open = data[12].ToSingle();
                    NetChangeIndicator = data[13].ToInteger();
                    TotalQtyTraded = data[14].ToInteger();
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
                    // This is read unconditionally, so an empty update-time field goes straight to
                    // the date parser.
                    PingTime = CTP.DateFunctions.FromBCEx(data[31]);

                    LTT = PingTime.ToString("hh:mm:ss");
                    // Multiplier is added to the price before scaling, and the divisor is
                    // 10,000,000 rather than the 100,000 used by the binary path.
                    TotalAmount = Convert.ToDecimal(TotalQtyTraded * (AvgTradePrice + Multiplier) / 10000000f);

                    TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                    Threshold = 1;
                    StrValue = "";

                    ChangePercentage = 0;

                    // Base price fields are used only when both 40 and 41 are present; otherwise
                    // both are reset to zero.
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

                    // The exchange-format block needs all of 42 to 48. When it is missing,
                    // FeedSeqNo, InstrumentSeqNo and Executable are left unchanged.
                    if (data.Length > 48)
                    {
                        S2LTP = data[42];
                        // These assignments give the decimal properties a float value, so the
                        // field is kept only to float precision.
                        LTPExFormat = data[43].ToFloat();
                        BFormat = data[44].ToFloat();
                        SFormat = data[45].ToFloat();
                        FeedSeqNo = data[46].ToInteger();
                        InstrumentSeqNo = data[47].ToInteger();
                        Executable = data[48].ToSingle();
                    }else
                    {
                        S2LTP = "";
                        //============ price in exchange format ===========
                        LTPExFormat = new decimal(0, 0, 0, false, 2);
                        BFormat = new decimal(0, 0, 0, false, 2);
                        SFormat = new decimal(0, 0, 0, false, 2);
                    }

                    if (data.Length > 38) //update ptice change and change percentage
                    {
                        LTPChgP = data[38].ToSingle();
                        LTPChg = data[37].ToSingle();
                    }

                    SymbolName = "";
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

                    if (data.Length > 36)
                    {
                        OIChgPer = data[36].ToSingle();
                    }
                    
                    IsParsingComplete = true;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "BFTick Index Exception at Token " + this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
            catch (InvalidCastException ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "BFTick InvalidCast Exception at Token " + this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
            catch (Exception ex)
            {
                IsParsingComplete = false;
                GeneralEvents.Reference.RaiseError(this, "Exception in BFTick Parse Feed ::  Token :: " + this.ExchangeCode.ToString() + ". " + ex.ToString());
            }
        }

        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                // The binary derivatives message is read with the same BC7208 layout as the cash
                // segment.
                FeedStructures.BC7208 bc = new FeedStructures.BC7208();
                bc.ConvertByteToStructure(bdata);
                IsParsingComplete = false;

                ExchangeCode = Constants.ExCode.BFO;
                ExchangeType = Constants.EX;
                _strScheme = Constants.BF;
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

                PingTime = Constants.dtPingTime.AddSeconds(bc.LTT);
                
                LTT = PingTime.TimeOfDay.ToString();
                // TotalQtyTraded and AvgTradePrice are not read from the binary record, so this
                // uses stale or default values.
                TotalAmount = Convert.ToDecimal(TotalQtyTraded * AvgTradePrice / 100000f);
                LTPChgP = (LastTradePrice - ClosePrice) / ClosePrice * 100f;

                TickDirection = 0;	// We don't want to color the tick change as we don't know whether we got a positive tick or a negative one
                Threshold = 1;
                StrValue = "";

                ChangePercentage = 0;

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
                // Here OI change comes from the OIChange field, whereas the cash parser uses the
                // price-change field.
                OIChg = bc.OIChange;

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
