/*
 * Takes a JSON request naming a file kind, a date range and a file name, and hands matching local
 * files to ClientServiceManager.ProcessInMessage. ParseRequest fills the shared instance fields
 * and queues ThTMUploadCurrentToDate on the thread pool, which builds paths per kind, keeps layout
 * and tool-data names inside their base folders with IsInsideFolder, and calls
 * UploadRequestedLogsOrOthers for each file or staged folder. Each stage catches its own
 * exceptions and publishes them through GeneralEvents, so the caller of ParseRequest never sees a
 * failure.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Web.Script.Serialization;

namespace Pelralix.TradeTiger.Tools
{
    public class TTFileTransfer
    {
        private REQUESTEDFILETYPE _FileType;
        private DateTime _FromDate;
        private DateTime _ToDate;
        /// <summary>
        /// Kept after parsing because the background worker reads FileName from it for layout and
        /// tool-data requests.
        /// </summary>
        FileTransferRequest _req;
        public TTFileTransfer(){ }
        public REQUESTEDFILETYPE FileType
        {
            get { return _FileType; }
            set { _FileType = value;            }
        }

        public DateTime FromDate
        {
            get
            {
                return _FromDate;
            }
            set
            {
                _FromDate = value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                return _ToDate;
            }
            set
            {
                _ToDate = value;
            }
        }

        /// <summary>
        /// Returns as soon as the work is queued; FileType, the dates and _req are shared with the
        /// pool thread, so a second call before that thread finishes changes what it reads.
        /// </summary>
        public void ParseRequest(string data)
        {
            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                 _req = js.Deserialize<FileTransferRequest>(data);
                // Matching is exact and case-sensitive; any other text, including null, leaves
                // FileType at its earlier value or its default.
                switch (_req.Filetype)
                {
                    case "Log":
                        FileType = REQUESTEDFILETYPE.LOG;
                        break;
                    case "VerboseLog":
                        FileType = REQUESTEDFILETYPE.VERBOSELOG;
                        break;
                    case "Layout":
                        FileType = REQUESTEDFILETYPE.LAYOUT;
                        break;
                    case "ToolData":
                        FileType = REQUESTEDFILETYPE.TOOLDATA;
                        break;
                }
                // Convert.ToDateTime parses with the current culture; a null string gives
                // DateTime.MinValue, and unparsable text throws, which the catch below publishes
                // before anything is queued.
                FromDate = Convert.ToDateTime(_req.FromDate);
                ToDate = Convert.ToDateTime(_req.ToDate);
                bool dog = ThreadPool.QueueUserWorkItem(new WaitCallback(ThTMUploadCurrentToDate));
                return;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "ParseRequest: ", ex);
                return;
            }
            
        }

        /// <summary>
        /// Reads its input from the instance fields set by ParseRequest and runs on a pool thread.
        /// </summary>
        void ThTMUploadCurrentToDate(object data)
        {
            try
            {
                string filepath;
                string filepath1;
                switch (FileType)
                {
                    case REQUESTEDFILETYPE.VERBOSELOG:
                        // A one-day range checks a single file and returns; its name is the
                        // header, the date as two-digit day, two-digit month and four-digit year
                        // joined by hyphens, then the extension, inside a subfolder named after
                        // the same header.
                        if (FromDate.Date == ToDate.Date)
                        {
                            filepath = Path.Combine(ReferenceData.FilePath, TMRentionPolicy.FileNameHeaderVerboseLog, TMRentionPolicy.FileNameHeaderVerboseLog + FromDate.ToString("dd-MM-yyyy") + TMRentionPolicy.LogFileExtension);
                            if (File.Exists(filepath))
                            {
                                UploadRequestedLogsOrOthers(filepath);
                            }
                            return;
                        }
                        else if (FromDate.Date <= ToDate.Date)
                        {
                            // Walks every day from FromDate to ToDate inclusive, so bounds three
                            // days apart check four files; missing days are skipped, and a
                            // FromDate later than ToDate reaches neither branch and sends nothing.
                            filepath = Path.Combine(ReferenceData.FilePath, TMRentionPolicy.FileNameHeaderVerboseLog);

                            DateTime tempfromdate = FromDate;
                            do
                            {
                                filepath1 = Path.Combine(filepath, TMRentionPolicy.FileNameHeaderVerboseLog + tempfromdate.ToString("dd-MM-yyyy") + TMRentionPolicy.LogFileExtension);
                                if (File.Exists(filepath1))
                                {
                                    UploadRequestedLogsOrOthers(filepath1);
                                }
                                tempfromdate = tempfromdate.AddDays(1);
                            } while (tempfromdate.Date <= ToDate.Date);
                        }
                        break;
                    case REQUESTEDFILETYPE.LOG:
                        if (FromDate.Date == ToDate.Date)
                        {
                            // Same naming scheme as the verbose case, but under a folder literally
                            // named Log with the plain log header.
                            filepath = Path.Combine(ReferenceData.FilePath, "Log", TMRentionPolicy.FileNameHeaderLog + FromDate.ToString("dd-MM-yyyy") + TMRentionPolicy.LogFileExtension);
                            if (File.Exists(filepath))
                            {
                                UploadRequestedLogsOrOthers(filepath);
                            }
                            return;
                        }
                        else if (FromDate.Date <= ToDate.Date)
                        {
                            filepath = Path.Combine(ReferenceData.FilePath, "Log");

                            DateTime tempfromdate = FromDate;
                            do
                            {
                                filepath1 = Path.Combine(filepath, TMRentionPolicy.FileNameHeaderLog + tempfromdate.ToString("dd-MM-yyyy") + TMRentionPolicy.LogFileExtension);
                                if (File.Exists(filepath1))
                                {
                                    UploadRequestedLogsOrOthers(filepath1);
                                }
                                tempfromdate = tempfromdate.AddDays(1);
                            } while (tempfromdate.Date <= ToDate.Date);
                        }
                        break;
                    case REQUESTEDFILETYPE.LAYOUT:
                       // With FileName Desk this gives the folder Desk and the archive Desk.7z,
                       // both directly under the user-defined layout folder.
                       string sourceDirectory = Path.Combine(FoldersPath.Reference.LayoutUserDefinedFolderPath, _req.FileName);
                      string zip_destpath = Path.Combine(FoldersPath.Reference.LayoutUserDefinedFolderPath, _req.FileName + ".7z");
                        // Both paths must resolve inside the layout folder, so a FileName holding
                        // ".." or a rooted path is turned away; the folder must exist here and the
                        // archive at the next check, otherwise nothing is sent.
                        if(IsInsideFolder(FoldersPath.Reference.LayoutUserDefinedFolderPath, sourceDirectory) && IsInsideFolder(FoldersPath.Reference.LayoutUserDefinedFolderPath, zip_destpath) && Directory.Exists(sourceDirectory))
                        {
                            if(File.Exists(zip_destpath))
                            {
                                // Staging folder beside the archive, Desk_Upload for Desk.7z; it
                                // gets a copy of the archive and a mirror of the source tree under
                                // Desk_Upload\Desk.
                                string zip_destdir = Path.Combine(Path.GetDirectoryName(zip_destpath), Path.GetFileNameWithoutExtension(zip_destpath) + "_Upload");
                               if(!Directory.Exists(zip_destdir))
                                {
                                  DirectoryInfo Ddi = Directory.CreateDirectory(zip_destdir);
                                }
                                File.Copy(zip_destpath, Path.Combine(zip_destdir, Path.GetFileName(zip_destpath)), true);
                                // Folders are created first so each File.Copy below finds its
                                // target directory; each path is remapped by replacing the source
                                // folder text with the mirror's root.
                                foreach (string dirPath in Directory.GetDirectories(sourceDirectory, "*",SearchOption.AllDirectories))
                                {
                                   DirectoryInfo di = Directory.CreateDirectory(dirPath.Replace(sourceDirectory, Path.Combine(zip_destdir, Path.GetFileName(sourceDirectory)))); 
                                }
                                //Copy all the files & Replaces any files with the same name
                                foreach (string newPath in Directory.GetFiles(sourceDirectory, "*.*", SearchOption.AllDirectories))
                                {
                                    File.Copy(newPath, newPath.Replace(sourceDirectory, Path.Combine(zip_destdir, Path.GetFileName(sourceDirectory))), true);
                                }
                                UploadRequestedLogsOrOthers(zip_destdir);
                                // UploadRequestedLogsOrOthers catches its own exceptions, so the
                                // staging folder is still removed when the hand-off fails.
                                Directory.Delete(zip_destdir, true);
                            }
                        }
                        break;
                    case REQUESTEDFILETYPE.TOOLDATA:
                        // Tool data is the single file FileName.dat under the chart tool-data
                        // folder, held to the same containment check as layouts.
                        string file = Path.Combine(FoldersPath.Reference.ChartToolDataFolderPath, _req.FileName + ".dat");

                        if (IsInsideFolder(FoldersPath.Reference.ChartToolDataFolderPath, file) && File.Exists(file))
                        {
                          UploadRequestedLogsOrOthers(file);
                         }

                        break;

                }
                return;
            }
            catch (ArgumentNullException ex)
            {
                // ArgumentNullException derives from ArgumentException, so it must be caught
                // first; each catch publishes its own label so the failing step can be told apart.
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "ThTMUploadCurrentToDate-1: ", ex);
                return;
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "ThTMUploadCurrentToDate-2: ", ex);
                return;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "ThTMUploadCurrentToDate-3: ", ex);
                return;
            }
        }
        /// <summary>
        /// Sends one path with TranCode 10380; a layout staging folder goes as is, while a file is
        /// size-checked and, past 20971520 bytes, replaced by a truncated copy.
        /// </summary>
        void UploadRequestedLogsOrOthers(string filepath)
        {
            // Declared outside the try so finally can reach it; closing a stream the using block
            // already closed has no effect.
            FileStream FS = null;
            try {
                UATFile uatFile = new UATFile( );
                uatFile.TranCode = 10380;
                if (this.FileType == REQUESTEDFILETYPE.LAYOUT)
                {
                  ClientServiceManager.ProcessInMessage(filepath, uatFile);
                }
                else
                {

                    using (FS = File.Open(filepath, FileMode.Open))
                    {
                        // Only the length is read; the stream is closed before the path is handed
                        // on, so the file is not held open during the hand-off.
                        if (FS.Length <= 20971520)
                        {
                            FS.Close();
                            ClientServiceManager.ProcessInMessage(filepath, uatFile);
                        }
                        else
                        {
                            FS.Close();
                            // A file X.log gets its copy as X_Upload.log in the same folder; a
                            // copy left from an earlier run is deleted first.
                            string path = Path.Combine(Path.GetDirectoryName(filepath), Path.GetFileNameWithoutExtension(filepath) + "_Upload.log");

                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                            // The whole file is read, then Take keeps its first 20971520 bytes;
                            // anything after that is not sent, and the copy is deleted once handed
                            // on.
                            IEnumerable<byte> filebyte = File.ReadAllBytes(filepath).Take(20971520);
                            
                            File.WriteAllBytes(path, filebyte.ToArray());
                            ClientServiceManager.ProcessInMessage(path, uatFile);
                            File.Delete(path);
                        }
                    }
                }
                // Reached only when nothing above threw, and reports the transaction code both as
                // the code argument and in the text.
                GeneralEvents.Reference.Publish(uatFile.TranCode, "Tool Files Send as Requested From Client- TranCode is:" + uatFile.TranCode.ToString( ));
                return;
            }
            catch (FileNotFoundException ex)
            {
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "UploadRequestedLogs--1: ", ex);
                return;
            }
            catch (DirectoryNotFoundException ex)
            {
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "UploadRequestedLogs--2: ", ex);
                return;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // ArgumentOutOfRangeException must come before ArgumentException, its base type,
                // or this catch could never be reached.
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "UploadRequestedLogs--3: ", ex);
                return;
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "UploadRequestedLogs--4: ", ex);
                return;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(TMRentionPolicy.TTInformation + "UploadRequestedLogs--5: ", ex);
                return;
            }
            finally
            {
                if (FS != null)
                    FS.Close();
            }
        }

        /// <summary>
        /// Resolves both paths with Path.GetFullPath and tests the result against the base plus one
        /// trailing separator, ignoring case; a null or empty base stands for the current
        /// directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The trailing separator stops a sibling such as Layouts2 from matching Layouts, and
            // GetFullPath collapses "..", so Layouts\..\x resolves outside and returns false.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Shape of the JSON request; JavaScriptSerializer fills these properties by name, and the
    /// dates stay strings until ParseRequest converts them.
    /// </summary>
    public class FileTransferRequest
    {
        private int _Transcode;
        private string _FromDate;
        private string _ToDate;
        private string _Filetype;
        private string _FileName;

        public int Transcode
        {
            get
            {
                return _Transcode;
            }

            set
            {
                _Transcode = value;
            }
        }

        public string FromDate
        {
            get
            {
                return _FromDate;
            }

            set
            {
                _FromDate = value;
            }
        }

        public string ToDate
        {
            get
            {
                return _ToDate;
            }

            set
            {
                _ToDate = value;
            }
        }

        /// <summary>
        /// ParseRequest compares this against Log, VerboseLog, Layout and ToolData.
        /// </summary>
        public string Filetype
        {
            get
            {
                return _Filetype;
            }

            set
            {
                _Filetype = value;
            }
        }

        /// <summary>
        /// The worker joins this under the layout or tool-data folder and checks it with
        /// IsInsideFolder; log requests do not read it.
        /// </summary>
        public string FileName
        {
            get
            {
                return _FileName;
            }

            set
            {
                _FileName = value;
            }
        }
    }
}
