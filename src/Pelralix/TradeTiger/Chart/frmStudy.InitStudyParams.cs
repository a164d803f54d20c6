/*
 * Fills the controls of the study settings form from the stored parameters of one study object, so
 * that opening the dialog shows that study's current settings. The single method picks a branch
 * from the study's name: some branches read named values through the study's string indexer,
 * others cast the study to a concrete indicator type and copy each plot line's value, visibility,
 * line colour and label colour into matching controls. The method only writes to controls and to
 * the form fields strPivotType (read) and currentSelectedInput (written); it computes nothing
 * itself. It has to run after the form's controls exist, and for pivot studies after strPivotType
 * has been set.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : System.Windows.Forms.Form
    {

        /// <summary>
        /// Copies the parameters of study1 into the form's controls. The branch is chosen by the
        /// string from StudyName(), except that any study whose Study() code casts to OI_PROFILE is
        /// treated as "WSR". A name that matches no case leaves every control as it was. The keys
        /// passed to the indexer ("PERIOD", "MAType", "INPUT_ID" and so on) must match the keys the
        /// study stores, so renaming a key on either side breaks this mapping.
        /// </summary>
        public void IniitializeStudyParams(IStudy study1)
        {
            // The name is read first because the OI_PROFILE check below may replace it.
            String strName = study1.StudyName();
            // The override comes before the null check, so an OI_PROFILE study still reaches the
            // "WSR" branch even when StudyName() returns null.
            if ((Constants.StudyType)study1.Study() == Constants.StudyType.OI_PROFILE)
            {
                strName = "WSR";
            }
            // With no name and no OI_PROFILE override, nothing can be matched, so the method
            // returns before touching any control.
            if (strName == null)
            {
                return;
            }
            // The case labels are compared exactly and are case-sensitive: "Pivot" and "Floor" are
            // mixed case, while every other label is upper case.
            switch (strName)
            {
                // The AR study uses the most fields of any indexer-based branch: input, average
                // period and type, the max and min periods, and three boolean options.
                case "AR":
                    // Here the raw indexer object is passed to SelectedItem rather than its string
                    // form, so the selection depends on that object comparing equal to an item in
                    // cmbInput's list.
                    cmbInput.SelectedItem = study1["INPUT_ID"];
                    txtAvgPeriod.Text = Convert.ToString(study1["PERIOD"]);
                    // GetMovingAverageName turns the stored moving-average code into the text
                    // shown in cmbAvgType; the code is first passed through Convert.ToString, so
                    // the stored value can be of any type.
                    cmbAvgType.Text = GetMovingAverageName(Convert.ToString(study1["MAType"]));
                    txtMaxPeriod.Text = Convert.ToString(study1["Max"]);
                    txtMinPeriod.Text = Convert.ToString(study1["Min"]);
                    // These direct (bool) casts unbox the stored values, so each of the three keys
                    // must hold a boxed bool; a null or non-bool value throws here and the
                    // remaining AR fields are not filled.
                    chkOpenPriceAsEntryPrice.Checked = (bool)study1["OPEN_PRICE_AS_ENTRY_PRICE"];
                    chkCurrentCandleAsEntry.Checked = (bool)study1["CURRENT_CANDLE_AS_ENTRY"];
                    chkLookBackCandleRequired.Checked = (bool)study1["LOOK_BACK_CANDLE_REQUIRED"];
                    break;
                // PCR and VOLUME only carry a period, so only the period box is filled and the
                // input and average type controls keep whatever they showed before.
                case "PCR":
                case "VOLUME":
                    txtAvgPeriod.Text = Convert.ToString(study1["PERIOD"]);
                    break;
                case "MOVAVG":
                case "S.D":
                    // Unlike AR and MACD, this branch passes the input as a string, so a string
                    // item in cmbInput is what will match.
                    cmbInput.SelectedItem = Convert.ToString(study1["INPUT_ID"]);
                    txtAvgPeriod.Text = Convert.ToString(study1["PERIOD"]);
                    cmbAvgType.Text = GetMovingAverageName(Convert.ToString(study1["MAType"]));
                    break;
                // MACD writes to its own controls: fast, slow and signal periods plus a separate
                // average-type combo (cmbMacdAvgType) instead of the shared cmbAvgType.
                case "MACD":
                    cmbInput.SelectedItem = study1["INPUT_ID"];
                    fst_period.Text = Convert.ToString(study1["FAST PERIOD"]);
                    cmbMacdAvgType.Text = GetMovingAverageName(Convert.ToString(study1["MACDMAType"]));
                    slw_period.Text = Convert.ToString(study1["SLOWPERIOD"]);
                    signal_period.Text = Convert.ToString(study1["SIGPERIOD"]);
                    break;
                case "BB":
                case "C.V":
                    cmbAvgType.Text = GetMovingAverageName(Convert.ToString(study1["MAType"]));
                    // BB and C.V store their period under "MAPERIOD", not "PERIOD", so they fill
                    // the same period box from a different key.
                    txtAvgPeriod.Text = Convert.ToString(study1["MAPERIOD"]);
                    cmbInput.SelectedItem = Convert.ToString(study1["INPUT_ID"]);
                    break;

                // KAMA has no input or average-type settings here, only its fast, efficiency-ratio
                // and slow periods, each read from a lower-case key.
                case "KAMA":
                    txtFastPeriod.Text = Convert.ToString(study1["fastPeriod"]);
                    txtEfficiencyRatioPeriod.Text = Convert.ToString(study1["erPeriod"]);
                    txtSlowPeriod.Text = Convert.ToString(study1["slowPeriod"]);
                    break;

                case "TEMA":
                case "DEMA":
                    txtAvgPeriod.Text = Convert.ToString(study1["PERIOD"]);
                    cmbAvgType.Text = GetMovingAverageName(Convert.ToString(study1["MAType"]));
                    cmbInput.SelectedItem = Convert.ToString(study1["INPUT_ID"]);
                    // TEMA and DEMA are the only branches that record the chosen input in
                    // currentSelectedInput. They read it back from cmbInput.Text after the
                    // selection, so the field holds what the combo displays and not the raw stored
                    // value.
                    currentSelectedInput = Convert.ToString(cmbInput.Text);
                    break;

                // HA and WSR (including every OI_PROFILE study renamed above) use the separate
                // "days" controls rather than the shared period, average-type and input controls.
                case "HA":
                case "WSR":
                    txtDays.Text = Convert.ToString(study1["PERIOD"]);
                    cmbDaysAvgType.Text = GetMovingAverageName(Convert.ToString(study1["MAType"]));
                    cmbDaysInput.SelectedItem = Convert.ToString(study1["INPUT_ID"]);
                    // Besides filling controls, this branch calls MainMenu.UpdateGraphType with
                    // the study and OI_PROFILE, and it does so for HA studies as well as WSR ones.
                    MainMenu.UpdateGraphType(study1, Constants.StudyType.OI_PROFILE);

                    break;

                case "LINEARREGRESSION":
                    txtAvgPeriod.Text = Convert.ToString(study1["PERIOD"]);
                    cmbInput.SelectedItem = study1["INPUT_ID"];
                    break;

                case "PEBAND":
                    // The three PE band loaders run before the type check, so they run even when
                    // study1 is not a PEBand and the method then returns.
                    LoadPeBandValues();
                    LoadPeBandLevels();
                    LoadPeBandLegend();
                    // Only a real PEBand carries the band lines read below; for any other object
                    // the as-cast gives null and the method returns. Return and break have the
                    // same effect here because nothing follows the switch.
                    PEBand peBand = study1 as PEBand;
                    if (peBand == null)
                    {
                        return;
                    }
                    // Each band line (average PE, plus and minus one and two standard deviations,
                    // forward PE) is copied the same way: its value into a text box, its
                    // visibility into a checkbox, its line colour into a button's BackColor and
                    // its label colour into a label's ForeColor. The forward PE line has no
                    // visibility checkbox.
                    txtAvgPeRatio.Text = Convert.ToString(peBand.AvgPELine.Value);
                    chkAvgPeVisibility.Checked = peBand.AvgPELine.Visibility.Value;
                    button10.BackColor = peBand.AvgPELine.Color.Value;
                    lblAvgPeRatio.ForeColor = peBand.AvgPELine.ForeColor.Value;
                    txtPlusOneSd.Text = Convert.ToString(peBand.SDPlusOne.Value);
                    chkPlusOneVisibility.Checked = peBand.SDPlusOne.Visibility.Value;
                    button7.BackColor = peBand.SDPlusOne.Color.Value;
                    lblPlusOneSd.ForeColor = peBand.SDPlusOne.ForeColor.Value;
                    txtMinusOneSd.Text = Convert.ToString(peBand.SDMinusOne.Value);
                    chkMinusOneVisibility.Checked = peBand.SDMinusOne.Visibility.Value;
                    button1.BackColor = peBand.SDMinusOne.Color.Value;
                    lblMinusOneSd.ForeColor = peBand.SDMinusOne.ForeColor.Value;
                    txtPlusTwoSd.Text = Convert.ToString(peBand.SDPlusTwo.Value);
                    chkPlusTwoVisibility.Checked = peBand.SDPlusTwo.Visibility.Value;
                    button8.BackColor = peBand.SDPlusTwo.Color.Value;
                    lblPlusTwoSd.ForeColor = peBand.SDPlusTwo.ForeColor.Value;
                    txtMinusTwoSd.Text = Convert.ToString(peBand.SDMinusTwo.Value);
                    chkMinusTwoPeVisibility.Checked = peBand.SDMinusTwo.Visibility.Value;
                    button2.BackColor = peBand.SDMinusTwo.Color.Value;
                    lblMinusTwoSd.ForeColor = peBand.SDMinusTwo.ForeColor.Value;
                    button11.BackColor = peBand.FWPELine.Color.Value;
                    txtForwardPeRatio.Text = Convert.ToString(peBand.FWPELine.Value);
                    lblForwardPeRatio.ForeColor = peBand.FWPELine.ForeColor.Value;
                    break;
                // RS has a single option, whether to plot its line, and like the AR flags it must
                // be stored as a boxed bool.
                case "RS":
                    this.chkDisplayLine.Checked = (bool)study1["PLOTLINE"];
                    break;

                case "OI.SRLEVELS":
                    OISupportResistance SRLevels = study1 as OISupportResistance;
                    // Three call levels and three put levels are each copied as label colour, line
                    // colour, value text and visibility. The value goes to a label (lblCallValue1
                    // and so on), so it is displayed but not editable here.
                    txtCallLevel1.ForeColor = SRLevels.Call1.ForeColor.Value;
                    colorCallLevel1.BackColor = SRLevels.Call1.Color.Value;
                    lblCallValue1.Text = Convert.ToString(SRLevels.Call1.Value);
                    chkCallLevel1.Checked = SRLevels.Call1.Visibility.Value;
                    txtCallLevel2.ForeColor = SRLevels.Call2.ForeColor.Value;
                    colorCallLevel2.BackColor = SRLevels.Call2.Color.Value;
                    lblCallValue2.Text = Convert.ToString(SRLevels.Call2.Value);
                    chkCallLInevel2.Checked = SRLevels.Call2.Visibility.Value;
                    txtCallLevel3.ForeColor = SRLevels.Call3.ForeColor.Value;
                    colorCallLevel3.BackColor = SRLevels.Call3.Color.Value;
                    lblCallValue3.Text = Convert.ToString(SRLevels.Call3.Value);
                    chkCallLInevel3.Checked = SRLevels.Call3.Visibility.Value;
                    txtPutLevel1.ForeColor = SRLevels.Put1.ForeColor.Value;
                    colorPutLevel1.BackColor = SRLevels.Put1.Color.Value;
                    lblPutValue1.Text = Convert.ToString(SRLevels.Put1.Value);
                    chkputLevel1.Checked = SRLevels.Put1.Visibility.Value;
                    txtPutLevel2.ForeColor = SRLevels.Put2.ForeColor.Value;
                    colorPutLevel2.BackColor = SRLevels.Put2.Color.Value;
                    lblPutValue2.Text = Convert.ToString(SRLevels.Put2.Value);
                    chkPutLevel2.Checked = SRLevels.Put2.Visibility.Value;
                    txtPutLevel3.ForeColor = SRLevels.Put3.ForeColor.Value;
                    colorPutLevel3.BackColor = SRLevels.Put3.Color.Value;
                    lblPutValue3.Text = Convert.ToString(SRLevels.Put3.Value);
                    chkPutLevel3.Checked = SRLevels.Put3.Visibility.Value;
                    break;
                // TrendingOI exposes four lines (total call, total put, their difference and
                // VWAP), and each fills one button, one value label, one text box colour and one
                // checkbox.
                case "TR_OI":
                    TrendingOI TROpenInterest = study1 as TrendingOI;

                    // Every line is read through .Value on its Color, ForeColor and Visibility
                    // members, so each of those must hold a value when the dialog opens.
                    btnCall.BackColor = TROpenInterest.TotalCallLine.Color.Value;
                    lblTotalCallValue.Text = Convert.ToString(TROpenInterest.TotalCallLine.Value);
                    txtCallValue.ForeColor = TROpenInterest.TotalCallLine.ForeColor.Value;
                    chkCall.Checked = TROpenInterest.TotalCallLine.Visibility.Value;


                    btnPut.BackColor = TROpenInterest.TotalPutLine.Color.Value;
                    lblTotalPutValue.Text = Convert.ToString(TROpenInterest.TotalPutLine.Value);
                    txtPutValue.ForeColor = TROpenInterest.TotalPutLine.ForeColor.Value;
                    chkPut.Checked = TROpenInterest.TotalPutLine.Visibility.Value;


                    btnDiff.BackColor = TROpenInterest.DiffLine.Color.Value;
                    lblDiffValue.Text = Convert.ToString(TROpenInterest.DiffLine.Value);
                    txtDiffValue.ForeColor = TROpenInterest.DiffLine.ForeColor.Value;
                    chkDiff.Checked = TROpenInterest.DiffLine.Visibility.Value;


                    btnVwap.BackColor = TROpenInterest.vWapLine.Color.Value;
                    lblVwapValue.Text = Convert.ToString(TROpenInterest.vWapLine.Value);
                    txtVwapValue.ForeColor = TROpenInterest.vWapLine.ForeColor.Value;
                    chkVwap.Checked = TROpenInterest.vWapLine.Visibility.Value;

                    break;
                // "Pivot" and "Floor" share this branch. The direct cast below throws
                // InvalidCastException if study1 is not a PivotStudy, unlike the as-casts used for
                // PEBand, OI.SRLEVELS and TR_OI.
                case "Pivot":
                case "Floor":
                    PivotStudy pivotStudy = (PivotStudy)study1;
                    // The pivot type comes from the form field strPivotType, not from study1, so
                    // that field must be set before this method runs. For example, "Floor" selects
                    // index 0, "Fibonacci" index 1, and any other value, including null, index 2.
                    if (strPivotType == "Floor")
                    {
                        cmbFrp.SelectedIndex = 0;
                    }
                    else if (strPivotType == "Fibonacci")
                    {
                        cmbFrp.SelectedIndex = 1;
                    }
                    else
                    {
                        // After index 2 is selected, cmbFrp.Text will match neither "Floor" nor
                        // "Fibonacci" below, so only the time frame is filled and no level
                        // controls are touched.
                        cmbFrp.SelectedIndex = 2;
                    }

                    // The stored time frame picks a fixed position in cmbTimeFrame, so the combo's
                    // items must stay in the order DAY, WEEK, MONTH, YEAR, DAY1, DAY2. For
                    // example, "WEEK" selects index 1 and "DAY2" index 5.
                    string strTimeFrame = Convert.ToString(study1["TIMEFRAME"]);
                    // A time frame that matches no case leaves cmbTimeFrame's selection unchanged,
                    // because there is no default case.
                    switch (strTimeFrame)
                    {
                        case "DAY":
                            cmbTimeFrame.SelectedIndex = 0;
                            break;
                        case "WEEK":
                            cmbTimeFrame.SelectedIndex = 1;
                            break;
                        case "MONTH":
                            cmbTimeFrame.SelectedIndex = 2;
                            break;
                        case "YEAR":
                            cmbTimeFrame.SelectedIndex = 3;
                            break;
                        case "DAY1":
                            cmbTimeFrame.SelectedIndex = 4;
                            break;
                        case "DAY2":
                            cmbTimeFrame.SelectedIndex = 5;
                            break;
                    }
                    // This test reads the combo's displayed text instead of strPivotType, so it
                    // only works if the items at index 0 and 1 are the texts "Floor" and
                    // "Fibonacci". The floor layout fills seven levels: R3, R2, R1, PP, S3, S2 and
                    // S1.
                    if (cmbFrp.Text == "Floor")
                    {
                        cbDispR3.Checked = pivotStudy.R3.Visibility.Value;
                        btnR3.BackColor = pivotStudy.R3.Color.Value;
                        txtPivotR3.Text = Convert.ToString(pivotStudy.R3.Value);
                        lblR3.ForeColor = pivotStudy.R3.ForeColor.Value;
                        cbDispR2.Checked = pivotStudy.R2.Visibility.Value;
                        btnR2.BackColor = pivotStudy.R2.Color.Value;
                        txtPivotR2.Text = Convert.ToString(pivotStudy.R2.Value);
                        lblR2.ForeColor = pivotStudy.R2.ForeColor.Value;
                        cbDispR1.Checked = pivotStudy.R1.Visibility.Value;
                        btnR1.BackColor = pivotStudy.R1.Color.Value;
                        txtPivotR1.Text = Convert.ToString(pivotStudy.R1.Value);
                        lblR1.ForeColor = pivotStudy.R1.ForeColor.Value;
                        cbDispPP.Checked = pivotStudy.PP.Visibility.Value;
                        btnPP.BackColor = pivotStudy.PP.Color.Value;
                        txtPivotPP.Text = Convert.ToString(pivotStudy.PP.Value);
                        lblPP.ForeColor = pivotStudy.PP.ForeColor.Value;
                        cbDispS3.Checked = pivotStudy.S3.Visibility.Value;
                        btnS3.BackColor = pivotStudy.S3.Color.Value;
                        txtPivotS3.Text = Convert.ToString(pivotStudy.S3.Value);
                        lblS3.ForeColor = pivotStudy.S3.ForeColor.Value;
                        cbDispS2.Checked = pivotStudy.S2.Visibility.Value;
                        btnS2.BackColor = pivotStudy.S2.Color.Value;
                        txtPivotS2.Text = Convert.ToString(pivotStudy.S2.Value);
                        lblS2.ForeColor = pivotStudy.S2.ForeColor.Value;
                        cbDispS1.Checked = pivotStudy.S1.Visibility.Value;
                        btnS1.BackColor = pivotStudy.S1.Color.Value;
                        txtPivotS1.Text = Convert.ToString(pivotStudy.S1.Value);
                        lblS1.ForeColor = pivotStudy.S1.ForeColor.Value;
                    }
                    else if (cmbFrp.Text == "Fibonacci")
                    {
                        // The Fibonacci layout fills thirteen levels in this order: H6 down to H1,
                        // then CP, then L1 to L6. Each one follows the same four-control pattern
                        // of visibility, line colour, value text and label colour.
                        cbDispH6.Checked = pivotStudy.H6.Visibility.Value;
                        btnH6.BackColor = pivotStudy.H6.Color.Value;
                        txtPivotH6.Text = Convert.ToString(pivotStudy.H6.Value);
                        lblH6.ForeColor = pivotStudy.H6.ForeColor.Value;
                        cbDispH5.Checked = pivotStudy.H5.Visibility.Value;
                        btnH5.BackColor = pivotStudy.H5.Color.Value;
                        txtPivotH5.Text = Convert.ToString(pivotStudy.H5.Value);
                        lblH5.ForeColor = pivotStudy.H5.ForeColor.Value;
                        cbDispH4.Checked = pivotStudy.H4.Visibility.Value;
                        btnH4.BackColor = pivotStudy.H4.Color.Value;
                        txtPivotH4.Text = Convert.ToString(pivotStudy.H4.Value);
                        lblH4.ForeColor = pivotStudy.H4.ForeColor.Value;
                        cbDispH3.Checked = pivotStudy.H3.Visibility.Value;
                        btnH3.BackColor = pivotStudy.H3.Color.Value;
                        txtPivotH3.Text = Convert.ToString(pivotStudy.H3.Value);
                        lblH3.ForeColor = pivotStudy.H3.ForeColor.Value;
                        cbDispH2.Checked = pivotStudy.H2.Visibility.Value;
                        btnH2.BackColor = pivotStudy.H2.Color.Value;
                        txtPivotH2.Text = Convert.ToString(pivotStudy.H2.Value);
                        lblH2.ForeColor = pivotStudy.H2.ForeColor.Value;
                        cbDispH1.Checked = pivotStudy.H1.Visibility.Value;
                        btnH1.BackColor = pivotStudy.H1.Color.Value;
                        txtPivotH1.Text = Convert.ToString(pivotStudy.H1.Value);
                        lblH1.ForeColor = pivotStudy.H1.ForeColor.Value;
                        cbDispCP.Checked = pivotStudy.CP.Visibility.Value;
                        btnCP.BackColor = pivotStudy.CP.Color.Value;
                        txtPivotCP.Text = Convert.ToString(pivotStudy.CP.Value);
                        lblCP.ForeColor = pivotStudy.CP.ForeColor.Value;
                        cbDispL1.Checked = pivotStudy.L1.Visibility.Value;
                        btnL1.BackColor = pivotStudy.L1.Color.Value;
                        txtPivotL1.Text = Convert.ToString(pivotStudy.L1.Value);
                        lblL1.ForeColor = pivotStudy.L1.ForeColor.Value;
                        cbDispL2.Checked = pivotStudy.L2.Visibility.Value;
                        btnL2.BackColor = pivotStudy.L2.Color.Value;
                        txtPivotL2.Text = Convert.ToString(pivotStudy.L2.Value);
                        lblL2.ForeColor = pivotStudy.L2.ForeColor.Value;
                        cbDispL3.Checked = pivotStudy.L3.Visibility.Value;
                        btnL3.BackColor = pivotStudy.L3.Color.Value;
                        txtPivotL3.Text = Convert.ToString(pivotStudy.L3.Value);
                        lblL3.ForeColor = pivotStudy.L3.ForeColor.Value;
                        cbDispL4.Checked = pivotStudy.L4.Visibility.Value;
                        btnL4.BackColor = pivotStudy.L4.Color.Value;
                        txtPivotL4.Text = Convert.ToString(pivotStudy.L4.Value);
                        lblL4.ForeColor = pivotStudy.L4.ForeColor.Value;
                        cbDispL5.Checked = pivotStudy.L5.Visibility.Value;
                        btnL5.BackColor = pivotStudy.L5.Color.Value;
                        txtPivotL5.Text = Convert.ToString(pivotStudy.L5.Value);
                        lblL5.ForeColor = pivotStudy.L5.ForeColor.Value;
                        cbDispL6.Checked = pivotStudy.L6.Visibility.Value;
                        btnL6.BackColor = pivotStudy.L6.Color.Value;
                        txtPivotL6.Text = Convert.ToString(pivotStudy.L6.Value);
                        lblL6.ForeColor = pivotStudy.L6.ForeColor.Value;
                    }
                    break;
                case "ICHIMOKU":
                    // The cast is needed for the line objects, while the four periods are still
                    // read through the indexer on study1. A non-Ichimoku study under this name
                    // throws InvalidCastException here.
                    Ichimoku Ichimoku1 = (Ichimoku)study1;
                    txtTenkan.Text = Convert.ToString(study1["TENKAN"]);
                    txtKijun.Text = Convert.ToString(study1["KIJUN"]);
                    txtSenkou.Text = Convert.ToString(study1["SENKOU"]);
                    txtChiko.Text = Convert.ToString(study1["CHIKO"]);

                    // Five lines (Tenkan, Kijun, Senkou span A and B, Chiko) each get a colour
                    // button, a show checkbox and a label colour. Their fields are named Tenk,
                    // Kijun, SpanA, SpanB and Chiko on the study.
                    colorTenkan.BackColor = Ichimoku1.Tenk.Color.Value;
                    chkShowTenkan.Checked = Ichimoku1.Tenk.Visibility.Value;
                    lblTenkan.ForeColor = Ichimoku1.Tenk.ForeColor.Value;
                    colorKijun.BackColor = Ichimoku1.Kijun.Color.Value;
                    chkshowKijun.Checked = Ichimoku1.Kijun.Visibility.Value;
                    lblKijun.ForeColor = Ichimoku1.Kijun.ForeColor.Value;
                    colorSenkouA.BackColor = Ichimoku1.SpanA.Color.Value;
                    chkShowSenkoua.Checked = Ichimoku1.SpanA.Visibility.Value;
                    lblSenkouA.ForeColor = Ichimoku1.SpanA.ForeColor.Value;
                    colorSenkouB.BackColor = Ichimoku1.SpanB.Color.Value;
                    chkShowSenkoub.Checked = Ichimoku1.SpanB.Visibility.Value;
                    lblSenkouB.ForeColor = Ichimoku1.SpanB.ForeColor.Value;
                    colorChiko.BackColor = Ichimoku1.Chiko.Color.Value;
                    chkShowChiko.Checked = Ichimoku1.Chiko.Visibility.Value;
                    lblChiko.ForeColor = Ichimoku1.Chiko.ForeColor.Value;
                    // The two cloud colours are shown only as panel backgrounds. Cloud0 goes to
                    // panel1 and Cloud1 to panel2, so swapping the panels swaps the colours the
                    // user edits.
                    panel1.BackColor = Ichimoku1.Cloud0.Color.Value;
                    panel2.BackColor = Ichimoku1.Cloud1.Color.Value;
                    // Cloud visibility is read from CloudArea, a third member separate from the
                    // two members that supply the cloud colours.
                    chkShowCloud.Checked = Ichimoku1.CloudArea.Visibility.Value;
                    break;
            }
        }
    }
}
