/*
 * Runs the instant-messenger login window. The user picks one service by check box and enters
 * credentials. btnLogin_Click validates them, can save them to a per-login file through
 * CompressLogin and SaveConfiguration, and queues LoginRequest objects on the owning Messenger's
 * QLogin queue. The window shares state with its owner through frmOwner.dicLoginIM, a dictionary
 * keyed by service tag ("msn", "yah", "jab"). Each LoginCompress entry holds credentials and the
 * IsLoging flag, which drives the login button and the loading animations. frmOwner is assigned
 * only in Window_Loaded, so handlers that read dicLoginIM depend on the window having loaded with
 * a Messenger owner. Most methods catch their own exceptions and pass the text to OnRaiseError
 * instead of throwing.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Microsoft.Win32;

using Pelralix.Chat;
using Pelralix.TradeTiger.Global;
using Pelralix.AllInOneMessenger;
using Pelralix.Messenger.Properties;
using MessageBox = System.Windows.MessageBox;
using System.Threading;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Interaction logic for WndIMLogin.xaml
    /// </summary>
    public partial class WndIMLogin : Window
    {
        /// <summary>
        /// Raised at the end of a successful btnLogin_Click pass, after the login requests are
        /// queued and the login button is disabled.
        /// </summary>
        public delegate void OnLoginHandler();
        public event OnLoginHandler OnLogin;

        public delegate void OnLoginClickHandler(string userID, string password, string mode, string im);
        public event OnLoginClickHandler OnLoginClick;

        /// <summary>
        /// Raised by btnLogOut_Click with the user ID taken from the last word of txtLoginText and
        /// the current serviceName.
        /// </summary>
        public delegate void OnLogOutClickHandler(string userID,string im);
        public event OnLogOutClickHandler OnLogOutClick;

        /// <summary>
        /// Raised by btCancel_Click just before the window closes, after every IsLoging flag has
        /// been cleared.
        /// </summary>
        public delegate void OnCloseHandler();
        public event OnCloseHandler OnLoginWindowClose;

        /// <summary>
        /// Receives the message and stack trace of exceptions caught in this window; with no
        /// subscriber the text is dropped.
        /// </summary>
        public delegate void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;

        /// <summary>
        /// WindowInteropHelper.Handle is IntPtr.Zero before the native window exists and after it
        /// is destroyed, so a window that was never shown also counts as disposed here.
        /// </summary>
        public static bool IsDisposed(Window window)
        {
            return new WindowInteropHelper(window).Handle == IntPtr.Zero;
        }

        /// <summary>
        /// Write-only switch: assigning true closes the window, and assigning false does nothing.
        /// </summary>
        public bool CloseWindow
        {
            set
            {
                if (value) Close();
            }
        }

        /// <summary>
        /// Current selection code: 1 for "yah", 2 for "msn", 3 for "jab". CheckBox_Unchecked reads
        /// it to re-check the selected box. SelectMessenger sets it before unchecking the other
        /// boxes.
        /// </summary>
        private short MsgrClicked = 0;
        /// <summary>
        /// The owning Messenger window, cast from Owner in Window_Loaded; it holds dicLoginIM and
        /// QLogin.
        /// </summary>
        Messenger frmOwner = null;
        /// <summary>
        /// Per-login save folder (AppPath\Messenger\&lt;UserInfo.LoginID&gt;) filled by
        /// CompressLogin and read by SaveConfiguration; CompressLogin2 and SaveConfiguration2 build
        /// their own local copy.
        /// </summary>
        private string saveFolder = string.Empty;
        /// <summary>
        /// Flash control shown in imgYah; StopIMFlash sets it to null and PlayFlash creates a fresh
        /// one when it finds null.
        /// </summary>
        FlashAxControl Yahplayer = new FlashAxControl();

   
        public WndIMLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chosen service tag. The caller can set it before showing the window so that
        /// Window_Loaded preselects a service. SelectMessenger updates it on each check box change,
        /// and the login and logout handlers use it.
        /// </summary>
        string serviceName;
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }
        /// <summary>
        /// Set when login is refused because of the proxy check; Window_Closing reads it to open
        /// the connection preference dialog.
        /// </summary>
        bool openConnPref = false;

        /// <summary>
        /// Handles a login in three stages: a proxy check that can abort and redirect to settings,
        /// a loop over the remember panel that queues logins for every checked service, and a
        /// fallback that queues the selected service from the text boxes when the loop did not.
        /// </summary>
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    // CreateSubKey opens the current user's Internet Settings key, or creates it
                    // when it is missing, so the ProxyEnable value can be read.
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\\Internet Settings"))
                    {
                    if(key.GetValue("ProxyEnable")!=null)
                    {
                        // A ProxyEnable value of "1" means a system proxy is on. If the messenger
                        // connection is also set to direct connect, the user is told to configure
                        // settings. The window then hides and closes with openConnPref set, so
                        // Window_Closing opens the preference dialog.
                        if(key.GetValue("ProxyEnable").ToString() == "1")
                        {
                            if (Pelralix.TradeTiger.Global.MessengerConnection.GetRef().IsDirectConnect)
                            {
                                MessageBox.Show(this, "Please configure the Internet Connection settings.", "Pelralix Messenger", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                                openConnPref = true;
                                this.Hide();
                                this.Close();
                                return;
                            }
                        }
                    }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the proxy check is reported and the login continues.
                    RaiseError("btnLogin_Click 1" + ex.Message + "-->" + ex.StackTrace);
                }
                // Becomes true when the selected service was queued inside the loop, so the
                // fallback block below does not queue it a second time.
                bool isFromCheckBox = false;
                // Each child of stackPRemember is expected to be a CheckBox whose Tag is a service
                // code. A child that is not a CheckBox fails the cast and is reported by the inner
                // catch without stopping the loop.
                foreach (UIElement element in stackPRemember.Children)
                {
                    try
                    {
                        CheckBox rad = (CheckBox)element;
                        if (rad.IsChecked == true)
                        {
                            // Services that already have a session in ServiceData are skipped.
                            if (ServiceData.Reference.IsServiceExists(rad.Tag.ToString())) continue;
                            if (frmOwner.dicLoginIM.ContainsKey(rad.Tag.ToString()))
                            {
                                // The service shown at the top takes its credentials from the text
                                // boxes. Other checked services log in with what is stored in
                                // dicLoginIM.
                                if (GetCheckedMessenger() == rad.Tag.ToString())
                                {
                                    if (!ValidateControl()) continue;
                                    frmOwner.dicLoginIM[rad.Tag.ToString()].IsLoging = true;
                                    CompressLogin(rad.Tag.ToString());
                                    string userName = string.Empty;
                                    if (rad.Tag.ToString() == "jab") userName = txtUserName.Text + "@gmail.com";
                                    else userName = txtUserName.Text;

                                    // VisibleStatus is "invisible" when the invisible-mode box is
                                    // checked, otherwise "visible".
                                    frmOwner.QLogin.Enqueue(new LoginRequest() { UserName = userName, Password = txtPassword.Password, VisibleStatus = chkLogininvisiblemode.IsChecked.Value ? "invisible" : "visible",IM=rad.Tag.ToString() });
                                    isFromCheckBox = true;
                                }
                                else
                                {
                                    // A stored entry that fails ValidateControl2 shows its message
                                    // and is skipped; the other checked services are still
                                    // processed.
                                    if (!ValidateControl2(rad.Tag.ToString())) continue;
                                    frmOwner.dicLoginIM[rad.Tag.ToString()].IsLoging = true;
                                    CompressLogin2(rad.Tag.ToString());
                                    string userName = string.Empty;
                                    if (rad.Tag.ToString() == "jab") userName = frmOwner.dicLoginIM[rad.Tag.ToString()].UserName + "@gmail.com";
                                    else userName = frmOwner.dicLoginIM[rad.Tag.ToString()].UserName;

                                    // The stored IsVisible flag picks the status, so a remembered
                                    // invisible login stays invisible.
                                    frmOwner.QLogin.Enqueue(new LoginRequest()
                                    {
                                        UserName = userName,
                                        Password = frmOwner.dicLoginIM[rad.Tag.ToString()].Password,
                                        VisibleStatus = frmOwner.dicLoginIM[rad.Tag.ToString()].IsVisible ? "invisible" : "visible",
                                        IM = rad.Tag.ToString()
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception for one check box is reported, and the loop moves on to the
                        // next element.
                        RaiseError("btnLogin_Click [F]:" + ex.Message + "-->" + ex.StackTrace);
                    }
                }

                // Reached when the selected service was not queued by the loop, for example when
                // its remember box is unchecked or it has no dictionary entry yet.
                if (!isFromCheckBox)
                {
                    if (!ValidateControl()) return;
                    string loginType = GetCheckedMessenger();
                    string userName = string.Empty;
                    if (loginType == "jab") userName = txtUserName.Text + "@gmail.com";
                    else userName = txtUserName.Text;
                    CompressLogin(loginType);
                    // A new entry stores the bare user name and the typed password. An existing
                    // entry only has IsLoging set, because CompressLogin may already have replaced
                    // it.
                    if (!frmOwner.dicLoginIM.ContainsKey(loginType)) frmOwner.dicLoginIM.Add(loginType, new LoginCompress() { UserName = txtUserName.Text, Password = txtPassword.Password, IsRemember = chkRememberLoginPass.IsChecked.Value, IsLoginAuto = chkLoginautomatically.IsChecked.Value, IsVisible = chkLogininvisiblemode.IsChecked.Value, IsLoging = true });
                    else frmOwner.dicLoginIM[loginType].IsLoging = true;
                    frmOwner.QLogin.Enqueue(new LoginRequest() { UserName = userName, Password = txtPassword.Password, VisibleStatus = chkLogininvisiblemode.IsChecked.Value ? "invisible" : "visible",IM=loginType });
                }
                // Refreshes the login or logout grid; since IsLoging is now true, VisibleGIF also
                // starts the loading animation for the service.
                ShowLayOut(serviceName);
                // With the button disabled, Window_PreviewKeyDown ignores Enter. SelectMessenger
                // re-enables the button from IsLoging when the service is selected again.
                btnLogin.IsEnabled = false;
                if (OnLogin != null) OnLogin();
            }
            catch (Exception ex)
            {
                RaiseError("btnLogin_Click" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Plays a login or offline Flash animation for "yah" only; other codes fall through the
        /// switch and do nothing. A missing .swf file is skipped silently, and a null im throws
        /// inside the try and is reported.
        /// </summary>
        public void PlayIMFlash(bool isLogin, string im)
        {
            try
            {
                switch (im.ToLower())
                {
                    case "yah":
                        if (isLogin)
                        {
                            if (System.IO.File.Exists(Constants.AppPath + "\\03_yahLogin.swf")) PlayFlash(im, Constants.AppPath + "\\03_yahLogin.swf");
                        }
                        else
                        {
                            if (System.IO.File.Exists(Constants.AppPath + "\\01_yahoffline.swf")) PlayFlash(im, Constants.AppPath + "\\01_yahoffline.swf");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                RaiseError("btnLogin_Click" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Acts on the remember setting for the service selected at the top. When the box is
        /// checked it saves the credentials to disk and replaces the dictionary entry. Otherwise it
        /// deletes any file saved earlier for the typed user name.
        /// </summary>
        private void CompressLogin(string imCode)
        {
            try
            {
                string saveRootFolder = Path.Combine(Constants.AppPath, "Messenger");
                // Stored in the field because SaveConfiguration, called below, builds its path
                // from saveFolder.
                this.saveFolder = Path.Combine(saveRootFolder, UserInfo.LoginID);

                if (chkRememberLoginPass.IsChecked == true)
                {
                    if (!Directory.Exists(saveFolder)) Directory.CreateDirectory(saveFolder);
                    LoginCompress lc = new LoginCompress();
                    CXceed x = new CXceed();
                    lc.UserName = txtUserName.Text;
                    // The file copy holds the password after x.Compress and then
                    // CXceed.ProtectForUser. The dictionary entry written below keeps the password
                    // as typed, which is what LoginRequest sends.
                    lc.Password = CXceed.ProtectForUser(x.Compress(txtPassword.Password));
                    lc.IsLoginAuto = chkLoginautomatically.IsChecked.Value;
                    lc.IsRemember = chkRememberLoginPass.IsChecked.Value;
                    string lType = GetCheckedMessenger();
                    // The whole entry is replaced, so all flags are reset from the current check
                    // boxes and IsLoging is set true.
                    if (frmOwner.dicLoginIM.ContainsKey(lType))
                        frmOwner.dicLoginIM[lType] = new LoginCompress() { UserName = txtUserName.Text, Password = txtPassword.Password, IsRemember = chkRememberLoginPass.IsChecked.Value, IsLoginAuto = chkLoginautomatically.IsChecked.Value, IsVisible=chkLogininvisiblemode.IsChecked.Value, IsLoging = true };
                    else
                        frmOwner.dicLoginIM.Add(lType, new LoginCompress() { UserName = txtUserName.Text, Password = txtPassword.Password, IsRemember = chkRememberLoginPass.IsChecked.Value, IsLoginAuto = chkLoginautomatically.IsChecked.Value, IsVisible = chkLogininvisiblemode.IsChecked.Value, IsLoging = true });
                    
                    this.SaveConfiguration(lc);
                }
                else
                {
                    string lType = GetCheckedMessenger();
                    if(frmOwner.dicLoginIM.ContainsKey(imCode))
                    {
                        string im = lType;
                        string fileName = string.Empty;

                        if (lType == "jab") fileName = Path.Combine(saveFolder, txtUserName.Text.Trim() + "@gmail.com_" + im);
                        else fileName = Path.Combine(saveFolder, txtUserName.Text.Trim() + "_" + im);

                        if (File.Exists(fileName)) File.Delete(fileName); 
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("CompressLogin: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Counterpart of CompressLogin for a service that is not selected at the top. Every value
        /// comes from the dicLoginIM entry for imCode, and its IsRemember flag decides between
        /// saving and deleting.
        /// </summary>
        private void CompressLogin2(string imCode)
        {
            try
            {
                string saveRootFolder = Path.Combine(Constants.AppPath, "Messenger");
                string saveFolder = Path.Combine(saveRootFolder, UserInfo.LoginID);

                // The indexer throws KeyNotFoundException when imCode has no entry; the catch
                // reports it and nothing is saved or deleted.
                if (frmOwner.dicLoginIM[imCode].IsRemember)
                {
                    if (!Directory.Exists(saveFolder)) Directory.CreateDirectory(saveFolder);
                    LoginCompress lc = new LoginCompress();
                    CXceed x = new CXceed();
                    lc.UserName = frmOwner.dicLoginIM[imCode].UserName;
                    lc.Password = CXceed.ProtectForUser(x.Compress(frmOwner.dicLoginIM[imCode].Password));
                    lc.IsLoginAuto = frmOwner.dicLoginIM[imCode].IsLoginAuto;
                    lc.IsRemember = frmOwner.dicLoginIM[imCode].IsRemember;
                    this.SaveConfiguration2(imCode, lc);
                }
                else
                {
                    if (frmOwner.dicLoginIM.ContainsKey(imCode))
                    {
                        string im = imCode;
                        string fileName = string.Empty;

                        if (imCode == "jab") fileName = Path.Combine(saveFolder, frmOwner.dicLoginIM[imCode].UserName + "@gmail.com_" + im);
                        else fileName = Path.Combine(saveFolder, frmOwner.dicLoginIM[imCode].UserName + "_" + im);

                        if (File.Exists(fileName)) File.Delete(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseError("CompressLogin: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the Tag of the first checked item in tbMain, or an empty string when none is
        /// checked. An item that is not a CheckBox, or whose IsChecked is null, throws inside the
        /// loop and is reported and skipped.
        /// </summary>
        private string GetCheckedMessenger()
        {
            string IM = string.Empty;
            foreach (Control element in tbMain.Items)
            {
                try
                {
                    CheckBox rad = (CheckBox)element;
                    if (rad.IsChecked.Value)
                    {
                        IM = rad.Tag.ToString();
                        break;
                    }
                }
                catch (Exception ex)
                {
                    RaiseError("GetCheckedMessenger" + ex.Message + "-->" + ex.StackTrace);
                }
            }
            return IM;
        }

        /// <summary>
        /// Serializes lc with BinaryFormatter into saveFolder. The file name comes from the trimmed
        /// user name and the first checked box, tested in the order MSN, GTalk, Yahoo.
        /// </summary>
        public void SaveConfiguration(LoginCompress lc)
        {
            FileStream fs = null;
            string fName = string.Empty;
            try
            {
                if (chkMSN.IsChecked == true) fName = txtUserName.Text.Trim() + "_msn";
                else if (chkGTalk.IsChecked == true) fName = txtUserName.Text.Trim() + "@gmail.com_jab";
                else if (chkYahoo.IsChecked == true) fName = txtUserName.Text.Trim() + "_yah";

                // FileMode.Create overwrites an existing file of the same name, so saving again
                // for the same user and service replaces the old entry.
                fs = new FileStream(Path.Combine(saveFolder,fName), FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, lc);
             }
            catch (Exception ex)
            {
                RaiseError("SaveConfiguration" + ex.Message + "-->" + ex.StackTrace);
            }
            finally
            {
                // The stream is closed even when serialization throws.
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Same as SaveConfiguration, except that the service comes from IM instead of the check
        /// boxes and the folder is rebuilt from UserInfo.LoginID.
        /// </summary>
        public void SaveConfiguration2(string IM, LoginCompress lc)
        {
            FileStream fs = null;
            string saveRootFolder = Path.Combine(Constants.AppPath, "Messenger");
            string saveFolder = Path.Combine(saveRootFolder, UserInfo.LoginID);
            string fName = string.Empty;
            try
            {
               fName = lc.UserName + (IM.ToLower() == "jab" ? "@gmail.com" : "") + "_" + IM.ToLower();

                fs = new FileStream(Path.Combine(saveFolder, fName), FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, lc);
            }
            catch (Exception ex)
            {
                RaiseError("SaveConfiguration" + ex.Message + "-->" + ex.StackTrace);
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread the work is queued with BeginInvoke at
        /// Render priority and the caller does not wait. On the UI thread it runs at once. In both
        /// cases VisibleGIF2 clears the loading visuals.
        /// </summary>
        public void SetFocusForControl(System.Windows.Controls.PasswordBox control, string im)
        {
            if (!this.Dispatcher.Thread.Equals(Thread.CurrentThread))
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new ThreadStart(delegate
                {
                    control.Focus();
                    control.SelectAll();
                    VisibleGIF2(im);
                }));
            }
            else
            {
                control.Focus();
                control.SelectAll();
                VisibleGIF2(im);
            }
        }

        /// <summary>
        /// TextBox overload with the same threading rule: queued without waiting from other
        /// threads, run directly on the UI thread.
        /// </summary>
        public void SetFocusForControl(System.Windows.Controls.TextBox control, string im)
        {
            if (!this.Dispatcher.Thread.Equals(Thread.CurrentThread))
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new ThreadStart(delegate
                {
                    control.Focus();
                    control.SelectAll();
                    VisibleGIF2(im);
                }));
            }
            else
            {
                control.Focus();
                control.SelectAll();
                VisibleGIF2(im);
            }
        }

        /// <summary>
        /// Checks the text boxes in a fixed order: blank user name, then blank password, then
        /// address format. The first failure shows one message, focuses the offending box and
        /// returns false. Trim means a name or password of only spaces counts as blank.
        /// </summary>
        private bool ValidateControl()
        {
            bool isReturn = true;
            try
            {
                if (txtUserName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "Please enter the User Name", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtUserName.Focus();
                    isReturn = false;
                }
                else if (txtPassword.Password.Trim().Length == 0)
                {
                    MessageBox.Show(this, "Please enter the password", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtPassword.Focus();
                    isReturn = false;
                }
                else if (!IsValidEmailAddress(txtUserName.Text.Trim()))
                {
                    MessageBox.Show(this, "Please enter the valid mail address", "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtUserName.Focus();
                    isReturn = false;
                }
            }
            catch (Exception ex)
            {
                RaiseError("ValidateControl: " + ex.Message + "-->" + ex.StackTrace);
            }
            return isReturn;
        }

        /// <summary>
        /// Checks a stored entry instead of the text boxes. A null or empty name or password fails.
        /// The password is not trimmed, so spaces alone pass. The format check goes through the
        /// static IsValidEmailAddress with the service code. An exception, such as a missing key,
        /// is reported and the method still returns true.
        /// </summary>
        private bool ValidateControl2(string im)
        {
            bool isReturn = true;
            try
            {
                if (frmOwner.dicLoginIM[im].UserName == null || frmOwner.dicLoginIM[im].UserName.Length == 0)
                {
                    MessageBox.Show(this, "Please enter the User Name - " + TradeTiger.Global.Utility.GetIMFullName(im), "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Error);
                    isReturn = false;
                }
                else if (frmOwner.dicLoginIM[im].Password == null || frmOwner.dicLoginIM[im].Password.Length == 0)
                {
                    MessageBox.Show(this, "Please enter the password - " + TradeTiger.Global.Utility.GetIMFullName(im), "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Error);
                    isReturn = false;
                }
                else if (!IsValidEmailAddress(frmOwner.dicLoginIM[im].UserName,im))
                {
                    MessageBox.Show(this, "Please enter the valid mail address - " + TradeTiger.Global.Utility.GetIMFullName(im), "Pelralix Messenger", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtUserName.Focus();
                    isReturn = false;
                }
            }
            catch (Exception ex)
            {
                RaiseError("ValidateControl: " + ex.Message + "-->" + ex.StackTrace);
            }
            return isReturn;
        }

        /// <summary>
        /// Instance check keyed by the check boxes: when the Yahoo or GTalk box is checked, any
        /// name passes without a format test.
        /// </summary>
        public bool IsValidEmailAddress(string sEmail)
        {
            if (((bool)chkYahoo.IsChecked) || ((bool)chkGTalk.IsChecked)) return true;
            if (sEmail == null) return false;
            return Regex.IsMatch(sEmail, "^[-a-zA-Z0-9][-.a-zA-Z0-9]*@[-.a-zA-Z0-9]+\r\n(\\.[-.a-zA-Z0-9]+)*\\.(com|edu|info|gov|int|mil|net|org|biz|name|museum|coop|aero|pro|[a-zA-Z]{2})$", RegexOptions.IgnorePatternWhitespace);

        }

        /// <summary>
        /// Static check keyed by the code, case-insensitive: "yah" and "jab" pass without a format
        /// test. A null im throws on ToLower.
        /// </summary>
        public static bool IsValidEmailAddress(string sEmail, string im)
        {
            if (im.ToLower() == "yah" || im.ToLower() == "jab") return true;
            if (sEmail == null) return false;
            return Regex.IsMatch(sEmail, "^[-a-zA-Z0-9][-.a-zA-Z0-9]*@[-.a-zA-Z0-9]+\r\n(\\.[-.a-zA-Z0-9]+)*\\.(com|edu|info|gov|int|mil|net|org|biz|name|museum|coop|aero|pro|[a-zA-Z]{2})$", RegexOptions.IgnorePatternWhitespace);

        }

        /// <summary>
        /// Clears IsLoging on every dictionary entry so reopening the window shows no loading state
        /// and re-enables login. Requests already queued on QLogin are left in place.
        /// </summary>
        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            foreach (var lc in frmOwner.dicLoginIM.Values)
            {
                if(lc.IsLoging) lc.IsLoging = false;
            }

            if (OnLoginWindowClose != null) OnLoginWindowClose();
            this.Close();
        }

        private void btnLogOut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ShowLayOut writes "... as user <LoginName>", so the text after the last space is
                // the login name; "... as user user1" sends "user1". If the text has no space,
                // LastIndexOf returns -1 and the whole trimmed text is used.
                if (OnLogOutClick != null) OnLogOutClick(txtLoginText.Text.Trim().Substring(txtLoginText.Text.Trim().LastIndexOf(' ') + 1), serviceName);
                ShowLayOut(serviceName);
                EnableCheckBox(false, serviceName);
            }
            catch (Exception ex)
            {
                RaiseError("btnLogOut_Click" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Every service check box routes here; the sender is cast and handed to SelectMessenger.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox rd = (CheckBox)sender;
                SelectMessenger(rd);
            }
            catch (Exception ex)
            {
                RaiseError("CheckBox_Checked" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// chkGTalk is still null while InitializeComponent runs and markup can raise Checked, so
        /// the early return keeps the method away from controls that are not yet connected.
        /// </summary>
        private void SelectMessenger(CheckBox chk)
        {
            if (chkGTalk == null)
            {
                return;
            }
            try
            {
                // A service seen for the first time gets an empty entry so that DataContext and
                // later lookups find one; the login button is enabled unless that service already
                // has a login in progress.
                if (!frmOwner.dicLoginIM.ContainsKey(chk.Tag.ToString()))
                {
                    frmOwner.dicLoginIM.Add(chk.Tag.ToString(), new LoginCompress());
                    btnLogin.IsEnabled = true;
                }
                else
                {
                    btnLogin.IsEnabled = !frmOwner.dicLoginIM[chk.Tag.ToString()].IsLoging;
                }
                // The window's DataContext becomes the selected service's LoginCompress entry.
                this.DataContext = frmOwner.dicLoginIM[chk.Tag.ToString()];
                string imagepath = string.Empty;
                imgGif.Visibility = Visibility.Hidden;
                // Switches on the control's Name, not its Tag. MsgrClicked is set before the other
                // boxes are unchecked, so their CheckBox_Unchecked calls see a different code and
                // do not check themselves again. Example: checking MSN sets 2, then unchecking
                // Yahoo finds 2 and not 1.
                switch (chk.Name.ToLower())
                {
                    case "chkmsn":
                        MsgrClicked = 2;
                        imagepath = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/{0}", "03msn_big.png");
                        ShowLayOut("msn");
                        chkGTalk.IsChecked = false;
                        chkYahoo.IsChecked = false;
                        serviceName = "msn";
                        break;
                    case "chkyahoo":
                        MsgrClicked = 1;
                        imagepath = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/{0}", "02yahoo_big.png");
                        ShowLayOut("yah");
                        chkGTalk.IsChecked = false;
                        chkMSN.IsChecked = false;
                        serviceName = "yah";
                        break;
                    case "chkgtalk":
                        MsgrClicked = 3;
                        imagepath = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/{0}", "01gtlak_big.png");
                        ShowLayOut("jab");
                        chkMSN.IsChecked = false;
                        chkYahoo.IsChecked = false;
                        serviceName = "jab";
                        break;
                    // This case maps to "jab" and leaves MsgrClicked and the images unchanged.
                    case "chkaol":
                        ShowLayOut("jab");
                        chkMSN.IsChecked = false;
                        chkGTalk.IsChecked = false;
                        chkYahoo.IsChecked = false;
                        serviceName = "jab";
                        break;
                }
                // The service images change only when one of the cases set a path.
                if (!string.IsNullOrEmpty(imagepath)) imgService.Source = new BitmapImage(new Uri(imagepath));
                if (!string.IsNullOrEmpty(imagepath)) imgService2.Source = new BitmapImage(new Uri(imagepath));
            }
            catch (Exception ex)
            {
                RaiseError("SelectMessenger" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows the logout grid with the current login name when ServiceData has a session for im,
        /// otherwise the login grid, then updates the animations for im.
        /// </summary>
        private void ShowLayOut(string im)
        {
            try
            {
                if (ServiceData.Reference.IsServiceExists(im))
                {
                    txtLoginText.Text = "You are currently Logged In to " + AllInOneMessenger.Utility.GetIMFullName(im) + " as user " + ServiceData.Reference.GetService(im).LoginName;
                    grdLogin.Visibility = Visibility.Hidden;
                    grdLogout.Visibility = Visibility.Visible;
                }
                else
                {
                    grdLogin.Visibility = Visibility.Visible;
                    grdLogout.Visibility = Visibility.Hidden;
                }
                VisibleGIF(im);
            }
            catch (Exception ex)
            {
                RaiseError("ShowLayOut: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the service visuals from the dictionary entry. "yah" swaps the static image for the
        /// Flash panel and plays the login or offline clip by IsLoging. "msn" and "jab" show their
        /// loading GIF while logging in. A missing key throws and is reported.
        /// </summary>
        private void VisibleGIF(string im)
        {
            try
            {
                imgGif.Visibility = Visibility.Hidden;
                if (im.ToString() == "yah")
                {
                    imgYah.Visibility = Visibility.Visible;
                    imgService.Visibility = Visibility.Hidden;
                    PlayIMFlash(frmOwner.dicLoginIM[im].IsLoging, im);
                }
                else
                {
                    imgYah.Visibility = Visibility.Hidden;
                    imgService.Visibility = Visibility.Visible;
                }
                if (im.ToString() == "msn")
                {
                    if (frmOwner.dicLoginIM[im.ToString()].IsLoging)
                    {
                        imgGif.Visibility = Visibility.Visible;
                        imgGif.GIFSource = "MsnLoading.gif";
                    }
                    Grid.SetRow(imgService, 0);
                }
                else if (im.ToString() == "jab")
                {
                    if (frmOwner.dicLoginIM[im.ToString()].IsLoging)
                    {
                        imgGif.Visibility = Visibility.Visible;
                        // While GTalk is logging in, the service image moves to grid row 2; in
                        // every other case below it goes back to row 0.
                        Grid.SetRow(imgService, 2);
                        imgGif.GIFSource = "GTalkLoading.gif";
                    }
                    else Grid.SetRow(imgService, 0);
                }
            }
            catch (Exception ex)
            {
                RaiseError("VisibleGIF: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Undoes VisibleGIF's loading state: hides the GIF, swaps the Flash panel back to the
        /// static image for "yah", and returns the image to row 0 for "msn" and "jab".
        /// </summary>
        private void VisibleGIF2(string im)
        {
            try
            {
                imgGif.Visibility = Visibility.Hidden;
                if (im.ToString() == "yah")
                {
                    imgYah.Visibility = Visibility.Hidden;
                    imgService.Visibility = Visibility.Visible;
                }
                else if (im.ToString() == "msn")
                {
                    Grid.SetRow(imgService, 0);
                }
                else if (im.ToString() == "jab")
                {
                    Grid.SetRow(imgService, 0);
                }
            }
            catch (Exception ex)
            {
                RaiseError("VisibleGIF: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets IsEnabled to true on the first remember-panel box whose Tag matches im, ignoring
        /// case. Exceptions, including a failed cast, are swallowed without a report.
        /// </summary>
        private void EnableCheckBox(bool IsEnable, string im)
        {
            try
            {
                foreach (UIElement element in stackPRemember.Children)
                {
                    CheckBox rd = (CheckBox)element;
                    if (rd.Tag.ToString().ToLower() == im.ToLower())
                    {
                        rd.IsEnabled = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs once the window is loaded. It binds frmOwner, preselects the service named by
        /// serviceName, then enables each remember-panel box only when its service has a stored
        /// non-blank user name and no active session.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Must come first: SelectMessenger and the loop below read frmOwner.dicLoginIM. An
                // owner that is not a Messenger throws InvalidCastException, which is reported.
                frmOwner = (Messenger)Owner;
                string imagepath = string.Empty;
                switch (serviceName)
                {
                    case "yah":
                        MsgrClicked = 1;
                        imagepath = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/{0}", "02yahoo_big.png");
                        chkYahoo.IsChecked = true;
                        SelectMessenger(chkYahoo);
                        break;
                    case "jab":
                        MsgrClicked = 3;
                        imagepath = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/{0}", "01gtlak_big.png");
                        chkGTalk.IsChecked = true;
                        SelectMessenger(chkGTalk);
                        break;
                    case "msn":
                        MsgrClicked = 2;
                        imagepath = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/{0}", "03msn_big.png");
                        chkMSN.IsChecked = true;
                        SelectMessenger(chkMSN);
                        break;
                }
                if (!string.IsNullOrEmpty(imagepath)) imgService.Source = new BitmapImage(new Uri(imagepath));
                if (!string.IsNullOrEmpty(imagepath)) imgService2.Source = new BitmapImage(new Uri(imagepath));
                foreach (UIElement element in stackPRemember.Children)
                {
                    CheckBox rd = (CheckBox)element;
                    if (frmOwner.dicLoginIM.ContainsKey(rd.Tag.ToString()))
                    {
                        if (frmOwner.dicLoginIM[rd.Tag.ToString()].UserName == null || frmOwner.dicLoginIM[rd.Tag.ToString()].UserName.Trim().Length == 0) rd.IsEnabled = false;
                        else rd.IsEnabled = true;
                    }
                    else rd.IsEnabled = false;
                    // A service that is already logged in keeps its box disabled even when it has
                    // a stored name.
                    if (ServiceData.Reference.IsServiceExists(rd.Tag.ToString())) rd.IsEnabled = false;
                }
                txtUserName.Focus();
            }
            catch (Exception ex)
            {
                RaiseError("Window_Loaded" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Central error sink: forwards the text to OnRaiseError subscribers, if any.
        /// </summary>
        private void RaiseError(string message)
        {
            if (OnRaiseError != null) OnRaiseError(message);
        }



        private void txtUserName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (chkYahoo.IsChecked == true)
                {
                    if (e.Key == Key.D2 && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                        e.Handled = true;
                }
                else if (chkGTalk.IsChecked == true)
                {
                    if (e.Key == Key.D2 && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                        e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                RaiseError("txtUserName_PreviewKeyDown" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Selects the whole user name on focus so typing replaces it.
        /// </summary>
        private void txtUserName_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                txtUserName.Focus();
                txtUserName.SelectAll();
            }
            catch (Exception ex)
            {
                RaiseError("txtUserName_GotFocus" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void txtUserName_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A mouse click can place the caret after focus has arrived, so the selection is
            // applied again on MouseUp.
            txtUserName_GotFocus(null, null);
        }

        /// <summary>
        /// Selects the whole password on focus so typing replaces it.
        /// </summary>
        private void txtPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                txtPassword.Focus();
                txtPassword.SelectAll();
            }
            catch (Exception ex)
            {
                RaiseError("txtPassword_GotFocus" + ex.Message + "-->" + ex.StackTrace);
            }
        }



        /// <summary>
        /// Stops the user from clearing the selected service. If the unchecked box is the one
        /// MsgrClicked points to, it is checked again, which raises Checked and reruns
        /// SelectMessenger.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (chkGTalk == null)
            {
                return;
            }
            try
            {
                CheckBox chk = (CheckBox)sender;
                switch (chk.Name.ToLower())
                {
                    case "chkmsn":
                        if (MsgrClicked == 2)
                            chk.IsChecked = true;
                        break;
                    case "chkyahoo":
                        if (MsgrClicked == 1)
                            chk.IsChecked = true;
                        break;
                    case "chkgtalk":
                        if (MsgrClicked == 3)
                            chk.IsChecked = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                RaiseError("CheckBox_Unchecked" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stops and drops the current player, then builds a new WindowsFormsHost on the UI thread
        /// and puts a new FlashAxControl in it. The control is sized to imgYah's height and 175
        /// pixels wide. The host goes into imgYah, and the control then loads and plays path.
        /// Dispatcher.Invoke makes the caller wait until this finishes.
        /// </summary>
        private void PlayFlash(string im, string path)
        {
            try
            {
                this.StopIMFlash(im);
            }
            catch (Exception ex)
            {
                RaiseError("PlayFlash: " + ex.Message + "-->" + ex.StackTrace);
            }
            try
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new ThreadStart(delegate
                {
                    System.Windows.Forms.Integration.WindowsFormsHost host = new System.Windows.Forms.Integration.WindowsFormsHost();
                    switch (im.ToLower())
                    {
                        case "yah":
                            // StopIMFlash has just set Yahplayer to null, so a new control is
                            // created here on each call.
                            if (Yahplayer == null) Yahplayer = new FlashAxControl();
                            Yahplayer.Height = (int)imgYah.ActualHeight;
                            Yahplayer.Width = 175;
                            Yahplayer.Menu = false;
                            Yahplayer.BGColor = "#F5F5F5";
                            host.Child = Yahplayer;
                            // An old host is removed and disposed only when imgYah holds exactly
                            // one child; with any other count the new host is added alongside.
                            if(imgYah.Children.Count==1)
                            {
                                System.Windows.Forms.Integration.WindowsFormsHost oldHost = imgYah.Children[0] as System.Windows.Forms.Integration.WindowsFormsHost;
                                imgYah.Children.RemoveAt(0);
                                if (oldHost != null) oldHost.Dispose();
                            }
                            imgYah.Children.Add(host);
                            Yahplayer.LoadMovie(path);
                            Yahplayer.Play();
                            break;
                    }

                }));
            }
            catch (Exception ex)
            {
                RaiseError("PlayFlash [2]: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stops the "yah" player and drops the reference, so the next PlayFlash builds a fresh
        /// control; other codes do nothing.
        /// </summary>
        private void StopIMFlash(string im)
        {
            try
            {
                switch (im.ToLower())
                {
                    case "yah":
                        if (Yahplayer != null) Yahplayer.Stop();
                        Yahplayer = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                RaiseError("StopFlash: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Enter starts a login only while the login button is enabled; btnLogin_Click does not
        /// read its sender or arguments, so nulls are passed.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && btnLogin.IsEnabled) btnLogin_Click(null, null);
        }

        /// <summary>
        /// Opens the connection preference dialog after the proxy check refused a login. The dialog
        /// is owned by the Messenger window and told the selected service. ShowDialog blocks until
        /// it is dismissed, so the close finishes afterwards.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (openConnPref)
            {
                try
                {
                    WndConnectionPreference msgConnPref = new WndConnectionPreference();
                    msgConnPref.Owner = frmOwner;
                    msgConnPref.IsOpenfrom = openConnPref;
                    msgConnPref.IM = GetCheckedMessenger();
                    msgConnPref.ShowDialog();
                }
                catch (Exception ex)
                {
                    RaiseError("messenger1_OnConnectionPreference: " + ex.Message + "-->" + ex.StackTrace);
                }
            }
        }
    }
}
