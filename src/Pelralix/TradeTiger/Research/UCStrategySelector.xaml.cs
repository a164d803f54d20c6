/*
 * Presents a tabbed strategy selector whose call images are shown through HighlightCall and hidden
 * again when the user clicks the already selected tab, using that tab's header caption as the
 * code. Image changes are queued on the control's dispatcher. Both the hyperlink's navigation
 * request and its click raise OnOpenLink, so the actual opening is left to subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Navigation;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public partial class UCStrategySelector : UserControl
    {
        #region "Constructor"
        public UCStrategySelector()
        {
            this.InitializeComponent();

            // With handledEventsToo set to true, the shared handler still runs after the TabItem
            // has handled the mouse-down for its own selection.
            tbItem.AddHandler(UIElement.MouseDownEvent, new System.Windows.Input.MouseButtonEventHandler(tbItem_MouseDown), true);
            tbItemStatic.AddHandler(UIElement.MouseDownEvent, new System.Windows.Input.MouseButtonEventHandler(tbItem_MouseDown), true);
            tbItemDynamic.AddHandler(UIElement.MouseDownEvent, new System.Windows.Input.MouseButtonEventHandler(tbItem_MouseDown), true);
        }

        public delegate void OnOpenLinkHandler();
        /// <summary>
        /// Carries no arguments, so subscribers only learn that the link was used.
        /// </summary>
        public event OnOpenLinkHandler OnOpenLink;
        #endregion

        #region "Utilities"
        public void HighlightCall(string code)
        {
            // Queued on the dispatcher, so it can be called from another thread and takes effect
            // after returning.
            ToggleVisibility(code, Visibility.Visible);
        }

        private void ToggleVisibility(string code, Visibility show)
        {
            try
            {
                System.Windows.Threading.DispatcherOperation dOpr = this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                {
                    #region "Highlight imgCall"
                    if (code != null)
                    {
                        // Case-sensitive: "stock" drives imgCallStatic, "fno" drives
                        // imgCallDynamic, and any other non-null code goes to imgCall.
                        switch (code)
                        {
                            case "stock":
                                {
                                    imgCallStatic.Visibility = show;
                                    break;
                                }
                            case "fno":
                                {
                                    imgCallDynamic.Visibility = show;
                                    break;
                                }
                            default: { imgCall.Visibility = show; break; }
                        }
                    }
                    #endregion
                }));
            }
            catch (Exception _e)
            {
                GeneralEvents.Reference.Notify(this, _e.ToString());
            }
        }
        #endregion

        #region "Events"
        private void tbItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TabItem tbItem = sender as TabItem;
            if (tbItem == null)
            {
                return;
            }

            // Only a click on the selected tab clears its highlight.
            if (!tbItem.IsSelected)
            {
                return;
            }

            // The caption must be the TextBlock at index 1 of a StackPanel header, or the casts
            // throw; for example, "fno" collapses imgCallDynamic.
            string code = ((TextBlock)((StackPanel)tbItem.Header).Children[1]).Text;
            ToggleVisibility(code, Visibility.Collapsed);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            if (OnOpenLink != null)
            {
                OnOpenLink();
            }
        }

        /// <summary>
        /// Raises the same event as Hyperlink_RequestNavigate, so subscribers handle either path
        /// the same way.
        /// </summary>
        private void hlKnowthisProduct_Click(object sender, RoutedEventArgs e)
        {
            if (OnOpenLink != null)
            {
                OnOpenLink();
            }
        }
        #endregion
    }
}
