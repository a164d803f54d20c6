using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// One corporate action (split, bonus, dividend) of a scrip, used to adjust chart prices.
    /// CAStatus is true only when every field of the record parsed.
    /// </summary>
    [Serializable]
    public class CorporateAction
    {
        public CorporateAction() { }

        /// <summary>
        /// Fields in the order: action key, announcement date, ex-date, book-closure from-date,
        /// factor and derived factor.
        /// </summary>
        public CorporateAction(string key, string announcementDate, string exDate, string bookClosureFrom, string factor, string derivedFactor)
        {
            ActionKey = key;
            AnnouncementDate = announcementDate;
            exdt = exDate;
            BookClosureFrom = bookClosureFrom;
            decimal parsedFactor, parsedDerived;
            CAStatus = decimal.TryParse(factor, out parsedFactor) & decimal.TryParse(derivedFactor, out parsedDerived);
            Factor = parsedFactor;
            DerivedFactor = parsedDerived;
            int date;
            if (int.TryParse(exDate, out date)) Date = date;
        }

        public static CorporateAction Create(object key, object announcementDate, object exDate, object bookClosureFrom, object factor, object derivedFactor)
        {
            return ParseMessage(Convert.ToString(key), Convert.ToString(announcementDate), Convert.ToString(exDate), Convert.ToString(bookClosureFrom), Convert.ToString(factor), Convert.ToString(derivedFactor));
        }

        public static CorporateAction ParseMessage(string key, string announcementDate, string exDate, string bookClosureFrom, string factor, string derivedFactor)
        {
            return new CorporateAction(key, announcementDate, exDate, bookClosureFrom, factor, derivedFactor);
        }

        public string ActionKey { get; set; }
        public string AnnouncementDate { get; set; }
        public string BookClosureFrom { get; set; }
        public decimal DerivedFactor { get; set; }
        public bool CAStatus { get; set; }
        public int Date { get; set; }
        public decimal Factor { get; set; }
        public int NewQty { get; set; }
        public int OldQty { get; set; }
        public decimal Premium { get; set; }
        public string ScripCode { get; set; }
        public string Type { get; set; }
        public string Remarks { get; set; }
        public long ToDate { get; set; }
        public float BaseRate { get; set; }
        public float CompRate { get; set; }
        public float FnoRate { get; set; }
        public string Schemes { get; set; }
        public string XDate { get; set; }
        public string caType { get; set; }
        public string numerator { get; set; }
        public string denominator { get; set; }
        public string exdt { get; set; }
        public string purpose { get; set; }
        public int Symbol { get; set; }
        public int SectypeId { get; set; }
        public DateTime ExDate { get; set; }
        public decimal DividendAmt { get; set; }
        public decimal Dividend { get; set; }
        public int Bonus { get; set; }
        public string PurposeDescription { get; set; }

        public bool IsValid() { return CAStatus; }
        public int Index() { return Date; }
        public float Ratio() { return (float)Factor; }
        public string GetActionType() { return Type; }
        public decimal GetAdjustmentFactor() { return Factor; }
        public decimal GetRatio() { return Factor; }
        public string GetRemarks() { return Remarks; }
        public long GetFromDate() { return Date; }
        public long GetToDate() { return ToDate; }

        /// <summary>
        /// The scrip code that the exchange's scrip master holds for the name.
        /// </summary>
        protected string GetScripCode(string scripName, string exchange)
        {
            Exchange exch;
            return Enum.TryParse(exchange, true, out exch) ? Utility.GetScripCode(exch, scripName) : string.Empty;
        }
    }
}
