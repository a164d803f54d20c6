/*
 * Drives a tab strip of research-call categories, each with an indicator image. HighlightCall
 * makes the image for a category code visible. Pressing a tab that is already selected collapses
 * that tab's image, using the code read from the tab header. Both hyperlink handlers only raise
 * the parameterless OnOpenLink event for the host to act on.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public partial class UCCurrFundSelector : UserControl
    {
        public delegate void OnOpenLinkHandler();
        public event OnOpenLinkHandler OnOpenLink;

        public UCCurrFundSelector()
        {
            InitializeComponent();
            // Each tab registers with handledEventsToo set to true, so tbItem_MouseDown still runs
            // after the tab or its control has marked the mouse press handled.
            tbItem.AddHandler(TabItem.MouseDownEvent, new MouseButtonEventHandler(tbItem_MouseDown), true);
            tbKhanStar.AddHandler(TabItem.MouseDownEvent, new MouseButtonEventHandler(tbItem_MouseDown), true);
            tbFnO.AddHandler(TabItem.MouseDownEvent, new MouseButtonEventHandler(tbItem_MouseDown), true);
            tbTrade2Win.AddHandler(TabItem.MouseDownEvent, new MouseButtonEventHandler(tbItem_MouseDown), true);
            tbCurrency.AddHandler(TabItem.MouseDownEvent, new MouseButtonEventHandler(tbItem_MouseDown), true);
            tbIndexFutures.AddHandler(TabItem.MouseDownEvent, new MouseButtonEventHandler(tbItem_MouseDown), true);
        }

        public void HighlightCall(string code)
        {
            HighlightCalls(code, Visibility.Visible);
        }

        private void HighlightCalls(string code, Visibility visible)
        {
            try
            {
                // Invoke applies the change on the control's dispatcher thread and returns only
                // after it has run. Exceptions from inside the delegate surface here and reach the
                // catch below.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)(() =>
                {
                    if (code != null)
                    {
                        // Each code maps to exactly one image: DBF, KS, FnO, T2W, CF and IF. Any
                        // other code, including one with different letter case, changes nothing.
                        switch (code)
                        {
                            case "DBF":
                                imgDirectionBasedFut.Visibility = visible;
                                break;
                            case "KS":
                                imgKhanStar.Visibility = visible;
                                break;
                            case "FnO":
                                imgFnO.Visibility = visible;
                                break;
                            case "T2W":
                                imgTrade2Win.Visibility = visible;
                                break;
                            case "CF":
                                imgCurrency.Visibility = visible;
                                break;
                            case "IF":
                                imgIndexFutures.Visibility = visible;
                            break;
                        }
                    }
                }));
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.SaveLogAndShowException(this, Ex.ToString());
            }
        }

        private void tbItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TabItem tabCurrentItem = sender as TabItem;
            if (tabCurrentItem == null)
                return;

            // A press on an unselected tab changes no image. Only a tab that is selected when this
            // handler runs clears its indicator.
            if (!tabCurrentItem.IsSelected)
                return;

            // Assumes the header is a StackPanel whose second child is a TextBlock. That text must
            // equal one of the recognised codes for an image to collapse. A header of any other
            // shape throws here, outside HighlightCalls' catch.
            string name = ((TextBlock)((StackPanel)(tabCurrentItem.Header)).Children[1]).Text;
            HighlightCalls(name, Visibility.Collapsed);
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Neither hyperlink handler reads its event args, so OnOpenLink subscribers learn
            // nothing about which link was used or its address.
            if (OnOpenLink != null)
                OnOpenLink();
        }

        private void hlKnowthisProduct_Click(object sender, RoutedEventArgs e)
        {
            if (OnOpenLink != null) 
                OnOpenLink();
        }
    }
}
