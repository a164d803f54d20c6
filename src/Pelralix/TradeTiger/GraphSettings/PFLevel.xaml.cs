/*
 * Code-behind for one editable row of level settings, whose data context is a PFLevelData. Each
 * handler writes the user's edit straight into that object, and its change notifications then
 * update any bindings. Colour edits go through a modal ColorPicker that opens on the button's
 * current colour. Line-style edits map the combo box text onto a GDI+ DashStyle. The remove button
 * raises OnPFLevelRemoved so that whoever owns the list can drop the level. Each handler catches
 * its own exceptions and reports them through GeneralEvents rather than letting them reach WPF.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors;


namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class PFLevel : UserControl
    {
        /// <summary>
        /// Receives the PFLevelData of the row whose remove button was pressed, not the control
        /// itself, so a listener can remove the data item from its collection.
        /// </summary>
        public delegate void PFLevelRemoveHandler(PFLevelData sender);
        
        /// <summary>
        /// Raised only from btnRemove_Click, and only when at least one listener is attached.
        /// </summary>
        public event PFLevelRemoveHandler OnPFLevelRemoved;

        /// <summary>
        /// A failure in InitializeComponent is logged and not rethrown, so the control can still be
        /// constructed without its XAML parts.
        /// </summary>
        public PFLevel()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }

        /// <summary>
        /// Any brush that is not a SolidColorBrush (or a null one) falls back to near-white
        /// 250,250,250 and logs the cast error.
        /// </summary>
        /// <summary>
        /// The level this row shows (its data context).
        /// </summary>
        public object GetPFForThisControl()
        {
            return this.DataContext;
        }

        /// <summary>
        /// Copies all four channels, alpha included, so a semi-transparent button colour reaches
        /// the picker unchanged. A brush of another type fails the cast, and a null brush fails
        /// when its Color is read; both land in the catch and return the preset fallback.
        /// </summary>
        private static Color BrushToColor(Brush _brush)
        {
            Color _ClosetMatch_Color = Color.FromRgb(250, 250, 250);
            try
            {
                SolidColorBrush _colorbrush = (SolidColorBrush)_brush;
                _ClosetMatch_Color = Color.FromArgb(_colorbrush.Color.A, _colorbrush.Color.R, _colorbrush.Color.G, _colorbrush.Color.B);
                return _ClosetMatch_Color;
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, null, _ex.ToString());
                return _ClosetMatch_Color;
            }
        }

        /// <summary>
        /// The dialog is modal, so the code after ShowDialog runs only once the picker has closed.
        /// </summary>
        private void btnClrPicker_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button _btn = (Button)sender;
                GraphicSettings.ColorPicker _clrPicker = new GraphicSettings.ColorPicker();


                Color _selectedClolor = new System.Windows.Media.Color();

                _selectedClolor = BrushToColor(_btn.Background);
                _clrPicker.foreVerticalColorPicker.SelectedColor = _selectedClolor;
                

                // The return value is not used: the row is updated only when isApply is true.
                // Closing with Escape leaves isApply false, so both the button and the data stay
                // as they were.
                bool? _isOkClicked = _clrPicker.ShowDialog();

                if (_clrPicker.isApply == true)
                {

                    // Color.ToString produces a hex string such as "#FF0080FF", which
                    // BrushConverter parses back into a brush that replaces the button's
                    // background.
                    _btn.Background = new BrushConverter().ConvertFrom(_clrPicker.foreVerticalColorPicker.SelectedColor.ToString()) as SolidColorBrush;

                    ((PFLevelData)this.GetPFForThisControl()).PFLevelColor = _btn.Background.GetFromBackground();
                }
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }

        /// <summary>
        /// If the data context is not a PFLevelData, the cast throws before the event is raised,
        /// and the error is only logged.
        /// </summary>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnPFLevelRemoved != null)
                {
                    OnPFLevelRemoved((PFLevelData)this.GetPFForThisControl());
                }
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }



        /// <summary>
        /// The selection can become null, for example while the items are reset; returning early
        /// avoids a NullReferenceException and leaves the stored style unchanged.
        /// </summary>
        private void cmbPFLevelStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbPFLevelStyle.SelectedItem == null)
                    return;


                System.Drawing.Drawing2D.DashStyle _dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                

                // Items are expected to be ContentControls such as ComboBoxItems, and the text of
                // their content is matched. Any text that is not listed, for example "Dotted",
                // falls back to Solid; an item of another type fails the cast and is logged.
                switch (((ContentControl)cmbPFLevelStyle.SelectedItem).Content.ToString())
                {
                    case "Dash":
                        _dashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                    case "DashDot":
                        _dashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;
                    case "DashDotDot":
                        _dashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;
                    case "Dot":
                        _dashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;
                    case "Solid":
                        _dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                    default:
                        _dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                }

                ((PFLevelData)this.GetPFForThisControl()).PFLevlDashStyle = _dashStyle;
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }

        /// <summary>
        /// Runs before the text box handles the key, so IsNumericKey can act on the key event
        /// before any text is entered.
        /// </summary>
        private void txtPFLevel_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                txtPFLevel.IsNumericKey(e, true);
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }
    }
}
