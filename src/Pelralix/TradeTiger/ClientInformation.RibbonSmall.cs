using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>Where this client keeps its files (MainWindow.DataLogBtn_Click opens the log folder).</summary>
    public static class ClientInformation
    {
        /// <summary>The folder of the program's log files, as App.cs names it when it opens the log streams.</summary>
        public static string LogDirectory => AppDomain.CurrentDomain.BaseDirectory + Constants.LogFileFolder;
    }
}
