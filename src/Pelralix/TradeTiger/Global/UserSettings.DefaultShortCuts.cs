/*
 * Builds the built-in keyboard shortcut table for the user settings, one ShortCuts record per
 * action, each tying a module and an action to a modifier combination and a key.
 * GetDefaultShortCuts appends the records in a fixed order to a new list. On every call it reads
 * several Segregation feature flags, Constants.AppID and Constants.TTProductType to decide which
 * optional groups go in. One key and modifier combination can appear under several modules, and
 * one action can appear under several modules, so a record is told apart only by its module
 * together with its keys. Any exception while building is reported through
 * GeneralEvents.Reference.OnException, and the method then returns null instead of a list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.Global
{
    public partial class UserSettings
    {
        /// <summary>
        /// The five DP ids saved for the user; empty until the settings set them.
        /// </summary>
        public static string DpId1, DpId2, DpId3, DpId4, DpId5;

        /// <summary>
        /// Returns a new list on each call, so a caller can edit or reorder the records without
        /// affecting any later result. Entries go in a fixed sequence: General actions, then
        /// MarketWatch, then Graph. For the Pro product type only, more General entries follow,
        /// then AWL, HotList and Scanner ones, so the list is not grouped strictly by module.
        /// Optional groups depend on flags read at the moment of the call, and two calls can return
        /// different lists if those flags change between them. The result is null only when
        /// building throws.
        /// </summary>
        public List<ShortCuts> GetDefaultShortCuts()
        {
            // Declared ahead of the try but used only inside it. If any step throws, the partly
            // filled list is dropped and control falls through to the null return after the catch,
            // so a caller never sees half a table.
            List<ShortCuts> list;
            try
            {
                // A new list per call. Every record below is built inline with an object
                // initializer, so no ShortCuts instance is shared between two results.
                list = new List<ShortCuts>();
                // Every record has the same shape. Action holds the enum member's name as text and
                // ActionName holds the enum value itself, so both must name the same member
                // whenever an entry is edited. KeyValue is the key as text, here from
                // Key.F1.ToString(). ModifierKeys.None means the bare key with no modifier held.
                // Buy is always the first record, because nothing is gated before it.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Buy.ToString(),
                    ActionName = Constants.ActionName.Buy,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.F1,
                    KeyValue = Key.F1.ToString()
                });
                // Plain F2 pairs with plain F1 above. Each F1 buy variant added below has its sell
                // counterpart on F2 with the same modifiers, so changing one side's modifier
                // without the other breaks that pairing.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Sell.ToString(),
                    ActionName = Constants.ActionName.Sell,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.F2,
                    KeyValue = Key.F2.ToString()
                });
                // Included only when Segregation.IsEMFEnabled is true at call time. No other
                // General record in this method uses Alt with F1 or F2, so with the flag off those
                // two combinations have no General entry at all.
                if (Segregation.IsEMFEnabled)
                {
                    // ModifierKeys.Alt with F1 keeps this apart from plain F1 Buy. When both are
                    // present, the held modifier is the only thing that separates the two records.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.EMFBuy.ToString(),
                        ActionName = Constants.ActionName.EMFBuy,
                        ModifierKeys = ModifierKeys.Alt,
                        Key = Key.F1,
                        KeyValue = Key.F1.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.EMFSell.ToString(),
                        ActionName = Constants.ActionName.EMFSell,
                        ModifierKeys = ModifierKeys.Alt,
                        Key = Key.F2,
                        KeyValue = Key.F2.ToString()
                    });
                }
                // Four records gated on Segregation.IsBBTEnabled, all using Alt together with
                // Shift: F1 and F2 for the plain pair, and the digit keys D1 and D2 for the TSL
                // pair. ModifierKeys is a flags enum, so the bitwise OR merges both modifiers into
                // one value, meaning both must be held together.
                if (Segregation.IsBBTEnabled)
                {
                    // Alt+Shift+F1 sits beside plain F1, Alt+F1, Shift+F1, Control+F1 and
                    // Control+Shift+F1 in General, so F1 can carry six records at once when every
                    // gate is open.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.BBTPlus.ToString(),
                        ActionName = Constants.ActionName.BBTPlus,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Shift,
                        Key = Key.F1,
                        KeyValue = Key.F1.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.SBTPlus.ToString(),
                        ActionName = Constants.ActionName.SBTPlus,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Shift,
                        Key = Key.F2,
                        KeyValue = Key.F2.ToString()
                    });
                    // KeyValue is the text of the integer 1, so it holds the digit "1", while Key
                    // holds Key.D1, the top-row digit key rather than the numeric keypad one.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.BBTPlusTsl.ToString(),
                        ActionName = Constants.ActionName.BBTPlusTsl,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Shift,
                        Key = Key.D1,
                        KeyValue = 1.ToString()
                    });
                    // Same pattern as the record above with the digit 2. Key is Key.D2 and
                    // KeyValue is the text "2".
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.SBTPlusTsl.ToString(),
                        ActionName = Constants.ActionName.SBTPlusTsl,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Shift,
                        Key = Key.D2,
                        KeyValue = 2.ToString()
                    });
                }
                // Unconditional, yet placed after the gated EMF and BBT groups, so its position in
                // the list shifts with the flags. With EMF and BBT both off it is the third
                // record. With both on, eight records come before it (2 + 2 + 4), so it is the
                // ninth.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Buy_Margin.ToString(),
                    ActionName = Constants.ActionName.Buy_Margin,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.F1,
                    KeyValue = Key.F1.ToString()
                });
                // Shift+F2 completes the margin pair. Across all gates, F2 can carry one sell
                // action for each of the six modifier sets used on F1: none, Alt, Alt+Shift,
                // Shift, Control and Control+Shift.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Sell_Margin.ToString(),
                    ActionName = Constants.ActionName.Sell_Margin,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.F2,
                    KeyValue = Key.F2.ToString()
                });
                // One record gated on Segregation.IsSAMEnabled. No other General record uses
                // Control+E, so with the flag off that combination has no General entry.
                if (Segregation.IsSAMEnabled)
                {
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.ShortSell.ToString(),
                        ActionName = Constants.ActionName.ShortSell,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.E,
                        KeyValue = Key.E.ToString()
                    });
                }
                // Gated on Segregation.IsIgniteEnabled. Its Control modifier with F1 and F2
                // differs from the Control+Shift used by the bracket pair after it, so both groups
                // can be present together without sharing a combination.
                if (Segregation.IsIgniteEnabled)
                {
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.IgniteBuy.ToString(),
                        ActionName = Constants.ActionName.IgniteBuy,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.F1,
                        KeyValue = Key.F1.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.IgniteSell.ToString(),
                        ActionName = Constants.ActionName.IgniteSell,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.F2,
                        KeyValue = Key.F2.ToString()
                    });
                }
                // Gated on Segregation.IsBracketEnabled alone. The trailing bracket pair after it
                // checks its own flag, so either pair can appear without the other.
                if (Segregation.IsBracketEnabled)
                {
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.BracketBuy.ToString(),
                        ActionName = Constants.ActionName.BracketBuy,
                        ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.F1,
                        KeyValue = Key.F1.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.BracketSell.ToString(),
                        ActionName = Constants.ActionName.BracketSell,
                        ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.F2,
                        KeyValue = Key.F2.ToString()
                    });
                }
                // Gated on Segregation.IsBracketTslEnabled. These use Control+Shift with the
                // digits D1 and D2, the same keys the BBT TSL pair uses with Alt+Shift, so the
                // modifier is the only difference between the two sets.
                if (Segregation.IsBracketTslEnabled)
                {
                    // As in the BBT TSL records, KeyValue holds the plain digit text while Key
                    // holds the digit key Key.D1.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.BracketTrailingBuy.ToString(),
                        ActionName = Constants.ActionName.BracketTrailingBuy,
                        ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.D1,
                        KeyValue = 1.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.BracketTrailingSell.ToString(),
                        ActionName = Constants.ActionName.BracketTrailingSell,
                        ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.D2,
                        KeyValue = 2.ToString()
                    });
                }
                // F12 with no modifier. The Pro block at the end assigns Control+F12 in the same
                // General module, so the two records differ only by Control.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Blank_MarketWatch.ToString(),
                    ActionName = Constants.ActionName.Blank_MarketWatch,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.F12,
                    KeyValue = Key.F12.ToString()
                });
                // Control+L here and Alt+Control+L for Terminal_Lock below share the key inside
                // General. Graph uses L with no modifier, with Shift and with Control+Shift, and
                // Scanner uses Shift+L. None of those clash, because they sit in other modules.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Login_LogOff.ToString(),
                    ActionName = Constants.ActionName.Login_LogOff,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.L,
                    KeyValue = Key.L.ToString()
                });
                // Control+X in General. Scanner's Export_To_Excel uses Shift+X, which differs in
                // both module and modifier.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.ApplicationExit.ToString(),
                    ActionName = Constants.ActionName.ApplicationExit,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.X,
                    KeyValue = Key.X.ToString()
                });
                // F11 with no modifier. F11 is not used by any other record in the list, under any
                // modifier.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Client_Selection.ToString(),
                    ActionName = Constants.ActionName.Client_Selection,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.F11,
                    KeyValue = Key.F11.ToString()
                });
                // Alt and Control are merged into one flags value. The key is the same as
                // Login_LogOff above, so only the extra Alt separates the two records.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Terminal_Lock.ToString(),
                    ActionName = Constants.ActionName.Terminal_Lock,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.L,
                    KeyValue = Key.L.ToString()
                });
                // Control+Shift+M in General. MarketWatch gives Control+M to Market_Depth, and
                // Graph gives Control+M to Modify_Study and plain M to Monthly_chart, so M is used
                // with different modifiers across three modules.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Market_Summary.ToString(),
                    ActionName = Constants.ActionName.Market_Summary,
                    ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                    Key = Key.M,
                    KeyValue = Key.M.ToString()
                });
                // Alt+Control+P in General. Graph separately uses Control+Shift+P for
                // Addto_Price_Alert, Control+P for Parallel_Line and plain P for Pitch_Fork, and
                // the equity report group uses Shift+P in General.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Price_Alert.ToString(),
                    ActionName = Constants.ActionName.Price_Alert,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.P,
                    KeyValue = Key.P.ToString()
                });
                // Alt+Control+S in General. The Pro block adds Control+Shift+S for Open_Scanner in
                // the same module, which differs only by having Shift in place of Alt.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Span_Calculator.ToString(),
                    ActionName = Constants.ActionName.Span_Calculator,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.S,
                    KeyValue = Key.S.ToString()
                });
                // Fourteen report records, added when either Segregation.IsEquityReportEnabled or
                // Segregation.IsAllReportsEnabled is true. With IsAllReportsEnabled set, both this
                // group and the commodity group below are added, eighteen records in all, whatever
                // the two specific flags hold.
                if (Segregation.IsEquityReportEnabled || Segregation.IsAllReportsEnabled)
                {
                    // Control+F7 and the Control+F8 record after it are the only Control
                    // function-key records in this group. No General record uses plain F7 anywhere
                    // in the method.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Cash_Obligation.ToString(),
                        ActionName = Constants.ActionName.Cash_Obligation,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.F7,
                        KeyValue = Key.F7.ToString()
                    });
                    // Control+F8 is gated here, but plain F8 for Admin_FullyExecuted_Order_Report
                    // is added later without any condition. With the report flags off, only the
                    // bare F8 record remains.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Share_Obligation.ToString(),
                        ActionName = Constants.ActionName.Share_Obligation,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.F8,
                        KeyValue = Key.F8.ToString()
                    });
                    // Plain F3 through F6 are taken by the four records starting here. Plain F1
                    // and F2 stay with Buy and Sell, and plain F8 goes to the admin report added
                    // after the gated groups.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Cash_Order_Report.ToString(),
                        ActionName = Constants.ActionName.Cash_Order_Report,
                        ModifierKeys = ModifierKeys.None,
                        Key = Key.F3,
                        KeyValue = Key.F3.ToString()
                    });
                    // With every gate open, F4 carries three General records: plain F4 here,
                    // Shift+F4 for the commodity order report and Control+F4 for ResearchWatch in
                    // the Pro block.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.FNO_Order_Report.ToString(),
                        ActionName = Constants.ActionName.FNO_Order_Report,
                        ModifierKeys = ModifierKeys.None,
                        Key = Key.F4,
                        KeyValue = Key.F4.ToString()
                    });
                    // F5 is used three times in this group: plain here, Alt+F5 for
                    // FNO_Utilize_Margin and Shift+F5 for Currency_Order_Report. All three vanish
                    // together when the gate is closed.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Cash_Net_Position.ToString(),
                        ActionName = Constants.ActionName.Cash_Net_Position,
                        ModifierKeys = ModifierKeys.None,
                        Key = Key.F5,
                        KeyValue = Key.F5.ToString()
                    });
                    // Plain F6 here. Shift+F6 belongs to the commodity turnover report and Alt+F6
                    // to the admin position report, both added outside this group, so F6 keeps the
                    // Alt record even with reports off.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.FNO_TurnOver_Report.ToString(),
                        ActionName = Constants.ActionName.FNO_TurnOver_Report,
                        ModifierKeys = ModifierKeys.None,
                        Key = Key.F6,
                        KeyValue = Key.F6.ToString()
                    });
                    // Alt+F5 keeps this margin record apart from plain F5 above. Its commodity
                    // counterpart uses Alt+F3 in the next group.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.FNO_Utilize_Margin.ToString(),
                        ActionName = Constants.ActionName.FNO_Utilize_Margin,
                        ModifierKeys = ModifierKeys.Alt,
                        Key = Key.F5,
                        KeyValue = Key.F5.ToString()
                    });
                    // Plain F9 and plain F10 are assigned only within this group, so with the
                    // report flags off neither key has a bare-key record.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Cash_DPSR_Report.ToString(),
                        ActionName = Constants.ActionName.Cash_DPSR_Report,
                        ModifierKeys = ModifierKeys.None,
                        Key = Key.F9,
                        KeyValue = Key.F9.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Cash_Limit_Statement.ToString(),
                        ActionName = Constants.ActionName.Cash_Limit_Statement,
                        ModifierKeys = ModifierKeys.None,
                        Key = Key.F10,
                        KeyValue = Key.F10.ToString()
                    });
                    // The three currency records use Shift with F5, F7 and F9, interleaved with
                    // the commodity group's Shift with F4, F6 and F10. Shift on the keys F4 to
                    // F10, except F8, is therefore split between two groups with different gates.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Currency_Order_Report.ToString(),
                        ActionName = Constants.ActionName.Currency_Order_Report,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.F5,
                        KeyValue = Key.F5.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Currency_TurnOver_Report.ToString(),
                        ActionName = Constants.ActionName.Currency_TurnOver_Report,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.F7,
                        KeyValue = Key.F7.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Currency_Limit_Statement.ToString(),
                        ActionName = Constants.ActionName.Currency_Limit_Statement,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.F9,
                        KeyValue = Key.F9.ToString()
                    });
                    // Shift+P and Shift+F close the group with letter keys instead of function
                    // keys. Scanner also uses Shift+F, for Format_Scan, but in its own module.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Cash_Pending_Report.ToString(),
                        ActionName = Constants.ActionName.Cash_Pending_Report,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.P,
                        KeyValue = Key.P.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Cash_FullyExecuted_Report.ToString(),
                        ActionName = Constants.ActionName.Cash_FullyExecuted_Report,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.F,
                        KeyValue = Key.F.ToString()
                    });
                }
                // Four commodity records, added when Segregation.IsCommodityReportEnabled or
                // Segregation.IsAllReportsEnabled is true. This check does not depend on the
                // equity gate, so either report group can appear alone.
                if (Segregation.IsCommodityReportEnabled || Segregation.IsAllReportsEnabled)
                {
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Commodity_Order_Report.ToString(),
                        ActionName = Constants.ActionName.Commodity_Order_Report,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.F4,
                        KeyValue = Key.F4.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Commodity_TurnOver_Report.ToString(),
                        ActionName = Constants.ActionName.Commodity_TurnOver_Report,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.F6,
                        KeyValue = Key.F6.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Commodity_Limit_Statement.ToString(),
                        ActionName = Constants.ActionName.Commodity_Limit_Statement,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.F10,
                        KeyValue = Key.F10.ToString()
                    });
                    // Alt+F3 is the only Alt record on F3. Plain F3 belongs to Cash_Order_Report
                    // in the equity group, so the two report groups share that key only through
                    // different modifiers.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Commodity_Utilize_Margin.ToString(),
                        ActionName = Constants.ActionName.Commodity_Utilize_Margin,
                        ModifierKeys = ModifierKeys.Alt,
                        Key = Key.F3,
                        KeyValue = Key.F3.ToString()
                    });
                }
                // Unconditional General records resume here. Control+F10 differs from plain F10
                // and Shift+F10, which the gated report groups use.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Transaction_Report.ToString(),
                    ActionName = Constants.ActionName.Transaction_Report,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.F10,
                    KeyValue = Key.F10.ToString()
                });
                // Plain F8 is added whatever the report flags hold, so it is present even when
                // Control+F8 is not.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Admin_FullyExecuted_Order_Report.ToString(),
                    ActionName = Constants.ActionName.Admin_FullyExecuted_Order_Report,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.F8,
                    KeyValue = Key.F8.ToString()
                });
                // Alt+F6 is unconditional, while plain F6 and Shift+F6 depend on the report gates.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.Admin_Position_Report.ToString(),
                    ActionName = Constants.ActionName.Admin_Position_Report,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.F6,
                    KeyValue = Key.F6.ToString()
                });
                // Alt+A in General. Graph uses plain A, Shift+A, Control+A and Alt+Control+A,
                // Scanner uses Shift+A, and HotList uses Alt+Control+A, all in their own modules.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.AdminReport.ToString(),
                    ActionName = Constants.ActionName.AdminReport,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.A,
                    KeyValue = Key.A.ToString()
                });
                // Control+Insert is assigned here in General and again in AWL for AddScripList
                // when the Pro block is included. Graph uses Insert with no modifier for
                // Change_Scrip.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.General,
                    Action = Constants.ActionName.SmartSearch.ToString(),
                    ActionName = Constants.ActionName.SmartSearch,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.Insert,
                    KeyValue = Key.Insert.ToString()
                });
                // First MarketWatch record. Graph also uses Control+M, for Modify_Study, so the
                // same keys map to different actions by module. Market_Depth itself comes back
                // under Graph on Shift+R, so an action name does not pick out a single record
                // either.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Market_Depth.ToString(),
                    ActionName = Constants.ActionName.Market_Depth,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.M,
                    KeyValue = Key.M.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Add_Scrip_Window.ToString(),
                    ActionName = Constants.ActionName.Add_Scrip_Window,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.I,
                    KeyValue = Key.I.ToString()
                });
                // Control+O here and Control+S next come back with the same actions under AWL in
                // the Pro block, so each of those pairings exists once per module.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Load_ScripList.ToString(),
                    ActionName = Constants.ActionName.Load_ScripList,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.O,
                    KeyValue = Key.O.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Save_ScripList.ToString(),
                    ActionName = Constants.ActionName.Save_ScripList,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.S,
                    KeyValue = Key.S.ToString()
                });
                // Control+G in MarketWatch. Graph assigns the same combination to
                // Load_Graph_Template.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Graph.ToString(),
                    ActionName = Constants.ActionName.Graph,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.G,
                    KeyValue = Key.G.ToString()
                });
                // Return with no modifier. The Pro block repeats this action on the same key under
                // AWL.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Open_Graph_n_Market_Depth.ToString(),
                    ActionName = Constants.ActionName.Open_Graph_n_Market_Depth,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Return,
                    KeyValue = Key.Return.ToString()
                });
                // One record gated on Segregation.IsOptionChainEnabled. No other MarketWatch
                // record uses Control+F. Graph's Free_Line also uses Control+F, but in its own
                // module.
                if (Segregation.IsOptionChainEnabled)
                {
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.MarketWatch,
                        Action = Constants.ActionName.LoadOptionChain.ToString(),
                        ActionName = Constants.ActionName.LoadOptionChain,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.F,
                        KeyValue = Key.F.ToString()
                    });
                }
                // Control with B, C, V and A follow in this module. Scanner reuses Control+C and
                // Control+V for Copy_Scan and Paste_Scan, AWL reuses Control+B, and Graph uses
                // Control+C, Control+V and Control+A for other actions.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.AddBlankRow.ToString(),
                    ActionName = Constants.ActionName.AddBlankRow,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.B,
                    KeyValue = Key.B.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Copy_Row.ToString(),
                    ActionName = Constants.ActionName.Copy_Row,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.C,
                    KeyValue = Key.C.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Paste_Row.ToString(),
                    ActionName = Constants.ActionName.Paste_Row,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.V,
                    KeyValue = Key.V.ToString()
                });
                // Last MarketWatch record. Every record after it, up to the product-type check, is
                // scoped to Graph.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.MarketWatch,
                    Action = Constants.ActionName.Select_Deselect.ToString(),
                    ActionName = Constants.ActionName.Select_Deselect,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.A,
                    KeyValue = Key.A.ToString()
                });
                // Graph records start here and form the largest block. Many use a bare letter with
                // ModifierKeys.None, and the same letter recurs with Control, Shift or Alt for
                // other actions. S, for example, carries Add_Study here, Save_Data_To_File with
                // Control, Save_Chart with Shift and SupplyZone with Alt.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Add_Study.ToString(),
                    ActionName = Constants.ActionName.Add_Study,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.S,
                    KeyValue = Key.S.ToString()
                });
                // Plain B. No Graph record uses Control+B, while Alt+B and Alt+Control+B go to
                // ChartBook_Settings and RectangleBox further down.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Bar_Chart.ToString(),
                    ActionName = Constants.ActionName.Bar_Chart,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.B,
                    KeyValue = Key.B.ToString()
                });
                // Graph uses C with four modifier sets: none here, Control for
                // Candle_Stick_Pattern, Shift for Save_Chart_To_Image and Alt for
                // CopyToMyAnalysis.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Candle_Stick.ToString(),
                    ActionName = Constants.ActionName.Candle_Stick,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.C,
                    KeyValue = Key.C.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Candle_Stick_Pattern.ToString(),
                    ActionName = Constants.ActionName.Candle_Stick_Pattern,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.C,
                    KeyValue = Key.C.ToString()
                });
                // Insert with no modifier. General's SmartSearch uses Control+Insert, so the two
                // differ in both modifier and module.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Change_Scrip.ToString(),
                    ActionName = Constants.ActionName.Change_Scrip,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Insert,
                    KeyValue = Key.Insert.ToString()
                });
                // D follows the same spread in Graph: none for Daily_Chart, Control for
                // Data_Listing, Shift for Data_Window and Alt for DemandZone.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Daily_Chart.ToString(),
                    ActionName = Constants.ActionName.Daily_Chart,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.D,
                    KeyValue = Key.D.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Data_Listing.ToString(),
                    ActionName = Constants.ActionName.Data_Listing,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.D,
                    KeyValue = Key.D.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Data_Window.ToString(),
                    ActionName = Constants.ActionName.Data_Window,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.D,
                    KeyValue = Key.D.ToString()
                });
                // Key.D5 is the top-row digit 5. KeyValue comes from Key.D5.ToString(), so it
                // holds the enum member name rather than the digit alone.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Fiveday_Chart.ToString(),
                    ActionName = Constants.ActionName.Fiveday_Chart,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.D5,
                    KeyValue = Key.D5.ToString()
                });
                // Control+F here. Plain F for Pencil, Alt+F for FibonacciExtenssion and
                // Alt+Control+F for FibFan are added further down, so F carries four Graph
                // records.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Free_Line.ToString(),
                    ActionName = Constants.ActionName.Free_Line,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.F,
                    KeyValue = Key.F.ToString()
                });
                // H carries five Graph records: none here, Control for Horizontal_Line, Shift for
                // Horizontal_Lines, Alt for Hide_Unhide_Tools and Alt+Control for
                // Hide_UnHide_Studies.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Half_Yearly_Chart.ToString(),
                    ActionName = Constants.ActionName.Half_Yearly_Chart,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.H,
                    KeyValue = Key.H.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Horizontal_Line.ToString(),
                    ActionName = Constants.ActionName.Horizontal_Line,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.H,
                    KeyValue = Key.H.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Horizontal_Lines.ToString(),
                    ActionName = Constants.ActionName.Horizontal_Lines,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.H,
                    KeyValue = Key.H.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Intra_Day.ToString(),
                    ActionName = Constants.ActionName.Intra_Day,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.I,
                    KeyValue = Key.I.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Intra_Day_Interval.ToString(),
                    ActionName = Constants.ActionName.Intra_Day_Interval,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.I,
                    KeyValue = Key.I.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Japanese_Candle_Stick.ToString(),
                    ActionName = Constants.ActionName.Japanese_Candle_Stick,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.J,
                    KeyValue = Key.J.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Enhanced_CandleStick.ToString(),
                    ActionName = Constants.ActionName.Enhanced_CandleStick,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.E,
                    KeyValue = Key.E.ToString()
                });
                // L carries three Graph records: none here, Control+Shift for Load_Chart and Shift
                // for Log_Scale. The General Login_LogOff and Terminal_Lock records on L sit in
                // another module.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Line_Graph.ToString(),
                    ActionName = Constants.ActionName.Line_Graph,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.L,
                    KeyValue = Key.L.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Load_Chart.ToString(),
                    ActionName = Constants.ActionName.Load_Chart,
                    ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                    Key = Key.L,
                    KeyValue = Key.L.ToString()
                });
                // Control+G here and Control+Shift+G for Save_Graph_Template differ only by Shift.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Load_Graph_Template.ToString(),
                    ActionName = Constants.ActionName.Load_Graph_Template,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.G,
                    KeyValue = Key.G.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Log_Scale.ToString(),
                    ActionName = Constants.ActionName.Log_Scale,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.L,
                    KeyValue = Key.L.ToString()
                });
                // Plain Z here. Alt+Z is FibTime later in the block.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Minimize_Maximize.ToString(),
                    ActionName = Constants.ActionName.Minimize_Maximize,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Z,
                    KeyValue = Key.Z.ToString()
                });
                // Graph uses M four ways: Control here, none for Monthly_chart, Alt+Control for
                // MeasureTool and Alt for ChartBook_Menu.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Modify_Study.ToString(),
                    ActionName = Constants.ActionName.Modify_Study,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.M,
                    KeyValue = Key.M.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Monthly_chart.ToString(),
                    ActionName = Constants.ActionName.Monthly_chart,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.M,
                    KeyValue = Key.M.ToString()
                });
                // End, Home, Left and Right follow with no modifier. Their KeyValue is the enum
                // member's name from ToString.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.MoveChart_End.ToString(),
                    ActionName = Constants.ActionName.MoveChart_End,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.End,
                    KeyValue = Key.End.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.MoveChart_Home.ToString(),
                    ActionName = Constants.ActionName.MoveChart_Home,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Home,
                    KeyValue = Key.Home.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Move_Left.ToString(),
                    ActionName = Constants.ActionName.Move_Left,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Left,
                    KeyValue = Key.Left.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Move_Right.ToString(),
                    ActionName = Constants.ActionName.Move_Right,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Right,
                    KeyValue = Key.Right.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Quaterly_chart.ToString(),
                    ActionName = Constants.ActionName.Quaterly_chart,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Q,
                    KeyValue = Key.Q.ToString()
                });
                // Control+Delete here and plain Delete for Delete_ChartTool further down share the
                // key, so the modifier is the only difference.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Remove_All_Tools.ToString(),
                    ActionName = Constants.ActionName.Remove_All_Tools,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.Delete,
                    KeyValue = Key.Delete.ToString()
                });
                // Control+A here. Plain A goes to HeikinAshi, Shift+A to Adjust_Corp_Action when
                // that record is included, and Alt+Control+A to FibArc.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Remove_Study.ToString(),
                    ActionName = Constants.ActionName.Remove_Study,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.A,
                    KeyValue = Key.A.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Retracement_Line.ToString(),
                    ActionName = Constants.ActionName.Retracement_Line,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.R,
                    KeyValue = Key.R.ToString()
                });
                // Shift+S here and Control+S below are separate Graph records on S, alongside
                // plain S for Add_Study and Alt+S for SupplyZone.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Save_Chart.ToString(),
                    ActionName = Constants.ActionName.Save_Chart,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.S,
                    KeyValue = Key.S.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Save_Chart_To_Image.ToString(),
                    ActionName = Constants.ActionName.Save_Chart_To_Image,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.C,
                    KeyValue = Key.C.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Save_Data_To_File.ToString(),
                    ActionName = Constants.ActionName.Save_Data_To_File,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.S,
                    KeyValue = Key.S.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Save_Graph_Template.ToString(),
                    ActionName = Constants.ActionName.Save_Graph_Template,
                    ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                    Key = Key.G,
                    KeyValue = Key.G.ToString()
                });
                // Market_Depth appears a second time, now scoped to Graph on Shift+R, so it
                // differs from the MarketWatch record in both module and keys.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Market_Depth.ToString(),
                    ActionName = Constants.ActionName.Market_Depth,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.R,
                    KeyValue = Key.R.ToString()
                });
                // Key.D1 with no modifier in Graph. KeyValue here is Key.D1.ToString().
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Symbols.ToString(),
                    ActionName = Constants.ActionName.Symbols,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.D1,
                    KeyValue = Key.D1.ToString()
                });
                // T in Graph: none here, Control for Trend_Line and Alt+Control for
                // Display_ToolBar. AWL and Scanner use Control+T and Shift+T in their own modules.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.ToggleTrackerBall.ToString(),
                    ActionName = Constants.ActionName.ToggleTrackerBall,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.T,
                    KeyValue = Key.T.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Trend_Line.ToString(),
                    ActionName = Constants.ActionName.Trend_Line,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.T,
                    KeyValue = Key.T.ToString()
                });
                // V in Graph: Control here, Alt for Volume and Shift for VolumePlus.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Vertical_Line.ToString(),
                    ActionName = Constants.ActionName.Vertical_Line,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.V,
                    KeyValue = Key.V.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Volume.ToString(),
                    ActionName = Constants.ActionName.Volume,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.V,
                    KeyValue = Key.V.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.VolumePlus.ToString(),
                    ActionName = Constants.ActionName.VolumePlus,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.V,
                    KeyValue = Key.V.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Weekly_Chart.ToString(),
                    ActionName = Constants.ActionName.Weekly_Chart,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.W,
                    KeyValue = Key.W.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Yearly_Chart.ToString(),
                    ActionName = Constants.ActionName.Yearly_Chart,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Y,
                    KeyValue = Key.Y.ToString()
                });
                // Control+Q here, Shift+Q for Current_ChartBook and plain Q for Quaterly_chart
                // share the key in Graph.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Zoom_Box.ToString(),
                    ActionName = Constants.ActionName.Zoom_Box,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.Q,
                    KeyValue = Key.Q.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Zoom_In.ToString(),
                    ActionName = Constants.ActionName.Zoom_In,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Subtract,
                    KeyValue = Key.Subtract.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Zoom_Out.ToString(),
                    ActionName = Constants.ActionName.Zoom_Out,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Add,
                    KeyValue = Key.Add.ToString()
                });
                // Key.Oem3 carries three Graph records: none here, Control for Reset_Scaling and
                // Shift for Reset_AreaAdjustment.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Zoom_Reset.ToString(),
                    ActionName = Constants.ActionName.Zoom_Reset,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Oem3,
                    KeyValue = Key.Oem3.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Delete_ChartTool.ToString(),
                    ActionName = Constants.ActionName.Delete_ChartTool,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.Delete,
                    KeyValue = Key.Delete.ToString()
                });
                // Added only when Constants.AppID differs from Constants.AppIDs.COMM. For that app
                // id, Graph has no Shift+A record, while plain A, Control+A and Alt+Control+A
                // remain.
                if (Constants.AppID != Constants.AppIDs.COMM)
                {
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Graph,
                        Action = Constants.ActionName.Adjust_Corp_Action.ToString(),
                        ActionName = Constants.ActionName.Adjust_Corp_Action,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.A,
                        KeyValue = Key.A.ToString()
                    });
                }
                // Control+P here. Plain P for Pitch_Fork and Control+Shift+P for Addto_Price_Alert
                // share the key in Graph.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Parallel_Line.ToString(),
                    ActionName = Constants.ActionName.Parallel_Line,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.P,
                    KeyValue = Key.P.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Reset_Scaling.ToString(),
                    ActionName = Constants.ActionName.Reset_Scaling,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.Oem3,
                    KeyValue = Key.Oem3.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Text.ToString(),
                    ActionName = Constants.ActionName.Text,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.N,
                    KeyValue = Key.N.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Addto_Price_Alert.ToString(),
                    ActionName = Constants.ActionName.Addto_Price_Alert,
                    ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                    Key = Key.P,
                    KeyValue = Key.P.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Reset_AreaAdjustment.ToString(),
                    ActionName = Constants.ActionName.Reset_AreaAdjustment,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.Oem3,
                    KeyValue = Key.Oem3.ToString()
                });
                // Alt+D here and Alt+S for SupplyZone next use the same modifier on different
                // letters.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.DemandZone.ToString(),
                    ActionName = Constants.ActionName.DemandZone,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.D,
                    KeyValue = Key.D.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.SupplyZone.ToString(),
                    ActionName = Constants.ActionName.SupplyZone,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.S,
                    KeyValue = Key.S.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Hide_Unhide_Tools.ToString(),
                    ActionName = Constants.ActionName.Hide_Unhide_Tools,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.H,
                    KeyValue = Key.H.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Display_ToolBar.ToString(),
                    ActionName = Constants.ActionName.Display_ToolBar,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.T,
                    KeyValue = Key.T.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.FibonacciExtenssion.ToString(),
                    ActionName = Constants.ActionName.FibonacciExtenssion,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.F,
                    KeyValue = Key.F.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Hide_UnHide_Studies.ToString(),
                    ActionName = Constants.ActionName.Hide_UnHide_Studies,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.H,
                    KeyValue = Key.H.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.CopyToMyAnalysis.ToString(),
                    ActionName = Constants.ActionName.CopyToMyAnalysis,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.C,
                    KeyValue = Key.C.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.HeikinAshi.ToString(),
                    ActionName = Constants.ActionName.HeikinAshi,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.A,
                    KeyValue = Key.A.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Renko.ToString(),
                    ActionName = Constants.ActionName.Renko,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.K,
                    KeyValue = Key.K.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Enhanced_CandleStick.ToString(),
                    ActionName = Constants.ActionName.Enhanced_CandleStick,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.E,
                    KeyValue = Key.E.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Pitch_Fork.ToString(),
                    ActionName = Constants.ActionName.Pitch_Fork,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.P,
                    KeyValue = Key.P.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.FibFan.ToString(),
                    ActionName = Constants.ActionName.FibFan,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.F,
                    KeyValue = Key.F.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.FibArc.ToString(),
                    ActionName = Constants.ActionName.FibArc,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.A,
                    KeyValue = Key.A.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.MeasureTool.ToString(),
                    ActionName = Constants.ActionName.MeasureTool,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.M,
                    KeyValue = Key.M.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.FibTime.ToString(),
                    ActionName = Constants.ActionName.FibTime,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.Z,
                    KeyValue = Key.Z.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.RectangleBox.ToString(),
                    ActionName = Constants.ActionName.RectangleBox,
                    ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                    Key = Key.B,
                    KeyValue = Key.B.ToString()
                });
                // Control with the Down arrow. No other record in the list uses an arrow key with
                // a modifier.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.ChartBook.ToString(),
                    ActionName = Constants.ActionName.ChartBook,
                    ModifierKeys = ModifierKeys.Control,
                    Key = Key.Down,
                    KeyValue = Key.Down.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.ChartBook_Menu.ToString(),
                    ActionName = Constants.ActionName.ChartBook_Menu,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.M,
                    KeyValue = Key.M.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.ChartBook_Settings.ToString(),
                    ActionName = Constants.ActionName.ChartBook_Settings,
                    ModifierKeys = ModifierKeys.Alt,
                    Key = Key.B,
                    KeyValue = Key.B.ToString()
                });
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Current_ChartBook.ToString(),
                    ActionName = Constants.ActionName.Current_ChartBook,
                    ModifierKeys = ModifierKeys.Shift,
                    Key = Key.Q,
                    KeyValue = Key.Q.ToString()
                });
                // Plain F, the last unconditional Graph record. For any product type other than
                // TradeTigerPro, the list is complete after this record.
                list.Add(new ShortCuts
                {
                    Module = Constants.TTModules.Graph,
                    Action = Constants.ActionName.Pencil.ToString(),
                    ActionName = Constants.ActionName.Pencil,
                    ModifierKeys = ModifierKeys.None,
                    Key = Key.F,
                    KeyValue = Key.F.ToString()
                });
                // Thirty-nine more records, added only when Constants.TTProductType equals
                // Constants.ProductType.TradeTigerPro: seven General, fifteen AWL, three HotList
                // and fourteen Scanner. They come after every Graph record, so General actions in
                // the result are split between the start and the end of the list.
                if (Constants.TTProductType == Constants.ProductType.TradeTigerPro)
                {
                    // Control+F4 joins plain F4 and Shift+F4 from the report groups in General.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.ResearchWatch.ToString(),
                        ActionName = Constants.ActionName.ResearchWatch,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.F4,
                        KeyValue = Key.F4.ToString()
                    });
                    // Control+R in General. Graph's Retracement_Line uses Control+R in its own
                    // module.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.ResearchCall.ToString(),
                        ActionName = Constants.ActionName.ResearchCall,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.R,
                        KeyValue = Key.R.ToString()
                    });
                    // Control+F9 in General, beside plain F9 and Shift+F9 from the equity report
                    // group.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.ResearchSummary.ToString(),
                        ActionName = Constants.ActionName.ResearchSummary,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.F9,
                        KeyValue = Key.F9.ToString()
                    });
                    // Alt+Control+H in General. Graph uses the same combination for
                    // Hide_UnHide_Studies, so only Module separates the two.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.HotList.ToString(),
                        ActionName = Constants.ActionName.HotList,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                        Key = Key.H,
                        KeyValue = Key.H.ToString()
                    });
                    // No earlier General record uses Control+Shift+S. Alt+Control+S belongs to
                    // Span_Calculator.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Open_Scanner.ToString(),
                        ActionName = Constants.ActionName.Open_Scanner,
                        ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.S,
                        KeyValue = Key.S.ToString()
                    });
                    // Control+F12 here, beside plain F12 for Blank_MarketWatch in the same module.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Blank_AdvanceWatchList.ToString(),
                        ActionName = Constants.ActionName.Blank_AdvanceWatchList,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.F12,
                        KeyValue = Key.F12.ToString()
                    });
                    // Alt+Control+M in General. Graph's MeasureTool uses the same combination in
                    // its own module.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.General,
                        Action = Constants.ActionName.Messenger.ToString(),
                        ActionName = Constants.ActionName.Messenger,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                        Key = Key.M,
                        KeyValue = Key.M.ToString()
                    });
                    // First of fifteen AWL records. They use Control, Shift or Alt+Control with
                    // letters, plus Control+Insert and a bare Return.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.NewWatchList.ToString(),
                        ActionName = Constants.ActionName.NewWatchList,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.N,
                        KeyValue = Key.N.ToString()
                    });
                    // Save_ScripList and Load_ScripList reuse the MarketWatch combinations
                    // Control+S and Control+O, now scoped to AWL.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.Save_ScripList.ToString(),
                        ActionName = Constants.ActionName.Save_ScripList,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.S,
                        KeyValue = Key.S.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.Load_ScripList.ToString(),
                        ActionName = Constants.ActionName.Load_ScripList,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.O,
                        KeyValue = Key.O.ToString()
                    });
                    // S and O come in three pairs in AWL: Control for the scrip lists, Alt+Control
                    // for the analysis techniques and Shift for the watch lists. Each pair keeps
                    // save on S and load on O.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.SaveAnalysisTechnique.ToString(),
                        ActionName = Constants.ActionName.SaveAnalysisTechnique,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                        Key = Key.S,
                        KeyValue = Key.S.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.LoadAnalysisTechnique.ToString(),
                        ActionName = Constants.ActionName.LoadAnalysisTechnique,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                        Key = Key.O,
                        KeyValue = Key.O.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.SaveWatchList.ToString(),
                        ActionName = Constants.ActionName.SaveWatchList,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.S,
                        KeyValue = Key.S.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.LoadWatchList.ToString(),
                        ActionName = Constants.ActionName.LoadWatchList,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.O,
                        KeyValue = Key.O.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.AddScripList.ToString(),
                        ActionName = Constants.ActionName.AddScripList,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.Insert,
                        KeyValue = Key.Insert.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.FormatPage.ToString(),
                        ActionName = Constants.ActionName.FormatPage,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.P,
                        KeyValue = Key.P.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.FormatAnalysisTechnique.ToString(),
                        ActionName = Constants.ActionName.FormatAnalysisTechnique,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.T,
                        KeyValue = Key.T.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.FormatIndicatorColumn.ToString(),
                        ActionName = Constants.ActionName.FormatIndicatorColumn,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.I,
                        KeyValue = Key.I.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.FormatIndicatorCell.ToString(),
                        ActionName = Constants.ActionName.FormatIndicatorCell,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.I,
                        KeyValue = Key.I.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.FormatStock.ToString(),
                        ActionName = Constants.ActionName.FormatStock,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.K,
                        KeyValue = Key.K.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.BuildWatchList.ToString(),
                        ActionName = Constants.ActionName.BuildWatchList,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.B,
                        KeyValue = Key.B.ToString()
                    });
                    // Return with no modifier, the same action and key as the MarketWatch record,
                    // here scoped to AWL.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.AWL,
                        Action = Constants.ActionName.Open_Graph_n_Market_Depth.ToString(),
                        ActionName = Constants.ActionName.Open_Graph_n_Market_Depth,
                        ModifierKeys = ModifierKeys.None,
                        Key = Key.Return,
                        KeyValue = Key.Return.ToString()
                    });
                    // Three HotList records, all Alt+Control, on A, R and C.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.HotList,
                        Action = Constants.ActionName.HotList_Add.ToString(),
                        ActionName = Constants.ActionName.HotList_Add,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                        Key = Key.A,
                        KeyValue = Key.A.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.HotList,
                        Action = Constants.ActionName.HotList_Remove.ToString(),
                        ActionName = Constants.ActionName.HotList_Remove,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                        Key = Key.R,
                        KeyValue = Key.R.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.HotList,
                        Action = Constants.ActionName.HotList_CommonResult.ToString(),
                        ActionName = Constants.ActionName.HotList_CommonResult,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Control,
                        Key = Key.C,
                        KeyValue = Key.C.ToString()
                    });
                    // First of fourteen Scanner records. Most use Shift with a letter. Control is
                    // used for copy and paste, and Control+Shift or Alt+Shift for import, combine
                    // and compare.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Create_New_Scan.ToString(),
                        ActionName = Constants.ActionName.Create_New_Scan,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.C,
                        KeyValue = Key.C.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Format_Scan.ToString(),
                        ActionName = Constants.ActionName.Format_Scan,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.F,
                        KeyValue = Key.F.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Launch_Scan.ToString(),
                        ActionName = Constants.ActionName.Launch_Scan,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.L,
                        KeyValue = Key.L.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Rename_Scan.ToString(),
                        ActionName = Constants.ActionName.Rename_Scan,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.R,
                        KeyValue = Key.R.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Schedule_Scan.ToString(),
                        ActionName = Constants.ActionName.Schedule_Scan,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.T,
                        KeyValue = Key.T.ToString()
                    });
                    // Control+C here and Control+V next match MarketWatch's row copy and paste
                    // keys, but are scoped to Scanner.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Copy_Scan.ToString(),
                        ActionName = Constants.ActionName.Copy_Scan,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.C,
                        KeyValue = Key.C.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Paste_Scan.ToString(),
                        ActionName = Constants.ActionName.Paste_Scan,
                        ModifierKeys = ModifierKeys.Control,
                        Key = Key.V,
                        KeyValue = Key.V.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Export_To_Excel.ToString(),
                        ActionName = Constants.ActionName.Export_To_Excel,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.X,
                        KeyValue = Key.X.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Export_To_MarketWatch.ToString(),
                        ActionName = Constants.ActionName.Export_To_MarketWatch,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.M,
                        KeyValue = Key.M.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Export_To_AdvanceWatchList.ToString(),
                        ActionName = Constants.ActionName.Export_To_AdvanceWatchList,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.A,
                        KeyValue = Key.A.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Export_Scan.ToString(),
                        ActionName = Constants.ActionName.Export_Scan,
                        ModifierKeys = ModifierKeys.Shift,
                        Key = Key.E,
                        KeyValue = Key.E.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Import_Scan.ToString(),
                        ActionName = Constants.ActionName.Import_Scan,
                        ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.I,
                        KeyValue = Key.I.ToString()
                    });
                    // C carries four Scanner records: Shift for Create_New_Scan, Control for
                    // Copy_Scan, Alt+Shift here and Control+Shift for Compare_Scan.
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Combine_Scan.ToString(),
                        ActionName = Constants.ActionName.Combine_Scan,
                        ModifierKeys = ModifierKeys.Alt | ModifierKeys.Shift,
                        Key = Key.C,
                        KeyValue = Key.C.ToString()
                    });
                    list.Add(new ShortCuts
                    {
                        Module = Constants.TTModules.Scanner,
                        Action = Constants.ActionName.Compare_Scan.ToString(),
                        ActionName = Constants.ActionName.Compare_Scan,
                        ModifierKeys = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.C,
                        KeyValue = Key.C.ToString()
                    });
                }
                // Reached only if every step above succeeded, so the caller always gets the
                // complete table for the current flags.
                return list;
            }
            catch (Exception exp)
            {
                // Any exception from reading the flags or constants, or from building a record,
                // ends up here. It goes to GeneralEvents.Reference.OnException with this instance
                // as sender and the value of exp.GetFullException(), and it is not rethrown.
                GeneralEvents.Reference.OnException(this, exp.GetFullException());
            }
            // Reached only after the catch, so a null result always means building failed. Callers
            // must check for null before using the list.
            return null;
        }
    }
}
