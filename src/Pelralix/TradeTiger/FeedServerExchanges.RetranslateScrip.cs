/*
 * Fills in missing descriptive fields on a market-watch tick from the per-exchange scrip master
 * dictionaries, then pushes the enriched tick to every market-watch view that shows that scrip.
 * The exchange code picks one branch, and each branch follows the same steps. It first fills
 * names, instrument type, lot, expiry, strike and tick size if a guard field is empty, then
 * fetches the list of view keys from that exchange's ScripInMarketWatch map, then fills Series if
 * it is empty. After the switch, each listed view in DicMarketWatchCollection is updated, followed
 * by the optional control passed by the caller.
 */
namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.MarketWatch;
    using System;
    using System.Collections.Generic;

    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Changes marketWatchVO.Tick in place, so the enriched values stay on the tick. Because a
        /// guard field is filled in by the first successful call, later calls for the same tick
        /// skip the master lookup and only notify views. If a scrip code is not in the relevant
        /// master, the method returns early and notifies no view, not even marketWatchControl.
        /// </summary>
        private void RetranslateScripDetails(MarketWatchVO marketWatchVO, MarketWatchControl marketWatchControl = null)
        {
            // Any exception is logged by the two handlers at the end and not rethrown, so a bad
            // tick never stops the caller's feed processing.
            try
            {
                // Stays null unless the matched branch finds the scrip in its exchange's
                // ScripInMarketWatch map. In that case no collection view is updated after the
                // switch.
                List<string> shripKeys = null;
                // A null marketWatchVO fails here, and the general handler at the end catches it.
                Tick tick = marketWatchVO.Tick;
                // An exchange code that matches no case leaves shripKeys null and the tick
                // unchanged, so only marketWatchControl, if given, is updated.
                switch (tick.ExchangeCode)
                {
                    case Constants.ExCode.NC:
                        // For the two cash branches, an empty ScripName is the sign that the tick
                        // has not been enriched yet.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.ScripName))
                        {
                            CashScripMaster cashScrip = null;
                            // TryGetValue avoids a KeyNotFoundException for an unknown scrip code
                            // and lets the method return quietly instead.
                            if (!this.NCExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out cashScrip))
                            {
                                return;
                            }
                            marketWatchVO.Tick.ScripName = cashScrip.ScripName;
                            marketWatchVO.Tick.InstrumentType = cashScrip.InstrumentName;
                            // This later assignment replaces the value set two lines above, so
                            // ScripName ends up holding the master's ShortName.
                            marketWatchVO.Tick.ScripName = cashScrip.ShortName;
                            marketWatchVO.Tick.PriceTickSize = cashScrip.TickSize.ToString();
                            // The display name is built from the ShortName now held in ScripName,
                            // together with the tick's Exchange.
                            marketWatchVO.Tick.DisplayName = GeneralMethod.GetDisplayName(marketWatchVO.Tick.ScripName, marketWatchVO.Tick.Exchange);
                        }
                        // ContainsKey followed by the indexer does two lookups. A removal between
                        // them on another thread would raise KeyNotFoundException, which the first
                        // handler logs.
                        if (this.NCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.Tick.ScripCode))
                        {
                            // The list object is shared with the map rather than copied, which is
                            // why it is locked while being iterated below.
                            shripKeys = this.NCExchange.ScripInMarketWatch[marketWatchVO.Tick.ScripCode];
                        }
                        // Series is checked separately from the block above, so a tick that
                        // already had a ScripName but no Series still gets its Series filled.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Series))
                        {
                            CashScripMaster master = null;
                            // The master is looked up a second time even when the block above
                            // already fetched it. A missing entry again returns without notifying
                            // any view.
                            if (!this.NCExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master))
                            {
                                return;
                            }
                            // The master series value "2704" is shown as "BSE", and any other
                            // value is copied as it is.
                            if (master.Series == "2704")
                            {
                                marketWatchVO.Tick.Series = "BSE";
                            }
                            else
                            {
                                marketWatchVO.Tick.Series = master.Series;
                            }
                        }
                        break;

                    case Constants.ExCode.NF:
                        // For derivative and commodity branches, an empty Symbol is the
                        // not-yet-enriched sign, and Symbol is filled inside the block.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Symbol))
                        {
                            DerScripMaster derScrip = null;
                            if (!this.NFExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out derScrip))
                            {
                                return;
                            }
                            marketWatchVO.Tick.ScripName = derScrip.ScripName;
                            marketWatchVO.Tick.Symbol = derScrip.Symbol;
                            // The master's two-letter instrument code is mapped to a display
                            // instrument type. A null code, or one other than the four handled,
                            // leaves InstrumentType as it was.
                            string instrumentName = derScrip.InstrumentName;
                            if (instrumentName != null)
                            {
                                // For example, "FF" maps to FUTIDX, "FS" to FUTSTK, "PS" to
                                // OPTSTK, and "XX", handled in the else branch, to OPTIDX.
                                if (!(instrumentName == "XX"))
                                {
                                    if (instrumentName == "FF")
                                    {
                                        marketWatchVO.Tick.InstrumentType = "FUTIDX";
                                    }
                                    else if (instrumentName == "FS")
                                    {
                                        marketWatchVO.Tick.InstrumentType = "FUTSTK";
                                    }
                                    else if (instrumentName == "PS")
                                    {
                                        marketWatchVO.Tick.InstrumentType = "OPTSTK";
                                    }
                                }
                                else
                                {
                                    marketWatchVO.Tick.InstrumentType = "OPTIDX";
                                }
                            }
                            marketWatchVO.Tick.StrikePrice = derScrip.StrikePrice;
                            // MarketLot is stored on the tick as text.
                            marketWatchVO.Tick.LotSize = derScrip.MarketLot.ToString();
                            marketWatchVO.Tick.ExpiryDate = derScrip.ExpiryDate;
                        }
                        // Same view-key lookup as the cash branch, but against the NF exchange's
                        // own map, because scrip codes are looked up per exchange.
                        if (this.NFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.Tick.ScripCode))
                        {
                            shripKeys = this.NFExchange.ScripInMarketWatch[marketWatchVO.Tick.ScripCode];
                        }
                        // Series is copied straight from the master here. Unlike the cash
                        // branches, no value is remapped.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Series))
                        {
                            DerScripMaster master4 = null;
                            if (!this.NFExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master4))
                            {
                                return;
                            }
                            marketWatchVO.Tick.Series = master4.Series;
                        }
                        break;

                    // RN and RB share one branch and both read the RNExchange dictionaries, so a
                    // tick with either code is looked up in the same master.
                    case Constants.ExCode.RN:
                    case Constants.ExCode.RB:
                        // For currency branches the enrichment guard is an empty InstrumentType.
                        // If the master's InstrumentName is itself empty, the lookup runs again on
                        // every call.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.InstrumentType))
                        {
                            CurrencyScripMaster currencyScrip = null;
                            if (!this.RNExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out currencyScrip))
                            {
                                return;
                            }
                            marketWatchVO.Tick.ScripName = currencyScrip.ScripName;
                            marketWatchVO.Tick.Symbol = currencyScrip.Symbol;
                            marketWatchVO.Tick.InstrumentType = currencyScrip.InstrumentName;
                            marketWatchVO.Tick.StrikePrice = currencyScrip.StrikePrice;
                            // Here the lot is the plain MarketLot number, with no unit appended,
                            // unlike the commodity and RM branches.
                            marketWatchVO.Tick.LotSize = currencyScrip.MarketLot.ToString();
                            marketWatchVO.Tick.ExpiryDate = currencyScrip.ExpiryDate;
                            // TickSize is assigned directly, without the ToString used in the cash
                            // branches.
                            marketWatchVO.Tick.PriceTickSize = currencyScrip.TickSize;
                        }
                        if (this.RNExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.Tick.ScripCode))
                        {
                            shripKeys = this.RNExchange.ScripInMarketWatch[marketWatchVO.Tick.ScripCode];
                        }
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Series))
                        {
                            CurrencyScripMaster master2 = null;
                            if (!this.RNExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master2))
                            {
                                return;
                            }
                            marketWatchVO.Tick.Series = master2.Series;
                        }
                        break;

                    case Constants.ExCode.BC:
                        // The BC branch mirrors NC but reads the BCExchange dictionaries.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.ScripName))
                        {
                            CashScripMaster master7 = null;
                            if (!this.BCExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master7))
                            {
                                return;
                            }
                            marketWatchVO.Tick.ScripName = master7.ScripName;
                            marketWatchVO.Tick.InstrumentType = master7.InstrumentName;
                            // As in NC, ShortName replaces the ScripName set just above, and the
                            // display name below is built from it.
                            marketWatchVO.Tick.ScripName = master7.ShortName;
                            marketWatchVO.Tick.PriceTickSize = master7.TickSize.ToString();
                            marketWatchVO.Tick.DisplayName = GeneralMethod.GetDisplayName(marketWatchVO.Tick.ScripName, marketWatchVO.Tick.Exchange);
                        }
                        if (this.BCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.Tick.ScripCode))
                        {
                            shripKeys = this.BCExchange.ScripInMarketWatch[marketWatchVO.Tick.ScripCode];
                        }
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Series))
                        {
                            CashScripMaster master9 = null;
                            if (!this.BCExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master9))
                            {
                                return;
                            }
                            // This assignment is followed at once by the if/else below, which sets
                            // Series again. The result is the same as NC, with "2704" becoming
                            // "BSE".
                            marketWatchVO.Tick.Series = master9.Series;
                            if (master9.Series == "2704")
                            {
                                marketWatchVO.Tick.Series = "BSE";
                            }
                            else
                            {
                                marketWatchVO.Tick.Series = master9.Series;
                            }
                        }
                        break;

                    case Constants.ExCode.BF:
                        // The BF branch mirrors NF, with the same instrument-code mapping, but
                        // reads the BFExchange dictionaries.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Symbol))
                        {
                            DerScripMaster master12 = null;
                            if (!this.BFExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master12))
                            {
                                return;
                            }
                            marketWatchVO.Tick.ScripName = master12.ScripName;
                            marketWatchVO.Tick.Symbol = master12.Symbol;
                            // Same mapping as NF: "FF" to FUTIDX, "FS" to FUTSTK, "PS" to OPTSTK
                            // and "XX" to OPTIDX. Other codes leave InstrumentType unchanged.
                            string bfInstrumentName = master12.InstrumentName;
                            if (bfInstrumentName != null)
                            {
                                if (!(bfInstrumentName == "XX"))
                                {
                                    if (bfInstrumentName == "FF")
                                    {
                                        marketWatchVO.Tick.InstrumentType = "FUTIDX";
                                    }
                                    else if (bfInstrumentName == "FS")
                                    {
                                        marketWatchVO.Tick.InstrumentType = "FUTSTK";
                                    }
                                    else if (bfInstrumentName == "PS")
                                    {
                                        marketWatchVO.Tick.InstrumentType = "OPTSTK";
                                    }
                                }
                                else
                                {
                                    marketWatchVO.Tick.InstrumentType = "OPTIDX";
                                }
                            }
                            marketWatchVO.Tick.StrikePrice = master12.StrikePrice;
                            marketWatchVO.Tick.LotSize = master12.MarketLot.ToString();
                            marketWatchVO.Tick.ExpiryDate = master12.ExpiryDate;
                        }
                        if (this.BFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.Tick.ScripCode))
                        {
                            shripKeys = this.BFExchange.ScripInMarketWatch[marketWatchVO.Tick.ScripCode];
                        }
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Series))
                        {
                            DerScripMaster master10 = null;
                            if (!this.BFExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master10))
                            {
                                return;
                            }
                            marketWatchVO.Tick.Series = master10.Series;
                        }
                        break;

                    case Constants.ExCode.MX:
                        // The MX commodity branch also computes UPValue and formats lot and
                        // delivery strings with their units.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Symbol))
                        {
                            CommScripMaster master5 = null;
                            if (!this.MXExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master5))
                            {
                                return;
                            }
                            marketWatchVO.Tick.ScripName = master5.ScripName;
                            // UPValue is computed only when both the lot size and the last traded
                            // price are positive. Otherwise any earlier UPValue on the tick is
                            // kept.
                            if ((master5.LotSize > 0L) && (marketWatchVO.Tick.LTP > 0f))
                            {
                                // The product is computed in float and divided by 100000 before
                                // being converted to decimal. For example, LTP 50, LotSize 10,
                                // Multiplier 1 and Volume 2 give 1000 / 100000 = 0.01.
                                marketWatchVO.Tick.UPValue = Convert.ToDecimal(marketWatchVO.Tick.LTP * master5.LotSize * master5.Multiplier * marketWatchVO.Tick.Volume / 100000f);
                            }
                            // A positive delivery lot is shown as count and unit joined by "X",
                            // such as "5XKG" for lot 5 and unit "KG". Zero or less shows only the
                            // unit.
                            if (master5.DeliveryLot > 0L)
                            {
                                marketWatchVO.Tick.DeliveryLot = master5.DeliveryLot.ToString() + "X" + master5.DeliveryUnit;
                            }
                            else
                            {
                                marketWatchVO.Tick.DeliveryLot = master5.DeliveryUnit;
                            }
                            marketWatchVO.Tick.ExpiryDate = master5.ExpiryDate;
                            // The lot is always formatted as number "X" unit here, even when
                            // LotSize is zero, which gives, for example, "0XKG".
                            marketWatchVO.Tick.LotSize = master5.LotSize.ToString() + "X" + master5.LotUnit;
                            marketWatchVO.Tick.StrikePrice = master5.StrikePrice;
                            marketWatchVO.Tick.Symbol = master5.Symbol;
                            // A null name, or any name other than the three handled, leaves
                            // InstrumentType unchanged.
                            string mxInstrumentName = master5.InstrumentName;
                            if (mxInstrumentName != null)
                            {
                                // Both "XX" and "SILVER" map to the type SILVER.
                                if ((mxInstrumentName == "XX") || (mxInstrumentName == "SILVER"))
                                {
                                    marketWatchVO.Tick.InstrumentType = "SILVER";
                                }
                                else if (mxInstrumentName == "NATURALGAS")
                                {
                                    marketWatchVO.Tick.InstrumentType = "NATURALGAS";
                                }
                            }
                            // PriceTick is assigned as it is, with no conversion.
                            marketWatchVO.Tick.PriceTickSize = master5.PriceTick;
                        }
                        if (this.MXExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.Tick.ScripCode))
                        {
                            shripKeys = this.MXExchange.ScripInMarketWatch[marketWatchVO.Tick.ScripCode];
                        }
                        // Series comes straight from the commodity master, with no remapping.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Series))
                        {
                            CommScripMaster master8 = null;
                            if (!this.MXExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master8))
                            {
                                return;
                            }
                            marketWatchVO.Tick.Series = master8.Series;
                        }
                        break;

                    case Constants.ExCode.NX:
                        // The NX branch follows MX but reads the NXExchange dictionaries and
                        // differs in three details below.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Symbol))
                        {
                            CommScripMaster master6 = null;
                            if (!this.NXExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master6))
                            {
                                return;
                            }
                            marketWatchVO.Tick.ScripName = master6.ScripName;
                            if ((master6.LotSize > 0L) && (marketWatchVO.Tick.LTP > 0f))
                            {
                                // Unlike MX, this product uses the tick's Ltq instead of Volume.
                                // For example, LTP 50, LotSize 10, Multiplier 1 and Ltq 3 give
                                // 1500 / 100000 = 0.015.
                                marketWatchVO.Tick.UPValue = Convert.ToDecimal(marketWatchVO.Tick.LTP * master6.LotSize * master6.Multiplier * marketWatchVO.Tick.Ltq / 100000f);
                            }
                            if (master6.DeliveryLot > 0L)
                            {
                                marketWatchVO.Tick.DeliveryLot = master6.DeliveryLot.ToString() + "X" + master6.DeliveryUnit;
                            }
                            else
                            {
                                marketWatchVO.Tick.DeliveryLot = master6.DeliveryUnit;
                            }
                            marketWatchVO.Tick.ExpiryDate = master6.ExpiryDate;
                            // A zero lot size shows only the lot unit, whereas MX always prefixes
                            // the number.
                            if (master6.LotSize != 0L)
                            {
                                marketWatchVO.Tick.LotSize = master6.LotSize.ToString() + "X" + master6.LotUnit;
                            }
                            else
                            {
                                marketWatchVO.Tick.LotSize = master6.LotUnit;
                            }
                            marketWatchVO.Tick.StrikePrice = master6.StrikePrice;
                            marketWatchVO.Tick.Symbol = master6.Symbol;
                            string nxInstrumentName = master6.InstrumentName;
                            if (nxInstrumentName != null)
                            {
                                // Only "XX" maps to SILVER here. A master name of "SILVER" leaves
                                // InstrumentType unchanged.
                                if (nxInstrumentName == "XX")
                                {
                                    marketWatchVO.Tick.InstrumentType = "SILVER";
                                }
                                else if (nxInstrumentName == "NATURALGAS")
                                {
                                    marketWatchVO.Tick.InstrumentType = "NATURALGAS";
                                }
                            }
                            marketWatchVO.Tick.PriceTickSize = master6.PriceTick;
                        }
                        if (this.NXExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.Tick.ScripCode))
                        {
                            shripKeys = this.NXExchange.ScripInMarketWatch[marketWatchVO.Tick.ScripCode];
                        }
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Series))
                        {
                            CommScripMaster master11 = null;
                            if (!this.NXExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master11))
                            {
                                return;
                            }
                            marketWatchVO.Tick.Series = master11.Series;
                        }
                        break;

                    case Constants.ExCode.RM:
                        // The RM branch uses the InstrumentType guard, like RN and RB, but also
                        // computes UPValue and unit-formatted lot strings, like the commodity
                        // branches.
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.InstrumentType))
                        {
                            CurrencyScripMaster master3 = null;
                            if (!this.RMExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master3))
                            {
                                return;
                            }
                            marketWatchVO.Tick.ScripName = master3.ScripName;
                            // There is no positivity check here, so a zero LTP, lot, multiplier or
                            // volume simply gives a UPValue of zero. The product is in float,
                            // divided by 100000, then converted to decimal.
                            marketWatchVO.Tick.UPValue = Convert.ToDecimal(marketWatchVO.Tick.LTP * master3.MarketLot * master3.Multiplier * marketWatchVO.Tick.Volume / 100000f);
                            if (master3.DeliveryLot > 0L)
                            {
                                marketWatchVO.Tick.DeliveryLot = master3.DeliveryLot.ToString() + "X" + master3.DeliveryUnit;
                            }
                            else
                            {
                                marketWatchVO.Tick.DeliveryLot = master3.DeliveryUnit;
                            }
                            marketWatchVO.Tick.ExpiryDate = master3.ExpiryDate;
                            // MarketLot is joined to LotUnit with "X", so a lot of 1000 with unit
                            // "USD" becomes "1000XUSD".
                            marketWatchVO.Tick.LotSize = master3.MarketLot.ToString() + "X" + master3.LotUnit;
                            marketWatchVO.Tick.Symbol = master3.Symbol;
                            // Setting InstrumentType from the master makes later calls skip this
                            // block, unless the master value is empty.
                            marketWatchVO.Tick.InstrumentType = master3.InstrumentName;
                            marketWatchVO.Tick.PriceTickSize = master3.TickSize;
                            marketWatchVO.Tick.StrikePrice = master3.StrikePrice;
                        }
                        if (this.RMExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.Tick.ScripCode))
                        {
                            shripKeys = this.RMExchange.ScripInMarketWatch[marketWatchVO.Tick.ScripCode];
                        }
                        if (string.IsNullOrEmpty(marketWatchVO.Tick.Series))
                        {
                            CurrencyScripMaster master13 = null;
                            if (!this.RMExchange.DicScripMaster.TryGetValue(marketWatchVO.Tick.ScripCode, out master13))
                            {
                                return;
                            }
                            marketWatchVO.Tick.Series = master13.Series;
                        }
                        break;
                }
                // Views are updated only after every tick field has been filled, so each view
                // receives the fully enriched tick.
                if (shripKeys != null)
                {
                    // The shared list is locked while it is iterated, so this loop is serialized
                    // with any other code that locks the same list.
                    lock (shripKeys)
                    {
                        foreach (string str in shripKeys)
                        {
                            // A key in the list with no entry in DicMarketWatchCollection is
                            // skipped, so stale keys do no harm.
                            if (DicMarketWatchCollection.ContainsKey(str))
                            {
                                // Every view that lists this scrip gets the same marketWatchVO
                                // instance.
                                DicMarketWatchCollection[str].UpdateScripDetails(marketWatchVO);
                            }
                        }
                    }
                }
                // The caller's control is updated even when the scrip is in no collection view,
                // but it is skipped after any early return above.
                if (marketWatchControl != null)
                {
                    marketWatchControl.UpdateScripDetails(marketWatchVO);
                }
            }
            catch (KeyNotFoundException keyException)
            {
                // Key misses are logged with the scrip code and segment, so the failing tick can
                // be identified.
                WriteLog.GetInstance().WriteError(string.Concat(new string[] { "Core.FeedServer.DouUpedateMarketWatch-->", keyException?.Message, "MDR:  ", marketWatchVO.Tick.ScripCode, "  Segment: ", marketWatchVO.Tick.Segment }));
            }
            catch (Exception exception)
            {
                // Any other exception is logged with only its message, and the tick is left as far
                // as enrichment got.
                WriteLog.GetInstance().WriteError("Core.FeedServer.DouUpedateMarketWatch-->MDR:  Core.FeedServer.RetranslateScripDetails()" + exception?.Message);
            }
        }
    }
}
