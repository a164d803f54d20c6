using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// The page count is the row count divided by the page size, rounded up. For example, 45
        /// rows at a page size of 20 give 2.25, which rounds up to 3 pages. With no rows, the label
        /// shows 0.
        /// </summary>
        private void CalculatePagerInfo()
        {
            if (t.Rows.Count > 0)
            {
                bf = t.Rows.Count / bd;
                if (((int)bf) < bf)
                {
                    bf = (int)(bf + 1);
                }
                lblPageCount.Content = bf.ToString();
            }
            else
            {
                lblPageCount.Content = "0";
            }
            GotoPage(1, true);
        }

        /// <summary>
        /// The page number is clamped to the range 1..bf. The grid is bound to a copy of t that is
        /// trimmed to the requested page, so t itself is never altered.
        /// </summary>
        private void GotoPage(int pageNo, bool isAllUpdate = false)
        {
            if (pageNo < 1)
            {
                pageNo = 1;
            }
            else if (pageNo > bf)
            {
                pageNo = (int)(bf);
            }

            be = pageNo;
            if (isAllUpdate)
            {
                txtNav.Text = be.ToString();
            }
            DataTable dt = t.Copy();
            var pageDataCount = 0;
            // When ao is set, the footer total is the record count an rather than the number of
            // table rows.
            if (ao)
            {
                pageDataCount = an;
            }
            else
            {
                pageDataCount = dt.Rows.Count;
            }

            int minRange = 0, maxRange = 0;
            if (t.Rows.Count > 0)
            {
                // On the last page, rows before the page start are removed. The trim loop that
                // follows compares a growing index with a shrinking row count. minRange is
                // converted to a 1-based value for display.
                if (pageNo == bf)
                {
                    if (t.Rows.Count > bd)
                    {
                        minRange = (pageNo - 1) * ((int)bd);
                        maxRange = t.Rows.Count;
                        for (int i = 0; i < minRange; i++)
                        {
                            dt.Rows.RemoveAt(0);
                        }

                        for (int i = maxRange - 1; i < dt.Rows.Count; i++)
                        {
                            dt.Rows.RemoveAt(dt.Rows.Count - 1);
                        }
                        minRange++;
                    }
                    else
                    {
                        // Everything fits on one page, so the display range is 1 through the row
                        // count and nothing is trimmed.
                        minRange = 1;
                        maxRange = t.Rows.Count;
                    }
                }
                else
                {
                    minRange = (pageNo - 1) * ((int)bd);
                    maxRange = (pageNo) * ((int)bd);
                    for (int i = 0; i < minRange; i++)
                    {
                        dt.Rows.RemoveAt(0);
                    }

                    // After the leading rows are removed, anything beyond one page-size is cut
                    // from the end. For example, with 45 rows, page 2 and a page size of 20, 20
                    // rows are removed first, then 5 from the end, leaving rows 21..40.
                    int removeCount = Convert.ToInt32(dt.Rows.Count - bd);
                    for (int i = 0; i < removeCount; i++)
                    {
                        dt.Rows.RemoveAt(dt.Rows.Count - 1);
                    }
                    minRange++;
                }
                grdAdvance.ItemsSource = dt.DefaultView;
            }
            else
            {
                int total = 0;
                pageDataCount = total;
                maxRange = total;
                minRange = total;
                grdAdvance.ItemsSource = t.DefaultView;
            }
            txtPageInfo.Text = "Contracts : " + minRange.ToString() + " / " + maxRange.ToString() + "/" + pageDataCount.ToString();

            // With zero pages the navigation buttons keep their current enabled state.
            if (bf == 0)
            {
                return;
            }
            // btnFirst and btnPrev are the backward buttons and btnNext and btnLast are the forward buttons. Each is
            // enabled only when there is a page in that direction.
            if (pageNo == 1 && bf == 1)
            {
                btnFirst.IsEnabled = false;
                btnPrev.IsEnabled = false;
                btnNext.IsEnabled = false;
                btnLast.IsEnabled = false;
            }
            else if (pageNo == 1)
            {
                btnFirst.IsEnabled = false;
                btnPrev.IsEnabled = false;
                btnNext.IsEnabled = true;
                btnLast.IsEnabled = true;
            }
            else if (pageNo == bf)
            {
                btnFirst.IsEnabled = true;
                btnPrev.IsEnabled = true;
                btnNext.IsEnabled = false;
                btnLast.IsEnabled = false;
            }
            else
            {
                btnFirst.IsEnabled = true;
                btnPrev.IsEnabled = true;
                btnNext.IsEnabled = true;
                btnLast.IsEnabled = true;
            }

            // Cell styles are chosen from the combo box text, and are applied only when the table
            // has the named column and at least one row.
            if (cmbRunCondition.Text == "CONDITION_1")
            {
                Style cellStyle = grdAdvance.Resources["CellStyle_1"] as Style;
                if (t.Columns.Contains("COLUMN_1"))
                {
                    if (t.Rows.Count > 0)
                    {
                        grdAdvance.Columns["COLUMN_1"].CellStyle = cellStyle;
                    }
                }
            }
            if (cmbRunCondition.Text == "CONDITION_2")
            {
                Style firstStyle = grdAdvance.Resources["CellStyle_2"] as Style;
                Style secondStyle = grdAdvance.Resources["CellStyle_3"] as Style;
                if (t.Columns.Contains("COLUMN_2"))
                {
                    if (t.Rows.Count > 0)
                    {
                        grdAdvance.Columns["COLUMN_3"].CellStyle = firstStyle;
                        grdAdvance.Columns["COLUMN_4"].CellStyle = firstStyle;
                        grdAdvance.Columns["COLUMN_5"].CellStyle = firstStyle;
                        grdAdvance.Columns["COLUMN_6"].CellStyle = firstStyle;
                        grdAdvance.Columns["COLUMN_7"].CellStyle = firstStyle;
                        grdAdvance.Columns["COLUMN_2"].CellStyle = firstStyle;
                    }
                }
                if (t.Columns.Contains("COLUMN_8"))
                {
                    if (t.Rows.Count > 0)
                    {
                        grdAdvance.Columns["COLUMN_9"].CellStyle = secondStyle;
                        grdAdvance.Columns["COLUMN_10"].CellStyle = secondStyle;
                        grdAdvance.Columns["COLUMN_11"].CellStyle = secondStyle;
                        grdAdvance.Columns["COLUMN_12"].CellStyle = secondStyle;
                        grdAdvance.Columns["COLUMN_13"].CellStyle = secondStyle;
                        grdAdvance.Columns["COLUMN_8"].CellStyle = secondStyle;
                    }
                }
            }
        }
        private TableView grdAdvanceView;
        private TableView grdBasicView;

        /// <summary>
        /// The empty-data message and the updated-time text.
        /// </summary>
        internal TextBlock cz = new TextBlock(), da = new TextBlock();

        /// <summary>
        /// All rows of the advanced result; the grid shows one page of it.
        /// </summary>
        private DataTable t = new DataTable();

        /// <summary>
        /// The records of the basic view.
        /// </summary>
        private List<MarketSummaryData> v = new List<MarketSummaryData>();

        /// <summary>
        /// Set when an was counted by the update (records in two halves per row): the footer total is an, not the row count.
        /// </summary>
        private bool ao;
        private int an;

        /// <summary>
        /// Page count (bf), rows per page (bd) and current page (be) of the pager.
        /// </summary>
        private double bf, bd = 20;
        private int be;

        /// <summary>
        /// The handlers of OnSendFeedRequest: the parsed scrips are handed on to them for live prices.
        /// </summary>
        private OnSendFeedRequestHanlder aw;

        /// <summary>
        /// The handlers of OnTickUpdate, asked for the latest tick of a scrip.
        /// </summary>
        private OnTickUpdateHandler bb;

        /// <summary>
        /// One basic record from its feed fields.
        /// </summary>
        private MarketSummaryData GetDataFromString(string scripCode, string scripName, string ltp, string turnOver, string volume, string perChange)
        {
            return new MarketSummaryData(scripCode, scripName, ltp, turnOver, volume, perChange);
        }

        /// <summary>
        /// The latest tick of a record's scrip on the selected exchange, from the OnTickUpdate handlers (null when none).
        /// </summary>
        private Tick GetTickFromMarketSummaryData(MarketSummaryData data)
        {
            return bb != null ? bb(selectedExchange, data.ScripCode) : null;
        }

        /// <summary>
        /// The market watch item of a record, for the live price request.
        /// </summary>
        private MarketWatchItem CreateMarketWatchItem(MarketSummaryData data)
        {
            return new MarketWatchItem() { Exchange = selectedExchange, ScripCode = data.ScripCode, ScripName = data.ScripName, DownloadedAt = this.Name, Tick = GetTickFromMarketSummaryData(data) };
        }
    }
}
