/*
 * Sets the captions of the chart's context-menu items from the user's saved keyboard-shortcut
 * settings. Method A first stores the hosting form in graphContainer. It then looks up one
 * shortcut record per menu entry in the UserSettings shortcut collection, matching each record by
 * a localized description taken from StringTable. For each record found, it writes the item's Text
 * as the key, a separator and the description, or as the description alone when no key is
 * assigned. Items whose record is missing keep their current text, and any exception stops the
 * update and goes to the error log, so items already handled keep their new captions.
 */
#pragma warning disable 1591
using System;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using StringTable = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// The method reads ParentForm, so it gives a useful graphContainer only once the control
        /// sits on a form. Calling it again recomputes the captions of every item whose record is
        /// found, using the current settings. It returns nothing and reports failures only through
        /// the error log.
        /// </summary>
        private void A()
        {
            // The single try block also covers the cast and every lookup. A failure at any point
            // skips all the remaining assignments, and the remaining items keep their existing
            // captions.
            try
            {
                // An explicit cast throws InvalidCastException if the parent form is some other
                // Form type, and the catch below then logs it before any caption is set. A null
                // ParentForm casts to null without throwing, and the captions are still updated.
                graphContainer = (GraphContainer)this.ParentForm;
                // Unlike the other lookups, this one matches on AppPageDescription. The record is
                // never used for its own key or text. It serves only as a gate in the fallback
                // branches of the first nine blocks below, which use shortCuts32, 37, 42, 43, 44,
                // 45, 54, 50 and 2.
                ShortCuts shortCuts = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.AppPageDescription == StringTable.Get(62423));
                // Each lookup calls GetInstance again and scans the collection from the start.
                // FirstOrDefault returns the first record whose description is exactly equal under
                // ordinal, case-sensitive string comparison. A later duplicate is never seen, and
                // no match yields null.
                var shortCuts2 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62443));
                var shortCuts9 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62557));
                var shortCuts11 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62568));
                var shortCuts12 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62573));
                var shortCuts25 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62678));
                var shortCuts29 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62728));
                var shortCuts32 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62760));
                var shortCuts33 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62766));
                var shortCuts34 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62773));
                var shortCuts35 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62790));
                var shortCuts37 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62812));
                var shortCuts38 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62819));
                var shortCuts39 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62830));
                var shortCuts40 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62840));
                var shortCuts41 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62846));
                var shortCuts42 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62855));
                var shortCuts43 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62864));
                var shortCuts44 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62870));
                var shortCuts45 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62878));
                var shortCuts46 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62887));
                var shortCuts47 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62896));
                var shortCuts48 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62905));
                var shortCuts49 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62910));
                var shortCuts50 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62919));
                var shortCuts51 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62928));
                var shortCuts52 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62939));
                var shortCuts53 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62947));
                var shortCuts54 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62954));
                var shortCuts55 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62964));
                var shortCuts59 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(62992));
                var shortCuts61 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(63012));
                // The numeric suffixes of these locals skip numbers and do not follow menu order.
                // The pairing of each record with a menu item is set only by the blocks below, for
                // example shortCuts32 with lineToolStripMenuItemSub and shortCuts54 with
                // tsHideUnHide.
                var shortCuts62 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(63023));

                // A missing record leaves lineToolStripMenuItemSub untouched rather than blanking
                // it.
                if (shortCuts32 != null)
                {
                    // The key is compared through its underlying integer, so zero means no key is
                    // assigned, whatever names the key type defines. Any non-zero value, even a
                    // combination, takes the key-plus-description branch.
                    if ((int)shortCuts32.ShortCutKey != 0)
                    {
                        // The caption is built from three parts: the key's ToString text, the
                        // separator string from entry 23287, and the description. With key text K
                        // and description D the result is K, then the separator, then D. The
                        // description comes from the record, which equals the lookup text because
                        // of how the match was made.
                        this.lineToolStripMenuItemSub.Text = string.Concat(shortCuts32.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts32.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts32 != null)
                    {
                        // This branch runs only when the key is zero and the AppPageDescription
                        // record from the first lookup also exists. If that record is absent, a
                        // zero key leaves the item's previous text in place. The same rule holds
                        // in the next eight blocks.
                        this.lineToolStripMenuItemSub.Text = shortCuts32.MenuDescription;
                    }
                }

                // This block follows the same gated rule for barToolStripMenuItemSub, driven by
                // shortCuts37.
                if (shortCuts37 != null)
                {
                    if ((int)shortCuts37.ShortCutKey != 0)
                    {
                        this.barToolStripMenuItemSub.Text = string.Concat(shortCuts37.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts37.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts37 != null)
                    {
                        this.barToolStripMenuItemSub.Text = shortCuts37.MenuDescription;
                    }
                }

                // The candlestick, Renko, Heikin-Ashi and enhanced candlestick items (shortCuts42
                // to 45) each follow the same gated pattern. Each block is independent of the
                // others.
                if (shortCuts42 != null)
                {
                    if ((int)shortCuts42.ShortCutKey != 0)
                    {
                        this.candleStickToolStripMenuItemSub.Text = string.Concat(shortCuts42.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts42.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts42 != null)
                    {
                        this.candleStickToolStripMenuItemSub.Text = shortCuts42.MenuDescription;
                    }
                }

                if (shortCuts43 != null)
                {
                    if ((int)shortCuts43.ShortCutKey != 0)
                    {
                        this.renkoToolStripMenuItemSub.Text = string.Concat(shortCuts43.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts43.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts43 != null)
                    {
                        this.renkoToolStripMenuItemSub.Text = shortCuts43.MenuDescription;
                    }
                }

                // For heikinAshiToolStripMenuItemSub, a zero key with a missing AppPageDescription
                // record leaves the text unchanged, as in the blocks above.
                if (shortCuts44 != null)
                {
                    if ((int)shortCuts44.ShortCutKey != 0)
                    {
                        this.heikinAshiToolStripMenuItemSub.Text = string.Concat(shortCuts44.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts44.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts44 != null)
                    {
                        this.heikinAshiToolStripMenuItemSub.Text = shortCuts44.MenuDescription;
                    }
                }

                if (shortCuts45 != null)
                {
                    if ((int)shortCuts45.ShortCutKey != 0)
                    {
                        this.enhancedCandleStickChartToolStripMenuItemSub.Text = string.Concat(shortCuts45.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts45.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts45 != null)
                    {
                        this.enhancedCandleStickChartToolStripMenuItemSub.Text = shortCuts45.MenuDescription;
                    }
                }

                // The blocks run in a different order from the lookups: shortCuts54 comes before
                // shortCuts50 here. Order matters only when an exception occurs partway, because
                // it decides which items were already updated.
                if (shortCuts54 != null)
                {
                    if ((int)shortCuts54.ShortCutKey != 0)
                    {
                        this.tsHideUnHide.Text = string.Concat(shortCuts54.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts54.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts54 != null)
                    {
                        this.tsHideUnHide.Text = shortCuts54.MenuDescription;
                    }
                }

                // tsRemoveLinesSub is driven by shortCuts50 under the same gate.
                if (shortCuts50 != null)
                {
                    if ((int)shortCuts50.ShortCutKey != 0)
                    {
                        this.tsRemoveLinesSub.Text = string.Concat(shortCuts50.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts50.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts50 != null)
                    {
                        this.tsRemoveLinesSub.Text = shortCuts50.MenuDescription;
                    }
                }

                // This is the last block gated on the AppPageDescription record. It drives
                // tsChartBookSettingsSub from shortCuts2, which was the second lookup.
                if (shortCuts2 != null)
                {
                    if ((int)shortCuts2.ShortCutKey != 0)
                    {
                        this.tsChartBookSettingsSub.Text = string.Concat(shortCuts2.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts2.MenuDescription);
                    }
                    else if (shortCuts != null && shortCuts2 != null)
                    {
                        this.tsChartBookSettingsSub.Text = shortCuts2.MenuDescription;
                    }
                }

                // This lookup runs only after the nine gated blocks have finished. A failure here
                // therefore leaves those nine items already updated.
                var shortCuts65 = UserSettings.GetInstance().ShortCutsColleciton.FirstOrDefault(c => c.MenuDescription == StringTable.Get(63047));

                if (shortCuts65 != null)
                {
                    // The pitch-fork item has no AppPageDescription gate. A zero key always falls
                    // to the description-only caption, as long as the record exists.
                    if ((int)shortCuts65.ShortCutKey != 0)
                    {
                        this.pitchForkToolStripMenuItemSub.Text = string.Concat(shortCuts65.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts65.MenuDescription);
                        this.pitchForkToolStripMenuItemSub.Text = this.pitchForkToolStripMenuItemSub.Text;
                    }
                    else
                    {
                        // This assigns the bare description, with no separator or key text.
                        this.pitchForkToolStripMenuItemSub.Text = shortCuts65.MenuDescription;
                        this.pitchForkToolStripMenuItemSub.Text = this.pitchForkToolStripMenuItemSub.Text;
                    }
                }

                // From this block onward, each fallback re-tests only the record itself, which is
                // already known to be non-null. A zero key therefore always gives the
                // description-only caption, whatever the first lookup found.
                if (shortCuts9 != null)
                {
                    if ((int)shortCuts9.ShortCutKey != 0)
                    {
                        // tsRemoveStudySub gets the key, separator and description. Like every
                        // other item except the hide/unhide-study one, any commas produced by the
                        // key text stay as they are.
                        this.tsRemoveStudySub.Text = string.Concat(shortCuts9.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts9.MenuDescription);
                    }
                    else if (shortCuts9 != null)
                    {
                        this.tsRemoveStudySub.Text = shortCuts9.MenuDescription;
                    }
                }

                // tsModifyStudySub is driven by shortCuts11 and follows the same ungated pattern.
                if (shortCuts11 != null)
                {
                    if ((int)shortCuts11.ShortCutKey != 0)
                    {
                        this.tsModifyStudySub.Text = string.Concat(shortCuts11.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts11.MenuDescription);
                    }
                    else if (shortCuts11 != null)
                    {
                        this.tsModifyStudySub.Text = shortCuts11.MenuDescription;
                    }
                }

                // tsHideUnhideStudySub is the only item whose key caption is post-processed after
                // it is built.
                if (shortCuts12 != null)
                {
                    if ((int)shortCuts12.ShortCutKey != 0)
                    {
                        this.tsHideUnhideStudySub.Text = string.Concat(shortCuts12.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts12.MenuDescription);
                        // Every comma in the finished caption becomes a plus sign. This includes
                        // commas in the key text, as a flags enum's ToString produces for combined
                        // values, but also any commas in the separator or description. For
                        // example, key text "A, B" becomes "A+ B", with the space kept.
                        this.tsHideUnhideStudySub.Text = this.tsHideUnhideStudySub.Text.Replace(',', '+');
                    }
                    else if (shortCuts12 != null)
                    {
                        // No replacement is applied on this path, so a description containing
                        // commas keeps them.
                        this.tsHideUnhideStudySub.Text = shortCuts12.MenuDescription;
                    }
                }

                // mnuGraph_RetracementLineSub is driven by shortCuts38.
                if (shortCuts38 != null)
                {
                    if ((int)shortCuts38.ShortCutKey != 0)
                    {
                        this.mnuGraph_RetracementLineSub.Text = string.Concat(shortCuts38.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts38.MenuDescription);
                    }
                    else if (shortCuts38 != null)
                    {
                        this.mnuGraph_RetracementLineSub.Text = shortCuts38.MenuDescription;
                    }
                }

                // The five drawing-tool items are filled in this order: shortCuts47 to item 1,
                // shortCuts48 to item 2, shortCuts51 to item 4, shortCuts53 to item 5 and
                // shortCuts49 to item 3. The item numbers do not follow the record suffixes.
                if (shortCuts47 != null)
                {
                    if ((int)shortCuts47.ShortCutKey != 0)
                    {
                        this.drawingToolMenuItem1.Text = string.Concat(shortCuts47.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts47.MenuDescription);
                    }
                    else if (shortCuts47 != null)
                    {
                        this.drawingToolMenuItem1.Text = shortCuts47.MenuDescription;
                    }
                }

                // drawingToolMenuItem2 takes its caption from shortCuts48.
                if (shortCuts48 != null)
                {
                    if ((int)shortCuts48.ShortCutKey != 0)
                    {
                        this.drawingToolMenuItem2.Text = string.Concat(shortCuts48.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts48.MenuDescription);
                    }
                    else if (shortCuts48 != null)
                    {
                        this.drawingToolMenuItem2.Text = shortCuts48.MenuDescription;
                    }
                }

                // drawingToolMenuItem4 is driven by shortCuts51, not by the numerically next
                // record.
                if (shortCuts51 != null)
                {
                    if ((int)shortCuts51.ShortCutKey != 0)
                    {
                        this.drawingToolMenuItem4.Text = string.Concat(shortCuts51.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts51.MenuDescription);
                    }
                    else if (shortCuts51 != null)
                    {
                        this.drawingToolMenuItem4.Text = shortCuts51.MenuDescription;
                    }
                }

                // drawingToolMenuItem5 takes its caption from shortCuts53.
                if (shortCuts53 != null)
                {
                    if ((int)shortCuts53.ShortCutKey != 0)
                    {
                        this.drawingToolMenuItem5.Text = string.Concat(shortCuts53.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts53.MenuDescription);
                    }
                    else if (shortCuts53 != null)
                    {
                        this.drawingToolMenuItem5.Text = shortCuts53.MenuDescription;
                    }
                }

                // drawingToolMenuItem3 is filled last of the five, from shortCuts49.
                if (shortCuts49 != null)
                {
                    if ((int)shortCuts49.ShortCutKey != 0)
                    {
                        this.drawingToolMenuItem3.Text = string.Concat(shortCuts49.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts49.MenuDescription);
                    }
                    else if (shortCuts49 != null)
                    {
                        this.drawingToolMenuItem3.Text = shortCuts49.MenuDescription;
                    }
                }

                // The trend, vertical, horizontal and free line items are driven by shortCuts40,
                // 41, 39 and 61 in that order.
                if (shortCuts40 != null)
                {
                    if ((int)shortCuts40.ShortCutKey != 0)
                    {
                        this.mnuGraph_TrendLineSub.Text = string.Concat(shortCuts40.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts40.MenuDescription);
                    }
                    else if (shortCuts40 != null)
                    {
                        this.mnuGraph_TrendLineSub.Text = shortCuts40.MenuDescription;
                    }
                }

                // mnuGraph_VerticalLineSub is driven by shortCuts41.
                if (shortCuts41 != null)
                {
                    if ((int)shortCuts41.ShortCutKey != 0)
                    {
                        this.mnuGraph_VerticalLineSub.Text = string.Concat(shortCuts41.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts41.MenuDescription);
                    }
                    else if (shortCuts41 != null)
                    {
                        this.mnuGraph_VerticalLineSub.Text = shortCuts41.MenuDescription;
                    }
                }

                // mnuGraph_HorizontalLineSub uses shortCuts39, which was looked up before the
                // trend and vertical records.
                if (shortCuts39 != null)
                {
                    if ((int)shortCuts39.ShortCutKey != 0)
                    {
                        this.mnuGraph_HorizontalLineSub.Text = string.Concat(shortCuts39.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts39.MenuDescription);
                    }
                    else if (shortCuts39 != null)
                    {
                        this.mnuGraph_HorizontalLineSub.Text = shortCuts39.MenuDescription;
                    }
                }

                // mnuGraph_FreeLineSub uses shortCuts61, which was one of the last lookups in the
                // list.
                if (shortCuts61 != null)
                {
                    if ((int)shortCuts61.ShortCutKey != 0)
                    {
                        this.mnuGraph_FreeLineSub.Text = string.Concat(shortCuts61.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts61.MenuDescription);
                    }
                    else if (shortCuts61 != null)
                    {
                        this.mnuGraph_FreeLineSub.Text = shortCuts61.MenuDescription;
                    }
                }

                // mnuGraph_SymbolSub is driven by shortCuts25.
                if (shortCuts25 != null)
                {
                    if ((int)shortCuts25.ShortCutKey != 0)
                    {
                        this.mnuGraph_SymbolSub.Text = string.Concat(shortCuts25.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts25.MenuDescription);
                    }
                    else if (shortCuts25 != null)
                    {
                        this.mnuGraph_SymbolSub.Text = shortCuts25.MenuDescription;
                    }
                }

                // mnuGraph_TextSub is driven by shortCuts46.
                if (shortCuts46 != null)
                {
                    if ((int)shortCuts46.ShortCutKey != 0)
                    {
                        this.mnuGraph_TextSub.Text = string.Concat(shortCuts46.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts46.MenuDescription);
                    }
                    else if (shortCuts46 != null)
                    {
                        this.mnuGraph_TextSub.Text = shortCuts46.MenuDescription;
                    }
                }

                // The zoom box, zoom in, zoom out and zoom reset items use shortCuts29, 33, 34 and
                // 35 respectively.
                if (shortCuts29 != null)
                {
                    if ((int)shortCuts29.ShortCutKey != 0)
                    {
                        this.tsZoomBoxSub.Text = string.Concat(shortCuts29.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts29.MenuDescription);
                    }
                    else if (shortCuts29 != null)
                    {
                        this.tsZoomBoxSub.Text = shortCuts29.MenuDescription;
                    }
                }

                // tsZoomInSub is driven by shortCuts33.
                if (shortCuts33 != null)
                {
                    if ((int)shortCuts33.ShortCutKey != 0)
                    {
                        this.tsZoomInSub.Text = string.Concat(shortCuts33.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts33.MenuDescription);
                    }
                    else if (shortCuts33 != null)
                    {
                        this.tsZoomInSub.Text = shortCuts33.MenuDescription;
                    }
                }

                // tsZoomOutSub is driven by shortCuts34.
                if (shortCuts34 != null)
                {
                    if ((int)shortCuts34.ShortCutKey != 0)
                    {
                        this.tsZoomOutSub.Text = string.Concat(shortCuts34.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts34.MenuDescription);
                    }
                    else if (shortCuts34 != null)
                    {
                        this.tsZoomOutSub.Text = shortCuts34.MenuDescription;
                    }
                }

                // tsZoomResetSub is driven by shortCuts35.
                if (shortCuts35 != null)
                {
                    if ((int)shortCuts35.ShortCutKey != 0)
                    {
                        this.tsZoomResetSub.Text = string.Concat(shortCuts35.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts35.MenuDescription);
                    }
                    else if (shortCuts35 != null)
                    {
                        this.tsZoomResetSub.Text = shortCuts35.MenuDescription;
                    }
                }

                // fibonacciExtensionToolStripMenuItemSub is driven by shortCuts52.
                if (shortCuts52 != null)
                {
                    if ((int)shortCuts52.ShortCutKey != 0)
                    {
                        this.fibonacciExtensionToolStripMenuItemSub.Text = string.Concat(shortCuts52.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts52.MenuDescription);
                    }
                    else if (shortCuts52 != null)
                    {
                        this.fibonacciExtensionToolStripMenuItemSub.Text = shortCuts52.MenuDescription;
                    }
                }

                // The tsCopyTo block uses a plain else, with the same effect as the re-tested
                // branches: a zero key gives the description alone.
                if (shortCuts55 != null)
                {
                    if ((int)shortCuts55.ShortCutKey != 0)
                    {
                        this.tsCopyTo.Text = string.Concat(shortCuts55.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts55.MenuDescription);
                    }
                    else
                    {
                        this.tsCopyTo.Text = shortCuts55.MenuDescription;
                    }
                }

                // tsMousePointerMain is driven by shortCuts59.
                if (shortCuts59 != null)
                {
                    if ((int)shortCuts59.ShortCutKey != 0)
                    {
                        this.tsMousePointerMain.Text = string.Concat(shortCuts59.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts59.MenuDescription);
                    }
                    else if (shortCuts59 != null)
                    {
                        this.tsMousePointerMain.Text = shortCuts59.MenuDescription;
                    }
                }

                // freeHandToolStripMenuItem is the last item set. A failure anywhere earlier
                // leaves it unchanged.
                if (shortCuts62 != null)
                {
                    if ((int)shortCuts62.ShortCutKey != 0)
                    {
                        this.freeHandToolStripMenuItem.Text = string.Concat(shortCuts62.ShortCutKey.ToString(), StringTable.Get(23287), shortCuts62.MenuDescription);
                    }
                    else if (shortCuts62 != null)
                    {
                        this.freeHandToolStripMenuItem.Text = shortCuts62.MenuDescription;
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry is built from table text, the stack trace, a second table string
                // and the exception message, in that order. The first argument is null. The
                // exception is not rethrown, so the caller never learns that captions may be only
                // partly updated.
                GeneralEvents.Reference.WriteErrorLog(null, string.Concat(StringTable.Get(62417), ex.StackTrace, StringTable.Get(1008), ex.Message));
            }
        }
    }
}
