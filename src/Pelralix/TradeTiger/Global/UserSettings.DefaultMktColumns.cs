/*
 * Builds the default column layout for a market-watch grid as a new BindingList of MktWatchColumn
 * entries. Each entry gets a default visibility flag plus a ColumnName and a Caption, both looked
 * up in StringTable by numeric id. Entries are appended in a fixed display order, and one entry is
 * added only when Segregation.IsExtendedColumnEnabled is true. After everything is added, one pass
 * overwrites every Index with the entry's zero-based position, so the literal Index values written
 * in the initializers do not reach the result. If anything throws, the message is logged through
 * GeneralEvents.Reference and the method returns null.
 */
using A;
using System;
using System.ComponentModel;
using StringTable = Pelralix.TradeTiger.Downloader.StringTable;

namespace Pelralix.TradeTiger.Global
{
    public partial class UserSettings
    {
        /// <summary>
        /// Each call builds and returns a new list, so a caller that edits or rebinds the result
        /// does not change what later calls return. There are 57 entries when the extended flag is
        /// off and 58 when it is on. Callers must handle a null result, because that is what any
        /// failure during construction produces.
        /// </summary>
        public BindingList<MktWatchColumn> DefaultMktColumnVisibility()
        {
            // The try covers every StringTable lookup and every Add. If any step throws, the
            // partly filled list is dropped and is never returned.
            try
            {
                // A BindingList raises ListChanged on each Add and on later list edits. No handler
                // is attached while the list is filled here, so these notifications only matter
                // after the caller receives the list.
                BindingList<MktWatchColumn> columns = new BindingList<MktWatchColumn>();
                // Hidden entries (IsVisible false) still take a position in the list. They are
                // renumbered exactly like visible ones, so visibility never affects the final
                // Index values.
                columns.Add(new MktWatchColumn
                {
                    Index = 0,
                    IsVisible = false,
                    ColumnName = StringTable.Get(91603),
                    Caption = StringTable.Get(91642)
                });
                // The Index literal in each initializer is provisional, because the loop at the
                // end replaces it. Where an entry sits in the Add sequence is what decides its
                // final Index and its display order.
                columns.Add(new MktWatchColumn
                {
                    Index = 1,
                    IsVisible = true,
                    ColumnName = StringTable.Get(91669),
                    Caption = StringTable.Get(91696)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 2,
                    IsVisible = true,
                    ColumnName = StringTable.Get(91721),
                    Caption = StringTable.Get(91746)
                });
                // The name and the caption come from separate lookups with unrelated ids. Changing
                // one id changes only that one field.
                columns.Add(new MktWatchColumn
                {
                    Index = 3,
                    IsVisible = false,
                    ColumnName = StringTable.Get(91777),
                    Caption = StringTable.Get(49996)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 4,
                    IsVisible = true,
                    ColumnName = StringTable.Get(91798),
                    Caption = StringTable.Get(1104)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 5,
                    IsVisible = true,
                    ColumnName = StringTable.Get(91819),
                    Caption = StringTable.Get(91858)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 6,
                    IsVisible = true,
                    ColumnName = StringTable.Get(91871),
                    Caption = StringTable.Get(15705)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 7,
                    IsVisible = false,
                    ColumnName = StringTable.Get(91888),
                    Caption = StringTable.Get(91919)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 8,
                    IsVisible = true,
                    ColumnName = StringTable.Get(91948),
                    Caption = StringTable.Get(91979)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 9,
                    IsVisible = true,
                    ColumnName = StringTable.Get(91990),
                    Caption = StringTable.Get(18159)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 10,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92005),
                    Caption = StringTable.Get(92020)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 11,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92035),
                    Caption = StringTable.Get(92054)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 12,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92073),
                    Caption = StringTable.Get(92096)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 13,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92119),
                    Caption = StringTable.Get(92138)
                });
                // This entry and the next three use the same id for ColumnName and Caption, so
                // both fields get the result of one lookup.
                columns.Add(new MktWatchColumn
                {
                    Index = 14,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92157),
                    Caption = StringTable.Get(92157)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 15,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92166),
                    Caption = StringTable.Get(92166)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 16,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92175),
                    Caption = StringTable.Get(92175)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 17,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92182),
                    Caption = StringTable.Get(92182)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 18,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92193),
                    Caption = StringTable.Get(92228)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 19,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92241),
                    Caption = StringTable.Get(92274)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 20,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92287),
                    Caption = StringTable.Get(92320)
                });
                // ColumnName and Caption use different ids here as well. This is the last visible
                // entry before the hidden run that starts with the next Add.
                columns.Add(new MktWatchColumn
                {
                    Index = 21,
                    IsVisible = true,
                    ColumnName = StringTable.Get(20626),
                    Caption = StringTable.Get(92333)
                });
                // Index 22 starts a run of entries that are hidden by default and continues
                // through the one written as 32. Visible entries resume at the entry written as
                // 33.
                columns.Add(new MktWatchColumn
                {
                    Index = 22,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92362),
                    Caption = StringTable.Get(92362)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 23,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92383),
                    Caption = StringTable.Get(73235)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 24,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92400),
                    Caption = StringTable.Get(92417)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 25,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92440),
                    Caption = StringTable.Get(92455)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 26,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92474),
                    Caption = StringTable.Get(92491)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 27,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92506),
                    Caption = StringTable.Get(14162)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 28,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92531),
                    Caption = StringTable.Get(92548)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 29,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92563),
                    Caption = StringTable.Get(92588)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 30,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92609),
                    Caption = StringTable.Get(92632)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 31,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92651),
                    Caption = StringTable.Get(92678)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 32,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92695),
                    Caption = StringTable.Get(92722)
                });
                // The entries written as 33 and 34 are the last ones whose literal Index still
                // matches their final position, because no literal has been skipped up to this
                // point.
                columns.Add(new MktWatchColumn
                {
                    Index = 33,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92739),
                    Caption = StringTable.Get(92766)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 34,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92789),
                    Caption = StringTable.Get(92818)
                });
                // The literal 35 is skipped, so this entry, written as 36, is renumbered to 35.
                // Every entry after it ends up at least one below its literal.
                columns.Add(new MktWatchColumn
                {
                    Index = 36,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92843),
                    Caption = StringTable.Get(92870)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 37,
                    IsVisible = true,
                    ColumnName = StringTable.Get(92895),
                    Caption = StringTable.Get(92944)
                });
                // A hidden run covers the entries written as 38 through 42. After renumbering they
                // sit at 37 through 41.
                columns.Add(new MktWatchColumn
                {
                    Index = 38,
                    IsVisible = false,
                    ColumnName = StringTable.Get(92977),
                    Caption = StringTable.Get(92998)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 39,
                    IsVisible = false,
                    ColumnName = StringTable.Get(93017),
                    Caption = StringTable.Get(93048)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 40,
                    IsVisible = false,
                    ColumnName = StringTable.Get(93075),
                    Caption = StringTable.Get(93106)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 41,
                    IsVisible = false,
                    ColumnName = StringTable.Get(93135),
                    Caption = StringTable.Get(11254)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 42,
                    IsVisible = false,
                    ColumnName = StringTable.Get(93162),
                    Caption = StringTable.Get(93185)
                });
                // The literals 43 and 44 are skipped too. This entry, written as 45, ends up at 42
                // (35 entries for 0–34 plus 7 for 36–42), three below its literal.
                columns.Add(new MktWatchColumn
                {
                    Index = 45,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93206),
                    Caption = StringTable.Get(93231)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 46,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93254),
                    Caption = StringTable.Get(93267)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 47,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93290),
                    Caption = StringTable.Get(93303)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 48,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93326),
                    Caption = StringTable.Get(93337)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 49,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93358),
                    Caption = StringTable.Get(93373)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 50,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93398),
                    Caption = StringTable.Get(93419)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 51,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93450),
                    Caption = StringTable.Get(93473)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 52,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93502),
                    Caption = StringTable.Get(93525)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 53,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93554),
                    Caption = StringTable.Get(93577)
                });
                // Like the four earlier entries, this one uses a single id for both ColumnName and
                // Caption. Its final Index is 51, which is 54 minus the three skipped literals.
                columns.Add(new MktWatchColumn
                {
                    Index = 54,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93606),
                    Caption = StringTable.Get(93606)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 55,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93617),
                    Caption = StringTable.Get(93640)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 56,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93663),
                    Caption = StringTable.Get(93686)
                });
                columns.Add(new MktWatchColumn
                {
                    Index = 57,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93709),
                    Caption = StringTable.Get(93732)
                });
                // This is the only conditional entry. When the flag is false the list is one
                // shorter, and the two entries after this block move down one extra position.
                if (Segregation.IsExtendedColumnEnabled)
                {
                    // When the flag is on, this entry lands at position 55 (35 + 7 + 13), directly
                    // after the entry written as 57, which sits at 54. Its name and caption come
                    // from one id.
                    columns.Add(new MktWatchColumn
                    {
                        Index = 58,
                        IsVisible = true,
                        ColumnName = StringTable.Get(93755),
                        Caption = StringTable.Get(93755)
                    });
                }
                // Worked trace: with the extended flag off, this entry, written as 59, becomes
                // Index 55. With the flag on, it becomes 56.
                columns.Add(new MktWatchColumn
                {
                    Index = 59,
                    IsVisible = false,
                    ColumnName = StringTable.Get(93764),
                    Caption = StringTable.Get(93797)
                });
                // This is the final entry. It becomes Index 56 with the flag off and 57 with it
                // on, which is Count − 1 in both cases.
                columns.Add(new MktWatchColumn
                {
                    Index = 60,
                    IsVisible = true,
                    ColumnName = StringTable.Get(93828),
                    Caption = StringTable.Get(93828)
                });
                // Renumbering runs after the conditional Add, so the result always has contiguous
                // indices from 0 to Count − 1 whatever the flag is. The skipped literals 35, 43
                // and 44, and the gap left when the extended entry is absent, disappear here. If a
                // new entry is inserted anywhere in the sequence, every entry after it shifts by
                // one.
                int num = 0;
                // Only a property of each item is assigned inside the foreach. The collection's
                // own membership does not change, so the enumeration stays valid. Adding or
                // removing items inside this loop would not keep it valid.
                foreach (MktWatchColumn column in columns)
                    column.Index = num++;
                // This point is reached only when every lookup and Add succeeded. The returned
                // list is fully renumbered.
                return columns;
            }
            catch (Exception ex)
            {
                // Only ex.Message is passed to the logger, together with this instance, so the
                // exception type and stack trace are not handed on. The exception is not rethrown,
                // and execution falls through to the null return.
                GeneralEvents.Reference.LogError(this, ex.Message);
            }
            // This line is reached only through the catch block. The method returns null here, not
            // an empty list, so a caller that binds the result directly gets no columns at all.
            return null;
        }
    }
}
