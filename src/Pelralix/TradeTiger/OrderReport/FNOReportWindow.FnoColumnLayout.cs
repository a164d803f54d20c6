/*
 * Sets up the column layout of the report grids and routes report button clicks to a menu.
 * ApplyFnoColumnLayout and ApplyTransactionColumnLayout each take an isLayoutRestored flag. When
 * it is false, they impose a default order, visibility and width. In both cases they then set the
 * captions shown in the column chooser, so a restored layout keeps its arrangement but still gets
 * the captions. The two click handlers turn the clicked control's Tag into a ReportOptions value
 * and hand it to OpenMenu. Every method catches its own exceptions and logs them through
 * GeneralEvents.Reference.LogException with a fixed numeric code instead of rethrowing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Bars;


namespace Pelralix.TradeTiger.OrderReport
{
	public partial class FNOReportWindow : UserControl
	{
        /// <summary>
        /// isLayoutRestored defaults to false, so a call with only the grid applies the full
        /// default layout. Nothing happens while the grid has no columns, so the method can be
        /// called before columns exist without effect.
        /// </summary>
        private void ApplyFnoColumnLayout(GridControl grid, bool isLayoutRestored = false)
        {
            try
            {
                if (grid.Columns.Count > 0)
                {
                    // gcColLogTime is the only column checked for presence, and if it is absent
                    // the grid is left untouched. Every other name is looked up without a check.
                    // If one is missing, the indexer yields null, the property set throws and the
                    // catch logs it, leaving every step before that point applied.
                    if (grid.Columns["gcColLogTime"] == null)
                        return;

                    if (!isLayoutRestored)
                    {
                        // Visible indices run from 0 to 31 without gaps, in the listed order.
                        // gcColReserved1 and gcColReserved2 get no index. Inserting a column means
                        // shifting every index after its slot so that two columns do not share a
                        // position.
                        grid.Columns["gcColLogTime"].VisibleIndex = 0;
                        grid.Columns["gcColIsPending"].VisibleIndex = 1;
                        grid.Columns["gcColTopic"].VisibleIndex = 2;
                        grid.Columns["gcColClassification"].VisibleIndex = 3;
                        grid.Columns["gcColParticipantCode"].VisibleIndex = 4;
                        grid.Columns["gcColAccountNo"].VisibleIndex = 5;
                        grid.Columns["gcColOrderNo"].VisibleIndex = 6;
                        grid.Columns["gcColTradeNo"].VisibleIndex = 7;
                        grid.Columns["gcColScripCode"].VisibleIndex = 8;
                        grid.Columns["gcColScripName"].VisibleIndex = 9;
                        grid.Columns["gcColOptionType"].VisibleIndex = 10;
                        grid.Columns["gcColStrikePrice"].VisibleIndex = 11;
                        grid.Columns["gcColExpiryDate"].VisibleIndex = 12;
                        grid.Columns["gcColFillPrice"].VisibleIndex = 13;
                        grid.Columns["gcColOrderedQty"].VisibleIndex = 14;
                        grid.Columns["gcColPendingQty"].VisibleIndex = 15;
                        grid.Columns["gcColBookType"].VisibleIndex = 16;
                        grid.Columns["gcColParticipantType"].VisibleIndex = 17;
                        grid.Columns["gcColCallAuctionNo"].VisibleIndex = 18;
                        grid.Columns["gcColPAN"].VisibleIndex = 19;
                        grid.Columns["gcColAlgoID"].VisibleIndex = 20;
                        grid.Columns["gcColUserID"].VisibleIndex = 21;
                        grid.Columns["gcColBranchID"].VisibleIndex = 22;
                        grid.Columns["gcColPC"].VisibleIndex = 23;
                        grid.Columns["gcColRejectionReason"].VisibleIndex = 24;
                        grid.Columns["gcColMessage"].VisibleIndex = 25;
                        grid.Columns["gcColAlgoIndicator"].VisibleIndex = 26;
                        grid.Columns["gcColCalledSource"].VisibleIndex = 27;
                        grid.Columns["gcColSequenceNo"].VisibleIndex = 28;
                        grid.Columns["gcColDefReg"].VisibleIndex = 29;
                        grid.Columns["gcColState"].VisibleIndex = 30;
                        grid.Columns["gcColEquityTradeType"].VisibleIndex = 31;

                        // set visible
                        grid.Columns["gcColIsPending"].Visible = true;
                        // gcColLogTime is placed first above, but its Visible flag is never set
                        // here, so it keeps whatever visibility it already had.
                        grid.Columns["gcColTopic"].Visible = true;
                        grid.Columns["gcColClassification"].Visible = true;
                        grid.Columns["gcColParticipantCode"].Visible = true;
                        grid.Columns["gcColAccountNo"].Visible = true;
                        grid.Columns["gcColOrderNo"].Visible = true;
                        grid.Columns["gcColTradeNo"].Visible = true;
                        grid.Columns["gcColScripCode"].Visible = true;
                        grid.Columns["gcColScripName"].Visible = true;
                        grid.Columns["gcColOptionType"].Visible = true;
                        grid.Columns["gcColStrikePrice"].Visible = true;
                        grid.Columns["gcColExpiryDate"].Visible = true;
                        grid.Columns["gcColFillPrice"].Visible = true;
                        grid.Columns["gcColOrderedQty"].Visible = true;
                        grid.Columns["gcColPendingQty"].Visible = true;
                        grid.Columns["gcColBookType"].Visible = true;
                        grid.Columns["gcColParticipantType"].Visible = true;
                        grid.Columns["gcColCallAuctionNo"].Visible = true;
                        grid.Columns["gcColPAN"].Visible = true;
                        grid.Columns["gcColAlgoID"].Visible = true;
                        grid.Columns["gcColUserID"].Visible = true;
                        grid.Columns["gcColBranchID"].Visible = true;
                        grid.Columns["gcColPC"].Visible = true;
                        // The columns from gcColRejectionReason through gcColDefReg start hidden,
                        // as do the two reserved columns below. gcColState and
                        // gcColEquityTradeType, which come after them in the order, are shown
                        // again.
                        grid.Columns["gcColRejectionReason"].Visible = false;
                        grid.Columns["gcColMessage"].Visible = false;
                        grid.Columns["gcColAlgoIndicator"].Visible = false;
                        grid.Columns["gcColCalledSource"].Visible = false;
                        grid.Columns["gcColSequenceNo"].Visible = false;
                        grid.Columns["gcColDefReg"].Visible = false;
                        grid.Columns["gcColState"].Visible = true;
                        grid.Columns["gcColEquityTradeType"].Visible = true;
                        grid.Columns["gcColReserved1"].Visible = false;
                        grid.Columns["gcColReserved2"].Visible = false;

                        // Set Column Width
                        grid.Columns["gcColIsPending"].Width = 180;
                        // Widths are in WPF device-independent units. gcColLogTime gets no width
                        // here, only the MinWidth of 84 set at the end of the method.
                        // gcColIsPending gets the widest value, 180.
                        grid.Columns["gcColTopic"].Width = 90;
                        grid.Columns["gcColClassification"].Width = 90;
                        grid.Columns["gcColParticipantCode"].Width = 110;
                        grid.Columns["gcColAccountNo"].Width = 100;
                        grid.Columns["gcColOrderNo"].Width = 110;
                        grid.Columns["gcColTradeNo"].Width = 100;
                        grid.Columns["gcColScripCode"].Width = 100;
                        grid.Columns["gcColScripName"].Width = 110;
                        grid.Columns["gcColOptionType"].Width = 100;
                        grid.Columns["gcColStrikePrice"].Width = 120;
                        grid.Columns["gcColExpiryDate"].Width = 120;
                        grid.Columns["gcColFillPrice"].Width = 100;
                        grid.Columns["gcColOrderedQty"].Width = 100;
                        grid.Columns["gcColPendingQty"].Width = 110;
                        grid.Columns["gcColBookType"].Width = 100;
                        grid.Columns["gcColParticipantType"].Width = 100;
                        grid.Columns["gcColCallAuctionNo"].Width = 110;
                        grid.Columns["gcColPAN"].Width = 110;
                        grid.Columns["gcColAlgoID"].Width = 110;
                        grid.Columns["gcColUserID"].Width = 120;
                        grid.Columns["gcColBranchID"].Width = 130;
                        grid.Columns["gcColPC"].Width = 100;
                        grid.Columns["gcColRejectionReason"].Width = 100;
                        grid.Columns["gcColMessage"].Width = 100;
                        grid.Columns["gcColAlgoIndicator"].Width = 110;
                        grid.Columns["gcColCalledSource"].Width = 90;
                        grid.Columns["gcColSequenceNo"].Width = 80;
                        grid.Columns["gcColDefReg"].Width = 100;
                        grid.Columns["gcColState"].Width = 130;
                        grid.Columns["gcColEquityTradeType"].Width = 120;


                    }

                    // column chooser captions
                    grid.Columns["gcColIsPending"].ColumnChooserHeaderCaption = "gcColIsPending";
                    // The captions are applied whether or not a layout was restored, so they do
                    // not depend on saved state. gcColIsPending and gcColSequenceNo are given
                    // their own column names as captions. The two reserved columns get no caption.
                    grid.Columns["gcColTopic"].ColumnChooserHeaderCaption = "Topic";
                    grid.Columns["gcColClassification"].ColumnChooserHeaderCaption = "Classification";
                    grid.Columns["gcColParticipantCode"].ColumnChooserHeaderCaption = "Participant Code";
                    grid.Columns["gcColAccountNo"].ColumnChooserHeaderCaption = "Account No";
                    grid.Columns["gcColOrderNo"].ColumnChooserHeaderCaption = "Order No";
                    grid.Columns["gcColTradeNo"].ColumnChooserHeaderCaption = "Trade No";
                    grid.Columns["gcColScripCode"].ColumnChooserHeaderCaption = "Scrip Code";
                    grid.Columns["gcColScripName"].ColumnChooserHeaderCaption = "Scrip Name";
                    grid.Columns["gcColOptionType"].ColumnChooserHeaderCaption = "Option Type";
                    grid.Columns["gcColStrikePrice"].ColumnChooserHeaderCaption = "Strike Price";
                    grid.Columns["gcColExpiryDate"].ColumnChooserHeaderCaption = "Expiry Date";
                    grid.Columns["gcColFillPrice"].ColumnChooserHeaderCaption = "Fill Price";
                    grid.Columns["gcColOrderedQty"].ColumnChooserHeaderCaption = "Ordered Qty";
                    grid.Columns["gcColBookType"].ColumnChooserHeaderCaption = "Book Type";
                    grid.Columns["gcColParticipantType"].ColumnChooserHeaderCaption = "Participant Type";
                    grid.Columns["gcColPAN"].ColumnChooserHeaderCaption = "PAN";
                    grid.Columns["gcColAlgoID"].ColumnChooserHeaderCaption = "Algo ID";
                    grid.Columns["gcColUserID"].ColumnChooserHeaderCaption = "User ID";
                    grid.Columns["gcColBranchID"].ColumnChooserHeaderCaption = "Branch ID";
                    grid.Columns["gcColPC"].ColumnChooserHeaderCaption = "PC";
                    grid.Columns["gcColRejectionReason"].ColumnChooserHeaderCaption = "Rejection Reason";
                    grid.Columns["gcColMessage"].ColumnChooserHeaderCaption = "Message";
                    grid.Columns["gcColAlgoIndicator"].ColumnChooserHeaderCaption = "Algo Indicator";
                    grid.Columns["gcColCalledSource"].ColumnChooserHeaderCaption = "Called Source";
                    grid.Columns["gcColSequenceNo"].ColumnChooserHeaderCaption = "gcColSequenceNo";
                    grid.Columns["gcColDefReg"].ColumnChooserHeaderCaption = "Def Reg";
                    grid.Columns["gcColState"].ColumnChooserHeaderCaption = "State";
                    grid.Columns["gcColEquityTradeType"].ColumnChooserHeaderCaption = "Equity Trade Type";
                    grid.Columns["gcColPendingQty"].ColumnChooserHeaderCaption = "Pending Qty";
                    grid.Columns["gcColCallAuctionNo"].ColumnChooserHeaderCaption = "Call Auction No";

                    // gcColLogTime and gcColIsPending are kept out of the column chooser list. The
                    // MinWidth on gcColLogTime stops it from being resized narrower than 84 units,
                    // whichever branch ran.
                    grid.Columns["gcColLogTime"].ShowInColumnChooser = false;
                    grid.Columns["gcColIsPending"].ShowInColumnChooser = false;
                    grid.Columns["gcColLogTime"].MinWidth = 84;
                }
            }
            catch (Exception ex)
            {
                // The code passed to LogException is the sum 48801 turned into a string. The
                // message joins the exception text and its stack trace with " STACK = ".
                GeneralEvents.Reference.LogException((9999 + 38802).ToString(), ex.Message + " STACK = " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Acts on the GCFNOGS grid field and only when it already has columns. Each of the two
        /// columns is checked for null separately, so a grid lacking one still gets the other
        /// configured. When isLayoutRestored is false, gcColTransDate goes first at width 250 and
        /// gcColLogTime second at 120, and both are made visible.
        /// </summary>
        private void ApplyTransactionColumnLayout(GridControl grid, bool isLayoutRestored)
        {
            try
            {
                if (GCFNOGS.Columns.Count > 0)
                {
                    if (!isLayoutRestored)
                    {
                        if (GCFNOGS.Columns["gcColTransDate"] != null)
                        {
                            GCFNOGS.Columns["gcColTransDate"].VisibleIndex = 0;
                            GCFNOGS.Columns["gcColTransDate"].Width = 250;
                            GCFNOGS.Columns["gcColTransDate"].Visible = true;
                        }
                        if (GCFNOGS.Columns["gcColLogTime"] != null)
                        {
                            GCFNOGS.Columns["gcColLogTime"].VisibleIndex = 1;
                            GCFNOGS.Columns["gcColLogTime"].Width = 120;
                            GCFNOGS.Columns["gcColLogTime"].Visible = true;
                        }
                    }
                    // Captions are set even after a restored layout, and each column's own name is
                    // used as its caption text.
                    if (GCFNOGS.Columns["gcColTransDate"] != null)
                    {
                        GCFNOGS.Columns["gcColTransDate"].ColumnChooserHeaderCaption = "gcColTransDate";
                    }

                    if (GCFNOGS.Columns["gcColLogTime"] != null)
                    {
                        GCFNOGS.Columns["gcColLogTime"].ColumnChooserHeaderCaption = "gcColLogTime";
                    }

                }
            }
            catch (Exception ex)
            {
                // The logged code here is 48872, which keeps this method's failures apart from the
                // FNO layout's 48801.
                GeneralEvents.Reference.LogException((9999 + 38873).ToString(), ex.Message + " STACK = " + ex.StackTrace);
            }

          }

        /// <summary>
        /// Handles clicks from plain WPF Buttons. A sender of any other type is ignored without
        /// logging.
        /// </summary>
        private void btnClick_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;
                if (btn != null)
                {
                    // Adding "" turns the Tag into a string, giving an empty string for a null
                    // Tag. Enum.Parse is case-sensitive in this overload and also accepts a
                    // numeric string. A Tag that names no ReportOptions member throws
                    // ArgumentException, which the catch logs, and OpenMenu is not called.
                    ReportOptions selectOption = (ReportOptions)Enum.Parse(typeof(ReportOptions), btn.Tag + "");
                    OpenMenu(selectOption);
                }
            }
            catch (Exception ex)
            {
                // The logged code for a failed button click is 48944.
                GeneralEvents.Reference.LogException((9999 + 38945).ToString(), ex.Message + " STACK = " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Routes DevExpress bar item clicks the same way btnClick_Click routes plain buttons,
        /// reading the Tag from the BarButtonItem that raised the event. Senders of other bar item
        /// types are ignored.
        /// </summary>
        private void btnItemClick_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                BarButtonItem btn = sender as BarButtonItem;
                if (btn != null)
                {
                    // The Tag format is the same as for buttons, so a button and a bar item
                    // carrying the same Tag open the same menu. An empty or unknown Tag throws and
                    // is logged.
                    ReportOptions selectOption = (ReportOptions)Enum.Parse(typeof(ReportOptions), btn.Tag + "");
                    OpenMenu(selectOption);
                }
            }
            catch (Exception ex)
            {
                // The logged code for a failed bar item click is 49017.
                GeneralEvents.Reference.LogException((9999 + 39018).ToString(), ex.Message + " STACK = " + ex.StackTrace);
            }
        }

    }
}
