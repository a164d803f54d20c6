/*
 * Builds the inputs for the study form: a comma-separated list of option contract names chosen by
 * the checked strike options, checks on whether a compare-chart symbol and interval already match
 * the chart, the active graph key, and the Input and Renko style combo box rows. SetStripOptions
 * fills ff as a side effect and returns the names it put there, except in the "Previous Week"
 * case. Both combo loaders unbind the combo, reuse their DataTable, add the two columns once, and
 * rebind with ValueMember and DisplayMember set to those columns.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        /// <summary>
        /// Tries aaf, aad, zz and aai in that order, and only the first checked one is used; if
        /// none is checked the result is an empty string. Any exception is logged and the names
        /// built up to that point are returned.
        /// </summary>
        private string SetStripOptions()
        {
            string strStripPrices = "";
            try
            {
                if (ff == null)
                {
                    ff = new List<StrikePriceDetails>();
                }
                // ff is emptied on every call, even when the "Previous Week" branch adds nothing
                // to it.
                ff.Clear();
                // Takes the first space-separated token of ExpiryDate and uppercases it, so "ab
                // cd" becomes "AB".
                string strMonth = this.graphContainer.ExpiryDate.Split(' ')[0];
                strMonth = strMonth.ToUpper();
                // The symbol code is passed to GetCompanyDetails as-is, except that NIFTY is sent
                // as FUTIDX and BANKNIFTY as FUTSTK.
                string strYear = this.graphContainer.GraphContainerProperties.SymbolCode;
                if (strYear == "NIFTY")
                {
                    strYear = "FUTIDX";
                }
                else if (strYear == "BANKNIFTY")
                {
                    strYear = "FUTSTK";
                }
                if (aaf.Checked)
                {
                    // This branch returns a fixed label rather than contract names.
                    strStripPrices = "Previous Week";
                }
                else
                {
                    if (aad.Checked)
                    {
                        fd.Clear();
                        // Keeps only "CE" entries of fe whose strike, as a string, is in fb or fc.
                        // The continue stops an entry whose strike is in both from being added
                        // twice to fd and ff.
                        foreach (StrikePriceDetails sp in fe)
                        {
                            if (fb.Contains(sp.StrikePrice.ToString()))
                            {
                                if ((sp.option) == "CE")
                                {
                                    fd.Add(sp.companyName);
                                    ff.Add(sp);
                                    continue;
                                }
                            }
                            if (fc.Contains(sp.StrikePrice.ToString()))
                            {
                                if ((sp.option) == "CE")
                                {
                                    fd.Add(sp.companyName);
                                    ff.Add(sp);
                                }
                            }
                        }
                        strStripPrices = string.Join(",", fd);
                    }
                    else if (zz.Checked)
                    {
                        // The range comes from aab and the spot from the strike of the item
                        // selected in aac. When nothing is selected, ff stays empty and the result
                        // is "".
                        int iStrickPriceRange = Convert.ToInt32(aab.Value);

                        StrikePriceDetails spd = aac.SelectedItem as StrikePriceDetails;

                        if (spd != null)
                        {
                            float fSpot = spd.StrikePrice;
                            // ff is replaced by the returned list rather than filled. The loop
                            // below joins the names with commas, with no leading comma, the same
                            // result string.Join would give.
                            ff = TWS.GetCompanyDetails(strYear, strMonth, aao.SelectedItem.ToString(), fSpot.ToString(), iStrickPriceRange);
                            foreach (var studyinput3 in ff)
                            {
                                if (strStripPrices == "")
                                {
                                    strStripPrices = strStripPrices + studyinput3.companyName;
                                }
                                else
                                {
                                    strStripPrices = strStripPrices + "," + studyinput3.companyName;
                                }
                            }
                        }
                    }
                    else if (aai.Checked)
                    {

                        int iStrickPriceRange = Convert.ToInt32(aah.Value);

                        // Same lookup as the branch above, but the spot is the chart's last traded
                        // price and the range comes from aah.
                        float fSpot = this.graphContainer.LastTradedPrice;
                        ff = TWS.GetCompanyDetails(strYear, strMonth, aao.SelectedItem.ToString(), fSpot.ToString(), iStrickPriceRange);
                        foreach (var studyinput3 in ff)
                        {
                            if (strStripPrices == "")
                            {
                                strStripPrices = strStripPrices + studyinput3.companyName;
                            }
                            else
                            {
                                strStripPrices = strStripPrices + "," + studyinput3.companyName;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Error in SetStripOptions() " + ex.Message + "|" + ex.ToString());
            }
            return strStripPrices;

        }

        /// <summary>
        /// Returns false when any CompareChart study on the chart has the same symbol code and
        /// interval as this form's SymbolInfo, and true when none matches. It also returns false if
        /// an exception is caught.
        /// </summary>
        private bool CheckIsActiveParameter()
        {
            try
            {

                // Only designers whose Param is an IStudy are kept, so the null check on study
                // below never fails for these items.
                List<GraphDesigner> graphDesigners = this.graphContainer.graphInstContainer.Values.Where(g => g.Param is IStudy).ToList();
                foreach (GraphDesigner graphDesigner in graphDesigners)
                {
                    IStudy study = graphDesigner.Param as IStudy;
                    if (study != null)
                    {
                        CompareChart compareChart = study as CompareChart;
                        if (compareChart != null)
                        {
                            if (this.SymbolInfo.SymbolCode == compareChart.InParam.StrInSymbolCode)
                            {
                                if (this.SymbolInfo.Interval == compareChart.InParam.StrInInterval)
                                {
                                    return false;
                                }

                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Error in CheckIsActiveParameter()" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Compares the owning GraphContainer's symbol code and interval with those in ccp and
        /// returns false only when both match. A null ccp or null Owner gives true. An Owner that
        /// is not a GraphContainer makes the cast throw, and the catch returns false.
        /// </summary>
        private bool CompareChartCheckIsActiveParameter(CompareChartParam ccp)
        {
            try
            {
                GraphContainer gc = (GraphContainer)this.Owner;
                if (ccp != null)
                {
                    if (gc != null && ccp != null)
                    {
                        if (gc.GraphContainerProperties.SymbolCode == ccp.SymbolInfo.SymbolCode)
                        {
                            if (gc.GraphContainerProperties.Interval == ccp.SymbolInfo.Interval)
                            {
                                return false;
                            }

                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "CompareChartCheckIsActiveParameter() " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the key equal to the string form of GetActiveGraph("ActiveGraph"), but only if
        /// that entry's IsActive is set; otherwise it returns String.Empty. GetActiveGraph is
        /// called again for each key.
        /// </summary>
        private static string GetSymbolCodeForActive(GraphContainer graphContainer)
        {
            foreach (string key in graphContainer.graphInstContainer.Keys)
            {
                if (key == Convert.ToString(graphContainer.GetActiveGraph("ActiveGraph")))
                {
                    if (graphContainer.graphInstContainer[key].IsActive)
                    {
                        return key;
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// After the base handling, tells the owner's ofrmModifyStudy, if there is one, to update
        /// its buttons. Any exception, including a failed cast of Owner, is caught, and the catch
        /// block then calls base.OnShown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            try
            {
                base.OnShown(e);
                GraphContainer gc = (GraphContainer)this.Owner;
                if (gc.ofrmModifyStudy != null)
                {
                    gc.ofrmModifyStudy.SetEnableAndDisableButton();
                }

            }
            catch
            {
                base.OnShown(e);
            }
        }

        public void LoadInputCombo()
        {
            // The data source is cleared before the rows are reset so the combo is not bound to eh
            // while its rows and columns change.
            cmbInput.DataSource = null;
            this.eh.Rows.Clear();
            // The columns are added only on the first call, so the table can be refilled on later
            // calls without a duplicate-column error.
            if (!this.eh.Columns.Contains("ParmCode"))
            {
                DataColumn colParmCode = eh.Columns.Add("ParmCode", typeof(string));
            }
            if (!this.eh.Columns.Contains("GroupText"))
            {
                DataColumn colGroupText = eh.Columns.Add("GroupText", typeof(string));
            }
            // Each row uses the same text for its value and its display text, so SelectedValue can
            // be set by label, as with "Price" below.
            DataRow drPrice = this.eh.Rows.Add(new object[] { "Price", "Price" });
            DataRow drVolume = this.eh.Rows.Add(new object[] { "Volume", "Volume" });
            DataRow drOpenInterest = this.eh.Rows.Add(new object[] { "Open Interest", "Open Interest" });
            DataRow drIndicator = this.eh.Rows.Add(new object[] { "Indicator", "Indicator" });

            if (cmbStudy.SelectedItem != null)
            {
                // ItemArray[1] is the second column of the selected study row. A "Spread" study or
                // a cg text of "Market Watch" adds two market watch rows, giving nine rows instead
                // of seven.
                if (Convert.ToString(((DataRowView)cmbStudy.SelectedItem).Row.ItemArray[1]) == "Spread" || cg.Text == "Market Watch")
                {
                    DataRow drCompanySpread = this.eh.Rows.Add(new object[] { "Market Watch Contracts", "Market Watch Contracts" });
                    DataRow drCSpread = this.eh.Rows.Add(new object[] { "Other Market Watch Contracts", "Other Market Watch Contracts" });
                }
            }
            DataRow drWVAP = this.eh.Rows.Add(new object[] { "WVAP", "WVAP" });
            DataRow drCual = this.eh.Rows.Add(new object[] { "Custom Indicator", "Custom Indicator" });
            DataRow drFutures = this.eh.Rows.Add(new object[] { "Futures", "Futures" });
            cmbInput.DataSource = this.eh;

            // ValueMember has to be set before SelectedValue so that "Price" is matched against
            // the ParmCode column.
            cmbInput.ValueMember = "ParmCode";
            cmbInput.DisplayMember = "GroupText";
            cmbInput.SelectedValue = "Price";
        }

        /// <summary>
        /// Refills dt with the rows Close and ReversalRise in the same way as LoadInputCombo, then
        /// selects index 0 so Close is the default.
        /// </summary>
        private void LoadRenkoAndHaikeenEffect()
        {
            this.dt.Rows.Clear();
            cmbRenkoStyle.DataSource = null;
            if (!this.dt.Columns.Contains("ParmCode"))
            {
                DataColumn colParmCode = dt.Columns.Add("ParmCode", typeof(string));
            }
            if (!this.dt.Columns.Contains("GroupText"))
            {
                DataColumn colGroupText = dt.Columns.Add("GroupText", typeof(string));
            }
            DataRow drClose = this.dt.Rows.Add(new object[] { "Close", "Close" });
            DataRow drReversalRises = this.dt.Rows.Add(new object[] { "ReversalRise", "ReversalRise" });
            cmbRenkoStyle.DataSource = this.dt;

            cmbRenkoStyle.ValueMember = "ParmCode";
            cmbRenkoStyle.DisplayMember = "GroupText";
            cmbRenkoStyle.SelectedIndex = 0;
        }
    }
}
