namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// One row of the EMF holding report; the report window makes a column of each property.
    /// </summary>
    public class EMFHoldingResponseStructure
    {
        public string RMS_CODE { get; set; }
        public string CLIENT_CODE { get; set; }
        public string EXG { get; set; }
        public string SCRIP_CODE { get; set; }
        public string SYMBOL { get; set; }
        public string FACE_VALUE { get; set; }
        public string ISIN_CODE { get; set; }
        public string BSE_CODE { get; set; }
        public string NSE_CODE { get; set; }
        public string ISETL_CODE { get; set; }
        public string Error { get; set; }
        public string Status { get; set; }
    }
}
