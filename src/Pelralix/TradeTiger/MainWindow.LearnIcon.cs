/*
 * Adds a clickable image button to the title bar of a docked or auto-hidden tool window and
 * handles clicks on it, plus two stock-view helpers. AddLearnIconInHeader finds the tool window's
 * entry in km and locates the DockPanel inside its parent container. It then inserts the button
 * with the entry's tooltip and the cleaned key as its name and tag. tb_Click later reads that tag
 * back and passes it to tl_Learn_Click. Every method catches its own exceptions and logs them, so
 * callers get null or false instead of an exception.
 */
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Primitives;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Services;
using System.Runtime.Versioning;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;
using Pelralix.TradeTiger.TS.Equity;
using A;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        #region Learn Implementation

        public ButtonBase AddLearnIconInHeader<T>(T toolWindow, string key, string image) where T : ToolWindow
        {
            try
            {
                // When learning is disabled, no button is created and callers receive null.
                if (!Constants.IsLearnEnabled)
                {
                    return null;
                }
                if (toolWindow == null || (toolWindow.State != DockingWindowState.AutoHide && toolWindow.State != DockingWindowState.Docked))
                {
                    return null;
                }

                // The tool window is matched against Item1 of each km value; when nothing matches,
                // FirstOrDefault yields a default pair whose Value is null, which the check below
                // turns into a null return.
                var linkRecord = km.FirstOrDefault(a => a.Value.Item1 == toolWindow.Key);
                // This key ignores the tool window match and always uses the fixed
                // FEED_TO_MONITOR_DATASEND entry.
                if (key == "DataSendReceivedMonitorWindowKey")
                {
                    linkRecord = km.FirstOrDefault(a => a.Key == "FEED_TO_MONITOR_DATASEND");
                }
                if (linkRecord.Value == null)
                {
                    return null;
                }

                var parentWindow = toolWindow.Parent as ToolWindowContainer;
                if (parentWindow == null)
                {
                    GeneralEvents.Reference.Debug("Parent is null for toolWindow:");
                    return null;
                }
                var dockPanels = parentWindow.FindVisualChild("DockPanel", parentWindow) as DockPanel;
                if (dockPanels == null)
                {
                    GeneralEvents.Reference.Debug("DockPanel is not found in Parent Window for:");
                    return null;
                }
                // Whitespace is stripped before the duplicate check so the lookup key matches the
                // Name given to buttons created earlier.
                key = key.RemoveWhiteSpace();
                var lists = dockPanels.Children;
                // Existing title-bar buttons are indexed by name; two with the same name make Add
                // throw, which the catch turns into a null return.
                var dicEle = new Dictionary<string, UIElement>();
                foreach (var item in lists)
                {
                    if (item is TitleBarButton)
                    {
                        var fw = item as FrameworkElement;
                        if (fw != null)
                        {
                            dicEle.Add(fw.GetName(), item as UIElement);
                        }
                    }
                }
                TitleBarButton tb = null;
                Image img = null;
                BitmapImage bitmap = null;
                // The button is only built when none with this name exists yet, so repeated calls
                // for the same window add it once and then return null.
                if (!dicEle.ContainsKey(key))
                {
                    img = new Image();
                    img.Height = img.Width = 14;
                    bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.UriSource = new Uri(Constants.LibraryPackUri + image);
                    bitmap.EndInit();
                    img.Stretch = Stretch.Fill;
                    img.Source = bitmap;
                    tb = new TitleBarButton { Content = img, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
                    tb.Tag = key;
                    tb.Name = key;
                    tb.ToolTip = linkRecord.Value.Item2;
                    tb.DataContext = linkRecord.Value.Item1;
                    tb.Click += tb_Click;
                    // Inserting at Count - 1 keeps the panel's current last child in last place,
                    // so the new button lands just before it; an empty panel gives index -1 and
                    // ends in the catch.
                    dockPanels.Children.Insert(dockPanels.Children.Count - 1, tb);
                    DockPanel.SetDock(tb, Dock.Right);
                    return tb;
                }

                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Debug("AddLearnIconInHeader | Exception | " + ex.Message + " | " + ex.GetFullException());
            }
            return null;
        }

        private void tb_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var self = sender as Button;
                if (self == null)
                {
                    return;
                }
                // A button named LearnIcon bypasses the tag lookup and goes to dLV.A with the
                // application's main window.
                if (self.GetName() == "LearnIcon")
                {
                    dLV.A(Application.Current.MainWindow);
                    return;
                }
                // Buttons made by AddLearnIconInHeader carry their whitespace-stripped key as Tag,
                // which is forwarded unchanged.
                if (self.Tag != null)
                {
                    var tag = self.Tag.ToString();
                    tl_Learn_Click(this, tag);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Debug("tb_Click | Exception | " + ex.Message + " | " + ex.GetFullException());
            }
        }

        #endregion

        public bool IsStockViewToolWindowOpen()
        {
            bool resultToReturn = false;

            try
            {
                // Dispatcher.Invoke runs the check synchronously on the UI thread, so the flag is
                // set before it is returned and the method can be called from other threads.
                Application.Current.Dispatcher.Invoke(() => { if (dockSiteMain.ToolWindows.IsToolWindowOpen(Pelralix.TradeTiger.Global.Constants.StockView) == true) { resultToReturn = true; } });
            }
            catch (Exception ex)
            {
                // Any failure is logged and leaves the result at false.
                GeneralEvents.Reference.LogException(ex);
            }
            return resultToReturn;
        }

        private void ToolsStockView_Click(object sender, RoutedEventArgs e)
        {
            // dLV.C runs before FAD.A opens the stock view window for the same menu constant.
            dLV.C(this, Constants.MNU_StockView, "");
            bool isWindowVisible = FAD.A(this, Constants.MNU_StockView, true);
        }
    }
}
