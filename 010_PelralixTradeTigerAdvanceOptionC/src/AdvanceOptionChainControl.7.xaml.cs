using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using static Pelralix.TradeTiger.AdvanceOptionChain.CCOmmon;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.DataModel;
using System.Xml.Serialization;
using System.Windows.Threading;
namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Interaction logic for AdvanceOptionChainControl.xaml
    /// </summary>
    public partial class AdvanceOptionChainControl : UserControl
    {
        private void AddCustomStrategyColumn(string colname, string lblTitle)
        {
            if (ar.KcustomstgyidVCustomstgyholder.ContainsKey(lblTitle))
            {
                if (!kNameVGridColumn.ContainsKey(lblTitle))
                {
                    ax.cstgies.Add(InstanceFactory.getCstrategies(lblTitle, true, ax));
                    if (!SD.Visible)
                    {
                        SD.Header = lblTitle;
                        SD.Visible = true;
                        kNameVGridColumn[lblTitle] = SD;
                    }
                    else if (!TD.Visible)
                    {
                        TD.Header = lblTitle;
                        TD.Visible = true;
                        kNameVGridColumn[lblTitle] = TD;
                    }
                    else if (!UD.Visible)
                    {
                        UD.Header = lblTitle;
                        UD.Visible = true;
                        kNameVGridColumn[lblTitle] = UD;
                    }

                    ay[lblTitle] = colname;
                    SerializeList(aq.ColumnNames, CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
                    if (ar.KcustomstgyidVCustomstgyholder.Count > 0)
                    {
                        CustomStgyHolder tempCustomStgyHolder = ar.KcustomstgyidVCustomstgyholder[lblTitle];
                        CommonFunctions.getObjInstance(tempCustomStgyHolder.kcallputidvsCustomstgy);
                        tempCustomStgyHolder.isactive = true;
                        foreach (var item in ar.kcalltokenVcallputpair.Keys)
                        {
                            int token = 0;
                            if (ar.kcalltokenVcallputpair.ContainsKey(item))
                            {
                                token = ar.KCallTokenVCallputpairId[item];
                            }
                            else if (ar.KPutTokenVCallputpairId.ContainsKey(item))
                            {
                                token = ar.KPutTokenVCallputpairId[item];
                            }
                            ar.STGYCalculation(tempCustomStgyHolder, token);

                            if (tempCustomStgyHolder.kcallputidvsCustomstgy.ContainsKey(token))
                            {
                                List<CStrategy> tCstg = StrategyCollection.Where(u => u.CstrTabId == item).ToList<CStrategy>();
                                if (tCstg.Count > 0)
                                {
                                    foreach (CStrategy _stg in tCstg)
                                    {
                                        if (tempCustomStgyHolder.CustomstgyName == Convert.ToString(SD.Header))
                                        {
                                            _stg.PriceTT = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyTT;
                                            _stg.PriceLTT = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyLTT;
                                        }
                                        else if (tempCustomStgyHolder.CustomstgyName == Convert.ToString(TD.Header))
                                        {
                                            _stg.PriceTT2 = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyTT;
                                            _stg.PriceLTT2 = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyLTT;
                                        }
                                        else if (tempCustomStgyHolder.CustomstgyName == Convert.ToString(UD.Header))
                                        {
                                            _stg.PriceTT3 = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyTT;
                                            _stg.PriceLTT3 = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyLTT;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(string.Concat(lblTitle, "Strategy with Same Name Already Exits !."), "Duplicate Strategy", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
        }
        public void Deseriallise(bool ByDefault)
        {
            if (ByDefault)
            {
                try
                {
                    if (File.Exists(FoldersPath.Reference.AdvanceOptionChainSettingsFile))
                    {
                        using (FileStream fs = new FileStream(FoldersPath.Reference.AdvanceOptionChainSettingsFile, FileMode.Open))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            ay = (Dictionary<string, string>)bf.Deserialize(fs);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
                }
                foreach (var item in ay.Values)//Converting type to string
                {
                    this.LoadCustomStrategy(item + "");
                }
            }
            else
            {
                GridColumn gridcolumn = grdView1.FocusedColumn;
                string headerName = Convert.ToString(gridcolumn.Header);
                CustomStrategybuilder store = new CustomStrategybuilder(ar, kNameVGridColumn, headerName);
                bool? dialogResult = store.ShowDialog();
                if (store.IsSaved)
                {
                    bool containscol = kNameVGridColumn.Remove(Convert.ToString(gridcolumn.Header));
                    bool containsct = ar.KcustomstgyidVCustomstgyholder.Remove(Convert.ToString(gridcolumn.Header));
                    bool containscfp = ay.Remove(Convert.ToString(gridcolumn.Header));
                    bool containsobj = ax.cstgies.Remove(ax.cstgies.Where(s => s.Strategy == Convert.ToString(gridcolumn.Header)).First());

                    gridcolumn.Header = store.ColumnName;
                    kNameVGridColumn[store.ColumnName] = gridcolumn;
                    ay[store.ColumnName] = store.filepath;

                    ax.cstgies.Add(InstanceFactory.getCstrategies(store.ColumnName, true, ax));
                    SerializeList(aq.ColumnNames, CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
                    this.LoadCustomStrategy(store.filepath);
                }
            }
        }
        private void LoadCustomStrategy(string strCustomStrategyFilePath)
        {
            FileStream fs = null;
            BinaryFormatter bf = null;
            try
            {
                if (File.Exists(strCustomStrategyFilePath))
                {
                    fs = new FileStream(strCustomStrategyFilePath, FileMode.Open);
                    lock (fs)
                    {
                        bf = new BinaryFormatter();
                        if (fs.Length != 0)
                        {
                            fs.Position = 0;
                            CustomStgyHolder _loadCustomStgyHolder = (CustomStgyHolder)bf.Deserialize(fs);
                            bf = null;
                            if (_loadCustomStgyHolder != null)
                            {
                                ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName] = _loadCustomStgyHolder;
                                CommonFunctions.getObjInstance(ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy);
                                ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].isactive = true;
                                foreach (var item in ar.kcalltokenVcallputpair.Keys)
                                {
                                    int token = 0;
                                    if (ar.kcalltokenVcallputpair.ContainsKey(item))
                                    {
                                        token = ar.KCallTokenVCallputpairId[item];
                                    }
                                    else if (ar.KPutTokenVCallputpairId.ContainsKey(item))
                                    {
                                        token = ar.KPutTokenVCallputpairId[item];
                                    }
                                    ar.STGYCalculation(ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName], token);

                                    if (ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy.ContainsKey(token))
                                    {
                                        List<CStrategy> tCstg = StrategyCollection.Where(u => u.CstrTabId == item).ToList<CStrategy>();
                                        if (tCstg.Count > 0)
                                        {
                                            foreach (CStrategy _stg in tCstg)
                                            {
                                                if (_loadCustomStgyHolder.CustomstgyName == Convert.ToString(SD.Header))
                                                {
                                                    _stg.PriceTT = ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyTT;
                                                    _stg.PriceLTT = ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyLTT;
                                                }
                                                else if (_loadCustomStgyHolder.CustomstgyName == Convert.ToString(TD.Header))
                                                {
                                                    _stg.PriceTT2 = ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyTT;
                                                    _stg.PriceLTT2 = ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyLTT;
                                                }
                                                else if (_loadCustomStgyHolder.CustomstgyName == Convert.ToString(UD.Header))
                                                {
                                                    _stg.PriceTT3 = ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyTT;
                                                    _stg.PriceLTT3 = ar.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyLTT;
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }

                    }
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(e, ""));
            }
        }
        public void SerializeList(List<string> list, string fileName)
        {

            try
            {
                XmlSerializer xmlS = new XmlSerializer(typeof(List<string>));
                if (File.Exists(string.Concat(FoldersPath.Reference.AdvanceOptionChainPath, fileName)))
                {
                    File.Delete(string.Concat(FoldersPath.Reference.AdvanceOptionChainPath, fileName));
                }

                using (FileStream fileS = File.Create(string.Concat(FoldersPath.Reference.AdvanceOptionChainPath, fileName)))
                {
                    xmlS.Serialize(fileS, list);
                }
                if (ay.Count > 0)
                {
                    try
                    {

                        if (File.Exists(FoldersPath.Reference.AdvanceOptionChainSettingsFile))
                        {
                            File.Delete(FoldersPath.Reference.AdvanceOptionChainSettingsFile);
                        }
                        using (FileStream fs = new FileStream(FoldersPath.Reference.AdvanceOptionChainSettingsFile, FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            if (ay != null)
                            {
                                bf.Serialize(fs, ay);
                            }
                        }
                    }
                    catch(SerializationException e)
                    {
                        Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(e, ""));
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(e, ""));
            }
        }
        public void DeserializeList(string fileName)
        {
            try
            {
                if (!File.Exists(string.Concat(FoldersPath.Reference.AdvanceOptionChainPath, fileName)))
                    return;
                XmlSerializer xmlS = new XmlSerializer(typeof(List<string>));
                using (FileStream fs = File.OpenRead(string.Concat(FoldersPath.Reference.AdvanceOptionChainPath, fileName)))
                {
                    List<string> _list = (List<string>)xmlS.Deserialize(fs);

                    if (at.LoadedColumns != null)
                    {
                        at.LoadedColumns.Clear();
                    }
                    foreach (string item in _list)
                    {
                        if (!kNameVGridColumn.ContainsKey(item))
                        {
                            if (item.Contains(CustomMessage.CustomMessage.GetStringFromResource("CustomStrategyUpper")))
                            {
                            
                                if (aw.Count == 0)
                                {
                                    ax = InstanceFactory.getCtrend();
                                    ax.Caption = CustomMessage.CustomMessage.GetStringFromResource("CustomStrategyUpper");
                                    ax.isRefreshCstgy = false;
                                    ax.cstgies = aw;

                                    ap.Add(ax);
                                    aq.Add(ax);
                                }

                                ax.cstgies.Add(InstanceFactory.getCstrategies(item, true, ax));
                                if (ax.cstgies.Count == 1)
                                {
                                    SD.Header = item;
                                    SD.Visible = true;
                                    kNameVGridColumn[item] = SD;
                                }
                                else if (ax.cstgies.Count == 2)
                                {
                                    TD.Header = item;
                                    TD.Visible = true;
                                    kNameVGridColumn[item] = TD;
                                }
                                else
                                {
                                    UD.Header = item;
                                    UD.Visible = true;
                                    kNameVGridColumn[item] = UD;
                                }

                            }
                        }

                    }
                    at.LoadedColumns = CommonFunctions.getCState();
                    CommonFunctions.setVisibilityToGrdCLS(at.LoadedColumns, _list);
                    CommonFunctions.setTrendDetails(aq, _list);

                }
            }
            catch (FileNotFoundException e)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(e, ""));
            }
            catch(Exception e)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(e, ""));
            }
        }
        private void mnueDefaultColumns_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                SerializeList(aq.ColumnNames, CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
            }
            catch(Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }
        private void mnuLoadCustomcolumn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)//function for menu 3 dots for adding columns
        {
            try
			{
                if (aw.Count == 0)
                {
                    ax = InstanceFactory.getCtrend();
                    ax.Caption = CustomMessage.CustomMessage.GetStringFromResource("CustomStrategyUpper");
                    ax.isRefreshCstgy = false;
                    ax.cstgies = aw;
                    ap.Add(ax);
                    aq.Add(ax);
                }
                else if (aw.Count == 3)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult limitResult = CustomMessageBox.CustomMessageBox.Show(CustomMessage.CustomMessage.GetStringFromResource("LimitMsg"), CustomMessage.CustomMessage.GetStringFromResource("Info"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }

                System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                openFileDialog1.InitialDirectory = string.Concat(Pelralix.TradeTiger.Tools.FoldersPath.Reference.AdvanceOptionChainPath, CustomMessage.CustomMessage.GetStringFromResource("CustomStrategiesCapital"));
                openFileDialog1.Filter = CustomMessage.CustomMessage.GetStringFromResource("CustomStrategiesFilter");

                System.Windows.Forms.DialogResult result = openFileDialog1.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    if (!kNameVGridColumn.ContainsKey(openFileDialog1.SafeFileName.Split('.')[0]))
                    {
                        string fileName = openFileDialog1.FileName;
                        this.LoadCustomStrategy(fileName);

                        AddCustomStrategyColumn(fileName, openFileDialog1.SafeFileName.Split('.')[0]);


                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result2 = CustomMessageBox.CustomMessageBox.Show(CustomMessage.CustomMessage.GetStringFromResource("CustomStrategyFound"));
                    }

                }

            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }

        }
        private void mnuModifyCustomcolumn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                if (ay.ContainsKey(Convert.ToString(grdView1.FocusedColumn.Header)))
                {
                    ConfigCompareOI(false);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(CustomMessage.CustomMessage.GetStringFromResource("StandardStrategyMsg"));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }
        private void mnuRemoveColumn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                GridColumn gridcolumn = grdView1.FocusedColumn;
                if (ar.KcustomstgyidVCustomstgyholder.ContainsKey(Convert.ToString(gridcolumn.Header)))
                {
                    bool containscol = kNameVGridColumn.Remove(Convert.ToString(gridcolumn.Header));
                    bool containsct = ar.KcustomstgyidVCustomstgyholder.Remove(Convert.ToString(gridcolumn.Header));
                    bool containscfp = ay.Remove(Convert.ToString(gridcolumn.Header));
                    bool containsobj = ax.cstgies.Remove(ax.cstgies.Where(s => s.Strategy == Convert.ToString(gridcolumn.Header)).First());


                }

                gridcolumn.Visible = false; //to set visibility false
                gridcolumn.Header = "";
                SerializeList(aq.ColumnNames, CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }
        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                Resources.MergedDictionaries.Clear();
                Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }
        private void cmbExchange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try 
            {
                if (bk != null)
                {
                    ClearSecurityComboBox();
                    bw.Text = "";
                    bw.Visibility = Visibility.Collapsed;
                }

                string selectedExchange = Convert.ToString(bk.SelectedItem);
                if (selectedExchange != null && selectedExchange == CustomMessage.CustomMessage.GetStringFromResource("Currency"))
                {
                    flagCurrency = true;
                    LoadScripMaster(bk, CustomMessage.CustomMessage.GetStringFromResource("Currency"));
                    nfCurrencyScripMaster = (Dictionary<string, CurrencyScripMaster>)DictObj;
                    this.C();
                    bm.Text = CustomMessage.CustomMessage.GetStringFromResource("Futidx");
                    PopulateSecurityComboBox();
                }
                else if (selectedExchange != null && selectedExchange == CustomMessage.CustomMessage.GetStringFromResource("NFO"))
                {
                    flagCurrency = false;
                    LoadScripMaster(bk, CustomMessage.CustomMessage.GetStringFromResource("NFO"));
                    nfScripMaster = (Dictionary<string, DerScripMaster>)DictObj;
                    LoadScripMaster(bk, CustomMessage.CustomMessage.GetStringFromResource("CashExchange"));
                    nfCashScripMaster = (Dictionary<string, CashScripMaster>)DictObj;
                    this.C();
                    bm.Text = CustomMessage.CustomMessage.GetStringFromResource("Futidx");
                    PopulateSecurityComboBox();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        
        }
        private static bool IsControlKeyPressed(DragEventArgs e)
        {
            return (e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey;
        }
        private void grdView1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                {
                    av = true;
                }
            }
            catch(Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }
        private void grdView1_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (av)
                {
                    if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                    {
                        int i = grdView1.Grid.VisibleRowCount;
                        if (i > 0)
                        {
                            int rowhandle = grdView1.GetRowHandleByMouseEventArgs(e);
                            if (rowhandle != grdView1.FocusedRowHandle)
                            {
                                if (grdView1.FocusedRowHandle > -1 || rowhandle == int.MinValue)
                                {
                                    List<OrderInfo> oi = getListofOrderObject(grdView1.FocusedRowHandle, true, grdView1.FocusedColumn, Constants.OrderPriceType.Ltt, true);

                                    var dragdropeffects = DragDrop.DoDragDrop(grdView1, new object[] { grdView1.FocusedRowHandle, oi, Caption }, DragDropEffects.Copy | DragDropEffects.Move);
                                    av = false;
                                }
                            }
                        }
                    }
                }
                Mouse.OverrideCursor = Cursors.Arrow;
            }
            catch(Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }
        private void grdView1_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            av = false;
        }

        private void grdView1_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                var hit = grdView1.GetRowElementByTreeElement(e.OriginalSource as System.Windows.DependencyObject);
                if (hit != null)
                {
                    e.Effects = (IsControlKeyPressed(e) ? DragDropEffects.Copy : DragDropEffects.Move);
                }
                else
                {
                e.Effects = DragDropEffects.None;
                }
            }
            catch(Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }

        private void UserControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {

            UATAdvanceOptionChain uATAdvanceOptionChain = new UATAdvanceOptionChain();
            uATAdvanceOptionChain.Status = CustomMessage.CustomMessage.GetStringFromResource("CloseStatus");
            _advanceOptionChainService.UATAdvanceOptionChainTerminal(uATAdvanceOptionChain);


        }
    }
}
