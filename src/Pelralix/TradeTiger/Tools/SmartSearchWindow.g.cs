using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using System.Windows.Markup;
using static Pelralix.TradeTiger.Tools.SSConstants;

namespace Pelralix.TradeTiger.Tools {
    public partial class SmartSearchWindow : System.Windows.Window {

        private void txtSearchText_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                DataBindingAndTextEditBoxHandling.SetWaterMarkPropertyOfTextEditBox(ny, nx.Text);
                InitializeLastSelectedListviewIndex();
                ListView lvSelected = GetLastSelected();
                ListView nextListview = null;
                ISmartSearchItem scrip = null;
                SS_ModuleType moduleType = SS_ModuleType.None;
                if (lvSelected != null)
                {
                    scrip = lvSelected.SelectedItem as ISmartSearchItem;
                    moduleType = GetSelectedListView(lvSelected.Name);
                }
                switch (Keyboard.Modifiers)
                {
                    case ModifierKeys.Control:
                        if (e.SystemKey != Key.System)
                        {
                            switch (e.Key)
                            {
                                case System.Windows.Input.Key.Right:
                                    break;
                                case System.Windows.Input.Key.Down:
                                    if (scrip != null)
                                    {
                                        if (scrip.SelectedIndex < 0)
                                        {
                                            scrip.SelectedIndex = 0;
                                            e.Handled = true;
                                        }
                                    }
                                    break;
                                case System.Windows.Input.Key.Up:
                                    if (scrip != null)
                                    {
                                        if (scrip.SelectedIndex > -1)
                                        {
                                            scrip.SelectedIndex = -1;
                                        }
                                    }
                                    e.Handled = true;
                                    break;
                                case Key.G:
                                    OnKeyPreview_PressEnter(lvSelected, SS_ActionType.Chart, moduleType);
                                    break;
                            }
                        }
                        break;
                    case ModifierKeys.None:
                        switch (e.Key)
                        {
                            case System.Windows.Input.Key.Down:
                                if (lvSelected == null)
                                {
                                    lvSelected = GetFirstFilledList();
                                    if (lvSelected == null)
                                    {
                                        return;
                                    }
                                    if (lvSelected.Items.Count > 0)
                                    {
                                        lvSelected.SelectedIndex = 0;
                                    }
                                }
                                else
                                {
                                    if (lvSelected.SelectedIndex != lvSelected.Items.Count - 1)
                                    {
                                        lvSelected.SelectedIndex += 1;
                                    }
                                    else
                                    {
                                        ListView nextList = GetNextListView(lvSelected.Name);
                                        if (nextList == null)
                                        {
                                            return;
                                        }
                                        nextList.SelectedIndex = 0;
                                        e.Handled = true;
                                        ListView leftListview = GetPrevListView(nextList.Name);
                                        if (leftListview == nn || leftListview == no)
                                        {
                                            BindAllSelectedColumn(leftListview.Name);
                                        }
                                        MakeNextFilledListselected(nextList.Name);

                                    }
                                }
                                nextListview = GetLastSelected();
                                if (nextListview == null)
                                {
                                    break;
                                }
                                nextListview.ScrollIntoView(nextListview.SelectedItem);
                                break;
                            case System.Windows.Input.Key.Up:
                                if (lvSelected != null)
                                {
                                    if (lvSelected.SelectedIndex != 0)
                                    {
                                        lvSelected.SelectedIndex -= 1;
                                    }
                                    else
                                    {
                                        ListView previousListview = GetPrevListView(lvSelected.Name);
                                        if (previousListview == null)
                                        {
                                            return;
                                        }
                                        previousListview.SelectedIndex = previousListview.Items.Count - 1;
                                        e.Handled = true;
                                        ListView leftListview = GetNextListView(previousListview.Name);
                                        if (leftListview == nn || leftListview == no)
                                        {
                                            BindAllSelectedColumn(leftListview.Name);
                                        }
                                        MakeNextFilledListselected(previousListview.Name);
                                    }
                                }
                                nextListview = GetLastSelected();
                                if (nextListview == null)
                                {
                                    break;
                                }
                                nextListview.ScrollIntoView(nextListview.SelectedItem);
                                break;
                            case System.Windows.Input.Key.Right:
                                {
                                    if (scrip == null)
                                    {
                                        break;
                                    }
                                    switch (moduleType)
                                    {
                                        case SS_ModuleType.Scrip:
                                            if (scrip.SelectedIndex > -1)
                                            {
                                                if (scrip.SelectedIndex >= 4)
                                                {
                                                    break;
                                                }
                                                scrip.SelectedIndex += 1;
                                            }
                                            else
                                            {
                                                Scrip scripitem = lvSelected.SelectedItem as Scrip;
                                                if (scripitem.SelectedIndex >= 6)
                                                {
                                                    break;
                                                }
                                                if (scripitem.SelectedIndex == 4 && moduleType == SS_ModuleType.Scrip)
                                                {
                                                    GridView gvL = (lvSelected.View as GridView);
                                                    if (gvL != null)
                                                    {
                                                        if (gvL.Columns[1].Width == 0d)
                                                        {
                                                            OnF11Key_Pressed();
                                                            break;
                                                        }
                                                    }
                                                    scripitem.SelectedIndex += 1;
                                                }
                                                else
                                                {
                                                    scripitem.SelectedIndex += 1;
                                                }
                                            }
                                            break;

                                        case SS_ModuleType.CurrScrip:
                                            if (scrip.SelectedIndex > -1)
                                            {
                                                if (scrip.SelectedIndex >= 4)
                                                {
                                                    break;
                                                }
                                                scrip.SelectedIndex += 1;
                                            }
                                            else
                                            {
                                                Scrip scripitem = lvSelected.SelectedItem as Scrip;
                                                if (scripitem.SelectedIndex >= 3)
                                                {
                                                    break;
                                                }
                                                scripitem.SelectedIndex += 1;
                                            }
                                            break;

                                        case SS_ModuleType.Dpsr:
                                            if (scrip.SelectedIndex > -1 && scrip.SelectedIndex < 3)
                                                scrip.SelectedIndex += 1;
                                            break;

                                        case SS_ModuleType.NetPosition:
                                            if (scrip.SelectedIndex > -1 && scrip.SelectedIndex < 4)
                                                scrip.SelectedIndex += 1;
                                            break;
                                        case SS_ModuleType.OrderBook:
                                            if (scrip.SelectedIndex > -1 && scrip.SelectedIndex < 5)
                                                scrip.SelectedIndex += 1;
                                            break;
                                    }
                                }
                                break;
                            case System.Windows.Input.Key.Left:
                                {
                                    if (scrip == null)
                                    {
                                        break;
                                    }
                                    moduleType = GetSelectedListView(lvSelected.Name);
                                    switch (moduleType)
                                    {
                                        case SS_ModuleType.Scrip:
                                            if (scrip.SelectedIndex > -1)
                                            {
                                                if (scrip.SelectedIndex <= 0)
                                                {
                                                    break;
                                                }
                                                scrip.SelectedIndex -= 1;
                                            }
                                            else
                                            {
                                                Scrip scripitem = lvSelected.SelectedItem as Scrip;
                                                if (scripitem.SelectedIndex <= 1)
                                                {
                                                    break;
                                                }
                                                if (scripitem.SelectedIndex == 4 && moduleType == SS_ModuleType.Scrip)
                                                {
                                                    GridView gvL = (lvSelected.View as GridView);
                                                    if (gvL != null)
                                                    {
                                                        if (gvL.Columns[5].Width == 0d)
                                                        {
                                                            OnF9Key_Pressed();
                                                            break;
                                                        }
                                                    }
                                                    scripitem.SelectedIndex -= 1;
                                                }
                                                else
                                                {
                                                    scripitem.SelectedIndex -= 1;
                                                }
                                            }
                                            break;

                                        case SS_ModuleType.CurrScrip:
                                            if (scrip.SelectedIndex > -1)
                                            {
                                                if (scrip.SelectedIndex <= 0)
                                                {
                                                    break;
                                                }
                                                scrip.SelectedIndex -= 1;
                                            }
                                            else
                                            {
                                                Scrip scripitem = lvSelected.SelectedItem as Scrip;
                                                if (scripitem.SelectedIndex <= 1)
                                                {
                                                    break;
                                                }
                                                scripitem.SelectedIndex -= 1;
                                            }
                                            break;

                                        case SS_ModuleType.Dpsr:
                                        case SS_ModuleType.NetPosition:
                                        case SS_ModuleType.OrderBook:
                                            if (scrip.SelectedIndex <= 0)
                                                break;
                                            scrip.SelectedIndex -= 1;
                                            break;
                                    }
                                }
                                break;
                            case System.Windows.Input.Key.Return:
                                if (lvSelected == null)
                                {
                                    break;
                                }
                                if (scrip.SelectedIndex > -1)
                                {
                                    SS_ActionType action = GetSelectedActionType(moduleType, scrip.SelectedIndex);
                                    OnKeyPreview_PressEnter(lvSelected, action, moduleType);
                                    e.Handled = true;
                                }
                                else
                                {
                                    switch (moduleType)
                                    {
                                        case SS_ModuleType.Scrip:
                                        case SS_ModuleType.CurrScrip:
                                            OnKeyPreview_PressEnter(lvSelected, SS_ActionType.AddToMarketwatch, moduleType);
                                            e.Handled = true;
                                            break;

                                        case SS_ModuleType.OrderBook:
                                        case SS_ModuleType.NetPosition:
                                        case SS_ModuleType.Dpsr:
                                            OnKeyPreview_PressEnter(lvSelected, moduleType);
                                            e.Handled = true;
                                            break;
                                    }
                                }
                                break;
                            case Key.F1:
                                OnKeyPreview_PressEnter(lvSelected, SS_ActionType.Buy, moduleType);
                                break;
                            case Key.F2:
                                OnKeyPreview_PressEnter(lvSelected, SS_ActionType.Sell, moduleType);
                                break;
                        }
                        break;
                }
                if (oh.IsOpen)
                {
                    // if Pop up is show then all the key event reserved for the popup and textbox.
                    return;
                }
                if (e.Key == System.Windows.Input.Key.Down)
                {
                    oh.Focus();
                    oi.Focus();
                }
                else
                {
                    nx.Focus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseApplicationError("ss_txtsearch_preview", string.Concat(ex.Message, "ss_exceptiontext_enter", ex.StackTrace));
            }
        }

        private void txtSearchText_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Return)
                {
                    ListView list = GetLastSelected();
                    if (list == null)
                    {
                        ResetAllSelectedColumn();
                        ni.isCommand = true;
                        ni.OnEnterCmd = new ActionCommand
                        {
                            Module = ni.Module.FirstOrDefault(),
                            Command = ni.Command.FirstOrDefault(),
                            Params = ni.Params
                        };
                        this.ExecuteEnterCommand();
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseApplicationError("ss_txtsearch_KeyDown", string.Concat(ex.Message, "ss_exceptiontext_enter", ex.StackTrace));
            }
        }

        private void listview_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            try
            {
                ListView listView = sender as ListView;
                if (listView == null || listView.SelectedItem == null)
                    return;

                ISmartSearchItem scrip = listView.SelectedItem as ISmartSearchItem;
                SS_ModuleType selectedModule = GetSelectedListView(listView.Name);

                switch (Keyboard.Modifiers)
                {
                    case ModifierKeys.Control:
                        if (e.SystemKey != Key.System)
                        {
                            switch (e.Key)
                            {
                                case Key.Down:
                                    if (scrip != null)
                                    {
                                        if (scrip.SelectedIndex < 0)
                                        {
                                            scrip.SelectedIndex = 0;
                                            e.Handled = true;
                                        }
                                    }
                                    break;

                                case Key.Up:
                                    if (scrip != null)
                                    {
                                        if (scrip.SelectedIndex > -1)
                                        {
                                            scrip.SelectedIndex = -1;
                                            e.Handled = true;
                                        }
                                    }
                                    break;
                            }
                        }
                        break;

                    case ModifierKeys.None:

                        switch (e.Key)
                        {
                            case Key.Down:
                                if (listView.SelectedIndex < listView.Items.Count)
                                {
                                    if (listView.SelectedIndex != listView.Items.Count - 1)
                                    {
                                        listView.SelectedIndex += 1;
                                    }
                                    else
                                    {
                                        ListView nextListview = GetNextListView(listView.Name);
                                        if (nextListview == null)
                                        {
                                            return;
                                        }
                                        nextListview.SelectedIndex = 0;
                                        ListViewItem listViewItem1 = nextListview.ItemContainerGenerator.ContainerFromIndex(nextListview.SelectedIndex) as ListViewItem;
                                        listViewItem1.Focus();
                                        e.Handled = true;
                                        ListView leftListview = GetPrevListView(nextListview.Name);
                                        if (leftListview == nn || leftListview == no)
                                        {
                                            BindAllSelectedColumn(leftListview.Name);
                                        }
                                        MakeNextFilledListselected(nextListview.Name);
                                    }
                                }
                                break;

                            case Key.Up:
                                if (listView.SelectedIndex > -1)
                                {
                                    if (listView.SelectedIndex != 0)
                                    {
                                        listView.SelectedIndex -= 1;
                                    }
                                    else
                                    {
                                        ListView previousListview = GetPrevListView(listView.Name);
                                        if (previousListview == null)
                                        {
                                            return;
                                        }
                                        previousListview.SelectedIndex = previousListview.Items.Count - 1;
                                        previousListview.ScrollIntoView(previousListview.SelectedItem);
                                        previousListview.UpdateLayout();
                                        ListViewItem listViewItem1 = previousListview.ItemContainerGenerator.ContainerFromIndex(previousListview.SelectedIndex) as ListViewItem;
                                        if (listViewItem1 != null)
                                            listViewItem1.Focus();
                                        e.Handled = true;
                                        ListView leftListview = GetNextListView(previousListview.Name);
                                        if (leftListview == nn || leftListview == no)
                                        {
                                            BindAllSelectedColumn(leftListview.Name);
                                        }

                                        MakeNextFilledListselected(previousListview.Name);

                                    }
                                }
                                break;

                            case Key.Right:
                                {
                                    if (scrip == null)
                                    {
                                        break;
                                    }
                                    SS_ModuleType moduleType = selectedModule;
                                    switch (moduleType)
                                    {
                                        case SS_ModuleType.Scrip:
                                            if (scrip.SelectedIndex > -1)
                                            {
                                                if (scrip.SelectedIndex >= 4)
                                                {
                                                    break;
                                                }
                                                scrip.SelectedIndex += 1;
                                            }
                                            else
                                            {
                                                Scrip scripitem = listView.SelectedItem as Scrip;
                                                if (scripitem.SelectedIndex >= 6)
                                                {
                                                    break;
                                                }
                                                if (scripitem.SelectedIndex == 4 && moduleType == SS_ModuleType.Scrip)
                                                {
                                                    GridView gvLv = (listView.View as GridView);
                                                    if (gvLv != null)
                                                    {
                                                        if (gvLv.Columns[1].Width == 0d)
                                                        {
                                                            OnF11Key_Pressed();
                                                            break;
                                                        }
                                                    }
                                                    scripitem.SelectedIndex += 1;
                                                }
                                                else
                                                {
                                                    scripitem.SelectedIndex += 1;
                                                }
                                            }
                                            break;

                                        case SS_ModuleType.CurrScrip:
                                            if (scrip.SelectedIndex > -1)
                                            {
                                                if (scrip.SelectedIndex >= 4)
                                                {
                                                    break;
                                                }
                                                scrip.SelectedIndex += 1;
                                            }
                                            else
                                            {
                                                Scrip scripitem = listView.SelectedItem as Scrip;
                                                if (scripitem.SelectedIndex >= 3)
                                                {
                                                    break;
                                                }
                                                scripitem.SelectedIndex += 1;
                                            }
                                            break;

                                        case SS_ModuleType.Dpsr:
                                            if (scrip.SelectedIndex > -1 && scrip.SelectedIndex < 3)
                                                scrip.SelectedIndex += 1;
                                            break;

                                        case SS_ModuleType.NetPosition:
                                            if (scrip.SelectedIndex > -1 && scrip.SelectedIndex < 4)
                                                scrip.SelectedIndex += 1;
                                            break;
                                        case SS_ModuleType.OrderBook:
                                            if (scrip.SelectedIndex > -1 && scrip.SelectedIndex < 5)
                                                scrip.SelectedIndex += 1;
                                            break;
                                    }
                                }
                                break;
                            case Key.Left:
                                {
                                    if (scrip == null)
                                    {
                                        break;
                                    }
                                    selectedModule = GetSelectedListView(listView.Name);
                                    SS_ModuleType moduleType = selectedModule;
                                    switch (moduleType)
                                    {
                                        case SS_ModuleType.Scrip:
                                            if (scrip.SelectedIndex > -1)
                                            {
                                                if (scrip.SelectedIndex <= 0)
                                                {
                                                    break;
                                                }
                                                scrip.SelectedIndex -= 1;
                                            }
                                            else
                                            {
                                                Scrip scripitem = listView.SelectedItem as Scrip;
                                                if (scripitem.SelectedIndex <= 1)
                                                {
                                                    break;
                                                }
                                                if (scripitem.SelectedIndex == 4 && moduleType == SS_ModuleType.Scrip)
                                                {
                                                    GridView gvLv = (listView.View as GridView);
                                                    if (gvLv != null)
                                                    {
                                                        if (gvLv.Columns[5].Width == 0d)
                                                        {
                                                            OnF9Key_Pressed();
                                                            break;
                                                        }
                                                    }
                                                    scripitem.SelectedIndex -= 1;
                                                }
                                                else
                                                {
                                                    scripitem.SelectedIndex -= 1;
                                                }
                                            }
                                            break;

                                        case SS_ModuleType.CurrScrip:
                                            if (scrip.SelectedIndex > -1)
                                            {
                                                if (scrip.SelectedIndex <= 0)
                                                {
                                                    break;
                                                }
                                                scrip.SelectedIndex -= 1;
                                            }
                                            else
                                            {
                                                Scrip scripitem = listView.SelectedItem as Scrip;
                                                if (scripitem.SelectedIndex <= 1)
                                                {
                                                    break;
                                                }
                                                scripitem.SelectedIndex -= 1;
                                            }
                                            break;
                                    }
                                }
                                break;

                            case Key.Return:
                                {
                                    if (scrip.SelectedIndex > -1)
                                    {
                                        SS_ActionType action = GetSelectedActionType(selectedModule, scrip.SelectedIndex);
                                        OnKeyPreview_PressEnter(listView, action, selectedModule);
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        switch (selectedModule)
                                        {
                                            case SS_ModuleType.Scrip:
                                            case SS_ModuleType.CurrScrip:
                                                {
                                                    OnKeyPreview_PressEnter(listView, SS_ActionType.AddToMarketwatch, selectedModule);
                                                    e.Handled = true;
                                                }
                                                break;

                                            case SS_ModuleType.Dpsr:
                                            case SS_ModuleType.NetPosition:
                                            case SS_ModuleType.OrderBook:
                                                {
                                                    OnKeyPreview_PressEnter(listView, selectedModule);
                                                    e.Handled = true;
                                                }
                                                break;
                                        }
                                    }
                                }
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseApplicationError("ss_listview_PreviewKeyDown", string.Concat(ex.Message, "ss_exceptiontext_enter", ex.StackTrace));
            }
        }
        private void lvScrip_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                int lastindex = 0;
                ListView lvScrips = sender as ListView;
                if (ns > 0)
                {
                    lastindex = ns;
                    ns = 0;
                }
                SS_ModuleType moduleType = GetSelectedListView(lvScrips.Name);
                switch (moduleType)
                {
                    case SS_ModuleType.Scrip:
                    case SS_ModuleType.CurrScrip:
                        {
                            if (e.AddedItems.Count > 0)
                            {
                                lastindex = (e.AddedItems[0] as Scrip).SelectedIndex;
                                (e.AddedItems[0] as Scrip).SelectedIndex = 0;
                            }
                            if (lvScrips.SelectedItem != null)
                            {
                                Scrip lv = lvScrips.SelectedItem as Scrip;
                                if (lastindex > 0)
                                {
                                    lv.SelectedIndex = lastindex;
                                }
                                else
                                {
                                    lv.SelectedIndex = 1;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseApplicationError("ss_lvscrip_SelectionChanged", string.Concat(ex.Message, "ss_exceptiontext_enter", ex.StackTrace));
            }
        }
        private void OnKeyPreview_PressEnter(ListView selectedList, SS_ModuleType selectedModule)
        {
            try
            {
                Dpsr dpsr;
                string[] value;
                switch (selectedModule)
                {
                    case SS_ModuleType.Dpsr:
                        dpsr = selectedList.SelectedItem as Dpsr;
                        value = new string[] { dpsr.BranchId, dpsr.TMId };
                        Pelralix.TradeTiger.SmartSearch.SSUtility.OnOpenReports(ReportsName.DISPLAY, false, value);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseApplicationError("ss_OnKeyPreview_PressEnter", string.Concat(ex.Message, "ss_exceptiontext_enter", ex.StackTrace));
            }
        }

        private void BindAllSelectedColumn(string type)
        {
            try
            {
                ObservableCollection<ISmartSearchItem> list = null;
                SmartSearchModel scSearch = nj.Models.OfType<SmartSearchModel>().FirstOrDefault();
                if (scSearch != null)
                {
                    switch (type)
                    {
                        case "view_scrips":
                            {
                                list = scSearch.Results[0].Items;
                            }
                            break;

                        case "view_portfolio":
                            {
                                list = scSearch.Results[1].Items;
                            }
                            break;
                    }
                }
                if (list == null)
                    return;

                foreach (Scrip item in list)
                {
                    item.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseApplicationError("ss_onopenreports", string.Concat(ex.Message, "ss_exceptiontext_enter", ex.StackTrace));
            }
        }
        private static void SetScripSelectedIndex(ListView list)
        {
            if (list != null && list.SelectedItem != null)
                list.SelectedItem = null;
        }

        private ListViewItem GetContainerListviewPanel(string name)
        {
            try
            {
                ListView lvOrders = FindVisualChildFromName<ListView>(og, "view_orders");
                ListView lvRisks = FindVisualChildFromName<ListView>(og, "view_risks");
                ListView lvPortfolio = FindVisualChildFromName<ListView>(og, "view_portfolio");
                ListViewItem item = null;
                switch (name)
                {
                    case "view_scrips":
                        if (lvOrders.Items.Count > 0)
                        {
                            item = lvOrders.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                        }
                        else if (lvRisks.Items.Count > 0)
                        {
                            item = lvRisks.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                        }
                        else if (lvPortfolio.Items.Count > 0)
                        {
                            item = lvPortfolio.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                        }
                        break;

                    case "view_orders":
                        if (lvRisks.Items.Count > 0)
                        {
                            item = lvRisks.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                        }
                        else if (lvPortfolio.Items.Count > 0)
                        {
                            item = lvPortfolio.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                        }
                        break;

                    case "view_risks":
                        if (lvPortfolio.Items.Count > 0)
                        {
                            item = lvPortfolio.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                        }
                        break;
                }
                return item;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseApplicationError("smartsearch_GetContainerListviewPanel", string.Concat(ex.Message, "ss_exceptiontext_enter", ex.StackTrace));
                return null;
            }
        }
    }
}
