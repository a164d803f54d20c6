/*
 * Carries one order or trade record as typed values: an order status, a string id, the exchange
 * order id as a long, and token, side, fill and volume figures as ints, with the fill price as a
 * double. Every property is a plain get/set over its own backing field, with no validation or
 * values derived from one another.
 */
namespace Pelralix.TradeTiger.Global
{
    public class OrderTrade
    {
        public OrderTrade()
        {
        }

        #region Properities
        /// <summary>
        /// OrderStatus and TTSheruID have no initializer, so a new instance starts them at 0 and
        /// null. The other numeric fields are set to zero explicitly.
        /// </summary>
        int _iOrderStatus;
        public int OrderStatus 
        {
            get
            {
                return _iOrderStatus;
            }
            set 
            {
                _iOrderStatus = value;
            }
        }

        string _strTTSheruID;
        public string TTSheruID
        {
            get
            {
                return _strTTSheruID;
            }
            set 
            {
                _strTTSheruID = value;
            }
        }
        /// <summary>
        /// Held as a long, so ids up to 9,223,372,036,854,775,807 fit without overflow.
        /// </summary>
        long _lExchOrderId;
        public long ExchOrderId
        {
            get 
            {
                return _lExchOrderId;
            }
            set 
            {
                _lExchOrderId = value;
            }
        }

        int _iToken = 0;
        public int Token
        {
            get
            {
                return _iToken;
            }
            set 
            { 
                _iToken=value;
            }
        }
        int _iBuySel = 0;
        public int BuySell
        {
            get
            {
                return _iBuySel;
            }
            set 
            {
                _iBuySel = value;
            }
        }
        int _iFillNumber = 0;
        public int FillNumber
        {
            get 
            {
                return _iFillNumber;
            }
            set 
            {
                _iFillNumber = value;
            }
        }
        /// <summary>
        /// The fill price is a binary double, so a decimal price such as 0.1 is stored as its
        /// nearest approximation.
        /// </summary>
        double _dFillPrice = 0.0;
        public double FillPrice
        {
            get 
            {
                return _dFillPrice;
            }
            set 
            {
                _dFillPrice = value;
            }
        }
        int _iFillQty = 0;
        public int FillQty
        {
            get 
            {
                return _iFillQty;
            }
            set 
            {
                _iFillQty = value;
            }
        }
        /// <summary>
        /// VolFilledTody, TotVolRem and FillQty are stored independently. Setting one never updates
        /// the others, so keeping them consistent is up to whoever fills in this object.
        /// </summary>
        int _iVolFilledTody = 0;
        public int VolFilledTody
        {
            get 
            {
                return _iVolFilledTody;
            }
            set 
            {
                _iVolFilledTody = value;
            }
        }
        int _iTotVolRem = 0;
        public int TotVolRem
        {
            get 
            {
                return _iTotVolRem;
            }
            set 
            {
                _iTotVolRem = value;
            }
        }
        #endregion
    }
}
