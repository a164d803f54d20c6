namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The places of the program an exception is logged for, as
    /// IgniteHitListGenerate.UserControl_PreviewKeyDown logs them (a key handled by a user control that the launcher opens);
    /// its log label is the member's name (Utility.GetDescription).
    /// </summary>
    public enum Exception_Log
    {
        USER_CNTRL_LAUNCHER
    }
}

namespace Pelralix.TradeTiger.Ignite
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite.Model;

    /// <summary>
    /// The saved copy of a hit list that the hit list generator compares its edit with, read by
    /// IgniteHitListGenerate.GetTranTypeSetUp and GetCalcTypeSetUp: the hit list and its detail rows as the program
    /// keeps them (IgniteBusinessObjects). The login id is the logged-in user's, whose hit lists these are.
    /// </summary>
    public static class Ignite_HitList_Helper
    {
        public static IgniteHitList GetHitList(string loginId, int hitListId)
        {
            return IgniteBusinessObjects.IgcBusinessObjects.GetKeptHitList(hitListId);
        }

        public static List<IgniteHitListDetail> GetFieldList(string loginId, int hitListId)
        {
            return IgniteBusinessObjects.IgcBusinessObjects.GetKeptHitListDetails(hitListId);
        }

        /// <summary>The colours a band of the generator offers (read by UpdateUI): the kept hit list colours.</summary>
        public static HashSet<IgniteHLColorType> GetHLDisplayColor(string loginId)
        {
            return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHLColorDetails();
        }

        /// <summary>The trade types every hit list offers (read by LoadIgniteHitList): the kept hit list trade types.</summary>
        public static HashSet<IgniteHitListTradeType> GetGenericTranType(string loginId)
        {
            return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHitListTradeType();
        }

        /// <summary>
        /// The trade types of the kept hit lists of that type and name (read by LoadIgniteHitList, which adds them
        /// to the generic ones for a new hit list); none when no kept hit list matches.
        /// </summary>
        public static List<IgniteHitListTradeType> GetHLTradeType(string loginId, int hitListType, string name)
        {
            IgniteBusinessObjects store = IgniteBusinessObjects.IgcBusinessObjects;
            List<int> tradeIds = store.GetIgniteHitsList(loginId).Where(hitList => hitList.HitListType == hitListType && hitList.Name == name).Select(hitList => (int)hitList.TradeID).ToList();
            return tradeIds.Count == 0 ? null : store.GetAllHitlistTradeTypes().Where(tradeType => tradeIds.Contains(tradeType.TradeTypeID)).ToList();
        }

        /// <summary>The hit list the generator opens on (LoadIgniteHitList's parameters: the hit list and its request code).</summary>
        public static IgniteHitList GetHitListDetail(Tuple<IgniteHitList, Constants.TradeRequestTranCode> inParams)
        {
            return inParams.Item1;
        }

        /// <summary>The request code the generator sends its hit list under (TTIgniteHitListNew or TTIgniteHitListUpdate).</summary>
        public static Constants.TradeRequestTranCode GetTransCode(Tuple<IgniteHitList, Constants.TradeRequestTranCode> inParams)
        {
            return inParams.Item2;
        }
    }

    /// <summary>
    /// The asset types a screen of the user offers, read by IgniteHitListGenerate.UpdateUI: the kept Ignite asset
    /// types of the module (IgniteBusinessObjects.GetIgniteAssetTypes).
    /// </summary>
    public static class Ignite_Helper
    {
        public static HashSet<IgniteAssetType> GetSecurityType(string loginId, Constants.eAccessModule module)
        {
            return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteAssetTypes(module);
        }
    }

    /// <summary>
    /// The texts of the generator's button (LoadIgniteHitList: REQUEST for a hit list asked to be modified, MODIFY for a
    /// new one); each is the member's name (Utility.GetDescription).
    /// </summary>
    public enum Button_Name
    {
        REQUEST,
        MODIFY
    }

    /// <summary>
    /// The action of a hit list request, as IgniteHitListGenerate.btnCreate_Click sets it (I: a new hit list), and
    /// the properties the generator's lists show and select by (UpdateUI, LoadIgniteHitList: DisplayName, Value); each
    /// text is the member's name (Utility.GetDescription).
    /// </summary>
    public enum Ignite_HitList_Values
    {
        I,
        DisplayName,
        Value
    }

    /// <summary>
    /// The keys of the hit list requests, as IgniteHitListGenerate.GetTranTypeSetUp and GetCalcTypeSetUp use them
    /// (the modify request of a hit list and of its rows); its text is the member's name (Utility.GetDescription).
    /// </summary>
    public enum TradeRequestKeys
    {
        Select_To_Modify_This_HitList
    }

    /// <summary>
    /// The display names of the four bands of a hit list (the detail rows' DisplayName), as
    /// IgniteHitListGenerate.SetColorType uses them, which sets each band's colour and third value; each is its member's name.
    /// </summary>
    public static class IgniteConstant
    {
        public const string BidExtemeLowDisplayName = "BidExtemeLowDisplayName";
        public const string BidRegLowDisplayName = "BidRegLowDisplayName";
        public const string AskExtemeHighDisplayName = "AskExtemeHighDisplayName";
        public const string AskRegHighDisplayName = "AskRegHighDisplayName";
    }

    /// <summary>
    /// The converters the hit list generator uses: IgniteHitListGenerate.btnCreate_Click appends
    /// the time of the request to its query text (NNFCurrencyDateConverter), and the user it works for (UserName).
    /// </summary>
    public static class Global_Variables
    {
        public static readonly NNFDateConverter NNFCurrencyDateConverter = new NNFDateConverter();

        /// <summary>The logged-in user, whom the generator shows in its header and stamps as a new hit list's creator.</summary>
        public static string UserName { get { return Constants.LoginID; } }
    }

    /// <summary>
    /// A time as the feed structures keep dates (FeedStructures.Utility): seconds since 1 Jan 1980, as text.
    /// </summary>
    public class NNFDateConverter
    {
        public string Convert(System.DateTime value)
        {
            return ((long)(value - new System.DateTime(1980, 1, 1)).TotalSeconds).ToString();
        }
    }
}
