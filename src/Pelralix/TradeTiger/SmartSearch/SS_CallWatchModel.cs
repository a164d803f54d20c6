using System.ComponentModel;
namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// This class will use to Create the instance of the SS_CallWatchModel class.
    /// </summary>
    public class SS_CallWatchModel : INotifyPropertyChanged, ISearchResult
    {
        /// <summary>
        /// Property Changed event occures whenever the property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// To get the scrip's name.
        /// </summary>
        private string scripName;

        /// <summary>
        /// To get or set the scrip name.
        /// </summary>
        public string ScripName
        {
            // ScripName, Reco, Price, Target and StopLoss raise no PropertyChanged, so a bound
            // grid shows only the values set before the row is displayed.
            get { return scripName; }
            set { scripName = value; }
        }

        /// <summary>
        /// To get or set the Reco action.
        /// </summary>
        private string reco;

        /// <summary>
        /// To get or set the Buy-Sell action.
        /// </summary>
        public string Reco
        {
            get { return reco; }
            set { reco = value; }
        }

        /// <summary>
        /// To get or set the Market Price.
        /// </summary>
        private string price;

        /// <summary>
        /// To get or set the Market price.
        /// </summary>
        public string Price
        {
            // Price is kept as text while Target and StopLoss are decimals, so the converters
            // parse it again for display.
            get { return price; }
            set { price = value; }
        }


        /// <summary>
        /// To get or set the Target of the Scrip.
        /// </summary>
        private decimal target;

        /// <summary>
        /// To get or set the Target of the Scrip.
        /// </summary>
        public decimal Target
        {
            get { return target; }
            set { target = value; }
        }

        /// <summary>
        /// To get or set the Stop Loss of the scrip.
        /// </summary>
        private decimal stopLoss;

        /// <summary>
        /// To get or set the StopLoss of the scrip.
        /// </summary>
        public decimal StopLoss
        {
            get { return stopLoss; }
            set { stopLoss = value; }
        }

        /// <summary>
        /// To get or set SmartSearch Module Type.
        /// </summary>
        private SS_ModuleType moduleType;

        /// <summary>
        /// To get or set SmartSearch Module Type.
        /// </summary>
        public SS_ModuleType ModuleType
        {
            get { return moduleType; }
            // Notifies only on a real change, so setting the same module type again does not
            // refresh bindings.
            set
            {
                if (moduleType != value)
                {
                    moduleType = value;
                    OnPropertyChanged("ModuleType");
                }
            }
        }


        /// <summary>
        /// Selection flag
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// To get or set the Flag whether the record is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            // Raises PropertyChanged on every set, even when the value is unchanged, so re-setting
            // the current selection still refreshes bound views.
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// To get or set Index Manage
        /// </summary>
        private int actionIndex;

        /// <summary>
        /// To get or set Index Manage
        /// </summary>
        public int ActionIndex
        {
            get { return actionIndex; }
            // Raises ActionIndex only when the index differs from the stored one.
            set
            {
                if (actionIndex != value)
                {
                    actionIndex = value;
                    OnPropertyChanged("ActionIndex");
                }
            }
        }

        /// <summary>
        /// This function is used to raise the propery changed event.
        /// </summary>
        /// <param name="PName"></param>
        public void OnPropertyChanged(string PName)
        {
            // Copying nothing before the null check means a handler removed on another thread
            // between the check and the call could leave the call on null; the models expect to be
            // used on the UI thread.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(PName));
        }
    }
}
