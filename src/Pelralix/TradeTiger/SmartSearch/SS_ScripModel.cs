/*
 * Holds one scrip search result with its per-segment codes, numeric values, percentage changes and
 * display state, and raises PropertyChanged whenever a property actually changes. Every setter
 * compares the incoming value with the stored field and writes it only if different. It then calls
 * OnPropertyChanged with the property's own name, so repeated assignments of the same value
 * produce no events. Unlike SS_OrderBookModel, IsSelected follows the same guard, and no property
 * here is set silently.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SS_ScripModel : INotifyPropertyChanged, ISearchResult
    {
        public SS_ScripModel()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler list is copied into d before the null check. If the last subscriber detaches
        /// on another thread between the check and the call, the invocation still uses the non-null
        /// copy instead of throwing.
        /// </summary>
        public void OnPropertyChanged(string PName)
        {
            var d = this.PropertyChanged;
            if (d != null)
            {
                // Handlers run synchronously on the setter's thread, after the field has already
                // been updated, so they read the new value.
                d(this, new PropertyChangedEventArgs(PName));
            }
        }
        public string ScripName
        {
            get
            {
                return this.scripName;
            }
            set
            {
                // Example: with scripName null, setting "ABC" raises "ScripName" once; setting
                // "ABC" again raises nothing; setting null back raises once more.
                if (this.scripName != value)
                {
                    this.scripName = value;
                    this.OnPropertyChanged("ScripName");
                }
            }
        }
        /// <summary>
        /// The string code properties from here to MXCurrScripcode each have their own field and
        /// event name. Setting one never changes or announces another.
        /// </summary>
        public string NCScripCode
        {
            get
            {
                return this.ncScripCode;
            }
            set
            {
                if (this.ncScripCode != value)
                {
                    this.ncScripCode = value;
                    this.OnPropertyChanged("NCScripCode");
                }
            }
        }
        /// <summary>
        /// The event name "BCScripcode" matches this property's spelling, with a lowercase c, not
        /// the field's. Listeners that match by name depend on that exact text.
        /// </summary>
        public string BCScripcode
        {
            get
            {
                return this.bcScripCode;
            }
            set
            {
                if (this.bcScripCode != value)
                {
                    this.bcScripCode = value;
                    this.OnPropertyChanged("BCScripcode");
                }
            }
        }
        public string FOScripcode
        {
            get
            {
                return this.foScripCode;
            }
            set
            {
                if (this.foScripCode != value)
                {
                    this.foScripCode = value;
                    this.OnPropertyChanged("FOScripcode");
                }
            }
        }
        /// <summary>
        /// CEScripcode and PEScripcode sit side by side but are unlinked; clearing one to null
        /// raises only its own event.
        /// </summary>
        public string CEScripcode
        {
            get
            {
                return this.ceScripCode;
            }
            set
            {
                if (this.ceScripCode != value)
                {
                    this.ceScripCode = value;
                    this.OnPropertyChanged("CEScripcode");
                }
            }
        }
        public string PEScripcode
        {
            get
            {
                return this.peScripCode;
            }
            set
            {
                if (this.peScripCode != value)
                {
                    this.peScripCode = value;
                    this.OnPropertyChanged("PEScripcode");
                }
            }
        }
        public string MXCurrScripcode
        {
            get
            {
                return this.mxCurrScripCode;
            }
            set
            {
                if (this.mxCurrScripCode != value)
                {
                    this.mxCurrScripCode = value;
                    this.OnPropertyChanged("MXCurrScripcode");
                }
            }
        }
        /// <summary>
        /// Exchange is a free string, and nothing here checks it against the code properties above.
        /// </summary>
        public string Exchange
        {
            get
            {
                return this.exchange;
            }
            set
            {
                if (this.exchange != value)
                {
                    this.exchange = value;
                    this.OnPropertyChanged("Exchange");
                }
            }
        }
        /// <summary>
        /// The double values from here through MoneyPrice use exact != comparison. Assigning 2500.0
        /// over 2500.0 raises nothing, while 2500.05 over 2500.0 raises once. A stored NaN compares
        /// unequal to everything, itself included, so each NaN assignment raises again.
        /// </summary>
        public double NseScrip
        {
            get
            {
                return this.nseScrip;
            }
            set
            {
                if (this.nseScrip != value)
                {
                    this.nseScrip = value;
                    this.OnPropertyChanged("NseScrip");
                }
            }
        }
        /// <summary>
        /// These double values are not linked to the string code properties; setting NCScripCode,
        /// for example, leaves NseScrip unchanged.
        /// </summary>
        public double BseScrip
        {
            get
            {
                return this.bseScrip;
            }
            set
            {
                if (this.bseScrip != value)
                {
                    this.bseScrip = value;
                    this.OnPropertyChanged("BseScrip");
                }
            }
        }
        public double NseCurrScrip
        {
            get
            {
                return this.nseCurrScrip;
            }
            set
            {
                if (this.nseCurrScrip != value)
                {
                    this.nseCurrScrip = value;
                    this.OnPropertyChanged("NseCurrScrip");
                }
            }
        }
        public double McxCurrScrip
        {
            get
            {
                return this.mcxCurrScrip;
            }
            set
            {
                if (this.mcxCurrScrip != value)
                {
                    this.mcxCurrScrip = value;
                    this.OnPropertyChanged("McxCurrScrip");
                }
            }
        }
        public double FutureScrip
        {
            get
            {
                return this.futureScrip;
            }
            set
            {
                if (this.futureScrip != value)
                {
                    this.futureScrip = value;
                    this.OnPropertyChanged("FutureScrip");
                }
            }
        }
        /// <summary>
        /// LastFutPrice is independent of FutureScrip; updating one does not recompute or notify
        /// the other.
        /// </summary>
        public double LastFutPrice
        {
            get
            {
                return this.lastFutPrice;
            }
            set
            {
                if (this.lastFutPrice != value)
                {
                    this.lastFutPrice = value;
                    this.OnPropertyChanged("LastFutPrice");
                }
            }
        }
        public double OptCall
        {
            get
            {
                return this.optCall;
            }
            set
            {
                if (this.optCall != value)
                {
                    this.optCall = value;
                    this.OnPropertyChanged("OptCall");
                }
            }
        }
        public double OptPut
        {
            get
            {
                return this.optPut;
            }
            set
            {
                if (this.optPut != value)
                {
                    this.optPut = value;
                    this.OnPropertyChanged("OptPut");
                }
            }
        }
        /// <summary>
        /// StrikePrice is not derived from OptCall or OptPut, nor they from it; each is set and
        /// announced on its own.
        /// </summary>
        public double StrikePrice
        {
            get
            {
                return this.strikePrice;
            }
            set
            {
                if (this.strikePrice != value)
                {
                    this.strikePrice = value;
                    this.OnPropertyChanged("StrikePrice");
                }
            }
        }
        /// <summary>
        /// MoneyPrice is stored as given; nothing here computes it from StrikePrice or the option
        /// values.
        /// </summary>
        public double MoneyPrice
        {
            get
            {
                return this.moneyPrice;
            }
            set
            {
                if (this.moneyPrice != value)
                {
                    this.moneyPrice = value;
                    this.OnPropertyChanged("MoneyPrice");
                }
            }
        }
        /// <summary>
        /// CellIndex and ActionIndex have no range check here, so negative or out-of-range values
        /// are stored and announced like any other change.
        /// </summary>
        public int CellIndex
        {
            get
            {
                return this.cellIndex;
            }
            set
            {
                if (this.cellIndex != value)
                {
                    this.cellIndex = value;
                    this.OnPropertyChanged("CellIndex");
                }
            }
        }
        public int ActionIndex
        {
            get
            {
                return this.actionIndex;
            }
            set
            {
                if (this.actionIndex != value)
                {
                    this.actionIndex = value;
                    this.OnPropertyChanged("ActionIndex");
                }
            }
        }
        /// <summary>
        /// Enum comparison is by underlying value. moduleType starts as (SS_ModuleType)0, so
        /// assigning that value first raises nothing.
        /// </summary>
        public SS_ModuleType ModuleType
        {
            get
            {
                return this.moduleType;
            }
            set
            {
                if (this.moduleType != value)
                {
                    this.moduleType = value;
                    this.OnPropertyChanged("ModuleType");
                }
            }
        }
        /// <summary>
        /// The six float percentages use exact float comparison. 1.25f over 1.25f is silent, but a
        /// recomputed 1.2500001f counts as a change and raises the event.
        /// </summary>
        public float NCPercentChange
        {
            get
            {
                return this.ncPercentChange;
            }
            set
            {
                if (this.ncPercentChange != value)
                {
                    this.ncPercentChange = value;
                    this.OnPropertyChanged("NCPercentChange");
                }
            }
        }
        public float BCPercentChange
        {
            get
            {
                return this.bcPercentChange;
            }
            set
            {
                if (this.bcPercentChange != value)
                {
                    this.bcPercentChange = value;
                    this.OnPropertyChanged("BCPercentChange");
                }
            }
        }
        public float NFPercentChange
        {
            get
            {
                return this.nfPercentChange;
            }
            set
            {
                if (this.nfPercentChange != value)
                {
                    this.nfPercentChange = value;
                    this.OnPropertyChanged("NFPercentChange");
                }
            }
        }
        public float NXPercentChange
        {
            get
            {
                return this.nxPercentChange;
            }
            set
            {
                if (this.nxPercentChange != value)
                {
                    this.nxPercentChange = value;
                    this.OnPropertyChanged("NXPercentChange");
                }
            }
        }
        public float MXPercentChange
        {
            get
            {
                return this.mxPercentChange;
            }
            set
            {
                if (this.mxPercentChange != value)
                {
                    this.mxPercentChange = value;
                    this.OnPropertyChanged("MXPercentChange");
                }
            }
        }
        /// <summary>
        /// LTPPercentChange is stored separately from the per-segment percentages above; setting
        /// those does not update it.
        /// </summary>
        public float LTPPercentChange
        {
            get
            {
                return this.ltpPercentChange;
            }
            set
            {
                if (this.ltpPercentChange != value)
                {
                    this.ltpPercentChange = value;
                    this.OnPropertyChanged("LTPPercentChange");
                }
            }
        }
        /// <summary>
        /// CompanyName is independent of ScripName; each can be set alone and raises only its own
        /// event.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return this.companyName;
            }
            set
            {
                if (this.companyName != value)
                {
                    this.companyName = value;
                    this.OnPropertyChanged("CompanyName");
                }
            }
        }
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // Reselecting an already selected item raises nothing, so handlers see only real
                // selection changes.
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }
        /// <summary>
        /// Backing fields start at their defaults: strings null, doubles, floats and ints 0,
        /// isSelected false. The first assignment of 0 to a numeric property therefore raises no
        /// event.
        /// </summary>
        private string scripName;
        private string ncScripCode;
        private string bcScripCode;
        private string foScripCode;
        private string ceScripCode;
        private string peScripCode;
        private string mxCurrScripCode;
        private string exchange;
        private double nseScrip;
        private double bseScrip;
        private double nseCurrScrip;
        private double mcxCurrScrip;
        private double futureScrip;
        private double lastFutPrice;
        private double optCall;
        private double optPut;
        private double strikePrice;
        private double moneyPrice;
        private int cellIndex;
        private int actionIndex;
        private SS_ModuleType moduleType;
        private float ncPercentChange;
        private float bcPercentChange;
        private float nfPercentChange;
        private float nxPercentChange;
        private float mxPercentChange;
        private float ltpPercentChange;
        private string companyName;
        private bool isSelected;
    }
}
