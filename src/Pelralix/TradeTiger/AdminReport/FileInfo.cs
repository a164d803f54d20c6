namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The file the admin report writes its log table to (UpdateVLoggFile fills PathFile from the
    /// report's resource text and hands it to WriteVLogFile).
    /// </summary>
    public class FileInfo
    {
        public string PathFile { get; set; }
    }
}
