/*
 * Hosts the API tracker as one shared control shown inside a docking tool window, with a rich text
 * log of sent messages and one of received messages. ShowWindow lazily creates the shared instance
 * in Reference, then either builds and opens a new tool window under a fixed key or rebinds the
 * window the dock site already holds. SentData and ReceivedData always work on Reference rather
 * than on the instance they are called on. Each one moves onto the UI thread when needed, trims
 * its log against APISettings.Reference.MaxValue and appends a timestamped line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Interaction logic for APITracker.xaml
    /// </summary>
    public partial class APITracker : UserControl
    {
        /// <summary>
        /// Shared instance, null until ShowWindow first runs; SentData, ReceivedData and the
        /// settings control all reach the logs through it.
        /// </summary>
        public static APITracker Reference = null;        

        private APITracker()
        {
            this.InitializeComponent();
        }

        #region Settings

        private ToolWindow toolWindow;
        /// <summary>
        /// Key under which the tool window is registered in the dock site; ShowWindow checks it to
        /// tell whether the window already exists.
        /// </summary>
        private string toolWindowKey = "APITrackerKey";

        public static void ShowWindow(DockSite dockSite)
        {
            if (Reference == null)
            {
                Reference = new APITracker();
            }
            if (!dockSite.ToolWindows.Contains(Reference.toolWindowKey))
            {
                Reference.toolWindow = Reference.CreateAPITrackerToolWindow(Reference.toolWindowKey);
                dockSite.ToolWindows.Add(Reference.toolWindow);

                // Assumes the dock site's child is a ContentControl whose content is a
                // TabbedMdiContainer; with any other layout these casts throw.
                var image = (TabbedMdiContainer)((ContentControl)dockSite.Child).Content;

                // Dispatcher.Invoke opens the window synchronously on the control's UI thread when
                // ShowWindow is called from another thread.
                if (Reference.Dispatcher.CheckAccess() == false)
                {
                    var o = Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                               new System.Threading.ThreadStart(delegate

                               {
                                   Reference.toolWindow.Open(image, Direction.Content);
                               }));
                }
                else
                {

                    Reference.toolWindow.Open(image, Direction.Content);
                }
                dockSite.ToolWindows[Reference.toolWindowKey].IsSelected = true;
            }
            else
            {
                // When the key is already registered, the existing window is reused and its title
                // and content are reset to the shared instance.
                Reference.toolWindow = dockSite.ToolWindows[Reference.toolWindowKey];
                Reference.toolWindow.Title = "APITracker";
                Reference.toolWindow.Content = Reference;
            }

            dockSite.ToolWindows[Reference.toolWindowKey].IsSelected = true;
        }

        public ToolWindow CreateAPITrackerToolWindow(string toolwndKey)
        {
            // Also stores the new window in the toolWindow field; its content is Reference, which
            // ShowWindow sets before calling this.
            toolWindow = new ToolWindow();
            toolWindow.Content = Reference;
            toolWindow.AllowClose = true;
            toolWindow.AllowHide = true;
            toolWindow.AllowMaximize = true;
            toolWindow.AllowMinimize = true;
            // The window can dock or auto-hide, but floating and tabbed-document docking are
            // turned off.
            toolWindow.CanFloat = false;
            toolWindow.CanDockAsTabbedDocument = false;
            toolWindow.CanAutoHide = true;
            toolWindow.CanDockSolid = true;
            toolWindow.Key = toolwndKey;
            toolWindow.ToolTipTitle = toolwndKey;
            toolWindow.ImageIndex = 0;
            toolWindow.Title = "APITracker";
            return toolWindow;

        }

        #endregion

        /// <summary>
        /// Appends the local time as dd-MM-yyyy HH:mm:ss, then "  :  " and the data. Off the UI
        /// thread the work goes through Dispatcher.Invoke, so the caller waits until the line is
        /// added.
        /// </summary>
        public void SentData(string data)
        {
            if (Reference.Dispatcher.CheckAccess() == false)
            {
                var o = Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                          new System.Threading.ThreadStart(delegate

                          {
                               // Trims before appending by removing the block at index MaxValue -
                               // 1 while the count exceeds MaxValue. For MaxValue 5 and 7 blocks,
                               // index 4 is removed twice, which keeps the first four blocks and
                               // the last one. A MaxValue of zero or less makes ElementAt throw.
                               while (Reference.rtxtboxSent.Document.Blocks.Count > APISettings.Reference.MaxValue)
                               {
                                   Reference.rtxtboxSent.Document.Blocks.Remove(Reference.rtxtboxSent.Document.Blocks.ElementAt<Block>(APISettings.Reference.MaxValue - 1));
                               }

                               // An empty range at ContentEnd, so assigning Text inserts the line
                               // after all existing content.
                               System.Windows.Documents.TextRange cerRange = new TextRange(Reference.rtxtboxSent.Document.ContentEnd, Reference.rtxtboxSent.Document.ContentEnd);
                               cerRange.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "  :  " + data + "\r\n";

                           }));
            }
            else
            {
                 while (Reference.rtxtboxSent.Document.Blocks.Count > APISettings.Reference.MaxValue)
            {
                Reference.rtxtboxSent.Document.Blocks.Remove(Reference.rtxtboxSent.Document.Blocks.ElementAt<Block>(APISettings.Reference.MaxValue - 1));
            }

               System.Windows.Documents.TextRange cerRange = new TextRange(Reference.rtxtboxSent.Document.ContentEnd, Reference.rtxtboxSent.Document.ContentEnd);
               cerRange.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "  :  " + data + "\r\n";

            }
        }

        /// <summary>
        /// Applies the same trimming and timestamped append as SentData to the received log.
        /// </summary>
        public void ReceivedData(string data)
        {
            if (Reference.Dispatcher.CheckAccess() == false)
            {
                var o = Reference.Dispatcher.Invoke(DispatcherPriority.Normal,
                          new System.Threading.ThreadStart(delegate

                          {
                              while (Reference.rtxtboxReceived.Document.Blocks.Count > APISettings.Reference.MaxValue)
                              {
                                  Reference.rtxtboxReceived.Document.Blocks.Remove(Reference.rtxtboxReceived.Document.Blocks.ElementAt<Block>(APISettings.Reference.MaxValue - 1));
                              }

                              System.Windows.Documents.TextRange cerRange = new TextRange(Reference.rtxtboxReceived.Document.ContentEnd, Reference.rtxtboxReceived.Document.ContentEnd);
                              cerRange.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "  :  " + data + "\r\n";

                         }));
               
            }
            else
            {
                while (Reference.rtxtboxReceived.Document.Blocks.Count > APISettings.Reference.MaxValue)
                {
                    Reference.rtxtboxReceived.Document.Blocks.Remove(Reference.rtxtboxReceived.Document.Blocks.ElementAt<Block>(APISettings.Reference.MaxValue - 1));
                }

                System.Windows.Documents.TextRange cerRange = new TextRange(Reference.rtxtboxReceived.Document.ContentEnd, Reference.rtxtboxReceived.Document.ContentEnd);
                cerRange.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "  :  " + data + "\r\n";
            }
        }
    }
}
