namespace Pelralix.TradeTiger.OrderReport
{
using System.ComponentModel;
    
    /// <summary>
    /// Bound data for the transfer dialog. Only the exchange pair sends change notices; scrip and
    /// quantity changes after binding are not shown.
    /// </summary>
    public class DpTransferExchange : INotifyPropertyChanged
    {
        private string exchange;
        
        private string altExchange;
        
        private string scrip;
        
        private string dpQuantity;
        
        private string dpMarginQuantity;
        
        private int myProperty;

        /// <summary>
        /// The direction is set first so that Exchange and AltExchange are filled before the
        /// remaining fields.
        /// </summary>
        public DpTransferExchange(bool IsTransferNSEtoBSE, string scripName, string dpQty, string dpMarginQty)
        {
            global::A.NFIB.A(this, IsTransferNSEtoBSE);
            global::A.MFIB.A(this, scripName);
            global::A.LFIB.A(this, dpQty);
            global::A.KFIB.A(this, dpMarginQty);
        }
        
        public string Exchange
        {
            get
            {
                return this.exchange;
            }
        }
        
        public string AltExchange
        {
            get
            {
                return this.altExchange;
            }
        }
        
        /// <summary>
        /// Set-only: true gives NSE to BSE, false gives BSE to NSE, and the two names always
        /// differ.
        /// </summary>
        public bool IsTransferNSEtoBSE
        {
            set
            {
                if (value)
                {
                    this.exchange = "NSE";
                    this.altExchange = "BSE";
                }
                else
                {
                    this.exchange = "BSE";
                    this.altExchange = "NSE";
                }
                // The handler is checked before each notice, since no listener is attached while
                // the constructor runs.
                if (this.PropertyChanged != null)
                {
                    global::A.KOHB.A(this.PropertyChanged, this, global::A.LOHB.A("Exchange"));
                }
                if (this.PropertyChanged != null)
                {
                    global::A.KOHB.A(this.PropertyChanged, this, global::A.LOHB.A("AltExchange"));
                }
            }
        }
        
        public string ScripName
        {
            get
            {
                return this.scrip;
            }
            set
            {
                this.scrip = value;
            }
        }
        
        /// <summary>
        /// Kept as text; the dialog reads the number back from the read-only box bound to it.
        /// </summary>
        public string DPQty
        {
            get
            {
                return this.dpQuantity;
            }
            set
            {
                this.dpQuantity = value;
            }
        }
        
        public string DPMarginQty
        {
            get
            {
                return this.dpMarginQuantity;
            }
            set
            {
                this.dpMarginQuantity = value;
            }
        }
        
        public int MyProperty
        {
            get
            {
                return this.myProperty;
            }
            set
            {
                this.myProperty = value;
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
