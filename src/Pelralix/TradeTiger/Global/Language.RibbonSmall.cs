namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The language table's texts that the main window's web items read (MainWindow.LScripMargin_Click,
    /// WebOrderPlacement_Click). Each holds its own name (as Constants' keys do).
    /// </summary>
    public static class Language
    {
        public static readonly string TextCustMessage = "TextCustMessage";
        public static readonly string TextUnableToLaunchWeb = "TextUnableToLaunchWeb";
        public static readonly string TextTradeTigerIsNotConnected = "TextTradeTigerIsNotConnected";
        public static readonly string TextWebOrderPlacement = "TextWebOrderPlacement";
    }
}
