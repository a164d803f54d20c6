using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.CMSRepository
{
    public partial class DataStorage
    {
        /// <summary>
        /// Writes the object to the file in the CMS folder (in the login's own folder when
        /// isUserwise is set), in the binary form DeSerialize reads.
        /// </summary>
        private void Serialize<T>(string fileName, T objCMS, bool isUserwise)
        {
            try
            {
                var strFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _strCenMsgFolderPath.Trim());
                if (isUserwise)
                    strFolderPath = Path.Combine(strFolderPath, Global.Constants.LoginID.ToString().Trim());
                Directory.CreateDirectory(strFolderPath);
                using (var streamFile = File.Create(Path.Combine(strFolderPath, fileName.TrimStart('\\'))))
                {
                    new BinaryFormatter().Serialize(streamFile, objCMS);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteTrace(@"Error in: [DataStorage] [Serialize] File Name [" + fileName + @"], error", ex);
            }
        }
    }

    /// <summary>
    /// Tells whether the program may read a file: it must exist, end in the extension when one is
    /// given, and lie in the allowed folder (a folder name such as "Data\") or below it.
    /// </summary>
    public class FileIOHandler
    {
        public static readonly FileIOHandler Reference = new FileIOHandler();

        public bool GetAllowedFolderToRead(string folderPath, string fileName, string extension, string allowedFolder)
        {
            return File.Exists(Path.Combine(folderPath, fileName))
                && (string.IsNullOrEmpty(extension) || fileName.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                && folderPath.Split('\\', '/').Contains(allowedFolder.Trim('\\', '/'), StringComparer.OrdinalIgnoreCase);
        }
    }
}

namespace Pelralix.TradeTiger.CMSRepository.ExceptionSystem
{
    public static class ExceptionHandler
    {
        /// <summary>
        /// The exception at the root of the one caught, which the handler reports.
        /// </summary>
        public static Exception GetException(Exception ex)
        {
            return ex.GetBaseException();
        }
    }
}
