namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// One cash statement row: a ledger entry reply, read as LedgerResponce reads it. A row that
    /// carried no key=value pair is not a statement entry.
    /// </summary>
    public class CashStatementResponce : LedgerResponce
    {
        public CashStatementResponce() { }

        public CashStatementResponce(string param) : base(param) { }

        public bool IsCashStatementAvailable { get { return IsParsed; } }
    }
}
