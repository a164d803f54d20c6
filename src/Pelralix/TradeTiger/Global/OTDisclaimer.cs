/*
 * Saves and restores one shared static map from string keys to true/false flags, `dicDisclaimer`,
 * as a compressed, password-protected archive. The archive sits in the TradeEntity subfolder of
 * the configured output folder. `SerializeOTDisclaim` first deletes the old archive. It then
 * writes the map with `DataContractSerializer` to a temporary .tct file, packs that file into a
 * .tcc archive and deletes the .tct. `DeSerializeOTDisclaim` reverses this: it extracts the .tcc
 * back to .tct, replaces the map with what it reads, and deletes the .tct again. Both methods log
 * any exception and never rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Xceed.Zip;


namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class OTDisclaimer
    {
        public OTDisclaimer()
        {

        }

        /// <summary>
        /// Folder name under the output folder; both methods trim it before building the same path,
        /// so they always agree on the location.
        /// </summary>
        private static string TcDirectory = "TradeEntity";
        private static string partFileName = "OTDisclaimer";
        /// <summary>
        /// Shared by both methods and by any caller; loading replaces the whole instance rather
        /// than merging into it.
        /// </summary>
        public static Dictionary<string, bool> dicDisclaimer = new Dictionary<string, bool>();

        /// <summary>
        /// When there is no .tcc archive, nothing happens and the map keeps whatever it already
        /// holds.
        /// </summary>
        public static void DeSerializeOTDisclaim()
        {
            try
            {
                // Deseralize Object from tcc file

                string filename = (TT_Config.Path.TTOutputFolder) + "\\" + TcDirectory.Trim() + "\\" + partFileName + ".tct";

                // The .tct name is built first, and the archive name is derived from it by
                // swapping the extension, so the two files always share a folder and base name.
                if (File.Exists(System.IO.Path.ChangeExtension(filename, ".tcc")))
                {
                    // The returned flag is not consulted; whether the .tct file exists afterwards
                    // decides if reading goes on.
                    bool resCode = CryptUtilities.DecryptFile(CryptUtilities.TrueCopierPwd_BF, System.IO.Path.ChangeExtension(filename, ".tcc"), filename, string.Empty, "ARCHIVE_PASSWORD");

                    if (File.Exists(filename))
                    {
                        using (Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read))
                        {
                            DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, bool>));
                            // The cast only succeeds when the stored data is a string-to-bool
                            // dictionary, matching what SerializeOTDisclaim writes.
                            dicDisclaimer = (Dictionary<string, bool>)serializer.ReadObject(stream);
                            stream.Close();
                            // Deleting the extracted copy after reading leaves only the archive on
                            // disk between runs.
                            GenericUtilities.RemoveFile(filename);
                        }
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                GenericUtilities.WriteError(GeneralEvents.Reference, null, "ArgumentNullException Exception Found DISCLAIMER" + e.Message);
            }
            catch (System.Security.SecurityException e)
            {
                GenericUtilities.WriteError(GeneralEvents.Reference, null, "SecurityException Exception Found DISCLAIMER" + e.Message);
            }
            catch (Exception e)
            {
                GenericUtilities.WriteError(GeneralEvents.Reference, null, "SecurityException Exception Found DISCLAIMER" + e.Message);
            }
        }

        /// <summary>
        /// The old archive is deleted before anything is written. If the map is empty, no new
        /// archive is made, and a later load leaves the in-memory map untouched.
        /// </summary>
        public static void SerializeOTDisclaim()
        {
            try
            {
                // The folder must exist before its files can be listed and before the .tct file is
                // created in it.
                DirectoryInfo TEDirectory = OutputEnvironment.GetTcDirectory(TT_Config.Path.TTOutputFolder + "\\" + TcDirectory.Trim());

                if (!OutputEnvironment.IsDirectoryExists(TEDirectory))
                {
                    OutputEnvironment.CreateDirectory(TEDirectory);
                }

                string filename = (TT_Config.Path.TTOutputFolder) + "\\" + TcDirectory.Trim() + "\\" + partFileName + ".tct";

                // Remove previousfile
                FileInfo[] playListFiles = OutputEnvironment.GetTcFiles(TEDirectory);
                // Each file in the folder whose name matches the archive path is deleted, so a
                // stale archive cannot survive a save.
                for (int i = 0; i < playListFiles.Length; i++)
                {
                    if (OutputEnvironment.GetFileName(playListFiles[i]) == System.IO.Path.ChangeExtension(OutputEnvironment.GetFilePath(filename), ".tcc"))
                    {
                        GenericUtilities.RemoveFile(OutputEnvironment.GetFilePath(playListFiles[i]));
                    }
                }

                //Write
                if (OutputEnvironment.GetDictDisclaimerCount(dicDisclaimer) > 0)
                {
                    // FileMode.Create truncates any leftover .tct from an earlier run before the
                    // map is written.
                    using (Stream stream = File.Open(filename, FileMode.Create, FileAccess.Write))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, bool>));
                        serializer.WriteObject(stream, dicDisclaimer);
                        stream.Close();
                    }

                    if (File.Exists(filename))
                    {
                        // Packs the temporary .tct into the .tcc archive with AES encryption; the
                        // plain .tct is then deleted, so only the archive remains.
                        CryptUtilities.CreateMultiPartArchive(System.IO.Path.ChangeExtension(filename, ".tcc"), filename, String.Empty, false, "ARCHIVE_PASSWORD", EncryptionMethod.WinZipAes);
                        GenericUtilities.RemoveFile(filename);
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                GenericUtilities.WriteError(GeneralEvents.Reference, null, "ArgumentNullException Exception Found DISCLAIMER" + e.Message);
            }
            catch (System.Security.SecurityException e)
            {
                GenericUtilities.WriteError(GeneralEvents.Reference, null, "SecurityException Exception Found DISCLAIMER" + e.Message);
            }
            catch (Exception e)
            {
                GenericUtilities.WriteError(GeneralEvents.Reference, null, "SecurityException Exception Found DISCLAIMER" + e.Message);
            }
        }


    }
}
