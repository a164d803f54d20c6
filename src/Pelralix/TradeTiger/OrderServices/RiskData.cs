/*
 * Holds one user's risk settings as bindable properties. The string-array constructor fills five
 * of them and sets both active flags. Each setter raises PropertyChanged through a hand-written
 * event whose subscriber list is updated without locks; two setters raise it only when the value
 * really changes. Values stay mostly as strings, and only the plan ID and the user-active flag are
 * parsed. Subscribers are kept out of serialization, and Clone returns a shallow copy.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;


namespace Pelralix.TradeTiger.OrderServices
{
    [Serializable]
    public partial class RiskData : IPlan, INotifyPropertyChanged
    {

        private string _CCBalance;
        private string _TradingStyle;
        private string _RiskPerTradePercenrage;
        private string _RiskPerTradeRupees;
        private string _TradeType;
        private string _ControlTrade;
        private bool _ExchIsActive;
        private bool _UserIsActive;
        private int _Version;
        private int _UserPlanID;
        private string _IgniteRiskRatio;
        private string _IgnitePosition;
        private decimal cashLimit;
        private decimal capitalAllocation;

        public RiskData()
        {

        }

        /// <summary>
        /// Expects at least six elements: 0 CCBalance, 1 TradingStyle, 2 UserPlanID, 3
        /// RiskPerTradePercenrage, 4 RiskPerTradeRupees, 5 the user-active flag. TradeType,
        /// ControlTrade, Version, the two Ignite values and both decimals keep their defaults.
        /// </summary>
        public RiskData(string[] riskData)
        {
            // ExchIsActive is not read from the array, so it is always true for instances built
            // this way.
            ExchIsActive = true;
            // Index 5 is read first, so an array shorter than six throws before any property is
            // set. Convert.ToBoolean accepts "True" or "False" in any case, returns false for null
            // and throws FormatException for anything else, such as "1".
            UserIsActive = Convert.ToBoolean(riskData[5]);
            CCBalance = riskData[0];
            TradingStyle = riskData[1];
            // int.Parse throws on an empty, non-numeric or out-of-range plan ID, and by then
            // UserIsActive, CCBalance and TradingStyle are already assigned.
            UserPlanID = int.Parse(riskData[2]);
            RiskPerTradePercenrage = riskData[3];
            RiskPerTradeRupees = riskData[4];
        }


        public string CCBalance
        {
            get
            {
                return _CCBalance;
            }
            set
            {
                _CCBalance = value;
                // This notification fires on every assignment, even when the same value is
                // assigned again.
                this.OnPropertyChanged("CCBalance");
            }
        }

        public string TradingStyle
        {
            get
            {
                return _TradingStyle;
            }
            set
            {
                _TradingStyle = value;
                this.OnPropertyChanged("TradingStyle");
            }
        }

        public string RiskPerTradePercenrage
        {
            get
            {
                return _RiskPerTradePercenrage;
            }
            set
            {
                _RiskPerTradePercenrage = value;
                this.OnPropertyChanged("RiskPerTradePercenrage");
            }
        }

        public decimal CashLimit
        {
            get
            {
                return cashLimit;
            }

            set
            {
                cashLimit = value;
                this.OnPropertyChanged("CashLimit");
            }
        }

        public decimal CapitalAllocation
        {
            get
            {
                return capitalAllocation;
            }

            set
            {
                capitalAllocation = value;
                this.OnPropertyChanged("CapitalAllocation");
            }
        }
        

        public string RiskPerTradeRupees
        {
            get
            {
                return _RiskPerTradeRupees;
            }
            set
            {
                _RiskPerTradeRupees = value;
                this.OnPropertyChanged("RiskPerTradeRupees");
            }
        }

        public string TradeType
        {
            get
            {
                return _TradeType;
            }
            set
            {
                _TradeType = value;
                this.OnPropertyChanged("TradeType");
            }
        }

        public string ControlTrade
        {
            get
            {
                return _ControlTrade;
            }
            set
            {
                _ControlTrade = value;
                this.OnPropertyChanged("ControlTrade");
            }
        }

        public bool ExchIsActive
        {
            get
            {
                return _ExchIsActive;
            }
            set
            {
                _ExchIsActive = value;
                this.OnPropertyChanged("ExchIsActive");
            }
        }

        public bool UserIsActive
        {
            get
            {
                return _UserIsActive;
            }
            set
            {
                _UserIsActive = value;
                this.OnPropertyChanged("UserIsActive");
            }
        }

        public int Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
                this.OnPropertyChanged("Version");
            }
        }

        public int UserPlanID
        {
            get
            {
                return _UserPlanID;
            }
            set
            {
                _UserPlanID = value;
                this.OnPropertyChanged("UserPlanID");
            }
        }


        public string IgniteRiskRatio
        {
            get
            {
                return _IgniteRiskRatio;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises no event.
                if (_IgniteRiskRatio != value)
                {
                    _IgniteRiskRatio = value;
                    this.OnPropertyChanged("IgniteRiskRatio");
                }
            }
        }


        public string IgnitePosition
        {
            get
            {
                return _IgnitePosition;
            }
            set
            {

                if (_IgnitePosition != value)
                {
                    _IgnitePosition = value;
                    this.OnPropertyChanged("IgnitePosition");
                }
            }
        }

        #region "Data Change"

        /// <summary>
        /// NonSerialized keeps subscribers out of the serialized object. After deserialization the
        /// field is null until someone subscribes, and the null check in OnPropertyChanged covers
        /// that case.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler PropertyChanged_Event;

        // Raise an event when the property is changed.
        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged_Event;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // Forward any subscription request to real event.
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = PropertyChanged_Event;
                PropertyChangedEventHandler updatedHandler;
                // The combined delegate is installed only if the field still holds the snapshot.
                // Otherwise CompareExchange returns the newer list and the loop retries with it.
                // For example, with snapshot A, another thread installs A+B, our swap to A+C
                // fails, and the retry combines A+B with C.
                do
                {
                    updatedHandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(updatedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyChanged_Event, newHandler, updatedHandler);
                } while ((object)handler != (object)updatedHandler);
            }
            remove
            {
                PropertyChangedEventHandler handler = PropertyChanged_Event;
                PropertyChangedEventHandler updatedHandler;
                // This is the same retry loop using Delegate.Remove. Removing a handler that is
                // not subscribed returns the list unchanged, so the first swap succeeds and the
                // loop ends.
                do
                {
                    updatedHandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(updatedHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyChanged_Event, newHandler, updatedHandler);
                } while ((object)handler != (object)updatedHandler);
            }
        }

        #endregion

        /// <summary>
        /// MemberwiseClone copies every field, including the subscriber list, so the copy starts
        /// with the same PropertyChanged listeners. Because delegates are immutable, later
        /// subscriptions on one object do not reach the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
