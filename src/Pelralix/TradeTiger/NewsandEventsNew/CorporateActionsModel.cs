using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// One corporate action row of the corporate actions screen, as the reply fills it, with the
    /// live price fields the feed updates.
    /// </summary>
    [Serializable]
    public class CorporateActionsModel : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private string caCompanyName, entityName, caSubject, caPurpose, caRemarks, caActtype, strCaExDt;
        private DateTime caAdDtStr, caExDt, caRecDt;
        private float caMktPrice, caPer, caPerChange;

        public string CACompanyName { get { return caCompanyName; } set { caCompanyName = value; NotifyPropertyChanged("CACompanyName"); } }
        public string EntityName { get { return entityName; } set { entityName = value; NotifyPropertyChanged("EntityName"); } }
        public string ScripCode { get; set; }
        public string CAIsinNo { get; set; }
        public string CACommonId { get; set; }
        public string CAActtype { get { return caActtype; } set { caActtype = value; NotifyPropertyChanged("CAActtype"); } }
        public string CASubject { get { return caSubject; } set { caSubject = value; NotifyPropertyChanged("CASubject"); } }
        public string CAPurpose { get { return caPurpose; } set { caPurpose = value; NotifyPropertyChanged("CAPurpose"); } }
        public string CARemarks { get { return caRemarks; } set { caRemarks = value; NotifyPropertyChanged("CARemarks"); } }
        public string StrCaExDt { get { return strCaExDt; } set { strCaExDt = value; NotifyPropertyChanged("StrCaExDt"); } }
        public DateTime CAExDt { get { return caExDt; } set { caExDt = value; NotifyPropertyChanged("CAExDt"); } }
        public DateTime CARecDt { get { return caRecDt; } set { caRecDt = value; NotifyPropertyChanged("CARecDt"); } }
        /// <summary>The announcement date (a date, despite the name), by which the screen filters and sorts.</summary>
        public DateTime CAAdDtStr { get { return caAdDtStr; } set { caAdDtStr = value; NotifyPropertyChanged("CAAdDtStr"); } }
        public float CAPrice { get; set; }
        public string DPSRSignDate { get; set; }
        public string DPSRNo { get; set; }
        public string AnioDt { get; set; }
        public string GroupName { get; set; }
        public float CaMktPrice { get { return caMktPrice; } set { caMktPrice = value; NotifyPropertyChanged("CaMktPrice"); } }
        public float CaPer { get { return caPer; } set { caPer = value; NotifyPropertyChanged("CaPer"); } }
        public float CaPerChange { get { return caPerChange; } set { caPerChange = value; NotifyPropertyChanged("CaPerChange"); } }
    }
}
