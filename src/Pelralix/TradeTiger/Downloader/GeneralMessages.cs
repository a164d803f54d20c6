using System;
using System.IO.Compression;
using System.Net;
using System.Reflection;

namespace Pelralix.TradeTiger.Downloader
{
    /// <summary>
    /// The texts the OTA download writes to the log, and the names and formats it reads.
    /// </summary>
    internal static class GeneralMessages
    {
        internal const string IndexDotTxt = "index.txt";
        internal const string PipeSeparator = "|";
        internal const string url_Delimiter = "|";
        /// <summary>A URL part written as &lt;name&gt; stands for a value of the user, such as &lt;loginid&gt;.</summary>
        internal const string polhashtagSlash = "<";
        internal const string polhashtagSlashClose = ">";
        internal const string BroadcastZip = ".zip";
        internal const string ExtractFolder = "Extract";
        internal const string ParseMessage = "Last-Modified";
        internal const string DateFormatInHeaderResponse = "ddd, dd MMM yyyy HH:mm:ss 'GMT'";
        internal const string File = "File ";
        internal const string StackTrace = " Stack trace: ";
        internal const string _Error_Occured_While_creating_OTA_Archive_Folders = "Error occurred while creating the OTA archive folders";
        internal const string DownloadFile_DownloadOTAFileInfo__ = "DownloadFile.DownloadOTAFileInfo: ";
        internal const string DownloadFile_DownloadOTAFileInfo__DownloadFileInfoLinkIsEmpty = "DownloadFile.DownloadOTAFileInfo: the download file info link is empty";
        internal const string DownloadFile_DownloadOTAFileInfo__DownloadFileInfoFileDownload = "DownloadFile.DownloadOTAFileInfo: download file info downloaded";
        internal const string DownloadFile_DownloadOTAFileInfo__NoFilesAvailableForDownload = "DownloadFile.DownloadOTAFileInfo: no files available for download";
        internal const string DownloadFile_DownloadOTAFileInfo__WebException = "DownloadFile.DownloadOTAFileInfo: web exception: ";
        internal const string DownloadFile_ReadDownloadFileInfoFromFile = "DownloadFile.ReadDownloadFileInfoFromFile: ";
        internal const string DownloadFile_ReadDownloadFileInfoFromFile__ = "DownloadFile.ReadDownloadFileInfoFromFile: ";
        internal const string DownloadFile_RemoveFilesFromIndexNotAvailableOnServer__ = "DownloadFile.RemoveFilesFromIndexNotAvailableOnServer: ";
        internal const string DownloadFile_RemoveFilesFromIndexNotAvailableOnServer__RemoveLocalFileNotAvailableOnServer = "DownloadFile.RemoveFilesFromIndexNotAvailableOnServer: removed local file not available on server: ";
        internal const string DownloadFile_RemoveFilesFromIndexNotAvailableOnServer__RemoveLocalFileNotAvailableOnServerListEmpty = "DownloadFile.RemoveFilesFromIndexNotAvailableOnServer: server list empty, removed local file: ";
        internal const string DownloadFile_DownloadFilesFromServer__ = "DownloadFile.DownloadFilesFromServer: ";
        internal const string DownloadFile_RemoveFileFailedInSecondAttempt = "DownloadFile: download failed, trying again: ";
        internal const string DownloadFile_CreateAndUpdateReportUpdatesIndexFile__ = "DownloadFile.CreateAndUpdateReportUpdatesIndexFile: ";
        internal const string DownloadFile_CreateAndUpdateReportUpdatesIndexFile__ExtractFailed = "DownloadFile.CreateAndUpdateReportUpdatesIndexFile: extract failed: ";
        internal const string DownloadFile_DownloadFileFromServer__ = "DownloadFile.DownloadFileFromServer: ";
        internal const string DownloadFile_DownloadFileFromServer__FileAlreadyExistsSkipped = "DownloadFile.DownloadFileFromServer: file already exists, skipped: ";
        internal const string DownloadFile_DownloadFileFromServer__CompleteFileDownloadAlreadyCompleteAndDeleted = "DownloadFile.DownloadFileFromServer: local file larger than the remote one, deleted: ";
        internal const string DownloadFile_DownloadFileFromServer__CompleteFileDownloading = "DownloadFile.DownloadFileFromServer: file already complete: ";
        internal const string DownloadFile_DownloadFileFromServer__CompleteFileDownloadAndDeleted = "DownloadFile.DownloadFileFromServer: complete file fails its checksum, deleted: ";
        internal const string DownloadFile_DownloadFileFromServer__ExpectedSizeNotMatching = " expected size not matching: remote ";
        internal const string DownloadFile_DownloadFileFromServer__FileSaveSizeIs = ", saved ";
        internal const string DownloadFile_DownloadFileFromServer__HeadException = "DownloadFile.DownloadFileFromServer: head request failed: ";
        internal const string DownloadFile_DownloadFileFromServer__ExceptionOccuredWhileDownloadTheFileOnServerSo = "DownloadFile.DownloadFileFromServer: download failed for ";
        internal const string DownloadFile_DownloadFileFromServer__StoredDownloadPercentageIs = ", stored size ";
        internal const string DownloadFile_DownloadFileFromServer__RemoteFileLengthIs = ", local length ";
        internal const string DownloadFile_DownloadFileFromServer__FileDownloadExceptionFileNAmeDeleted = "DownloadFile.DownloadFileFromServer: download failed, deleted: ";
        internal const string DownloadFile_DownloadFileFromServer___ServerAlsodwnloaded = "DownloadFile.DownloadFileFromServer: read failed: ";
        internal const string DownloadFile_DownloadFileFromServer___DownloadProcessAbortException = "DownloadFile.DownloadFileFromServer: download aborted: ";
        internal const string DownloadFile_DownloadFileFromServer___DownloadProcessException = "DownloadFile.DownloadFileFromServer: download process failed: ";
        internal const string DownloadFile_DownloadFileFromServer__ActualRemoteFileSizeNotMatchingWithExpected = " size not matching: remote ";
        internal const string DownloadFile_DownloadFileFromServer__ActualFileSaveSizeIs = ", saved ";
        internal const string DownloadFile_DownloadFileFromServer__FileDownloadComplete = "DownloadFile.DownloadFileFromServer: download complete: ";
        internal const string DownloadFile_DownloadFileFromServer__FileDownloadChecksumMismatchDeleted = "DownloadFile.DownloadFileFromServer: checksum mismatch, deleted: ";
        internal const string DownloadFile_DownloadFileFromServer__WebException = "DownloadFile.DownloadFileFromServer: web exception: ";
        internal const string DownloadFile_IsAnyDownloadFail__ = "DownloadFile.IsAnyDownloadFail: ";
        internal const string DownloadFile_IsFileAlreadyDownloaded__ = "DownloadFile.IsFileAlreadyDownloaded: ";
        internal const string DownloadFile_IsFileAlreadyDownloaded__DownloadInfoIsNull = "DownloadFile.IsFileAlreadyDownloaded: download info is null";
        internal const string DownloadFile_IsDownloadedFileConatinsInIndexFile__ = "DownloadFile.CompareFileChecksum: ";
        internal const string DownloadFile_GetIndexFileLocalPath__ = "DownloadFile.GetFileChecksum: ";
        internal const string DownloadFile_GenerateIndexFileByListType__ErrorMessage = "DownloadFile.GenerateIndexFileByListType: ";
        internal const string DownloadFile_GetFilePathByEachListType__PathWithMessage = "DownloadFile.GetFilePathByEachListType: ";
    }

    internal static class GeneralServices
    {
        /// <summary>
        /// Unpacks the zip archive into the folder. The archives carry no password, so false is
        /// returned for one that is given.
        /// </summary>
        internal static bool ExtractFileToDirectory(string zipFilePath, string directoryPath, string password)
        {
            if (!string.IsNullOrEmpty(password))
                return false;
            ZipFile.ExtractToDirectory(zipFilePath, directoryPath);
            return true;
        }
    }

    internal static class Downloader
    {
        /// <summary>
        /// The program's name and version, which each download request carries as its user agent.
        /// </summary>
        internal static string UserAgent(HttpWebRequest request)
        {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            return name.Name + "/" + name.Version;
        }
    }

    internal static class ExceptionExtensions
    {
        internal static string GetExceptionDetails(this Exception ex)
        {
            return ex.GetType().FullName + ": " + ex.Message;
        }

        internal static string GetStackTrace(this Exception ex)
        {
            return ex.StackTrace;
        }
    }
}
