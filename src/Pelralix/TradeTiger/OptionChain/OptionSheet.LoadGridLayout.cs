using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using System.Globalization;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketWatch;
using System.Threading;


namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Interaction logic for OptionSheet.xaml
    /// </summary>
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        private void RaiseLtpByOptionSheet(bool isCheckEnable, List<MarketWatchItem> objtwatchItem)
        {
            try
            {
                // The event may be raised from a worker thread, so the call is re-posted to the UI
                // dispatcher before handlers run.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                       new ThreadStart(() => RaiseLtpByOptionSheet(isCheckEnable, objtwatchItem)));
                }
                else if (ev != null)
                {
                    ev(isCheckEnable, objtwatchItem);
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(Constants.common_exception_text, ex);
            }
        }

        public void LoadGridLayout(string layoutPath)
        {
            try
            {
                string folder = Path.Combine(layoutPath, Constants.Layout_Folder);

                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                // With no saved layout file, the grid keeps its default columns.
                if (File.Exists(Path.Combine(folder, Constants.OPTIONCHAIN_GRIDLAYOUT_FILENAME)))
                    grdOptionChain.RestoreLayoutFromXml(Path.Combine(folder, Constants.OPTIONCHAIN_GRIDLAYOUT_FILENAME));

                //show total row
                grdViewOptionChainCall.ShowTotalSummary = true;

                grdViewOptionChainCall.TotalSummaryStyle = grdOptionChain.TryFindResource(Constants.GRIDSTYLE_TOTALSUMMARY_KEY) as Style;

                // Sum summaries are added only when none exist, so a restored layout or a repeated
                // call does not duplicate them. The first two use the decimal format and the third
                // the plain format.
                if (grdOptionChain.TotalSummary.Count == 0)
                {
                    grdOptionChain.TotalSummary.Add(new GridSummaryItem
                    {
                        FieldName = hk.FieldName,
                        SummaryType = DevExpress.Data.SummaryItemType.Sum,
                        DisplayFormat = Constants.GRIDTOTALSUMMARYDECIMALFORMAT
                    });

                    grdOptionChain.TotalSummary.Add(new GridSummaryItem
                    {
                        FieldName = ho.FieldName,
                        SummaryType = DevExpress.Data.SummaryItemType.Sum,
                        DisplayFormat = Constants.GRIDTOTALSUMMARYDECIMALFORMAT
                    });

                    grdOptionChain.TotalSummary.Add(new GridSummaryItem
                    {
                        FieldName = hu.FieldName,
                        SummaryType = DevExpress.Data.SummaryItemType.Sum,
                        DisplayFormat = Constants.GRIDTOTALSUMMARYFORMAT
                    });
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, Constants.common_exception_text + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Estimates implied volatility by repeatedly pricing the option at a trial volatility and
        /// moving the trial value according to whether the model premium is above or below the LTP.
        /// The result is returned multiplied by 100, and 0 is returned when no calculation is made.
        /// </summary>
        public double GetImpliedVolatility(double ltp, string optiontype, string exchg, float strikeprice)
        {
            double VV = 0.0;

            // Returns 0 without pricing when the screen does not need implied volatility.
            if (!IsRequiredtoCalculateImpliedVolatility())
                return VV;

            try
            {
                S = ChainInfo.SpotPrice;
                T = Utils.ConvertToDouble(ChainInfo.DaysToExpiry);

                // A zero spot, zero days to expiry or zero LTP gives no usable input, so 0 is
                // returned.
                if (S == 0 || T == 0 || ltp == 0)
                    return VV;
                double premium = 0;
                double differencePremLTP = 0;
                double smallDifference = 2.0;
                double maxVV = 0.0;
                double prevVV = 0.0;
                double currentMaxVV = 0.0;
                double currentMinVV = 0.0;

                // The search starts at 2.0 and walks up in steps of smallDifference (2.0) while
                // the model premium stays below the LTP, so a first pass at 2.0 that falls short
                // tries 4.0 next.
                VV = smallDifference;
                prevVV = VV;
                // Bounded at 20 passes: whatever estimate remains after the last pass is returned
                // scaled by 100, converged or not.
                for (int count = 0; count < 20; count++)
                {
                    // CalculateOptionPricing takes no volatility argument, so the trial value is
                    // handed over through fh and the premium comes back in fi; these two lines
                    // must stay in this order.
                    fh = VV;
                    fi = CalculateOptionPricing(optiontype, strikeprice);

                    premium = fi;
                    differencePremLTP = ltp - premium;
                    // Early exit only for the NCDEX and NSE currency segments: it fires when the
                    // rounded gap between LTP and model premium is exactly one tick (0.01 after
                    // rounding to 2 places, or 0.0001 after rounding to 4). Other exchanges always
                    // run all 20 passes.
                    if ((exchg.Equals(Constants.EXCHANGE_NCDEX) || exchg.Equals(Constants.EXCHANGE_NCDEXSLBM))
                        && Math.Abs(Math.Round(differencePremLTP, 2)) == 0.01
                        || (exchg.Equals(Constants.EXCHANGE_NSECURRENCY) || exchg.Equals(Constants.EXCHANGE_NSECURRENCYSLBM))
                            && Math.Abs(Math.Round(differencePremLTP, 4)) == 0.0001)
                        return VV * 100;

                    if (ltp > premium)
                    {
                        currentMinVV = VV;
                        maxVV = prevVV;
                        // Once the estimate has moved below an earlier overshoot, bisect toward
                        // that overshoot; otherwise keep stepping upward.
                        if (VV < prevVV && premium < ltp)
                            VV = (VV + maxVV) / 2;
                        else
                            VV = VV + smallDifference;
                    }
                    else if (ltp < premium)
                    {
                        currentMaxVV = currentMinVV;
                        // Model premium above LTP: remember the current value as prevVV and halve
                        // toward currentMinVV, the last value that priced too low.
                        if (VV > currentMinVV && premium > ltp)
                        {
                            prevVV = VV;
                            VV = (VV + currentMaxVV) / 2;

                        }
                        else if (currentMinVV > smallDifference)
                        {
                            currentMinVV = currentMinVV - smallDifference;
                        }

                    }
                }

                return VV * 100;


            }
            catch (Exception ex)
            {

                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(Constants.OptionChainArealabel + " : GetImpliedVolatility", ex);
                // On an exception the last trial value is returned unscaled, unlike the normal
                // exits, which multiply by 100.
                return VV;
            }
        }
    }
}
