/*
 * A remark dialog that closes with a true result on OK and filters typed input in the remark
 * points box to characters used in signed decimal numbers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Text.RegularExpressions;

namespace Pelralix.TradeTiger.XltOption
{
    /// Interaction logic for XltOptAddRemark.xaml
    public partial class XltOptAddRemark : System.Windows.Window
    {
        public XltOptAddRemark()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and returns true to the ShowDialog caller.
            DialogResult = true;
        }
       
        private void txtRemarkPoints_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Input containing no digit, dot or minus sign is marked handled and never reaches the
            // text box.
            if (!Regex.IsMatch(e.Text, "-|[0-9.]"))
            {
                e.Handled = true;
            }
        }
    }
}
