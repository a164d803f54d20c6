using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.Threading;
using System.Windows.Threading;
using System.Net;
using System.IO;

using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Links;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void CreateBrowserWindowPostNow(string url, string toolWndKey, string postData)
        {
            try
            {
                // The post data goes in the request body. Only the final response address, after
                // any redirects, is handed to the shell to open, so the external browser loads
                // that address without the posted body.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Method = WebLinks.PostHttp;
                webRequest.ContentType = Constants.ParaHttp;

                // The writer must be disposed so the body is flushed and the request stream closed
                // before GetResponse is called.
                using (var s = new StreamWriter(webRequest.GetRequestStream()))
                {
                    s.Write(postData);
                }

                // The response is disposed once its address has been read, which frees the
                // connection. Any failure here is logged and nothing is opened.
                using (var r = (HttpWebResponse)webRequest.GetResponse())
                {
                    Process.Start(r.ResponseUri.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogToFile("CreateWebWindowPostNow: " + ex.ToString());
            }
        }
        private void TermsAndConditions_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string branch = Constants.ReferenceNo;
                // A null reference number opens nothing. Values other than "watch" and "watchdemo"
                // also open nothing and leave the event unhandled.
                if (branch != null)
                {
                    switch (branch.ToLower())
                    {
                        case "watch":
                            // The commodity app shows its own terms page in both the live and the
                            // demo branch. Only the non-commodity demo uses the simulator terms.
                            if ((Constants.AppID == Constants.AppIDs.SKCOMMODITY))
                            {
                                WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkTermsAndConditionComm, "Terms & Conditions", WebLinks.OpenSecure);
                            }
                            else
                            {
                                WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkTermsAndCondition, "Terms & Conditions", WebLinks.OpenSecure);
                            }
                            e.Handled = true;
                            break;
                        case "watchdemo":
                            if ((Constants.AppID == Constants.AppIDs.SKCOMMODITY))
                            {
                                WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkTermsAndConditionComm, "Terms & Conditions", WebLinks.OpenSecure);
                            }
                            else
                            {
                                WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkTermsAndConditionSimulator, "Terms & Conditions", WebLinks.OpenSecure);
                            }
                            e.Handled = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogToFile(ex.ToString());
            }
        }
        private void SNSE_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkNSEBhavCopy, "", WebLinks.OpenNewWindow);

        }
        private void SBSE_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkBSEBhavCopy, "", WebLinks.OpenNewWindow);
        }
        private void SMCX_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkMCXBhavCopy(), "", WebLinks.OpenNewWindow);
        }
        private void SNCDEX_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkNCDEXBhavCopy, "", WebLinks.OpenNewWindow);
        }
        private void LMF_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkMutualFund, "MF", WebLinks.OpenSecure);
        }

        private void Funds_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The in-app fund transfer pane opens only when this check returns true and the
                // user is a registered client. In every other case the no-login page is opened
                // instead.
                if (StaticMethods.IsTerminalLocked(MainWindow.Reference))
                {
                    if (Constants.CurrentUserType == Constants.UserType.RegisteredClient)
                    {
                        if (Constants.IsGeckoBrowEnabled == true)
                        {
                            GeckoBrowser.Reference.CreateGeckoBrowserWindow(this, Links.WebLinks.LinkFundTransferWindow(StaticMethods.FundTransferQuerystringGenerator()).ToString(), "Fund Transfer", "FundTransferWindow", null);
                        }
                        else
                        {
                            BrowserWindow.Reference.CreateBrowserWindow(this, (Links.WebLinks.LinkFundTransferWindow(StaticMethods.FundTransferQuerystringGenerator())).ToString(), "Fund Transfer");
                        }
                        // This return stops the no-login page from also opening after the pane is
                        // shown.
                        return;
                    }
                }
                WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkFundTransferWithoutLogin(), "Fund Transfer", string.Empty);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Funds_Click", ex);
            }
        }

        private void TaxRpt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tax reports go no further unless this check returns true. No message is shown in
                // that case.
                if (!StaticMethods.IsTerminalLocked(MainWindow.Reference))
                    return;

                if (!StaticMethods.CheckConnection())
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = Global.StaticMethods.CustomMessageBoxShow("Please check the Connection before Navigating to Trade Reports.", MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.Close);
                    return;
                }

                // While the terminal is locked, the password prompt is shown first. The report
                // opens only if that prompt set the unlock flag.
                if (Constants.IsTerminalLocked == true)
                {
                    GeneralEvents.Reference.EnableDisablePassword(MainWindow.Reference, Global.MessageInfo.LockTaxRptSummaryInfo);
                    if (IsUnlockSucces == false)
                    {
                        return;
                    }
                    // The flag is cleared after use, so the next locked action has to be unlocked
                    // again.
                    IsUnlockSucces = false;
                }

                // Only dealers, advisors and registered clients get a report. Any other login type
                // falls through and nothing opens.
                switch (Constants.LoggedInUserType)
                {
                    case Constants.User.Dealer:
                        {

                            //Open Page
                            WebLinks.OpenLinkInNewWindow(this, WebLinksParam.LinkTaxRptByPelralix(Constants.LogInName, Constants.TaxRptEncrPassword).ToString(), "Tax Report - Pelralix", WebLinks.OpenSecure);

                        }
                        break;
                    case Constants.User.Advisor:
                        {
                            WebLinks.OpenLinkInNewWindow(this, WebLinksParam.LinkTaxRptByPelralix(StaticMethods.FundTransferQuerystringGenerator(), Constants.TaxRptSubBrokerPassword).ToString(), "Tax Report - Advisor(Sub-Broker)", "Tax Report - Pelralix", WebLinks.OpenSecure, true);
                        }
                        break;
                    // When the advance order layout is open and enabled, the report is embedded in
                    // the main window instead of opening a new one.
                    case Constants.User.RegisteredClient:
                        {
                            //Open Page
                            if (StaticMethods.IsAdvanceOrderOpened() && Constants.UserPreferences.IsAdvanceOrderEnabled)
                            {
                                StaticMethods.EmbedTaxReport(MainWindow.Reference, "Tax Report - Pelralix");
                            }
                            else
                            {
                                WebLinks.OpenLinkInNewWindow(this, WebLinksParam.LinkTaxRptByPelralix(Constants.LogInName, Constants.TaxRptEncrPassword).ToString(), "Tax Report - Pelralix", WebLinks.OpenSecure);
                            }
                        }
                        break;
                   
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FundReport_Click", ex);
            }

        }

        #region Browser Window

        #endregion

         public void LockUnLockBrowserWindow(ToolWindow browserToolWindow)
        {
            try
            {
                
                if (browserToolWindow != null)
                {
                  
                    // Panes with no content, or with content that is not a DockPanel, are left
                    // untouched.
                    if (GetToolWindowContents(browserToolWindow) != null)
                    {
                        DockPanel panel = GetToolWindowContents(browserToolWindow) as DockPanel;
                        if (panel == null)
                        {
                            return;
                        }
                        // These positional reads depend on the child order set when the pane was
                        // built. A missing or different child yields null and is skipped.
                        TextBlock txtformessage = panel.Children[0] as TextBlock;
                        WebBrowser webbrowserEMFDashBoard = panel.Children[1] as WebBrowser;
                        if (txtformessage != null)
                        {
                            // Assigning Text replaces all existing inlines, so messages added by
                            // earlier lock calls do not pile up on each call.
                            txtformessage.Text = StaticMethods.GetLoginMessage() ;
                            string htmlDisableMessage = MessageInfo.LockFundTransferInfo;
                            string htmlSessionExpireMessage = Global.MessageInfo.SessionExpireMessage;
                            txtformessage.Text = StaticMethods.GetLoginMessage();
                            // The branch order decides which message is shown. Logged off and
                            // locked together gives the session message plus an unlock link.
                            // Neither flag set enables the browser and hides the text. Logged off
                            // alone gives the session message. Locked alone gives the lock
                            // message.
                            if ((Constants.LoggedInUserInfo.IsStayLoggedOff == true && Constants.IsTerminalLocked == true))
                            {
                                if (webbrowserEMFDashBoard != null)
                                    webbrowserEMFDashBoard.IsEnabled = false;
                                
                                txtformessage.Inlines.Add(WebLinks.AddHyperLink(htmlSessionExpireMessage, Global.MessageInfo.UnlockNewTerminal, htmlDisableMessage));
                                txtformessage.Visibility = Visibility.Visible;
                            }
                            else if ((Constants.IsTerminalLocked == false && Constants.LoggedInUserInfo.IsStayLoggedOff == false))
                            {
                                if (webbrowserEMFDashBoard != null)
                                    webbrowserEMFDashBoard.IsEnabled = true;
                                txtformessage.Visibility = Visibility.Collapsed;
                            }
                            else if ((Constants.LoggedInUserInfo.IsStayLoggedOff == true))
                            {
                                if (webbrowserEMFDashBoard != null)
                                    webbrowserEMFDashBoard.IsEnabled = false;
                                txtformessage.Inlines.Add(htmlSessionExpireMessage);
                                txtformessage.Visibility = Visibility.Visible;
                            }
                            else if ((Constants.IsTerminalLocked == true))
                            {
                                if (webbrowserEMFDashBoard != null)
                                    webbrowserEMFDashBoard.IsEnabled = false;
                                txtformessage.Inlines.Add(htmlDisableMessage);
                                txtformessage.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            // A pane with no message block still gets its browser disabled while
                            // the user is logged off or the terminal is locked.
                            if (webbrowserEMFDashBoard != null)
                            {
                                if (Constants.LoggedInUserInfo.IsStayLoggedOff == true || Constants.IsTerminalLocked == true)
                                    webbrowserEMFDashBoard.IsEnabled = false;
                                else
                                    webbrowserEMFDashBoard.IsEnabled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("LockUnLockEMFDashBoardWindow :\n LINK -->", ex);

            }
        }
        public  void LockUnLockOtherBrowserWindows()
        {
            try
            {
                // A null list means there are no panes to update.
                if (LstBrowserWndwWithLockUnlock == null)
                    return;

                // The loop walks a snapshot of the list, so panes added or removed during the loop
                // do not break the enumeration.
                foreach (ToolWindow browserToolWindow in LstBrowserWndwWithLockUnlock.ToList())
                {
                    // Every pane is handled by the Gecko or WebBrowser variant, chosen by the
                    // current global setting rather than by how that pane was created.
                    if (Constants.IsGeckoBrowEnabled == true)
                    {
                        LockUnLockGeckoBrowserWindow(browserToolWindow);
                    }
                    else
                    {
                        LockUnLockBrowserWindow(browserToolWindow);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("LockUnLockOtherBrowserWindows.", ex);
            }
        }

       
        #region "WebLink Button Clicks"
        private void SENSE_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkNse, "Nse", WebLinks.OpenNewWindow);
        }
        private void SEBSE_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkBse, "Bse", WebLinks.OpenNewWindow);
        }
        private void SEMCX_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkMcx, "Mcx", WebLinks.OpenNewWindow);
        }
        private void SENSEVAR_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkNseVAR, "Nse", WebLinks.OpenNewWindow);
        }
        private void SEBSEVAR_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkBseVAR, "Bse", WebLinks.OpenNewWindow);
        }

        private void SENCDEX_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkNcdex, "Ncdex", WebLinks.OpenNewWindow);
        }
        private void NSDL_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkNsdl, "Nsdl", WebLinks.OpenNewWindow);
        }
        private void SEBI_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkSebi, "Sebi", WebLinks.OpenNewWindow);
        }
        #endregion

        #region "System Required"
       

              
        private void Announcements_Click(object sender, RoutedEventArgs e)
        {
        }
        private void SUpdationProcedure_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.SKCOMMODITY)
            {
                WebLinks.OpenLinkInNewWindow(this, WebLinks.CTUpdateProcedure, "Updation Procedure", WebLinks.OpenNewWindow);
            }
            else
            {
                WebLinks.OpenLinkInNewWindow(this, WebLinks.TTUpdateProcedure, "Updation Procedure", WebLinks.OpenNewWindow);
            }
        }


        private void CheckConnection_Click(object sender, RoutedEventArgs e)
        {
            StaticMethods.CheckConnection(StaticMethods.GetActiveWindow());

        }
        private void SOGeneral_Click(object sender, RoutedEventArgs e)
        {
        }
        private void SOVideos_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SOWhatsNews_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region "Workspace"


        #endregion

        #region "Others"
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement over the window counts as activity and resets the session count
            // to zero.
            StaticMethods.SetSessionCount(0);
        }
       
        private void ForthComing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.CurrentUserType == Constants.UserType.BackOfficeAgent)
                {
                    WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkMutualFundAdmin, WebLinks.LinkMutualFundAdminText, WebLinks.OpenNewWindow);
                    // Both branches mark the click as handled so it does not bubble to parent
                    // ribbon items.
                    e.Handled = true;
                }
                else
                {
                    WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkIPOForthcoming, WebLinks.LinkMutualFundAdminText, string.Empty);
                 
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogToFile(ex.ToString());
            }
        }

        private void LIPO_Click_1(object sender, RoutedEventArgs e)
        {
            if (Constants.CurrentUserType == Constants.UserType.BackOfficeAgent)
            {
                WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkOrderPlacementDNTPB, WebLinks.LinkOrderPlacementDNTPBText, WebLinks.OpenSecure);
            }
            else
            {
                WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkOrderPlacementDNTPBPro, WebLinks.LinkOrderPlacementDNTPBText, WebLinks.OpenSecure);

            }
            e.Handled = true;
        }
        private void SnapToExcel_Click(object sender, RoutedEventArgs e)
        {

            StaticMethods.ExternalExcelDownload(this, null, null);


            e.Handled = true;
        }

        private void cmbPBClientList_DropDownOpened(object sender, EventArgs e)
        {
            // clearing the pressed key.
            cmbPBClientList.PressedKey = string.Empty;
        }

        #endregion

       public ImageSource getimage(string path)
       {
           try
           {
               // An invalid or unreachable path throws here. The error is logged and null is
               // returned, so callers must accept a missing image.
               return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Format("{0}", path)));
           }
           catch (Exception ex)
           {
               Logger.Logger.Reference.LogToFile(ex.ToString());
           }
           return null;
       }

       private void sbPelralix_Click(object sender, RoutedEventArgs e)
       {
           WebLinks.OpenLinkInNewWindow(this, WebLinks.Home, "", WebLinks.OpenNewWindow);
           e.Handled = true;
       }


       internal void ListWorkSpaceItemsOnRibbon()
        {
            try
            {

                // The menu is cleared first, so calling this again rebuilds the list instead of
                // adding duplicates.
                mh.Items.Clear();
                // Order matters. Index 0 is tagged "System" and every later folder is tagged
                // "User".
                string[] _dirsDrives = { FoldersPath.Reference.LayoutCommonFolderPath, FoldersPath.Reference.LayoutUserDefinedFolderPath };
                for (int k = 0; k < _dirsDrives.Length; k++)
                {
                    gp = _dirsDrives[k];

                    gl = new DirectoryInfo(gp);

                    // A folder that does not exist is skipped. Files are found only directly
                    // inside it, with the .syw extension.
                    if (Directory.Exists(gp))
                    {

                        files = gl.GetFiles("*.syw");

                        foreach (FileInfo myFile in files)
                        {
                            RibbonMenuItem mnuitem = new RibbonMenuItem();
                            mnuitem.Header = "Group : " + Interlocked.Increment(ref gn);

                            if (k == 0)
                            {
                                // The tag is a source prefix, a comma, then the full file path.
                                mnuitem.Tag = "System," + myFile.FullName;
                            }
                            else
                                mnuitem.Tag = "User," + myFile.FullName;

                            // The header set at 633 is replaced here, so the menu shows the file
                            // name without its .syw extension.
                            mnuitem.Header = Path.GetFileNameWithoutExtension(myFile.FullName);
                            mnuitem.Click += new RoutedEventHandler(WkSpaceLoad);
                            int uindex = mh.Items.Add(mnuitem);
                        }
                    }
                }

                // These three items are enabled or disabled together, depending only on whether
                // any workspace file was found.
                if (mh.Items.Count > 0)
                {
                    mh.IsEnabled = true;
                    mj.IsEnabled = true;
                    mi.IsEnabled = true;
                }
                else
                {
                    mh.IsEnabled = false;
                    mj.IsEnabled = false;
                    mi.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }
            // This runs after the catch, so profile files are gathered even when listing the menu
            // failed.
            StaticMethods.GetWorkSpaceAccumulateProfileFiles();
        }
   }
}
