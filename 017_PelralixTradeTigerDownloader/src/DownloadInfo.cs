using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Downloader
{
    class DownloadInfo
    {
        public string DownloadPath { get; set; }
        public string DestinationPath { get; set; }
        public string LocalFilePath { get; set; }
        public string FileName { get; set; }
        public bool IsCompulsory { get; set; }       
        public double FileSize { get; set; }
        public bool IsRestart { get; set; }
        public bool IsPrompt { get; set; }
        public string CheckSum { get; set; }         
        public DateTime FileDateTime { get; set; }
        public List<Version> Versions { get; set; }  
        public bool IsMoved { get; set; }
        public bool IsDownLoadError { get; set; }
        public int DownloadPercentage { get; set; }
        public bool IsReDownload { get; set; }
        public eDownloadFileListType FileListType { get; set; }
    }
}
