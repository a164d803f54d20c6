/*
 * Closes this window from either of two methods, each taking an unused state object so it fits a
 * callback that passes one argument.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void CloseOnCallback(object state)
        {
            this.Close();
        }


        /// <summary>
        /// Does the same as CloseOnCallback; the state argument is ignored.
        /// </summary>
        private void CloseDummyWindow(object state)
        {
            this.Close();
        }
    }
}
