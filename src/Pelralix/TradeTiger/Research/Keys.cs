namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The message texts that UpdateCloseResearchCall shows in its message boxes (target and live
    /// price checks, partial-lot and close confirmations). Each key holds its own name.
    /// </summary>
    public static class Keys
    {
        public const string CallClosed = "CallClosed";
        public const string DoYouWant = "DoYouWant";
        public const string EnterValidPass = "EnterValidPass";
        public const string PARIAL = "PARIAL";
        public const string PARTIALPROFTLOTS = "PARTIALPROFTLOTS";
        public const string PEDoYouWant = "PEDoYouWant";
        public const string PEPartialLots = "PEPartialLots";
        public const string PPartialLots = "PPartialLots";
        public const string T1Invalid = "T1Invalid";
        public const string T1LIVEHI = "T1LIVEHI";
        public const string T1LIVELOW = "T1LIVELOW";
        public const string T1LivePrice = "T1LivePrice";
        public const string T2LIVELOW = "T2LIVELOW";
        public const string T2LIVEPRICE = "T2LIVEPRICE";
        public const string T3LIVEPRICE = "T3LIVEPRICE";
        public const string USEABOVE = "USEABOVE";
        public const string USETHERE = "USETHERE";
    }
}
