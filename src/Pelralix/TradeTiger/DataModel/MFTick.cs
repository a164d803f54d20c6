using System.Globalization;
using Constants = Pelralix.TradeTiger.Global.Constants;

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

        /// <summary>
        /// Reads the tick from the feed's MF tick record (FeedExchange.ReadMFTick; its fields joined by '|', at the places
        /// Constants.MFTickStruct gives): the scheme's code in the MF watch's rows (MFCode, ExchTypeName), its scheme code
        /// (Scrip) and name, the NAV in rupees and its date (LastTradeTime). A record that lacks a field or whose NAV is no
        /// number throws.
        /// </summary>
        public void SetBytes(string requestMessage)
        {
            string[] fields = requestMessage.Split('|');
            ExchTypeName = fields[(int)Constants.MFTickStruct.MFCode];
            Scrip = fields[(int)Constants.MFTickStruct.SchemeCode];
            SchemeName = fields[(int)Constants.MFTickStruct.SchemeName];
            NAV = decimal.Parse(fields[(int)Constants.MFTickStruct.NAVRs], CultureInfo.InvariantCulture);
            LastTradeTime = fields[(int)Constants.MFTickStruct.NAVDate];
        }
    }
}
