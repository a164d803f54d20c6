/*
 * Holds the study form's static name and graph-type checks, its colour-button and close handlers,
 * and the KeyPress handlers that filter keys typed into the form's input boxes. IsIStudy and
 * GetScalling are static and read no form state, so they can be called without a form instance.
 * Each KeyPress handler first passes the key and sender to a Utilities.UserInputManager filter.
 * Three of them, Aroon_KeyPress, AtrValue_KeyPress and Atr_KeyPress, then read the texts of cg,
 * cmbStudy and a sibling text box, and may overturn the filter's result through e.Handled or pass
 * the key on to NumbersOnlyCheck.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        /// <summary>
        /// Answers whether a study name is in a fixed list, using exact, case-sensitive ordinal
        /// string equality. "RSI" returns true, while "rsi" or "RSI " with a trailing space returns
        /// false. A null or empty name matches no branch and falls through to false without
        /// throwing, because string equality with null is defined and simply yields false.
        /// </summary>
        public static bool IsIStudy(string studyName)
        {
            // Each branch returns at once, so the chain stops at the first match. The order of the
            // branches changes only how many comparisons run, never the result.
            if (studyName == "1s")
            {
                return true;
            }
            else if (studyName == "Accumulation Distribution")
            {
                return true;
            }
            else if (studyName == "Ad Volume Oscillator")
            {
                return true;
            }
            else if (studyName == "Add New Study")
            {
                return true;
            }
            else if (studyName == "Advance Decline")
            {
                return true;
            }
            else if (studyName == "Aroon")
            {
                return true;
            }
            else if (studyName == "Aroon Oscillator")
            {
                return true;
            }
            else if (studyName == "ATR")
            {
                return true;
            }
            else if (studyName == "AveragePriceReversal")
            {
                return true;
            }
            else if (studyName == "Balance Of Power")
            {
                return true;
            }
            else if (studyName == "BB MACD")
            {
                return true;
            }
            else if (studyName == "BBPower")
            {
                return true;
            }
            else if (studyName == "Bollinger Bands")
            {
                return true;
            }
            else if (studyName == "Bollinger Bands %B")
            {
                return true;
            }
            else if (studyName == "Bollinger Bandwidth")
            {
                return true;
            }
            else if (studyName == "Boring Candle")
            {
                return true;
            }
            else if (studyName == "BPPrice")
            {
                return true;
            }
            else if (studyName == "CCI")
            {
                return true;
            }
            else if (studyName == "COG")
            {
                return true;
            }
            else if (studyName == "COP")
            {
                return true;
            }
            else if (studyName == "CrossOver")
            {
                return true;
            }
            else if (studyName == "CV")
            {
                return true;
            }
            else if (studyName == "CumulativeVolume")
            {
                return true;
            }
            else if (studyName == "CurrentDay")
            {
                return true;
            }
            else if (studyName == "CWV")
            {
                return true;
            }
            else if (studyName == "DailyATR")
            {
                return true;
            }
            else if (studyName == "DayPK")
            {
                return true;
            }
            else if (studyName == "DCPADiffOsc")
            {
                return true;
            }
            else if (studyName == "DCPOscillator")
            {
                return true;
            }
            else if (studyName == "DeMark Pivot")
            {
                return true;
            }
            else if (studyName == "Dema")
            {
                return true;
            }
            else if (studyName == "Depth Chart")
            {
                return true;
            }
            else if (studyName == "Detrended Price Oscillator")
            {
                return true;
            }
            else if (studyName == "DonchianChannel")
            {
                return true;
            }
            else if (studyName == "Eight Step Analysis")
            {
                return true;
            }
            else if (studyName == "EMA")
            {
                return true;
            }
            else if (studyName == "Envelope")
            {
                return true;
            }
            else if (studyName == "EOM")
            {
                return true;
            }
            else if (studyName == "ExhaustionCandle")
            {
                return true;
            }
            else if (studyName == "FastStochastic")
            {
                return true;
            }
            else if (studyName == "FourierSeries")
            {
                return true;
            }
            else if (studyName == "FractalsRev")
            {
                return true;
            }
            else if (studyName == "GannFanRev")
            {
                return true;
            }
            else if (studyName == "GannHilo")
            {
                return true;
            }
            else if (studyName == "Haine Bar")
            {
                return true;
            }
            else if (studyName == "HeikinAshi")
            {
                return true;
            }
            else if (studyName == "High Low Pivot Marker")
            {
                return true;
            }
            else if (studyName == "HighLow")
            {
                return true;
            }
            else if (studyName == "HighLowStudy")
            {
                return true;
            }
            else if (studyName == "Ichimoku")
            {
                return true;
            }
            else if (studyName == "IndexVolume")
            {
                return true;
            }
            else if (studyName == "Intraday Intensity Index")
            {
                return true;
            }
            else if (studyName == "IV Indicator")
            {
                return true;
            }
            else if (studyName == "Keltner Channel")
            {
                return true;
            }
            else if (studyName == "LTDiff")
            {
                return true;
            }
            else if (studyName == "LTP Plot")
            {
                return true;
            }
            else if (studyName == "MACD")
            {
                return true;
            }
            else if (studyName == "MarketPlus")
            {
                return true;
            }
            else if (studyName == "Mass Index")
            {
                return true;
            }
            else if (studyName == "MFI")
            {
                return true;
            }
            else if (studyName == "MomentumPriceIndicator")
            {
                return true;
            }
            else if (studyName == "MovingAverageHighLow")
            {
                return true;
            }
            else if (studyName == "Negative Volume Index")
            {
                return true;
            }
            else if (studyName == "NewsAndEvents")
            {
                return true;
            }
            else if (studyName == "OHLC")
            {
                return true;
            }
            else if (studyName == "On Balance Volume")
            {
                return true;
            }
            else if (studyName == "OpenInterest")
            {
                return true;
            }
            else if (studyName == "OptionStrike")
            {
                return true;
            }
            else if (studyName == "PathKorrection")
            {
                return true;
            }
            else if (studyName == "PEBand")
            {
                return true;
            }
            else if (studyName == "PercSupRes")
            {
                return true;
            }
            else if (studyName == "Percentage Oscillator")
            {
                return true;
            }
            else if (studyName == "PFTRX")
            {
                return true;
            }
            else if (studyName == "PFTRY")
            {
                return true;
            }
            else if (studyName == "PivotPoints")
            {
                return true;
            }
            else if (studyName == "PivotSG")
            {
                return true;
            }
            else if (studyName == "PositiveVolumeIndex")
            {
                return true;
            }
            else if (studyName == "ProfitLossSM")
            {
                return true;
            }
            else if (studyName == "PowerDirectionCandle")
            {
                return true;
            }
            else if (studyName == "Price Rate of Change")
            {
                return true;
            }
            else if (studyName == "PriceChannelDesigner")
            {
                return true;
            }
            else if (studyName == "PublicRepository")
            {
                return true;
            }
            else if (studyName == "R3 Sum of Ranges")
            {
                return true;
            }
            else if (studyName == "Rachet")
            {
                return true;
            }
            else if (studyName == "RAFI")
            {
                return true;
            }
            else if (studyName == "RangeStudy")
            {
                return true;
            }
            else if (studyName == "Ranges")
            {
                return true;
            }
            else if (studyName == "ReverseStrikeAnalyser")
            {
                return true;
            }
            else if (studyName == "Running Volume")
            {
                return true;
            }
            else if (studyName == "RSI")
            {
                return true;
            }
            else if (studyName == "Session")
            {
                return true;
            }
            else if (studyName == "Shell Java Study")
            {
                return true;
            }
            else if (studyName == "ShellJavaCandleChart")
            {
                return true;
            }
            else if (studyName == "Slowd & Slow Stochastic")
            {
                return true;
            }
            else if (studyName == "SmartRange")
            {
                return true;
            }
            else if (studyName == "SMAMarineTrend")
            {
                return true;
            }
            else if (studyName == "Spike Line")
            {
                return true;
            }
            else if (studyName == "Standard Deviation")
            {
                return true;
            }
            else if (studyName == "StudyRepository")
            {
                return true;
            }
            else if (studyName == "SuperTrend")
            {
                return true;
            }
            else if (studyName == "SupResMarker")
            {
                return true;
            }
            else if (studyName == "Swing Momentum")
            {
                return true;
            }
            else if (studyName == "T3")
            {
                return true;
            }
            else if (studyName == "TaskForceStudies")
            {
                return true;
            }
            else if (studyName == "TCT")
            {
                return true;
            }
            else if (studyName == "The Boring Candle")
            {
                // Both "Boring Candle" and "The Boring Candle" are accepted. Matching is exact, so
                // every spelling a caller may pass needs its own entry here.
                return true;
            }
            else if (studyName == "Time")
            {
                return true;
            }
            else if (studyName == "TimeSegment")
            {
                return true;
            }
            else if (studyName == "Trix")
            {
                return true;
            }
            else if (studyName == "TZICandle")
            {
                return true;
            }
            else if (studyName == "TZIPlus")
            {
                return true;
            }
            else if (studyName == "ULTOSC")
            {
                return true;
            }
            else if (studyName == "Ultimate Oscillator")
            {
                // "ULTOSC" and "Ultimate Oscillator" are separate entries for the same reason: one
                // does not match the other.
                return true;
            }
            else if (studyName == "Uptick Downtick Volume")
            {
                return true;
            }
            else if (studyName == "Upticks Downticks")
            {
                return true;
            }
            else if (studyName == "VolatilityA")
            {
                return true;
            }
            else if (studyName == "VolatitlityAverageRange")
            {
                // Matches only this exact spelling. A caller passing any other spelling of the
                // name gets false.
                return true;
            }
            else if (studyName == "Volume")
            {
                return true;
            }
            else if (studyName == "VWAP")
            {
                return true;
            }
            else if (studyName == "VWAP-TRADITIONAL")
            {
                return true;
            }
            else if (studyName == "Weighted Close")
            {
                return true;
            }
            else if (studyName == "WMA")
            {
                return true;
            }
            else if (studyName == "WMC")
            {
                return true;
            }
            else if (studyName == "WOP")
            {
                return true;
            }
            else if (studyName == "XLT IV Analysis")
            {
                return true;
            }
            else if (studyName == "XLT Rachet W Union")
            {
                return true;
            }
            else if (studyName == "XLT Single Tango Zone")
            {
                return true;
            }
            else if (studyName == "XLT WM Pivot")
            {
                return true;
            }
            else if (studyName == "XLT Zone Analysis")
            {
                return true;
            }
            else if (studyName == "XLT_LTP")
            {
                return true;
            }
            else if (studyName == "ZigZag")
            {
                return true;
            }
            else if (studyName == "Zigzag HTF")
            {
                return true;
            }
            else if (studyName == "ZZ & Semafor")
            {
                return true;
            }
            else if (studyName == "Gravities")
            {
                // Comes after the alphabetical run but behaves like every other entry, since a
                // branch's position in the chain does not affect the result.
                return true;
            }
            // Reached for any name not listed above, including null, the empty string, and case or
            // spacing variants of listed names.
            return false;
        }
        /// <summary>
        /// Returns false for the 27 graph types named in the condition and true for every other
        /// GraphType value, including any enum value that is not named in that list. For example,
        /// Average or VWAP gives false, while a type absent from the list gives true.
        /// </summary>
        public static bool GetScalling(WinFormChartConstant.GraphType GraphType)
        {
            // The checks are joined with ||, so evaluation stops at the first type that matches
            // and no later comparison runs. Adding a type to this list flips its result from true
            // to false.
            if (GraphType == WinFormChartConstant.GraphType.Average ||
               GraphType == WinFormChartConstant.GraphType.Bollingar ||
               GraphType == WinFormChartConstant.GraphType.Envelope ||
               GraphType == WinFormChartConstant.GraphType.DoubleAverage ||
               GraphType == WinFormChartConstant.GraphType.ParabolicSar ||
               GraphType == WinFormChartConstant.GraphType.AveragePR ||
               GraphType == WinFormChartConstant.GraphType.SuperTrend ||
               GraphType == WinFormChartConstant.GraphType.KeltnerChannel ||
               GraphType == WinFormChartConstant.GraphType.IV ||
               GraphType == WinFormChartConstant.GraphType.ThreeLevelZZSemafor ||
               GraphType == WinFormChartConstant.GraphType.GannHilo ||
               GraphType == WinFormChartConstant.GraphType.HLMarker ||
               GraphType == WinFormChartConstant.GraphType.HeikinAshi ||
               GraphType == WinFormChartConstant.GraphType.BoringCandle ||
               GraphType == WinFormChartConstant.GraphType.DATR ||
               GraphType == WinFormChartConstant.GraphType.PivotStudy ||
               GraphType == WinFormChartConstant.GraphType.RenkoChart ||
               GraphType == WinFormChartConstant.GraphType.XLTZoneAnalysis ||
               GraphType == WinFormChartConstant.GraphType.Ichimoku ||
               GraphType == WinFormChartConstant.GraphType.ExhaustionCandle ||
               GraphType == WinFormChartConstant.GraphType.MovingAverageHighLow ||
               GraphType == WinFormChartConstant.GraphType.DonchianChannel ||
               GraphType == WinFormChartConstant.GraphType.VWAP ||
               GraphType == WinFormChartConstant.GraphType.VWAPTraditional ||
               GraphType == WinFormChartConstant.GraphType.TZICandle ||
               GraphType == WinFormChartConstant.GraphType.TZIPlus ||
               GraphType == WinFormChartConstant.GraphType.OISupportResistance
               )
            {
                return false;
            }
            // Default for every unlisted graph type.
            return true;

        }
        /// <summary>
        /// Sets dy's colour from SelectColor, which is given dy's current colour. When ef is
        /// checked, it then copies the result to dz and et, so all three controls end up with one
        /// colour.
        /// </summary>
        private void btnMaHigh_Click(object sender, EventArgs e)
        {
            dy.BackColor = SelectColor(dy.BackColor);

            // The copy reads dy.BackColor after the assignment above, so dz and et receive the
            // newly chosen value. If these steps were swapped, dz and et would be left one choice
            // behind.
            if (ef.Checked)
            {
                dz.BackColor = dy.BackColor;
                et.BackColor = dy.BackColor;
            }
        }
        /// <summary>
        /// Mirror of btnMaHigh_Click with dz as the source: the pick goes to dz, and with ef
        /// checked dy and et follow it. Either handler therefore syncs all three controls while ef
        /// is checked, and the last one used decides the shared colour.
        /// </summary>
        private void btnMaLow_Click(object sender, EventArgs e)
        {
            dz.BackColor = SelectColor(dz.BackColor);

            // When ef is unchecked, only dz changes and dy and et keep their own colours.
            if (ef.Checked)
            {
                dy.BackColor = dz.BackColor;
                et.BackColor = dz.BackColor;
            }
        }
        /// <summary>
        /// Closes the form through Form.Close, which raises the form's closing events before the
        /// form goes away.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #region new controls keypress event
        /// <summary>
        /// The handlers in this region that make a single call add no logic of their own. They
        /// differ only in which Utilities.UserInputManager filter receives the sender and event
        /// arguments, so moving a handler to another box changes which filter that box gets.
        /// </summary>
        private void StudyLogInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Numeric filter. AvgPriceRev_KeyPress and BBMACD_KeyPress call the same one.
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }
        private void AccDistribution_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The only handler here that calls the decimal filter.
            Utilities.UserInputManager.OnFilterDecimal(sender, e);
        }
        private void AdVol_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        /// <summary>
        /// Same call as AdVol_KeyPress. The controls it is attached to decide which boxes get this
        /// filtering.
        /// </summary>
        private void FrmStudy_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void AvgPriceRev_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }
        private void BalancePower_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void BBMACD_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterNumeric(sender, e);
        }
        private void BBPower_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void Booring_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void Price_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void Cci_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void ComputeInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void CumulInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void CWV_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void DailyAtr_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        /// <summary>
        /// Runs the character filter first and then may override its outcome. Only one of the three
        /// branches runs, and they are tested in order. When cg reads "High Low", the oscillator
        /// checks are skipped even if cmbStudy reads "Aroon Oscillator".
        /// </summary>
        private void Aroon_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
            // The emptiness test reads ql, not sender. So whether a minus is let through depends
            // on ql's text, whichever box raised the key.
            if (cg.Text == "High Low")
            {
                if (ql.Text.Length == 0)
                {
                    if (e.KeyChar == '-')
                    {
                        // Setting Handled to false lets a leading minus through even if the filter
                        // above rejected it. For example, if ql is empty and '-' is typed, the key
                        // is accepted. Once ql holds "5", this block is skipped and the filter's
                        // decision on '-' stands.
                        e.Handled = false;
                    }
                }
            }
            else if (cg.Text == "Aroon Oscillator" || cmbStudy.Text == "Aroon Oscillator")
            {
                // Casts sender to TextBox, so this branch throws InvalidCastException if the
                // handler is attached to any other control type. The arguments 0, -100 and 0 are
                // passed as given to NumbersOnlyCheck, which gets the key after the filter has
                // already run.
                NumbersOnlyCheck((TextBox)sender, e, 0, -100, 0);
            }
            else if (cg.Text == "Percentage Oscillator" || cmbStudy.Text == "Percentage Oscillator")
            {
                // Reached only when cg is not "High Low" and neither cg nor cmbStudy reads "Aroon
                // Oscillator". The same cast rule applies, with the arguments 2, 0 and 1.
                NumbersOnlyCheck((TextBox)sender, e, 2, 0, 1);
            }
        }
        /// <summary>
        /// Same structure as Aroon_KeyPress, but the minus rule is keyed on cg reading "Minimum
        /// Value" and on qn being empty.
        /// </summary>
        private void AtrValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
            if (cg.Text == "Minimum Value")
            {
                if (qn.Text.Length == 0)
                {
                    if (e.KeyChar == '-')
                    {
                        // A minus is allowed only while qn is empty. For example, with qn "" and
                        // '-' typed, Handled becomes false. With qn "12", the filter's result is
                        // kept.
                        e.Handled = false;
                    }
                }
            }
            else if (cg.Text == "Aroon Oscillator" || cmbStudy.Text == "Aroon Oscillator")
            {
                // Checked only when cg is not "Minimum Value". If cg reads "Minimum Value", this
                // branch is skipped even when cmbStudy reads "Aroon Oscillator".
                NumbersOnlyCheck((TextBox)sender, e, 0, -100, 0);
            }
            else if (cg.Text == "Percentage Oscillator" || cmbStudy.Text == "Percentage Oscillator")
            {
                NumbersOnlyCheck((TextBox)sender, e, 2, 0, 1);
            }
        }
        /// <summary>
        /// Same as AtrValue_KeyPress except that the emptiness test reads ql instead of qn. A box
        /// wired here therefore takes a leading minus according to ql's text.
        /// </summary>
        private void Atr_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
            if (cg.Text == "Minimum Value")
            {
                if (ql.Text.Length == 0)
                {
                    if (e.KeyChar == '-')
                    {
                        // Re-allows '-' only while ql is empty. Any other key keeps the decision
                        // made by the character filter above.
                        e.Handled = false;
                    }
                }
            }
            else if (cg.Text == "Aroon Oscillator" || cmbStudy.Text == "Aroon Oscillator")
            {
                NumbersOnlyCheck((TextBox)sender, e, 0, -100, 0);
            }
            else if (cg.Text == "Percentage Oscillator" || cmbStudy.Text == "Percentage Oscillator")
            {
                NumbersOnlyCheck((TextBox)sender, e, 2, 0, 1);
            }
        }
        private void DayPk_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void DcpaDiff_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        private void DcpOsi_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterCharacter(sender, e);
        }
        /// <summary>
        /// The only handler here that calls the alphanumeric filter. The others call the numeric,
        /// decimal or character filter.
        /// </summary>
        private void DeMarkPivot_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterAlphaNumeric(sender, e);
        }
        #endregion
    }
}
