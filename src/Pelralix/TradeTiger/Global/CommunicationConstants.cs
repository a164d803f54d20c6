namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The environment name OrderSettingRef puts into the order-settings file name. It holds its own
    /// name, as the other keys used only inside the program do.
    /// </summary>
    public static class CommunicationConstants
    {
        public static string RmsEnv = "RmsEnv";
    }
}
