namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The log labels that the derivative order and trade details reports write before an error.
    /// Written from their callers; no file gives the texts, so each holds its own name.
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
