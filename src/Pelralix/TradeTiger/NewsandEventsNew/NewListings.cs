/*
 * Holds one listing row for binding and inherits the change event and notifier from IPOModle; each
 * property setter raises PropertyChanged with the property's name. Prices and the return are plain
 * floats stored as given, and none is computed from another. The listing date is kept both as text
 * and as a DateTime, with no conversion between the two.
 */
using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    [Serializable]
    public partial class NewListings : IPOModle
    {
        private string exchange;
        private string scripcode;
        private string companyname;
        private string sskiname;
        private string iopflash;

        /// <summary>
        /// Public field behind Lversion; assigning it directly raises no notification.
        /// </summary>
        public string lversion;
        private string lstdate;
        /// <summary>
        /// This is separate from scripcode: Scripcode and ScriptCode are independent properties, so
        /// setting one leaves the other unchanged.
        /// </summary>
        private string scriptcode;


        public string Lversion
        {
            get { return lversion; }
            set { lversion = value; NotifyPropertyChanged("Lversion"); }
        }

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; NotifyPropertyChanged("Exchange"); }
        }

        public string Scripcode
        {
            get { return scripcode; }
            set { scripcode = value; NotifyPropertyChanged("Scripcode"); }
        }

        public string ScriptCode
        {
            get { return scriptcode; }
            set { scriptcode = value; NotifyPropertyChanged("ScriptCode"); }
        }

        public string Companyname
        {
            get { return companyname; }
            set { companyname = value; NotifyPropertyChanged("Companyname"); }
        }

        public string SSKIname
        {
            get { return sskiname; }
            set { sskiname = value; NotifyPropertyChanged("SSKIname"); }
        }

        private float issueprice;
        private float listprice;
        private float ltp;
        private float retrn;

        public float LTP
        {
            get { return ltp; }
            set { ltp = value; NotifyPropertyChanged("LTP"); }
        }

        public string Iopflash
        {
            get { return iopflash; }
            set { iopflash = value; NotifyPropertyChanged("Iopflash"); }
        }


        public float Issueprice
        {
            get { return issueprice; }
            set { issueprice = value; NotifyPropertyChanged("Issueprice"); }
        }

        /// <summary>
        /// Independent of the string Lstdate; setting one does not update the other.
        /// </summary>
        private DateTime _lstdate;
        public DateTime _Lstdate
        {
            get { return _lstdate; }
            set { _lstdate = value; NotifyPropertyChanged("_Lstdate"); }
        }

        public string Lstdate
        {
            get { return lstdate; }
            set { lstdate = value; NotifyPropertyChanged("Lstdate"); }
        }

        public float Listprice
        {
            get { return listprice; }
            set { listprice = value; NotifyPropertyChanged("Listprice"); }
        }
        /// <summary>
        /// Stored as given and not derived from Issueprice, Listprice or LTP.
        /// </summary>
        public float Retrn
        {
            get { return retrn; }
            set { retrn = value; NotifyPropertyChanged("Retrn"); }
        }
    }
}
