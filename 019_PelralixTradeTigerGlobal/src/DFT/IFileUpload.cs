using System.IO;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Files are added one at a time and returned together as an array.
    /// </summary>
    public interface IFileUpload
    {
        void AddFiles(FileParameter fileParameter);
        FileParameter[] GetFileParmeters();
    }

    /// <summary>
    /// FileInfo is typed object so it can hold either a FileInfo or a MemoryStream; readers must
    /// test the type.
    /// </summary>
    public class FileParameter
    {
        //FileInfo, MemoryStream
        public object FileInfo { get; set; }
        public string FullPath { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// jpg,png,docx,pdf,csv,etc...
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// multipart/form-data, application/octet-stream
        /// </summary>
        public string ContentType { get; set; }
    }
}
