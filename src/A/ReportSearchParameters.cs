/*
 * Carries the exchange group, scrip and report type of a report search as unchecked string
 * properties; any left unset stays null.
 */
namespace A
{
    internal class ReportSearchParameters
    {
        public ReportSearchParameters()
        {
        }

        private string exchGroup;
        public string ExchGroup
        {
            get { return this.exchGroup; }
            set { exchGroup = value; }
        }

        private string scrip;
        public string Scrip
        {
            get { return scrip; }
            set { scrip = value; }
        }

        private string reportType;
        public string ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }
    }
}
