namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        public static partial class Messages
        {
            /// <summary>The caller tag of a chart line toggle asked for from the chart's own menu (the toggle flips the line).</summary>
            public static string DIRECT = "DIRECT";
            /// <summary>The caller tag of a chart line toggle set from saved settings (the toggle takes the given state).</summary>
            public static string SERVER = "SERVER";
        }
    }
}
