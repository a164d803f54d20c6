namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The log labels that the derivative order and trade details reports write before an error.
    /// Each holds its own name.
    /// </summary>
    public static class CQCnst
    {
        public const string OUTPUT_METHOD = "OUTPUT_METHOD";
    }

    public enum ExceptionMessageEnum
    {
        ProcessOrderDetailEx
    }
}
