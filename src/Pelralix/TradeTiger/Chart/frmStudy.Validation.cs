/*
 * Validates study-editor input before a study is applied. Validation takes the name of the control
 * or action that triggered it, runs the checks for the matching case, and returns true only when
 * those checks and the chart-level limits pass. Most cases pass one or more text boxes, with lower
 * and upper bounds, to Colorvalidate and stop at the first one that fails. The custom-strategy
 * case instead scans the owner's graphInstContainer for another strategy with the same type and
 * name. The owner form is then cast to GraphContainer, and its non-strategy studies are counted
 * against a limit of 10; errors in that count are logged and give false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using System.Diagnostics;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System.Security.Permissions;
using MessageBoxBase = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
namespace Pelralix.TradeTiger.Chart
{
	public partial class frmStudy : System.Windows.Forms.Form
	{
		
		
		//VALIDATION CODE---------------
		private bool Validation(string strClick, bool IsCallFromMaxStudy = false)
		{
			// Starts false, so the default branch and any case that never assigns a value return
			// false at the check after the switch.
			bool functionReturnValue = false;
			
			// strClick is matched by exact, case-sensitive string, so a control renamed without a
			// matching case falls to the default branch and fails validation.
			switch (strClick) {
				//Macd
				case "btnMacdOk":
				// These MACD actions only change display options, so they are accepted without
				// looking at any text box.
				case "MacdReset":
				case "btnMacdNormalColor":
				case "btnMacdUpDownColor":
				case "btnMacdShowSignal":
				case "btnMacdShowMacd":
					functionReturnValue = true;
					break;
				case "btnMacdMacdLine":
				case "btnMacdSignalLine":
					functionReturnValue = true;
					break;
				//Parabolic
				case "btnParabolicOk":
				case "btnParabolicReset":
				case "btnParabolicDownColor":
				case "btnParabolicUpColor":
				case "btnParabolicShowAsLine":
				case "btnParabolicShowAsDots":
					functionReturnValue = true;
					break;
				case "btnPsyLocOk":
				case "btnPsyLocReset":
				case "btnBWMFIOk":
				case "btnBWMFIReset":
					// PsyLoc and BWMFI share one rule: the average period must lie in 1–999999.
					functionReturnValue = Colorvalidate(txtAvgPeriod, 1, 999999);
					break;
				//Fractal
				case "btnFractalResetHistory":
					functionReturnValue = true;
					// This is the pattern used by every multi-field case: the first field that
					// fails sets false and breaks, so later fields are not checked and their state
					// is left as it was.
					if (!(Colorvalidate(txtPeriod2, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtPeriod3, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					// LCompare runs only after both periods have passed their own range checks,
					// and its result decides the case.
					functionReturnValue = LCompare(txtPeriod2, txtPeriod3);
					break;
				//Bolling Band
				case "btnBollingerBandOk":
				case "btnBollingerBandReset":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					// The Bollinger multiple takes a fractional range, so 0.5 passes but 0.05 is
					// below the lower bound of 0.1.
					functionReturnValue = Colorvalidate(txtBollingerMultiple, 0.1, 100000d);
					break;
				//Stochastic
				case "btnStochasticOk":
				case "btnStochasticReset":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					// Stochastic checks txtValue1 to txtValue4 in order, each in 1–999999, after
					// the average period.
					if (!(Colorvalidate(txtValue1, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtValue2, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtValue3, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtValue4, 1, 999999);
					break;
				//RPI
				case "btnRPIOk":
				case "btnRPIReset":
				case "btnRPIMinLine":
				case "btnRPIMaxLine":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtPeriod2, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtPeriod3, 1, 999999);
					break;
				//Bias
				case "btnBiasOk":
				case "btnBiasReset":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					// Bias validates its second period through the luminorPeriod control, not
					// txtPeriod2.
					functionReturnValue = Colorvalidate(luminorPeriod, 1, 999999);
					break;
				//mfi
				case "btnMFIOk":
				case "btnMFIReset":
				case "btnMFIOverBuyingColor":
				case "btnMFIOverSoldingColor":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(mfiPeriod, 1, 999999);
					break;
				//Espma
				case "btnEspmaFastOk":
				case "btnEspmaFastReset":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(espmaFastPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(espmaSlowPeriod, 1, 999999);
					break;
				//Price & Volume Trend
				case "PvtrendColor":
				case "btnPvtIfPriceUpColor":
					functionReturnValue = Colorvalidate(txtAvgPeriod, 1, 999999);
					break;
				//ST
				case "btnSTOk":
				case "btnSTReset":
					functionReturnValue = true;
					// ST uses the fractional range 0.002–20 for both the multiplier and the
					// offset. The same two boxes get other ranges in the VolPriTrd case below.
					if (!(Colorvalidate(txtMultiplier, 0.002, 20d))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtOffset, 0.002, 20d);
					break;
				case "btnStochasticRSIOk":
				case "btnStochasticRSIReset":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtSignalPeriod, 1, 999999);
					break;
				//CBR
				case "btnCBROk":
				case "btnCBRReset":
					functionReturnValue = Colorvalidate(txtAvgPeriod, 1, 999999);
					break;
				//LWPI
				case "btnLWPIOk":
				case "btnLWPIReset":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtSignalPeriod, 1, 999999);
					break;
				case "btnRsiOk":
				case "btnRsiReset":
				case "btnRsiOverSBColor":
				case "btnRsiOverBBColor":
				// This label-style name shares the accept-at-once branch with the RSI, Slope, ADX,
				// pitchfork and other actions listed down to the true assignment.
				case "Fractal Reset History":
				case "txtSlopeIfBidUpColor":
				case "txtSlopeIfBidDownColor":
				case "btnSlopeOk":
				case "SlopeReset":
				case "btnSlopeColor":
				case "btnRocLine":
				case "btnCancel":
				case "btnAmiboPath":
				case "btnStateinfo":
				//ADX
				case "showADXInF":
				case "btnADXInvRed":
				case "btnADXInvGreen":
				case "btnADXOk":
				case "btnADXReset":
				case "btnADXLine":
				case "btnDArrColor":
				case "btnDiArrowShow":
				case "btnADXLineColor":
				//Andrewspitchfork
				case "btnAndrewsPitchforkShow":
				case "btnAndrewsPitchforkReset":
				case "btnAndrewsPitchforkColor":
				case "btnAndrewsPitchforkMedianColor":
				case "btnAndrewsPitchforkTrendlineColor":
				case "btnAndrewsPitchforkTrendlineShow":
				case "btnAndrewsPitchforkMedianShow":
				case "btnFibShow":
				case "btnVolPriTrdColor":
					functionReturnValue = true;
					break;
				//ADR
				case "btnADROk":
				case "btnADRReset":
					functionReturnValue = true;
					// ADR, PVI and NVI use the narrower upper bound 9999. With both checks
					// passing, the true set before them stays as the result.
					if (!(Colorvalidate(ADRPeriod, 1, 9999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(sadPeriod, 1, 9999))) {
						functionReturnValue = false;
						break;
					}
					break;
				//PVI
				case "btnPVIOk":
				case "btnPVIReset":
					functionReturnValue = true;
					if (!(Colorvalidate(PVIPeriod, 1, 9999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtPviSignal, 1, 9999))) {
						functionReturnValue = false;
						break;
					}
					break;
				//N VI
				case "btnNVIOk":
				case "btnNVIReset":
					functionReturnValue = true;
					if (!(Colorvalidate(NVIPeriod, 1, 9999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtNviSignal, 1, 9999))) {
						functionReturnValue = false;
						break;
					}
					break;
				case "btnRenkoOk":
					// The brick size is range-checked only when the text is numeric, so
					// non-numeric text is accepted here as true.
					if (IsNumericValue(txbRenkoBrickSize)) {
						functionReturnValue = Colorvalidate(txbRenkoBrickSize, 0.1, 100000d);
					} else {
						functionReturnValue = true;
					}
					break;
				//CUSTUM
				case "btnCustumOk":
					// Strategy entries are found by a case-insensitive Type match. An empty list
					// skips the name checks and accepts.
					List<GraphDesigner> strategyList = m_objcase.graphInstContainer.Values.Where(x => x.Type.ToLower() == "strategy").ToList();
					if (strategyList.Count > 0) {
						// In add mode, a strategy with the same Type and Name as any existing one
						// shows a message and returns false at once, skipping the chart-level
						// checks.
						if (string.Compare(this.Text, "Add Study") == 0) {
							foreach (GraphDesigner graph in strategyList) {
								IStudy withBlock = (IStudy)graph.Param;
								if (txtStrategyType.Text == Convert.ToString(withBlock.Parameter["Type"])) {
									if (txtStrategyName.Text == Convert.ToString(withBlock.Parameter["Name"])) {
										var result = MessageBoxBase.Show("You cannot give 2 drawings with the same name " + Convert.ToString(withBlock.Parameter["Name"]) + ". Please change the name.", Application.ProductName);
										return false;
									}
								}
								functionReturnValue = true;
							}
							break;
						}
						// Any form title other than "Add Study" or "Edit Study" leaves the result
						// false while strategies exist, so validation fails.
						if (string.Compare(this.Text, "Edit Study") != 0) {
							break;
						}
						// key selects the study being edited. Comparing by reference lets an edit
						// keep its own name, while a clash with any other strategy is refused.
						GraphDesigner currentGraph = m_objcase.graphInstContainer[key];
						foreach (GraphDesigner graph in strategyList) {
							IStudy withBlock = (IStudy)graph.Param;
							if (!object.ReferenceEquals(currentGraph, graph)) {
								if (txtStrategyType.Text == Convert.ToString(withBlock.Parameter["Type"])) {
									if (txtStrategyName.Text == Convert.ToString(withBlock.Parameter["Name"])) {
										var result = MessageBoxBase.Show("You cannot give 2 drawings with the same name " + Convert.ToString(withBlock.Parameter["Name"]) + ". Please change the name.", Application.ProductName);
										return false;
									}
								}
							}
							functionReturnValue = true;
						}
						break;
					}
					functionReturnValue = true;
					break;
				//VR
				case "btnVROk":
					functionReturnValue = Colorvalidate(VRPeriod, 1, 999999);
					break;
				//VP
				case "btnVolPriTrdOk":
				case "btnVolPriTrdReset":
					functionReturnValue = true;
					// VolPriTrd reuses txtMultiplier and txtOffset with higher floors than ST: the
					// multiplier must be at least 20 and the offset at least 200.
					if (!(Colorvalidate(txtMultiplier, 20, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtOffset, 200, 999999);
					break;
				case "txtParabolicInitialSar":
				case "txtParabolicIncrement":
					// Both parabolic fields are checked through txtMultiplier with a lower bound
					// of 0.001.
					functionReturnValue = Colorvalidate(txtMultiplier, 0.001, 999999d);
					break;
				//Step Line Padding value check
				case "btnConfirmStep":
				case "btnResetStep":
					functionReturnValue = true;
					if (!(Colorvalidate(txtAvgPeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtPeriod2, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					// The third step value has a lower bound of 1.1, so a value of 1 fails
					// although 1 passes for the first two fields.
					functionReturnValue = Colorvalidate(txtPeriod3, 1.1, 999999d);
					break;
				case "btnCBRSmaColor":
				case "btnBWMFILine":
					functionReturnValue = Colorvalidate(txtAvgPeriod, 1, 999999);
					break;
				case "slow1TextBox":
				case "slow2TextBox":
				case "slow3TextBox":
					functionReturnValue = true;
					if (!(Colorvalidate(txtSlow1, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtSlow2, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtSlow3, 1, 999999);
					break;
				case "btnBiasColor":
					functionReturnValue = Colorvalidate(txtAvgPeriod, 1, 999999);
					break;
				case "btnStochasticRSIUp":
				case "btnStochasticRSIDown":
					functionReturnValue = true;
					// For the Stochastic RSI colour actions, the first value may be fractional
					// down to 0.001, while the second must be at least 2.
					if (!(Colorvalidate(txtValue1, 0.001, 999999d))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtValue2, 2, 999999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtValue3, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtValue4, 1, 999999);
					break;
				case "txtADXVal":
				case "txtADXVal2":
					// Both ADX level actions validate the single txtAdxLevel box against 0–100.
					functionReturnValue = Colorvalidate(txtAdxLevel, 0, 100);
					break;
				case "txtADXPeriod":
					functionReturnValue = true;
					// The period check receives 14 as both lower and upper bound. The upper and
					// lower ADX lines are then each checked against 1–100.
					if (!(Colorvalidate(txtAdxPeriod, 14, 14))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtAdxUpper, 1, 100))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtAdxLower, 1, 100);
					break;
				case "txtADXPeriodSmooth":
					functionReturnValue = true;
					// The three levels must rise strictly and the step may not exceed the middle
					// level. With levels 10, 20 and 30: level 1 must be 1–20, level 2 must be
					// 11–30, level 3 must be 21–765, and the step must be 1–20. Empty or
					// non-integer level text fails validation.
					int adxLevel1, adxLevel2, adxLevel3;
					// All three levels must parse as integers first, so the Convert.ToInt32 calls
					// used as bounds below cannot throw on this text.
					if (!int.TryParse(txtLevel1.Text, out adxLevel1) || !int.TryParse(txtLevel2.Text, out adxLevel2) || !int.TryParse(txtLevel3.Text, out adxLevel3)) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtLevel1, 1, Convert.ToInt32(txtLevel2.Text)))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtLevel2, Convert.ToInt32(txtLevel1.Text) + 1, Convert.ToInt32(txtLevel3.Text)))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtLevel3, Convert.ToInt32(txtLevel2.Text) + 1, 765))) {
						functionReturnValue = false;
						break;
					}
					// The step bound is level 2 read as a double. With level 2 at 20, a step of 25
					// fails.
					functionReturnValue = Colorvalidate(txtLevelStep, 1d, Convert.ToDouble(txtLevel2.Text));
					break;
				case "btnEspmaFastLine":
					functionReturnValue = true;
					// The line period is checked before the average period, and both use 1–999999.
					if (!(Colorvalidate(txtLinePeriod, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtAvgPeriod, 1, 999999);
					break;
				//Auto Pivot
				case "btnAutoPivotHigh":
				case "btnAutoPivotLow":
				case "btnAutoPivotSelectedRange":
					functionReturnValue = true;
					// Pivot left and right bar counts are checked in that order.
					if (!(Colorvalidate(txtPivotLeft, 1, 999999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtPivotRight, 1, 999999);
					break;
				//Swing
				case "btnSwingHighLow":
				case "btnSwingClose":
				case "btnSwingOpen":
					// Swing buttons check txtPivotSwing up to 9999, while the swing check boxes
					// check txtSwingBars up to 99999.
					functionReturnValue = Colorvalidate(txtPivotSwing, 1, 9999);
					break;
				case "chkSwingHighLow":
				case "chkSwingClose":
				case "chkSwingOpen":
					functionReturnValue = Colorvalidate(txtSwingBars, 1, 99999);
					break;
				//Auto Trendline
				case "btnAutoTrendlineHighLowHigh":
					// Only the high/low-high trendline checks the search distance. The other three
					// trendline actions check txtTrendPeriod.
					functionReturnValue = Colorvalidate(txtAutoTrendlineSearchDistance, 1, 99999);
					break;
				case "btnAutoTrendlineHighLowLow":
				case "btnAutoTrendlineOpenCloseHigh":
				case "btnAutoTrendlineOpenCloseLow":
					functionReturnValue = Colorvalidate(txtTrendPeriod, 1, 999999);
					break;
				case "btnLWPILine":
				case "btnPVILine":
				case "btnNVILine":
					functionReturnValue = true;
					// LWPI, PVI and NVI line actions check the three length boxes in order, each
					// in 1–99999.
					if (!(Colorvalidate(txtLength1, 1, 99999))) {
						functionReturnValue = false;
						break;
					}
					if (!(Colorvalidate(txtLength2, 1, 99999))) {
						functionReturnValue = false;
						break;
					}
					functionReturnValue = Colorvalidate(txtLength3, 1, 99999);
					break;
				case "btnSTLine":
					functionReturnValue = Colorvalidate(STPeriod, 1, 999999);
					break;
				case "btnVRReset":
				case "btnVROverBuyingColor":
					functionReturnValue = Colorvalidate(txtVrLinePeriod, 1, 999999);
					break;
				case "btnCustumStady":
					functionReturnValue = true;
					break;
				case "btnCustumReset":
				case "txtDArrColor":
					functionReturnValue = true;
					break;
				default:
					// Unknown names are logged with a tab before the name, and the result stays
					// false.
					Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogMessage(this, "You are getting Wrong inner error in Validation Method for" + '\t' + Convert.ToString(strClick));
					break;
			}
			
			// Any failed per-control check ends here, before the average-type and study-count
			// checks run.
			if (!functionReturnValue) {
				return functionReturnValue;
			}
			
			if (cmbStudy.Text != "PvtrendColor" || strClick != "PvtrendColor" || strClick != "btnStochasticRSIOk" || cmbStudy.Text != "Stochastic RSI" || strClick != "Stochastic RSI" || cmbStudy.Text != "Fractal Reset History") {
				string avgType = cmbAvgType.Text;
				if (avgType != null) {
					// An average type from this list sets the result to true. Any other text
					// leaves the result as it was.
					if (avgType == "MedPriceColor" || avgType == "OpenPriceColor" || avgType == "ClosePriceColor" || avgType == "HighPriceColor" || avgType == "LowPriceColor") {
						functionReturnValue = true;
					}
				}
				if (!functionReturnValue) {
					// This plain message box is shown only when the result is still false at this
					// point.
					DialogResult chk = MessageBox.Show("Invalid Value");
					return functionReturnValue;
				}
			}
			
			try {
				//Added to check graph is already loaded or not.
				const int availablegraph = 10;
				// If Owner is null or not a GraphContainer, the exception is caught below, logged,
				// and the method returns false.
				GraphContainer ObjGGraphContainer = (GraphContainer)this.Owner;
				// For example, 12 entries of which 2 are strategies give 12 − 2 = 10, which meets
				// availablegraph, so a call with IsCallFromMaxStudy set is refused.
				int temprowcount = ObjGGraphContainer.graphInstContainer.Values.Where(x => x.Type.ToLower() == "strategy").ToList().Count;
				
				// The single & evaluates both sides. The study count is checked against the limit
				// only when IsCallFromMaxStudy is set; strategy entries are not counted.
				if ((ObjGGraphContainer.graphInstContainer.Count - temprowcount >= availablegraph) & IsCallFromMaxStudy) {
					// The text shown is fixed and is not built from availablegraph.
					var result = MessageBoxBase.Show("Maximum number of studies per chart is 8, please delete/disable existing studies to apply new study.", "Study Editor", MessageBoxBase.MessageBoxButton.OK, MessageBoxBase.MessageBoxIcon.Warning, MessageBoxBase.SetButtonFocus.Button1);
					return false;
				}
				
				int temp = 0;
				
				// Strategy entries are skipped. Only enabled non-strategy studies count toward
				// the limit. For example, ten enabled studies return false here.
				foreach (GraphDesigner item in ObjGGraphContainer.graphInstContainer.Values) {
					if (item.Type == "strategy") {
						continue;
					} else if (!item.IsDisabled) {
						temp = temp + 1;
					}
				}
				
				// This limit applies whatever IsCallFromMaxStudy is, and it returns false without
				// showing a message.
				if (temp >= availablegraph) {
					return false;
				}
				return true;
			} catch (Exception ex) {
				// The stack trace and message are passed to ASRLHandler, and validation reports
				// failure rather than letting the exception reach the caller.
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.ASRLHandler(this, ex.StackTrace + "\r\n" + ex.Message);
				return false;
			}
		}
		
	}
}
