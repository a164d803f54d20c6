/*
 * Shows a tabbed selector whose tabs are made visible by matching their header captions against
 * the space-separated codes in Constants.ResearchSubscription. Each tab has a call image that can
 * be highlighted from outside through HighlightCall and is cleared when the user clicks the
 * already selected tab. Image changes are queued on the control's dispatcher rather than applied
 * directly. The hyperlink does not navigate by itself; its request is passed on to subscribers of
 * OnOpenLink.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public partial class UCCurrTechSelector : UserControl
    {
        /// <summary>
        /// Raised with no arguments when the hyperlink requests navigation, so subscribers decide
        /// what to open.
        /// </summary>
        public delegate void OnOpenLinkHandler();
        public event OnOpenLinkHandler OnOpenLink;

        public UCCurrTechSelector()
        {
            this.InitializeComponent();

            // Passing true for handledEventsToo makes tbItem_MouseDown run even after the TabItem
            // has marked the mouse-down as handled during its own click processing; all three tabs
            // share this handler.
            tbItem.AddHandler(UIElement.MouseDownEvent, new System.Windows.Input.MouseButtonEventHandler(tbItem_MouseDown), true);
            tbItemStatic.AddHandler(UIElement.MouseDownEvent, new System.Windows.Input.MouseButtonEventHandler(tbItem_MouseDown), true);
            tbItemDynamic.AddHandler(UIElement.MouseDownEvent, new System.Windows.Input.MouseButtonEventHandler(tbItem_MouseDown), true);

            // This is the only call of this overload, so tab visibility follows the subscription
            // string as it stands at construction.
            ToggleVisibility(Visibility.Visible);
        }

        public void SetLink(string sLink)
        {
            // new Uri throws for a null, relative or malformed string, so sLink must be an
            // absolute URI.
            hlKnowthisProduct.NavigateUri = new Uri(sLink);
        }

        public void HighlightCall(string code)
        {
            // The change is queued on the UI thread, so this can be called from another thread,
            // and the image appears only after this method returns.
            ToggleVisibility(code, Visibility.Visible);
        }

        #region "Utilities"
        private void ToggleVisibility(Visibility show)
        {
            try
            {
                // For example, "commodity currency" yields two codes, each checked against every
                // tab.
                string[] saArr = Constants.ResearchSubscription.Split(' ');

                foreach (string sCode in saArr)
                {
                    try
                    {
                        foreach (TabItem ti in tabControl1.Items)
                        {
                            try
                            {
                                // For a StackPanel header the caption is read from the TextBlock
                                // at index 1; a header laid out otherwise throws, is reported by
                                // the inner catch, and the loop goes on with the next tab.
                                string sHeader = ti.Header is StackPanel ? ((TextBlock)((StackPanel)ti.Header).Children[1]).Text : ti.Header.ToString();
                                // The match ignores case, and the break stops at the first
                                // matching tab, so each code changes at most one tab.
                                if (sHeader.ToLower() == sCode.ToLower())
                                {
                                    ti.Visibility = show;
                                    break;
                                }
                            }
                            catch (Exception _e)
                            {
                                GeneralEvents.Reference.Notify(this, "ToggleVisibility:foreach (TabItem ti in tabControl1.Items)" + _e.Message + " " + _e.StackTrace);
                            }
                        }
                    }
                    catch (Exception _e)
                    {
                        GeneralEvents.Reference.Notify(this, "ToggleVisibility:foreach (string sCode in saArr)" + _e.Message + " " + _e.StackTrace);
                    }
                }
            }
            catch (Exception _e)
            {
                GeneralEvents.Reference.Notify(this, "ToggleVisibility:Main" + _e.Message + " " + _e.StackTrace);
            }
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
                        // Matching is case-sensitive: "commodity" drives imgCallStatic, "currency"
                        // drives imgCallDynamic, and any other non-null code, including
                        // "Currency", falls through to imgCall.
                        switch (code)
                        {
                            case "commodity":
                                {
                                    imgCallStatic.Visibility = show;
                                    break;
                                }
                            case "currency":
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

        private void tbItem_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TabItem tbItem = sender as TabItem;
            if (tbItem == null)
            {
                return;
            }

            // A click on a tab that is not selected leaves its highlight alone.
            if (!tbItem.IsSelected)
            {
                return;
            }

            // For example, a caption of "currency" collapses imgCallDynamic, undoing
            // HighlightCall("currency").
            string code = ((TextBlock)((StackPanel)tbItem.Header).Children[1]).Text;
            ToggleVisibility(code, Visibility.Collapsed);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The null check skips raising the event when nobody has subscribed.
            if (OnOpenLink != null)
            {
                OnOpenLink();
            }
        }
    }
}
