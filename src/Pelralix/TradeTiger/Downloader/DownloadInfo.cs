/*
 * Carries the state of one file in a download list. This covers where it comes from and is saved,
 * its size, hash, timestamp and versions, whether it is compulsory or needs a restart or prompt,
 * and flags and a percentage for progress and outcome. It has no behaviour of its own: every
 * member is an auto-property.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Downloader
{
    class DownloadInfo
    {
        public string DownloadFileURL { get; set; }
        public string LocalSaveFileDirectory { get; set; }
        public string LocalFilePath { get; set; }
        public string LocalSavedLocation { get; set; }
        public bool IsCompulsory { get; set; }       
        public double TotalFileSizeInMB { get; set; }
        public bool IsRestart { get; set; }
        public bool IsPrompt { get; set; }
        public string DownloadFileHashCode { get; set; }         
        public DateTime FileDateTime { get; set; }
        public List<Version> Versions { get; set; }  
        public bool IsMoved { get; set; }
        public bool IsFileDownloadFail { get; set; }
        public int DownloadPercantage { get; set; }
        public bool IsReDownload { get; set; }
        public eDownloadFileListType DownloadFileListtype { get; set; }
        public string DisplayFileInformation { get; set; }
        public bool IsFileDownloadInProgress { get; set; }
        public bool IsFileDownloadSuccessful { get; set; }
    }
}
