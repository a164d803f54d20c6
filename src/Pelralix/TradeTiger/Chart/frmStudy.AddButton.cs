/*
 * Turns the study form's selections into chart studies on the GraphContainer returned by
 * ESG.A(this), or reapplies them to a study already on it. The UYG.A test decides which. In the
 * first branch the cmbStudy selection is checked against duplicates, module access and chart type,
 * mapped to a GraphType, and added once for each checked radio button in dl through AYG.A or
 * YXG.A. In the second branch the designer stored under kb is checked again, refreshed, placed
 * through IVG.A, given new pens and logged. One AUF holder (state) carries the container and A, B
 * and C through both branches, and both branches write PE band entries into the static
 * Constants.dicDFTPEBands.
 */
using A;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        /// <summary>
        /// Click handler that also accepts a null sender, in which case cmbStudy's selection is
        /// reset at the very end. Every early return below ends the whole handler, so the
        /// chart-level follow-ups at the tail and the closing call are skipped on those paths. No
        /// exception leaves the method, because the outer catch reports it.
        /// </summary>
        public void stiBAdd_Click(object sender, EventArgs e)
        {
            // state is the one holder whose bgd, A, B and C every per-study holder (BUF.bgf)
            // points back to. A value assigned to state.A, state.B or state.C during one pass of
            // the loops below is what later passes and later calls see.
            frmStudy.AUF state = new frmStudy.AUF();
            try
            {
                // Five new values come from NMG.A. Three are kept in state and two stay local as
                // pen and pen2, which are only set up for EnhancedCandleStick and, for pen,
                // TrendingOI.
                state.A = NMG.A(ZYG.A());
                state.B = NMG.A(YYG.A());
                state.C = NMG.A(XYG.A());
                Pen pen = NMG.A(WYG.A());
                Pen pen2 = NMG.A(VYG.A());
                // A direct cast: if ESG.A returns an object that is not a GraphContainer, the cast
                // throws and the outer catch reports it before anything is added.
                state.bgd = (GraphContainer)ESG.A(this);
                // closeAfterAdd starts true and is cleared only when a PE band message is raised.
                // It is read only at the end of the second branch, where it decides whether
                // GQG.A(this) runs.
                bool closeAfterAdd = true;
                // Both pairs are compared as the numbers RWG.A makes from UNG.A of each field.
                // When the value from wf is larger than the one from we, or the one from wx is
                // larger than the one from ww, the same warning is shown and nothing is added or
                // changed. Equal values pass.
                if (RWG.A(UNG.A(this.wf)) > RWG.A(UNG.A(this.we)))
                {
                    MYG.A(JJG.A(1799), NYG.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return;
                }
                if (RWG.A(UNG.A(this.wx)) > RWG.A(UNG.A(this.ww)))
                {
                    MYG.A(JJG.A(1799), NYG.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    return;
                }
                bool oiSupportAdded = false;
                bool trendingOIAdded = false;
                // A zero result from UYG.A, comparing UNG.A(this) with the 1965 text, selects the
                // branch that builds new graphs. Any other result takes the else branch, which
                // works on the designer already stored under kb.
                if (UYG.A(UNG.A(this), JJG.A(1965)) == 0)
                {
                    // Duplicate guards: each one counts entries in the container that match a
                    // predicate from frmStudy.b.bgh. If any exist while the selected study matches
                    // the given name, the handler returns with no message. By the mapping below,
                    // 1984 is the PEBand name, 2011 the TZICandle name and 2030 the TZIPlus name.
                    if (Enumerable.Count<string>(TYG.A(state.bgd.graphInstContainer), new Func<string, bool>(frmStudy.b.bgh.A)) > 0 && QNG.A(SOG.A(HWG.A(this.cmbStudy)), SOG.A(JJG.A(1984))))
                    {
                        return;
                    }
                    if (Enumerable.Count<string>(TYG.A(state.bgd.graphInstContainer), new Func<string, bool>(frmStudy.b.bgh.B)) > 0 && SMG.A(SOG.A(HWG.A(this.cmbStudy)), SOG.A(JJG.A(2011))))
                    {
                        return;
                    }
                    if (Enumerable.Count<string>(TYG.A(state.bgd.graphInstContainer), new Func<string, bool>(frmStudy.b.bgh.C)) > 0 && SMG.A(SOG.A(HWG.A(this.cmbStudy)), SOG.A(JJG.A(2030))))
                    {
                        return;
                    }
                    // The same kind of guard, run over the designers themselves (VRG.A), for the
                    // names that later map to TrendingOI (2045) and OISupportResistance (2066).
                    if (Enumerable.Count<GraphDesigner>(VRG.A(state.bgd.graphInstContainer), new Func<GraphDesigner, bool>(frmStudy.b.bgh.A)) > 0 && SMG.A(SOG.A(HWG.A(this.cmbStudy)), SOG.A(JJG.A(2045))))
                    {
                        trendingOIAdded = true;
                        return;
                    }
                    if (Enumerable.Count<GraphDesigner>(VRG.A(state.bgd.graphInstContainer), new Func<GraphDesigner, bool>(frmStudy.b.bgh.B)) > 0 && SMG.A(SOG.A(HWG.A(this.cmbStudy)), SOG.A(JJG.A(2066))))
                    {
                        oiSupportAdded = true;
                        return;
                    }
                    // Preparation for OISupportResistance: YWG.A runs on the container, then its
                    // OIDataTimer is switched on through SYG.A. This comes before the B, nug and
                    // nui checks, so it has already happened if one of those checks ends the
                    // click.
                    if (SMG.A(SOG.A(HWG.A(this.cmbStudy)), SOG.A(JJG.A(2066))) && !oiSupportAdded)
                    {
                        YWG.A(state.bgd);
                        SYG.A(state.bgd.OIDataTimer, true);
                    }
                    // Preparation for TrendingOI: RYG.A runs on fd, then DWG.A gets the container,
                    // a key built from the aao selection plus the 2105 text, the filter from
                    // this.A(), and the TSG.A state of aam. The second branch builds the same key
                    // and filter when a TrendingOI designer is edited.
                    if (SMG.A(SOG.A(HWG.A(this.cmbStudy)), SOG.A(JJG.A(2045))) && !trendingOIAdded)
                    {
                        RYG.A(this.fd);
                        string seriesKey = GWG.A(SOG.A(HWG.A(this.aao)), JJG.A(2105));
                        string seriesFilter = this.A();
                        DWG.A(state.bgd, seriesKey, seriesFilter, TSG.A(this.aam));
                    }
                    // Three validators, each given the selected study text; B gets true here and
                    // false in the second branch. A false result from any of them ends the
                    // handler, so nothing below runs.
                    if (!this.B(SOG.A(HWG.A(this.cmbStudy)), true))
                    {
                        return;
                    }
                    if (!this.nug(SOG.A(HWG.A(this.cmbStudy))))
                    {
                        return;
                    }
                    if (!this.nui(SOG.A(HWG.A(this.cmbStudy))))
                    {
                        return;
                    }
                    // The 2122 name is the one mapped to ExhaustionCandle below. It is refused
                    // with a message unless the chart from FTG.A(this) has ChartType.Candle. If
                    // FTG.A(this) is null, the test is skipped and the study may go ahead.
                    if (FTG.A(this) != null && QYG.A(FTG.A(this)) != WinFormChartConstant.ChartType.Candle && SMG.A(SOG.A(HWG.A(this.cmbStudy)), JJG.A(2122)))
                    {
                        OYG.A(JJG.A(2157), NYG.A());
                        return;
                    }
                    // Module gates: the 2250 study needs FuturesTrading in UserInfo.DicModule, and
                    // the 2433 study, mapped to XLTIVAnalysis below, needs EquityTrading. Without
                    // the module a message is shown and nothing is added.
                    if (!PYG.A(UserInfo.DicModule, Constants.eAccessModule.FuturesTrading) && SMG.A(SOG.A(HWG.A(this.cmbStudy)), JJG.A(2250)))
                    {
                        OYG.A(JJG.A(2277), NYG.A());
                        return;
                    }
                    if (!PYG.A(UserInfo.DicModule, Constants.eAccessModule.EquityTrading) && SMG.A(SOG.A(HWG.A(this.cmbStudy)), JJG.A(2433)))
                    {
                        OYG.A(JJG.A(2444), NYG.A());
                        return;
                    }
                    // For the 2646 study (XLTZoneAnalysis), when no tool in lstTools matches the
                    // frmStudy.b.bgh predicate, KVG.A shows the 2681 text. This is only a notice:
                    // the add still goes ahead.
                    if (QNG.A(SOG.A(HWG.A(this.cmbStudy)), JJG.A(2646)) && Enumerable.Count<ITool>(state.bgd.lstTools, new Func<ITool, bool>(frmStudy.b.bgh.A)) == 0)
                    {
                        KVG.A(JJG.A(2681));
                    }
                    // targetIndex chooses which button may be relabelled in the loop. It stays 0
                    // unless the first button's text, after JVG.A, has length 0. In that case it
                    // becomes one less than NRG.A of the designer stored under the 1781 key.
                    // Example: NRG.A returning 3 gives targetIndex 2, so only the button at index
                    // 2 can get the 1781 text.
                    int targetIndex = 0;
                    if (SSG.A(JVG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), 0)))) == 0)
                    {
                        targetIndex = NRG.A(HXG.A(state.bgd.graphInstContainer, JJG.A(1781))) - 1;
                    }
                    // One pass per radio button in dl. Buttons for which TSG.A is false are
                    // skipped, so each remaining button yields at most one graph. The caption and
                    // study name are read from cmbStudy again on every pass.
                    for (int i = 0; i < FSG.A(KQG.B(this.dl)); i++)
                    {
                        if (!TSG.A((RadioButton)HSG.A(KQG.B(this.dl), i)))
                        {
                            continue;
                        }
                        string caption = this.A(SOG.A(HWG.A(this.cmbStudy)), null);
                        // Line is the fallback. A null study name, or one that matches none of the
                        // names below, leaves graphType as Line, which takes the first case of the
                        // pen switch.
                        WinFormChartConstant.GraphType graphType = WinFormChartConstant.GraphType.Line;
                        string studyName = SOG.A(HWG.A(this.cmbStudy));
                        if (studyName != null)
                        {
                            // PEBand needs two more checks. If any chart designer matches the
                            // frmStudy.b.bgh predicate, an information message is shown and the
                            // handler returns. E(false) must also succeed. Either return stops the
                            // remaining buttons as well as this one.
                            if (QNG.A(studyName, JJG.A(1984)))
                            {
                                if (Enumerable.Count<KeyValuePair<string, GraphDesigner>>(FTG.A(this).graphInstContainer, new Func<KeyValuePair<string, GraphDesigner>, bool>(frmStudy.b.bgh.A)) > 0)
                                {
                                    MYG.A(JJG.A(4119), NYG.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                    return;
                                }
                                if (!this.E(false))
                                {
                                    return;
                                }
                                graphType = WinFormChartConstant.GraphType.PEBand;
                            }
                            else if (QNG.A(studyName, JJG.A(2122)))
                            {
                                graphType = WinFormChartConstant.GraphType.ExhaustionCandle;
                            }
                            else if (QNG.A(studyName, JJG.A(2825)))
                            {
                                graphType = WinFormChartConstant.GraphType.Average;
                            }
                            else if (QNG.A(studyName, JJG.A(2832)))
                            {
                                graphType = WinFormChartConstant.GraphType.DoubleAverage;
                            }
                            else if (QNG.A(studyName, JJG.A(2841)) || QNG.A(studyName, JJG.A(2852)))
                            {
                                graphType = WinFormChartConstant.GraphType.Bollingar;
                            }
                            else if (QNG.A(studyName, JJG.A(2861)))
                            {
                                graphType = WinFormChartConstant.GraphType.CompareChart;
                            }
                            else if (QNG.A(studyName, JJG.A(2886)) || QNG.A(studyName, JJG.A(2893)))
                            {
                                graphType = WinFormChartConstant.GraphType.KST;
                            }
                            else if (QNG.A(studyName, JJG.A(2900)))
                            {
                                graphType = WinFormChartConstant.GraphType.MACD;
                            }
                            else if (QNG.A(studyName, JJG.A(2909)))
                            {
                                graphType = WinFormChartConstant.GraphType.MACDHistogram;
                            }
                            else if (QNG.A(studyName, JJG.A(2920)))
                            {
                                graphType = WinFormChartConstant.GraphType.ROC;
                            }
                            else if (QNG.A(studyName, JJG.A(2927)))
                            {
                                graphType = WinFormChartConstant.GraphType.RSI;
                            }
                            else if (QNG.A(studyName, JJG.A(2934)))
                            {
                                graphType = WinFormChartConstant.GraphType.Stochastic;
                            }
                            else if (QNG.A(studyName, JJG.A(2945)))
                            {
                                graphType = WinFormChartConstant.GraphType.ADX;
                            }
                            else if (QNG.A(studyName, JJG.A(2952)) || QNG.A(studyName, JJG.A(2961)))
                            {
                                graphType = WinFormChartConstant.GraphType.ParabolicSar;
                            }
                            else if (QNG.A(studyName, JJG.A(2970)) || QNG.A(studyName, JJG.A(2977)))
                            {
                                graphType = WinFormChartConstant.GraphType.CCI;
                            }
                            else if (QNG.A(studyName, JJG.A(2984)) || QNG.A(studyName, JJG.A(2991)))
                            {
                                graphType = WinFormChartConstant.GraphType.ATR;
                            }
                            else if (QNG.A(studyName, JJG.A(2998)) || QNG.A(studyName, JJG.A(3003)))
                            {
                                graphType = WinFormChartConstant.GraphType.SuperTrend;
                            }
                            else if (QNG.A(studyName, JJG.A(3024)))
                            {
                                graphType = WinFormChartConstant.GraphType.PR;
                            }
                            else if (QNG.A(studyName, JJG.A(2433)) || QNG.A(studyName, JJG.A(3029)))
                            {
                                graphType = WinFormChartConstant.GraphType.XLTIVAnalysis;
                            }
                            else if (QNG.A(studyName, JJG.A(3056)) || QNG.A(studyName, JJG.A(3063)))
                            {
                                graphType = WinFormChartConstant.GraphType.ThreeLevelZZSemafor;
                            }
                            else if (QNG.A(studyName, JJG.A(3102)) || QNG.A(studyName, JJG.A(3113)))
                            {
                                graphType = WinFormChartConstant.GraphType.GannHilo;
                            }
                            else if (QNG.A(studyName, JJG.A(3130)) || QNG.A(studyName, JJG.A(3141)))
                            {
                                graphType = WinFormChartConstant.GraphType.KeltnerChannel;
                            }
                            else if (QNG.A(studyName, JJG.A(3172)))
                            {
                                graphType = WinFormChartConstant.GraphType.BBMACD;
                            }
                            else if (QNG.A(studyName, JJG.A(3185)))
                            {
                                graphType = WinFormChartConstant.GraphType.CMO;
                            }
                            else if (QNG.A(studyName, JJG.A(3192)) || QNG.A(studyName, JJG.A(3199)))
                            {
                                graphType = WinFormChartConstant.GraphType.AGO;
                            }
                            else if (QNG.A(studyName, JJG.A(3206)) || QNG.A(studyName, JJG.A(3217)))
                            {
                                graphType = WinFormChartConstant.GraphType.HLMarker;
                            }
                            else if (QNG.A(studyName, JJG.A(3234)) || QNG.A(studyName, JJG.A(3241)))
                            {
                                graphType = WinFormChartConstant.GraphType.ADV;
                            }
                            else if (QNG.A(studyName, JJG.A(3302)) || QNG.A(studyName, JJG.A(3309)))
                            {
                                graphType = WinFormChartConstant.GraphType.OBV;
                            }
                            else if (QNG.A(studyName, JJG.A(2066)))
                            {
                                graphType = WinFormChartConstant.GraphType.OISupportResistance;
                            }
                            else if (QNG.A(studyName, JJG.A(2045)))
                            {
                                graphType = WinFormChartConstant.GraphType.TrendingOI;
                            }
                            else if (QNG.A(studyName, JJG.A(3340)) || QNG.A(studyName, JJG.A(3347)))
                            {
                                graphType = WinFormChartConstant.GraphType.EOM;
                            }
                            else if (QNG.A(studyName, JJG.A(3380)) || QNG.A(studyName, JJG.A(3387)))
                            {
                                graphType = WinFormChartConstant.GraphType.MFI;
                            }
                            else if (QNG.A(studyName, JJG.A(3420)) || QNG.A(studyName, JJG.A(3427)))
                            {
                                graphType = WinFormChartConstant.GraphType.PVT;
                            }
                            else if (QNG.A(studyName, JJG.A(3460)) || QNG.A(studyName, JJG.A(3471)))
                            {
                                graphType = WinFormChartConstant.GraphType.HeikinAshi;
                            }
                            else if (QNG.A(studyName, JJG.A(3492)) || QNG.A(studyName, JJG.A(3503)))
                            {
                                graphType = WinFormChartConstant.GraphType.BoringCandle;
                            }
                            else if (QNG.A(studyName, JJG.A(3528)))
                            {
                                graphType = WinFormChartConstant.GraphType.DATR;
                            }
                            else if (QNG.A(studyName, JJG.A(3537)))
                            {
                                graphType = WinFormChartConstant.GraphType.PivotStudy;
                            }
                            else if (QNG.A(studyName, JJG.A(2646)))
                            {
                                graphType = WinFormChartConstant.GraphType.XLTZoneAnalysis;
                            }
                            else if (QNG.A(studyName, JJG.A(2011)))
                            {
                                graphType = WinFormChartConstant.GraphType.TZICandle;
                            }
                            else if (QNG.A(studyName, JJG.A(2030)))
                            {
                                graphType = WinFormChartConstant.GraphType.TZIPlus;
                            }
                            else if (QNG.A(studyName, JJG.A(3558)))
                            {
                                graphType = WinFormChartConstant.GraphType.TrendIndicator;
                            }
                            else if (QNG.A(studyName, JJG.A(3601)))
                            {
                                graphType = WinFormChartConstant.GraphType.Ichimoku;
                            }
                            else if (QNG.A(studyName, JJG.A(3618)))
                            {
                                graphType = WinFormChartConstant.GraphType.Trix;
                            }
                            else if (QNG.A(studyName, JJG.A(3627)) || QNG.A(studyName, JJG.A(3640)))
                            {
                                graphType = WinFormChartConstant.GraphType.MovingAverageHighLow;
                            }
                            else if (QNG.A(studyName, JJG.A(3687)) || QNG.A(studyName, JJG.A(3700)))
                            {
                                graphType = WinFormChartConstant.GraphType.ElderRayBull;
                            }
                            else if (QNG.A(studyName, JJG.A(3741)) || QNG.A(studyName, JJG.A(3754)))
                            {
                                graphType = WinFormChartConstant.GraphType.ElderRayBear;
                            }
                            else if (QNG.A(studyName, JJG.A(3795)))
                            {
                                graphType = WinFormChartConstant.GraphType.Vortex;
                            }
                            else if (QNG.A(studyName, JJG.A(3808)) || QNG.A(studyName, JJG.A(3827)))
                            {
                                graphType = WinFormChartConstant.GraphType.WilliamR;
                            }
                            else if (QNG.A(studyName, JJG.A(3850)) || QNG.A(studyName, JJG.A(3863)))
                            {
                                graphType = WinFormChartConstant.GraphType.UltimateOscillator;
                            }
                            else if (QNG.A(studyName, JJG.A(3902)))
                            {
                                graphType = WinFormChartConstant.GraphType.StochRSI;
                            }
                            else if (QNG.A(studyName, JJG.A(3919)) || QNG.A(studyName, JJG.A(3950)))
                            {
                                graphType = WinFormChartConstant.GraphType.DonchianChannel;
                            }
                            else if (QNG.A(studyName, JJG.A(3983)))
                            {
                                graphType = WinFormChartConstant.GraphType.VWAP;
                            }
                            else if (QNG.A(studyName, JJG.A(3994)))
                            {
                                graphType = WinFormChartConstant.GraphType.VWAPTraditional;
                            }
                            else if (QNG.A(studyName, JJG.A(4005)))
                            {
                                graphType = WinFormChartConstant.GraphType.RohitMomentum;
                            }
                            else if (QNG.A(studyName, JJG.A(4034)))
                            {
                                graphType = WinFormChartConstant.GraphType.RohitLongMomentum;
                            }
                            else if (QNG.A(studyName, JJG.A(4073)))
                            {
                                graphType = WinFormChartConstant.GraphType.RohitShortMomentum;
                            }
                            else if (QNG.A(studyName, JJG.A(4114)))
                            {
                                graphType = WinFormChartConstant.GraphType.OI;
                            }
                        }
                        // Sets colour and width on A, B and C before the add. For the first group
                        // of types, all three get the 255 form of TTG.A and one shared width from
                        // numericUpDownForcom. EnhancedCandleStick sets A and B the same way, but
                        // writes et and eu into the local pen and pen2 instead of C.
                        switch (graphType)
                        {
                            case WinFormChartConstant.GraphType.Line:
                            case WinFormChartConstant.GraphType.Average:
                            case WinFormChartConstant.GraphType.ParabolicSar:
                            case WinFormChartConstant.GraphType.SuperTrend:
                            case WinFormChartConstant.GraphType.Candle:
                            case WinFormChartConstant.GraphType.CandleStick:
                            case WinFormChartConstant.GraphType.RenkoChart:
                                TUG.A(state.A, TTG.A(255, XRG.A(this.dy)));
                                LYG.A(state.A, (float)RTG.A(STG.A(this.numericUpDownForcom)));
                                TUG.A(state.B, TTG.A(255, XRG.A(this.dz)));
                                LYG.A(state.B, (float)RTG.A(STG.A(this.numericUpDownForcom)));
                                TUG.A(state.C, TTG.A(255, XRG.A(this.et)));
                                LYG.A(state.C, (float)RTG.A(STG.A(this.numericUpDownForcom)));
                                break;
                            case WinFormChartConstant.GraphType.EnhancedCandleStick:
                                TUG.A(state.A, TTG.A(255, XRG.A(this.dy)));
                                LYG.A(state.A, (float)RTG.A(STG.A(this.numericUpDownForcom)));
                                TUG.A(state.B, TTG.A(255, XRG.A(this.dz)));
                                LYG.A(state.B, (float)RTG.A(STG.A(this.numericUpDownForcom)));
                                TUG.A(pen, TTG.A(255, XRG.A(this.et)));
                                LYG.A(pen, (float)RTG.A(STG.A(this.numericUpDownForcom)));
                                TUG.A(pen2, TTG.A(255, XRG.A(this.eu)));
                                LYG.A(pen2, (float)RTG.A(STG.A(this.numericUpDownForcom)));
                                break;
                            // Every other type: A, B and C each get 255 or 0 as TTG.A's first
                            // argument, depending on kf, kg and kh in turn, with widths from kc,
                            // ke and kd. Example: kf true and kg false give A the 255 form of dy
                            // at the kc width and B the 0 form of dz at the ke width.
                            default:
                                if (JSG.A(this.kf))
                                {
                                    TUG.A(state.A, TTG.A(255, XRG.A(this.dy)));
                                    LYG.A(state.A, (float)RTG.A(STG.A(this.kc)));
                                }
                                else
                                {
                                    TUG.A(state.A, TTG.A(0, XRG.A(this.dy)));
                                    LYG.A(state.A, (float)RTG.A(STG.A(this.kc)));
                                }
                                if (JSG.A(this.kg))
                                {
                                    TUG.A(state.B, TTG.A(255, XRG.A(this.dz)));
                                    LYG.A(state.B, (float)RTG.A(STG.A(this.ke)));
                                }
                                else
                                {
                                    TUG.A(state.B, TTG.A(0, XRG.A(this.dz)));
                                    LYG.A(state.B, (float)RTG.A(STG.A(this.ke)));
                                }
                                if (JSG.A(this.kh))
                                {
                                    TUG.A(state.C, TTG.A(255, XRG.A(this.et)));
                                    LYG.A(state.C, (float)RTG.A(STG.A(this.kd)));
                                }
                                else
                                {
                                    TUG.A(state.C, TTG.A(0, XRG.A(this.et)));
                                    LYG.A(state.C, (float)RTG.A(STG.A(this.kd)));
                                }
                                break;
                        }
                        // PR goes to KYG.A with ev, eq, the caption, the 4240 study, A, B and the
                        // em and el texts. The continue then skips the rest of this pass,
                        // including the relabelling and the PE band registry.
                        if (graphType == WinFormChartConstant.GraphType.PR)
                        {
                            KYG.A(state.bgd, this.ev, this.eq, caption, BXG.A(this, JJG.A(4240)), state.A, state.B, UNG.A(this.em), UNG.A(this.el), 0);
                            continue;
                        }
                        // Relabelling happens only on the pass where i equals targetIndex, only
                        // when this button's text is empty, and only when ZXG.A(graphType) is
                        // false. Because the text becomes 1781 here, the length test on the next
                        // line then fails, and this button goes to the else branch.
                        if (SSG.A(JVG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), i)))) == 0 && i == targetIndex && !ZXG.A(graphType))
                        {
                            RMG.A((RadioButton)HSG.A(KQG.B(this.dl), i), JJG.A(1781));
                            GSG.A((RadioButton)HSG.A(KQG.B(this.dl), i), JJG.A(1781));
                        }
                        // An empty button text with a type not in this list takes the AYG.A route
                        // with a new IStudy from BXG.A. A non-empty text, or any listed type, goes
                        // to the else branch, which dispatches per type. The listed types always
                        // take the else branch, whatever the text.
                        if (SSG.A(JVG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), i)))) <= 0 && graphType != WinFormChartConstant.GraphType.ExhaustionCandle && graphType != WinFormChartConstant.GraphType.BoringCandle && graphType != WinFormChartConstant.GraphType.XLTZoneAnalysis && graphType != WinFormChartConstant.GraphType.DATR && graphType != WinFormChartConstant.GraphType.PivotStudy && graphType != WinFormChartConstant.GraphType.XLTZoneAnalysis && graphType != WinFormChartConstant.GraphType.DATR && graphType != WinFormChartConstant.GraphType.Ichimoku && graphType != WinFormChartConstant.GraphType.TZICandle && graphType != WinFormChartConstant.GraphType.TZIPlus && graphType != WinFormChartConstant.GraphType.OI && graphType != WinFormChartConstant.GraphType.CompareChart && graphType != WinFormChartConstant.GraphType.OISupportResistance && graphType != WinFormChartConstant.GraphType.TrendingOI)
                        {
                            IStudy study = (IStudy)BXG.A(this, SOG.A(HWG.A(this.cmbStudy)));
                            // The caption is rebuilt from the study. Each SMG.A hit leads to a
                            // GYG.A replacement: 4259 becomes 4272, then 4283 becomes 4290. The
                            // else branch repeats both steps, and the second branch later looks
                            // for 4290 in stored captions.
                            caption = this.A(HYG.A(study), study);
                            if (SMG.A(caption, JJG.A(4259)))
                            {
                                caption = GYG.A(caption, JJG.A(4259), JJG.A(4272));
                            }
                            if (SMG.A(caption, JJG.A(4283)))
                            {
                                caption = GYG.A(caption, JJG.A(4283), JJG.A(4290));
                            }
                            // scripKey, from JYG.A(FTG.A(this)), keys the static
                            // Constants.dicDFTPEBands, which every form instance shares. The outer
                            // test passes whenever study is non-null or the key is already
                            // present. The StudyType test below limits the work to PEBand studies.
                            string scripKey = JYG.A(FTG.A(this));
                            if ((study != null && !Constants.dicDFTPEBands.ContainsKey(scripKey)) || Constants.dicDFTPEBands.ContainsKey(scripKey))
                            {
                                if (IYG.A(study) == Constants.StudyType.PEBand)
                                {
                                    // peValues, a Dictionary<int, float>, and peLabel are read
                                    // from the study's ITG.A parameters under the 4299 and 4332
                                    // keys.
                                    Dictionary<int, float> peValues = (Dictionary<int, float>)AWG.A(ITG.A(study), JJG.A(4299));
                                    string peLabel = SOG.A(AWG.A(ITG.A(study), JJG.A(4332)));
                                    // With a saved band for this scrip, each current entry is
                                    // compared with the saved one. The first missing key, changed
                                    // value or size mismatch shows the 4349 text once, clears
                                    // closeAfterAdd and stops the loop. Example: saved {1:10,
                                    // 2:20} and current {1:10, 2:25}: key 1 passes, key 2 differs,
                                    // so the message appears. An empty peValues shows nothing.
                                    if (Constants.dicDFTPEBands.ContainsKey(scripKey) && Constants.dicDFTPEBands[scripKey].IsSaved)
                                    {
                                        foreach (KeyValuePair<int, float> pair in peValues)
                                        {
                                            if (Constants.dicDFTPEBands[scripKey].dicPEValues.ContainsKey(pair.Key))
                                            {
                                                if (Constants.dicDFTPEBands[scripKey].dicPEValues[pair.Key] == pair.Value && Constants.dicDFTPEBands[scripKey].dicPEValues.Count == peValues.Count)
                                                {
                                                    continue;
                                                }
                                            }
                                            KVG.A(JJG.A(4349));
                                            closeAfterAdd = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // With no saved band, a new DFTPEBand is built. It holds
                                        // this same dictionary instance, is marked IsSaved false
                                        // and gets the scrip key and label through NVG.A and
                                        // MVG.A. It is added, or replaces the existing entry, and
                                        // in this case the 4349 text is always shown.
                                        DFTPEBand band = OVG.A();
                                        band.dicPEValues = peValues;
                                        band.IsSaved = false;
                                        NVG.A(band, scripKey);
                                        MVG.A(band, peLabel);
                                        if (!Constants.dicDFTPEBands.ContainsKey(scripKey))
                                        {
                                            Constants.dicDFTPEBands.Add(scripKey, band);
                                        }
                                        else
                                        {
                                            Constants.dicDFTPEBands[scripKey] = band;
                                        }
                                        KVG.A(JJG.A(4349));
                                        closeAfterAdd = false;
                                    }
                                }
                            }
                            // this.A(state.bgd) runs before the add. TrendIndicator passes five
                            // NMG.A values built from xu, xt, xw, xv and xs. Every other type
                            // passes A, B and C with -1, an empty string and two nulls.
                            this.A(state.bgd);
                            if (graphType == WinFormChartConstant.GraphType.TrendIndicator)
                            {
                                AYG.A(state.bgd, study, NMG.A(XRG.A(this.xu)), NMG.A(XRG.A(this.xt)), NMG.A(XRG.A(this.xw)), ZXG.A(graphType), -1, "", NMG.A(XRG.A(this.xv)), NMG.A(XRG.A(this.xs)));
                            }
                            else
                            {
                                AYG.A(state.bgd, study, state.A, state.B, state.C, ZXG.A(graphType), -1, "", null, null);
                            }
                        }
                        else
                        {
                            // studyState (BUF) links back to the shared state through bgf and
                            // holds the study in bge. A new one is built on every pass, so the
                            // callback queued for OI below gets its own holder.
                            frmStudy.BUF studyState = new frmStudy.BUF();
                            studyState.bgf = state;
                            object studyObject = BXG.A(this, SOG.A(HWG.A(this.cmbStudy)));
                            // A null from BXG.A ends the whole handler. Graphs already added by
                            // earlier buttons in this click stay on the chart.
                            if (studyObject == null)
                            {
                                return;
                            }
                            // Cast to IStudy; a non-null object of another type throws here and is
                            // reported by the outer catch.
                            studyState.bge = (IStudy)studyObject;
                            caption = this.A(HYG.A(studyState.bge), studyState.bge);
                            if (SMG.A(caption, JJG.A(4259)))
                            {
                                caption = GYG.A(caption, JJG.A(4259), JJG.A(4272));
                            }
                            if (SMG.A(caption, JJG.A(4283)))
                            {
                                caption = GYG.A(caption, JJG.A(4283), JJG.A(4290));
                            }
                            // chartName, from this.A(bgd), is the target for most types here.
                            // CompareChart and the VWAPTraditional study added with TrendingOI use
                            // the 1781 text instead, and the default route uses the button's text.
                            string chartName = this.A(studyState.bgf.bgd);
                            // Each type here passes its own colours to YXG.A, with false as the
                            // fifth argument. ExhaustionCandle uses om for the first two values
                            // and et for the third.
                            if (graphType == WinFormChartConstant.GraphType.ExhaustionCandle)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, NMG.A(XRG.A(this.om)), NMG.A(XRG.A(this.om)), NMG.A(XRG.A(this.et)), ZXG.A(graphType), null, null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.BoringCandle)
                            {
                                // BoringCandle is added only when FYG.A accepts the chart for the
                                // 4440 or the 4481 text. Otherwise this button adds nothing and no
                                // message is shown.
                                if (FYG.A(FTG.A(this), JJG.A(4440)) || FYG.A(FTG.A(this), JJG.A(4481)))
                                {
                                    YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, NMG.A(XRG.A(this.pt)), NMG.A(XRG.A(this.pt)), NMG.A(XRG.A(this.et)), ZXG.A(graphType), null, null);
                                }
                            }
                            else if (graphType == WinFormChartConstant.GraphType.XLTZoneAnalysis)
                            {
                                // XLTZoneAnalysis and OISupportResistance share km, kl and kk,
                                // with kj as the extra value. TZICandle and TZIPlus share vs and
                                // vt as their two extra values. DATR uses pg for all three values.
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, NMG.A(XRG.A(this.km)), NMG.A(XRG.A(this.kl)), NMG.A(XRG.A(this.kk)), ZXG.A(graphType), NMG.A(XRG.A(this.kj)), null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.OISupportResistance)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, NMG.A(XRG.A(this.km)), NMG.A(XRG.A(this.kl)), NMG.A(XRG.A(this.kk)), ZXG.A(graphType), NMG.A(XRG.A(this.kj)), null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.TZICandle)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, NMG.A(XRG.A(this.vr)), NMG.A(XRG.A(this.vq)), NMG.A(XRG.A(this.vp)), ZXG.A(graphType), NMG.A(XRG.A(this.vs)), NMG.A(XRG.A(this.vt)));
                            }
                            else if (graphType == WinFormChartConstant.GraphType.TZIPlus)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, NMG.A(XRG.A(this.xk)), NMG.A(XRG.A(this.xj)), NMG.A(XRG.A(this.xi)), ZXG.A(graphType), NMG.A(XRG.A(this.vs)), NMG.A(XRG.A(this.vt)));
                            }
                            else if (graphType == WinFormChartConstant.GraphType.DATR)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, NMG.A(XRG.A(this.pg)), NMG.A(XRG.A(this.pg)), NMG.A(XRG.A(this.pg)), ZXG.A(graphType), null, null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.PivotStudy)
                            {
                                // PivotStudy, Ichimoku and the three momentum types use the A, B
                                // and C already set by the default case of the pen switch.
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), null, null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.RohitMomentum)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), null, null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.RohitShortMomentum)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), null, null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.RohitLongMomentum)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), null, null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.TrendIndicator)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, NMG.A(XRG.A(this.xu)), NMG.A(XRG.A(this.xt)), NMG.A(XRG.A(this.xv)), ZXG.A(graphType), NMG.A(XRG.A(this.xs)), NMG.A(XRG.A(this.xw)));
                            }
                            else if (graphType == WinFormChartConstant.GraphType.Ichimoku)
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, chartName, false, caption, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), null, null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.OI)
                            {
                                // OI is added only while EYG.A of mnuGraph_OI is false, and CYG.A
                                // then sets it true. A second OI add on the same container is
                                // therefore skipped with no message. With dk off, or an empty
                                // button text, it goes through AYG.A; otherwise YXG.A places it in
                                // the panel named by ESG.B of the button.
                                if (!EYG.A(studyState.bgf.bgd.mnuGraph_OI))
                                {
                                    if (!JSG.A(this.dk) || SSG.A(JVG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), i)))) <= 0)
                                    {
                                        AYG.A(studyState.bgf.bgd, studyState.bge, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), -1, "", null, null);
                                    }
                                    else
                                    {
                                        YXG.A(studyState.bgf.bgd, graphType, studyState.bge, SOG.A(ESG.B((RadioButton)HSG.A(KQG.B(this.dl), i))), !JSG.A(this.dk), caption, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), null, null);
                                    }
                                    // studyState.A is passed to DYG.A as a WaitCallback before the
                                    // menu state is set.
                                    DYG.A(new WaitCallback(studyState.A));
                                    CYG.A(studyState.bgf.bgd.mnuGraph_OI, true);
                                }
                            }
                            else if (graphType == WinFormChartConstant.GraphType.CompareChart)
                            {
                                // CompareChart replaces A and B in the shared state with new
                                // values built from xz and yb at the kc width. Because state is
                                // shared, later passes of this loop configure and pass these new
                                // values.
                                studyState.bgf.A = QTG.A(TTG.A(255, XRG.A(this.xz)), (float)RTG.A(STG.A(this.kc)));
                                studyState.bgf.B = QTG.A(TTG.A(255, XRG.A(this.yb)), (float)RTG.A(STG.A(this.kc)));
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, JJG.A(1781), false, caption, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), null, null);
                            }
                            else if (graphType == WinFormChartConstant.GraphType.TrendingOI)
                            {
                                // TrendingOI also replaces A, B and C (from zs, zq and zp at the
                                // zk, zj and zh widths) and the local pen (zr at the zi width),
                                // then adds the study. It next adds a VWAPTraditional study from
                                // the 3994 name to the 1781 target with the same values. BYG.A
                                // runs only when BXG.A returned a VWAPTraditional.
                                studyState.bgf.A = QTG.A(TTG.A(255, XRG.A(this.zs)), (float)RTG.A(STG.A(this.zk)));
                                studyState.bgf.B = QTG.A(TTG.A(255, XRG.A(this.zq)), (float)RTG.A(STG.A(this.zj)));
                                studyState.bgf.C = QTG.A(TTG.A(255, XRG.A(this.zp)), (float)RTG.A(STG.A(this.zh)));
                                pen = QTG.A(TTG.A(255, XRG.A(this.zr)), (float)RTG.A(STG.A(this.zi)));
                                AYG.A(studyState.bgf.bgd, studyState.bge, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), -1, "", pen, null);
                                object vwapStudy = BXG.A(this, JJG.A(3994));
                                VWAPTraditional vwapTraditional = vwapStudy as VWAPTraditional;
                                if (vwapTraditional != null)
                                {
                                    BYG.A(vwapTraditional, true);
                                }
                                YXG.A(studyState.bgf.bgd, WinFormChartConstant.GraphType.VWAPTraditional, vwapStudy, JJG.A(1781), false, JJG.A(3994), studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(WinFormChartConstant.GraphType.VWAPTraditional), null, null);
                            }
                            else if (!JSG.A(this.dk))
                            {
                                AYG.A(studyState.bgf.bgd, studyState.bge, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), -1, "", null, null);
                            }
                            else
                            {
                                YXG.A(studyState.bgf.bgd, graphType, studyObject, SOG.A(ESG.B((RadioButton)HSG.A(KQG.B(this.dl), i))), !JSG.A(this.dk), caption, studyState.bgf.A, studyState.bgf.B, studyState.bgf.C, ZXG.A(graphType), null, null);
                            }
                        }
                    }
                }
                else
                {
                    // Second branch: for each checked button, the designer stored in
                    // graphInstContainer under kb is changed in place. Each pass first applies
                    // chkOwnScaling, then runs the three validators again on the designer's graph
                    // type. Any failure ends the handler before closing.
                    for (int j = 0; j < FSG.A(KQG.B(this.dl)); j++)
                    {
                        if (!TSG.A((RadioButton)HSG.A(KQG.B(this.dl), j)))
                        {
                            continue;
                        }
                        // editState (CUF) holds the designer in bgg. Its A method is the predicate
                        // used to pick matching designers for the 3029 button case below.
                        frmStudy.CUF editState = new frmStudy.CUF();
                        editState.bgg = HXG.A(state.bgd.graphInstContainer, this.kb);
                        XXG.A(editState.bgg, JSG.A(this.chkOwnScaling));
                        if (!this.B(ZTG.A(editState.bgg).ToString(), false))
                        {
                            return;
                        }
                        if (!this.nug(ZTG.A(editState.bgg).ToString()))
                        {
                            return;
                        }
                        if (!this.nui(ZTG.A(editState.bgg).ToString()))
                        {
                            return;
                        }
                        // PR only: the em and el texts go to WXG.A. When WPG.A returns true for
                        // HVG.A(QXG.A(bgd)) and eq, VXG.A, UXG.A with ev, TXG.A with eq and OXG.A
                        // run in that order on QXG.A(bgd).
                        if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.PR)
                        {
                            WXG.A(UNG.A(this.em));
                            WXG.A(UNG.A(this.el));
                            if (WPG.A(HVG.A(QXG.A(state.bgd)), this.eq))
                            {
                                VXG.A(RXG.A(), state.bgd, QXG.A(state.bgd), false, null);
                                UXG.A(QXG.A(state.bgd), this.ev);
                                TXG.A(QXG.A(state.bgd), this.eq);
                                OXG.A(SXG.A(state.bgd), SOG.A(QXG.A(state.bgd)), PXG.A(RXG.A(), state.bgd, QXG.A(state.bgd)));
                            }
                        }
                        string studyCaption = JRG.A(HXG.A(state.bgd.graphInstContainer, this.kb));
                        // A caption containing the 4290 text, which was put in when the study was
                        // added, is split on commas. Its third part, passed through LXG.A with
                        // start 0 and length one less than its size, becomes LastSelectedInput. A
                        // caption with fewer than three parts throws here, and the outer catch
                        // reports it.
                        if (SMG.A(studyCaption, JJG.A(4290)))
                        {
                            string[] parts = NXG.A(studyCaption, new char[]
                            {
                                ','
                            });
                            LastSelectedInput = LXG.A(parts[2], 0, SSG.A(parts[2]) - 1);
                        }
                        // Everything from the first '(' onward is cut off, but only when MXG.A
                        // gives an index above 0. A '(' as the first character leaves the caption
                        // whole.
                        if (MXG.A(studyCaption, '(') > 0)
                        {
                            studyCaption = LXG.A(studyCaption, 0, MXG.A(studyCaption, '('));
                        }
                        // The cleaned caption goes through this.A, is stored as captionPR for PR,
                        // and is written into cg by RMG.A. cg's text is tested again after the
                        // pens are updated.
                        studyCaption = this.A(studyCaption, null);
                        if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.PR)
                        {
                            state.bgd.captionPR = studyCaption;
                        }
                        RMG.A(this.cg, studyCaption);
                        // isNewPanel is true when the button text is empty, or when it is not the
                        // case that dk is on and WPG.A matches the button text with the designer's
                        // caption. The & evaluates both sides. It is forced true when GRG.A of the
                        // designer contains 2250.
                        bool isNewPanel = SSG.A(JVG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), j)))) <= 0 || !(JSG.A(this.dk) & WPG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), j)), JRG.A(HXG.A(state.bgd.graphInstContainer, this.kb))));
                        if (SMG.A(GRG.A(editState.bgg), JJG.A(2250)))
                        {
                            isNewPanel = true;
                        }
                        // Buttons whose text contains 3029 get isNewPanel recomputed against KXG.A
                        // instead of JRG.A. Designers for which editState.A is true are collected,
                        // and only the first gets a new VTG.A value from dz at the ke width, in
                        // the 255 or 0 form depending on kg. No match changes nothing.
                        if (SMG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), j)), JJG.A(3029)))
                        {
                            isNewPanel = SSG.A(JVG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), j)))) <= 0 || !(JSG.A(this.dk) & WPG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), j)), KXG.A(HXG.A(state.bgd.graphInstContainer, this.kb))));
                            List<GraphDesigner> matches = Enumerable.ToList<GraphDesigner>(Enumerable.Where<GraphDesigner>(VRG.A(state.bgd.graphInstContainer), new Func<GraphDesigner, bool>(editState.A)));
                            if (matches.Count >= 1)
                            {
                                if (JSG.A(this.kg))
                                {
                                    VTG.A(HXG.A(state.bgd.graphInstContainer, GRG.A(matches[0])), QTG.A(TTG.A(255, XRG.A(this.dz)), (float)RTG.A(STG.A(this.ke))));
                                }
                                else
                                {
                                    VTG.A(HXG.A(state.bgd.graphInstContainer, GRG.A(matches[0])), QTG.A(TTG.A(0, XRG.A(this.dz)), (float)RTG.A(STG.A(this.ke))));
                                }
                            }
                        }
                        // GXG.A on the type name decides whether the study is refreshed. PEBand
                        // must pass E(false). TrendingOI calls CXG.A with NTG.A and HVG.A of
                        // MTG.A(bgd) and three values from the old study. AXG.A then installs a
                        // new study from BXG.A.
                        if (GXG.A(ZTG.A(editState.bgg).ToString()))
                        {
                            if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.PEBand && !this.E(false))
                            {
                                return;
                            }
                            if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.TrendingOI)
                            {
                                TrendingOI trendingOI = JTG.A(editState.bgg) as TrendingOI;
                                if (trendingOI != null)
                                {
                                    CXG.A(state.bgd, NTG.A(MTG.A(state.bgd)), HVG.A(MTG.A(state.bgd)), FXG.A(trendingOI), EXG.A(trendingOI), DXG.A(trendingOI));
                                }
                            }
                            AXG.A(editState.bgg, BXG.A(this, ZTG.A(editState.bgg).ToString()));
                            // After the refresh, a PEBand returns early when any value from
                            // ZWG.A(nn) matches the frmStudy.b.bgh predicate. This also skips the
                            // placement, the log and the closing call.
                            if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.PEBand && Enumerable.Count<float>(ZWG.A(this.nn), new Func<float, bool>(frmStudy.b.bgh.A)) > 0)
                            {
                                return;
                            }
                            if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.PivotStudy)
                            {
                                studyCaption = this.A(studyCaption, (PivotStudy)JTG.A(editState.bgg));
                            }
                        }
                        // OISupportResistance runs YWG.A again, here on the chart from FTG.A(this)
                        // rather than on state.bgd.
                        if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.OISupportResistance)
                        {
                            YWG.A(FTG.A(this));
                        }
                        // TrendingOI copies the form's settings onto the study: line flags from
                        // zg, ze, zd and zf, the series key and aao text, fd and ff, two RWG.A
                        // numbers from aah and aab, six TSG.A flags, and the strike price as text.
                        // EWG.A follows, then the key and filter are rebuilt as in the first
                        // branch and DWG.A reloads.
                        if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.TrendingOI)
                        {
                            TrendingOI trendingOIStudy = JTG.A(editState.bgg) as TrendingOI;
                            XWG.A(trendingOIStudy.TotalCallLine, JSG.A(this.zg));
                            XWG.A(trendingOIStudy.TotalPutLine, JSG.A(this.ze));
                            XWG.A(trendingOIStudy.DiffLine, JSG.A(this.zd));
                            XWG.A(trendingOIStudy.vWapLine, JSG.A(this.zf));
                            WWG.A(trendingOIStudy, GWG.A(SOG.A(HWG.A(this.aao)), JJG.A(2105)));
                            VWG.A(trendingOIStudy, SOG.A(HWG.A(this.aao)));
                            UWG.A(trendingOIStudy, this.fd);
                            FWG.A(trendingOIStudy, this.ff);
                            TWG.A(trendingOIStudy, RWG.A(STG.A(this.aah).ToString()));
                            QWG.A(trendingOIStudy, RWG.A(STG.A(this.aab).ToString()));
                            PWG.A(trendingOIStudy, TSG.A(this.aaf));
                            OWG.A(trendingOIStudy, TSG.A(this.aad));
                            NWG.A(trendingOIStudy, TSG.A(this.zz));
                            MWG.A(trendingOIStudy, TSG.A(this.aai));
                            LWG.A(trendingOIStudy, TSG.A(this.aan));
                            KWG.A(trendingOIStudy, TSG.A(this.aam));
                            // The aac selection is cast to StrikePriceDetails. JWG.A turns it into
                            // a float, which IWG.A receives as text.
                            float strikePrice = JWG.A((StrikePriceDetails)HWG.A(this.aac));
                            IWG.A(trendingOIStudy, strikePrice.ToString());
                            EWG.A(trendingOIStudy);
                            string seriesKey = GWG.A(SOG.A(HWG.A(this.aao)), JJG.A(2105));
                            string seriesFilter = this.A();
                            FWG.A(trendingOIStudy, this.ff);
                            EWG.A(trendingOIStudy);
                            DWG.A(state.bgd, seriesKey, seriesFilter, TSG.A(this.aam));
                        }
                        // The same PE band registry update as in the first branch, keyed by
                        // LTG.A(chart, MTG.A(chart)), the value later logged as ScripName. It
                        // applies only when the designer's study is a PEBand. Afterwards cg's text
                        // becomes 2250, which the cg test below then compares.
                        string scripKey = LTG.A(FTG.A(this), MTG.A(FTG.A(this)));
                        PEBand peBand = JTG.A(editState.bgg) as PEBand;
                        if (peBand != null && (!Constants.dicDFTPEBands.ContainsKey(scripKey) || Constants.dicDFTPEBands.ContainsKey(scripKey)))
                        {
                            if (CWG.A(peBand) == Constants.StudyType.PEBand)
                            {
                                Dictionary<int, float> peValues = (Dictionary<int, float>)AWG.A(BWG.A(peBand), JJG.A(4299));
                                string peLabel = SOG.A(AWG.A(BWG.A(peBand), JJG.A(4332)));
                                if (Constants.dicDFTPEBands.ContainsKey(scripKey) && Constants.dicDFTPEBands[scripKey].IsSaved)
                                {
                                    foreach (KeyValuePair<int, float> pair in peValues)
                                    {
                                        if (Constants.dicDFTPEBands[scripKey].dicPEValues.ContainsKey(pair.Key))
                                        {
                                            if (Constants.dicDFTPEBands[scripKey].dicPEValues[pair.Key] == pair.Value && Constants.dicDFTPEBands[scripKey].dicPEValues.Count == peValues.Count)
                                            {
                                                continue;
                                            }
                                        }
                                        KVG.A(JJG.A(4349));
                                        closeAfterAdd = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    DFTPEBand band = OVG.A();
                                    band.dicPEValues = peValues;
                                    band.IsSaved = false;
                                    NVG.A(band, scripKey);
                                    MVG.A(band, peLabel);
                                    if (!Constants.dicDFTPEBands.ContainsKey(scripKey))
                                    {
                                        Constants.dicDFTPEBands.Add(scripKey, band);
                                    }
                                    else
                                    {
                                        Constants.dicDFTPEBands[scripKey] = band;
                                    }
                                    KVG.A(JJG.A(4349));
                                    closeAfterAdd = false;
                                }
                            }
                            RMG.A(this.cg, JJG.A(2250));
                        }
                        // Placement through IVG.A with kb, a target, isNewPanel and the caption.
                        // PEBand passes null as the target. CompareChart forces isNewPanel false
                        // and uses the 1781 target. Other types except DATR use the button text,
                        // or null when that text is empty.
                        if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.PEBand)
                        {
                            IVG.A(state.bgd, this.kb, null, isNewPanel, studyCaption);
                        }
                        else if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.CompareChart)
                        {
                            isNewPanel = false;
                            IVG.A(state.bgd, this.kb, JJG.A(1781), isNewPanel, studyCaption);
                        }
                        else if (ZTG.A(editState.bgg) != WinFormChartConstant.GraphType.DATR)
                        {
                            IVG.A(state.bgd, this.kb, SSG.A(JVG.A(UNG.A((RadioButton)HSG.A(KQG.B(this.dl), j)))) <= 0 ? null : SOG.A(ESG.B((RadioButton)HSG.A(KQG.B(this.dl), j))), isNewPanel, studyCaption);
                        }
                        else
                        {
                            // DATR is not moved. Its values are written into the chart's DATR
                            // letter (letobj) instead, never into a text tool of the user's own.
                            LetterNew letter = state.bgd.letobj;
                            DATR datr = (DATR)JTG.A(editState.bgg);
                            // PivotData comes from PivotLevels.DicPivotValues, under a key JKG.A
                            // builds from the exchange value and HVG.A of the chart's MTG.A. Each
                            // percentage is applied as pivot × (pct / 100). Example: pivot 250
                            // with EVG.A giving 2 yields 5, and BVG.A giving 0.4 yields 1.
                            PivotData pivot = GVG.A(PivotLevels.DicPivotValues, JKG.A(NTG.A(MTG.A(FTG.A(this))), HVG.A(MTG.A(FTG.A(this)))));
                            string[] labelParts = new string[11];
                            labelParts[0] = FVG.A(datr);
                            labelParts[1] = JJG.A(4522);
                            labelParts[2] = CVG.A(pivot).ToString();
                            labelParts[3] = JJG.A(4527);
                            labelParts[4] = EVG.A(datr).ToString();
                            labelParts[5] = JJG.A(4532);
                            labelParts[6] = (CVG.A(pivot) * (EVG.A(datr) / 100f)).ToString();
                            labelParts[7] = JJG.A(4527);
                            labelParts[8] = BVG.A(datr).ToString();
                            labelParts[9] = JJG.A(4532);
                            labelParts[10] = (CVG.A(pivot) * (BVG.A(datr) / 100f)).ToString();
                            // With no letobj on the container, the label is built but never shown.
                            if (letter != null)
                            {
                                ZUG.A(letter, string.Concat(labelParts));
                                YUG.A(letter, XRG.A(this.dy));
                            }
                        }
                        // The pens written back onto the designer follow the same grouping as the
                        // first branch's switch, and also cover Bar. The four QTG.A values come
                        // from dy, dz, et and eu at the numericUpDownForcom width.
                        if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.Line || ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.Average || ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.ParabolicSar || ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.SuperTrend || ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.Candle || ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.Bar || ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.CandleStick || ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.RenkoChart || ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.EnhancedCandleStick)
                        {
                            WTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.dy)), (float)RTG.A(STG.A(this.numericUpDownForcom))));
                            VTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.dz)), (float)RTG.A(STG.A(this.numericUpDownForcom))));
                            XUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.et)), (float)RTG.A(STG.A(this.numericUpDownForcom))));
                            WUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.eu)), (float)RTG.A(STG.A(this.numericUpDownForcom))));
                        }
                        else if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.ExhaustionCandle)
                        {
                            // ExhaustionCandle: MUG.A sets the 4547 entry on VUG.A of the study
                            // from op, and TUG.A applies om to UUG.A of the designer.
                            MUG.A(VUG.A((ExhaustCandle)JTG.A(editState.bgg)), JJG.A(4547), JSG.A(this.op));
                            TUG.A(UUG.A(editState.bgg), XRG.A(this.om));
                        }
                        else if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.XLTZoneAnalysis)
                        {
                            XLTZoneMarker xltzoneMarker = (XLTZoneMarker)JTG.A(editState.bgg);
                            // XLTZoneAnalysis: five entries on SUG.A of the marker come from kq,
                            // kp, ko, kn and kr, then four values at width 1 from km, kl, kk and
                            // kj. These are the colours used when it was added.
                            MUG.A(SUG.A(xltzoneMarker), JJG.A(4590), JSG.A(this.kq));
                            MUG.A(SUG.A(xltzoneMarker), JJG.A(4601), JSG.A(this.kp));
                            MUG.A(SUG.A(xltzoneMarker), JJG.A(4612), JSG.A(this.ko));
                            MUG.A(SUG.A(xltzoneMarker), JJG.A(4623), JSG.A(this.kn));
                            MUG.A(SUG.A(xltzoneMarker), JJG.A(4634), JSG.A(this.kr));
                            WTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.km)), 1f));
                            VTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.kl)), 1f));
                            UTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.kk)), 1f));
                            RUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.kj)), 1f));
                        }
                        else if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.TZICandle)
                        {
                            TZICandleMarker tzicandleMarker = (TZICandleMarker)JTG.A(editState.bgg);
                            // TZICandle and, below, TZIPlus set their named entries through QUG.A
                            // or NUG.A, then five or seven values whose widths alternate among kc,
                            // ke and kd.
                            MUG.A(QUG.A(tzicandleMarker), JJG.A(4679), JSG.A(this.vz));
                            MUG.A(QUG.A(tzicandleMarker), JJG.A(4698), JSG.A(this.vv));
                            MUG.A(QUG.A(tzicandleMarker), JJG.A(4757), JSG.A(this.vu));
                            MUG.A(QUG.A(tzicandleMarker), JJG.A(4820), JSG.A(this.vy));
                            MUG.A(QUG.A(tzicandleMarker), JJG.A(4877), JSG.A(this.vx));
                            MUG.A(QUG.A(tzicandleMarker), JJG.A(4938), JSG.A(this.vw));
                            MUG.A(QUG.A(tzicandleMarker), JJG.A(4977), JSG.A(this.wb));
                            LUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.vr)), (float)RTG.A(STG.A(this.kc))));
                            KUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.vq)), (float)RTG.A(STG.A(this.ke))));
                            JUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.vp)), (float)RTG.A(STG.A(this.kd))));
                            PUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.vs)), (float)RTG.A(STG.A(this.kc))));
                            OUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.vt)), (float)RTG.A(STG.A(this.ke))));
                        }
                        else if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.TZIPlus)
                        {
                            TZICandleMarkerPlus tzicandleMarkerPlus = (TZICandleMarkerPlus)JTG.A(editState.bgg);
                            MUG.A(NUG.A(tzicandleMarkerPlus), JJG.A(4698), JSG.A(this.xe));
                            MUG.A(NUG.A(tzicandleMarkerPlus), JJG.A(4820), JSG.A(this.xd));
                            MUG.A(NUG.A(tzicandleMarkerPlus), JJG.A(4938), JSG.A(this.xc));
                            MUG.A(NUG.A(tzicandleMarkerPlus), JJG.A(4977), JSG.A(this.xb));
                            MUG.A(NUG.A(tzicandleMarkerPlus), JJG.A(5000), JSG.A(this.xa));
                            MUG.A(NUG.A(tzicandleMarkerPlus), JJG.A(5039), JSG.A(this.xl));
                            MUG.A(NUG.A(tzicandleMarkerPlus), JJG.A(5080), JSG.A(this.xp));
                            MUG.A(NUG.A(tzicandleMarkerPlus), JJG.A(5125), JSG.A(this.xq));
                            LUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xk)), (float)RTG.A(STG.A(this.kc))));
                            KUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xj)), (float)RTG.A(STG.A(this.ke))));
                            JUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xi)), (float)RTG.A(STG.A(this.kd))));
                            IUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xm)), (float)RTG.A(STG.A(this.kc))));
                            HUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xf)), (float)RTG.A(STG.A(this.ke))));
                            GUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xo)), (float)RTG.A(STG.A(this.kc))));
                            FUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xn)), (float)RTG.A(STG.A(this.ke))));
                        }
                        else if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.TrendIndicator)
                        {
                            // TrendIndicator writes five values from xu, xt, xv, xs and xw, all at
                            // the kc width. CompareChart writes xz and yb at the kc width, as when
                            // it was added.
                            EUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xu)), (float)RTG.A(STG.A(this.kc))));
                            DUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xt)), (float)RTG.A(STG.A(this.kc))));
                            CUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xv)), (float)RTG.A(STG.A(this.kc))));
                            BUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xs)), (float)RTG.A(STG.A(this.kc))));
                            AUG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xw)), (float)RTG.A(STG.A(this.kc))));
                        }
                        else if (ZTG.A(editState.bgg) == WinFormChartConstant.GraphType.CompareChart)
                        {
                            YTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.xz)), (float)RTG.A(STG.A(this.kc))));
                            XTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.yb)), (float)RTG.A(STG.A(this.kc))));
                        }
                        else
                        {
                            // Every other type follows the kf, kg and kh rule of the first
                            // branch's default case: 255 or 0 as TTG.A's first argument, with
                            // widths from kc, ke and kd.
                            if (JSG.A(this.kf))
                            {
                                WTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.dy)), (float)RTG.A(STG.A(this.kc))));
                            }
                            else
                            {
                                WTG.A(editState.bgg, QTG.A(TTG.A(0, XRG.A(this.dy)), (float)RTG.A(STG.A(this.kc))));
                            }
                            if (JSG.A(this.kg))
                            {
                                VTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.dz)), (float)RTG.A(STG.A(this.ke))));
                            }
                            else
                            {
                                VTG.A(editState.bgg, QTG.A(TTG.A(0, XRG.A(this.dz)), (float)RTG.A(STG.A(this.ke))));
                            }
                            if (JSG.A(this.kh))
                            {
                                UTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.et)), (float)RTG.A(STG.A(this.kd))));
                            }
                            else
                            {
                                UTG.A(editState.bgg, QTG.A(TTG.A(0, XRG.A(this.et)), (float)RTG.A(STG.A(this.kd))));
                            }
                        }
                        // An extra step when cg's text, set above to the caption or to 2250 for a
                        // PE band, is not the 1781 text but matches 5154. PTG.A then gets dy at
                        // the kc width, in the 255 or 0 form depending on kf.
                        if (!QNG.A(UNG.A(this.cg), JJG.A(1781)))
                        {
                            if (QNG.A(UNG.A(this.cg), JJG.A(5154)))
                            {
                                if (JSG.A(this.kf))
                                {
                                    PTG.A(editState.bgg, QTG.A(TTG.A(255, XRG.A(this.dy)), (float)RTG.A(STG.A(this.kc))));
                                }
                                else
                                {
                                    PTG.A(editState.bgg, QTG.A(TTG.A(0, XRG.A(this.dy)), (float)RTG.A(STG.A(this.kc))));
                                }
                            }
                        }
                        try
                        {
                            // An activity record from OTG.A(10819) is filled with exchange, scrip,
                            // kb, the designer's scaling, self-graph and visibility flags, and
                            // ITG.A of its study when one is set. A failure here is reported
                            // through SLG.A with the 5167 text, and the loop carries on.
                            Global.UserActivity.UATStudyData studyData = OTG.A(10819);
                            studyData.Exchange = NTG.A(MTG.A(FTG.A(this)));
                            studyData.ScripName = LTG.A(FTG.A(this), MTG.A(FTG.A(this)));
                            studyData.StudyType = this.kb;
                            studyData.IsOwnScaling = KTG.A(editState.bgg);
                            studyData.IsSelfGraph = ERG.A(editState.bgg);
                            studyData.isVisible = SRG.A(editState.bgg);
                            studyData.Parameter = JTG.A(editState.bgg) != null ? ITG.A((IStudy)JTG.A(editState.bgg)) : null;
                            HTG.A(studyData);
                        }
                        catch (Exception ex)
                        {
                            SLG.A(GeneralEvents.Reference, this, new GeneralEventArgs(JJG.A(5167), VLG.A(ex), JJG.A(1008), ULG.A(ex)));
                        }
                    }
                    // Closing is skipped when any PE band message cleared closeAfterAdd. Early
                    // returns inside the loop skip it too.
                    if (closeAfterAdd)
                    {
                        GQG.A(this);
                    }
                }
                // Runs after either branch. When any designer on FTG.A(this) matches the first
                // frmStudy.b.bgh predicate, GTG.A(chart, true) runs; when any matches the second,
                // ETG.A runs.
                if (Enumerable.Count<KeyValuePair<string, GraphDesigner>>(FTG.A(this).graphInstContainer, new Func<KeyValuePair<string, GraphDesigner>, bool>(frmStudy.b.bgh.B)) > 0)
                {
                    GTG.A(FTG.A(this), true);
                }
                if (Enumerable.Count<KeyValuePair<string, GraphDesigner>>(FTG.A(this).graphInstContainer, new Func<KeyValuePair<string, GraphDesigner>, bool>(frmStudy.b.bgh.C)) > 0)
                {
                    ETG.A(FTG.A(this));
                }
                // When called with a null sender, DTG.A(cmbStudy, 0) runs afterwards. A click with
                // a real sender leaves the selection as it is.
                if (sender == null)
                {
                    DTG.A(this.cmbStudy, 0);
                }
            }
            catch (Exception ex2)
            {
                // Any exception from either branch ends the handler here and is reported through
                // SLG.A with the 5188 text and ex2's details. Work done before the throw stays in
                // place: added graphs, registry entries and a started timer.
                SLG.A(GeneralEvents.Reference, this, new GeneralEventArgs(JJG.A(5188), VLG.A(ex2), JJG.A(1008), ULG.A(ex2)));
            }
        }
    }
}
