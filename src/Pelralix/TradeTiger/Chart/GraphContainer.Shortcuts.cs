/*
 * Relabels the chart's context-menu items from the shortcut entries held by the session singleton,
 * through one private method of the partial GraphContainer class. The method first resolves every
 * entry it needs by KeyCode. It then walks the menu items one block at a time, writing either a
 * Status-tab-Name string or the bare Name into each item's Text or Header. A few items end up
 * showing their own InputGestureText instead. The cross-hair pair is chosen by the isCrossHair
 * field, so that part depends on the field's value at call time. Any exception ends the pass and
 * goes to ExceptionLogHandler.
 */
using System.Linq;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer 
    {
        #region ShortCuts

        /// <summary>
        /// Labels every context-menu entry of the chart with its session shortcut. Each entry is
        /// keyed by a fixed KeyCode string, so changing a KeyCode here detaches that menu item from
        /// its configured shortcut. Items whose KeyCode is absent from the session collection keep
        /// whatever header they already had, because every branch below requires a non-null match.
        /// </summary>
        private void setShortCutKeys()
        {
            // Any failure while labelling is logged and swallowed. A throw part-way leaves earlier
            // items relabelled and later ones untouched, so the order of the blocks decides which
            // items stay current after an error.
            try
            {
                // Each lookup takes the first entry whose KeyCode matches exactly and
                // case-sensitively. If the collection holds duplicate KeyCodes, only the first one
                // labels the menu, and later duplicates are ignored. A null collection throws here
                // and is caught below, leaving every header as it was.
                var cbir = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(x => x.KeyCode == "Alt+I");
                // Each lookup fetches Global.SessionInfo.Instance and scans the collection from
                // its first element until a KeyCode matches, so every variable here holds either
                // the first matching entry or null. The lambda reads c.KeyCode with no guard, so a
                // null element met before a match throws. The catch then leaves every header
                // untouched, because no item has been written yet.
                var save = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+S");
                var open = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+O");
                var print = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+P");
                // "Ctrl+Alt+I" and the "Alt+I" key used for cbir are different strings, and ==
                // compares the whole string, so neither lookup can pick up the other entry.
                var scalpingchart = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Alt+I");
                var scalpingclose = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Alt+C");
                var otherchart = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Alt+D");
                // Shift+F2 goes to the email item, while Shift+F1 further down goes to
                // endInOneBarToolStripMenuItem. The two never collide, because each lookup
                // compares the full key text.
                var email = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Shift+F2");
                var close = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+C");
                // Ctrl+L, Ctrl+B and Ctrl+K feed mnuGraph_Line, mnuGraph_Bar and
                // mnuGraph_CandleStick. If one of these entries is absent, only that one item is
                // left as it was.
                var line = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+L");
                var bar = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+B");
                var candle = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+K");
                // Ctrl+R (mnuGraph_RemoveLines) and Ctrl+Shift+R (mnuGraph_RetracementLine) are
                // matched separately, so a session entry for one never labels the other.
                var remove = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+R");
                // Function keys carry no modifier here, so the KeyCode is just the key name, as in
                // "F7". An entry stored with a prefix, such as "Ctrl+F7", is not found by this
                // lookup.
                var addstudy = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "F7");
                var removestudy = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "F8");
                var ModifyStudy = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+M");
                var RetracementLine = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+R");
                // Ctrl+Shift+N, Ctrl+Shift+A and Ctrl+Shift+T label the fan, arc and time items.
                // Only the final letter tells these three keys apart.
                var fibFan = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+N");
                var fibArc = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+A");
                var fibtime = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+T");
                var measure = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+M");
                // Ctrl+T labels mnuGraph_TrendLine, whereas Alt+T labels tocityToolStripMenuItem,
                // so the modifier word decides which item an entry reaches.
                var trend = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+T");
                var vertical = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+V");
                var horizontal = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+H");
                var free = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+F");
                var symbol = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+S");
                var text = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+X");
                var tocity = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+T");
                var full = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+F");
                // bar1 is keyed by "Alt+B", not "Alt+1", while bar2 and bar5 use the digit keys
                // "Alt+2" and "Alt+5". An entry keyed "Alt+1" therefore labels none of these three
                // items.
                var bar1 = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+B");
                var bar2 = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+2");
                var bar5 = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+5");
                // F4, F5 and F9 feed the add, start and stop items of the replay group, in that
                // order. These variables are used near the end of the labelling section.
                var backtestadd = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "F4");
                var backteststart = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "F5");
                var backteststop = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "F9");
                // The Shift+Alt+F1 to F3 lookups and the Shift+F1 lookup are each kept on a
                // separate line only for width. They follow the same exact-match rule as the
                // others.
                var backtestone =
                    Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Shift+Alt+F1");
                // The modifier order is part of the match, so an entry stored as "Alt+Shift+F2"
                // does not equal "Shift+Alt+F2". Stored keys must put Shift before Alt here,
                // unlike the Ctrl+Alt and Ctrl+Shift prefixes used elsewhere.
                var backtestday =
                    Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Shift+Alt+F2");
                var backtestreset =
                    Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Shift+Alt+F3");
                // Shift+F1 is looked up after Shift+Alt+F3 but is applied before it below. Lookup
                // order has no effect; only the order of the labelling blocks matters when an
                // exception cuts the pass short.
                var backtestend =
                    Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Shift+F1");
                var backtestadjust = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+A");
                // Alt+D and Alt+R label the set-default and remove-default items, whose
                // non-zero-Status headers are built from different fields.
                var setdefault = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+D");
                var removedefault = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+R");
                // Alt+X feeds one of two items, trackerBallToolStripMenuItem or
                // crossHairToolStripMenuItem, and isCrossHair picks which one further down.
                var crosshair = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+X");
                // This KeyCode names the left Shift key by the literal token "Left_Shift", not by
                // a plain "Shift". A session entry must use this exact spelling to be found.
                var showtools =
                    Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+Left_Shift");
                // Alt+U labels hideUnhideToolsToolStripMenuItem and is separate from Alt+H, which
                // labels mnuGraph_HideUnHide under the gesture-text rewrite. The two items can
                // therefore end up with text in different forms.
                var hideunhidetools = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+U");
                var fibex = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+E");
                // Alt+V and Ctrl+Alt+V are matched as whole strings, so the Ctrl+Alt entry never
                // satisfies the plain Alt+V lookup. They label mnuVolume and mnuVolumePlus
                // respectively.
                var showvol = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+V");
                var showplusvol = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Alt+V");
                var hideunhide = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Alt+H");
                // Ctrl+Shift+K labels mnuGraph_HeikinAshi and Ctrl+Shift+O labels mnuGraph_Renko.
                // Neither interacts with Ctrl+K, which goes to mnuGraph_CandleStick.
                var ashin = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+K");
                var renko = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+O");
                // Ctrl+Shift+D and Ctrl+Shift+U feed the first two labelling blocks below, the
                // demand and supply zone items.
                var demandzone = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+D");
                var supplyzone = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+U");
                var pitchfork = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+P");
                var freehand = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+F");
                var enhancedcandle = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+C");
                // Ctrl+Shift+L labels clearStudyToolStripMenuItem and is distinct from Ctrl+L, the
                // line-chart item.
                var clearstudy = Global.SessionInfo.Instance.ShortCutsColleciton.FirstOrDefault(c => c.KeyCode == "Ctrl+Shift+L");

                // The header pattern used below is Status, then a tab, then Name. For example,
                // Status 5 and Name "Demand Zone" give "5\tDemand Zone", and the tab separates the
                // two parts in the menu text. Status 0 means no active shortcut, so the header is
                // the plain Name.
                if (demandzone != null && demandzone.Status != 0)
                {
                    // This Status-tab-Name value is overwritten by the next statement before
                    // anything in this method reads Text. The method never assigns
                    // InputGestureText, so the value read there is whatever the item already
                    // carries.
                    mnuGraph_DemandZone.Text = string.Concat(demandzone.Status.ToString(), "\t", demandzone.Name);
                    // The header is then replaced by the item's InputGestureText. So whatever that
                    // property holds is what this entry finally shows, in both branches of this
                    // block.
                    mnuGraph_DemandZone.Text = mnuGraph_DemandZone.InputGestureText;
                }
                else if (demandzone != null)
                {
                    // The final assignment matches the one in the Status branch, so for this item
                    // the value of Status does not change the text this method leaves behind.
                    mnuGraph_DemandZone.Text = demandzone.Name;
                    // The demand zone, supply zone and pitchfork blocks call no method on
                    // InputGestureText. A null gesture text is therefore passed to the setter as
                    // it is, rather than throwing the way the Replace calls further down do.
                    mnuGraph_DemandZone.Text = mnuGraph_DemandZone.InputGestureText;
                }

                // Supply zone (Ctrl+Shift+U) repeats the demand zone pattern: it writes an
                // intermediate Status or Name header, then the item's own InputGestureText.
                if (supplyzone != null && supplyzone.Status != 0)
                {
                    mnuGraph_SupplyZone.Text = string.Concat(supplyzone.Status.ToString(), "\t", supplyzone.Name);
                    mnuGraph_SupplyZone.Text = mnuGraph_SupplyZone.InputGestureText;
                }
                else if (supplyzone != null)
                {
                    mnuGraph_SupplyZone.Text = supplyzone.Name;
                    mnuGraph_SupplyZone.Text = mnuGraph_SupplyZone.InputGestureText;
                }

                // Pitchfork (Ctrl+Shift+P) is the last item handled with the plain overwrite from
                // InputGestureText. The two blocks after it rewrite commas instead.
                if (pitchfork != null && pitchfork.Status != 0)
                {
                    mnuGraph_PitchFork.Text = string.Concat(pitchfork.Status.ToString(), "\t", pitchfork.Name);
                    mnuGraph_PitchFork.Text = mnuGraph_PitchFork.InputGestureText;
                }
                else if (pitchfork != null)
                {
                    mnuGraph_PitchFork.Text = pitchfork.Name;
                    mnuGraph_PitchFork.Text = mnuGraph_PitchFork.InputGestureText;
                }

                // Unlike the drawing-tool entries, this item's gesture text has commas turned into
                // plus signs before it becomes the header. For example, "Alt,Shift" would become
                // "Alt+Shift". The plain-name branch does not apply this replacement.
                if (showtools != null && showtools.Status != 0)
                {
                    // Replace(char, char) swaps every comma, not just the first, so gesture text
                    // "Ctrl,Shift,T" becomes "Ctrl+Shift+T". The Status-tab-Name text written on
                    // this line is discarded by that assignment.
                    toolStripShowToolMenu.Text = string.Concat(showtools.Status.ToString(), "\t", showtools.Name);
                    // Replace throws if InputGestureText is null. The catch below would then stop
                    // all remaining items from being relabelled.
                    toolStripShowToolMenu.Text = toolStripShowToolMenu.InputGestureText.Replace(',', '+');
                }
                else if (showtools != null)
                {
                    // This branch never reads InputGestureText, so a null gesture text cannot
                    // throw here. With Status 0 the item shows the raw Name, and only a non-zero
                    // Status switches it to gesture-derived text.
                    toolStripShowToolMenu.Text = showtools.Name;
                }


                // This follows the same comma-to-plus rewrite of InputGestureText as the
                // show-tools entry. It applies only when a shortcut is active.
                if (hideunhide != null && hideunhide.Status != 0)
                {
                    // Alt+H follows the show-tools form: the intermediate Status-tab-Name text is
                    // replaced by the comma-to-plus rewrite of the item's gesture text.
                    mnuGraph_HideUnHide.Text = string.Concat(hideunhide.Status.ToString(), "\t", hideunhide.Name);
                    // A null InputGestureText throws on this line. This block runs before the
                    // hide-unhide-tools, clone, save and open blocks and every later one, so all
                    // of those items would then keep their previous text.
                    mnuGraph_HideUnHide.Text = mnuGraph_HideUnHide.InputGestureText.Replace(',', '+');
                }
                else if (hideunhide != null)
                {
                    mnuGraph_HideUnHide.Text = hideunhide.Name;
                }

                // From here on, each entry uses the plain Status-tab-Name or Name header. Nothing
                // reads back from InputGestureText.
                if (hideunhidetools != null && hideunhidetools.Status != 0)
                {
                    // Only a Status of exactly 0 selects the Name-only branch. A negative Status
                    // such as -1 is non-zero, so it produces "-1\tName" through ToString.
                    hideUnhideToolsToolStripMenuItem.Text = string.Concat(hideunhidetools.Status.ToString(), "\t", hideunhidetools.Name);
                }
                else if (hideunhidetools != null)
                {
                    hideUnhideToolsToolStripMenuItem.Text = hideunhidetools.Name;
                }

                if (cbir != null && cbir.Status != 0)
                {
                    cloneChartToolStripMenuItem.Header = string.Concat(cbir.Status.ToString(), "\t", cbir.Name);
                }
                else if (cbir != null)
                {
                    cloneChartToolStripMenuItem.Header = cbir.Name;
                }

                if (save != null && save.Status != 0)
                {
                    saveChartToolStripMenuItem.Header = string.Concat(save.Status.ToString(), "\t", save.Name);
                }
                else if (save != null)
                {
                    saveChartToolStripMenuItem.Header = save.Name;
                }

                // The Alt+O block and the Alt+S block above each check only their own variable, so
                // a missing save entry never stops the open item from being relabelled.
                if (open != null && open.Status != 0)
                {
                    openChartToolStripMenuItem.Header = string.Concat(open.Status.ToString(), "\t", open.Name);
                }
                else if (open != null)
                {
                    openChartToolStripMenuItem.Header = open.Name;
                }

                // The Ctrl+Alt+C entry labels closeToolStripMenuItem. The Alt+C entry further down
                // labels the two close-chart items.
                if (scalpingclose != null && scalpingclose.Status != 0)
                {
                    closeToolStripMenuItem.Header = string.Concat(scalpingclose.Status.ToString(), "\t", scalpingclose.Name);
                }
                else if (scalpingclose != null)
                {
                    closeToolStripMenuItem.Header = scalpingclose.Name;
                }

                if (email != null && email.Status != 0)
                {
                    emailtoolStripMenuItem.Header = string.Concat(email.Status.ToString(), "\t", email.Name);
                }
                else if (email != null)
                {
                    emailtoolStripMenuItem.Header = email.Name;
                }

                // Ctrl+Alt+D labels otherChartToolStripMenuItem. It is unrelated to Ctrl+Shift+D,
                // which labels the demand zone item at the top.
                if (otherchart != null && otherchart.Status != 0)
                {
                    otherChartToolStripMenuItem.Header = string.Concat(otherchart.Status.ToString(), "\t", otherchart.Name);
                }
                else if (otherchart != null)
                {
                    otherChartToolStripMenuItem.Header = otherchart.Name;
                }

                if (print != null && print.Status != 0)
                {
                    printchart.Header = string.Concat(print.Status.ToString(), "\t", print.Name);
                }
                else if (print != null)
                {
                    printchart.Header = print.Name;
                }

                if (scalpingchart != null && scalpingchart.Status != 0)
                {
                    scalingChartToolStripMenuItem.Header = string.Concat(scalpingchart.Status.ToString(), "\t", scalpingchart.Name);
                }
                else if (scalpingchart != null)
                {
                    scalingChartToolStripMenuItem.Header = scalpingchart.Name;
                }

                // One shortcut labels two menu items, closeChartToolStripMenuItem and
                // CloseChartsToolStripMenuItem. Both always receive identical text.
                if (close != null && close.Status != 0)
                {
                    // Both headers come from one entry, so changing the single Alt+C entry in the
                    // session collection relabels both items on the next call.
                    closeChartToolStripMenuItem.Header = string.Concat(close.Status.ToString(), "\t", close.Name);
                    CloseChartsToolStripMenuItem.Header = string.Concat(close.Status.ToString(), "\t", close.Name);
                }
                else if (close != null)
                {
                    closeChartToolStripMenuItem.Header = close.Name;
                    CloseChartsToolStripMenuItem.Header = close.Name;
                }

                if (line != null && line.Status != 0)
                {
                    mnuGraph_Line.Text = string.Concat(line.Status.ToString(), "\t", line.Name);
                }
                else if (line != null)
                {
                    mnuGraph_Line.Text = line.Name;
                }

                // For example, a Ctrl+B entry with Status 1 and Name "Bar" gives "1\tBar", while
                // Status 0 gives just "Bar".
                if (bar != null && bar.Status != 0)
                {
                    mnuGraph_Bar.Text = string.Concat(bar.Status.ToString(), "\t", bar.Name);
                }
                else if (bar != null)
                {
                    mnuGraph_Bar.Text = bar.Name;
                }

                if (candle != null && candle.Status != 0)
                {
                    mnuGraph_CandleStick.Text = string.Concat(candle.Status.ToString(), "\t", candle.Name);
                }
                else if (candle != null)
                {
                    mnuGraph_CandleStick.Text = candle.Name;
                }

                if (remove != null && remove.Status != 0)
                {
                    mnuGraph_RemoveLines.Text = string.Concat(remove.Status.ToString(), "\t", remove.Name);
                }
                else if (remove != null)
                {
                    mnuGraph_RemoveLines.Text = remove.Name;
                }
                // F7, F8 and then Ctrl+M label the add, remove and modify study items one after
                // another. Their place here means they are relabelled before the Fibonacci and
                // drawing-tool items.
                if (addstudy != null && addstudy.Status != 0)
                {
                    mnuGraph_AddStudy.Text = string.Concat(addstudy.Status.ToString(), "\t", addstudy.Name);
                }
                else if (addstudy != null)
                {
                    mnuGraph_AddStudy.Text = addstudy.Name;
                }

                if (removestudy != null && removestudy.Status != 0)
                {
                    mnuGraph_RemoveStudy.Text = string.Concat(removestudy.Status.ToString(), "\t", removestudy.Name);
                }
                else if (removestudy != null)
                {
                    mnuGraph_RemoveStudy.Text = removestudy.Name;
                }

                if (ModifyStudy != null && ModifyStudy.Status != 0)
                {
                    mnuGraph_ModifyStudy.Text = string.Concat(ModifyStudy.Status.ToString(), "\t", ModifyStudy.Name);
                }
                else if (ModifyStudy != null)
                {
                    mnuGraph_ModifyStudy.Text = ModifyStudy.Name;
                }

                if (RetracementLine != null && RetracementLine.Status != 0)
                {
                    mnuGraph_RetracementLine.Text = string.Concat(RetracementLine.Status.ToString(), "\t", RetracementLine.Name);
                }
                else if (RetracementLine != null)
                {
                    mnuGraph_RetracementLine.Text = RetracementLine.Name;
                }
                // The fan, arc and time items each read their own Ctrl+Shift entry, so a missing
                // one leaves only that item's text as it was.
                if (fibFan != null && fibFan.Status != 0)
                {
                    mnuGraph_FibFan.Text = string.Concat(fibFan.Status.ToString(), "\t", fibFan.Name);
                }
                else if (fibFan != null)
                {
                    mnuGraph_FibFan.Text = fibFan.Name;
                }

                if (fibArc != null && fibArc.Status != 0)
                {
                    mnuGraph_FibArc.Text = string.Concat(fibArc.Status.ToString(), "\t", fibArc.Name);
                }
                else if (fibArc != null)
                {
                    mnuGraph_FibArc.Text = fibArc.Name;
                }
                if (fibtime != null && fibtime.Status != 0)
                {
                    mnuGraph_FibTime.Text = string.Concat(fibtime.Status.ToString(), "\t", fibtime.Name);
                }
                else if (fibtime != null)
                {
                    mnuGraph_FibTime.Text = fibtime.Name;
                }

                // Ctrl+Shift+M labels mnuGraph_MeasureTool, while Ctrl+M labels
                // mnuGraph_ModifyStudy, so the Shift modifier alone separates the two.
                if (measure != null && measure.Status != 0)
                {
                    mnuGraph_MeasureTool.Text = string.Concat(measure.Status.ToString(), "\t", measure.Name);
                }
                else if (measure != null)
                {
                    mnuGraph_MeasureTool.Text = measure.Name;
                }
                // clearStudyToolStripMenuItem takes Header even though it sits between Text-based
                // items. The property follows the item, not its place in the sequence.
                if (clearstudy != null && clearstudy.Status != 0)
                {
                    clearStudyToolStripMenuItem.Header = string.Concat(clearstudy.Status.ToString(), "\t", clearstudy.Name);
                }
                else if (clearstudy != null)
                {
                    clearStudyToolStripMenuItem.Header = clearstudy.Name;
                }

                // Trend, vertical, horizontal, free-line, symbol and text follow one after
                // another, each keyed by its own Ctrl or Ctrl+Shift string, so their labels change
                // independently.
                if (trend != null && trend.Status != 0)
                {
                    mnuGraph_TrendLine.Text = string.Concat(trend.Status.ToString(), "\t", trend.Name);
                }
                else if (trend != null)
                {
                    mnuGraph_TrendLine.Text = trend.Name;
                }

                if (vertical != null && vertical.Status != 0)
                {
                    mnuGraph_VerticalLine.Text = string.Concat(vertical.Status.ToString(), "\t", vertical.Name);
                }
                else if (vertical != null)
                {
                    mnuGraph_VerticalLine.Text = vertical.Name;
                }

                if (horizontal != null && horizontal.Status != 0)
                {
                    mnuGraph_HorizontalLine.Text = string.Concat(horizontal.Status.ToString(), "\t", horizontal.Name);
                }
                else if (horizontal != null)
                {
                    mnuGraph_HorizontalLine.Text = horizontal.Name;
                }

                // Ctrl+F goes to mnuGraph_FreeLine here, while the Ctrl+Shift+F entry is applied
                // to freeHandToolStripMenuItem in the last block.
                if (free != null && free.Status != 0)
                {
                    mnuGraph_FreeLine.Text = string.Concat(free.Status.ToString(), "\t", free.Name);
                }
                else if (free != null)
                {
                    mnuGraph_FreeLine.Text = free.Name;
                }

                // Ctrl+Shift+S labels mnuGraph_Symbol, and Alt+S labels the save item, so the two
                // never share an entry.
                if (symbol != null && symbol.Status != 0)
                {
                    mnuGraph_Symbol.Text = string.Concat(symbol.Status.ToString(), "\t", symbol.Name);
                }
                else if (symbol != null)
                {
                    mnuGraph_Symbol.Text = symbol.Name;
                }

                if (text != null && text.Status != 0)
                {
                    mnuGraph_Text.Text = string.Concat(text.Status.ToString(), "\t", text.Name);
                }
                else if (text != null)
                {
                    mnuGraph_Text.Text = text.Name;
                }

                // Alt+T, Alt+F, Alt+B, Alt+2 and Alt+5 label Header-based items in a row. Each
                // block writes only when its own entry was found.
                if (tocity != null && tocity.Status != 0)
                {
                    tocityToolStripMenuItem.Header = string.Concat(tocity.Status.ToString(), "\t", tocity.Name);
                }
                else if (tocity != null)
                {
                    tocityToolStripMenuItem.Header = tocity.Name;
                }

                if (full != null && full.Status != 0)
                {
                    fullToolStripMenuItem.Header = string.Concat(full.Status.ToString(), "\t", full.Name);
                }
                else if (full != null)
                {
                    fullToolStripMenuItem.Header = full.Name;
                }

                if (bar1 != null && bar1.Status != 0)
                {
                    bar1ToolStripMenuItem.Header = string.Concat(bar1.Status.ToString(), "\t", bar1.Name);
                }
                else if (bar1 != null)
                {
                    bar1ToolStripMenuItem.Header = bar1.Name;
                }

                if (bar2 != null && bar2.Status != 0)
                {
                    bar2ToolStripMenuItem.Header = string.Concat(bar2.Status.ToString(), "\t", bar2.Name);
                }
                else if (bar2 != null)
                {
                    bar2ToolStripMenuItem.Header = bar2.Name;
                }

                if (bar5 != null && bar5.Status != 0)
                {
                    bar5ToolStripMenuItem.Header = string.Concat(bar5.Status.ToString(), "\t", bar5.Name);
                }
                else if (bar5 != null)
                {
                    bar5ToolStripMenuItem.Header = bar5.Name;
                }

                // The replay block covers F4, F5, F9, Shift+Alt+F1/F2/F3, Shift+F1 and Alt+A. Each
                // maps one key to one replay or adjustment menu item.
                if (backtestadd != null && backtestadd.Status != 0)
                {
                    // F4 labels addTocitySetToolStripMenuItem. For example, Status 4 and Name
                    // "Step" give the header "4\tStep".
                    addTocitySetToolStripMenuItem.Header = string.Concat(backtestadd.Status.ToString(), "\t", backtestadd.Name);
                }
                else if (backtestadd != null)
                {
                    addTocitySetToolStripMenuItem.Header = backtestadd.Name;
                }

                // F5 and F9 label the start and stop items. A missing F9 entry leaves the stop
                // item's header unchanged, while the start item is still relabelled.
                if (backteststart != null && backteststart.Status != 0)
                {
                    startToolStripMenuItem.Header = string.Concat(backteststart.Status.ToString(), "\t", backteststart.Name);
                }
                else if (backteststart != null)
                {
                    startToolStripMenuItem.Header = backteststart.Name;
                }

                if (backteststop != null && backteststop.Status != 0)
                {
                    stopToolStripMenuItem.Header = string.Concat(backteststop.Status.ToString(), "\t", backteststop.Name);
                }
                else if (backteststop != null)
                {
                    stopToolStripMenuItem.Header = backteststop.Name;
                }

                // Shift+Alt+F1 labels oneTocitySetToolStripMenuItem, and Shift+Alt+F2 labels
                // onedayoneTocitySetToolStripMenuItem just below.
                if (backtestone != null && backtestone.Status != 0)
                {
                    oneTocitySetToolStripMenuItem.Header = string.Concat(backtestone.Status.ToString(), "\t", backtestone.Name);
                }
                else if (backtestone != null)
                {
                    oneTocitySetToolStripMenuItem.Header = backtestone.Name;
                }

                if (backtestday != null && backtestday.Status != 0)
                {
                    onedayoneTocitySetToolStripMenuItem.Header = string.Concat(backtestday.Status.ToString(), "\t", backtestday.Name);
                }
                else if (backtestday != null)
                {
                    onedayoneTocitySetToolStripMenuItem.Header = backtestday.Name;
                }
                // Shift+F1 is applied here, before Shift+Alt+F3 below, so a throw in this block
                // leaves the reset item with its old header.
                if (backtestend != null && backtestend.Status != 0)
                {
                    endInOneBarToolStripMenuItem.Header = string.Concat(backtestend.Status.ToString(), "\t", backtestend.Name);
                }
                else if (backtestend != null)
                {
                    endInOneBarToolStripMenuItem.Header = backtestend.Name;
                }
                if (backtestreset != null && backtestreset.Status != 0)
                {
                    resetToolStripMenuItem.Header = string.Concat(backtestreset.Status.ToString(), "\t", backtestreset.Name);
                }
                else if (backtestreset != null)
                {
                    resetToolStripMenuItem.Header = backtestreset.Name;
                }
                // Alt+A closes the replay group and, unlike the other blocks in that group, writes
                // Text rather than Header, on mnuGraph_AdjustCorpAction.
                if (backtestadjust != null && backtestadjust.Status != 0)
                {
                    mnuGraph_AdjustCorpAction.Text = string.Concat(backtestadjust.Status.ToString(), "\t", backtestadjust.Name);
                }
                else if (backtestadjust != null)
                {
                    mnuGraph_AdjustCorpAction.Text = backtestadjust.Name;
                }

                // This entry builds its header from KeyCode rather than Status. For example, it
                // shows "Alt+D\tSet Default" when Status is non-zero.
                if (setdefault != null && setdefault.Status != 0)
                {
                    setDefaultChartToolStripMenuItem.Header = string.Concat(setdefault.KeyCode, "\t", setdefault.Name);
                }
                else if (setdefault != null)
                {
                    setDefaultChartToolStripMenuItem.Header = setdefault.Name;
                }

                if (removedefault != null && removedefault.Status != 0)
                {
                    // Alt+R uses the Status form. If both entries have Status 4, the set-default
                    // item shows "Alt+D\tName" while this item shows "4\tName".
                    removeDefaultChartToolStripMenuItem.Header = string.Concat(removedefault.Status.ToString(), "\t", removedefault.Name);
                }
                else if (removedefault != null)
                {
                    removeDefaultChartToolStripMenuItem.Header = removedefault.Name;
                }

                // Only one of the two pointer-mode items carries the label at a time. When
                // isCrossHair is true, the tracker-ball item gets the text and the cross-hair item
                // is blanked. Otherwise the reverse happens. The shortcut therefore appears on the
                // item that switches to the other mode.
                if (crosshair != null && crosshair.Status != 0)
                {
                    // The item chosen depends on isCrossHair as it stands when this method runs,
                    // so a later call with the field flipped moves the label to the other item.
                    if (isCrossHair)
                    {
                        // The null guard checks the item that is blanked, not the item that
                        // receives the text. A null on the other item throws and is caught below.
                        if (GeneralMethods.isNotNull(crossHairToolStripMenuItem))
                        {
                            // For example, Status 2 and Name "Pointer" give the tracker-ball item
                            // "2\tPointer" and leave the cross-hair item empty.
                            trackerBallToolStripMenuItem.Text = string.Concat(crosshair.Status.ToString(), "\t", crosshair.Name);
                            crossHairToolStripMenuItem.Text = "";
                        }
                    }
                    else
                    {
                        if (GeneralMethods.isNotNull(trackerBallToolStripMenuItem))
                        {
                            crossHairToolStripMenuItem.Text = string.Concat(crosshair.Status.ToString(), "\t", crosshair.Name);
                            // Blanking assigns the empty string. This method neither removes the
                            // item from the menu nor hides it; the item just shows no text.
                            trackerBallToolStripMenuItem.Text = "";
                        }
                    }
                }
                else if (crosshair != null)
                {
                    // With no active shortcut, the same swap applies, using the plain Name in
                    // place of the Status-tab-Name text.
                    if (isCrossHair)
                    {
                        // The Status 0 branch uses the same guards as the branch above, so which
                        // item is blanked still depends only on isCrossHair.
                        if (GeneralMethods.isNotNull(crossHairToolStripMenuItem))
                        {
                            trackerBallToolStripMenuItem.Text = crosshair.Name;
                            crossHairToolStripMenuItem.Text = "";
                        }
                    }
                    else
                    {
                        if (GeneralMethods.isNotNull(trackerBallToolStripMenuItem))
                        {
                            crossHairToolStripMenuItem.Text = crosshair.Name;
                            trackerBallToolStripMenuItem.Text = "";
                        }
                    }
                }

                // Ctrl+Shift+E labels fibonacciExtensionToolStripMenuItem through Text, after the
                // pointer pair. A throw in the pointer blocks therefore stops this item and the
                // volume items too.
                if (fibex != null && fibex.Status != 0)
                {
                    fibonacciExtensionToolStripMenuItem.Text = string.Concat(fibex.Status.ToString(), "\t", fibex.Name);
                }
                else if (fibex != null)
                {
                    fibonacciExtensionToolStripMenuItem.Text = fibex.Name;
                }

                // Alt+V and Ctrl+Alt+V each label their own volume item, and one entry's Status
                // has no effect on the other item's text.
                if (showvol != null && showvol.Status != 0)
                {
                    mnuVolume.Text = string.Concat(showvol.Status.ToString(), "\t", showvol.Name);
                }
                else if (showvol != null)
                {
                    mnuVolume.Text = showvol.Name;
                }

                if (showplusvol != null && showplusvol.Status != 0)
                {
                    mnuVolumePlus.Text = string.Concat(showplusvol.Status.ToString(), "\t", showplusvol.Name);
                }
                else if (showplusvol != null)
                {
                    mnuVolumePlus.Text = showplusvol.Name;
                }

                // The entries from here to the end are the chart-type variants and the free-hand
                // tool. They are independent of one another, so their order matters only for how
                // far relabelling gets before an exception.
                if (ashin != null && ashin.Status != 0)
                {
                    mnuGraph_HeikinAshi.Text = string.Concat(ashin.Status.ToString(), "\t", ashin.Name);
                }
                else if (ashin != null)
                {
                    mnuGraph_HeikinAshi.Text = ashin.Name;
                }


                // Ctrl+Shift+O labels mnuGraph_Renko. This block uses nothing from the
                // mnuGraph_HeikinAshi block before it.
                if (renko != null && renko.Status != 0)
                {
                    mnuGraph_Renko.Text = string.Concat(renko.Status.ToString(), "\t", renko.Name);
                }
                else if (renko != null)
                {
                    mnuGraph_Renko.Text = renko.Name;
                }

                // Ctrl+Shift+C labels mnuGraph_EnhancedCandleStick. A throw here leaves this item
                // and the free-hand item as they were.
                if (enhancedcandle != null && enhancedcandle.Status != 0)
                {
                    mnuGraph_EnhancedCandleStick.Text = string.Concat(enhancedcandle.Status.ToString(), "\t", enhancedcandle.Name);
                }
                else if (enhancedcandle != null)
                {
                    mnuGraph_EnhancedCandleStick.Text = enhancedcandle.Name;
                }

                // Ctrl+Shift+F is the last block in the try, so it is relabelled only when every
                // earlier block completed without throwing.
                if (freehand != null && freehand.Status != 0)
                {
                    freeHandToolStripMenuItem.Text = string.Concat(freehand.Status.ToString(), "\t", freehand.Name);
                }
                else if (freehand != null)
                {
                    // After this block the try ends and the method returns, so no items beyond
                    // those named above are changed.
                    freeHandToolStripMenuItem.Text = freehand.Name;
                }

            }
            catch (System.Exception ex)
            {
                // The message carries a fixed method tag plus the exception text and stack trace.
                // The first argument's null parameter is passed unchanged.
                ExceptionLogHandler.LogEvent(Global.GeneralEvents.Reference, null,
                    "GraphContainer:SetShortcutKeys(Exception)" + ex.Message + " " + ex.StackTrace);
            }
        }

        #endregion
    }
}
