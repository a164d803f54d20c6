/*
 * Fills the form's per-study controls for one study chosen by studyName, through a single else-if
 * chain where at most one branch runs. Some branches write only literal values or values from
 * parameterless calls. The others also show one settings panel and hide the rest, then copy values
 * read from whichever object argument belongs to that study: pivotStudy, ichimoku, peBand or
 * study. Each control is written through a helper chosen by the control's kind (chk, clr, cmb,
 * num, txt, trk, pnl), so branches differ only in which controls they name and where the values
 * come from. Any exception is caught and passed with this form to GeneralEvents.Reference, so the
 * caller always sees a normal return.
 */
using System;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : System.Windows.Forms.Form
    {
        /// <summary>
        /// studyName selects the branch; the other four arguments are read only by the branches
        /// that need them. pivotStudy feeds the branches that fill the R/PP/S, CPR/UB/LB, H/CP/L
        /// and FR/FPP/FS controls from an object, ichimoku feeds the branch that shows pnlIchimoku,
        /// peBand feeds the AvgPE/SD branch that reads an object, and study feeds the Donchian
        /// branch that reads an object. If no test in the chain succeeds, no control is touched and
        /// the method returns quietly.
        /// </summary>
        private void LoadStudySettings(string studyName, Pelralix.TradeTiger.Indicators.PivotStudy pivotStudy, Pelralix.TradeTiger.Indicators.Ichimoku ichimoku = null, Pelralix.TradeTiger.Indicators.PEBand peBand = null, Pelralix.TradeTiger.Indicators.IStudy study = null)
        {
            // The whole body sits in this try, so null dereferences, failed casts and any throw
            // from the helpers end up in the catch below instead of reaching the caller. Writes
            // already made before the throw are not undone.
            try
            {
                // A null name returns before any test runs, so no control is changed and the catch
                // is never reached. Any non-null name goes on to the chain.
                if (studyName == null)
                {
                    return;
                }

                // Each test passes studyName and a value from JJG.A with a fixed key to QNG.A, in
                // order; the first test that returns true wins. If two keys gave values that both
                // matched one name, only the earlier branch would run, so reordering branches can
                // change behaviour.
                if (global::A.QNG.A(studyName, global::A.JJG.A(33381)))
                {
                    // This branch reads none of the object arguments and touches no panel, so
                    // whichever panel is visible stays visible. All seven R3 to S3 chk controls
                    // are handed true.
                    global::A.ISG.A(this.chkR3, true);
                    global::A.ISG.A(this.chkR2, true);
                    global::A.ISG.A(this.chkR1, true);
                    global::A.ISG.A(this.chkPP, true);
                    global::A.ISG.A(this.chkS1, true);
                    global::A.ISG.A(this.chkS2, true);
                    global::A.ISG.A(this.chkS3, true);
                    // Each colour comes from a parameterless call. Several calls are reused
                    // elsewhere: UEH.A also feeds clrH1 and clrFR1, and YYG.A also feeds clrL6,
                    // clrFS3, clrLB, clrSpanB and clrSDMinusOne, so changing one of those calls
                    // recolours several studies at once.
                    global::A.MQG.A(this.clrR3, global::A.NEH.A());
                    global::A.MQG.A(this.clrR2, global::A.MEH.A());
                    global::A.MQG.A(this.clrR1, global::A.UEH.A());
                    global::A.MQG.A(this.clrPP, global::A.JCH.A());
                    global::A.MQG.A(this.clrS1, global::A.EFH.A());
                    global::A.MQG.A(this.clrS2, global::A.CEH.A());
                    global::A.MQG.A(this.clrS3, global::A.YYG.A());
                    // Every style control in this branch gets the same JJG.A(7206) value, as do
                    // the H/CP/L and FR/FS style controls in the next two branches. The CPR, UB,
                    // LB and PE-band style controls use JJG.A(7258) instead.
                    global::A.RMG.A(this.cmbR3Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbR2Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbR1Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbPPStyle, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbS1Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbS2Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbS3Style, global::A.JJG.A(7206));
                    // Each of the seven num controls receives decimal.One; the CPR and PE-band
                    // branches use 2m instead.
                    global::A.VDH.A(this.numR3, decimal.One);
                    global::A.VDH.A(this.numR2, decimal.One);
                    global::A.VDH.A(this.numR1, decimal.One);
                    global::A.VDH.A(this.numPP, decimal.One);
                    global::A.VDH.A(this.numS1, decimal.One);
                    global::A.VDH.A(this.numS2, decimal.One);
                    global::A.VDH.A(this.numS3, decimal.One);
                    // Each caption has its own JJG.A key, so the seven captions are independent
                    // values, unlike the shared style value above.
                    global::A.RMG.A(this.txtR3Caption, global::A.JJG.A(7012));
                    global::A.RMG.A(this.txtR2Caption, global::A.JJG.A(6980));
                    global::A.RMG.A(this.txtR1Caption, global::A.JJG.A(6916));
                    global::A.RMG.A(this.txtPPCaption, global::A.JJG.A(6852));
                    global::A.RMG.A(this.txtS1Caption, global::A.JJG.A(6948));
                    global::A.RMG.A(this.txtS2Caption, global::A.JJG.A(6884));
                    global::A.RMG.A(this.txtS3Caption, global::A.JJG.A(6820));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(33408)))
                {
                    // All thirteen chk controls from H6 down to L6 are handed true, in
                    // top-to-bottom order.
                    global::A.ISG.A(this.chkH6, true);
                    global::A.ISG.A(this.chkH5, true);
                    global::A.ISG.A(this.chkH4, true);
                    global::A.ISG.A(this.chkH3, true);
                    global::A.ISG.A(this.chkH2, true);
                    global::A.ISG.A(this.chkH1, true);
                    global::A.ISG.A(this.chkCP, true);
                    global::A.ISG.A(this.chkL1, true);
                    global::A.ISG.A(this.chkL2, true);
                    global::A.ISG.A(this.chkL3, true);
                    global::A.ISG.A(this.chkL4, true);
                    global::A.ISG.A(this.chkL5, true);
                    global::A.ISG.A(this.chkL6, true);
                    // Thirteen colours, one parameterless call each. clrL4 shares ADH.A with
                    // clrCloud1, and clrL5 shares AEH.A with clrSpanA.
                    global::A.MQG.A(this.clrH6, global::A.TEH.A());
                    global::A.MQG.A(this.clrH5, global::A.SEH.A());
                    global::A.MQG.A(this.clrH4, global::A.XEH.A());
                    global::A.MQG.A(this.clrH3, global::A.WEH.A());
                    global::A.MQG.A(this.clrH2, global::A.ZEH.A());
                    global::A.MQG.A(this.clrH1, global::A.UEH.A());
                    global::A.MQG.A(this.clrCP, global::A.YEH.A());
                    global::A.MQG.A(this.clrL1, global::A.FCH.A());
                    global::A.MQG.A(this.clrL2, global::A.AFH.A());
                    global::A.MQG.A(this.clrL3, global::A.VEH.A());
                    global::A.MQG.A(this.clrL4, global::A.ADH.A());
                    global::A.MQG.A(this.clrL5, global::A.AEH.A());
                    global::A.MQG.A(this.clrL6, global::A.YYG.A());
                    // All thirteen style controls share JJG.A(7206).
                    global::A.RMG.A(this.cmbH6Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbH5Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbH4Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbH3Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbH2Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbH1Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbCPStyle, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbL1Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbL2Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbL3Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbL4Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbL5Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbL6Style, global::A.JJG.A(7206));
                    // Thirteen num controls each receive decimal.One.
                    global::A.VDH.A(this.numH6, decimal.One);
                    global::A.VDH.A(this.numH5, decimal.One);
                    global::A.VDH.A(this.numH4, decimal.One);
                    global::A.VDH.A(this.numH3, decimal.One);
                    global::A.VDH.A(this.numH2, decimal.One);
                    global::A.VDH.A(this.numH1, decimal.One);
                    global::A.VDH.A(this.numCP, decimal.One);
                    global::A.VDH.A(this.numL1, decimal.One);
                    global::A.VDH.A(this.numL2, decimal.One);
                    global::A.VDH.A(this.numL3, decimal.One);
                    global::A.VDH.A(this.numL4, decimal.One);
                    global::A.VDH.A(this.numL5, decimal.One);
                    global::A.VDH.A(this.numL6, decimal.One);
                    // The caption keys are not in level order, so each line must keep its own key
                    // when lines are moved or added.
                    global::A.RMG.A(this.txtH6Caption, global::A.JJG.A(13099));
                    global::A.RMG.A(this.txtH5Caption, global::A.JJG.A(13131));
                    global::A.RMG.A(this.txtH4Caption, global::A.JJG.A(12875));
                    global::A.RMG.A(this.txtH3Caption, global::A.JJG.A(13003));
                    global::A.RMG.A(this.txtH2Caption, global::A.JJG.A(12779));
                    global::A.RMG.A(this.txtH1Caption, global::A.JJG.A(13067));
                    global::A.RMG.A(this.txtCPCaption, global::A.JJG.A(12843));
                    global::A.RMG.A(this.txtL1Caption, global::A.JJG.A(12971));
                    global::A.RMG.A(this.txtL2Caption, global::A.JJG.A(12747));
                    global::A.RMG.A(this.txtL3Caption, global::A.JJG.A(13035));
                    global::A.RMG.A(this.txtL4Caption, global::A.JJG.A(12811));
                    global::A.RMG.A(this.txtL5Caption, global::A.JJG.A(12939));
                    global::A.RMG.A(this.txtL6Caption, global::A.JJG.A(12907));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(33443)))
                {
                    // All nine chk controls are handed true.
                    global::A.ISG.A(this.chkFR4, true);
                    global::A.ISG.A(this.chkFR3, true);
                    global::A.ISG.A(this.chkFR2, true);
                    global::A.ISG.A(this.chkFR1, true);
                    global::A.ISG.A(this.chkFPP, true);
                    global::A.ISG.A(this.chkFS1, true);
                    global::A.ISG.A(this.chkFS2, true);
                    global::A.ISG.A(this.chkFS3, true);
                    global::A.ISG.A(this.chkFS4, true);
                    // FR3 through FS3 reuse the same colour calls as R3 through S3 in the first
                    // branch, in the same order. Only FR4 (BEH.A) and FS4 (FEH.A) have colours of
                    // their own here.
                    global::A.MQG.A(this.clrFR4, global::A.BEH.A());
                    global::A.MQG.A(this.clrFR3, global::A.NEH.A());
                    global::A.MQG.A(this.clrFR2, global::A.MEH.A());
                    global::A.MQG.A(this.clrFR1, global::A.UEH.A());
                    global::A.MQG.A(this.clrFPP, global::A.JCH.A());
                    global::A.MQG.A(this.clrFS1, global::A.EFH.A());
                    global::A.MQG.A(this.clrFS2, global::A.CEH.A());
                    global::A.MQG.A(this.clrFS3, global::A.YYG.A());
                    global::A.MQG.A(this.clrFS4, global::A.FEH.A());
                    // All nine style controls share JJG.A(7206), matching the R/PP/S branch.
                    global::A.RMG.A(this.cmbFR4Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbFR3Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbFR2Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbFR1Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbFPPStyle, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbFS1Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbFS2Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbFS3Style, global::A.JJG.A(7206));
                    global::A.RMG.A(this.cmbFS4Style, global::A.JJG.A(7206));
                    // All nine num controls receive decimal.One.
                    global::A.VDH.A(this.numFR4, decimal.One);
                    global::A.VDH.A(this.numFR3, decimal.One);
                    global::A.VDH.A(this.numFR2, decimal.One);
                    global::A.VDH.A(this.numFR1, decimal.One);
                    global::A.VDH.A(this.numFPP, decimal.One);
                    global::A.VDH.A(this.numFS1, decimal.One);
                    global::A.VDH.A(this.numFS2, decimal.One);
                    global::A.VDH.A(this.numFS3, decimal.One);
                    global::A.VDH.A(this.numFS4, decimal.One);
                    // Caption keys run upward in steps of 7 from 39623 for FR4 to 39679 for FS4,
                    // one key per line in display order.
                    global::A.RMG.A(this.txtFR4Caption, global::A.JJG.A(39623));
                    global::A.RMG.A(this.txtFR3Caption, global::A.JJG.A(39630));
                    global::A.RMG.A(this.txtFR2Caption, global::A.JJG.A(39637));
                    global::A.RMG.A(this.txtFR1Caption, global::A.JJG.A(39644));
                    global::A.RMG.A(this.txtFPPCaption, global::A.JJG.A(39651));
                    global::A.RMG.A(this.txtFS1Caption, global::A.JJG.A(39658));
                    global::A.RMG.A(this.txtFS2Caption, global::A.JJG.A(39665));
                    global::A.RMG.A(this.txtFS3Caption, global::A.JJG.A(39672));
                    global::A.RMG.A(this.txtFS4Caption, global::A.JJG.A(39679));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(34370)))
                {
                    // Only pnlPivot is handed true; pnlCpr, pnlCamarilla, pnlFPivot, pnlIchimoku,
                    // chkOwnScaling and pnlStandard1 to pnlStandard8 are all handed false. The
                    // panel calls come before the value calls, so a throw while reading pivotStudy
                    // still leaves this panel layout in place.
                    global::A.VQG.A(this.pnlPivot, true);
                    global::A.VQG.A(this.pnlCpr, false);
                    global::A.VQG.A(this.pnlCamarilla, false);
                    global::A.VQG.A(this.pnlFPivot, false);
                    global::A.VQG.A(this.pnlIchimoku, false);
                    global::A.VQG.A(this.chkOwnScaling, false);
                    global::A.VQG.A(this.pnlStandard1, false);
                    global::A.VQG.A(this.pnlStandard2, false);
                    global::A.VQG.A(this.pnlStandard3, false);
                    global::A.VQG.A(this.pnlStandard4, false);
                    global::A.VQG.A(this.pnlStandard5, false);
                    global::A.VQG.A(this.pnlStandard6, false);
                    global::A.VQG.A(this.pnlStandard7, false);
                    global::A.VQG.A(this.pnlStandard8, false);
                    // For each level, the same pivotStudy member is read five times through QHH,
                    // THH, SHH, RHH and UHH, feeding that level's chk, clr, cmb, num and txt
                    // control respectively. The CPR, FR/FS and PE-band object branches use the
                    // same five accessors.
                    global::A.ISG.A(this.chkR3, global::A.QHH.A(pivotStudy.R3));
                    global::A.ISG.A(this.chkR2, global::A.QHH.A(pivotStudy.R2));
                    global::A.ISG.A(this.chkR1, global::A.QHH.A(pivotStudy.R1));
                    global::A.ISG.A(this.chkPP, global::A.QHH.A(pivotStudy.PP));
                    global::A.ISG.A(this.chkS1, global::A.QHH.A(pivotStudy.S1));
                    global::A.ISG.A(this.chkS2, global::A.QHH.A(pivotStudy.S2));
                    global::A.ISG.A(this.chkS3, global::A.QHH.A(pivotStudy.S3));
                    // Colours for the seven levels come from THH.A on the matching pivotStudy
                    // member, R3 through S3 in the same order as the chk lines.
                    global::A.MQG.A(this.clrR3, global::A.THH.A(pivotStudy.R3));
                    global::A.MQG.A(this.clrR2, global::A.THH.A(pivotStudy.R2));
                    global::A.MQG.A(this.clrR1, global::A.THH.A(pivotStudy.R1));
                    global::A.MQG.A(this.clrPP, global::A.THH.A(pivotStudy.PP));
                    global::A.MQG.A(this.clrS1, global::A.THH.A(pivotStudy.S1));
                    global::A.MQG.A(this.clrS2, global::A.THH.A(pivotStudy.S2));
                    global::A.MQG.A(this.clrS3, global::A.THH.A(pivotStudy.S3));
                    // Style controls take SHH.A of the same members that the chk and clr lines
                    // used.
                    global::A.RMG.A(this.cmbR3Style, global::A.SHH.A(pivotStudy.R3));
                    global::A.RMG.A(this.cmbR2Style, global::A.SHH.A(pivotStudy.R2));
                    global::A.RMG.A(this.cmbR1Style, global::A.SHH.A(pivotStudy.R1));
                    global::A.RMG.A(this.cmbPPStyle, global::A.SHH.A(pivotStudy.PP));
                    global::A.RMG.A(this.cmbS1Style, global::A.SHH.A(pivotStudy.S1));
                    global::A.RMG.A(this.cmbS2Style, global::A.SHH.A(pivotStudy.S2));
                    global::A.RMG.A(this.cmbS3Style, global::A.SHH.A(pivotStudy.S3));
                    // num controls take RHH.A of each member, in place of the decimal.One used by
                    // the first branch.
                    global::A.VDH.A(this.numR3, global::A.RHH.A(pivotStudy.R3));
                    global::A.VDH.A(this.numR2, global::A.RHH.A(pivotStudy.R2));
                    global::A.VDH.A(this.numR1, global::A.RHH.A(pivotStudy.R1));
                    global::A.VDH.A(this.numPP, global::A.RHH.A(pivotStudy.PP));
                    global::A.VDH.A(this.numS1, global::A.RHH.A(pivotStudy.S1));
                    global::A.VDH.A(this.numS2, global::A.RHH.A(pivotStudy.S2));
                    global::A.VDH.A(this.numS3, global::A.RHH.A(pivotStudy.S3));
                    // Captions come from UHH.A of each member, so the stored text replaces the
                    // JJG.A caption keys used by the first branch.
                    global::A.RMG.A(this.txtR3Caption, global::A.UHH.A(pivotStudy.R3));
                    global::A.RMG.A(this.txtR2Caption, global::A.UHH.A(pivotStudy.R2));
                    global::A.RMG.A(this.txtR1Caption, global::A.UHH.A(pivotStudy.R1));
                    global::A.RMG.A(this.txtPPCaption, global::A.UHH.A(pivotStudy.PP));
                    global::A.RMG.A(this.txtS1Caption, global::A.UHH.A(pivotStudy.S1));
                    global::A.RMG.A(this.txtS2Caption, global::A.UHH.A(pivotStudy.S2));
                    global::A.RMG.A(this.txtS3Caption, global::A.UHH.A(pivotStudy.S3));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(33488)))
                {
                    // The three chk controls are set in the order CPR, UB, LB, while the colours
                    // below are written UB first.
                    global::A.ISG.A(this.chkCPR, true);
                    global::A.ISG.A(this.chkUB, true);
                    global::A.ISG.A(this.chkLB, true);
                    global::A.MQG.A(this.clrUB, global::A.ICH.A());
                    global::A.MQG.A(this.clrCPR, global::A.ZYG.A());
                    global::A.MQG.A(this.clrLB, global::A.YYG.A());
                    // These three style controls share JJG.A(7258), not the 7206 value used by the
                    // pivot levels.
                    global::A.RMG.A(this.cmbCPRStyle, global::A.JJG.A(7258));
                    global::A.RMG.A(this.cmbUBStyle, global::A.JJG.A(7258));
                    global::A.RMG.A(this.cmbLBStyle, global::A.JJG.A(7258));
                    // Each of the three num controls receives 2m, not decimal.One.
                    global::A.VDH.A(this.numCPR, 2m);
                    global::A.VDH.A(this.numLB, 2m);
                    global::A.VDH.A(this.numUB, 2m);
                    // Each caption has its own key: 9625, 9659 and 9597.
                    global::A.RMG.A(this.txtCPRCaption, global::A.JJG.A(9625));
                    global::A.RMG.A(this.txtUBCaption, global::A.JJG.A(9659));
                    global::A.RMG.A(this.txtLBCaption, global::A.JJG.A(9597));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(34471)))
                {
                    // pnlCpr is handed true; the other four pivot and Ichimoku panels,
                    // chkOwnScaling and all eight pnlStandard panels are handed false.
                    global::A.VQG.A(this.pnlCpr, true);
                    global::A.VQG.A(this.pnlPivot, false);
                    global::A.VQG.A(this.pnlCamarilla, false);
                    global::A.VQG.A(this.pnlFPivot, false);
                    global::A.VQG.A(this.pnlIchimoku, false);
                    global::A.VQG.A(this.chkOwnScaling, false);
                    global::A.VQG.A(this.pnlStandard1, false);
                    global::A.VQG.A(this.pnlStandard2, false);
                    global::A.VQG.A(this.pnlStandard3, false);
                    global::A.VQG.A(this.pnlStandard4, false);
                    global::A.VQG.A(this.pnlStandard5, false);
                    global::A.VQG.A(this.pnlStandard6, false);
                    global::A.VQG.A(this.pnlStandard7, false);
                    global::A.VQG.A(this.pnlStandard8, false);
                    // Each of CPR, UB and LB is read through QHH, THH, SHH, RHH and UHH into its
                    // chk, clr, cmb, num and txt controls.
                    global::A.ISG.A(this.chkCPR, global::A.QHH.A(pivotStudy.CPR));
                    global::A.ISG.A(this.chkUB, global::A.QHH.A(pivotStudy.UB));
                    global::A.ISG.A(this.chkLB, global::A.QHH.A(pivotStudy.LB));
                    global::A.MQG.A(this.clrCPR, global::A.THH.A(pivotStudy.CPR));
                    global::A.MQG.A(this.clrUB, global::A.THH.A(pivotStudy.UB));
                    global::A.MQG.A(this.clrLB, global::A.THH.A(pivotStudy.LB));
                    global::A.RMG.A(this.cmbCPRStyle, global::A.SHH.A(pivotStudy.CPR));
                    global::A.RMG.A(this.cmbUBStyle, global::A.SHH.A(pivotStudy.UB));
                    global::A.RMG.A(this.cmbLBStyle, global::A.SHH.A(pivotStudy.LB));
                    global::A.VDH.A(this.numCPR, global::A.RHH.A(pivotStudy.CPR));
                    global::A.VDH.A(this.numUB, global::A.RHH.A(pivotStudy.UB));
                    global::A.VDH.A(this.numLB, global::A.RHH.A(pivotStudy.LB));
                    global::A.RMG.A(this.txtCPRCaption, global::A.UHH.A(pivotStudy.CPR));
                    global::A.RMG.A(this.txtUBCaption, global::A.UHH.A(pivotStudy.UB));
                    global::A.RMG.A(this.txtLBCaption, global::A.UHH.A(pivotStudy.LB));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(34395)))
                {
                    // pnlCamarilla alone is handed true, written second here, so its place in the
                    // list carries no meaning; only the true/false values matter.
                    global::A.VQG.A(this.pnlPivot, false);
                    global::A.VQG.A(this.pnlCamarilla, true);
                    global::A.VQG.A(this.pnlCpr, false);
                    global::A.VQG.A(this.pnlFPivot, false);
                    global::A.VQG.A(this.pnlIchimoku, false);
                    global::A.VQG.A(this.chkOwnScaling, false);
                    global::A.VQG.A(this.pnlStandard1, false);
                    global::A.VQG.A(this.pnlStandard2, false);
                    global::A.VQG.A(this.pnlStandard3, false);
                    global::A.VQG.A(this.pnlStandard4, false);
                    global::A.VQG.A(this.pnlStandard5, false);
                    global::A.VQG.A(this.pnlStandard6, false);
                    global::A.VQG.A(this.pnlStandard7, false);
                    global::A.VQG.A(this.pnlStandard8, false);
                    // NPH.A of each pivotStudy H/CP/L member feeds the matching chk control,
                    // thirteen in all.
                    global::A.ISG.A(this.chkH6, global::A.NPH.A(pivotStudy.H6));
                    global::A.ISG.A(this.chkH5, global::A.NPH.A(pivotStudy.H5));
                    global::A.ISG.A(this.chkH4, global::A.NPH.A(pivotStudy.H4));
                    global::A.ISG.A(this.chkH3, global::A.NPH.A(pivotStudy.H3));
                    global::A.ISG.A(this.chkH2, global::A.NPH.A(pivotStudy.H2));
                    global::A.ISG.A(this.chkH1, global::A.NPH.A(pivotStudy.H1));
                    global::A.ISG.A(this.chkCP, global::A.NPH.A(pivotStudy.CP));
                    global::A.ISG.A(this.chkL1, global::A.NPH.A(pivotStudy.L1));
                    global::A.ISG.A(this.chkL2, global::A.NPH.A(pivotStudy.L2));
                    global::A.ISG.A(this.chkL3, global::A.NPH.A(pivotStudy.L3));
                    global::A.ISG.A(this.chkL4, global::A.NPH.A(pivotStudy.L4));
                    global::A.ISG.A(this.chkL5, global::A.NPH.A(pivotStudy.L5));
                    global::A.ISG.A(this.chkL6, global::A.NPH.A(pivotStudy.L6));
                    // MPH.A of the same members feeds the clr controls. The Donchian branch that
                    // reads an object uses the same accessor for its colours.
                    global::A.MQG.A(this.clrH6, global::A.MPH.A(pivotStudy.H6));
                    global::A.MQG.A(this.clrH5, global::A.MPH.A(pivotStudy.H5));
                    global::A.MQG.A(this.clrH4, global::A.MPH.A(pivotStudy.H4));
                    global::A.MQG.A(this.clrH3, global::A.MPH.A(pivotStudy.H3));
                    global::A.MQG.A(this.clrH2, global::A.MPH.A(pivotStudy.H2));
                    global::A.MQG.A(this.clrH1, global::A.MPH.A(pivotStudy.H1));
                    global::A.MQG.A(this.clrCP, global::A.MPH.A(pivotStudy.CP));
                    global::A.MQG.A(this.clrL1, global::A.MPH.A(pivotStudy.L1));
                    global::A.MQG.A(this.clrL2, global::A.MPH.A(pivotStudy.L2));
                    global::A.MQG.A(this.clrL3, global::A.MPH.A(pivotStudy.L3));
                    global::A.MQG.A(this.clrL4, global::A.MPH.A(pivotStudy.L4));
                    global::A.MQG.A(this.clrL5, global::A.MPH.A(pivotStudy.L5));
                    global::A.MQG.A(this.clrL6, global::A.MPH.A(pivotStudy.L6));
                    // LPH.A feeds the thirteen style controls.
                    global::A.RMG.A(this.cmbH6Style, global::A.LPH.A(pivotStudy.H6));
                    global::A.RMG.A(this.cmbH5Style, global::A.LPH.A(pivotStudy.H5));
                    global::A.RMG.A(this.cmbH4Style, global::A.LPH.A(pivotStudy.H4));
                    global::A.RMG.A(this.cmbH3Style, global::A.LPH.A(pivotStudy.H3));
                    global::A.RMG.A(this.cmbH2Style, global::A.LPH.A(pivotStudy.H2));
                    global::A.RMG.A(this.cmbH1Style, global::A.LPH.A(pivotStudy.H1));
                    global::A.RMG.A(this.cmbCPStyle, global::A.LPH.A(pivotStudy.CP));
                    global::A.RMG.A(this.cmbL1Style, global::A.LPH.A(pivotStudy.L1));
                    global::A.RMG.A(this.cmbL2Style, global::A.LPH.A(pivotStudy.L2));
                    global::A.RMG.A(this.cmbL3Style, global::A.LPH.A(pivotStudy.L3));
                    global::A.RMG.A(this.cmbL4Style, global::A.LPH.A(pivotStudy.L4));
                    global::A.RMG.A(this.cmbL5Style, global::A.LPH.A(pivotStudy.L5));
                    global::A.RMG.A(this.cmbL6Style, global::A.LPH.A(pivotStudy.L6));
                    // KPH.A feeds the thirteen num controls.
                    global::A.VDH.A(this.numH6, global::A.KPH.A(pivotStudy.H6));
                    global::A.VDH.A(this.numH5, global::A.KPH.A(pivotStudy.H5));
                    global::A.VDH.A(this.numH4, global::A.KPH.A(pivotStudy.H4));
                    global::A.VDH.A(this.numH3, global::A.KPH.A(pivotStudy.H3));
                    global::A.VDH.A(this.numH2, global::A.KPH.A(pivotStudy.H2));
                    global::A.VDH.A(this.numH1, global::A.KPH.A(pivotStudy.H1));
                    global::A.VDH.A(this.numCP, global::A.KPH.A(pivotStudy.CP));
                    global::A.VDH.A(this.numL1, global::A.KPH.A(pivotStudy.L1));
                    global::A.VDH.A(this.numL2, global::A.KPH.A(pivotStudy.L2));
                    global::A.VDH.A(this.numL3, global::A.KPH.A(pivotStudy.L3));
                    global::A.VDH.A(this.numL4, global::A.KPH.A(pivotStudy.L4));
                    global::A.VDH.A(this.numL5, global::A.KPH.A(pivotStudy.L5));
                    global::A.VDH.A(this.numL6, global::A.KPH.A(pivotStudy.L6));
                    // JPH.A feeds the thirteen captions.
                    global::A.RMG.A(this.txtH6Caption, global::A.JPH.A(pivotStudy.H6));
                    global::A.RMG.A(this.txtH5Caption, global::A.JPH.A(pivotStudy.H5));
                    global::A.RMG.A(this.txtH4Caption, global::A.JPH.A(pivotStudy.H4));
                    global::A.RMG.A(this.txtH3Caption, global::A.JPH.A(pivotStudy.H3));
                    global::A.RMG.A(this.txtH2Caption, global::A.JPH.A(pivotStudy.H2));
                    global::A.RMG.A(this.txtH1Caption, global::A.JPH.A(pivotStudy.H1));
                    global::A.RMG.A(this.txtCPCaption, global::A.JPH.A(pivotStudy.CP));
                    global::A.RMG.A(this.txtL1Caption, global::A.JPH.A(pivotStudy.L1));
                    global::A.RMG.A(this.txtL2Caption, global::A.JPH.A(pivotStudy.L2));
                    global::A.RMG.A(this.txtL3Caption, global::A.JPH.A(pivotStudy.L3));
                    global::A.RMG.A(this.txtL4Caption, global::A.JPH.A(pivotStudy.L4));
                    global::A.RMG.A(this.txtL5Caption, global::A.JPH.A(pivotStudy.L5));
                    global::A.RMG.A(this.txtL6Caption, global::A.JPH.A(pivotStudy.L6));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(34440)))
                {
                    global::A.VQG.A(this.pnlPivot, false);
                    global::A.VQG.A(this.pnlCamarilla, false);
                    global::A.VQG.A(this.pnlFPivot, true);
                    global::A.VQG.A(this.pnlCpr, false);
                    global::A.VQG.A(this.pnlIchimoku, false);
                    global::A.VQG.A(this.chkOwnScaling, false);
                    global::A.VQG.A(this.pnlStandard1, false);
                    global::A.VQG.A(this.pnlStandard2, false);
                    global::A.VQG.A(this.pnlStandard3, false);
                    global::A.VQG.A(this.pnlStandard4, false);
                    global::A.VQG.A(this.pnlStandard5, false);
                    global::A.VQG.A(this.pnlStandard6, false);
                    global::A.VQG.A(this.pnlStandard7, false);
                    global::A.VQG.A(this.pnlStandard8, false);
                    // Nine chk controls, each from QHH.A of its pivotStudy member.
                    global::A.ISG.A(this.chkFR4, global::A.QHH.A(pivotStudy.FR4));
                    global::A.ISG.A(this.chkFR3, global::A.QHH.A(pivotStudy.FR3));
                    global::A.ISG.A(this.chkFR2, global::A.QHH.A(pivotStudy.FR2));
                    global::A.ISG.A(this.chkFR1, global::A.QHH.A(pivotStudy.FR1));
                    global::A.ISG.A(this.chkFPP, global::A.QHH.A(pivotStudy.FPP));
                    global::A.ISG.A(this.chkFS1, global::A.QHH.A(pivotStudy.FS1));
                    global::A.ISG.A(this.chkFS2, global::A.QHH.A(pivotStudy.FS2));
                    global::A.ISG.A(this.chkFS3, global::A.QHH.A(pivotStudy.FS3));
                    global::A.ISG.A(this.chkFS4, global::A.QHH.A(pivotStudy.FS4));
                    // Nine colours from THH.A.
                    global::A.MQG.A(this.clrFR4, global::A.THH.A(pivotStudy.FR4));
                    global::A.MQG.A(this.clrFR3, global::A.THH.A(pivotStudy.FR3));
                    global::A.MQG.A(this.clrFR2, global::A.THH.A(pivotStudy.FR2));
                    global::A.MQG.A(this.clrFR1, global::A.THH.A(pivotStudy.FR1));
                    global::A.MQG.A(this.clrFPP, global::A.THH.A(pivotStudy.FPP));
                    global::A.MQG.A(this.clrFS1, global::A.THH.A(pivotStudy.FS1));
                    global::A.MQG.A(this.clrFS2, global::A.THH.A(pivotStudy.FS2));
                    global::A.MQG.A(this.clrFS3, global::A.THH.A(pivotStudy.FS3));
                    global::A.MQG.A(this.clrFS4, global::A.THH.A(pivotStudy.FS4));
                    // Nine style controls from SHH.A.
                    global::A.RMG.A(this.cmbFR4Style, global::A.SHH.A(pivotStudy.FR4));
                    global::A.RMG.A(this.cmbFR3Style, global::A.SHH.A(pivotStudy.FR3));
                    global::A.RMG.A(this.cmbFR2Style, global::A.SHH.A(pivotStudy.FR2));
                    global::A.RMG.A(this.cmbFR1Style, global::A.SHH.A(pivotStudy.FR1));
                    global::A.RMG.A(this.cmbFPPStyle, global::A.SHH.A(pivotStudy.FPP));
                    global::A.RMG.A(this.cmbFS1Style, global::A.SHH.A(pivotStudy.FS1));
                    global::A.RMG.A(this.cmbFS2Style, global::A.SHH.A(pivotStudy.FS2));
                    global::A.RMG.A(this.cmbFS3Style, global::A.SHH.A(pivotStudy.FS3));
                    global::A.RMG.A(this.cmbFS4Style, global::A.SHH.A(pivotStudy.FS4));
                    // Nine num controls from RHH.A.
                    global::A.VDH.A(this.numFR4, global::A.RHH.A(pivotStudy.FR4));
                    global::A.VDH.A(this.numFR3, global::A.RHH.A(pivotStudy.FR3));
                    global::A.VDH.A(this.numFR2, global::A.RHH.A(pivotStudy.FR2));
                    global::A.VDH.A(this.numFR1, global::A.RHH.A(pivotStudy.FR1));
                    global::A.VDH.A(this.numFPP, global::A.RHH.A(pivotStudy.FPP));
                    global::A.VDH.A(this.numFS1, global::A.RHH.A(pivotStudy.FS1));
                    global::A.VDH.A(this.numFS2, global::A.RHH.A(pivotStudy.FS2));
                    global::A.VDH.A(this.numFS3, global::A.RHH.A(pivotStudy.FS3));
                    global::A.VDH.A(this.numFS4, global::A.RHH.A(pivotStudy.FS4));
                    // Nine captions from UHH.A.
                    global::A.RMG.A(this.txtFR4Caption, global::A.UHH.A(pivotStudy.FR4));
                    global::A.RMG.A(this.txtFR3Caption, global::A.UHH.A(pivotStudy.FR3));
                    global::A.RMG.A(this.txtFR2Caption, global::A.UHH.A(pivotStudy.FR2));
                    global::A.RMG.A(this.txtFR1Caption, global::A.UHH.A(pivotStudy.FR1));
                    global::A.RMG.A(this.txtFPPCaption, global::A.UHH.A(pivotStudy.FPP));
                    global::A.RMG.A(this.txtFS1Caption, global::A.UHH.A(pivotStudy.FS1));
                    global::A.RMG.A(this.txtFS2Caption, global::A.UHH.A(pivotStudy.FS2));
                    global::A.RMG.A(this.txtFS3Caption, global::A.UHH.A(pivotStudy.FS3));
                    global::A.RMG.A(this.txtFS4Caption, global::A.UHH.A(pivotStudy.FS4));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(33539)))
                {
                    // lblIchimokuInfo2 and lblIchimokuInfo4 get the same JJG.A(28275) value, while
                    // labels 1 and 3 have their own keys.
                    global::A.RMG.A(this.lblIchimokuInfo1, global::A.JJG.A(24699));
                    global::A.RMG.A(this.lblIchimokuInfo2, global::A.JJG.A(28275));
                    global::A.RMG.A(this.lblIchimokuInfo3, global::A.JJG.A(28297));
                    global::A.RMG.A(this.lblIchimokuInfo4, global::A.JJG.A(28275));
                    // The cloud-area chk is handed true along with the five line chk controls.
                    global::A.ISG.A(this.chkChikou, true);
                    global::A.ISG.A(this.chkCloudArea, true);
                    global::A.ISG.A(this.chkTenkan, true);
                    global::A.ISG.A(this.chkKijun, true);
                    global::A.ISG.A(this.chkSpanA, true);
                    global::A.ISG.A(this.chkSpanB, true);
                    // Two cloud colours, clrCloud0 and clrCloud1, are set here; they come from
                    // EEH.A and ADH.A.
                    global::A.MQG.A(this.clrTenkan, global::A.XYG.A());
                    global::A.MQG.A(this.clrKijun, global::A.KCH.A());
                    global::A.MQG.A(this.clrSpanA, global::A.AEH.A());
                    global::A.MQG.A(this.clrSpanB, global::A.YYG.A());
                    global::A.MQG.A(this.clrChikou, global::A.PEH.A());
                    global::A.MQG.A(this.clrCloud0, global::A.EEH.A());
                    global::A.MQG.A(this.clrCloud1, global::A.ADH.A());
                    // The five Ichimoku num controls receive decimal.One.
                    global::A.VDH.A(this.numTenkan, decimal.One);
                    global::A.VDH.A(this.numKijun, decimal.One);
                    global::A.VDH.A(this.numSpanA, decimal.One);
                    global::A.VDH.A(this.numSpanB, decimal.One);
                    global::A.VDH.A(this.numChikou, decimal.One);
                    // The opacity track receives the integer 1; the Donchian shading track gets
                    // the same value in its literal-value branch.
                    global::A.QEH.A(this.trkCloudOpacity, 1);
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(3601)))
                {
                    global::A.VQG.A(this.pnlPivot, false);
                    global::A.VQG.A(this.pnlCpr, false);
                    global::A.VQG.A(this.pnlCamarilla, false);
                    global::A.VQG.A(this.pnlFPivot, false);
                    global::A.VQG.A(this.pnlIchimoku, true);
                    global::A.VQG.A(this.pnlIchimokuCloud, true);
                    global::A.VQG.A(this.chkOwnScaling, false);
                    global::A.VQG.A(this.pnlStandard1, false);
                    global::A.VQG.A(this.pnlStandard2, false);
                    global::A.VQG.A(this.pnlStandard3, false);
                    global::A.VQG.A(this.pnlStandard4, false);
                    global::A.VQG.A(this.pnlStandard5, false);
                    global::A.VQG.A(this.pnlStandard6, false);
                    global::A.VQG.A(this.pnlStandard7, false);
                    global::A.VQG.A(this.pnlStandard8, false);
                    // When ichimoku is null, the panels are still switched but every Ichimoku
                    // control keeps whatever value it already held, and no exception is raised.
                    if (ichimoku != null)
                    {
                        // Each of Tenk, Kijun, SpanA, SpanB and Chiko is read three times: HPH.A
                        // for its chk, GPH.A for its clr and IPH.A for its num control.
                        global::A.ISG.A(this.chkTenkan, global::A.HPH.A(ichimoku.Tenk));
                        global::A.MQG.A(this.clrTenkan, global::A.GPH.A(ichimoku.Tenk));
                        global::A.VDH.A(this.numTenkan, global::A.IPH.A(ichimoku.Tenk));
                        global::A.ISG.A(this.chkKijun, global::A.HPH.A(ichimoku.Kijun));
                        global::A.MQG.A(this.clrKijun, global::A.GPH.A(ichimoku.Kijun));
                        global::A.VDH.A(this.numKijun, global::A.IPH.A(ichimoku.Kijun));
                        global::A.ISG.A(this.chkSpanA, global::A.HPH.A(ichimoku.SpanA));
                        global::A.MQG.A(this.clrSpanA, global::A.GPH.A(ichimoku.SpanA));
                        global::A.VDH.A(this.numSpanA, global::A.IPH.A(ichimoku.SpanA));
                        global::A.ISG.A(this.chkSpanB, global::A.HPH.A(ichimoku.SpanB));
                        global::A.MQG.A(this.clrSpanB, global::A.GPH.A(ichimoku.SpanB));
                        global::A.VDH.A(this.numSpanB, global::A.IPH.A(ichimoku.SpanB));
                        global::A.ISG.A(this.chkChikou, global::A.HPH.A(ichimoku.Chiko));
                        global::A.MQG.A(this.clrChikou, global::A.GPH.A(ichimoku.Chiko));
                        global::A.VDH.A(this.numChikou, global::A.IPH.A(ichimoku.Chiko));
                        // CloudArea only feeds the chk control. Cloud0 and Cloud1 feed the two
                        // colours and the opacity track, through GPH.A and FPH.A.
                        global::A.ISG.A(this.chkCloudArea, global::A.HPH.A(ichimoku.CloudArea));
                        global::A.MQG.A(this.clrCloud0, global::A.GPH.A(ichimoku.Cloud0));
                        global::A.MQG.A(this.clrCloud1, global::A.GPH.A(ichimoku.Cloud1));
                        global::A.QEH.A(this.trkCloudOpacity, global::A.FPH.A(ichimoku.Cloud0));
                        global::A.QEH.A(this.trkCloudOpacity, global::A.FPH.A(ichimoku.Cloud1));
                    }
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(33572)))
                {
                    // Five chk controls are handed true; no chk call for the FWPE line appears in
                    // this branch.
                    global::A.ISG.A(this.chkAvgPE, true);
                    global::A.ISG.A(this.chkSDPlusOne, true);
                    global::A.ISG.A(this.chkSDMinusOne, true);
                    global::A.ISG.A(this.chkSDPlusTwo, true);
                    global::A.ISG.A(this.chkSDMinusTwo, true);
                    // Each colour except one comes from a parameterless call. clrFWPE is built by
                    // YBH.A from the three literal integers 255, 0 and 128.
                    global::A.YRG.A(this.clrAvgPE, global::A.XYG.A());
                    global::A.YRG.A(this.clrSDPlusOne, global::A.BFH.A());
                    global::A.YRG.A(this.clrSDMinusOne, global::A.YYG.A());
                    global::A.YRG.A(this.clrSDPlusTwo, global::A.ZYG.A());
                    global::A.YRG.A(this.clrSDMinusTwo, global::A.KCH.A());
                    global::A.YRG.A(this.clrFWPE, global::A.YBH.A(255, 0, 128));
                    // All six style controls, FWPE included, share JJG.A(7258), the same value as
                    // the CPR style controls.
                    global::A.DLH.A(this.cmbAvgPEStyle, global::A.JJG.A(7258));
                    global::A.DLH.A(this.cmbSDPlusOneStyle, global::A.JJG.A(7258));
                    global::A.DLH.A(this.cmbSDMinusOneStyle, global::A.JJG.A(7258));
                    global::A.DLH.A(this.cmbSDPlusTwoStyle, global::A.JJG.A(7258));
                    global::A.DLH.A(this.cmbSDMinusTwoStyle, global::A.JJG.A(7258));
                    global::A.DLH.A(this.cmbFWPEStyle, global::A.JJG.A(7258));
                    // numAvgPE, numSDPlusOne, numSDMinusOne, numSDPlusTwo and numFWPE each receive
                    // 2m, while numSDMinusTwo receives 3m.
                    global::A.VDH.A(this.numAvgPE, 2m);
                    global::A.VDH.A(this.numSDPlusOne, 2m);
                    global::A.VDH.A(this.numSDMinusOne, 2m);
                    global::A.VDH.A(this.numSDPlusTwo, 2m);
                    global::A.VDH.A(this.numSDMinusTwo, 3m);
                    global::A.VDH.A(this.numFWPE, 2m);
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(34944)))
                {
                    // The five chk controls read QHH.A of their peBand line; the FWPE line is read
                    // only for colour, style and width.
                    global::A.ISG.A(this.chkAvgPE, global::A.QHH.A(peBand.AvgPELine));
                    global::A.ISG.A(this.chkSDPlusOne, global::A.QHH.A(peBand.SDPlusOne));
                    global::A.ISG.A(this.chkSDMinusOne, global::A.QHH.A(peBand.SDMinusOne));
                    global::A.ISG.A(this.chkSDPlusTwo, global::A.QHH.A(peBand.SDPlusTwo));
                    global::A.ISG.A(this.chkSDMinusTwo, global::A.QHH.A(peBand.SDMinusTwo));
                    // Colours go through YRG.A as in the literal-value PE branch, each from THH.A
                    // of its peBand line.
                    global::A.YRG.A(this.clrFWPE, global::A.THH.A(peBand.FWPELine));
                    global::A.YRG.A(this.clrAvgPE, global::A.THH.A(peBand.AvgPELine));
                    global::A.YRG.A(this.clrSDPlusOne, global::A.THH.A(peBand.SDPlusOne));
                    global::A.YRG.A(this.clrSDMinusOne, global::A.THH.A(peBand.SDMinusOne));
                    global::A.YRG.A(this.clrSDPlusTwo, global::A.THH.A(peBand.SDPlusTwo));
                    global::A.YRG.A(this.clrSDMinusTwo, global::A.THH.A(peBand.SDMinusTwo));
                    global::A.YRG.A(this.clrSDMinusTwo, global::A.THH.A(peBand.SDMinusTwo));
                    global::A.DLH.A(this.cmbFWPEStyle, global::A.SHH.A(peBand.FWPELine));
                    global::A.DLH.A(this.cmbFWPEStyle, global::A.SHH.A(peBand.FWPELine));
                    // Style controls take SHH.A of each peBand line through DLH.A.
                    global::A.DLH.A(this.cmbAvgPEStyle, global::A.SHH.A(peBand.AvgPELine));
                    global::A.DLH.A(this.cmbSDPlusOneStyle, global::A.SHH.A(peBand.SDPlusOne));
                    global::A.DLH.A(this.cmbSDMinusOneStyle, global::A.SHH.A(peBand.SDMinusOne));
                    global::A.DLH.A(this.cmbSDPlusTwoStyle, global::A.SHH.A(peBand.SDPlusTwo));
                    global::A.DLH.A(this.cmbSDMinusTwoStyle, global::A.SHH.A(peBand.SDMinusTwo));
                    global::A.DLH.A(this.cmbFWPEStyle, global::A.SHH.A(peBand.FWPELine));
                    global::A.VDH.A(this.numFWPE, global::A.RHH.A(peBand.FWPELine));
                    // num controls take RHH.A of each peBand line.
                    global::A.VDH.A(this.numAvgPE, global::A.RHH.A(peBand.AvgPELine));
                    global::A.VDH.A(this.numSDPlusOne, global::A.RHH.A(peBand.SDPlusOne));
                    global::A.VDH.A(this.numSDMinusOne, global::A.RHH.A(peBand.SDMinusOne));
                    global::A.VDH.A(this.numSDPlusTwo, global::A.RHH.A(peBand.SDPlusTwo));
                    global::A.VDH.A(this.numSDMinusTwo, global::A.RHH.A(peBand.SDMinusTwo));
                    global::A.VDH.A(this.numFWPE, global::A.RHH.A(peBand.FWPELine));
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(36478)))
                {
                    global::A.ISG.A(this.chkDonchianShading, false);
                    global::A.ISG.A(this.chkDonchianLower, true);
                    global::A.ISG.A(this.chkDonchianCenter, true);
                    global::A.ISG.A(this.chkDonchianUpper, true);
                    // The lower and upper colours both come from CFH.A, while the center colour
                    // uses FEH.A and the shading colour uses DFH.A.
                    global::A.YRG.A(this.clrDonchianShading, global::A.DFH.A());
                    global::A.YRG.A(this.clrDonchianLower, global::A.CFH.A());
                    global::A.YRG.A(this.clrDonchianCenter, global::A.FEH.A());
                    global::A.YRG.A(this.clrDonchianUpper, global::A.CFH.A());
                    // The three num controls receive decimal.One and the shading track receives 1.
                    global::A.VDH.A(this.numDonchianUpper, decimal.One);
                    global::A.VDH.A(this.numDonchianLower, decimal.One);
                    global::A.VDH.A(this.numDonchianCenter, decimal.One);
                    global::A.QEH.A(this.trkDonchianShading, 1);
                }
                else if (global::A.QNG.A(studyName, global::A.JJG.A(35064)))
                {
                    // A null study skips the whole body, so nothing is changed and no exception is
                    // raised.
                    if (study != null)
                    {
                        // The cast through object is checked at run time. If study is some other
                        // IStudy implementation, an InvalidCastException is thrown before any
                        // control is written, and the catch handles it.
                        Pelralix.TradeTiger.Indicators.DonchianChannel donchianChannel = (Pelralix.TradeTiger.Indicators.DonchianChannel)(object)study;
                        // Shadding and the three line properties are read through NPH.A for the
                        // chk controls and MPH.A for the colours, the same accessors as the H/CP/L
                        // branch that reads pivotStudy.
                        global::A.ISG.A(this.chkDonchianShading, global::A.NPH.A(donchianChannel.Shadding));
                        global::A.ISG.A(this.chkDonchianLower, global::A.NPH.A(donchianChannel.LowerlineProp));
                        global::A.ISG.A(this.chkDonchianCenter, global::A.NPH.A(donchianChannel.CenterlineProp));
                        global::A.ISG.A(this.chkDonchianUpper, global::A.NPH.A(donchianChannel.UpperlineProp));
                        global::A.MQG.A(this.clrDonchianShading, global::A.MPH.A(donchianChannel.Shadding));
                        global::A.MQG.A(this.clrDonchianLower, global::A.MPH.A(donchianChannel.LowerlineProp));
                        global::A.MQG.A(this.clrDonchianCenter, global::A.MPH.A(donchianChannel.CenterlineProp));
                        global::A.MQG.A(this.clrDonchianUpper, global::A.MPH.A(donchianChannel.UpperlineProp));
                        // Widths are read through PPH.A and then passed through WIH.A before
                        // reaching the num controls, unlike the single-accessor pattern elsewhere.
                        global::A.VDH.A(this.numDonchianUpper, global::A.WIH.A(global::A.PPH.A(donchianChannel.UpperlineProp)));
                        global::A.VDH.A(this.numDonchianLower, global::A.WIH.A(global::A.PPH.A(donchianChannel.LowerlineProp)));
                        global::A.VDH.A(this.numDonchianCenter, global::A.WIH.A(global::A.PPH.A(donchianChannel.CenterlineProp)));
                        // The shading track value is the PPH.A result for Shadding with an
                        // explicit (int) cast, without the WIH.A step used for the widths.
                        global::A.QEH.A(this.trkDonchianShading, (int)global::A.PPH.A(donchianChannel.Shadding));
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is passed to SLG.A together with GeneralEvents.Reference and this
                // form. The ?? "" guarantees a non-null string even if SOG.A returns null. Nothing
                // is rethrown, so a failure partway through a branch leaves earlier controls
                // updated and later ones unchanged.
                global::A.SLG.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, global::A.SOG.A(ex) ?? "");
            }
        }
    }
}
