#pragma warning disable 1591

using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger {
    public partial class MainWindow : System.Windows.Window {
        internal void CreateNewsWindow(string toolWndKey = "corpaction", string detailType = "", bool flag = false) {
            Constants.MahaRashi.CreateNewCA();
            try {
                if (!flag) {
                    if (((ActiproSoftware.Windows.Controls.Docking.ToolWindow)(DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey))) == null) {
                        ToolWndCA = DotNetHelper.GetNewToolWindow();
                        DotNetHelper.AddToolWindowKeyUpHandler(ToolWndCA, new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp));
                        DotNetHelper.SetToolWindowContent(ToolWndCA, Constants.MahaRashi.NewCA);
                        DotNetHelper.SetShowFloatingDockableInDocument(ToolWndCA, true);
                        DotNetHelper.SetAllowClose(ToolWndCA, true);
                        DotNetHelper.SetShowInAutoHideBar(ToolWndCA, true);
                        DotNetHelper.SetAllowRollUp(ToolWndCA, true);
                        DotNetHelper.SetAllowFloat(ToolWndCA, true);
                        DotNetHelper.SetIsAutoHidden(ToolWndCA, false);
                        DotNetHelper.SetAllowDock(ToolWndCA, true);
                        DotNetHelper.SetShowInWindowsTaskbar(ToolWndCA, true);
                        DotNetHelper.SetToolWindowCaptionId(ToolWndCA, toolWndKey);
                        DotNetHelper.SetKeyProperty(ToolWndCA, toolWndKey);
                        DotNetHelper.SetToolWndType(ToolWndCA, false);
                        DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), ToolWndCA);
                        DotNetHelper.FloatWindow(ToolWndCA, tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                        if (DotNetHelper.IsToolWindowVisible(ToolWndCA)) {
                            DotNetHelper.SetNewsRowsVisibleStocks(Constants.MahaRashi.NewCA);
                            DotNetHelper.SetRefreshnewsrowlbVisible(Constants.MahaRashi.NewCA);
                            Constants.MahaRashi.NewCA.IsSubscribeCA = true;
                        }
                    } else {
                        ToolWndCA = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey);
                        DotNetHelper.SetToolWindowContent(ToolWndCA, Constants.MahaRashi.NewCA);
                        if (DotNetHelper.IsToolWindowVisible(ToolWndCA)) {
                            DotNetHelper.SetNewsRowsVisibleStocks(Constants.MahaRashi.NewCA);
                            DotNetHelper.SetRefreshnewsrowlbVisible(Constants.MahaRashi.NewCA);
                            Constants.MahaRashi.NewCA.IsSubscribeCA = true;
                        }
                    }
                    DotNetHelper.SetWindowCaption(ToolWndCA, Pelralix.TradeTiger.Global.Constants.Text.corporateActions);
                    var uAT = LayoutSaveHelper.BuildUatWindowStructure(3);
                    uAT.LayoutName = (DotNetHelper.IsNullorEmptyString(detailType)) ? Pelralix.TradeTiger.Global.Constants.Text.corporateActions : detailType;
                    TradeMessageStoreHelper.AddWindowToLayoutFileLoader(uAT);
                }
            } catch (System.Exception ex) {
                ExceptionUtility.LogError(ex);
            }
        }
        internal void CreateNewsWindow1(string toolWndKey = "corpaction", string detailType = "", bool flag = false) {
            Constants.MahaRashi.CreateNewCA();
            try {
                if (!flag) {
                    if (((ActiproSoftware.Windows.Controls.Docking.ToolWindow)(DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey))) == null) {
                        ToolWndCA = DotNetHelper.GetNewToolWindow();
                        DotNetHelper.AddToolWindowKeyUpHandler(ToolWndCA, new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp));
                        DotNetHelper.SetToolWindowContent(ToolWndCA, Constants.MahaRashi.NewCA);
                        DotNetHelper.SetShowFloatingDockableInDocument(ToolWndCA, true);
                        DotNetHelper.SetAllowClose(ToolWndCA, true);
                        DotNetHelper.SetShowInAutoHideBar(ToolWndCA, true);
                        DotNetHelper.SetAllowRollUp(ToolWndCA, true);
                        DotNetHelper.SetAllowFloat(ToolWndCA, true);
                        DotNetHelper.SetIsAutoHidden(ToolWndCA, false);
                        DotNetHelper.SetAllowDock(ToolWndCA, true);
                        DotNetHelper.SetShowInWindowsTaskbar(ToolWndCA, true);
                        DotNetHelper.SetToolWindowCaptionId(ToolWndCA, toolWndKey);
                        DotNetHelper.SetKeyProperty(ToolWndCA, toolWndKey);
                        DotNetHelper.SetToolWndType(ToolWndCA, false);
                        DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), ToolWndCA);
                        DotNetHelper.FloatWindow(ToolWndCA, tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                    } else {
                        ToolWndCA = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey);
                        DotNetHelper.SetToolWindowContent(ToolWndCA, Constants.MahaRashi.NewCA);
                    }
                    DotNetHelper.SetWindowCaption(ToolWndCA, Pelralix.TradeTiger.Global.Constants.Text.corporateActions);
                    var uAT = LayoutSaveHelper.BuildUatWindowStructure(3);
                    uAT.LayoutName = (DotNetHelper.IsNullorEmptyString(detailType)) ? Pelralix.TradeTiger.Global.Constants.Text.corporateActions : detailType;
                    TradeMessageStoreHelper.AddWindowToLayoutFileLoader(uAT);
                }
            } catch (System.Exception ex) {
                ExceptionUtility.LogError(ex);
            }
        }
        internal void CreateEarningsWindow(string toolWndKey = "earnings", string detailType = "", bool flag = false) {
            Constants.MahaRashi.CreateNewEarnings();
            try {
                if (!flag) {
                    if (((ActiproSoftware.Windows.Controls.Docking.ToolWindow)(DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey))) == null) {
                        ToolWndEarnings = DotNetHelper.GetNewToolWindow();
                        DotNetHelper.AddToolWindowKeyUpHandler(ToolWndEarnings, new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp));
                        DotNetHelper.SetToolWindowContent(ToolWndEarnings, Constants.MahaRashi.NewEarnings);
                        DotNetHelper.SetShowFloatingDockableInDocument(ToolWndEarnings, true);
                        DotNetHelper.SetAllowClose(ToolWndEarnings, true);
                        DotNetHelper.SetShowInAutoHideBar(ToolWndEarnings, true);
                        DotNetHelper.SetAllowRollUp(ToolWndEarnings, true);
                        DotNetHelper.SetAllowFloat(ToolWndEarnings, true);
                        DotNetHelper.SetIsAutoHidden(ToolWndEarnings, false);
                        DotNetHelper.SetAllowDock(ToolWndEarnings, true);
                        DotNetHelper.SetShowInWindowsTaskbar(ToolWndEarnings, true);
                        DotNetHelper.SetToolWindowCaptionId(ToolWndEarnings, toolWndKey);
                        DotNetHelper.SetKeyProperty(ToolWndEarnings, toolWndKey);
                        DotNetHelper.SetToolWndType(ToolWndEarnings, false);
                        DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), ToolWndEarnings);
                        DotNetHelper.FloatWindow(ToolWndEarnings, tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                        if (DotNetHelper.IsToolWindowVisible(ToolWndEarnings)) {
                            DotNetHelper.SetNewsRowsVisibleEarnings(Constants.MahaRashi.NewEarnings);
                            DotNetHelper.SetRefreshearningsrowlbVisible(Constants.MahaRashi.NewEarnings);
                            Constants.MahaRashi.NewEarnings.IsSubscribeEarnings = true;
                            Constants.MahaRashi.NewEarnings.IsWndVisible = true;
                        }
                    } else {
                        ToolWndEarnings = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey);
                        DotNetHelper.SetToolWindowContent(ToolWndEarnings, Constants.MahaRashi.NewEarnings);
                        if (DotNetHelper.IsToolWindowVisible(ToolWndEarnings)) {
                            DotNetHelper.SetNewsRowsVisibleEarnings(Constants.MahaRashi.NewEarnings);
                            DotNetHelper.SetRefreshearningsrowlbVisible(Constants.MahaRashi.NewEarnings);
                            Constants.MahaRashi.NewEarnings.IsSubscribeEarnings = true;
                            Constants.MahaRashi.NewEarnings.IsWndVisible = true;
                        }
                    }
                    DotNetHelper.SetWindowCaption(ToolWndEarnings, Pelralix.TradeTiger.Global.Constants.Text.earnings);
                    var uAT = LayoutSaveHelper.BuildUatWindowStructure(2);
                    uAT.LayoutName = (DotNetHelper.IsNullorEmptyString(detailType)) ? Pelralix.TradeTiger.Global.Constants.Text.earnings : detailType;
                    TradeMessageStoreHelper.AddWindowToLayoutFileLoader(uAT);
                }
            } catch (System.Exception ex) {
                ExceptionUtility.LogError(ex);
            }
        }
        internal void CreateEarningsWindow1(string toolWndKey = "earnings", string detailType = "", bool flag = false) {
            Constants.MahaRashi.CreateNewEarnings();
            try {
                if (!flag) {
                    if (((ActiproSoftware.Windows.Controls.Docking.ToolWindow)(DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey))) == null) {
                        ToolWndEarnings = DotNetHelper.GetNewToolWindow();
                        DotNetHelper.AddToolWindowKeyUpHandler(ToolWndEarnings, new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp));
                        DotNetHelper.SetToolWindowContent(ToolWndEarnings, Constants.MahaRashi.NewEarnings);
                        DotNetHelper.SetShowFloatingDockableInDocument(ToolWndEarnings, true);
                        DotNetHelper.SetAllowClose(ToolWndEarnings, true);
                        DotNetHelper.SetShowInAutoHideBar(ToolWndEarnings, true);
                        DotNetHelper.SetAllowRollUp(ToolWndEarnings, true);
                        DotNetHelper.SetAllowFloat(ToolWndEarnings, true);
                        DotNetHelper.SetIsAutoHidden(ToolWndEarnings, false);
                        DotNetHelper.SetAllowDock(ToolWndEarnings, true);
                        DotNetHelper.SetShowInWindowsTaskbar(ToolWndEarnings, true);
                        DotNetHelper.SetToolWindowCaptionId(ToolWndEarnings, toolWndKey);
                        DotNetHelper.SetKeyProperty(ToolWndEarnings, toolWndKey);
                        DotNetHelper.SetToolWndType(ToolWndEarnings, false);
                        DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), ToolWndEarnings);
                        DotNetHelper.FloatWindow(ToolWndEarnings, tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                    } else {
                        ToolWndEarnings = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey);
                        DotNetHelper.SetToolWindowContent(ToolWndEarnings, Constants.MahaRashi.NewEarnings);
                    }
                    DotNetHelper.SetWindowCaption(ToolWndEarnings, Pelralix.TradeTiger.Global.Constants.Text.earnings);
                    var uAT = LayoutSaveHelper.BuildUatWindowStructure(2);
                    uAT.LayoutName = (DotNetHelper.IsNullorEmptyString(detailType)) ? Pelralix.TradeTiger.Global.Constants.Text.earnings : detailType;
                    TradeMessageStoreHelper.AddWindowToLayoutFileLoader(uAT);
                }
            } catch (System.Exception ex) {
                ExceptionUtility.LogError(ex);
            }
        }
        internal void CreateNewsAndEventWindow(string toolWndKey = "NewsAndEvent", string detailType = "", bool flag = false) {
            try {
                try {
                    Constants.MahaRashi.CreateNewNC();
                    try {
                        if (!flag) {
                            if (((ActiproSoftware.Windows.Controls.Docking.ToolWindow)(DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey))) == null) {
                                ToolWndNewsNEvents = DotNetHelper.GetNewToolWindow();
                                DotNetHelper.AddToolWindowKeyUpHandler(ToolWndNewsNEvents, new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp));
                                DotNetHelper.SetToolWindowContent(ToolWndNewsNEvents, Constants.MahaRashi.NewNC);
                                DotNetHelper.SetShowFloatingDockableInDocument(ToolWndNewsNEvents, true);
                                DotNetHelper.SetAllowClose(ToolWndNewsNEvents, true);
                                DotNetHelper.SetShowInAutoHideBar(ToolWndNewsNEvents, true);
                                DotNetHelper.SetAllowRollUp(ToolWndNewsNEvents, true);
                                DotNetHelper.SetAllowFloat(ToolWndNewsNEvents, true);
                                DotNetHelper.SetIsAutoHidden(ToolWndNewsNEvents, false);
                                DotNetHelper.SetAllowDock(ToolWndNewsNEvents, true);
                                DotNetHelper.SetShowInWindowsTaskbar(ToolWndNewsNEvents, true);
                                DotNetHelper.SetToolWindowCaptionId(ToolWndNewsNEvents, toolWndKey);
                                DotNetHelper.SetKeyProperty(ToolWndNewsNEvents, toolWndKey);
                                DotNetHelper.SetToolWndType(ToolWndNewsNEvents, false);
                                DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), ToolWndNewsNEvents);
                                DotNetHelper.FloatWindow(ToolWndNewsNEvents, tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                                if (DotNetHelper.IsToolWindowVisible(ToolWndNewsNEvents)) {
                                    DotNetHelper.SetNewsRowsVisible(Constants.MahaRashi.NewNC);
                                    DotNetHelper.SetSocketNewsVisible(Constants.MahaRashi.NewNC);
                                    Constants.MahaRashi.NewNC.IsSubscribestockinNews = true;
                                }
                            } else {
                                ToolWndNewsNEvents = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey);
                                DotNetHelper.SetToolWindowContent(ToolWndNewsNEvents, Constants.MahaRashi.NewNC);
                                if (DotNetHelper.IsToolWindowVisible(ToolWndNewsNEvents)) {
                                    DotNetHelper.SetNewsRowsVisible(Constants.MahaRashi.NewNC);
                                    DotNetHelper.SetSocketNewsVisible(Constants.MahaRashi.NewNC);
                                    Constants.MahaRashi.NewNC.IsSubscribestockinNews = true;
                                }
                            }
                            DotNetHelper.SetWindowCaption(ToolWndNewsNEvents, Pelralix.TradeTiger.Global.Constants.Text.newsandevents);
                            var uAT = LayoutSaveHelper.BuildUatWindowStructure(0);
                            uAT.LayoutName = (DotNetHelper.IsNullorEmptyString(detailType)) ? Pelralix.TradeTiger.Global.Constants.Text.newsandevents : detailType;
                            TradeMessageStoreHelper.AddWindowToLayoutFileLoader(uAT);
                        }
                    } catch (System.Exception ex) {
                        ExceptionUtility.LogError(ex);
                    }
                } catch (System.Exception ex) {
                    ExceptionUtility.LogError(ex);
                }
            } catch (System.Exception ex) {
                ExceptionUtility.LogError(ex, "CreateNewsAndEventWindow");
            }
        }
        internal void CreateNewsAndEventWindow1(string toolWndKey = "NewsAndEvent", string detailType = "", bool flag = false) {
            try {
                try {
                    if (Constants.MahaRashi.NewNC == null)
                        Constants.MahaRashi.CreateNewNC();
                    try {
                        if (!flag) {
                            if (((ActiproSoftware.Windows.Controls.Docking.ToolWindow)(DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey))) == null) {
                                ToolWndNewsNEvents = DotNetHelper.GetNewToolWindow();
                                DotNetHelper.AddToolWindowKeyUpHandler(ToolWndNewsNEvents, new System.Windows.Input.KeyEventHandler(ToolWindow_KeyUp));
                                DotNetHelper.SetToolWindowContent(ToolWndNewsNEvents, Constants.MahaRashi.NewNC);
                                DotNetHelper.SetShowFloatingDockableInDocument(ToolWndNewsNEvents, true);
                                DotNetHelper.SetAllowClose(ToolWndNewsNEvents, true);
                                DotNetHelper.SetShowInAutoHideBar(ToolWndNewsNEvents, true);
                                DotNetHelper.SetAllowRollUp(ToolWndNewsNEvents, true);
                                DotNetHelper.SetAllowFloat(ToolWndNewsNEvents, true);
                                DotNetHelper.SetIsAutoHidden(ToolWndNewsNEvents, false);
                                DotNetHelper.SetAllowDock(ToolWndNewsNEvents, true);
                                DotNetHelper.SetShowInWindowsTaskbar(ToolWndNewsNEvents, true);
                                DotNetHelper.SetToolWindowCaptionId(ToolWndNewsNEvents, toolWndKey);
                                DotNetHelper.SetKeyProperty(ToolWndNewsNEvents, toolWndKey);
                                DotNetHelper.SetToolWndType(ToolWndNewsNEvents, false);
                                DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), ToolWndNewsNEvents);
                                DotNetHelper.FloatWindow(ToolWndNewsNEvents, tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                            } else {
                                ToolWndNewsNEvents = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), toolWndKey);
                                DotNetHelper.SetToolWindowContent(ToolWndNewsNEvents, Constants.MahaRashi.NewNC);
                            }
                            DotNetHelper.SetWindowCaption(ToolWndNewsNEvents, Pelralix.TradeTiger.Global.Constants.Text.newsandevents);
                            var uAT = LayoutSaveHelper.BuildUatWindowStructure(0);
                            uAT.LayoutName = (DotNetHelper.IsNullorEmptyString(detailType)) ? Pelralix.TradeTiger.Global.Constants.Text.newsandevents : detailType;
                            TradeMessageStoreHelper.AddWindowToLayoutFileLoader(uAT);
                        }
                    } catch (System.Exception ex) {
                        ExceptionUtility.LogError(ex);
                    }
                } catch (System.Exception ex) {
                    ExceptionUtility.LogError(ex);
                }
            } catch (System.Exception e) {
                ExceptionUtility.LogError(e, "CreateNewsAndEventWindow1");
            }
        }
        internal void SerializingIgniteData() {
            try {
                Constants.MahaRashi.SerializeIgniteData();
            } catch (System.Exception ex) {
                ExceptionUtility.LogError(ex);
            }
        }
        private void destroyObj(System.Windows.Controls.WebBrowser webBrowser) {
            try {
                if (webBrowser == null)
                    return;

                try {
                    if (DotNetHelper.GetContent(webBrowser) != null)
                        DotNetHelper.SetContent(webBrowser, null);
                } catch (System.Exception ex) {
                    ExceptionUtility.LogError(ex);
                }

                if (webBrowser != null) {
                    try {
                        var site = DotNetHelper.GetClientSite(webBrowser);
                        if (site != null) {
                            DotNetHelper.ClearClientSite(site);
                            var fieldInfo = ReflectionHelper.GetFieldFromType(site.GetType(), "sink", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                            if (!DotNetHelper.IsFieldInfoNull(fieldInfo))
                                DotNetHelper.SetFieldValue(fieldInfo, site, null);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ExceptionUtility.LogError(ex);
                    }

                    DotNetHelper.DisposeCommand(webBrowser);
                    webBrowser = null;
                }
            }
            catch (Exception ex) {
                ExceptionUtility.LogError(ex);
            }
        }
        public void CreateNewsBrowserWindow(string path, string toolWndKey, string browserOption) {
            ActiproSoftware.Windows.Controls.Docking.ToolWindow toolWndNewsBrowser;
            try {
                string[] captions = StringUtility.Split(toolWndKey, new string[] {"|"}, System.StringSplitOptions.None);

                if (DotNetHelper.EqualsStringData(browserOption, Pelralix.TradeTiger.Links.WebLinks.OpenSecure)) {
                    if (DotNetHelper.CompareToolWindowThreadObject(DotNetHelper.GetDispatcher(this), DotNetHelper.GetCurrentThreadObj()) != 0) {
                        DotNetHelper.DispatchInvoke(DotNetHelper.GetDispatcher(this), System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)delegate () {
                            CreateNewsBrowserWindow(path, toolWndKey, browserOption);
                        });
                    }
                    else {
                        if (DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), Language.BrowserWindow) != null && (UserSettings.Instance.NewsLinkInSingleBrow == true) || DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), Language.BrowserWindow + captions[1]) != null) {
                            if (DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), Language.BrowserWindow) != null)
                                toolWndNewsBrowser = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), Language.BrowserWindow);
                            else
                                toolWndNewsBrowser = (ActiproSoftware.Windows.Controls.Docking.ToolWindow)DotNetHelper.GetToolWindowByKey(DotNetHelper.GetStartPage(dockSiteMain), Language.BrowserWindow + captions[1]);
                            System.Windows.Controls.WebBrowser wb;
                            try {
                                if (DotNetHelper.GetContent(toolWndNewsBrowser) != null) {
                                    destroyObj(DotNetHelper.GetContent(toolWndNewsBrowser) as System.Windows.Controls.WebBrowser);
                                }

                                DotNetHelper.SetToolWindowContent(toolWndNewsBrowser, null);
                            } catch (System.Exception ex) {
                                ExceptionUtility.LogException(ex);
                            }
                            DotNetHelper.SetWindowCaption(toolWndNewsBrowser, captions[0]);

                            wb = DotNetHelper.GetNewWebbrowserObj();
                            DotNetHelper.AddPreviewkeydownHandler(wb, new System.Windows.Input.KeyEventHandler(BrowserFrame_PreviewKeyDown));
                            DotNetHelper.SetContent(wb, new System.Uri(path));

                            DotNetHelper.AddWebBrowserToAppWindowContent(this, wb, true);
                            DotNetHelper.SetToolWindowContent(toolWndNewsBrowser, wb);
                            DotNetHelper.AddDocumentWindowFromToolWindow(toolWndNewsBrowser);
                        }
                        else {
                            toolWndNewsBrowser = DotNetHelper.GetNewToolWindow();

                            var wb = DotNetHelper.GetNewWebbrowserObj();
                            DotNetHelper.AddPreviewkeydownHandler(wb, new System.Windows.Input.KeyEventHandler(BrowserFrame_PreviewKeyDown));
                            DotNetHelper.SetContent(wb, new System.Uri(path));

                            DotNetHelper.AddWebBrowserToAppWindowContent(this, wb, true);
                            DotNetHelper.SetToolWindowContent(toolWndNewsBrowser, wb);
                            DotNetHelper.SetWindowCaption(toolWndNewsBrowser, captions[0]);
                            DotNetHelper.SetKeyProperty(toolWndNewsBrowser, ((UserSettings.Instance.NewsLinkInSingleBrow == true) ? Language.BrowserWindow : Language.BrowserWindow + captions[1]));

                            if (UserSettings.Instance.NewsLinkInSingleBrow == true) {
                                DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), toolWndNewsBrowser);
                                DotNetHelper.FloatWindow(toolWndNewsBrowser, new System.Windows.Point(600, 100), new System.Windows.Size(650, 600));
                            }
                            else {
                                foreach (var x in DotNetHelper.GetToolWindowListFromDockSite(DotNetHelper.GetStartPage(dockSiteMain))) {
                                    if (DotNetHelper.EqualsStringData(DotNetHelper.GetToolWndType(x), Language.BrowserWindow)) {
                                        DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), toolWndNewsBrowser);
                                        DotNetHelper.FloatWindow(toolWndNewsBrowser, x, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                                        DotNetHelper.AddDocumentWindowFromToolWindow(toolWndNewsBrowser);
                                        return;
                                    }
                                }

                                DotNetHelper.AddToolWindowToDockSite(DotNetHelper.GetStartPage(dockSiteMain), toolWndNewsBrowser);
                                DotNetHelper.FloatWindow(toolWndNewsBrowser, new System.Windows.Point(600, 100), new System.Windows.Size(650, 600));
                            }
                        }
                    }
                }
                else {
                    System.Uri linkUri;
                    if (System.Uri.TryCreate(path, System.UriKind.Absolute, out linkUri) && (linkUri.Scheme == System.Uri.UriSchemeHttp || linkUri.Scheme == System.Uri.UriSchemeHttps))
                        System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
                }
            }
            catch (Exception ex) {
                ExceptionUtility.LogException(ex);
            }
        }
        public Pelralix.TradeTiger.MarketWatch.MarketWatchControl CreateBlankMarketWatchHeckylWindow(string caption) {
            try {
                string toolWndKey = Language.MarketWatch + StringUtility.Replace(caption, " ", "");
                Constants.LastFocusedMarketWatch = toolWndKey;

                return CreateBlankMarketWatchHeckylWindow(toolWndKey, caption, true, false, null, null, false, false, false);
            }
            catch (System.Exception ex) {
                ExceptionUtility.LogError(ex);
            }

            return null;
        }

        #region Hechyl Code
        public void CheckHeckylDicNDeserlz() {
            try {
                if (Globals.LoginStatus != Constants.TradeStatus.Disconnected) {
                    if (DictionaryUtility.GetDictionaryCount(Pelralix.TradeTiger.Global.HeckylDataStore.NCDicNewsData) == 0)
                        DeserializeNC();
                }

                if (Globals.TradeEnabled != Constants.TradeStatus.Disconnected) {
                    if (DictionaryUtility.GetDictionaryCount(Pelralix.TradeTiger.Global.HeckylDataStore.BCDicNewsData) == 0)
                        DeserializeBC();
                }
            }
            catch (Exception ex) {
                ExceptionUtility.LogError(ex);
            }
        }

        public void SerializeHeckylEarningsData() {
            try {
                if (!IOUtility.CheckDirectoryExists(Application.StartupPath + Language.HeckylEarnings)) {
                    var createDirectory = IOUtility.CreateDirectory(Application.StartupPath + Language.HeckylEarnings);
                }

                if (Globals.LoginStatus != Constants.TradeStatus.Disconnected) {
                    using (var fS = IOUtility.CreateFileStream(Application.StartupPath + Language.HeckylEarnings + @"\" + Language.NC + Language.HeckylDataPath, FileMode.Create, FileAccess.Write)) {
                        var BF = SerializationUtility.GetBinaryFormatter();
                        StreamUtility.SetSeekPosition(fS, 0);
                        SerializationUtility.Serialize(BF, fS, Pelralix.TradeTiger.Global.HeckylDataStore.NCEarningsData);
                        StreamUtility.StreamFlush(fS);
                    }
                }

                if (Globals.TradeEnabled != Constants.TradeStatus.Disconnected) {
                    using (var fS = IOUtility.CreateFileStream(Application.StartupPath + Language.HeckylEarnings + @"\" + Language.BC + Language.HeckylDataPath, FileMode.Create, FileAccess.Write)) {
                        var BF = SerializationUtility.GetBinaryFormatter();
                        StreamUtility.SetSeekPosition(fS, 0);
                        SerializationUtility.Serialize(BF, fS, Pelralix.TradeTiger.Global.HeckylDataStore.BCEarningsData);
                        StreamUtility.StreamFlush(fS);
                    }
                }
            }
            catch (Exception e) {
                ExceptionUtility.LogException(e);
            }
        }
        #endregion
    }
}
