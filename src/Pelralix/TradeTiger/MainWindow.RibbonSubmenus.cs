namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using Microsoft.Windows.Controls.Ribbon;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;


    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Renames a saved-layout entry (RemovePad) or a view entry (View) from previousHeader to
        /// header. The item keeps its old menu position unless the new header already exists, in
        /// which case nothing is added.
        /// </summary>
        private void AddTreeViewItem(string name, string header, string previousHeader, RibbonMenuItem parentRecentMenu)
        {
            try
            {
                // gm is appended so each created item gets a distinct Name. This method does not
                // advance gm; only AddSubmenus and AddSubmenuStrategy increment it.
                string fullName = name + gm;
                RibbonMenuItem treeViewItem = new RibbonMenuItem();
                treeViewItem.Name = fullName;
                treeViewItem.Header = header;

                // Items are copied into a list first because the next loop removes from
                // parentRecentMenu.Items. Removing while enumerating the live collection would
                // throw.
                List<RibbonMenuItem> listrib = new List<RibbonMenuItem>();
                if (name == Constants.CustomAddMenuRemovePad)
                {
                    foreach (var itm in parentRecentMenu.Items)
                    {
                        if (!(itm is RibbonSeparator))
                        {
                            RibbonMenuItem ribb = itm as RibbonMenuItem;
                            listrib.Add(ribb);
                        }
                    }

                    int count = 0, retCount = 0;
                    foreach (RibbonMenuItem item in listrib)
                    {
                        // An element that is neither a separator nor a RibbonMenuItem is stored as
                        // null by the "as" cast above. This check skips it.
                        RibbonMenuItem selectedItem = item as RibbonMenuItem;
                        if (selectedItem != null)
                        {
                            if (selectedItem.Header.ToString() == previousHeader)
                            {
                                // retCount is the position the removed item held, so the renamed
                                // item can go back into the same slot. If no header matches
                                // previousHeader, it stays 0.
                                retCount = parentRecentMenu.Items.IndexOf(item);
                                parentRecentMenu.Items.Remove(parentRecentMenu.Items.GetItemAt(retCount));
                                // hh is the index of previousHeader in listForGMWData. Insert(hh,
                                // header) further down writes the new name into the same position,
                                // which keeps that list in step with the menu order.
                                hh = Constants.listForGMWData.IndexOf(previousHeader);
                                Constants.listForGMWData.RemoveAt(hh);
                            }
                        }
                    }

                    // Counting after the removal means that renaming an item to its own header
                    // still gives count 0, so it is re-added.
                    foreach (var item in parentRecentMenu.Items)
                    {
                        if (!(item is RibbonSeparator))
                        {
                            RibbonMenuItem selectedItem = item as RibbonMenuItem;
                            if (selectedItem != null)
                            {
                                if (selectedItem.Header.ToString() == header)
                                {
                                    count++;
                                }
                            }
                        }
                    }

                    if (count == 0)
                    {
                        // A retCount of 0 means no match was found, so the item is appended. A
                        // match at index 0 also takes this branch, so it goes to the end of the
                        // menu instead of its old slot.
                        if (retCount == 0)
                        {
                            AddToolWindowTimedOut(header, treeViewItem);
                            if (parentRecentMenu != null)
                            {
                                if (parentRecentMenu.Items != null)
                                {
                                    int value = parentRecentMenu.Items.Add(treeViewItem);
                                }
                            }
                        }
                        else
                        {
                            AddToolWindowTimedOut(header, treeViewItem);
                            if (parentRecentMenu != null)
                            {
                                if (parentRecentMenu.Items != null)
                                {
                                    parentRecentMenu.Items.Insert(retCount, treeViewItem);
                                }
                            }
                        }

                        // This uses the hh from the removal loop. If nothing was removed, hh holds
                        // whatever value it had before this call.
                        if(Constants.listForGMWData != null)
                        {
                            Constants.listForGMWData.Insert(hh, header);
                        }
                    }
                }
                else if (name == Constants.CustomAddMenuView)
                {
                    int count = 0;
                    int retCount = 0;

                    List<RibbonMenuItem> listView = new List<RibbonMenuItem>();
                    // The View branch works on the pd menu and ignores parentRecentMenu here.
                    // parentRecentMenu is passed on only so the click handler can disable it.
                    foreach (var itm in pd.Items)
                    {
                        if(!(itm is RibbonSeparator))
                        {
                            RibbonMenuItem ribb = itm as RibbonMenuItem;
                            listView.Add(ribb);
                        }
                    }
                    
                    foreach (RibbonMenuItem item in listView)
                    {
                        RibbonMenuItem selectedItem = item as RibbonMenuItem;
                        if (selectedItem != null)
                        {
                            if (selectedItem.Header.ToString() == previousHeader)
                            {
                                retCount = pd.Items.IndexOf(item);
                                pd.Items.Remove(pd.Items.GetItemAt(retCount));
                            }
                        }
                    }
                    
                    foreach (var item in pd.Items)
                    {
                        if (!(item is RibbonSeparator))
                        {
                            RibbonMenuItem selectedItem = item as RibbonMenuItem;
                            if (selectedItem != null)
                            {
                                if (selectedItem.Header.ToString() == header)
                                {
                                    count++;
                                }
                            }
                        }
                    }

                    if (count == 0)
                    {
                        // Both branches insert at retCount. When nothing was removed, the item
                        // goes to index 0 and so appears at the top of pd.
                        if (retCount == 0)
                        {
                            AddToolWindowTimedOut(header, treeViewItem, parentRecentMenu);
                            if (pd.Items != null)
                            {
                                pd.Items.Insert(retCount, treeViewItem);
                            }
                        }
                        else
                        {
                            AddToolWindowTimedOut(header, treeViewItem, parentRecentMenu);
                            if (pd.Items != null)
                            {
                                pd.Items.Insert(retCount, treeViewItem);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// This is the context-menu counterpart of AddTreeViewItem for RemovePad only. It does not
        /// update listForGMWData.
        /// </summary>
        private void AddContextTreeViewItem(string name, string header, string previousHeader, MenuItem parentRecentMenu)
        {
            try
            {
                string fullName = name + gm;
                MenuItem treeViewItem = new MenuItem();
                treeViewItem.Name = fullName;
                treeViewItem.Header = header;

                List<MenuItem> listrib = new List<MenuItem>();
                if (name == Constants.CustomAddMenuRemovePad)
                {
                    foreach (var itm in parentRecentMenu.Items)
                    {
                        // Checking for RibbonSeparator does not skip a plain WPF Separator in a
                        // MenuItem. Such an entry is stored as null by the cast and skipped by the
                        // null check below.
                        if (!(itm is RibbonSeparator))
                        {
                            MenuItem ribb = itm as MenuItem;
                            listrib.Add(ribb);
                        }
                    }

                    int count = 0, retCount = 0;
                    foreach (MenuItem item in listrib)
                    {
                        MenuItem selectedItem = item as MenuItem;
                        if (selectedItem != null)
                        {
                            if (selectedItem.Header.ToString() == previousHeader)
                            {
                                retCount = parentRecentMenu.Items.IndexOf(item);
                                parentRecentMenu.Items.Remove(parentRecentMenu.Items.GetItemAt(retCount));
                            }
                        }
                    }

                    foreach (var item in parentRecentMenu.Items)
                    {
                        if (!(item is RibbonSeparator))
                        {
                            MenuItem selectedItem = item as MenuItem;
                            if (selectedItem != null)
                            {
                                if (selectedItem.Header.ToString() == header)
                                {
                                    count++;
                                }
                            }
                        }
                    }

                    if (count == 0)
                    {
                        if (retCount == 0)
                        {
                            AddToolWindowTimedOut(header, treeViewItem);
                            if (parentRecentMenu != null)
                            {
                                if (parentRecentMenu.Items != null)
                                {
                                    int value = parentRecentMenu.Items.Add(treeViewItem);
                                }
                            }
                        }
                        else
                        {
                            AddToolWindowTimedOut(header, treeViewItem);
                            if (parentRecentMenu != null)
                            {
                                if (parentRecentMenu.Items != null)
                                {
                                    parentRecentMenu.Items.Insert(retCount, treeViewItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// The View click handler does different things for different names. A name matching an
        /// open tool window brings that window into the docked area. The News user control name
        /// loads its office file. MFORDERBOARD opens the MF order board and disables
        /// contextMenuData, so the board cannot be opened twice from that menu.
        /// </summary>
        private void AddToolWindowTimedOut(string name, RibbonMenuItem itmData, RibbonMenuItem contextMenuData)
        {
            try
            {
                // This attaches a new Click handler on every call. Calling it twice for the same
                // item makes each click run the action twice.
                itmData.Click += new RoutedEventHandler((oncClick, eventargs) =>
                {
                    if (name != Constants.MFORDERBOARD)
                    {
                        ActiproSoftware.Windows.Controls.Docking.ToolWindow oTw = dockSiteMain.ToolWindows.FirstOrDefault(o => o.Key == name);
                        if (oTw != null)
                        {
                            AddWindowIntoDocWindow(name);
                        }
                        else
                        {
                            // Only the News control is handled when no tool window with this key
                            // exists. For any other name, the click does nothing.
                            switch (name)
                            {
                                case NewsandEventUserController.ustName:
                                    string spotwatchNews = "abcd";
                                    NewsandEventUserController.LoadOfficeFile(spotwatchNews);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        OpenMFOrderBoard(name, fName: string.Empty);
                        contextMenuData.IsEnabled = false;
                    }
                });
            }
            catch(Exception exe)
            {
                CLogger.LogError(exe.ToString());
            }
        }

        private void AddToolWindowTimedOut(string name, RibbonMenuItem itmData)
        {
            try
            {
                // The sender is cast to MenuItem. RibbonMenuItem derives from MenuItem, so the
                // cast succeeds for the ribbon item as well.
                itmData.Click += new RoutedEventHandler((oncClick, eventargs) => AddIntoToolWindowTimedOut(name, oncClick as MenuItem));
            }
            catch (Exception exe)
            {
                CLogger.LogError(exe.ToString());
            }
        }

        private void AddToolWindowTimedOut(string name, MenuItem menu)
        {
            try
            {
                menu.Click += new RoutedEventHandler((oncClick, eventargs) => AddIntoToolWindowTimedOut(name, oncClick as MenuItem));
            }
            catch (Exception exe)
            {
                CLogger.LogError(exe.ToString());
            }
        }

        //Add RemovePad and View Submenus
        private void AddSubmenus(string name, string header, RibbonMenuItem parentMenu)
        {
            try
            {
                string fullName = name + gm;
                RibbonMenuItem itmData = new RibbonMenuItem();
                itmData.Name = fullName;
                itmData.Header = header;

                if (name == Constants.CustomAddMenuRemovePad)
                {
                    // The handler is attached before the duplicate check. If the header already
                    // exists, itmData is discarded along with its handler.
                    AddToolWindowTimedOut(header, itmData);
                    int count = 0;

                    foreach (var item in parentMenu.Items)
                    {
                        if (!(item is Separator))
                        {
                            RibbonMenuItem selectedItem = item as RibbonMenuItem;
                            if (selectedItem != null)
                            {
                                if (selectedItem.Header.ToString() == header)
                                {
                                    count++;
                                }
                            }
                        }
                    }

                    if (count == 0)
                    {
                        // For TMGRIDVIEW, the item hi is added in place of the new item, and the
                        // header is not recorded in listForGMWData.
                        if (header == Constants.TMGRIDVIEW)
                        {
                            int IntRet = parentMenu.Items.Add(hi);
                        }
                        else
                        {
                            int IntRet = parentMenu.Items.Add(itmData);
                            // listForGMWData mirrors the layout names in parentMenu. The Contains
                            // check prevents duplicates when a menu is rebuilt.
                            if (!Constants.listForGMWData.Contains(header))
                            {
                                Constants.listForGMWData.Add(header);
                            }
                        }
                    }
                }
                else if (name == Constants.CustomAddMenuView)
                {
                    AddToolWindowTimedOut(header, itmData, parentMenu);
                    int count = 0;

                    foreach (var item in pd.Items)
                    {
                        if (!(item is Separator))
                        {
                            RibbonMenuItem selectedItem = item as RibbonMenuItem;
                            if (selectedItem != null)
                            {
                                if (selectedItem.Header.ToString() == header)
                                {
                                    count++;
                                }
                            }
                        }
                    }

                    if (count == 0)
                    {
                        // For SETWINDOWSLAYOUTASDEFAULT, hi is added in place of the new item.
                        if (header == Constants.SETWINDOWSLAYOUTASDEFAULT)
                        {
                            int IntRet = pd.Items.Add(hi);
                        }
                        else
                        {
                            int IntRet = pd.Items.Add(itmData);
                        }
                    }
                }

                // gm is advanced even when nothing was added, so later Names stay unique. Example:
                // Name + 3, then Name + 4.
                gm++;
            }
            catch (Exception ex)
            {
                CLogger.LogError(ex.ToString());
            }
        }

        private void AddSubmenuStrategy(string name, string header)
        {
            try
            {
                string fullName = name + gm;
                MenuItem itmData = new MenuItem();
                itmData.Name = fullName;
                itmData.Header = header;

                // Only the LoadScript name has any effect here. For any other name, the method
                // just consumes a gm value.
                if (name == Constants.CustomAddMenuLoadScript)
                {
                    AddToolWindowTimedOut(header, itmData);

                    int count = 0;
                    foreach (var item in contextMenu.mnuItemLoadScripList.Items)
                    {
                        if (!(item is RibbonSeparator))
                        {
                            MenuItem selectedItem = item as MenuItem;
                            if (selectedItem != null)
                            {
                                if (selectedItem.Header.ToString() == header)
                                {
                                    count++;
                                }
                            }
                        }
                    }

                    if (count == 0)
                    {
                        int value = contextMenu.mnuItemLoadScripList.Items.Add(itmData);
                    }
                }

                gm++;
            }
            catch (Exception ex)
            {
                CLogger.LogError(NegotiatePath.Instance.GetResource() + ex.ToString());
            }
        }

        /// <summary>
        /// Read .tt file active script list 
        /// </summary>
        public void MFLoadSchema()
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(FoldersPath.Reference.MFMarketWatchFolder);
                if (Directory.Exists(FoldersPath.Reference.MFMarketWatchFolder))
                {
                    // Both MF menus are rebuilt from scratch from the .tt files in MFPath. abr
                    // gets the load entries and FI gets the auto-hide entries.
                    files = directory.GetFiles(Constants.TTReadFormat);
                    abr.Items.Clear();
                    FI.Items.Clear();
                    foreach (FileInfo file in files)
                    {
                        string filename = Path.GetFileNameWithoutExtension(file.Name);
                        CreateMFLoadRemoveMnuitm(Constants.CustomAddMenuLoadScript, filename, file.Name);
                        CreateMFLoadRemoveMnuitm(Constants.CustomAddMenuRemovePad, filename, file.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError(ex);
            }
        }

        public void CreateMFLoadRemoveMnuitm(string name, string header, string tag)
        {
            try
            {
                // go plays the same role for MF items that gm plays for layout items: it makes
                // each Name distinct.
                string fullName = name + go;
                Microsoft.Windows.Controls.Ribbon.RibbonMenuItem itmData = new RibbonMenuItem();
                itmData.Name = fullName;
                itmData.Header = header;
                // Tag holds the full path of the .tt file, so MFPath must end with a separator.
                itmData.Tag = FoldersPath.Reference.MFMarketWatchFolder + tag;

                if (name == Constants.CustomAddMenuLoadScript)
                {
                    itmData.Click += new RoutedEventHandler(Rbnmnuitm_Click);
                    int intRet = abr.Items.Add(itmData);
                }
                else if (name == Constants.CustomAddMenuRemovePad)
                {
                    itmData.Click += new RoutedEventHandler((oncClick, eventargs) => OnclkViewMfOrderBoardToAutoHide(header));
                    int intRet = FI.Items.Add(itmData);
                    // Count is always at least 1 after the Add above, so this branch always
                    // enables FI.
                    if (FI.Items.Count > 0)
                    {
                        FI.IsEnabled = true;
                    }
                    else
                    {
                        FI.IsEnabled = false;
                    }

                }
                go++;
            }
            catch (Exception ex)
            {
                CLogger.LogError(ex);
            }
        }

        private void Rbnmnuitm_Click(object sender, RoutedEventArgs e)
        {
            RibbonMenuItem rbnMenu = new RibbonMenuItem();
            rbnMenu = e.Source as RibbonMenuItem;
            // MFMarketWatchIndex makes each watch window's key distinct. It is advanced only after
            // a window opens successfully.
            string strCount = Constants.Counter + MFMarketWatchIndex;
            if (rbnMenu != null)
            {
                MFMarketWatchControl marketuser = ToolWindowControl.ShowMFMarketWatchControl(this, strCount, rbnMenu.Header.ToString(), true);
                // The pane is found by substring match on the header. If one header is contained
                // in another, the first pane whose key contains it gets the title.
                ToolWindow filterContentPane = dockSiteMain.ToolWindows.FirstOrDefault(o => o.Key.Contains(rbnMenu.Header.ToString()));
                if (filterContentPane != null)
                {
                    filterContentPane.Title = rbnMenu.Header.ToString();
                }
                // The grid layout file sits next to the .tt file and is named after the watch-list
                // header plus the layout suffix.
                string path = FoldersPath.Reference.MFMarketWatchFolder + rbnMenu.Header.ToString() + Constants._TTMFMarketWatchGridLayout;
                marketuser.LoadLayout(path);
                MFMarketWatchIndex++;
            }
            e.Handled = true;
        }

        /// <summary>
        /// this function start a thread monitoring process 
        /// </summary>
        private void StartMonitoring()
        {
            try
            {
                // As a background thread, it does not keep the process running after the main
                // window closes.
                this.hk = new Thread(new ThreadStart(StartMonitorThread));

                this.hk.IsBackground = true;
                this.hk.Start();
            }
            catch (Exception exp)
            {
                CLogger.LogError(exp);
            }
        }
    }
}
