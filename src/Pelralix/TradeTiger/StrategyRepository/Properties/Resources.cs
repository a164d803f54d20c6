namespace Pelralix.TradeTiger.StrategyRepository.Properties
{
    /// <summary>
    /// The repository's messages: the errors it logs and the warnings it asks the user to confirm.
    /// </summary>
    internal static class Resources
    {
        internal static string DASHBOARD_ShortStock_NotMapped { get { return "This scrip is not mapped for short selling."; } }
        internal static string DASHBOARD_Warning_Execute { get { return "Do you want to execute the selected calls?"; } }
        internal static string MENUITEM_STRATEGYORDERMEHOD_MakeTrade_Caption { get { return "Make Trade"; } }
        internal static string StrategyMasterDatas_AddATCOrderInfoDetails_StrategyMasterDatasERROR { get { return "StrategyMasterDatas: error in AddATCOrderInfoDetails"; } }
        internal static string StrategyMasterDatas_AddDynATCOrderInfoDetails_StrategyMasterDatasERROR { get { return "StrategyMasterDatas: error in AddDynATCOrderInfoDetails"; } }
        internal static string StrategyMasterDatas_GetSubscribedScrip_StrategyMasterDatasERROR { get { return "StrategyMasterDatas: error in GetSubscribedScrip"; } }
        internal static string TT_BBAO_Moving_too_many_calls_from_Recomm_state_BB_to_execute_tab { get { return "Too many calls are being moved from the recommended state to the Buy Back execute tab."; } }
        internal static string TT_Ignite_Moving_too_many_calls_from_Recomm_state_to_Hand_Order_tab { get { return "Too many calls are being moved from the recommended state to the Hand Order tab."; } }
        internal static string TT_TrgEnrty_Moving_too_many_calls_from_Recomm_state_Trg_to_execute_tab { get { return "Too many calls are being moved from the recommended state to the Trigger Entry execute tab."; } }
    }
}
