/*
 * Hosts a Windows Forms web browser that navigates to the address held in state when the window
 * loads, and closes itself once the page's window unloads and no document remains. On
 * DocumentCompleted, if no document is tracked, it stores the current HtmlDocument and subscribes
 * to its window's Unload. The Unload handler removes that subscription and clears the reference,
 * so the next completed document is tracked again. state must be set before Loaded fires.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for WndWebBrowser.xaml
    /// </summary>
    public partial class WndWebBrowser : Window
    {
        System.Windows.Forms.HtmlDocument DocRef;
        object DateState;

        public WndWebBrowser()
        {
            InitializeComponent();
        }

        private void HtmlWindow_Unload(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            try
            {
                if (DocRef != null)
                {
                    if (DocRef.Window!=null )
                    DocRef.Window.Unload -= HtmlWindow_Unload;
                }
                if (DocRef != null)
                {
                    DocRef= null;
                }
                if (webBrow.Document == null)
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate() { this.Close(); });
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, ex, "HtmlWindow Unload Event");
            }
        }

        public object state
        {
            private get
            {
                return DateState;
            }
            set
            {
                DateState = value;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // If state was never set, ToString throws NullReferenceException; it is caught and
                // logged, and the browser stays blank.
                webBrow.Navigate(state.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, ex, "Windows Loaded Event");
            }
        }

        private void webBrow_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // The null check stops DocumentCompleted, which can fire more than once, from
                // adding a second Unload subscription.
                if (DocRef == null)
                {
                    DocRef = webBrow.Document;
                    if (DocRef != null)
                    {
                        if (DocRef.Window != null)
                            DocRef.Window.Unload += HtmlWindow_Unload;
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, ex, "Windows LoadCompleted Event");
            }
        }

        
    }
}
