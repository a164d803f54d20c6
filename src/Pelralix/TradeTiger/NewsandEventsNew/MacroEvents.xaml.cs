/*
 * A WPF grid control that lists events (title, date, description, completion status) for a date
 * range picked in a combo box, with MacroEventsController.Reference as the shared store behind it.
 * A combo change or a header click goes through PopulateData: the range comes from GetDateRange,
 * the controller is asked for those events with any header sort, and the grid is rebound to the
 * view of the controller's MacroEventBase. SendRequest raises OnRequest with a positional
 * parameter list, and UpdateData parses each reply packet from index 14 in four-field records,
 * which it hands to the controller. UpdateData adds each packet's record count to
 * LastSucessfullSequenceNo; when that sum equals the reply's total, it refreshes the grid on the
 * dispatcher and updates the stored sequence data. The constructor must run first, because it
 * creates the controller when none exists and every other member reads it.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.NewsandEventsNew;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class MacroEvents : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed instance; exposed read-only through Refernce.
        /// </summary>
        public static MacroEvents refernce;
        /// <summary>
        /// Read only when a full download completes in UpdateData, which always leaves it false by
        /// the end of that step.
        /// </summary>
        public bool IsMacroReconnect;
        private ICollectionView collectionViewSourceMacroEvents;
        private ICollectionView collectionViewSourceFilterMacroEvents;
        /// <summary>
        /// Header sort state (field and direction) used by sortColumn; starts at EVENT_DT
        /// descending, matching the first view's sort.
        /// </summary>
        private GridSortInfo gridSortInfoNews;
        private int fontSize;
        private Style dataRowControlTemplate;
        /// <summary>
        /// Start date read from field 6 of the first reply; CConstants.DefaultDate means it has not
        /// been read yet, so later replies keep the first value.
        /// </summary>
        private DateTime startDateLocal;
        /// <summary>
        /// Running total of records received over several reply packets; compared with the reply's
        /// total count and reset to zero when they match or when the controls are cleared.
        /// </summary>
        private double LastSucessfullSequenceNo;
        /// <summary>
        /// Hit-test result of the last mouse-up on the grid, used to tell header clicks from clicks
        /// outside any row.
        /// </summary>
        private TableViewHitInfo hitInfo;
        public MacroEvents()
        {

            InitializeComponent();
            refernce = this;
            SetMacroGridAppearanceSettings();
            // Creates the controller when none exists; SessionSettings.ApplyCulture and the
            // collection views below all read MacroEventsController.Reference, so this must come
            // first.
            if (MacroEventsController.Reference == null)
            {
                new MacroEventsController();
            }
            SessionSettings.ApplyCulture(MacroEventsController.Reference);
            // The view is of the controller's events (MacrosList), which the replies fill.
            collectionViewSourceMacroEvents = CollectionViewSource.GetDefaultView(MacroEventsController.Reference.MacrosList);
            // Newest events first on this initial view.
            collectionViewSourceMacroEvents.SortDescriptions.Add(new SortDescription("EVENT_DT", ListSortDirection.Descending));
            gridControlMacroEvents.DataContext = collectionViewSourceMacroEvents;
            // Setting the first range can raise SelectionChanged, which runs PopulateData and
            // rebinds the grid to the MacroEventBase view, replacing the DataContext set just
            // above.
            DynamicallyAddRemoveColumns();
            gridSortInfoNews = new GridSortInfo("EVENT_DT", ListSortDirection.Descending);
            IsMacroReconnect = false;
            startDateLocal = CConstants.DefaultDate;
        }

        public static MacroEvents Refernce
        {
            get { return refernce; }
        }

        private void DynamicallyAddRemoveColumns()
        {
            cbxMacroEvents.SelectedIndex = 0;
        }
        private void cbxMacroEvents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected item is cast to Events and passed on; an item whose text is empty is
            // skipped.
            if (!string.IsNullOrEmpty(cbxMacroEvents.SelectedItem.ToString()))
            {
                PopulateData((Events)(cbxMacroEvents.SelectedItem));
            }
        }

        public void SetMacroGridAppearanceSettings()
        {
            try
            {
                // The row style is rebuilt from the AN* user settings: base background,
                // foreground, font size and family, then weight, style and decorations, plus a
                // trigger for the focused row.
                fontSize = (Int32)(Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size);
                dataRowControlTemplate = new Style(typeof(RowControl));
                var hoverFocusTrigger = new Trigger();
                hoverFocusTrigger.Property = DataViewBase.IsFocusedRowProperty;
                hoverFocusTrigger.Value = true;
                // The focused row gets white for both background and text.
                hoverFocusTrigger.Setters.Add(new Setter(Border.BackgroundProperty, System.Windows.Media.Brushes.White));
                hoverFocusTrigger.Setters.Add(new Setter(TextBlock.ForegroundProperty, System.Windows.Media.Brushes.White));

                dataRowControlTemplate.Triggers.Add(hoverFocusTrigger);
                dataRowControlTemplate.Setters.Add(new Setter(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(@Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.A, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.R, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.G, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.B))));
                dataRowControlTemplate.Setters.Add(new Setter(TextBlock.ForegroundProperty, new SolidColorBrush(Color.FromArgb(@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.A, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.R, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.G, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.B))));
                dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontSizeProperty, (Double)@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size));
                dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontFamilyProperty, new System.Windows.Media.FontFamily(@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Name)));
                // Bold and italic are handled together; for example, bold with no italic gives
                // Bold weight and Normal style, and italic with no bold gives Italic style and
                // Normal weight.
                if (@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Bold)
                {
                    dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Bold));

                    if (@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Italic)
                    {
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontStyleProperty, FontStyles.Italic));
                    }
                    else
                    {
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontStyleProperty, FontStyles.Normal));
                    }
                }
                else if (@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Italic)
                {
                    dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontStyleProperty, FontStyles.Italic));
                    // Inside this branch Bold is already false, so the weight setter added here is
                    // always Normal.
                    if (@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Bold)
                    {
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Bold));
                    }
                    else
                    {
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Normal));
                    }
                }
                else
                {
                    // With neither bold nor italic, weight and style are set to Normal only when
                    // the font's Style value is 0; otherwise no weight or style setter is added.
                    if ((int)@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Style == 0)
                    {
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Normal));
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontStyleProperty, FontStyles.Normal));
                    }
                }

                // Underline and strikeout each add their own TextDecorations setter; with neither
                // set, the setter clears decorations with null.
                if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Underline)
                {
                    dataRowControlTemplate.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, new System.Windows.TextDecorationCollection(TextDecorations.Underline)));
                    if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Strikeout)
                    {
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, new System.Windows.TextDecorationCollection(TextDecorations.Strikethrough)));
                    }
                }
                else if (Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Strikeout)
                {
                    dataRowControlTemplate.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, new System.Windows.TextDecorationCollection(TextDecorations.Strikethrough)));
                    if (@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Underline)
                    {
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, new System.Windows.TextDecorationCollection(TextDecorations.Underline)));
                    }
                }
                else
                {
                    dataRowControlTemplate.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, null));
                }
                // The view's RowStyle is cleared before the new style is assigned.
                tvMacroEvents.RowStyle = null;
                tvMacroEvents.RowStyle = dataRowControlTemplate;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }
        /// <summary>
        /// Rebuilds the row style from the current user settings; errors are logged, not thrown.
        /// </summary>
        public void ApplyMAcroSettings()
        {
            try
            {
                SetMacroGridAppearanceSettings();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }
        /// <summary>
        /// Shows the no-data text when the grid has no visible rows and hides it otherwise.
        /// </summary>
        private void UpdateStatusText()
        {
            try
            {
                if (gridControlMacroEvents.VisibleRowCount > 0)
                {
                    txtNoDataAvaiMacroEvents.Visibility = Visibility.Collapsed;
                }
                else
                {
                    txtNoDataAvaiMacroEvents.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }
        /// <summary>
        /// The range is read from the combo box's current item rather than the Events parameter;
        /// sortcount 0 with a null column means no header sort, while sortColumn passes 1 for
        /// ascending and 2 for descending.
        /// </summary>
        private void PopulateData(Events Events, int sortcount = 0, string sortcolumn = null)
        {
            try
            {
                DateTime startDate, endDate;
                startDate = endDate = DateTime.Now;
                GetDateRange((Events)cbxMacroEvents.SelectedItem, out startDate, out endDate);
                MacroEventsController.Reference.SetMacroEvents(startDate, endDate, sortcount, sortcolumn);
                UpdateCollectionViewSource();
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }

        }
        void UpdateCollectionViewSource()
        {
            // The grid shows the default view of the controller's MacroEventBase, not the sorted
            // MacrosList view set up in the constructor.
            collectionViewSourceFilterMacroEvents = CollectionViewSource.GetDefaultView(MacroEventsController.Reference.MacroEventBase);
            gridControlMacroEvents.DataContext = collectionViewSourceFilterMacroEvents;
            // RefreshData runs before VisibleRowCount is read, so the no-data text matches the
            // rebound rows.
            gridControlMacroEvents.RefreshData();
            if (gridControlMacroEvents.VisibleRowCount > 0)
            {
                txtNoDataAvaiMacroEvents.Visibility = Visibility.Collapsed;
            }
            else
            {
                txtNoDataAvaiMacroEvents.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Returns the combo box to the first range, which re-runs PopulateData if the selection
        /// changes, and restarts the record count for the next download.
        /// </summary>
        public void ClearMacroEventControls()
        {
            try
            {
                cbxMacroEvents.SelectedIndex = 0;
                LastSucessfullSequenceNo = 0;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }
        private void GetDateRange(Events events, out DateTime startDate, out DateTime endDate)
        {
            try
            {
                // Both ends default to CConstants.DefaultDate, which is what any Events value
                // without a case below returns.
                startDate = endDate = CConstants.DefaultDate;
                switch (events)
                {
                    case Events.TodaysEvents:
                        // Start and end are the same day: now, moved back by the number of days
                        // that ConvertDateTimeFormat returns.
                        startDate = DateTime.Now.AddDays(-DateTime.Now.ConvertDateTimeFormat());
                        endDate = DateTime.Now.AddDays(-DateTime.Now.ConvertDateTimeFormat());
                        break;
                    case Events.NextWeekEvents:
                        // Next week runs from 1 to 7 days ahead, counted with
                        // AddDaysExpectWeekends.
                        startDate = DateTime.Now.AddDaysExpectWeekends(1);
                        endDate = DateTime.Now.AddDaysExpectWeekends(7);
                        break;
                    case Events.LastWeekEvents:
                        // Last week starts 7 days back, counted with AddDaysExpectWeekends, and
                        // ends 5 plain calendar days back.
                        startDate = DateTime.Now.AddDaysExpectWeekends(-7);
                        endDate = DateTime.Now.AddDays(-5);
                        break;
                    default:

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishErrorLog(this, new ExceptionFormat("[SetDateRange]", ex.Message, "GetDateRange", ex.GetFullException()));
                // The out parameters are set on failure too, so callers always get DefaultDate for
                // both ends when an error occurs.
                startDate = endDate = CConstants.DefaultDate;
            }
        }

        private void gridControlMacroEvents_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The hit test is taken for every button so both branches below can use it.
                hitInfo = tvMacroEvents.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (e.ChangedButton == MouseButton.Left)
                {
                    if (e.ClickCount == 1)
                    {
                        // Header sorting is ignored while the grid has no visible rows.
                        if (gridControlMacroEvents.VisibleRowCount <= 0)
                        {
                            return;
                        }
                        // Only a single left click on a Button in the column header panel sorts,
                        // passing the column under the pointer.
                        if (e.OriginalSource is Button)
                        {
                            if (hitInfo.InColumnPanel == true)
                            {
                                sortColumn(hitInfo.Column);
                            }
                        }
                    }
                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    if (e.ClickCount == 1)
                    {
                        // A single right click that is on no column and not on a data row
                        // (negative handle) is marked handled, so later handlers of this mouse-up
                        // skip it.
                        if (hitInfo.Column == null)
                        {
                            if (hitInfo.RowHandle < 0)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }
        private void sortColumn(GridColumn column)
        {
            try
            {
                int sortcount = 0;
                if (column != null)
                {
                    // While a filter string is set and the filter is enabled, header clicks do not
                    // sort.
                    if (!string.IsNullOrEmpty(gridControlMacroEvents.FilterString))
                    {
                        if (gridControlMacroEvents.IsFilterEnabled)
                            return;
                    }
                    // Example: the state starts at EVENT_DT descending, so the first click on
                    // EVENT_DT gives ascending with sortcount 1 and a second click gives
                    // descending with sortcount 2; a click on another column always starts at
                    // ascending with sortcount 1.
                    if (gridSortInfoNews.FieldName == column.FieldName)
                    {
                        if (gridSortInfoNews.SortOrder == ListSortDirection.Ascending)
                        {
                            gridSortInfoNews.SortOrder = ListSortDirection.Descending;
                            sortcount = 2;
                        }
                        else
                        {
                            gridSortInfoNews.SortOrder = ListSortDirection.Ascending;
                            gridSortInfoNews.FieldName = column.FieldName;
                            sortcount = 1;
                        }
                    }
                    else
                    {
                        gridSortInfoNews.SortOrder = ListSortDirection.Ascending;
                        gridSortInfoNews.FieldName = column.FieldName;
                        sortcount = 1;
                    }
                    // The sort is forwarded to the controller through PopulateData together with
                    // the current range, and the grid is rebound.
                    PopulateData((Events)(cbxMacroEvents.SelectedItem), sortcount, gridSortInfoNews.FieldName);
                }

            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        private void gcControlMacroEvents_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                // Only column header menus are changed; other menu types appear unaltered.
                if (e.MenuType != GridMenuType.Column)
                {
                    return;
                }
                for (int i = 0; i < e.Customizations.Count; i++)
                {
                    // Items are matched by their ToString text, so entries whose text differs from
                    // these captions stay visible.
                    if (e.Customizations[i].ToString() == "Clear Filter" || e.Customizations[i].ToString() == "Columns" || e.Customizations[i].ToString() == "Column Chooser" || e.Customizations[i].ToString() == "Best Fit" || e.Customizations[i].ToString() == "Best Fit (all columns)" || e.Customizations[i].ToString() == "Best Fit (all columns)" || e.Customizations[i].ToString() == "Horizontal Scroll Bar")
                    {
                        e.Customizations[i].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }

        }
        /// <summary>
        /// The parameter text is used as the combo box index; Convert.ToInt32 turns a null string
        /// into 0, and non-numeric text throws a FormatException that is caught and logged.
        /// </summary>
        public void FiletrNewsFromSmartSearch(string parameter)
        {
            try
            {
                cbxMacroEvents.SelectedIndex = Convert.ToInt32(parameter);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog("MacroEvents.FiletrNewsFromSmartSearch", ex.GetFullException());
            }
        }

        public void SendRequest()
        {
            // The parameters are positional: null, ClientType.Common, 2, "EXTERNAL", the version
            // slot, then "EXTERNAL" again, so adding or reordering entries changes the request.
            NewEvents Events = new NewEvents();
            Events.parameters.Add(new LoginRequestParameter { parameterData = null, parameterType = ValueType.System_string });
            Events.parameters.Add(new LoginRequestParameter { parameterData = ClientType.Common, parameterType = ValueType.System_ClientType });
            Events.parameters.Add(new LoginRequestParameter { parameterData = 2, parameterType = ValueType.System_int });
            Events.parameters.Add(new LoginRequestParameter { parameterData = "EXTERNAL", parameterType = ValueType.System_string });
            // A blank or "EXTERNAL" MaxVersion goes as the string "EXTERNAL"; any other value is
            // converted with Convert.ToInt32 and sent as an int, and this method has no catch
            // around that conversion.
            if (MacroEventsController.Reference.getMacrodata.MaxVersion == "EXTERNAL" || string.IsNullOrWhiteSpace(MacroEventsController.Reference.getMacrodata.MaxVersion))
            {
                Events.parameters.Add(new LoginRequestParameter { parameterData = "EXTERNAL", parameterType = ValueType.System_string });
            }
            else
            {
                Events.parameters.Add(new LoginRequestParameter { parameterData = Convert.ToInt32(MacroEventsController.Reference.getMacrodata.MaxVersion), parameterType = ValueType.System_int });
            }
            Events.parameters.Add(new LoginRequestParameter { parameterData = "EXTERNAL", parameterType = ValueType.System_string });

            // The formatted request is sent only if a handler is attached to OnRequest.
            if (OnRequest != null) OnRequest(RequestTranCode.EventsNews, Events.Format());
        }

        public void UpdateData(string[] data)
        {
            try
            {
                // Reply header fields: 8 is the total record count for the whole download, 9 the
                // records in this packet, and 12 a value that must be 2 for records to be read and
                // for completion to be checked.
                int totalCount = Convert.ToInt32(data[8]);
                int RecordCount = Convert.ToInt32(data[9]);
                int PacketCount = Convert.ToInt32(data[10]);
                int OBRecCount = Convert.ToInt32(data[11]);
                int count = Convert.ToInt32(data[12]);
                // Only the first reply after construction sets the start date; ParseExact needs
                // exactly "dd-MMM-yyyy HH:mm:ss", and any other text throws into the outer catch,
                // which drops the whole packet.
                if (startDateLocal == CConstants.DefaultDate)
                {
                    startDateLocal = DateTime.ParseExact(data[6], "dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                }
                // Field 13 carries the version; when it equals defaultValue the packet has no
                // record fields to read.
                if (StringLibrary.Parse(data[13]) != defaultValue)
                {
                    int length = data.Length;
                    int startindex = 14;
                    int LastSucessfullIndex = 14;
                    // Event dates are tried against all these patterns, so both one- and two-digit
                    // days and hours, two- or four-digit years and 12-hour times with AM/PM parse.
                    string[] date = new string[10];
                    date[0] = "d-MMM-yy HH:mm:ss";
                    date[1] = "d-MMM-yyyy HH:mm:ss";
                    date[2] = "dd-MMM-yy HH:mm:ss";
                    date[3] = "dd-MMM-yyyy HH:mm:ss";
                    date[4] = "d-MMM-yy H:mm:ss";
                    date[5] = "d-MMM-yyyy H:mm:ss";
                    date[6] = "dd-MMM-yy H:mm:ss";
                    date[7] = "dd-MMM-yy H:mm:ss";
                    date[8] = "d-MMM-yy hh:mm:ss tt";
                    date[9] = "d-MMM-yyyy hh:mm:ss tt";
                    // Records follow in blocks of four fields (title, date, description, status)
                    // from index 14; for example, with RecordCount 3 the blocks are 14–17, 18–21
                    // and 22–25.
                    for (int i = 0; i < RecordCount; i++)
                    {
                        try
                        {
                            // When field 12 is not 2, the loop reads nothing and no records are
                            // added.
                            if (count == 2)
                            {
                                MacroEventsModel macroEventsmodel = new MacroEventsModel();
                                macroEventsmodel.TITLE = data[startindex++];
                                DateTime dt;
                                // A date matching none of the patterns leaves EVENT_DT at the
                                // model's default.
                                if (DateTime.TryParseExact(data[startindex++], date, null, DateTimeStyles.None, out dt))
                                {
                                    macroEventsmodel.EVENT_DT = dt;
                                }
                                macroEventsmodel.DESCRIPTION = data[startindex++];
                                // Status "y" in any case becomes "Completed"; any other value
                                // becomes "Not Completed".
                                macroEventsmodel.STATUS = StringLibrary.Parse(data[startindex++].ToLower()) == "y" ? "Completed" : "Not Completed";
                                MacroEventsController.Reference.AddRecord(macroEventsmodel);
                            }
                            LastSucessfullIndex = startindex;
                        }
                        catch (Exception ex)
                        {
                            // Failures are per record: the exception is logged below and the loop
                            // goes on to the next record.
                            if (length < LastSucessfullIndex)
                            {
                                startindex = LastSucessfullIndex + 4;
                            }
                            Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
                        }
                    }
                    // This packet's record count is added whether or not each record parsed, so
                    // the total still reaches the header's count when single records fail.
                    LastSucessfullSequenceNo += StringLibrary.Parse(data[9]);
                }
                else
                {
                    LastSucessfullSequenceNo += StringLibrary.Parse(data[9]);
                    // An empty version is replaced by the controller's MaxVersion, so the removal
                    // and sequence update below use that value.
                    data[13] = MacroEventsController.Reference.getMacrodata.MaxVersion;
                }
                if (count == 2)
                {
                    // The download counts as complete only when the records summed over all
                    // packets equal the total; for example, packets of 50, 50 and 20 with a total
                    // of 120 complete on the third.
                    if (LastSucessfullSequenceNo == totalCount)
                    {
                        LastSucessfullSequenceNo = 0;
                        // The completion work runs on the control's dispatcher because it touches
                        // the grid and the no-data text.
                        Dispatcher.Invoke(new Action(() =>
                        {
                            if (IsMacroReconnect)
                            {
                                // Dates are cut to midnight, so only calendar days are compared; a
                                // start day on or after the exchange day clears the flag and
                                // refreshes with the current range.
                                if (new DateTime(startDateLocal.Year, startDateLocal.Month, startDateLocal.Day, 0, 0, 0) >= new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day, 0, 0, 0))
                                {
                                    IsMacroReconnect = false;
                                    SendMacroConROrdRequest();
                                }
                            }
                            if (IsMacroReconnect)
                            {
                                // Reached only when the start day is before the exchange day; the
                                // start date then moves to the exchange time before the refresh.
                                if (new DateTime(startDateLocal.Year, startDateLocal.Month, startDateLocal.Day, 0, 0, 0) <= new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day, 0, 0, 0))
                                {
                                    IsMacroReconnect = false;
                                    startDateLocal = Constants.ExchangeTime;
                                    SendMacroConROrdRequest();
                                }
                            }
                            // One of the two date comparisons above always holds, so
                            // IsMacroReconnect is false here and this call runs on every completed
                            // download.
                            if (!IsMacroReconnect)
                            {
                                MacroEventsController.Reference.SetMacroEvents(Constants.ExchangeTime, Constants.ExchangeTime);
                            }
                            // The version in field 13 is removed from the stored data, then passed
                            // to UpdateDataToSharedFile, and the no-data text is updated.
                            bool value = MacroEventsController.Reference.getMacrodata.Remove(data[13]);
                            UpdateDataToSharedFile(data[13]);
                            UpdateStatusText();
                        }));
                        // The smart-search callback, if attached, runs on the thread that called
                        // UpdateData after the dispatcher work has finished.
                        if (UpdateInSmartSearch != null)
                        {
                            UpdateInSmartSearch("Smart_Search_SwitchCase_News_Event");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        private void SendMacroConROrdRequest()
        {
            try
            {
                // The refresh runs through Dispatcher.Invoke; when called from UpdateData it is
                // already on the dispatcher thread, so it runs straight away.
                Dispatcher.Invoke(new Action(RefreshMacroEvents));
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        private void UpdateDataToSharedFile(string value)
        {
            try
            {
                // The sequence number is stored only when MaxVersion is null or "EXTERNAL"; any
                // other value, including an empty string, returns without change.
                if (MacroEventsController.Reference.getMacrodata.MaxVersion != null)
                {
                    if (MacroEventsController.Reference.getMacrodata.MaxVersion != "EXTERNAL")
                    {
                        return;
                    }
                }
                MacroEventsController.Reference.getMacrodata.updateSequenceNumber(value);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        private void RefreshMacroEvents()
        {
            DateTime startDate, endDate;
            startDate = endDate = CConstants.DefaultDate;
            // The range is recomputed from the combo box, as in PopulateData.
            GetDateRange((Events)cbxMacroEvents.SelectedItem, out startDate, out endDate);
            MacroEventsModel focusedModel = gridControlMacroEvents.GetRow(gridControlMacroEvents.View.FocusedRowHandle) as MacroEventsModel;
            // The focused event is passed along and is null when the focused row is not a
            // MacroEventsModel; the sort is sent as 0 with no column, even if a header sort is
            // active in gridSortInfoNews.
            MacroEventsController.Reference.FilterRecords(startDate, endDate, focusedModel, 0, null);
            UpdateCollectionViewSource();
        }
    }
}
