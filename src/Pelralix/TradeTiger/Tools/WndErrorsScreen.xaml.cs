/*
 * Runs a feedback and issue-report window that hides itself, captures the primary screen on a
 * background thread into a shared PNG stream, and then shows itself modally with a preview of that
 * capture. The caller sets the login state through SetRequiredControls or CameraIconClick. The
 * radio buttons store the chosen feedback kind in currentWindowSelection, which the submit handler
 * reads in nearly every branch, so a selection must exist before submitting. On submit, the
 * handler validates the contact fields, writes an XML report to a temp file and collects
 * screenshot and log bytes into a dictionary. It applies proxy settings and sends everything
 * through the mail service client. After a successful send it thanks the user, closes the window
 * and forwards a summary to activity tracking.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.PingUtility;
using Pelralix.TradeTiger.Links;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;
using Microsoft.Win32;
using Xceed.Zip;
using XceedZipLib;
using Image = System.Windows.Controls.Image;
using System.Diagnostics;

namespace Pelralix.TradeTiger.Tools
{
    public partial class WndErrorsScreen : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by NotifyPropertyChanged. Because DataContext is set to this window, bindings on
        /// LoginUser listen to this event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing field for LoginUser. The submit handler also reads it directly when it writes
        /// the IsLoginUser element of the report.
        /// </summary>
        private bool m_bLoginUser;
        /// <summary>
        /// Holds the most recently opened proxy settings dialog. Each opening replaces it with a
        /// new instance, so only the latest one is referenced.
        /// </summary>
        private ProxyWindow m_WndProxy;
        /// <summary>
        /// Indicates whether User is logged in or not.
        /// </summary>
        public bool LoginUser
        {
            get { return m_bLoginUser; }
            set
            {
                // The setter raises the change notification on every assignment, even when the
                // value is unchanged, so bound controls refresh each time a caller passes the
                // login state.
                m_bLoginUser = value;
                NotifyPropertyChanged("LoginUser");
            }
        }
        /// <summary>
        /// Method To Notify Changes To User Interface
        /// </summary>
        /// <param name="strName"></param>
        private void NotifyPropertyChanged(String strName)
        {
            // When no handler is attached, no binding is listening, so the event is skipped rather
            // than invoked on a null delegate.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strName));
            }
        }

        /// <summary>
        /// Holds the latest screen capture as PNG bytes. The capture thread rewrites it,
        /// LoadScreenshotImage decodes it for the preview, and the submit handler reads it again
        /// for the attachment. Because each of these leaves the position at the end, every reader
        /// rewinds it before use.
        /// </summary>
        private MemoryStream m_stream = new MemoryStream();
        /// <summary>
        /// Set during submit validation to the issue or rating category constant, and later written
        /// to the FeedbackCategory element of the report.
        /// </summary>
        string feedBackType = string.Empty;
        private bool mb_IsBackOfficeUser;
        /// <summary>
        /// Holds the Name of the radio button that was checked last. The submit path tests it with
        /// Contains, so a null value throws there and is caught by the outer catch, which shows the
        /// generic failure message.
        /// </summary>
        public string currentWindowSelection = null;
        /// <summary>
        /// Compression COM object. The constructor and each byte-array compression call create a
        /// fresh instance and store it here, while the string UnCompress reuses whatever instance
        /// is current.
        /// </summary>
        private XceedCompression obj = null;
        /// <summary>
        /// Counts consecutive busy replies for the stream, text and compress paths separately. Each
        /// path resets its own counter when it finishes, so the retry limit applies to one call
        /// chain at a time.
        /// </summary>
        private int m_nCntStreamRetry = 0;
        private int m_nCntTextRetry = 0;
        private int m_nCntCompressRetry = 0;
        /// <summary>
        /// Fixed path in the temp folder for the XML report. It is deleted before writing and again
        /// after a successful send, so an earlier report never mixes into a new one.
        /// </summary>
        private static readonly string m_sReportFile = Path.Combine(Path.GetTempPath(), "t.xml");
        string[] p_bytesToCompress = new string[88];
        /// <summary>
        /// True between CameraIconClick and the next radio-button check. While it is set,
        /// RadioButton_Checked runs its full setup path instead of only refreshing the labels.
        /// </summary>
        private bool mb_IsLoadedFirstTime = false;
        /// <summary>
        /// Raised by SaveLayout before the updater archive is extracted.
        /// </summary>
        public event OnSaveLayoutHandler OnSaveLayout;
        public delegate void OnSaveLayoutHandler();

        /// <summary>
        /// Both paths join the application folder with update constants. SaveLayout extracts from
        /// the local path into updatepath, and only does so when updatepath exists as a directory.
        /// </summary>
        string updatepath = string.Concat(FoldersPath.Reference.ApplicationPath, ApplicationConstants.DownloadMainUpdater);
        string updaterLocalPath = string.Concat(FoldersPath.Reference.ApplicationPath, ApplicationConstants.DownloadUpdaterLocalPath);

        /// <summary>
        /// Building the window starts the capture cycle right away. The window becomes visible only
        /// when the capture thread posts ShowAfterScreenshot, not through a separate Show call.
        /// </summary>
        public WndErrorsScreen()
        {
            InitializeComponent();
            // Registers OnPaste so that pastes into the comment box are limited to data that can
            // provide text.
            DataObject.AddPastingHandler(txtFeelItSayIt, OnPaste);
            // Creates the compression COM object from the class id held in the constant.
            // LoadScreenShot below needs this object to exist.
            obj = (XceedCompression)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(FeelItSayItConstants.XceedKey)));
            // Hides the window and starts the background capture. That thread later queues
            // ShowDialog on the dispatcher, which is how the window appears.
            InitializeLayout();
            this.KeyDown += (FeelItSayIt_KeyDown);
            ProxyData objProxyData = ProxyData.Reference;

            // The issue-report screenshot box starts checked. It also stays checked in rating
            // mode, which is why the submit path may add the ScreenShot entry before the rating
            // branch sets it again.
            chkAttachScreenShot.IsChecked = true;

            // A failure while building the screenshot archive is only logged, so the window still
            // opens.
            try
            {
                LoadScreenShot();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, FeelItSayItLayout.FeelItSayItLayoutError + ex.ToString());
            }
            // Makes the window its own binding source, so XAML bindings to LoginUser resolve
            // against this instance.
            DataContext = this;
            // Runs after InitializeComponent so that the contact controls already exist when
            // partner and PAMM users get the read-only layout.
            DisableContactInfo();
        }

        /// <summary>
        /// Raises the save layout event and extracts a downloaded updater.
        /// </summary>
        private void SaveLayout()
        {
            // Listeners of OnSaveLayout run first. Only when updatepath exists as a directory does
            // the zip helper then extract the updater library using WinZip AES. An exception from
            // either step is logged and swallowed.
            try
            {
                if (OnSaveLayout != null)
                {
                    OnSaveLayout();
                }

                bool isFileCreated = Directory.Exists(updatepath);
                if (isFileCreated)
                {
                    XceedZipHelper.UnzipFile(updaterLocalPath, updatepath, string.Empty, isFileCreated, "Updater.dll", EncryptionMethod.WinZipAes);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:SaveLayout() :" + ex.ToString());
            }
        }

        /// <summary>
        /// Applies only to partner and PAMM users. For them, the contact grid becomes fully
        /// transparent, the text blocks that take its place are shown, and the mail and phone boxes
        /// become read-only. All other user types keep the layout defined in XAML.
        /// </summary>
        void DisableContactInfo()
        {
            if (Constants.CurrentUserType == Constants.UserType.Partner || Constants.CurrentUserType == Constants.UserType.PAMM)
            {
                grdContact.Opacity = 0.00;
                this.tbContact.Visibility = Visibility.Visible;
                this.tbMail.Visibility = Visibility.Visible;
                this.tbNo.Visibility = Visibility.Visible;
                this.tbPlat.Visibility = Visibility.Visible;
                txtMail.IsReadOnly = true;
                txtPhoneNo.IsReadOnly = true;
            }
        }


        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // GetDataPresent with autoconvert set to true also accepts formats that can be
            // converted to text. Any other data is cancelled and marked handled, so the rich text
            // box receives nothing.
            if (!e.DataObject.GetDataPresent(DataFormats.Text, true))
            {
                e.CancelCommand();
                e.Handled = true;
            }

        }

        private void LoadScreenShot()
        {
            // Adds a fixed-path PNG file to the compression object, choosing the folder by whether
            // the configured build is the demo alpha, and then saves the object to the screenshot
            // zip constant. Exceptions from either call reach the catch in the constructor.
            if (ApplicationConfigInfo.Alpha == AlphaVersion.Demo)
            {
                bool createDir = obj.AddFile(@"D:\Prograa Files\PelralixBackup\NetTradeTigerAlpha\ScreenShot.png");
            }
            else
            {
                bool createDir = obj.AddFile(@"D:\Prograa Files\PelralixBackup\NetTradeTiger\ScreenShot.png");
            }

            obj.Save(FeelItSayItConstants.ScreenShotZipFile);
        }
        /// <summary>
        /// Collects system and version information for the report.
        /// </summary>
        /// <returns></returns>
        private StringBuilder CollectISItSayAdditionalInfo()
        {
            // Each source is read in its own try block, so one failure leaves only that piece null
            // or empty. The pieces are joined with newline separators at the end.
            StringBuilder sbAdditionalInfo = new StringBuilder();
            string OSInfo = null;
            string ExeVersion = null;
            string ZERODHAREGINFO = string.Empty;
            string ACIQDLLVersion = string.Empty;
            try
            {
                // Reads the default value of this class key's LocalServer32 subkey under
                // HKEY_CLASSES_ROOT. If the key is missing, OpenSubKey returns null, the call
                // throws, and the catch below logs it.
                string strCLSIDPath = @"491C05AF-F942-4b59-9394-A52F0E46D49B\LocalServer32";
                string strCLSIDPathExeVersion = (string)Registry.ClassesRoot.OpenSubKey(strCLSIDPath, false).GetValue("");
                if (strCLSIDPathExeVersion != null && strCLSIDPathExeVersion.Length > 0)
                {
                    // When the value starts with a quoted path, splitting on double quotes puts
                    // that path at index 1. For example, "\"C:\\a\\b.exe\" /x" splits into "",
                    // "C:\\a\\b.exe" and " /x". A value without quotes throws
                    // IndexOutOfRangeException, which is logged.
                    ExeVersion = strCLSIDPathExeVersion.Split(new char[] { '"' })[1];
                    ExeVersion = ExeVersion.Trim();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:CollectISItSayAdditionalInfo :Fetching Exe Version: " + ex.ToString());
            }

            try
            {
                string strOSPath = @"HARDWARE\DESCRIPTION\System";
                // Reads the BIOS version value from the hardware description key under
                // HKEY_LOCAL_MACHINE.
                OSInfo = (string)Registry.LocalMachine.OpenSubKey(strOSPath, false).GetValue("SystemBiosVersion");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:CollectISItSayAdditionalInfo :Fetching Exe Version: " + ex.ToString());
            }

            try
            {
                // The returned system info starts with a key prefix, and Replace removes it so
                // only the number remains. If Reference is null, the value stays empty.
                if (SystemConfigInfo.Reference != null)
                {
                    ZERODHAREGINFO = SystemConfigInfo.Reference.GetSystemInfo(SysParameter.ACMAINTFILENO);
                    ZERODHAREGINFO = ZERODHAREGINFO.Replace("ZERODHAREG=", "");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:CollectISItSayAdditionalInfo:Get Registration Number" + ex.ToString());
            }

            try
            {
                // Queries WMI in the local machine's root\cimv2 namespace for processor ids. The
                // inner catch clears the value if enumeration fails, and the outer catch covers
                // any failure while building the searcher.
                ManagementObjectSearcher searchProcessor = new ManagementObjectSearcher(string.Concat(@"\\", Environment.MachineName, @"\root\cimv2"), "Select ProcessorID from Win32_processor");
                try
                {
                    // With several processors the loop keeps overwriting the value, so the id of
                    // the last processor returned is the one reported.
                    foreach (ManagementObject info in searchProcessor.Get())
                    {
                        ACIQDLLVersion = info["ProcessorID"].ToString();
                    }
                }
                catch (Exception)
                {
                    ACIQDLLVersion = string.Empty;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:CollectISItSayAdditionalInfo:Get Registration Number" + ex.ToString());
            }

            // Appending a null string adds nothing, so a missing piece leaves an empty line. For
            // example, a missing exe version with everything else present yields
            // "bios\nreg\npc\n\ncpu\nuser".
            StringBuilder strADDVERSIONINFO = sbAdditionalInfo.Append(OSInfo)
                                                              .Append("\n")
                                                              .Append(ZERODHAREGINFO)
                                                              .Append("\n")
                                                              .Append(PCInformationHelper.GetPCInformation())
                                                              .Append("\n")
                                                              .Append(ExeVersion)
                                                              .Append("\n");
            // The processor id and its newline are added only when WMI returned one. Without it,
            // the user name follows the exe version line directly.
            if (!string.IsNullOrEmpty(ACIQDLLVersion))
            {
                StringBuilder strADDVERSIONINFOFIL = sbAdditionalInfo.Append(ACIQDLLVersion).Append("\n");
            }

            // The block ends with the Windows user name and has no trailing newline.
            StringBuilder ADDVERSIONINFO = sbAdditionalInfo.Append(Environment.UserName);

            return sbAdditionalInfo;

        }
        private void InitializeLayout()
        {
            try
            {
                // Hides the window first so that it does not appear in its own screenshot. F10 and
                // the refresh link come back through here as well.
                this.Hide();

                Thread formScreenshot = new Thread(CaptureSceenshot);
                // As a background thread, the capture does not keep the process alive if the
                // application exits while it is running.
                formScreenshot.IsBackground = true;
                formScreenshot.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:InitializeLayout :" + ex.ToString());
            }
        }

        /// <summary>
        /// Runs on the thread started by InitializeLayout and touches no WPF control directly. All
        /// UI work is posted to the dispatcher at the end.
        /// </summary>
        private void CaptureSceenshot()
        {
            // Gives the window that was just hidden time to leave the screen before any pixels are
            // copied.
            Thread.Sleep(200);
            // Only the bounds of the primary monitor are captured, so content on other monitors is
            // left out.
            Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Copies the whole screen rectangle into the bitmap, starting at the bitmap's
                // top-left corner.
                graphics.CopyFromScreen(bounds.X, bounds.Y, 0, 0, bounds.Size, CopyPixelOperation.SourceCopy);
            }
            try
            {
                // Rewinding and truncating first stops bytes from a longer previous capture from
                // remaining after the new PNG.
                m_stream.Position = 0;
                m_stream.SetLength(0);
                bitmap.Save(m_stream, ImageFormat.Png);
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:CaptureSceenshot() :" + ex.ToString());
            }
            catch (System.IO.IOException ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:CaptureSceenshot() :" + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:CaptureSceenshot() :" + ex.ToString());
            }
            finally
            {
                // The PNG bytes now live in m_stream, so the bitmap is released whether or not
                // saving succeeded.
                bitmap.Dispose();
            }
            // Both operations are queued at Normal priority, so ShowAfterScreenshot runs before
            // LoadScreenshotImage. ShowDialog pumps a nested message loop, which lets the preview
            // load while the dialog is open.
            DispatcherOperation captureScreenshotDispatcher = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(ShowAfterScreenshot));
            DisplayCaptureSceenshot();
        }

        private void DisplayCaptureSceenshot()
        {
            try
            {
                // The Status read returns right after queuing and does not wait for the image to
                // load.
                if (m_stream != null)
                {
                    DispatcherOperationStatus imageloaded = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(LoadScreenshotImage)).Status;
                }
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:DisplayCaptureSceenshot() :" + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "FeelItSayIt:DisplayCaptureSceenshot() :" + ex.ToString());
            }
        }
        /// <summary>
        /// HyperLink Button To Open Core Proxy Settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hpproxySettings_Click(object sender, RoutedEventArgs e)
        {
            // Opens the proxy settings dialog modally and ignores its result. The submit path
            // reads the proxy settings from ProxyData when it sends.
            m_WndProxy = new ProxyWindow();
            bool? result = m_WndProxy.ShowDialog();
        }

        private bool IsValidEmail()
        {
            // Matches the mail box text against the pattern held in Constants.Characters. IsMatch
            // succeeds on a match anywhere in the text unless the pattern itself is anchored.
            return new Regex(Constants.Characters).IsMatch(txtMail.Text);
        }

        private bool IsValidContactNo()
        {
            // The trimmed text must parse as a 64-bit integer, but the 10 to 15 character limit is
            // measured on the untrimmed text. For example, "9876543210" passes, "98765" fails on
            // length, "98-765-4321" fails to parse, and "+919876543210" passes because TryParse
            // accepts a leading sign.
            long number3;
            if (Int64.TryParse(txtPhoneNo.Text.Trim(), out number3))
            {
                if ((txtPhoneNo.Text.Length >= 10) && (txtPhoneNo.Text.Length <= 15))
                {
                    return true;
                }
            }
            return false;
        }

        private static void DisplayMessageStating_Send_Response_Not_Working()
        {
            // Shows the generic send-failure message. Failed exception paths and send paths in
            // btnSubmit_Click end here.
            CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResLogWindow.Error2, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

        }
        #region Compress
        /// <summary>
        /// Runs the bytes through RetrieveData on a fresh COM instance. Success returns the
        /// produced bytes, and any of the listed errors returns null. A busy reply retries
        /// recursively until the sixth consecutive busy reply (counter 6 &gt; 5), which resets the
        /// counter and returns null, so at most six attempts are made.
        /// </summary>
        public byte[] Compress(byte[] bytesToCompress)
        {
            byte[] bsend = null;
            object bCompressData = bytesToCompress;
            object bCompressedData = null;
            // The fresh instance replaces the shared field, so later string UnCompress calls use
            // this instance.
            obj = (XceedCompression)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(FeelItSayItConstants.XceedKey)));
            switch (obj.RetrieveData(ref bCompressData, out bCompressedData, true))
            {
                case xcdCompressionError.xceSessionOpened:
                case xcdCompressionError.xceInitCompression:
                case xcdCompressionError.xceUnknownMethod:
                case xcdCompressionError.xceCompression:
                case xcdCompressionError.xceInvalidPassword:
                case xcdCompressionError.xceChecksumFailed:
                case xcdCompressionError.xceDataRemaining:
                case xcdCompressionError.xceNotLicensed:
                case xcdCompressionError.xceInvalidEncryption:
                    break;

                case xcdCompressionError.xceBusy:
                    ++m_nCntCompressRetry;
                    if (m_nCntCompressRetry > 5)
                    {
                        m_nCntCompressRetry = 0;
                        return null;
                    }
                    else
                    {
                        bsend = Compress(bytesToCompress);
                    }
                    break;
                case xcdCompressionError.xceSuccess:
                    bsend = (byte[])bCompressedData;
                    break;
            }
            // Reset after every outcome, including when a retry chain returns, so the next call
            // starts counting from zero.
            m_nCntCompressRetry = 0;


            return bsend;
        }
        #endregion

        #region UnCompress
        /// <summary>
        /// Reads from the current position in a single Read call into a buffer sized to the full
        /// stream length, so callers rewind to 0 first. If the read returns fewer bytes, an empty
        /// array comes back without calling the compression object. An empty stream gives a
        /// zero-length buffer that still goes through RetrieveData.
        /// </summary>
        private byte[] UnCompress(Stream bCompressedFile)
        {

            byte[] bUncompressedData;
            byte[] breceive = null;
            bUncompressedData = new byte[bCompressedFile.Length];

            if (bCompressedFile.Read(bUncompressedData, 0, (int)bCompressedFile.Length) != bUncompressedData.Length)
                return new byte[0];

            object bCompressData = bUncompressedData;
            object bCompressedData = null;
            // Creates a fresh COM instance, which also replaces the shared field.
            obj = (XceedCompression)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(FeelItSayItConstants.XceedKey)));
            switch (obj.RetrieveData(ref bCompressData, out bCompressedData, true))
            {
                case xcdCompressionError.xceBusy:
                    ++m_nCntStreamRetry;
                    if (m_nCntStreamRetry > 5)
                    {
                        m_nCntStreamRetry = 0;
                        GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:UnCompress():Busy" + bCompressedFile);
                        return null;
                    }
                    else
                    {
                        // Moves back over the bytes just read so that the recursive call reads the
                        // same data again. The sixth consecutive busy reply logs the stream and
                        // returns null instead.
                        bCompressedFile.Seek(-bUncompressedData.Length, SeekOrigin.Current);
                        breceive = UnCompress(bCompressedFile);
                    }
                    break;
                case xcdCompressionError.xceSuccess:
                    breceive = (byte[])bCompressedData;
                    break;
                case xcdCompressionError.xceSessionOpened:
                case xcdCompressionError.xceInitCompression:
                case xcdCompressionError.xceUnknownMethod:
                case xcdCompressionError.xceCompression:
                case xcdCompressionError.xceInvalidPassword:
                case xcdCompressionError.xceChecksumFailed:
                case xcdCompressionError.xceDataRemaining:
                case xcdCompressionError.xceNotLicensed:
                case xcdCompressionError.xceInvalidEncryption:
                    // The listed errors log the COM object and fall through to return null.
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:UnCompress():" + obj);
                    break;
            }

            // Cleared after every outcome, so the next call starts a new retry count.
            m_nCntStreamRetry = 0;
            return breceive;
        }
        #endregion UnCompress

        /// <summary>
        /// Converts the text to UTF-8 bytes, runs RetrieveData on the current shared instance, and
        /// decodes the result as UTF-8. An empty string returns empty without touching the COM
        /// object. A sixth consecutive busy reply, any listed error or any exception also leaves
        /// the result empty.
        /// </summary>
        private string UnCompress(string strCompressedText)
        {
            #region retrieve data
            byte[] breceive = null;
            string strRecieveData = string.Empty;
            if (strCompressedText.Length != 0)
            {
                try
                {
                    object trgDecrypt = Encoding.UTF8.GetBytes(strCompressedText);
                    object output = null;
                    switch (obj.RetrieveData(ref trgDecrypt, out output, true))
                    {
                        case xcdCompressionError.xceBusy:
                            ++m_nCntTextRetry;
                            if (m_nCntTextRetry > 5)
                            {
                                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:UnCompress():Busy" + strCompressedText);
                                m_nCntTextRetry = 0;

                                return "";
                            }
                            else
                            {
                                strRecieveData = UnCompress(strCompressedText);
                            }

                            break;
                        case xcdCompressionError.xceSessionOpened:
                        case xcdCompressionError.xceInitCompression:
                        case xcdCompressionError.xceUnknownMethod:
                        case xcdCompressionError.xceCompression:
                        case xcdCompressionError.xceInvalidPassword:
                        case xcdCompressionError.xceChecksumFailed:
                        case xcdCompressionError.xceDataRemaining:
                        case xcdCompressionError.xceNotLicensed:
                        case xcdCompressionError.xceInvalidEncryption:
                            GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:UnCompress():" + obj);
                            break;
                        case xcdCompressionError.xceSuccess:
                            breceive = (byte[])output;
                            strRecieveData = Encoding.UTF8.GetString(breceive);
                            break;
                    }
                }

                catch (Exception excep)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "Unable to decrypt" + excep.Message + ":string is " + strCompressedText);
                }

            }
            #endregion retrieve data
            m_nCntTextRetry = 0;
            return strRecieveData;
        }

        /// <summary>
        /// Escape closes the window. WPF reports F10 as Key.System with the real key in SystemKey,
        /// so that pair starts a new hide-and-capture cycle.
        /// </summary>
        private void FeelItSayIt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
            if (e.Key == Key.System)
                if (e.SystemKey == Key.F10)
                    InitializeLayout();
        }


        private void HpUpdate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process process = Process.Start(string.Concat(new string[0]));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:HpUpdate_Click():" + ex.ToString());
            }
        }

        /// <summary>
        /// Validates the feedback, builds the report and sends it to the mail service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            // This outer try catches anything the inner blocks let through, including the tracking
            // step after the window closes, and shows the generic failure message.
            try
            {
                //if feedback type not selected then show error.
                if ((Index)cmbFeedBackCategory.SelectedIndex == Index.Zero)
                {
                    // Blocks submission only when the selected index matches Index.Zero and the
                    // selected value is the placeholder text, so a real category in that slot
                    // passes.
                    if (cmbFeedBackCategory.SelectedValue.ToString() == "--Select Feedback Type--")
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.ERROR_STR, Constants.CaptionInfo,
                                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        bool focused = cmbFeedBackCategory.Focus();
                        return;
                    }

                }
                //Disable submit button until we receive response from server(This will allow us to have other functionalities like resending the request due to NO response or something went wrong etc.).
                btnSubmit.IsEnabled = false;
                #region Submit

                // Holds attachment bytes keyed by name. The screenshot and log entries are added
                // while the report is written, and the whole dictionary is sent with it.
                Dictionary<string, byte[]> dic = new Dictionary<string, byte[]>();
                // Takes the plain text of the whole rich-text document and removes every
                // apostrophe before the text is used in the report and the tracking data.
                string csComment = new TextRange(txtFeelItSayIt.Document.ContentStart, txtFeelItSayIt.Document.ContentEnd).Text;
                csComment = csComment.Replace("'", "");

                MailServiceClient proxy = null;
                UATFeelItSayIt feelItSayItInfo;

                // Validation block. Its finally re-enables the submit button as soon as validation
                // ends, whether validation passes or returns early.
                try
                {
                    // Logged-out users must fill in name, comment, phone, mail and login id, and
                    // any empty field shows Error3 and stops. When all are present, the phone and
                    // mail formats are checked, and both failures are reported together.
                    if (LoginUser == false)
                    {
                        if (txtName.Text.Length > 0)
                        {
                            if (csComment.Length > 0)
                            {
                                if (txtPhoneNo.Text.Length > 0)
                                {
                                    if (txtMail.Text.Length > 0)
                                    {
                                        if (txtLoginId.Text.Length > 0)
                                        {
                                            string sValErrors = string.Empty;
                                            if (!IsValidContactNo())
                                            {
                                                sValErrors = ResFeelItSayIt.Error8;
                                            }
                                            if (!IsValidEmail())
                                            {
                                                if (!string.IsNullOrWhiteSpace(sValErrors))
                                                {
                                                    // Joins both failures under the Error6 heading. For
                                                    // example, when both phone and mail are invalid, the
                                                    // message shows Error8, a newline, then Error7.
                                                    sValErrors = sValErrors + "\n" + ResFeelItSayIt.Error7;
                                                }
                                                else
                                                {
                                                    sValErrors = ResFeelItSayIt.Error7;
                                                }
                                            }
                                            if (sValErrors != null && sValErrors.Length > 0)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error6 + "\n\n" + sValErrors, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error3, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error3, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                        return;
                                    }
                                }
                                else
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error3, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error3, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return;
                            }
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error3, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }

                    // Users other than Customer and Employee get this check even when logged in.
                    // Phone and mail must both be present, otherwise Error5 is shown, and both
                    // must be valid.
                    if ((Constants.CurrentUserType != Constants.UserType.Customer) && (Constants.CurrentUserType != Constants.UserType.Employee))
                    {
                        if (txtPhoneNo.Text.Length > 0 && txtMail.Text.Length > 0)
                        {
                            string sValErrors = string.Empty;
                            if (!IsValidContactNo())
                            {
                                sValErrors = ResFeelItSayIt.Error8;
                            }
                            if (!IsValidEmail())
                            {
                                if (!string.IsNullOrWhiteSpace(sValErrors))
                                {
                                    sValErrors = sValErrors + "\n" + ResFeelItSayIt.Error7;
                                }
                                else
                                {
                                    sValErrors = ResFeelItSayIt.Error7;
                                }
                            }
                            if (sValErrors != null && sValErrors.Length > 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error6 + "\n\n" + sValErrors, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return;
                            }
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error5, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }

                    // Every user must supply a comment, whatever the login state.
                    if (csComment.Length <= 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error1, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }

                    // Contains is a substring test on the radio button name. Issue reports require
                    // the screenshot box to be checked, while rating feedback requires a rating
                    // above zero.
                    if (currentWindowSelection.Contains(FeelItSayItEnum.isit))
                    {
                        feedBackType = FeelItSayItEnum.isitNew;
                        if (chkAttachScreenShot.IsChecked == false)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Please attach the screenshot to report an issue.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }
                    else if (feedBackRating.Value > 0)
                    {
                        feedBackType = FeelItSayItEnum.itsatNew;
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Please rate your experience before submitting.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_Check Validation  =>" + ex.ToString());
                    DisplayMessageStating_Send_Response_Not_Working();
                    return;
                }
                finally
                {
                    //Instatanious enabling of submit button.(Might me required if we go for re-sending option in future).
                    btnSubmit.IsEnabled = true;
                }

                //version information
                XmlTextWriter writer = null;
                // Assigned only on the rating branch of the report, which is why it is assigned
                // again before the tracking data is built.
                double dRating;

                try
                {
                    // Removes a report left from a previous submit before the writer creates the
                    // file again.
                    if (File.Exists(m_sReportFile))
                    {
                        File.Delete(m_sReportFile);
                    }

                    // With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding
                    // attribute out of the declaration.
                    writer = new XmlTextWriter(m_sReportFile, null);
                    writer.WriteStartDocument();
                    writer.WriteStartElement("TradeTigerError");

                    // Issue reports nest the category under a FeedBackType element and an isit
                    // element. Rating feedback writes FeedBackType as a plain element, followed by
                    // the category and the rating.
                    if (currentWindowSelection.Contains(FeelItSayItEnum.isit))
                    {
                        if (LoginUser == true)
                        {
                            writer.WriteStartElement(FeelItSayItEnum.FeedBackType);
                            writer.WriteStartElement(FeelItSayItEnum.isit);
                            // For logged-in users, a regular category goes under FeedbackType, and
                            // the different-product choice puts the free text under
                            // OtherFeedbackType. Empty free text stops submission, and the finally
                            // below closes the partly written file.
                            if (cmbFeedBackCategory.Text != FeelItSayItConstants.itDifferentProd)
                            {
                                writer.WriteElementString(FeelItSayItConstants.FeedbackType, cmbFeedBackCategory.Text);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(txtShareType.Text) && txtShareType.Text.Length > 0)
                                {
                                    writer.WriteElementString(FeelItSayItConstants.OtherFeedbackType, txtShareType.Text);
                                }
                                else
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error3, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }
                            writer.WriteEndElement();
                            writer.WriteEndElement();
                        }
                        else if (LoginUser == false)
                        {
                            // For logged-out users, the free text of the different-product choice
                            // is written under FeedbackType itself rather than under
                            // OtherFeedbackType.
                            if (cmbFeedBackCategory.Text == FeelItSayItConstants.itDifferentProd)
                            {
                                if (!string.IsNullOrEmpty(txtShareType.Text) && txtShareType.Text.Length > 0)
                                {
                                    writer.WriteStartElement(FeelItSayItEnum.FeedBackType);
                                    writer.WriteStartElement(FeelItSayItEnum.isit);
                                    writer.WriteElementString(FeelItSayItConstants.FeedbackType, txtShareType.Text);
                                    writer.WriteEndElement();
                                    writer.WriteEndElement();
                                }
                                else
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error3, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }
                            else
                            {
                                writer.WriteStartElement(FeelItSayItEnum.FeedBackType);
                                writer.WriteStartElement(FeelItSayItEnum.isit);
                                writer.WriteElementString(FeelItSayItConstants.FeedbackType, cmbFeedBackCategory.Text);
                                writer.WriteEndElement();
                                writer.WriteEndElement();
                            }
                        }
                    }
                    else
                    {
                        // A selection that matches neither rating kind writes no FeedBackType
                        // element but still writes the category and the rating.
                        if (currentWindowSelection.Contains(FeelItSayItEnum.itsatTT))
                        {
                            writer.WriteElementString(FeelItSayItEnum.FeedBackType, FeelItSayItEnum.itsatTT);
                        }
                        else if (currentWindowSelection.Contains(FeelItSayItEnum.itsatWEB))
                        {
                            writer.WriteElementString(FeelItSayItEnum.FeedBackType, FeelItSayItEnum.itsatWEBNew);
                        }
                        if (cmbFeedBackCategory.Text != FeelItSayItConstants.itDifferentProd)
                        {
                            writer.WriteElementString(FeelItSayItConstants.FeedbackType, cmbFeedBackCategory.Text);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(txtShareType.Text) && txtShareType.Text.Length > 0)
                            {
                                writer.WriteElementString(FeelItSayItConstants.OtherFeedbackType, txtShareType.Text);
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(ResFeelItSayIt.Error3, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return;
                            }
                        }
                        // The rating is written with double.ToString, which follows the current
                        // culture's number format.
                        dRating = feedBackRating.Value;
                        writer.WriteElementString(FeelItSayItConstants.Rating, dRating.ToString());
                    }

                    // Opens the ContactInfo element. Logged-out users get an empty UserType, and
                    // logged-in users get the name of the current user type.
                    writer.WriteStartElement(FeelItSayItConstants.ContactInfo);
                    if (LoginUser == false)
                    {
                        writer.WriteElementString(FeelItSayItConstants.LoginID, txtLoginId.Text);
                        if (txtCustomerId.Text != null || txtCustomerId.Text.Length > 0)
                        {
                            writer.WriteElementString(FeelItSayItConstants.ClientID, txtCustomerId.Text);
                        }
                        if (txtName.Text != null || txtName.Text.Length > 0)
                        {
                            writer.WriteElementString(FeelItSayItConstants.Name, txtName.Text);
                        }
                        writer.WriteElementString(FeelItSayItConstants.Mail, txtMail.Text);
                        writer.WriteElementString(FeelItSayItConstants.ContactNo, txtPhoneNo.Text);
                        writer.WriteElementString(FeelItSayItConstants.UserType, string.Empty);
                    }
                    else
                    {
                        writer.WriteElementString(FeelItSayItConstants.LoginID, txtLoginId.Text);
                        writer.WriteElementString(FeelItSayItConstants.ClientID, txtCustomerId.Text);
                        writer.WriteElementString(FeelItSayItConstants.Name, txtName.Text);
                        writer.WriteElementString(FeelItSayItConstants.ContactNo, txtPhoneNo.Text);
                        writer.WriteElementString(FeelItSayItConstants.Mail, txtMail.Text);
                        writer.WriteElementString(FeelItSayItConstants.UserType, Constants.CurrentUserType.ToString());
                    }
                    writer.WriteEndElement();

                    // BackOfficeUser is Hidden for logged-out users and for customers, and Visible
                    // for every other logged-in type.
                    if (LoginUser == false)
                    {
                        writer.WriteElementString(FeelItSayItConstants.BackOfficeUser, FeelItSayItConstants.Hidden);
                    }
                    else if (Constants.CurrentUserType == Constants.UserType.Customer)
                    {
                        writer.WriteElementString(FeelItSayItConstants.BackOfficeUser, FeelItSayItConstants.Hidden);
                    }
                    else
                    {
                        writer.WriteElementString(FeelItSayItConstants.BackOfficeUser, FeelItSayItConstants.Visible);
                    }
                    writer.WriteElementString(FeelItSayItConstants.Comments, csComment.ToString());

                    // When the screenshot box is checked, the PNG stream is rewound if it holds
                    // data and passed through UnCompress, and the result becomes the ScreenShot
                    // attachment.
                    if (chkAttachScreenShot.IsChecked == true)
                    {
                        writer.WriteElementString(FeelItSayItConstants.LogsOrScreenShot, FeelItSayItConstants.YES);
                        if (m_stream.Length != 0)
                        {
                            m_stream.Position = 0;
                        }
                        dic.Add(FeelItSayItConstants.ScreenShot, UnCompress(m_stream));
                    }
                    else
                    {
                        writer.WriteElementString(FeelItSayItConstants.LogsOrScreenShot, FeelItSayItConstants.NO);
                    }

                    // Logs are attached only to issue reports, and only when the file exists and
                    // is at most 25 << 20 bytes, which is 26,214,400. A larger file is reported as
                    // not attached, with an extra note on a second line.
                    if (!currentWindowSelection.Contains(FeelItSayItEnum.isit))
                    {
                        writer.WriteElementString(FeelItSayItConstants.LogsIdAttach, FeelItSayItConstants.NO);
                    }
                    else if (File.Exists(Constants.LogFileName))
                    {
                        // File.Open with only a mode opens the file for reading and writing with
                        // no sharing. If the log is held open elsewhere, it throws an IOException,
                        // which the catch below logs before showing the failure message.
                        using (FileStream file = File.Open(Constants.LogFileName, FileMode.Open))
                        {
                            if (file.Length <= 25 << 20)
                            {
                                dic.Add(FeelItSayItConstants.LogsIdAttach, UnCompress(file));
                                writer.WriteElementString(FeelItSayItConstants.LogsIdAttach, FeelItSayItConstants.YES);
                            }
                            else
                            {
                                writer.WriteElementString(FeelItSayItConstants.LogsIdAttach, string.Concat(FeelItSayItConstants.NO, Environment.NewLine, "Attach Log More"));
                            }
                        }
                    }
                    else
                    {
                        writer.WriteElementString(FeelItSayItConstants.LogsIdAttach, FeelItSayItConstants.NO);
                    }

                    string strBuild = (Constants.AppID == Constants.AppIDs.Beta) ? FeelItSayItConstants.BuildReleasedfrombeta : FeelItSayItConstants.BuildReleasedfromAlpha;
                    Version version = Assembly.GetExecutingAssembly().GetName().Version;
                    writer.WriteElementString(FeelItSayItConstants.VERSIONNO, strBuild + (version != null ? version.ToString() : null));
                    // The system details from CollectISItSayAdditionalInfo go into COMMENTDETAILS
                    // as one newline-separated string.
                    writer.WriteElementString(FeelItSayItConstants.COMMENTDETAILS, CollectISItSayAdditionalInfo().ToString());
                    if (currentWindowSelection.Contains(FeelItSayItEnum.isit))
                    {
                        writer.WriteElementString(FeelItSayItConstants.SYSTEM_SERIAL_NO, FeelItSayItConstants.Visible);
                    }
                    else
                    {
                        writer.WriteElementString(FeelItSayItConstants.SYSTEM_SERIAL_NO, FeelItSayItConstants.Hidden);
                    }
                    // For application ratings with the second screenshot box checked, the
                    // ScreenShot entry is set through the indexer. The first box is still checked
                    // in rating mode, so Add would throw on the key already added above.
                    if (chkAttachTTScreenShot.IsChecked == true && currentWindowSelection.Contains(FeelItSayItEnum.itsatTT))
                    {
                        writer.WriteElementString(FeelItSayItConstants.PRODUCTNAME, FeelItSayItConstants.YES);
                        if (m_stream.Length != 0)
                        {
                            m_stream.Position = 0;
                        }
                        dic[FeelItSayItConstants.ScreenShot] = UnCompress(m_stream);
                    }
                    else
                    {
                        writer.WriteElementString(FeelItSayItConstants.PRODUCTNAME, FeelItSayItConstants.NO);
                    }
                    // The report ends with IsLoginUser, FeedbackCategory and ServerName, and
                    // WriteEndElement then closes the TradeTigerError root.
                    writer.WriteElementString(FeelItSayItConstants.IsLoginUser, m_bLoginUser.ToString());
                    writer.WriteElementString(FeelItSayItConstants.FeedbackCategory, feedBackType.ToString());
                    writer.WriteElementString(FeelItSayItConstants.ServerName, Constants.ServerDisplayName);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    // Flush and Close finish the file before it is loaded again for sending. The
                    // finally below also closes the writer after an early return.
                    writer.Flush();
                    writer.Close();
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + ex.ToString());
                    DisplayMessageStating_Send_Response_Not_Working();
                    return;
                }
                finally
                {
                    btnSubmit.IsEnabled = true;
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }

                // Send block: loads the finished report, applies proxy settings to the
                // process-wide default web proxy, then sends the report XML together with the
                // attachments.
                proxy = null;
                try
                {
                    proxy = Global.Utility.GetMailServiceClient();
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(m_sReportFile);
                    RegistryKey registryKey = Registry.CurrentUser;
                    // Opens the current user's internet settings key read-only. Its ProxyEnable
                    // value tells whether the system proxy is switched on.
                    registryKey = registryKey.OpenSubKey(FeelItSayItConstants.InternetSettingsPath);
                    string strServiceUri;
                    bool bProxyApplied = false;
                    // When the default proxy option is set, a ProxyEnable value that is present
                    // counts as handled even when the proxy is off, and that skips the
                    // custom-proxy step below.
                    if (ProxyData.Reference.IsDefaultProxy)
                    {
                        if (registryKey.GetValue(FeelItSayItConstants.ProxyEnable) != null)
                        {
                            object proxyEnable = registryKey.GetValue(FeelItSayItConstants.ProxyEnable);
                            if (proxyEnable != null && proxyEnable.ToString() == FeelItSayItConstants.ProxyEnabledValue)
                            {
                                // If both stored credentials are empty, the user is prompted and
                                // the proxy dialog opens. The stored values are then applied to
                                // the default web proxy.
                                if (string.IsNullOrEmpty(ProxyData.Reference.UserName))
                                {
                                    if (string.IsNullOrEmpty(ProxyData.Reference.Kadavusol))
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Enter UserName/Password", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                        m_WndProxy = new ProxyWindow();
                                        bool? result = m_WndProxy.ShowDialog();
                                    }
                                }
                                WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(ProxyData.Reference.UserName, ProxyData.Reference.Kadavusol);
                            }
                            bProxyApplied = true;
                        }
                    }
                    // The custom proxy is used only when the default one was not handled. The
                    // prompt appears only when address, port and both credentials are all empty or
                    // zero. Either way, the WebProxy is built from whatever ProxyData holds and
                    // becomes the default for all requests.
                    if (!bProxyApplied && ProxyData.Reference.IsCustomProxy)
                    {
                        if (string.IsNullOrEmpty(ProxyData.Reference.ProxyAddress))
                        {
                            if (ProxyData.Reference.ProxyPort == 0)
                            {
                                if (string.IsNullOrEmpty(ProxyData.Reference.Kadavusol))
                                {
                                    if (string.IsNullOrEmpty(ProxyData.Reference.UserName))
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Enter UserName/Password", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                        m_WndProxy = new ProxyWindow();
                                        bool? result = m_WndProxy.ShowDialog();
                                    }
                                }
                            }
                        }
                        WebProxy webProxy = new WebProxy(ProxyData.Reference.ProxyAddress, ProxyData.Reference.ProxyPort);
                        webProxy.Credentials = new NetworkCredential(ProxyData.Reference.UserName, ProxyData.Reference.Kadavusol);
                        WebRequest.DefaultWebProxy = webProxy;
                    }

                    // Beta builds use the beta service name, and both service names get the scheme
                    // from MailServiceClientFactory appended.
                    strServiceUri = (Constants.AppID == Constants.AppIDs.Beta)
                                        ? FeelItSayItConstants.BetaServiceName + MailServiceClientFactory.GetURIScheme()
                                        : FeelItSayItConstants.ServiceName + MailServiceClientFactory.GetURIScheme();
                    // The report XML passes through the string UnCompress before sending. The temp
                    // file is deleted only when the send returns without an exception.
                    proxy.SendAttachments(dic, UnCompress(xmlDocument.OuterXml), strServiceUri);
                    if (File.Exists(m_sReportFile))
                    {
                        File.Delete(m_sReportFile);
                    }
                }
                catch (EndpointNotFoundException epNotFoundex)
                {
                    // Endpoint, faulted-channel, timeout, terminated-channel and busy-server
                    // failures all log the exception and show the same failure message.
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + epNotFoundex.ToString());
                    DisplayMessageStating_Send_Response_Not_Working();
                    return;
                }
                catch (CommunicationObjectFaultedException communincatePortFaultedex)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + communincatePortFaultedex.ToString());
                    DisplayMessageStating_Send_Response_Not_Working();
                    return;
                }
                catch (TimeoutException timeoutex)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + timeoutex.ToString());
                    DisplayMessageStating_Send_Response_Not_Working();
                    return;
                }
                catch (ChannelTerminatedException channelTermex)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + channelTermex.ToString());
                    DisplayMessageStating_Send_Response_Not_Working();
                    return;
                }
                catch (ServerTooBusyException servBusyEx)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + servBusyEx.ToString());
                    DisplayMessageStating_Send_Response_Not_Working();
                    return;
                }
                catch (ProtocolException protocolEx)
                {
                    //This block of code will be encountered when proxy authentication is failed.
                    if (protocolEx.Message == "Wrong UserId/Password")
                    {
                        // On a proxy login failure, Dispatcher.Invoke completes the delegate
                        // before returning. The delegate switches ProxyData to the custom proxy
                        // and opens the proxy dialog so the user can enter new settings.
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            GeneralEvents.Reference.publishInfoEvents(this, Constants.WindowName.CancelError);
                            CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(Constants.WindowName.CancelError, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            ProxyData.Reference.IsCustomProxy = true;
                            m_WndProxy = new ProxyWindow();
                            bool? result = m_WndProxy.ShowDialog();
                            btnSubmit.IsEnabled = true;
                        }));
                    }
                    else
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + protocolEx.ToString());
                            DisplayMessageStating_Send_Response_Not_Working();
                            btnSubmit.IsEnabled = true;
                        }));
                    }
                    return;
                }
                catch (WebException webex)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + webex.ToString());

                    // A WebException with this message checks whether a custom proxy with an
                    // address or port is configured. If so, the user is asked to verify it;
                    // otherwise ProxyData switches to the custom proxy. The proxy dialog opens in
                    // both cases.
                    if (webex.Message == "Wrong UserId/Password")
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            if (ProxyData.Reference.IsCustomProxy && (ProxyData.Reference.ProxyAddress.Length > 0 || ProxyData.Reference.ProxyPort > 0))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Unable to connect through the configured proxy. Please verify the proxy settings.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(Constants.WindowName.CancelError, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                ProxyData.Reference.IsCustomProxy = true;
                            }
                            m_WndProxy = new ProxyWindow();
                            bool? result = m_WndProxy.ShowDialog();
                            btnSubmit.IsEnabled = true;
                        }));
                    }
                    else
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            DisplayMessageStating_Send_Response_Not_Working();
                            btnSubmit.IsEnabled = true;
                        }));
                    }
                    return;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + ex.ToString());

                    // Any other exception follows the same message-based choice as the
                    // WebException branch above.
                    if (ex.Message == "Wrong UserId/Password")
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            if (ProxyData.Reference.IsCustomProxy && (ProxyData.Reference.ProxyAddress.Length > 0 || ProxyData.Reference.ProxyPort > 0))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Unable to connect through the configured proxy. Please verify the proxy settings.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(Constants.WindowName.CancelError, Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                ProxyData.Reference.IsCustomProxy = true;
                            }
                            m_WndProxy = new ProxyWindow();
                            bool? result = m_WndProxy.ShowDialog();
                            btnSubmit.IsEnabled = true;
                        }));
                    }
                    else
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            DisplayMessageStating_Send_Response_Not_Working();
                            btnSubmit.IsEnabled = true;
                        }));
                    }
                    return;
                }
                finally
                {
                    //Instatanious enabling of submit button.(Might me required if we go for re-sending option in future).
                    btnSubmit.IsEnabled = true;
                    // The client is closed through the utility on every outcome, including the
                    // early returns in the catch blocks.
                    Global.Utility.CloseMailServiceClient(proxy);
                }

                // The success message depends on the selection, checked in this order, so a name
                // that contains more than one marker gets the first matching message.
                if (currentWindowSelection.Contains(FeelItSayItEnum.itsatTT))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Thank you for rating the application.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                else if (currentWindowSelection.Contains(FeelItSayItEnum.itsatWEB))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Thank you for rating the web site.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                else if (currentWindowSelection.Contains(FeelItSayItEnum.isit))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Your issue has been reported successfully.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                // Closing the window does not end this method. The control values read below are
                // still available.
                this.Close();

                // Assigned again because the earlier assignment only happens on the rating branch.
                // Issue reports send the control's current value.
                dRating = feedBackRating.Value;
                // In the tracking data, IsHappy is true for rating feedback. ShareType holds the
                // free text or the selected category for issue reports, and the radio button name
                // for ratings.
                UATFeelItSayIt feelItSayIt = new UATFeelItSayIt
                {
                    Comment = csComment,
                    IsHappy = !currentWindowSelection.Contains(FeelItSayItEnum.isit),
                    Rating = dRating.ToString(),
                    Email = txtMail.Text,
                    PhoneNo = txtPhoneNo.Text,
                    ShareType = currentWindowSelection.Contains(FeelItSayItEnum.isit) ?
                        cmbFeedBackCategory.Text == FeelItSayItConstants.itDifferentProd ?
                        txtShareType.Text : cmbFeedBackCategory.SelectedValue.ToString() :
                                                        currentWindowSelection
                };

                feelItSayItInfo = feelItSayIt;
                // Sent after the window has closed, so a failure here goes to the outer catch,
                // which logs it and shows the generic message.
                UserActivityTracking.SendToServer(feelItSayItInfo);

                #endregion Submit
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnSubmit_() :" + ex.ToString());
                DisplayMessageStating_Send_Response_Not_Working();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Captures the screenshot again.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hplinkRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the preview first means the old capture is not shown while the window is
            // hidden and captured again.
            imgPrintScreen.Source = null;
            InitializeLayout();
        }
        /// <summary>
        /// Funcion for display screenshot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgPrintScreen_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The Tag of the expand image holds "Hidden" or "Visible" as the toggle state.
                // Expanding animates the preview grid's margin to -419 left, -105 top, 50 right
                // and -76 bottom over half a second, which enlarges it beyond its slot.
                if (imgPrintScreenExpand.Tag.ToString().Equals("Hidden"))
                {
                    // HoldEnd keeps the final margin after the animation ends, so the next click
                    // animates back from that value.
                    ThicknessAnimation margin = new ThicknessAnimation(
                          new Thickness(0, 0, 0, 0),
                          new Thickness(-419, -105, 50, -76),
                          new Duration(TimeSpan.FromSeconds(0.5)),
                          FillBehavior.HoldEnd);

                    grid_PrintScreen.BeginAnimation(FrameworkElement.MarginProperty, margin);
                    grid_PrintScreen.BringIntoView();
                    imgPrintScreenExpand.Tag = imgPrintScreenExpand.Tag.ToString().Replace("Hidden", "Visible");
                    bool focused = imgPrintScreenExpand.Focus();
                }
                else
                {
                    ThicknessAnimation margin = new ThicknessAnimation(
                         new Thickness(-419, -105, 50, -76),
                         new Thickness(0, 0, 0, 0),
                         new Duration(TimeSpan.FromSeconds(0.5)),
                         FillBehavior.HoldEnd);

                    grid_PrintScreen.BeginAnimation(FrameworkElement.MarginProperty, margin);
                    imgPrintScreenExpand.Tag = imgPrintScreenExpand.Tag.ToString().Replace("Visible", "Hidden");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:imgPrintScreen_MouseLeftButtonDown() :" + ex.ToString());
            }
        }
        /// <summary>
        /// Opens the tell a friend window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTellAFriend_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Applies to logged-out users. If the mail address fails the pattern while a name
                // is present, they get a direct invalid-mail message. If the name is missing, the
                // combined message below covers both problems.
                if (!(LoginUser == true))
                {
                    if (txtMail.Text.Length > 0)
                    {
                        if (!IsValidEmail())
                        {
                            if (txtName.Text.Length > 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Please enter a valid E-mail ID.", Constants.CaptionInfo,
                                     CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return;
                            }
                        }
                    }
                }
                TellAFriend taf;
                if (LoginUser != true)
                {
                    // Runs when mail or name is empty. Empty or invalid mail sets Error6. A
                    // missing name then sets Error5 when no mail error was set, or replaces the
                    // text with Error9 when one was. For example, empty mail and empty name give
                    // Error9, and valid mail with an empty name gives Error5.
                    if (txtMail.Text.Length == 0 || txtName.Text.Length == 0)
                    {
                        string sErrMess = string.Empty;
                        if (txtMail.Text.Length == 0)
                            sErrMess = ResFeelItSayIt.Error6;
                        if (txtMail.Text.Length > 0)
                        {
                            if (!IsValidEmail())
                                sErrMess = ResFeelItSayIt.Error6;
                        }
                        if (txtName.Text.Length == 0)
                        {
                            if (string.IsNullOrWhiteSpace(sErrMess))
                            {
                                sErrMess = sErrMess + ResFeelItSayIt.Error5;
                            }
                            else
                            {
                                sErrMess = ResFeelItSayIt.Error9;
                            }
                        }
                        CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show(sErrMess, Constants.CaptionInfo,
                            CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }
                }
                // The dialog opens only when both fields have text. Logged-in users skip the
                // checks above, so if a field is empty for them, nothing opens.
                taf = null;
                if (txtName.Text.Length > 0)
                {
                    if (txtMail.Text.Length > 0)
                    {
                        taf = new TellAFriend(txtName.Text, txtMail.Text);
                    }
                }
                if (taf != null)
                {
                    // Making this window the owner keeps the dialog above it, and the dialog
                    // closes when this window closes.
                    taf.Owner = this;
                    bool? result = taf.ShowDialog();

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnTellAFriend_Click() :" + ex.ToString());
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            IInputElement focusedControl = FocusManager.GetFocusedElement(this);
        }

        /// <summary>
        /// Text that does not parse as a 64-bit integer loses the character just before the caret.
        /// For example, "98a" with the caret at 3 becomes "98" with the caret at 2. Setting Text
        /// raises this handler again for the shortened text.
        /// </summary>
        private void txtContactNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            Int64 number1;
            try
            {
                if (Int64.TryParse(txtbox.Text, out number1) == false)
                {
                    #region NotInt
                    int iPos = txtbox.CaretIndex - 1;
                    txtbox.Text = txtbox.Text.Remove(iPos, 1);
                    txtbox.CaretIndex = iPos;
                    txtbox.SelectionStart = 0;
                    #endregion NotInt
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(null, "NTWND: txtContactNo_TextChanged ()=>" + ex.Message + ":" + ex.StackTrace);
            }
        }
        private void txtCustomerId_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
        private void txtLoginId_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            // Text that fails the csSpecialChars pattern loses the character before the caret.
            // With the caret at 0 there is no character before it, so the text is left unchanged.
            if (!new Regex(Constants.csSpecialChars).IsMatch(txtbox.Text))
            {
                if (txtbox.CaretIndex <= 0)
                {
                    return;
                }
                int iCursorindex = txtbox.CaretIndex - 1;
                txtbox.Text = txtbox.Text.Remove(iCursorindex, 1);
                txtbox.CaretIndex = iCursorindex;
                txtbox.SelectionStart = 0;
            }
        }
        private void hpFaceBook_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the link through the shell's default handler. A failure is only logged.
                Process process = Process.Start(WebLinks.LinkFacebook);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:btnTellAFriend_Click() :" + ex.ToString());
            }
        }
        /// <summary>
        /// Called on camera click loginUser will be true if user was login while open property window.
        /// </summary>
        /// <param name="isLoggedIn"></param>
        public void CameraIconClick(bool isLoggedIn)
        {
            // Marks the next radio-button check as the first load. Checking rbIsIt then raises
            // RadioButton_Checked if that button was not already checked, which runs the full
            // setup with the issue-report selection.
            try
            {
                LoginUser = isLoggedIn;
                mb_IsLoadedFirstTime = true;
                rbIsIt.IsChecked = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:CameraIconClick() :" + ex.ToString());
            }
        }
        /// <summary>
        /// Sets the login state and prepares the controls for the selected feedback.
        /// </summary>
        /// <param name="wndName"></param>
        /// <param name="isLoggedIn"></param>
        public void SetRequiredControls(string wndName, bool isLoggedIn)
        {
            try
            {
                LoginUser = isLoggedIn;
                if (LoginUser == true)
                {
                    // Only customers get the flag that lets PopulateTextbox fill in mail and phone
                    // from the user info.
                    if (Constants.CurrentUserType == Constants.UserType.Customer)
                        mb_IsBackOfficeUser = true;
                    else
                        mb_IsBackOfficeUser = false;
                    //This method will populate all contact related information of logged in user
                    PopulateTextbox();
                }
                // The main canvas is collapsed for logged-in users and for any call made outside
                // the first-load path. The first-load branch of RadioButton_Checked makes it
                // visible again right after this call.
                if ((mb_IsLoadedFirstTime == false) || LoginUser == true)
                {
                    this.main_canvas.Visibility = Visibility.Collapsed;
                }
                FeedbackTextBoxes(wndName);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:SetRequiredControls() :" + ex.ToString());
            }
        }
        /// <summary>
        /// This method will populate all contact related information of logged in user
        /// </summary>
        private void PopulateTextbox()
        {
            try
            {
                if (LoginUser == true)
                {
                    txtLoginId.Text = UserInfo.LoginID;
                    txtCustomerId.Text = UserInfo.ClientCode;
                    // Joins first, middle and last names with single spaces, so an empty middle
                    // name leaves two spaces, as in "A  C".
                    txtName.Text = string.Concat(new string[] { UserInfo.FirstName, " ", UserInfo.MiddleName, " ", UserInfo.LastName });
                    if (mb_IsBackOfficeUser)
                    {
                        // Mail and phone are filled in only when the user info dictionary contains
                        // those keys.
                        if ((UserInfo.dicUserInfo).ContainsKey("Email"))
                            txtMail.Text = UserInfo.Email;
                        if ((UserInfo.dicUserInfo).ContainsKey("MobileNo"))
                            txtPhoneNo.Text = UserInfo.MobileNo;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:PopulateTextbox() :" + ex.ToString());
            }
        }

        /// <summary>
        /// This method will change the buttons and description based on the Selection.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The first check after CameraIconClick runs the full setup, shows the canvas and
                // then clears the flag. Later checks only refresh the categories and labels for
                // the new selection.
                if (mb_IsLoadedFirstTime == true)
                {
                    // The radio button's Name becomes the selection string that the submit path
                    // tests with Contains.
                    currentWindowSelection = ((RadioButton)sender).Name.ToString();
                    SetRequiredControls(currentWindowSelection, m_bLoginUser);
                    main_canvas.Visibility = Visibility.Visible;
                    mb_IsLoadedFirstTime = false;
                }
                else
                {
                    currentWindowSelection = ((RadioButton)sender).Name.ToString();
                    FeedbackTextBoxes(currentWindowSelection);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:FeedbackTextBoxes() :" + ex.ToString());
            }
        }
        /// <summary>
        /// Sets titles, categories and visible sections for the selected feedback.
        /// </summary>
        /// <param name="currentValue"></param>
        private void FeedbackTextBoxes(string currentValue)
        {
            try
            {
                // Replaces the placeholder in both titles with the product name. After the first
                // replacement, later calls find no placeholder and leave the text as it is.
                tbTitle.Text = tbTitle.Text.Replace("rbTT/rbIsIt", Constants.ProductName);
                tbSubTitle.Text = tbSubTitle.Text.Replace("rbTT/rbIsIt", Constants.ProductName);
                if (cmbFeedBackCategory.ItemsSource != null)
                {
                    // ItemsSource is cleared before the category list for this selection is
                    // assigned. Index 0 then selects the first entry, which the submit check
                    // compares against the placeholder text.
                    cmbFeedBackCategory.ItemsSource = null;
                }
                cmbFeedBackCategory.ItemsSource = FeedbackCategories.GetCategories(currentValue);
                cmbFeedBackCategory.SelectedIndex = 0;

                if (currentValue != null)
                {
                    // The three branches compare against itsatTT, itsatWEBNew and the literal
                    // rbIsIt. Any other value keeps the previous title, labels and visibility.
                    if (currentValue == FeelItSayItEnum.itsatTT)
                    {
                        this.Title = "Rate the application";
                        if (LoginUser == true)
                        {
                            if (!string.IsNullOrWhiteSpace(UserInfo.MiddleName))
                            {
                                // The greeting includes the middle name only when it contains
                                // non-whitespace text.
                                InfoTextBox.Text = string.Concat(new string[] { "Dear ", UserInfo.FirstName, " ", UserInfo.MiddleName, " ", UserInfo.LastName, ", please share your experience with us." });
                            }
                            else
                            {
                                InfoTextBox.Text = string.Concat(new string[] { "Dear ", UserInfo.FirstName, " ", UserInfo.LastName, ", please share your experience with us." });
                            }
                        }
                        else
                        {
                            InfoTextBox.Text = "Please share your experience of the application with us.";
                        }
                        tbCategoryTitle.Text = "Feedback about";
                        wpRating.Visibility = Visibility.Visible;
                        grdScreenShot.Visibility = Visibility.Hidden;
                        grdShare.Visibility = Visibility.Visible;
                        chkAttachTTScreenShot.Visibility = Visibility.Visible;
                        // Application ratings show the rating row and the share area, hide the
                        // issue screenshot grid, and show and check the second screenshot box.
                        chkAttachTTScreenShot.IsChecked = true;
                    }
                    else if (currentValue == FeelItSayItEnum.itsatWEBNew)
                    {
                        this.Title = "Rate the web site";
                        InfoTextBox.Text = "Please share your experience of the web site with us.";
                        tbCategoryTitle.Text = "Feedback about";
                        wpRating.Visibility = Visibility.Visible;
                        grdScreenShot.Visibility = Visibility.Hidden;
                        grdShare.Visibility = Visibility.Visible;
                        chkAttachTTScreenShot.Visibility = Visibility.Collapsed;
                    }
                    else if (currentValue == "rbIsIt")
                    {
                        this.Title = "Report an issue";
                        InfoTextBox.Text = "Please describe the issue you are facing.";
                        tbCategoryTitle.Text = "Issue type";
                        wpRating.Visibility = Visibility.Collapsed;
                        grdShare.Visibility = Visibility.Hidden;
                        grdScreenShot.Visibility = Visibility.Visible;
                        // Issue reports hide the rating controls and check the screenshot box
                        // again, since submit requires it.
                        chkAttachScreenShot.IsChecked = true;
                        chkAttachTTScreenShot.Visibility = Visibility.Collapsed;
                    }
                }
                bool focused = cmbFeedBackCategory.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:FeedbackTextBoxes() :" + ex.ToString());
            }
        }

        private void cmbCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Ignores changes that remove more items than they add, such as clearing
                // ItemsSource, which drops the selection without selecting anything new.
                if (e.AddedItems.Count < e.RemovedItems.Count)
                {
                    return;
                }
                // The different-product choice opens row 1 for the free-text box. Moving away from
                // it collapses the row to zero height and clears the text, so stale text is not
                // submitted.
                if (((ComboBox)sender).SelectedValue.ToString() == FeelItSayItConstants.itDifferentProd)
                {
                    grdFeedback.RowDefinitions[1].Height = GridLength.Auto;
                }
                else if (grdFeedback.RowDefinitions[1].Height == GridLength.Auto)
                {
                    txtShareType.Text = string.Empty;
                    grdFeedback.RowDefinitions[1].Height = new GridLength(0);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents(this, "NTWND:cmbCategory_SelectionChanged() :" + ex.ToString());
            }
        }

        /// <summary>
        /// Sends the changed details to the mail service.
        /// </summary>
        public static void SendAPChangeDetails()
        {
            // Static, so it uses no window state. It compresses the change details from UserInfo
            // with CXceed, sends them through a new mail client, and reports success or failure
            // with a message box and an event.
            try
            {
                MailServiceClient proxy = Global.Utility.GetMailServiceClient();
                CXceed objXceed = new CXceed();
                proxy.SendAPChangeDetails(objXceed.Compress(UserInfo.GetAPChangeDetails()));
                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Details sent successfully.", Constants.CaptionInfo);
                GeneralEvents.Reference.publishInfoEvents("WndErrorsScreen", "Details sent successfully.");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.publishGeneralEvents("WndErrorsScreen", "SendAPChangeDetails() :" + ex.Message + ":" + ex.StackTrace);
                CustomMessageBox.CustomMessageBox.MessageBoxResult results = CustomMessageBox.CustomMessageBox.Show("Unable to send the details. Please try again later.", Constants.CaptionInfo);
            }
        }

        /// <summary>
        /// Runs on the UI thread after the capture thread's BeginInvoke. ShowDialog blocks this
        /// operation until the window closes, while its nested loop keeps processing queued work
        /// such as loading the preview.
        /// </summary>
        private void ShowAfterScreenshot()
        {
            this.UpdateLayout();
            bool? result = this.ShowDialog();
        }

        #region Shadow For Ctrl_ImagePreview
        private void LoadScreenshotImage()
        {
            // The stream is rewound only when it holds data. Setting DecodePixelHeight on its own
            // makes the decoder scale to 1024 pixels high and keep the aspect ratio, so a
            // 1920x1080 capture decodes at about 1820x1024.
            BitmapImage bmpImg = new BitmapImage();
            bmpImg.BeginInit();
            if (m_stream.Length != 0)
            {
                m_stream.Position = 0;
            }
            bmpImg.StreamSource = m_stream;
            bmpImg.DecodePixelHeight = 1024;
            bmpImg.EndInit();
            imgPrintScreen.Source = null;
            //Assigning the Image To The UI
            imgPrintScreen.Source = bmpImg;
        }
        #endregion
    }
}
