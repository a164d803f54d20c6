namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The ContractType value of the currency future rows NFNetPostion selects on a currency tick.
    /// Written from its calls; no file gives the value, so it holds its own name.
    /// </summary>
    public static class DERContractType
    {
        public const string Futcds = "Futcds";
    }
}
