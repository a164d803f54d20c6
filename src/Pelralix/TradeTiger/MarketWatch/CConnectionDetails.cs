namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The connection's details the snap to Excel reads: the user's reference id that numbers the
    /// orders sent from the sheet (0 until the connection sets it).
    /// </summary>
    public static class CConnectionDetails
    {
        public static int User_Ref_Id;
    }
}
