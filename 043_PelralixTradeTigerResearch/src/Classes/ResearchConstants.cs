namespace Pelralix.TradeTiger.Global.ResearchDataTypes
{
    /// <summary>
    /// Fixed texts of the research screens.
    /// </summary>
    public static class ResearchConstants
    {
        public const string ALL = "All";
        public const string MENU_UPDATE_CALL = "Update Call";
    }
}
