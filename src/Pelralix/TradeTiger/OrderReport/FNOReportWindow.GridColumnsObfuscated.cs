/*
 * Reorders and configures a DevExpress GridControl through one method, C, which takes the grid and
 * an optional export flag. Every step first passes the grid through PYGB.A, then picks an entry
 * with OYGB.A and a numeric key decoded by NEGB.A, and applies one call to it. When the flag is
 * false, one of two fixed layouts is chosen by testing JZGB.A(grid) against key 50720 or 29984. A
 * last block runs for either flag value whenever the 50720 test holds. No fields are read or
 * written, so all state goes through the grid argument, and the order of the calls matters
 * wherever the same key is touched more than once.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.OrderServices;
using System.Data.SqlClient;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Commodity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Bars;
using System.Windows.Forms;
using System.Windows.Controls.Primitives;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindow.xaml
    /// </summary>
    public partial class FNOReportWindow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Takes the grid to work on and a flag that defaults to false. With isExport false, a
        /// layout branch runs and then the shared 50720 block; with true, only the shared block can
        /// run. Nothing is returned, and exceptions do not leave the method.
        /// </summary>
        void
#pragma warning disable 693
         C(GridControl grid, bool isExport = false)
#pragma warning restore 693
        {
            // Every step below is wrapped in this one try. A failure partway through leaves the
            // calls already made in place, because the catch at the end does not undo them.
            try
            {
                // The method does nothing unless WUHB.A applied to PYGB.A(grid) gives a result
                // above zero. A result of zero or below skips the whole body with no call made.
                if (global::A.WUHB.A(global::A.PYGB.A(grid)) > 0)
                {
                    // The lookup with key 20 acts as a gate: if it comes back null, the method
                    // returns before any layout or final-block call runs. Other keys in the 50720
                    // branch and in the final block are used without a null test of their own.
                    if (global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)) == null)
                    {
                        return;
                    }
                    // Both layout branches sit inside this test, so a caller passing isExport true
                    // skips them completely. That caller still reaches the shared block at the
                    // 50720 test further down.
                    if (isExport == false)
                    {
                        // This is the first of two mutually exclusive layouts. The 29984 branch is
                        // tried only when this 50720 test fails, and if neither test passes, no
                        // layout call is made.
                        if (global::A.UFGB.A(global::A.JZGB.A(grid), global::A.NEGB.A(50720)))
                        {
                            // These forty calls give the forty keys the distinct integers 0
                            // through 39, one each. The keys are used again below with KSHB.A,
                            // UUHB.A and PUHB.A.
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), 0);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12692)), 1);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), 2);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7369)), 3);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7946)), 4);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12709)), 5);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(276)), 6);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7879)), 7);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(648)), 8);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12730)), 9);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12757)), 10);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8114)), 11);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12792)), 12);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12817)), 13);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12848)), 14);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12871)), 15);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12898)), 16);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12921)), 17);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12940)), 18);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12955)), 19);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12962)), 20);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12969)), 21);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12984)), 22);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), 23);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13007)), 24);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13036)), 25);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(4311)), 26);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13057)), 27);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13080)), 28);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13095)), 29);
                            // The integers do not follow call order at this point. Keys 13112 and
                            // 13129 get 31 and 32, and only then does 13154 get 30, before 10498
                            // continues with 33.
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13112)), 31);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13129)), 32);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13154)), 30);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(10498)), 33);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13167)), 34);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13186)), 35);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13209)), 36);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13226)), 37);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13247)), 38);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(1671)), 39);
                            // KSHB.A gets true for the first 33 keys, the ones numbered 0 through
                            // 32 above. The order of this run differs slightly from the numbering:
                            // 2004 comes before 12984 here.
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12692)), true);
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12692)), global::A.VUHB.A(200d));
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7369)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7946)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12709)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(276)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7879)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(648)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12730)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12757)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8114)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12792)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12817)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12848)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12871)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12898)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12921)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12940)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12955)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12962)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12969)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12984)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13007)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13036)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(4311)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13057)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13080)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13095)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13112)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13129)), true);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13154)), true);
                            // From here KSHB.A gets false for 24 keys. The first seven are 10498
                            // through 1671, the keys numbered 33 to 39 above. The other 17,
                            // starting with 50751, get no integer call in this branch.
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(10498)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13167)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13186)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13209)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13226)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13247)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(1671)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(50751)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(50758)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(50767)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(50792)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(244)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7388)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(18492)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8155)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8132)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(41407)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7551)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7915)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(189)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(50811)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(50852)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(34226)), false);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(62)), false);
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), global::A.VUHB.A(90d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12692)), global::A.VUHB.A(150d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), global::A.VUHB.A(80d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7369)), global::A.VUHB.A(100d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7946)), global::A.VUHB.A(100d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12709)), global::A.VUHB.A(100d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(276)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7879)), global::A.VUHB.A(90d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(648)), global::A.VUHB.A(90d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12730)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12757)), global::A.VUHB.A(140d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8114)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12792)), global::A.VUHB.A(140d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12817)), global::A.VUHB.A(140d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12848)), global::A.VUHB.A(140d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12871)), global::A.VUHB.A(140d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12898)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12921)), global::A.VUHB.A(100d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12940)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12955)), global::A.VUHB.A(80d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12962)), global::A.VUHB.A(80d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12969)), global::A.VUHB.A(90d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), global::A.VUHB.A(90d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12984)), global::A.VUHB.A(140d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13007)), global::A.VUHB.A(140d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13036)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(4311)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13057)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13080)), global::A.VUHB.A(100d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13095)), global::A.VUHB.A(100d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13112)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13129)), global::A.VUHB.A(140d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13154)), global::A.VUHB.A(90d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(10498)), global::A.VUHB.A(100d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13167)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13186)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13209)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13226)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13247)), global::A.VUHB.A(120d));
                            global::A.UUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(1671)), global::A.VUHB.A(120d));
                        }
                        else if (global::A.UFGB.A(global::A.JZGB.A(grid), global::A.NEGB.A(29984)))
                        {
                            // This is the 29984 layout. It first passes false to every item
                            // obtained from columns, then passes true back for a short list of
                            // keys, so an item that is not named below keeps false.
                            var columns = global::A.TUHB.A(global::A.PYGB.A(grid));
                            try
                            {
                                // The loop continues while HKGB.A(columns) returns true, and each
                                // pass hands SUHB.A(columns) to KSHB.A with false. If the first
                                // test returns false, the body never runs.
                                while (global::A.HKGB.A(columns))
                                {
                                    global::A.KSHB.A(global::A.SUHB.A(columns), false);
                                }
                            }
                            finally
                            {
                                // The finally block calls GKGB.A on columns even when the loop
                                // throws. It skips that call only when columns is null.
                                if (columns != null)
                                {
                                    global::A.GKGB.A(columns);
                                }
                            }
                            // Keys get true and then an integer in sequence: 14102 gets 0, 8114
                            // gets 1, 299 gets 2, 648 gets 3, and so on up to 7915 at 13. Key
                            // 14102 also gets false in the final block, which runs later whenever
                            // the 50720 test holds.
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(14102)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(14102)), 0);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8114)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8114)), 1);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), 2);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(648)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(648)), 3);
                            // Key 12709 is used only if its lookup is non-null. When the lookup is
                            // null, no key receives the integer 4, and the sequence jumps from 3
                            // to 5.
                            if (global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12709)) != null)
                            {
                                global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12709)), true);
                                global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12709)), 4);
                            }
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7879)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7879)), 5);
                            // Key 8155 takes slot 6 but gets false from KSHB.A, unlike the keys
                            // around it. It also gets a false OUHB.A call, and all three calls are
                            // skipped when its lookup is null.
                            if (global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8155)) != null)
                            {
                                global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8155)), false);
                                global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8155)), 6);
                                global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8155)), false);
                            }
                            // Key 41407 receives true and the integer 7 only when its lookup is
                            // non-null. Otherwise, slot 7 goes unused and the next key, 276, still
                            // gets 8.
                            if (global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(41407)) != null)
                            {
                                global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(41407)), true);
                                global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(41407)), 7);
                            }
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(276)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(276)), 8);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12730)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12730)), 9);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12871)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12871)), 10);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12848)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12848)), 11);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12817)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12817)), 12);
                            global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7915)), true);
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7915)), 13);
                            // The pairings used here for 648, 299 and 12709 are 13398, 13268 and
                            // 13325, the same pairs that the shared block uses. Changing one place
                            // without the other makes the two paths differ.
                            global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(648)), global::A.NEGB.A(13398));
                            global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), global::A.NEGB.A(13268));
                            global::A.RUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), 3);
                            global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12709)), global::A.NEGB.A(13325));
                            global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8155)), global::A.NEGB.A(50893));
                            global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(41407)), global::A.NEGB.A(50932));
                            // The `as` cast yields null when JSHB.B(grid, key 50967) returns
                            // something other than a Style. In that case nothing is applied.
                            var style = global::A.JSHB.B(grid, global::A.NEGB.A(50967)) as System.Windows.Style;
                            if (style != null)
                            {
                                // QUHB.A receives the style only when both the style and the
                                // lookup for key 299 are non-null. If either is null, the step is
                                // skipped without an error.
                                if (global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)) != null)
                                {
                                    global::A.QUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), style);
                                }
                            }
                        }
                    }
                    // This test sits outside the isExport check, so it is reached with the flag
                    // either true or false. Only the 50720 result of JZGB.A(grid) decides whether
                    // the block runs.
                    if (global::A.UFGB.A(global::A.JZGB.A(grid), global::A.NEGB.A(50720)))
                    {
                        // PUHB.A pairs each of the forty numbered keys with a second decoded key.
                        // Five keys are paired with themselves: 20, 12692, 12955, 12962 and 12969.
                        // The last pairing, 1671 with 10720, ends the run.
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), global::A.NEGB.A(20));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12692)), global::A.NEGB.A(12692));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), global::A.NEGB.A(13268));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7369)), global::A.NEGB.A(13285));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7946)), global::A.NEGB.A(13306));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12709)), global::A.NEGB.A(13325));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(276)), global::A.NEGB.A(13348));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7879)), global::A.NEGB.A(13373));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(648)), global::A.NEGB.A(13398));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12730)), global::A.NEGB.A(13419));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12757)), global::A.NEGB.A(13448));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(8114)), global::A.NEGB.A(13564));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12792)), global::A.NEGB.A(13475));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12817)), global::A.NEGB.A(13502));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12848)), global::A.NEGB.A(13537));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12871)), global::A.NEGB.A(13587));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12898)), global::A.NEGB.A(13624));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12921)), global::A.NEGB.A(13651));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12940)), global::A.NEGB.A(13672));
                        // Keys 12955, 12962 and 12969 pass their own key as the second argument,
                        // the same as 20 and 12692 at the start of this run.
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12955)), global::A.NEGB.A(12955));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12962)), global::A.NEGB.A(12962));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12969)), global::A.NEGB.A(12969));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(2004)), global::A.NEGB.A(13699));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12984)), global::A.NEGB.A(13720));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13007)), global::A.NEGB.A(13745));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13036)), global::A.NEGB.A(13776));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(4311)), global::A.NEGB.A(13799));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13057)), global::A.NEGB.A(13822));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13080)), global::A.NEGB.A(13847));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13095)), global::A.NEGB.A(13864));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13112)), global::A.NEGB.A(13883));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13129)), global::A.NEGB.A(13902));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13154)), global::A.NEGB.A(13931));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(10498)), global::A.NEGB.A(13948));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13167)), global::A.NEGB.A(13961));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13186)), global::A.NEGB.A(13982));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13209)), global::A.NEGB.A(14007));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13226)), global::A.NEGB.A(14026));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(13247)), global::A.NEGB.A(14049));
                        global::A.PUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(1671)), global::A.NEGB.A(10720));
                        // OUHB.A gets false for the first four numbered keys only (20, 12692, 299
                        // and 7369). The other numbered keys get no OUHB.A call in this block.
                        global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(20)), false);
                        global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(12692)), false);
                        global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(299)), false);
                        global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7369)), false);
                        // Four further keys, 50974, 14093, 14102 and 7963, each get false from
                        // both KSHB.A and OUHB.A, in that order. In the non-export path this runs
                        // after the 29984 branch, if that branch ran, had set 14102 to true.
                        global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(50974)), false);
                        global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(50974)), false);
                        global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(14093)), false);
                        global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(14093)), false);
                        global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(14102)), false);
                        global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(14102)), false);
                        global::A.KSHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7963)), false);
                        global::A.OUHB.A(global::A.OYGB.A(global::A.PYGB.A(grid), global::A.NEGB.A(7963)), false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above stops here, so callers never see one. TEGB.A
                // receives GeneralEvents.Reference, the decoded key 51023, and the result of
                // IFGB.A built from KFGB.A(ex), key 1664 and JFGB.A(ex).
                global::A.TEGB.A(GeneralEvents.Reference, global::A.NEGB.A(51023), global::A.IFGB.A(global::A.KFGB.A(ex), global::A.NEGB.A(1664), global::A.JFGB.A(ex)));
            }
        }
    }
}
