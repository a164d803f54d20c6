/*
 * Holds one company's earnings entry: its identifying fields, result type, quarterly current and
 * previous figures, percentage changes, market cap, net profit and revenue comparisons, and a
 * result description. Most properties store into a private field and then raise PropertyChanged
 * with their own name, so a bound view refreshes on each assignment. The five identifying
 * properties at the top are plain auto-properties and raise nothing. The class is marked
 * serializable, but its event field is left out of serialization.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
   /// <summary>
   /// Serializable lets the binary serializer write instances with all their value and string
   /// fields; only the event's subscribers are excluded.
   /// </summary>
   [Serializable]
   public class EarningModel : INotifyPropertyChanged
    {
        #region PropertyChanged INotifyProperty_Implementation

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field behind the
        /// event, so handlers are not serialized with the model. After deserialization that field
        /// is null, not the empty delegate, because field initializers do not run then.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The null check matters even though the event starts as an empty delegate: on a
        /// deserialized instance the event field is null, and invoking it would throw a
        /// NullReferenceException. Each setter passes its name as a literal, so renaming a property
        /// means updating its string too, or bindings stop refreshing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Public Properties


        /// <summary>
        /// These five are set without notification, so a bound view shows a later change only if it
        /// reads the property again.
        /// </summary>
        public string EarningID { get; set; }
        public DateTime EarningDate { get; set; }
        public long EarningVersion { get; set; }
        public string Exchange { get; set; }
        public string ScripCode { get; set; }
        private string excode;
        /// <summary>
        /// Every notifying setter raises the event on each assignment, even when the new value
        /// equals the old one.
        /// </summary>
        public string Excode { get { return excode; } set { excode = value; OnPropertyChanged("Excode"); } }
        private DateTime time;
        public DateTime Time { get { return time; } set { time = value; OnPropertyChanged("Time"); } }
        private string symbol;
        public string Symbol { get { return symbol; } set { symbol = value; OnPropertyChanged("Symbol"); } }
        private float current;
        public float Current { get { return current; } set { current = value; OnPropertyChanged("Current"); } }
        private float perchange;
        public float PerChange { get { return perchange; } set { perchange = value; OnPropertyChanged("PerChange"); } }
        private string status;
        public string Status { get { return status; } set { status = value; OnPropertyChanged("Status"); } }
        private float prevcurrent;
        public float PrevCurrent { get { return prevcurrent; } set { prevcurrent = value; OnPropertyChanged("PrevCurrent"); } }
        private string resultType;
        public string ResultType{get{return resultType;}set{resultType = value;OnPropertyChanged("ResultType");}}
        private string resultType1;
        /// <summary>
        /// ConsoliDate and StandAlone have their own fields, resultType1 and resultType2, apart
        /// from ResultType's field, so setting one of the three leaves the other two unchanged.
        /// </summary>
        public string ConsoliDate{get{return resultType1;}set{resultType1 = value;OnPropertyChanged("ConsoliDate");}}
        private string resultType2;
        public string StandAlone{get{return resultType2; }set{resultType2 = value; OnPropertyChanged("StandAlone"); }}
        private string marchCurrent;
        /// <summary>
        /// The MarchCurrent and DecPrevious properties, plain and with suffixes 1 and 2, are
        /// strings. They sit beside float PerChangeQoQ, YoY and ChangePercent properties with the
        /// same suffixes. Nothing here ties the values of one suffix together or computes a change
        /// from them.
        /// </summary>
        public string MarchCurrent { get { return marchCurrent; } set { marchCurrent = value; OnPropertyChanged("MarchCurrent"); } }
        private string marchCurrent1;
        public string MarchCurrent1 { get { return marchCurrent1; } set { marchCurrent1 = value; OnPropertyChanged("MarchCurrent1"); } }
        private string marchCurrent2;
        public string MarchCurrent2 { get { return marchCurrent2; } set { marchCurrent2 = value; OnPropertyChanged("MarchCurrent2"); } }
        private string decPrev;
        public string DecPrevious { get { return decPrev; } set { decPrev = value; OnPropertyChanged("DecPrevious"); } }
        private string decPrev1;
        public string DecPrevious1 { get { return decPrev1; } set { decPrev1 = value; OnPropertyChanged("DecPrevious1"); } }
        private string decPrev2;
        public string DecPrevious2 { get { return decPrev2; } set { decPrev2 = value; OnPropertyChanged("DecPrevious2"); } }
        private float perchaneQoQ;
        public float PerChangeQoQ { get { return perchaneQoQ; } set { perchaneQoQ = value; OnPropertyChanged("PerChangeQoQ"); } }
        private float perchaneQoQ1;
        public float PerChangeQoQ1 { get { return perchaneQoQ1; } set { perchaneQoQ1 = value; OnPropertyChanged("PerChangeQoQ1"); } }
        private float perchaneQoQ2;
        public float PerChangeQoQ2 { get { return perchaneQoQ2; } set { perchaneQoQ2 = value; OnPropertyChanged("PerChangeQoQ2"); } }
        private float yoy;
        public float YoY { get { return yoy; } set { yoy = value; OnPropertyChanged("YoY"); } }
        private float yoy1;
        public float YoY1 { get { return yoy1; } set { yoy1 = value; OnPropertyChanged("YoY1"); } }
        private float yoy2;
        public float YoY2 { get { return yoy2; } set { yoy2 = value; OnPropertyChanged("YoY2"); } }
        private float changePercent;
        public float ChangePercent { get { return changePercent; } set { changePercent = value; OnPropertyChanged("ChangePercent"); } }
        private float changePercent1;
        public float ChangePercent1 { get { return changePercent1; } set { changePercent1 = value; OnPropertyChanged("ChangePercent1"); } }
        private float changePercent2;
        public float ChangePercent2 { get { return changePercent2; } set { changePercent2 = value; OnPropertyChanged("ChangePercent2"); } }
        private string count;
        public string Count { get { return count; } set { count = value; OnPropertyChanged("Count"); } }
        private double mktcap;
        public double MarketCap { get { return mktcap; } set { mktcap = value; OnPropertyChanged("MarketCap"); } }

        /// <summary>
        /// _MarketCap, _MarchCurrent and _DecPrevious are doubles stored apart from MarketCap and
        /// from the string MarchCurrent and DecPrevious. Setting one never updates its counterpart,
        /// and each raises the event under its own underscored name.
        /// </summary>
        private double _mktcap;
        public double _MarketCap { get { return _mktcap; } set { _mktcap = value; OnPropertyChanged("_MarketCap"); } }

        private double _currentqtr;
        public double _MarchCurrent { get { return _currentqtr; } set { _currentqtr = value; OnPropertyChanged("_MarchCurrent"); } }
        private double _previousqtr;
        public double _DecPrevious { get { return _previousqtr; } set { _previousqtr = value; OnPropertyChanged("_DecPrevious"); } }

        private string quarter;
        public string Quarter { get { return quarter; } set { quarter = value; OnPropertyChanged("Quarter"); } }

        private string netprofitQTQ;
        /// <summary>
        /// The net profit and revenue figures and their changes are kept as strings, as given, with
        /// no numeric check here.
        /// </summary>
        public string NetProfitQTQ { get { return netprofitQTQ; } set { netprofitQTQ = value; OnPropertyChanged("NetProfitQTQ"); } }
        private string netprofitChgQTQ;
        public string NetProfitChangeQTQ { get { return netprofitChgQTQ; } set { netprofitChgQTQ = value; OnPropertyChanged("NetProfitChangeQTQ"); } }
        private string netprofitQTY;
        public string NetProfitQTY { get { return netprofitQTY; } set { netprofitQTY = value; OnPropertyChanged("NetProfitQTY"); } }
        private string netProfitChgQTY;
        public string NetProfitChangeQTY { get { return netProfitChgQTY; } set { netProfitChgQTY = value; OnPropertyChanged("NetProfitChangeQTY"); } }
        private string revenueCurr;
        public string RevenueCurrent { get { return revenueCurr; } set { revenueCurr = value; OnPropertyChanged("RevenueCurrent"); } }
        private string revenueQTQ;
        public string RevenueQTQ { get { return revenueQTQ; } set { revenueQTQ = value; OnPropertyChanged("RevenueQTQ"); } }
        private string revenueChgQTQ;
        public string RevenueChangeQTQ { get { return revenueChgQTQ; } set { revenueChgQTQ = value; OnPropertyChanged("RevenueChangeQTQ"); } }    
        private string revenueQTY;
        public string RevenueQTY { get { return revenueQTY; } set { revenueQTY = value; OnPropertyChanged("RevenueQTY"); } }
        private string revenueChgQTY;
        public string RevenueChangeQTY { get { return revenueChgQTY; } set { revenueChgQTY = value; OnPropertyChanged("RevenueChangeQTY"); } }
        private string year;
        public string Year { get { return year; } set { year = value; OnPropertyChanged("Year"); } }
        private string resultDesc;
        public string ResultDesc { get { return resultDesc; } set { resultDesc = value; OnPropertyChanged("ResultDesc"); } }

        #endregion

    }
}
