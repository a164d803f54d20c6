/// <summary>
///PortFolioGreeksWatchControl class is used to fetching values from the
///source file and dispplay corresponding values in the Argument to the Greek UI.
/// </summary>

#region USING DIRECTIVES

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Common;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdvanceOptionChain;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Charts;

#endregion USING DIRECTIVES

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// To make the UI to work 
        /// </summary>
        public void Processdatagrid()
        {
            // Runs on a worker thread and never returns; the outer catch is the only way the loop
            // ends, so any exception that escapes the inner catches stops all tick processing for
            // this screen.
            try
            {
                // Dequeue is taken to block or return null when empty; a null item is skipped and
                // the loop polls again, so a non-blocking queue makes this a busy spin.
                while (true)
                {
                    MarketWatchVO mWVo = dq.Dequeue();

                    if (mWVo != null)
                    {
                        // Until at least one scrip master is loaded, ticks are dropped rather than
                        // queued, because the name lookups below index those masters directly.
                        if (rnScripMaster.Count == 0 && nfScripMaster.Count == 0)
                        {
                            continue;
                        }


                        try
                        {
                            // Ticks for this exchange type only refresh the cash LTP table used as
                            // the spot price; no greeks row is built for them.
                            if (mWVo.KexType == Constants.MCX)
                            {
                                try
                                {
                                    // The symbol is matched against the cash name table after
                                    // RemoveYear; when that returns empty the raw underlying name
                                    // is used, so a symbol without a year part still matches.
                                    string Symbol = LicenseHelper.RemoveYear(undlying.ToUpper());
                                    if (string.IsNullOrEmpty(Symbol))
                                    {
                                        Symbol = undlying;
                                    }
                                    if (KCashSNameVSCode.ContainsKey(Symbol.ToUpper()) == true)
                                    {
                                        // Keyed by the tick's own token, so this table is later
                                        // read by cash token through KFuttokenVCashtoken to supply
                                        // spotprice.
                                        KCashtokenvLTP[Convert.ToInt32(mWVo.Tick.Token)] = Convert.ToSingle(mWVo.Tick.LTP);
                                       
                                    }
                                }
                                catch (Exception ex)
                                {

                                    // A failure here is logged and the tick is dropped; the loop
                                    // goes on with the next item.
                                    CLogger.LogError("Processdatagrid()in catch ", ex);
                                }
                            }
                            else
                            {
                                // A fresh greeks object per tick, so fields not set below keep
                                // their default values.
                                greeks greeks = new greeks();
                                int FutureToken = 0;
                                // FutureToken stays 0 when the option has no mapped future; 0 then
                                // acts as "no future" in the dd check and in the lookups further
                                // down.
                                if (mWVo.Tick.ExchangeName == Constants.MCXFUT)
                                {
                                    if (rnScripMaster.Count != 0)
                                    {
                                        if (kCurrOptvFut.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)) == true)
                                        {
                                            FutureToken = kCurrOptvFut[Convert.ToInt32(mWVo.Tick.Token)];
                                        }
                                        // This indexer throws if the token is missing from the
                                        // master; the inner catch logs it and the tick is lost.
                                        greeks.underlying = rnScripMaster[mWVo.Tick.Token].Name;
                                       
                                    }

                                }
                               
                                if (mWVo.Tick.ExchangeName == Constants.NFUT)
                                {
                                    if (nfScripMaster.Count != 0)
                                    {
                                        if (kOptvFut.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)) == true)
                                        {
                                            FutureToken = kOptvFut[Convert.ToInt32(mWVo.Tick.Token)];
                                        }
                                        greeks.underlying = nfScripMaster[mWVo.Tick.Token].Name;
                                    }
                                }

                                // underlying is null when neither exchange branch matched, so
                                // ToUpper throws here and the tick is dropped by the inner catch.
                                if (dd.ContainsKey(greeks.underlying.ToUpper()) && !dd.ContainsValue(FutureToken) && FutureToken != 0)
                                {
                                    // A future token is recorded once per underlying only when
                                    // that underlying is already a key and the token is new and
                                    // non-zero; WatchListChange is then called for that
                                    // underlying.
                                    dd.Add(greeks.underlying.ToUpper(), Convert.ToInt32(FutureToken));
                                    WatchListChange(greeks.underlying);
                                    
                                }

                                // Futures ticks keep the future LTP table current so later option
                                // ticks on the same underlying can use it as the future price.
                                if (KFutTokenVExpiry.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)))
                                {
                                    KFuttokenvLTP[Convert.ToInt32(mWVo.Tick.Token)] = Convert.ToSingle(mWVo.Tick.LTP);
                                }

                                greeks.futtoken = FutureToken;
                                int DaysRemain = 0;
                                // Expiries missing from the table give 0 days remaining, which the
                                // greek calculation receives as is.
                                if (KExpiryVDaysRemaining.ContainsKey(mWVo.Expiry))
                                {
                                    DaysRemain = KExpiryVDaysRemaining[mWVo.Expiry];
                                }
                                greeks.daysrem = DaysRemain;
                                int lotsize = 0;
                                if (ktokenvLotSize.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)))
                                {
                                    lotsize = ktokenvLotSize[Convert.ToInt32(mWVo.Tick.Token)];
                                }

                                greeks.optiontype = mWVo.OptionType;
                                // token holds the instrument token; every key
                                // and row filter below uses it as the token.
                                greeks.token = Convert.ToInt32(mWVo.Tick.Token);
                                greeks.undlyvalue = mWVo.Tick.LTP;
                                greeks.volatility = mWVo.IV;
                                greeks.scripType = mWVo.ScripType;

                                // Spot price order of preference: cash LTP of the cash token
                                // mapped to this future, otherwise the future LTP carried on the
                                // tick.
                                if (KFuttokenVCashtoken != null)
                                {
                                    if (KFuttokenVCashtoken.ContainsKey(greeks.futtoken))
                                    {
                                        if (KCashtokenvLTP.ContainsKey(KFuttokenVCashtoken[greeks.futtoken]))
                                        {
                                            greeks.spotprice = KCashtokenvLTP[KFuttokenVCashtoken[greeks.futtoken]];
                                        }
                                        else
                                        {
                                            greeks.spotprice = Convert.ToSingle(mWVo.FutLTP);
                                        }
                                    }
                                    else
                                    {
                                        greeks.spotprice = Convert.ToSingle(mWVo.FutLTP);
                                    }

                                }
                                else
                                {
                                    greeks.spotprice = Convert.ToSingle(mWVo.FutLTP);
                                }


                                // futPrice and futExpiry are shared fields, so the last tick
                                // processed sets them for every later calculation.
                                if (KFuttokenvLTP.ContainsKey(FutureToken) == true)
                                {
                                    futPrice = KFuttokenvLTP[FutureToken];
                                }
                                else
                                {
                                    futPrice = Convert.ToDouble(mWVo.FutLTP);
                                }
                                if (KFutTokenVExpiry.ContainsKey(greeks.futtoken))
                                {
                                    futExpiry = Pelralix.TradeTiger.Common.Util.GetStandardFormatDateTime(KFutTokenVExpiry[greeks.futtoken]);
                                }
                                greeks.expiry = mWVo.Expiry;
                                // With no net position known for the token, one lot is used as the
                                // quantity so the greeks are still computed per lot.
                                if (kGreeksTokenvQty.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)))
                                {
                                    greeks.qty = kGreeksTokenvQty[Convert.ToInt32(mWVo.Tick.Token)];
                                }
                                else
                                {
                                    greeks.qty = lotsize;
                                }

                                greeks.OpenInterest = mWVo.OpenInterest;
                                greeks.PrevOpnIntst = mWVo.PrevOpenInterest;
                                greeks.NetPrice = 0;
                                greeks.NetValue = 0;
                                greeks.Volume = 0;
                                greeks.Strategy = 0;
                                greeks.IntrestTotal = 0;
                                greeks.IntrestValue = 0;
                                greeks.NetLtpChange = 0;
                                // Volatility and interest come from the user's custom greeks
                                // settings on every tick, so changes there take effect on the next
                                // tick.
                                greeks.volatility = CCOmmon.customGreeksSetting.VolInPer;
                                greeks.Interest = CCOmmon.customGreeksSetting.InterestRate;
                                greeks.Ltp = mWVo.Tick.LTP;

                                // Only tokens present in the future expiry table take the
                                // portfolio and hedge path; every other tick goes to dmThreadOP.
                                if (KFutTokenVExpiry.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)))
                                {
                                    // Only this write to the future LTP table is locked; the write
                                    // further up and the reads are not, so the lock protects only
                                    // writers that also take it.
                                    lock (KFuttokenvLTP)
                                    {
                                        KFuttokenvLTP[Convert.ToInt32(mWVo.Tick.Token)] = Convert.ToSingle(mWVo.Tick.LTP);
                                    }
                                    if (mWVo.ScripType == Constants.C_PF)
                                    {
                                        // Portfolio rows are matched by token and script type; if
                                        // no row exists the greeks are still stored in
                                        // kTokenvGreeks under the C_PF key.
                                        if (KPortfolioTokens.ContainsKey(greeks.token))
                                        {
                                            DataRow[] dr = new DataRow[1];
                                            // dt is locked for both the Select and the ItemArray
                                            // write, so the grid table is not changed between
                                            // finding the row and overwriting it.
                                            lock (dt)
                                            {
                                                dr = dt.Select("" + (Constants.DER + "token_id='" + Convert.ToString(greeks.token) + "' and " + Constants.SCRIPTYPE + "='" + Constants.C_PF + "'"));

                                                if (dr.Length > 0)
                                                {
                                                    if (kTokenvGreeks.ContainsKey(Constants.C_PF + "_" + Convert.ToString(greeks.token)))
                                                    {
                                                        greeks tempgreek = kTokenvGreeks[Constants.C_PF + "_" + Convert.ToString(greeks.token)];
                                                        // If the stored greeks for this token had zero
                                                        // quantity, one lot is used; otherwise the row's net
                                                        // quantity is taken. Both paths throw if the lot
                                                        // size table has no entry for the token.
                                                        if (tempgreek.qty == 0)
                                                        {
                                                            greeks.qty = ktokenvLotSize[greeks.token];
                                                        }else
                                                         greeks.qty = Convert.ToInt32(dr[0][Constants.NETQTY]);
                                                    }
                                                    else if (Convert.ToInt32(dr[0][Constants.NETQTY]) == 0)
                                                    {
                                                        greeks.qty = ktokenvLotSize[greeks.token];
                                                    }
                                                    else
                                                    {
                                                        greeks.qty = Convert.ToInt32(dr[0][Constants.NETQTY]);
                                                    }
                                                    if (greeks.scripType == Constants.C_PF)
                                                    {
                                                        greeks.scripType = Constants.COption;
                                                    }
                                                    // The array replaces the whole row and must match
                                                    // the table's column order and count exactly; a
                                                    // column added to dt without a value here makes the
                                                    // assignment throw.
                                                    dr[0].ItemArray = new object[] { greeks.spotprice,greeks.underlying, greeks.token, -1, Constants.COption, greeks.token, greeks.undlyvalue, greeks.undlyvalue, greeks.qty, greeks.optiontype,greeks.expiry, 0,greeks.qty , 0, 0, 0, 0, 0, 0, 0, 0,greeks.underlying + Constants.C_DELTA + greeks.optiontype,KtokenvAvgPrice.ContainsKey(greeks.token) ? KtokenvAvgPrice[greeks.token] : greeks.undlyvalue, greeks.Ltp};
                                                }
                                            }

                                            // Keys are the script type, an underscore and the
                                            // token, so portfolio and hedge entries for the same
                                            // token are stored separately.
                                            if (kTokenvGreeks.ContainsKey(Constants.C_PF + "_" + Convert.ToString(greeks.token)))
                                            {
                                                kTokenvGreeks[Constants.C_PF + "_" + Convert.ToString(greeks.token)] = greeks;
                                            }
                                            else
                                            {
                                                kTokenvGreeks.Add(Constants.C_PF + "_" + Convert.ToString(greeks.token), greeks);
                                            }
                                        }
                                        // A token can be in both portfolio and hedge lists; both
                                        // rows are refreshed from the same greeks object, so its
                                        // qty ends up as the value set for the hedge.
                                        if (KHedgeTokens.ContainsKey(greeks.token))
                                        {
                                            DataRow[] dr = new DataRow[1];
                                            lock (dthedge)
                                            {
                                                // Unlike the portfolio filter, this one matches by
                                                // token only and the value is unquoted, so it relies
                                                // on the token column being numeric.
                                                dr = dthedge.Select(Constants.DER + "token_id=" + Convert.ToString(greeks.token));

                                                if (dr.Length > 0)
                                                {
                                                    if (kTokenvGreeks.ContainsKey(Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token)))
                                                    {
                                                        greeks tempgreek = kTokenvGreeks[Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token)];
                                                        if (tempgreek.qty == 0)
                                                            greeks.qty = ktokenvLotSize[greeks.token];
                                                        else
                                                            greeks.qty = Convert.ToInt32(dr[0][Constants.NETQTY]);
                                                    }
                                                    else if (Convert.ToInt32(dr[0][Constants.NETQTY]) == 0)
                                                    {
                                                        greeks.qty = ktokenvLotSize[greeks.token];
                                                    }
                                                    else
                                                    {
                                                        greeks.qty = Convert.ToInt32(dr[0][Constants.NETQTY]);
                                                    }

                                                    if (greeks.scripType == Constants.C_PF)
                                                    {
                                                        greeks.scripType = Constants.COption;
                                                    }
                                                    // Same layout as the portfolio row, except the
                                                    // average price column is written as 0 for hedge
                                                    // rows.
                                                    dr[0].ItemArray = new object[] { greeks.spotprice,greeks.underlying, greeks.token, -1, Constants.COption, greeks.token, greeks.undlyvalue, greeks.undlyvalue, greeks.qty, greeks.optiontype, greeks.expiry, 0, greeks.qty, 0, 0, 0, 0, 0, 0, 0, 0, greeks.underlying + Constants.C_DELTA + greeks.optiontype, 0, 0, greeks.Ltp };
                                                }
                                            }
                                            if (kTokenvGreeks.ContainsKey(Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token)))
                                            {
                                                kTokenvGreeks[Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token)] = greeks;
                                            }
                                            else
                                            {
                                                kTokenvGreeks.Add(Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token), greeks);
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    // Non-future and other non-portfolio ticks are passed to
                                    // dmThreadOP before the greek calculation.
                                    dmThreadOP(greeks);
                                }

                                // Runs for every tick that reaches this point, portfolio or not,
                                // after qty and the prices have been set.
                                greekCalculation(greeks);
                            }
                        }
                        catch (InvalidCastException ex)
                        {
                            CLogger.LogError("Processdatagrid()in catch ", ex);
                        }
                        catch (Exception ex)
                        {
                            CLogger.LogError("Processdatagrid()in catch ", ex);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.LogError("Exception at Processdatagrid()", ex);
            }
        }

        /// <summary>
        /// Rebuilds the underlying list from the manual trade portfolio, maps tokens to their
        /// reports, shows the latest trade time and raises OnGetScripFeed with the instruments to subscribe.
        /// </summary>
        private void UpdateUndlying()
        {
            try
            {
                dl = UserPositionManualTrade.Instance.Portfolio();

                // Convert.ToDateTime(null) gives DateTime.MinValue, which serves as "no trade
                // seen" for the latest trade time found below.
                DateTime dateTimeFilter = Convert.ToDateTime(null,Util.GetConvertDateInfo());
                
                List<MarketWatchItem> itemscash = new List<MarketWatchItem>();
                List<MarketWatchItem> itemscurrency = new List<MarketWatchItem>();

                foreach (ManualTradeReport report in dl.Values)
                {
                    #region Collecting details per report in MarketWatchItem List.
                    IEnumerable<MarketWatchItem> item = null;
                    // Holds at most 10 parts; a symbol with more than 10 non-empty space-separated
                    // parts throws IndexOutOfRange and the whole update ends in the catch.
                    string[] split = new string[10];
                    int i = 0;

                    foreach (string _split in report.Symbol.Split(' '))
                    {
                        if (!string.IsNullOrEmpty(_split.Trim()))
                        {
                            split[i] = _split.Trim(); i++;
                        }
                    }
                    if (report.ExchangeName == Constants.CFO)
                    {
                        // Futures are matched by name alone, so every contract with that name
                        // matches and only the first one found is used.
                        if (report.OptionType == Constants.C_XX || report.OptionType == Constants.Future)
                        {
                            item = nfScripMaster.Values.Where((script) => script.Name.ToUpper().Equals(report.Symbol.ToUpper())).Select((script) => new MarketWatchItem
                            {
                                Token = script.Token,
                                KSymbol = script.KompanyName,
                                KexType = Constants.C_FO,
                                Expiry = script.Expiry,
                                OptionType = script.OptionType,                                
                                StrikePrice = Convert.ToDecimal(script.StrikePrice),
                                Name = script.Name,
                                LTP = Convert.ToDecimal(script.LTP),
                                FutLTP = Convert.ToDecimal(script.FUTLTP),
                                GainerLoserVal = Convert.ToDecimal(script.GainerLoser),
                                BidIV = Convert.ToDecimal(script.BidIV),
                                IV = Convert.ToDecimal(script.IV)

                            });

                        }
                        else
                        {
                            // Options are matched on name, an option type containing the report's
                            // type, and the strike truncated to an integer; a strike with a
                            // fractional part may match no script.
                            item = nfScripMaster.Values.Where((script) => script.Name.ToUpper().Equals(report.Symbol.ToUpper()) &&
                            script.OptionType.ToUpper().Contains(report.OptionType) &&
                            script.StrikePrice == Convert.ToInt32(report.StrikePrice)).Select((script) =>
                           new MarketWatchItem
                           {
                               Token = script.Token,
                               KSymbol = script.KompanyName,
                               KexType = Constants.C_FO,
                               Expiry = script.Expiry,
                               OptionType = script.OptionType,
                               StrikePrice = Convert.ToDecimal(script.StrikePrice),
                               Name = script.Name,
                               LTP = Convert.ToDecimal(script.LTP),
                               FutLTP = Convert.ToDecimal(script.FUTLTP),
                               GainerLoserVal = Convert.ToDecimal(script.GainerLoser),
                               BidIV = Convert.ToDecimal(script.BidIV),
                               IV = Convert.ToDecimal(script.IV)

                           });
                        }

                        // The query runs lazily, and FirstOrDefault re-runs it on each call; the
                        // master must not change between these calls or the items may differ.
                        if (item.FirstOrDefault() != null)
                        {
                            itemscash.Add(item.FirstOrDefault());
                        }
                    }
                    else
                    {
                        // Currency futures compare names case-sensitively, unlike the other
                        // branches.
                        if (report.OptionType == Constants.FUTCUR)
                        {
                            item = rnScripMaster.Values.Where((script) => script.Name.Equals(report.Symbol) &&
                            script.ExchangeInstrumentType.Equals(Constants.C_FO)).Select((script) => new MarketWatchItem
                            {
                                Token = script.Token,
                                KSymbol = script.KompanyName,
                                KexType = Constants.C_FO,
                                Expiry = script.Expiry,
                                OptionType = script.OptionType,
                                StrikePrice = Convert.ToDecimal(script.StrikePrice),
                                Name = script.Name,
                                LTP = Convert.ToDecimal(script.LTP),
                                FutLTP = Convert.ToDecimal(script.FUTLTP),
                                GainerLoserVal = Convert.ToDecimal(script.GainerLoser),
                                BidIV = Convert.ToDecimal(script.BidIV),
                                IV = Convert.ToDecimal(script.IV)

                            });
                        }
                        else
                        {
                            item = rnScripMaster.Values.Where((script) => script.Name.ToUpper().Equals(report.Symbol.ToUpper()) &&
                            script.OptionType.Contains(report.OptionType) &&
                            Convert.ToInt32(script.StrikePrice) == Convert.ToInt32(report.StrikePrice) &&
                            script.ExchangeInstrumentType.Equals(Constants.CO)).Select((script) => new
                           MarketWatchItem
                           {
                               Token = script.Token,
                               KSymbol = script.KompanyName,
                               KexType = Constants.C_FO,
                               Expiry = script.Expiry,
                               OptionType = script.OptionType,
                               StrikePrice = Convert.ToDecimal(script.StrikePrice),
                               Name = script.Name,
                               LTP = Convert.ToDecimal(script.LTP),
                               FutLTP = Convert.ToDecimal(script.FUTLTP),
                               GainerLoserVal = Convert.ToDecimal(script.GainerLoser),
                               BidIV = Convert.ToDecimal(script.BidIV),
                               IV = Convert.ToDecimal(script.IV)
                           });
                        }

                        if (item.FirstOrDefault() != null)
                        {
                            itemscurrency.Add(item.FirstOrDefault());
                        }
                    }
                    if (item.FirstOrDefault() != null)
                    {
                        // The first report seen for a token wins; later reports for the same token
                        // do not replace it in dm.
                        if (!dm.ContainsKey(Convert.ToInt32(item.FirstOrDefault().Token)))
                        {
                            dm.Add(Convert.ToInt32(item.FirstOrDefault().Token), report);
                        }
                    }
                    #endregion

                    // Keeps the latest manual trade time across all reports for the label.
                    if (DateTime.Compare(report.ManualTradeDate, dateTimeFilter) > 0)
                    {
                        dateTimeFilter = report.ManualTradeDate;
                    }
                };

                // The label is left unchanged when no report had a time later than MinValue.
                if (DateTime.Compare(dateTimeFilter, Convert.ToDateTime(null, Util.GetConvertDateInfo())) != 0)
                {
                    //update the labels only when its not default value
                    if (Thread.CurrentThread == Dispatcher.Thread)
                    {
                        fw.Text = dateTimeFilter.ToString("dd/MM/yyyy" + " " + "HH':'mm':'ss");
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            fw.Text = dateTimeFilter.ToString("dd/MM/yyyy" + " " + "HH':'mm':'ss");
                        }));
                    }
                }

                if (OnGetScripFeed != null)
                {                    
                    // Cash and currency lists are raised as separate events, and only when
                    // non-empty, so subscribers never get an empty list.
                    if (itemscash.Count() > 0)
                    {
                        OnGetScripFeed(this, itemscash);
                    }
                    if (itemscurrency.Count() > 0)
                    {
                        OnGetScripFeed(this, itemscurrency);
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                // Any failure leaves the partly filled dm as it is and raises no OnGetScripFeed event for this
                // call.
                CLogger.LogError("UpdateUndlying()  DataFeed ", ex);
            }
            catch (Exception ex)
            {
                CLogger.LogError("UpdateUndlying()  DataFeed ", ex);
            }
        }

    }
}
