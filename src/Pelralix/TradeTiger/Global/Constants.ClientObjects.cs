using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Objects of other parts the parts read through Constants: the client, its feed exchanges, the
    /// report request utility, and stores typed by those parts' records.
    /// </summary>
    public partial class Constants
    {
        public static Pelralix.TradeTiger.TradeTigerClient TTClient { get { return Pelralix.TradeTiger.TradeTigerClient.Reference; } }
        public static Pelralix.TradeTiger.TradeTigerClient GlobalData { get { return Pelralix.TradeTiger.TradeTigerClient.Reference; } }
        public static Pelralix.TradeTiger.TradeTigerClient optionChainVM { get { return Pelralix.TradeTiger.TradeTigerClient.Reference; } }
        public static Pelralix.TradeTiger.FeedServerExchanges ApplicationDetails { get { return Pelralix.TradeTiger.TradeTigerClient.Reference.FeedServerExchanges; } }
        public static System.Collections.Generic.List<Pelralix.TradeTiger.TS.Equity.DPDetail> DPBalance = new System.Collections.Generic.List<Pelralix.TradeTiger.TS.Equity.DPDetail>();
        public static System.Collections.Generic.List<Pelralix.TradeTiger.TS.Equity.EMFDetail> EMFBalance = new System.Collections.Generic.List<Pelralix.TradeTiger.TS.Equity.EMFDetail>();
        public static Pelralix.TradeTiger.DataModel.Tick TSCHEAD_NULL;
        public static System.Collections.Generic.List<Pelralix.TradeTiger.TS.Equity.ShareObligationReport> CollateralList = new System.Collections.Generic.List<Pelralix.TradeTiger.TS.Equity.ShareObligationReport>();
        public static System.Collections.Generic.List<Pelralix.TradeTiger.TS.Equity.SRDetail> SchemeList = new System.Collections.Generic.List<Pelralix.TradeTiger.TS.Equity.SRDetail>();
    }
}
