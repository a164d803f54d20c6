/*
 * Holds one exchange's action-watch, tick-query and filter settings and merges a saved setting
 * into itself. The constructor creates fresh sub-settings and overwrites the static DOCFHeading
 * titles. ApplySettings merges action-watch, tick-query and filter values. ApplySettingsWithoutTQ
 * skips tick-query values, adds the 52-week flags, and reports exceptions instead of throwing
 * them. Both send filter values through ApplyFilterSettings, which uses IsExchangeNot to skip
 * options for this setting's exchange; most merged flags can only be switched on, and thresholds
 * can only be replaced by positive values.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    [Serializable]
    public class DOCFSetting : INotifyPropertyChanged
    {
        public ActionWatchSettings AWSettings { get; set; }

        public TickQuerySettings TickQuerySettings { get; set; }

        public OCFSetting OCFSettings { get; set; }

        public string Exchange { get; set; }

        /// <summary>
        /// Each new instance starts with default sub-settings; saved values arrive only through a
        /// later call to ApplySettings or ApplySettingsWithoutTQ.
        /// </summary>
        public DOCFSetting(string exchange)
        {
            this.Exchange = exchange;
            this.AWSettings = new ActionWatchSettings();
            this.TickQuerySettings = new TickQuerySettings();
            this.OCFSettings = new OCFSetting();
            this.InitializeHeadings();
        }

        /// <summary>
        /// Writes static DOCFHeading titles, so every construction resets them for all instances,
        /// not just this one, and always to the same literal strings.
        /// </summary>
        private void InitializeHeadings()
        {
            DOCFHeading.ActionWatch.Title.Text = "Heading_ActionCount";
            DOCFHeading.TickQuery.Title.Text = "Heading_Summary";
            DOCFHeading.OCF.Title.Text = "Heading_ScripCount";
        }

        /// <summary>
        /// Merges a saved setting into this one. The source must have non-null AWSettings,
        /// TickQuerySettings and OCFSettings, or a NullReferenceException is thrown.
        /// </summary>
        public void ApplySettings(DOCFSetting stng)
        {
            // Flags merge one way: a true source value sets the target to true, while a false one
            // leaves the target unchanged. A saved setting can therefore switch an option on but
            // never off.
            if (stng.AWSettings.ShowBuyAction)
            {
                this.AWSettings.ShowBuyAction = stng.AWSettings.ShowBuyAction;
            }
            if (stng.AWSettings.ShowSellAction)
            {
                this.AWSettings.ShowSellAction = stng.AWSettings.ShowSellAction;
            }
            // Duration, FromTime and ToTime are copied unconditionally, unlike the flags around
            // them.
            this.TickQuerySettings.Duration = stng.TickQuerySettings.Duration;
            // IsSinceOpen and IsCustomRange are kept mutually exclusive. If the source has both
            // true, the second block wins, leaving IsCustomRange true and IsSinceOpen false; if
            // both are false, the target keeps its own pair.
            if (stng.TickQuerySettings.IsSinceOpen)
            {
                this.TickQuerySettings.IsSinceOpen = stng.TickQuerySettings.IsSinceOpen;
                this.TickQuerySettings.IsCustomRange = false;
            }
            if (stng.TickQuerySettings.IsCustomRange)
            {
                this.TickQuerySettings.IsCustomRange = stng.TickQuerySettings.IsCustomRange;
                this.TickQuerySettings.IsSinceOpen = false;
            }
            if (stng.TickQuerySettings.ShowAllTrades)
            {
                this.TickQuerySettings.ShowAllTrades = stng.TickQuerySettings.ShowAllTrades;
            }
            if (stng.TickQuerySettings.ShowBuyTrades)
            {
                this.TickQuerySettings.ShowBuyTrades = stng.TickQuerySettings.ShowBuyTrades;
            }
            if (stng.TickQuerySettings.ShowSellTrades)
            {
                this.TickQuerySettings.ShowSellTrades = stng.TickQuerySettings.ShowSellTrades;
            }
            this.TickQuerySettings.FromTime = stng.TickQuerySettings.FromTime;
            this.TickQuerySettings.ToTime = stng.TickQuerySettings.ToTime;
            // Filter values go through the exchange-aware helper; the 52-week high and low flags
            // are not merged on this path.
            this.ApplyFilterSettings(stng);
        }

        /// <summary>
        /// Uses the same one-way merge as ApplySettings but skips tick-query values. Any exception,
        /// such as one from a null sub-setting, is reported through GeneralEvents and swallowed, so
        /// steps completed before the failure stay applied.
        /// </summary>
        public void ApplySettingsWithoutTQ(DOCFSetting stng)
        {
            try
            {
                if (stng.AWSettings.ShowBuyAction)
                {
                    this.AWSettings.ShowBuyAction = stng.AWSettings.ShowBuyAction;
                }
                if (stng.AWSettings.ShowSellAction)
                {
                    this.AWSettings.ShowSellAction = stng.AWSettings.ShowSellAction;
                }
                this.ApplyFilterSettings(stng);
                if (stng.OCFSettings.ShowFiftyTwoWeekHigh)
                {
                    this.OCFSettings.ShowFiftyTwoWeekHigh = stng.OCFSettings.ShowFiftyTwoWeekHigh;
                }
                if (stng.OCFSettings.ShowFiftyTwoWeekLow)
                {
                    this.OCFSettings.ShowFiftyTwoWeekLow = stng.OCFSettings.ShowFiftyTwoWeekLow;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, ex.ToString());
            }
        }

        /// <summary>
        /// Returns false as soon as this.Exchange equals one of the enum names by case-sensitive
        /// string comparison, and true otherwise; an empty list or a null Exchange gives true. For
        /// example, Exchange "MCX" with (NCDEX, MCX) returns false, so the guarded options are
        /// skipped.
        /// </summary>
        private bool IsExchangeNot(params Global.Exchange[] exchanges)
        {
            foreach (Global.Exchange exchange in exchanges)
            {
                if (this.Exchange == exchange.ToString())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exclusions are decided by this instance's Exchange, not the source's, so a setting saved
        /// for another exchange still cannot turn on options excluded here.
        /// </summary>
        private void ApplyFilterSettings(DOCFSetting stng)
        {
            OCFSetting source = stng.OCFSettings;
            OCFSetting target = this.OCFSettings;
            // Volume gainers and losers are skipped for NCDEX and MCX.
            if (this.IsExchangeNot(Global.Exchange.NCDEX, Global.Exchange.MCX))
            {
                if (source.ShowVolumeGainers)
                {
                    target.ShowVolumeGainers = source.ShowVolumeGainers;
                }
                if (source.ShowVolumeLosers)
                {
                    target.ShowVolumeLosers = source.ShowVolumeLosers;
                }
            }
            // OI flags are merged only for exchanges outside NSE, BSE, MCX and NCDEX, for example
            // NFO.
            if (this.IsExchangeNot(Global.Exchange.NSE, Global.Exchange.BSE, Global.Exchange.MCX, Global.Exchange.NCDEX))
            {
                if (source.ShowOIGainers)
                {
                    target.ShowOIGainers = source.ShowOIGainers;
                }
                if (source.ShowOILosers)
                {
                    target.ShowOILosers = source.ShowOILosers;
                }
            }
            // Price, breakout, gap-opening and circuit flags are merged for every exchange.
            if (source.ShowPriceGainers)
            {
                target.ShowPriceGainers = source.ShowPriceGainers;
            }
            if (source.ShowPriceLosers)
            {
                target.ShowPriceLosers = source.ShowPriceLosers;
            }
            // Premium and discount apply only when the exchange is neither NSE nor BSE.
            if (this.IsExchangeNot(Global.Exchange.NSE, Global.Exchange.BSE))
            {
                if (source.ShowPremium)
                {
                    target.ShowPremium = source.ShowPremium;
                }
                if (source.ShowDiscount)
                {
                    target.ShowDiscount = source.ShowDiscount;
                }
            }
            if (source.ShowHighBreakout)
            {
                target.ShowHighBreakout = source.ShowHighBreakout;
            }
            if (source.ShowLowBreakout)
            {
                target.ShowLowBreakout = source.ShowLowBreakout;
            }
            if (source.ShowGapOpening)
            {
                target.ShowGapOpening = source.ShowGapOpening;
            }
            // Delivery flags are skipped for NFO, BFO, NCD and BCD.
            if (this.IsExchangeNot(Global.Exchange.NFO, Global.Exchange.BFO, Global.Exchange.NCD, Global.Exchange.BCD))
            {
                if (source.ShowDeliveryGainers)
                {
                    target.ShowDeliveryGainers = source.ShowDeliveryGainers;
                }
                if (source.ShowDeliveryLosers)
                {
                    target.ShowDeliveryLosers = source.ShowDeliveryLosers;
                }
            }
            if (source.ShowUpperCircuit)
            {
                target.ShowUpperCircuit = source.ShowUpperCircuit;
            }
            if (source.ShowLowerCircuit)
            {
                target.ShowLowerCircuit = source.ShowLowerCircuit;
            }
            // The OI thresholds follow the same exchange rule as the OI flags.
            if (this.IsExchangeNot(Global.Exchange.NSE, Global.Exchange.BSE, Global.Exchange.MCX, Global.Exchange.NCDEX))
            {
                // Thresholds are copied only when positive, so a source value of 0 or below keeps
                // the target's current threshold; for example, a source MinOIValue of 0 leaves a
                // target value of 500 at 500.
                if (source.MinOIChangePercent > 0f)
                {
                    target.MinOIChangePercent = source.MinOIChangePercent;
                }
                if (source.MinOIValue > 0f)
                {
                    target.MinOIValue = source.MinOIValue;
                }
            }
            if (this.IsExchangeNot(Global.Exchange.NSE, Global.Exchange.BSE))
            {
                if (source.MinPremiumPercent > 0f)
                {
                    target.MinPremiumPercent = source.MinPremiumPercent;
                }
                if (source.MinDiscountPercent > 0f)
                {
                    target.MinDiscountPercent = source.MinDiscountPercent;
                }
            }
            // Price and volume change thresholds are merged for every exchange.
            if (source.MinPriceChangePercent > 0f)
            {
                target.MinPriceChangePercent = source.MinPriceChangePercent;
            }
            if (source.MinVolumeChangePercent > 0f)
            {
                target.MinVolumeChangePercent = source.MinVolumeChangePercent;
            }
        }

        /// <summary>
        /// A shallow copy: the copy shares this setting's action-watch, tick-query and filter
        /// settings.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone also copies the event's backing delegate, so the copy starts with
            // the same PropertyChanged subscribers. Callers must cast the returned object.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Keeps subscribers out of serialization; a deserialized instance has no handlers until
        /// new ones subscribe.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propName)
        {
            // None of the auto-properties here call this method, so notifications occur only when
            // callers invoke it with a property name.
            bool flag = this.PropertyChanged != null;
            if (flag)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
