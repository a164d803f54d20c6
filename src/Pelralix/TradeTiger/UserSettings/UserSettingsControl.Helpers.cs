using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelralix.TradeTiger.UserSettings
{
    /// <summary>
    /// Members the control's other members call: the
    /// colour conversions and pickers of the colour tabs, the market-watch preview's row style,
    /// the events the host attaches to, and the shortcut grid's helpers.
    /// </summary>
    public partial class UserSettingsControl
    {
        public delegate void OnRaisePBClientListHandler(object sender);
        public delegate void OnRaiseUpdateRschStockIdeaHandler();
        public delegate void OnTestResearchPopUpHanlder();
        public delegate void OnTestIgnitePopUpHanlder();

        private OnRaisePBClientListHandler ap;
        private OnRaiseUpdateRschStockIdeaHandler aq;
        private Action _onResearchUnsubscribe;

        /// <summary>
        /// Raised by the PB client list's update button with this control as its argument.
        /// </summary>
        public event OnRaisePBClientListHandler OnRaisePBClientList
        {
            add { ap += value; }
            remove { ap -= value; }
        }

        /// <summary>
        /// Raised by the update-fundamentals button (the research stock ideas' data).
        /// </summary>
        public event OnRaiseUpdateRschStockIdeaHandler OnRaiseUpdateRschStockIdea
        {
            add { aq += value; }
            remove { aq -= value; }
        }

        public event OnTestResearchPopUpHanlder OnTestResearchPopUp;

        public event OnTestIgnitePopUpHanlder OnTestIgnitePopUp;

        /// <summary>
        /// The dynamic report's up and down colours as this control holds them while the tab is
        /// edited.
        /// </summary>
        public System.Drawing.Color DynamicUpColor { get; set; }

        public System.Drawing.Color DynamicDownColor { get; set; }

        private ShortCuts shortCuts;

        private ShortCuts editingShortCut;

        /// <summary>
        /// The client-selection shortcut a TL or branch user gets (AddRemoveClientSelection).
        /// </summary>
        private ShortCuts at;

        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            if (OnTestResearchPopUp != null)
            {
                OnTestResearchPopUp();
            }
        }

        private void btnIgTest_Click(object sender, RoutedEventArgs e)
        {
            if (OnTestIgnitePopUp != null)
            {
                OnTestIgnitePopUp();
            }
        }

        /// <summary>
        /// Copies the alert tab's channels into the settings, as LoadSavedSettings reads them.
        /// </summary>
        private void Set_in_settingsAlert()
        {
            _userSettings.AlertSms = chkRemindSMS.IsChecked;
            _userSettings.AlertEmail = chkAlertEmail.IsChecked;
            _userSettings.AlertShowPopup = chkShowPopUp.IsChecked;
        }

        /// <summary>
        /// Every shortcut of the list may have its key changed.
        /// </summary>
        private static bool IsEditableShortCut(ShortCuts shortCut)
        {
            return shortCut != null;
        }

        private void RefreshShortCuts()
        {
            RefreshShortCutsGrid();
        }

        private void RefreshShortCutsGrid()
        {
            this.gc.RefreshData();
        }

        private void RefreshMarketWatchPreview()
        {
            this.gcMarketWatch.RefreshData();
        }

        private void RefreshMarketWatchLayout()
        {
            this.gcMarketWatch.RefreshData();
        }

        /// <summary>
        /// Paints the market-watch preview in the saved colours and font.
        /// </summary>
        private void ApplyColorSettings()
        {
            this.gridView.RowStyle = GetGridRowStyle();
        }

        private ScrollBarVisibility GetScrollBarVisibility()
        {
            return ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// The preview rows' style: the background, text colour and font of the market watch
        /// settings.
        /// </summary>
        private Style GetGridRowStyle()
        {
            Style style = new Style(typeof(DevExpress.Xpf.Grid.RowControl));
            style.Setters.Add(new Setter(Control.BackgroundProperty, ConvertToBrush(UserSettingsControl.currentSettings.BackgroundColor)));
            style.Setters.Add(new Setter(Control.ForegroundProperty, ConvertToBrush(UserSettingsControl.currentSettings.TextColor)));
            if (UserSettingsControl.currentSettings.TextFont != null)
            {
                style.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(UserSettingsControl.currentSettings.TextFont.Name)));
                style.Setters.Add(new Setter(Control.FontSizeProperty, (double)UserSettingsControl.currentSettings.TextFont.Size));
            }
            return style;
        }

        /// <summary>
        /// A colour typed in a layout box (a colour name or #RRGGBB), as GetColorName writes it.
        /// </summary>
        private static System.Drawing.Color GetLayoutPath(string colorName)
        {
            return System.Drawing.ColorTranslator.FromHtml(colorName);
        }

        private string GetColorName(System.Drawing.Color color)
        {
            return System.Drawing.ColorTranslator.ToHtml(color);
        }

        private static Color ToMediaColor(System.Drawing.Color color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        private static Color ConvertColor(System.Drawing.Color color)
        {
            return ToMediaColor(color);
        }

        private static Brush ConvertToBrush(System.Drawing.Color color)
        {
            return Utility.GetBrush(ToMediaColor(color));
        }

        private static void ApplyBorderColor(System.Windows.Controls.Border border, Color color)
        {
            border.Background = Utility.GetBrush(color);
        }

        /// <summary>
        /// The colour a swatch shows (its solid background); Color.Empty for any other brush.
        /// </summary>
        private static System.Drawing.Color GetSelectedPaletteColor(Brush brush)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            if (solid == null)
            {
                return System.Drawing.Color.Empty;
            }
            return System.Drawing.Color.FromArgb(solid.Color.A, solid.Color.R, solid.Color.G, solid.Color.B);
        }

        /// <summary>
        /// Lets the user pick a colour, starting from the swatch's own; the swatch's colour when
        /// the dialog is cancelled.
        /// </summary>
        private static System.Drawing.Color Show(Brush current)
        {
            System.Drawing.Color color = GetSelectedPaletteColor(current);
            using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog { Color = color })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    color = dialog.Color;
                }
            }
            return color;
        }
    }
}
