/*
 * Supplies predicate objects nested in AddScripControl. Each nested class keeps the values it
 * tests against in fields and has several methods that share one body, take a single entry and
 * return whether it passes. DS tests DerScripMaster entries against tv members and tw through a
 * chain of nested checks, and its earlier steps vary by method. ES and FS test
 * KeyValuePair<string, CommScripMaster> entries through NBB.A, GS tests CommScripMaster against
 * uc.txtIndices and the list ud, and HS tests DerScripMaster by Name against ue. Every call reads
 * these fields, so they have to be set before any predicate runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;


namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl : UserControl
    {

        private sealed partial class DS
        {
            /// <summary>
            /// Returns true only when every check passes, in this order. First, VAB.A(scrip) after
            /// HX.A with IX.A() must match string-table entry 962, 952, 967 or 957 under CV.A.
            /// Next, scrip.Name must match the tv.cmbScripDerivative value built through WT.A,
            /// AV.A, CY.A and MT.A. Then come the tv.ao check, the tv.at and tv.ar checks when
            /// AV.A(tv.ao) is 4, and finally the tw check. Any failure ends at return false.
            /// </summary>
            internal bool DB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                // The || chain stops at the first matching entry, so HX.A(VAB.A(scrip), IX.A()) is
                // computed between one and four times for each scrip.
                if (global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(962))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(952))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(967))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(957)))
                {
                    if (global::A.CV.A(scrip.Name, global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.cmbScripDerivative), global::A.AV.A(tv.cmbScripDerivative)))))
                    {
                        // An AV.A(tv.ao) result of 0 passes this step for every scrip without
                        // calling UAB.A. Any other result requires UAB.A(scrip) to match the tv.ao
                        // value, which is read the same way as the derivative value above.
                        if (global::A.AV.A(tv.ao) == 0
                            || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                        {
                            // Worked trace: with AV.A(tv.ao) at 0, the step above passes and 0 !=
                            // 4 is true, so the tv.at and tv.ar checks are skipped and only tw
                            // decides. Only a result of 4 makes both bracketed checks required,
                            // and each one passes by itself when its own AV.A result is 0.
                            // Otherwise the tv.at check uses the EU.A slice of TAB.A(scrip) that
                            // starts at BU.A(TAB.A(scrip)) - 4 with count 4. The tv.ar check uses
                            // the slice at 3 with count 3, with both sides passed through HX.A
                            // with IX.A().
                            if (global::A.AV.A(tv.ao) != 4
                                || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                                    && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                            {
                                // A tw value that matches string-table entry 149 passes every
                                // scrip that reached this line, and DV.A is then not called.
                                // Otherwise DV.A(TAB.A(scrip)) must match tw. Entry 149 likewise
                                // lets every scrip through the HS methods.
                                return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                                    || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                            }
                        }
                    }
                }
                // Reached when any outer check fails, because every passing path returns from the
                // innermost block.
                return false;
            }

            /// <summary>
            /// Makes the same checks as DB, in the same order and with the same string-table
            /// entries, so a scrip gets the same result from either while tv and tw are unchanged.
            /// </summary>
            internal bool EB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                if (global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(962))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(952))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(967))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(957)))
                {
                    // scrip.Name is compared with the derivative value read on each call, so a
                    // change to tv.cmbScripDerivative between calls changes the result.
                    if (global::A.CV.A(scrip.Name, global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.cmbScripDerivative), global::A.AV.A(tv.cmbScripDerivative)))))
                    {
                        if (global::A.AV.A(tv.ao) == 0
                            || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                        {
                            if (global::A.AV.A(tv.ao) != 4
                                || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                                    && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                            {
                                return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                                    || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Repeats DB's checks, so a change to the rule has to be made in DB, EB and FB alike
            /// to keep their results equal.
            /// </summary>
            internal bool FB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                if (global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(962))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(952))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(967))
                    || global::A.CV.A(global::A.HX.A(global::A.VAB.A(scrip), global::A.IX.A()), global::TradeTiger.StringTable.Get(957)))
                {
                    if (global::A.CV.A(scrip.Name, global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.cmbScripDerivative), global::A.AV.A(tv.cmbScripDerivative)))))
                    {
                        if (global::A.AV.A(tv.ao) == 0
                            || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                        {
                            if (global::A.AV.A(tv.ao) != 4
                                || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                                    && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                            {
                                return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                                    || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Applies only the tail of DB's chain, without the VAB.A entry test or the scrip.Name
            /// test. A scrip with any VAB.A value and any name can pass when the tv.ao, tv.at,
            /// tv.ar and tw checks hold.
            /// </summary>
            internal bool GB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                // Worked trace: an AV.A(tv.ao) result of 0 and a tw value that matches entry 149
                // make this return true for every scrip, without calling UAB.A, TAB.A or DV.A.
                if (global::A.AV.A(tv.ao) == 0
                    || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                {
                    // When AV.A(tv.ao) equals 4, the tv.ao value must already have matched
                    // UAB.A(scrip) in the step above, because 4 is not 0.
                    if (global::A.AV.A(tv.ao) != 4
                        || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                            && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                    {
                        return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                            || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                    }
                }
                return false;
            }

            /// <summary>
            /// Has a body identical to GB, checked step by step, so both give the same result for
            /// the same scrip and state.
            /// </summary>
            internal bool HB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                if (global::A.AV.A(tv.ao) == 0
                    || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                {
                    // The tv.ar test passes both the EU.A slice from 3 with count 3 and the tv.ar
                    // value through HX.A with IX.A(), so CV.A sees the same transform on both
                    // sides.
                    if (global::A.AV.A(tv.ao) != 4
                        || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                            && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                    {
                        return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                            || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                    }
                }
                return false;
            }

            /// <summary>
            /// Repeats GB's checks, with no VAB.A or name test.
            /// </summary>
            internal bool IB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                // Every call reads tv.ao, tv.at, tv.ar and tw again, so the result follows their
                // values at the time of the call.
                if (global::A.AV.A(tv.ao) == 0
                    || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                {
                    if (global::A.AV.A(tv.ao) != 4
                        || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                            && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                    {
                        return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                            || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                    }
                }
                return false;
            }

            /// <summary>
            /// Has the same body as GB, HB and IB, and the four differ only in name.
            /// </summary>
            internal bool JB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                if (global::A.AV.A(tv.ao) == 0
                    || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                {
                    if (global::A.AV.A(tv.ao) != 4
                        || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                            && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                    {
                        return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                            || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                    }
                }
                // Reached only when the tv.ao test or the test in the next if fails. A failing tw
                // test returns false from the inner return instead.
                return false;
            }

            /// <summary>
            /// Leaves out only DB's VAB.A entry test. scrip.Name must still match the
            /// tv.cmbScripDerivative value, and then the tv.ao, tv.at, tv.ar and tw checks follow
            /// as in DB.
            /// </summary>
            internal bool KB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                // A Name mismatch returns false before tv.ao is read.
                if (global::A.CV.A(scrip.Name, global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.cmbScripDerivative), global::A.AV.A(tv.cmbScripDerivative)))))
                {
                    if (global::A.AV.A(tv.ao) == 0
                        || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                    {
                        if (global::A.AV.A(tv.ao) != 4
                            || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                                && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                        {
                            return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                                || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Has a body identical to KB, so the two give equal results for the same scrip and
            /// state.
            /// </summary>
            internal bool LB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                if (global::A.CV.A(scrip.Name, global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.cmbScripDerivative), global::A.AV.A(tv.cmbScripDerivative)))))
                {
                    if (global::A.AV.A(tv.ao) == 0
                        || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                    {
                        if (global::A.AV.A(tv.ao) != 4
                            || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                                && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                        {
                            return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                                || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Repeats KB's checks step for step.
            /// </summary>
            internal bool MB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                if (global::A.CV.A(scrip.Name, global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.cmbScripDerivative), global::A.AV.A(tv.cmbScripDerivative)))))
                {
                    if (global::A.AV.A(tv.ao) == 0
                        || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                    {
                        // When AV.A(tv.ao) is not 4, the || stops at its first operand and neither
                        // TAB.A slice is taken.
                        if (global::A.AV.A(tv.ao) != 4
                            || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                                && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                        {
                            return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                                || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// KB, LB, MB and NB all share this one body.
            /// </summary>
            internal bool NB(Pelralix.TradeTiger.Global.DerScripMaster scrip)
            {
                if (global::A.CV.A(scrip.Name, global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.cmbScripDerivative), global::A.AV.A(tv.cmbScripDerivative)))))
                {
                    if (global::A.AV.A(tv.ao) == 0
                        || global::A.CV.A(global::A.UAB.A(scrip), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ao), global::A.AV.A(tv.ao)))))
                    {
                        if (global::A.AV.A(tv.ao) != 4
                            || ((global::A.AV.A(tv.at) == 0 || global::A.CV.A(global::A.EU.A(global::A.TAB.A(scrip), global::A.BU.A(global::A.TAB.A(scrip)) - 4, 4), global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.at), global::A.AV.A(tv.at)))))
                                && (global::A.AV.A(tv.ar) == 0 || global::A.CV.A(global::A.HX.A(global::A.EU.A(global::A.TAB.A(scrip), 3, 3), global::A.IX.A()), global::A.HX.A(global::A.MT.A(global::A.CY.A(global::A.WT.A(tv.ar), global::A.AV.A(tv.ar))), global::A.IX.A())))))
                        {
                            return global::A.CV.A(tw, global::TradeTiger.StringTable.Get(149))
                                || global::A.CV.A(global::A.DV.A(global::A.TAB.A(scrip)), tw);
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Holds tx and four predicates A to D with the same body, each testing one
        /// KeyValuePair&lt;string, CommScripMaster&gt; against tx.
        /// </summary>
        private sealed class ES
        {
            /// <summary>
            /// Every predicate compares against this value and reads it on each call, so it must be
            /// set before the predicates run.
            /// </summary>
            public string tx;

            public ES()
            {
            }

            /// <summary>
            /// Returns the WW.A result for PX.A(NBB.A(entry)) against tx, with
            /// StringComparison.OrdinalIgnoreCase passed in.
            /// </summary>
            internal bool A(KeyValuePair<string, CommScripMaster> pair)
            {
                // NBB.A takes its argument by ref, so the pair is first copied into the local
                // entry, and the reference points at that local.
                KeyValuePair<string, CommScripMaster> entry = pair;
                return global::A.WW.A(global::A.PX.A(global::A.NBB.A(ref entry)), tx, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Makes the same test as A, so B, C and D give the same result as A for any pair and
            /// tx.
            /// </summary>
            internal bool B(KeyValuePair<string, CommScripMaster> pair)
            {
                KeyValuePair<string, CommScripMaster> entry = pair;
                return global::A.WW.A(global::A.PX.A(global::A.NBB.A(ref entry)), tx, StringComparison.OrdinalIgnoreCase);
            }

            internal bool C(KeyValuePair<string, CommScripMaster> pair)
            {
                KeyValuePair<string, CommScripMaster> entry = pair;
                return global::A.WW.A(global::A.PX.A(global::A.NBB.A(ref entry)), tx, StringComparison.OrdinalIgnoreCase);
            }

            internal bool D(KeyValuePair<string, CommScripMaster> pair)
            {
                KeyValuePair<string, CommScripMaster> entry = pair;
                return global::A.WW.A(global::A.PX.A(global::A.NBB.A(ref entry)), tx, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Holds the filter values ty, tz, ua and ub and four predicates A to D with one shared
        /// body. An entry passes only if it clears up to four tests in order, and the first failing
        /// test returns false.
        /// </summary>
        private sealed class FS
        {
            /// <summary>
            /// Compared with PX.A of the entry under StringComparison.OrdinalIgnoreCase, and this
            /// is the one test that is never skipped.
            /// </summary>
            public string ty;
            /// <summary>
            /// Consulted only when VU.A returns false for the entry's RBB.A value. It is then
            /// passed to Enumerable.Contains, which throws ArgumentNullException if tz is null.
            /// </summary>
            public string[] tz;
            /// <summary>
            /// When VU.A(ua) is true, the QAB.A test is skipped. Otherwise both PX.A of the entry
            /// and ua go through HX.A with IX.A() before QAB.A.
            /// </summary>
            public string ua;
            /// <summary>
            /// When VU.A(ub) is false, the result is CV.A(ub, OBB.A of the entry). When VU.A(ub) is
            /// true, the entry passes.
            /// </summary>
            public string ub;

            public FS()
            {
            }

            /// <summary>
            /// Worked trace: an entry whose PX.A value passes the ty test and whose RBB.A value
            /// gives true from VU.A returns true when VU.A is also true for ua and ub. It gets
            /// there after only the WW.A and VU.A calls, and tz and OBB.A are never touched.
            /// </summary>
            internal bool A(KeyValuePair<string, CommScripMaster> pair)
            {
                KeyValuePair<string, CommScripMaster> entry = pair;
                if (!global::A.WW.A(global::A.PX.A(global::A.NBB.A(ref entry)), ty, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                // The entry's RBB.A value is fetched twice, once for VU.A and once for Contains. A
                // true VU.A result lets the entry past this test whatever tz holds.
                if (!global::A.VU.A(global::A.RBB.A(global::A.NBB.A(ref entry)))
                    && !Enumerable.Contains<string>(tz, global::A.RBB.A(global::A.NBB.A(ref entry))))
                {
                    return false;
                }
                if (!global::A.VU.A(ua)
                    && !global::A.QAB.A(global::A.HX.A(global::A.PX.A(global::A.NBB.A(ref entry)), global::A.IX.A()), global::A.HX.A(ua, global::A.IX.A())))
                {
                    return false;
                }
                if (!global::A.VU.A(ub))
                {
                    return global::A.CV.A(ub, global::A.OBB.A(global::A.NBB.A(ref entry)));
                }
                return true;
            }

            /// <summary>
            /// Runs the same four tests as A, in the same order, and C and D share this body too.
            /// </summary>
            internal bool B(KeyValuePair<string, CommScripMaster> pair)
            {
                KeyValuePair<string, CommScripMaster> entry = pair;
                if (!global::A.WW.A(global::A.PX.A(global::A.NBB.A(ref entry)), ty, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                if (!global::A.VU.A(global::A.RBB.A(global::A.NBB.A(ref entry)))
                    && !Enumerable.Contains<string>(tz, global::A.RBB.A(global::A.NBB.A(ref entry))))
                {
                    return false;
                }
                if (!global::A.VU.A(ua)
                    && !global::A.QAB.A(global::A.HX.A(global::A.PX.A(global::A.NBB.A(ref entry)), global::A.IX.A()), global::A.HX.A(ua, global::A.IX.A())))
                {
                    return false;
                }
                if (!global::A.VU.A(ub))
                {
                    return global::A.CV.A(ub, global::A.OBB.A(global::A.NBB.A(ref entry)));
                }
                return true;
            }

            internal bool C(KeyValuePair<string, CommScripMaster> pair)
            {
                KeyValuePair<string, CommScripMaster> entry = pair;
                if (!global::A.WW.A(global::A.PX.A(global::A.NBB.A(ref entry)), ty, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                if (!global::A.VU.A(global::A.RBB.A(global::A.NBB.A(ref entry)))
                    && !Enumerable.Contains<string>(tz, global::A.RBB.A(global::A.NBB.A(ref entry))))
                {
                    return false;
                }
                if (!global::A.VU.A(ua)
                    && !global::A.QAB.A(global::A.HX.A(global::A.PX.A(global::A.NBB.A(ref entry)), global::A.IX.A()), global::A.HX.A(ua, global::A.IX.A())))
                {
                    return false;
                }
                if (!global::A.VU.A(ub))
                {
                    return global::A.CV.A(ub, global::A.OBB.A(global::A.NBB.A(ref entry)));
                }
                return true;
            }

            internal bool D(KeyValuePair<string, CommScripMaster> pair)
            {
                KeyValuePair<string, CommScripMaster> entry = pair;
                if (!global::A.WW.A(global::A.PX.A(global::A.NBB.A(ref entry)), ty, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                if (!global::A.VU.A(global::A.RBB.A(global::A.NBB.A(ref entry)))
                    && !Enumerable.Contains<string>(tz, global::A.RBB.A(global::A.NBB.A(ref entry))))
                {
                    return false;
                }
                if (!global::A.VU.A(ua)
                    && !global::A.QAB.A(global::A.HX.A(global::A.PX.A(global::A.NBB.A(ref entry)), global::A.IX.A()), global::A.HX.A(ua, global::A.IX.A())))
                {
                    return false;
                }
                if (!global::A.VU.A(ub))
                {
                    return global::A.CV.A(ub, global::A.OBB.A(global::A.NBB.A(ref entry)));
                }
                return true;
            }
        }

        /// <summary>
        /// Holds the owning control uc and a list ud, with three predicates over CommScripMaster.
        /// Each tests a scrip against IW.A(uc.txtIndices) and then requires VU.A(OBB.A(scrip)) to
        /// be true.
        /// </summary>
        private sealed class GS
        {
            /// <summary>
            /// Must be set before any predicate runs, because each call reads uc.txtIndices and a
            /// null uc throws NullReferenceException.
            /// </summary>
            public AddScripControl uc;
            /// <summary>
            /// Only C uses this list, and it rejects any scrip for which SBB.A(ud, scrip) is true.
            /// </summary>
            public List<CommScripMaster> ud;

            public GS()
            {
            }

            /// <summary>
            /// Matches on RX.A(scrip), where either WW.A with StringComparison.OrdinalIgnoreCase or
            /// QAB.A against IW.A(uc.txtIndices) is enough. IW.A is called again for the QAB.A test
            /// when the WW.A test fails.
            /// </summary>
            internal bool A(CommScripMaster scrip)
            {
                if (global::A.WW.A(global::A.RX.A(scrip), global::A.IW.A(uc.txtIndices), StringComparison.OrdinalIgnoreCase) || global::A.QAB.A(global::A.RX.A(scrip), global::A.IW.A(uc.txtIndices)))
                {
                    return global::A.VU.A(global::A.OBB.A(scrip));
                }
                return false;
            }

            /// <summary>
            /// Tests PX.A(scrip) instead of RX.A, and only through WW.A, so the QAB.A route that A
            /// accepts does not apply here.
            /// </summary>
            internal bool B(CommScripMaster scrip)
            {
                if (global::A.WW.A(global::A.PX.A(scrip), global::A.IW.A(uc.txtIndices), StringComparison.OrdinalIgnoreCase))
                {
                    return global::A.VU.A(global::A.OBB.A(scrip));
                }
                return false;
            }

            /// <summary>
            /// Worked trace: a scrip whose PX.A value passes QAB.A against IW.A(uc.txtIndices)
            /// returns true when SBB.A(ud, scrip) is false and VU.A(OBB.A(scrip)) is true. If SBB.A
            /// returns true, the result is false even when the other two tests hold.
            /// </summary>
            internal bool C(CommScripMaster scrip)
            {
                if (global::A.QAB.A(global::A.PX.A(scrip), global::A.IW.A(uc.txtIndices)))
                {
                    if (!global::A.SBB.A(ud, scrip))
                    {
                        return global::A.VU.A(global::A.OBB.A(scrip));
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Holds ue and three predicates A to C that share one body over DerScripMaster.
        /// </summary>
        private sealed class HS
        {
            /// <summary>
            /// When ue matches string-table entry 149 under CV.A, every scrip passes without its
            /// Name being read. Otherwise scrip.Name must match ue.
            /// </summary>
            public string ue;

            public HS()
            {
            }

            /// <summary>
            /// Checks ue before scrip. A null scrip therefore returns true when ue matches entry
            /// 149, and otherwise throws NullReferenceException when scrip.Name is read.
            /// </summary>
            internal bool A(DerScripMaster scrip)
            {
                if (!global::A.CV.A(ue, global::TradeTiger.StringTable.Get(149)))
                {
                    return global::A.CV.A(scrip.Name, ue);
                }
                return true;
            }

            /// <summary>
            /// Has the same body as A, so A, B and C return equal results for equal ue and scrip.
            /// </summary>
            internal bool B(DerScripMaster scrip)
            {
                if (!global::A.CV.A(ue, global::TradeTiger.StringTable.Get(149)))
                {
                    return global::A.CV.A(scrip.Name, ue);
                }
                return true;
            }

            internal bool C(DerScripMaster scrip)
            {
                if (!global::A.CV.A(ue, global::TradeTiger.StringTable.Get(149)))
                {
                    return global::A.CV.A(scrip.Name, ue);
                }
                return true;
            }
        }
    }
}
