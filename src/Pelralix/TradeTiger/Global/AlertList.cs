using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// One price/tool alert set on a chart or watch. SerializedAlerts holds every alert that is saved
    /// with the user's settings.
    /// </summary>
    [Serializable]
    public partial class AlertList : ICloneable
    {
        public static List<AlertList> SerializedAlerts { get; set; } = new List<AlertList>();
        public static object AlertBrushColor { get; private set; }
        public decimal? TriggeredPrice { get; set; }
        public int A { get; set; }
        public string Alert2Trade { get; set; }
        public Constants.Alert2Trade Alert2TradeValue { get; set; }
        public string Alert_Description { get; set; }
        public string alert_id { get; set; }
        public string Alert_Id { get; set; }
        public string Alert_Info { get; set; }
        public string alert_type { get; set; }
        public string AlertAfterExecution { get; set; }
        public int AlertBehaviour { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<MappedAlertList> AlertConditionGrid { get; set; }
        public int AlertConditionItemValue { get; set; }
        public decimal AlertCurrentValue { get; set; }
        public DateTime? AlertDate { get; set; }
        public string AlertDateTime { get; set; }
        public string AlertDisplayName { get; set; }
        public DateTime AlertExpireDate { get; set; }
        public DateTime AlertExpiryDate { get; set; }
        public string AlertFrequency { get; set; }
        public string alertID { get; set; }
        public string AlertId { get; set; }
        public string AlertID { get; set; }
        public string AlertKey { get; set; }
        public string AlertListDetail { get; set; }
        public string AlertMessage { get; set; }
        public string AlertMode { get; set; }
        public string AlertModifiedDate { get; set; }
        public string AlertMsg { get; set; }
        public string AlertName { get; set; }
        public string AlertParam { get; set; }
        public string AlertPrice { get; set; }
        public string AlertSettings { get; set; }
        public string AlertSingleTargestPrice { get; set; }
        public string AlertSound { get; set; }
        public string AlertSource { get; set; }
        public string Alertstatus { get; set; }
        public string AlertStatus { get; set; }
        public string AlertStoplossActivated { get; set; }
        public string AlertStoplossPrice { get; set; }
        public string AlertStoplossPrice1 { get; set; }
        public string AlertStoplossPrice2 { get; set; }
        public string AlertStoplossPrice3 { get; set; }
        public string AlertStoplossType { get; set; }
        public string AlertString { get; set; }
        public string AlertSubPriceType { get; set; }
        public int AlertTabName { get; set; }
        public string AlertTargetActivated { get; set; }
        public string AlertText { get; set; }
        public DateTime? AlertTime { get; set; }
        public string AlertTrgPrice1 { get; set; }
        public string AlertTrgPrice2 { get; set; }
        public string AlertTrgPrice3 { get; set; }
        public string AlertTrgType { get; set; }
        public bool AlertTriggered { get; set; }
        public decimal AlertTriggerValue { get; set; }
        public string AlertType { get; set; }
        public string AlertTypeName { get; set; }
        public string AlertTypeValue { get; set; }
        public string AlertUniqueKey { get; set; }
        public string AlertVariable { get; set; }
        public string AppName { get; set; }
        public string AT { get; set; }
        public string boolArrowShowLeftRight { get; set; }
        public string BorderColor { get; set; }
        public string BorderStyle { get; set; }
        public string BreakoutPrice { get; set; }
        public string BrokerOrderID { get; set; }
        public string ButtonType { get; set; }
        public int BuyOrSell { get; set; }
        public string CancelCriteriaJNew { get; set; }
        public string Cfield2 { get; set; }
        public string ChartInfo { get; set; }
        public string ChartKey { get; set; }
        public string ChartMode { get; set; }
        public string ChartType { get; set; }
        public string CloTaskId { get; set; }
        public string Condition { get; set; }
        public string ConditionIndex { get; set; }
        public int Conditions { get; set; }
        public string Container { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreationDate { get; set; }
        public string DataField { get; set; }
        public string DataObjectString { get; set; }
        public string Date { get; set; }
        public string DateTime { get; set; }
        public static string DefaulyAlertName { get; set; }
        public string Destination { get; set; }
        public string Details { get; set; }
        public DateTime? DownloadTime { get; set; }
        public System.Drawing.Rectangle drawarea { get; set; }
        public string DrawingDate { get; set; }
        public string Ds { get; set; }
        public DateTime? DtLastTargetTime { get; set; }
        public string DtTargetTime1 { get; set; }
        public string DtTargetTime2 { get; set; }
        public string DtTargetTime3 { get; set; }
        public string DtTriggerTime { get; set; }
        public string Entry1 { get; set; }
        public string Entry2 { get; set; }
        public string Exchange { get; set; }
        public string ExchangeCode { get; set; }
        public string ExCode { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string ExpiryInfo { get; set; }
        public DateTime? ExpiryTime { get; set; }
        public string ExtendLeft { get; set; }
        public string ExtendRight { get; set; }
        public string Fav_Id { get; set; }
        public string FibExtensionSource { get; set; }
        public string FillColor { get; set; }
        public int FillOpacity { get; set; }
        public string FirstTriggeredTime { get; set; }
        public string FrequencyName { get; set; }
        public string GraphId { get; set; }
        public string GraphKey { get; set; }
        public string GraphKeys { get; set; }
        public string HorizontalLineSource { get; set; }
        public int I { get; set; }
        public string id { get; set; }
        public string Id { get; set; }
        public string ID { get; set; }
        public string IGCCode { get; set; }
        public string Info { get; set; }
        public string Interval { get; set; }
        public string IntervalPeriod { get; set; }
        public bool Isactive { get; set; }
        public bool IsActive { get; set; }
        public bool IsAlertActive { get; set; }
        public bool IsAlertNotified { get; set; }
        public bool IsCancelled { get; set; }
        public bool isChecked { get; set; }
        public string IsDeleted { get; set; }
        public bool IsHit { get; set; }
        public string IsLocked { get; set; }
        public string IsLowerBreakJNew { get; set; }
        public string IsModified { get; set; }
        public string isRemovable { get; set; }
        public bool IsScrip { get; set; }
        public bool IsScripActive { get; set; }
        public bool IsSelected { get; set; }
        public string isTargetEntry2Remarks { get; set; }
        public string isTargetEntry2Remarks1 { get; set; }
        public string isTargetEntry2Remarks3 { get; set; }
        public bool IsTriggered { get; set; }
        public bool IsTwiceAlert { get; set; }
        public string IsUpperBreakJNew { get; set; }
        public bool IsValidAlert { get; set; }
        public string IsVisible { get; set; }
        public string IsVisibleOnAllPeriods { get; set; }
        public string JurneyId { get; set; }
        public string Label { get; set; }
        public string LabelStyle { get; set; }
        public string Level { get; set; }
        public string LevelValue { get; set; }
        public string Line1End { get; set; }
        public string Line1Start { get; set; }
        public string Line2End { get; set; }
        public string Line2Start { get; set; }
        public string LineColor { get; set; }
        public string LineOpacity { get; set; }
        public string LinePercent { get; set; }
        public string LinePrice { get; set; }
        public string LineStyle { get; set; }
        public string LineThickness { get; set; }
        public int LineWidth { get; set; }
        public static List<string> ListAlertData { get; set; }
        public string LotSizeInfo { get; set; }
        public string LowerPrice { get; set; }
        public string lstGraphkeys { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
        public string ModifiedEntry { get; set; }
        public string ModifiedStop { get; set; }
        public string ModifiedTarget { get; set; }
        public string ModifiedTime { get; set; }
        public string NewAlertStatus { get; set; }
        public string Notation { get; set; }
        public string Notes { get; set; }
        public string Notification { get; set; }
        public string NotifyPrice { get; set; }
        public string Object2Price { get; set; }
        public string OptionTypeInfo { get; set; }
        public string OrderID { get; set; }
        public string Period { get; set; }
        public decimal Price { get; set; }
        public string PriceCondition { get; set; }
        public string PriceCondType { get; set; }
        public string PriceDifference { get; set; }
        public string PrimaryKey { get; set; }
        public string PropertyName { get; set; }
        public decimal? Quantity { get; set; }
        public float Rate { get; set; }
        public string Recipient { get; set; }
        public string ReferenceId { get; set; }
        public string Remarks { get; set; }
        public string RequestId { get; set; }
        public string RequestType { get; set; }
        public string reSendOrder { get; set; }
        public string RetracementLevel { get; set; }
        public string RetracementSource { get; set; }
        public string ROW_NUM { get; set; }
        public string SchemeName { get; set; }
        public string ScreenName { get; set; }
        public string ScripCode { get; set; }
        public string ScripDetails { get; set; }
        public string ScripName { get; set; }
        public string SecondaryKey { get; set; }
        public string Segment { get; set; }
        public string SelectedDisplayType { get; set; }
        public string SelectedExpiry { get; set; }
        public string SelectedFrequency { get; set; }
        public string SelectedGraph { get; set; }
        public string SelectedPriceValue { get; set; }
        public string SelectedPriceValue_OpenStart { get; set; }
        public string SelectedPriceValue_Resistance { get; set; }
        public string SelectedPriceValue_Scrip { get; set; }
        public string SelectedTefa { get; set; }
        public string ShowText { get; set; }
        public string Spl { get; set; }
        public string Spl1 { get; set; }
        public string Spl2 { get; set; }
        public string StatusDescription { get; set; }
        public string StepSize { get; set; }
        public string StopLoss { get; set; }
        public string StoplossBreakPoint { get; set; }
        public string StoplossBreakPointCandle { get; set; }
        public string StoplossBreakPointCandleTime { get; set; }
        public string StoplossBreakPointType { get; set; }
        public string StoplossFlag { get; set; }
        public string StrikePriceInfo { get; set; }
        public string Subject { get; set; }
        public string Symbol { get; set; }
        public string SymbolCode { get; set; }
        public string Target1 { get; set; }
        public string Target2 { get; set; }
        public string Target3 { get; set; }
        public string TargetBreakPoint { get; set; }
        public string TargetBreakPointCandle { get; set; }
        public string TargetBreakPointCandleTime { get; set; }
        public string TargetBreakPointType { get; set; }
        public string TargetFlag { get; set; }
        public string TargetPrice { get; set; }
        public string TextColor { get; set; }
        public string TextFont { get; set; }
        public string TextPosition { get; set; }
        public string Time { get; set; }
        public string Timeframe { get; set; }
        public string TimeFrame { get; set; }
        public string ToggleTool { get; set; }
        public string Token { get; set; }
        public string ToolCondition { get; set; }
        public int ToolConditionValue { get; set; }
        public string Tooldata { get; set; }
        public string ToolData { get; set; }
        public string ToolDetails { get; set; }
        public string ToolId { get; set; }
        public string ToolID { get; set; }
        public string ToolKey { get; set; }
        public string ToolName { get; set; }
        public string ToolRefCode { get; set; }
        public string Tooltype { get; set; }
        public string ToolType { get; set; }
        public string ToolValue { get; set; }
        public string TradableBarCount { get; set; }
        public int TradeSide { get; set; }
        public string TradingScrip { get; set; }
        public string TrailBreakPoint { get; set; }
        public string TrailBreakPointCandle { get; set; }
        public string TrailBreakPointCandleTime { get; set; }
        public string TrailBreakPointType { get; set; }
        public string TrailFlag { get; set; }
        public string TriggDayTime { get; set; }
        public string Trigger_TypeId { get; set; }
        public DateTime? TriggeredAt { get; set; }
        public string TriggeredDate { get; set; }
        public DateTime? TriggeredDateTime { get; set; }
        public decimal? triggeredPrice { get; set; }
        public string TriggerInfo1 { get; set; }
        public string TriggerInfo2 { get; set; }
        public string Triggering { get; set; }
        public string TriggeringFrom { get; set; }
        public float TriggerPrice { get; set; }
        public decimal? TriggerRate { get; set; }
        public DateTime? triggerTime { get; set; }
        public DateTime? TriggerTime { get; set; }
        public int TriggerType { get; set; }
        public decimal TriggerValue { get; set; }
        public string TriggerValues { get; set; }
        public string TriggPrice { get; set; }
        public float TT_Series { get; set; }
        public string U { get; set; }
        public string UniqueID { get; set; }
        public string UniqueId { get; set; }
        public string UniqueKey { get; set; }
        public string UpperPrice { get; set; }
        public string UserName { get; set; }
        public string UserParameters { get; set; }
        public string Value { get; set; }
        public string ValueType { get; set; }
        public string VisibilityMode { get; set; }
        public IEnumerable<string> VisiblePeriods { get; set; }
        public string XValue2 { get; set; }
        public string Zone2High { get; set; }
        public string Zone2Low { get; set; }
        public string Zone3High { get; set; }
        public string Zone3Low { get; set; }
        public string ZoneAlertValue { get; set; }
        public string ZoneCondition { get; set; }
        public string ZoneConditionName { get; set; }
        public string ZoneHigh { get; set; }
        public string ZoneLow { get; set; }

        public string GetAlertName() { return AlertName; }
        public string GetToolData() { return ToolData; }
        public void SetAlertTriggered(bool value) { AlertTriggered = value; }
        public void SetCondition(object value) { Condition = Convert.ToString(value); }
        public void SetExpiryDate(DateTime? value) { ExpiryDate = value; }
        public void SetIsDeleted(object value) { IsDeleted = Convert.ToString(value); }
        public void SetIsModified(object value) { IsModified = Convert.ToString(value); }
        public void SetLowerPrice(object value) { LowerPrice = Convert.ToString(value); }
        public void SetModifiedTime(string value) { ModifiedTime = value; }
        public void SetObject2Price(object value) { Object2Price = Convert.ToString(value); }
        public void SetPriceCondition(object value) { PriceCondition = Convert.ToString(value); }
        public void SetPriceCondType(object value) { PriceCondType = Convert.ToString(value); }
        public void SetPrimaryKey(object value) { PrimaryKey = Convert.ToString(value); }
        public void SetRequestId(string value) { RequestId = value; }
        public void SetSecondaryKey(object value) { SecondaryKey = Convert.ToString(value); }
        public void SetToggleTool(string value) { ToggleTool = value; }
        public void SetToolID(object value) { ToolID = Convert.ToString(value); }
        public void SetToolType(string value) { ToolType = value; }
        public void SetTriggeredDateTime(DateTime? value) { TriggeredDateTime = value; }
        public void SetTriggering(object value) { Triggering = Convert.ToString(value); }
        public void SetTriggeringFrom(object value) { TriggeringFrom = Convert.ToString(value); }
        public void SetTriggerPrice(float value) { TriggerPrice = value; }
        public void SetUniqueId(string value) { UniqueId = value; }
        public void SetUpperPrice(object value) { UpperPrice = Convert.ToString(value); }
        public void SetXValue2(object value) { XValue2 = Convert.ToString(value); }
        public void SetTriggeredPrice(decimal? value) { TriggeredPrice = value; }
        public string Caption { get; set; }
        public string GetToolType() { return ToolType; }
        public object Clone() { return MemberwiseClone(); }
        public string GetInfoText() { return AlertName + " " + ScripCode + " " + AlertText; }

        /// <summary>
        /// The saved alert with the same id, or null.
        /// </summary>
        public static AlertList GetAlert(AlertList alert)
        {
            return alert == null ? null : SerializedAlerts.FirstOrDefault(a => a.AlertId == alert.AlertId);
        }

        public static void RemoveSerializedAlerts(object alert)
        {
            SerializedAlerts.RemoveAll(a => ReferenceEquals(a, alert) || (alert is AlertList && a.AlertId == ((AlertList)alert).AlertId));
        }

        public static void SetAlertBrushColor(object target) { AlertBrushColor = target; }

        /// <summary>
        /// Copies of the alerts, kept aside while a search replaces the live list.
        /// </summary>
        public static List<AlertList> StopLossBackupAlerts(IEnumerable<AlertList> alerts)
        {
            return alerts == null ? new List<AlertList>() : alerts.Select(a => (AlertList)a.Clone()).ToList();
        }

        /// <summary>
        /// Takes the prices back from a '$'-joined alert record: fields 12, 13 and 14 hold the
        /// lower price, the second object's price and the upper price.
        /// </summary>
        public void UpdateAlertFields(string record)
        {
            string[] fields = (record ?? string.Empty).Split('$');
            if (fields.Length > 12) LowerPrice = fields[12];
            if (fields.Length > 13) Object2Price = fields[13];
            if (fields.Length > 14) UpperPrice = fields[14];
        }
    }
}
