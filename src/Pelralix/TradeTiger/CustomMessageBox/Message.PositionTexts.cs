namespace Pelralix.TradeTiger.CustomMessageBox
{
    /// <summary>
    /// The texts the stock board's position screen (UCPosition) shows in its message boxes; each holds
    /// its own name, as Constants' keys do.
    /// </summary>
    public static partial class Message
    {
        public const string NoDataFoundInGrid = "NoDataFoundInGrid";
        public const string ExcelExportMessage = "ExcelExportMessage";
    }
}
