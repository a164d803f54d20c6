/*
 * Shows a chart's price bars and the output of its study graphs in a DevExpress grid window, and
 * exports the same table to a comma-separated file. The constructor first applies row styling,
 * then Init queues Show onto the window's dispatcher. Show binds the table built by
 * GetTemporaryTableStudyBatch and restores a saved column layout, which Window_Closing writes back
 * to the same path when the window closes. The export button checks subscription settings, asks
 * for a file name, then builds and writes the table on a background thread.
 * GetTemporaryTableStudyBatch keeps header columns and row values aligned by walking the chart's
 * graphs and each study's result keys in the same order, with the same filters, in both passes,
 * while GetTemporaryTableGraph is a separate static helper that turns any table into a sorted,
 * string-typed copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Indicators;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global.UserActivity;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Interaction logic for DataListing.xaml
    /// </summary>
    public partial class DataListing : Window
    {
        /// <summary>
        /// Used by Init for the grid load and again by the export button for the file write; each
        /// assignment replaces the previous delegate, and a thread already started keeps its own.
        /// </summary>
        ThreadStart threadStart;//call DataTable method 
        private GraphContainer _chart;
        /// <summary>
        /// Read only in the default-appearance branch of SetGridAppearanceSettings, where its font
        /// is copied into the global listing settings; it stays null until assigned from outside,
        /// so the call made from the constructor never copies it.
        /// </summary>
        public DataListingStyle DataListingSt = null;
        /// <summary>
        /// Rebuilt from scratch on every SetGridAppearanceSettings call, so setters from an earlier
        /// call never carry over into the new style.
        /// </summary>
        System.Windows.Style rowStyle;

        /// <summary>
        /// Data Listing UI 
        /// </summary>
        /// <param name="chart"></param>
        public DataListing(GraphContainer chart)
        {
            InitializeComponent();
            this.chart = chart;
            // The title from the XAML is kept as a suffix: exchange, then " - ", then script type,
            // then " : " and the original title.
            string Message = chart.Exchange + " - " + chart.ScripType + " : " + this.Title;
            this.Title = Message;
            // Styling is applied before Init queues the data load, so rows carry the style as soon
            // as they appear.
            SetGridAppearanceSettings();
            Init();
        }


        /// <summary>
        /// chart whose data is listed
        /// </summary>
        private GraphContainer chart
        {
            get { return _chart; }
            set { _chart = value; }
        }

        /// <summary>
        /// asynchrnous call for data table
        /// </summary>
        private void Init()
        {
            threadStart = new ThreadStart(Grid);
            // This thread only posts Show to the dispatcher and ends; the table itself is then
            // built inside Show on the window's dispatcher thread.
            Thread thread = new Thread(threadStart);
            thread.CurrentCulture = Constants.AppCulterInfo;
            // A background thread never keeps the process alive after the application exits.
            thread.IsBackground = true;
            thread.Start();
        }
        /// <summary>
        /// change Grid Apperance  setting
        /// </summary>
        public void SetGridAppearanceSettings()
        {
            // The default flag gives a fixed Verdana 11 normal row style; otherwise the style is
            // built from the saved listing style in the global chart settings.
            if (ChartSettings.IsDefaultClicked)
            {
                try
                {
                    rowStyle = new System.Windows.Style(typeof(RowControl));

                    rowStyle.Setters.Add(new Setter(Control.FontSizeProperty, Convert.ToDouble("11")));

                    rowStyle.Setters.Add(new Setter(Control.FontFamilyProperty, new System.Windows.Media.FontFamily("Verdana")));

                    rowStyle.Setters.Add(new Setter(Control.FontWeightProperty, FontWeights.Normal));


                    tableView.RowStyle = null;
                    tableView.RowStyle = rowStyle;
                    // The listing style's font is written into both global font fields only when a
                    // style object has been supplied to this window.
                    if (DataListingSt != null)
                    {
                        GlobalChartSettings.DataListingFont = DataListingSt.Font;
                        GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font = DataListingSt.Font;
                    }
                    // RefreshData makes the grid redraw its rows with the newly assigned style.
                    gridControl.RefreshData();
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.saveLog(this, ex.ToString());
                }
            }
            else
            {
                try
                {
                    rowStyle = new System.Windows.Style(typeof(RowControl));
                    // Fills the global font only when it is empty; the setters below still read
                    // the font from myDataListingStyle directly.
                    if (GlobalChartSettings.DataListingFont == null)
                    {
                        GlobalChartSettings.DataListingFont = GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font;
                    }
                    // The drawing font's float Size is cast to double because the WPF FontSize
                    // property holds a double.
                    rowStyle.Setters.Add(new Setter(Control.FontSizeProperty, (double)GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font.Size));
                    rowStyle.Setters.Add(new Setter(Control.FontFamilyProperty, new System.Windows.Media.FontFamily(GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font.Name)));
                    // Bold is checked first and sets both weight and style. Italic without bold
                    // sets style italic and weight normal, and a plain Regular font sets both to
                    // normal. A font with none of these, such as underline only, adds neither
                    // setter, and the grid's default weight and style apply.
                    if (GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font.Bold)
                    {
                        rowStyle.Setters.Add(new Setter(Control.FontWeightProperty, FontWeights.Bold));
                        if (GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font.Italic)
                        {
                            rowStyle.Setters.Add(new Setter(Control.FontStyleProperty, System.Windows.FontStyles.Italic));
                        }
                        else
                        {
                            rowStyle.Setters.Add(new Setter(Control.FontStyleProperty, System.Windows.FontStyles.Normal));
                        }
                    }
                    else if (GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font.Italic)
                    {
                        rowStyle.Setters.Add(new Setter(Control.FontStyleProperty, System.Windows.FontStyles.Italic));
                        if (GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font.Bold)
                        {
                            rowStyle.Setters.Add(new Setter(Control.FontWeightProperty, FontWeights.Bold));
                        }
                        else
                        {
                            rowStyle.Setters.Add(new Setter(Control.FontWeightProperty, FontWeights.Normal));
                        }
                    }
                    else if (GlobalChartSettings.ChartSettingValues.myDataListingStyle.Font.Style == System.Drawing.FontStyle.Regular)
                    {
                        rowStyle.Setters.Add(new Setter(Control.FontWeightProperty, FontWeights.Normal));
                        rowStyle.Setters.Add(new Setter(Control.FontStyleProperty, System.Windows.FontStyles.Normal));
                    }
                    // System.Drawing colors are rebuilt channel by channel into WPF colors,
                    // keeping alpha; for example, ARGB 255,0,0,128 gives an opaque navy brush.
                    rowStyle.Setters.Add(new Setter(Control.ForegroundProperty, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(GlobalChartSettings.ChartSettingValues.myDataListingStyle.ForeColor.A, GlobalChartSettings.ChartSettingValues.myDataListingStyle.ForeColor.R, GlobalChartSettings.ChartSettingValues.myDataListingStyle.ForeColor.G, GlobalChartSettings.ChartSettingValues.myDataListingStyle.ForeColor.B))));
                    // The back color becomes the row background in the same way.
                    rowStyle.Setters.Add(new Setter(Border.BackgroundProperty, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(GlobalChartSettings.ChartSettingValues.myDataListingStyle.BackColor.A, GlobalChartSettings.ChartSettingValues.myDataListingStyle.BackColor.R, GlobalChartSettings.ChartSettingValues.myDataListingStyle.BackColor.G, GlobalChartSettings.ChartSettingValues.myDataListingStyle.BackColor.B))));
                    tableView.RowStyle = null;
                    tableView.RowStyle = rowStyle;

                    gridControl.RefreshData();
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.saveLog(this, Constants.Probl_Msg + "SetGridAppearanceSettings:" + ex.ToString());
                }
            }
        }


        #region Data listing with Batch study

        /// <summary>
        /// Return temporary datatable
        /// </summary>
        /// <returns></returns>
        private DataTable GetTemporaryTableStudyBatch()
        {
            // Builds one string column per base field, then one per study result key, then one row
            // per data item. On an exception outside the per-row try, the table is returned as far
            // as it was built, possibly with no rows.
            DataTable tempDt = new DataTable();
            int cnt = 0;
            // temp serves both as the numeric format for prices and study values and as the text
            // of any empty cell; currency charts switch it to the oneByThousorobj format.
            string temp = Constants.zeroORNarobj;
            if (this.chart.iscurrency)
            {
                temp = Constants.oneByThousorobj;
            }
            try
            {
                // The eight base columns come first, and the row loop adds the matching eight
                // values in the same order, so both lists must be changed together.
                tempDt.Columns.Add(Constants.Date, typeof(string));
                tempDt.Columns.Add(Constants.Time, typeof(string));
                tempDt.Columns.Add(Constants.O, typeof(string));
                tempDt.Columns.Add(Constants.H, typeof(string));
                tempDt.Columns.Add(Constants.L, typeof(string));
                tempDt.Columns.Add(Constants.C, typeof(string));
                tempDt.Columns.Add(Constants.V, typeof(string));
                tempDt.Columns.Add(Constants.I, typeof(string));

                string columnName;
                // Header pass: graphs are visited in graphInstContainer order, skipping the two
                // TZI graph types and any graph whose Param is not an IStudy. The row pass repeats
                // these filters, which is what keeps each value under its own column.
                foreach (GraphDesigner gd in this.chart.graphInstContainer.Values)
                {
                    if (gd.GraphType != WinFormChartConstant.GraphType.TZICandle && gd.GraphType != WinFormChartConstant.GraphType.TZIPlus)
                    {
                        if ((gd.Param is IStudy))
                        {
                            // cnt numbers the studies from 1 and is appended to every study column
                            // name, so the same key from two studies gives distinct columns; for
                            // example, key "Signal" from the second study becomes "Signal(2".
                            // Adding a name that is already present throws, and the outer catch
                            // then returns early.
                            cnt++;
                            IStudy iStudy = (IStudy)gd.Param;
                            foreach (string res in iStudy.ResultData.Keys)
                            {
                                // Time and close keys are left out here and in the row pass alike.
                                if (res != Constants.timeColumnName && res != Constants.closecolname)
                                {
                                    // A key equal to Constants.ProhibitChars is renamed with the
                                    // study's name in its place, followed by the study number.
                                    if (res == Constants.ProhibitChars)
                                    {
                                        string ProhibitChars = res;
                                        ProhibitChars = ProhibitChars.Replace(Constants.ProhibitChars, iStudy.StudyName);
                                        ProhibitChars = ProhibitChars + "(" + cnt;
                                        DataColumn Prob2DC = tempDt.Columns.Add(ProhibitChars, typeof(string));
                                    }
                                    else if (res == Constants.DateString)
                                    {
                                        // A key equal to the date format string is named "Date("
                                        // plus the study number instead of the raw key.
                                        columnName = Constants.Date + "(" + cnt;
                                        DataColumn Date1DC = tempDt.Columns.Add(columnName, typeof(string));
                                    }
                                    else
                                    {
                                        // StudyH keys containing SkipKey get no column; the row
                                        // pass skips the same keys, so the two counts still agree.
                                        if (gd.GraphType.ToString() == "StudyH" && res.Contains("SkipKey"))
                                        {
                                            continue;
                                        }
                                        columnName = res + "(" + cnt;
                                        DataColumn DateDC = tempDt.Columns.Add(columnName, typeof(string));
                                    }
                                    // A PriceRelativeGraph adds a second column, named after the
                                    // graph type, after each result key; the row pass writes two
                                    // values per key for it.
                                    if (gd.GraphType.ToString() == "PriceRelativeGraph")
                                    {
                                        columnName = gd.GraphType + "(" + cnt;
                                        DataColumn DataDC = tempDt.Columns.Add(columnName, typeof(string));
                                    }
                                }

                            }
                        }
                    }
                }

                // Names are passed through StringOnlyAfterSpace after all columns exist, which
                // upper-cases the first letter only, e.g. "signal(2" becomes "Signal(2". Row
                // values are positional, so the renaming does not affect them.
                foreach (DataColumn dc in tempDt.Columns)
                {
                    dc.ColumnName = StringOnlyAfterSpace(dc.ColumnName);
                }

                // The base data is copied so that appending price action items leaves the chart's
                // own list unchanged; the combined index i is also the key used to look up study
                // results.
                List<GraphDataItem> DataSource = this.chart.ChartBaseData.Select(x => x).ToList();
                if (this.chart.PriceActionData != null)
                    DataSource.AddRange(this.chart.PriceActionData);
                // Filled at most once, on the first PriceRelativeGraph key met, and then reused
                // for every later row.
                List<float> PriceRelVal = new List<float>();
                // Rows are added from the last item to the first, so the grid and the export show
                // the final item of DataSource at the top.
                for (int i = DataSource.Count - 1; i >= 0; i--)
                {
                    List<string> dataitems = new List<string>();
                    dataitems.Add(DataSource[i].Date.ToString(Constants.DateString));
                    dataitems.Add(DataSource[i].Time == null ? Constants.Empty : DataSource[i].Time.ToString());
                    dataitems.Add(DataSource[i].Open.ToString(temp));
                    dataitems.Add(DataSource[i].High.ToString(temp));
                    dataitems.Add(DataSource[i].Low.ToString(temp));
                    dataitems.Add(DataSource[i].Close.ToString(temp));
                    dataitems.Add(DataSource[i].Quantity.ToString());
                    dataitems.Add(DataSource[i].Interest.ToString(temp));

                    // Each row has its own try, so a failure drops only that row. A missing result
                    // key, or a row with more values than columns, is logged, and the loop moves
                    // on to the next item.
                    try
                    {
                        foreach (GraphDesigner gd in this.chart.graphInstContainer.Values)
                        {
                            if (gd.GraphType != WinFormChartConstant.GraphType.TZICandle && gd.GraphType != WinFormChartConstant.GraphType.TZIPlus)
                            {
                                if ((gd.Param is IStudy))
                                {
                                    // A graph named as the price action study adds values only
                                    // when price action data is present; otherwise its columns are
                                    // left to the padding below.
                                    if (gd.Name != Constants.PriceActionString || this.chart.PriceActionData.Count != 0)
                                    {
                                        IStudy iStudy = (IStudy)gd.Param;
                                        Dictionary<string, List<ResultData>> resultCollection;
                                        // The result dictionary is copied under a lock on itself,
                                        // so its keys are enumerated from a snapshot rather than
                                        // from the live dictionary.
                                        lock (iStudy.ResultData)
                                        {
                                            resultCollection = new Dictionary<string, List<ResultData>>(iStudy.ResultData);
                                        }
                                        foreach (string dc in resultCollection.Keys)
                                        {
                                            if (dc != Constants.timeColumnName && dc != Constants.closecolname)
                                            {
                                                List<float> resultList = new List<float>();

                                                // The listed graph types store results under the row
                                                // index itself, and all others under the next index.
                                                // For row i = 10, a Profile reads key 10 while any
                                                // other study reads key 11. A missing entry leaves
                                                // resultList empty, and the placeholder is written
                                                // below.
                                                if (gd.GraphType.ToString() == "Profile" || gd.GraphType.ToString() == "RunningProfile" || gd.GraphType.ToString() == "StudyA" || gd.GraphType.ToString() == "RSIExtremeReversal" || gd.GraphType.ToString() == "TZIEMD" || gd.GraphType.ToString() == "TZIMAXx" || gd.GraphType.ToString() == "TZIEF" || gd.GraphType.ToString() == "StudyB" || gd.GraphType.ToString() == "StudyC" || gd.GraphType.ToString() == "StudyH" || gd.GraphType.ToString() == "StudyD" || gd.GraphType.ToString() == "StudyE" || gd.GraphType.ToString() == "StudyF" || gd.GraphType.ToString() == "StudyG")
                                                {
                                                    if (gd.GraphType.ToString() == "StudyH" && dc.Contains("SkipKey"))
                                                    {
                                                        continue;
                                                    }
                                                    if (iStudy.dicResultData != null && iStudy.dicResultData[dc].ContainsKey(i))
                                                    {
                                                        resultList.Add(iStudy.dicResultData[dc][i].Result);
                                                    }
                                                }
                                                else if (iStudy.dicResultData[dc].ContainsKey(i + 1))
                                                {
                                                    resultList.Add(iStudy.dicResultData[dc][i + 1].Result);
                                                }
                                                if (gd.GraphType.ToString() == "PriceRelativeGraph")
                                                {
                                                    if (PriceRelVal.Count == 0)
                                                        PriceRelVal = this.chart.PriceRelVal.Select(x => x.Close).ToList();
                                                }
                                                // One value per key, or two for PriceRelativeGraph,
                                                // is written whether or not a result was found,
                                                // matching the columns added in the header pass.
                                                if (resultList.Count > 0)
                                                {
                                                    if (gd.GraphType.ToString() == "PriceRelativeGraph")
                                                    {
                                                        // The study result here is always formatted with
                                                        // oneByThousorobj, whatever the currency setting.
                                                        dataitems.Add(resultList[0].ToString(Constants.oneByThousorobj));

                                                        // The second value is the chart's PriceRelVal close
                                                        // at the same index i; an index past its end, or a
                                                        // stored value of -9999, is written as the
                                                        // placeholder temp.
                                                        if ((PriceRelVal.Count - 1) >= i)
                                                            if (PriceRelVal[i] == -9999)
                                                                dataitems.Add(temp);
                                                            else
                                                                dataitems.Add(PriceRelVal[i].ToString(Constants.oneByThousorobj));
                                                        else
                                                            dataitems.Add(temp);
                                                    }
                                                    else
                                                    {
                                                        // These three result keys are shown as whole numbers
                                                        // by truncating toward zero; for example, 12.7
                                                        // becomes "12" and -3.9 becomes "-3".
                                                        if (dc == Constants.ATRStudyDatacolumn || dc == Constants.TZIMAXxStudyDatacolumn || dc == Constants.EMD_DV)
                                                            dataitems.Add(((long)resultList[0]).ToString());
                                                        else
                                                            dataitems.Add(resultList[0].ToString(temp));
                                                    }
                                                }
                                                else
                                                {
                                                    dataitems.Add(temp);
                                                    if (gd.GraphType.ToString() == "PriceRelativeGraph")
                                                        dataitems.Add(temp);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        // Pads short rows, such as those of skipped price action graphs, with the
                        // placeholder so every row fills all columns; Rows.Add takes the array as
                        // values in column order.
                        while (dataitems.Count < tempDt.Columns.Count)
                        {
                            dataitems.Add(temp);
                        }
                        tempDt.Rows.Add(dataitems.ToArray());
                    }
                    catch (InvalidOperationException e)
                    {
                        GeneralEvents.Reference.saveLog(this, e.ToString());
                    }
                    catch (ArgumentException aex)
                    {
                        GeneralEvents.Reference.saveLog(this, aex.ToString());
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.saveLog(this, ex.ToString());
                    }
                }
                return tempDt;

            }
            catch (InvalidOperationException e)
            {
                GeneralEvents.Reference.saveLog(this, e.ToString());
                return tempDt;
            }
            catch (ArgumentException aex)
            {
                GeneralEvents.Reference.saveLog(this, aex.ToString());
                return tempDt;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.saveLog(this, ex.ToString());
                return tempDt;
            }
        }
        #endregion

        /// <summary>
        /// Upper-cases only the first character and keeps the rest unchanged, e.g. "rsi(1" gives
        /// "Rsi(1"; null or empty input gives an empty string.
        /// </summary>
        private static string StringOnlyAfterSpace(string spaceString)
        {
            if (string.IsNullOrEmpty(spaceString)) return String.Empty;
            return Char.ToUpper(spaceString[0]) + spaceString.Substring(1);
        }

        /// <summary>
        /// Reports whether the chosen file can be opened for writing. A file that does not exist
        /// counts as not locked, and an IOException or UnauthorizedAccessException while opening it
        /// means locked; the using block disposes the writer at once.
        /// </summary>
        protected virtual bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {

                if (File.Exists(file.FullName))
                {
                    using (StreamWriter sw = new StreamWriter(file.FullName, false))
                    {

                    }
                }
            }
            catch (IOException)
            {
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            //file is not locked  
            return false;
        }

        /// <summary>
        /// Runs the subscription check, asks for a target file, writes the study table as
        /// comma-separated text on a background thread, and logs the user activity.
        /// </summary>
        private void btnExportData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The subscription popup is shown only when the Chart module is enabled, its
                // SaveDatatoFile parameter equals Constants.Empty and the save-to-Excel module is
                // not enabled. A null parameter is mapped to QuesMark first, and any exception
                // here is logged while the export carries on.
                if (SubscriptionManager.Reference.IsModuleEnabled(ModuleID.Chart))
                {
                    string saveToExcelModuleState = ModuleManager.Reference.GetParam(ModuleID.Chart, ModuleManager.Chart.SaveDatatoFile);
                    if (saveToExcelModuleState == null)
                        saveToExcelModuleState = Constants.QuesMark;
                    if (saveToExcelModuleState == Constants.Empty)
                    {
                        if (!SubscriptionManager.Reference.IsModuleEnabled(ModuleID.Charts_SaveToExcel))
                        {
                            this.chart.objSubscription = ControlFactory.GetSubscriptionObject(SubscriptionMessage.saveDatatoFile, SubscriptionMessage.saveDatatoFile, (int)ModuleID.Charts_SaveToExcel, false);
                            ControlFactory.OpenSubscriptionPopUp(this.chart, this.chart.objSubscription);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.saveLog(this, "SaveToExcelModule() " + ex.ToString());
            }

            bool isExportData = false;
            string scripType = this.chart.ScripType;
            // The listing folder is created if absent, since the dialog opens in it.
            DirectoryInfo dirInfo = new DirectoryInfo(FoldersPath.Reference.DataListingFolderPath);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            // The suggested file name is built from the script number, exchange, script type and
            // the export extension.
            dialog.FileName = SelectedStudyName.GetFileStudyName(this.chart.ScripNumber.ToString(), this.chart.Exchange, scripType, Constants.Extention);
            dialog.Filter = FoldersPath.FileTypeExcel;
            dialog.InitialDirectory = FoldersPath.Reference.DataListingFolderPath;
            dialog.Title = Constants.ChartDataString;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Set as soon as the dialog returns OK, so the activity record below shows an
                // export even when the file was reported as open.
                isExportData = true;
                FileInfo fInfo = new FileInfo(dialog.FileName);
                if (IsFileLocked(fInfo))
                {
                    // The export is skipped, and the user is told the file is open.
                    MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(Constants.FileIsOpen);
                }
                else
                {
                    // The table is built inside this thread, so here GetTemporaryTableStudyBatch
                    // reads chart and study data off the UI thread, unlike in Show.
                    threadStart = new ThreadStart(() =>
                    {
                        DataTable dt = GetTemporaryTableStudyBatch();
                        StreamWriter stram = null;
                        try
                        {
                            // Passing false overwrites any existing file rather than appending to
                            // it.
                            stram = new StreamWriter(dialog.FileName, false);
                            int col = dt.Columns.Count;
                            for (int i = 0; i < col; i++)
                            {
                                string caption = dt.Columns[i].Caption;
                                // A column whose caption equals Constants.One is written under
                                // ColIDTISchemeString instead.
                                if (caption == Constants.One)
                                {
                                    caption = Constants.ColIDTISchemeString;
                                }
                                // Header captions are wrapped in QuotesString; data values below
                                // are written as they are.
                                stram.Write(Constants.QuotesString + caption + Constants.QuotesString);
                                if (i < col - 1)
                                {
                                    stram.Write(Constants.Comma);
                                }
                            }
                            stram.Write(stram.NewLine);
                            foreach (DataRow dataRow in dt.Rows)
                            {
                                for (int i = 0; i < col; i++)
                                {
                                    // A DBNull cell writes nothing, leaving just the separating
                                    // comma.
                                    if (!Convert.IsDBNull(dataRow[i]))
                                    {
                                        stram.Write(dataRow[i]);
                                    }
                                    if (i < col - 1)
                                    {
                                        stram.Write(Constants.Comma);
                                    }
                                }
                                stram.Write(stram.NewLine);
                            }
                            stram.Flush();
                        }
                        catch (IOException eIo)
                        {
                            GeneralEvents.Reference.saveLog("", eIo.ToString());
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.saveLog("", ex.ToString());
                        }
                        finally
                        {
                            // Closing in finally releases the file even when a write fails.
                            if (stram != null)
                                stram.Close();
                        }
                    });
                    // The thread uses the application culture, so numbers and dates in the file
                    // are formatted with it.
                    Thread thread = new Thread(threadStart);
                    thread.CurrentCulture = Constants.AppCulterInfo;
                    thread.IsBackground = true;
                    thread.Start();
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.DataSaved + dialog.FileName, Constants.OpenFolder);
                }
                // An activity record is logged for every OK from the dialog, with the exchange,
                // script name, chosen file and export flag.
                UATDataListingEXportToExcel UATDecl = new UATDataListingEXportToExcel
                {
                    Exchange = this.chart.Exchange,
                    ScripName = this.chart.getScripName(this.chart.ScripNumber),
                    FileName = dialog.FileName,
                    IsExportToExcel = isExportData
                };
                UserActivityRepository.SetCommonDetails(UATDecl);
                UserActivityLogger.LogChartFile(dialog.FileName, UATDecl);
            }

        }

        /// <summary>
        /// Return temporary datatable
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="cur"></param>
        /// <returns></returns>
        public static DataTable GetTemporaryTableGraph(DataTable dt, bool cur)
        {
            // Clone copies only the schema, so every column can be retyped to string while the
            // copy is still empty; values are then stored as formatted text.
            DataTable tempDt = new DataTable();
            tempDt = dt.Clone();
            foreach (DataColumn dc in tempDt.Columns)
            {
                dc.DataType = typeof(string);
            }
            try
            {
                // Locking the source table holds off other code that locks the same table while
                // its rows are read.
                lock (dt)
                {
                    // Select with an empty filter returns all rows, sorted by the ExpressionString
                    // sort order.
                    foreach (DataRow dataRow in dt.Select("", Constants.ExpressionString))
                    {
                        DataRow newDataRow = tempDt.NewRow();
                        // Column 0 is converted to a date string in the DateString format.
                        newDataRow[0] = StringCulterConversion.ToDateString(dataRow.ItemArray[0].ToString(), Constants.DateString);
                        for (int k = 1; k < dataRow.ItemArray.Length; k++)
                        {
                            if (dataRow.ItemArray[k] != System.DBNull.Value)
                            {
                                // A value whose text contains the NAN constant, like a DBNull
                                // value, becomes 0, stored as the text "0" because the column is a
                                // string.
                                if (dataRow.ItemArray[k].ToString().Contains(Constants.NAN))
                                {
                                    newDataRow[k] = 0;
                                }
                                else
                                {
                                    // Columns 1 and 2 are copied as they are; column 3 gets two
                                    // decimals, and every other column gets four decimals for
                                    // currency or up to two otherwise. For example, 3.14159 gives
                                    // "3.1416" with cur and "3.14" without, and 5 gives "5"
                                    // without. A non-numeric value throws and ends the copy,
                                    // keeping the rows added so far.
                                    switch (k)
                                    {
                                        case 1:
                                            newDataRow[k] = dataRow.ItemArray[k];
                                            break;
                                        case 2:
                                            newDataRow[k] = dataRow.ItemArray[k];
                                            break;
                                        case 3:
                                            // For example, 12.5 becomes "12.50".
                                            newDataRow[k] = Convert.ToSingle(dataRow.ItemArray[k]).ToString("0.00");
                                            break;
                                        default:
                                            if (cur)
                                            {
                                                newDataRow[k] = Convert.ToSingle(dataRow.ItemArray[k].ToString()).ToString("0.0000");
                                            }
                                            else
                                            {
                                                newDataRow[k] = Convert.ToSingle(dataRow.ItemArray[k].ToString()).ToString("0.##");
                                            }
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                newDataRow[k] = 0;
                            }
                        }
                        tempDt.Rows.Add(newDataRow);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.saveLog(null, Constants.Msg_Problem + ex.ToString());
            }
            // These four columns, where present, are dropped after filling, so they never reach
            // the caller.
            if (tempDt.Columns.Contains(Constants.tempNarObj))
            {
                tempDt.Columns.Remove(Constants.tempNarObj);
            }
            if (tempDt.Columns.Contains(Constants.tempCYON))
            {
                tempDt.Columns.Remove(Constants.tempCYON);
            }
            if (tempDt.Columns.Contains(Constants.tempZeroORNaro))
            {
                tempDt.Columns.Remove(Constants.tempZeroORNaro);
            }
            if (tempDt.Columns.Contains(Constants.tempSYString))
            {
                tempDt.Columns.Remove(Constants.tempSYString);
            }
            return tempDt;
        }

        /// <summary>
        /// Writes the grid's column layout to XML; failures are logged and not rethrown, so a
        /// caller such as Window_Closing is not interrupted.
        /// </summary>
        public void AutoSaveLayout(string fileName)
        {
            try
            {
                this.gridControl.SaveLayoutToXml(fileName);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.saveLog(null, Constants.LayoutProb2 + ex.ToString());
            }
        }

        /// <summary>
        /// Does nothing when no saved layout file exists yet, as on the first open.
        /// </summary>
        public void RestoreLayout(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    this.gridControl.RestoreLayoutFromXml(fileName);

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.saveLog(null, Constants.Probl_Msg + "RestoreLayout()" + ex.ToString());
            }
        }


        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The preview event tunnels to the window before the focused grid, so Escape closes
            // the window even while a cell has focus.
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Auto Saving the changes in Data Listing in 
        /// setting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saves the layout to the same folder and file name that Show restores from, creating
            // the folder first so the write has a target.
            try
            {
                DirectoryInfo dtInfo = new DirectoryInfo(FoldersPath.Reference.DataListingFolderPath);
                if (!dtInfo.Exists)
                {
                    dtInfo.Create();
                }
                string path = FoldersPath.Reference.DataListingFolderPath + Constants.testing;
                AutoSaveLayout(path);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.saveLog(null, Constants.ErrOccurred + "while Saving the Layout of Grid Column" + ex.ToString());
            }
        }
        /// <summary>
        /// Asynchronus call GraphDataListing method  
        /// </summary>
        private void Grid()
        {
            // Send is the highest dispatcher priority, so Show runs ahead of other queued work;
            // BeginInvoke returns at once and the background thread then ends.
            DispatcherOperation dispatcherOperation = Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new ThreadStart(Show));
        }
        private void Show()
        {
            try
            {
                // ItemsSource is set first, and RemoveOld then has the grid generate columns from
                // the table and drop any left from an earlier source.
                gridControl.ItemsSource = GetTemporaryTableStudyBatch();
                gridControl.AutoGenerateColumns = AutoGenerateColumnsMode.RemoveOld;
                // Best fit measures only the rows currently visible.
                tableView.BestFitMode = DevExpress.Xpf.Core.BestFitMode.VisibleRows;
                tableView.BestFitColumns();
                foreach (GridColumn column in gridControl.Columns)
                {
                    try
                    {
                        // Empty headers are filled from the field name, except study columns whose
                        // names contain "(", which keep the grid's header; a null header throws,
                        // and only that column is skipped.
                        if (String.IsNullOrEmpty(column.Header.ToString()))
                        {
                            if (!column.FieldName.Contains("("))
                            {
                                column.Header = column.FieldName;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.saveLog(this, Constants.Msg_Problem + "GraphDataListing()" + ex.ToString());
                    }
                }
                // Tick charts hide the Time column.
                if (this.chart.GraphKey.DataType == Constants.GraphDataType.TickChart)
                {
                    gridControl.Columns.GetColumnByFieldName(Constants.Time).Visible = false;
                }
                // The saved layout is restored last, so it can override the widths and visibility
                // set above.
                string path = FoldersPath.Reference.DataListingFolderPath + Constants.testing;
                RestoreLayout(path);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.saveLog(this, Constants.Msg_Problem + "GraphDataListing()" + ex.ToString());
            }
        }
    }
}
