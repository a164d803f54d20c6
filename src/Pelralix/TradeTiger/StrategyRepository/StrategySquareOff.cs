/*
 * Holds the details of squaring off one strategy call: the call, customer, login, exchange and
 * scrip it applies to, the order type, quantity and price, plus strategy id and cost fields. Every
 * setter stores the value as given, with no checks and no change notification.
 */
namespace Pelralix.TradeTiger.StrategyRepository
{
    public class StrategySquareOff
    {
        #region Properties

        private long _StrategyCallId;

        public long StrategyCallId
        {
            get { return _StrategyCallId; }
            set { _StrategyCallId = value; }
        }
        private int _CustomerId;

        public int CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }

        private string _LoginId;

        public string LoginId
        {
            get { return _LoginId; }
            set { _LoginId = value; }
        }

        private string _Exchange;

        public string Exchange
        {
            get { return _Exchange; }
            set { _Exchange = value; }
        }

        private int _ScripCode;

        public int ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }

        private string _ScripName;

        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; }
        }

        /// <summary>
        /// Kept as a raw byte; nothing here defines which values are valid order types.
        /// </summary>
        private byte _OrderType;

        public byte OrderType
        {
            get { return _OrderType; }
            set { _OrderType = value; }
        }

        private int _SqOffQty;

        public int SqOffQty
        {
            get { return _SqOffQty; }
            set { _SqOffQty = value; }
        }

        private decimal _SqOffPrice;

        public decimal SqOffPrice
        {
            get { return _SqOffPrice; }
            set { _SqOffPrice = value; }
        }

        #endregion

        /// <summary>
        /// These auto-properties behave like the ones with explicit backing fields above and
        /// default to zero until set.
        /// </summary>
        public int StrategyID { get; set; }
        public decimal SquareOffOrderpre { get; set; }
        public decimal SquareOffCost { get; set; }
        /// <summary>
        /// StopLossCost is an int, unlike the decimal costs beside it, so it holds whole values
        /// only.
        /// </summary>
        public int StopLossCost { get; set; }
        public decimal TrailingCost { get; set; }
        public int BookedLot { get; set; }
        public int SQToken { get; set; }
        /// <summary>
        /// MultiCMPPrice is a double, while the other prices in this class are decimals.
        /// </summary>
        public double MultiCMPPrice { get; set; }
    }
}
