/*
 * Adjusts the stored keyboard shortcuts and answers questions about which market watch columns are
 * present, as part of UserSettings. SaveShortCuts walks App_ShortCuts once and gives each entry
 * the outcome of the first matching rule in a long else-if chain. Most rules clear the binding to
 * no modifier and no key, a few assign a fixed default binding, and an entry that matches no rule
 * keeps its binding. The column members read MktWatchColumns, copy it to a list on each query, and
 * test it either by ColumnName or by Equals against members of MktWatchColumn.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using System.Windows.Interop;

namespace Pelralix.TradeTiger.Global
{
    #region USER SETTINGS

    public partial class UserSettings
    {
        /// <summary>
        /// Changes the modifier and key of each App_ShortCuts entry in place. The tests are made on
        /// the entry's current values, and only the first test that matches is applied, so the
        /// order of branches decides the result. Tests on the modifier come first, then tests on
        /// the key and on the action name are mixed. A branch placed earlier can therefore clear an
        /// action before the branch that would give it its default is reached.
        /// </summary>
        public void SaveShortCuts()
        {
            // Any exception is caught and discarded. Entries handled before the throw stay
            // changed, and the rest stay as they were; a null App_ShortCuts ends up here too,
            // because reading Count on it throws.
            try
            {
                // An empty list leaves nothing to do.
                if (this.App_ShortCuts.Count > 0)
                {
                    // Example: IgniteBuy bound to Alt+B passes the Windows test (not Windows), is
                    // exempt from the Alt test, fails the Control and F3 tests, and then reaches
                    // its own branch, which sets Alt+B again. If the same entry were bound to
                    // Alt+F3, the F3 branch would clear it first.
                    this.App_ShortCuts.ForEach(e =>
                    {
                        if (e.NK_EnumKeyModifier == ModifierKeys.Windows && e.KeyName != Constants.ActionName.Display_ToolBar)
                        {
                            // Shortcuts using the Windows modifier are cleared, except
                            // Display_ToolBar. That entry goes on to the later tests and can still
                            // be cleared by one of the key tests.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if(e.NK_EnumKeyModifier == ModifierKeys.Alt && e.KeyName != Constants.ActionName.FibonacciExtenssion && e.KeyName != Constants.ActionName.BracketTrailingBuy && e.KeyName != Constants.ActionName.BracketTrailingSell && e.KeyName != Constants.ActionName.IgniteBuy && e.KeyName != Constants.ActionName.IgniteSell && e.KeyName != Constants.ActionName.Commodity_Order_Report)
                        {
                            // Shortcuts using Alt are cleared, except FibonacciExtenssion,
                            // BracketTrailingBuy, BracketTrailingSell, IgniteBuy, IgniteSell and
                            // Commodity_Order_Report, which keep going down the chain with Alt
                            // intact.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Control && e.KeyName != Constants.ActionName.Hide_UnHide_Studies && e.KeyName != Constants.ActionName.BracketBuy && e.KeyName != Constants.ActionName.BracketSell)
                        {
                            // Shortcuts using Control are cleared, except Hide_UnHide_Studies,
                            // BracketBuy and BracketSell.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Alt && e.KeyName != Constants.ActionName.FibonacciExtenssion && e.KeyName != Constants.ActionName.BracketTrailingBuy && e.KeyName != Constants.ActionName.BracketTrailingSell && e.KeyName != Constants.ActionName.IgniteBuy && e.KeyName != Constants.ActionName.IgniteSell && e.KeyName != Constants.ActionName.Commodity_Order_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Alt && e.KeyName != Constants.ActionName.FibonacciExtenssion && e.KeyName != Constants.ActionName.BracketTrailingBuy && e.KeyName != Constants.ActionName.BracketTrailingSell && e.KeyName != Constants.ActionName.IgniteBuy && e.KeyName != Constants.ActionName.IgniteSell && e.KeyName != Constants.ActionName.Commodity_Order_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Alt && e.KeyName != Constants.ActionName.FibonacciExtenssion && e.KeyName != Constants.ActionName.BracketTrailingBuy && e.KeyName != Constants.ActionName.BracketTrailingSell && e.KeyName != Constants.ActionName.IgniteBuy && e.KeyName != Constants.ActionName.IgniteSell && e.KeyName != Constants.ActionName.Commodity_Order_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.F3)
                        {
                            // F3 is cleared with whatever modifier survived the tests above.
                            // Because this comes before the IgniteBuy and IgniteSell branches,
                            // those actions lose their binding if it uses F3.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.IgniteBuy)
                        {
                            // IgniteBuy is forced to Alt+B whatever its earlier key was, as long
                            // as no earlier branch matched it.
                            e.NK_EnumKeyModifier = ModifierKeys.Alt;
                            e.NK_Enum_Key_Control = Key.B;
                        }
                        else if (e.KeyName == Constants.ActionName.IgniteSell)
                        {
                            // IgniteSell is forced to Alt+S under the same condition.
                            e.NK_EnumKeyModifier = ModifierKeys.Alt;
                            e.NK_Enum_Key_Control = Key.S;
                        }
                        else if (e.NK_Enum_Key_Control == Key.NumPad9)
                        {
                            // NumPad9 is cleared. Example: BracketBuy bound to NumPad9 with no
                            // modifier ends up with no binding rather than Ctrl+B, because this
                            // branch is tested first.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.BracketBuy)
                        {
                            // BracketBuy gets Ctrl+B; its exemption from the Control test lets a
                            // Ctrl binding reach this branch.
                            e.NK_EnumKeyModifier = ModifierKeys.Control;
                            e.NK_Enum_Key_Control = Key.B;
                        }
                        else if (e.KeyName == Constants.ActionName.BracketSell)
                        {
                            // BracketSell gets Ctrl+S by the same route.
                            e.NK_EnumKeyModifier = ModifierKeys.Control;
                            e.NK_Enum_Key_Control = Key.S;
                        }
                        else if (e.KeyName == Constants.ActionName.LoadOptionChain)
                        {
                            // LoadOptionChain gets Shift+F11. Testing it ahead of the Shift rule
                            // below keeps it from being cleared when it already uses Shift.
                            e.NK_EnumKeyModifier = ModifierKeys.Shift;
                            e.NK_Enum_Key_Control = Key.F11;
                        }
                        else if (e.KeyName == Constants.ActionName.LoadOptionChain)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.Shift;
                            e.NK_Enum_Key_Control = Key.F11;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Shift && e.KeyName != Constants.ActionName.Exit_Graph)
                        {
                            // Any other Shift binding is cleared, except Exit_Graph.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Shift && e.KeyName != Constants.ActionName.Exit_Graph)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.F8)
                        {
                            // F8 is cleared whatever its remaining modifier. Example: Exit_Graph
                            // bound to Shift+F8 skips the Shift rule but is cleared here, so it
                            // never reaches its Shift+F4 branch.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.F9)
                        {
                            // F9 is cleared in the same way.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if(e.NK_Enum_Key_Control == Key.NumPad7 && e.KeyName != Constants.ActionName.Pitch_Fork)
                        {
                            // This branch and the next one clear NumPad7 between them, whatever
                            // the action name, Pitch_Fork included.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.NumPad7)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.OemTilde && e.KeyName != Constants.ActionName.ShortSell)
                        {
                            // OemTilde is cleared except for ShortSell, which goes on to receive
                            // OemTilde with no modifier further down.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.Escape)
                        {
                            // Escape is cleared.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Exit_Graph)
                        {
                            // Exit_Graph gets Shift+F4 when none of the earlier key tests
                            // (NumPad9, F8, F9, NumPad7, OemTilde, Escape, F3) has cleared it
                            // first.
                            e.NK_EnumKeyModifier = ModifierKeys.Shift;
                            e.NK_Enum_Key_Control = Key.F4;
                        }
                        else if (e.NK_Enum_Key_Control == Key.NumPad1)
                        {
                            // NumPad1, NumPad2 and NumPad3 are each cleared.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.NumPad2)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.NumPad3)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Alt && e.KeyName != Constants.ActionName.FibonacciExtenssion && e.KeyName != Constants.ActionName.BracketTrailingBuy && e.KeyName != Constants.ActionName.BracketTrailingSell && e.KeyName != Constants.ActionName.IgniteBuy && e.KeyName != Constants.ActionName.IgniteSell && e.KeyName != Constants.ActionName.Commodity_Order_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Commodity_Order_Report)
                        {
                            // Commodity_Order_Report gets Alt+F1. Its exemption from the Alt tests
                            // lets it reach this branch, which sets the binding whatever it was
                            // before.
                            e.NK_EnumKeyModifier = ModifierKeys.Alt;
                            e.NK_Enum_Key_Control = Key.F1;
                        }
                        else if (e.KeyName == Constants.ActionName.Commodity_TurnOver_Report)
                        {
                            // From here the listed commodity, cash, FNO and currency report
                            // actions are matched by name and left with no modifier and no key,
                            // whatever binding they had.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Commodity_Limit_Statement)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Commodity_Utilize_Margin)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Cash_Obligation)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Share_Obligation)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }


                        else if (e.KeyName == Constants.ActionName.Cash_Order_Report)
                        {
                            // The cash and FNO report actions are cleared by name in the same way.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.FNO_Order_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Cash_Net_Position)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.FNO_TurnOver_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.FNO_Utilize_Margin)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Cash_DPSR_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Cash_Limit_Statement)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }


                        else if (e.KeyName == Constants.ActionName.Currency_Order_Report)
                        {
                            // The currency reports and the remaining cash reports are cleared by
                            // name in the same way.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Currency_TurnOver_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Currency_Limit_Statement)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Cash_FullyExecuted_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Cash_Intraday_Limit)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Cash_Unsettled_Position)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.KeyName == Constants.ActionName.Cash_Pending_Report)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }


                        else if (e.NK_Enum_Key_Control == Key.F3)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if (e.NK_Enum_Key_Control == Key.F11)
                        {
                            // F11 is cleared. LoadOptionChain is not affected here, because its
                            // own branch earlier already matched it.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.None;
                        }
                        else if(e.KeyName == Constants.ActionName.ShortSell)
                        {
                            // ShortSell gets OemTilde with no modifier. Example: ShortSell bound
                            // to Shift+OemTilde is cleared by the Shift rule first and ends with
                            // no binding.
                            e.NK_EnumKeyModifier = ModifierKeys.None;
                            e.NK_Enum_Key_Control = Key.OemTilde;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Shift && e.NK_Enum_Key_Control == Key.F6)
                        {
                            // These last branches assign the same values they test, so an entry
                            // matching them keeps its binding.
                            e.NK_EnumKeyModifier = ModifierKeys.Shift;
                            e.NK_Enum_Key_Control = Key.F6;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Shift && e.NK_Enum_Key_Control == Key.F7)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.Shift;
                            e.NK_Enum_Key_Control = Key.F7;
                        }
                        else if (e.NK_EnumKeyModifier == ModifierKeys.Shift && e.NK_Enum_Key_Control == Key.F8)
                        {
                            e.NK_EnumKeyModifier = ModifierKeys.Shift;
                            e.NK_Enum_Key_Control = Key.F8;
                        }
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true only when a column with this exact name exists and its ColumnVisibility is
        /// true. It returns false for an empty collection or for a name that is present but hidden.
        /// </summary>
        public bool IsMktWatchColumnSelected(string columnName)
        {
            return MktWatchColumns.ToList().Exists(e => e.ColumnName == columnName && e.ColumnVisibility);
        }

        public int GetMktWatchColumnVisibleIndex(MktWatchColumn MktWatchColumnName)
        {
            // Returns the position of the first column whose ColumnName matches, visible or not,
            // or -1 when none matches. The argument is read inside the predicate, so it must not
            // be null when the collection has columns.
            return MktWatchColumns.ToList().FindIndex(e => e.ColumnName == MktWatchColumnName.ColumnName);
        }

        public bool IsIgniteCalculationsEnabled
        {
            get
            {
                // Each flag is true when the column is absent. The result is therefore true when
                // IgniteRangeConfig or IgniteSlice (or both) is present. Presence is decided by
                // Equals, not by ColumnVisibility.
                bool igniteRange = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.IgniteRangeConfig));
                bool igniteSlice = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.IgniteSlice));
                return (!igniteRange || !igniteSlice);
            }
        }

        public bool IsInstantQuoteMktWatchColumns
        {
            get
            {
                bool V1 = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.NetChangeAmount));
                bool V2 = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.NetChngPercent));
                bool V3 = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.LTQTradedQty));

                // The result is true when at least one of NetChangeAmount, NetChngPercent or
                // LTQTradedQty is absent. It is false only when all three are present.
                return (V1 || V2 || V3);
            }
        }

        public bool IsIgniteCalculationsEnabledWithIgniteBar
        {
            get
            {
                bool npr = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.NearPriceRange));
                bool cprmin = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.CarryForwardPriceRangeMin));
                bool cprmax = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.CarryForwardPriceRangeMax));
                bool igniteRange = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.IgniteRange));
                bool igniteRangeConfig = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.IgniteRangeConfig));
                bool igniteSlice = !MktWatchColumns.ToList().Exists(e => e.Equals(MktWatchColumn.IgniteSlice));

                // The result is true only when all six columns (NearPriceRange, the two
                // CarryForwardPriceRange columns, IgniteRange, IgniteRangeConfig and IgniteSlice)
                // are absent. A single one present makes it false.
                return (npr && cprmin && cprmax && igniteRange && igniteRangeConfig && igniteSlice);
            }

        }


    }

    #endregion
}
