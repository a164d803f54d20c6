using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.Links;
using System.Windows.Markup;
using A;

namespace Pelralix.TradeTiger.MessageBoard
{
    /// <summary>
    /// Interaction logic for ResearchMessageControl.xaml
    /// </summary>
    public partial class ResearchMessageControl : UserControl
    {
        /// <summary>
        /// Host for the Gecko or WebView2 browser that GetBrowser supplies. It stays null until
        /// Loaded or ShowHideBanner assigns it.
        /// </summary>
        private WindowsFormsHost webBrowBanner;

        /// <summary>
        /// The owner must set this factory before Loaded runs when a hosted browser is enabled;
        /// otherwise the call throws and is caught and logged there.
        /// </summary>
        public Func<BrowserOptions, WindowsFormsHost> GetBrowser;

        public ResearchMessageControl()
        {
            try
            {
                // to log unhandled exception occured on the dispatcher.
                Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);

                InitializeComponent();

            }
            catch (System.InvalidOperationException invOpx) { GeneralEvents.Reference.Write(this, global::TradeTiger.StringTable.Get(2973) + invOpx.Message + global::TradeTiger.StringTable.Get(3012) + invOpx.StackTrace); }
            catch (System.NotSupportedException notSupExp) { GeneralEvents.Reference.Write(this, global::TradeTiger.StringTable.Get(2973) + notSupExp.Message + global::TradeTiger.StringTable.Get(3012) + notSupExp.StackTrace); }
            catch (System.FormatException fmtEx) { GeneralEvents.Reference.Write(this, global::TradeTiger.StringTable.Get(2973) + fmtEx.Message + global::TradeTiger.StringTable.Get(3012) + fmtEx.StackTrace); }
            catch (System.ArgumentException argEx) { GeneralEvents.Reference.Write(this, global::TradeTiger.StringTable.Get(2973) + argEx.Message + global::TradeTiger.StringTable.Get(3012) + argEx.StackTrace); }
            catch (System.IO.IOException ioex) { GeneralEvents.Reference.Write(this, global::TradeTiger.StringTable.Get(2973) + ioex.Message + global::TradeTiger.StringTable.Get(3012) + ioex.StackTrace); }
            catch (System.UnauthorizedAccessException uaex) { GeneralEvents.Reference.Write(this, global::TradeTiger.StringTable.Get(2973) + uaex.Message + global::TradeTiger.StringTable.Get(3012) + uaex.StackTrace); }


        }

        /// <summary>
        /// Applies the visibility to whichever browser is active. The hosted one may still be null
        /// before Loaded.
        /// </summary>
        public System.Windows.Visibility BrowserVisibility
        {
            set
            {
                if (Constants.IsGeckoBrowEnabled == true)
                    Utilities.SetVisibility(webBrowBanner, value);

                else
                    Utilities.SetVisibility(webBrowser, value);
            }
        }

        /// <summary>
        /// Reaches a non-public field of the WPF WebBrowser by reflection and sets a property on
        /// the object it holds. If the field or the object is missing, it returns quietly.
        /// </summary>
        public static void HideScriptErrors(System.Windows.Controls.WebBrowser wb, bool Hide)
        {
            FieldInfo _fi = typeof(System.Windows.Controls.WebBrowser).GetField(global::TradeTiger.StringTable.Get(2445), BindingFlags.Instance | BindingFlags.NonPublic);
            if (_fi == null) return;
            object _wb = _fi.GetValue(wb);
            if (_wb == null) return;
            object _handler = _wb.GetType().InvokeMember(global::TradeTiger.StringTable.Get(2476), BindingFlags.SetProperty, null, _wb, new object[] { Hide });
        }


        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            GeneralEvents.Reference.Write(e, global::TradeTiger.StringTable.Get(2489));
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            //remove the current resource dictionary

            Resources.MergedDictionaries.Clear();

            //append the new dictionar

            Resources.MergedDictionaries.Add(themeData);

        }

        /// <summary>
        /// Marshalled to the UI thread so callers can switch between the pre-login and post-login
        /// pages from any thread.
        /// </summary>
        public void ShowHideBanner(bool isVisible)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                if (Constants.IsGeckoBrowEnabled == true)
                {
                    var url = isVisible ? WebLinks.LinkResearchAfterLogin : WebLinks.LinkResearchBeforeLogin;
                    // Each call creates a new hosted browser and adds it to the grid. The earlier
                    // one is not removed, so repeated calls stack hosts.
                    webBrowBanner = GetBrowser(new BrowserOptions() { Url = url });
                    Utilities.SetVisibility(webBrowBanner, Visibility.Visible);
                    ((Grid)Content).Children.Add(webBrowBanner);
                }
                else
                {
                    if (isVisible == true)
                    {
                        Utilities.SetVisibility(webBrowser, Visibility.Visible);
                        Utilities.SetWebBrowserSource(webBrowser, Utilities.GetUri(WebLinks.LinkResearchAfterLogin));
                        ScriptErrorHelper.DisableScriptErrors(webBrowser);
                    }
                    else
                    {
                        Utilities.SetVisibility(webBrowser, Visibility.Visible);
                        Utilities.SetWebBrowserSource(webBrowser, Utilities.GetUri(WebLinks.LinkResearchBeforeLogin));
                        ScriptErrorHelper.DisableScriptErrors(webBrowser);
                    }
                }
            }));
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WebView2, or Gecko with add-ons available, uses the hosted browser and hides the
            // built-in one. Anything else falls through to the built-in WebBrowser.
            try
            {
                //Navigage to the link after the browser load is complete
                if (Constants.IsWebview2Enabled == true || (Constants.IsGeckoBrowEnabled == true && Constants.IsAddOnsAvailable == true))
                {
                    //Hosted browser
                    if (Constants.AppID == Constants.AppIDs.TradeTigerBranch)
                    {
                        var url = WebLinks.LinkResearchComm;
                        webBrowBanner = GetBrowser(new BrowserOptions() { Url = url });
                    }
                    else
                    {
                        var url = WebLinks.LinkResearchBannerComm;
                        webBrowBanner = GetBrowser(new BrowserOptions() { Url = url });
                    }

                    ((Grid)Content).Children.Add(webBrowBanner);
                    // The Gecko preference applies only to the Gecko path. WebView2 does not use
                    // Gecko.
                    if (Constants.IsWebview2Enabled == false)
                    {
                        Gecko.GeckoPreferences.User[global::TradeTiger.StringTable.Get(2687)] = false;
                    }
                    Utilities.SetVisibility(webBrowser, Visibility.Hidden);
                    return;
                }

                if (Constants.AppID == Constants.AppIDs.TradeTigerBranch)
                {
                    Utilities.SetWebBrowserSource(webBrowser, Utilities.GetUri(WebLinks.LinkResearchComm));
                }
                else
                {
                    Utilities.SetWebBrowserSource(webBrowser, Utilities.GetUri(WebLinks.LinkResearchBannerComm));
                }

                // Runs after the source is set and applies only to the built-in browser path.
                HideScriptErrors(webBrowser, true);
            }
            catch (System.Exception _ex)
            {
                GeneralEvents.Reference.Write(global::TradeTiger.StringTable.Get(2744), _ex);
            }

        }

        private void webBrowBanner_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // The script is invoked only when WebView2 is off, because this handler is wired to
            // the built-in WebBrowser.
            if (Constants.IsWebview2Enabled == false)
                ((System.Windows.Controls.WebBrowser)sender).InvokeScript(global::TradeTiger.StringTable.Get(2548), new object[] { global::TradeTiger.StringTable.Get(2557) });
        }
    }
}
