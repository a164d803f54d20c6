/*
 * Creates XColumn definitions for a ConditionItem and passes each one, with the List<XColumn> that
 * SWC.A returns for that item, to UYC.A. The integer from MSC.A(e) picks which sequence of columns
 * is made; for the values 10 and 11, whether FTC.A(e) is null picks between two sequences. Each
 * column comes from WYC.A with three NRC.A-derived or empty arguments, and most are tagged by
 * VYC.A with a runtime type (string, DateTime, double or long) obtained through LUC.A. For the
 * values 2 and 17, extra NRC.A values also go to ZYC.A and XYC.A.
 */
using A;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Interaction logic for AdvanceMarketSummary.xaml
    /// </summary>
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// Runs one statement for every item, then at most one branch of a long if/else chain keyed
        /// on MSC.A(e). Each test calls MSC.A(e) again instead of storing the result, so the
        /// branches only exclude one another while MSC.A(e) returns the same value on each call.
        /// Nothing is returned; all effects go through the UYC.A, VYC.A, ZYC.A and XYC.A calls.
        /// Within a branch, columns reach UYC.A in source order, so moving a block changes that
        /// order.
        /// </summary>
        private static void B(ConditionItem e)
        {
            // This call runs before the chain, for every value of MSC.A(e), including values that
            // no branch matches. Its column passes NRC.A(1) as both the first and second argument
            // and string.Empty as the third. Unlike most columns below, it gets no VYC.A type tag.
            UYC.A(SWC.A(e), WYC.A(NRC.A(1), NRC.A(1), string.Empty));
            // The values 1 and 2 make the same six columns. The value 2 then also runs the
            // ZYC.A/XYC.A block at the end of this branch. The values 16 and 17 repeat this exact
            // pair of column sets further down.
            if (MSC.A(e) == 1 || MSC.A(e) == 2)
            {
                // Each column below follows the same four steps: fetch SWC.A(e), build a column
                // with WYC.A, tag it with VYC.A and a LUC.A type, then pass the list and column to
                // UYC.A. Every branch that makes columns opens with this string-typed
                // WYC.A(NRC.A(612), NRC.A(984), string.Empty) column.
                List<XColumn> list = SWC.A(e);
                XColumn xColumn = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn, LUC.A(typeof(string).TypeHandle));
                UYC.A(list, xColumn);
                // This is one of only two DateTime-typed columns; the other is in the 16/17
                // branch. Only these DateTime columns pass NRC.A(1071) as the third WYC.A
                // argument. String and long columns pass string.Empty there, and double columns
                // pass NRC.A(1148).
                List<XColumn> list2 = SWC.A(e);
                XColumn xColumn2 = WYC.A(NRC.A(1005), NRC.A(1038), NRC.A(1071));
                VYC.A(xColumn2, LUC.A(typeof(DateTime).TypeHandle));
                UYC.A(list2, xColumn2);
                // The double-typed columns in this branch all pass NRC.A(1148) as the third WYC.A
                // argument. That pairing of type and third argument holds for every double column
                // in the method.
                List<XColumn> list3 = SWC.A(e);
                XColumn xColumn3 = WYC.A(NRC.A(1102), NRC.A(1123), NRC.A(1148));
                VYC.A(xColumn3, LUC.A(typeof(double).TypeHandle));
                UYC.A(list3, xColumn3);
                // This column passes NRC.A(631) as both the first and second argument and is typed
                // double. The same column appears in every branch except the one for the value 15.
                // Here it is fourth; in most branches it comes right after the leading string
                // column.
                List<XColumn> list4 = SWC.A(e);
                XColumn xColumn4 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn4, LUC.A(typeof(double).TypeHandle));
                UYC.A(list4, xColumn4);
                List<XColumn> list5 = SWC.A(e);
                XColumn xColumn5 = WYC.A(NRC.A(1165), NRC.A(1192), NRC.A(1148));
                VYC.A(xColumn5, LUC.A(typeof(double).TypeHandle));
                UYC.A(list5, xColumn5);
                List<XColumn> list6 = SWC.A(e);
                XColumn xColumn6 = WYC.A(NRC.A(1227), NRC.A(1242), NRC.A(1148));
                VYC.A(xColumn6, LUC.A(typeof(double).TypeHandle));
                UYC.A(list6, xColumn6);
                // This block runs only for the value 2. After the six columns above have been
                // passed on, it calls ZYC.A and then XYC.A on YYC.A(SWC.A(e), n) for n equal to 3,
                // 2, 5 and 6, in that order. Each pair uses two NRC.A values that belong to that
                // n.
                if (MSC.A(e) == 2)
                {
                    // Each pair runs ZYC.A before XYC.A on the same YYC.A result. The NRC.A
                    // arguments rise steadily through the eight calls (1259, 1282, 1301 … 1436)
                    // even though the integers given to YYC.A are not in ascending order.
                    ZYC.A(YYC.A(SWC.A(e), 3), NRC.A(1259));
                    XYC.A(YYC.A(SWC.A(e), 3), NRC.A(1282));
                    ZYC.A(YYC.A(SWC.A(e), 2), NRC.A(1301));
                    XYC.A(YYC.A(SWC.A(e), 2), NRC.A(1332));
                    ZYC.A(YYC.A(SWC.A(e), 5), NRC.A(1363));
                    XYC.A(YYC.A(SWC.A(e), 5), NRC.A(1396));
                    ZYC.A(YYC.A(SWC.A(e), 6), NRC.A(1421));
                    XYC.A(YYC.A(SWC.A(e), 6), NRC.A(1436));
                }
            }
            else if (MSC.A(e) == 3)
            {
                // The value 3 makes seven columns. These are the leading string column, the 631
                // column, four doubles and one long column. The long column is WYC.A(NRC.A(1505),
                // NRC.A(1532), string.Empty), which also ends the branches for the values 18 and
                // 19.
                List<XColumn> list7 = SWC.A(e);
                XColumn xColumn7 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn7, LUC.A(typeof(string).TypeHandle));
                UYC.A(list7, xColumn7);
                List<XColumn> list8 = SWC.A(e);
                XColumn xColumn8 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn8, LUC.A(typeof(double).TypeHandle));
                UYC.A(list8, xColumn8);
                List<XColumn> list9 = SWC.A(e);
                XColumn xColumn9 = WYC.A(NRC.A(1449), NRC.A(1476), string.Empty);
                VYC.A(xColumn9, LUC.A(typeof(double).TypeHandle));
                UYC.A(list9, xColumn9);
                // Long-typed columns always pass string.Empty as the third WYC.A argument, like
                // the string columns and unlike the doubles.
                List<XColumn> list10 = SWC.A(e);
                XColumn xColumn10 = WYC.A(NRC.A(1505), NRC.A(1532), string.Empty);
                VYC.A(xColumn10, LUC.A(typeof(long).TypeHandle));
                UYC.A(list10, xColumn10);
                List<XColumn> list11 = SWC.A(e);
                XColumn xColumn11 = WYC.A(NRC.A(437), NRC.A(1561), NRC.A(1148));
                VYC.A(xColumn11, LUC.A(typeof(double).TypeHandle));
                UYC.A(list11, xColumn11);
                List<XColumn> list12 = SWC.A(e);
                XColumn xColumn12 = WYC.A(NRC.A(1606), NRC.A(1637), NRC.A(1148));
                VYC.A(xColumn12, LUC.A(typeof(double).TypeHandle));
                UYC.A(list12, xColumn12);
                List<XColumn> list13 = SWC.A(e);
                XColumn xColumn13 = WYC.A(NRC.A(1672), NRC.A(1703), NRC.A(1148));
                VYC.A(xColumn13, LUC.A(typeof(double).TypeHandle));
                UYC.A(list13, xColumn13);
            }
            else if (MSC.A(e) == 4)
            {
                // The value 4 makes five typed columns and then one untyped column. The same
                // six-column sequence is repeated exactly in the non-null FTC.A(e) branches for
                // the values 10 and 11, so a change here usually has to be made in all three
                // places.
                List<XColumn> list14 = SWC.A(e);
                XColumn xColumn14 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn14, LUC.A(typeof(string).TypeHandle));
                UYC.A(list14, xColumn14);
                List<XColumn> list15 = SWC.A(e);
                XColumn xColumn15 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn15, LUC.A(typeof(double).TypeHandle));
                UYC.A(list15, xColumn15);
                List<XColumn> list16 = SWC.A(e);
                // The second argument NRC.A(1738) pairs with the first argument NRC.A(675) only in
                // the value-4 sequence and its copies. Elsewhere NRC.A(675) pairs with NRC.A(2623)
                // or NRC.A(4697).
                XColumn xColumn16 = WYC.A(NRC.A(675), NRC.A(1738), NRC.A(1148));
                VYC.A(xColumn16, LUC.A(typeof(double).TypeHandle));
                UYC.A(list16, xColumn16);
                List<XColumn> list17 = SWC.A(e);
                XColumn xColumn17 = WYC.A(NRC.A(1775), NRC.A(1810), NRC.A(1148));
                VYC.A(xColumn17, LUC.A(typeof(double).TypeHandle));
                UYC.A(list17, xColumn17);
                List<XColumn> list18 = SWC.A(e);
                XColumn xColumn18 = WYC.A(NRC.A(1849), NRC.A(1884), NRC.A(1148));
                VYC.A(xColumn18, LUC.A(typeof(double).TypeHandle));
                UYC.A(list18, xColumn18);
                // This final column repeats NRC.A(1923) as its first and second argument and gets
                // no VYC.A type tag. Like the column made before the chain, it goes to UYC.A
                // straight from WYC.A.
                UYC.A(SWC.A(e), WYC.A(NRC.A(1923), NRC.A(1923), string.Empty));
            }
            else if (MSC.A(e) == 5)
            {
                // The values 5 and 6 share their first four columns: the leading string column,
                // the 631 column, then NRC.A(1932)/NRC.A(1973) and NRC.A(2016)/NRC.A(2031). They
                // differ only in the four double columns that follow. Each branch makes eight
                // columns in all.
                List<XColumn> list19 = SWC.A(e);
                XColumn xColumn19 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn19, LUC.A(typeof(string).TypeHandle));
                UYC.A(list19, xColumn19);
                List<XColumn> list20 = SWC.A(e);
                XColumn xColumn20 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn20, LUC.A(typeof(double).TypeHandle));
                UYC.A(list20, xColumn20);
                List<XColumn> list21 = SWC.A(e);
                XColumn xColumn21 = WYC.A(NRC.A(1932), NRC.A(1973), NRC.A(1148));
                VYC.A(xColumn21, LUC.A(typeof(double).TypeHandle));
                UYC.A(list21, xColumn21);
                List<XColumn> list22 = SWC.A(e);
                XColumn xColumn22 = WYC.A(NRC.A(2016), NRC.A(2031), NRC.A(1148));
                VYC.A(xColumn22, LUC.A(typeof(double).TypeHandle));
                UYC.A(list22, xColumn22);
                List<XColumn> list23 = SWC.A(e);
                // From here on, the value-5 columns differ from the value-6 columns. The value 5
                // uses first arguments 2076, 2110, 2180 and 2230, all with NRC.A(1148) as the
                // third argument.
                XColumn xColumn23 = WYC.A(NRC.A(2076), NRC.A(2097), NRC.A(1148));
                VYC.A(xColumn23, LUC.A(typeof(double).TypeHandle));
                UYC.A(list23, xColumn23);
                List<XColumn> list24 = SWC.A(e);
                XColumn xColumn24 = WYC.A(NRC.A(2110), NRC.A(2141), NRC.A(1148));
                VYC.A(xColumn24, LUC.A(typeof(double).TypeHandle));
                UYC.A(list24, xColumn24);
                List<XColumn> list25 = SWC.A(e);
                XColumn xColumn25 = WYC.A(NRC.A(2180), NRC.A(2215), NRC.A(1148));
                VYC.A(xColumn25, LUC.A(typeof(double).TypeHandle));
                UYC.A(list25, xColumn25);
                List<XColumn> list26 = SWC.A(e);
                XColumn xColumn26 = WYC.A(NRC.A(2230), NRC.A(2277), NRC.A(1148));
                VYC.A(xColumn26, LUC.A(typeof(double).TypeHandle));
                UYC.A(list26, xColumn26);
            }
            else if (MSC.A(e) == 6)
            {
                // The value 6 makes the same first four columns as the value 5, so edits to those
                // four columns must be kept in step between the two branches.
                List<XColumn> list27 = SWC.A(e);
                XColumn xColumn27 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn27, LUC.A(typeof(string).TypeHandle));
                UYC.A(list27, xColumn27);
                List<XColumn> list28 = SWC.A(e);
                XColumn xColumn28 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn28, LUC.A(typeof(double).TypeHandle));
                UYC.A(list28, xColumn28);
                List<XColumn> list29 = SWC.A(e);
                XColumn xColumn29 = WYC.A(NRC.A(1932), NRC.A(1973), NRC.A(1148));
                VYC.A(xColumn29, LUC.A(typeof(double).TypeHandle));
                UYC.A(list29, xColumn29);
                List<XColumn> list30 = SWC.A(e);
                XColumn xColumn30 = WYC.A(NRC.A(2016), NRC.A(2031), NRC.A(1148));
                VYC.A(xColumn30, LUC.A(typeof(double).TypeHandle));
                UYC.A(list30, xColumn30);
                List<XColumn> list31 = SWC.A(e);
                // The value 6 diverges from the value 5 here, with first arguments 2336, 2368,
                // 2442 and 2492 in place of 2076, 2110, 2180 and 2230.
                XColumn xColumn31 = WYC.A(NRC.A(2336), NRC.A(2355), NRC.A(1148));
                VYC.A(xColumn31, LUC.A(typeof(double).TypeHandle));
                UYC.A(list31, xColumn31);
                List<XColumn> list32 = SWC.A(e);
                XColumn xColumn32 = WYC.A(NRC.A(2368), NRC.A(2399), NRC.A(1148));
                VYC.A(xColumn32, LUC.A(typeof(double).TypeHandle));
                UYC.A(list32, xColumn32);
                List<XColumn> list33 = SWC.A(e);
                XColumn xColumn33 = WYC.A(NRC.A(2442), NRC.A(2477), NRC.A(1148));
                VYC.A(xColumn33, LUC.A(typeof(double).TypeHandle));
                UYC.A(list33, xColumn33);
                List<XColumn> list34 = SWC.A(e);
                XColumn xColumn34 = WYC.A(NRC.A(2492), NRC.A(2539), NRC.A(1148));
                VYC.A(xColumn34, LUC.A(typeof(double).TypeHandle));
                UYC.A(list34, xColumn34);
            }
            else if (MSC.A(e) == 7)
            {
                // The value 7 makes the largest set: six typed columns, one untyped column, then
                // six more typed columns. The second group reuses the second arguments of the
                // first group in the same order (984, 631, 2592, 2623, 2640, 2683), each with a
                // different first argument.
                List<XColumn> list35 = SWC.A(e);
                XColumn xColumn35 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn35, LUC.A(typeof(string).TypeHandle));
                UYC.A(list35, xColumn35);
                List<XColumn> list36 = SWC.A(e);
                XColumn xColumn36 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn36, LUC.A(typeof(double).TypeHandle));
                UYC.A(list36, xColumn36);
                List<XColumn> list37 = SWC.A(e);
                // The second arguments 2592, 2623, 2640 and 2683 used here reappear, in the same
                // order, in the second half of this branch.
                XColumn xColumn37 = WYC.A(NRC.A(646), NRC.A(2592), NRC.A(1148));
                VYC.A(xColumn37, LUC.A(typeof(double).TypeHandle));
                UYC.A(list37, xColumn37);
                List<XColumn> list38 = SWC.A(e);
                XColumn xColumn38 = WYC.A(NRC.A(675), NRC.A(2623), NRC.A(1148));
                VYC.A(xColumn38, LUC.A(typeof(double).TypeHandle));
                UYC.A(list38, xColumn38);
                List<XColumn> list39 = SWC.A(e);
                XColumn xColumn39 = WYC.A(NRC.A(690), NRC.A(2640), NRC.A(1148));
                VYC.A(xColumn39, LUC.A(typeof(double).TypeHandle));
                UYC.A(list39, xColumn39);
                List<XColumn> list40 = SWC.A(e);
                XColumn xColumn40 = WYC.A(NRC.A(579), NRC.A(2683), NRC.A(1148));
                VYC.A(xColumn40, LUC.A(typeof(double).TypeHandle));
                UYC.A(list40, xColumn40);
                // This untyped column, built from NRC.A(2720) and NRC.A(2743), sits between the
                // two groups of six. It gets no VYC.A call, just like the untyped columns in the
                // branches for the values 4, 10 and 11.
                UYC.A(SWC.A(e), WYC.A(NRC.A(2720), NRC.A(2743), string.Empty));
                List<XColumn> list41 = SWC.A(e);
                // The second group opens with another string-typed column. It shares the second
                // argument NRC.A(984) with the leading column but has the first argument
                // NRC.A(764) instead of NRC.A(612).
                XColumn xColumn41 = WYC.A(NRC.A(764), NRC.A(984), string.Empty);
                VYC.A(xColumn41, LUC.A(typeof(string).TypeHandle));
                UYC.A(list41, xColumn41);
                List<XColumn> list42 = SWC.A(e);
                // In this column the second argument is NRC.A(631), the value the first group uses
                // as both arguments, while the first argument is NRC.A(785).
                XColumn xColumn42 = WYC.A(NRC.A(785), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn42, LUC.A(typeof(double).TypeHandle));
                UYC.A(list42, xColumn42);
                List<XColumn> list43 = SWC.A(e);
                XColumn xColumn43 = WYC.A(NRC.A(802), NRC.A(2592), NRC.A(1148));
                VYC.A(xColumn43, LUC.A(typeof(double).TypeHandle));
                UYC.A(list43, xColumn43);
                List<XColumn> list44 = SWC.A(e);
                XColumn xColumn44 = WYC.A(NRC.A(833), NRC.A(2623), NRC.A(1148));
                VYC.A(xColumn44, LUC.A(typeof(double).TypeHandle));
                UYC.A(list44, xColumn44);
                List<XColumn> list45 = SWC.A(e);
                XColumn xColumn45 = WYC.A(NRC.A(850), NRC.A(2640), NRC.A(1148));
                VYC.A(xColumn45, LUC.A(typeof(double).TypeHandle));
                UYC.A(list45, xColumn45);
                List<XColumn> list46 = SWC.A(e);
                XColumn xColumn46 = WYC.A(NRC.A(729), NRC.A(2683), NRC.A(1148));
                VYC.A(xColumn46, LUC.A(typeof(double).TypeHandle));
                UYC.A(list46, xColumn46);
            }
            else if (MSC.A(e) == 8)
            {
                // The values 8 and 9 share this order: the leading column,
                // NRC.A(2768)/NRC.A(2795), a column repeating NRC.A(975), a variable fourth
                // column, then the 631 column in fifth place rather than second. Two more doubles
                // follow, for seven columns in all.
                List<XColumn> list47 = SWC.A(e);
                XColumn xColumn47 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn47, LUC.A(typeof(string).TypeHandle));
                UYC.A(list47, xColumn47);
                List<XColumn> list48 = SWC.A(e);
                XColumn xColumn48 = WYC.A(NRC.A(2768), NRC.A(2795), NRC.A(1148));
                VYC.A(xColumn48, LUC.A(typeof(double).TypeHandle));
                UYC.A(list48, xColumn48);
                List<XColumn> list49 = SWC.A(e);
                XColumn xColumn49 = WYC.A(NRC.A(975), NRC.A(975), NRC.A(1148));
                VYC.A(xColumn49, LUC.A(typeof(double).TypeHandle));
                UYC.A(list49, xColumn49);
                List<XColumn> list50 = SWC.A(e);
                // For the value 8, the fourth column repeats NRC.A(2824) in both name arguments.
                // For the value 9, NRC.A(2991) takes that slot instead.
                XColumn xColumn50 = WYC.A(NRC.A(2824), NRC.A(2824), NRC.A(1148));
                VYC.A(xColumn50, LUC.A(typeof(double).TypeHandle));
                UYC.A(list50, xColumn50);
                List<XColumn> list51 = SWC.A(e);
                XColumn xColumn51 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn51, LUC.A(typeof(double).TypeHandle));
                UYC.A(list51, xColumn51);
                // The last two value-8 columns, NRC.A(2833)/NRC.A(2866) and
                // NRC.A(2915)/NRC.A(2950), are the only ones that differ from the value-9 branch
                // besides the fourth column.
                List<XColumn> list52 = SWC.A(e);
                XColumn xColumn52 = WYC.A(NRC.A(2833), NRC.A(2866), NRC.A(1148));
                VYC.A(xColumn52, LUC.A(typeof(double).TypeHandle));
                UYC.A(list52, xColumn52);
                List<XColumn> list53 = SWC.A(e);
                XColumn xColumn53 = WYC.A(NRC.A(2915), NRC.A(2950), NRC.A(1148));
                VYC.A(xColumn53, LUC.A(typeof(double).TypeHandle));
                UYC.A(list53, xColumn53);
            }
            else if (MSC.A(e) == 9)
            {
                // The value 9 matches the value 8 in the first three columns and in the fifth. It
                // uses different arguments only for the fourth, sixth and seventh columns.
                List<XColumn> list54 = SWC.A(e);
                XColumn xColumn54 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn54, LUC.A(typeof(string).TypeHandle));
                UYC.A(list54, xColumn54);
                List<XColumn> list55 = SWC.A(e);
                XColumn xColumn55 = WYC.A(NRC.A(2768), NRC.A(2795), NRC.A(1148));
                VYC.A(xColumn55, LUC.A(typeof(double).TypeHandle));
                UYC.A(list55, xColumn55);
                List<XColumn> list56 = SWC.A(e);
                XColumn xColumn56 = WYC.A(NRC.A(975), NRC.A(975), NRC.A(1148));
                VYC.A(xColumn56, LUC.A(typeof(double).TypeHandle));
                UYC.A(list56, xColumn56);
                List<XColumn> list57 = SWC.A(e);
                XColumn xColumn57 = WYC.A(NRC.A(2991), NRC.A(2991), NRC.A(1148));
                VYC.A(xColumn57, LUC.A(typeof(double).TypeHandle));
                UYC.A(list57, xColumn57);
                List<XColumn> list58 = SWC.A(e);
                XColumn xColumn58 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn58, LUC.A(typeof(double).TypeHandle));
                UYC.A(list58, xColumn58);
                List<XColumn> list59 = SWC.A(e);
                XColumn xColumn59 = WYC.A(NRC.A(2998), NRC.A(3029), NRC.A(1148));
                VYC.A(xColumn59, LUC.A(typeof(double).TypeHandle));
                UYC.A(list59, xColumn59);
                List<XColumn> list60 = SWC.A(e);
                XColumn xColumn60 = WYC.A(NRC.A(3074), NRC.A(3107), NRC.A(1148));
                VYC.A(xColumn60, LUC.A(typeof(double).TypeHandle));
                UYC.A(list60, xColumn60);
            }
            else if (MSC.A(e) == 10)
            {
                // For the values 10 and 11, the column set depends on whether FTC.A(e) returns
                // null. A non-null result gives the same six-column sequence as the value 4. A
                // null result gives a shorter sequence of four columns.
                if (FTC.A(e) != null)
                {
                    // This sequence is a copy of the value-4 branch, column for column, including
                    // the untyped NRC.A(1923) column at the end.
                    List<XColumn> list61 = SWC.A(e);
                    XColumn xColumn61 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                    VYC.A(xColumn61, LUC.A(typeof(string).TypeHandle));
                    UYC.A(list61, xColumn61);
                    List<XColumn> list62 = SWC.A(e);
                    XColumn xColumn62 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                    VYC.A(xColumn62, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list62, xColumn62);
                    List<XColumn> list63 = SWC.A(e);
                    XColumn xColumn63 = WYC.A(NRC.A(675), NRC.A(1738), NRC.A(1148));
                    VYC.A(xColumn63, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list63, xColumn63);
                    List<XColumn> list64 = SWC.A(e);
                    XColumn xColumn64 = WYC.A(NRC.A(1775), NRC.A(1810), NRC.A(1148));
                    VYC.A(xColumn64, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list64, xColumn64);
                    List<XColumn> list65 = SWC.A(e);
                    XColumn xColumn65 = WYC.A(NRC.A(1849), NRC.A(1884), NRC.A(1148));
                    VYC.A(xColumn65, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list65, xColumn65);
                    UYC.A(SWC.A(e), WYC.A(NRC.A(1923), NRC.A(1923), string.Empty));
                }
                else
                {
                    // With FTC.A(e) null, the value 10 makes four columns: the leading string
                    // column, the 631 column, one double and one untyped closing column. The
                    // double shares its first argument NRC.A(1775) with the fourth value-4 column
                    // but uses NRC.A(3146) as its second argument instead of NRC.A(1810).
                    List<XColumn> list66 = SWC.A(e);
                    XColumn xColumn66 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                    VYC.A(xColumn66, LUC.A(typeof(string).TypeHandle));
                    UYC.A(list66, xColumn66);
                    List<XColumn> list67 = SWC.A(e);
                    XColumn xColumn67 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                    VYC.A(xColumn67, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list67, xColumn67);
                    List<XColumn> list68 = SWC.A(e);
                    XColumn xColumn68 = WYC.A(NRC.A(1775), NRC.A(3146), NRC.A(1148));
                    VYC.A(xColumn68, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list68, xColumn68);
                    // This untyped closing column uses NRC.A(3193)/NRC.A(3230) in place of the
                    // repeated NRC.A(1923) of the non-null case.
                    UYC.A(SWC.A(e), WYC.A(NRC.A(3193), NRC.A(3230), string.Empty));
                }
            }
            else if (MSC.A(e) == 11)
            {
                // The value 11 repeats the value-10 structure exactly when FTC.A(e) is not null.
                // The two branches differ only in the columns of their null case.
                if (FTC.A(e) != null)
                {
                    List<XColumn> list69 = SWC.A(e);
                    XColumn xColumn69 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                    VYC.A(xColumn69, LUC.A(typeof(string).TypeHandle));
                    UYC.A(list69, xColumn69);
                    List<XColumn> list70 = SWC.A(e);
                    XColumn xColumn70 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                    VYC.A(xColumn70, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list70, xColumn70);
                    List<XColumn> list71 = SWC.A(e);
                    XColumn xColumn71 = WYC.A(NRC.A(675), NRC.A(1738), NRC.A(1148));
                    VYC.A(xColumn71, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list71, xColumn71);
                    List<XColumn> list72 = SWC.A(e);
                    XColumn xColumn72 = WYC.A(NRC.A(1775), NRC.A(1810), NRC.A(1148));
                    VYC.A(xColumn72, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list72, xColumn72);
                    List<XColumn> list73 = SWC.A(e);
                    XColumn xColumn73 = WYC.A(NRC.A(1849), NRC.A(1884), NRC.A(1148));
                    VYC.A(xColumn73, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list73, xColumn73);
                    UYC.A(SWC.A(e), WYC.A(NRC.A(1923), NRC.A(1923), string.Empty));
                }
                else
                {
                    // With FTC.A(e) null, the value 11 keeps the first argument NRC.A(1849) from
                    // the fifth value-4 column, with NRC.A(3273) as its second argument. Its
                    // closing untyped column is built from NRC.A(3320) and NRC.A(3357).
                    List<XColumn> list74 = SWC.A(e);
                    XColumn xColumn74 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                    VYC.A(xColumn74, LUC.A(typeof(string).TypeHandle));
                    UYC.A(list74, xColumn74);
                    List<XColumn> list75 = SWC.A(e);
                    XColumn xColumn75 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                    VYC.A(xColumn75, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list75, xColumn75);
                    List<XColumn> list76 = SWC.A(e);
                    XColumn xColumn76 = WYC.A(NRC.A(1849), NRC.A(3273), NRC.A(1148));
                    VYC.A(xColumn76, LUC.A(typeof(double).TypeHandle));
                    UYC.A(list76, xColumn76);
                    UYC.A(SWC.A(e), WYC.A(NRC.A(3320), NRC.A(3357), string.Empty));
                }
            }
            else if (MSC.A(e) == 12)
            {
                // The value 12 makes nine columns: the leading string column, the 631 column, four
                // doubles and then three long-typed columns. The values 12 and 13 share every
                // column except the sixth and seventh.
                List<XColumn> list77 = SWC.A(e);
                XColumn xColumn77 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn77, LUC.A(typeof(string).TypeHandle));
                UYC.A(list77, xColumn77);
                List<XColumn> list78 = SWC.A(e);
                XColumn xColumn78 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn78, LUC.A(typeof(double).TypeHandle));
                UYC.A(list78, xColumn78);
                List<XColumn> list79 = SWC.A(e);
                XColumn xColumn79 = WYC.A(NRC.A(2768), NRC.A(2795), NRC.A(1148));
                VYC.A(xColumn79, LUC.A(typeof(double).TypeHandle));
                UYC.A(list79, xColumn79);
                List<XColumn> list80 = SWC.A(e);
                XColumn xColumn80 = WYC.A(NRC.A(3400), NRC.A(3427), NRC.A(1148));
                VYC.A(xColumn80, LUC.A(typeof(double).TypeHandle));
                UYC.A(list80, xColumn80);
                List<XColumn> list81 = SWC.A(e);
                XColumn xColumn81 = WYC.A(NRC.A(3466), NRC.A(3499), NRC.A(1148));
                VYC.A(xColumn81, LUC.A(typeof(double).TypeHandle));
                UYC.A(list81, xColumn81);
                List<XColumn> list82 = SWC.A(e);
                XColumn xColumn82 = WYC.A(NRC.A(3536), NRC.A(3563), NRC.A(1148));
                VYC.A(xColumn82, LUC.A(typeof(double).TypeHandle));
                UYC.A(list82, xColumn82);
                List<XColumn> list83 = SWC.A(e);
                // The three long columns close the value-12 branch, and each passes string.Empty
                // as its third argument. The value 13 keeps the last two, NRC.A(3670)/NRC.A(3695)
                // and NRC.A(3728)/NRC.A(3755), but replaces this one.
                XColumn xColumn83 = WYC.A(NRC.A(3600), NRC.A(3631), string.Empty);
                VYC.A(xColumn83, LUC.A(typeof(long).TypeHandle));
                UYC.A(list83, xColumn83);
                List<XColumn> list84 = SWC.A(e);
                XColumn xColumn84 = WYC.A(NRC.A(3670), NRC.A(3695), string.Empty);
                VYC.A(xColumn84, LUC.A(typeof(long).TypeHandle));
                UYC.A(list84, xColumn84);
                List<XColumn> list85 = SWC.A(e);
                XColumn xColumn85 = WYC.A(NRC.A(3728), NRC.A(3755), string.Empty);
                VYC.A(xColumn85, LUC.A(typeof(long).TypeHandle));
                UYC.A(list85, xColumn85);
            }
            else if (MSC.A(e) == 13)
            {
                // The value 13 follows the value-12 layout. The sixth column uses
                // NRC.A(3790)/NRC.A(3817) instead of NRC.A(3536)/NRC.A(3563), and the first long
                // column uses NRC.A(3854)/NRC.A(3885) instead of NRC.A(3600)/NRC.A(3631).
                List<XColumn> list86 = SWC.A(e);
                XColumn xColumn86 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn86, LUC.A(typeof(string).TypeHandle));
                UYC.A(list86, xColumn86);
                List<XColumn> list87 = SWC.A(e);
                XColumn xColumn87 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn87, LUC.A(typeof(double).TypeHandle));
                UYC.A(list87, xColumn87);
                List<XColumn> list88 = SWC.A(e);
                XColumn xColumn88 = WYC.A(NRC.A(2768), NRC.A(2795), NRC.A(1148));
                VYC.A(xColumn88, LUC.A(typeof(double).TypeHandle));
                UYC.A(list88, xColumn88);
                List<XColumn> list89 = SWC.A(e);
                XColumn xColumn89 = WYC.A(NRC.A(3400), NRC.A(3427), NRC.A(1148));
                VYC.A(xColumn89, LUC.A(typeof(double).TypeHandle));
                UYC.A(list89, xColumn89);
                List<XColumn> list90 = SWC.A(e);
                XColumn xColumn90 = WYC.A(NRC.A(3466), NRC.A(3499), NRC.A(1148));
                VYC.A(xColumn90, LUC.A(typeof(double).TypeHandle));
                UYC.A(list90, xColumn90);
                List<XColumn> list91 = SWC.A(e);
                XColumn xColumn91 = WYC.A(NRC.A(3790), NRC.A(3817), NRC.A(1148));
                VYC.A(xColumn91, LUC.A(typeof(double).TypeHandle));
                UYC.A(list91, xColumn91);
                List<XColumn> list92 = SWC.A(e);
                XColumn xColumn92 = WYC.A(NRC.A(3854), NRC.A(3885), string.Empty);
                VYC.A(xColumn92, LUC.A(typeof(long).TypeHandle));
                UYC.A(list92, xColumn92);
                List<XColumn> list93 = SWC.A(e);
                XColumn xColumn93 = WYC.A(NRC.A(3670), NRC.A(3695), string.Empty);
                VYC.A(xColumn93, LUC.A(typeof(long).TypeHandle));
                UYC.A(list93, xColumn93);
                List<XColumn> list94 = SWC.A(e);
                XColumn xColumn94 = WYC.A(NRC.A(3728), NRC.A(3755), string.Empty);
                VYC.A(xColumn94, LUC.A(typeof(long).TypeHandle));
                UYC.A(list94, xColumn94);
            }
            else if (MSC.A(e) == 14)
            {
                // The value 14 makes ten columns. These are the leading string column, the 631
                // column, five doubles, two long columns and a final double. It is the only branch
                // where a double column comes after long columns.
                List<XColumn> list95 = SWC.A(e);
                XColumn xColumn95 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn95, LUC.A(typeof(string).TypeHandle));
                UYC.A(list95, xColumn95);
                List<XColumn> list96 = SWC.A(e);
                XColumn xColumn96 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn96, LUC.A(typeof(double).TypeHandle));
                UYC.A(list96, xColumn96);
                List<XColumn> list97 = SWC.A(e);
                XColumn xColumn97 = WYC.A(NRC.A(3924), NRC.A(3943), NRC.A(1148));
                VYC.A(xColumn97, LUC.A(typeof(double).TypeHandle));
                UYC.A(list97, xColumn97);
                List<XColumn> list98 = SWC.A(e);
                XColumn xColumn98 = WYC.A(NRC.A(3964), NRC.A(3985), NRC.A(1148));
                VYC.A(xColumn98, LUC.A(typeof(double).TypeHandle));
                UYC.A(list98, xColumn98);
                List<XColumn> list99 = SWC.A(e);
                XColumn xColumn99 = WYC.A(NRC.A(4008), NRC.A(4035), NRC.A(1148));
                VYC.A(xColumn99, LUC.A(typeof(double).TypeHandle));
                UYC.A(list99, xColumn99);
                List<XColumn> list100 = SWC.A(e);
                XColumn xColumn100 = WYC.A(NRC.A(4090), NRC.A(4113), NRC.A(1148));
                VYC.A(xColumn100, LUC.A(typeof(double).TypeHandle));
                UYC.A(list100, xColumn100);
                List<XColumn> list101 = SWC.A(e);
                XColumn xColumn101 = WYC.A(NRC.A(4138), NRC.A(4187), NRC.A(1148));
                VYC.A(xColumn101, LUC.A(typeof(double).TypeHandle));
                UYC.A(list101, xColumn101);
                List<XColumn> list102 = SWC.A(e);
                XColumn xColumn102 = WYC.A(NRC.A(4242), NRC.A(4263), string.Empty);
                VYC.A(xColumn102, LUC.A(typeof(long).TypeHandle));
                UYC.A(list102, xColumn102);
                List<XColumn> list103 = SWC.A(e);
                XColumn xColumn103 = WYC.A(NRC.A(4286), NRC.A(4309), string.Empty);
                VYC.A(xColumn103, LUC.A(typeof(long).TypeHandle));
                UYC.A(list103, xColumn103);
                List<XColumn> list104 = SWC.A(e);
                // This last double column, NRC.A(4336)/NRC.A(4365), follows the two long columns,
                // so any code that relies on typed columns being grouped must allow for this
                // branch.
                XColumn xColumn104 = WYC.A(NRC.A(4336), NRC.A(4365), NRC.A(1148));
                VYC.A(xColumn104, LUC.A(typeof(double).TypeHandle));
                UYC.A(list104, xColumn104);
            }
            else if (MSC.A(e) == 15)
            {
                // The value 15 makes only the leading string column. Together with the statement
                // before the chain, that gives two UYC.A calls, the fewest of any matched value.
                List<XColumn> list105 = SWC.A(e);
                XColumn xColumn105 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn105, LUC.A(typeof(string).TypeHandle));
                UYC.A(list105, xColumn105);
            }
            else if (MSC.A(e) == 16 || MSC.A(e) == 17)
            {
                // The values 16 and 17 make the same six columns, in the same order, as the values
                // 1 and 2. This includes the DateTime column with NRC.A(1071) as its third
                // argument.
                List<XColumn> list106 = SWC.A(e);
                XColumn xColumn106 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn106, LUC.A(typeof(string).TypeHandle));
                UYC.A(list106, xColumn106);
                List<XColumn> list107 = SWC.A(e);
                XColumn xColumn107 = WYC.A(NRC.A(1005), NRC.A(1038), NRC.A(1071));
                VYC.A(xColumn107, LUC.A(typeof(DateTime).TypeHandle));
                UYC.A(list107, xColumn107);
                List<XColumn> list108 = SWC.A(e);
                XColumn xColumn108 = WYC.A(NRC.A(1102), NRC.A(1123), NRC.A(1148));
                VYC.A(xColumn108, LUC.A(typeof(double).TypeHandle));
                UYC.A(list108, xColumn108);
                List<XColumn> list109 = SWC.A(e);
                XColumn xColumn109 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn109, LUC.A(typeof(double).TypeHandle));
                UYC.A(list109, xColumn109);
                List<XColumn> list110 = SWC.A(e);
                XColumn xColumn110 = WYC.A(NRC.A(1165), NRC.A(1192), NRC.A(1148));
                VYC.A(xColumn110, LUC.A(typeof(double).TypeHandle));
                UYC.A(list110, xColumn110);
                List<XColumn> list111 = SWC.A(e);
                XColumn xColumn111 = WYC.A(NRC.A(1227), NRC.A(1242), NRC.A(1148));
                VYC.A(xColumn111, LUC.A(typeof(double).TypeHandle));
                UYC.A(list111, xColumn111);
                // The value 17 runs the same eight ZYC.A/XYC.A calls that the value 2 runs, with
                // identical YYC.A integers and NRC.A arguments.
                if (MSC.A(e) == 17)
                {
                    ZYC.A(YYC.A(SWC.A(e), 3), NRC.A(1259));
                    XYC.A(YYC.A(SWC.A(e), 3), NRC.A(1282));
                    ZYC.A(YYC.A(SWC.A(e), 2), NRC.A(1301));
                    XYC.A(YYC.A(SWC.A(e), 2), NRC.A(1332));
                    ZYC.A(YYC.A(SWC.A(e), 5), NRC.A(1363));
                    XYC.A(YYC.A(SWC.A(e), 5), NRC.A(1396));
                    ZYC.A(YYC.A(SWC.A(e), 6), NRC.A(1421));
                    XYC.A(YYC.A(SWC.A(e), 6), NRC.A(1436));
                }
            }
            else if (MSC.A(e) == 18)
            {
                // The values 18 and 19 share their first three columns and their final long
                // column, NRC.A(1505)/NRC.A(1532). Only the three doubles in between differ. Each
                // branch makes seven columns.
                List<XColumn> list112 = SWC.A(e);
                XColumn xColumn112 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn112, LUC.A(typeof(string).TypeHandle));
                UYC.A(list112, xColumn112);
                List<XColumn> list113 = SWC.A(e);
                XColumn xColumn113 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn113, LUC.A(typeof(double).TypeHandle));
                UYC.A(list113, xColumn113);
                List<XColumn> list114 = SWC.A(e);
                XColumn xColumn114 = WYC.A(NRC.A(675), NRC.A(2623), NRC.A(1148));
                VYC.A(xColumn114, LUC.A(typeof(double).TypeHandle));
                UYC.A(list114, xColumn114);
                List<XColumn> list115 = SWC.A(e);
                // The value-18 middle doubles are NRC.A(4400)/NRC.A(4419), NRC.A(4442)/NRC.A(4465)
                // and NRC.A(4492)/NRC.A(4505). The value 19 uses 4522, 4568 and 4614 as the first
                // arguments in these slots.
                XColumn xColumn115 = WYC.A(NRC.A(4400), NRC.A(4419), NRC.A(1148));
                VYC.A(xColumn115, LUC.A(typeof(double).TypeHandle));
                UYC.A(list115, xColumn115);
                List<XColumn> list116 = SWC.A(e);
                XColumn xColumn116 = WYC.A(NRC.A(4442), NRC.A(4465), NRC.A(1148));
                VYC.A(xColumn116, LUC.A(typeof(double).TypeHandle));
                UYC.A(list116, xColumn116);
                List<XColumn> list117 = SWC.A(e);
                XColumn xColumn117 = WYC.A(NRC.A(4492), NRC.A(4505), NRC.A(1148));
                VYC.A(xColumn117, LUC.A(typeof(double).TypeHandle));
                UYC.A(list117, xColumn117);
                List<XColumn> list118 = SWC.A(e);
                XColumn xColumn118 = WYC.A(NRC.A(1505), NRC.A(1532), string.Empty);
                VYC.A(xColumn118, LUC.A(typeof(long).TypeHandle));
                UYC.A(list118, xColumn118);
            }
            else if (MSC.A(e) == 19)
            {
                // The value 19 differs from the value 18 only in the three double columns after
                // NRC.A(675)/NRC.A(2623).
                List<XColumn> list119 = SWC.A(e);
                XColumn xColumn119 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                VYC.A(xColumn119, LUC.A(typeof(string).TypeHandle));
                UYC.A(list119, xColumn119);
                List<XColumn> list120 = SWC.A(e);
                XColumn xColumn120 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                VYC.A(xColumn120, LUC.A(typeof(double).TypeHandle));
                UYC.A(list120, xColumn120);
                List<XColumn> list121 = SWC.A(e);
                XColumn xColumn121 = WYC.A(NRC.A(675), NRC.A(2623), NRC.A(1148));
                VYC.A(xColumn121, LUC.A(typeof(double).TypeHandle));
                UYC.A(list121, xColumn121);
                List<XColumn> list122 = SWC.A(e);
                XColumn xColumn122 = WYC.A(NRC.A(4522), NRC.A(4543), NRC.A(1148));
                VYC.A(xColumn122, LUC.A(typeof(double).TypeHandle));
                UYC.A(list122, xColumn122);
                List<XColumn> list123 = SWC.A(e);
                XColumn xColumn123 = WYC.A(NRC.A(4568), NRC.A(4589), NRC.A(1148));
                VYC.A(xColumn123, LUC.A(typeof(double).TypeHandle));
                UYC.A(list123, xColumn123);
                List<XColumn> list124 = SWC.A(e);
                XColumn xColumn124 = WYC.A(NRC.A(4614), NRC.A(4631), NRC.A(1148));
                VYC.A(xColumn124, LUC.A(typeof(double).TypeHandle));
                UYC.A(list124, xColumn124);
                List<XColumn> list125 = SWC.A(e);
                XColumn xColumn125 = WYC.A(NRC.A(1505), NRC.A(1532), string.Empty);
                VYC.A(xColumn125, LUC.A(typeof(long).TypeHandle));
                UYC.A(list125, xColumn125);
            }
            else
            {
                // Values not matched above are handled by three range checks: 20 to 23, 24 to 25,
                // and 28 to 29. Any other value runs none of them. For example, 26 passes the
                // first lower bound but fails the upper bound 23. It then passes 24 but fails 25,
                // fails 28, and leaves the method. So 0, negatives, 26, 27 and 30 or more get only
                // the statement before the chain.
                if (MSC.A(e) >= 20)
                {
                    if (MSC.A(e) <= 23)
                    {
                        // The values 20 to 23 all make the same six columns. They start with the
                        // leading string column, the 631 column and a column repeating
                        // NRC.A(4652); the values 24, 25, 28 and 29 also begin with these three.
                        List<XColumn> list126 = SWC.A(e);
                        XColumn xColumn126 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                        VYC.A(xColumn126, LUC.A(typeof(string).TypeHandle));
                        UYC.A(list126, xColumn126);
                        List<XColumn> list127 = SWC.A(e);
                        XColumn xColumn127 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                        VYC.A(xColumn127, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list127, xColumn127);
                        List<XColumn> list128 = SWC.A(e);
                        XColumn xColumn128 = WYC.A(NRC.A(4652), NRC.A(4652), NRC.A(1148));
                        VYC.A(xColumn128, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list128, xColumn128);
                        List<XColumn> list129 = SWC.A(e);
                        XColumn xColumn129 = WYC.A(NRC.A(4661), NRC.A(4680), NRC.A(1148));
                        VYC.A(xColumn129, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list129, xColumn129);
                        List<XColumn> list130 = SWC.A(e);
                        XColumn xColumn130 = WYC.A(NRC.A(675), NRC.A(4697), NRC.A(1148));
                        VYC.A(xColumn130, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list130, xColumn130);
                        List<XColumn> list131 = SWC.A(e);
                        // This long column reuses the first argument NRC.A(1505) from other
                        // branches but pairs it with NRC.A(4720), not NRC.A(1532).
                        XColumn xColumn131 = WYC.A(NRC.A(1505), NRC.A(4720), string.Empty);
                        VYC.A(xColumn131, LUC.A(typeof(long).TypeHandle));
                        UYC.A(list131, xColumn131);
                        // Returning here stops the method from evaluating the later range tests.
                        // Those tests would reject 20 to 23 anyway, because their lower bounds are
                        // 24 and 28.
                        return;
                    }
                }
                if (MSC.A(e) >= 24)
                {
                    if (MSC.A(e) <= 25)
                    {
                        // The values 24 and 25 make the same first three columns as the 20 to 23
                        // range, then one more double that depends on the value.
                        List<XColumn> list132 = SWC.A(e);
                        XColumn xColumn132 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                        VYC.A(xColumn132, LUC.A(typeof(string).TypeHandle));
                        UYC.A(list132, xColumn132);
                        List<XColumn> list133 = SWC.A(e);
                        XColumn xColumn133 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                        VYC.A(xColumn133, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list133, xColumn133);
                        List<XColumn> list134 = SWC.A(e);
                        XColumn xColumn134 = WYC.A(NRC.A(4652), NRC.A(4652), NRC.A(1148));
                        VYC.A(xColumn134, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list134, xColumn134);
                        // The value 24 ends with a double repeating NRC.A(4747) and returns. The
                        // value 25 skips this block and ends with a double repeating NRC.A(4762),
                        // so each makes four columns in this branch.
                        if (MSC.A(e) == 24)
                        {
                            List<XColumn> list135 = SWC.A(e);
                            XColumn xColumn135 = WYC.A(NRC.A(4747), NRC.A(4747), NRC.A(1148));
                            VYC.A(xColumn135, LUC.A(typeof(double).TypeHandle));
                            UYC.A(list135, xColumn135);
                            return;
                        }
                        List<XColumn> list136 = SWC.A(e);
                        XColumn xColumn136 = WYC.A(NRC.A(4762), NRC.A(4762), NRC.A(1148));
                        VYC.A(xColumn136, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list136, xColumn136);
                        return;
                    }
                }
                if (MSC.A(e) >= 28)
                {
                    if (MSC.A(e) <= 29)
                    {
                        // The values 28 and 29 make the same six columns with no further split.
                        // After the three columns shared with the 20 to 25 ranges, they add
                        // NRC.A(4779)/NRC.A(4798), NRC.A(4819)/NRC.A(4838) and
                        // NRC.A(4863)/NRC.A(4884). This is the last column sequence before the
                        // method ends.
                        List<XColumn> list137 = SWC.A(e);
                        XColumn xColumn137 = WYC.A(NRC.A(612), NRC.A(984), string.Empty);
                        VYC.A(xColumn137, LUC.A(typeof(string).TypeHandle));
                        UYC.A(list137, xColumn137);
                        List<XColumn> list138 = SWC.A(e);
                        XColumn xColumn138 = WYC.A(NRC.A(631), NRC.A(631), NRC.A(1148));
                        VYC.A(xColumn138, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list138, xColumn138);
                        List<XColumn> list139 = SWC.A(e);
                        XColumn xColumn139 = WYC.A(NRC.A(4652), NRC.A(4652), NRC.A(1148));
                        VYC.A(xColumn139, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list139, xColumn139);
                        List<XColumn> list140 = SWC.A(e);
                        XColumn xColumn140 = WYC.A(NRC.A(4779), NRC.A(4798), NRC.A(1148));
                        VYC.A(xColumn140, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list140, xColumn140);
                        List<XColumn> list141 = SWC.A(e);
                        XColumn xColumn141 = WYC.A(NRC.A(4819), NRC.A(4838), NRC.A(1148));
                        VYC.A(xColumn141, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list141, xColumn141);
                        List<XColumn> list142 = SWC.A(e);
                        XColumn xColumn142 = WYC.A(NRC.A(4863), NRC.A(4884), NRC.A(1148));
                        VYC.A(xColumn142, LUC.A(typeof(double).TypeHandle));
                        UYC.A(list142, xColumn142);
                    }
                }
            }
        }
    }
}
