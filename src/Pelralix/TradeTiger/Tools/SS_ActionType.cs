/*
 * Lists actions, with None = 0 as the default.
 */
namespace Pelralix.TradeTiger.Tools
{
    #region Namespaces
    #endregion

    public enum SS_ActionType
    {
        None = 0,
        AddToMarketwatch = 1,
        Buy = 2,
        Sell = 3,
        SetAlert = 4,
        Chart = 5,
        SquareOff = 6,
        AddToPosition = 7,
        Cancel = 8,
        Modify = 9,
        // The actions the smart search's OnSmartModuleAction (SmartSearchViewModel.OnSmartModuleAction) also takes.
        SellFromDPSR,
        OpenPopup,
        ClosePopup,
        MinimizeSearch,
        ClearSearchText,
    }
}
