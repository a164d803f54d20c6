/*
 * Defines a private routed-event argument type for the window that carries one boolean flag
 * alongside the standard routed-event data.
 */
using System;
using System.IO;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private class MarketWatchRoutedEventArgs : RoutedEventArgs
        {
            /// <summary>
            /// Holds false until a sender assigns the property.
            /// </summary>
            private bool isNormalMW;

            public bool IsNormalMW
            {
                get
                {
                    return isNormalMW;
                }
                set
                {
                    isNormalMW = value;
                }
            }

            /// <summary>
            /// Leaves RoutedEvent unset, so callers must assign it before raising these arguments.
            /// </summary>
            public MarketWatchRoutedEventArgs()
            {
            }
        }

    }
}
