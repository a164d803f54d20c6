using System;
using System.IO;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The roots FoldersPath builds its folders under: the program's folder, its UserData folder,
    /// and the user defined Pelralix folder inside UserData.
    /// </summary>
    internal static class FolderPath
    {
        public static string ApplicationFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
        }

        public static string UserFolder
        {
            get { return Path.Combine(ApplicationFolder, "UserData"); }
        }

        public static string PelralixUserDefinedFolder
        {
            get { return UserFolder + @"\Pelralix"; }
        }
    }
}
