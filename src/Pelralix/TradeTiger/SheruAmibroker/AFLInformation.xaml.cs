/*
 * A WPF window with a rich-text AFL code editor whose button handler displays the whole document
 * as plain text and logs any exception rather than letting it escape.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// Interaction logic for AFLInformation.xaml
    /// </summary>
    public partial class AFLInformation : Window
    {
        public AFLInformation()
        {
            InitializeComponent();
        }

        private void btnFileWrite_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The range from ContentStart to ContentEnd spans the entire FlowDocument, so Text
                // returns every paragraph as plain text.
                TextRange textRangeAFLCode = new TextRange(aflCodeTextBox.Document.ContentStart, aflCodeTextBox.Document.ContentEnd);
                MessageBox.Show(textRangeAFLCode.Text);
            }
            catch (Exception exception)
            {
                // The exception is logged under this handler's name and swallowed.
                StrategyMasterLogger.Reference().LogError(MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        private void btnAFLSample_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
