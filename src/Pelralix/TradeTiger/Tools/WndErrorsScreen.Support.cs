using System;
using System.Text;
using Pelralix.TradeTiger.Global;
using Xceed.FileSystem;
using Xceed.Zip;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The feedback screen's log line prefix for a failed screenshot load; it holds its own name.
    /// </summary>
    public static class FeelItSayItLayout
    {
        public const string FeelItSayItLayoutError = "FeelItSayItLayoutError";
    }

    /// <summary>
    /// The feedback screen's message when the mail service does not answer; it holds its own name.
    /// </summary>
    public static class ResLogWindow
    {
        public const string Error2 = "Error2";
    }

    /// <summary>
    /// Positions in the feedback screen's combo boxes: the first entry is the "--Select Feedback Type--" prompt.
    /// </summary>
    public enum Index
    {
        Zero
    }

    /// <summary>
    /// Which alpha build this is; the screenshot of a demo alpha build is taken from its own folder. Nothing
    /// sets it, so it stays unset.
    /// </summary>
    public enum AlphaVersion
    {
        Demo
    }

    public static class ApplicationConfigInfo
    {
        public static AlphaVersion? Alpha;
    }

    /// <summary>
    /// Extracts one file of a zip file into a folder (the downloaded updater).
    /// </summary>
    public static class XceedZipHelper
    {
        public static void UnzipFile(string zipFileName, string destinationFolder, string password, bool replaceExistingFiles, string fileName, EncryptionMethod encryptionMethod)
        {
            new ZipArchive(new DiskFile(zipFileName)).CopyFilesTo(new DiskFolder(destinationFolder), false, replaceExistingFiles, new string[] { fileName });
        }
    }

    /// <summary>
    /// The machine's description for the feedback report: the operating system, processor, memory, disks
    /// and graphics card lines the program's SystemConfigInfo reads.
    /// </summary>
    public static class PCInformationHelper
    {
        public static string GetPCInformation()
        {
            StringBuilder info = new StringBuilder();
            foreach (SysParameter parameter in new[] { SysParameter.Win32_OperatingSystem, SysParameter.Win32_Processor, SysParameter.Win32_PhysicalMemory, SysParameter.Win32_LogicalDisk, SysParameter.Win32_VideoController })
            {
                info.Append(SystemConfigInfo.Reference.GetSystemInfo(parameter)).Append("\n");
            }
            return info.ToString();
        }
    }

    /// <summary>
    /// The URI scheme of the mail service's endpoint, which the feedback screen puts after the service name.
    /// </summary>
    public static class MailServiceClientFactory
    {
        public static string GetURIScheme()
        {
            MailServiceClient client = Global.Utility.GetMailServiceClient();
            try
            {
                return client.Endpoint.Address.Uri.Scheme;
            }
            finally
            {
                Global.Utility.CloseMailServiceClient(client);
            }
        }
    }
}
