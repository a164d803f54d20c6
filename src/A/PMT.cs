/*
 * Wraps a Gecko web browser so it can be hosted in WPF. The constructor starts the XPCOM engine if
 * it is not running yet, creates the browser, wires its certificate-error, click, context-menu and
 * navigated events, and places it in a WindowsFormsHost exposed through Host. Navigate keeps the
 * BrowserOptions it is given, so GetUrl, GetAuthUrl and GetName read back that instance until the
 * next Navigated event clears it. A certificate failure becomes a Yes/No prompt, and the
 * right-click menu is a WPF ContextMenu kept in the browser's Tag. Most handlers and public
 * methods catch and log their exceptions instead of throwing them.
 */
namespace A
{
    using Gecko;
    using Gecko.Certificates;
    using Gecko.Events;
    using Gecko.IO;
    using Pelralix.TradeTiger;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;
    using System.Windows.Input;

    /// <summary>
    /// Gecko-based browser wrapper; a caller subscribes to Navigated, shows Host, and drives the
    /// page through Navigate.
    /// </summary>
    internal class PMT : WebBrowserHelper
    {
        #region Private Fields

        /// <summary>
        /// Created in the constructor and null only if construction failed, which is why the public
        /// methods check it before use.
        /// </summary>
        private GeckoWebBrowser webBrowser;
        /// <summary>
        /// Built once in webBrowser_BrowserOptionInit and also stored in the browser's Tag, where
        /// the context-menu handler looks for it.
        /// </summary>
        private ContextMenu contextMenu;
        /// <summary>
        /// The menu item added last to contextMenu; its visibility is switched by
        /// webBrowser_ContextMenuOpening.
        /// </summary>
        private MenuItem nspItem;
        /// <summary>
        /// Options of the navigation in progress: set by Navigate, cleared when the Navigated event
        /// is handled.
        /// </summary>
        private BrowserOptions bwOption;

        #endregion Private Fields

        #region Public Constructors

        public PMT()
        {
            try
            {
                #region Intializing FireFox Engine

                // XPCOM is process-wide and must be initialized before any GeckoWebBrowser is
                // created, so a second PMT reuses the engine the first one started.
                if (!Xpcom.IsInitialized)
                {
                    // The engine folder under Constants.CurrentPath is chosen by whether
                    // TWD.IsAssemblyx86 reports true for the running assembly.
                    if (TWD.IsAssemblyx86(System.Reflection.Assembly.GetExecutingAssembly()))
                    {
                        Xpcom.Initialize(Constants.CurrentPath + ADU.A(4552));
                    }
                    else
                    {
                        Xpcom.Initialize(Constants.CurrentPath + ADU.A(4559));
                    }
                }

                #endregion Intializing FireFox Engine

                webBrowser = new GeckoWebBrowser();
                webBrowser.NSSError += new EventHandler<GeckoNSSErrorEventArgs>(this.webBrowser_SSLError);
                webBrowser.DomClick += new EventHandler<DomMouseEventArgs>(this.webBrowser_DomClick);
                // The menu is built and stored in Tag before ShowContextMenu is wired, so the
                // first right-click already finds it.
                this.webBrowser_BrowserOptionInit(webBrowser);
                webBrowser.ShowContextMenu += new EventHandler<GeckoContextMenuEventArgs>(this.webBrowser_ContextMenuOpening);
                Host = new WindowsFormsHost();
                Host.Child = webBrowser;
                // DataContext points at this wrapper, so bindings made on the host resolve against
                // PMT.
                Host.DataContext = this;
                // Navigated goes to webBrowser_DocumentCompleted, which raises this class's
                // Navigated event and clears bwOption.
                webBrowser.Navigated += new EventHandler<GeckoNavigatedEventArgs>(webBrowser_DocumentCompleted);
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the object can be left with webBrowser or Host
                // still null.
                GeneralEvents.Reference.Error(ADU.A(4566), ex);
            }
        }

        #endregion Public Constructors

        #region Public Events

        /// <summary>
        /// Raised with this wrapper as the argument after each completed navigation.
        /// </summary>
        public event Action<object> Navigated;

        #endregion Public Events

        #region Public Properties

        public WindowsFormsHost Host { get; set; }

        #endregion Public Properties

        #region Public Methods

        public void Navigate(BrowserOptions bwOption)
        {
            try
            {
                if (this.webBrowser != null && bwOption != null)
                {
                    // AuthUrl takes precedence only for this emptiness check; both branches below
                    // navigate to bwOption.Url.
                    string URL = !string.IsNullOrEmpty(bwOption.AuthUrl) ? bwOption.AuthUrl : bwOption.Url;
                    if (!string.IsNullOrEmpty(URL))
                    {
                        // Options are stored only when a URL is present, so a rejected call leaves
                        // the previous options in place.
                        this.bwOption = bwOption;
                        if (!string.IsNullOrEmpty(bwOption.PostData))
                        {
                            // With post data, the body and the headers from GetHeader travel in a
                            // MimeInputStream, and the load bypasses the cache.
                            MimeInputStream postData = MimeInputStream.Create();
                            postData.SetData(bwOption.PostData);
                            // Headers are read from the stored options.
                            foreach (KeyValuePair<string, string> header in this.bwOption.GetHeader())
                            {
                                postData.AddHeader(header.Key, header.Value);
                            }

                            bool ret = this.webBrowser.Navigate(bwOption.Url, GeckoLoadFlags.BypassCache, null, postData);
                        }
                        else
                        {
                            // Without post data this is a plain navigation with no extra headers.
                            this.webBrowser.Navigate(bwOption.Url);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(3243), ex);
            }
        }

        /// <summary>
        /// Returns an empty string before the first Navigate and again after a navigation
        /// completes, because webBrowser_DocumentCompleted clears bwOption.
        /// </summary>
        public string GetUrl()
        {
            if (this.bwOption == null)
            {
                return string.Empty;
            }
            return this.bwOption.Url;
        }

        /// <summary>
        /// Same lifetime as GetUrl: empty whenever no options are stored.
        /// </summary>
        public string GetAuthUrl()
        {
            if (this.bwOption == null)
            {
                return string.Empty;
            }
            return this.bwOption.AuthUrl;
        }

        /// <summary>
        /// Same lifetime as GetUrl: empty whenever no options are stored.
        /// </summary>
        public string GetName()
        {
            if (this.bwOption == null)
            {
                return string.Empty;
            }
            return this.bwOption.Name;
        }

        /// <summary>
        /// Sets the WinForms Enabled flag on the hosted control; does nothing if the constructor
        /// failed before the browser was created.
        /// </summary>
        public void Enable(bool isEnabled)
        {
            try
            {
                if (this.webBrowser != null)
                {
                    this.webBrowser.Enabled = isEnabled;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(3298), ex);
            }
        }

        /// <summary>
        /// Disposes the browser before its host; each is null-checked because construction may have
        /// stopped partway.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this.webBrowser != null)
                {
                    this.webBrowser.Dispose();
                }
                if (this.Host != null)
                {
                    this.Host.Dispose();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(3349), ex);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Receives every certificate error through the object-sender overload below.
        /// </summary>
        private void webBrowser_SSLError(GeckoWebBrowser sender, GeckoNSSErrorEventArgs e)
        {
            try
            {
                Certificate certificate = e.Certificate;
                // Asks the user before accepting a failing certificate; only the Yes answer
                // accepts it, and No has the focus by default.
                if (CustomMessageBox.Show(ADU.A(3402) + e.Message + ADU.A(3507) + certificate.IssuerName + ADU.A(3584) + certificate.CommonName + ADU.A(3629) + certificate.Organization + ADU.A(3664) + certificate.Validity.NotAfterLocalTime + ADU.A(3689) + certificate.Validity.NotBeforeLocalTime + ADU.A(3698), A4B.B(), CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.MessageBoxResult.Yes)
                {
                    // Remembers an override for this URI and certificate that covers
                    // untrusted-issuer, name-mismatch and validity-time errors.
                    CertOverrideService.GetService().RememberValidityOverride(e.Uri, certificate, CertOverride.Untrusted | CertOverride.Mismatch | CertOverride.Time, false);
                    // Loads the same URI again so the new override takes effect, and marks the
                    // error handled; after a No answer Handled stays false and Gecko handles the
                    // error itself.
                    sender.Navigate(e.Uri.AbsoluteUri);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(3751), ex);
            }
        }

        /// <summary>
        /// Builds the custom right-click menu. The items are added in a fixed order, and the
        /// certificate item must stay last because webBrowser_ContextMenuOpening finds it by index
        /// Count - 1.
        /// </summary>
        private void webBrowser_BrowserOptionInit(GeckoWebBrowser webBrowser)
        {
            try
            {
                this.contextMenu = new ContextMenu();

                MenuItem printpage = new MenuItem();
                printpage.Header = ADU.A(3820);
                MenuItem allowPlugins = new MenuItem();
                allowPlugins.Header = ADU.A(3831);

                contextMenu.Items.Clear();
                // Each lambda captures the browser passed in, so the actions always target this
                // instance's control.
                printpage.Click += (sender, e) => this.webBrowser_PrintPage(webBrowser);
                contextMenu.Items.Add(printpage);
                allowPlugins.Click += (sender, e) => this.webBrowser_AllowPlugins(webBrowser);
                contextMenu.Items.Add(allowPlugins);

                MenuItem item = new MenuItem();
                item.Header = ADU.A(3846);
                this.nspItem = item;

                contextMenu.Items.Add(this.nspItem);
                this.nspItem.Click += (sender, e) => this.webBrowser_OverrideCertification(webBrowser);

                // Tag carries the menu to the ShowContextMenu handler, which opens it only when
                // Tag holds a ContextMenu.
                webBrowser.Tag = contextMenu;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(3871), ex);
            }
        }

        /// <summary>
        /// Shows the last menu item only while a Ctrl key is held as the menu opens, and collapses
        /// it otherwise.
        /// </summary>
        private void webBrowser_ContextMenuOpening()
        {
            try
            {
                MenuItem overrideItem = (MenuItem)this.contextMenu.Items[this.contextMenu.Items.Count - 1];
                overrideItem.Visibility = (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(3946), ex);
            }
        }

        private void webBrowser_PrintPage(GeckoWebBrowser webBrowser)
        {
            // These two calls sit outside the try block, so an exception here is not logged by
            // this method.
            nsISupports domWindow = webBrowser.Window.DomWindow;
            nsIWebBrowserPrint webBrowserPrint = Xpcom.QueryInterface<nsIWebBrowserPrint>((object)domWindow);
            try
            {
                nsIPrintSettings printSettings = webBrowserPrint.GetGlobalPrintSettingsAttribute();
                PrintDialog printDlg = new PrintDialog();
                // Print runs whether or not the dialog was confirmed; without confirmation the
                // global print settings are used unchanged.
                bool? flag = printDlg.ShowDialog();

                if (flag == true)
                {
                    // The printer chosen in the WPF dialog is copied into the Gecko settings by
                    // its full queue name.
                    printSettings.SetPrinterNameAttribute(new nsAString(printDlg.PrintQueue.FullName));
                    // Print silently, without a Gecko dialog or progress window
                    printSettings.SetPrintSilentAttribute(true);
                    printSettings.SetShowPrintProgressAttribute(false);
                }

                webBrowserPrint.Print(printSettings, null);
            }
            catch (Exception ex)
            {
                WB5Log.Reference(ADU.A(4029) + ex?.ToString());
            }
            finally
            {
                // Both COM references are released in finally, so they are freed even when
                // printing throws.
                if (domWindow != null)
                    Marshal.ReleaseComObject(domWindow);
                if (webBrowserPrint != null)
                    Marshal.ReleaseComObject(webBrowserPrint);
            }
        }

        /// <summary>
        /// Shows the text from ADU.A(4096) followed by the current page URL; when Url is null only
        /// the text is shown.
        /// </summary>
        private void webBrowser_OverrideCertification(GeckoWebBrowser webBrowser)
        {
            try
            {
                string entity = ADU.A(4096);
                Uri uri = webBrowser.Url;

                CustomMessageBox.MessageBoxResult resultMail = CustomMessageBox.Show(entity + uri?.ToString(), A4B.B(), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.First);
            }
            catch (Exception ex)
            {
                WB5Log.Reference(ADU.A(4157) + ex?.ToString());
            }
        }

        private void webBrowser_AllowPlugins(GeckoWebBrowser webBrowser)
        {
            try
            {
                bool allow = webBrowser.AllowPlugins;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(4218), ex);
            }
        }

        /// <summary>
        /// Handles every DOM click. It reads the browser's current page URL, not the clicked
        /// element, and may hand that page to an external process.
        /// </summary>
        private void webBrowser_DomClick(object sender, DomMouseEventArgs e)
        {
            try
            {
                GeckoWebBrowser webbrowser = sender as GeckoWebBrowser;
                if (webbrowser == null)
                {
                    return;
                }
                string url = webbrowser.Url.ToString();
                // An empty URL ends the handler before any parsing.
                if (string.IsNullOrEmpty(url) || url.Length <= 0)
                {
                    return;
                }

                try
                {
                    Uri uri;
                    // Only absolute http or https URLs go on; any other scheme leaves the click
                    // untouched.
                    if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        // The host must contain both substrings for the confirmation step to run.
                        if (uri.Host.Contains(ADU.A(4287)))
                        {
                            if (uri.Host.Contains(ADU.A(4296)))
                            {
                                bool isConfirmed = CSR.Instance.IsConfirmed(ADU.A(4307) + uri.Host, false);
                                if (isConfirmed)
                                {
                                    // Process.Start with a URL opens it in the system's default
                                    // handler, outside this browser.
                                    Process.Start(uri.AbsoluteUri);
                                }
                                // Marked handled whether or not the user confirmed, so a click on
                                // a matching host is consumed in both cases.
                                e.Handled = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    WB5Log.Reference(ADU.A(4386) + ex?.ToString());
                }
            }
            catch (AccessViolationException avEx)
            {
                WB5Log.Reference(ADU.A(4386) + avEx?.ToString());
                return;
            }
            catch (Exception ex)
            {
                WB5Log.Reference(ADU.A(4386) + ex?.ToString());
            }
        }

        /// <summary>
        /// Subscribers are called before bwOption is cleared, so GetUrl, GetAuthUrl and GetName
        /// still return the finished navigation's values inside their handlers.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, GeckoNavigatedEventArgs e)
        {
            try
            {
                if (this.Navigated != null)
                {
                    this.Navigated(this);
                }

                this.bwOption = null;
            }
            catch (Exception ex)
            {
                WB5Log.Reference(ADU.A(4475) + ex?.ToString());
            }
        }

        /// <summary>
        /// Adapter for the NSSError event signature; it ignores sender and passes the webBrowser
        /// field instead.
        /// </summary>
        private void webBrowser_SSLError(object sender, GeckoNSSErrorEventArgs e)
        {
            this.webBrowser_SSLError(this.webBrowser, e);
        }

        /// <summary>
        /// Gecko's menu arguments are not used; the WPF menu from Tag is prepared and then opened.
        /// </summary>
        private void webBrowser_ContextMenuOpening(object sender, GeckoContextMenuEventArgs e)
        {
            if (this.webBrowser.Tag != null)
            {
                if (this.webBrowser.Tag is ContextMenu)
                {
                    this.webBrowser_ContextMenuOpening();

                    (this.webBrowser.Tag as ContextMenu).IsOpen = true;
                }
            }
        }


        #endregion Private Methods
    }
}
