/*
 * Holds the details of one research call as a mutable record of strings, an int and decimals. Each
 * value sits behind a get/set property over its own private field with no checks, so callers fill
 * it field by field after construction and read it back unchanged.
 */
namespace Pelralix.TradeTiger.Research
{
    public class BasicDetailsOfCall
    {
        /// <summary>
        /// Assigns nothing, so until set every string property reads null, Quantity reads 0 and
        /// each decimal reads 0m; a zero price or stop loss can't be told apart from one never
        /// assigned.
        /// </summary>
        public BasicDetailsOfCall()
        {

        }

        private string _exchangeName;

        public string ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }

        private string _scripName;

        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }

        private string _scripCode;

        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        private string _researchId;

        public string ResearchId
        {
            get { return _researchId; }
            set { _researchId = value; }
        }

        /// <summary>
        /// Any int is accepted, including zero and negatives; nothing here checks its sign or size.
        /// </summary>
        private int _quantity;

        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        private string _recoType;

        public string RecoType
        {
            get { return _recoType; }
            set { _recoType = value; }
        }

        private decimal _orderPrice;

        public decimal OrderPrice
        {
            get { return _orderPrice; }
            set { _orderPrice = value; }
        }

        /// <summary>
        /// OrderPrice, TargetOne, TargetTwo and StopLoss are stored independently; nothing keeps
        /// them in any order relative to each other.
        /// </summary>
        private decimal _targetOne;

        public decimal TargetOne
        {
            get { return _targetOne; }
            set { _targetOne = value; }
        }

        private decimal _targetTwo;

        public decimal TargetTwo
        {
            get { return _targetTwo; }
            set { _targetTwo = value; }
        }

        private decimal _stopLoss;

        public decimal StopLoss
        {
            get { return _stopLoss; }
            set { _stopLoss = value; }
        }

        private string _callStatus;

        public string CallStatus
        {
            get { return _callStatus; }
            set { _callStatus = value; }
        }

        /// <summary>
        /// Kept apart from CallStatus; assigning one leaves the other unchanged.
        /// </summary>
        private string _status;

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Independent of StopLoss: setting either one does not update the other.
        /// </summary>
        private decimal _trailingStopLoss;

        public decimal TrailingStopLoss
        {
            get { return _trailingStopLoss; }
            set { _trailingStopLoss = value; }
        }

        private string _transactionType;

        /// <summary>
        /// The call's transaction text; ResearchOrder compares it with "MODIFY".
        /// </summary>
        public string TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }

        /// <summary>
        /// Like every string here, stays null until set and accepts any text.
        /// </summary>
        private string _subTip;

        public string SubTip
        {
            get { return _subTip; }
            set { _subTip = value; }
        }


    }
}
