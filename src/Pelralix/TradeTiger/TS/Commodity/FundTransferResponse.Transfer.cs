namespace Pelralix.TradeTiger.TS.Commodity
{
    public partial class FundTransferResponse
    {
        /// <summary>
        /// The kind of the transfer ("U" for money moved to another account). The positional reply
        /// (reference, amount, error) does not carry it, so it stays empty unless set.
        /// </summary>
        public string TransactionType { get; set; }

        /// <summary>
        /// The account that the money went to. The positional reply (reference, amount, error) does
        /// not carry it, so it stays empty unless set.
        /// </summary>
        public string ToAccountCode { get; set; }
    }
}
