/*
 * Holds three flags for whether order pop-up messages are shown, with one shared instance loaded
 * from the settings repository.
 */
using System;


namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class OrderPopupMsgSetting
    {
        public bool IsShowDPSRMsg;
        public bool IsShowFOAMOOrderMsg;
        public bool IsShowSellCreditMsg;

        private static OrderPopupMsgSetting orderPopupRef = TradeTiger.Pool.AppSettingsRepo.GOrderPopupMsgSetting();
        public static OrderPopupMsgSetting Reference { get { return orderPopupRef; } }

    }
}
