namespace Pelralix.TradeTiger.TS.Equity
{
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// The report fields the BigToInvest export command (BigToInvest) sets on this request.
    /// They are carried with the object like Header: ToString writes only the map
    /// entries and Type.
    /// </summary>
    public partial class MargintoInvestment
    {
        /// <summary>The report the request asks for (BigToInvest.rptCommand).</summary>
        public ReportOptions MessageType { get; set; }

        /// <summary>The service type of the request.</summary>
        public string ServiceType { get; set; }

        /// <summary>The message version of the request (Constants.MessageVersion).</summary>
        public string MessageVersion { get; set; }

        /// <summary>The first date of the report period.</summary>
        public string Fromdate { get; set; }

        /// <summary>The last date of the report period.</summary>
        public string ToDate { get; set; }

        /// <summary>The decision entry of the export payload.</summary>
        public string Decision { get; set; }

        /// <summary>Which of the two date options the export uses.</summary>
        public string DateOption { get; set; }
    }
}
