/*
 * Two form helpers: one confirms that an edit request has at least one of six checkboxes ticked,
 * warning the user otherwise, and one shows or hides five controls from two flags.
 */
using System;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        #region Methods

        private bool ToggleServmode(string message)
        {
            try
            {
                // Any message other than "Edit" passes without checking the boxes.
                if (message != "Edit") return true;
                
                if (lj.Checked == false && li.Checked == false 
                    && lg.Checked == false && lh.Checked == false 
                    && le.Checked == false && lf.Checked == false)
                {
                    var result = CustomMessageBox.CustomMessageBox.Show("Nothing was selected to modify","Edit");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are reported through the shared error event and treated as a refusal.
                GeneralEvents.Reference.TripErrorEvent(this, ex.Message + " >> " + ex.StackTrace);
                return false;
            }
        }

        private void ShowDisableCon(bool aroonChkd, bool fastmaChkd)
        {
            // The first flag drives three controls and the second drives two.
            qk.Visible = aroonChkd;
            qn.Visible = fastmaChkd;
            qp.Visible = aroonChkd;
            qq.Visible = aroonChkd;
            qr.Visible = fastmaChkd;
        }

        #endregion
    }
}
