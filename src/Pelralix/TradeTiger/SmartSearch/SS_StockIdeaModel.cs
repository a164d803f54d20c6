using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// This class will use to Create the instance of the SS_StockIdeaModel class.
    /// </summary>
    public class SS_StockIdeaModel : INotifyPropertyChanged, ISearchResult
    {
        /// <summary>
        /// The empty constructor leaves every field at its default: null strings, zero PotentialPL
        /// and the default module type.
        /// </summary>
        public SS_StockIdeaModel()
        {
        }
        /// <summary>
        /// Property Changed event occures whenever the property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// To get or set the scrip name.
        /// </summary>
        private string scripName;

        /// <summary>
        /// To get or set the scrip name.
        /// </summary>
        public string ScripName
        {
            // ScripName, Reco, Price, Target and PotentialPL raise no PropertyChanged, so bindings
            // see only values set before display.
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
            get { return price; }
            set { price = value; }
        }


        /// <summary>
        /// To get or set the Target of the Scrip.
        /// </summary>
        private string target;

        /// <summary>
        /// To get or set the Target of the Scrip.
        /// </summary>
        public string Target
        {
            // Target is text here, unlike the decimal Target of SS_CallWatchModel.
            get { return target; }
            set { target = value; }
        }

        /// <summary>
        /// To get or set the Potential Profit and Loss.
        /// </summary>
        private decimal potentialPL;

        /// <summary>
        /// To get or set the Potential Profit and Loss.
        /// </summary>
        public decimal PotentialPL
        {
            // PotentialPL is the value that a sign-based converter such as ProfitLossConverter can
            // colour: above zero, zero or below zero.
            get { return potentialPL; }
            set { potentialPL = value; }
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
            set
            {
                // Notifies only when the module type actually changes.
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
            set
            {
                // Raises PropertyChanged on every set, even when the flag already holds the value.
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
            set
            {
                // Raises ActionIndex only when the index differs from the stored one.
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
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(PName));
        }
    }
}
