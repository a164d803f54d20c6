using System.Collections.Generic;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The feedback screen's report: the XML element names it writes, the values it writes into
    /// them, and where it looks for the proxy and the compressor.
    /// </summary>
    public static class FeelItSayItConstants
    {
        public const string ContactInfo = "ContactInfo", LoginID = "LoginID", ClientID = "ClientID", Name = "Name", Mail = "Mail",
            ContactNo = "ContactNo", UserType = "UserType", BackOfficeUser = "BackOfficeUser", Comments = "Comments", Rating = "Rating",
            FeedbackType = "FeedbackType", OtherFeedbackType = "OtherFeedbackType", FeedbackCategory = "FeedbackCategory",
            LogsOrScreenShot = "LogsOrScreenShot", ScreenShot = "ScreenShot", LogsIdAttach = "LogsIdAttach", VERSIONNO = "VERSIONNO",
            COMMENTDETAILS = "COMMENTDETAILS", SYSTEM_SERIAL_NO = "SYSTEM_SERIAL_NO", PRODUCTNAME = "PRODUCTNAME",
            IsLoginUser = "IsLoginUser", ServerName = "ServerName";
        public const string YES = "YES", NO = "NO", Visible = "Visible", Hidden = "Hidden";
        public const string BuildReleasedfromAlpha = "Alpha ", BuildReleasedfrombeta = "Beta ";
        /// <summary>The category entry that asks the user to name the kind of feedback.</summary>
        public const string itDifferentProd = "Others";
        public const string InternetSettingsPath = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        public const string ProxyEnable = "ProxyEnable", ProxyEnabledValue = "1";
        public const string ServiceName = "MailService", BetaServiceName = "BetaMailService";
        public const string ScreenShotZipFile = "ScreenShot.zip";
        /// <summary>The compressor's COM class id is not known here: no class answers to it, so the
        /// screen goes on without compressing.</summary>
        public const string XceedKey = "00000000-0000-0000-0000-000000000000";
    }

    /// <summary>
    /// The kinds of feedback: the screen matches them against the checked radio button's name
    /// (rbTT, rbIsIt, rbWeb) and writes them into the report.
    /// </summary>
    public static class FeelItSayItEnum
    {
        public const string FeedBackType = "FeedBackType", isit = "IsIt", itsatTT = "rbTT", itsatWEB = "Web", itsatWEBNew = "rbWeb",
            isitNew = "IsItNew", itsatNew = "ItsAtNew";
    }

    /// <summary>
    /// The feedback screen's validation messages.
    /// </summary>
    public static class ResFeelItSayIt
    {
        public const string ERROR_STR = "Please select the feedback type.", Error1 = "Please enter your comments.",
            Error3 = "Please fill in all the details.", Error5 = "Please enter your name, contact number and mail ID.",
            Error6 = "Please enter valid details.", Error7 = "Please enter a valid mail ID.",
            Error8 = "Please enter a valid contact number.", Error9 = "Please enter your name and a valid mail ID.";
    }

    /// <summary>
    /// The categories the feedback screen offers for each kind of feedback (the checked radio
    /// button's name); the first entry asks for a choice and the last lets the user name another.
    /// </summary>
    public static class FeedbackCategories
    {
        public static List<string> GetCategories(string selection)
        {
            List<string> categories = new List<string> { "--Select Feedback Type--" };
            if (selection != null && selection.Contains(FeelItSayItEnum.isit))
            {
                categories.AddRange(new[] { "Login", "Market watch", "Orders", "Reports", "Charts" });
            }
            else
            {
                categories.AddRange(new[] { "Ease of use", "Speed", "Features", "Look and feel" });
            }
            categories.Add(FeelItSayItConstants.itDifferentProd);
            return categories;
        }
    }
}
