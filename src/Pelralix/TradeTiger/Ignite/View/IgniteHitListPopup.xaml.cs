/*
 * Shows Ignite hit lists one at a time in a taskbar notifier popup, paging through a sorted
 * collection view that the constructor builds from the hit lists returned by IgcBusinessObjects.
 * The view's current item is the shared state. The Prev and Next clicks and MovetoParticularHLItem
 * move it, and ButtonsVisibility then raises change notifications so that bindings re-read the
 * zone text and update-flag visibility for the new item. Each of those getters reads the current
 * item again and picks the detail entry tagged SS1, SS2, DD1 or DD2. Chart and settings clicks go
 * to subscribers through two events, and close calls the base notifier's ForceHidden.
 */
using System;
using WPFTaskBar_Library;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Global;
using System.Windows.Controls;
using System.Linq;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// Interaction logic for IgniteHitListPopup.xaml
    /// </summary>
    public partial class IgniteHitListPopup : WPFTaskBarNotifier
    {
        /// <summary>
        /// Sorted view over the hit lists. It is assigned only in the constructor, and every getter
        /// and navigation method reads its current item and position.
        /// </summary>
        ICollectionView fIgnitePopupHL;
        /// <summary>
        /// Scratch slot that every bound getter overwrites with the current item before using it.
        /// Its value is not carried from one call to another.
        /// </summary>
        IgniteHitList ign;

        public IgniteHitListPopup()
        {
            InitializeComponent();
            try
            {
                // Binding to the popup itself lets the XAML bind directly to IgnitePopupHL and the
                // zone and flag properties below.
                DataContext = this;

                var hitLists = new ObservableCollectionEx<IgniteHitList>(IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHitList());
                fIgnitePopupHL = CollectionViewSource.GetDefaultView(hitLists);

                // Sorting by HitListID descending, then moving to the last item, makes the lowest
                // HitListID current. For ids 5, 3, 9 the order is 9, 5, 3 and 3 is shown first.
                IgnitePopupHL.SortDescriptions.Add(new SortDescription("HitListID", ListSortDirection.Descending));
                var val = IgnitePopupHL.MoveCurrentToLast();
                // Raised after the initial move so that bindings show the item that was just made
                // current, not an empty state.
                ButtonsVisibility();
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the popup is still created, possibly
                // without a populated view.
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
            }

        }

        /// <summary>
        /// Raised with no arguments by OpenIgniteUserSettings when the settings button is pressed.
        /// </summary>
        public event OpenIgniteUserSettings OnOpenIgniteUserSettingsArgs;

        public ICollectionView IgnitePopupHL { get => fIgnitePopupHL; }

        /// <summary>
        /// Moving the view's current item does not notify these properties by itself, so every move
        /// must be followed by this call. It raises change notifications for the five text
        /// properties and the four visibility properties.
        /// </summary>
        private void ButtonsVisibility()
        {
            OnPropertyChanged(nameof(SS1UpdateFlag));
            OnPropertyChanged(nameof(SS2UpdateFlag));
            OnPropertyChanged(nameof(DD1UpdateFlag));
            OnPropertyChanged(nameof(DD2UpdateFlag));

            OnPropertyChanged(nameof(TradeTypeName));
            OnPropertyChanged(nameof(SS1Zone));
            OnPropertyChanged(nameof(SS2Zone));

            OnPropertyChanged(nameof(DD1Zone));
            OnPropertyChanged(nameof(DD2Zone));
        }

        /// <summary>
        /// Makes a matching hit list the view's current item and returns whether the move landed on
        /// an item in the view. With ignId 0 it looks for the first hit list with this name and
        /// exchange whose PRicecatigory is not SS3. With any other ignId it matches on HitListID
        /// alone and ignores the name and exchange. If the lookup finds nothing, it returns false
        /// and leaves the current item and buttons untouched.
        /// </summary>
        public bool MovetoParticularHLItem(string exchange, string scripName, int ignId = 0)
        {
            var isFound = false;
            try
            {
                IgniteHitList ignHitList =null;
                if (ignId == 0)
                {
                    ignHitList = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHitList().Where(hit =>
                        hit.Name == scripName &&
                        hit.Exchange == exchange &&
                        hit.PRicecatigory != @"SS3").FirstOrDefault();
                }
                else
                {
                    ignHitList = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHitList().Where(hit => hit.HitListID.Equals(ignId)).FirstOrDefault();

                }
                if (ignHitList != null)
                {
                    // MoveCurrentTo returns false when the object is not among the view's items,
                    // which triggers the fallback search inside the view.
                    isFound = IgnitePopupHL.MoveCurrentTo(ignHitList);
                    if (!isFound)
                    {
                        // The fallback ignores HitListID and PRicecatigory, so it takes the first item
                        // in sorted order with that name and exchange. If none is found, isFound
                        // ends up false.
                        var temp = IgnitePopupHL.OfType<IgniteHitList>().AsEnumerable().Where<IgniteHitList>((ignHl) => (ignHl.Name == ignHitList.Name && ignHl.Exchange == ignHitList.Exchange)).FirstOrDefault();
                        isFound = IgnitePopupHL.MoveCurrentTo(temp);
                    }
                    // Runs whether or not the fallback found an item, so the bindings always
                    // reflect the view's position after the attempt.
                    ButtonsVisibility();

                    // WPF controls may only be touched on their owning thread. When called from
                    // another thread, the button update is marshalled through Dispatcher.Invoke,
                    // which blocks until it has run.
                    if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                    {
                        Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(UpdateNavigationButtons));
                    }
                    else
                    {
                        btnPrev.IsEnabled = IgnitePopupHL.CurrentPosition != 0;
                        // The last position is taken as the count of the list returned by
                        // GetIgniteHitList at this moment, not the count of the view. For 4 hit
                        // lists, Next is disabled at position 3.
                        btnNext.IsEnabled = IgnitePopupHL.CurrentPosition != IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHitList().Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
            }
            return isFound;
        }

        /// <summary>
        /// Same enablement rules as the UI-thread branch of MovetoParticularHLItem, packaged as a
        /// method so it can be passed to Dispatcher.Invoke.
        /// </summary>
        private void UpdateNavigationButtons()
        {
            btnPrev.IsEnabled = IgnitePopupHL.CurrentPosition != 0;
            btnNext.IsEnabled = IgnitePopupHL.CurrentPosition != IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHitList().Count - 1;
        }

        /// <summary>
        /// Steps the view back one item and refreshes the bindings. From position 0 the view moves
        /// to -1, with no current item, so the getters return empty text and Collapsed.
        /// </summary>
        private void MovePreviousItem(object parameters)
        {
            try
            {
                var val = IgnitePopupHL.MoveCurrentToPrevious();
                ButtonsVisibility();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
            }
        }

        /// <summary>
        /// Steps back one item. Next is enabled unconditionally because after a backward move at
        /// least one item lies ahead. With 3 items at position 2, a click moves to 1 and leaves
        /// both buttons enabled, and a second click moves to 0 and disables Prev.
        /// </summary>
        private void btnPrev_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            try
            {
                var val = IgnitePopupHL.MoveCurrentToPrevious();
                ButtonsVisibility();

                btnPrev.IsEnabled = IgnitePopupHL.CurrentPosition != 0;
                btnNext.IsEnabled = true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);

            }

        }

        /// <summary>
        /// Returns true unless the view is at position 0, including at position -1 before the first
        /// item.
        /// </summary>
        private bool KeyPressedEvent(object parameters)
        {
            if (IgnitePopupHL.CurrentPosition != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Steps the view forward one item and refreshes the bindings. Past the last item the view
        /// has no current item, and the getters fall back to empty text and Collapsed.
        /// </summary>
        private void MoveNextItem(object parameters)
        {
            try
            {
                var valn = IgnitePopupHL.MoveCurrentToNext();
                ButtonsVisibility();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
            }
        }

        /// <summary>
        /// Steps forward one item. Prev is enabled unconditionally because a forward move always
        /// leaves an item behind. With 3 items, moving from 1 to 2 disables Next because 2 equals 3
        /// - 1.
        /// </summary>
        private void btnNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var valn = IgnitePopupHL.MoveCurrentToNext();
                ButtonsVisibility();

                btnPrev.IsEnabled = true;
                btnNext.IsEnabled = IgnitePopupHL.CurrentPosition != IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHitList().Count - 1;

            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);

            }
        }

        /// <summary>
        /// Returns true unless the position equals the business list count minus one. For 5 hit
        /// lists, it returns false only at position 4.
        /// </summary>
        private bool KeyPressedEventNext(object parameters)
        {
            if (IgnitePopupHL.CurrentPosition != IgniteBusinessObjects.IgcBusinessObjects.GetIgniteHitList().Count - 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The three mouse handlers pass null because the private actions they call take a
        /// parameter but do not use it.
        /// </summary>
        private void btnChart_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ChartLauncher(null);
        }

        private void btnSettings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenIgniteUserSettings(null);
        }

        private void btnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClosePopUpScreen(null);
        }

        /// <summary>
        /// Does nothing when there is no subscriber. An exception thrown by a subscriber is logged
        /// here and does not reach the mouse handler.
        /// </summary>
        private void OpenIgniteUserSettings(object parameters)
        {
            try
            {
                if (OnOpenIgniteUserSettingsArgs != null)
                {
                    OnOpenIgniteUserSettingsArgs();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
            }
        }

        /// <summary>
        /// Any exception from ForceHidden is logged, so the close click never throws.
        /// </summary>
        private void ClosePopUpScreen(object parameters)
        {
            try
            {
                ForceHidden();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
            }
        }

        public event OnIgniteShowChart OnIgniteShowChartHandler;

        /// <summary>
        /// Raises the chart event with a tuple of 1, a null IgniteCall and the current hit list
        /// (null when no item is current), together with the ChartingTool module. There is no
        /// try/catch, so an exception from a subscriber propagates to btnChart_MouseDown.
        /// </summary>
        private void ChartLauncher(object parameters)
        {
            if (OnIgniteShowChartHandler != null)
            {
                OnIgniteShowChartHandler(Tuple.Create(1, (IgniteCall)null, IgnitePopupHL.CurrentItem as IgniteHitList), Constants.eAccessModule.ChartingTool);

            }
        }
        /// <summary>
        /// Despite its name, this returns the current hit list's StrGroupName, or empty text when
        /// no item is current or reading it fails.
        /// </summary>
        public string TradeTypeName
        {
            get
            {
                try
                {
                    if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                    {
                        return string.Empty;
                    }

                    // The strategy group name of the hit is shown on the second row.
                    return ign.StrGroupName;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
                    return string.Empty;
                }
            }
        }


        /// <summary>
        /// Formats the first detail tagged DD1 as zone type, entry price and target price joined by
        /// hyphens. For a zone type X with entry 100.5 and target 110, the result is "X-100.5-110".
        /// Numbers are formatted with the current culture. It returns empty text when no item is
        /// current, no detail carries the tag, or the lookup throws.
        /// </summary>
        public string DD1Zone
        {
            get
            {
                try
                {
                    if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                    {
                        return string.Empty;
                    }
                    var details = ign.LstHitListDetail.Where(x => x.SS_DD_Flag == "DD1").Select(x => new { zoneType = x.ZoneType, entry = x.ZProEntryPrice, target = x.ZProTargetPrice }).FirstOrDefault();
                    return details != null ? string.Format("{0}-{1}-{2}", details.zoneType, details.entry, details.target) : string.Empty;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same format and fallbacks as DD1Zone, applied to the first detail tagged DD2.
        /// </summary>
        public string DD2Zone
        {
            get
            {
                try
                {
                    if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                    {
                        return string.Empty;
                    }
                    var details = ign.LstHitListDetail.Where(x => x.SS_DD_Flag == "DD2").Select(x => new { zoneType = x.ZoneType, entry = x.ZProEntryPrice, target = x.ZProTargetPrice }).FirstOrDefault();
                    return details != null ? string.Format("{0}-{1}-{2}", details.zoneType, details.entry, details.target) : string.Empty;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same format and fallbacks as DD1Zone, applied to the first detail tagged SS1.
        /// </summary>
        public string SS1Zone
        {
            get
            {
                try
                {
                    if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                    {
                        return string.Empty;
                    }
                    var details = ign.LstHitListDetail.Where(x => x.SS_DD_Flag == "SS1").Select(x => new { zoneType = x.ZoneType, entry = x.ZProEntryPrice, target = x.ZProTargetPrice }).FirstOrDefault();
                    return details != null ? string.Format("{0}-{1}-{2}", details.zoneType, details.entry, details.target) : string.Empty;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same format and fallbacks as DD1Zone, applied to the first detail tagged SS2.
        /// </summary>
        public string SS2Zone
        {
            get
            {
                try
                {
                    if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                    {
                        return string.Empty;
                    }
                    
                    var details = ign.LstHitListDetail.Where(x => x.SS_DD_Flag == "SS2").Select(x => new {zoneType= x.ZoneType,entry = x.ZProEntryPrice, target = x.ZProTargetPrice }).FirstOrDefault();
                    return details != null ? string.Format("{0}-{1}-{2}", details.zoneType, details.entry, details.target) : string.Empty;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.LogException(GeneralEvents.Reference, this, ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Collapsed when no item is current, or when any SS1 detail has IghdUpdateFlag 2. Visible
        /// otherwise, including when the item has no SS1 detail at all. Unlike the zone getters, it
        /// has no try/catch, so an exception from the detail lookup leaves the getter.
        /// </summary>
        public Visibility SS1UpdateFlag
        {
            get
            {
                if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                {
                    return Visibility.Collapsed;
                }
                var details = ign.LstHitListDetail.Where(x => x.SS_DD_Flag == "SS1" && x.IghdUpdateFlag == 2).FirstOrDefault();

                if (details != null)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }


        }

        /// <summary>
        /// Same rule as SS1UpdateFlag for the SS2 detail: a matching detail with IghdUpdateFlag 2
        /// hides the element, and anything else leaves it visible while an item is current.
        /// </summary>
        public Visibility SS2UpdateFlag
        {
            get
            {
                if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                {
                    return Visibility.Collapsed;
                }

                var details = ign.LstHitListDetail.Where(x => x.SS_DD_Flag == "SS2" && x.IghdUpdateFlag == 2).FirstOrDefault();
                if (details != null)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Same rule as SS1UpdateFlag for the DD1 detail. An item with no DD1 detail still yields
        /// Visible.
        /// </summary>
        public Visibility DD1UpdateFlag
        {
            get
            {
                if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                {
                    return Visibility.Collapsed;
                }

                var details = ign.LstHitListDetail.Where(x => x.SS_DD_Flag == "DD1" && x.IghdUpdateFlag == 2).FirstOrDefault();
                if (details != null)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Same rule as SS1UpdateFlag for the DD2 detail. Collapsed means either no current item or
        /// a DD2 detail whose IghdUpdateFlag is 2.
        /// </summary>
        public Visibility DD2UpdateFlag
        {
            get
            {
                if ((ign = IgnitePopupHL.CurrentItem as IgniteHitList) == null)
                {
                    return Visibility.Collapsed;
                }

                var details = ign.LstHitListDetail.Where(x => x.SS_DD_Flag == "DD2" && x.IghdUpdateFlag == 2).FirstOrDefault();
                if (details != null)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
    }
}
