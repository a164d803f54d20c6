/*
 * Fills a tick tagged Constants.ExCode.NSECUR, with exchange code NSECUR, from a split text row or
 * an RN7208 byte record, writing the inherited Feed-prefixed fields. IsMarketFeedDLL is the
 * completion flag: it is cleared before the assignments and set true only after the last one. A
 * failure therefore leaves it false, with the earlier fields already overwritten. Errors are
 * caught and traced through GeneralEvents.Reference.Trace with MarketEx.ExceptionDetail rather
 * than thrown. On both paths symbol, expiry, strike, option type and physical mandate are reset to
 * empty strings, and FeedOIpctChange and FeedOImarketLot to 0.
 */
using System;

using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.DataModel
{
    public class RNTick : Tick
    {
        public RNTick()
        {
        }

        /// <summary>
        /// Reads fields by fixed position, using MarketF.SafeDecimal and
        /// MarketI.SafeInt16/SafeInt64 for most numbers and Convert.ToDecimal for FeedOI, FeedBQ
        /// and FeedSQ. Fields 6 to 32 are read unconditionally, so a shorter row lands in the index
        /// handler; fields 33 to 42 are read only behind length checks.
        /// </summary>
        public override void ParseFeed(string[] data)
        {
            //Mark Feed Parsinhg Starts
            IsMarketFeedDLL = false;

            try
            {
                FeedExchange = Constants.ExCode.NSECUR;
                FeedExchangeCode = "NSECUR";
                FeedExchangeType = "";

                // Field 6 gives the trade date and field 16 the local and exchange time, both
                // parsed by MarketTime.Parse and formatted with Core.FeedTimeFormat.
                FeedTradeDate = MarketTime.Parse(data[6]).ToString(Core.FeedTimeFormat);
                FeedTickType = data[8];
                FeedClose = MarketF.SafeDecimal(data[28]);
                FeedLotQty = MarketI.SafeInt16(data[9]);

                FeedTBQ = MarketI.SafeInt64(data[10]);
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
                FeedOI = Convert.ToDecimal(data[30]);
                FeedBQ = Convert.ToDecimal(data[31]);
                FeedSQ = Convert.ToDecimal(data[32]);
                FeedLocalTime = MarketTime.Parse(data[16]);
                FeedExchangeTime = FeedLocalTime.ToString(Core.FeedTimeFormat);
                // Value is total sell quantity times FeedLTQ, divided by 100000 and rounded to
                // four places; 2000 times 75.5 gives 151000 / 100000 = 1.51.
                FeedValue = Math.Round(Convert.ToDecimal(FeedTSQ * FeedLTQ) / 100000.00m, 4);
                FeedOPP = 0;
                FeedTBV = 0;
                FeedLTV = 0;
                FeedOIpctChange = 0;
                FeedOImarketLot = 0;

                FeedNFsymbol = string.Empty;
                FeedNFexpiry = string.Empty;
                FeedNFstrike = string.Empty;
                FeedNFoptionType = string.Empty;

                // Each guard compares the length with the highest index it reads, so length > 39
                // proves that fields 38 and 39 exist.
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

                // Rows with fewer than 35 fields take the last trade time from field 16 and the
                // quantity from field 15 instead of 33 and 34.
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
                // The handlers differ only in the Core message prefix. The specific ones must
                // precede the general catch to compile.
                IsMarketFeedDLL = false;
                GeneralEvents.Reference.Trace(this, MarketT.Concat(Core.ParseIndexOutOfRangeException, FeedExchange.ToString(), Core.ReferenceParse, MarketEx.ExceptionDetail(ex)));
            }
            catch (InvalidCastException ex)
            {
                IsMarketFeedDLL = false;
                GeneralEvents.Reference.Trace(this, MarketT.Concat(Core.ParseInvalidCastFloatException, FeedExchange.ToString(), Core.ReferenceParse, MarketEx.ExceptionDetail(ex)));
            }
            catch (Exception ex)
            {
                IsMarketFeedDLL = false;
                GeneralEvents.Reference.Trace(this, MarketT.Concat(Core.ParseInvalidCastException, FeedExchange.ToString(), Core.ReferenceParse, MarketEx.ExceptionDetail(ex)));
            }
        }

        /// <summary>
        /// Decodes the buffer with RN7208.Parse and copies its members; if Parse throws, the catch
        /// below still clears IsMarketFeedDLL. Prices carry four implied decimals, so a raw 823450
        /// becomes 82.345 after the division by 10000f.
        /// </summary>
        public override void ParseFeedByte(byte[] bdata)
        {
            try
            {
                RN7208 feedData = new RN7208();
                feedData.Parse(bdata);

                //Mark Feed Parsinhg Starts
                IsMarketFeedDLL = false;

                FeedExchange = Constants.ExCode.NSECUR;
                FeedExchangeCode = "NSECUR";
                FeedExchangeType = "";

                FeedTickType = feedData.LTTfeedType.ToString();
                FeedClose = feedData.Close / 10000f;
                FeedLotQty = feedData.QNO;
                FeedTBQ = feedData.TBQ;
                FeedTSQ = feedData.TSQ;
                FeedLTP = feedData.LTP / 10000f;
                FeedLTT = feedData.LTT;
                FeedAP = feedData.AP;
                FeedLTQ = feedData.LTQ / 10000f;
                FeedLow = feedData.Low / 10000f;
                FeedOpen = feedData.Open / 10000f;
                FeedTclose = feedData.Tclose / 10000f;
                FeedLastClose = feedData.LastClose / 10000f;
                FeedDPR = feedData.DPR / 10000f;
                FeedLptradeflag = feedData.Lptradeflag / 10000f;
                FeedTurnOver = feedData.TurnOver.ToString();
                FeedOI = Convert.ToDecimal(feedData.OI);
                // FeedOI stays unscaled, while FeedBQ and FeedSQ are divided by 10000.
                FeedBQ = Convert.ToDecimal(feedData.BQ) / 10000;
                FeedSQ = Convert.ToDecimal(feedData.SQ) / 10000;
                FeedExchangeTime = FeedLocalTime.ToLocalTime().ToString();
                // The binary path rounds value to 4 places, the same as the text path.
                FeedValue = Math.Round(Convert.ToDecimal(FeedTSQ * FeedLTQ) / 100000.00m, 4);
                // Here the percentage change and the change are measured from FeedLow, whereas the
                // text path reads them from fields 42 and 41. With LTP 82.5 and low 82, the change
                // is 0.5 and the percentage about 0.61.
                FeedPricePercChange = (FeedLTP - FeedLow) / FeedLow * 100f;
                FeedOPP = 0;
                FeedTBV = 0;
                FeedLTV = 0;
                FeedOIpctChange = 0;
                FeedOImarketLot = 0;

                FeedNFsymbol = string.Empty;
                FeedNFexpiry = string.Empty;
                FeedNFstrike = string.Empty;
                FeedNFoptionType = string.Empty;

                FeedMaxTradeAllow = (long)feedData.MaxTradeAllow;
                FeedMaxMTIAllow = (long)feedData.MaxMTIAllow;
                FeedPriceChange = FeedLTP - FeedLow;
                FeedPhysicalMandate = string.Empty;

                // The last trade time is seconds added to Constants.dtPingTime, converted to local
                // time and rendered with the default ToString format, whereas the text path keeps
                // field 33 as given.
                FeedLastTradeTime = Constants.dtPingTime.AddSeconds(feedData.LastTradeTime).ToLocalTime().ToString();
                FeedLastTradeQty = feedData.LastTradeQty;
                FeedBV = feedData.BV;
                FeedSV = feedData.SV;
                // The auction price is divided by the 10000 used for the other prices.
                FeedAuctionPrice = feedData.AuctionPrice / 10000f;

                IsMarketFeedDLL = true;
            }
            catch (Exception ex)
            {
                // This single handler's message omits the Core prefix used on the text path.
                IsMarketFeedDLL = false;
                GeneralEvents.Reference.Trace(this, MarketT.Concat(FeedExchange.ToString(), Core.ReferenceParse, MarketEx.ExceptionDetail(ex)));
            }
        }
    }
}
