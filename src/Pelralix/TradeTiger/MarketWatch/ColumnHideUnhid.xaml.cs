/*
 * Builds a panel with one checkbox per column name given, placed in the UniformGrid element in
 * array order, hides itself when cancel is clicked, and swaps its theme by replacing its merged
 * resource dictionaries.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Interaction logic for ColumnHideUnhid.xaml
    /// </summary>
    public partial class ColumnHideUnhid : UserControl
    {
        public ColumnHideUnhid(string[]Columns)
        {
            
            InitializeComponent();
            // Columns must not be null, since its Length is read; an empty array leaves the grid
            // without checkboxes.
            for (int i = 0; i < Columns.Length; i++)
            {
                var cb = new CheckBox();
                cb.Content = Columns[i];
                int vv=UniformGrid.Children.Add(cb); 
                
            }
        }


        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Hidden rather than Collapsed keeps the control's layout space reserved.
            this.Visibility = Visibility.Hidden;
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clearing first means only the newest theme applies and earlier dictionaries do not
            // linger beneath it.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }
    }
}
