namespace Pelralix.TradeTiger.TS.Equity
{
    public partial class EMFDetail
    {
        private const string EQUAL = "=";
        private const string SEPARATOR = "|";

        /// <summary>
        /// The source of the line; RequestUtilityNew keeps the lines of type EMFType.DPSR when it
        /// clears the other reports. Null for a line of the EMF reply.
        /// </summary>
        public string EMFType { get; set; }
    }
}
