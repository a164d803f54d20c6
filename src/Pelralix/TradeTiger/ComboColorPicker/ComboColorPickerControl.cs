using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelralix.TradeTiger.ComboColorPicker
{
    /// <summary>
    /// A drop-down of the named colours. BackColor is the chosen colour; choosing one, from the list
    /// or by setting BackColor, raises SelectedObjectColorChanged.
    /// </summary>
    public class ComboColorPickerControl : UserControl
    {
        public static readonly RoutedEvent SelectedObjectColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedObjectColorChanged",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ComboColorPickerControl));

        private readonly ComboBox comboMenu = new ComboBox();
        private Color backColor;

        public ComboColorPickerControl()
        {
            foreach (PropertyInfo colorProperty in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Color color = (Color)colorProperty.GetValue(null, null);
                comboMenu.Items.Add(new ComboBoxItem { Content = colorProperty.Name, Tag = color, Background = new SolidColorBrush(color) });
            }
            comboMenu.SelectionChanged += (sender, e) =>
            {
                ComboBoxItem item = comboMenu.SelectedItem as ComboBoxItem;
                if (item != null)
                {
                    SetColor((Color)item.Tag);
                }
            };
            Content = comboMenu;
        }

        public ComboBox ComboMenu
        {
            get { return comboMenu; }
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                comboMenu.SelectedItem = comboMenu.Items.Cast<ComboBoxItem>().FirstOrDefault(item => (Color)item.Tag == value);
                SetColor(value);
            }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedObjectColorChanged
        {
            add { AddHandler(SelectedObjectColorChangedEvent, value); }
            remove { RemoveHandler(SelectedObjectColorChangedEvent, value); }
        }

        private void SetColor(Color color)
        {
            if (color == backColor)
            {
                return;
            }
            Color oldColor = backColor;
            backColor = color;
            RaiseEvent(new RoutedPropertyChangedEventArgs<Color>(oldColor, color, SelectedObjectColorChangedEvent));
        }
    }
}
