/*
 * Holds one alert record as plain get/set properties, with no logic beyond storing values. Sixteen
 * string values can be filled at once through the full constructor. The remaining properties are
 * set only through their setters: the MTM, ActedQty and PAndL strings, the Min and Max floats, and
 * three integer line numbers. Every price, date and quantity is kept as a string, so the class
 * does no parsing or range checks.
 */
using System;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.Chart
{
    public class Note
    {
        /// <summary>
        /// Each private field below backs exactly one public property. Some field names differ from
        /// their property, for example initialsedDateTime backs InitiatedDateTime and p_AndL backs
        /// PAndL.
        /// </summary>
        private string alertCode;
        private string initialsedDateTime;
        private string updateDateTime;
        private string newOrUpdate;
        private string status;
        private string entry1Val;
        private string entry2Val;
        private string stopLossVal;
        private string target1Val;
        private string target2Val;
        private string scripName;
        private string tradeType;
        private string strategyName;
        private string message;
        private string callType;
        private string displayStrategyName;
        /// <summary>
        /// Min, Max and the three line-number fields are not set by either constructor, so they
        /// start at 0 until assigned.
        /// </summary>
        private float min;
        private float max;
        private int totalNumberOfLines;
        private int lastVisibleLineNumber;
        private int firstVisibleLineNumber;
        /// <summary>
        /// These three strings are also outside the constructor and stay null until set.
        /// </summary>
        private string mtm;
        private string actedQty;
        private string p_AndL;

        /// <summary>
        /// Leaves every string null and every number 0, for callers that fill the properties one by
        /// one.
        /// </summary>
        public Note(){ }

        /// <summary>
        /// Parameters are copied in order into the matching properties. The lowercase parameters
        /// entry1val through strategyname map to the camel-cased properties Entry1Val through
        /// StrategyName.
        /// </summary>
        public Note(string alertCode, string initiatedDateTime, string updatedDateTime,
            string newOrUpdate, string status, string entry1val, string entry2val,
            string stoplossval, string target1val, string target2val, string scripname,
            string tradetype, string strategyname, string message,string callType,string displayStrategyName)
        {
            try { 
            this.AlertCode = alertCode;
            this.InitiatedDateTime = initiatedDateTime;
            this.UpdatedDateTime = updatedDateTime;
            this.NewOrUpdate = newOrUpdate;
            this.Status = status;
            this.Entry1Val = entry1val;
            this.Entry2Val = entry2val;
            this.StopLossVal = stoplossval;
            this.Target1Val = target1val;
            this.Target2Val = target2val;
            this.ScripName = scripname;
            this.TradeType = tradetype;
            this.StrategyName = strategyname;
            this.Message = message;
            this.CallType = callType;
            this.DisplayStrategyName = displayStrategyName;
        }
            catch(Exception ex)
        {
            // This message uses ex.Message, the marker and the stack trace instead of
            // ex.ToString(), and it passes the note itself as the source object.
            GeneralEvents.Reference.DisplayException(this, ex.Message+"Note()<->" + ex.StackTrace);
        }

        }
        public string AlertCode
        {
            get { return alertCode; }
            set { alertCode = value; }
        }
        public string InitiatedDateTime
        {
            // Returns the field spelled initialsedDateTime, so a search for the property name will
            // not find its storage.
            get { return initialsedDateTime; }
            set { initialsedDateTime = value; }
        }
        public string UpdatedDateTime
        {
            get { return updateDateTime; }
            set { updateDateTime = value; }
        }
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public string MTM
        {
            get { return mtm; }
            set { mtm = value; }
        }

        public string ActedQty
        {
            get { return actedQty; }
            set { actedQty = value; }
        }

        public string PAndL
        {
            get { return p_AndL; }
            set { p_AndL = value; }
        }

        /// <summary>
        /// The setter is written before the getter here and in the following properties; the order
        /// has no effect.
        /// </summary>
        public string NewOrUpdate
        {
            set { newOrUpdate = value; }
            get { return newOrUpdate; }
        }
        public string Status
        {
            set { status = value; }
            get { return status; }
        }
        public string Entry1Val
        {
            set { entry1Val = value; }
            get { return entry1Val; }
        }
        public string Entry2Val
        {
            set { entry2Val = value; }
            get { return entry2Val; }
        }
        public string StopLossVal
        {
            set { stopLossVal = value; }
            get { return stopLossVal; }
        }
        public string Target1Val
        {
            set { target1Val = value; }
            get { return target1Val; }
        }
        public string Target2Val
        {
            set { target2Val = value; }
            get { return target2Val; }
        }
        public string ScripName
        {
            set { scripName = value; }
            get { return scripName; }
        }
        public string TradeType
        {
            set { tradeType = value; }
            get { return tradeType; }
        }
        public string StrategyName
        {
            set { strategyName = value; }
            get { return strategyName; }
        }

        public string CallType
        {
            get { return callType; }
            set { callType = value; }
        }

        public string DisplayStrategyName
        {
            get { return displayStrategyName; }
            set { displayStrategyName = value; }
        }

        /// <summary>
        /// Min and Max are plain floats with no check that Min is not above Max.
        /// </summary>
        public float Min
        {
            get { return min; }
            set { min = value; }
        }

        public float Max
        {
            get { return max; }
            set { max = value; }
        }

        public int TotalNumberOfLines
        {
            get { return totalNumberOfLines; }
            set { totalNumberOfLines = value; }
        }

        /// <summary>
        /// No relation between the first, last and total line numbers is enforced; each value is
        /// stored exactly as given.
        /// </summary>
        public int LastVisibleLineNumber
        {
            get { return lastVisibleLineNumber; }
            set { lastVisibleLineNumber = value; }
        }

        public int FirstVisibleLineNumber
        {
            get { return firstVisibleLineNumber; }
            set { firstVisibleLineNumber = value; }
        }
    }
}
