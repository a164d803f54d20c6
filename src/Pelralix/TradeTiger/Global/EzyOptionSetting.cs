/*
 * Holds the option-chain display settings for one symbol: the chosen expiry and strike, auto
 * refresh, above and below ranges with separate call and put toggles, and spot, future,
 * same-strike and strike-difference switches. Every setter raises PropertyChanged so bound views
 * refresh. The above and below groups each keep a combined flag tied to their call and put flags.
 * Defaults and the lookups for expiries, strikes and strike differences come from the
 * EzyOptionSettingVM singleton. The class is binary-serializable with its event left out, and
 * Clone returns a shallow copy.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    [Serializable()]
    public class EzyOptionSetting : INotifyPropertyChanged
    {
        /// <summary>
        /// Every new instance starts from the defaults, including an expiry and strike looked up
        /// from EzyOptionSettingVM for the default symbol.
        /// </summary>
        public EzyOptionSetting()
        {
            SetDefault();
        }

        string symbol;
        string expiry;
        bool isAutoRefresh;
        string strikePrice;

        bool isShowCallPutAbove;
        int aboveRange;
        bool isShowCallAbove;
        bool isShowPutAbove;

        bool isShowCallPutBelow;
        int belowRange;
        bool isShowCallBelow;
        bool isShowPutBelow;

        bool isShowSameStrikeCallPut;
        bool isShowSpot;
        bool isShowFuture;

        bool isShowStrikePriceDiff;
        int strikePriceDiff;
        public string Symbol
        {
            get { return symbol; }
            set
            {
                symbol = value;
                RaiseOnPropertyChanged("Symbol");
            }
        }

        public string Expiry
        {
            get { return expiry; }
            set
            {
                expiry = value;
                RaiseOnPropertyChanged("Expiry");
            }
        }

        public bool IsAutoRefresh
        {
            get { return isAutoRefresh; }
            set
            {
                isAutoRefresh = value;
                RaiseOnPropertyChanged("IsAutoRefresh");
            }
        }

        public string StrikePrice
        {
            get { return strikePrice; }
            set
            {
                strikePrice = value;
                RaiseOnPropertyChanged("StrikePrice");
            }
        }

        public bool IsShowCallPutAbove
        {
            get { return isShowCallPutAbove; }
            set
            {
                isShowCallPutAbove = value;
                // Setting the combined flag writes the same value straight into both the call and
                // put fields, so their setters and their sync logic do not run, and the
                // notifications for all three are raised here instead.
                isShowCallAbove = isShowPutAbove = isShowCallPutAbove;
                RaiseOnPropertyChanged("IsShowCallPutAbove");
                RaiseOnPropertyChanged("IsShowCallAbove");
                RaiseOnPropertyChanged("IsShowPutAbove");
            }
        }

        public int AboveRange
        {
            get { return aboveRange; }
            set
            {
                aboveRange = value;
                RaiseOnPropertyChanged("AboveRange");
            }
        }

        public bool IsShowCallAbove
        {
            get { return isShowCallAbove; }
            set
            {
                isShowCallAbove = value;
                // The combined flag follows the pair: it is true while either the call or the put
                // flag is on and false only once both are off. For example, turning call off while
                // put stays on leaves the combined flag true.
                if (isShowCallAbove || isShowPutAbove)
                {
                    isShowCallPutAbove = true;
                }
                else if (!isShowCallAbove && !isShowPutAbove)
                {
                    isShowCallPutAbove = false;
                }
                RaiseOnPropertyChanged("IsShowCallAbove");
                RaiseOnPropertyChanged("IsShowCallPutAbove");
            }
        }

        public bool IsShowPutAbove
        {
            get { return isShowPutAbove; }
            set
            {
                isShowPutAbove = value;
                // Same rule as IsShowCallAbove, applied after the put flag changes.
                if (isShowCallAbove || isShowPutAbove)
                {
                    isShowCallPutAbove = true;
                }
                else if (!isShowCallAbove && !isShowPutAbove)
                {
                    isShowCallPutAbove = false;
                }
                RaiseOnPropertyChanged("IsShowPutAbove");
                RaiseOnPropertyChanged("IsShowCallPutAbove");
            }
        }

        public bool IsShowCallPutBelow
        {
            get { return isShowCallPutBelow; }
            set
            {
                isShowCallPutBelow = value;
                // Below-side counterpart of IsShowCallPutAbove: both individual below flags take
                // the combined value.
                isShowCallBelow = isShowPutBelow = isShowCallPutBelow;
                RaiseOnPropertyChanged("IsShowCallPutBelow");
                RaiseOnPropertyChanged("IsShowCallBelow");
                RaiseOnPropertyChanged("IsShowPutBelow");
            }
        }

        public int BelowRange
        {
            get { return belowRange; }
            set
            {
                belowRange = value;
                RaiseOnPropertyChanged("BelowRange");
            }
        }

        public bool IsShowCallBelow
        {
            get { return isShowCallBelow; }
            set
            {
                isShowCallBelow = value;
                // The combined below flag is true while either below flag is on and false only
                // when both are off.
                if (isShowCallBelow || isShowPutBelow)
                {
                    isShowCallPutBelow = true;
                }
                else if (!isShowCallBelow && !isShowPutBelow)
                {
                    isShowCallPutBelow = false;
                }
                RaiseOnPropertyChanged("IsShowCallBelow");
                RaiseOnPropertyChanged("IsShowCallPutBelow");
            }
        }

        public bool IsShowPutBelow
        {
            get { return isShowPutBelow; }
            set
            {
                isShowPutBelow = value;
                if (isShowCallBelow || isShowPutBelow)
                {
                    isShowCallPutBelow = true;
                }
                else if (!isShowCallBelow && !isShowPutBelow)
                {
                    isShowCallPutBelow = false;
                }
                RaiseOnPropertyChanged("IsShowPutBelow");
                RaiseOnPropertyChanged("IsShowCallPutBelow");
            }
        }

        public bool IsShowSameStrikeCallPut
        {
            get { return isShowSameStrikeCallPut; }
            set
            {
                isShowSameStrikeCallPut = value;
                RaiseOnPropertyChanged("IsShowSameStrikeCallPut");
            }
        }

        public bool IsShowSpot
        {
            get { return isShowSpot; }
            set
            {
                isShowSpot = value;
                RaiseOnPropertyChanged("IsShowSpot");
            }
        }

        public bool IsShowFuture
        {
            get { return isShowFuture; }
            set
            {
                isShowFuture = value;
                RaiseOnPropertyChanged("IsShowFuture");
            }
        }

        public bool IsShowStrikePriceDiff
        {
            get { return isShowStrikePriceDiff; }
            set
            {

                isShowStrikePriceDiff = value;
                // The difference is replaced on every assignment, whether true or false. A symbol
                // exactly equal to NIFTY (case-sensitive) takes element 0 of
                // GetStrikePriceDifference, and any other symbol takes element 1, so for those
                // symbols the array needs a second element. The value goes through the
                // StrikePriceDiff setter.
                StrikePriceDiff = (string.Equals(symbol, "NIFTY") == true) ? EzyOptionSettingVM.Instance.GetStrikePriceDifference()[0] : EzyOptionSettingVM.Instance.GetStrikePriceDifference()[1];
                RaiseOnPropertyChanged("IsShowStrikePriceDiff");
                RaiseOnPropertyChanged("StrikePriceDiff");
            }
        }

        /// <summary>Whether the chain centres on the at-the-money strike (the settings window's ATM choice).</summary>
        public bool IsATM { get; set; }

        public int StrikePriceDiff
        {
            get { return strikePriceDiff; }
            set
            {
                strikePriceDiff = value;
                RaiseOnPropertyChanged("StrikePriceDiff");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// field: NonSerialized keeps the event's subscriber list out of serialized data, so a
        /// deserialized instance starts with no handlers attached.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Always returns 0; there is no setter.
        /// </summary>
        public int SetSubType
        {
            get { return 0; }
        }

        /// <summary>
        /// Order matters here: Symbol is set before the expiry lookup, and Expiry before the strike
        /// lookup, because each lookup reads the value set just before it. A null or empty array
        /// from the view model leaves Expiry or StrikePrice null. IsShowStrikePriceDiff and IsATM
        /// are not touched, and StrikePriceDiff is set to 50 directly rather than fetched from the
        /// view model.
        /// </summary>
        public void SetDefault()
        {
            Symbol = "NIFTY";
            IsAutoRefresh = true;

            // Setting IsShowCallPutAbove to true already switches on both flags; the two
            // assignments that follow repeat that and raise the notifications again.
            IsShowCallPutAbove = true;
            AboveRange = 4;
            IsShowCallAbove = true;
            IsShowPutAbove = true;

            IsShowCallPutBelow = true;
            BelowRange = 4;
            IsShowCallBelow = true;
            IsShowPutBelow = true;

            IsShowSameStrikeCallPut = false;
            IsShowSpot = true;
            IsShowFuture = true;
            StrikePriceDiff = 50;
            string[] expiries = EzyOptionSettingVM.Instance.GetExpiryDates(Symbol);
            Expiry = (expiries != null && expiries.Length > 0) ? expiries[0] : null;
            string[] strikes = EzyOptionSettingVM.Instance.GetStrikePrices(symbol, Expiry);
            StrikePrice = (strikes != null && strikes.Length > 0) ? strikes[0] : null;
        }

        /// <summary>
        /// MemberwiseClone copies every field, including the PropertyChanged delegate, so the copy
        /// notifies the same subscribers as the original. All other fields are strings, bools and
        /// ints, so the copy shares no mutable state with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as EzyOptionSetting;
        }

        /// <summary>
        /// The event is raised only when at least one handler is attached, and the name passed must
        /// match a property name for bindings to pick up the change.
        /// </summary>
        public void RaiseOnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
