using System.IO;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The paths of the MF scheme reference file that the MF exchange's master completion (FeedServerExchanges.OnMFLMasterCompletedUpdate)
    /// loads: a folder of the program's folders and a file in it.
    /// </summary>
    internal static class IOPath
    {
        /// <summary>The folder the program keeps its scrip masters in.</summary>
        internal static string GetFolderPath(FoldersPath folders)
        {
            return folders.ScripMasterFolderPath;
        }

        /// <summary>The file's path in the folder.</summary>
        internal static string CatalogFile(string folder, string file)
        {
            return Path.Combine(folder, file);
        }
    }

    /// <summary>
    /// The names of the MF scheme reference folder and file: each is valued by its own name.
    /// </summary>
    internal static class AssetPath
    {
        internal const string Reference = "Reference";
        internal const string SkyrixReferenceFile = "SkyrixReferenceFile";
    }
}
