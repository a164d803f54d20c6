/*
 * Handlers for the main window's menu and ribbon clicks, each opening an external web page by
 * handing a link, a window title and an open mode to WebLinks.OpenLinkInNewWindow, a browser
 * window or the Gecko browser. Which link is chosen depends on global state read from Constants:
 * the application ID, the reference number, the current user type, the session connection and the
 * terminal lock state. A separate helper posts form data and opens the address the server finally
 * answers from. The rest resets the idle counter on mouse movement, forwards a snapshot click and
 * loads images from a path.
 */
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
        /// <summary>
        /// Posts postData as the request body and then hands the response's ResponseUri to
        /// Process.Start, so the page that opens is the address the response came from, which after
        /// redirects can differ from url. Any failure is logged rather than thrown to the caller.
        /// </summary>
        private void CreateBrowserWindowPostNow(string url, string toolWndKey, string postData)
        {
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Method = WebLinks.PostHttp;
                webRequest.ContentType = Constants.ParaHttp;

                // Disposing the writer closes the request stream, which must happen before
                // GetResponse so the body is complete when the request is sent.
                using (var s = new StreamWriter(webRequest.GetRequestStream()))
                {
                    s.Write(postData);
                }

                // Only the response URI is used, and the response is disposed right after the
                // launch so its connection is released.
                using (var r = (HttpWebResponse)webRequest.GetResponse())
                {
                    Process.Start(r.ResponseUri.ToString());
                }
            }
            catch (Exception ex)
            {
                // For a WebException that carries a response, that response is closed as well, so
                // a failed POST does not keep its connection open.
                Logger.Logger.Reference.LogToFile("CreateWebWindowPostNow: " + ex.ToString());
                (ex as WebException)?.Response?.Close();
            }
        }
        /// <summary>
        /// Picks the terms page from the lower-cased Constants.ReferenceNo. For example,
        /// "WatchDemo" becomes "watchdemo" and opens the simulator terms, unless the app is the
        /// commodity build, which gets the commodity terms in both cases. A null or any other
        /// reference number opens nothing and leaves e.Handled false.
        /// </summary>
        private void TermsAndConditions_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string branch = Constants.ReferenceNo;
                if (branch != null)
                {
                    switch (branch.ToLower())
                    {
                        case "watch":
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
            // The bhav copy handlers pass an empty title and open in a plain new window rather
            // than the secure mode.
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkNSEBhavCopy, "", WebLinks.OpenNewWindow);

        }
        private void SBSE_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkBSEBhavCopy, "", WebLinks.OpenNewWindow);
        }
        private void SMCX_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other exchanges, the MCX link comes from a method call, so it is built
            // again on each click.
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkMCXBhavCopy(), "", WebLinks.OpenNewWindow);
        }
        private void SNCDEX_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkNCDEXBhavCopy, "", WebLinks.OpenNewWindow);
        }
        private void LMF_Click(object sender, RoutedEventArgs e)
        {
            // The mutual fund page opens in secure mode with the title "MF".
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkMutualFund, "MF", WebLinks.OpenSecure);
        }

        /// <summary>
        /// When StaticMethods.IsTerminalLocked returns true for a registered client, the fund
        /// transfer page is opened with the query string from FundTransferQuerystringGenerator,
        /// using the Gecko browser if it is enabled and the default browser window otherwise. Every
        /// other case falls through to the page that needs no login.
        /// </summary>
        private void Funds_Click(object sender, RoutedEventArgs e)
        {
            try
            {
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
                            WebLinks.OpenBrowserWindow(this, (Links.WebLinks.LinkFundTransferWindow(StaticMethods.FundTransferQuerystringGenerator())).ToString(), "Fund Transfer", WebLinks.OpenSecure);
                        }
                        // Returning here keeps the no-login page from also opening after the
                        // query-string page.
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

        /// <summary>
        /// Runs a series of gates before opening the tax report. If StaticMethods.IsTerminalLocked
        /// returns false it exits silently, and a disconnected session shows a message and exits.
        /// If Constants.IsTerminalLocked is set, the unlock prompt must succeed first. Only then is
        /// the link chosen by user ID. Exceptions are logged under the label "FundReport_Click", so
        /// search the logs for that name.
        /// </summary>
        private void TaxRpt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!StaticMethods.IsTerminalLocked(MainWindow.Reference))
                    return;

                if (!Constants.IsTSSessionConnected)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show("Please check the Connection before Navigating to Trade Reports.", MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }

                if (Constants.IsTerminalLocked == true)
                {
                    GeneralEvents.Reference.EnableDisablePassword(MainWindow.Reference, Global.MessageInfo.LockTaxRptSummaryInfo);
                    // The unlock flag is read right after the prompt returns; if it is false,
                    // nothing opens.
                    if (IsUnlockSucces == false)
                    {
                        return;
                    }
                    // The flag is cleared after a successful unlock so the next click asks again
                    // instead of reusing this result.
                    IsUnlockSucces = false;
                }

                // User IDs that match none of the three cases fall out of the switch without
                // opening anything.
                switch (UserInfo.UserId)
                {
                    case Constants.User.Dealer:
                        {

                            //Open Page
                            WebLinks.OpenLinkInNewWindow(this, WebLinksParam.LinkTaxRptByPelralix(Constants.LogInName, Constants.TaxRptEncrPassword).ToString(), "Tax Report - Pelralix", WebLinks.OpenSecure);

                        }
                        break;
                    case Constants.User.Advisor:
                        {
                            // The advisor link is built from the fund transfer query string and
                            // the sub-broker password rather than the login name, and it goes
                            // through the overload that takes two titles and a final true
                            // argument.
                            WebLinks.OpenLinkInNewWindow(this, WebLinksParam.LinkTaxRptByPelralix(StaticMethods.FundTransferQuerystringGenerator(), Constants.TaxRptSubBrokerPassword).ToString(), "Tax Report - Advisor(Sub-Broker)", "Tax Report - Pelralix", WebLinks.OpenSecure, true);
                        }
                        break;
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


       
        #region "WebLink Button Clicks"
        /// <summary>
        /// The exchange and regulator links from here on all open in a plain new window, each
        /// titled with the short site name.
        /// </summary>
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
            // The VAR links reuse the exchange names "Nse" and "Bse" as their titles.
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
        /// <summary>
        /// The commodity build gets its own update procedure page; every other app ID gets the
        /// default one.
        /// </summary>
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
            // The connection check is entirely delegated to the client singleton.
            TradeTigerClient.Reference.CheckConnection();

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
        /// <summary>
        /// Any mouse movement over the window sets the shared idle counter back to zero.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            Constants.g_intIdleTime = 0;
        }
       
        /// <summary>
        /// Back-office agents get the mutual fund admin page in a new window. Everyone else gets
        /// the forthcoming IPO page with an empty open mode, but under the same admin title text.
        /// The click is marked handled in both branches.
        /// </summary>
        private void ForthComing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.CurrentUserType == Constants.UserType.BackOfficeAgent)
                {
                    WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkMutualFundAdmin, WebLinks.LinkMutualFundAdminText, WebLinks.OpenNewWindow);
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

        /// <summary>
        /// Both user types get the same title and secure mode; only the link differs, with the
        /// "Pro" variant going to anyone who is not a back-office agent.
        /// </summary>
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

            // The new-snapshot menu handler is reused with null sender and arguments, so it must
            // not depend on either.
            mnuItemNewSnap_Click(null, null);


            e.Handled = true;
        }

        private void cmbPBClientList_DropDownOpened(object sender, EventArgs e)
        {
            // clearing the pressed key.
            cmbPBClientList.PressedKey = string.Empty;
        }

        #endregion

       /// <summary>
       /// String.Format("{0}", path) yields path itself, or an empty string for null. The Uri
       /// constructor then throws for an empty or relative path. For example, "icons/a.png" fails,
       /// while an absolute pack or file URI loads. Any failure is logged and null is returned, so
       /// callers must handle a null image.
       /// </summary>
       public ImageSource getimage(string path)
       {
           try
           {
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
           // Opens the home page in a new window and marks the click handled so it does not bubble
           // further.
           WebLinks.OpenLinkInNewWindow(this, WebLinks.Home, "", WebLinks.OpenNewWindow);
           e.Handled = true;
       }


   }
}
