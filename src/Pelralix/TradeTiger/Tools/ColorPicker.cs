using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// A palette of the named colours; a click on a swatch makes it the SelectedColor.
    /// </summary>
    public class ColorPicker : ListBox
    {
        private Color selectedColor = Colors.Black;

        public ColorPicker()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
            ScrollViewer.SetHorizontalScrollBarVisibility(this, ScrollBarVisibility.Disabled);
            foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Items.Add(new Rectangle { Width = 14, Height = 14, ToolTip = property.Name, Fill = new SolidColorBrush((Color)property.GetValue(null, null)) });
            }
            SelectionChanged += (sender, e) =>
            {
                if (SelectedItem is Rectangle swatch)
                {
                    selectedColor = ((SolidColorBrush)swatch.Fill).Color;
                }
            };
        }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                selectedColor = value;
                SelectedItem = null;
                foreach (Rectangle swatch in Items)
                {
                    if (((SolidColorBrush)swatch.Fill).Color == value)
                    {
                        SelectedItem = swatch;
                        break;
                    }
                }
            }
        }
    }
}
