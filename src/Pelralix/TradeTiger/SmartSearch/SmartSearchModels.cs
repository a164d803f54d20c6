using System;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// One hint row: the typed shortcut with an instrument and the command it runs.
    /// </summary>
    public class Hints : ISearchResult
    {
        public string Hint { get; set; }
        public string Instruments { get; set; }
        public string Commands { get; set; }
    }

    /// <summary>
    /// One research report row of the DPSR module.
    /// </summary>
    public class SS_DpsrModel : ISearchResult
    {
        public string ShortCode { get; set; }
        public string PublishedDate { get; set; }
        public DateTime Date { get; set; }
        public int NseCode { get; set; }
        public int BseCode { get; set; }
        public int ReportNo { get; set; }
        public string DpsrUrl { get; set; }
        public string Description { get; set; }
    }
}
