/*
 * Input checks for the study dialog and handlers that keep its controls in step with each other.
 * The predicates test a study type against a fixed list, test a date-range label against fixed
 * text, and block the Financial range until one of four check boxes is ticked. Key-press handlers
 * run the shared decimal filter first, then pass the box to NumbersOnlyCheck with a range for that
 * field. Check-change handlers enable or show controls from another control's Checked state, and
 * most handlers send caught exceptions to the shared error log instead of letting them reach the
 * form.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Windows.Threading;
using Pelralix.TradeTiger.Research;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        #region Variables

        #endregion

        private bool _IsStudyTypeRequired(Constants.StudyType objStudyType)
        {
            // Returns true for the sixteen listed types, which fall through to one return. Any
            // other value, including ones added to the enum later, gives false.
            switch (objStudyType)
            {
                case Constants.StudyType.Average:
                case Constants.StudyType.MomentumPro:
                case Constants.StudyType.PriceChannelTrend:
                case Constants.StudyType.AverageVolume:
                case Constants.StudyType.AccelerationBands:
                case Constants.StudyType.MACD:
                case Constants.StudyType.Momentum:
                case Constants.StudyType.PseudoColouredDarvas:
                case Constants.StudyType.ADX:
                case Constants.StudyType.LinearRegreesion:
                case Constants.StudyType.SlowStochastic:
                case Constants.StudyType.FastStochastic:
                case Constants.StudyType.BollingerBand:
                case Constants.StudyType.RSI:
                case Constants.StudyType.ROC:
                case Constants.StudyType.WilliamsR:
                    return true;
            }
            return false;
        }

        private bool CheckDateRange(string startDate)
        {
            // Matching is exact and case-sensitive, so "1 day" gives false while "1 Day" gives
            // true. A null label also gives false.
            if (startDate != null && (startDate == "1 Day" || startDate == "2 Days" || startDate == "3 Days" || startDate == "1 Week" || startDate == "2 Weeks" || startDate == "1 Month" || startDate == "3 Months" || startDate == "6 Months" || startDate == "9 Months" || startDate == "1 Year" || startDate == "2 Year" || startDate == "3 Year" || startDate == "5 Year" || startDate == "10 Year" || startDate == "Financial"))
                return true;

            return false;
        }
        private bool ValidateFinancialValues(string selectedType)
        {
            try
            {
                if (selectedType == "Financial")
                {
                    // The check applies only when the label is "Financial". Every other label
                    // returns true without looking at the boxes.
                    if (!sw.Checked && !sv.Checked && !sx.Checked && !sq.Checked)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult objUserDialogueResult = CustomMessageBox.CustomMessageBox.Show("Please select atleast one Financial Type (EPS,PE,ROE,ROCE,BV) to proceed.", "TradeTiger");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.UpdateError(this, "ValidateFinancialValues: " + ex.Message + ex.StackTrace);
                // If an exception occurs, the error is logged and the result is false, so a
                // failure stops the caller.
                return false;
            }

        }

        private void rbMovingDays_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Both controls follow the same Checked state, so the two are enabled or disabled
                // together.
                wa.Enabled = vz.Checked;
                wb.Enabled = vz.Checked;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.UpdateError(this, "rbMovingDays_CheckedChanged: " + ex.Message + ex.StackTrace);
            }
        }


        private void txtPercentage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // NumbersOnlyCheck runs only for keys the decimal filter did not already mark as
            // handled. This one passes a range of 1 to 100.
            Utilities.UserInputManager.OnFilterDecimal(sender, e);
            if (!e.Handled)
            {
                NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 100f);
            }
        }

        private void txtValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterDecimal(sender, e);
            if (!e.Handled)
            {
                // Same order as the percentage box, but with a range of 0 to 99999.
                NumbersOnlyCheck((TextBox)sender, e, 0, 0f, 99999f);
            }
        }

        private void txtMultiplier_KeyPress(object sender, KeyPressEventArgs e)
        {
            Utilities.UserInputManager.OnFilterDecimal(sender, e);
            if (!e.Handled)
            {
                // Same order again, with a range of 1 to 10.
                NumbersOnlyCheck((TextBox)sender, e, 0, 1f, 10f);
            }
        }

        public void AddSelectedScrip(ScripData[] scripData)
        {
            try
            {
                // Only the first element is used. A null or empty array throws here, and the catch
                // logs it, leaving fa and YF unchanged.
                fa = scripData[0];
                YF.Text = fa.Symbol+"_"+fa.ExpiryDate;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.UpdateError(this, "[AddSelectedScrip  SelectStudyType]" + ex.Message + ex.StackTrace);
            }
        }

        private void cbMaxXPE_CheckedChanged(object sender, EventArgs e)
        {
            ya.Enabled = yc.Checked;
            // SetMethodCalculationEnabled gets the same state as ya, so the two stay in step.
            SetMethodCalculationEnabled(yc.Checked);

        }

        private void cbMakeDeafualt_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rbArithmeticSeries_CheckedChanged(object sender, EventArgs e)
        {
            aaa.Visible = zz.Checked;
        }

        private void rbPB1Graph_CheckedChanged(object sender, EventArgs e)
        {
            aah.Visible = aai.Checked;
        }

        private void rbInterval_CheckedChanged(object sender, EventArgs e)
        {
            // Sets aag visible on every change of this button, whether it becomes checked or
            // unchecked.
            aag.Visible = true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from SetValue is logged rather than shown to the user.
                SetValue(true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.UpdateError(this, "btnOk_Click: " + ex.Message + ex.StackTrace);
            }
        }

        private void cbMACrossOver_CheckedChanged(object sender, EventArgs e)
        {
            // Shows aae only while aad is checked.
            if (!(this.aad.Checked))
            {
                this.aae.Visible = false;
            }
            else
            {
                this.aae.Visible = true;
            }
        }

        private void rbPE1Graph_CheckedChanged(object sender, EventArgs e)
        {
            // Same body as the PB1 handler, so either button updates aah from aai.
            aah.Visible = aai.Checked;
        }

        private void pnlStudy_Paint(object sender, PaintEventArgs e)
        {
        }

        void rbButton_LostFocus(object sender, EventArgs e)
        {
        }
    }
}
