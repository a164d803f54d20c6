/*
 * Coordinates the five result lists of the smart search window. It finds the ListView controls by
 * name in og's visual tree, lets only one of them keep a selection at a time, and picks
 * neighbouring non-empty lists for moving between them. Ticks are routed by exchange code to the
 * equity or currency scrip data of each SS_Exchange module in nj and applied on the UI thread.
 * Clicks on 'more' text, row buttons and row borders become module types, actions or GridRow
 * values. GetControlInstance must refresh the list fields before the navigation helpers read them,
 * and SetToFF does this on each focus change.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Tools
{
    public partial class SmartSearchWindow : Window
    {
        #region Events
        /// <summary>
        /// Focus handler shared by the lists. When nn gains focus and no has rows, no is passed to
        /// ResetToFF, and the same happens the other way round. SetToFF then clears the selection
        /// in every list except the focused one.
        /// </summary>
        private void lvScrip_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ListView Ref_LV = sender as ListView;

                // Senders that are not a ListView are ignored.
                if (Ref_LV == null)
                {
                    return;
                }

                if (Ref_LV == nn)
                {
                    if (no.Items.Count > 0)
                    {
                        ResetToFF(no.Name);
                    }
                }
                else if (Ref_LV == no)
                {
                    if (nn.Items.Count > 0)
                    {
                        ResetToFF(nn.Name);
                    }
                }

                // Runs for any focused ListView; lists other than nn and no skip the ResetToFF
                // step above.
                SetToFF(Ref_LV.Name);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("Smart_LV_GotFocus", ex.Message + " :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// For every SS_Exchange module in nj, picks the scrip data by the tick's exchange code and
        /// queues Set_FormatData on the dispatcher. This lets the method be called from a thread
        /// other than the UI thread.
        /// </summary>
        public void UpdateTickPrice(Tick tick)
        {
            try
            {
                // dynamic lets AppData be indexed without casting sssItem; modules of other types
                // are skipped by the type check below.
                foreach (dynamic sssItem in nj.Modules)
                {
                    if (sssItem is SS_Exchange)
                    {
                        switch (tick.Typecheck)
                        {
                            case Constants.ExCode.NSE:
                            case Constants.ExCode.BSE:
                            case Constants.ExCode.ETG:
                            case Constants.ExCode.DGCX:

                                SS_EquityScrip lVScrip = sssItem.AppData[0] as SS_EquityScrip;

                                // BeginInvoke returns at once; the lambda captures lVScrip and
                                // tick, so the update runs later on the UI thread with this tick's
                                // values.
                                Dispatcher.BeginInvoke(new Action(() => lVScrip.Set_FormatData(tick)));

                                break;
                            // These three codes use slot 1 of AppData instead of slot 0. Exchange
                            // codes with no case fall through the switch and update nothing.
                            case Constants.ExCode.MCX:
                            case Constants.ExCode.NSE_CURR:
                            case Constants.ExCode.MCX_CURR:

                               SS_CurrencyScrip lVCurrScrip = sssItem.AppData[1] as SS_CurrencyScrip;

                               Dispatcher.BeginInvoke(new Action(() => lVCurrScrip.Set_FormatData(tick)));

                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("Smart_UpdateTickPrice_Failed", ex.Message + " :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Tag must hold the name of an SS_ModuleType member; for example, Tag "Dpsr" parses to
        /// SS_ModuleType.Dpsr. A null Tag throws on ToString and an unknown name throws in
        /// Enum.Parse; both are logged by the catch.
        /// </summary>
        private void tbMore_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBlock titblock = sender as TextBlock;

                if (titblock != null)
                {
                    SS_ModuleType moduleType = (SS_ModuleType)Enum.Parse(typeof(SS_ModuleType), titblock.Tag.ToString());

                    GetMoreData(moduleType);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("Smart_tbMore_MouseLeftButtonDown", ex.Message + " :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps a module type to the module in nj and the AppData slot that owns its rows, then
        /// asks that data object for more rows, passing ni and true. Scrip and CurrScrip use slots
        /// 0 and 1 of the first SS_Exchange; Dpsr, NetPosition and OrderBook use slots 0, 1 and 2
        /// of the first SS_Dependent; Tools and FAQs use slot 0 of SS_Info and SS_Links. Types with
        /// no case do nothing.
        /// </summary>
        public void GetMoreData(SS_ModuleType moduleType)
        {
            try
            {
                switch (moduleType)
                {
                    case SS_ModuleType.Scrip:

                        SS_Exchange scripData = nj.Modules.OfType<SS_Exchange>().FirstOrDefault();

                        // When nj holds no SS_Exchange module, nothing is loaded.
                        if (scripData != null)
                        {
                            SS_EquityScrip scrip = scripData.AppData[0] as SS_EquityScrip;
                            scrip.GetMoreScripData(ni, true);
                        }
                        break;

                    case SS_ModuleType.CurrScrip:

                        SS_Exchange currData = nj.Modules.OfType<SS_Exchange>().FirstOrDefault();

                        if (currData != null)
                        {
                            SS_CurrencyScrip currScrip = currData.AppData[1] as SS_CurrencyScrip;

                            currScrip.GetMoreScripData(ni, true);
                        }

                        break;

                    case SS_ModuleType.Dpsr:

                        // When nj holds no SS_Dependent, FirstOrDefault gives null, the next line
                        // throws, and the catch logs GetMoreData_Failed.
                        SS_Dependent dpsrData = nj.Modules.OfType<SS_Dependent>().FirstOrDefault();

                        SS_DpsrData dpsr = dpsrData.AppData[0] as SS_DpsrData;

                        dpsr.GetMoreDPSRData(ni, true);

                        break;

                    case SS_ModuleType.NetPosition:

                        SS_Dependent netPosData = nj.Modules.OfType<SS_Dependent>().FirstOrDefault();

                        SS_NetPositionData netPos = netPosData.AppData[1] as SS_NetPositionData;

                        netPos.GetMoreNetPositionData(ni, true);

                        break;

                    case SS_ModuleType.OrderBook:

                        SS_Dependent orderBookData = nj.Modules.OfType<SS_Dependent>().FirstOrDefault();

                        SS_OrderBookData orderBook = orderBookData.AppData[2] as SS_OrderBookData;

                        orderBook.GetMoreOrderBookData(ni, true);

                        break;

                    case SS_ModuleType.Tools:

                        SS_Info infoData = nj.Modules.OfType<SS_Info>().FirstOrDefault();

                        SS_ToolsData toolsData = infoData.AppData[0] as SS_ToolsData;

                        toolsData.GetMoreToolsData(ni, true);

                        break;

                    case SS_ModuleType.FAQs:

                        SS_Links linksData = nj.Modules.OfType<SS_Links>().FirstOrDefault();

                        SS_FAQData faqData = linksData.AppData[0] as SS_FAQData;

                        faqData.GetMoreFAQData(ni, true);

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("GetMoreData_Failed", ex.Message + " :: " + ex.StackTrace);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Searches for the list named by item and returns the container of the last row of the
        /// nearest non-empty list in the order net position, dpsr, equity scrip. The currency list
        /// is not part of this chain. Example: for LVOrderBook with an empty net position list and
        /// 4 dpsr rows, it returns the container at index 3 of the dpsr list.
        /// </summary>
        private ListViewItem GetNavigationItem(string item)
        {
            try
            {
                // The lists are looked up fresh in og's visual tree rather than taken from the
                // fields. If a name is not found, the Items reads below throw and the catch
                // returns null.
                ListView scripList = FindVisualChild<ListView>(og, Constants.LVEqScrip);
                ListView dpsrList = FindVisualChild<ListView>(og, Constants.LVDpsr);
                ListView netPositionList = FindVisualChild<ListView>(og, Constants.LVNetPosition);

                ListViewItem Ref_LVI = null;

                switch (item)
                {
                    case Constants.LVOrderBook:

                        if (netPositionList.Items.Count > 0)
                        {
                            // ContainerFromIndex returns null when no container has been generated
                            // for that row, for example under virtualisation, so the caller can
                            // receive null even for a non-empty list.
                            Ref_LVI = netPositionList.ItemContainerGenerator.ContainerFromIndex(netPositionList.Items.Count - 1) as ListViewItem;
                        }
                        else if (dpsrList.Items.Count > 0)
                        {
                            Ref_LVI = dpsrList.ItemContainerGenerator.ContainerFromIndex(dpsrList.Items.Count - 1) as ListViewItem;
                        }
                        else if (scripList.Items.Count > 0)
                        {
                            Ref_LVI = scripList.ItemContainerGenerator.ContainerFromIndex(scripList.Items.Count - 1) as ListViewItem;
                        }

                        break;

                    case Constants.LVNetPosition:

                        if (dpsrList.Items.Count > 0)
                        {
                            Ref_LVI = dpsrList.ItemContainerGenerator.ContainerFromIndex(dpsrList.Items.Count - 1) as ListViewItem;
                        }
                        else if (scripList.Items.Count > 0)
                        {
                            Ref_LVI = scripList.ItemContainerGenerator.ContainerFromIndex(scripList.Items.Count - 1) as ListViewItem;
                        }

                        break;

                    case Constants.LVDpsr:

                        if (scripList.Items.Count > 0)
                        {
                            Ref_LVI = scripList.ItemContainerGenerator.ContainerFromIndex(scripList.Items.Count - 1) as ListViewItem;
                        }

                        break;

                    case Constants.LVEqScrip:

                        if (scripList.Items.Count > 0)
                        {
                            // For the equity list itself the first row, index 0, is returned
                            // instead of the last.
                            Ref_LVI = scripList.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                        }

                        break;
                }

                return Ref_LVI;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("GetNavigationItem_Failed", ex.Message + " :: " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns the first list, in the order nn, no, np, nq, nr, whose module data slot has
        /// rows, or null when all of them are empty. The counts come from the AppData Items, not
        /// from the ListViews. Example: 0 equity rows and 2 currency rows gives no.
        /// </summary>
        private ListView GetFirstListView()
        {
            try
            {
                ListView Ref_LV = null;

                SS_Exchange sssExchange = nj.Modules.OfType<SS_Exchange>().FirstOrDefault();

                // With no SS_Exchange module, this line throws and the catch returns null.
                if (sssExchange.AppData[0].Items.Count > 0)
                {
                    Ref_LV = nn;
                }
                else if (sssExchange.AppData[1].Items.Count > 0)
                {
                    Ref_LV = no;
                }
                else
                {
                    // The SS_Dependent module is looked up only when both exchange slots are
                    // empty.
                    SS_Dependent sssDependent = nj.Modules.OfType<SS_Dependent>().FirstOrDefault();

                    if (sssDependent.AppData[0].Items.Count > 0)
                    {
                        Ref_LV = np;
                    }
                    else if (sssDependent.AppData[1].Items.Count > 0)
                    {
                        Ref_LV = nq;
                    }
                    else if (sssDependent.AppData[2].Items.Count > 0)
                    {
                        Ref_LV = nr;
                    }
                }

                return Ref_LV;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("GetFirstListView_Failed", ex.Message + " :: " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Depth-first search below obj for the first descendant whose Name equals item; obj itself
        /// is not tested. Each child is tested before its descendants. If a name matches but the
        /// element is not a T, that call returns null, so later siblings at that level are not
        /// searched.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject obj, string item) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                // The name is read through GetValue, so children that are not FrameworkElements
                // can be tested without a cast.
                string name = child.GetValue(FrameworkElement.NameProperty) as string; 
                
                if(name == item)
                {
                    return child as T;
                }
                
                T childItem = FindVisualChild<T>(child, item);
                
                if (childItem != null)
                {
                    return childItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first of nn, no, np, nq, nr that has a selected item, or null when none has
        /// one. The fixed order decides the result if more than one list holds a selection.
        /// </summary>
        private ListView GetSelectedListView()
        {
            try
            {
                if (nn != null)
                {
                    if (nn.SelectedItem != null)
                    {
                        return nn;
                    }
                }

                if (no != null)
                {
                    if (no.SelectedItem != null)
                    {
                        return no;
                    }
                }

                if (np != null)
                {
                    if (np.SelectedItem != null)
                    {
                        return np;
                    }
                }

                if (nq != null)
                {
                    if (nq.SelectedItem != null)
                    {
                        return nq;
                    }
                }

                if (nr != null)
                {
                    if (nr.SelectedItem != null)
                    {
                        return nr;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("GetSeletedItem_Failed", ex.Message + " :: " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Uses the same search order as GetSelectedListView but returns the selected item itself.
        /// The two methods agree only while their orders match.
        /// </summary>
        private object GetSelectedItem()
        {
            try
            {
                if (nn != null)
                {
                    if (nn.SelectedItem != null)
                    {
                        return nn.SelectedItem;
                    }
                }

                if (no != null)
                {
                    if (no.SelectedItem != null)
                    {
                        return no.SelectedItem;
                    }
                }

                if (np != null)
                {
                    if (np.SelectedItem != null)
                    {
                        return np.SelectedItem;
                    }
                }

                if (nq != null)
                {
                    if (nq.SelectedItem != null)
                    {
                        return nq.SelectedItem;
                    }
                }

                if (nr != null)
                {
                    if (nr.SelectedItem != null)
                    {
                        return nr.SelectedItem;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("GetSeletedItem_Failed", ex.Message + " :: " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns the next non-empty list after the one named by ItemType, in the order nn, no,
        /// np, nq, nr, and skips empty lists. It returns null for LVOrderBook or when no later list
        /// has rows. Example: from LVEqScrip, with no empty and 3 rows in np, it returns np.
        /// </summary>
        private ListView NextListView(string ItemType)
        {
            try
            {
                ListView Ref_LV = null;

                switch (ItemType)
                {
                    // The fields must already be set by GetControlInstance; a null field makes
                    // Items throw, and the catch returns null.
                    case Constants.LVEqScrip:

                        if (no.Items.Count > 0)
                        {
                            Ref_LV = no;
                        }
                        else if (np.Items.Count > 0)
                        {
                            Ref_LV = np;
                        }
                        else if (nq.Items.Count > 0)
                        {
                            Ref_LV = nq;
                        }
                        else if (nr.Items.Count > 0)
                        {
                            Ref_LV = nr;
                        }

                        break;

                    case Constants.LVCurrScrip:

                        if (np.Items.Count > 0)
                        {
                            Ref_LV = np;
                        }
                        else if (nq.Items.Count > 0)
                        {
                            Ref_LV = nq;
                        }
                        else if (nr.Items.Count > 0)
                        {
                            Ref_LV = nr;
                        }

                        break;

                    case Constants.LVDpsr:

                        if (nq.Items.Count > 0)
                        {
                            Ref_LV = nq;
                        }
                        else if (nr.Items.Count > 0)
                        {
                            Ref_LV = nr;
                        }

                        break;

                    case Constants.LVNetPosition:

                        if (nr.Items.Count > 0)
                        {
                            Ref_LV = nr;
                        }
                        
                        break;
                }

                return Ref_LV;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("NextListView_Failed", ex.Message + " :: " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Mirrors NextListView by searching back toward nn for the nearest earlier non-empty list.
        /// It returns null for LVEqScrip or when all earlier lists are empty. Example: from
        /// LVOrderBook, with nq and np empty and 5 rows in no, it returns no.
        /// </summary>
        private ListView PrevListView(string ItemType)
        {
            try
            {
                ListView Ref_LV = null;

                switch (ItemType)
                {
                    case Constants.LVCurrScrip:

                        if (nn.Items.Count > 0)
                        {
                            Ref_LV = nn;
                        }

                        break;

                    case Constants.LVDpsr:

                        if (no.Items.Count > 0)
                        {
                            Ref_LV = no;
                        }
                        else if (nn.Items.Count > 0)
                        {
                            Ref_LV = nn;
                        }

                        break;

                    case Constants.LVNetPosition:

                        if (np.Items.Count > 0)
                        {
                            Ref_LV = np;
                        }
                        else if (no.Items.Count > 0)
                        {
                            Ref_LV = no;
                        }
                        else if (nn.Items.Count > 0)
                        {
                            Ref_LV = nn;
                        }
                        
                        break;

                    case Constants.LVOrderBook:

                        if (nq.Items.Count > 0)
                        {
                            Ref_LV = nq;
                        }
                        else if (np.Items.Count > 0)
                        {
                            Ref_LV = np;
                        }
                        else if (no.Items.Count > 0)
                        {
                            Ref_LV = no;
                        }
                        else if (nn.Items.Count > 0)
                        {
                            Ref_LV = nn;
                        }
                        
                        break;
                }

                return Ref_LV;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("PrevListView_Failed", ex.Message + " :: " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Resolves the five list fields by name in og's visual tree; a name that is not found
        /// leaves its field null. Because SetToFF calls this on every focus change, the fields
        /// reflect the tree at that moment.
        /// </summary>
        private void GetControlInstance()
        {
            try
            {
                nn = FindVisualChild<ListView>(og, Constants.LVEqScrip);
                no = FindVisualChild<ListView>(og, Constants.LVCurrScrip);
                np = FindVisualChild<ListView>(og, Constants.LVDpsr);
                nq = FindVisualChild<ListView>(og, Constants.LVNetPosition);
                nr = FindVisualChild<ListView>(og, Constants.LVOrderBook);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("GetControlInstance_Failed", ex.Message + " :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Row-border click in the equity list: the Tag is stored in ns and then applied by
        /// IncreaseExpanderWidth to the row selected in nn. For example, Tag "2" sets ns to 2.
        /// </summary>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Border borderitem = sender as Border;

                if (borderitem == null)
                {
                    return;
                }

                // Convert.ToInt32 gives 0 for a null Tag, which IncreaseExpanderWidth treats as 1.
                // A non-numeric Tag throws and is logged.
                ns = Convert.ToInt32(borderitem.Tag);

                IncreaseExpanderWidth(nn.Name);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("Scrip_Border_MouseDown", ex.Message + " :: " + ex.StackTrace);                
            }
        }

        /// <summary>
        /// Same as Border_MouseDown, but for the row selected in no and the currency data in slot
        /// 1.
        /// </summary>
        private void CurrBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Border borderitem = sender as Border;

                if (borderitem == null)
                {
                    return;
                }

                ns = Convert.ToInt32(borderitem.Tag);

                IncreaseExpanderWidth(no.Name);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("Currency_Border_MouseDown", ex.Message + " :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets GridRow on every row of the equity or currency data. The row equal to the selected
        /// item gets ns, or 1 when ns is 0 or negative, and every other row gets 0. Example: ns 3
        /// with the second of three rows selected gives 0, 3, 0. With no selection, every row gets
        /// 0.
        /// </summary>
        private void IncreaseExpanderWidth(string module)
        {
            try
            {
                Scrip scrip = null;

                ObservableCollection<SS_Expander> sssExpanders = null;

                SS_Exchange sssExchange = nj.Modules.OfType<SS_Exchange>().FirstOrDefault();

                switch (module)
                {
                    case Constants.LVEqScrip:

                        scrip = nn.SelectedItem as Scrip;

                        sssExpanders = sssExchange.AppData[0].Items;

                        break;

                    case Constants.LVCurrScrip:

                        scrip = no.SelectedItem as Scrip;

                        sssExpanders = sssExchange.AppData[1].Items;

                        break;
                }
   
                // Any module name without a case leaves sssExpanders null, so the loop throws and
                // the catch logs it. The loop casts each SS_Expander to Scrip, so an item that is
                // not a Scrip throws InvalidCastException.
                foreach (Scrip equity in sssExpanders)
                {
                    if (equity == scrip)
                    {
                        if (ns > 0)
                        {
                            equity.GridRow = ns;
                        }
                        else
                        {
                            equity.GridRow = 1;
                        }
                    }
                    else
                    {
                        equity.GridRow = 0;
                    }
                }      
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("IncreaseExpanderWidth_Failed", ex.Message + " :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes the list fields, then calls ClearSelection on the four lists other than the
        /// one named by item, so only that list keeps its selection. An unknown name clears
        /// nothing.
        /// </summary>
        private void SetToFF(string item)
        {
            try
            {
                GetControlInstance();

                switch (item)
                {
                    case Constants.LVEqScrip:

                        ClearSelection(no);
                        ClearSelection(np);
                        ClearSelection(nq);
                        ClearSelection(nr);

                        break;

                    case Constants.LVCurrScrip:

                        ClearSelection(nn);
                        ClearSelection(np);
                        ClearSelection(nq);
                        ClearSelection(nr);

                        break;

                    case Constants.LVDpsr:

                        ClearSelection(nn);
                        ClearSelection(no);
                        ClearSelection(nq);
                        ClearSelection(nr);

                        break;

                    case Constants.LVNetPosition:

                        ClearSelection(nn);
                        ClearSelection(no);
                        ClearSelection(np);
                        ClearSelection(nr);

                        break;

                    case Constants.LVOrderBook:

                        ClearSelection(nn);
                        ClearSelection(no);
                        ClearSelection(np);
                        ClearSelection(nq);

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("Smart_SetToFF_Failed", ex.Message + " :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a button inside a list row: it finds the enclosing ListView, parses the action
        /// from the button's Tag and the module type from the list's Name, and passes all three to
        /// ModuleAction.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button Btn = sender as Button;

                if (Btn == null)
                {
                    return;
                }

                // Walks up the logical tree, or the visual tree where there is no logical parent,
                // to the ListView that holds the button. If there is none, GetParent reaches null
                // and the next call throws, which the catch logs.
                DependencyObject parent = Btn;

                while (!(parent is ListView))
                {
                    parent = LogicalTreeHelper.GetParent(parent) ?? VisualTreeHelper.GetParent(parent);
                }

                ListView lv = (ListView)parent;

                if (lv == null)
                {
                    return;
                }

                // Tag must name an SS_ActionType member; a null Tag or an unknown name throws and
                // is logged.
                SS_ActionType action = (SS_ActionType)Enum.Parse(typeof(SS_ActionType), Btn.Tag.ToString());

                SS_ModuleType moduleType = InvokeModuleType(lv.Name);

                ModuleAction(lv, action, moduleType);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("Smart_Btn_Click", ex.Message + " :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps a list's Name to its module type. Any other name, including null, falls to the
        /// default case and gives SS_ModuleType.None.
        /// </summary>
        private SS_ModuleType InvokeModuleType(string moduleInfo)
        {
            SS_ModuleType moduleType;

            try
            {
                switch (moduleInfo)
                {
                    case Constants.LVEqScrip:

                        moduleType = SS_ModuleType.Scrip;
                        break;

                    case Constants.LVCurrScrip:

                        moduleType = SS_ModuleType.CurrScrip;
                        break;

                    case Constants.LVDpsr:

                        moduleType = SS_ModuleType.Dpsr;
                        break;

                    case Constants.LVNetPosition:

                        moduleType = SS_ModuleType.NetPosition;
                        break;

                    case Constants.LVOrderBook:

                        moduleType = SS_ModuleType.OrderBook;
                        break;

                    default:

                        moduleType = SS_ModuleType.None;
                        break;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Invoke("Smart_GetModuleType_Failed", ex.Message + " :: " + ex.StackTrace);
                // Setting None in the catch guarantees the method still returns a value after
                // logging.
                moduleType = SS_ModuleType.None;
            }

            return moduleType;
        }
        #endregion
    }
}
