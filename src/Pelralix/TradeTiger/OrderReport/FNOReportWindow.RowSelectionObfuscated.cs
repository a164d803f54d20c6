namespace Pelralix.TradeTiger.OrderReport
{
using System;
using System.Data;
using System.Windows.Controls;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;
    
    public partial class FNOReportWindow : UserControl, IComponentConnector
    {
        private sealed partial class LDGB
        {
            /// <summary>
            /// Keeps grid row selection in step with one order request row. With the first flag
            /// value, every grid row carrying that value is unselected and unchecked; otherwise the
            /// matching row is selected or unselected by the request's status and check flag.
            /// </summary>
            internal void A()
            {
                bool isChecked;
                ReqStatus reqStatus;
                int rowIndex;
                int index;
                string checkedValue;
                // Compares the incoming row's value against the same key used for grid rows below,
                // so the whole grid is reset in one pass.
                if (global::A.ZFGB.A(global::A.UEGB.A(global::A.NFGB.A(this.abl, global::A.NEGB.A(189))), global::A.NEGB.A(218)))
                {
                    index = 0;
                    while (index < global::A.VVHB.A(this.abm.le))
                    {
                        try
                        {
                            if (global::A.GXHB.A(this.abm.le, index, global::A.NEGB.A(189)) != null)
                            {
                                if (global::A.ZFGB.A(global::A.UEGB.A(global::A.GXHB.A(this.abm.le, index, global::A.NEGB.A(189))), global::A.NEGB.A(218)))
                                {
                                    checkedValue = global::A.UEGB.A(global::A.GXHB.A(this.abm.le, index, global::A.NEGB.A(7963)));
                                    // iy is raised around each unselect and always lowered in
                                    // finally, so a throw inside the grid call cannot leave it
                                    // set.
                                    this.abm.iy = true;
                                    if (global::A.DXHB.A(this.abm.le, index, null))
                                    {
                                        global::A.BXHB.A(this.abm.le, index, null);
                                    }
                                    this.abm.iy = false;
                                    // Only a cell value that passes one of these two tests is
                                    // reset to false; other values are left as they are.
                                    if (global::A.RHGB.A(checkedValue) || global::A.RZGB.A(checkedValue))
                                    {
                                        global::A.FXHB.A(this.abm.le, index, global::A.NEGB.A(7963), (object)false);
                                    }
                                }
                            }
                        }
                        catch (global::System.Exception ex)
                        {
                            // A failure on one row is logged and the loop moves on to the next
                            // row.
                            global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, global::A.NEGB.A(88741), global::A.IFGB.A(global::A.KFGB.A(ex), global::A.NEGB.A(1664), global::A.JFGB.A(ex)));
                        }
                        finally
                        {
                            this.abm.iy = false;
                        }
                        index++;
                    }
                    // Runs once after the whole pass, not per row.
                    this.abm.R();
                }
                else
                {
                    // A null or empty check value counts as unchecked rather than going on to be
                    // parsed.
                    if (global::A.NFGB.A(this.abl, global::A.NEGB.A(7963)) != null && !global::A.UFGB.A(global::A.UEGB.A(global::A.NFGB.A(this.abl, global::A.NEGB.A(7963))), ""))
                    {
                        isChecked = global::A.SZGB.A(global::A.NFGB.A(this.abl, global::A.NEGB.A(7963)));
                    }
                    else
                    {
                        isChecked = false;
                    }
                    // Parses the status text into ReqStatus by name; text that does not match
                    // throws here, before any grid row is touched.
                    reqStatus = (ReqStatus)global::A.TUGB.A(global::A.USGB.A(typeof(ReqStatus).TypeHandle), global::A.UEGB.A(global::A.NFGB.A(this.abl, global::A.NEGB.A(12730))));
                    // Stays -1 when no grid row matches abn, which skips every status branch
                    // below.
                    rowIndex = -1;
                    int position = 0;
                    while (position < global::A.VVHB.A(this.abm.le))
                    {
                        try
                        {
                            // A row matches abn through either of two columns; when several rows
                            // match, the last one wins.
                            if (global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(189)) != null
                                && global::A.UFGB.A(global::A.UEGB.A(global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(189))), global::A.NEGB.A(218))
                                && global::A.UFGB.A(global::A.UEGB.A(global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(8114))), this.abn))
                            {
                                rowIndex = position;
                            }
                            else if (global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(189)) != null
                                && global::A.UFGB.A(global::A.UEGB.A(global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(189))), global::A.NEGB.A(218))
                                && global::A.UFGB.A(global::A.UEGB.A(global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(244))), this.abn))
                            {
                                rowIndex = position;
                            }
                            else if (global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(189)) != null
                                && global::A.ZFGB.A(global::A.UEGB.A(global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(189))), global::A.NEGB.A(218)))
                            {
                                string cellValue = global::A.UEGB.A(global::A.GXHB.A(this.abm.le, position, global::A.NEGB.A(7963)));
                                this.abm.iy = true;
                                if (global::A.DXHB.A(this.abm.le, position, null))
                                {
                                    global::A.BXHB.A(this.abm.le, position, null);
                                }
                                this.abm.iy = false;
                                if (global::A.RHGB.A(cellValue) || global::A.RZGB.A(cellValue))
                                {
                                    global::A.FXHB.A(this.abm.le, position, global::A.NEGB.A(7963), (object)false);
                                }
                            }
                        }
                        catch (global::System.Exception ex2)
                        {
                            global::A.TEGB.A(global::Pelralix.TradeTiger.Global.GeneralEvents.Reference, global::A.NEGB.A(88864), global::A.IFGB.A(global::A.KFGB.A(ex2), global::A.NEGB.A(1664), global::A.JFGB.A(ex2)));
                        }
                        finally
                        {
                            this.abm.iy = false;
                        }
                        position++;
                    }
                    // A sent request selects its row only when the two values compare as YWIB
                    // requires; otherwise the row is unselected.
                    if (reqStatus == ReqStatus.Sent && rowIndex > -1)
                    {
                        if (global::A.IHGB.A() == global::Pelralix.TradeTiger.Global.Constants.User.BackOffice)
                        {
                            global::A.SZHB.A(this.abm.lf, rowIndex);
                        }
                        if (isChecked)
                        {
                            // When the row is already selected and checked, nothing further
                            // changes, so only R runs.
                            if (global::A.DXHB.A(this.abm.le, rowIndex, null))
                            {
                                this.abm.R();
                                return;
                            }
                        }
                        string firstValue = global::A.UEGB.A(global::A.GXHB.A(this.abm.le, rowIndex, global::A.NEGB.A(276)));
                        string secondValue = global::A.UEGB.A(global::A.GXHB.A(this.abm.le, rowIndex, global::A.NEGB.A(7915)));
                        if (global::A.YWIB.A(firstValue, secondValue)
                            && global::A.UFGB.A(global::A.UEGB.A(global::A.GXHB.A(this.abm.le, rowIndex, global::A.NEGB.A(189))), global::A.NEGB.A(218)))
                        {
                            // iz is raised around the select call, as iy is around unselect.
                            this.abm.iz = true;
                            global::A.EXHB.A(this.abm.le, rowIndex, null);
                            this.abm.iz = false;
                            if (!isChecked)
                            {
                                // The check flag is written back only for a row in the Added,
                                // Modified or Unchanged state; a Deleted or Detached row is not
                                // edited.
                                if (global::A.VFGB.A(this.abl) == DataRowState.Added || (global::A.VFGB.A(this.abl) == DataRowState.Modified || global::A.VFGB.A(this.abl) == DataRowState.Unchanged))
                                {
                                    // Edits are wrapped between WYHB and VYHB so the flag change
                                    // is applied as one edit.
                                    global::A.WYHB.A(this.abl);
                                    global::A.UJGB.A(this.abl, global::A.NEGB.A(7963), (object)true);
                                    global::A.VYHB.A(this.abl);
                                }
                            }
                            global::A.QFIB.A(this.abm.le);
                        }
                        else
                        {
                            this.abm.iy = true;
                            if (global::A.DXHB.A(this.abm.le, rowIndex, null))
                            {
                                global::A.BXHB.A(this.abm.le, rowIndex, null);
                            }
                            this.abm.iy = false;
                            if (isChecked)
                            {
                                if (global::A.VFGB.A(this.abl) == DataRowState.Added || (global::A.VFGB.A(this.abl) == DataRowState.Modified || global::A.VFGB.A(this.abl) == DataRowState.Unchanged))
                                {
                                    global::A.WYHB.A(this.abl);
                                    global::A.UJGB.A(this.abl, global::A.NEGB.A(7963), (object)false);
                                    global::A.VYHB.A(this.abl);
                                }
                            }
                            global::A.QFIB.A(this.abm.le);
                        }
                    }
                    // Success is handled even with no matching row, so the BackOffice totals below
                    // still run.
                    if (reqStatus == ReqStatus.Success)
                    {
                        if (rowIndex > -1)
                        {
                            if (isChecked)
                            {
                                if (!global::A.DXHB.A(this.abm.le, rowIndex, null))
                                {
                                    this.abm.iz = true;
                                    global::A.EXHB.A(this.abm.le, rowIndex, null);
                                    this.abm.iz = false;
                                }
                            }
                            else
                            {
                                this.abm.iy = true;
                                if (global::A.DXHB.A(this.abm.le, rowIndex, null))
                                {
                                    global::A.BXHB.A(this.abm.le, rowIndex, null);
                                }
                                this.abm.iy = false;
                            }
                        }
                        if (global::A.IHGB.A() == global::Pelralix.TradeTiger.Global.Constants.User.BackOffice)
                        {
                            // Uses the running ij total and then resets it to zero, so each
                            // success is counted once.
                            this.abm.C(this.abm.lf, this.abm.ij);
                            // ii may be null, and is updated only when it is present.
                            if (this.abm.ii != null)
                            {
                                global::A.SZHB.A(this.abm.ii, global::A.HOGB.A(global::A.ZUHB.A(this.abm.ii)));
                            }
                            this.abm.ij = 0.0;
                        }
                    }
                    // A failed request that is checked ends the method without the last update,
                    // after making sure the row is selected.
                    if (reqStatus == ReqStatus.Failed && rowIndex > -1)
                    {
                        if (isChecked)
                        {
                            if (global::A.DXHB.A(this.abm.le, rowIndex, null))
                            {
                                this.abm.R();
                                return;
                            }
                            this.abm.iz = true;
                            global::A.EXHB.A(this.abm.le, rowIndex, null);
                            this.abm.iz = false;
                            return;
                        }
                        else
                        {
                            this.abm.iy = true;
                            if (global::A.DXHB.A(this.abm.le, rowIndex, null))
                            {
                                global::A.BXHB.A(this.abm.le, rowIndex, null);
                            }
                            this.abm.iy = false;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Matches a scrip by name and one of two kinds; for those kinds the RWIB value must be one
        /// of two accepted values.
        /// </summary>
        private sealed class MDGB
        {
            public string abo;
            
            internal bool A(DerScripMaster scrip)
            {
                if (global::A.UFGB.A(scrip.Name, this.abo))
                {
                    if (global::A.UFGB.A(global::A.MFGB.A(global::A.JJHB.A(scrip)), global::A.NEGB.A(88709)) || global::A.UFGB.A(global::A.MFGB.A(global::A.JJHB.A(scrip)), global::A.NEGB.A(4332)))
                    {
                        if (!global::A.UFGB.A(global::A.RWIB.A(scrip), global::A.NEGB.A(88716)))
                        {
                            return global::A.UFGB.A(global::A.RWIB.A(scrip), global::A.NEGB.A(88725));
                        }
                        return true;
                    }
                }
                return false;
            }
        }
        
        private sealed class NDGB
        {
            public string abp;
            
            /// <summary>
            /// Matches a report whose IZGB value equals abp.
            /// </summary>
            internal bool A(ReportsName report)
            {
                return global::A.UFGB.A(global::A.IZGB.A(report), this.abp);
            }
        }
    }
}
