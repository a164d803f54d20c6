using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Field names the research call commands key their values by.
    /// </summary>
    public partial class Param
    {
        public static string BuyPrice = "BuyPrice";
        public static string BuyRange = "BuyRange";
        public static string CMP = "CMP";
        public static string CallValidity = "CallValidity";
        public static string CloseCallType = "CloseCallType";
        public static string CreatedDate = "CreatedDate";
        public static string InstType = "InstType";
        public static string Msg = "Msg";
        public static string OrdType = "OrdType";
        public static string RecChannel = "RecChannel";
        public static string RecType = "RecType";
        public static string RecomBy = "RecomBy";
        public static string ScripCode = "ScripCode";
        public static string ScripName = "ScripName";
        public static string SellPrice = "SellPrice";
        public static string SellRange = "SellRange";
        public static string Sender = "Sender";
        public static string Status = "Status";
        public static string StopLoss = "StopLoss";
        public static string Target1 = "Target1";
        public static string Target2 = "Target2";
        public static string TimeFrame = "TimeFrame";
        public static string UpdatedDate = "UpdatedDate";
    }
}
