using System;

namespace Pelralix.Chat
{
    /// <summary>
    /// Holds a file name and its last write date. Neither setter checks its value, so FileName may
    /// be null and FileWriteDate default until assigned.
    /// </summary>
    public class CArchiveFile 
    {
        #region Private Variable

        /// <summary>
        /// Variable to hold the file name
        /// </summary>
        private string _fileName;

        /// <summary>
        /// Variable to hold the file write date
        /// </summary>
        private DateTime _fileWriteDate;

        #endregion

        #region Propertied

        /// <summary>
        /// Returns the file name
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Returns the file write date
        /// </summary>
        public DateTime FileWriteDate
        {
            get { return _fileWriteDate; }
            set { _fileWriteDate = value; }
        }

        #endregion
    }
}
