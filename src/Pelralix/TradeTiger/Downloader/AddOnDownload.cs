using System.IO;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Downloader
{
    /// <summary>
    /// The add-on archive extraction that MainWindow's ExtractContents uses: the archive is unpacked through
    /// GeneralServices.ExtractFileToDirectory, which opens no password-carrying archive (one given a password gives false).
    /// </summary>
    public class LibArchiver
    {
        /// <summary>Unpacks the archive into the folder; true when it was unpacked.</summary>
        public bool ExtractContent(string archivePath, string destinationPath, string filter, string password)
        {
            return GeneralServices.ExtractFileToDirectory(archivePath, destinationPath, password);
        }
    }

    /// <summary>
    /// The add-on (browser engine library) folder that the add-on download replaces and the VC++ runtime installer's
    /// outcome (MainWindow.DownloadAddon, ProcessAddonDownload and CheckRequiredFilesforEngine).
    /// </summary>
    public static class DownloadManager
    {
        /// <summary>
        /// Deletes the add-on library folder of this machine's bitness (ResourcePath + x64 or x86) with its contents.
        /// </summary>
        public static void DeleteAddOnDirectory()
        {
            string libPath = Path.Combine(Constants.ResourcePath, Constants.IsNative64bit ? MessageInfo.x64 : MessageInfo.x86);
            if (Directory.Exists(libPath))
            {
                Directory.Delete(libPath, true);
            }
        }

        /// <summary>Records in the log that the VC++ runtime installer finished with success (the program keeps no VC++ flag).</summary>
        public static void RefreshVCppStatus()
        {
            Logger.Logger.GetInstance.Info("VC++ runtime installed.");
        }
    }
}
