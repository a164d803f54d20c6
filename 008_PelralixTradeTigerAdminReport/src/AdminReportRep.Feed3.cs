using System.Windows;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep
    {
        /// <summary>The admin report the terminal shows (TradeTigerClient.RefreshReportWindows); null until one is set.</summary>
        public static AdminReportRep Instance { get; set; }

        /// <summary>The filter the admin report is loaded with when the terminal is unlocked; valued by its name.</summary>
        public const string DefaultFilter = "DefaultFilter";

        /// <summary>Hides the report while the terminal is locked.</summary>
        public void HideReport()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>Shows the report again once the terminal is unlocked; the sender and filter are not read.</summary>
        public void LoadReport(object sender, string filter)
        {
            Visibility = Visibility.Visible;
        }

        /// <summary>Refreshes the admin report on an unlocked terminal: shows it with the default filter.</summary>
        public void RefreshReport()
        {
            LoadReport(null, DefaultFilter);
        }
    }
}
