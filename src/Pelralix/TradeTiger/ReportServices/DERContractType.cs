namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The ContractType value of the currency future rows NFNetPostion selects on a currency tick.
    /// It holds its own name.
    /// </summary>
    public static class DERContractType
    {
        public const string Futcds = "Futcds";
    }
}
