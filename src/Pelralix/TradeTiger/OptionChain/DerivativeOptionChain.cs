/*
 * Holds one option-chain row for change-notifying views: exchange, spot scrip code, strike price,
 * call, put and futures sides, current and previous spot price, and the two PCR values. Most
 * setters store the value and then call the base NotifyPropertyChanged with the property's name.
 * SpotScripCode, StrikePrice and LastTradedDateTime raise no notification. RaiseOnPropertyChange
 * lets outside code raise one by name.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    public partial class DerivativeOptionChain : Notifier
    {
        private string exchange;
        public string Exchange
        {
            get { return exchange; }
            set
            {
                exchange = value;
                // The name is a literal string and must match the property name exactly, or bound
                // views stop refreshing after a rename.
                base.NotifyPropertyChanged("Exchange");
            }
        }
        /// <summary>
        /// These are auto-properties, so a bound view only refreshes when RaiseOnPropertyChange is
        /// called with their name.
        /// </summary>
        public string SpotScripCode { get; set; }
        public float StrikePrice { get; set; }

        private CallsNPuts calls;
        public CallsNPuts Calls
        {
            get { return calls; }
            set
            {
                calls = value;
                base.NotifyPropertyChanged("Calls");
            }
        }

        private CallsNPuts puts;
        public CallsNPuts Puts
        {
            get { return puts; }
            set
            {
                puts = value;
                base.NotifyPropertyChanged("Puts");
            }
        }

        private float spotPrice;
        public float SpotPrice
        {
            get { return spotPrice; }
            set
            {
                spotPrice = value;
                base.NotifyPropertyChanged("SpotPrice");
            }
        }

        private float prevSpotPrice;
        public float PrevSpotPrice
        {
            get { return prevSpotPrice; }
            set
            {
                prevSpotPrice = value;
                base.NotifyPropertyChanged("PrevSpotPrice");
            }
        }

        /// <summary>
        /// FUT is non-null from construction, while Calls and Puts stay null until assigned.
        /// </summary>
        private CallsNPuts fUT = new CallsNPuts();
        public CallsNPuts FUT
        {
            get { return fUT; }
            set
            {
                fUT = value;
                base.NotifyPropertyChanged("FUT");
            }
        }

        private decimal pCRVolume;
        public decimal PCRVolume
        {
            get { return pCRVolume; }
            set
            {
                pCRVolume = value;
                base.NotifyPropertyChanged("PCRVolume");
            }
        }

        private decimal pCROI;
        public decimal PCROI
        {
            get { return pCROI; }
            set
            {
                pCROI = value;
                base.NotifyPropertyChanged("PCROI");
            }
        }

        /// <summary>
        /// The setter raises no notification, so views bound to it keep the old value until told
        /// otherwise.
        /// </summary>
        private DateTime lastTradedDateTime;
        public DateTime LastTradedDateTime
        {
            get { return lastTradedDateTime; }
            set
            {
                lastTradedDateTime = value;
            }
        }


        /// <summary>
        /// Used to raise a change for any name, for example after members inside Calls or Puts were
        /// altered in place, which their setters never see.
        /// </summary>
        public void RaiseOnPropertyChange(string propertyName)
        {
            base.NotifyPropertyChanged(propertyName);
        }
    }
}
