using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Starts a program that ships beside the terminal (the admin report's end-of-day tool) with the arguments, each
        /// quoted; when the program is not there, the owner window says so, naming the link it is offered under.
        /// </summary>
        public static void OpenExternalApplication(Window owner, string[] args, string path, string link)
        {
            if (!File.Exists(path))
            {
                MessageBox.Show(owner, Path.GetFileName(path) + " is not installed (" + link + ").", Constants.AppTitle);
                return;
            }
            Process.Start(path, string.Join(" ", args.Select(arg => "\"" + arg + "\"")));
        }
    }
}
