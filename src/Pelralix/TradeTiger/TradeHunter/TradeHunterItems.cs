using System;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// One TradeHunter call as the call watch, its popup, the orders and the chart read it.
    /// </summary>
    [Serializable]
    public partial class THCallDetails
    {
        public long CallNo { get; set; }
        public long CallID { get; set; }
        public long CallRefNo { get; set; }
        public int CallStatus { get; set; }
        public string CallType { get; set; }
        public bool IsLive { get; set; }
        public int tradeTypeID { get; set; }
        public long ZoneID { get; set; }
        public string Symbol { get; set; }
        public string Description { get; set; }
        public string Exchange { get; set; }
        public int ScripCode { get; set; }
        public long contractToken { get; set; }
        public int Token { get; set; }
        public string OptionType { get; set; }
        public int RecoType { get; set; }
        public string TrendName { get; set; }
        public string ClientCode { get; set; }
        public string CompanyCode { get; set; }
        public string ContractID { get; set; }
        public float CurrentMarketPrice { get; set; }
        public float ReferencePrice { get; set; }
        public float TargetPrice { get; set; }
        public float SlPrice { get; set; }
        public float Stoploss { get; set; }
        public float Target1 { get; set; }
        public float Target2 { get; set; }
        public DateTime CallInitiatedDateTime { get; set; }
        public DateTime CallLastUpdatedTime { get; set; }
        public DateTime SubscriptionDateTime { get; set; }
        public string Remarks { get; set; }
        public string Saboxval { get; set; }

        /// <summary>The name of the call's status in the TradeHunter core data (OPEN, NOT TRADED ...).</summary>
        public string header
        {
            get { return TradeHunterBusinessObjects.Reference.GetTradeHunterCoreNamebyTypeId(CallStatus, TradeHunterCoreType.Status); }
        }
    }

    /// <summary>
    /// One TradeHunter level (zone) record of the level watch, as the chart draws it.
    /// </summary>
    [Serializable]
    public partial class THZoneDetails
    {
        public long ID { get; set; }
        public int ScripCode { get; set; }
        public int intStatus { get; set; }
        public int intTradeType { get; set; }
        public int intZoneMasterID { get; set; }
        public bool isActive { get; set; }
        public int KeyZoneID { get; set; }
        public string ZoneName { get; set; }
        public string ZoneType { get; set; }
        public int ZoneTypeCode { get; set; }
        public int UpArrowType { get; set; }
        public int DownArrowType { get; set; }
        public int MayaraType { get; set; }
        public int TargetType { get; set; }
        public float EntryPrice { get; set; }
        public float StoplossPrice { get; set; }
        public DateTime EntryTime { get; set; }
        public string EntryStartTime { get; set; }
        public DateTime StoplossTime { get; set; }
        public string StoplossStartTime { get; set; }
        public int THTimeCode { get; set; }
        public int TimeCode { get; set; }
        public bool IsClearedPartially { get; set; }
        public long creationTime { get; set; }
        public string strKey { get; set; }
        public string strValue { get; set; }
        public string strScripName { get; set; }
        public string strExchange { get; set; }
        public DateTime dtUpdate { get; set; }
        public DateTime zoneValidFromDateTime { get; set; }
        public DateTime zoneValid_TillTime { get; set; }
    }

    /// <summary>
    /// The level watch row of one scrip, trade type and zone master: up to four levels, one slot
    /// each by the level's zone type code (0 to 3).
    /// </summary>
    [Serializable]
    public class ZoneDataItem
    {
        public THZoneDetails[] zoneList = new THZoneDetails[4];
        public long ID { get; set; }
        public long ZoneId { get; set; }
        public int ScripCode { get; set; }
        public int intTradeType { get; set; }
        public int tradeTypeID { get; set; }
        public int intZoneMasterID { get; set; }
        public string strScripName { get; set; }
        public string strExchange { get; set; }
        public decimal exchange { get; set; }
        public bool IsLive { get; set; }
        public float NetChangeInPer { get; set; }
        public DateTime dtUpdate { get; set; }
        public DateTime zoneValidFromDateTime { get; set; }
        public DateTime zoneValid_TillTime { get; set; }
        public string S5DayDelivery { get; set; }
        public string S5DayDeliveryChange { get; set; }
        public string S20DayDelivery { get; set; }
        public string S20DayDeliveryChange { get; set; }

        public ZoneDataItem() { }

        public ZoneDataItem(THZoneDetails zone)
        {
            ScripCode = zone.ScripCode;
            intTradeType = zone.intTradeType;
            tradeTypeID = zone.intTradeType;
            intZoneMasterID = zone.intZoneMasterID;
        }

        /// <summary>
        /// Puts the level in its slot (replacing the one held there) and takes its id, names, times
        /// and live state as the row's own.
        /// </summary>
        public void SetData(THZoneDetails zone)
        {
            zoneList[Slot(zone)] = zone;
            ID = zone.ID;
            ZoneId = zone.ID;
            strScripName = zone.strScripName;
            strExchange = zone.strExchange;
            dtUpdate = zone.dtUpdate;
            zoneValidFromDateTime = zone.zoneValidFromDateTime;
            zoneValid_TillTime = zone.zoneValid_TillTime;
            IsLive = zone.isActive;
        }

        /// <summary>
        /// Clears the slot the level fills; the other levels stay.
        /// </summary>
        public void RemoveLevel(THZoneDetails zone)
        {
            zoneList[Slot(zone)] = null;
        }

        private static int Slot(THZoneDetails zone)
        {
            return zone.ZoneTypeCode >= 0 && zone.ZoneTypeCode < 4 ? zone.ZoneTypeCode : 0;
        }
    }

    /// <summary>
    /// One TradeHunter trade (strategy) type of the master data.
    /// </summary>
    [Serializable]
    public class THTradeDetails
    {
        public int intID { get; set; }
        public string strName { get; set; }
        public string strChartType { get; set; }
        public string strTimeframe { get; set; }
        public string strShortDescp { get; set; }
        public string strColorCode { get; set; }
        public string strSatelliteRecommendation { get; set; }
        public int intRecoId { get; set; }
        public int intStrategyType { get; set; }
        public bool blnIsActive { get; set; }
        public bool IsOrginating { get; set; }
        public string ThStrategyName { get; set; }
    }

    /// <summary>
    /// The chart's light copy of a TradeHunter call.
    /// </summary>
    public class TradeHunterCallTemp
    {
        public string strCallType { get; set; }
        public long strPerStatus { get; set; }
        public string strCompanyName { get; set; }
        public byte strCompanyCode { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public string Remarks { get; set; }
    }

    /// <summary>
    /// One asset type (equity, future, option) of TradeHunter.
    /// </summary>
    public class THAssetType
    {
        public int intID { get; set; }
        public string strName { get; set; }
    }

    /// <summary>
    /// One entry of the TradeHunter core (master) data.
    /// </summary>
    [Serializable]
    public class TradeHunterCore
    {
        public int intID { get; set; }
        public TradeHunterCoreType intMasterType { get; set; }
        public string strName { get; set; }
        public bool isActive { get; set; }
    }
}
