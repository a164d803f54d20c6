namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The password zip of saved data files (the research stock ideas, the fundamental chart data):
    /// Zip packs a file, Ref.UnZip unpacks one, both through CXceed as the user files are.
    /// </summary>
    public class ZipUtility
    {
        public static readonly ZipUtility Ref = new ZipUtility();

        private readonly CXceed zipper = new CXceed();

        public static void Zip(string zipFileName, string fileName, string basePath, bool recursive, string password, Xceed.Zip.EncryptionMethod encryptionMethod)
        {
            Ref.zipper.ZipFileWithPassword(zipFileName, fileName, basePath, recursive, password, encryptionMethod);
        }

        public bool UnZip(string zipName, string folder, string basePath, string password)
        {
            return zipper.Extract(zipName, folder, basePath, password);
        }
    }
}
