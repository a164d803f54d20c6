using System.Collections.Generic;
using System.IO;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The folder the disclaimer store (OTDisclaimer) writes under: the program's data folder.</summary>
    public static class TT_Config
    {
        public static class Path
        {
            public static string TTOutputFolder { get { return Constants.AllUsersPath; } }
        }
    }

    /// <summary>The disclaimer store's folder and file steps, each the System.IO step its name gives.</summary>
    public static class OutputEnvironment
    {
        public static DirectoryInfo GetTcDirectory(string path) { return new DirectoryInfo(path); }

        public static bool IsDirectoryExists(DirectoryInfo directory) { return directory.Exists; }

        public static void CreateDirectory(DirectoryInfo directory) { directory.Create(); }

        /// <summary>The store's archives (.tcc) in the folder.</summary>
        public static FileInfo[] GetTcFiles(DirectoryInfo directory) { return directory.GetFiles("*.tcc"); }

        public static string GetFileName(FileInfo file) { return file.FullName; }

        public static string GetFilePath(FileInfo file) { return file.FullName; }

        public static string GetFilePath(string fileName) { return System.IO.Path.GetFullPath(fileName); }

        public static int GetDictDisclaimerCount(Dictionary<string, bool> disclaimers) { return disclaimers.Count; }
    }

    /// <summary>
    /// The disclaimer store's password-protected archive, handed on to the program's CXceed (ZipFileWithPassword,
    /// Extract); the first argument of DecryptFile names a key that the archive's own password replaces here.
    /// </summary>
    public static class CryptUtilities
    {
        public static readonly string TrueCopierPwd_BF = "TrueCopierPwd_BF";

        public static bool DecryptFile(string key, string archivePath, string filePath, string basePath, string password)
        {
            return new CXceed().Extract(System.IO.Path.GetFileName(archivePath), System.IO.Path.GetDirectoryName(archivePath), basePath, password);
        }

        public static void CreateMultiPartArchive(string archivePath, string filePath, string basePath, bool recursive, string password, Xceed.Zip.EncryptionMethod method)
        {
            new CXceed().ZipFileWithPassword(archivePath, filePath, basePath, recursive, password, method);
        }
    }
}
