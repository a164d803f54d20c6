/*
 * Declares three enums with explicit integer values; only eDownloadFileListType is visible outside
 * the assembly.
 */
namespace Pelralix.TradeTiger.Downloader
{
    public enum eDownloadFileListType
    {
        /// <summary>
        /// Zero, so this is the default value of an unassigned field of this type.
        /// </summary>
        None = 0,
        Version = 1,
        OTA = 2
    }

    internal enum eOTAFileSplitter
    { 
        DownloadPath=0,
        DestinationPath=1,
        CheckSum=2
    }

    internal enum eOTASpecialPath
    {
        loginid=0
    }
}
