#region Using Directives

using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevExpress.Xpf.Grid.LookUp;
using MessageBox = System.Windows.MessageBox;
using Color = System.Drawing.Color;

#endregion

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// This form is a common form used for doing many operations.  It is used in context menu of chart to show following forms.
    /// 1) Adding new Technical Indicator
    /// 2) Editing existing Technical Indicator
    /// 3) Removing Technical Indicator
    /// 4) Setting preference parameters
    /// 5) Adding input for newly created technical indicators
    /// </summary>
    public partial class frmStudy : Form
    {
        #region Setting Panel Visibility

        /// <summary>
        /// This method used for setting Candle stick tree to be visible in case of Customizing input and correspondingly visibility of other controls are also set.
        /// </summary>
        public void SetCSPanelVisibility()
        {
            // Unlike ChangePanelVisibility, this shows the candlestick tree and input choice while
            // hiding the average type and add controls.
            es.Visible = true;
            treeCandleStick.Visible = true;
            this.di.Visible = false;
            this.cmbAvgType.Visible = false;
            this.stiBAdd.Visible = false;
            ei.Visible = false;
            this.ej.Visible = false;
            this.cmbInput.Visible = true;
        }

        #endregion

        #region Change Panel Visibility

        /// <summary>
        /// This method real controller for making suitable panel viisble depend upon the type of call from both side. This method checks the title of the form whether it is Maiinatining input, or parameter, or customizedinput and corresponds it these all stuff will be true.
        /// </summary>
        /// <param name="strCaption">for Title of the form</param>
        private void ChangePanelVisibility(string strCaption )
        {
            try
            {
                // The label text is reset on every call, whichever title is passed.
                this.dh.Text = GlobalResources.CustomisedInputText;
                // A null caption throws here and is reported through the catch below, with no
                // panel changed.
                if (strCaption.Contains(GlobalResources.MaintainCleanPricesCaption))
                {
                    this.dg.Visible = false;
                    this.aap.Visible = true;
                    this.cmbInput.Visible = false;
                    this.qu.Visible = false;
                }
                else
                {
                    this.aap.Visible = false;
                    this.ej.Visible = false;

                    if (strCaption.Contains(GlobalResources.CopyTemplateCaption))
                    {
                        if (this.eh.Rows.Count == 4)
                        {
                            // The found row is stored in a local that is never read, so this
                            // lookup changes neither the table nor the panels.
                            DataRow row = this.eh.Rows.Find(new object[] { "Style", GlobalResources.StyleParameter });
                        }
                    }
                    else
                    {
                        if (this.eh.Rows.Count > 4)
                        {
                            // Only the fifth row goes; with six or more rows, rows from the sixth
                            // on are left in the table.
                            this.eh.Rows.RemoveAt(4);
                        }
                    }
                    this.cmbInput.Visible = true;
                    treeCandleStick.Visible = false;
                    this.dg.Visible = true;
                    if (!strCaption.Contains(GlobalResources.CopyTemplateCaption))
                    {
                        this.nr.Visible = true;
                        // Only Panel children are shown or hidden; other controls in nr keep
                        // whatever visibility they had.
                        int i = 0;
                        while (i < this.nr.Controls.Count)
                        {
                            if (this.nr.Controls[i] is Panel)
                            {
                                string strPanelName = this.nr.Controls[i].Name;
                                // A panel shows only when the title contains its Name; the length
                                // check keeps a nameless panel hidden, since every string contains
                                // the empty string. Non-short-circuit & still evaluates both
                                // sides.
                                if (strCaption.Contains(strPanelName) & strPanelName.Length > 0)
                                {
                                    this.nr.Controls[i].Visible = true;
                                }
                                else
                                {
                                    this.nr.Controls[i].Visible = false;
                                }
                            }
                            i++;
                        }
                    }
                    else
                    {
                        this.nr.Visible = false;
                    }
                }
                // The next three checks run for every title and only ever set panels visible,
                // never hide them, so a title holding several captions shows several panels.
                if (strCaption.Contains(GlobalResources.CustomOscilatorTitle))
                {
                    this.qw.Visible = true;
                }

                if (strCaption.Contains(GlobalResources.newIndicator))
                {
                    this.ps.Visible = true;
                }

                if (strCaption.Contains(GlobalResources.ModifyIndicatorCaption))
                {
                    this.oq.Visible = true;
                }

            }
            catch (Exception ex)
            {
                // Failures are reported as message plus stack trace and not rethrown, so the
                // dialog stays open with whatever visibility was set before the error.
                GeneralEvents.Reference.RaiseErrorEvent(this, ex.Message + GlobalResources.StringCh20 + ex.StackTrace);
            }
        }

        #endregion
    }
}
