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
        /// Holds the most recently constructed instance, which the static Refernce property
        /// returns.
        /// </summary>
        public static MacroEvents refernce;
        public bool IsMacroReconnect;
        private ICollectionView collectionViewSourceMacroEvents;
        private ICollectionView collectionViewSourceFilterMacroEvents;
        private GridSortInfo gridSortInfoNews;
        private int fontSize;
        private Style dataRowControlTemplate;
        private DateTime startDateLocal;
        private double LastSucessfullSequenceNo;
        private TableViewHitInfo hitInfo;
        /// <summary>
        /// The controller is created here only when none exists, so a panel built after
        /// DisposeMacroObject gets a fresh controller, and the view sorts newest events first until
        /// a column sort replaces it.
        /// </summary>
        public MacroEvents()
        {

            InitializeComponent();
            refernce = this;
            SetMacroGridAppearanceSettings();
            if (MacroEventsController.Reference == null)
            {
                new MacroEventsController();
            }
            SessionSettings.ApplyCulture(MacroEventsController.Reference);
            collectionViewSourceMacroEvents = CollectionViewSource.GetDefaultView(MacroEventsController.Reference.getMacrodata);
            collectionViewSourceMacroEvents.SortDescriptions.Add(new SortDescription("EVENT_DT", ListSortDirection.Descending));
            gridControlMacroEvents.DataContext = collectionViewSourceMacroEvents;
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
            if (!string.IsNullOrEmpty(cbxMacroEvents.SelectedItem.ToString()))
            {
                PopulateData((Events)(cbxMacroEvents.SelectedItem));
            }
        }

        /// <summary>
        /// Builds a new row style from the chosen font and colours each time it runs. The font size
        /// is kept as an integer, so 9.75 becomes 9.
        /// </summary>
        public void SetMacroGridAppearanceSettings()
        {
            try
            {
                fontSize = (Int32)(Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size);
                dataRowControlTemplate = new Style(typeof(RowControl));
                var hoverFocusTrigger = new Trigger();
                hoverFocusTrigger.Property = DataViewBase.IsFocusedRowProperty;
                hoverFocusTrigger.Value = true;
                hoverFocusTrigger.Setters.Add(new Setter(Border.BackgroundProperty, System.Windows.Media.Brushes.White));
                hoverFocusTrigger.Setters.Add(new Setter(TextBlock.ForegroundProperty, System.Windows.Media.Brushes.White));

                dataRowControlTemplate.Triggers.Add(hoverFocusTrigger);
                dataRowControlTemplate.Setters.Add(new Setter(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(@Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.A, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.R, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.G, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANBackgroundColor.B))));
                dataRowControlTemplate.Setters.Add(new Setter(TextBlock.ForegroundProperty, new SolidColorBrush(Color.FromArgb(@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.A, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.R, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.G, @Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextColor.B))));
                dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontSizeProperty, (Double)@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Size));
                dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontFamilyProperty, new System.Windows.Media.FontFamily(@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Name)));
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
                    if ((int)@Pelralix.TradeTiger.Global.UserSettings.Reference.ANTextFont.Style == 0)
                    {
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Normal));
                        dataRowControlTemplate.Setters.Add(new Setter(TextBlock.FontStyleProperty, FontStyles.Normal));
                    }
                }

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
                // Cleared before assignment so the grid applies the new style to rows that already
                // exist.
                tvMacroEvents.RowStyle = null;
                tvMacroEvents.RowStyle = dataRowControlTemplate;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }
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
        /// Shows the "No data available" text only while the grid has no visible rows.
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
        /// The date range comes from the combo box's current selection; the sort count and column
        /// go to the controller's filter.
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
        /// <summary>
        /// The grid is bound to the filtered list's default view; RefreshData makes it reread that
        /// list before the visible row count is checked.
        /// </summary>
        void UpdateCollectionViewSource()
        {
            collectionViewSourceFilterMacroEvents = CollectionViewSource.GetDefaultView(MacroEventsController.Reference.MacroEventBase);
            gridControlMacroEvents.DataContext = collectionViewSourceFilterMacroEvents;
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
        /// Resetting the counter drops any part of a batch counted so far, so the next batch is
        /// totalled from zero.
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
        /// <summary>
        /// On any failure both dates come back as the default date, which the caller's filter
        /// receives unchanged; an unknown event type also leaves them at that default.
        /// </summary>
        private void GetDateRange(Events events, out DateTime startDate, out DateTime endDate)
        {
            try
            {
                startDate = endDate = CConstants.DefaultDate;
                switch (events)
                {
                    case Events.TodaysEvents:
                        startDate = DateTime.Now.AddDays(-DateTime.Now.ConvertDateTimeFormat());
                        endDate = DateTime.Now.AddDays(-DateTime.Now.ConvertDateTimeFormat());
                        break;
                    case Events.NextWeekEvents:
                        startDate = DateTime.Now.AddDaysExpectWeekends(1);
                        endDate = DateTime.Now.AddDaysExpectWeekends(7);
                        break;
                    // The end date is five calendar days back, while the start counts seven days
                    // skipping weekends.
                    case Events.LastWeekEvents:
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
                startDate = endDate = CConstants.DefaultDate;
            }
        }

        /// <summary>
        /// A single left click on a header button sorts that column. A right click outside any
        /// column with a negative row handle is marked handled so nothing else acts on it.
        /// </summary>
        private void gridControlMacroEvents_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                hitInfo = tvMacroEvents.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (e.ChangedButton == MouseButton.Left)
                {
                    if (e.ClickCount == 1)
                    {
                        if (gridControlMacroEvents.VisibleRowCount <= 0)
                        {
                            return;
                        }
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
        /// <summary>
        /// Clicking the same column switches between ascending (sortcount 1) and descending
        /// (sortcount 2); a new column always starts ascending. Nothing happens while a grid filter
        /// is active and enabled.
        /// </summary>
        private void sortColumn(GridColumn column)
        {
            try
            {
                int sortcount = 0;
                if (column != null)
                {
                    if (!string.IsNullOrEmpty(gridControlMacroEvents.FilterString))
                    {
                        if (gridControlMacroEvents.IsFilterEnabled)
                            return;
                    }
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
                    PopulateData((Events)(cbxMacroEvents.SelectedItem), sortcount, gridSortInfoNews.FieldName);
                }

            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.PublishErrorLog(this, ex.GetFullException());
            }
        }

        /// <summary>
        /// Menu items are matched by their display text and hidden only on column header menus;
        /// other menus are left as they are.
        /// </summary>
        private void gcControlMacroEvents_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType != GridMenuType.Column)
                {
                    return;
                }
                for (int i = 0; i < e.Customizations.Count; i++)
                {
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
        /// The parameter is an index into the combo box, which lists the Events values in
        /// declaration order; setting it triggers the selection handler that refilters the grid. A
        /// non-numeric or out-of-range value is only logged.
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
    }
}
