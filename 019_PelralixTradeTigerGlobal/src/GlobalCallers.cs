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
