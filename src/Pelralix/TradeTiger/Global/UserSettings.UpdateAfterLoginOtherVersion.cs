/*
 * Reconciles the shared shortcut collection with the features enabled for the logged-in user. Each
 * feature gate either inserts its shortcut pairs at fixed positions when they are absent, or
 * removes them when the feature is off, so repeated calls do not add duplicates. Commodity report
 * shortcuts are appended without any feature check, but only when none of the four is present.
 * Every step changes the same reference.ShortCutsColleciton in place, and any exception is sent to
 * the global exception event rather than thrown to the caller.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.Linq;
    using System.Windows.Input;

    public partial class UserSettings
    {
        /// <summary>
        /// Entries are matched by module General plus GUID, not by key binding, so an entry the
        /// user has rebound still counts as present and is not added again.
        /// </summary>
        public void UpdateAfterLogin()
        {
            // A failure, such as an out-of-range Insert, skips every remaining step, while
            // shortcuts already inserted stay in the collection.
            try
            {
                if (GlobalCollections.IsEMFEnabled())
                {
                    // The buy/sell pair is added only when both GUIDs are missing; if either one
                    // is already present, neither is inserted.
                    if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddEMFBuyShortcutGUID))
                    {
                        if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddEMFSellShortcutGUID))
                        {
                            // Insert needs at least 11 existing items or it throws. With 20 items,
                            // buy lands at index 11 and the former item 11 shifts to 12; sell then
                            // takes index 12 and pushes that item to 13, so inserting in this
                            // order keeps the pair adjacent.
                            reference.ShortCutsColleciton.Insert(11, new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddEMFBuyShortcutGUID, ActionName = Constants.ActionName.EMFBuy, KeyboardKey1 = Key.F1, KeyboardKey2 = Key.F1.ToString(), CombinationKey = ModifierKeys.Alt });
                            reference.ShortCutsColleciton.Insert(12, new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddEMFSellShortcutGUID, ActionName = Constants.ActionName.EMFSell, KeyboardKey1 = Key.F2, KeyboardKey2 = Key.F2.ToString(), CombinationKey = ModifierKeys.Alt });
                        }
                    }
                }
                else
                {
                    // FirstOrDefault yields null when no matching entry exists, so DeleteShortCut
                    // receives null in that case.
                    CommonFunctions.DeleteShortCut(reference.ShortCutsColleciton, reference.ShortCutsColleciton.FirstOrDefault(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddEMFBuyShortcutGUID));
                    CommonFunctions.DeleteShortCut(reference.ShortCutsColleciton, reference.ShortCutsColleciton.FirstOrDefault(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddEMFSellShortcutGUID));
                }

                // The trailing block has two independent pairs, and each pair is checked and
                // inserted on its own.
                if (GlobalCollections.IsTrailingEnabled())
                {
                    if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddBBTPlusShortcutGUID))
                    {
                        if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddSBTPlusShortcutGUID))
                        {
                            // These use the same F1 and F2 keys as the EMF pair and differ only by
                            // the added Shift modifier. Indexes 13 and 14 sit right after the EMF
                            // slots, and the collection must hold at least 13 items even when the
                            // EMF pair was not inserted.
                            reference.ShortCutsColleciton.Insert(13, new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddBBTPlusShortcutGUID, ActionName = Constants.ActionName.BBTPlus, KeyboardKey1 = Key.F1, KeyboardKey2 = Key.F1.ToString(), CombinationKey = ModifierKeys.Alt | ModifierKeys.Shift });
                            reference.ShortCutsColleciton.Insert(14, new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddSBTPlusShortcutGUID, ActionName = Constants.ActionName.SBTPlus, KeyboardKey1 = Key.F2, KeyboardKey2 = Key.F2.ToString(), CombinationKey = ModifierKeys.Alt | ModifierKeys.Shift });
                        }
                    }

                    // This check runs whether or not the previous pair was just inserted, so a
                    // list that has neither pair receives both, filling indexes 13 to 16 in
                    // sequence.
                    if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddBBTPlusTslShortcutGUID))
                    {
                        if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddSBTPlusTslShortcutGUID))
                        {
                            // KeyboardKey2 is written as "1" and "2" here, because
                            // Key.D1.ToString() would give "D1" instead of the digit.
                            reference.ShortCutsColleciton.Insert(15, new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddBBTPlusTslShortcutGUID, ActionName = Constants.ActionName.BBTPlusTsl, KeyboardKey1 = Key.D1, KeyboardKey2 = "1", CombinationKey = ModifierKeys.Alt | ModifierKeys.Shift });
                            reference.ShortCutsColleciton.Insert(16, new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddSBTPlusTslShortcutGUID, ActionName = Constants.ActionName.SBTPlusTsl, KeyboardKey1 = Key.D2, KeyboardKey2 = "2", CombinationKey = ModifierKeys.Alt | ModifierKeys.Shift });
                        }
                    }
                }
                else
                {
                    // All four trailing shortcuts are removed when trailing is off, whether or not
                    // each one is present.
                    CommonFunctions.DeleteShortCut(reference.ShortCutsColleciton, reference.ShortCutsColleciton.FirstOrDefault(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddBBTPlusShortcutGUID));
                    CommonFunctions.DeleteShortCut(reference.ShortCutsColleciton, reference.ShortCutsColleciton.FirstOrDefault(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddSBTPlusShortcutGUID));
                    CommonFunctions.DeleteShortCut(reference.ShortCutsColleciton, reference.ShortCutsColleciton.FirstOrDefault(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddBBTPlusTslShortcutGUID));
                    CommonFunctions.DeleteShortCut(reference.ShortCutsColleciton, reference.ShortCutsColleciton.FirstOrDefault(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddSBTPlusTslShortcutGUID));
                }

                // Unlike the gated blocks, this group has no feature check and no removal path,
                // and it is appended only when all four GUIDs are absent.
                if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddECommodityOrderReport))
                {
                    if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddCommodityTurnOverReport))
                    {
                        if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddCommodityLimitStatement))
                        {
                            if (!reference.ShortCutsColleciton.Any(i => i.ModuleName == Constants.TTModules.General && i.GUID == TTGUID.AddUtilizeMarginOpenPosition))
                            {
                                // Add appends at the end, so these entries need no minimum
                                // collection size, and their order here sets their final order.
                                reference.ShortCutsColleciton.Add(new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddECommodityOrderReport, ActionName = Constants.ActionName.Commodity_Order_Report, KeyboardKey1 = Key.F4, KeyboardKey2 = Key.F4.ToString(), CombinationKey = ModifierKeys.Shift });
                                reference.ShortCutsColleciton.Add(new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddCommodityTurnOverReport, ActionName = Constants.ActionName.Commodity_TurnOver_Report, KeyboardKey1 = Key.F6, KeyboardKey2 = Key.F6.ToString(), CombinationKey = ModifierKeys.Shift });
                                reference.ShortCutsColleciton.Add(new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddCommodityLimitStatement, ActionName = Constants.ActionName.Commodity_Limit_Statement, KeyboardKey1 = Key.F10, KeyboardKey2 = Key.F10.ToString(), CombinationKey = ModifierKeys.Shift });
                                reference.ShortCutsColleciton.Add(new ShortCuts() { ModuleName = Constants.TTModules.General, GUID = TTGUID.AddUtilizeMarginOpenPosition, ActionName = Constants.ActionName.Commodity_Utilize_Margin, KeyboardKey1 = Key.F3, KeyboardKey2 = Key.F3.ToString(), CombinationKey = ModifierKeys.Alt });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is converted to event args and raised on the global event with
                // this instance as sender, and it is not rethrown.
                GeneralEvents.Reference.OnException(this, ExceptionExtensions.ToExceptionDetailEventArgs(ex));
            }
        }
    }
}
