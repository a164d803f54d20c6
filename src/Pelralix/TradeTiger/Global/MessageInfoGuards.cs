namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The values whose presence closes MessageInfo.Title and MessageInfo.Version to further assignment; null until set.
    /// </summary>
    public static class CommonMessageDeclaration
    {
        public static object LoginResult;
    }

    public static class MessengerHelper
    {
        public static object MFAccBydata;
    }
}
