/*
 * Holds one user's order-entry settings: default quantity steps for cash and F&O orders, an
 * exchange choice, and two booleans for keeping the order window open and hiding order
 * confirmation. Each boolean also has an inverted companion property, and setters raise change
 * notices for both names so bindings on either side refresh. BeginEdit copies the values into a
 * backup instance, CancelEdit writes them back, and EndEdit replaces the backup with a fresh
 * default. Two lazily built commands reset the quantities to 1 and, when confirmation is hidden,
 * ask listeners of a static event whether to keep it hidden.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.CompilerServices;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class OrderQtyIncreValue : IEditableObject, INotifyPropertyChanged, ICloneable, IOrderQtyIncreValue
    {

        /// <summary>
        /// Snapshot used by the edit methods; null until the first BeginEdit.
        /// </summary>
        private OrderQtyIncreValue OrderQtyIncreValuebackup;
        private int cashQty;
        private Constants.SettingsExchanges settingExchang;
        private int fNOCommQty;
        private ICommand defaultInv;
        private bool isOrderWindOpenAfterPlace;
        private bool isHideOrderConfirmation;
        private ICommand displayMsg;

        /// <summary>
        /// SaveDisplayMsgFlag reads a false return as the user declining, and then shows the
        /// confirmation again.
        /// </summary>
        public delegate bool OnRaiseMessageBox(string message, Constants.MessageBoxIconName msgType);

        #region connstructor

        public OrderQtyIncreValue()
        {
            // The null check in RaisePropertyChange is still needed because this event field is
            // NonSerialized and stays null after binary deserialization, which skips the
            // constructor.
            PropertyChanged = delegate { };
            fNOCommQty = 1;
            cashQty = 1;
            isOrderWindOpenAfterPlace = false;
            isHideOrderConfirmation = false;

        }
        #endregion

        /// <summary>
        /// Static, so one subscriber list serves every instance.
        /// </summary>
        [field: NonSerialized]
        public static event OnRaiseMessageBox OnDisplayMessage;

        /// <summary>
        /// The sender is ignored. CashQty notifies only if it was not already 1, while FNOCommQty
        /// always notifies.
        /// </summary>
        private void Copy_OrderQty(object sender)
        {
            this.CashQty = 1;
            this.FNOCommQty = 1;
            
        }

        public int CashQty
        {
            get
            {
                return cashQty;
            }
            set
            {
                if (this.cashQty != value)
                {
                    this.cashQty = value;
                    this.RaisePropertyChange("CashQty");
                }
            }
        }
        public Constants.SettingsExchanges SettingExchang
        {
            get
            {
                return settingExchang;
            }
            set
            {
                if (settingExchang != value)
                {
                    settingExchang = value;
                    // "Exchange" is raised as well so bindings on that name refresh. The exchange
                    // is not part of the BeginEdit/CancelEdit snapshot.
                    RaisePropertyChange("Exchange");
                    RaisePropertyChange("SettingExchang");
                }
            }
        }
        public int FNOCommQty
        {
            get
            {
                return fNOCommQty;
            }
            set
            {
                fNOCommQty = value;
                RaisePropertyChange("FNOCommQty");
            }
        }
        /// <summary>
        /// The backup is reused across edits. Setting its properties raises notices on the backup,
        /// not on this instance.
        /// </summary>
        public void BeginEdit()
        {
            if (OrderQtyIncreValuebackup == null)
            {
                OrderQtyIncreValuebackup = new OrderQtyIncreValue();
            }
            OrderQtyIncreValuebackup.CashQty = cashQty;
            OrderQtyIncreValuebackup.FNOCommQty = fNOCommQty;
            OrderQtyIncreValuebackup.IsOrderWindOpenAfterPlace = isOrderWindOpenAfterPlace;
            OrderQtyIncreValuebackup.IsHideOrderConfirmation = isHideOrderConfirmation;
            
        }
        /// <summary>
        /// Fields are written directly, so no PropertyChanged is raised and bound views do not
        /// refresh from this call. With no backup it does nothing.
        /// </summary>
        public void CancelEdit()
        {
            if (OrderQtyIncreValuebackup != null)
            {
                this.cashQty = OrderQtyIncreValuebackup.CashQty;
                this.fNOCommQty = OrderQtyIncreValuebackup.FNOCommQty;
                this.isOrderWindOpenAfterPlace = OrderQtyIncreValuebackup.IsOrderWindOpenAfterPlace;
                this.isHideOrderConfirmation = OrderQtyIncreValuebackup.IsHideOrderConfirmation;
            }
        }
        public void EndEdit()
        {
            // Leaves a default backup (quantities 1, flags false), not null.
            OrderQtyIncreValuebackup = new OrderQtyIncreValue();
        }
        #region PropertyChangeNotification Members
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region ICommand Members
        public ICommand Default
        {
            get
            {
                if (defaultInv == null)
                    defaultInv = new GlobalRelayCommand(Copy_OrderQty, r => true);
                else
                {
                    // The command is rebuilt if the cached one is another ICommand type or has no
                    // _canExecute. The rebuilt command can always run.
                    if (!(defaultInv is GlobalRelayCommand) || ((GlobalRelayCommand)defaultInv)._canExecute == null)
                        defaultInv = new GlobalRelayCommand(Copy_OrderQty, r => true);
                }
                return defaultInv;
            }
        }

        public Boolean IsOrderWindOpenAfterPlace
        {
            get
            {
                return this.isOrderWindOpenAfterPlace;
            }
            set
            {
                // Always notifies, even if the value is unchanged, and also raises the inverted
                // name because that getter derives from this field.
                this.isOrderWindOpenAfterPlace = value;
                this.RaisePropertyChange("IsOrderWindOpenAfterPlace");
                this.RaisePropertyChange("IsOrderWindCloseAfterPlace");
            }
        }
        public Boolean IsHideOrderConfirmation
        {
            get
            {
                return this.isHideOrderConfirmation;
            }
            set
            {
                this.isHideOrderConfirmation = value;
                this.RaisePropertyChange("IsHideOrderConfirmation");
                this.RaisePropertyChange("IsShowOrderConfirmation");
            }
        }
        public Boolean IsNormalUser
        {
            get
            {
                // Reads static user info each time. No change notice is raised for this property.
                return UserInfo.UserType == Constants.UserType.Normal;
            }
        }

        public Boolean IsOrderWindCloseAfterPlace
        {
            get
            {
                return !this.isOrderWindOpenAfterPlace;
            }
            set
            {
                // Setting close to true stores open as false and raises both names through the
                // other setter.
                this.IsOrderWindOpenAfterPlace = !value;
            }
        }

        public Boolean IsShowOrderConfirmation
        {
            get
            {
                return !this.isHideOrderConfirmation;
            }
            set
            {
                this.IsHideOrderConfirmation = !value;
            }
        }
        public ICommand DisplayMsg
        {
            get
            {
                if (displayMsg == null)
                    displayMsg = new GlobalRelayCommand(SaveDisplayMsgFlag, r => true);
                else
                {
                    if (!(displayMsg is GlobalRelayCommand) || ((GlobalRelayCommand)displayMsg)._canExecute == null)
                        displayMsg = new GlobalRelayCommand(SaveDisplayMsgFlag, r => true);
                }

                return displayMsg;
            }

        }
        private void SaveDisplayMsgFlag(object sender)
        {
            Boolean isOrder = true;
            // Trace: if hidden is true and a handler returns false, hidden is set back to false.
            // If nobody subscribes, isOrder stays true and hiding is kept. If hidden is already
            // false, nothing happens.
            if (this.isHideOrderConfirmation == true)
            {
                if (OnDisplayMessage != null)
                    isOrder = OnDisplayMessage(MessageInfo.OrderSettingConforirmWind, Constants.MessageBoxIconName.Information);
            }
            if(isOrder==false)
            this.IsHideOrderConfirmation = false;
        }
            
        #endregion
        #region IClonable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the backup instance, the cached commands and the
            // current PropertyChanged subscribers.
            return MemberwiseClone();
        }
        #endregion
    }
}
