using System;

using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;


namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Tick for the equity futures and options segment; it fills the shared Feed fields from either
    /// a delimited text record or a binary packet.
    /// </summary>
    public class NFTick : Tick
    {
        private string MaxTradeAllow_;
        private string MaxMTIAllow_;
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
        /// Reads a split text record by fixed position. Fields up to index 32 are read without a
        /// length check, so a shorter record throws, is traced, and leaves the tick marked as not
        /// parsed.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            //Mark Feed Parsinhg Starts
            IsMarketFeedDLL = false;

            try
            {
                FeedExchange = Constants.ExCode.NSE;
                FeedExchangeCode = "NFO";
                FeedExchangeType = "F";

                FeedTickType = data[8];
                // The trade date comes from field 6 and is rewritten in the shared feed time
                // format, so both parse paths hand out the same layout.
                FeedTradeDate = MarketTime.Parse(data[6]).ToString(Core.FeedTimeFormat);
                FeedClose = MarketF.SafeDecimal(data[28]);
                FeedLotQty = MarketI.SafeInt16(data[9]);

                FeedTBQ = MarketI.SafeInt16(data[10]);
                FeedTSQ = MarketI.SafeInt64(data[11]);
                FeedLTP = MarketF.SafeDecimal(data[12]);
                FeedLTT = data[13];
                FeedAS = MarketF.SafeDecimal(data[14]);
                FeedAP = MarketI.SafeInt64(data[15]);
                FeedLTQ = MarketF.SafeDecimal(data[17]);
                FeedAT = MarketI.SafeInt64(data[18]);
                FeedAPerc = MarketF.SafeDecimal(data[19]);
                FeedBS = MarketI.SafeInt64(data[20]);
                FeedHigh = MarketF.SafeDecimal(data[21]);
                FeedLow = MarketF.SafeDecimal(data[22]);
                FeedOpen = MarketF.SafeDecimal(data[23]);
                FeedTclose = MarketF.SafeDecimal(data[24]);
                FeedLastClose = MarketF.SafeDecimal(data[25]);
                FeedDPR = MarketF.SafeDecimal(data[26]);
                FeedLptradeflag = MarketF.SafeDecimal(data[27]);
                FeedTurnOver = data[29];
                // Unlike the Safe helpers, Convert.ToDecimal throws on bad text, and the whole
                // record is then rejected.
                FeedOI = Convert.ToDecimal(data[30]);
                FeedBQ = Convert.ToDecimal(data[31]);
                FeedSQ = Convert.ToDecimal(data[32]);
                FeedLocalTime = MarketTime.Parse(data[16]);
                FeedExchangeTime = FeedLocalTime.ToString(Core.FeedTimeFormat);
                // Value is quantity times price in units of 100000, rounded to a whole number. For
                // example, 250000 x 120.50 = 30125000 / 100000 = 301.25, which becomes 301.
                FeedValue = Math.Round(Convert.ToDecimal(FeedTSQ * FeedLTQ) / 100000.00m, 0);
                FeedOPP = 0;
                FeedTBV = 0;
                FeedLTV = 0;

                // Fields 43 and 44 are read only when the licence check passes. If the record is
                // shorter than that, the index error rejects the whole tick.
                if (MarketB.LicenseNSE())
                {
                    FeedOImarketLot = MarketF.SafeDecimal(data[43]);
                    FeedOIpctChange = MarketF.SafeDecimal(data[44]);
                }

                // Contract detail strings are cleared on every parse so values from an earlier
                // record never carry over to this one.
                FeedNFsymbol = string.Empty;
                FeedNFexpiry = string.Empty;
                FeedNFstrike = string.Empty;
                FeedNFoptionType = string.Empty;

                // Each optional tail block is guarded by the highest index it reads; Length > 39
                // means index 39 exists.
                if (data.Length > 39)
                {
                    FeedMaxTradeAllow = MarketI.SafeInt64(data[38]);
                    FeedMaxMTIAllow = MarketI.SafeInt64(data[39]);
                }
                if (data.Length > 42)
                {
                    FeedPricePercChange = MarketF.SafeDecimal(data[42]);
                    FeedPriceChange = MarketF.SafeDecimal(data[41]);
                }
                FeedPhysicalMandate = string.Empty;

                // Older, shorter records have no separate last-trade fields, so this falls back to
                // the record time (field 16) and field 15 instead.
                if (data.Length > 34)
                {
                    FeedLastTradeTime = data[33];
                    FeedLastTradeQty = MarketI.SafeInt64(data[34]);
                }
                else
                {
                    FeedLastTradeTime = data[16];
                    FeedLastTradeQty = MarketI.SafeInt64(data[15]);
                }
                if (data.Length > 37)
                {
                    FeedBV = MarketI.SafeInt64(data[35]);
                    FeedSV = MarketI.SafeInt64(data[36]);
                    FeedAuctionPrice = MarketF.SafeDecimal(data[37]);
                }
                if (data.Length > 40)
                {
                    FeedTurnOverPerc = MarketF.SafeDecimal(data[40]);
                }

                //Mark Feed Parsinhg Ends
                IsMarketFeedDLL = true;
            }
            catch (IndexOutOfRangeException ex)
            {
                IsMarketFeedDLL = false;
                GeneralTracer.Trace(GeneralEvents.Reference, this, MarketT.Concat(Core.ParseIndexOutOfRangeException, FeedExchange.ToString(), Core.ReferenceParse, MarketEx.ExceptionDetail(ex)));
            }
            catch (InvalidCastException ex)
            {
                IsMarketFeedDLL = false;
                GeneralTracer.Trace(GeneralEvents.Reference, this, MarketT.Concat(Core.ParseInvalidCastFloatException, FeedExchange.ToString(), Core.ReferenceParse, MarketEx.ExceptionDetail(ex)));
            }
            catch (Exception ex)
            {
                IsMarketFeedDLL = false;
                GeneralTracer.Trace(GeneralEvents.Reference, this, MarketT.Concat(Core.ParseInvalidCastException, FeedExchange.ToString(), Core.ReferenceParse, MarketEx.ExceptionDetail(ex)));
            }
        }

        /// <summary>
        /// Parses a binary packet. Prices arrive as scaled integers, and dividing by 100 gives two
        /// decimal places, so 245050 becomes 2450.50.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            IsMarketFeedDLL = false;

            try
            {
                NF7208 feedData = new NF7208();
                // Parse runs before any field is set, so a packet that fails here leaves all Feed
                // fields as they were.
                feedData.Parse(bdata);

                FeedExchange = Constants.ExCode.NSE;
                FeedExchangeCode = "NFO";
                FeedExchangeType = "F";
                FeedTickType = feedData.LTTfeedType.ToString();
                FeedClose = feedData.Close / 100f;
                FeedLotQty = feedData.QNO;
                FeedTBQ = feedData.TBQ;
                FeedTSQ = feedData.TSQ;
                FeedLTP = feedData.LTP / 100f;
                FeedLow = feedData.Low / 100f;
                FeedOpen = feedData.Open / 100f;
                FeedTclose = feedData.Tclose / 100f;
                FeedLastClose = feedData.LastClose / 100f;
                FeedDPR = feedData.DPR / 100f;
                FeedLptradeflag = feedData.Lptradeflag / 100f;
                FeedTurnOver = feedData.TurnOver.ToString();
                FeedOI = Convert.ToDecimal(feedData.OI);
                // Bid and sell quantities use the same divide-by-100 scale as prices.
                FeedBQ = Convert.ToDecimal(feedData.BQ) / 100;
                FeedSQ = Convert.ToDecimal(feedData.SQ) / 100;
                FeedExchangeTime = FeedLocalTime.ToLocalTime().ToString();
                FeedValue = Math.Round(Convert.ToDecimal(FeedTSQ * FeedLTQ) / 100000.00m, 0);
                // The percentage change is measured against the low. A zero low makes this
                // division throw, and the packet is then reported as failed.
                FeedPricePercChange = (FeedLTP - FeedLow) / FeedLow * 100f;
                FeedOPP = 0;
                FeedTBV = 0;
                FeedLTV = 0;

                FeedNFsymbol = string.Empty;
                FeedNFexpiry = string.Empty;
                FeedNFstrike = string.Empty;
                FeedNFoptionType = string.Empty;

                FeedMaxTradeAllow = (long)feedData.MaxTradeAllow;
                FeedMaxMTIAllow = (long)feedData.MaxMTIAllow;
                FeedPriceChange = FeedLTP - FeedLow;
                FeedPhysicalMandate = string.Empty;

                // Last trade time arrives as a count of seconds added to the dtPingTime base, then
                // is converted to local time.
                FeedLastTradeTime = Constants.dtPingTime.AddSeconds(feedData.LastTradeTime).ToLocalTime().ToString();
                FeedLastTradeQty = feedData.LastTradeQty;
                FeedBV = feedData.BV;
                FeedSV = feedData.SV;
                FeedAuctionPrice = feedData.AuctionPrice / 100f;

                IsMarketFeedDLL = true;
            }
            catch (Exception ex)
            {
                IsMarketFeedDLL = false;
                GeneralTracer.Trace(GeneralEvents.Reference, this, MarketT.Concat(FeedExchange.ToString(), Core.ReferenceParse, MarketEx.ExceptionDetail(ex)));
            }
        }
    }
}
