using System;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Reads a feed date: digits only as yyyyMMdd, else day-month-year with '-' or '/'.
        /// </summary>
        public static DateTime GetDateFromCimInt(string value)
        {
            return DateTime.ParseExact(value.Trim(), new[] { "yyyyMMdd", "dd-MM-yyyy", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>
        /// Releases a queue or other resource the caller holds.
        /// </summary>
        public static void CloseInstance(IDisposable instance)
        {
            instance.Dispose();
        }

        /// <summary>Deletes a working file once its data is kept elsewhere (a zipped copy); nothing when there is none.</summary>
        public static void DeleteTempFile(string path)
        {
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);
        }

        /// <summary>The file helpers the trade calculator reads as Utility.Common.FileOperations.</summary>
        public static class Common
        {
            public static class FileOperations
            {
                /// <summary>Deletes the file of the folder named prefix + the file's name + extension; false when there is none.</summary>
                public static bool DeleteFile(string folder, string fileName, string prefix, string extension)
                {
                    string path = System.IO.Path.Combine(folder, prefix + System.IO.Path.GetFileNameWithoutExtension(fileName) + extension);
                    if (!System.IO.File.Exists(path))
                        return false;
                    System.IO.File.Delete(path);
                    return true;
                }
            }
        }
    }
}
