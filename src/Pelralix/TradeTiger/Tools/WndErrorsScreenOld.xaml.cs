/*
 * Lets the user send a feedback message to a remote endpoint, with an optional screenshot of the
 * primary screen. CaptureScreen hides the window and starts a background thread that grabs the
 * screen into the shared imageStream, shows the window again and builds a scaled preview on the UI
 * thread. btnSubmit_Click checks the visible contact fields and the message, disables the submit
 * button and starts ThreadMethod on a background thread. ThreadMethod reads UI values through the
 * dispatcher, builds a pipe-separated body, POSTs it and shows a message box based on the reply or
 * the failure. ApplySettings sets isValid and isTTIconApplied, which shape that body and those
 * messages; until it is called both stay false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.Windows.Input;
using System.IO;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows;
using System.Windows.Documents;
using Pelralix.TradeTiger.PingUtility;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows.Threading;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Window for reporting a problem with an optional capture of the screen
    /// </summary>
    public partial class WndErrorsScreenOld : Window
    {
        /// <summary>
        /// Response stream of the last POST, kept as a field so the finally block in ThreadMethod
        /// can close it whatever branch ran.
        /// </summary>
        Stream xmlStream;
        /// <summary>
        /// Response of the last POST, closed in the finally block of ThreadMethod together with
        /// xmlStream.
        /// </summary>
        System.Net.HttpWebResponse webResponse;
        /// <summary>
        /// Encoded screenshot written by getRTB_Image; it is read for the preview and, when the
        /// attach box is ticked, Base64-encoded into the request body. Each save seeks to 0 first,
        /// so a new capture writes from the start.
        /// </summary>
        MemoryStream imageStream = new MemoryStream();
        BitmapImage bitmap = new BitmapImage();
        /// <summary>
        /// Results of the last contact check in btnSubmit_Click; they are set only when both
        /// contact boxes are visible.
        /// </summary>
        bool isValidEmail = false;
        bool isValidMobile = false;
        /// <summary>
        /// True when ApplySettings got a non-empty client id; the body then carries the logged-in
        /// user's details instead of the typed contact number and mail id.
        /// </summary>
        bool isValid = false;
        /// <summary>
        /// Chooses between the two product names used in the body and in the success message.
        /// </summary>
        bool isTTIconApplied = false;

        /// <summary>
        /// Any exception during setup is logged through DumpException instead of being thrown, so
        /// the window object is still created.
        /// </summary>
        public WndErrorsScreenOld()
        {
            try
            {
                InitializeComponent();
                FocusFirstElementInWindow.SetFocusToFirstChild(this);
                this.KeyDown += new KeyEventHandler(WndErrorsScreen_KeyDown);
                ProxyData proxydata = ProxyData.Reference;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DumpException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Escape closes the window through SafeClose.
        /// </summary>
        void WndErrorsScreen_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                WindowExtensions.SafeClose(this);
            }
        }
        /// <summary>
        /// F10 arrives as a system key in WPF, so SystemKey is checked rather than Key; it moves
        /// focus back to the first child.
        /// </summary>
        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.SystemKey)
            {
                case Key.F10:
                    FocusFirstElementInWindow.SetFocusToFirstChild(this);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Changing the visibility of mobile and mail controls
        /// </summary>
        /// <param name="visible">visibility flag</param>
        public void VisibleControls(bool visible)
        {
            if (visible)
            {
                PelraLixContactNo.Visibility = Visibility.Collapsed;
                txtContactNo.Visibility = Visibility.Collapsed;
                txtMailId.Visibility = Visibility.Collapsed;
                PelraLixMailId.Visibility = Visibility.Collapsed;
            }
            else
            {
                PelraLixContactNo.Visibility = Visibility.Visible;
                txtContactNo.Visibility = Visibility.Visible;
                txtMailId.Visibility = Visibility.Visible;
                PelraLixMailId.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Capture the image of the primary screen
        /// </summary>
        public void CaptureScreen()
        {
            try
            {
                this.Hide();
                Thread thread2 = new Thread(new ThreadStart(getRTB_Image));
                thread2.IsBackground = true;
                thread2.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DumpException(this, ex.ToString());
            }
        }
        /// <summary>
        /// Getting image of the primary screen
        /// </summary>
        void getRTB_Image()
        {
            // The 200 ms wait gives the hidden window time to leave the screen before the pixels
            // are copied.
            Thread.Sleep(200);
            Bitmap b;

            System.Drawing.Rectangle s = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            int width = (int)s.Width;
            s = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            int height = (int)s.Height;
            b = new Bitmap(width, height);
            Graphics gfxScreenshot = Graphics.FromImage(b);

            s = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            int x = (int)s.X;
            s = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            int y = (int)s.Y;

            int bulB = 0;
            int ilR = 0;
            s = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            System.Drawing.Size mSz = (System.Drawing.Size)s.Size;
            // Copies from screen point (x, y) into the bitmap at (0, 0) for the full screen size;
            // with a 1920x1080 primary screen at 0,0 that is the whole screen into a 1920x1080
            // bitmap.
            gfxScreenshot.CopyFromScreen(x, y, bulB, ilR, mSz, CopyPixelOperation.SourceCopy);

            try
            {
                // Rewinds before saving so the image is written from the start of the shared
                // stream.
                imageStream.Seek(0, SeekOrigin.Begin);
                b.Save(imageStream, Constants.ErrorImageFormat);
            }
            catch (System.InvalidOperationException ioe)
            {
                // Each exception type is logged under its own tag; the bitmap is disposed in
                // finally, while the encoded bytes stay in imageStream.
                GeneralEvents.Reference.DumpException(this, "ERRWNDTTINTERNET_OLD_CPATURESCREEN_INVALIDOP : " + ioe.Message + " Stack Trace : " + ioe.StackTrace);
            }
            catch (System.IO.IOException ioe)
            {
                GeneralEvents.Reference.DumpException(this, "ERRWNDTTINTERNET_OLD_CPATURESCREEN_IOEXCEPTION : " + ioe.Message + " Stack Trace : " + ioe.StackTrace);
            }
            catch (Exception ioe)
            {
                GeneralEvents.Reference.DumpException(this, "ERRWNDTTINTERNET_OLD_CPATURESCREEN : " + ioe.Message + " Stack Trace : " + ioe.StackTrace);
            }
            finally
            {
                b.Dispose();
            }
            // Show is marshalled to the UI thread and not awaited, so the preview below may be
            // built before or after the window reappears.
            DispatcherOperation result = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)delegate
            {
                this.Show();
            });
            ViewOnImageControl();
        }
        /// <summary>
        /// Converting Stream object to Bitmap
        /// </summary>
        public void ViewOnImageControl()
        {
            try
            {
                if (imageStream != null)
                {
                    DispatcherOperationStatus result = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            bitmap = new BitmapImage();
                            bitmap.BeginInit();
                            // Save left the position at the end, so the stream is rewound before
                            // decoding.
                            imageStream.Seek(0, SeekOrigin.Begin);
                            bitmap.StreamSource = imageStream;
                            // Decodes at 200 pixels wide and keeps the aspect ratio: a 1920x1080
                            // capture becomes about 200x113, which keeps the preview small.
                            bitmap.DecodePixelWidth = 200;
                            bitmap.EndInit();
                            imgCapture.Source = bitmap;
                        }).Wait();


                }

            }
            catch (InvalidOperationException invalid)
            {
                GeneralEvents.Reference.DumpException(this, invalid.ToString());
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.DumpException(this, exc.ToString());
            }
        }
        /// <summary>
        /// Clicking the text block moves focus back to the first control in the window.
        /// </summary>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FocusFirstElementInWindow.SetFocusToFirstChild(this);
        }
        /// <summary>
        /// Assigning tt icon to window based on flag value
        /// </summary>
        /// <param name="iconFlag">Flag value to decide which icon to assign</param>
        /// <param name="clientId">clientID value</param>
        public void ApplySettings(bool iconFlag, string clientId)
        {
            try
            {
                isTTIconApplied = iconFlag;
                if (iconFlag)
                {

                    Uri iconUri = new Uri("pack://application:,,,/Pelralix.TradeTiger;component/Images/tradetiger0-icon.ico", UriKind.RelativeOrAbsolute);
                    this.Icon = BitmapFrame.Create(iconUri);
                    this.ChangeTitle("PelraLix TradeTiger");
                    lblTTInfo.Content = "PelraLix TradeTiger would like to request details";
                    lblMailId.Content = "PelraLix MailId";
                }
                else
                {
                    Uri iconUri = new Uri("pack://application:,,,/Pelralix.TradeTiger;component/Images/TT_WhiteBG.ico", UriKind.RelativeOrAbsolute);
                    this.Icon = BitmapFrame.Create(iconUri);
                    this.ChangeTitle("TradeTiger");
                    lblTTInfo.Content = "TradeTiger would like to request details";
                    lblMailId.Content = "TradeTiger MailId";
                }
                if (clientId.Length == 0)
                {
                    isValid = false;
                }
                else
                {
                    isValid = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DumpException(this, ex.ToString());
            }
        }
        /// <summary>
        /// Mail sending process - before that validating msg, mobile number, mail Id
        /// </summary>
        /// <param name="sender">Object that calls this method </param>
        /// <param name="e">RoutedEventArgs instance</param>
        void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txtMailId.Visibility == Visibility.Visible)
                {
                    if (txtContactNo.Visibility == Visibility.Visible)
                    {
                        string invalidMailIDsMSG = string.Empty;
                        isValidEmail = ValidEmailAddress();
                        isValidMobile = ValidMobileNo();
                        if (!isValidEmail)
                        {
                            invalidMailIDsMSG = "Mail ID";
                        }
                        if (!isValidMobile)
                        {
                            if (invalidMailIDsMSG.Length > 0)
                            {
                                invalidMailIDsMSG = invalidMailIDsMSG + " and Mobile Number";
                            }
                            else
                            {
                                invalidMailIDsMSG = "Mobile Number";
                            }
                        }
                        if (invalidMailIDsMSG.Length > 0)
                        {
                            var result = CustomMessageBox.CustomMessageBox.Show("Please enter valid " + invalidMailIDsMSG + ".", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }
                }
                // A message is required. The button is disabled before the worker starts, so a
                // second click cannot start another send while one is running; ThreadMethod
                // enables it again.
                if (txtMsg.Text.Length > 0)
                {
                    btnSubmit.IsEnabled = false;
                }
                else
                {
                    var result = CustomMessageBox.CustomMessageBox.Show("Please enter Message.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return;
                }

                Thread thread = new Thread(new ThreadStart(ThreadMethod));
                thread.IsBackground = true;
                thread.Start();
            }
            catch (InvalidOperationException invalid)
            {
                GeneralEvents.Reference.DumpException(this, invalid.ToString());
            }
            catch (NotSupportedException invalid)
            {
                GeneralEvents.Reference.DumpException(this, invalid.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DumpException(this, ex.ToString());
            }

        }

        /// <summary>
        /// Runs on the background thread from btnSubmit_Click. With isValid true the body has 9
        /// pipe-separated fields: four identity fields, "&lt;product&gt; Feedback", message, rich
        /// text, Base64 image or empty, and True/False for the attachment. With isValid false the
        /// identity fields are empty and the contact number and mail id are inserted before the
        /// last field, giving 11.
        /// </summary>
        private void ThreadMethod()
        {
            StringBuilder stringbuild = new StringBuilder();
            string tableHTML = string.Empty;
            StreamWriter writer = null;
            try
            {
                // Plain text of the rich text box; its pipes are replaced by spaces below so it
                // cannot shift the field positions.
                tableHTML = new TextRange(rtbMsg.Document.ContentStart, rtbMsg.Document.ContentEnd).Text;
                if (isValid)
                {
                    // Advisors send their login id in the first field; other users send the client
                    // name there.
                    if (UserInfo.UserType == Constants.UserType.ADVISOR)
                    {
                        stringbuild.Append(UserInfo.LoginID).Append("|").Append(UserInfo.ClientCode).Append("|").Append(UserInfo.LoginID).Append("|").Append(UserInfo.AdminClientInfo.DPId).Append("|");
                    }
                    else
                    {
                        stringbuild.Append(UserInfo.ClientCustName).Append("|").Append(UserInfo.ClientCode).Append("|").Append(UserInfo.LoginID).Append("|").Append(UserInfo.AdminClientInfo.DPId).Append("|");
                    }
                }
                else
                {
                    stringbuild.Append(string.Empty).Append("|").Append(string.Empty).Append("|").Append(string.Empty).Append("|").Append(string.Empty).Append("|");
                }
                // The UI controls are read inside this dispatcher delegate, and Wait makes sure
                // the body is complete before the request is built from it.
                DispatcherOperationStatus status = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)delegate
                {
                    string productName;
                    if (!isTTIconApplied)
                    {
                        productName = "TradeTiger";
                    }
                    else
                    {
                        productName = "PelraLix TradeTiger";
                    }
                    // Only the message and the rich text have pipes replaced by spaces; the
                    // contact number and mail id are appended as typed.
                    stringbuild.Append(productName).Append(" Feedback|").Append(txtMsg.Text.Replace("|", " ")).Append("|").Append(tableHTML.Replace("|", " ")).Append("|");
                    if (chkAttachImage.IsChecked == true)
                    {
                        stringbuild.Append(Convert.ToBase64String(imageStream.ToArray())).Append("|");
                    }
                    else
                    {
                        stringbuild.Append(string.Empty).Append("|");
                    }
                    if (!isValid)
                    {
                        stringbuild.Append(txtContactNo.Text).Append("|");
                        stringbuild.Append(txtMailId.Text).Append("|");
                    }
                    bool isImageAttached = chkAttachImage.IsChecked == true;
                    stringbuild.Append(isImageAttached.ToString());
                }).Wait();
                // With default-proxy mode on, the system default proxy and the current user's
                // credentials are used only when the ProxyEnable value under the current user's
                // Security key exists and reads "0". Custom mode uses the address, port and
                // credentials stored in ProxyData. Otherwise the request keeps its own proxy
                // setting.
                HttpWebRequest wr = (HttpWebRequest)WebLinks.LinkFeelItSayIt.ConvertToWebRequest();
                RegistryKey rKey = Registry.CurrentUser.OpenSubKey("Security");

                if (ProxyData.Reference.IsDefaultProxy == true && rKey.GetValue("ProxyEnable") != null)
                {
                    object proxyEnable = rKey.GetValue("ProxyEnable");
                    if (proxyEnable != null && Convert.ToString(proxyEnable) == "0")
                    {
                        wr.Proxy = System.Net.WebProxy.GetDefaultProxy();
                        wr.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    }
                }
                else if (ProxyData.Reference.IsCustomProxy == true)
                {
                    wr.Proxy = new WebProxy(ProxyData.Reference.ProxyAddress, ProxyData.Reference.ProxyPort);
                    wr.Proxy.Credentials = new NetworkCredential(ProxyData.Reference.UserName, ProxyData.Reference.Kadavusol);
                }

                wr.ContentType = "text/html";
                wr.Method = "POST";
                // The length is counted in UTF-8 bytes, the same encoding StreamWriter uses by
                // default, so a message with "é" counts two bytes for that character and matches
                // what is written.
                wr.ContentLength = Encoding.UTF8.GetByteCount(stringbuild.ToString());
                // 30000 ms, a 30-second limit on getting the request stream and the response.
                wr.Timeout = 30000;
                writer = new StreamWriter(wr.GetRequestStream());
                writer.Write(stringbuild.ToString());
                // Closing the writer flushes the body before the response is requested.
                writer.Close();

                webResponse = (System.Net.HttpWebResponse)wr.GetResponse();

                xmlStream = webResponse.GetResponseStream();

                // The buffer is sized from Content-Length, and one Read must fill it. On a shorter
                // read the method returns with no message shown and the submit button still
                // disabled.
                byte[] buf1 = new byte[webResponse.ContentLength];
                if (xmlStream.Read(buf1, 0, buf1.Length) != buf1.Length)
                {
                    return;
                }
                String returnVal = System.Text.Encoding.UTF8.GetString(buf1);
                // Success means the text before the first '}' ends with "UPDATED": a reply of
                // "{UPDATED}" gives "{UPDATED}" cut to "{UPDATED", which matches. A reply with no
                // '}' makes Substring throw, and the general catch shows the error message.
                int endofResstring = returnVal.IndexOf('}');
                string ResultString = returnVal.Substring(0, endofResstring);
                if (ResultString.EndsWith("UPDATED"))
                {
                    // Invoke runs synchronously on the UI thread. Only this success path closes
                    // the window after enabling the button again.
                    var result2 = this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            if (isTTIconApplied)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Your mail has been sent successfully to PelraLix TradeTiger.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.Show("Your mail has been sent successfully.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            }
                            btnSubmit.IsEnabled = true;
                            WindowExtensions.SafeClose(this);
                        });
                }
                else
                {
                    var result3 = this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                    {
                        CustomMessageBox.CustomMessageBox.Show("Error While Sending Mail.Please try again later.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        btnSubmit.IsEnabled = true;
                    });
                }
            }
            catch (WebException wexp)
            {
                // Any error response is closed so its connection is released.
                if (wexp.Response != null)
                {
                    wexp.Response.Close();
                }
                // A 502 is recognised by the exact English message text; any other wording falls
                // to the generic error below.
                if (Convert.ToString(wexp.Message) == "The remote server returned an error: (502) Bad Gateway.")
                {
                    var result3 = this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            // The proxy hint is added only when custom proxy mode is on with an
                            // address or a port set.
                            if (ProxyData.Reference.IsCustomProxy == true && (ProxyData.Reference.ProxyAddress.Length > 0 || ProxyData.Reference.ProxyPort > 0))
                            {
                                CustomMessageBox.CustomMessageBox.Show("Mail sending Failed - Not able to connect server. Please check the proxy settings.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.Show("Mail sending Failed - Not able to connect server.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            }
                            btnSubmit.IsEnabled = true;
                        });
                }
                else
                {
                    var result4 = this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                    {
                        CustomMessageBox.CustomMessageBox.Show("Error While Sending Mail.Please try again later.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        btnSubmit.IsEnabled = true;
                    });

                }
            }
            catch (InvalidOperationException)
            {
                var result4 = this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                {
                    CustomMessageBox.CustomMessageBox.Show("Error While Sending Mail.Please try again later.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    btnSubmit.IsEnabled = true;
                });
            }
            catch (Exception)
            {
                var result4 = this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                {
                    CustomMessageBox.CustomMessageBox.Show("Error While Sending Mail.Please try again later.", Constants.CaptionInfo, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    btnSubmit.IsEnabled = true;
                });
            }
            finally
            {
                if (xmlStream != null)
                {
                    xmlStream.Close();
                }
                if (webResponse != null)
                {
                    webResponse.Close();
                }
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            WindowExtensions.SafeClose(this);
        }
        /// <summary>
        /// Opens the proxy settings dialog modally and waits for it to close; ThreadMethod reads
        /// ProxyData again at each send.
        /// </summary>
        void hlproxySettings_Click(object sender, RoutedEventArgs e)
        {
            bool? showProxySettings = new ProxyWindow().ShowDialog();
        }
        /// <summary>
        /// Clearing first leaves only the given theme dictionary merged, so themes applied one
        /// after another do not pile up.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }
        
        /// <summary>
        /// On failure the mail box is cleared and focused, so the user retypes the address.
        /// </summary>
        public bool ValidEmailAddress()
        {
            if (IsValidEmailAddress(txtMailId.Text))
            {
                return true;
            }
            else
            {
                txtMailId.Text = "";
                txtMailId.Focus();
                return false;
            }
        }
        /// <summary>
        /// Validating email by checking its pattern
        /// </summary>
        /// <param name="s">the email text that is to be validated</param>
        /// <returns>To tell whether entered email is valid or not - true if email is valid</returns>
        public bool IsValidEmailAddress(string s)
        {
            return new System.Text.RegularExpressions.Regex(@"^[A-Za-z0-9]+(?:[_.+~%-][A-Za-z0-9]+)*" + @"@(?:[A-Za-z0-9]+(?:[-+~%.][A-Za-z0-9]+)*[.])+[a-zA-Z]{2,4}$").Match(s).Success;
        }
        /// <summary>
        /// On failure the contact box is cleared and focused, in the same way as ValidEmailAddress.
        /// </summary>
        public bool ValidMobileNo()
        {
            if (IsValidMobileNo())
            {
                return true;
            }
            else
            {
                txtContactNo.Text = "";
                txtContactNo.Focus();
                return false;
            }
        }
        /// <summary>
        /// Validating mobile number
        /// </summary>
        /// <returns>To tell whether entered mobile number is valid or not - true if mobie number is valid</returns>
        public bool IsValidMobileNo()
        {
            long i;
            return long.TryParse(txtContactNo.Text.Trim(), out i) && txtContactNo.Text.Length >= 10 && txtContactNo.Text.Length <= 15; ;
        }

        void Window_Activated(object sender, EventArgs e)
        {
            IInputElement focusObj = FocusManager.GetFocusedElement(this);
        }

    }
}
