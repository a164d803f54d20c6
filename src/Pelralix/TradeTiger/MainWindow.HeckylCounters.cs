/*
 * Builds the main window's flat earnings and news lists from per-key collections, and raises alert
 * flags on quote ticks when news or earnings events arrive. Each event's condition code is turned
 * into a flag kind by GetHeckylStatus. MergeHeckylStatus then folds that kind into the tick's
 * current flag, so flags build up rather than reset. For scrips in the special segment, the BSE
 * counterpart found by scrip code is kept in step: it either gets a copy of the merged flag or,
 * when the scrip name is not found on its own exchange, has the new kind merged onto it directly.
 */
using System;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using HeckylConditionCode = Pelralix.TradeTiger.Global.Constants.HeckylConditionCode;
using HeckylInMW = Pelralix.TradeTiger.Global.Constants.HeckylInMW;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Reads earnings only from the BSE exchange feed. If the read or the flattening throws,
        /// the exception is logged under a fixed code and EarningDataMainWindow keeps its previous
        /// value.
        /// </summary>
        private void Count_Earning_Dic()
        {
            try
            {
                var ex = TradeTigerBusiness.Current.GetFeed.Exchange(Constants.BSE).DicEarningData.Values;
                //all collections are flattened into one list and duplicates are removed with the custom comparer
                EarningDataMainWindow = ex.SelectMany(e => e).ToList().Distinct(new EarningDataEqualityComparer()).ToList();
            }
            catch (Exception)
            {
                TradeTigerCommon.ErrLog("ER123");
            }
        }

        /// <summary>
        /// Both this method and Count_Inactive_News_Dic assign NewsDataMainWindow, so the list
        /// holds whichever store was flattened last; unlike the earnings list, no duplicates are
        /// removed here.
        /// </summary>
        private void Count_News_Dic()
        {
            var va = HeckylDataStore.BCDicNewsData.Values;
            NewsDataMainWindow = va.SelectMany(e => e).ToList();
        }

        private void Count_Inactive_News_Dic()
        {
            var va2 = HeckylDataStore.NCDicNewsData.Values;
            NewsDataMainWindow = va2.SelectMany(e => e).ToList();
        }

        /// <summary>
        /// The tick is looked up by scrip name in the event's own exchange, while its BSE
        /// counterpart is found by mapping the scrip code. Both exchanges are fetched before the
        /// guard below, which returns with no change when the name is empty or contains "$$$".
        /// </summary>
        private void UpdateNewsHeckylStatus(NewsDataStore newsDataStore)
        {
            var Exchange1 = TradeTigerBusiness.Current.GetFeed.Exchange(newsDataStore.ExchangeSegment);
            var BSEExchange = TradeTigerBusiness.Current.GetFeed.Exchange(Constants.BSE);
            if (String.IsNullOrEmpty(newsDataStore.ScripName) || newsDataStore.ScripName.Contains("$$$"))
                return;

            if (Exchange1.DicContent.ContainsKey(newsDataStore.ScripName))
            {
                Tick tick = Ticks.GetroditFromAllTicks(Exchange1.DicContent[newsDataStore.ScripName]);
                MergeHeckylStatus(tick, GetHeckylStatus(newsDataStore.ConditionCode));

                //the same flag is shown on the matching scrip of the second exchange
                if (tick.ExchangeSegment.Contains(Constants.macSpecialSegment))
                {
                    string bseScrip = TradeTigerCommon.GetMappedScrip(Constants.BSE, newsDataStore.ScripCode);
                    if (!String.IsNullOrEmpty(bseScrip) && BSEExchange.DicContent.ContainsKey(bseScrip))
                    {
                        // The BSE tick receives a copy of the already merged flag, so whatever
                        // flag it held before is replaced rather than combined.
                        Ticks.GetroditFromAllTicks(BSEExchange.DicContent[bseScrip]).HeckylInMW = tick.HeckylInMW;
                    }
                }
            }
            else if (newsDataStore.ExchangeSegment.Contains(Constants.macSpecialSegment))
            {
                // The scrip name is not listed on its own exchange, but the event is still shown
                // by merging its kind onto the mapped BSE tick, if that tick exists.
                string bseScrip = TradeTigerCommon.GetMappedScrip(Constants.BSE, newsDataStore.ScripCode);
                if (!String.IsNullOrEmpty(bseScrip) && BSEExchange.DicContent.ContainsKey(bseScrip))
                {
                    Tick bseTick = Ticks.GetroditFromAllTicks(BSEExchange.DicContent[bseScrip]);
                    MergeHeckylStatus(bseTick, GetHeckylStatus(newsDataStore.ConditionCode));
                }
            }
        }

        /// <summary>
        /// Follows the same steps as UpdateNewsHeckylStatus, with the same guard, name lookup and
        /// BSE mapping, but for an earnings event.
        /// </summary>
        private void UpdateEarningHeckylStatus(EarningData earningData)
        {
            var Exchange1 = TradeTigerBusiness.Current.GetFeed.Exchange(earningData.ExchangeSegment);
            var BSEExchange = TradeTigerBusiness.Current.GetFeed.Exchange(Constants.BSE);
            if (String.IsNullOrEmpty(earningData.ScripName) || earningData.ScripName.Contains("$$$"))
                return;

            if (Exchange1.DicContent.ContainsKey(earningData.ScripName))
            {
                Tick tickAtEarningData = Ticks.GetroditFromAllTicks(Exchange1.DicContent[earningData.ScripName]);
                // An earnings alert on a quote found by name is flagged from its condition code,
                // as on the fallback path below.
                MergeHeckylStatus(tickAtEarningData, GetHeckylStatus(earningData.ConditionCode));

                if (tickAtEarningData.ExchangeSegment.Contains(Constants.macSpecialSegment))
                {
                    string bseScrip = TradeTigerCommon.GetMappedScrip(Constants.BSE, earningData.ScripCode);
                    if (!String.IsNullOrEmpty(bseScrip) && BSEExchange.DicContent.ContainsKey(bseScrip))
                    {
                        // As on the news path, the BSE counterpart is overwritten with the merged
                        // flag instead of merged on its own.
                        Ticks.GetroditFromAllTicks(BSEExchange.DicContent[bseScrip]).HeckylInMW = tickAtEarningData.HeckylInMW;
                    }
                }
            }
            else if (earningData.ExchangeSegment.Contains(Constants.macSpecialSegment))
            {
                string bseScrip = TradeTigerCommon.GetMappedScrip(Constants.BSE, earningData.ScripCode);
                if (!String.IsNullOrEmpty(bseScrip) && BSEExchange.DicContent.ContainsKey(bseScrip))
                {
                    Tick bseTick = Ticks.GetroditFromAllTicks(BSEExchange.DicContent[bseScrip]);
                    MergeHeckylStatus(bseTick, GetHeckylStatus(earningData.ConditionCode));
                }
            }
        }

        /// <summary>
        /// Day, week and month highs and lows, plus volume shocker, map to Normal. Iceberg and
        /// Sweeping map to their own kinds, and any other code maps to None. For example, WeekLow
        /// gives Normal and Sweeping gives Sweeping.
        /// </summary>
        private static HeckylInMW GetHeckylStatus(HeckylConditionCode conditionCode)
        {
            HeckylInMW insider = HeckylInMW.None;
            if (conditionCode == HeckylConditionCode.DayHigh
                || conditionCode == HeckylConditionCode.VolumeShocker
                || conditionCode == HeckylConditionCode.MonthLow
                || conditionCode == HeckylConditionCode.MonthHigh
                || conditionCode == HeckylConditionCode.WeekLow
                || conditionCode == HeckylConditionCode.WeekHigh
                || conditionCode == HeckylConditionCode.DayLow)
            {
                insider = HeckylInMW.Normal;
            }

            // Each code matches at most one of these branches, so running this check after the
            // Normal group does not change the result.
            if (conditionCode == HeckylConditionCode.Iceberg)
            {
                insider = HeckylInMW.Iceberg;
            }
            else if (conditionCode == HeckylConditionCode.Sweeping)
            {
                insider = HeckylInMW.Sweeping;
            }
            return insider;
        }

        //a quote keeps every kind of activity it has seen, so flags are combined rather than replaced
        private static void MergeHeckylStatus(Tick tick, HeckylInMW insider)
        {
            // For example, a tick at Normal that receives Sweeping becomes NormalSweeping, and a
            // later Iceberg makes it All. Receiving None or a kind the flag already includes
            // leaves a set flag unchanged. All has no case, so once reached it is never altered.
            switch (tick.HeckylInMW)
            {
                // A tick with no flag takes the incoming kind as it is, which may itself be None.
                case HeckylInMW.None:
                    tick.HeckylInMW = insider;
                    break;
                case HeckylInMW.Normal:
                    if (insider == HeckylInMW.Sweeping)
                        tick.HeckylInMW = HeckylInMW.NormalSweeping;
                    else if (insider == HeckylInMW.Iceberg)
                        tick.HeckylInMW = HeckylInMW.NormalIceberg;
                    break;
                case HeckylInMW.NormalIceberg:
                    if (insider == HeckylInMW.Sweeping)
                        tick.HeckylInMW = HeckylInMW.All;
                    break;
                case HeckylInMW.NormalSweeping:
                    if (insider == HeckylInMW.Iceberg)
                        tick.HeckylInMW = HeckylInMW.All;
                    break;
                case HeckylInMW.Sweeping:
                    if (insider == HeckylInMW.Normal)
                        tick.HeckylInMW = HeckylInMW.NormalSweeping;
                    else if (insider == HeckylInMW.Iceberg)
                        tick.HeckylInMW = HeckylInMW.SweepingIceberg;
                    break;
                case HeckylInMW.SweepingIceberg:
                    if (insider == HeckylInMW.Normal)
                        tick.HeckylInMW = HeckylInMW.All;
                    break;
                case HeckylInMW.Iceberg:
                    if (insider == HeckylInMW.Sweeping)
                        tick.HeckylInMW = HeckylInMW.SweepingIceberg;
                    else if (insider == HeckylInMW.Normal)
                        tick.HeckylInMW = HeckylInMW.NormalIceberg;
                    break;
            }
        }
    }
}
