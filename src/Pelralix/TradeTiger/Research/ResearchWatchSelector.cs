/*
 * Shows a set of research tabs, making the ones named in the research subscription string visible
 * and toggling a highlight image on each tab. The constructor hooks mouse-down on tabs 2 through
 * 12 and applies subscription visibility. HighlightCall queues a request that shows a tab's image,
 * and a mouse-down on an already selected tab queues one that collapses it. Both go through
 * SetHighlight, which posts a HighlightRequest to the control's dispatcher so the image change
 * runs later. A hyperlink click is forwarded to OnOpenLink subscribers.
 */
using A;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Interaction logic for ResearchWatchSelector.xaml
    /// </summary>
    public partial class ResearchWatchSelector : UserControl
    {
        /// <summary>
        /// Backing delegate for the OnOpenLink event; it stays null until a handler is added, which
        /// Hyperlink_RequestNavigate checks before calling it.
        /// </summary>
        private ResearchWatchSelector.OnOpenLinkHandler openLinkHandler;

        #region Delegates and Events

        public delegate void OnOpenLinkHandler();
        public event OnOpenLinkHandler OnOpenLink
        {
            add { this.openLinkHandler += value; }
            remove { this.openLinkHandler -= value; }
        }
        #endregion

        #region Constructors

        public ResearchWatchSelector()
        {
            this.InitializeComponent();
            // Passing true for handledEventsToo makes the handler run even when the tab item has
            // already marked the mouse-down as handled, which WPF controls commonly do for mouse
            // presses. tabItem1 is not hooked, so mouse-downs on it never reach tbItem_MouseDown.
            this.tabItem2.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem3.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem4.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem5.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem6.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem7.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem8.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem9.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem10.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem11.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            this.tabItem12.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(this.tbItem_MouseDown), true);
            // Runs after InitializeComponent because it walks researchTabControl.Items, which
            // exist only once the XAML is loaded; tabs not named in the subscription keep whatever
            // visibility the XAML gives them.
            this.SetSubscribedTabsVisibility(Visibility.Visible);
        }
        #endregion

        #region Methods

        public void SetLink(string linkText)
        {
            // The Uri constructor throws on null or on text that is not an absolute URI, and the
            // exception is not caught here.
            this.subscriptionLink.NavigateUri = new Uri(linkText);
        }

        #endregion
        #region Highlight

        public void HighlightCall(string code)
        {
            // The change is queued, so the image is not yet shown when this method returns.
            this.SetHighlight(code, Visibility.Visible);
        }

        private void SetSubscribedTabsVisibility(Visibility visibility)
        {
            try
            {
                // Each subscription entry is compared with every tab's header after both go
                // through the same JSE.A call, and the first matching tab gets the visibility. The
                // outer catch covers reading and splitting the subscription string, and the middle
                // one logs a failure while enumerating tabs and moves on to the next entry.
                foreach (string str in Constants.ResearchSubscription.Split(MCH.A(YRE.A(26270))))
                {
                    try
                    {
                        foreach (TabItem tabItem in (ItemCollection)this.researchTabControl.Items)
                        {
                            // A failure on one tab is logged and the next tab is tried, so one bad
                            // header does not stop the scan.
                            try
                            {
                                if (JSE.A(CXE.A(NCH.A(tabItem))) == JSE.A(str))
                                {
                                    QUE.B(tabItem, visibility);
                                    // Stopping at the first match leaves any later tab with the
                                    // same header untouched.
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                LogWriter.WriteLog(this, YRE.A(37817) + ex.Message + YRE.A(37846) + ex.ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteLog(this, YRE.A(37871) + ex.Message + YRE.A(37846) + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog(this, YRE.A(37900) + ex.Message + YRE.A(37846) + ex.ToString());
            }
        }

        /// <summary>
        /// Captures the arguments of one SetHighlight call so Apply can run later through the
        /// dispatcher with no parameters, matching the ThreadStart signature.
        /// </summary>
        private sealed class HighlightRequest
        {
            public string code;
            public ResearchWatchSelector owner;
            public Visibility visibility;
            public HighlightRequest() { }
            internal void Apply()
            {
                // A null code, or one matching none of the twelve strings below, changes nothing;
                // each matching string drives exactly one tab image.
                if (this.code != null)
                {
                    string value = this.code;
                    if (value == YRE.A(9378))
                    {
                        QUE.B(this.owner.tabImage6, this.visibility);
                    }
                    else if (value == YRE.A(9361))
                    {
                        QUE.B(this.owner.tabImage7, this.visibility);
                    }
                    else if (value == YRE.A(9387))
                    {
                        QUE.B(this.owner.tabImage5, this.visibility);
                    }
                    else if (value == YRE.A(9417))
                    {
                        QUE.B(this.owner.tabImage3, this.visibility);
                    }
                    else if (value == YRE.A(9604))
                    {
                        QUE.B(this.owner.tabImage2, this.visibility);
                    }
                    else if (value == YRE.A(9394))
                    {
                        QUE.B(this.owner.tabImage4, this.visibility);
                    }
                    else if (value == YRE.A(9744))
                    {
                        QUE.B(this.owner.tabImage1, this.visibility);
                    }
                    else if (value == YRE.A(9486))
                    {
                        QUE.B(this.owner.tabImage10, this.visibility);
                    }
                    else if (value == YRE.A(9517))
                    {
                        QUE.B(this.owner.tabImage11, this.visibility);
                    }
                    else if (value == YRE.A(9548))
                    {
                        QUE.B(this.owner.tabImage12, this.visibility);
                    }
                    else if (value == YRE.A(9461))
                    {
                        QUE.B(this.owner.tabImage9, this.visibility);
                    }
                    else if (value == YRE.A(9781))
                    {
                        QUE.B(this.owner.tabImage8, this.visibility);
                    }
                }
            }
        }

        private void SetHighlight(string code, Visibility visibility)
        {
            HighlightRequest request = new HighlightRequest();
            request.code = code;
            request.owner = this;
            request.visibility = visibility;
            try
            {
                // BeginInvoke only queues Apply at Normal priority and returns at once, so
                // exceptions thrown inside Apply are not caught by this try; the catch only covers
                // failures raised while queuing.
                DYE.B(this).BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(request.Apply));
            }
            catch (Exception ex)
            {
                WVE.A(GeneralEvents.Reference, this, CXE.A(ex));
            }
        }
        #endregion
        #region Event Handlers

        private void tbItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The handler is shared by the hooked tabs, and any sender that is not a TabItem is
            // ignored.
            TabItem tabItem = sender as TabItem;
            if (tabItem == null)
                return;
            // Only a mouse-down on the tab that is currently selected clears its highlight.
            if (!tabItem.IsSelected)
                return;
            // Assumes the header is a StackPanel whose second child is a TextBlock, and any other
            // layout throws here. Its text becomes the highlight code, so it must equal one of the
            // strings HighlightRequest.Apply checks for the image to collapse.
            string str = ((TextBlock)((StackPanel)tabItem.Header).Children[1]).Text;
            this.SetHighlight(str, Visibility.Collapsed);
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // With no OnOpenLink subscribers the click does nothing; the link's target is not
            // passed on, so subscribers decide what to open.
            if (this.openLinkHandler == null)
                return;
            this.openLinkHandler();
        }

        #endregion
    }
}
