using System;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// String compression (deflate, carried as base64 text) and encryption (AES with a key derived
    /// from the key text) used for saved files, passwords and graph data.
    /// </summary>
    public class CXceed
    {
        private readonly byte[] key;

        public CXceed() : this(typeof(CXceed).FullName) { }

        public CXceed(string keyText)
        {
            using (var sha = SHA256.Create()) key = sha.ComputeHash(Encoding.UTF8.GetBytes(keyText ?? string.Empty));
        }

        public static string RightStr(string text, int length)
        {
            if (string.IsNullOrEmpty(text) || length >= text.Length) return text;
            return text.Substring(text.Length - Math.Max(length, 0));
        }

        /// <summary>
        /// Nothing is loaded outside the process, so there is nothing to release.
        /// </summary>
        public static bool exitDllLoadLiabratryProcess() { return true; }

        public string Compress(string text)
        {
            using (var output = new MemoryStream())
            {
                using (var deflate = new DeflateStream(output, CompressionMode.Compress))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    deflate.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public string Decompress(byte[] compressedText) { return Decompress(Encoding.Default.GetString(compressedText)); }

        public string Decompress(string compressedText)
        {
            using (var input = new DeflateStream(new MemoryStream(Convert.FromBase64String(compressedText ?? string.Empty)), CompressionMode.Decompress))
            using (var reader = new StreamReader(input, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        public string DeCompress(string compressedText) { return Decompress(compressedText); }

        /// <summary>
        /// The bytes of a compressed feed packet's payload (the text Compress gives) decompressed, as the feed's text
        /// (FeedServerExchanges.PutInByteQ).
        /// </summary>
        public byte[] Xceed(byte[] compressed) { return Encoding.Default.GetBytes(Decompress(Encoding.ASCII.GetString(compressed))); }
        public string GetXceedStringConverted(string compressedText) { return Decompress(compressedText); }

        public string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }

        /// <summary>
        /// Takes the bytes of the text Encrypt returned.
        /// </summary>
        public string Decrypt(byte[] encryptedText)
        {
            byte[] data = Convert.FromBase64String(Encoding.UTF8.GetString(encryptedText));
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
            }
        }

        /// <summary>
        /// Zips the file into zipFileName under basePath, encrypted with the password.
        /// </summary>
        public void ZipFileWithPassword(string zipFileName, string fileName, string basePath, bool recursive, string password, global::Xceed.Zip.EncryptionMethod encryptionMethod)
        {
            global::Xceed.Zip.QuickZip.Compress(zipFileName, fileName, basePath, recursive, password, encryptionMethod);
        }

        /// <summary>
        /// Extracts the zip file zipName of the folder into it (under basePath); false when there is none.
        /// </summary>
        public bool Extract(string zipName, string folder, string basePath, string password)
        {
            string zipFile = Path.Combine(folder, zipName);
            if (!File.Exists(zipFile)) return false;
            using (var zip = Ionic.Zip.ZipFile.Read(zipFile))
            {
                if (!string.IsNullOrEmpty(password)) zip.Password = password;
                zip.ExtractAll(Path.Combine(folder, basePath ?? string.Empty), Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
            }
            return true;
        }

        public string ConvertSecureToString(SecureString value) { return value.ToPlainString(); }

        /// <summary>
        /// The text protected for the current Windows user (DPAPI), as base64; null or empty text stays as it is.
        /// </summary>
        public static string ProtectForUser(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The text ProtectForUser gave, unprotected; text the current user cannot unprotect, such as text saved unprotected, comes back as it is.
        /// </summary>
        public static string UnprotectForUser(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            try { return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser)); }
            catch (FormatException) { return text; }
            catch (CryptographicException) { return text; }
        }
    }
}
