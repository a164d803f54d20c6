/*
 * Three private members of the report control: D lays out the panel for the current user kind and
 * a report type, E adds column definitions to dtReportChild and then passes a three-column key for
 * it to CTX, and F passes null for up to three entries looked up from gridControl. D works in
 * three passes: one keyed on the user kind, a common baseline that collapses most members, then
 * one keyed on the report type. Because each later pass runs after the earlier ones, a value
 * passed there for the same member comes last. Every method catches any exception and hands this
 * and a message built from it to PSY, so a failure stops that method's remaining calls without
 * undoing calls already made.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class CashReportWindowRep : UserControl, IComponentConnector
    {
        /// <summary>
        /// The user switch runs first, then the baseline, then the report switch, so a report case
        /// can override both. For example, User.One with DynamicRep passes 75 for hj and Collapsed
        /// for ho, but report case 4 then passes 125 and Visible. A null reportType stops after the
        /// baseline.
        /// </summary>
        private void D(string reportType)
        {
            // index starts at 0 and only holds a real value once XTX reports a match for
            // reportType; when there is no match, it is never read.
            int index = default;
            try
            {
                // User kinds other than One, Five and Sixteen match no case, so they skip the
                // first pass and go straight to the baseline.
                User user = global::A.EPX.A();
                switch (user)
                {
                    case User.One:
                    {
                        global::A.FYX.A(ir, Visibility.Collapsed);
                        // The dynamic layout needs both FUX to return true and DynamicRep on CPX's
                        // result; with either false, this user gets the same ho, ic and jh values
                        // as User.Five and User.Sixteen, plus 125 for hj.
                        if (global::A.FUX.A() && global::A.CPX.A().DynamicRep)
                        {
                            global::A.FYX.A(ho, Visibility.Collapsed);
                            global::A.FYX.A(ic, Visibility.Visible);
                            global::A.AFY.A(jh, global::A.JLX.A(15345));
                            global::A.TEY.A(hj, 75);
                        }
                        else
                        {
                            global::A.TEY.A(hj, 125);
                            global::A.FYX.A(ho, Visibility.Visible);
                            global::A.FYX.A(ic, Visibility.Collapsed);
                            global::A.AFY.A(jh, global::A.JLX.A(15324));
                        }
                        break;
                    }
                    case User.Five:
                    {
                        global::A.AFY.A(jh, global::A.JLX.A(15324));
                        global::A.FYX.A(ho, Visibility.Visible);
                        global::A.FYX.A(ic, Visibility.Collapsed);
                        // ir is passed Visible only when BPX returns true and
                        // IsAdvanceOrderEnabled is set; otherwise it gets Collapsed, the value One
                        // and Sixteen always pass for it.
                        if (global::A.BPX.A() && global::A.CPX.A().IsAdvanceOrderEnabled)
                        {
                            global::A.FYX.A(ir, Visibility.Visible);
                        }
                        else
                        {
                            global::A.FYX.A(ir, Visibility.Collapsed);
                        }
                        break;
                    }
                    // Passes the same values as the non-dynamic User.One path, except that nothing
                    // is passed for hj here.
                    case User.Sixteen:
                    {
                        global::A.FYX.A(ir, Visibility.Collapsed);
                        global::A.FYX.A(ho, Visibility.Visible);
                        global::A.FYX.A(ic, Visibility.Collapsed);
                        global::A.AFY.A(jh, global::A.JLX.A(15324));
                        break;
                    }
                }
                // The baseline runs for every user kind and every report type, so each report case
                // below starts from this state. il and ib are the only members here passed
                // Visible.
                global::A.FYX.A(hw, Visibility.Collapsed);
                global::A.FYX.A(iq, Visibility.Collapsed);
                global::A.FYX.A(jx, Visibility.Collapsed);
                global::A.FYX.A(im, Visibility.Collapsed);
                global::A.FYX.A(hp, Visibility.Collapsed);
                global::A.FYX.A(il, Visibility.Visible);
                global::A.FYX.A(ht, Visibility.Collapsed);
                global::A.FYX.A(hl, Visibility.Collapsed);
                global::A.FYX.A(hm, Visibility.Collapsed);
                global::A.FYX.A(hn, Visibility.Collapsed);
                global::A.FYX.A(ig, Visibility.Collapsed);
                // gvCash gets true here. Only report cases 0 and 2 pass false later, so every
                // other case keeps true.
                global::A.ZEY.A(gvCash, true);
                global::A.FYX.A(jt, Visibility.Collapsed);
                // Both values are GridLength: jc gets a star weight of 0.0001, a tiny proportional
                // share rather than zero, while jd gets an absolute size of 0 pixels.
                global::A.WBY.A(jc, new GridLength(0.0001, GridUnitType.Star));
                global::A.WBY.A(jd, new GridLength(0, GridUnitType.Pixel));
                global::A.FYX.A(ib, Visibility.Visible);
                global::A.FYX.A(ju, Visibility.Collapsed);
                global::A.FYX.A(kd, Visibility.Collapsed);
                global::A.FYX.A(id, Visibility.Collapsed);
                // Passing null for id here means only report case 0 passes it a non-null second
                // value; every other case keeps null.
                global::A.OTY.A(id, null);
                global::A.FYX.A(ii, Visibility.Collapsed);
                global::A.FYX.A(ik, Visibility.Collapsed);
                global::A.FYX.A(jb, Visibility.Collapsed);
                // Without a report type, nothing beyond the user and baseline passes is applied.
                if (reportType != null)
                {
                    // The table from report type to case number is built on the first call with a
                    // non-null reportType and stored in YKX.U, so later calls reuse the same ten
                    // entries instead of rebuilding them.
                    if (global::A.YKX.U == null)
                    {
                        // Each key string maps to one number from 0 to 9, and the switch below
                        // uses those numbers, so adding a report type needs both a new entry here
                        // and a matching case.
                        Dictionary<string, int> reportIndexes = global::A.ZTX.A(10);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(7621), 0);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(5378), 1);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(8898), 2);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(5031), 3);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(28692), 4);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(28723), 5);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(28756), 6);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(28777), 7);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(28798), 8);
                        global::A.YTX.A(reportIndexes, global::A.JLX.A(28827), 9);
                        global::A.YKX.U = reportIndexes;
                    }
                    // A reportType missing from the table leaves the layout exactly as the
                    // baseline set it.
                    if (global::A.XTX.A(global::A.YKX.U, reportType, ref index))
                    {
                        switch (index)
                        {
                            case 0:
                            {
                                // Cases 0 and 2 are the only report cases that pass false for
                                // gvCash, overriding the baseline true.
                                global::A.ZEY.A(gvCash, false);
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.WEY.A(hq, global::A.JLX.A(13508));
                                global::A.WEY.A(hr, global::A.JLX.A(2789));
                                global::A.WEY.A(hs, global::A.JLX.A(2816));
                                global::A.FYX.A(ij, Visibility.Visible);
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(hq, Visibility.Visible);
                                global::A.FYX.A(hr, Visibility.Visible);
                                global::A.FYX.A(hs, Visibility.Visible);
                                global::A.FYX.A(hu, Visibility.Visible);
                                global::A.FYX.A(hv, Visibility.Visible);
                                global::A.FYX.A(iq, Visibility.Visible);
                                // Only User.One always gets id shown with the 29322 value;
                                // User.Five gets it only when PTY returns a number above zero, and
                                // any other user leaves id collapsed with the null from the
                                // baseline.
                                if (global::A.EPX.A() == User.One)
                                {
                                    global::A.WEY.A(id, global::A.JLX.A(29293));
                                    global::A.OTY.A(id, global::A.JLX.A(29322));
                                    global::A.FYX.A(id, Visibility.Visible);
                                }
                                else if (global::A.EPX.A() == User.Five)
                                {
                                    if (global::A.PTY.A() > 0)
                                    {
                                        global::A.WEY.A(id, global::A.JLX.A(29401));
                                        global::A.OTY.A(id, global::A.JLX.A(29322));
                                        global::A.FYX.A(id, Visibility.Visible);
                                    }
                                }
                                global::A.FYX.A(ie, Visibility.Collapsed);
                                global::A.FYX.A(ig, Visibility.Collapsed);
                                global::A.FYX.A(iu, Visibility.Visible);
                                global::A.FYX.A(ix, Visibility.Visible);
                                global::A.FYX.A(iy, Visibility.Visible);
                                global::A.FYX.A(iz, Visibility.Visible);
                                global::A.FYX.A(iv, Visibility.Visible);
                                global::A.GGY.A(iw, global::A.JLX.A(29446));
                                // ix gets a fixed sequence: AZX first, then ZYX with each string
                                // in turn, then 0 for UYX. With the module check false it gets 5
                                // strings, with it true 10, since five are added only inside that
                                // check.
                                global::A.AZX.A(global::A.XNX.A(ix));
                                global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(11019));
                                global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(8650));
                                global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(8800));
                                global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(28864));
                                // Either of the two modules in UserInfo.DicModule is enough to add
                                // the five extra strings.
                                if (global::A.XEY.A(UserInfo.DicModule, eAccessModule.WatchFlashNews) || global::A.XEY.A(UserInfo.DicModule, eAccessModule.Landscape))
                                {
                                    global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(28879));
                                    global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(28902));
                                    global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(28929));
                                    global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(28954));
                                    global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(28981));
                                }
                                // This string is always added last, after the optional five.
                                global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(8663));
                                global::A.UYX.A(ix, 0);
                                global::A.FYX.A(ja, Visibility.Visible);
                                // When NTY returns true, ht is passed Visible for users One, Five
                                // and Sixteen no matter what the inner checks return, since both
                                // branches pass the same value. Other user kinds keep the baseline
                                // Collapsed. When NTY returns false, ht is collapsed.
                                if (global::A.NTY.A())
                                {
                                    switch (global::A.EPX.A())
                                    {
                                        case User.One:
                                        {
                                            // The checks are still made, and with || the second is
                                            // skipped when the first returns true, but they do not
                                            // change the value passed for ht.
                                            if (global::A.KTY.A() || global::A.JTY.A())
                                            {
                                                global::A.FYX.A(ht, Visibility.Visible);
                                            }
                                            else
                                            {
                                                global::A.FYX.A(ht, Visibility.Visible);
                                            }
                                            break;
                                        }
                                        case User.Five:
                                        {
                                            if (global::A.ITY.A() || global::A.HTY.A())
                                            {
                                                global::A.FYX.A(ht, Visibility.Visible);
                                            }
                                            else
                                            {
                                                global::A.FYX.A(ht, Visibility.Visible);
                                            }
                                            break;
                                        }
                                        case User.Sixteen:
                                        {
                                            if (global::A.MTY.A() || global::A.LTY.A())
                                            {
                                                global::A.FYX.A(ht, Visibility.Visible);
                                            }
                                            else
                                            {
                                                global::A.FYX.A(ht, Visibility.Visible);
                                            }
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    global::A.FYX.A(ht, Visibility.Collapsed);
                                }
                                break;
                            }
                            // Unlike case 0, this case keeps gvCash at true, passes Collapsed for
                            // hu, hv, iz and iv, and fills ix with just three strings.
                            case 1:
                            {
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.WEY.A(hq, global::A.JLX.A(29467));
                                global::A.WEY.A(hr, global::A.JLX.A(13521));
                                global::A.WEY.A(hs, global::A.JLX.A(13620));
                                global::A.FYX.A(ij, Visibility.Visible);
                                // id gets the 29492 text but is passed Collapsed right after, so
                                // it stays hidden in this case; case 3 passes the same text and
                                // shows it.
                                global::A.WEY.A(id, global::A.JLX.A(29492));
                                global::A.FYX.A(id, Visibility.Collapsed);
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(ie, Visibility.Visible);
                                global::A.FYX.A(hq, Visibility.Visible);
                                global::A.FYX.A(hr, Visibility.Visible);
                                global::A.FYX.A(hs, Visibility.Visible);
                                global::A.FYX.A(hu, Visibility.Collapsed);
                                global::A.FYX.A(hv, Visibility.Collapsed);
                                global::A.FYX.A(ja, Visibility.Visible);
                                global::A.FYX.A(iq, Visibility.Visible);
                                global::A.FYX.A(iu, Visibility.Visible);
                                global::A.FYX.A(ix, Visibility.Visible);
                                global::A.FYX.A(iy, Visibility.Visible);
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                global::A.FYX.A(iv, Visibility.Collapsed);
                                global::A.FYX.A(jx, Visibility.Visible);
                                // kb gets its own text per case: 29531 here, 29634 in case 3. kc
                                // is collapsed here but shown in case 3.
                                global::A.WEY.A(kb, global::A.JLX.A(29531));
                                global::A.FYX.A(kb, Visibility.Visible);
                                global::A.FYX.A(kc, Visibility.Collapsed);
                                global::A.FYX.A(ka, Visibility.Visible);
                                // This step gives iw a different string from case 0, so each case
                                // clears and refills the shared members itself instead of relying
                                // on a previous case's values.
                                global::A.GGY.A(iw, global::A.JLX.A(29556));
                                global::A.AZX.A(global::A.XNX.A(ix));
                                global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(11019));
                                global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(6425));
                                global::A.ZYX.A(global::A.XNX.A(ix), global::A.JLX.A(6060));
                                global::A.UYX.A(ix, 0);
                                // jz gets the same 29581 string in cases 1 and 3.
                                global::A.GGY.A(jz, global::A.JLX.A(29581));
                                break;
                            }
                            case 2:
                            {
                                // Case 2 hides the whole iu, ix, iy, iz and iv group and ja, and
                                // passes Visible for hj and ik. It is the only case that can show
                                // hl, hm and hn.
                                global::A.ZEY.A(gvCash, false);
                                global::A.FYX.A(iq, Visibility.Visible);
                                global::A.FYX.A(iu, Visibility.Collapsed);
                                global::A.FYX.A(ix, Visibility.Collapsed);
                                global::A.FYX.A(iy, Visibility.Collapsed);
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                global::A.FYX.A(iv, Visibility.Collapsed);
                                global::A.FYX.A(hj, Visibility.Visible);
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.FYX.A(hq, Visibility.Collapsed);
                                global::A.FYX.A(hr, Visibility.Collapsed);
                                global::A.FYX.A(hs, Visibility.Collapsed);
                                global::A.FYX.A(hu, Visibility.Collapsed);
                                global::A.FYX.A(hv, Visibility.Collapsed);
                                global::A.FYX.A(id, Visibility.Collapsed);
                                global::A.FYX.A(ih, Visibility.Visible);
                                global::A.FYX.A(ij, Visibility.Collapsed);
                                global::A.FYX.A(ie, Visibility.Collapsed);
                                global::A.FYX.A(il, Visibility.Visible);
                                // The result of GTY, passed through FTY, is compared with the
                                // 29606 string. On a match, hl, hm and hn are shown; otherwise
                                // they stay collapsed from the baseline. Case 3 uses the same
                                // check for ig and hw.
                                if (global::A.AOX.A(global::A.FTY.A(global::A.GTY.A()), global::A.JLX.A(29606)))
                                {
                                    global::A.FYX.A(hl, Visibility.Visible);
                                    global::A.FYX.A(hm, Visibility.Visible);
                                    global::A.FYX.A(hn, Visibility.Visible);
                                }
                                global::A.FYX.A(ja, Visibility.Collapsed);
                                global::A.FYX.A(ik, Visibility.Visible);
                                break;
                            }
                            // Several members get the same value twice in this case (iq, iu, ix,
                            // iy, iz and ih). What counts is the last value passed, and these
                            // repeats do not change it.
                            case 3:
                            {
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.FYX.A(iq, Visibility.Visible);
                                global::A.FYX.A(hw, Visibility.Collapsed);
                                global::A.FYX.A(iu, Visibility.Visible);
                                global::A.FYX.A(ix, Visibility.Collapsed);
                                global::A.FYX.A(iy, Visibility.Visible);
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                // Unlike case 1, id is shown here with the 29492 text.
                                global::A.WEY.A(id, global::A.JLX.A(29492));
                                global::A.FYX.A(id, Visibility.Visible);
                                global::A.WEY.A(hq, global::A.JLX.A(29613));
                                global::A.FYX.A(hq, Visibility.Visible);
                                global::A.FYX.A(hr, Visibility.Collapsed);
                                global::A.FYX.A(hs, Visibility.Collapsed);
                                global::A.FYX.A(hu, Visibility.Collapsed);
                                global::A.FYX.A(hv, Visibility.Collapsed);
                                global::A.FYX.A(iq, Visibility.Visible);
                                global::A.FYX.A(iu, Visibility.Visible);
                                global::A.FYX.A(ix, Visibility.Collapsed);
                                global::A.FYX.A(iy, Visibility.Visible);
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                global::A.FYX.A(iv, Visibility.Collapsed);
                                global::A.FYX.A(ja, Visibility.Visible);
                                // jb is shown only for User.One. Every other user keeps the
                                // baseline Collapsed for jb.
                                if (global::A.EPX.A() == User.One)
                                {
                                    global::A.FYX.A(jb, Visibility.Visible);
                                }
                                // ie is passed Collapsed here and Visible a few lines below, so it
                                // ends Visible in this case.
                                global::A.FYX.A(ie, Visibility.Collapsed);
                                global::A.FYX.A(ig, Visibility.Collapsed);
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(ij, Visibility.Visible);
                                global::A.FYX.A(ie, Visibility.Visible);
                                global::A.FYX.A(kc, Visibility.Visible);
                                global::A.WEY.A(kb, global::A.JLX.A(29634));
                                global::A.FYX.A(kb, Visibility.Visible);
                                global::A.FYX.A(ka, Visibility.Visible);
                                global::A.FYX.A(ii, Visibility.Visible);
                                // TFY is called with jy here and in no other case.
                                global::A.TFY.A(jy);
                                // The same GTY/FTY comparison as case 2. Here a match shows ig and
                                // hw, which were both collapsed earlier in this case.
                                if (global::A.AOX.A(global::A.FTY.A(global::A.GTY.A()), global::A.JLX.A(29606)))
                                {
                                    global::A.FYX.A(ig, Visibility.Visible);
                                    global::A.FYX.A(hw, Visibility.Visible);
                                }
                                global::A.FYX.A(jx, Visibility.Visible);
                                global::A.FYX.A(kd, Visibility.Visible);
                                global::A.GGY.A(jz, global::A.JLX.A(29581));
                                break;
                            }
                            // Report types 4 and 5 share one layout. The 125 for hj and the ho and
                            // ic values here replace whatever the user pass chose, including the
                            // dynamic User.One values.
                            case 4:
                            case 5:
                            {
                                global::A.TEY.A(hj, 125);
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.FYX.A(ho, Visibility.Visible);
                                global::A.FYX.A(ic, Visibility.Collapsed);
                                // im is shown only for report types 4 and 5; every other path
                                // keeps the baseline Collapsed.
                                global::A.FYX.A(im, Visibility.Visible);
                                global::A.FYX.A(iq, Visibility.Visible);
                                global::A.FYX.A(iu, Visibility.Collapsed);
                                global::A.FYX.A(ix, Visibility.Collapsed);
                                global::A.FYX.A(iy, Visibility.Collapsed);
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                global::A.FYX.A(iv, Visibility.Collapsed);
                                global::A.FYX.A(ja, Visibility.Collapsed);
                                // iz is passed Collapsed twice in this case, and hj and hp each
                                // get a second value below. Only the last value for each counts.
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                global::A.FYX.A(hj, Visibility.Visible);
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.FYX.A(hq, Visibility.Collapsed);
                                global::A.FYX.A(hr, Visibility.Collapsed);
                                global::A.FYX.A(hs, Visibility.Collapsed);
                                global::A.FYX.A(hu, Visibility.Collapsed);
                                global::A.FYX.A(hv, Visibility.Collapsed);
                                global::A.FYX.A(id, Visibility.Collapsed);
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(ij, Visibility.Collapsed);
                                global::A.FYX.A(ie, Visibility.Collapsed);
                                global::A.FYX.A(il, Visibility.Visible);
                                break;
                            }
                            // Report types 6 and 7 match the layout of 4 and 5, except that im
                            // stays collapsed and id is shown with the 29659 text.
                            case 6:
                            case 7:
                            {
                                global::A.TEY.A(hj, 125);
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.FYX.A(ic, Visibility.Collapsed);
                                global::A.FYX.A(ho, Visibility.Visible);
                                global::A.FYX.A(iq, Visibility.Visible);
                                global::A.FYX.A(iu, Visibility.Collapsed);
                                global::A.FYX.A(ix, Visibility.Collapsed);
                                global::A.FYX.A(iy, Visibility.Collapsed);
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                global::A.FYX.A(iv, Visibility.Collapsed);
                                global::A.FYX.A(ja, Visibility.Collapsed);
                                global::A.FYX.A(hj, Visibility.Visible);
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.FYX.A(hq, Visibility.Collapsed);
                                global::A.FYX.A(hr, Visibility.Collapsed);
                                global::A.FYX.A(hs, Visibility.Collapsed);
                                global::A.FYX.A(hu, Visibility.Collapsed);
                                global::A.FYX.A(hv, Visibility.Collapsed);
                                // Here Visible is passed for id before its text; the other cases
                                // pass the text first. Both calls are made either way.
                                global::A.FYX.A(id, Visibility.Visible);
                                global::A.WEY.A(id, global::A.JLX.A(29659));
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(ij, Visibility.Collapsed);
                                global::A.FYX.A(ie, Visibility.Collapsed);
                                global::A.FYX.A(il, Visibility.Visible);
                                break;
                            }
                            // Case 8 is the only report case that passes 75 for hj, the same
                            // number as the dynamic User.One path. Most members are collapsed; ho,
                            // hp, iq and ie are shown.
                            case 8:
                            {
                                global::A.TEY.A(hj, 75);
                                global::A.FYX.A(ic, Visibility.Collapsed);
                                global::A.FYX.A(ho, Visibility.Visible);
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.FYX.A(hw, Visibility.Collapsed);
                                global::A.FYX.A(hq, Visibility.Collapsed);
                                global::A.FYX.A(hr, Visibility.Collapsed);
                                global::A.FYX.A(hs, Visibility.Collapsed);
                                global::A.FYX.A(hu, Visibility.Collapsed);
                                global::A.FYX.A(hv, Visibility.Collapsed);
                                global::A.FYX.A(id, Visibility.Collapsed);
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(ij, Visibility.Collapsed);
                                global::A.FYX.A(ie, Visibility.Collapsed);
                                global::A.FYX.A(ij, Visibility.Collapsed);
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(id, Visibility.Collapsed);
                                // ie was passed Collapsed a few lines above; this later Visible is
                                // the value it ends with.
                                global::A.FYX.A(ie, Visibility.Visible);
                                global::A.FYX.A(ho, Visibility.Visible);
                                global::A.FYX.A(ig, Visibility.Collapsed);
                                global::A.FYX.A(iq, Visibility.Visible);
                                global::A.FYX.A(iu, Visibility.Collapsed);
                                global::A.FYX.A(ix, Visibility.Collapsed);
                                global::A.FYX.A(iy, Visibility.Collapsed);
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                global::A.FYX.A(iv, Visibility.Collapsed);
                                global::A.FYX.A(ja, Visibility.Collapsed);
                                break;
                            }
                            // Case 9 is like case 8 but with 125 for hj. Most members are
                            // collapsed; hp, ho, ie and iq are shown.
                            case 9:
                            {
                                global::A.TEY.A(hj, 125);
                                global::A.FYX.A(hp, Visibility.Visible);
                                global::A.FYX.A(ho, Visibility.Visible);
                                global::A.FYX.A(ij, Visibility.Collapsed);
                                global::A.FYX.A(ih, Visibility.Collapsed);
                                global::A.FYX.A(id, Visibility.Collapsed);
                                global::A.FYX.A(ie, Visibility.Visible);
                                global::A.FYX.A(ic, Visibility.Collapsed);
                                global::A.FYX.A(hq, Visibility.Collapsed);
                                global::A.FYX.A(hr, Visibility.Collapsed);
                                global::A.FYX.A(hs, Visibility.Collapsed);
                                global::A.FYX.A(hu, Visibility.Collapsed);
                                global::A.FYX.A(hv, Visibility.Collapsed);
                                global::A.FYX.A(ig, Visibility.Collapsed);
                                global::A.FYX.A(iq, Visibility.Visible);
                                global::A.FYX.A(iu, Visibility.Collapsed);
                                global::A.FYX.A(ix, Visibility.Collapsed);
                                global::A.FYX.A(iy, Visibility.Collapsed);
                                global::A.FYX.A(iz, Visibility.Collapsed);
                                global::A.FYX.A(iv, Visibility.Collapsed);
                                global::A.FYX.A(ja, Visibility.Collapsed);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // One message goes to PSY with this for any failure in the layout. Members after
                // the failing call keep their previous values, so the panel can be left partly
                // arranged.
                global::A.PSY.A(this, global::A.DPX.A(global::A.JLX.A(29684), global::A.TOX.A(ex)));
            }
        }
        /// <summary>
        /// The array from WTX, given QSX's result, is fetched again for each Length check and each
        /// element access, so the loop relies on every fetch returning the same data.
        /// </summary>
        private void E()
        {
            try
            {
                // A null array means E makes no further calls, so neither columns nor the key are
                // set.
                if (global::A.WTX.A(global::A.QSX.A()) != null)
                {
                    int i = 0;
                    DataColumn column;
                    DataColumn[] primaryKey;
                    while (i < global::A.WTX.A(global::A.QSX.A()).Length)
                    {
                        // A new DataColumn is built on every pass from the element's GTX value,
                        // even when the gated call below is then skipped.
                        column = global::A.ATX.A(global::A.GTX.A(global::A.WTX.A(global::A.QSX.A())[i]));
                        string dataType;
                        // A null type string, or one matching none of the four strings below,
                        // passes no YSX value to XSX, so the column keeps the state it was created
                        // with.
                        if ((dataType = global::A.ZSX.A(global::A.WTX.A(global::A.QSX.A())[i])) != null)
                        {
                            // Each of the four type strings is paired with its own string passed
                            // to YSX, and the result goes to XSX with the column.
                            if (global::A.AOX.A(dataType, global::A.JLX.A(3002)))
                            {
                                global::A.XSX.A(column, global::A.YSX.A(global::A.JLX.A(3071)));
                            }
                            else if (global::A.AOX.A(dataType, global::A.JLX.A(3015)))
                            {
                                global::A.XSX.A(column, global::A.YSX.A(global::A.JLX.A(3098)));
                            }
                            else if (global::A.AOX.A(dataType, global::A.JLX.A(3026)))
                            {
                                global::A.XSX.A(column, global::A.YSX.A(global::A.JLX.A(3127)));
                            }
                            else if (global::A.AOX.A(dataType, global::A.JLX.A(3033)))
                            {
                                global::A.XSX.A(column, global::A.YSX.A(global::A.JLX.A(3152)));
                            }
                        }
                        // Only the check and the call to SSX run under the lock on dtReportChild,
                        // so other code locking the same object cannot run between them. Building
                        // the column and setting the key run outside the lock.
                        lock (dtReportChild)
                        {
                            // The check uses the same element's GTX value that built the column.
                            // SSX runs only when USX returns false, so a value that USX reports as
                            // already present does not lead to a second call.
                            if (!global::A.USX.A(global::A.TSX.A(dtReportChild), global::A.GTX.A(global::A.WTX.A(global::A.QSX.A())[i])))
                            {
                                global::A.SSX.A(global::A.TSX.A(dtReportChild), column);
                            }
                        }
                        i++;
                    }
                    // These calls run only after the loop, because the DTX lookups here read back
                    // columns that the loop may have just added to TSX's result for dtReportChild.
                    global::A.VTX.A(global::A.DTX.A(global::A.TSX.A(dtReportChild), global::A.JLX.A(4385)), global::A.JLX.A(4404));
                    // The key always has exactly three entries, in this order, each looked up by
                    // its own string. CTX then receives the key with dtReportChild.
                    primaryKey = new DataColumn[3];
                    primaryKey[0] = global::A.DTX.A(global::A.TSX.A(dtReportChild), global::A.JLX.A(4355));
                    primaryKey[1] = global::A.DTX.A(global::A.TSX.A(dtReportChild), global::A.JLX.A(18));
                    primaryKey[2] = global::A.DTX.A(global::A.TSX.A(dtReportChild), global::A.JLX.A(4481));
                    global::A.CTX.A(dtReportChild, primaryKey);
                }
            }
            catch (Exception ex)
            {
                // E's failure message is built by ROX from a string and two values taken from the
                // exception, not by DPX like D and F.
                global::A.PSY.A(this, global::A.ROX.A(global::A.JLX.A(29751), global::A.TOX.A(ex), global::A.SOX.A(ex)));
            }
        }
        /// <summary>
        /// Each of the three lookups on gridControl's BXX result is handled separately: a null
        /// result skips only that entry, and a non-null one is looked up a second time and passed
        /// to ZMY with null.
        /// </summary>
        private void F()
        {
            try
            {
                if (global::A.AXX.A(global::A.BXX.A(gridControl), global::A.JLX.A(1)) != null)
                {
                    global::A.ZMY.A(global::A.AXX.A(global::A.BXX.A(gridControl), global::A.JLX.A(1)), null);
                }
                if (global::A.AXX.A(global::A.BXX.A(gridControl), global::A.JLX.A(7768)) != null)
                {
                    global::A.ZMY.A(global::A.AXX.A(global::A.BXX.A(gridControl), global::A.JLX.A(7768)), null);
                }
                if (global::A.AXX.A(global::A.BXX.A(gridControl), global::A.JLX.A(8441)) != null)
                {
                    global::A.ZMY.A(global::A.AXX.A(global::A.BXX.A(gridControl), global::A.JLX.A(8441)), null);
                }
            }
            catch (Exception ex)
            {
                // Any exception during the three lookups stops the remaining ones; entries already
                // passed null to ZMY are not restored.
                global::A.PSY.A(this, global::A.DPX.A(global::A.JLX.A(29824), global::A.TOX.A(ex)));
            }
        }
    }
}
