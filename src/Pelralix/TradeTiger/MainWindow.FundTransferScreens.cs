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
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public void CreateBrowserWindowPost(string url, string toolWndKey, string postData)
        {
            try
            {
                // Called on the window's own thread, the post runs at once. From any other thread
                // it is queued on the window's dispatcher, because the work must run on the UI
                // thread.
                if ((this.Dispatcher == System.Windows.Threading.Dispatcher.CurrentDispatcher))
                {
                    CreateBrowserWindowPostNow(url, toolWndKey, postData);
                }
                else
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                    {
                        CreateBrowserWindowPostNow(url, toolWndKey, postData);
                    });
                }
                // This is reached as soon as the post is queued, so when the call is cross-thread
                // the UAT record can be saved before the request is sent. It is saved whether the
                // post later succeeds or fails.
                UATTools uatTools = new UATTools();
                uatTools.Data = url;
                uatTools.SubTranCode = 5;
                StaticMethods.SaveUATData(uatTools);
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }
        }

        public  void CreateFundTransferWindow(string link, string toolWndKey)
        {
            try
            {
                // A locked terminal first shows the password prompt. The pane opens only if the
                // unlock flag reports success.
                if (Constants.IsTerminalLocked == true)
                {
                    GeneralEvents.Reference.EnableDisablePassword(MainWindow.Reference, Global.MessageInfo.LockFundTransferInfo);
                    if (!MainWindow.Reference.IsUnlockSucces)
                    {
                        return;
                    }
                }
             
                // Create the WebBrowser control;
                he = WebBrowserControl.WebBrwoserTool();
                // The tool window is created and docked only once and then reused. The key is set
                // only at creation, so keys passed on later calls are ignored.
                if (ToolFundTransferWindow == null)
                {
                    // Create the ToolWindow;
                     
                    ToolFundTransferWindow = new ToolWindow();
                    ToolFundTransferWindow.Title = "FundTransferWindow";
                    dockSiteMain.ToolWindows.Add(ToolFundTransferWindow);
                    ToolFundTransferWindow.Dock(tabbedMdiContainer, Direction.Content);
                    ToolFundTransferWindow.Key = toolWndKey;
                 
                }
                // The content is built, and the link navigated to, only while the pane is empty.
                // Reopening a pane that already has content just activates it and does not load
                // the new link.
                if (GetToolWindowContents(ToolFundTransferWindow) == null)
                {
                    DockPanel panel = new DockPanel();
                    panel.LastChildFill = true;
                    hd = new TextBlock();
                    hd.Padding = new Thickness(20);
                    hd.TextAlignment = System.Windows.TextAlignment.Center;
                    hd.SetValue(DockPanel.DockProperty, Dock.Top);
                    hd.Visibility = System.Windows.Visibility.Collapsed;
                    // Child order matters. The message block must be child 0 and the browser child
                    // 1, because LockUnLockBrowserWindow reads them by those positions.
                    int txtformessageIndex = panel.Children.Add(hd);
                  
                    // Add the controls to a DockPanel so they fill up the tool;
                    int webbrowserFrameIndex = panel.Children.Add(he);
                    ToolFundTransferWindow.Content = panel;

                    // The scripting functions are registered before Navigate, so the first page
                    // load can already reach them.
                    ScriptingFunctionsHelper.RegisterScriptingFunctions(this, he, true);
                    he.Navigate(link); 
                }
                // The window is activated and then focused so it comes to the front of the dock
                // site.
                ToolFundTransferWindow.Activate();

                //Need to put this code to bring the tool window into front.
                bool resultFocus = ToolFundTransferWindow.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("MainWindow CreateFundTransferWindow", ex);
            }
        }

        public void CreateEMFDashBoardWindow(string link, string toolWndKey)
        {
            try
            {
                // With Gecko enabled, the dashboard opens in a Gecko window and none of the
                // WebBrowser pane logic runs.
                if (Constants.IsGeckoBrowEnabled == true)
                {
                    GeckoBrowser.Reference.CreateGeckoBrowserWindow(this, link, Links.WebLinks.LinkEMFDashBoard, "EMFDashBoardWindow", null);
                    return;
                }
                // Create the WebBrowser control;
                hf = WebBrowserControl.WebBrwoserTool();
                // Create the ToolWindow;
                if (ToolEMFDashBoard == null)
                {
                    ToolEMFDashBoard = new ToolWindow();
                    ToolEMFDashBoard.Title = "EMFDashBoardWindow";
                    dockSiteMain.ToolWindows.Add(ToolEMFDashBoard);
                    ToolEMFDashBoard.Dock(tabbedMdiContainer, Direction.Content);
                    ToolEMFDashBoard.Key = toolWndKey;
                }
               
                // As with fund transfer, content and navigation happen only for an empty pane. The
                // same child order of message first, then browser, is kept.
                if (GetToolWindowContents(ToolEMFDashBoard) == null)
                {
                    DockPanel panel = new DockPanel();
                    panel.LastChildFill = true;
                    hd = new TextBlock();        
                    hd.Padding = new Thickness(20);
                    hd.TextAlignment = System.Windows.TextAlignment.Center;
                    hd.SetValue(DockPanel.DockProperty, Dock.Top);
                    hd.Visibility = System.Windows.Visibility.Collapsed;
                    int txtformessageIndex = panel.Children.Add(hd);
                    // Add the controls to a DockPanel so they fill up the tool;
                    int webbrowserEMFDashBoardIndex = panel.Children.Add(hf);
                    ToolEMFDashBoard.Content = panel;

                    ScriptingFunctionsHelper.RegisterScriptingFunctions(this, hf, true);

                    hf.Navigate(link);
                }
                ToolEMFDashBoard.Activate();
                bool resultFocus = ToolEMFDashBoard.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("MainWindow CreateEMFDashBoardWindow", ex);
            }


        }

        public void OnRaiseBulkOrder(object sender, RoutedEventArgs e)
        {
            HelperFunctions.CreateBulkOrder(this, sender, e);
        }
    }
}
