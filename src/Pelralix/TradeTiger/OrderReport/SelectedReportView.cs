using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The report views' host as the cash report window reaches it when its customer changes (CashReportWindow.cmbCustomerList_SelectionChanged):
    /// with separate report windows the report is added as its own control, otherwise
    /// its category is told to change. Whoever hosts the report views listens to the two events.
    /// </summary>
    public class SelectedReportView
    {
        /// <summary>The one host of the report views.</summary>
        public static readonly SelectedReportView Helper = new SelectedReportView();

        /// <summary>Raised with the category and the report to add as its own control.</summary>
        public event Action<string, ReportsName> ReportControlAdded;

        /// <summary>Raised with the category whose report is to change.</summary>
        public event Action<string> CategoryChanged;

        /// <summary>Adds the report of the category as its own control.</summary>
        public void AddReportControl(string category, ReportsName report)
        {
            ReportControlAdded?.Invoke(category, report);
        }

        /// <summary>Tells the category that its report is to change.</summary>
        public void RaiseCategoryChanged(string category)
        {
            CategoryChanged?.Invoke(category);
        }
    }
}

namespace Pelralix.TradeTiger.OrderReport.View.Common
{
    /// <summary>
    /// The report categories the cash report window names to SelectedReportView: each is valued by its own
    /// name.
    /// </summary>
    public static class Constants
    {
        /// <summary>The category of the general (view-model) reports.</summary>
        public const string GvmReport = "GvmReport";
    }
}
