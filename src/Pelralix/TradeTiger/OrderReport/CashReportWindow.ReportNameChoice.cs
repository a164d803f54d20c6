using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Data;
using Pelralix.TradeTiger.DataModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Diagnostics;
using System.IO;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Xpf.Printing;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        /// <summary>
        /// Shows fixed usage notes in one message box. The result of the box is not used.
        /// </summary>
        private void HLmtNote_Click(object sender, RoutedEventArgs e)
        {
            string[] sampledata = new string[]
                {
                    "(01) This Option Updates The TradeBook in Total and Also in Client Wise Hence if you want only TradeBook for that Branch, please remember to reset the option.",
                    Constants.NEWLINE,
                    "(02) This Option when you challenge GTD/Reverse Limit Orders through Cancel Order Window.",
                    Constants.NEWLINE,
                    "(03) DataGrid Sort Option is for Every Columns when you give F8 Option in Datagrid",
                    Constants.NEWLINE,
                    "(04) To Update the Lost Scripts in TradeBook Data Grid Use Clt+F5 Option , in which after you give the Clt+F5 Option it will update the missing orders in trade book data grid file.",
                    Constants.NEWLINE,
                    "(05) Please kept in mind if you do a ReConnect with the Server, it will also update the missing orders scripts in Tradebook Datagird File.",
                    Constants.NEWLINE,
                    "(06) If updation is not complete with Clt+F5, please re-log in.",
                    Constants.NEWLINE,
                    "(07) If F6 and F7 options are not used, it will work as Sock Book report, it will upadate in both Tradebook datagrid and Orderbook Datagrid if any lost orders."
                };

            string strContent = string.Empty;
            // Joins the entries with no separator, so line breaks come only from the
            // GlobalMethod.NewLine entries placed between the notes.
            foreach (string strTemp in sampledata)
            {
                strContent += strTemp;
            }

            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(strContent, "Notes", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
        }
        /// <summary>
        /// The report name is matched by the text of the combo item, so items must render exactly
        /// as ReportsName member names. An unmatched name maps to the enum default rather than
        /// failing.
        /// </summary>
        private void cboReportName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Without an added item there is no new report to load.
                if (e.AddedItems.Count == 0)
                    return;
                if (e.RemovedItems.Count > 0)
                    PreSelectedReportName = GetReportNameFromString(e.RemovedItems[0].ToString());
                // The selected report is stored in both ni and ReportType before the
                // reset below, because the layout paths are built from it.
                ni = ReportType = GetReportNameFromString(e.AddedItems[0].ToString());
                // Clears the previous report's data and flags so that nothing carries over into
                // the new report before RequestForData runs.
                gridSource = null;
                mw = mv = IsGridEligible = na = false;
                mt = 0;
                // Layout files are kept per report. OrderNewandAmend is keyed by its trimmed
                // description and every other report by its enum name, so renaming either one
                // changes the file name and leaves saved layouts behind.
                mo = FoldersPath.Reference.LayoutPath + Folder.GridDetailForUser + (ReportType == ReportsName.OrderNewandAmend ? ReportType.GetDescription().Trim() : ReportType.ToString()) + "_GridDetail.xml";

                mp = FoldersPath.Reference.LayoutPath + Folder.HoverGridDetails + ReportType.ToString() + "_GridDetail.xml";

                // Only branch dealers who are incentive users with advance orders enabled pass the
                // selected customer to the header handler. Everyone else passes null.
                if (UserInfo.UserType == Pelralix.TradeTiger.Global.Constants.UserType.BRANCH && UserInfo.UserId == Pelralix.TradeTiger.Global.Constants.User.Dealer && UserInfo.IsIncentiveUser && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                {
                    if (OnChangeReportHeader != null)
                        OnChangeReportHeader(ReportType, cmbCustomerList.SelectedItem as AdminUserInfo);
                }
                else
                {
                    if (OnChangeReportHeader != null)
                        OnChangeReportHeader(ReportType, null);
                }
                RequestForData();
            }
            catch (Exception ex)
            {
                EventLogger.LogEvent(GeneralEvents.Reference, "CashReportWindow_cboReportName_SelectionChanged_E001", ex.Message + "\t" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Finds report enum from its name
        /// </summary>
        /// <param name="reportName">report name</param>
        /// <returns>report name</returns>
        private ReportsName GetReportNameFromString(string reportName)
        {
            // Compares each member's ToString with the text. When nothing matches, FirstOrDefault
            // returns default(ReportsName), the member with value zero.
            return Enum.GetValues(typeof(ReportsName)).Cast<ReportsName>().FirstOrDefault(x => x.ToString() == reportName);
        }
    }
}
