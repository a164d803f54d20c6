namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        public static partial class Exchanges
        {
            /// <summary>The NSE commodity segment's code, valued by its name as the other codes are.</summary>
            public const string NCOM = "NCOM";

            /// <summary>The currency derivatives segment's code, valued by its name.</summary>
            public const string CDS = "CDS";

            /// <summary>The UNO segment's code, valued by its name.</summary>
            public const string UNO = "UNO";
        }
    }
}
