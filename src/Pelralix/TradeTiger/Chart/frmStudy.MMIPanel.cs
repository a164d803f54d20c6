/*
 * Handles the study dialog's numeric input boxes and its panels of horizontal level lines. Each
 * numeric key press runs through a KeyPressCheck method, and ModifierKeysExtns.CheckAlpha then
 * decides whether NumbersOnlyCheck runs, with different arguments per box. Changing the symbol
 * rewrites each level label in the CPR and MMI panels to start with the new symbol, empties their
 * text boxes and the period box, and then calls SetPeriodLineControls. The step buttons change
 * their own text through DecrementedValueStr or IncrementedValueStr. In PE band mode the decrement
 * buttons also pass the new value into a line of the PEBand found at selKey in the active chart.
 * Handlers wrapped in try report any exception through GeneralEvents.Reference.DisplayMessage.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
	public partial class frmStudy : Form
	{
		/// <summary>
		/// Empties both level panels by removing their child controls. MMI is cleared first, so if
		/// that throws, the CPR panel is left as it was and the exception is only reported.
		/// </summary>
		private void ClearLinePanels()
		{
			try
			{
				pnlMMI.Controls.Clear();
				pnlCPR.Controls.Clear();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "btnMMIReset_Click" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		private void pnlOHLC_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// KeyPressCheck.Check runs here, where the other numeric boxes in this file use
				// EnableDecimal. The OHLC boxes also pass different arguments to NumbersOnlyCheck:
				// 2, 0.1 and 50000.
				KeyPressCheck.Check(sender, e);
				if (!ModifierKeysExtns.CheckAlpha(e))
				{
					// The cast needs the sender to be a TextBox; any other sender throws, and the
					// catch shows the message.
					TextBox textbox = (TextBox)sender;
					bool flag = NumbersOnlyCheck(textbox, e, 2, 0.1f, 50000f);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "pnlOHLC_KeyPress" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		/// <summary>
		/// Builds a level label's text from the symbol, the suffix and the time, adding a trailing
		/// "*" according to the symbol's entry in Constants.ExchangeTime. That entry is read as an
		/// opening and a closing value split on '-', and time must parse as an integer for the NSE
		/// and MCX checks.
		/// </summary>
		private void SetHorizontalPeriodLineText(Label line, string time)
		{
			try
			{
				string sessionTime = Constants.ExchangeTime[cmbSymbol.Text];
				if (sessionTime != string.Empty)
				{
					// For NSE a time inside the session text or later than the opening value gets
					// a trailing "*"; an earlier time gets the plain text.
					if (cmbSymbol.Text == "NSE")
					{
						if (sessionTime.Contains(time))
						{
							line.Text = cmbSymbol.Text + Constants.HorizontalLineSuffix + time + "*";
						}
						else if (Convert.ToInt32(time) > Convert.ToInt32(sessionTime.Split('-')[0].Trim()))
						{
							// Example: with session "0915-1530" and time "1600", Contains fails,
							// but 1600 > 915, so this branch adds the "*".
							line.Text = cmbSymbol.Text + Constants.HorizontalLineSuffix + time + "*";
						}
						else
						{
							line.Text = cmbSymbol.Text + Constants.HorizontalLineSuffix + time;
						}
					}
					else if (cmbSymbol.Text == "MCX")
					{
						// MCX compares against the closing value instead and also marks an equal
						// time. With "0900-2330", time "2330" gets "*" and "2329" does not.
						if (Convert.ToInt32(time) >= Convert.ToInt32(sessionTime.Split('-')[1].Trim()))
						{
							line.Text = cmbSymbol.Text + Constants.HorizontalLineSuffix + time + "*";
						}
						else
						{
							line.Text = cmbSymbol.Text + Constants.HorizontalLineSuffix + time;
						}
					}
					else
					{
						line.Text = cmbSymbol.Text + Constants.HorizontalLineSuffix + time;
					}
				}
				else
				{
					// An empty session text skips every check, so the label never gets a "*".
					line.Text = cmbSymbol.Text + Constants.HorizontalLineSuffix + time;
				}
			}
			catch (Exception ex)
			{
				// A failed lookup or parse lands here, and line.Text keeps its old value.
				GeneralEvents.Reference.DisplayMessage(this, "SetHorizontalPeriodLineText" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		/// <summary>
		/// Relabels every level line for the newly chosen symbol and clears the values entered in
		/// both level panels and in txtPeriod.
		/// </summary>
		private void cmbSymbol_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// The closing value is parsed before the empty-label check. A session text with no
				// '-' or a non-numeric closing part therefore throws here even when there is
				// nothing to relabel. Parsing drops leading zeros, so "0930" becomes 930 and is
				// later passed on as "930".
				int closingTime = Convert.ToInt32(Constants.ExchangeTime[cmbSymbol.Text].Split('-')[1].Trim());
				if (string.IsNullOrEmpty(lblCalcPeriod.Text))
				{
					return;
				}
				// The period label receives the closing time. Under NSE it gets a "*" when the
				// session text contains that number or when the number exceeds the opening value.
				SetHorizontalPeriodLineText(lblCalcPeriod, closingTime.ToString());
				foreach (Panel pnl in pnlCPR.Controls.OfType<Panel>())
				{
					// Label.ToString ends with the label's Text, so this filter keeps labels whose
					// text ends with the suffix. ToList fixes that set before any text is
					// rewritten.
					foreach (Label line in pnl.Controls.OfType<Label>()
						.Where(x => x.ToString().EndsWith(Constants.HorizontalLineSuffix))
						.ToList())
					{
						// The time passed on is the four characters that start one past the
						// suffix's first index, trimmed. SetHorizontalPeriodLineText then prefixes
						// the new symbol and redoes the "*" check.
						SetHorizontalPeriodLineText(line, line.Text.Substring(line.Text.IndexOf(Constants.HorizontalLineSuffix) + 1, 4).Trim());
					}
					foreach (TextBox item in pnl.Controls.OfType<TextBox>())
					{
						// Entered values are cleared in every CPR sub-panel, including those
						// without matching labels.
						item.Text = "";
					}
				}
				foreach (Panel pnl2 in pnlMMI.Controls.OfType<Panel>())
				{
					foreach (Label line in pnl2.Controls.OfType<Label>()
						.Where(x => x.ToString().EndsWith(Constants.HorizontalLineSuffix))
						.ToList())
					{
						// Unlike the CPR loop, the MMI labels are rebuilt with the new symbol only
						// and get no session "*" check; the kept substring starts just after the
						// suffix.
						line.Text = cmbSymbol.Text + Constants.HorizontalLineSuffix + line.Text.Substring(line.Text.IndexOf(Constants.HorizontalLineSuffix) + Constants.HorizontalLineSuffix.Length).Trim();
					}
					foreach (TextBox item in pnl2.Controls.OfType<TextBox>())
					{
						item.Text = "";
					}
				}
				txtPeriod.Text = "";
				// Runs only after txtPeriod has been emptied, so it sees a blank period.
				SetPeriodLineControls();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "ResetHorizontalLines" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		private void pnlMMI_KeyPress(object sender, KeyPressEventArgs e)
		{
			// The MMI and CPR boxes share the same checks and pass 2, 1 and 100 to
			// NumbersOnlyCheck. With no try/catch, a sender that is not a TextBox throws out of
			// the handler.
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 2, 1f, 100f);
			}
		}

		private void pnlCPR_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 2, 1f, 100f);
			}
		}

		/// <summary>
		/// In MMI mode only the button text steps down. In PE band mode the stepped-down text goes
		/// to ChartPro.ConvertValueToDouble together with the band's AvgPELine. The button then
		/// shows that line's Label() result, so the line, not the old text, decides what is
		/// displayed. Any other study name does nothing.
		/// </summary>
		private void btnDecreasePlusTwoStdDev_Click(object sender, EventArgs e)
		{
			try
			{
				if (Text == Constants.StudyMMIName)
				{
					btnDecreasePlusTwoStdDev.Text = DecrementedValueStr(btnDecreasePlusTwoStdDev.Text);
				}
				else if (Text == Constants.StudyPEBandName)
				{
					// selKey must address a PEBand in the active chart's graphInstContainer; an
					// object of another type fails the cast and is reported by the catch.
					PEBand indicInfo = (PEBand)this.GetActiveBaseChart().graphInstContainer[selKey];
					ChartPro.ConvertValueToDouble(indicInfo.AvgPELine, DecrementedValueStr(btnDecreasePlusTwoStdDev.Text));
					btnDecreasePlusTwoStdDev.Text = indicInfo.AvgPELine.Label();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "btnDecreasePlusTwoStdDev_Click" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		/// <summary>
		/// Same pattern as the previous handler, bound to SDPlusOne.
		/// </summary>
		private void btnDecreasePlusThreeStdDev_Click(object sender, EventArgs e)
		{
			try
			{
				if (Text == Constants.StudyMMIName)
				{
					btnDecreasePlusThreeStdDev.Text = DecrementedValueStr(btnDecreasePlusThreeStdDev.Text);
				}
				else if (Text == Constants.StudyPEBandName)
				{
					PEBand indicInfo = (PEBand)this.GetActiveBaseChart().graphInstContainer[selKey];
					ChartPro.ConvertValueToDouble(indicInfo.SDPlusOne, DecrementedValueStr(btnDecreasePlusThreeStdDev.Text));
					btnDecreasePlusThreeStdDev.Text = indicInfo.SDPlusOne.Label();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "btnDecreasePlusThreeStdDev_Click" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		/// <summary>
		/// Same pattern, bound to SDMinusOne.
		/// </summary>
		private void btnDecreasePlusFourStdDev_Click(object sender, EventArgs e)
		{
			try
			{
				if (Text == Constants.StudyMMIName)
				{
					btnDecreasePlusFourStdDev.Text = DecrementedValueStr(btnDecreasePlusFourStdDev.Text);
				}
				else if (Text == Constants.StudyPEBandName)
				{
					PEBand indicInfo = (PEBand)this.GetActiveBaseChart().graphInstContainer[selKey];
					ChartPro.ConvertValueToDouble(indicInfo.SDMinusOne, DecrementedValueStr(btnDecreasePlusFourStdDev.Text));
					btnDecreasePlusFourStdDev.Text = indicInfo.SDMinusOne.Label();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "btnDecreasePlusFourStdDev_Click" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		/// <summary>
		/// Same pattern, bound to SDPlusTwo.
		/// </summary>
		private void btnDecreasePlusFiveStdDev_Click(object sender, EventArgs e)
		{
			try
			{
				if (Text == Constants.StudyMMIName)
				{
					btnDecreasePlusFiveStdDev.Text = DecrementedValueStr(btnDecreasePlusFiveStdDev.Text);
				}
				else if (Text == Constants.StudyPEBandName)
				{
					PEBand indicInfo = (PEBand)this.GetActiveBaseChart().graphInstContainer[selKey];
					ChartPro.ConvertValueToDouble(indicInfo.SDPlusTwo, DecrementedValueStr(btnDecreasePlusFiveStdDev.Text));
					btnDecreasePlusFiveStdDev.Text = indicInfo.SDPlusTwo.Label();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "btnDecreasePlusFiveStdDev_Click" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		/// <summary>
		/// Same pattern, bound to SDMinusTwo.
		/// </summary>
		private void btnDecreasePlusSixStdDev_Click(object sender, EventArgs e)
		{
			try
			{
				if (Text == Constants.StudyMMIName)
				{
					btnDecreasePlusSixStdDev.Text = DecrementedValueStr(btnDecreasePlusSixStdDev.Text);
				}
				else if (Text == Constants.StudyPEBandName)
				{
					PEBand indicInfo = (PEBand)this.GetActiveBaseChart().graphInstContainer[selKey];
					ChartPro.ConvertValueToDouble(indicInfo.SDMinusTwo, DecrementedValueStr(btnDecreasePlusSixStdDev.Text));
					btnDecreasePlusSixStdDev.Text = indicInfo.SDMinusTwo.Label();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "btnDecreasePlusSixStdDev_Click" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		/// <summary>
		/// Same pattern, bound to FWPELine. Going by its code, this handler steps the value down
		/// rather than restoring a default.
		/// </summary>
		private void btnMMIReset_Click(object sender, EventArgs e)
		{
			try
			{
				if (Text == Constants.StudyMMIName)
				{
					btnMMIReset.Text = DecrementedValueStr(btnMMIReset.Text);
				}
				else if (Text == Constants.StudyPEBandName)
				{
					PEBand indicInfo = (PEBand)this.GetActiveBaseChart().graphInstContainer[selKey];
					ChartPro.ConvertValueToDouble(indicInfo.FWPELine, DecrementedValueStr(btnMMIReset.Text));
					btnMMIReset.Text = indicInfo.FWPELine.Label();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "btnMMIReset_Click" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
			}
		}

		/// <summary>
		/// Reads rdFast.Checked, not the combo's selection, and loads one of two preset sets. Fast
		/// hides pnlFastK and tpGeneral, picks the HLC study, sets smoothing 6, K 10 and D 3, and
		/// sets cmbInput to "Slow". Otherwise it shows both, picks Close, sets smoothing 10, K 10
		/// and D 3, and sets cmbInput to "Fast".
		/// </summary>
		private void cmbFastSlow_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (rdFast.Checked)
			{
				pnlFastK.Visible = false;
				// FindString returns -1 when no item starts with the text, and that sets
				// SelectedIndex to -1, leaving no study selected.
				cmbStudies.SelectedIndex = cmbStudies.FindString(Constants.HLC);
				txtSmoothingPeriod.Text = 6.ToString();
				txtKPeriod.Text = 10.ToString();
				txtDPeriod.Text = 3.ToString();
				cmbInput.Text = "Slow";
				tpGeneral.Hide();
				// Returns early so the preset below does not overwrite these values.
				return;
			}
			pnlFastK.Visible = true;
			cmbStudies.SelectedIndex = cmbStudies.FindString(Constants.Close);
			txtSmoothingPeriod.Text = 10.ToString();
			txtKPeriod.Text = 10.ToString();
			txtDPeriod.Text = 3.ToString();
			cmbInput.Text = "Fast";
			tpGeneral.Show();
		}

		private void txtPeriod_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				// The period box passes 0, 1 and 999999 to NumbersOnlyCheck, while the other
				// period boxes below pass 99999 as the last value.
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 999999f);
			}
		}

		private void txtDPeriod_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 99999f);
			}
		}

		private void txtKPeriod_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 99999f);
			}
		}

		private void txtSignal_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void txtSmoothingPeriod_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 99999f);
			}
		}

		private void txtClosing_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 99999f);
			}
		}

		private void txtWVPNeg_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 99999f);
			}
		}

		private void txtWVPPos_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 99999f);
			}
		}

		private void txtShortPeriod_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 99999f);
			}
		}

		private void txtLongPeriod_KeyPress(object sender, KeyPressEventArgs e)
		{
			KeyPressCheck.EnableDecimal(sender, e);
			if (!ModifierKeysExtns.CheckAlpha(e))
			{
				bool flag = NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 99999f);
			}
		}

		/// <summary>
		/// Unlike the decrement handlers, the increase handlers have no try/catch and never touch a
		/// PEBand line, so a click changes only the button text. An exception from
		/// IncrementedValueStr leaves the handler unhandled.
		/// </summary>
		private void btnIncreasePlusTwoStdDev_Click(object sender, EventArgs e)
		{
			// Both study names take the same action here and the button text changes through
			// IncrementedValueStr.
			if (Text == Constants.StudyMMIName)
			{
				btnIncreasePlusTwoStdDev.Text = IncrementedValueStr(btnIncreasePlusTwoStdDev.Text);
				return;
			}
			if (Text == Constants.StudyPEBandName)
			{
				btnIncreasePlusTwoStdDev.Text = IncrementedValueStr(btnIncreasePlusTwoStdDev.Text);
			}
		}

		private void btnIncreasePlusThreeStdDev_Click(object sender, EventArgs e)
		{
			if (Text == Constants.StudyMMIName)
			{
				btnIncreasePlusThreeStdDev.Text = IncrementedValueStr(btnIncreasePlusThreeStdDev.Text);
				return;
			}
			if (Text == Constants.StudyPEBandName)
			{
				btnIncreasePlusThreeStdDev.Text = IncrementedValueStr(btnIncreasePlusThreeStdDev.Text);
			}
		}

		private void btnIncreasePlusFourStdDev_Click(object sender, EventArgs e)
		{
			if (Text == Constants.StudyMMIName)
			{
				btnIncreasePlusFourStdDev.Text = IncrementedValueStr(btnIncreasePlusFourStdDev.Text);
				return;
			}
			if (Text == Constants.StudyPEBandName)
			{
				btnIncreasePlusFourStdDev.Text = IncrementedValueStr(btnIncreasePlusFourStdDev.Text);
			}
		}

		private void btnIncreasePlusFiveStdDev_Click(object sender, EventArgs e)
		{
			if (Text == Constants.StudyMMIName)
			{
				btnIncreasePlusFiveStdDev.Text = IncrementedValueStr(btnIncreasePlusFiveStdDev.Text);
				return;
			}
			if (Text == Constants.StudyPEBandName)
			{
				btnIncreasePlusFiveStdDev.Text = IncrementedValueStr(btnIncreasePlusFiveStdDev.Text);
			}
		}

		/// <summary>
		/// Maps a study type to a fixed period length by the enum's integer value. The nine listed
		/// values give 3 and any other value gives -1; for example 26 and 27 return 3, while 28
		/// returns -1. Callers must check for -1 before using the result as a length.
		/// </summary>
		private int GetPeriodLength(Constants.StudyType type)
		{
			switch ((int)type)
			{
				case 2:
				case 9:
				case 26:
				case 27:
				case 51:
				case 52:
				case 53:
				case 54:
				case 76:
					return 3;
				default:
					return -1;
			}
		}
	}
}
