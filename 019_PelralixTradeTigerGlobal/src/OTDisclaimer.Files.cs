using System.Collections.Generic;
using System.IO;

namespace Pelralix.TradeTiger.Global
{
    // Written from OTDisclaimer, their one caller: the output folder, its files and the archive
    // that keeps the disclaimer map (through CXceed, as FileUtilities does for TradeCalc).
    public static class TT_Config
    {
        public static class Path
        {
            /// <summary>The program's folder, where its saved data goes.</summary>
            public static string TTOutputFolder { get { return Constants.ProgramPath; } }
        }
    }

    public static class OutputEnvironment
    {
        public static DirectoryInfo GetTcDirectory(string path) { return new DirectoryInfo(path); }
        public static bool IsDirectoryExists(DirectoryInfo directory) { return directory.Exists; }
        public static void CreateDirectory(DirectoryInfo directory) { directory.Create(); }
        public static FileInfo[] GetTcFiles(DirectoryInfo directory) { return directory.GetFiles(); }
        public static string GetFileName(FileInfo file) { return file.Name; }
        public static string GetFilePath(FileInfo file) { return file.FullName; }
        /// <summary>The file's name without its folder, as GetFileName gives it for a listed file.</summary>
        public static string GetFilePath(string fileName) { return System.IO.Path.GetFileName(fileName); }
        public static int GetDictDisclaimerCount(Dictionary<string, bool> dictionary) { return dictionary.Count; }
    }

    public static class CryptUtilities
    {
        /// <summary>The name the archive's key goes by; the password itself is the one passed.</summary>
        public const string TrueCopierPwd_BF = "TrueCopierPwd_BF";

        /// <summary>Unpacks the archive into the folder of fileName; false when there is none.</summary>
        public static bool DecryptFile(string key, string archive, string fileName, string basePath, string password)
        {
            return new CXceed().Extract(System.IO.Path.GetFileName(archive), System.IO.Path.GetDirectoryName(fileName), basePath, password);
        }

        public static void CreateMultiPartArchive(string archive, string fileName, string basePath, bool recursive, string password, Xceed.Zip.EncryptionMethod method)
        {
            new CXceed().ZipFileWithPassword(archive, fileName, basePath, recursive, password, method);
        }
    }
}
