namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Net asset value tick of one mutual fund scheme.
    /// </summary>
    public class MFTick
    {
        public string ExchTypeName { get; set; }

        public string Description { get; set; }

        public string SchemeName { get; set; }

        public string Scrip { get; set; }

        public decimal NAV { get; set; }

        public string LastTradeTime { get; set; }
    }
}
