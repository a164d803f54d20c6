/*
 * Shows a list of schemes in a DevExpress grid bound to a BindingList of MFTick rows, styles the
 * rows from user settings, and turns mouse and key input into events for the hosting window. Rows
 * enter through AddSchemesInWatchWindow, which callers and both LoadSchemeList overloads feed with
 * MarketWatchItem lists. UpdateScrips swaps in fresh ticks on the dispatcher, and
 * RemoveSelectedScheme, RemoveAllSchemes and SaveSchemeList read from or change the same list.
 * SaveSchemeList and LoadSchemeList round-trip the list as comma-separated text or as
 * DataContractSerializer XML plus a grid layout file. Key and Caption are shared by the add,
 * remove and save events and by the file dialogs.
 */
namespace Pelralix.TradeTiger.MFMarketWatch
{
    using DevExpress.Xpf.Grid;
    using DevExpress.XtraPrinting;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for MFMarketWatchControl.xaml
    /// </summary>
    public partial class MFMarketWatchControl : UserControl
    {
        /// <summary>
        /// Signature for GotFocusonScrip, which the right-button branch of gridControl1_MouseUp
        /// raises with the row's details and the original mouse arguments.
        /// </summary>
        public delegate void MouseUpOnMFMarketWatchHandler(object sender, MFMarketDepthEventArgs e, MouseButtonEventArgs mouseEventArgs);

        /// <summary>
        /// Signature for GotFocusonMFWatch, which CallMkData raises for both left clicks and double
        /// clicks.
        /// </summary>
        public delegate void MouseUpOnMFMWatchHandler(object sender, MFMarketDepthEventArgs e, MouseButtonEventArgs mouseEventArgs);

        public delegate void MouseDownMFMarketWatchHandler(object sender, MouseEventArgs mouseEventArgs);

        public delegate void OnGotFocusMFMarketWatchHandler(object sender, EventArgs e);

        public delegate void OnSingleScripAddedHanlder(object sender, string exchName, string scripCode);

        /// <summary>
        /// Signature for OnMultipleScripAdded, which AddSchemesInWatchWindow raises with Key and
        /// the full incoming list.
        /// </summary>
        public delegate void OnMultipleScripAddedHanlder(object sender, string mktName, List<MarketWatchItem> MFMarketWatchItems);

        /// <summary>
        /// Signature for OnSingleScripRemoved, which RemoveSelectedScheme raises with Key and the
        /// text of the focused row's C and D cells.
        /// </summary>
        public delegate void OnSingleScripRemovedHanlder(object sender, string mktName, string exchName, string scripCode);

        /// <summary>
        /// Signature for OnMultipleScripRemoved, which RemoveAllSchemes raises with Key and a
        /// snapshot of the rows it cleared.
        /// </summary>
        public delegate void OnMultipleScripRemovedHanlder(object sender, string mktName, List<MarketWatchItem> MFMarketWatchItems);

        public delegate void OnAddToUserDefinedHandler(string fileName);

        public delegate void OnAddInMFMarketWatchHandler(List<MarketWatchItem> items, string caption);

        public delegate void OnKeyPressedOnMFMarketWatchHandler(MarketWatchItem mktItem);

        /// <summary>
        /// Signature for OnShemeListSaved, which the dialog overload of SaveSchemeList raises with
        /// Key and the Caption taken from the chosen file name.
        /// </summary>
        public delegate void OnShemeListSavedHanlder(string mfName, string caption);

        /// <summary>
        /// Signature for EnableDisableMenu, raised after a Delete key press with false when the
        /// grid has no visible rows left and true otherwise.
        /// </summary>
        public delegate void EnableDisableOnMFMarketWatch(bool isEnable);

        /// <summary>
        /// Holds every row the grid shows. Rows are added and replaced here, and removed here or
        /// through the grid's DeleteRow. AddSchemesInWatchWindow and the wheel handler use
        /// positions in this list directly as grid row handles.
        /// </summary>
        private BindingList<MFTick> bindingList = new BindingList<MFTick>();
        /// <summary>
        /// Backing field for Key. It is passed as the market name to the add, remove and save
        /// events.
        /// </summary>
        private string mfName;
        /// <summary>
        /// Backing field for Caption. The save dialogs use it as the default file name, and a
        /// successful dialog save replaces it.
        /// </summary>
        private string caption;
        /// <summary>
        /// Rebuilt from scratch on each call to SetGridAppearanceSettings and then assigned to
        /// gridView1.
        /// </summary>
        private Style RowStyle;
        /// <summary>
        /// Each private delegate field below backs one public event whose add and remove accessors
        /// combine into it. Every raise site checks the field for null first, so with no
        /// subscribers nothing happens.
        /// </summary>
        private MouseUpOnMFMarketWatchHandler OnMouseUpOnMFMarketWatchHandler;
        private MouseUpOnMFMWatchHandler OnMouseUpOnMFMWatchHandler;
        private MouseDownMFMarketWatchHandler OnMouseDownOnMFMarketWatchHandler;
        private OnGotFocusMFMarketWatchHandler onGotFocusMFMarketWatchHandler;
        private OnSingleScripAddedHanlder onSingleScripAddedHanlder;
        private OnMultipleScripAddedHanlder onMultipleScripAddedHanlder;
        private OnSingleScripRemovedHanlder onSingleScripRemovedHanlder;
        private OnMultipleScripRemovedHanlder onMultipleScripRemovedHanlder;
        private OnAddToUserDefinedHandler onAddToUserDefinedHandler;
        private OnAddInMFMarketWatchHandler onAddInMFMarketWatchHandler;
        private OnKeyPressedOnMFMarketWatchHandler onKeyPressedOnMFMarketWatchHandler;
        private OnShemeListSavedHanlder onSchemeListSavedHanlder;
        private EnableDisableOnMFMarketWatch onEnableDisableOnMFMarketWatch;		

        /// <summary>
        /// Initializes a new instance of the <see cref="MFMarketWatchControl"/> class.
        /// </summary>
        public MFMarketWatchControl()
        {
            // The grid fields used in the next lines are set only once InitializeComponent has
            // run, so it must come first.
            this.InitializeComponent();
            // BindingList raises list-change notifications, so inserts, replacements and clears on
            // bindingList appear in the grid without rebinding.
            this.gridControl1.ItemsSource = this.bindingList;
            this.gridControl1.MouseUp += new MouseButtonEventHandler(this.gridControl1_MouseUp);
            this.gridControl1.MouseDoubleClick += new MouseButtonEventHandler(this.gridControl1_MouseDoubleClick);
            this.gridView1.ShowIndicator = false;
            this.gridView1.ShowGroupPanel = false;
            // The same method is public and can be called again later to rebuild the row style
            // from the current user settings.
            this.SetGridAppearanceSettings();
            // The wheel is caught in the preview phase so that it moves the focused row, as
            // gridControl1_PreviewMouseWheel computes.
            this.gridControl1.PreviewMouseWheel += new MouseWheelEventHandler(this.gridControl1_PreviewMouseWheel);
            // Hooked on the whole control rather than the grid, so Delete is seen whichever child
            // element has keyboard focus.
            this.PreviewKeyDown += new KeyEventHandler(this.MFMarketWatchControl_PreviewKeyDown);
        }

        /// <summary>
        /// Gets or sets the mf name.
        /// </summary>
        /// <value>The name of the mf.</value>
        public string Key
        {
            get
            {
                return this.mfName;
            }
            set
            {
                // A plain store with no event. Events raised afterwards carry the new value.
                this.mfName = value;
            }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                // Setting this does not rename any saved file. SaveSchemeList overwrites it after
                // a successful dialog save.
                this.caption = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is horizontal line visible.
        /// </summary>
        /// <value><c>true</c> if this instance is horizontal line visible; otherwise, <c>false</c>.</value>
        public bool IsHorizontalLineVisible
        {
            get
            {
                return this.gridView1.ShowHorizontalLines;
            }

            set
            {
                // Same effect as SetHorizontalLineVisible, but without its exception reporting.
                // SetGridAppearanceSettings later resets this value from user settings.
                this.gridView1.ShowHorizontalLines = value;
            }
        }

        /// <summary>
        /// Event on mouse up
        /// </summary>
        public event MouseUpOnMFMarketWatchHandler GotFocusonScrip
        {
            // Raised from the right-button branch of gridControl1_MouseUp, after the clicked row
            // has been focused.
            add
            {
                this.OnMouseUpOnMFMarketWatchHandler += value;
            }

            remove
            {
                this.OnMouseUpOnMFMarketWatchHandler -= value;
            }
        }

        /// <summary>
        /// Event on mouse up
        /// </summary>
        public event MouseUpOnMFMWatchHandler GotFocusonMFWatch
        {
            // Raised through CallMkData for left mouse-ups and for double-clicks on grid cells.
            add
            {
                this.OnMouseUpOnMFMWatchHandler += value;
            }

            remove
            {
                this.OnMouseUpOnMFMWatchHandler -= value;
            }
        }

        /// <summary>
        /// Event on mouse down
        /// </summary>
        public event MouseDownMFMarketWatchHandler OnMouseDownOnMFMarketWatch
        {
            add
            {
                this.OnMouseDownOnMFMarketWatchHandler += value;
            }

            remove
            {
                this.OnMouseDownOnMFMarketWatchHandler -= value;
            }
        }

        /// <summary>
        /// Event on on got focus
        /// </summary>
        public event OnGotFocusMFMarketWatchHandler OnGotFocus
        {
            add
            {
                this.onGotFocusMFMarketWatchHandler += value;
            }

            remove
            {
                this.onGotFocusMFMarketWatchHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when [on single scrip added].
        /// </summary>
        public event OnSingleScripAddedHanlder OnSingleScripAdded
        {
            add
            {
                this.onSingleScripAddedHanlder += value;
            }

            remove
            {
                this.onSingleScripAddedHanlder -= value;
            }
        }

        /// <summary>
        /// Occurs when [on multiple scrip added].
        /// </summary>
        public event OnMultipleScripAddedHanlder OnMultipleScripAdded
        {
            add
            {
                this.onMultipleScripAddedHanlder += value;
            }

            remove
            {
                this.onMultipleScripAddedHanlder -= value;
            }
        }

        /// <summary>
        /// Occurs when [on single scrip removed].
        /// </summary>
        public event OnSingleScripRemovedHanlder OnSingleScripRemoved
        {
            add
            {
                this.onSingleScripRemovedHanlder += value;
            }

            remove
            {
                this.onSingleScripRemovedHanlder -= value;
            }
        }

        /// <summary>
        /// Occurs when [on multiple scrip removed].
        /// </summary>
        public event OnMultipleScripRemovedHanlder OnMultipleScripRemoved
        {
            add
            {
                this.onMultipleScripRemovedHanlder += value;
            }

            remove
            {
                this.onMultipleScripRemovedHanlder -= value;
            }
        }

        /// <summary>
        /// Occurs when [on add to user defined].
        /// </summary>
        public event OnAddToUserDefinedHandler OnAddToUserDefined
        {
            add
            {
                this.onAddToUserDefinedHandler += value;
            }

            remove
            {
                this.onAddToUserDefinedHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when [on add in MF market watch].
        /// </summary>
        public event OnAddInMFMarketWatchHandler OnAddInMFMarketWatch
        {
            add
            {
                this.onAddInMFMarketWatchHandler += value;
            }

            remove
            {
                this.onAddInMFMarketWatchHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when [on key pressed on market watch].
        /// </summary>
        public event OnKeyPressedOnMFMarketWatchHandler OnKeyPressedOnMFMarketWatch
        {
            add
            {
                this.onKeyPressedOnMFMarketWatchHandler += value;
            }

            remove
            {
                this.onKeyPressedOnMFMarketWatchHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when [on scheme list saved].
        /// </summary>
        public event OnShemeListSavedHanlder OnShemeListSaved
        {
            add
            {
                this.onSchemeListSavedHanlder += value;
            }

            remove
            {
                this.onSchemeListSavedHanlder -= value;
            }
        }

        /// <summary>
        /// Occurs when [enable disable on MF market watch].
        /// </summary>
        public event EnableDisableOnMFMarketWatch EnableDisableMenu
        {
            add
            {
                this.onEnableDisableOnMFMarketWatch += value;
            }

            remove
            {
                this.onEnableDisableOnMFMarketWatch -= value;
            }
        }

        /// <summary>
        /// Sets the grid look.
        /// </summary>
        public void SetGridAppearanceSettings()
        {
            // Any failure, including FindResource not finding the cell template, is reported
            // through CatchException. If it happens before the style is assigned, the grid keeps
            // its previous row style.
            try
            {
                // WPF seals a style once it is in use, so each call builds a new Style instead of
                // editing the previous one.
                RowStyle = new Style(typeof(RowControl));
                // This trigger overrides the base setters for the focused row, giving it the
                // selection colours from SetGridView.
                Trigger trigger = new Trigger();
                trigger.Property = DataViewBase.IsFocusedRowProperty;
                trigger.Value = true;
                trigger.Setters.Add(new Setter { Property = Border.BackgroundProperty, Value = SetGridView.SelectionRowBackground() });
                trigger.Setters.Add(new Setter { Property = TextBlock.ForegroundProperty, Value = SetGridView.SelectionRowForeground() });
                RowStyle.Triggers.Add(trigger);
                // The System.Drawing colours in user settings are copied channel by channel into
                // WPF Color values.
                RowStyle.Setters.Add(new Setter { Property = Border.BackgroundProperty, Value = new SolidColorBrush(Color.FromArgb(Constants.UserSettings.BackgroundColor.A, Constants.UserSettings.BackgroundColor.R, Constants.UserSettings.BackgroundColor.G, Constants.UserSettings.BackgroundColor.B)) });
                RowStyle.Setters.Add(new Setter { Property = TextBlock.ForegroundProperty, Value = new SolidColorBrush(Color.FromArgb(Constants.UserSettings.TextColor.A, Constants.UserSettings.TextColor.R, Constants.UserSettings.TextColor.G, Constants.UserSettings.TextColor.B)) });
                RowStyle.Setters.Add(new Setter { Property = TextBlock.FontSizeProperty, Value = Convert.ToDouble(Constants.UserSettings.TextFont.Size) });
                RowStyle.Setters.Add(new Setter { Property = TextBlock.FontFamilyProperty, Value = new FontFamily(Constants.UserSettings.TextFont.FontFamily.Name) });
                // The resulting weight and style are: Bold and Italic gives Bold, Italic. Bold
                // alone gives Bold, Normal. Italic alone gives Normal, Italic. Neither, with Style
                // equal to Regular, gives Normal, Normal. For a font that is neither bold nor
                // italic but not Regular, for example Underline only, no weight or style setter is
                // added and the TextBlock defaults apply.
                if (Constants.UserSettings.TextFont.Bold)
                {
                    if (Constants.UserSettings.TextFont.Italic)
                    {
                        RowStyle.Setters.Add(new Setter { Property = TextBlock.FontWeightProperty, Value = FontWeights.Bold });
                        RowStyle.Setters.Add(new Setter { Property = TextBlock.FontStyleProperty, Value = FontStyles.Italic });
                    }
                    else
                    {
                        RowStyle.Setters.Add(new Setter { Property = TextBlock.FontWeightProperty, Value = FontWeights.Bold });
                        RowStyle.Setters.Add(new Setter { Property = TextBlock.FontStyleProperty, Value = FontStyles.Normal });
                    }
                }
                else if (Constants.UserSettings.TextFont.Italic)
                {
                    RowStyle.Setters.Add(new Setter { Property = TextBlock.FontStyleProperty, Value = FontStyles.Italic });
                    if (Constants.UserSettings.TextFont.Bold)
                    {
                        RowStyle.Setters.Add(new Setter { Property = TextBlock.FontWeightProperty, Value = FontWeights.Bold });
                    }
                    else
                    {
                        RowStyle.Setters.Add(new Setter { Property = TextBlock.FontWeightProperty, Value = FontWeights.Normal });
                    }
                }
                else if (Constants.UserSettings.TextFont.Style == System.Drawing.FontStyle.Regular)
                {
                    RowStyle.Setters.Add(new Setter { Property = TextBlock.FontWeightProperty, Value = FontWeights.Normal });
                    RowStyle.Setters.Add(new Setter { Property = TextBlock.FontStyleProperty, Value = FontStyles.Normal });
                }

                this.gridView1.RowStyle = null;
                this.gridView1.RowStyle = RowStyle;
                // Taken from user settings on every call, so it overwrites any value set earlier
                // through IsHorizontalLineVisible or SetHorizontalLineVisible.
                this.gridView1.ShowHorizontalLines = Constants.UserSettings.GridHorzLines;
                E.DisplayTemplate = F.DisplayTemplate = G.DisplayTemplate = H.DisplayTemplate = null;
                // Columns E, F, G and H share one cell template, looked up by key from
                // gridControl1 upward through the resource tree. If the resource is not a
                // ControlTemplate, the 'as' cast yields null and the columns get no template.
                E.DisplayTemplate = F.DisplayTemplate = G.DisplayTemplate = H.DisplayTemplate = this.gridControl1.FindResource("MFMarketWatchGridCellTemplate") as ControlTemplate;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CatchException(this, ex.ToString());
            }
        }		

        /// <summary>
        /// Mfs the market watch control_ preview key down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void MFMarketWatchControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Delete is acted on, and e.Handled is left false, so the key keeps routing to
            // the grid.
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                this.RemoveSelectedScheme();
                // EnableDisableMenu is raised even when no row was focused and nothing was
                // removed, so it always reflects the current visible row count.
                if (this.onEnableDisableOnMFMarketWatch != null)
                {
                    if (this.gridControl1.VisibleRowCount == 0)
                    {
                        this.onEnableDisableOnMFMarketWatch(false);
                    }
                    else
                    {
                        this.onEnableDisableOnMFMarketWatch(true);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the PreviewMouseWheel event of the gridControl1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseWheelEventArgs"/> instance containing the event data.</param>
        private void gridControl1_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // Converts the wheel delta to a row count using the system lines-per-notch
                // setting. Integer division truncates. With 3 lines, one notch (Delta 120) gives 3
                // rows and Delta 40 gives 1 row. Delta 30 gives 90 / 120, which is 0, so focus
                // does not move.
                var val = (e.Delta * SystemParameters.WheelScrollLines) / 120;
                if (e.Delta > 0)
                {
                    // Wheel up moves focus toward row 0. With focus at 5 and val 3, the new handle
                    // is 2. With focus at 2 it would be -1, so it is clamped to 0.
                    if (this.gridView1.FocusedRowHandle - val > 0)
                    {
                        this.gridView1.FocusedRowHandle = this.gridView1.FocusedRowHandle - val;
                    }
                    else
                    {
                        this.gridView1.FocusedRowHandle = 0;
                    }
                }
                else
                {
                    // Wheel down gives a negative val, which is flipped to positive before moving
                    // focus toward the end of the list.
                    val = val * -1;
                    // Clamped to the last list position. With Count 10: from 5 with val 3 the
                    // handle becomes 8. From 7, 10 is not below 9, so the handle becomes 9. An
                    // empty list yields -1.
                    if (this.gridView1.FocusedRowHandle + val < this.bindingList.Count - 1)
                    {
                        this.gridView1.FocusedRowHandle = this.gridView1.FocusedRowHandle + val;
                    }
                    else
                    {
                        this.gridView1.FocusedRowHandle = this.bindingList.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CatchException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles the MouseUp event of the gridControl1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void gridControl1_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Keyboard focus is read before the host is notified and again after CallMkData,
            // around any focus change the host's handlers make.
            bool focus = this.gridControl1.IsKeyboardFocusWithin;
            bool IsShiftKeyPressed;
            string scrip = string.Empty;
            string exchTypeName = string.Empty;
            // A left click reports through CallMkData with the double-click flag false. A right
            // click first selects and focuses the row under the pointer, then raises
            // GotFocusonScrip. It raises it even when no row was hit, in which case both
            // strings are empty.
            if (e.ChangedButton == MouseButton.Left)
            {
                // Reads the live keyboard state through the WinForms static ModifierKeys, not from
                // the event. The flag is set by Control and is passed into CallMkData's
                // IsControlKeyPressed position.
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)
                {
                    IsShiftKeyPressed = true;
                }
                else
                {
                    IsShiftKeyPressed = false;
                }

                // Uses the focused row, not the row under the pointer. A left click outside any
                // row therefore reports whichever row was already focused, and nothing is raised
                // when no row is focused.
                if (this.gridView1.FocusedRowHandle >= 0)
                {
                    scrip = Constants.SCRIPS;
                    // The scrip argument is always Constants.SCRIPS here. The row is identified by
                    // the text of its C cell.
                    exchTypeName = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.C).ToString();
                    this.CallMkData(scrip, exchTypeName, IsShiftKeyPressed, false, false, e);
                    focus = this.gridControl1.IsKeyboardFocusWithin;
                }
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                // A right click resolves the row from the pointer position and focuses it before
                // raising the event. Handlers that read the focused row, as FetchMarketWatchItem
                // does, then see the clicked row.
                int rowHandle = this.gridView1.GetRowHandleByMouseEventArgs(e);
                if (rowHandle >= 0)
                {
                    scrip = Constants.SCRIPS;
                    exchTypeName = this.gridControl1.GetCellValue(rowHandle, this.C).ToString();
                    this.gridView1.SelectRow(rowHandle);
                    this.gridView1.MoveFocusedRow(rowHandle);
                }

                if (this.OnMouseUpOnMFMarketWatchHandler != null)
                {
                    // All three flags are false for a right click, whatever modifier keys are
                    // held.
                    this.OnMouseUpOnMFMarketWatchHandler(this, new MFMarketDepthEventArgs(scrip, exchTypeName, false, false, false), e);
                }
            }
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the gridControl1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void gridControl1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            bool IsControlKeyPressed = false;
            bool IsShiftKeyPressed = false;

            // A double-click inside a column header whose caption matches one of these four
            // constants is ignored and raises nothing.
            if (((DependencyObject)e.OriginalSource).FindParent<GridColumnHeader>().Content.ToString().Equals(Constants.SYMBOL)
              || ((DependencyObject)e.OriginalSource).FindParent<GridColumnHeader>().Content.ToString().Equals(Constants.ScripStatus)
              || ((DependencyObject)e.OriginalSource).FindParent<GridColumnHeader>().Content.ToString().Equals(Constants.EXCHANGETIME)
              || ((DependencyObject)e.OriginalSource).FindParent<GridColumnHeader>().Content.ToString().Equals(Constants.FUTURERETURN))
            {
                return;
            }

            // Compares the full modifier set for equality. Shift+Control sets both flags, Shift
            // alone sets shift, and Control alone sets control. Any other combination, such as
            // Shift+Alt or Control+Alt, leaves both flags false.
            if (System.Windows.Forms.Control.ModifierKeys == (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control))
            {
                IsShiftKeyPressed = true;
                IsControlKeyPressed = true;
            }
            else if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
            {
                IsShiftKeyPressed = true;
            }
            else if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
            {
                IsControlKeyPressed = true;
            }
            else
            {
                IsControlKeyPressed = false;
            }

            if (this.gridView1.FocusedRowHandle >= 0)
            {
                string scrip = Constants.SCRIPS;
                string exchTypeName = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.C).ToString();
                // Passes a new left-button args object with timestamp 0 instead of the
                // double-click's own args. Handlers therefore always see a left button, with the
                // double-click flag set to true.
                this.CallMkData(scrip, exchTypeName, IsControlKeyPressed, IsShiftKeyPressed, true, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
                var focus = this.gridControl1.IsKeyboardFocusWithin;
            }
        }		

        /// <summary>
        /// Updates the schemes in watch window.
        /// </summary>
        /// <param name="e">The <see cref="MFTick"/> instance containing the event data.</param>
        public void UpdateScrips(MFTick e)
        {
            // The lookup runs on the caller's thread, and only the first row with a matching
            // ExchTypeName is considered. A tick for a scheme that is not listed is dropped.
            MFTick scrip = this.bindingList.FirstOrDefault(d => d.ExchTypeName == e.ExchTypeName);
            if (scrip != null)
            {
                var index = this.bindingList.IndexOf(scrip);
                // The whole MFTick is replaced on the UI thread. BindingList's indexer raises an
                // item-changed notification for that position, so the grid redraws that row.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { this.bindingList[index] = e; });
            }
        }

        /// <summary>
        /// Adds the schemes in watch window.
        /// </summary>
        /// <param name="mktItems">The MKT items.</param>
        public void AddSchemesInWatchWindow(List<MarketWatchItem> mktItems)
        {
            // New rows go directly after the focused row. If focus is at list index 2 and three
            // new items arrive, they land at 3, 4 and 5. A skipped duplicate does not consume a
            // slot.
            int index = this.gridControl1.GetListIndexByRowHandle(this.gridView1.FocusedRowHandle);
            if (index < 0)
            {
                // Any negative index becomes -1, so the pre-increment below inserts the first new
                // row at position 0.
                index = -1;
            }

            MFTick scrip;
            int itemIndex;

            foreach (var mktItem in mktItems)
            {
                // The first item whose ExchangeName is not Constants.SCRIPS ends the whole call. Items
                // before it stay inserted, but no added event is raised and focus does not move.
                if (mktItem.ExchangeName != Constants.SCRIPS)
                {
                    return;
                }

                // The duplicate check compares the incoming ScripCode with the stored
                // ExchTypeName. A scheme already listed is skipped and index does not advance, so
                // new items keep their relative order. The mapping is ScripCode to ExchTypeName,
                // ExchangeCode to Description and ExchTypeName to SchemeName, and SaveSchemeList
                // reverses it exactly.
                scrip = this.bindingList.FirstOrDefault(d => d.ExchTypeName == mktItem.ScripCode);

                if (scrip == null)
                {
                    this.bindingList.Insert(++index, new MFTick
                    {
                        ExchTypeName = mktItem.ScripCode,
                        Description = mktItem.ExchangeCode,
                        SchemeName = mktItem.ScripName
                    });
                }
            }

            // Focus goes to the row for the last incoming item, found after all inserts. If that
            // item was a duplicate, its existing row is focused. An empty mktItems throws
            // ArgumentOutOfRangeException here before any event; the LoadSchemeList overloads
            // catch and report it.
            scrip = this.bindingList.FirstOrDefault(d => d.ExchTypeName == mktItems[mktItems.Count - 1].ScripCode);
            if (this.onMultipleScripAddedHanlder != null)
            {
                // The event carries the complete incoming list, including items skipped as
                // duplicates.
                this.onMultipleScripAddedHanlder(this, this.Key, mktItems);
            }

            // The list position is used directly as the grid row handle for selection and focus.
            itemIndex = this.bindingList.IndexOf(scrip);
            if (itemIndex >= 0)
            {
                this.gridView1.SelectRow(itemIndex);
                this.gridView1.MoveFocusedRow(itemIndex);
            }
        }

        /// <summary>
        /// Saves the scheme list.
        /// </summary>
        /// <returns>Name of the saved file</returns>
        public string SaveSchemeList()
        {
            // Created outside the try so that its FileName is still available for the return value
            // after an exception.
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            try
            {
                // Creates the scheme-list folder if needed, so the dialog can open in it.
                DirectoryInfo directoryInfo = new DirectoryInfo(FoldersPath.Reference.MFScripListFolderPath);
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                saveFileDialog.Filter = Constants.LastUserDefinedFile;
                saveFileDialog.InitialDirectory = FoldersPath.Reference.MFScripListFolderPath;
                saveFileDialog.DefaultExt = Constants.CONST_STRING_TXT;
                // The current Caption is the suggested file name.
                saveFileDialog.FileName = this.Caption;

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.SaveSchemeList(saveFileDialog.FileName);

                    // The Caption becomes the chosen file name without folder or extension. For
                    // example, choosing Growth.txt sets Caption to Growth.
                    this.Caption = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);

                    if (this.onSchemeListSavedHanlder != null)
                    {
                        onSchemeListSavedHanlder(this.Key, this.Caption);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CatchException(this, ex.ToString());
            }

            // After a cancel, FileName still holds the value set from Caption, so the method
            // returns the Caption without any extension. For example, a Caption of List 1 returns
            // List 1.
            return Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
        }

        /// <summary>
        /// Saves the scheme list.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void SaveSchemeList(string fileName)
        {
            try
            {
                // The snapshot follows bindingList order, which can differ from the order of rows
                // on screen.
                var markerWatchList = this.bindingList.Select(a => new MarketWatchItem { ScripName = a.SchemeName, ExchangeName = Constants.SCRIPS, ScripCode = a.ExchTypeName, ExchangeCode = a.Description }).ToList();

                // The existence check looks in MFScripListFolderPath under the bare file name,
                // whatever folder fileName names. The write below goes to fileName itself.
                var pathFileAt = string.Concat(FoldersPath.Reference.MFScripListFolderPath, Constants.ForwardSlash, Path.GetFileName(fileName));
                var pathFileATNames = string.Concat(FoldersPath.Reference.MFScripListFolderPath, Constants.ForwardSlash, Path.GetFileName(fileName));

                // string.Contains is an ordinal, case-sensitive test over the whole path. A name
                // containing the UNTITLED constant anywhere is refused with a message box and
                // nothing is written.
                if (fileName.Contains(Constants.UNTITLED))
                {
                    CustomMessageBox.MessageBoxResult messageBoxshow = CustomMessageBox.Show(Constants.SCRIPS_LIST_CAN_NOT_BE_SAVED_IN_THIS_NAME, Constants.TiTle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);

                    return;
                }
                else if (File.Exists(pathFileAt) || File.Exists(pathFileATNames))
                {
                    // An existing file with this name in the scheme-list folder is never
                    // overwritten by this method; the user is told and nothing is written.
                    CustomMessageBox.MessageBoxResult messageBoxshow = CustomMessageBox.Show(Constants.USER_DEFINED_FILE_EXISTS, Constants.TiTle, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);

                    return;
                }

                // The extension decides the format. Files with the Constants.LastUserDefinedFile
                // extension are written as one line per scheme, ExchangeName then the separator then
                // ScripCode, and opened in append mode. LoadSchemeList splits each of these lines
                // on ',' and needs exactly two parts.
                if (Path.GetExtension(fileName) == Constants.LastUserDefinedFile)
                {
                    // The second argument opens the file in append mode, so existing lines in
                    // fileName are kept and the new lines follow them.
                    using (StreamWriter streamWriter = new StreamWriter(fileName, true))
                    {
                        markerWatchList.ForEach(e =>
                        {
                            streamWriter.WriteLine(string.Concat(e.ExchangeName, Constants.SPLITTING_CHARACTOR_, e.ScripCode));
                        });

                        streamWriter.Close();
                    }
                }
                else
                {
                    // FileMode.Create truncates any existing file before the XML list is written.
                    using (Stream fs = File.Open(fileName, FileMode.Create))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(List<MarketWatchItem>));
                        serializer.WriteObject(fs, markerWatchList);
                        // The grid layout goes to a sibling file whose extension is changed to
                        // Constants.PLAIN_TEXT. LoadSchemeList(string) derives the same sibling
                        // name to restore it, so both places must use the same constant.
                        fileName = Path.ChangeExtension(fileName, Constants.PLAIN_TEXT);
                        this.gridControl1.SaveLayoutToXml(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports only ex.Message, unlike the other handlers in this control, which pass
                // ex.ToString().
                GeneralEvents.Reference.CatchException(this, ex.Message);
            }
        }

        /// <summary>
        /// Loads the scheme list.
        /// </summary>
        public void LoadSchemeList()
        {
            StreamReader streamReader = null;
            try
            {
                // The dialog opens in the scheme-list folder, which is created first if it is
                // missing.
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                DirectoryInfo directoryInfo = new DirectoryInfo(FoldersPath.Reference.MFScripListFolderPath);
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                openFileDialog.InitialDirectory = FoldersPath.Reference.MFScripListFolderPath;
                openFileDialog.Filter = Constants.GetRelease;
                System.Windows.Forms.DialogResult result;
                List<MarketWatchItem> markerWatchList = new List<MarketWatchItem>();
                result = openFileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Uses the same extension test as SaveSchemeList to choose between the text
                    // and XML formats.
                    if (Path.GetExtension(openFileDialog.FileName) == Constants.LastUserDefinedFile)
                    {
                        streamReader = new StreamReader(openFileDialog.FileName);
                        string fileLine = string.Empty;
                        string[] splitedFileLine = null;
                        while (!streamReader.EndOfStream)
                        {
                            fileLine = streamReader.ReadLine();
                            if (fileLine == null || fileLine.Length == 0)
                            {
                                // A blank line ends reading. Items read before it are still added,
                                // and any lines after it are ignored.
                                break;
                            }

                            splitedFileLine = fileLine.Split(',');
                            if (splitedFileLine.Length != 2)
                            {
                                // A line with more or fewer than two parts abandons the whole
                                // load, including lines already read. For example, A,B followed by
                                // A,B,C adds nothing. The finally block closes the reader.
                                return;
                            }

                            // Items loaded from the text format carry only ExchangeName and ScripCode.
                            // ExchangeCode and ExchTypeName stay unset.
                            markerWatchList.Add(new MarketWatchItem { ExchangeName = splitedFileLine[0], ScripCode = splitedFileLine[1] });
                        }

                        streamReader.Close();
                        // A file with no usable lines gives an empty list, which makes
                        // AddSchemesInWatchWindow throw. The catch below reports it.
                        this.AddSchemesInWatchWindow(markerWatchList);
                    }
                    else
                    {
                        // Files in any other format go through the path overload, which also
                        // restores the saved grid layout.
                        this.LoadSchemeList(openFileDialog.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CatchException(this, ex.ToString());
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }
            }
        }

        /// <summary>
        /// Loads the scheme list.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void LoadSchemeList(string fileName)
        {
            StreamReader streamReader = null;
            FileStream fDes = null;
            try
            {
                List<MarketWatchItem> markerWatchList = new List<MarketWatchItem>();
                // The text branch parses exactly as the dialog overload does: a blank line stops
                // reading, and a line without exactly two comma-separated parts abandons the load.
                if (Path.GetExtension(fileName) == Constants.LastUserDefinedFile)
                {
                    streamReader = new StreamReader(fileName);
                    string fileLine = string.Empty;
                    string[] splitedFileLine = null;
                    while (!streamReader.EndOfStream)
                    {
                        fileLine = streamReader.ReadLine();
                        if (fileLine == null || fileLine.Length == 0)
                        {
                            break;
                        }

                        splitedFileLine = fileLine.Split(',');
                        if (splitedFileLine.Length != 2)
                        {
                            return;
                        }

                        markerWatchList.Add(new MarketWatchItem { ExchangeName = splitedFileLine[0], ScripCode = splitedFileLine[1] });
                    }

                    streamReader.Close();
                    this.AddSchemesInWatchWindow(markerWatchList);
                }
                else
                {
                    // The layout is restored before the rows are added. If the sibling layout file
                    // is missing, the current layout is kept.
                    string pathFileNameXML = Path.ChangeExtension(fileName, Constants.PLAIN_TEXT);
                    if (File.Exists(pathFileNameXML))
                    {
                        this.gridControl1.RestoreLayoutFromXml(pathFileNameXML);
                    }

                    fDes = File.Open(fileName, FileMode.Open, FileAccess.Read);
                    // Lists written by SaveSchemeList carry ExchangeName equal to Constants.SCRIPS
                    // on every item, so AddSchemesInWatchWindow accepts all of them.
                    List<MarketWatchItem> scrip = (List<MarketWatchItem>)new DataContractSerializer(typeof(List<MarketWatchItem>)).ReadObject(fDes);
                    this.AddSchemesInWatchWindow(scrip);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CatchException(this, ex.ToString());
            }
            finally
            {
                // Closes whichever stream was opened, including after the early return in the text
                // branch or after a deserialisation failure.
                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                if (fDes != null)
                {
                    fDes.Close();
                    fDes = null;
                }
            }
        }

        /// <summary>
        /// Restores the grid layout saved in the given file; without the file the layout stays as it is.
        /// </summary>
        public void LoadLayout(string fileName)
        {
            if (File.Exists(fileName))
            {
                this.gridControl1.RestoreLayoutFromXml(fileName);
            }
        }

        /// <summary>
        /// Removes from grid.
        /// </summary>        
        public void RemoveSelectedScheme()
        {
            // With no focused row nothing is removed and no event is raised.
            if (this.gridView1.FocusedRowHandle < 0)
            {
                return;
            }

            // Both cells are read before the row is deleted, and the event is raised while the row
            // is still in the grid.
            string mkName = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, C).ToString();
            string scripCode = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.D).ToString();

            if (this.onSingleScripRemovedHanlder != null)
            {
                this.onSingleScripRemovedHanlder(this, this.Key, mkName, scripCode);
            }

            // Deleting through the grid removes the record from the bound list as well.
            this.gridView1.DeleteRow(this.gridView1.FocusedRowHandle);
        }

        /// <summary>
        /// Removes from grid.
        /// </summary>
        public void RemoveAllSchemes()
        {
            // Answering No leaves the list untouched and raises no event.
            if (CustomMessageBox.Show(Constants.CLEAR_MARKET_WATCH_QUESTION, Constants.TiTle, CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Stop) == CustomMessageBox.MessageBoxResult.Yes)
            {
                // The snapshot is taken before Clear, because the list is empty afterwards. It
                // carries ExchangeName, ScripCode and ExchangeCode, but not the scheme name.
                var list = this.bindingList.Select(a => new MarketWatchItem { ExchangeName = Constants.SCRIPS, ScripCode = a.ExchTypeName, ExchangeCode = a.Description }).ToList();
                this.bindingList.Clear();
                if (this.onMultipleScripRemovedHanlder != null)
                {
                    // Raised after the clear, so handlers see an empty grid.
                    this.onMultipleScripRemovedHanlder(this, this.Key, list);
                }            
            }
        }

        /// <summary>
        /// Saves the data to file.
        /// </summary>
        public void SaveDataToFile()
        {
            // Creates the export folder if needed, so the dialog can open in it.
            DirectoryInfo directoryInfo = new DirectoryInfo(FoldersPath.Reference.ExportToExcelFolderPath);
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = Constants.EXCEL_FILES;
            saveFileDialog.InitialDirectory = FoldersPath.Reference.ExportToExcelFolderPath;
            // The default name is the export folder path, Caption, a hyphen and the exchange date,
            // joined with no separator added. It forms a proper path only if the folder path ends
            // with a separator.
            saveFileDialog.FileName = string.Concat(FoldersPath.Reference.ExportToExcelFolderPath, this.Caption, Constants.HyphenWithSpace, Constants.ExchangeTime.ToString(Constants.DATEFORMAT_yyyy_MM_d));

            saveFileDialog.DefaultExt = Constants.XLSX;
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A chosen name containing Constants.BackSlash after its first character is
                // exported as xlsx. Any other name is exported as xls, with the whole file name
                // used as the sheet name. There is no try here, so export errors reach the caller.
                if (saveFileDialog.FileName.IndexOf(Constants.BackSlash) > 0)
                {
                    this.gridView1.ExportToXlsx(saveFileDialog.FileName);
                }
                else
                {
                    this.gridView1.ExportToXls(saveFileDialog.FileName, new XlsExportOptions() { ExportHyperlinks = true, SheetName = saveFileDialog.FileName, TextExportMode = TextExportMode.Text });
                }
            }
        }

        /// <summary>
        /// Fetch Column Name List to filter in report window
        /// </summary>
        /// <returns></returns>
        public GridColumnCollection FetchColumnList()
        {
            // Returns the grid's own Columns collection, from which callers build a column list
            // for filtering.
            return this.gridControl1.Columns;
        }

        /// <summary>
        /// Set horizontal line visible/hide.
        /// </summary>        
        /// <param name="isVisible">IsVisible is true then show lines.
        /// IsVisible is false then hide lines.
        /// </param>
        public void SetHorizontalLineVisible(bool isVisible)
        {
            try
            {
                // Same effect as the IsHorizontalLineVisible setter, but any exception is reported
                // through CatchException.
                this.gridView1.ShowHorizontalLines = isVisible;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CatchException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Calls the mk data.
        /// </summary>
        /// <param name="MktName">Name of the MKT.</param>
        /// <param name="ExchTypeName">Name of the exch type.</param>
        /// <param name="IsControlKeyPressed">Whether the control key is pressed.</param>
        /// <param name="IsShiftKeyPressed">Whether the shift key is pressed.</param>
        /// <param name="IsDoubleClick">Whether the row was double clicked.</param>
        /// <param name="mouseEventArgs">The mouse event args.</param>
        private void CallMkData(string MktName, string ExchTypeName, bool IsControlKeyPressed, bool IsShiftKeyPressed, bool IsDoubleClick, MouseButtonEventArgs mouseEventArgs)
        {
            // Both the left-click and double-click paths end here and raise GotFocusonMFWatch. The
            // right-click path raises GotFocusonScrip instead.
            if (this.OnMouseUpOnMFMWatchHandler != null)
            {
                this.OnMouseUpOnMFMWatchHandler(this, new MFMarketDepthEventArgs(MktName, ExchTypeName, IsControlKeyPressed, IsShiftKeyPressed, IsDoubleClick), mouseEventArgs);
            }
        }

        /// <summary>
        /// Fetches the market watch item.
        /// </summary>
        /// <returns>Market watch item</returns>
        public MarketWatchItem FetchMarketWatchItem()
        {
            // Returns null when no row is focused, so callers must check for null.
            if (this.gridView1.FocusedRowHandle < 0)
            {
                return null;
            }

            // Only ScripCode is filled, from the focused row's C cell. Every other member keeps
            // its default value.
            MarketWatchItem markerWatchItem = new MarketWatchItem();
            string scripCode = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.C).ToString();
            markerWatchItem.ScripCode = scripCode;
            return markerWatchItem;
        }
    }
}
