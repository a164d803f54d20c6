namespace Pelralix.TradeTiger.Global.DFT
{
    public class FileParameter
    {
        private byte[] file;
        private string fileName;
        private string contentType;
        /// <summary>
        /// The array reference is stored as passed, so later changes to the caller's array show up
        /// here. ContentType starts as null and only its setter is public.
        /// </summary>
        public FileParameter()
        {
        }

        public FileParameter(byte[] file, string filename)
        {
            File = file;
            FileName = filename;
            ContentType = null;
        }
        /// <summary>
        /// File and FileName have private setters, so they can only be set through the constructor.
        /// </summary>
        public byte[] File
        {
            get { return file; }
            private set { file = value; }
        }
        public string FileName
        {
            get { return fileName; }
            private set { fileName = value; }
        }
        public string ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }

        //FileInfo, MemoryStream
        /// <summary>
        /// FileInfo is typed object so it can hold either a FileInfo or a MemoryStream; readers must
        /// test the type.
        /// </summary>
        public object FileInfo { get; set; }
        public string FullPath { get; set; }

        public string FileType { get; set; }
    }
}
