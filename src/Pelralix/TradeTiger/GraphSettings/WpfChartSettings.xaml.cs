/*
 * Code-behind for a chart settings panel. It loads a WPFGeneralChartSettings object from a binary
 * file into a static field, shows its values in swatches, combo boxes, check boxes and a list, and
 * lets the user restyle preview shapes on several drawing-tool tabs. The constructor runs the load
 * path: read the file or create defaults, push the values into the controls, then fill the
 * Fibonacci series file combo. The style, weight and color-picker handlers change only the preview
 * controls, while the Fibonacci list buttons edit a working list in tempfiboSeries and use an
 * add/edit state string. OK and Default serialize the static object back to the same file, and OK
 * and Cancel then raise a main-window event.
 */
namespace Pelralix.TradeTiger.GraphSettings
{
    #region Namespaces
    using System.Windows.Controls;
    using Pelralix.TradeTiger.Global;
    using System.Windows;
    using System;
    using Pelralix.TradeTiger.Tools;
    using System.Windows.Media;
    using System.Windows.Input;
    using System.Collections.Generic;
    using System.IO;
    using Pelralix.TradeTiger.Services;

    #endregion

    /// <summary>
    /// WpfChartSettings is the view class for general chart setting view
    /// </summary>
    public partial class WpfChartSettings : UserControl
    {

        #region Variable([0-9]) Initializations

        /// <summary>
        /// Holds either "add" or "edit". btnFiboSeriesOK_Click branches on it,
        /// lvFiboSeries_SelectionChanged sets "edit", and the add, cancel and successful OK paths
        /// set it back to "add". Any other value would make the OK button do nothing, because both
        /// of its branches compare against these exact strings.
        /// </summary>
        String state_fiboseriesview = "add";  // state of view used to maintain wether the edit or add event has occured. This state will be used in methods to perform suitable action

        /// <summary>
        /// LoadFiboSeriesFiles fills this with the *.fibo files found in the series folder. It
        /// stays null when that folder does not exist.
        /// </summary>
        FileInfo[] fiboSeriesfileList;     // used to store file information of all foobseries files
        /// <summary>
        /// Directory object for the same folder path. GetFiles is only called on it after
        /// Directory.Exists has confirmed the folder is there.
        /// </summary>
        DirectoryInfo fileInfo;             // used to fetch fiboseries directory for files exists information
        /// <summary>
        /// LoadFiboSeriesFiles stores the path of the FiboSeries folder under the startup folder
        /// here.
        /// </summary>
        string fiboseriesfileName = string.Empty;   // used to store fiboseriesfileName


        /// <summary>
        /// Working list of series values behind lvFiboSeries. It is null until the delete, default
        /// or OK button first assigns it, and btnFiboSeriesOK_Click builds it from gc.FiboSeries
        /// when it is still null. Edits made through the series buttons land in this list and in
        /// the list view.
        /// </summary>
        public List<double> tempfiboSeries; // tempfiboSeries used to store changes done in fiboseries

        #endregion


        #region Variable declarations

        /// <summary>
        /// True when lstLeft was the last of the two general color lists to get focus, and false
        /// after lstRight. foreGeneralColorPicker_PreviewMouseLeftButtonUp reads it to decide which
        /// list's selected row receives the picked color.
        /// </summary>
        bool foregroundColorChanged = false;             // used to indicate buy color change
      
        /// <summary>
        /// Because the field is static, every instance of this view shares one settings object, as
        /// does any code reading WpfChartSettings.gc. Constructing the view replaces it with what
        /// DeserializeGeneralChartSettings reads or creates.
        /// </summary>
        public static WPFGeneralChartSettings gc = new WPFGeneralChartSettings();                      // indicates general chart settings for the app
        #endregion

        #region WpfChartSettings constructor

       /// <summary>
        /// constructor
       /// </summary>
        public WpfChartSettings()
        {
            // InitializeComponent must run first so that the named controls used by the following
            // calls exist.
            InitializeComponent();
            // Loading runs before LoadFiboSeriesFiles because that method reads
            // gc.FiboSeriesFileName to choose the combo entry.
            DeserializeGeneralChartSettings();
            // Window.GetWindow returns null while the control is not yet inside a window, and then
            // ApplyTheme changes nothing. Button_Click calls it again later.
            ApplyTheme();
            LoadFiboSeriesFiles();
            // Starting preview state. Of the tool previews, only the horizontal-line stroke is
            // visible, the same element tabHLine_GotFocus shows but without its price label. From
            // here on, the tab GotFocus handlers decide what is shown.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Visible;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Hidden;
            stackFSegLine2.Visibility = Visibility.Hidden;
            stackFSegLine3.Visibility = Visibility.Hidden;
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Hidden;
            stackTlineLeft.Visibility = Visibility.Hidden;
            stackTlineRight.Visibility = Visibility.Hidden;
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;
            
        }

        #endregion

        #region LoadFiboSeriesFiles
        /// <summary>
        /// LoadFiboSeriesFiles fills the fiboseries combo box with the stored fiboseries files
        /// </summary>
        private void LoadFiboSeriesFiles()
        {
            // Series files live in a FiboSeries folder beside the executable, which is found
            // through the Windows Forms startup path.
            fiboseriesfileName = Path.Combine(System.Windows.Forms.Application.StartupPath, "FiboSeries");
            fileInfo = new DirectoryInfo(fiboseriesfileName);
            // "Default" is added on both branches. Index 0 therefore always exists, and the
            // fallback selection at the end of the method never points past the list.
            if (Directory.Exists(fiboseriesfileName))
            {
                // Only files with the .fibo extension are listed. Each one appears after Default,
                // under its name without the extension, in the order GetFiles returns them.
                fiboSeriesfileList = fileInfo.GetFiles("*.fibo");
                cmbFiboSeries.Items.Add("Default");
                foreach (FileInfo file in fiboSeriesfileList)
                {
                    cmbFiboSeries.Items.Add(Path.GetFileNameWithoutExtension(file.Name));
                }
            }
            else
            {
                cmbFiboSeries.Items.Add("Default");
            }

            // A stored name that is neither null nor empty becomes the combo text and the method
            // returns. Otherwise index 0, the Default entry, is selected. Example: a
            // FiboSeriesFileName of "Wide" shows "Wide", while "" or null selects Default.
            if (gc.FiboSeriesFileName != null)
            {
                if (gc.FiboSeriesFileName.Length != 0)
                {
                    cmbFiboSeries.Text = gc.FiboSeriesFileName;
                    return;
                }
            }
            cmbFiboSeries.SelectedIndex = 0;
        }
        #endregion

        /// <summary>
        /// DeserializeGeneralChartSettings is the method to desrialize all the chart settings which were stored while closing the app
        /// </summary>
        public void DeserializeGeneralChartSettings()
        {
            try
            {
                // The settings file sits directly under Constants.SpecificUserPath and has no
                // extension. SaveSettings writes to this same path.
                string path = Path.Combine(Constants.SpecificUserPath, "GeneralChartSettings");
                if (File.Exists(path))
                {
                    // File.Open with only a mode and an access value opens the file without
                    // sharing. The handle therefore has to be closed before the delete in the
                    // catch block can succeed.
                    using (Stream SettingStream = File.Open(path, FileMode.Open, FileAccess.Read))
                    {
                        var bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        try
                        {
                            // On success the static gc is replaced by the deserialized object. The
                            // cast throws if the file holds a different type, and that lands in
                            // the catch below just like a failed read.
                            gc = (WPFGeneralChartSettings)bFormatter.Deserialize(SettingStream);
                        }
                        catch (Exception ex)
                        {
                            // After a failed read the stream is closed first so the file can be
                            // deleted. gc then keeps whatever object it held before. With the file
                            // gone, the next construction takes the default branch and writes a
                            // fresh file.
                            SettingStream.Close();
                            File.Delete(path);
                            GeneralLogService.Log(GeneralEvents.Reference, ex.ToString(), ex);
                        }
                        finally
                        {
                            SettingStream.Close();
                            bFormatter = null;
                        }
                    }
                    // This runs after both a successful and a failed read, so the controls always
                    // show gc, whether it came from the file or was already held.
                    InitilizeGraphSettings();// for binding it back to the controls
                }

                else
                {
                    //if no settings are stored yet, the chart settings will have the deafult settings
                    gc = new WPFGeneralChartSettings();
                    // SetDefaultChartSettings replaces gc again and pushes its values into the
                    // controls. SaveSettings then writes the file, so the next construction takes
                    // the load branch instead.
                    SetDefaultChartSettings();
                    SaveSettings();
                }
            }
            catch (Exception ex)
            {
                // Errors from outside the inner read are only logged. These include failures in
                // InitilizeGraphSettings, SetDefaultChartSettings or SaveSettings, and they can
                // leave the controls partly filled.
                GeneralLogService.Log(GeneralEvents.Reference, ex.ToString(), ex);
            }
        }

        #region ComboBox_Control_Event_Handlers


        #region cmbGenColor_ColorChanged
        private void cmbGenColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbPriceAxisStyle_SelectionChanged
        private void cmbPriceAxisStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 clears the dash array, which gives a solid stroke. Indexes 1 to 5 give dash
            // patterns whose lengths WPF measures in multiples of the stroke thickness. An index
            // of -1, or one above 5, leaves both axis previews unchanged. Every style handler
            // below uses the same six patterns in the same order, so the item order of each style
            // combo decides which pattern an index gets.
            switch (cmbPriceAxisStyle.SelectedIndex)
            {
                case 0:
                    // Setting StrokeDashArray to null removes any earlier pattern from both the
                    // left and the right axis preview.
                    stackGeneralAxisDis.StrokeDashArray = null;
                    stackGeneralRightAxis.StrokeDashArray = null; break;
                case 1:
                    stackGeneralAxisDis.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    stackGeneralRightAxis.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    break;
                case 2:
                    stackGeneralAxisDis.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    stackGeneralRightAxis.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    break;
                case 3:
                    stackGeneralAxisDis.StrokeDashArray = new DoubleCollection() { 1, 0, 0 };
                    stackGeneralRightAxis.StrokeDashArray = new DoubleCollection() { 1, 0, 0 };
                    break;
                case 4:
                    stackGeneralAxisDis.StrokeDashArray = new DoubleCollection() { 3, 0, 0 };
                    stackGeneralRightAxis.StrokeDashArray = new DoubleCollection() { 3, 0, 0 };
                    break;
                case 5:
                    stackGeneralAxisDis.StrokeDashArray = new DoubleCollection() { 5, 1, 5 };
                    stackGeneralRightAxis.StrokeDashArray = new DoubleCollection() { 5, 1, 5 };
                    break;
            }
        }

        #endregion

        #region cmbTimeAxisStyle_SelectionChanged
        private void cmbTimeAxisStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Indexes 0 to 5 map to thicknesses 1, 2, 4, 6, 8 and 10, the same numbers ToInt
            // returns for the six line weights. Any other index leaves the time axis preview as it
            // is.
            switch (cmbTimeAxisStyle.SelectedIndex)
            {
                case 0:
                    stackGeneralTimeAxis.StrokeThickness = 1; break;
                case 1:
                    stackGeneralTimeAxis.StrokeThickness = 2; break;
                case 2:
                    stackGeneralTimeAxis.StrokeThickness = 4; break;
                case 3:
                    stackGeneralTimeAxis.StrokeThickness = 6; break;
                case 4:
                    stackGeneralTimeAxis.StrokeThickness = 8; break;
                case 5:
                    stackGeneralTimeAxis.StrokeThickness = 10; break;
            }
        }

        #endregion

        #region cmbHLineColor_ColorChanged
        private void cmbHLineColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbHLineStyle_SelectionChanged
        private void cmbHLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the same index-to-pattern table as the price axis handler, here for the
            // horizontal-line preview only.
            switch (cmbHLineStyle.SelectedIndex)
            {
                case 0:
                    stackHLine.StrokeDashArray = null; break;
                case 1:
                    stackHLine.StrokeDashArray = new DoubleCollection() { 1, 1, 3 }; break;
                case 2:
                    stackHLine.StrokeDashArray = new DoubleCollection() { 7, 1, 1 }; break;
                case 3:
                    stackHLine.StrokeDashArray = new DoubleCollection() { 1, 0, 0 }; break;
                case 4:
                    stackHLine.StrokeDashArray = new DoubleCollection() { 3, 0, 0 }; break;
                case 5:
                    stackHLine.StrokeDashArray = new DoubleCollection() { 5, 1, 5 }; break;
            }
        }

        #endregion

        #region cmbHLineWeight_SelectionChanged
        private void cmbHLineWeight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the same thickness table as the time axis. For example, index 2 sets the
            // horizontal-line preview to 4, which is also what ToInt returns for LineWeightMedium.
            switch (cmbHLineWeight.SelectedIndex)
            {
                case 0:
                    stackHLine.StrokeThickness = 1; break;
                case 1:
                    stackHLine.StrokeThickness = 2; break;
                case 2:
                    stackHLine.StrokeThickness = 4; break;
                case 3:
                    stackHLine.StrokeThickness = 6; break;
                case 4:
                    stackHLine.StrokeThickness = 8; break;
                case 5:
                    stackHLine.StrokeThickness = 10; break;
            }
        }

        #endregion

        #region cmbVLineColor_ColorChanged
        private void cmbVLineColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbVLineStyle_SelectionChanged
        private void cmbVLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the same pattern table, applied to the vertical-line preview.
            switch (cmbVLineStyle.SelectedIndex)
            {
                case 0:
                    stackVLine.StrokeDashArray = null; break;
                case 1:
                    stackVLine.StrokeDashArray = new DoubleCollection() { 1, 1, 3 }; break;
                case 2:
                    stackVLine.StrokeDashArray = new DoubleCollection() { 7, 1, 1 }; break;
                case 3:
                    stackVLine.StrokeDashArray = new DoubleCollection() { 1, 0, 0 }; break;
                case 4:
                    stackVLine.StrokeDashArray = new DoubleCollection() { 3, 0, 0 }; break;
                case 5:
                    stackVLine.StrokeDashArray = new DoubleCollection() { 5, 1, 5 }; break;
            }
        }

        #endregion

        #region cmbVLineWeight_SelectionChanged
        private void cmbVLineWeight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the same thickness table for the vertical-line preview; index 5 gives the
            // widest stroke, 10.
            switch (cmbVLineWeight.SelectedIndex)
            {
                case 0:
                    stackVLine.StrokeThickness = 1; break;
                case 1:
                    stackVLine.StrokeThickness = 2; break;
                case 2:
                    stackVLine.StrokeThickness = 4; break;
                case 3:
                    stackVLine.StrokeThickness = 6; break;
                case 4:
                    stackVLine.StrokeThickness = 8; break;
                case 5:
                    stackVLine.StrokeThickness = 10; break;
            }
        }

        #endregion

        #region cmbFLineColor_ColorChanged
        private void cmbFLineColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbFLineStyle_SelectionChanged
        private void cmbFLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The free-line preview has three segments. Segment 1 is always shown on the free tab,
            // while segments 2 and 3 are shown only when chkFLeftExt and chkFRightExt are checked.
            // All three get the same pattern even while hidden, so an extension segment matches as
            // soon as its box is checked.
            switch (cmbFLineStyle.SelectedIndex)
            {
                case 0:
                    stackFSegLine1.StrokeDashArray = null;
                    stackFSegLine2.StrokeDashArray = null;
                    stackFSegLine3.StrokeDashArray = null; break;
                case 1:
                    stackFSegLine1.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    stackFSegLine2.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    stackFSegLine3.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    break;


                case 2:
                    stackFSegLine1.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    stackFSegLine2.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    stackFSegLine3.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    break;


                case 3:
                    stackFSegLine1.StrokeDashArray = new DoubleCollection() { 1, 0, 0 };
                    stackFSegLine2.StrokeDashArray = new DoubleCollection() { 1, 0, 0 };
                    stackFSegLine3.StrokeDashArray = new DoubleCollection() { 1, 0, 0 }; break;


                case 4:
                    stackFSegLine1.StrokeDashArray = new DoubleCollection() { 3, 0, 0 };
                    stackFSegLine2.StrokeDashArray = new DoubleCollection() { 3, 0, 0 };
                    stackFSegLine3.StrokeDashArray = new DoubleCollection() { 3, 0, 0 }; break;


                case 5:
                    stackFSegLine1.StrokeDashArray = new DoubleCollection() { 5, 1, 5 };
                    stackFSegLine2.StrokeDashArray = new DoubleCollection() { 5, 1, 5 };
                    stackFSegLine3.StrokeDashArray = new DoubleCollection() { 5, 1, 5 }; break;
            }
        }

        #endregion

        #region cmbFLineWeight_SelectionChanged
        private void cmbFLineWeight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The thickness is applied to all three free-line segments together, so a hidden
            // extension segment already has the right weight when it appears. Example: index 3
            // sets 6 on each segment.
            switch (cmbFLineWeight.SelectedIndex)
            {
                case 0:
                    stackFSegLine1.StrokeThickness = 1; stackFSegLine2.StrokeThickness = 1; stackFSegLine3.StrokeThickness = 1; break;
                case 1:
                    stackFSegLine1.StrokeThickness = 2; stackFSegLine2.StrokeThickness = 2; stackFSegLine3.StrokeThickness = 2; break;
                case 2:
                    stackFSegLine1.StrokeThickness = 4; stackFSegLine2.StrokeThickness = 4; stackFSegLine3.StrokeThickness = 4; break;
                case 3:
                    stackFSegLine1.StrokeThickness = 6; stackFSegLine2.StrokeThickness = 6; stackFSegLine3.StrokeThickness = 6; break;
                case 4:
                    stackFSegLine1.StrokeThickness = 8; stackFSegLine2.StrokeThickness = 8; stackFSegLine3.StrokeThickness = 8; break;
                case 5:
                    stackFSegLine1.StrokeThickness = 10; stackFSegLine2.StrokeThickness = 10; stackFSegLine3.StrokeThickness = 10; break;
            }
        }

        #endregion

        #region cmbTLineColor_ColorChanged
        private void cmbTLineColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbTLineStyle_SelectionChanged
        private void cmbTLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The trend line preview has a knot plus left and right extension strokes. All three
            // are styled alike whatever their current visibility.
            switch (cmbTLineStyle.SelectedIndex)
            {
                case 0:
                    stackTlineLeft.StrokeDashArray = null;
                    stackTlineRight.StrokeDashArray = null;
                    stackTlineKnot.StrokeDashArray = null; break;
                case 1:
                    stackTlineLeft.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    stackTlineRight.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    stackTlineKnot.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    break;


                case 2:
                    stackTlineLeft.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    stackTlineRight.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    stackTlineKnot.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    break;


                case 3:
                    stackTlineLeft.StrokeDashArray = new DoubleCollection() { 1, 0, 0 };
                    stackTlineRight.StrokeDashArray = new DoubleCollection() { 1, 0, 0 };
                    stackTlineKnot.StrokeDashArray = new DoubleCollection() { 1, 0, 0 }; break;


                case 4:
                    stackTlineLeft.StrokeDashArray = new DoubleCollection() { 3, 0, 0 };
                    stackTlineRight.StrokeDashArray = new DoubleCollection() { 3, 0, 0 };
                    stackTlineKnot.StrokeDashArray = new DoubleCollection() { 3, 0, 0 }; break;


                case 5:
                    stackTlineLeft.StrokeDashArray = new DoubleCollection() { 5, 1, 5 };
                    stackTlineRight.StrokeDashArray = new DoubleCollection() { 5, 1, 5 };
                    stackTlineKnot.StrokeDashArray = new DoubleCollection() { 5, 1, 5 }; break;
            }
        }

        #endregion

        #region cmbTineWeight_SelectionChanged
        private void cmbTineWeight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the same thickness table for the three trend line parts; index 5 sets 10 on
            // each of them.
            switch (cmbTineWeight.SelectedIndex)
            {
                case 0:
                    stackTlineLeft.StrokeThickness = 1; stackTlineRight.StrokeThickness = 1; stackTlineKnot.StrokeThickness = 1; break;
                case 1:
                    stackTlineLeft.StrokeThickness = 2; stackTlineRight.StrokeThickness = 2; stackTlineKnot.StrokeThickness = 2; break;
                case 2:
                    stackTlineLeft.StrokeThickness = 4; stackTlineRight.StrokeThickness = 4; stackTlineKnot.StrokeThickness = 4; break;
                case 3:
                    stackTlineLeft.StrokeThickness = 6; stackTlineRight.StrokeThickness = 6; stackTlineKnot.StrokeThickness = 6; break;
                case 4:
                    stackTlineLeft.StrokeThickness = 8; stackTlineRight.StrokeThickness = 8; stackTlineKnot.StrokeThickness = 8; break;
                case 5:
                    stackTlineLeft.StrokeThickness = 10; stackTlineRight.StrokeThickness = 10; stackTlineKnot.StrokeThickness = 10; break;
            }
        }

        #endregion

        #region cmbRLineColor_ColorChanged
        private void cmbRLineColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbRLineStyle_SelectionChanged
        private void cmbRLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the retracement line stroke is restyled here. Its label stacks keep their look.
            switch (cmbRLineStyle.SelectedIndex)
            {
                case 0:
                    stackRLine.StrokeDashArray = null; break;
                case 1:
                    stackRLine.StrokeDashArray = new DoubleCollection() { 1, 1, 3 }; break;
                case 2:
                    stackRLine.StrokeDashArray = new DoubleCollection() { 7, 1, 1 }; break;
                case 3:
                    stackRLine.StrokeDashArray = new DoubleCollection() { 1, 0, 0 }; break;
                case 4:
                    stackRLine.StrokeDashArray = new DoubleCollection() { 3, 0, 0 }; break;
                case 5:
                    stackRLine.StrokeDashArray = new DoubleCollection() { 5, 1, 5 }; break;
            }
        }

        #endregion

        #region cmbRLineWeight_SelectionChanged
        private void cmbRLineWeight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the same thickness table for the retracement line stroke.
            switch (cmbRLineWeight.SelectedIndex)
            {
                case 0:
                    stackRLine.StrokeThickness = 1; break;
                case 1:
                    stackRLine.StrokeThickness = 2; break;
                case 2:
                    stackRLine.StrokeThickness = 4; break;
                case 3:
                    stackRLine.StrokeThickness = 6; break;
                case 4:
                    stackRLine.StrokeThickness = 8; break;
                case 5:
                    stackRLine.StrokeThickness = 10; break;
            }
        }

        #endregion

        #region cmbFibLineColor_ColorChanged
        private void cmbFibLineColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbFibLineStyle_SelectionChanged
        private void cmbFibLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The Fibonacci line and its knot always share one pattern.
            switch (cmbFibLineStyle.SelectedIndex)
            {
                case 0:
                    stackFibLine.StrokeDashArray = null;
                    stackFibKnot.StrokeDashArray = null; break;
                case 1:
                    stackFibLine.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    stackFibKnot.StrokeDashArray = new DoubleCollection() { 1, 1, 3 };
                    break;


                case 2:
                    stackFibLine.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    stackFibKnot.StrokeDashArray = new DoubleCollection() { 7, 1, 1 };
                    break;


                case 3:
                    stackFibLine.StrokeDashArray = new DoubleCollection() { 1, 0, 0 };
                    stackFibKnot.StrokeDashArray = new DoubleCollection() { 1, 0, 0 };
                    break;


                case 4:
                    stackFibLine.StrokeDashArray = new DoubleCollection() { 3, 0, 0 };
                    stackFibKnot.StrokeDashArray = new DoubleCollection() { 3, 0, 0 };
                    break;


                case 5:
                    stackFibLine.StrokeDashArray = new DoubleCollection() { 5, 1, 5 };
                    stackFibKnot.StrokeDashArray = new DoubleCollection() { 5, 1, 5 };
                    break;
            }
        }

        #endregion

        #region cmbFibLineWeight_SelectionChanged
        private void cmbFibLineWeight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The Fibonacci line and knot receive the same thickness from the shared table, for
            // example 4 for index 2.
            switch (cmbFibLineWeight.SelectedIndex)
            {
                case 0:
                    stackFibLine.StrokeThickness = 1;
                    stackFibKnot.StrokeThickness = 1;
                    break;

                case 1:
                    stackFibLine.StrokeThickness = 2;
                    stackFibKnot.StrokeThickness = 2;
                    break;

                case 2:
                    stackFibLine.StrokeThickness = 4;
                    stackFibKnot.StrokeThickness = 4;
                    break;

                case 3:
                    stackFibLine.StrokeThickness = 6;
                    stackFibKnot.StrokeThickness = 6;
                    break;

                case 4:
                    stackFibLine.StrokeThickness = 8;
                    stackFibKnot.StrokeThickness = 8;
                    break;

                case 5:
                    stackFibLine.StrokeThickness = 10;
                    stackFibKnot.StrokeThickness = 10;
                    break;
            }
        }

        #endregion

        #region cmbSymbolColor_ColorChanged
        private void cmbSymbolColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbTextColor_ColorChanged
        private void cmbTextColor_ColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {

        }

        #endregion

        #region cmbTextFontSize_SelectionChanged
        private void cmbTextFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        #endregion


        #endregion

        #region InitilizeGraphSettings
        /// <summary>
        /// InitilizeGraphSettings method is used to bind the data model with view component
        /// </summary>
        public void InitilizeGraphSettings()
        {
            // Numbers are turned into text with ToString in the current culture. A value such as
            // 1.5 can therefore appear as "1,5" under cultures that use a comma as the decimal
            // mark.
            txtRightSpace.Text = gc.Right_Space.ToString();
            txtMinChart.Text = gc.Minimum_Chart_Percentage.ToString();
            txtMaxChart.Text = gc.Maximum_Chart_Percentage.ToString();


            // chkTimeScale shows isHorizontalGridEnabled and chkPriceScale shows
            // isVerticalGridEnabled. A nullable check box state receives the plain boolean here.
            chkGrid.IsChecked = gc.isGridEnabled;
            chkTimeScale.IsChecked = gc.isHorizontalGridEnabled;
            chkPriceScale.IsChecked = gc.isVerticalGridEnabled;


            // Each stored color goes through ListBoxConvertors.InstanceOf.Convert with a null
            // target type and parameter, and the result is cast to SolidColorBrush. If the result
            // is of another type, the cast throws and the exception ends this method before the
            // remaining controls are filled.
            stackGeneralBackground.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Background_Chart_Color, null, null);
            stackGeneralAxisColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Axis_Color, null, null);
            stackGeneralBackground1.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Background_Second_Color, null, null);
            stackGeneralCrosehair.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Crosshair_Line_Color, null, null);
            stackMainBorder.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Main_Border_Color, null, null);
            stackBuyColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Canddle_Up_Color, null, null);
            stackGeneralColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Grid_Line_Color, null, null);
            stackSellColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Canddle_Down_Color, null, null);
            stackGeneralColor1.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Horizontal_grid_Color, null, null);
            stackGeneralClosePrice.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Canddle_Close_Line_Color, null, null);
            stackGeneralColor2.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Vertical_grid_Color, null, null);
            stackGeneralTimeAxisColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Time_Axis_Color, null, null);
            stackGeneralColor3.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.Price_Axis_Color, null, null);
            // When setting Text changes a combo's selected item, the matching SelectionChanged
            // handler above restyles the preview, so the previews follow the loaded settings.
            cmbPriceAxisStyle.Text = gc.Price_Axis_Style.ToString();
            cmbTimeAxisStyle.Text = gc.Time_Axis_Style.ToString();
            chkGenWPriceLabel.IsChecked = gc.Show_Price_Label;
            chkGenWTimeLabel.IsChecked = gc.Show_Time_Label;
            // For the line tools, the stored colors are turned into strings with ToString before
            // going through the same converter.
            stackHLColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.HlineColor.ToString(), null, null);
            cmbHLineStyle.Text = gc.HlineStyle.ToString();
            // Line weights are stored as WPFChartConstants.lineWeight values. ToInt turns each
            // into 1, 2, 4, 6, 8 or 10, and that number becomes the weight combo's text. Example:
            // LineWeightFatMedium becomes "6".
            int templineweight = ToInt(gc.HlineWeight);
            cmbHLineWeight.Text = templineweight.ToString();
            stackVLColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.VlineColor.ToString(), null, null);
            cmbVLineStyle.Text = gc.VlineStyle.ToString();
            templineweight = ToInt(gc.VlineWeight);
            cmbVLineWeight.Text = templineweight.ToString();
            // The free-line section here and the Fibonacci section below both read
            // FibonacciLineColor, FibonacciLineStyle and FibonacciLineWeight, so both start from
            // the same values.
            stackFLColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.FibonacciLineColor.ToString(), null, null);
            chkFLeftExt.IsChecked = gc.FlineIsrayleft;
            chkFRightExt.IsChecked = gc.FlineIsrayright;
            cmbFLineStyle.Text = gc.FibonacciLineStyle.ToString();
            cmbFLineWeight.Text = ToInt(gc.FibonacciLineWeight).ToString();
            stackTLColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.TlineColor.ToString(), null, null);
            chkTLeftExt.IsChecked = gc.TlineIsrayleft;
            chkTRightExt.IsChecked = gc.TlineIsrayright;
            cmbTLineStyle.Text = gc.TlineStyle.ToString();
            cmbTineWeight.Text = ToInt(gc.TlineWeight).ToString();
            chkTLShowPrice.IsChecked = gc.TlineShowPrice;
            stackRLColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.RlineColor.ToString(), null, null);
            // The list view is bound directly to the list gc.FiboSeries returns. The Fibonacci
            // buttons later swap its ItemsSource to tempfiboSeries.
            lvFiboSeries.ItemsSource = gc.FiboSeries;
            cmbRLineStyle.Text = gc.RlineStyle.ToString();
            cmbRLineWeight.Text = ToInt(gc.RlineWeight).ToString();
            chkRLShowPrice.IsChecked = gc.RlineShowPrice;
            stackFibColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.FibonacciLineColor.ToString(), null, null);
            cmbFibLineStyle.Text = gc.FibonacciLineStyle.ToString();
            cmbFibLineWeight.Text = ToInt(gc.FibonacciLineWeight).ToString();
            chkFibShowPercent.IsChecked = gc.FibonacciShowPercent;
            stackSymColor.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.SymbolLineColor.ToString(), null, null);
            stackText.Background = (SolidColorBrush)ListBoxConvertors.InstanceOf.Convert(gc.TextLineColor.ToString(), null, null);
            // The font face goes in as stored text, and the font size goes in through ToString.
            cmbTextFace.Text = gc.TextFontFace;
            cmbTextFontSize.Text = gc.TextFontSize.ToString();



        }
        #endregion

        #region changeColorToBrush
        /// <summary>
        /// The brush is cast to SolidColorBrush, so any other brush type throws
        /// InvalidCastException. The method returns a Color built from the brush color's alpha,
        /// red, green and blue.
        /// </summary>
        private static System.Windows.Media.Color ToBrush(System.Windows.Media.Brush A)
        {

            var brush = (SolidColorBrush)A;
            return System.Windows.Media.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
        }
        #endregion

        #region GetColorDrawingFromBrush
        /// <summary>
        /// Turns a WPF brush color into a System.Drawing color. FromArgb with three arguments sets
        /// alpha to 255, so transparency is lost. Example: a red brush with alpha 128 becomes
        /// opaque red.
        /// </summary>
        private static System.Drawing.Color GetColorFromBrush(System.Windows.Media.Brush brush)
        {
            try
            {
                SolidColorBrush solid = (SolidColorBrush)brush;
                return System.Drawing.Color.FromArgb(solid.Color.R, solid.Color.G, solid.Color.B);
            }
            catch (Exception ex)
            {
                // A brush that is not a SolidColorBrush fails the cast. The error is logged and
                // the default System.Drawing.Color value is returned instead of throwing to the
                // caller.
                GeneralLogService.Log(GeneralEvents.Reference, ex.ToString(), ex);
                return new System.Drawing.Color();
            }
        }

        #endregion

        #region ApplyTheme Method
        public void ApplyTheme()
        {
            // Window.GetWindow finds the host window. It is null while the control is not attached
            // to one, so the theme color is only applied once the view sits inside a window.
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Background = ThemeEngineRepository.getInstance().GetThemeColor();
            }
        }
        #endregion

        #region btnFiboSeriesCancel_Click
        private void btnFiboSeriesCancel_Click(object sender, RoutedEventArgs e)
        {
            // Abandons the pending entry. It clears the text, returns to add mode and hides the
            // input panel, leaving tempfiboSeries untouched.
            txtFiboSeries.Text = "";
            state_fiboseriesview = "add";
            stackAddEditFiboSeries.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region btnDelFiboSeries_Click
        private void btnDelFiboSeries_Click(object sender, RoutedEventArgs e)
        {

            /* tempfiboSeries used to store original fiboseries values with
               the selected one being removed. */
            tempfiboSeries = new List<double>();
            for (int i = 0; i < lvFiboSeries.Items.Count; i++)
            {
                tempfiboSeries.Add(Convert.ToDouble(lvFiboSeries.Items.GetItemAt(i)));
            }

            if (lvFiboSeries.SelectedItem != null)
            {
                // When only one value is left, nothing is removed, so this button never empties
                // the list.
                if (((ListBox)lvFiboSeries).Items.Count == 1)
                {
                }
                else
                {
                    try
                    {
                        // The selected index points into the list just copied from the view, so
                        // the same position is removed. Example: the view shows 0.236, 0.382 and
                        // 0.5 with 0.382 selected (index 1), and after RemoveAt(1) the list is
                        // 0.236, 0.5.
                        tempfiboSeries.RemoveAt(lvFiboSeries.SelectedIndex);
                        // A plain List raises no change notifications, so ItemsSource is cleared
                        // and set again to make the view redraw. Clearing it also clears the
                        // selection, which can run lvFiboSeries_SelectionChanged and hide the
                        // input panel.
                        lvFiboSeries.ItemsSource = null;
                        lvFiboSeries.ItemsSource = tempfiboSeries;

                        /* try to avoid once we have edit option, if we delete a value and then press edit the values in there becomes either unavailable or erroneous */
                        txtFiboSeries.Text = "";
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region btnDefaultFiboSeries_Click
        private void btnDefaultFiboSeries_Click(object sender, RoutedEventArgs e)
        {
            // Takes the list gc.FiboSeries returns as the working list and shows it, replacing
            // whatever the previous working list held.
            tempfiboSeries = gc.FiboSeries;
            lvFiboSeries.ItemsSource = tempfiboSeries;
            txtFiboSeries.Text = "";
        }

        #endregion

        #region btnFiboSeriesOK_Click
        private void btnFiboSeriesOK_Click(object sender, RoutedEventArgs e)
        {
            // On first use, gc.FiboSeries is copied into a new list, or an empty list is started
            // when gc.FiboSeries is null.
            if (tempfiboSeries == null)
            {
                tempfiboSeries = gc.FiboSeries != null ? new List<double>(gc.FiboSeries) : new List<double>();
            }

            if (state_fiboseriesview.Equals("edit"))
            {
                double fiboValue;
                // Edit mode needs a selected row and text that parses as a double. Otherwise
                // nothing happens and the input panel stays open.
                if (lvFiboSeries.SelectedIndex > -1 && double.TryParse(txtFiboSeries.Text, out fiboValue))
                {
                    // The new value replaces the old one at the selected position, and Sort then
                    // restores ascending order, so the insert position does not decide where the
                    // value ends up. Example: 0.236, 0.382, 0.5 with index 1 edited to 0.7 gives
                    // 0.236, 0.7, 0.5, which sorts to 0.236, 0.5, 0.7.
                    tempfiboSeries.RemoveAt(lvFiboSeries.SelectedIndex);
                    // The value is cast to float before insertion, so it is kept with single
                    // precision. For example, 0.382 is stored as about 0.38199999928.
                    tempfiboSeries.Insert(lvFiboSeries.SelectedIndex,
                             (float)fiboValue);
                    tempfiboSeries.Sort();
                    // Rebinding makes the view show the sorted list. The text is then cleared, the
                    // panel hidden and the state set to add. This comes after any SelectionChanged
                    // raised by the rebinding, which would have set the state to edit.
                    lvFiboSeries.ItemsSource = null;
                    lvFiboSeries.ItemsSource = tempfiboSeries;
                    txtFiboSeries.Text = "";
                    stackAddEditFiboSeries.Visibility = Visibility.Collapsed;
                    state_fiboseriesview = "add";
                }
            }
            else if (state_fiboseriesview.Equals("add"))
            {
                // Add mode goes on only when Utility.DecimalOutResult returns a non-empty string
                // for the typed text.
                if (Utility.DecimalOutResult(txtFiboSeries.Text).Length != 0)
                {
                    // Once the working list holds ten values, adding does nothing and the panel
                    // stays open with the typed text.
                    if (tempfiboSeries.Count == 10)
                    {
                    }
                    else
                    {
                        tempfiboSeries.Add((float)Convert.ToDouble(txtFiboSeries.Text));
                        tempfiboSeries.Sort();
                        lvFiboSeries.ItemsSource = null;
                        lvFiboSeries.ItemsSource = tempfiboSeries;
                        txtFiboSeries.Text = "";
                        stackAddEditFiboSeries.Visibility = Visibility.Collapsed;
                        state_fiboseriesview = "add";
                    }
                }
            }
        }

        #endregion

        #region btnAddFiboSeries_Click
        private void btnAddFiboSeries_Click(object sender, RoutedEventArgs e)
        {
            // Opens the input panel in add mode with an empty text box. The value is taken only
            // when OK is pressed.
            state_fiboseriesview = "add";
            txtFiboSeries.Text = "";
            stackAddEditFiboSeries.Visibility = Visibility.Visible;
            bool optionNumeric = txtFiboSeries.IsFocused;
        }

        #endregion

        #region lvFiboSeries_SelectionChanged
        private void lvFiboSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Every selection change switches to edit mode first, including a change to no
            // selection.
            state_fiboseriesview = "edit";
           
            try
            {
                // With no selected item, SelectedItem is null and the ToString call throws. The
                // catch then clears the text box and hides the panel, while the state stays edit.
                // Otherwise the selected value is copied into the box for editing.
                txtFiboSeries.Text = lvFiboSeries.SelectedItem.ToString();
                stackAddEditFiboSeries.Visibility = Visibility.Visible;
                bool optionNumeric = txtFiboSeries.IsFocused;
            }
            catch
            {
                txtFiboSeries.Text = "";
                stackAddEditFiboSeries.Visibility = Visibility.Collapsed;
            }
        }
      

        #endregion

        #region txtFiboSeries_PreviewKeyDown
        private void txtFiboSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key filtering for the series box is handed to IsNumericKey on txtFiboSeries, passing
            // this key event and true.
            txtFiboSeries.IsNumericKey(e, true);
        }

        #endregion

        #region TxtRightSpace_PreviewKeyDown
        private void TxtRightSpace_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The right-space box's key event goes to IsNumericKey called on txtFiboSeries, the
            // same call the series box uses.
            txtFiboSeries.IsNumericKey(e, true);
        }

        #endregion

        #region TxtMinChart_PreviewKeyDown
        private void TxtMinChart_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same call as above, here with the minimum chart box's key event.
            txtFiboSeries.IsNumericKey(e, true);
        }

        #endregion

        #region TxtMaxChart_PreviewKeyDown
        private void TxtMaxChart_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same call as above, here with the maximum chart box's key event.
            txtFiboSeries.IsNumericKey(e, true);
        }

        #endregion
        
        #region ToLineStyle
        private WPFChartConstants.lineStyle ToLineStyle(string style)
        {
            // Maps a style name to a line style value. Matching is exact and case-sensitive, and
            // any other string, including null, yields LineStyleSolid.
            switch (style)
            {
                case "Solid": return WPFChartConstants.lineStyle.LineStyleSolid;
                case "Dotted": return WPFChartConstants.lineStyle.LineStyleDot;
                case "DottedThin": return WPFChartConstants.lineStyle.LineStyleDotThin;
                case "DashingThin": return WPFChartConstants.lineStyle.LineStyleDashingThin;
                case "Dashing": return WPFChartConstants.lineStyle.LineStyleDashing;
                case "FineDash": return WPFChartConstants.lineStyle.LineStyleFineDash;
            }
            return WPFChartConstants.lineStyle.LineStyleSolid;
        }

        #endregion

        #region ToLineWeight
        private WPFChartConstants.lineWeight ToLineWeight(string weight)
        {
            // Maps a weight name to a line weight value in the same way. Any unmatched string, or
            // null, falls back to LineWeightFine.
            switch (weight)
            {
                case "Fine": return WPFChartConstants.lineWeight.LineWeightFine;
                case "ThinMedium": return WPFChartConstants.lineWeight.LineWeightThinMedium;
                case "Medium": return WPFChartConstants.lineWeight.LineWeightMedium;
                case "FatMedium": return WPFChartConstants.lineWeight.LineWeightFatMedium;
                case "Ultra": return WPFChartConstants.lineWeight.LineWeightUltra;
                case "Super": return WPFChartConstants.lineWeight.LineWeightSuper;
            }
            return WPFChartConstants.lineWeight.LineWeightFine;
        }

        #endregion

        #region ToInt
        private int ToInt(WPFChartConstants.lineWeight weight)
        {
            // Turns a line weight into the thickness number that the weight combos and handlers
            // use: Fine 1, ThinMedium 2, Medium 4, FatMedium 6, Ultra 8, Super 10. Any other value
            // of the enum gives 1.
            WPFChartConstants.lineWeight style = weight;
            switch (style)
            {
                case WPFChartConstants.lineWeight.LineWeightFine: return 1;
                case WPFChartConstants.lineWeight.LineWeightThinMedium: return 2;
                case WPFChartConstants.lineWeight.LineWeightMedium: return 4;
                case WPFChartConstants.lineWeight.LineWeightFatMedium: return 6;
                case WPFChartConstants.lineWeight.LineWeightUltra: return 8;
                case WPFChartConstants.lineWeight.LineWeightSuper: return 10;
            }
            return 1;
        }

        #endregion

        #region tabGeneral_GotFocus
        private void tabGeneral_GotFocus(object sender, RoutedEventArgs e)
        {
            // The general tab hides every tool preview. Each extension segment is hidden here only
            // while its box is checked; with the box cleared, the segment keeps whatever
            // visibility it already had.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Hidden;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Hidden;
            if (chkFLeftExt.IsChecked == true)
            {
                stackFSegLine2.Visibility = Visibility.Hidden;
            }
            if (chkFRightExt.IsChecked == true)
            {
                stackFSegLine3.Visibility = Visibility.Hidden;
            }
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Hidden;
            if (chkTLeftExt.IsChecked == true)
            {
                stackTlineLeft.Visibility = Visibility.Hidden;
            }
            if (chkTRightExt.IsChecked == true)
            {
                stackTlineRight.Visibility = Visibility.Hidden;
            }
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;

        }

        #endregion

        #region tabHLine_GotFocus
        private void tabHLine_GotFocus(object sender, RoutedEventArgs e)
        {
            // The horizontal-line tab shows the line and its price label and hides everything
            // else. GotFocus is a bubbling routed event, so this also runs whenever a control
            // inside the tab takes focus.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Visible;
            lblHLShPrice.Visibility = Visibility.Visible;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Hidden;
            stackFSegLine2.Visibility = Visibility.Hidden;
            stackFSegLine3.Visibility = Visibility.Hidden;
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Hidden;
            stackTlineLeft.Visibility = Visibility.Hidden;
            stackTlineRight.Visibility = Visibility.Hidden;
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;
        }

        #endregion

        #region tabVLine_GotFocus
        private void tabVLine_GotFocus(object sender, RoutedEventArgs e)
        {
            // The vertical-line tab shows the line and its label and hides every other tool
            // preview.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Hidden;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Visible;
            lblVLShLabel.Visibility = Visibility.Visible;
            stackFSegLine1.Visibility = Visibility.Hidden;
            stackFSegLine2.Visibility = Visibility.Hidden;
            stackFSegLine3.Visibility = Visibility.Hidden;
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Hidden;
            stackTlineLeft.Visibility = Visibility.Hidden;
            stackTlineRight.Visibility = Visibility.Hidden;
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;
        }

        #endregion

        #region tabFree_GotFocus
        private void tabFree_GotFocus(object sender, RoutedEventArgs e)
        {
            // The free-line tab always shows segment 1 and the price label. Segments 2 and 3 are
            // made visible only for checked extension boxes; for a cleared box, the segment keeps
            // its current visibility.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Hidden;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Visible;
            if (chkFLeftExt.IsChecked == true)
            {
                stackFSegLine2.Visibility = Visibility.Visible;
            }
           
            if (chkFRightExt.IsChecked == true)
            {
                stackFSegLine3.Visibility = Visibility.Visible;
            }
            lblFLShPrice.Visibility = Visibility.Visible;
            stackTlineKnot.Visibility = Visibility.Hidden;
            stackTlineLeft.Visibility = Visibility.Hidden;
            stackTlineRight.Visibility = Visibility.Hidden;
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;
        }

        #endregion

        #region tabTrend_GotFocus
        private void tabTrend_GotFocus(object sender, RoutedEventArgs e)
        {
            // The trend tab always shows the knot and price label. The left and right strokes are
            // made visible only when their extension boxes are checked.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Hidden;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Hidden;
            stackFSegLine2.Visibility = Visibility.Hidden;
            stackFSegLine3.Visibility = Visibility.Hidden;
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Visible;
            if (chkTLeftExt.IsChecked == true)
            {
                stackTlineLeft.Visibility = Visibility.Visible;
            }
            if (chkTRightExt.IsChecked == true)
            {
                stackTlineRight.Visibility = Visibility.Visible;
            }
            lblTLShPrice.Visibility = Visibility.Visible;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;
        }

        #endregion

        #region tabRetracement_GotFocus
        private void tabRetracement_GotFocus(object sender, RoutedEventArgs e)
        {
            // The retracement tab shows its three label stacks, the line, and both the label and
            // price texts.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Hidden;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Hidden;
            stackFSegLine2.Visibility = Visibility.Hidden;
            stackFSegLine3.Visibility = Visibility.Hidden;
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Hidden;
            stackTlineLeft.Visibility = Visibility.Hidden;
            stackTlineRight.Visibility = Visibility.Hidden;
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Visible;
            stackRLineLabel2.Visibility = Visibility.Visible;
            stackRLineLabel3.Visibility = Visibility.Visible;
            stackRLine.Visibility = Visibility.Visible;
            lblRLShLabel.Visibility = Visibility.Visible;
            lblRLShPrice.Visibility = Visibility.Visible;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
        }

        #endregion

        #region tabFibonacci_GotFocus
        private void tabFibonacci_GotFocus(object sender, RoutedEventArgs e)
        {
            // The Fibonacci tab shows the line, the knot, the three rectangles and both the
            // percent and label texts.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Hidden;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Hidden;
            stackFSegLine2.Visibility = Visibility.Hidden;
            stackFSegLine3.Visibility = Visibility.Hidden;
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Hidden;
            stackTlineLeft.Visibility = Visibility.Hidden;
            stackTlineRight.Visibility = Visibility.Hidden;
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Visible;
            stackFibKnot.Visibility = Visibility.Visible;
            rectFib1.Visibility = Visibility.Visible;
            rectFib2.Visibility = Visibility.Visible;
            rectFib3.Visibility = Visibility.Visible;
            lblFibShPercent.Visibility = Visibility.Visible;
            lblFibShLabel.Visibility = Visibility.Visible;
        }

        #endregion

        #region tabSymbol_GotFocus
        private void tabSymbol_GotFocus(object sender, RoutedEventArgs e)
        {
            // The symbol tab shows only lblSelectionSymbol among the previews.
            lblColorInd.Visibility = Visibility.Hidden;
            lblSelectionSymbol.Visibility = Visibility.Visible;
            stackHLine.Visibility = Visibility.Hidden;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Hidden;
            stackFSegLine2.Visibility = Visibility.Hidden;
            stackFSegLine3.Visibility = Visibility.Hidden;
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Hidden;
            stackTlineLeft.Visibility = Visibility.Hidden;
            stackTlineRight.Visibility = Visibility.Hidden;
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;
        }

        #endregion

        #region tabText_GotFocus
        private void tabText_GotFocus(object sender, RoutedEventArgs e)
        {
            // The text tab shows only lblColorInd among the previews.
            lblColorInd.Visibility = Visibility.Visible;
            lblSelectionSymbol.Visibility = Visibility.Hidden;
            stackHLine.Visibility = Visibility.Hidden;
            lblHLShPrice.Visibility = Visibility.Hidden;
            stackVLine.Visibility = Visibility.Hidden;
            lblVLShLabel.Visibility = Visibility.Hidden;
            stackFSegLine1.Visibility = Visibility.Hidden;
            stackFSegLine2.Visibility = Visibility.Hidden;
            stackFSegLine3.Visibility = Visibility.Hidden;
            lblFLShPrice.Visibility = Visibility.Hidden;
            stackTlineKnot.Visibility = Visibility.Hidden;
            stackTlineLeft.Visibility = Visibility.Hidden;
            stackTlineRight.Visibility = Visibility.Hidden;
            lblTLShPrice.Visibility = Visibility.Hidden;
            stackRLineLabel1.Visibility = Visibility.Hidden;
            stackRLineLabel2.Visibility = Visibility.Hidden;
            stackRLineLabel3.Visibility = Visibility.Hidden;
            stackRLine.Visibility = Visibility.Hidden;
            lblRLShPrice.Visibility = Visibility.Hidden;
            lblRLShLabel.Visibility = Visibility.Hidden;
            stackFibLine.Visibility = Visibility.Hidden;
            stackFibKnot.Visibility = Visibility.Hidden;
            rectFib1.Visibility = Visibility.Hidden;
            rectFib2.Visibility = Visibility.Hidden;
            rectFib3.Visibility = Visibility.Hidden;
            lblFibShLabel.Visibility = Visibility.Hidden;
            lblFibShPercent.Visibility = Visibility.Hidden;
        }

        #endregion

        #region chkTLeftExtFl_Checked
        private void chkTLeftExtFl_Checked(object sender, RoutedEventArgs e)
        {
            // The handler reads chkFLeftExt itself rather than the sender. Through the else
            // branch, the same handler also hides segment 2 when the box is cleared.
            if (chkFLeftExt.IsChecked == true)
            {
                stackFSegLine2.Visibility = Visibility.Visible;
            }
            else
            {
                stackFSegLine2.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region chkTRightExtFl_Checked
        private void chkTRightExtFl_Checked(object sender, RoutedEventArgs e)
        {
            // Same pattern for the right extension box, toggling segment 3 of the free-line
            // preview.
            if (chkFRightExt.IsChecked == true)
            {
                stackFSegLine3.Visibility = Visibility.Visible;
            }
            else
            {
                stackFSegLine3.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region chkTLeftExt_Checked
        private void chkTLeftExt_Checked(object sender, RoutedEventArgs e)
        {
            // Shows or hides the trend line's left stroke from the current state of chkTLeftExt.
            if (chkTLeftExt.IsChecked == true)
            {
                stackTlineLeft.Visibility = Visibility.Visible;
            }
            else
            {
                stackTlineLeft.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region chkTRightExt_Checked
        private void chkTRightExt_Checked(object sender, RoutedEventArgs e)
        {
            // Shows or hides the trend line's right stroke from the current state of chkTRightExt.
            if (chkTRightExt.IsChecked == true)
            {
                stackTlineRight.Visibility = Visibility.Visible;
            }
            else
            {
                stackTlineRight.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region chkHLShowPrice_Checked
        private void chkHLShowPrice_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkVLShowPrice_Checked
        private void chkVLShowPrice_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkFLShowPrice_Checked
        private void chkFLShowPrice_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkTLShowPrice_Checked
        private void chkTLShowPrice_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkRLShowLabel_Checked
        private void chkRLShowLabel_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkRLShowPercent_Checked
        private void chkRLShowPercent_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkFibShowLabel_Checked
        private void chkFibShowLabel_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkFibShowPercent_Checked
        private void chkFibShowPercent_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkRLShowPrice_Checked
        private void chkRLShowPrice_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region chkFibShowPrice_Checked
        private void chkFibShowPrice_Checked(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region Button_Click
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Applies the theme again, which takes effect now that the control can be hosted in a
            // window.
            ApplyTheme();
        }

        #endregion

        #region list_control_event_handlers

        #region lvHorizontalColorPicker_SelectionChanged
        private void lvHorizontalColorPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #endregion

        #region ListBox_GotFocus
        private void ListBox_GotFocus(object sender, RoutedEventArgs e)
        {
        }



        #endregion

        #region lstLeft_GotFocus
        private void lstLeft_GotFocus(object sender, RoutedEventArgs e)
        {
            // Marks the left list as the target of the general color picker. It also clears the
            // right list's selection so that only one list has an active row.
            foregroundColorChanged = true;
            lstRight.SelectedItem = null;
        }

        #endregion

        #region lstRight_GotFocus
        private void lstRight_GotFocus(object sender, RoutedEventArgs e)
        {
            // Marks the right list as the target and clears the left list's selection.
            foregroundColorChanged = false;
            lstLeft.SelectedItem = null;
        }

        #endregion

        #region lstLeft_SelectionChanged
        private void lstLeft_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion

        #region lstRight_SelectionChanged
        private void lstRight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #endregion

        #region foreGeneralColorPicker_PreviewMouseLeftButtonUp
        private void foreGeneralColorPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The picked color goes to the swatch for the selected row of whichever list last had
            // focus. Left rows 0 to 6 are the chart background, second background, main border,
            // grid line, horizontal grid, vertical grid and price axis swatches. Right rows 0 to 5
            // are the axis, crosshair, up candle, down candle, close line and time axis swatches,
            // matching how InitilizeGraphSettings fills them. With no row selected (index -1)
            // nothing changes.
            if (foregroundColorChanged == true)
            {
                System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreGeneralColorPicker.SelectedColor;
                // Only the swatch brush changes. gc keeps its values until something writes to it.
                System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);

                switch (lstLeft.SelectedIndex)
                {
                    case 0: stackGeneralBackground.Background = brushValue; break;
                    case 1: stackGeneralBackground1.Background = brushValue; break;
                    case 2: stackMainBorder.Background = brushValue; break;
                    case 3: stackGeneralColor.Background = brushValue; break;
                    case 4: stackGeneralColor1.Background = brushValue; break;
                    case 5: stackGeneralColor2.Background = brushValue; break;
                    case 6: stackGeneralColor3.Background = brushValue; break;
                }
            }
            else
            {
                // Right-list branch, turning the picked color into a new brush the same way.
                System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreGeneralColorPicker.SelectedColor;
                System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);

                switch (lstRight.SelectedIndex)
                {
                    case 0: stackGeneralAxisColor.Background = brushValue; break;
                    case 1: stackGeneralCrosehair.Background = brushValue; break;
                    case 2: stackBuyColor.Background = brushValue; break;
                    case 3: stackSellColor.Background = brushValue; break;
                    case 4: stackGeneralClosePrice.Background = brushValue; break;
                    case 5: stackGeneralTimeAxisColor.Background = brushValue; break;
                }

            }
        }
        #endregion

        #endregion

        #region foreHorizontalColorPicker_PreviewMouseLeftButtonUp
        private void foreHorizontalColorPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Colors the horizontal-line swatch with the picked color.
            System.Windows.Media.Color colorValue0 = (System.Windows.Media.Color)foreHorizontalColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brushValue0 = new System.Windows.Media.SolidColorBrush(colorValue0);

            stackHLColor.Background = brushValue0;
        }
        #endregion

        #region foreVerticalColorPicker_PreviewMouseLeftButtonUp
        private void foreVerticalColorPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Colors the vertical-line swatch with the picked color.
            System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreVerticalColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);
            stackVLColor.Background = brushValue;
        }
        #endregion

        #region foreFreeColorPicker_PreviewMouseLeftButtonUp
        private void foreFreeColorPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Colors the free-line swatch with the picked color.
            System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreFreeColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);
            stackFLColor.Background = brushValue;
        }
        #endregion

        #region foreTrendColorPicker_PreviewMouseLeftButtonUp
        private void foreTrendColorPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Colors the trend line swatch with the picked color.
            System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreTrendColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);
            stackTLColor.Background = brushValue;
        }
        #endregion

        #region foreRetraceColorPicker_PreviewMouseLeftButtonUp
        private void foreRetraceColorPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Colors the retracement swatch with the picked color.
            System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreRetraceColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);
            stackRLColor.Background = brushValue;
        }
        #endregion

        #region foreFibColorPicker_PreviewMouseLeftButtonUp
        private void foreFibColorPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Colors the Fibonacci swatch with the picked color.
            System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreFibColorPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);
            stackFibColor.Background = brushValue;
        }
        #endregion

        #region foreSymbolPicker_PreviewMouseLeftButtonUp
        private void foreSymbolPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Colors the symbol swatch with the picked color.
            System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreSymbolPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);
            stackSymColor.Background = brushValue;
        }
        #endregion

        #region foreTextPicker_PreviewMouseLeftButtonUp
        private void foreTextPicker_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Colors the text swatch with the picked color.
            System.Windows.Media.Color colorValue = (System.Windows.Media.Color)foreTextPicker.SelectedColor;
            System.Windows.Media.SolidColorBrush brushValue = new System.Windows.Media.SolidColorBrush(colorValue);
            stackText.Background = brushValue;
        }
        #endregion

        /// <summary>
        /// Puts the settings back to those of a new WPFGeneralChartSettings and shows them.
        /// </summary>
        public void SetDefaultChartSettings()
        {
            // Replaces the static object with a fresh one, so every value takes the defaults of
            // the WPFGeneralChartSettings constructor, and then refreshes the controls. Nothing is
            // written to disk here.
            gc = new WPFGeneralChartSettings();
            InitilizeGraphSettings();
        }

        #region SaveSettings
        /// <summary>
        /// SaveSettings pethodis used to serialize the chart setting object
        /// </summary>
        public void SaveSettings()
        {
            // Makes sure a Personalization folder exists under the user path. This step is outside
            // the try, so an error while creating the folder reaches the caller.
            DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(Constants.SpecificUserPath, "Personalization"));
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }

            // The file itself is written directly under the user path, the same path
            // DeserializeGeneralChartSettings reads.
            string path = Path.Combine(Constants.SpecificUserPath, "GeneralChartSettings");

            try
            {
                // FileMode.Create replaces any earlier file. The object in gc is serialized as it
                // stands, so only values already held in gc reach the file. A failed write is
                // logged and not rethrown.
                using (Stream SettingStream = File.Open(path, FileMode.Create, FileAccess.Write))
                {
                    var bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bFormatter.Serialize(SettingStream, gc);
                    SettingStream.Close();
                    bFormatter = null;
                }
            }
            catch (Exception ex)
            {
                GeneralLogService.Log(GeneralEvents.Reference, ex.ToString(), ex);
            }

        }
        #endregion

        #region btnOK_Click
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Writes gc first, then raises the main-window event with "ChartSetting" and false.
            SaveSettings();
            GeneralEvents.Reference.onMakeMainWindowDisable(this,"ChartSetting",false);
        }

        #endregion

        #region btnCancel_Click
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Raises the same event as OK without saving, leaving the file as it was.
            GeneralEvents.Reference.onMakeMainWindowDisable(this,"ChartSetting",false);
        }

        #endregion
        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            // The defaults are shown in the controls and written to the file at once, without
            // waiting for OK.
            SetDefaultChartSettings();
            SaveSettings();
        }
    }
}
