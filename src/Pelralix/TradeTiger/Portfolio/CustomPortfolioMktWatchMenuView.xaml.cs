/*
 * A menu control whose two radio buttons announce, through static events, whether open positions
 * or all positions are selected. Loaded checks the open-positions button, which raises
 * OnOpenPositionClick so listeners start in that mode. Because the events are static, subscribers
 * hear every instance of this control.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Portfolio
{
    // <summary>
    // Interaction logic for CustomPortfolioMktWatchMenuView.xaml
    // </summary>

    public partial class CustomPortfolioMktWatchMenuView : UserControl
    {
        public static event Action OnOpenPositionClick;

        public static event Action OnAllPositionClick;

        public CustomPortfolioMktWatchMenuView()
        {
            InitializeComponent();
        }


        private void rbOpenPos_Checked(object sender, RoutedEventArgs e)
        {
            if (OnOpenPositionClick != null)
            {
                OnOpenPositionClick();
            }
           
        }

        private void rbAllPos_Checked(object sender, RoutedEventArgs e)
        {
            if (OnAllPositionClick != null)
            {
                OnAllPositionClick();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Checked fires only when the value changes, so a reload with this button already
            // checked raises no event.
            rbOpenPos.IsChecked = true;
        }
    }
}
