using System;
using System.IO;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The activity log of each server: one file a day in Logs\Activity; when the day's file is begun, the server's
    /// files of earlier days are moved into Logs\Activity\Backup.
    /// </summary>
    public static class BackupOldLoggerFiles
    {
        public static string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "Activity");

        /// <summary>
        /// Appends the activity line (time, message, and the header's fields) to the server's file of today. Returns
        /// that file's name when this call began it (writing its header first), else null.
        /// </summary>
        public static string addFileHeader(Constants.Server server, OrderReportHeader logData, string displayMessage)
        {
            string fileName = Path.Combine(Folder, server + "Activity" + DateTime.Now.ToString("ddMMyyyy") + Constants.LogFileExtension);
            bool begun = !File.Exists(fileName);
            if (begun)
            {
                Directory.CreateDirectory(Path.Combine(Folder, "Backup"));
                foreach (string old in Directory.GetFiles(Folder, server + "Activity*" + Constants.LogFileExtension))
                    File.Move(old, Path.Combine(Folder, "Backup", Path.GetFileName(old)));
                File.AppendAllText(fileName, "Time | Server " + server + " | Message | Request" + Environment.NewLine);
            }
            File.AppendAllText(fileName, DateTime.Now.ToString("HH:mm:ss.fff") + " | " + displayMessage + " | " + logData + Environment.NewLine);
            return begun ? fileName : null;
        }
    }
}
