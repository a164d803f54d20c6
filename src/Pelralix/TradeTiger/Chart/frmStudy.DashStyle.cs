using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Care = Pelralix.TradeTiger.Global.GeneralEvents;



namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        #region Methods

        /// <summary>
        /// Maps the line-style text chosen in the study dialog to a pen dash pattern. Matching is
        /// exact and case-sensitive, so any other text, including null or empty, yields Solid.
        /// </summary>
        private DashStyle ComboBoxToDashStyle(string comboBoxText)
        {
            // Solid is set up front so the method still returns a usable style if the try block
            // throws.
            DashStyle dStyle = DashStyle.Solid;

            try
            {
                // Convert the user's selecton in our combo box to 
                // a dash-style enumerated value.
                if (comboBoxText == "Dash")
                {
                    dStyle = DashStyle.Dash;
                }
                else if (comboBoxText == "DashDot")
                {
                    dStyle = DashStyle.DashDot;
                }
                else if (comboBoxText == "DashDotDot")
                {
                    dStyle = DashStyle.DashDotDot;

                }
                else if (comboBoxText == "Dot")
                {
                    dStyle = DashStyle.Dot;
                }
                else
                {
                    dStyle = DashStyle.Solid;
                }
            }
            catch (Exception exp)
            {
                // Failures are logged, not rethrown, and the caller gets the default Solid style.
                Care.Reference.Error(this, "Error from ComboBoxToDashStyle:" + exp.ToString());
            }

            return dStyle;
        }

        #endregion
    }
}
