using System.IO;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the ribbon's advanced tools and services handlers (MainWindow.rbActiveTOTP_Click, rmiAdvSamplePlans_Click
    /// and the others) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Keeps a copy of the AmiBroker folder's files (FoldersPath.AMIBROKER_PATH) in its Backup folder before the
        /// sample plans or blank templates are copied over them.
        /// </summary>
        private void BackupFiles()
        {
            string folder = FoldersPath.Reference.AMIBROKER_PATH;
            string backup = Directory.CreateDirectory(Path.Combine(folder, "Backup")).FullName;
            foreach (string file in Directory.GetFiles(folder))
                File.Copy(file, Path.Combine(backup, Path.GetFileName(file)), true);
        }

        /// <summary>
        /// Copies the files of the template folder passed as the work item state (the sample plans or blank templates
        /// folder under the AmiBroker folder) into the AmiBroker folder, over the files of the same name.
        /// </summary>
        private void CopyFiles(object state)
        {
            string source = state as string;
            if (string.IsNullOrEmpty(source) || !Directory.Exists(source))
                return;
            string folder = FoldersPath.Reference.AMIBROKER_PATH;
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
        }

        /// <summary>
        /// Opens the Ignite scanner for editing (the advanced tools' scanner Edit item), as the ribbon's own edit item does
        /// (MainWindow.MenuEdit_Click: LaunchScanner's steps, the click marked handled), but without that item's first step,
        /// the closing of the end-of-day tool windows.
        /// </summary>
        private void EditScannerToolWindow(RoutedEventArgs e)
        {
            LaunchScanner();
            e.Handled = true;
        }

        /// <summary>The portfolio ID of a market watch index (the IV scanner's watch): the index's number.</summary>
        private static string GeneratePortFolioID(int marketWatchIndex)
        {
            return marketWatchIndex.ToString();
        }

        /// <summary>
        /// Sets the feed interval of the watchlist of that portfolio ID. There is no interval request of a
        /// watchlist, so none is sent; the watch keeps the feed it has.
        /// </summary>
        private static void WatchlistDataInterval(string portfolioId)
        {
        }
    }

    /// <summary>The new services the ribbon opens (MainWindow.rmiAdvControlTraders_Click).</summary>
    public static class SuirNewServices
    {
        /// <summary>Brings up the Ignite control trades tool window of the main window, if one is docked.</summary>
        public static void OpenIgniteControlTrades(MainWindow owner)
        {
            GlobalMethods.ManageWindowState(owner, "IgniteControlTrades", true);
        }
    }

    /// <summary>
    /// The annual income upload of the ribbon (MainWindow.rbAnnualIncomeUpload_Click): made, it opens the annual income
    /// document upload page (WebLinks.AnnualIncomDocUploadLink).
    /// </summary>
    public class AnnualIncomeWindow : Window
    {
        /// <summary>Opens the upload page.</summary>
        public AnnualIncomeWindow()
        {
            WebLinks.OpenWebLink(Application.Current.MainWindow, WebLinks.AnnualIncomDocUploadLink, string.Empty, WebLinks.OpenSecure);
        }
    }

    /// <summary>
    /// The dormancy and reactivation status of the ribbon (MainWindow.rbDormanceReactivation_Click): the user's KYC
    /// indicator (DORMANT, DORMANT_REVOKE ...) and status as the log-in gave them (UserInfo.KYC_INDICATOR, KYC_STATUS).
    /// </summary>
    public class DormancyAndReactivationStatus
    {
        /// <summary>Shows the user's indicator and status in a message box.</summary>
        public void Show()
        {
            CustomMessageBox.CustomMessageBox.Show(string.Concat(UserInfo.KYC_INDICATOR, " ", UserInfo.KYC_STATUS).Trim(), Constants.TradeTiger,
                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// The MUN CKYC/KRA redirect of the ribbon (MainWindow.rbMunCKYCKRA_Click): made, it asks the CKYC/KRA link and
    /// opens it, as the client's own KYC route does (TradeTigerClient.CKYCKRAOpenLink).
    /// </summary>
    public class MunKYC
    {
        /// <summary>Asks the CKYC/KRA link and opens it (or shows why it failed).</summary>
        public MunKYC()
        {
            TradeTigerClient.Reference.CKYCKRAOpenLink();
        }

        /// <summary>The window that owns the redirect.</summary>
        public Window Owner { get; set; }
    }
}
