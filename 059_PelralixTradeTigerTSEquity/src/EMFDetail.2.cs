namespace Pelralix.TradeTiger.TS.Equity
{
    public partial class EMFDetail
    {
        private const string EQUAL = "=";
        private const string SEPARATOR = "|";
    }
}
