using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// Product tabs of the commodity watch. Each tab header holds its label, its hidden product code
    /// (read by UCCommWatch) and the new-call marker.
    /// </summary>
    public partial class UCCommSelector : UserControl
    {
        public delegate void OnOpenLinkHandler();
        public event OnOpenLinkHandler OnOpenLink;

        public UCCommSelector()
        {
            InitializeComponent();
            // TabItem marks MouseDown as handled while selecting itself, hence handledEventsToo.
            ucSimpleCallAdvancedCallSelectControl.AddHandler(TabItem.MouseDownEvent, new MouseButtonEventHandler(tbItem_MouseDown), true);
            ucAdvancedCallControlSelect.AddHandler(TabItem.MouseDownEvent, new MouseButtonEventHandler(tbItem_MouseDown), true);
        }

        /// <summary>Shows the new-call marker on the tab whose product code matches.</summary>
        public void HighlightCall(string code)
        {
            HighlightCalls(code, Visibility.Visible);
        }

        private void HighlightCalls(string code, Visibility visible)
        {
            try
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)(() =>
                {
                    if (code == "Intraday")
                        imgIntraday.Visibility = visible;
                    else if (code == Constants.FUTCOMM)
                        imgFutComm.Visibility = visible;
                }));
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.SaveLogAndShowException(this, Ex.ToString());
            }
        }

        /// <summary>A click on the selected tab clears its marker.</summary>
        private void tbItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TabItem tabCurrentItem = sender as TabItem;
            if (tabCurrentItem == null || !tabCurrentItem.IsSelected)
                return;
            HighlightCalls(((TextBlock)((StackPanel)tabCurrentItem.Header).Children[1]).Text, Visibility.Collapsed);
        }

        private void hlKnowthisProduct_Click(object sender, RoutedEventArgs e)
        {
            if (OnOpenLink != null)
                OnOpenLink();
        }
    }
}
