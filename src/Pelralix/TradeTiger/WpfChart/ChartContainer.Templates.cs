/*
 * Handlers for the chart's context menu. They open the format dialog, toggle the left and right
 * value axes, clear drawn tools and labels, and save or load chart templates as binary files.
 * ResetGridPosition keeps each study's grid row and caption panel in step when a study is added,
 * removed or rearranged. Templates are built from PlotStudies and DicStudies into
 * ItemsToSerialize. Loading reads a file through LoadTemplateFromDisk. Every handler catches its
 * own exceptions and reports them through GeneralEvents.Reference.NotifyError, tagged with the
 * current method name, so no error reaches the WPF event system.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Linq;
using Pelralix.TradeTiger.Indicators;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Input;

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class ChartContainer : UserControl
    {
        #region Events
        /// <summary>
        /// Open the Format chart to set graph colors/styles 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void mnuGraph_FormatChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each time the menu runs, a new dialog is built around this container. It is
                // filled with the current CurIST values, so it always opens showing the chart's
                // present settings rather than those of an earlier dialog.
                objFormatChart = new FormatChart(this);
                objFormatChart.objChartGeneral.LineThicknessInactive = CurIST.LineThicknessInactive;
                objFormatChart.objChartGeneral.PriceThickness = CurIST.PriceThickness;
                objFormatChart.objChartGeneral.HighLowThickness = CurIST.HighLowThickness;
                objFormatChart.objChartGeneral.AreaThickness = CurIST.AreaThickness;
                objFormatChart.objChartGeneral.BarCandleThickness = CurIST.BarCandleThickness;
                objFormatChart.objChartGeneral.LineThickness = CurIST.LineThickness;
                objFormatChart.objChartColors.txtLineColors = CurIST.txtLineColors;
                objFormatChart.objChartColors.txtUpColor = CurIST.txtUpColor;
                objFormatChart.objChartColors.txtDnColor = CurIST.txtDnColor;
                objFormatChart.objChartColors.txtBackgroudColor = CurIST.txtBackgroudColor;
                objFormatChart.objChartColors.txtPriceHighLowColor = CurIST.txtPriceHighLowColor;
                objFormatChart.objChartColors.txtVolumeColorDn = CurIST.txtVolumeColorDn;
                objFormatChart.objChartColors.txtVolumeColorUp = CurIST.txtVolumeColorUp;
                objFormatChart.objChartColors.txtPointFigUp = CurIST.txtPointFigUp;
                objFormatChart.objChartColors.txtPointFigDn = CurIST.txtPointFigDn;
                objFormatChart.objChartColors.txtOHLCPriceColor = CurIST.txtOHLCPriceColor;
                objFormatChart.objChartColors.txtOHLCVolumeColor = CurIST.txtOHLCVolumeColor;
                objFormatChart.objChartColors.txtULColor = CurIST.txtULColor;
                objFormatChart.objChartColors.txtDLColor = CurIST.txtDLColor;
                objFormatChart.objChartStyles.txtLineStyle = CurIST.txtLineStyle;
                objFormatChart.objChartStyles.txtAreastyle = CurIST.txtAreastyle;

                // Each property grid is bound to the object it edits. NoSort lists the properties
                // unsorted instead of alphabetically or by category.
                objFormatChart.grpChartGenral.SelectedObject = objFormatChart.objChartGeneral; //ChartGeneralProperties object
                objFormatChart.grpChartGenral.PropertySort = System.Windows.Forms.PropertySort.NoSort;
                objFormatChart.grpChartColor.SelectedObject = objFormatChart.objChartColors;
                objFormatChart.grpChartColor.PropertySort = System.Windows.Forms.PropertySort.NoSort;
                objFormatChart.grpChartStyle.SelectedObject = objFormatChart.objChartStyles;
                objFormatChart.grpChartStyle.PropertySort = System.Windows.Forms.PropertySort.NoSort;

                // The dialog is modal, so this call blocks until the user closes it. Its result is
                // not examined here.
                bool? dialogResult = objFormatChart.ShowDialog();
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
            }
        }

        /// <summary>
        /// Show/Hide y-axis on left side
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void mnuLeftAxis_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem mnu = (MenuItem)sender;
                // The checked state is flipped in code, and the new state then drives both the
                // stored visibility and the redraw below.
                mnu.IsChecked = !mnu.IsChecked; //toggle the state
                // Axis visibility is kept on the price canvas's cCanvasInfo, found in its Tag. A
                // Tag that is not a cCanvasInfo throws here and is reported by the catch.
                cCanvasInfo canvasInfo = (cCanvasInfo)PriceCanvas.Tag;
                // Hidden, unlike Collapsed, still reserves the axis' layout space.
                canvasInfo.LeftAxisVisibility = mnu.IsChecked ? Visibility.Visible : Visibility.Hidden;
                // Redraws the left axis canvas using the new state.
                PlotAxis(cnvsLeft, canvasInfo, mnu.IsChecked);
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
            }
        }

        /// <summary>
        /// Show/Hide y-axis on right side
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void mnuRightAxis_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem mnu = (MenuItem)sender;
                // Same toggle as the left axis, applied to RightAxisVisibility and the right axis
                // canvas.
                mnu.IsChecked = !mnu.IsChecked; //toggle the state
                cCanvasInfo canvasInfo = (cCanvasInfo)PriceCanvas.Tag;
                canvasInfo.RightAxisVisibility = mnu.IsChecked ? Visibility.Visible : Visibility.Hidden;
                PlotAxis(cnvsRight, canvasInfo, mnu.IsChecked);
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
            }
        }


        /// <summary>
        /// remove lines, trendlines, areas from chart 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void mnuGraph_RemoveLines_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The loop runs over a copy, so CollToTools itself is not enumerated while each
                // tool is removed. The collection is cleared once the loop ends.
                foreach (var item in CollToTools.ToList())
                {
                    // Text tools also have their shape taken off the ez panel before the tool's
                    // own Remove is called.
                    if (item.ToolType == WPFChartConstants.ToolTypes.Tool_Text)
                        ez.Children.Remove(item.Shape);
                    item.Remove();
                }
                CollToTools.Clear();

                foreach (var item in lstSymbols)
                {
                    // A symbol label leaves the visual tree only when its parent is a Canvas.
                    // Labels with any other parent stay attached, but the list is cleared all the
                    // same.
                    if (item.Label.Parent != null)
                    {
                        if (item.Label.Parent is Canvas)
                            ((Canvas)item.Label.Parent).Children.Remove(item.Label);
                    }
                }

                lstSymbols.Clear();

                // Text labels follow the same parent-Canvas rule as the symbol labels above.
                foreach (var item in lstTexts)
                {
                    if (item.Label.Parent != null)
                    {
                        if (item.Label.Parent is Canvas)
                            ((Canvas)item.Label.Parent).Children.Remove(item.Label);
                    }
                }

                lstTexts.Clear();

            }
            catch (Exception err)
            {
                GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
            }
        }

        /// <summary>
        /// Updates canvasInfo.CanvasRowIndex and the RowIndex of the other PlotStudies entries
        /// after a study changes. DicCaptionStackPanel maps a grid row to the panel holding that
        /// row's caption labels. Any missing key throws, and the error is reported by the catch.
        /// </summary>
        public void ResetGridPosition(cCanvasInfo canvasInfo, StudyAction action)
        {
            try
            {
                // The row before any change is kept, because the Removed branch compares other
                // studies against it.
                int prevRow = canvasInfo.CanvasRowIndex;
                switch (action)
                {
                    case StudyAction.Added:
                        // A volume canvas gets a fresh row. Any other canvas reuses the row of the
                        // PlotStudies entry with the same StudyName, or keeps its current row if
                        // there is none.
                        if (canvasInfo.Volume)
                            canvasInfo.CanvasRowIndex = GetNextRowIndex();
                        else if (this.PlotStudies.ContainsKey(canvasInfo.StudyName))
                            canvasInfo.CanvasRowIndex = this.PlotStudies[canvasInfo.StudyName].RowIndex;
                        break;
                    case StudyAction.Removed:
                        // The study's label panel is removed from its row's captions. When the
                        // canvas is a volume canvas and that row's panel is now empty, each study
                        // below moves up one row. For example, removing the volume at row 2 turns
                        // rows 3 and 4 into 2 and 3. Non-volume removals shift nothing.
                        if (DicCaptionStackPanel.ContainsKey(canvasInfo.CanvasRowIndex))
                        {
                            DicCaptionStackPanel[canvasInfo.CanvasRowIndex].Children.Remove(canvasInfo.CLabelStackPanel);
                            foreach (var item in PlotStudies.ToList())
                            {
                                if (canvasInfo.Volume)
                                {
                                    if (item.Value.RowIndex > prevRow)
                                    {
                                        if (DicCaptionStackPanel[canvasInfo.CanvasRowIndex].Children.Count < 1)
                                        {
                                            item.Value.RowIndex -= 1;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case StudyAction.Arranged:
                        if (DicCaptionStackPanel.ContainsKey(canvasInfo.CanvasRowIndex))
                        {
                            // Rows close up only when the current row's caption panel holds no
                            // children.
                            if (DicCaptionStackPanel[canvasInfo.CanvasRowIndex].Children.Count < 1)
                            {
                                foreach (var item in PlotStudies.ToList())
                                {
                                    if (canvasInfo.Volume)
                                    {
                                        // Each study below the empty row moves its YLable from its
                                        // old row's panel to the panel one row up, so the caption
                                        // follows the study. The target row needs an entry in
                                        // DicCaptionStackPanel.
                                        if (item.Value.RowIndex > canvasInfo.CanvasRowIndex)
                                        {
                                            if (DicCaptionStackPanel.ContainsKey(item.Value.RowIndex))
                                            {
                                                DicCaptionStackPanel[item.Value.RowIndex].Children.Remove(item.Value.YLable);
                                                item.Value.RowIndex -= 1;
                                                DicCaptionStackPanel[item.Value.RowIndex].Children.Add(item.Value.YLable);
                                                int count = DicCaptionStackPanel[item.Value.RowIndex].Children.IndexOf(item.Value.YLable);
                                            }
                                        }
                                    }
                                }
                            }
                            // The canvas then takes its row from its PlotStudies entry. If
                            // StudyName is absent, this throws and the catch reports it.
                            canvasInfo.CanvasRowIndex = this.PlotStudies[canvasInfo.StudyName].RowIndex; 
                            int index = DicCaptionStackPanel[canvasInfo.CanvasRowIndex].Children.IndexOf(canvasInfo.CLabelStackPanel);
                        }        
                        break;
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
            }
        }

        /// <summary>
        /// load pre-stored template from physical location in disk
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void mnuLoadGraphTemplate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Lets pending Windows Forms messages run before the modal file dialog opens.
                System.Windows.Forms.Application.DoEvents();
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // Starts the dialog on the default template file name and restricts it to the
                // template filter.
                openFileDialog.FileName = Constants.TEMPLATE_DEFAULT_FILE;
                openFileDialog.DefaultExt = Constants.TEMPLATE_EXT_WPF;
                openFileDialog.Filter = Constants.TEMPLATE_EXT_X;
                openFileDialog.Title = Constants.TEXT_39;

                bool? result = openFileDialog.ShowDialog();
                if (result == true)
                {
                    // Only an existing file is passed on. The inner try reports load errors on
                    // their own, while the outer one covers dialog failures.
                    if (File.Exists(openFileDialog.FileName))
                    {
                        try
                        {
                            LoadTemplateFromDisk(this, openFileDialog.FileName);
                        }
                        catch (Exception err)
                        {
                            GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
            }
        }

        /// <summary>
        /// Sets the visible record range to cover the end of the price series. Minute charts show
        /// at most the last 150 bars. For example, 400 plot lines give StartRecord 250 and
        /// EndRecord 399, while 100 lines give 0 and 99. Other data types always start at 0. With
        /// no price canvas, or an empty series, the range is left unchanged.
        /// </summary>
        private void InitLoadDate()
        {
            if (CanvasPriceRef != null)
            {
                if (CanvasPriceRef.PriceSeries.PlotLines.Count > 0)
                {
                    if (DataManager.DGraphDataType == Constants.GraphDataType.Minute)
                        chartData.StartRecord = (CanvasPriceRef.PriceSeries.PlotLines.Count) > 150 ? (CanvasPriceRef.PriceSeries.PlotLines.Count - 150) : 0;
                    else
                        chartData.StartRecord = 0;
                    chartData.EndRecord = CanvasPriceRef.PriceSeries.PlotLines.Count - 1;
                }
            }
        }

        /// <summary>
        /// Save current chart template to phyiscal location/disk
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void mnuSaveGraphTemplate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The templates folder under the application base directory is created on first
                // use, so the dialog's InitialDirectory exists.
                string templateDir = AppDomain.CurrentDomain.BaseDirectory + @"\templates\";
                DirectoryInfo templDirInfo = new DirectoryInfo(templateDir);
                if (!templDirInfo.Exists)
                    templDirInfo.Create(); //first time execution then create the directory
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = Constants.TEMPLATE_SAVE_FILTER;
                // Overwrite prompting is off, and FileMode.Create below truncates an existing
                // file. An existing template of the same name is therefore replaced without
                // asking.
                saveFileDialog.OverwritePrompt = false;
                saveFileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + @"\templates\";
                saveFileDialog.FileName = Constants.TEXT_27;
                saveFileDialog.Title = Constants.TEXT_38;

                bool? result = saveFileDialog.ShowDialog();
                if (result == true)
                {
                    // Builds one SerializedCanvasInfo for each PlotStudies entry, stored in
                    // ItemsToSerialize under the same key. A key already present is overwritten.
                    foreach (var item in PlotStudies)
                    {
                        SerializedCanvasInfo serItems = new SerializedCanvasInfo();
                        serItems.AllowFix = item.Value.AllowFix;
                        serItems.BaseLinePrice = item.Value.BaseLinePrice;
                        // The study object and its parameters come from DicStudies by ScriptClass.
                        // A missing entry throws before any file is written, so nothing is saved.
                        serItems.IStudy = DicStudies[item.Value.ScriptClass];
                        serItems.StudyName = item.Value.StudyName;
                        serItems.GridRowPosition = item.Value.RowIndex;
                        serItems.canvasHeight = item.Value.Height;
                        serItems.IndicatorAxisLabelWidth = item.Value.IndicatorAxisLabelWidth;
                        serItems.Volume = item.Value.Volume;
                        serItems.IsOverLay = item.Value.IsOverLay;
                        serItems.IsIndicator = item.Value.IsIndicator;
                        serItems.Maximum = item.Value.Maximum;
                        // Appearance values are stored as their string form rather than as WPF
                        // objects.
                        serItems.XLabelAppearance = item.Value.XLabelAppearance.ToString();
                        serItems.YLableAppearance = item.Value.YLableAppearance.ToString();
                        serItems.BackgroundAppearance = item.Value.BackgroundAppearance.ToString();
                        serItems.StudyParameters = DicStudies[item.Value.ScriptClass].Parameters;
                        // Null brushes are skipped, so the saved color list can be shorter than
                        // cnvsColors and lose its positions.
                        foreach (Brush brush in item.Value.cnvsColors)
                        {
                            if (brush != null)
                                serItems.ColorSettings.cnvsColors.Add(brush.ToString());
                        }
                        // Every entry carries the same DataManager and DicPatternList references.
                        // CustomDays is set only on custom-days charts.
                        serItems.DataManager = DataManager;
                        if (isCustomDaysChart)
                            serItems.CustomDays = CustomDays;
                        serItems.DicPatternList = DicPatternList;

                        ItemsToSerialize[item.Key] = serItems;
                    }

                    // Whatever extension the user typed is replaced with the template save
                    // extension before writing.
                    using (Stream objStream = new FileStream(Path.ChangeExtension(saveFileDialog.FileName, Constants.TEMPLATE_EXT_SAVE), FileMode.Create, FileAccess.Write))
                    {
                        BinaryFormatter objBinaryFormatter = new BinaryFormatter();
                        objBinaryFormatter.Serialize(objStream, ItemsToSerialize);
                        objStream.Close();
                        objBinaryFormatter = null;
                    }

                    // If the user agrees, the same dictionary is serialized again into a Gallery
                    // subfolder of the templates folder. That copy uses the same file name, and
                    // the folder is created if missing.
                    if (CustomMessageBox.CustomMessageBox.Show(Constants.TEXT_40, Constants.TEXT_41, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        string templateHomeDir = AppDomain.CurrentDomain.BaseDirectory + @"\templates\";
                        string templateGalleryDir = templateHomeDir + @"Gallery";
                        if (!Directory.Exists(templateGalleryDir))
                            Directory.CreateDirectory(templateGalleryDir);

                        using (Stream objStream1 = new FileStream(Path.Combine(templateGalleryDir, Path.GetFileName(Path.ChangeExtension(saveFileDialog.FileName, Constants.TEMPLATE_EXT_SAVE))), FileMode.Create, FileAccess.Write))
                        {
                            BinaryFormatter objBinaryFormatter1 = new BinaryFormatter();
                            objBinaryFormatter1.Serialize(objStream1, ItemsToSerialize);
                            objStream1.Close();
                            objBinaryFormatter1 = null;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
            }
        }

        /// <summary>
        /// Loads the template named in CurIST.DefTemplateFileName, if there is one. The name must
        /// be non-null, non-empty and contain Constants.TEXT_29. The path is the base directory,
        /// then the template storage folder, then the name, then the WPF template extension. If the
        /// file is absent, nothing happens and no error is raised.
        /// </summary>
        public void LoadDefaultTemplate()
        {
            try
            {
                if (CurIST.DefTemplateFileName != null)
                {
                    if (CurIST.DefTemplateFileName.Length != 0)
                    {
                        if (CurIST.DefTemplateFileName.Contains(Constants.TEXT_29))
                        {
                            string path = AppDomain.CurrentDomain.BaseDirectory + Constants.TEMPLATE_STORAGE_DIR + CurIST.DefTemplateFileName + Constants.TEMPLATE_EXT_WPF;
                            if (File.Exists(path))
                            {
                                // A failed load is reported here, and the method returns normally.
                                try
                                {
                                    LoadTemplateFromDisk(this, path);
                                }
                                catch (Exception err)
                                {
                                    GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.NotifyError(GeneralEvents.Reference, System.Reflection.MethodInfo.GetCurrentMethod().Name, err);
            }
        }
        #endregion
    }
}
