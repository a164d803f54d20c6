using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// Shows in a news screen's grid the page of its paged controller (the DataContext, with its
    /// PagedCollection of pages and PageIndex) that is current. Attached to the grid itself or to
    /// the screen's DataPager, whose grid is the one in the same panel.
    /// </summary>
    public class SourcesBehavior : Behavior<FrameworkElement>
    {
        public static SourcesBehavior Reference;
        private INotifyPropertyChanged pagedController;
        private INotifyCollectionChanged pages;

        /// <summary>The rows of the page shown.</summary>
        public IList Items { get; private set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            Reference = this;
            AssociatedObject.DataContextChanged += (s, e) => SetSource(e.NewValue as INotifyPropertyChanged);
            AssociatedObject.Loaded += (s, e) => ShowPage();
            DataPager pager = AssociatedObject as DataPager;
            if (pager != null)
                DependencyPropertyDescriptor.FromProperty(DataPager.PageIndexProperty, typeof(DataPager)).AddValueChanged(pager, (s, e) => SetPageIndex(pager.PageIndex));
            SetSource(AssociatedObject.DataContext as INotifyPropertyChanged);
        }

        private void SetSource(INotifyPropertyChanged controller)
        {
            if (pagedController != null)
                pagedController.PropertyChanged -= PagedController_PropertyChanged;
            if (pages != null)
                pages.CollectionChanged -= Pages_CollectionChanged;
            pagedController = controller;
            pages = controller == null ? null : controller.GetType().GetProperty("PagedCollection").GetValue(controller, null) as INotifyCollectionChanged;
            if (pagedController != null)
                pagedController.PropertyChanged += PagedController_PropertyChanged;
            if (pages != null)
                pages.CollectionChanged += Pages_CollectionChanged;
            ShowPage();
        }

        private void PagedController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PageIndex")
                AssociatedObject.Dispatcher.BeginInvoke((System.Action)ShowPage);
        }

        private void Pages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            AssociatedObject.Dispatcher.BeginInvoke((System.Action)ShowPage);
        }

        private void SetPageIndex(int pageIndex)
        {
            if (pagedController != null)
                pagedController.GetType().GetProperty("PageIndex").SetValue(pagedController, pageIndex, null);
        }

        /// <summary>
        /// Puts the current page (PageIndex, counted from 0) into the grid and the pager.
        /// </summary>
        private void ShowPage()
        {
            GridControl grid = Grid;
            IList allPages = pages as IList;
            if (grid == null || allPages == null)
                return;
            int pageIndex = (int)pagedController.GetType().GetProperty("PageIndex").GetValue(pagedController, null);
            Items = pageIndex >= 0 && pageIndex < allPages.Count ? (IList)allPages[pageIndex] : null;
            grid.ItemsSource = Items;
            DataPager pager = AssociatedObject as DataPager;
            if (pager != null)
                pager.PageIndex = pageIndex;
        }

        private GridControl Grid
        {
            get
            {
                GridControl grid = AssociatedObject as GridControl;
                Panel panel = AssociatedObject.Parent as Panel;
                if (grid == null && panel != null)
                    grid = panel.Children.OfType<GridControl>().FirstOrDefault() ?? panel.Children.OfType<Panel>().SelectMany(p => p.Children.OfType<GridControl>()).FirstOrDefault();
                return grid;
            }
        }

        /// <summary>
        /// Takes the rows of the given screen's source out of its grid, when the screen closes.
        /// </summary>
        public void RemoveSource(string source)
        {
            GridControl grid = Grid;
            if (grid != null)
                grid.ItemsSource = null;
            Items = null;
            SetSource(null);
        }
    }
}
