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
    public partial class MainWindow : Window
    {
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
