/*
 * Pins chosen columns of dy to its left edge, locks them against being dragged and turns off
 * IsSmart, and in places sets widths and cell styles, according to the field the report is grouped
 * by. SetGroupColumns first reads the current selection of bx to rank the grouping as level 0, 1
 * or 3. It then switches on its groupField argument, and for CustID and RMUserID that rank picks
 * between two column sets. Global.UserSettings.Reference decides whether CustUserType or
 * S2kUserType is the user-type column that gets pinned. Each column is touched only when
 * dy.Columns finds it, and any exception ends the work and is logged rather than thrown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing;
using System.Drawing.Printing;
using System.IO.Packaging;
using DevExpress.Xpf.Core;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {

        /// <summary>
        /// groupField is matched case-sensitively against the case labels below, and a value
        /// matching none of them leaves every column unchanged. No case ever sets Fixed back to
        /// anything but Left, so columns pinned by one call stay pinned through later calls with a
        /// different groupField. The only settings that are undone are the CellStyle resets in the
        /// RMUserID case and the EditSettings resets in the TL/TL1 case.
        /// </summary>
        private void SetGroupColumns(string groupField) {
            try {
                // Stays 0 when the selected item's text equals none of the labels below. Only the
                // values 0, 1 and 3 are ever assigned here.
                int groupLevel = 0;
                // bx is read on every call, so the rank reflects bx's selection at the moment this
                // method runs, not when groupField was chosen.
                string groupBy = Convert.ToString(bx.SelectedItem);
                switch (groupBy) {
                    case "CustGroup":
                    case "CliUserType":
                    case "RegisrationType":
                        groupLevel = 1;
                        break;
                    case "Status":
                    case "TradeStatus":
                    case "TeamStatus":
                        groupLevel = 3;
                        break;
                }

                // The two switches are independent: groupLevel only matters inside the CustID and
                // RMUserID cases, while the TL, CustData and user-type cases ignore it.
                switch (groupField) {
                    case "CustID":
                        // Levels 0 and 1 take this branch and level 3 takes the else branch.
                        // Example: bx showing "CustGroup" gives level 1, so grouping by CustID
                        // pins CustID at width 80 with the "fix" style, plus S2kID, ClientName and
                        // BranchName. With "Status" selected (level 3), it pins CustID, RMUserID,
                        // TL and ClientName instead, with no widths or styles.
                        if (groupLevel <= 2) {
                            if (dy.Columns["CustID"] != null) {
                                dy.Columns["CustID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["CustID"].Width = 80;
                                dy.Columns["CustID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["CustID"].IsSmart = false;
                                // The as-cast and null check skip the assignment when the resource
                                // is not a Style. FindResource throws when the key cannot be
                                // found, which sends control to the catch and leaves the remaining
                                // columns of this branch unconfigured.
                                var st5 = dy.FindResource("fix") as Style;
                                if (st5 != null) dy.Columns["CustID"].CellStyle = st5;
                            }
                            if (dy.Columns["S2kID"] != null) {
                                dy.Columns["S2kID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["S2kID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["S2kID"].IsSmart = false;
                            }
                            if (dy.Columns["ClientName"] != null) {
                                dy.Columns["ClientName"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["ClientName"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["ClientName"].IsSmart = false;
                                var st6 = dy.FindResource("cy") as Style;
                                if (st6 != null) dy.Columns["ClientName"].CellStyle = st6;
                            }
                            if (dy.Columns["BranchName"] != null) {
                                dy.Columns["BranchName"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["BranchName"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["BranchName"].IsSmart = false;
                                var st8 = dy.FindResource("rowstyleBranchName") as Style;
                                if (st8 != null) dy.Columns["BranchName"].CellStyle = st8;
                            }
                            // CustID is checked before S2kID, so when both settings are true only
                            // CustUserType is pinned, and when neither is, no user-type column is
                            // pinned. Every case below uses the same precedence.
                            if (Global.UserSettings.Reference.CustID) {
                                if (dy.Columns["CustUserType"] != null) {
                                    dy.Columns["CustUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                    dy.Columns["CustUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                    dy.Columns["CustUserType"].IsSmart = false;
                                }
                            } else if (Global.UserSettings.Reference.S2kID) {
                                if (dy.Columns["S2kUserType"] != null) {
                                    dy.Columns["S2kUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                    dy.Columns["S2kUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                    dy.Columns["S2kUserType"].IsSmart = false;
                                }
                            }
                        } else {
                            // The level-3 set changes neither width nor CellStyle, so a width or
                            // style left by an earlier call stays on these columns.
                            if (dy.Columns["CustID"] != null) {
                                dy.Columns["CustID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["CustID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["CustID"].IsSmart = false;
                            }
                            if (dy.Columns["RMUserID"] != null) {
                                dy.Columns["RMUserID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["RMUserID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["RMUserID"].IsSmart = false;
                            }
                            if (dy.Columns["TL"] != null) {
                                dy.Columns["TL"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["TL"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["TL"].IsSmart = false;
                            }
                            if (dy.Columns["ClientName"] != null) {
                                dy.Columns["ClientName"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["ClientName"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["ClientName"].IsSmart = false;
                            }
                            if (Global.UserSettings.Reference.CustID) {
                                if (dy.Columns["CustUserType"] != null) {
                                    dy.Columns["CustUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                    dy.Columns["CustUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                    dy.Columns["CustUserType"].IsSmart = false;
                                }
                            } else if (Global.UserSettings.Reference.S2kID) {
                                if (dy.Columns["S2kUserType"] != null) {
                                    dy.Columns["S2kUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                    dy.Columns["S2kUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                    dy.Columns["S2kUserType"].IsSmart = false;
                                }
                            }
                        }
                        break;
                    case "RMUserID":
                        if (groupLevel <= 2) {
                            if (dy.Columns["CustID"] != null) {
                                // Clearing CellStyle here removes the "fix" style that the CustID
                                // case puts on this column, so it does not remain after the
                                // grouping changes to RMUserID.
                                dy.Columns["CustID"].CellStyle = null;
                                dy.Columns["CustID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["CustID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["CustID"].IsSmart = false;
                            }
                            if (dy.Columns["TeamLead"] != null) { dy.Columns["TeamLead"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left; dy.Columns["TeamLead"].AllowMoving = DevExpress.Utils.DefaultBoolean.False; dy.Columns["TeamLead"].IsSmart = false; }
                            if (Global.UserSettings.Reference.CustID) {
                                // User-type columns get width 55 in this case and in every case
                                // below, while the CustID case leaves their width as it was.
                                if (dy.Columns["CustUserType"] != null) { dy.Columns["CustUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left; dy.Columns["CustUserType"].Width = 55; dy.Columns["CustUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False; dy.Columns["CustUserType"].IsSmart = false; }
                            } else if (Global.UserSettings.Reference.S2kID) {
                                if (dy.Columns["S2kUserType"] != null) { dy.Columns["S2kUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left; dy.Columns["S2kUserType"].Width = 55; dy.Columns["S2kUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False; dy.Columns["S2kUserType"].IsSmart = false; }
                            }
                            // CellStyle is reset only on CustID, ClientName and TL1. A style on
                            // any other column, such as BranchName from the CustID case, remains,
                            // and the level-3 branch below resets no style at all.
                            if (dy.Columns["CustID"] != null) dy.Columns["CustID"].CellStyle = null;
                            if (dy.Columns["ClientName"] != null) dy.Columns["ClientName"].CellStyle = null;
                            if (dy.Columns["TL1"] != null) dy.Columns["TL1"].CellStyle = null;
                        } else {
                            if (dy.Columns["CustID"] != null) {
                                dy.Columns["CustID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["CustID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["CustID"].IsSmart = false;
                            }
                            if (dy.Columns["RMUserID"] != null) { dy.Columns["RMUserID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left; dy.Columns["RMUserID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False; dy.Columns["RMUserID"].IsSmart = false; }
                            if (Global.UserSettings.Reference.CustID) {
                                if (dy.Columns["CustUserType"] != null) { dy.Columns["CustUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left; dy.Columns["CustUserType"].Width = 55; dy.Columns["CustUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False; dy.Columns["CustUserType"].IsSmart = false; }
                            } else if (Global.UserSettings.Reference.S2kID) {
                                if (dy.Columns["S2kUserType"] != null) { dy.Columns["S2kUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left; dy.Columns["S2kUserType"].Width = 55; dy.Columns["S2kUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False; dy.Columns["S2kUserType"].IsSmart = false; }
                            }
                        }
                        break;
                    // TL and TL1 share one column set and do not depend on groupLevel.
                    case "TL":
                    case "TL1":
                        if (dy.Columns["CustID"] != null) {
                            dy.Columns["CustID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                            dy.Columns["CustID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                            dy.Columns["CustID"].IsSmart = false;
                            // EditSettings is cleared on CustID and S2kID only in this case. The
                            // other cases leave whatever editor settings these columns already
                            // carry.
                            dy.Columns["CustID"].EditSettings = null;
                        }
                        if (dy.Columns["S2kID"] != null) {
                            dy.Columns["S2kID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                            dy.Columns["S2kID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                            dy.Columns["S2kID"].IsSmart = false;
                            dy.Columns["S2kID"].EditSettings = null;
                        }
                        if (Global.UserSettings.Reference.CustID) {
                            if (dy.Columns["CustUserType"] != null) { dy.Columns["CustUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left; dy.Columns["CustUserType"].Width = 55; dy.Columns["CustUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False; dy.Columns["CustUserType"].IsSmart = false; }
                        } else if (Global.UserSettings.Reference.S2kID) {
                            if (dy.Columns["S2kUserType"] != null) { dy.Columns["S2kUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left; dy.Columns["S2kUserType"].Width = 55; dy.Columns["S2kUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False; dy.Columns["S2kUserType"].IsSmart = false; }
                        }
                        break;
                    // CustData pins only the active user-type column and one value column; CustID
                    // and the other identifier columns are not touched.
                    case "CustData":
                        if (Global.UserSettings.Reference.CustID) {
                            if (dy.Columns["CustUserType"] != null) {
                                dy.Columns["CustUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["CustUserType"].Width = 55;
                                dy.Columns["CustUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["CustUserType"].IsSmart = false;
                            }
                        } else if (Global.UserSettings.Reference.S2kID) {
                            if (dy.Columns["S2kUserType"] != null) {
                                dy.Columns["S2kUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["S2kUserType"].Width = 55;
                                dy.Columns["S2kUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["S2kUserType"].IsSmart = false;
                            }
                        }

                        // apt() returning true pins Amount and false pins Balance. Neither column
                        // gets AllowMoving, IsSmart or width changes, so both can still be dragged
                        // by the user.
                        if ((apt())) {
                            if (dy.Columns["Amount"] != null) {
                                dy.Columns["Amount"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                            }
                        } else {
                            if (dy.Columns["Balance"] != null) {
                                dy.Columns["Balance"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                            }
                        }
                        break;
                    // Both user-type fields are handled alike. Which of the two user-type columns
                    // gets pinned follows Global.UserSettings.Reference, not groupField, so
                    // grouping by S2kUserType while the CustID setting is true pins CustUserType.
                    case "CustUserType":
                    case "S2kUserType":
                        if (dy.Columns["CustID"] != null) {
                            dy.Columns["CustID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                            // CustID gets width 55 here, against 80 in the CustID case, and S2kID
                            // gets 120. These widths persist until another case sets them again.
                            dy.Columns["CustID"].Width = 55;
                            dy.Columns["CustID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                            dy.Columns["CustID"].IsSmart = false;
                        }
                        if (dy.Columns["S2kID"] != null) {
                            dy.Columns["S2kID"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                            dy.Columns["S2kID"].Width = 120;
                            dy.Columns["S2kID"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                            dy.Columns["S2kID"].IsSmart = false;
                        }
                        if (Global.UserSettings.Reference.CustID) {
                            if (dy.Columns["CustUserType"] != null) {
                                dy.Columns["CustUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["CustUserType"].Width = 55;
                                dy.Columns["CustUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["CustUserType"].IsSmart = false;
                            }
                        } else if (Global.UserSettings.Reference.S2kID) {
                            if (dy.Columns["S2kUserType"] != null) {
                                dy.Columns["S2kUserType"].Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                                dy.Columns["S2kUserType"].Width = 55;
                                dy.Columns["S2kUserType"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                                dy.Columns["S2kUserType"].IsSmart = false;
                            }
                        }
                        break;
                }
            } catch (Exception ex) {
                // The exception is not rethrown, so the caller carries on with whatever column
                // changes completed before the failure.
                LogError(string.Concat("SetGroupColumns: ", ex.Message, ex.StackTrace));
            }
        }
    }
}
