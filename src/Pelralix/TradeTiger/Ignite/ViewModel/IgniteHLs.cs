/*
 * Holds one hit-list row as a bindable object. Every property reads its private field directly and
 * writes through the inherited NotifyPropertyChanged, which takes the property's name and the
 * field by reference. No member computes or checks a value, so callers fill the row and the view
 * reads or edits it.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public class IgniteHLs : Notifier
    {
        #region Variables

        /// <summary>
        /// HitListID and TradeID are plain integers with no range check, and a row that is never
        /// assigned keeps 0 for both.
        /// </summary>
        private int _hitListID;
        private bool _isCheck;
        private string _scripName;
        private DateTime _date;
        private int _tradeID;
        /// <summary>
        /// The four demand and supply prices are kept as text, so this class does no parsing,
        /// rounding or validation of price values.
        /// </summary>
        private string _demandPriceOne;
        private string _demandPriceTwo;
        private string _supplyPriceOne;
        private string _supplyPriceTwo;
        private string _action;
        private HitListUpdateRemark _remark;
        private bool _isAutoHL;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor sets nothing, so a new row starts with null strings, false flags and
        /// DateTime.MinValue for Date until the caller assigns them.
        /// </summary>
        public IgniteHLs()
        {
        }

        #endregion

        #region Properties

        public int HitListID
        {
            get { return _hitListID; }
            set { NotifyPropertyChanged(nameof(HitListID), ref _hitListID, value); }
        }

        /// <summary>
        /// IsCheck is a standalone flag, and setting it changes no other field of the row.
        /// </summary>
        public bool IsCheck
        {
            get { return _isCheck; }
            set { NotifyPropertyChanged(nameof(IsCheck), ref _isCheck, value); }
        }

        public string ScripName
        {
            get { return _scripName; }
            set { NotifyPropertyChanged(nameof(ScripName), ref _scripName, value); }
        }

        public DateTime Date
        {
            get { return _date; }
            set { NotifyPropertyChanged(nameof(Date), ref _date, value); }
        }

        public int TradeID
        {
            get { return _tradeID; }
            set { NotifyPropertyChanged(nameof(TradeID), ref _tradeID, value); }
        }

        public string DemandPriceOne
        {
            get { return _demandPriceOne; }
            set { NotifyPropertyChanged(nameof(DemandPriceOne), ref _demandPriceOne, value); }
        }

        public string DemandPriceTwo
        {
            get { return _demandPriceTwo; }
            set { NotifyPropertyChanged(nameof(DemandPriceTwo), ref _demandPriceTwo, value); }
        }

        public string SupplyPriceOne
        {
            get { return _supplyPriceOne; }
            set { NotifyPropertyChanged(nameof(SupplyPriceOne), ref _supplyPriceOne, value); }
        }

        public string SupplyPriceTwo
        {
            get { return _supplyPriceTwo; }
            set { NotifyPropertyChanged(nameof(SupplyPriceTwo), ref _supplyPriceTwo, value); }
        }

        public string Action
        {
            get { return _action; }
            set { NotifyPropertyChanged(nameof(Action), ref _action, value); }
        }

        /// <summary>
        /// Remark is stored as given, and no member here derives it from Action or the prices.
        /// </summary>
        public HitListUpdateRemark Remark
        {
            get { return _remark; }
            set { NotifyPropertyChanged(nameof(Remark), ref _remark, value); }
        }

        /// <summary>
        /// Whether the hit list was made automatically; the update screen lists every row as false.
        /// </summary>
        public bool IsAutoHL
        {
            get { return _isAutoHL; }
            set { NotifyPropertyChanged(nameof(IsAutoHL), ref _isAutoHL, value); }
        }

        #endregion
    }
}
