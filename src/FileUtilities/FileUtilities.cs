using System;
using System.IO;
using Pelralix.TradeTiger.Global;

// Used by TradeCalc, its one caller: zips and unzips its saved
// data through Global's CXceed.
namespace FileUtilities
{
    public static class File
    {
        /// <summary>
        /// Zips the file into zipFileName under basePath, encrypted with the password by the method given.
        /// </summary>
        public static void CreateZipFile(string zipFileName, string fileName, string basePath, bool recursive, char[] password, Xceed.Zip.EncryptionMethod encryptionMethod)
        {
            new CXceed().ZipFileWithPassword(zipFileName, fileName, basePath, recursive, new string(password), encryptionMethod);
        }
    }

    public class FileRenamer
    {
        private static readonly FileRenamer instance = new FileRenamer();

        public static FileRenamer GetInstance() { return instance; }

        /// <summary>
        /// With the action ".Decompress", extracts the zip fileName of the folder into it (under basePath).
        /// False when there is no such zip, the action is another or the zip cannot be read.
        /// </summary>
        public bool AddFileInfo(string fileName, string folder, string basePath, string action)
        {
            if (action != ".Decompress") return false;
            try
            {
                return new CXceed().Extract(fileName, folder, basePath, string.Empty);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteEvent("FileRenamer.AddFileInfo " + Path.Combine(folder, fileName), ex);
                return false;
            }
        }
    }
}
