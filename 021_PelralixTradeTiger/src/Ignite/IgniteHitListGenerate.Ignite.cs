namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The places of the program an exception is logged for, written from
    /// IgniteHitListGenerate.UserControl_PreviewKeyDown (a key handled by a user control that the launcher opens);
    /// its log label is the member's name (Utility.GetDescription).
    /// </summary>
    public enum Exception_Log
    {
        USER_CNTRL_LAUNCHER
    }
}

namespace Pelralix.TradeTiger.Ignite
{
    using System.Collections.Generic;
    using Pelralix.TradeTiger.Ignite.Model;

    /// <summary>
    /// The saved copy of a hit list that the hit list generator compares its edit with, written from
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
    }

    /// <summary>
    /// The action of a hit list request, written from IgniteHitListGenerate.btnCreate_Click (I: a new hit list); its
    /// text is the member's name (Utility.GetDescription).
    /// </summary>
    public enum Ignite_HitList_Values
    {
        I
    }

    /// <summary>
    /// The keys of the hit list requests, written from IgniteHitListGenerate.GetTranTypeSetUp and GetCalcTypeSetUp
    /// (the modify request of a hit list and of its rows); its text is the member's name (Utility.GetDescription).
    /// </summary>
    public enum TradeRequestKeys
    {
        Select_To_Modify_This_HitList
    }

    /// <summary>
    /// The display names of the four bands of a hit list (the detail rows' DisplayName), written from
    /// IgniteHitListGenerate.SetColorType, which sets each band's colour and third value; each is its member's name.
    /// </summary>
    public static class IgniteConstant
    {
        public const string BidExtemeLowDisplayName = "BidExtemeLowDisplayName";
        public const string BidRegLowDisplayName = "BidRegLowDisplayName";
        public const string AskExtemeHighDisplayName = "AskExtemeHighDisplayName";
        public const string AskRegHighDisplayName = "AskRegHighDisplayName";
    }

    /// <summary>
    /// The converters the hit list generator uses, written from IgniteHitListGenerate.btnCreate_Click, which appends
    /// the time of the request to its query text (NNFCurrencyDateConverter).
    /// </summary>
    public static class Global_Variables
    {
        public static readonly NNFDateConverter NNFCurrencyDateConverter = new NNFDateConverter();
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
