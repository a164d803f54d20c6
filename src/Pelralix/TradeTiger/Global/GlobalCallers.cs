using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The id of a logged search (DFTTTSearchLogRequest): a new one for each search.</summary>
    public static class EmsCommon
    {
        public static string GetSearchId() { return Guid.NewGuid().ToString("N"); }
    }

    /// <summary>
    /// The folders the trouble-shoot tree (FolderDetails) lists: the logged user's folder is the program's
    /// user path; the all-user data entry holds its own name, lower-cased as the tree compares it.
    /// </summary>
    public static class DirectoryCommon
    {
        public static string GetLoggedUserPath() { return Utility.GetUserPath(); }
        public static string GetAllUserPathData() { return "alluserpathdata"; }
    }

    /// <summary>The feed server SystemConfigInfo reports to (a setting; 127.0.0.1 until set).</summary>
    public static class GlobalVariables
    {
        public static string FCMFeedServerIP = "127.0.0.1";
    }
}

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The signed-in user the bulk order confirmations name: the program's UserInfo.</summary>
    public static class GlobalStore
    {
        public static Constants.UserType ActiveUserType { get { return UserInfo.UserType; } }
        public static string ActiveUserName { get { return string.Concat(UserInfo.FirstName, " ", UserInfo.LastName); } }
    }
}

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The tick query's window and grid notices, handed on to the program's events as its other notices are.</summary>
    public static partial class Utility
    {
        public static void UpdateWindowPos(object window) { GeneralEvents.Reference.A(window, "UpdateWindowPos"); }

        public static void RaiseGridMouseDrag(int state) { GeneralEvents.Reference.A("RaiseGridMouseDrag", state); }
    }
}

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The trouble-shoot tree's folders (UCTroubleShoot): the logged user's folder, a node's full path, and closing its window.</summary>
    public partial class Constants
    {
        public static string ZipFolderPath() { return SpecificUserPath; }

        public static string GetAbsouteFolderPath(FolderDetails folderDetails) { return folderDetails.FolderPath; }

        public static void CloseWindow(object window) { ((System.Windows.Window)window).Close(); }
    }
}

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The user's last log-in (dd-MM-yyyy, then the time) that the survey counts months from; empty until set.</summary>
    public static class PELRALIX
    {
        public static string LastLoginDate = string.Empty;
    }
}
