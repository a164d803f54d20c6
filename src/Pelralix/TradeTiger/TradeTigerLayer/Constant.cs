namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Column width of the field dumps, and the segment names a scrip master response carries in
    /// its exchange name to tell which record layout its list holds.
    /// </summary>
    public static class Constant
    {
        public const int PRINT_PADDING = 20;
        public const string INDEX_STRING = "INDEX";
        public const string FUTURE_STRING = "FUTURE";
        public const string OPTION_STRING = "OPTION";
        public const string MCXFUT_STRING = "MCXFUT";
        public const string MCXOPT_STRING = "MCXOPT";
        public const string NCDXFUT_STRING = "NCDXFUT";
        public const string NCDXOPT_STRING = "NCDXOPT";
        public const string NSECUR_STRING = "NSECUR";
        public const string BSECUR_STRING = "BSECUR";
        public const string NCDXEQ_STRING = "NCDXEQ";
        public const string CDSEQ_STRING = "CDSEQ";
        public const string CDSEQDEBT_STRING = "CDSEQDEBT";
    }
}
