/*
 * Handles toolbar clicks in the main window: locking and unlocking the terminal, opening a "tell a
 * friend" dialog, opening a web link, and toggling an app-name column. The lock handler uses the
 * lock button's label as its state: one label means unlocked, the other means locked. It also
 * serves as the inactivity-timeout entry point, and after any branch it refreshes dependent
 * windows and reports.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {

        /// <summary>
        /// A null RoutedEventArgs means the call came from the inactivity timeout rather than a
        /// user click. Nothing happens unless the user is logged in.
        /// </summary>
        private void LockUnLock_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsLoggedIn == false)
                {
                    return;
                }
                // A null label is treated as the unlocked state, so the first use falls into the
                // lock path.
                if (btnLockUnLock.Label == null)
                {
                    btnLockUnLock.Label = Keys.LOGGEDINNAME;
                }
                if (btnLockUnLock.Label.Equals(Keys.LOGGEDINNAME))
                {
                    // The timeout lock skips the confirmation prompt and leaves
                    // Constants.IsManualLock unset, unlike the confirmed manual lock below.
                    if (e == null)
                    {
                        // Thus called when the terminal is locked being timed-out
                        Constants.IsTerminalLocked = true;
                        btnLockUnLock.Label = Keys.TERMINALLOCKED;
                        btnLockUnLock.ToolTip = FindResource("MainWindowTerminalLocked");
                        IsUnlockSucces = false;
                        MessageBoard.InsertInMessengerBoard(MessageInfo.TerminalLockDue2Inactivity);
                        Logger.Logger.Info(MessageInfo.TerminalLocked);
                    }
                    else
                    {
                        // Only a Yes answer locks. On No the label stays the same, but execution
                        // still reaches the form-disabling and report calls below.
                        if (CustomMessageBox.CustomMessageBox.Show(MessageInfo.LockAppMsg, GeneralParameters.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            Constants.IsTerminalLocked = true;
                            Constants.IsManualLock = true;
                            btnLockUnLock.Label = Keys.TERMINALLOCKED;
                            btnLockUnLock.ToolTip = FindResource("MainWindowTerminalLocked");
                            IsUnlockSucces = false;
                            MessageBoard.InsertInMessengerBoard(Pelralix.TradeTiger.Global.MessageInfo.Locked + MessageInfo.TerminalLocked);
                            Logger.Logger.Info(MessageInfo.TerminalLocked);
                        }
                    }
                }
                else if (btnLockUnLock.Label.Equals(Keys.TERMINALLOCKED))
                {
                    // This locked branch only logs and clears IsUnlockSucces. It changes neither
                    // the label nor Constants.IsTerminalLocked.
                    Logger.Logger.Info(MessageInfo.TerminalUnlocked);
                    IsUnlockSucces = false;
                }

                // These calls run after every branch, including when the state did not change.
                DisableFormsIfLocked(ToolMFBrowserWindow);
                DisableFormsIfLocked(ToolFundTransferWindow);
                DisableFormsIfLocked(toolBrowWin);

                TradeTigerClient.Reference.DisplayRptOnLockUnlock();

            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so any state changes made before the
                // failure remain in place.
                Logger.Logger.Error(ex.ToString());
            }
        }

        private void TellAFrnd_Click(object sender, RoutedEventArgs e)
        {
            TellAFriend objTellaFriend;
            if (Constants.IsLoggedIn)
            {
                // The name and e-mail are passed in only when the user info holds the PK_LEAD key.
                // Otherwise the dialog opens without them. The name parts are joined with single
                // spaces, so an empty middle name yields two adjacent spaces.
                if (UserInfo.dicUserInfo.ContainsKey(Constants.PK_LEAD))
                {
                    string name = UserInfo.FirstName + " " + UserInfo.MiddleName + " " + UserInfo.LastName;
                    objTellaFriend = new TellAFriend(name, UserInfo.EmailID);
                }
                else
                {
                    objTellaFriend = new TellAFriend();
                }
            }
            else
            {
                objTellaFriend = new TellAFriend();
            }
            SetWindowProperty(objTellaFriend, this);
            // ShowDialog is modal and blocks until the dialog closes.
            bool? bStatus = objTellaFriend.ShowDialog();
        }

        private void FaceBook_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkFacebook, string.Empty, string.Empty);
        }
        private void HideUnHide_Click(object sender, RoutedEventArgs e)
        {
            // The check state is flipped first, and the new value is then applied to the grid of
            // the market watch that last had focus.
            menuItemShowAppName.IsChecked = !menuItemShowAppName.IsChecked;
            ManageAppNameColumnVisibility(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].gridControl, menuItemShowAppName.IsChecked);
        }

    }
}
