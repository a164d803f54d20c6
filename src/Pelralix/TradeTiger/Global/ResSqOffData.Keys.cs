namespace Pelralix.TradeTiger.Global
{
    public partial class ResSqOffData
    {
        /// <summary>The source of the closed call that the close alert shows; the record's 22 fields hold none.</summary>
        public string Source { get; set; }
    }
}
