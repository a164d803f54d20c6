/*
 * Wraps a WebView2 control for WPF hosting, with the same Navigate, GetUrl, GetAuthUrl, GetName,
 * Enable, Dispose, Host and Navigated members as the Gecko wrapper. The constructor starts
 * asynchronous creation of the CoreWebView2 environment. When Navigate is called before
 * CoreWebView2 exists, it stores the request and sets persistHeader, and the
 * initialization-completed handler replays it. With post data, a WebResourceRequested filter
 * rewrites the outgoing request to carry the body and the stored headers. The right-click menu is
 * rebuilt as a WPF ContextMenu that keeps only engine items with selected names and, while Ctrl is
 * held, an extra command item.
 */
namespace A
{
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;
    using Pelralix.TradeTiger;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;
    using System.Windows.Input;

    /// <summary>
    /// WebView2-based browser wrapper; navigation state lives in bwOption and persistHeader until
    /// NavigationCompleted clears both.
    /// </summary>
    internal class VMT : WebBrowserHelper
    {
        private WebView2 webBrowser;
        private BrowserOptions bwOption;
        /// <summary>
        /// Set when a Navigate call arrives before CoreWebView2 is ready; it tells the
        /// initialization handler to replay that call.
        /// </summary>
        private bool persistHeader;
        private WindowsFormsHost windowsFormsHost;

        public VMT()
        {
            try
            {
                this.webBrowser = new WebView2();
                this.intializing_FireFox_Engine();
                this.webBrowser.AllowExternalDrop = true;
                this.webBrowser.ZoomFactor = 1.0;
                this.webBrowser.TabStop = false;
                this.webBrowser.CoreWebView2InitializationCompleted += new EventHandler<CoreWebView2InitializationCompletedEventArgs>(this.VMT_CoreWebView2InitializationCompleted);
                this.Host = new WindowsFormsHost();
                this.Host.Child = this.webBrowser;
                this.Host.DataContext = this;
                this.webBrowser.NavigationCompleted += new EventHandler<CoreWebView2NavigationCompletedEventArgs>(this.VMT_NavigationCompleted);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(5457), ex);
            }
        }

        public event Action<object> Navigated;

        public WindowsFormsHost Host
        {
            get
            {
                return this.windowsFormsHost;
            }
            set
            {
                this.windowsFormsHost = value;
            }
        }

        /// <summary>
        /// Runs as async void, so the constructor cannot await it; exceptions from both awaits are
        /// caught and logged here.
        /// </summary>
        private async void intializing_FireFox_Engine()
        {
            try
            {
                string userDataFolder = string.Empty;
                if (TWD.IsAssemblyx86(System.Reflection.Assembly.GetExecutingAssembly()))
                {
                    // The user data folder is picked under Constants.CurrentPath according to
                    // whether TWD.IsAssemblyx86 reports true for the running assembly.
                    userDataFolder = Path.Combine(Constants.CurrentPath, ADU.A(4552));
                }
                else
                {
                    userDataFolder = Path.Combine(Constants.CurrentPath, ADU.A(4559));
                }

                // A null browser folder lets WebView2 use the installed runtime, with the folder
                // above as user data folder.
                CoreWebView2Environment environment = await CoreWebView2Environment.CreateAsync(null, userDataFolder, null);
                await this.webBrowser.EnsureCoreWebView2Async(environment);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(194160), ex);
            }
        }

        public void Navigate(BrowserOptions bwOption)
        {
            try
            {
                if (this.webBrowser != null && bwOption != null)
                {
                    // Unlike the Gecko wrapper, the chosen URL, AuthUrl first and otherwise Url,
                    // is the one that gets loaded.
                    string URL = !string.IsNullOrEmpty(bwOption.AuthUrl) ? bwOption.AuthUrl : bwOption.Url;
                    if (!string.IsNullOrEmpty(URL))
                    {
                        this.bwOption = bwOption;
                        if (this.webBrowser.CoreWebView2 != null)
                        {
                            if (!string.IsNullOrEmpty(bwOption.PostData))
                            {
                                // A WebResourceRequested handler and the ADU.A(4613) filter are
                                // attached so the request can be rewritten in
                                // CoreWebView2_WebResourceRequested.
                                this.webBrowser.Tag = null;
                                this.webBrowser.CoreWebView2.WebResourceRequested += new EventHandler<CoreWebView2WebResourceRequestedEventArgs>(this.CoreWebView2_WebResourceRequested);
                                this.webBrowser.CoreWebView2.AddWebResourceRequestedFilter(ADU.A(4613), CoreWebView2WebResourceContext.All);
                            }
                            // Removing the handler before adding it keeps a single
                            // ContextMenuRequested subscription across repeated Navigate calls.
                            this.webBrowser.CoreWebView2.ContextMenuRequested -= new EventHandler<CoreWebView2ContextMenuRequestedEventArgs>(this.CoreWebView2_ContextMenuRequested);
                            this.webBrowser.CoreWebView2.ContextMenuRequested += new EventHandler<CoreWebView2ContextMenuRequestedEventArgs>(this.CoreWebView2_ContextMenuRequested);
                            this.webBrowser.CoreWebView2.Navigate(URL);
                        }
                        else
                        {
                            // Engine not ready yet: the URL and post data are kept in Tag, and
                            // persistHeader makes the initialization handler call Navigate again
                            // with bwOption.
                            this.webBrowser.Tag = System.Tuple.Create(URL, bwOption.PostData);
                            this.persistHeader = true;

                            GeneralEvents.Reference.LogEvent(this, ADU.A(4616));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(4701), ex);
                // Clearing the flag on failure stops the initialization handler from replaying a
                // call that threw.
                this.persistHeader = false;
            }
        }

        public string GetUrl()
        {
            if (this.bwOption == null)
            {
                return string.Empty;
            }
            return this.bwOption.Url;
        }

        public string GetAuthUrl()
        {
            if (this.bwOption == null)
            {
                return string.Empty;
            }
            return this.bwOption.AuthUrl;
        }

        public string GetName()
        {
            if (this.bwOption == null)
            {
                return string.Empty;
            }
            return this.bwOption.Name;
        }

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
                GeneralEvents.Reference.Error(ADU.A(4748), ex);
            }
        }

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
                GeneralEvents.Reference.Error(ADU.A(4791), ex);
            }
        }

        /// <summary>
        /// When a deferred request exists, it calls Navigate again with the stored options after
        /// the engine reports initialization.
        /// </summary>
        private void VMT_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            try
            {
                GeneralEvents.Reference.LogEvent(this, ADU.A(4836));
                if (this.persistHeader)
                {
                    this.Navigate(this.bwOption);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(4919), ex);
            }
        }

        /// <summary>
        /// Turns each filtered request into one with a body while post data remains. For example,
        /// PostData "a=1" becomes a 3-byte UTF-8 stream, the method is set from ADU.A(5044), and
        /// each GetHeader pair is set on the request.
        /// </summary>
        private void CoreWebView2_WebResourceRequested(object sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            try
            {
                if (this.bwOption != null)
                {
                    if (!string.IsNullOrEmpty(this.bwOption.PostData))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(this.bwOption.PostData);

                        MemoryStream content = new MemoryStream();

                        content.Write(data, 0, data.Length);
                        content.Position = 0;
                        e.Request.Method = ADU.A(5044);
                        // The stream is rewound before being assigned, so the engine reads it from
                        // the start of the written bytes.
                        e.Request.Content = content;

                        foreach (var header in this.bwOption.GetHeader())
                        {
                            e.Request.Headers.SetHeader(header.Key, header.Value);
                        }
                        // Post data is cleared after the first rewritten request, so later
                        // requests that match the filter pass through unchanged.
                        this.bwOption.PostData = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(5053), ex);
            }
        }

        /// <summary>
        /// Subscribers run before the state is cleared, so the getters still return this
        /// navigation's values inside their handlers; afterwards they return empty strings.
        /// </summary>
        private void VMT_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            try
            {
                if (this.Navigated != null)
                {
                    this.Navigated(this);
                }

                this.persistHeader = false;
                this.bwOption = null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(5158), ex);
            }
        }

        /// <summary>
        /// Replaces the engine's menu with a WPF one. The deferral keeps the engine waiting until
        /// the WPF menu closes, so a SelectedCommandId set by an item's Click reaches the engine
        /// when Closed completes the deferral.
        /// </summary>
        private void CoreWebView2_ContextMenuRequested(object sender, CoreWebView2ContextMenuRequestedEventArgs e)
        {
            try
            {
                var deferral = e.GetDeferral();

                // Marking the event handled suppresses the engine's own menu.
                e.Handled = true;

                ContextMenu contextMenu = new ContextMenu();
                contextMenu.Closed += (_sender, _e) =>
                {
                    deferral.Complete();
                };

                this.CoreWebView2_ContextMenuRequested(e, e.MenuItems, contextMenu);

                contextMenu.IsOpen = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(5251), ex);
            }
        }

        /// <summary>
        /// Filters the engine's menu into WPF items; only entries whose Name equals one of the
        /// three listed names, compared ignoring case, are copied.
        /// </summary>
        void CoreWebView2_ContextMenuRequested(CoreWebView2ContextMenuRequestedEventArgs e, System.Collections.Generic.IList<CoreWebView2ContextMenuItem> itemList, ItemsControl contextMenu)
        {
            try
            {
                CoreWebView2ContextMenuItem overrideItem;
                // Requires Ctrl alone: with Ctrl+Shift, Modifiers is not equal to Control and no
                // extra item is added.
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    overrideItem = this.webBrowser.CoreWebView2.Environment.CreateContextMenuItem(ADU.A(5348), null, CoreWebView2ContextMenuItemKind.Command);
                    overrideItem.CustomItemSelected += (_sender, _e) =>
                    {
                        string sourceUri = e.ContextMenuTarget.SourceUri;
                        // The message box is posted to the current synchronization context; the
                        // source URI is read when the item is selected and passed in with the
                        // entity text.
                        SynchronizationContext.Current.Post(delegate (object state)
                        {
                            string entity = ADU.A(194253);
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult resultMail = CustomMessageBox.Show(entity + sourceUri, A4B.B(), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.First);
                        }, null);
                    };
                    // The extra item's name is ADU.A(5348), one of the names the loop below keeps,
                    // so it is copied into the WPF menu too.
                    itemList.Insert(itemList.Count, overrideItem);
                }

                for (int index = 0; index < itemList.Count; index++)
                {
                    CoreWebView2ContextMenuItem oldItem = itemList[index];

                    if (oldItem.Name.Equals(ADU.A(5375), StringComparison.OrdinalIgnoreCase) || oldItem.Name.Equals(ADU.A(3820), StringComparison.OrdinalIgnoreCase) || oldItem.Name.Equals(ADU.A(5348), StringComparison.OrdinalIgnoreCase))
                    {
                        MenuItem item = new MenuItem();
                        // WPF marks access keys with '_' instead of '&', so a label such as
                        // "&Print" becomes "_Print".
                        item.Header = oldItem.Label.Replace('&', '_');
                        // Tag keeps the engine's command id on the WPF item.
                        item.Tag = oldItem.CommandId;
                        item.ToolTip = oldItem.ShortcutKeyDescription;
                        // Checkbox and radio entries keep their checked state; other kinds become
                        // plain items.
                        if (oldItem.Kind == CoreWebView2ContextMenuItemKind.CheckBox || oldItem.Kind == CoreWebView2ContextMenuItemKind.Radio)
                        {
                            item.IsCheckable = true;
                            item.IsChecked = oldItem.IsChecked;
                        }
                        item.Click += delegate (object _sender, RoutedEventArgs _e)
                        {
                            // Choosing a WPF item reports the matching engine command back through
                            // the event arguments, which the engine runs once the deferral
                            // completes.
                            e.SelectedCommandId = oldItem.CommandId;
                        };

                        contextMenu.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ADU.A(5388), ex);
            }
        }
    }
}
