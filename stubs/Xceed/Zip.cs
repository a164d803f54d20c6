// Stand-in for Xceed Zip and Xceed.FileSystem (not served by NuGet): QuickZip zips through DotNetZip (WinZip AES when a password is given), ZipArchive unzips through System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;
using Xceed.FileSystem;

namespace Xceed.Zip
{
    public enum EncryptionMethod
    {
        WinZipAes
    }

    public static class QuickZip
    {
        /// <summary>
        /// Puts the file into the zip file (made if missing, its entry replaced if there), under basePath
        /// inside the archive. With a password the entry is encrypted by the method given.
        /// </summary>
        public static void Compress(string zipFileName, string fileName, string basePath, bool recursive, string password, EncryptionMethod encryptionMethod)
        {
            using (var zip = File.Exists(zipFileName) ? Ionic.Zip.ZipFile.Read(zipFileName) : new Ionic.Zip.ZipFile())
            {
                if (!string.IsNullOrEmpty(password))
                {
                    zip.Password = password;
                    zip.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
                }
                if (Directory.Exists(fileName))
                    zip.UpdateDirectory(fileName, basePath ?? string.Empty);
                else
                    zip.UpdateFile(fileName, basePath ?? string.Empty);
                zip.Save(zipFileName);
            }
        }
    }

    public class InvalidZipStructureException : Exception
    {
        public InvalidZipStructureException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class ZipArchive
    {
        private readonly DiskFile zipFile;

        public ZipArchive(DiskFile zipFile)
        {
            this.zipFile = zipFile;
        }

        /// <summary>
        /// Extracts the archive's files into the folder (with their subfolders when recursive), only those
        /// named in fileNames unless it is null. Throws InvalidZipStructureException for a file that is no zip.
        /// </summary>
        public void CopyFilesTo(DiskFolder destination, bool recursive, bool replaceExistingFiles, string[] fileNames)
        {
            string root = Path.GetFullPath(destination.FullName);
            try
            {
                using (System.IO.Compression.ZipArchive archive = ZipFile.OpenRead(zipFile.FullName))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string name = entry.FullName.Replace('\\', '/');
                        if (name.EndsWith("/") || (!recursive && name.Contains("/")) || (fileNames != null && Array.IndexOf(fileNames, entry.Name) < 0))
                            continue;
                        string target = Path.GetFullPath(Path.Combine(root, name));
                        if (!target.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                            throw new InvalidZipStructureException("Entry outside the destination: " + entry.FullName, null);
                        if (!replaceExistingFiles && File.Exists(target))
                            continue;
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
            }
            catch (InvalidDataException ex)
            {
                throw new InvalidZipStructureException(ex.Message, ex);
            }
        }
    }
}

namespace Xceed.FileSystem
{
    public class DiskFile
    {
        public DiskFile(string fullName)
        {
            FullName = fullName;
        }

        internal string FullName { get; }

        public bool Exists => File.Exists(FullName);
    }

    public class DiskFolder
    {
        public DiskFolder(string fullName)
        {
            FullName = fullName;
        }

        internal string FullName { get; }
    }
}
