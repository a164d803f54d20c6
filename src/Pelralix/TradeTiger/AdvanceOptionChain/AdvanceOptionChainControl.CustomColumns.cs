/*
 * Adds, modifies, removes and restores up to three custom strategy columns (the SD, TD and UD grid
 * columns) in the option chain grid, and holds a few other UI handlers for themes, exchange
 * selection and dragging rows out of the grid. A strategy file is read into a CustomStgyHolder
 * keyed by its saved name, comobj computes one result per call/put pair, and each matching
 * CStrategy row gets that result's TT and LTT in the slot whose header equals the strategy name.
 * Four shared maps must stay in step: kNameVGridColumn (name to column),
 * comobj.KcustomstgyidVCustomstgyholder (name to holder), dictArrangeTable (name to file path) and
 * trend1.CStrategy. The column list is saved as XML and the name-to-path map as a binary file, and
 * at startup both are read back so that the columns and values can be rebuilt.
 */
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
        /// <summary>
        /// Acts only when LoadCustomStrategy has already registered a holder under lblTitle;
        /// otherwise it returns without doing anything. The first hidden slot is taken in the order
        /// SD, TD, UD. A title that is already bound to a column produces the duplicate warning
        /// instead.
        /// </summary>
        private void AddCustomStrategyColumn(string colname, string lblTitle)
        {
            if (comobj.KcustomstgyidVCustomstgyholder.ContainsKey(lblTitle))
            {
                if (!kNameVGridColumn.ContainsKey(lblTitle))
                {
                    // Adding the entry to trend1.CStrategy is what puts the title into
                    // _trendholder.ColumnNames, which is the list saved just below.
                    trend1.CStrategy.Add(new CStrategies(lblTitle, true, trend1));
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

                    // The file path is stored under the title so that Deseriallise(true) can
                    // reload this strategy at the next start.
                    dictArrangeTable[lblTitle] = colname;
                    // SerializeList writes the column list and also rewrites the name-to-path
                    // settings file, so the new entry from the line above is saved here too.
                    SerializeList(_trendholder.ColumnNames, CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
                    if (comobj.KcustomstgyidVCustomstgyholder.Count > 0)
                    {
                        CustomStgyHolder tempCustomStgyHolder = comobj.KcustomstgyidVCustomstgyholder[lblTitle];
                        // Clears results from any earlier pass before they are computed again for
                        // every pair, and marks the holder active.
                        tempCustomStgyHolder.kcallputidvsCustomstgy.Clear();
                        tempCustomStgyHolder.isactive = true;
                        // For each call token, the pair id is read from KCallTokenVCallputpairId,
                        // and comobj.LoadCustomStrategy stores that pair's result in
                        // kcallputidvsCustomstgy under the same id.
                        foreach (var item in comobj.kcalltokenVcallputpair.Keys)
                        {
                            int token = 0;
                            if (comobj.kcalltokenVcallputpair.ContainsKey(item))
                            {
                                token = comobj.KCallTokenVCallputpairId[item];
                            }
                            else if (comobj.KPutTokenVCallputpairId.ContainsKey(item))
                            {
                                token = comobj.KPutTokenVCallputpairId[item];
                            }
                            comobj.LoadCustomStrategy(tempCustomStgyHolder, token);

                            // Only pairs that got a result update rows; any other pair keeps
                            // whatever value its row already holds.
                            if (tempCustomStgyHolder.kcallputidvsCustomstgy.ContainsKey(token))
                            {
                                // A row matches when either its call or its put token equals the
                                // current call token.
                                List<CStrategy> tCstg = StrategyCollection.Where(u => u.CallToken == item || u.PutToken == item).ToList<CStrategy>();
                                if (tCstg.Count > 0)
                                {
                                    foreach (CStrategy _stg in tCstg)
                                    {
                                        // The slot is picked by comparing the strategy name with
                                        // each header, giving Customcol1 for SD, Customcol2 for TD
                                        // and Customcol3 for UD. The header was set a few lines
                                        // above, so the match succeeds here even when the earlier
                                        // LoadCustomStrategy pass wrote nothing.
                                        if (tempCustomStgyHolder.CustomstgyName == Convert.ToString(SD.Header))
                                        {
                                            _stg.Customcol1TT = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyTT;
                                            _stg.Customcol1LTT = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyLTT;
                                        }
                                        else if (tempCustomStgyHolder.CustomstgyName == Convert.ToString(TD.Header))
                                        {
                                            _stg.Customcol2TT = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyTT;
                                            _stg.Customcol2LTT = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyLTT;
                                        }
                                        else if (tempCustomStgyHolder.CustomstgyName == Convert.ToString(UD.Header))
                                        {
                                            _stg.Customcol3TT = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyTT;
                                            _stg.Customcol3LTT = tempCustomStgyHolder.kcallputidvsCustomstgy[token].StrategyLTT;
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
        /// <summary>
        /// With true, it restores saved custom strategies at startup by reading the name-to-path
        /// map and reloading each file. With false, it edits the focused custom column through the
        /// builder dialog and then renames it and recomputes it.
        /// </summary>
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
                            // Only the dictionary, its string comparer and its pair type may be
                            // bound; any other type in the file throws, and the catch below
                            // handles that.
                            bf.Binder = new SavedFileBinder(typeof(Dictionary<string, string>), EqualityComparer<string>.Default.GetType(), typeof(KeyValuePair<string, string>));
                            dictArrangeTable = (Dictionary<string, string>)bf.Deserialize(fs);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If the read fails, the error is logged and dictArrangeTable keeps its
                    // current contents, which are still reloaded below.
                    Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
                }
                // LoadCustomStrategy writes values only into columns whose header already equals
                // the strategy name. For rows to show values, the headers must already be set,
                // which DeserializeList does.
                foreach (var item in dictArrangeTable.Values)//Converting type to string
                {
                    this.LoadCustomStrategy(item + "");
                }
            }
            else
            {
                // The focused column is the one being edited; the builder gets comobj, the
                // name-to-column map and the current header.
                GridColumn gridcolumn = grdView1.FocusedColumn;
                string headerName = Convert.ToString(gridcolumn.Header);
                CustomStrategybuilder store = new CustomStrategybuilder(comobj, kNameVGridColumn, headerName);
                bool? dialogResult = store.ShowDialog();
                // If the dialog is closed without saving, every map and the column stay as they
                // were.
                if (store.IsSaved)
                {
                    // The old name is removed from all four shared structures before everything is
                    // added back under the new name. First() throws when trend1.CStrategy has no
                    // entry with the header; the menu handler that called this catches and logs
                    // it.
                    bool containscol = kNameVGridColumn.Remove(Convert.ToString(gridcolumn.Header));
                    bool containsct = comobj.KcustomstgyidVCustomstgyholder.Remove(Convert.ToString(gridcolumn.Header));
                    bool containscfp = dictArrangeTable.Remove(Convert.ToString(gridcolumn.Header));
                    bool containsobj = trend1.CStrategy.Remove(trend1.CStrategy.Where(s => s.Name == Convert.ToString(gridcolumn.Header)).First());

                    // The same grid column object is reused, so the strategy stays in its SD, TD
                    // or UD slot under the new header.
                    gridcolumn.Header = store.ColumnName;
                    kNameVGridColumn[store.ColumnName] = gridcolumn;
                    dictArrangeTable[store.ColumnName] = store.filepath;

                    trend1.CStrategy.Add(new CStrategies(store.ColumnName, true, trend1));
                    // This save runs before the reload, so the new name and file path are on disk
                    // even if the reload fails.
                    SerializeList(_trendholder.ColumnNames, CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
                    // The header already carries the new name, so the reload's header match finds
                    // this slot and fills its rows.
                    this.LoadCustomStrategy(store.filepath);
                }
            }
        }
        /// <summary>
        /// Reads one binary CustomStgyHolder and registers it under the CustomstgyName stored in
        /// the file, replacing any holder with that name; it then recomputes the holder per pair
        /// and writes the results into the rows. A missing or zero-length file has no effect, and
        /// any exception, including one from the binder, is logged.
        /// </summary>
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
                        // Lists every type the saved holder graph may contain: the holder, its
                        // operand stack, its per-pair dictionary with comparer and pair types, and
                        // the order and string lists.
                        bf.Binder = new SavedFileBinder(typeof(CustomStgyHolder), typeof(Stack<COperand>), typeof(COperand),
                            typeof(Dictionary<int, customstgy>), EqualityComparer<int>.Default.GetType(), typeof(KeyValuePair<int, customstgy>),
                            typeof(customstgy), typeof(List<OrderInfo>), typeof(List<string>));
                        // An empty file is skipped because deserializing zero bytes would throw.
                        if (fs.Length != 0)
                        {
                            fs.Position = 0;
                            CustomStgyHolder _loadCustomStgyHolder = (CustomStgyHolder)bf.Deserialize(fs);
                            bf = null;
                            if (_loadCustomStgyHolder != null)
                            {
                                // Assigning by indexer means that loading the same strategy again
                                // replaces the old holder and does not throw.
                                comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName] = _loadCustomStgyHolder;
                                // Results are cleared and the holder is marked active before every
                                // pair is recomputed, the same way as in AddCustomStrategyColumn.
                                comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy.Clear();
                                comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].isactive = true;
                                foreach (var item in comobj.kcalltokenVcallputpair.Keys)
                                {
                                    int token = 0;
                                    if (comobj.kcalltokenVcallputpair.ContainsKey(item))
                                    {
                                        token = comobj.KCallTokenVCallputpairId[item];
                                    }
                                    else if (comobj.KPutTokenVCallputpairId.ContainsKey(item))
                                    {
                                        token = comobj.KPutTokenVCallputpairId[item];
                                    }
                                    // comobj computes the result for this pair id and stores it in
                                    // the registered holder's kcallputidvsCustomstgy.
                                    comobj.LoadCustomStrategy(comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName], token);

                                    if (comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy.ContainsKey(token))
                                    {
                                        List<CStrategy> tCstg = StrategyCollection.Where(u => u.CallToken == item || u.PutToken == item).ToList<CStrategy>();
                                        if (tCstg.Count > 0)
                                        {
                                            foreach (CStrategy _stg in tCstg)
                                            {
                                                // If no header equals the strategy name yet, for
                                                // example when a file is loaded from the menu before
                                                // its column is assigned, nothing is written here.
                                                // AddCustomStrategyColumn repeats this pass after it
                                                // sets the header.
                                                if (_loadCustomStgyHolder.CustomstgyName == Convert.ToString(SD.Header))
                                                {
                                                    _stg.Customcol1TT = comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyTT;
                                                    _stg.Customcol1LTT = comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyLTT;
                                                }
                                                else if (_loadCustomStgyHolder.CustomstgyName == Convert.ToString(TD.Header))
                                                {
                                                    _stg.Customcol2TT = comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyTT;
                                                    _stg.Customcol2LTT = comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyLTT;
                                                }
                                                else if (_loadCustomStgyHolder.CustomstgyName == Convert.ToString(UD.Header))
                                                {
                                                    _stg.Customcol3TT = comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyTT;
                                                    _stg.Customcol3LTT = comobj.KcustomstgyidVCustomstgyholder[_loadCustomStgyHolder.CustomstgyName].kcallputidvsCustomstgy[token].StrategyLTT;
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
        /// <summary>
        /// Replaces the XML file at AdvanceOptionChainPath plus fileName with the given list. When
        /// dictArrangeTable has entries, it also replaces the binary settings file with that map.
        /// When the map is empty, the settings file is left as it is.
        /// </summary>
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
                    // The using block closes the XML file before the settings file is written.
                    xmlS.Serialize(fileS, list);
                }
                if (dictArrangeTable.Count > 0)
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
                            if (dictArrangeTable != null)
                            {
                                bf.Serialize(fs, dictArrangeTable);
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
        /// <summary>
        /// Restores the saved column list. Each saved name that is not yet bound and contains the
        /// custom-strategy marker string gets a slot, after which the selected columns, grid
        /// visibility and trend details are rebuilt from the list. A missing file returns at once
        /// and changes nothing.
        /// </summary>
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

                    if (state.SelectedColumns != null)
                    {
                        // The old selection is cleared and then rebuilt from _trendholder after
                        // the custom slots are assigned.
                        state.SelectedColumns.Clear();
                    }
                    foreach (string item in _list)
                    {
                        if (!kNameVGridColumn.ContainsKey(item))
                        {
                            // Only names containing the CustomStrategyUpper resource string are
                            // treated as custom strategies here; the other names are handled by
                            // setVisibilityToGrdCLS and setTrendDetails.
                            if (item.Contains(CustomMessage.CustomMessage.GetStringFromResource("CustomStrategyUpper")))
                            {
                            
                                // The custom-strategy trend is created once and shares
                                // allstrategies as its CStrategy list. Later names are added to
                                // that same list.
                                if (allstrategies.Count == 0)
                                {
                                    trend1 = new CTrend();
                                    trend1.trendValue = CustomMessage.CustomMessage.GetStringFromResource("CustomStrategyUpper");
                                    trend1.isRefreshCstgy = false;
                                    trend1.CStrategy = allstrategies;

                                    _trend.Add(trend1);
                                    _trendholder.Add(trend1);
                                }

                                trend1.CStrategy.Add(new CStrategies(item, true, trend1));
                                // The slot is chosen from the list count after the add: the first
                                // custom name goes to SD, the second to TD and the third to UD.
                                // Any further name would also land in UD.
                                if (trend1.CStrategy.Count == 1)
                                {
                                    SD.Header = item;
                                    SD.Visible = true;
                                    kNameVGridColumn[item] = SD;
                                }
                                else if (trend1.CStrategy.Count == 2)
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
                    // The selection is read only after the custom entries are added, so the custom
                    // names are included in it.
                    state.SelectedColumns = _trendholder.SelectedColumns();
                    setVisibilityToGrdCLS(state.SelectedColumns, _list);
                    setTrendDetails(_trendholder, _list);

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
                // Saves the current column names and the name-to-path map, using the same file
                // name as the other save calls.
                SerializeList(_trendholder.ColumnNames, CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
            }
            catch(Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }
        /// <summary>
        /// Lets the user pick a strategy file and adds it as a column, with at most three custom
        /// strategies. The first pick creates the shared custom-strategy trend.
        /// </summary>
        private void mnuLoadCustomcolumn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)//function for menu 3 dots for adding columns
        {
            try
			{
                // The trend is created here as well as in DeserializeList, so whichever runs first
                // sets up trend1 and both callers see the same allstrategies list.
                if (allstrategies.Count == 0)
                {
                    trend1 = new CTrend();
                    trend1.trendValue = CustomMessage.CustomMessage.GetStringFromResource("CustomStrategyUpper");
                    trend1.isRefreshCstgy = false;
                    trend1.CStrategy = allstrategies;
                    _trend.Add(trend1);
                    _trendholder.Add(trend1);
                }
                else if (allstrategies.Count == 3)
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
                    // The column title is the file name up to the first dot, so "Straddle.bin"
                    // gives "Straddle" and "a.b.c" gives "a".
                    if (!kNameVGridColumn.ContainsKey(openFileDialog1.SafeFileName.Split('.')[0]))
                    {
                        string fileName = openFileDialog1.FileName;
                        // The file must be loaded first because AddCustomStrategyColumn acts only
                        // when a holder exists under the title. That holds only when the strategy
                        // name saved in the file equals the title taken from the file name.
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
        /// <summary>
        /// Only columns listed in dictArrangeTable, which are the custom ones, can be modified; for
        /// any other column the standard-strategy message is shown.
        /// </summary>
        private void mnuModifyCustomcolumn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                if (dictArrangeTable.ContainsKey(Convert.ToString(grdView1.FocusedColumn.Header)))
                {
                    Deseriallise(false);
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
        /// <summary>
        /// Removes the focused column. If it is a custom strategy, its name is first removed from
        /// all four shared structures. The column is then hidden, its header is cleared and the
        /// lists are saved, and that happens for standard columns too.
        /// </summary>
        private void mnuRemoveColumn_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                GridColumn gridcolumn = grdView1.FocusedColumn;
                if (comobj.KcustomstgyidVCustomstgyholder.ContainsKey(Convert.ToString(gridcolumn.Header)))
                {
                    bool containscol = kNameVGridColumn.Remove(Convert.ToString(gridcolumn.Header));
                    bool containsct = comobj.KcustomstgyidVCustomstgyholder.Remove(Convert.ToString(gridcolumn.Header));
                    bool containscfp = dictArrangeTable.Remove(Convert.ToString(gridcolumn.Header));
                    // First() throws if trend1.CStrategy has no entry with this header; the catch
                    // below logs it, and the column then stays visible.
                    bool containsobj = trend1.CStrategy.Remove(trend1.CStrategy.Where(s => s.Name == Convert.ToString(gridcolumn.Header)).First());


                }

                // A hidden custom column with an empty header can be taken again, since
                // AddCustomStrategyColumn looks for the first slot that is not visible.
                gridcolumn.Visible = false; //to set visibility false
                gridcolumn.Header = "";
                SerializeList(_trendholder.ColumnNames, CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        }
        /// <summary>
        /// Replaces every merged resource dictionary of the control with the given one, so only one
        /// theme is active at a time; an error is logged and the old resources remain.
        /// </summary>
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
        /// <summary>
        /// When the exchange changes, it clears the security combo and hides bw, then loads the
        /// scrip masters for the new exchange. Currency loads NRScripmaster; NFO loads
        /// NFScripmaster and NCScripmaster. For any other selection only the clearing happens.
        /// </summary>
        private void cmbExchange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try 
            {
                if (cmbExchange != null)
                {
                    ClearSecurityComboBox();
                    bw.Text = "";
                    bw.Visibility = Visibility.Collapsed;
                }

                string selectedExchange = Convert.ToString(cmbExchange.SelectedItem);
                if (selectedExchange != null && selectedExchange == CustomMessage.CustomMessage.GetStringFromResource("Currency"))
                {
                    flagCurrency = true;
                    // GetExchangeObject leaves its result in DictObj, so each cast must come right
                    // after its own call and before the next call overwrites DictObj.
                    GetExchangeObject(MarketData.NRScripmaster);
                    nfCurrencyScripMaster = (Dictionary<string, CurrencyScripMaster>)DictObj;
                    this.C();
                    // The underlying text is set before PopulateSecurityComboBox runs, which
                    // refills the security list.
                    cmbunderlying.Text = CustomMessage.CustomMessage.GetStringFromResource("Futidx");
                    PopulateSecurityComboBox();
                }
                else if (selectedExchange != null && selectedExchange == CustomMessage.CustomMessage.GetStringFromResource("NFO"))
                {
                    flagCurrency = false;
                    GetExchangeObject(MarketData.NFScripmaster);
                    nfScripMaster = (Dictionary<string, DerScripMaster>)DictObj;
                    // The second lookup replaces DictObj, which is why the derivative master is
                    // cast and stored first.
                    GetExchangeObject(MarketData.NCScripmaster);
                    nfCashScripMaster = (Dictionary<string, CashScripMaster>)DictObj;
                    this.C();
                    cmbunderlying.Text = CustomMessage.CustomMessage.GetStringFromResource("Futidx");
                    PopulateSecurityComboBox();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, string.Concat(ex, ""));
            }
        
        }
        /// <summary>
        /// Returns true while Ctrl is held during a drag; DragOver uses this to choose Copy instead
        /// of Move.
        /// </summary>
        private static bool IsControlKeyPressed(DragEventArgs e)
        {
            return (e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey;
        }
        /// <summary>
        /// A left button press sets the av flag, MouseMove starts a drag only while av is set, and
        /// MouseUp or a finished drag clears it.
        /// </summary>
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
                                // The drag starts when the focused row handle is non-negative or
                                // when the row handle under the pointer is int.MinValue.
                                if (grdView1.FocusedRowHandle > -1 || rowhandle == int.MinValue)
                                {
                                    // Builds orders for the focused row and column at the LTT
                                    // price. The drop target receives an array holding the row
                                    // handle, those orders and Caption.
                                    List<OrderInfo> oi = ExecuteOptionStgyOrder(grdView1.FocusedRowHandle, true, grdView1.FocusedColumn, Constants.OrderPriceType.Ltt, true);

                                    var dragdropeffects = DragDrop.DoDragDrop(grdView1, new object[] { grdView1.FocusedRowHandle, oi, Caption }, DragDropEffects.Copy | DragDropEffects.Move);
                                    // DoDragDrop returns only when the drag ends, so av is cleared
                                    // after the drop and a new press is needed to drag again.
                                    av = false;
                                }
                            }
                        }
                    }
                }
                // Every mouse move resets the cursor override to the arrow.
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

        /// <summary>
        /// Gives the drag feedback over the grid: Copy with Ctrl held, Move without it, and None
        /// when the pointer is not over a row element.
        /// </summary>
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

        /// <summary>
        /// Logs a record with the close status resource string when the control is unloaded.
        /// </summary>
        private void UserControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {

            UATAdvanceOptionChain uATAdvanceOptionChain = new UATAdvanceOptionChain();
            uATAdvanceOptionChain.Status = CustomMessage.CustomMessage.GetStringFromResource("CloseStatus");
            UATLogger.Log(uATAdvanceOptionChain);


        }

        /// <summary>
        /// Binds only the given types (and arrays of them), the types of the saved file being read;
        /// any other type stops the load.
        /// </summary>
        private sealed class SavedFileBinder : SerializationBinder
        {
            /// <summary>
            /// Holds the types accepted for one read, exactly as the caller passed them.
            /// </summary>
            private readonly Type[] allowedTypes;

            public SavedFileBinder(params Type[] allowedTypes)
            {
                this.allowedTypes = allowedTypes;
            }

            /// <summary>
            /// Resolves "typeName, assemblyName" with Type.GetType. An array is accepted when its
            /// element type is in the list. A type that cannot be resolved, or is not in the list,
            /// throws SerializationException, which the calling load method catches and logs.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (type == null || Array.IndexOf(allowedTypes, type.IsArray ? type.GetElementType() : type) < 0)
                {
                    throw new SerializationException("Unexpected type in saved file: " + typeName);
                }
                return type;
            }
        }
    }
}
