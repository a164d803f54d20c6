/*
 * Holds the state of an add-scrip dialog as a view model derived from Notifier: a scrip's code,
 * token, name, exchange, recommended price and lot, lot size and last traded price. Most setters
 * pass the property name, the backing field by reference and the new value to the base class's
 * NotifyPropertyChanged, so bound views can follow edits. ScripNameDetails, RecoLot and LotSize
 * assign their fields directly and raise nothing. The class has no logic beyond these accessors.
 */
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.XltOption
{
    public class AddScripVM : Notifier
    {
        #region PrivateMembers
        /// <summary>
        /// Backing fields start at the type defaults, zero for the numbers and null for the strings
        /// and the list, until a setter runs.
        /// </summary>
        private int scripCode;
        private List<string> scripNameDetails;
        private string futExchange;
        private float recoPrice;
        private int recoLot;
        private int lotSize;
        private float ltPrice;
        #endregion PrivateMembers
        #region Constructor
        /// <summary>
        /// The constructor sets nothing, so every property reads its default until assigned.
        /// </summary>
        public AddScripVM()
        {

        }
        #endregion Constructor
        #region PublicProperties
        public int ScripCode
        {
            get
            {
                return scripCode;
            }
            set
            {
                NotifyPropertyChanged(nameof(ScripCode), ref scripCode, value);
            }
        }
        /// <summary>
        /// The setter stores the caller's list reference itself, so later changes to that list show
        /// through this property without any notification.
        /// </summary>
        public List<string> ScripNameDetails
        {
            get
            {
                return scripNameDetails;
            }
            set
            {
                scripNameDetails = value;
            }
        }
        public string FutExchange
        {
            get
            {
                return futExchange;
            }
            set
            {
                NotifyPropertyChanged(nameof(FutExchange), ref futExchange, value);
            }
        }
        public float RecoPrice
        {
            get
            {
                return recoPrice;
            }
            set
            {
                NotifyPropertyChanged(nameof(RecoPrice), ref recoPrice, value);
            }
        }
        /// <summary>
        /// Plain setter: a new RecoLot value raises no change notification through Notifier.
        /// </summary>
        public int RecoLot
        {
            get
            {
                return recoLot;
            }
            set
            {
                recoLot = value;
            }
        }
        /// <summary>
        /// Plain setter: a new LotSize value raises no change notification through Notifier.
        /// </summary>
        public int LotSize
        {
            get
            {
                return lotSize;
            }
            set
            {
                lotSize = value;
            }
        }
        public float LtPrice
        {
            get
            {
                return ltPrice;
            }
            set
            {
                NotifyPropertyChanged(nameof(LtPrice), ref ltPrice, value);
            }
        }
        /// <summary>The contract's feed token, which the dialog matches ticks with.</summary>
        public int ScripToken
        {
            get
            {
                return scripToken;
            }
            set
            {
                NotifyPropertyChanged(nameof(ScripToken), ref scripToken, value);
            }
        }
        /// <summary>The scrip the dialog adds (its header).</summary>
        public string ScripName
        {
            get
            {
                return scripName;
            }
            set
            {
                NotifyPropertyChanged(nameof(ScripName), ref scripName, value);
            }
        }
        /// <summary>The exchange segment of the contract's LTP request (shown as its exchange).</summary>
        public string LTPToken
        {
            get
            {
                return ltpToken;
            }
            set
            {
                NotifyPropertyChanged(nameof(LTPToken), ref ltpToken, value);
            }
        }
        /// <summary>
        /// Backing fields for the three properties above. Declaring them after the properties has
        /// no effect on behaviour.
        /// </summary>
        private int scripToken;
        private string scripName;
        private string ltpToken;
        #endregion PublicProperties
    }
}
