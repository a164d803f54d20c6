namespace Pelralix.TradeTiger.Global
{
    public partial class UserSettings
    {
        /// <summary>
        /// Whether the order window opens in the centre of the screen, as the theme handlers hand it to the order
        /// window's fade-in. No settings screen sets it and no settings file holds it, so it keeps its default: not
        /// centred (null).
        /// </summary>
        public bool? IsCentralOrderWindow => null;

        /// <summary>The same preference as read with no unset state: false (not centred).</summary>
        public bool IsShowCentralOrderWindow => false;
    }
}
