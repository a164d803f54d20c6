using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// One Ignite hit list (price level) record as shown in the hit list watch, its popup and the
    /// chart; its shape is IIgniteHitList, with the fields its screens read beside it.
    /// </summary>
    public partial class IgniteHitList : IIgniteHitList
    {
        public int HitListID { get; set; }
        public byte TradeID { get; set; }
        public byte AssetID { get; set; }
        public byte StatusID { get; set; }
        public string Exchange { get; set; }
        public int ScripCode { get; set; }
        public string ScripName { get; set; }
        public string ChartType { get; set; }
        public string UserName { get; set; }
        public string Msg { get; set; }
        public string Remarks { get; set; }
        public DateTime InitDateTime { get; set; }
        public DateTime UpdDateTime { get; set; }
        public int InitDate { get; set; }
        public int UpdDate { get; set; }
        public string InitBy { get; set; }
        public string UpdBy { get; set; }
        public byte UpdateFlag { get; set; }
        public float CMP { get; set; }
        public float PreviousCMP { get; set; }

        // Read beside the level by the hit list screens, the alerts and the chart.
        public List<Model.IgniteHitListDetail> LstHitListDetail { get; set; } = new List<Model.IgniteHitListDetail>();
        public int IgniteCallId { get; set; }
        public int HitsId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public string ActionType { get; set; }
        public string QueryRequest { get; set; }
        public int IsModified { get; set; }
        public int TransType { get; set; }
        public int HitListType { get; set; }
        public int HLTypeId { get; set; }
        public DateTime HitListDate { get; set; }
        public string SymbolOcc { get; set; }
        public string ExchangeCode { get; set; }
        public string ExchangeSegment { get; set; }
        public string Symbol { get; set; }
        public string Token { get; set; }
        public byte FeedToken { get; set; }
        public string Interval { get; set; }
        public string Signal { get; set; }
        public double SpotDelta { get; set; }
        public string StrikeDateTime { get; set; }
        public string StrGroupName { get; set; }
        public string StrStockName { get; set; }
        public string LoginId { get; set; }
        public string nCallNumber { get; set; }
        public DateTime nTimeOfCall { get; set; }

        // The hit list's state (its eCallState name), price level tag, levels and ranges, alert
        // type and where it is shown, as the business objects read them.
        public string sCallState { get; set; }
        // The hit's price category (the hit list popup, looking a hit up by stock, skips "SS3").
        public string PRicecatigory { get; set; }
        public int sPriceLevel { get; set; }
        public float ResSupplyLevel { get; set; }
        public float StopLoss { get; set; }
        public float UserDepthLossValueRS { get; set; }
        public float UserDepthLossValuePT { get; set; }
        public bool ShowInHotCall { get; set; }
        public string TradeType { get; set; }
        public string Stock_ETFValue { get; set; }
        public float DSBuyRange_H { get; set; }
        public float DSBuyRange_L { get; set; }
        public float DSSellRange_H { get; set; }
        public float DSSellRange_L { get; set; }
        public int AlertTypeId { get; set; }

        // The serial number and user depth levels that a hit list copy carries over, each with
        // the setter the business objects call.
        public int SerialNo { get; set; }
        public float UserDepthInitial { get; set; }
        public float UserDepthTarget { get; set; }
        public float UserDepthPost { get; set; }
        public float UserDepthStopLoss { get; set; }
        public float UserDepthExit { get; set; }
        public void UpdateSerialNo(int value) { SerialNo = value; }
        public void UpdateUserDepthInitial(float value) { UserDepthInitial = value; }
        public void UpdateUserDepthTarget(float value) { UserDepthTarget = value; }
        public void UpdateUserDepthPost(float value) { UserDepthPost = value; }
        public void UpdateUserDepthStopLoss(float value) { UserDepthStopLoss = value; }
        public void UpdateUserDepthExit(float value) { UserDepthExit = value; }

        /// <summary>The client a new hit list is made for (the hit list generator stamps the session's client).</summary>
        public string ClientID { get; set; }

        /// <summary>
        /// The hit list as a record of the hit list generator's request (IgniteHitListGenerate.btnCreate_Click): its
        /// fields in declared order, the order a reply's record is read back in (IgniteReplyParsers.HitList), separated by
        /// tabs (Constants.TabDelimiter) as a detail row's ToString writes them; dates and numbers in the invariant
        /// culture. The detail rows travel after the record, so their list is written empty.
        /// </summary>
        public override string ToString()
        {
            return string.Join("\t", GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0).OrderBy(p => p.MetadataToken)
                .Select(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string) ? Convert.ToString(p.GetValue(this, null), CultureInfo.InvariantCulture) : string.Empty));
        }
    }
}
