/*
 * Handles the browse-template button click by running the path-browsing routine and logging any
 * exception it throws instead of letting it propagate.
 */
using System;
using System.Windows;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
        bool _isSearchBoxFocus = false;
        private void btnBrowseTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Catching every exception keeps a browsing failure inside the click handler.
            try { BrowseTemplatePath(); }
            catch (Exception ex)
            { ErrorLogger.Log(GeneralEvents.Reference, this, ExceptionUtility.FormatException(ex)); }
        }
    }
}
